/*
 * Wraps a WinForms ToolTip and the LinkLabel it is anchored to, so callers can show a timed
 * message with only a string and an optional duration.
 */
using PolyWorksObmeVo.UI.Util;
using System.Windows.Forms;

namespace PolyWorksObmeVo.UI.TaskPane
{
    internal class PolyToolTip : IPolyToolTip
    {

        System.Windows.Forms.ToolTip ToolTip { get; set; }
        LinkLabel Label { get;set; }

        public PolyToolTip(System.Windows.Forms.ToolTip t, LinkLabel l)
        {
            Label = l;
            ToolTip = t; 
        }

        public void Show(string msg, int delay = 3000)
        {
            ToolTip.Show(msg, this.Label, delay);
        }
    }
}
