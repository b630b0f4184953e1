using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using PolyWorksObmeVo.Controller.TaskPane;
using PWInspector.Common.Models;

namespace PolyWorksObmeVo.UI.TaskPane
{
    /// <summary>
    /// A panel of the task pane that shows the node selected in the tree and inserts formulas or
    /// snapshots for it.
    /// </summary>
    public interface IViewTreeDisplay
    {
        void SetLangModel(PolyworksTaskPanelLangModel langModel);

        UserControl GetUserControl();

        /// <summary>
        /// ctx holds the ids and names of the node's ancestors, read from the tree.
        /// </summary>
        Task LoadDisplayAsync(TreeNodeObj obj, Context ctx);

        bool ShouldDisplay(TreeNodeObj obj);

        string BuildUdf();

        /// <summary>
        /// Handler of the task pane's insert button.
        /// </summary>
        void InsertEvent(object sender, EventArgs e);

        void CancelLoading();
    }
}
