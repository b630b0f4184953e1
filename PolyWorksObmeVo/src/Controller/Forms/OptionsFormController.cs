/*
 * Sets up an options form and saves its choices as preferences. On construction it reads the
 * update-on-connect and insert-warning preferences from the session, shows them in the form and
 * subscribes to the form's continue event. LaunchForm gives the form its localized strings and
 * shows it. On continue, the form's values are copied into the preferences and saved, and then the
 * form closes. If any step throws, the preferences are reset to the values read at construction, a
 * warning is shown and the error is logged.
 */
using System;
using System.Collections.Generic;
using PolyWorksObmeVo.Logic.IO;
using PolyWorksObmeVo.Resources.Language;
using PolyWorksObmeVo.Util;

namespace PolyWorksObmeVo.Controller.Forms
{
    public class OptionsFormController
    {
        #region vars
        IOptionsForm Form { get; set; }
        /// <summary>
        /// Holds the preference value read at construction, so it can be restored if saving fails.
        /// </summary>
        UpdateOnConnectOption AutomaticUpdate { get; set; }
        ConfirmType ResetWarnings { get; set; }
        #endregion

        #region constructor
        public OptionsFormController(IOptionsForm form)
        {
            Init(form);
        }
        #endregion

        #region public methods

        public bool LaunchForm()
        {
            OptionsFormLangModel langModel = PrepareLangModel();
            Form.SetLangModel(langModel);
            Form.ShowForm();
            return false;
        }
        #endregion

        #region private methods
        private void Init(IOptionsForm form)
        {
            // Form is assigned first because the calls below push the stored preference values
            // into it.
            Form = form;
            AutomaticUpdate = SessionManager.Preferences.UpdateOnconnect;
            Form.OnLoadCheckedState(AutomaticUpdate);
            ResetWarnings = SessionManager.Preferences.InsertWarning;
            Form.OnLoadResetWarningsState(ResetWarnings);
            Form.OnContinue += Form_OnContinue;
        }

        private void Form_OnContinue(object sender, EventArgs e)
        {
            try
            {
                Continue();
            }
            catch(Exception ex)
            {
                Form.ShowWarningMessage();
                // Continue may have overwritten the preferences before the save threw, so the
                // values captured in Init are put back.
                SessionManager.Preferences.UpdateOnconnect = AutomaticUpdate;
                SessionManager.Preferences.InsertWarning = ResetWarnings;
                Log.LogEntry("Error OnSavePreference OptionsForm", ex);
            }
        }
        private void Continue()
        {
            // Preferences are updated before SaveAllPreferences, and the form closes only after
            // the save returns without throwing.
            SessionManager.Preferences.UpdateOnconnect = Form.AutomaticUpdate;
            SessionManager.Preferences.InsertWarning = Form.ResetWarnings;
            RLPreferencesHelper.SaveAllPreferences();

            Form.CloseForm();

        }

        private OptionsFormLangModel PrepareLangModel()
        {
            List<string> warningMsgs = new List<string>();
            warningMsgs.Add(language.RL0144);
            return new OptionsFormLangModel
            {
                FormTitle = language.RL0127,
                BtnOK = language.RL0016,
                BtnCancel = language.RL0011,
                LblUpdateFormulas = language.RL0128,
                LblHint = language.RL0129,
                CboConfirm_Yes = language.RL0040,
                CboConfirm_No = language.RL0041,
                CboConfirm_Confirm = language.RL0132,
                LblResetWarnings = language.RL0190,
                WarningMessages = warningMsgs,
                WarningMsgText = language.RL0134,
                WarningMsgTitle = language.RL0153
            };
        }
        #endregion

    }
}
