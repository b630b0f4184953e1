/*
 * Returns the localized label and screen tip for the replace-piece ribbon button straight from the
 * language resources.
 */
using System;
using PolyWorksObmeVo.Resources.Language;

namespace PolyWorksObmeVo.Controller.Ribbon.ReplacePiece
{
    public class RibbonReplacePieceController
    {
        public String GetReplacePieceLabel()
        {
            return language.RL0193;
        }

        public String GetReplacePieceScreenTip()
        {
            return language.RL0201;
        }
    }
}
