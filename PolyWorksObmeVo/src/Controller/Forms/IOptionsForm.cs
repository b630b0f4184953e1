/*
 * Declares an options form that exposes the automatic-update option and the warning-reset setting.
 * The OnLoad methods feed it stored states, OnContinue reports that the user went on, and warnings
 * are shown with given or default text.
 */
using PolyWorksObmeVo.Logic.IO;
using PolyWorksObmeVo.Util;
using System;
using System.Windows.Forms;

namespace PolyWorksObmeVo.Controller.Forms {
	public interface IOptionsForm {

		event EventHandler OnContinue;

		UpdateOnConnectOption AutomaticUpdate { get; set; }
		ConfirmType ResetWarnings { get; set; }

		void ShowForm();
		void CloseForm();

		void OnLoadCheckedState(UpdateOnConnectOption state);
		void OnLoadResetWarningsState(ConfirmType state);

		void ShowWarningMessage(string text, string caption);
		void ShowWarningMessage();

		void SetLangModel(OptionsFormLangModel langModel);
	}
}
