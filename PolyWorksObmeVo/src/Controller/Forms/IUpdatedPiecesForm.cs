/*
 * Declares a form that lists updated pieces. It draws a given UpdatedProjectModel, returns its
 * current list through GetCurrentUpdatedPieces, and raises OnClose.
 */
using System;

namespace PolyWorksObmeVo.Controller.Forms {
	public interface IUpdatedPiecesForm {

		UpdatedProjectModel Model { get; set; }

		event EventHandler OnClose;
		void ShowForm();
		void DrawUpdatedPieces(UpdatedProjectModel model);
		UpdatedProjectModel GetCurrentUpdatedPieces();
		void SetLangModel(UpdatePiecesFormControllerLangModel langModel);
	}
}
