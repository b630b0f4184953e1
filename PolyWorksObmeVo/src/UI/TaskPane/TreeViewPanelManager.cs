/*
 * Gathers tree-view display panels from tab pages and picks the panel that should show a given
 * tree node, falling back to a default panel.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using PWInspector.Common.Models;

namespace PolyWorksObmeVo.UI.TaskPane
{
    internal class TreeViewPanelManager
    {
        public List<IViewTreeDisplay> DisplayPanels { get; set; }
        public IViewTreeDisplay DefaultDisplay { get; set; }

        public TreeViewPanelManager()
        {
            DisplayPanels = new List<IViewTreeDisplay>();
            DefaultDisplay = null;
        }

        public void AddPanels(TabControl.TabPageCollection t)
        {
            foreach (TabPage tab in t)
            {
                IViewTreeDisplay p = FindPanel(tab.Controls);
                if (p != null && DisplayPanels.Find(e => e == p ) == null) DisplayPanels.Add(p);
            }
        }

        /// <summary>
        /// Returns only the first direct child that implements IViewTreeDisplay, without searching
        /// nested controls; null means the tab has no such child.
        /// </summary>
        private IViewTreeDisplay FindPanel(Control.ControlCollection controls)
        {
            IViewTreeDisplay p = null;
            for (int i = 0; i < controls.Count && p == null; i++)
            {
                Control con = controls[i];
                if (con is IViewTreeDisplay)
                    p = (IViewTreeDisplay)con;
            }
            return p;
        }

        public IViewTreeDisplay FindPanelToDisplay(TreeNodeObj obj)
        {
            IViewTreeDisplay p = null;

            // The loop keeps going after a match, so when several panels accept the object, the
            // last one in the list wins.
            foreach (IViewTreeDisplay view in DisplayPanels)
            {
                if (view.ShouldDisplay(obj)) p = view;
            }

            // DefaultDisplay is null until a caller sets it, so the result can be null.
            if (p == null) p = DefaultDisplay;

            return p;
        }
    }
}
