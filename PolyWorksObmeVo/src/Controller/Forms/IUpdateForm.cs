/*
 * Controllers drive this form through its model and partial redraws (Draw, DrawProjects and
 * DrawTitle). They can enable or show the cancel, continue and close buttons independently of each
 * other.
 */
using PolyWorksObmeVo.Logic.Core.UDF;
using System;

namespace PolyWorksObmeVo.Controller.Forms {
	/// <summary>
	/// Define el comportamiento de la ventana de progreso de una actualización
	/// </summary>
	public interface IUpdateForm {
		bool HideStatusColumn { get; set; }
		UpdateFormModel Model { get; set; }

		event EventHandler OnCancel;
		event EventHandler OnContinue;
		/// <summary>
		/// Handlers receive an IQuitFormEvent and can call CancelQuit on it to keep the form open.
		/// </summary>
		event EventHandler<IQuitFormEvent> OnQuit;

		void ActivateForm();

		void Draw();
		void DrawProjects();
		void DrawTitle();
		void EnableCancel(bool enable);
		void EnableContinue(bool enable);

		void ShowHideCancelButton(bool show);
		void ShowHideCloseButton(bool show);
		void ShowHideContinueButton(bool show);

		void ShowForm();
		void CloseForm();
		void SetLangModel(UpdateFormControllerLangModel langModel);
		void DrawWarning();
	}
}
