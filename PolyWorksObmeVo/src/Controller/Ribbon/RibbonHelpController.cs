/*
 * Supplies the localized texts for the ribbon's help menu (label, user guide, release notes,
 * about), its unexpected-error message and its message title. Each one is read straight from the
 * language resources.
 */
using PolyWorksObmeVo.Resources.Language;

namespace PolyWorksObmeVo.Controller.Ribbon
{
    public class RibbonHelpController
    {
        public string GetHelpLabel()
        {
            return language.RL0138;
        }

        public string GetHelpUserGuideLabel()
        {
            return language.RL0140;
        }

        public string GetHelpReleaseNotesLabel()
        {
            return language.RL0139;
        }

        public string GetHelpAboutLabel()
        {
            return language.RL0044;
        }

        public string GetUnexpectedErrorMsg()
        {
            return language.RL0143;
        }

        public string GetMessageTitle()
        {
            return language.RL0153;
        }

        public RibbonHelpController()
        {
        }
    }
}
