/*
 * Declares a migration form that raises convert, close and cancel events and is driven by its
 * model and its render, show and hide calls.
 */
using System;

namespace PolyWorksObmeVo.Controller.Forms {
	public interface IMigrationForm {

		event EventHandler OnConvert;
		event EventHandler OnClose;
		event EventHandler OnCancel;

		MigrationFormModel Model { get; set; }

		void ShowForm();

		void Render();

		void CloseForm();

		void HideForm();

		void ActivateForm();
	}

}
