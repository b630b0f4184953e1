using System.Drawing;
using System.Windows.Forms;

namespace PolyWorksObmeVo.UI.Controls
{
    /// <summary>
    /// Scrolling panel that keeps its position when a child control gets the focus, so clicking a
    /// grid row does not jump the view to the grid's top.
    /// </summary>
    public class PanelNoScrollOnFocus : Panel
    {
        protected override Point ScrollToControl(Control activeControl)
        {
            return DisplayRectangle.Location;
        }
    }
}
