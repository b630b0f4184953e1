using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using PolyWorksObmeVo.Controller.TaskPane;
using PolyWorksObmeVo.UI.Controls;
using PWInspector.Common.Models;

namespace PolyWorksObmeVo.UI.TaskPane
{
    /// <summary>
    /// Panel of the "all controls" node: every control of the piece's measurement objects in one
    /// grid, inserted as a block of formulas.
    /// </summary>
    public class AllControlsDisplay : UserControl, IViewTreeDisplay
    {
        private DimensionsGrid ctrlDimensions;

        public AllControlsDisplay()
        {
            // The grid's own logic lists the controls of all objects.
            ctrlDimensions = new DimensionsGrid();
            ctrlDimensions.Dock = DockStyle.Fill;
            Controls.Add(ctrlDimensions);
        }

        public void SetLangModel(PolyworksTaskPanelLangModel langModel)
        {
            ctrlDimensions.SetLangModel(langModel);
        }

        public UserControl GetUserControl()
        {
            return this;
        }

        public async Task LoadDisplayAsync(TreeNodeObj obj, Context ctx)
        {
            await ctrlDimensions.LoadDisplayAsync(obj.Id, ctx);
        }

        public bool ShouldDisplay(TreeNodeObj obj)
        {
            return obj.Type == TreeNodeObj.TreeNodeType.AllControls;
        }

        /// <summary>
        /// The grid copies its selection itself (Ctrl+C), so there is no single formula here.
        /// </summary>
        public string BuildUdf()
        {
            return string.Empty;
        }

        /// <summary>
        /// The grid logs its own insert errors.
        /// </summary>
        public async void InsertEvent(object sender, EventArgs e)
        {
            await ctrlDimensions.Insert();
        }

        public void CancelLoading()
        {
            ctrlDimensions.CancelLoading();
        }
    }
}
