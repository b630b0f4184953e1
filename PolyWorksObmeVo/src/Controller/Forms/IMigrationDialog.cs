/*
 * Declares a migration dialog with localized texts, a plain display and a display that returns a
 * response with custom OK text.
 */
namespace PolyWorksObmeVo.Controller.Forms {
	public interface IMigrationDialog {
		void ShowDialog(string msg = null);
		void SetLangModel(MigrationDialogLangModel langModel);
		DialogResponse ShowDialogResponse(string msg, string btnOkTxt);
	}
}
