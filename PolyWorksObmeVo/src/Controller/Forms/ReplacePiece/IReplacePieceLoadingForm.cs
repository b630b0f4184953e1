/*
 * Declares a replace-piece loading form with localized texts, show and close calls, and an
 * OnCancel event.
 */
namespace PolyWorksObmeVo.Controller.Forms.ReplacePiece {
	public interface IReplacePieceLoadingForm {

		event System.EventHandler OnCancel;
		void SetLangModel(ReplacePieceLoadingFormLangModel langModel);
		void ShowForm();
		void CloseForm();
	}
}
