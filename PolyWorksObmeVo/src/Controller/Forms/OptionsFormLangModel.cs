/*
 * Carries the localized texts for the options form as plain settable strings, filled in by whoever
 * builds the model.
 */
using System;
using System.Collections.Generic;
using PolyWorksObmeVo.Util;
using PolyWorksObmeVo.Resources.Language;

namespace PolyWorksObmeVo.Controller.Forms
{
    public class OptionsFormLangModel
    {
        public String FormTitle { get; set; }
        public String BtnOK { get; set; }
        public String BtnCancel { get; set; }
        public String LblUpdateFormulas { get; set; }
        public String LblHint { get; set; }
        public String CboConfirm_Yes { get; set; }
        public String CboConfirm_No { get; set; }
        public String CboConfirm_Confirm { get; set; }
        public String LblResetWarnings { get; set; }
        public List<String> WarningMessages { get; set; }
        public String WarningMsgText { get; set; }
        public String WarningMsgTitle { get; set; }

        public OptionsFormLangModel()
        {
            // WarningMessages starts as an empty list rather than null, so callers can add entries
            // or iterate over it without a null check.
            WarningMessages = new List<String>();
        }

    }
}
