/*
 * Loads a control view on a TaskManager run: first the snapshot id and picture, then the view's
 * dimensions into the grid. UpdateUI then runs on the UI thread, shows the picture and picks a
 * tab. HasControls is written during the load and read by UpdateUI, so it decides between the
 * Controls and Snapshot tabs. The insert button acts on whichever tab is selected, while
 * double-clicking the picture always inserts the snapshot. Ctx keeps the context of the last load
 * for those inserts.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using LanroVel.Inspector;
using PolyWorksObmeVo.Controller.TaskPane;
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Logic.UI.Controls;
using PolyWorksObmeVo.Logic.UI.TaskPane;
using PolyWorksObmeVo.UI.Controls;
using PolyWorksObmeVo.Util;
using PWInspector.Common.Models;

namespace PolyWorksObmeVo.UI.TaskPane
{
    /// <summary>
    /// Panel of a control view: a Controls tab with the view's dimensions, inserted as formulas,
    /// and a Snapshot tab with the view's first snapshot, inserted as a picture.
    /// </summary>
    public class ControlViewDisplay : UserControl, IViewTreeDisplay
    {
        private DisplayControlViewLogic SnapshotLogic { get; set; }
        private TaskManager TaskManager { get; set; }
        private Context Ctx { get; set; }
        /// <summary>
        /// False only when the grid failed to load for a view that has a snapshot id.
        /// </summary>
        private bool HasControls { get; set; }

        private TabControl tabControlView;
        private TabPage tabControls;
        private TabPage tabSnapshot;
        private DimensionsGrid ctrlDimensions;
        private PictureBox pbSnapshot;
        private Label lblNoSnapshot;

        public ControlViewDisplay()
        {
            SnapshotLogic = new DisplayControlViewLogic();
            TaskManager = new TaskManager();
            InitializeComponent();
            // Set after InitializeComponent, which gives the grid the all-controls logic.
            ctrlDimensions.Logic = new DimensionsGridCVLogic();
        }

        public void SetLangModel(PolyworksTaskPanelLangModel langModel)
        {
            tabControls.Text = langModel.ControlViewTab_Controls;
            tabSnapshot.Text = langModel.ControlViewTab_Snapshot;
            lblNoSnapshot.Text = langModel.ControlViewHasNoSnapshotMessage;
            ctrlDimensions.SetLangModel(langModel);
        }

        public UserControl GetUserControl()
        {
            return this;
        }

        /// <summary>
        /// The snapshot id goes into the context first: the dimensions logic tells a view without
        /// anything to show from a view with a snapshot but no controls by it. Only the first
        /// fails the load.
        /// </summary>
        public async Task LoadDisplayAsync(TreeNodeObj obj, Context ctx)
        {
            // Kept so that a later snapshot insert uses the context of this view.
            Ctx = ctx;
            await TaskManager.Run(async () =>
            {
                ctx.ControlViewSnapshot = await SnapshotLogic.GetSnapshotId(ctx);
                await SnapshotLogic.UpdateSnapshotModel(obj.Id, ctx);
                // Reset at every load, so a previous view's false does not carry over.
                HasControls = true;
                try
                {
                    await ctrlDimensions.UpdateModelAsync(obj.Id, ctx);
                }
                catch (CustomException) when (!string.IsNullOrEmpty(ctx.ControlViewSnapshot))
                {
                    HasControls = false;
                }
            }, UpdateUI);
        }

        public bool ShouldDisplay(TreeNodeObj obj)
        {
            return obj.Type == TreeNodeObj.TreeNodeType.ControlView;
        }

        /// <summary>
        /// The grid copies its selection itself (Ctrl+C), so there is no single formula here.
        /// </summary>
        public string BuildUdf()
        {
            return string.Empty;
        }

        public async void InsertEvent(object sender, EventArgs e)
        {
            // Any tab other than Controls inserts the snapshot.
            if (tabControlView.SelectedTab == tabControls)
            {
                await ctrlDimensions.Insert();
            }
            else
            {
                await InsertSnapshot();
            }
        }

        public void CancelLoading()
        {
            // Cancels both this panel's run and the grid's own loading.
            TaskManager.Cancel();
            ctrlDimensions.CancelLoading();
        }

        private void UpdateUI()
        {
            // Invoke moves the work to the UI thread, whichever thread runs this completion
            // callback.
            Invoke(new Action(() =>
            {
                pbSnapshot.Image = SnapshotLogic.Image;
                // The no-snapshot message shows exactly when there is no picture.
                lblNoSnapshot.Visible = SnapshotLogic.Image == null;
                if (HasControls)
                {
                    ctrlDimensions.RefreshUI();
                    tabControlView.SelectedTab = tabControls;
                }
                else
                {
                    ctrlDimensions.HideControls();
                    tabControlView.SelectedTab = tabSnapshot;
                }
            }));
        }

        private async Task InsertSnapshot()
        {
            try
            {
                // With no picture loaded, nothing is inserted.
                if (SnapshotLogic.Image != null)
                {
                    await SnapshotLogic.InsertNewImageAsync(new PWSnap("", Ctx));
                }
            }
            catch (Exception ex)
            {
                // Errors are logged, not thrown, because both callers are async void handlers,
                // where an escaping exception would surface on the UI thread's context.
                Log.LogEntry("Error inserting control view snapshot", ex);
            }
        }

        private async void PbSnapshot_DoubleClick(object sender, EventArgs e)
        {
            await InsertSnapshot();
        }

        /// <summary>
        /// lblNoSnapshot is docked at the top over the zoomed picture and starts hidden; UpdateUI
        /// shows it.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControlView = new System.Windows.Forms.TabControl();
            this.tabControls = new System.Windows.Forms.TabPage();
            this.tabSnapshot = new System.Windows.Forms.TabPage();
            this.ctrlDimensions = new PolyWorksObmeVo.UI.Controls.DimensionsGrid();
            this.pbSnapshot = new System.Windows.Forms.PictureBox();
            this.lblNoSnapshot = new System.Windows.Forms.Label();
            this.tabControlView.SuspendLayout();
            this.tabControls.SuspendLayout();
            this.tabSnapshot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSnapshot)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControlView
            // 
            this.tabControlView.Controls.Add(this.tabControls);
            this.tabControlView.Controls.Add(this.tabSnapshot);
            this.tabControlView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlView.Name = "tabControlView";
            // 
            // tabControls
            // 
            this.tabControls.Controls.Add(this.ctrlDimensions);
            this.tabControls.Name = "tabControls";
            this.tabControls.Text = "Controls";
            // 
            // tabSnapshot
            // 
            this.tabSnapshot.BackColor = System.Drawing.Color.White;
            this.tabSnapshot.Controls.Add(this.pbSnapshot);
            this.tabSnapshot.Controls.Add(this.lblNoSnapshot);
            this.tabSnapshot.Name = "tabSnapshot";
            this.tabSnapshot.Text = "Snapshot";
            // 
            // ctrlDimensions
            // 
            this.ctrlDimensions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrlDimensions.Name = "ctrlDimensions";
            // 
            // pbSnapshot
            // 
            this.pbSnapshot.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbSnapshot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbSnapshot.Name = "pbSnapshot";
            this.pbSnapshot.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbSnapshot.TabStop = false;
            this.pbSnapshot.DoubleClick += new System.EventHandler(this.PbSnapshot_DoubleClick);
            // 
            // lblNoSnapshot
            // 
            this.lblNoSnapshot.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblNoSnapshot.Name = "lblNoSnapshot";
            this.lblNoSnapshot.Padding = new System.Windows.Forms.Padding(10);
            this.lblNoSnapshot.Size = new System.Drawing.Size(200, 60);
            this.lblNoSnapshot.Visible = false;
            // 
            // ControlViewDisplay
            // 
            this.Controls.Add(this.tabControlView);
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Name = "ControlViewDisplay";
            this.tabControlView.ResumeLayout(false);
            this.tabControls.ResumeLayout(false);
            this.tabSnapshot.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbSnapshot)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
