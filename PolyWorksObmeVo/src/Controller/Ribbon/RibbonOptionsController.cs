/*
 * Supplies the localized label for the ribbon's options button.
 */
using PolyWorksObmeVo.Resources.Language;

namespace PolyWorksObmeVo.Controller.Ribbon
{
    public class RibbonOptionsController
    {
        public string GetOptionsLabel()
        {
            return language.RL0131;
        }

        public RibbonOptionsController()
        {
        }
    }
}
