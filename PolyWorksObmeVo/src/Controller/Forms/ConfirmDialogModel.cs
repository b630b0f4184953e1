/*
 * Holds the texts and display flags for a confirmation dialog, with defaults filled from the
 * localized language resources in the constructor. Callers override only what differs, as
 * ConfirmController does for Title and ShowCheck; an object initializer runs after these
 * constructor defaults.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using PolyWorksObmeVo.Resources.Language;

namespace PolyWorksObmeVo.Controller.Forms
{
    [ExcludeFromCodeCoverage]
    public class ConfirmDialogModel
    {
        public String Caption { get; set; }
        public String Title { get; set; }
        public String CheckTitle { get; set; }
        public String CancelBtnText { get; set; }
        public String OkBtnText { get; set; }
        public bool ShowIcon { get; set; }
        public bool ShowCheck { get; set; }
        public String NoBtnText { get; set; }
        public String YesBtnText { get; set; }
        public PolyMessageBoxButtons Buttons { get; set; }
        public bool TopMost { get; set; } = false;

        /// <summary>
        /// By default the icon and check box are hidden and only an OK button is offered.
        /// </summary>
        public ConfirmDialogModel()
        {
            Caption = language.RL0153;
            CheckTitle = language.RL0145;
            CancelBtnText = language.RL0011;
            OkBtnText = language.RL0016;
            ShowIcon = false;
            ShowCheck = false;
            YesBtnText = language.RL0040;
            NoBtnText = language.RL0041;
            Buttons = PolyMessageBoxButtons.OK;
            TopMost = false;
        }

    }
}
