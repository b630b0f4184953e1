/*
 * Supplies the localized ribbon texts for the undo command: its label, the restore prompt, the
 * warning caption, and the message shown while the spreadsheet is in edit mode.
 */
using System;
using PolyWorksObmeVo.Logic.Util;
using PolyWorksObmeVo.Resources.Language;
using PolyWorksObmeVo.Util;

namespace PolyWorksObmeVo.Controller.Ribbon
{
    public class RibbonUndoController
    {
        public String GetRestoreLastInsertMsg()
        {
            return language.RL0150;
        }

        public String GetUndoLabel()
        {
            return language.RL0149;
        }

        public String GetWarningWindowCaption()
        {
            return language.RL0037;
        }

        public string GetExcelInEditModeMessage()
        {
            return language.RL0191;
        }
    }
}
