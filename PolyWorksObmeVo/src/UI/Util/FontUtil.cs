/*
 * Holds the current font size and applies it to a whole tree of controls. Increase and decrease
 * move the size in steps of 2 between fixed bounds. Every change that goes through ApplyFontChange
 * also stores the size in SessionManager.Preferences.
 */
using PolyWorksObmeVo.Util;
using System.Drawing;
using System.Windows.Forms;

namespace PolyWorksObmeVo.UI.Util
{
    public class FontUtil
    {
        public const int MaxFontSize = 13;
        public const int MinFontSize = 9;

        public const string FontFamily = "Microsoft Sans Serif";

        public int FontSize { get; set; }

        public FontUtil()
        {
            FontSize = 9;
        }

        public void IncreaseFontSize(Control.ControlCollection ctrls)
        {
            // Starting from 9, increases give 11, then 13. A further call returns at this check
            // and changes nothing.
            if (FontSize >= MaxFontSize)
            {
                return;
            }
            FontSize += 2;
            ApplyFontChange(ctrls);
        }

        public void DecreaseFontSize(Control.ControlCollection ctrls)
        {
            if (FontSize <= MinFontSize)
            {
                return;
            }

            FontSize -= 2;
            ApplyFontChange(ctrls);
        }

        /// <summary>
        /// Sets only this one control, not its children. It also skips the preference write that
        /// ApplyFontChange does.
        /// </summary>
        public void ApplyFontSizeLabel(Control ctrl, int fontSize)
        {
            FontSize = fontSize;
            ctrl.Font = new Font(FontFamily, fontSize);
        }

        public void ApplyFontSize(Control.ControlCollection ctrls, int fontSize)
        {
            // The given size is used as is and is not kept within MinFontSize and MaxFontSize.
            FontSize = fontSize;
            ApplyFontChange(ctrls);
        }


        private void ApplyFontChange(Control.ControlCollection ctrls)
        {
            foreach (Control ctrl in ctrls)
            {
                // Recurses into child controls before setting the font on the parent itself.
                if (ctrl.Controls != null)
                {
                    ApplyFontChange(ctrl.Controls);
                }
                ctrl.Font = new Font(FontFamily, FontSize);
            }
            // Each level of the recursion writes this value again, so the last write stores the
            // same size.
            SessionManager.Preferences.FontSize = FontSize;
        }
    }
}
