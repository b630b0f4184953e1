/*
 * Declares a migration IDs form that raises convert, preview, cancel and close events. The
 * controller reports work back through SetProgress, SetStatus for each piece, and a final success
 * flag passed to DisplayResult.
 */
using System;

namespace PolyWorksObmeVo.Controller.Forms.Migration {
	public interface IMigrationIdsForm {

		event EventHandler OnClose;
		event EventHandler OnCancel;
		event EventHandler OnConvert;
		event EventHandler<PreviewEventArgs> OnPreview;

		MigrationIdsFormModel Model { get; set; }
		void ShowForm();
		void Render();
		void CloseForm();
		void DisableFormEvents();
		void DisplayResult(bool isSuccessful);
		void SetProgress(int progress);
		void SetStatus(string pieceId, bool success);
	}
}
