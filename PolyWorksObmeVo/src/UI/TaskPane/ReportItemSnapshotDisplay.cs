/*
 * Loads a report item snapshot's picture through ReportItemSnapshotLogic on a TaskManager run.
 * When the run completes, the picture box gets Logic.Image on the UI thread. The insert button and
 * a double-click on the picture both reach InsertEvent, which inserts the picture for the context
 * of the last load.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using PolyWorksObmeVo.Controller.TaskPane;
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Logic.UI;
using PolyWorksObmeVo.Util;
using PWInspector.Common.Models;

namespace PolyWorksObmeVo.UI.TaskPane
{
    /// <summary>
    /// Panel of a report item snapshot: shows its picture and inserts it into the active sheet.
    /// </summary>
    public class ReportItemSnapshotDisplay : UserControl, IViewTreeDisplay
    {
        private ReportItemSnapshotLogic Logic { get; set; }
        private TaskManager TaskManager { get; set; }
        /// <summary>
        /// Context of the last load, read by InsertEvent.
        /// </summary>
        private Context Ctx { get; set; }

        private PictureBox pbSnapshot;

        public ReportItemSnapshotDisplay()
        {
            Logic = new ReportItemSnapshotLogic();
            TaskManager = new TaskManager();
            pbSnapshot = new PictureBox
            {
                BackColor = System.Drawing.Color.White,
                Cursor = Cursors.Hand,
                Dock = DockStyle.Fill,
                SizeMode = PictureBoxSizeMode.Zoom
            };
            pbSnapshot.DoubleClick += InsertEvent;
            // The panel holds only the picture, with no text.
            Controls.Add(pbSnapshot);
        }

        public void SetLangModel(PolyworksTaskPanelLangModel langModel)
        {
        }

        public UserControl GetUserControl()
        {
            return this;
        }

        /// <summary>
        /// The tree does not put the snapshot into the context, so the node gives it.
        /// </summary>
        public async Task LoadDisplayAsync(TreeNodeObj obj, Context ctx)
        {
            // Written before the run starts, since the ctx passed to RefreshModelAsync is all the
            // logic gets.
            ctx.ReportItemSnapshot = obj.Id;
            ctx.ReportItemSnapshotName = obj.Name;
            Ctx = ctx;
            // The completion callback uses Invoke because the image must be set on the UI thread.
            await TaskManager.Run(async () => await Logic.RefreshModelAsync(ctx),
                () => Invoke(new Action(() => pbSnapshot.Image = Logic.Image)));
        }

        public bool ShouldDisplay(TreeNodeObj obj)
        {
            return obj.Type == TreeNodeObj.TreeNodeType.ReportItemSnapshot;
        }

        /// <summary>
        /// A snapshot is inserted as a picture, not as a formula.
        /// </summary>
        public string BuildUdf()
        {
            return string.Empty;
        }

        public async void InsertEvent(object sender, EventArgs e)
        {
            try
            {
                // With no picture loaded, nothing is inserted.
                if (Logic.Image != null)
                {
                    await Logic.InsertNewImageAsync(new PWSnap("", Ctx));
                }
            }
            catch (Exception ex)
            {
                // Logged rather than thrown, because this is an async void handler.
                Log.LogEntry("Error inserting report item snapshot", ex);
            }
        }

        public void CancelLoading()
        {
            // Only the run is cancelled, as this panel has no grid.
            TaskManager.Cancel();
        }
    }
}
