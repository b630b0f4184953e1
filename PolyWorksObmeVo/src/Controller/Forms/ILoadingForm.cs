/*
 * Declares a loading form with a display model, an OnCancel event, show and close calls, and calls
 * to back up and restore the cursor.
 */
using PolyWorksObmeVo.Controller.TaskPane;
using System;

namespace PolyWorksObmeVo.Controller.Forms {
	public interface ILoadingForm {
		LoadingFormModel Model { get; set; }

		event EventHandler OnCancel;
		void ShowForm();
		void ShowForm(bool showButton);
		void CloseForm();

		void BackUpCursor();
		void RestoreCursor();
		void SetLoadingCursor();
	}
}
