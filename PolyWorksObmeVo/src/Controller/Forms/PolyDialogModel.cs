/*
 * Holds the window title, heading and button texts for a simple OK/cancel dialog. Each is
 * defaulted from the localized language resources in the constructor and can be overridden
 * afterwards.
 */
using PolyWorksObmeVo.Resources.Language;
using System;
using System.Diagnostics.CodeAnalysis;

namespace PolyWorksObmeVo.Controller.Forms
{
    [ExcludeFromCodeCoverage]
    public class PolyDialogModel
    {
        public String WindowTitle { get; set; }
        public String Title { get; set; }
        public String CancelBtnText { get; set; }
        public String OkBtnText { get; set; }

        public PolyDialogModel()
        {
            WindowTitle = language.RL0003;
            Title = language.RL0114;
            CancelBtnText = language.RL0011;
            OkBtnText = language.RL0010;
        }
    }
}
