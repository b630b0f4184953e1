/*
 * Supplies the localized show and hide labels and the title for the task panel, each read directly
 * from the language resources.
 */
using System;
using PolyWorksObmeVo.Resources.Language;

namespace PolyWorksObmeVo.Controller.Ribbon
{
    public class RibbonTaskPanelController
    {
        public String GetHideLabel()
        {
            return language.RL0002;
        }

        public String GetShowLabel()
        {
            return language.RL0001;
        }

        public String GetTaskPanelTitle()
        {
            return language.RL0018;
        }
    }
}
