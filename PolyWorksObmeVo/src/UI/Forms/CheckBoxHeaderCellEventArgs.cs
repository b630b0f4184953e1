/*
 * Carries the header checkbox's new state to click subscribers as the integer value of its
 * CheckType.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace PolyWorksObmeVo.UI.Forms
{
    public class CheckBoxHeaderCellEventArgs : EventArgs
    {
        public int CheckState { get; set; }

        public CheckBoxHeaderCellEventArgs(int checkState)
        {
            CheckState = checkState;
        }
    }
}
