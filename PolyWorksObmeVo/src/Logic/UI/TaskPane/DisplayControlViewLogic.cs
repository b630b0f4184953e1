/*
 * Shows a control view's snapshot. UpdateSnapshotModel stores the context and loads its snapshot
 * image into Image, and GetSnapshotId looks up the first snapshot of a control view.
 * InsertNewImageAsync passes a new snapshot to the shared snapshot logic as a control-view
 * snapshot.
 */
using PolyWorksObmeVo.Logic.Core;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Threading.Tasks;
using LanroVel.Inspector;
using PWInspector.Common.Models;

namespace PolyWorksObmeVo.Logic.UI.TaskPane
{
    public class DisplayControlViewLogic : LogicBase
    {
        public Context Context { get; set; }
        public Image Image { get; set; }
        private IAllSnapshotLogic SnapsLogic { get; set; }

        public DisplayControlViewLogic()
        {
            Init(new AllSnapshotLogic());
        }

        public DisplayControlViewLogic(IReportWorkbook book, IAllSnapshotLogic snapsLogic)
            : base(book)
        {
            Init(snapsLogic);
        }

        public void Init(IAllSnapshotLogic snapsLogic)
        {
            Context = new Context();
            SnapsLogic = snapsLogic;
        }



        public async Task InsertNewImageAsync(PWSnap tempPW)
        {
            // RI set to false selects the control-view image path in the shared logic.
            tempPW.RI = false;
            try
            {
                await SnapsLogic.InserNewImageASync(tempPW);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            
        }

        /// <summary>
        /// The control view and snapshot are taken from the context. A null snapshot id, or any
        /// exception from the fetch, sets Image to null instead of propagating.
        /// </summary>
        public async Task UpdateSnapshotModel(string controlViewId, Context context)
        {
            Context = context;
            try
            {
                if (Context.ControlViewSnapshot == null)
                {
                    Image = null;
                    return;
                }
                Image = await DataSource.GetControlViewSnapshotImage(
                    Context.Workspace, 
                    Context.Project, 
                    Context.Piece, 
                    Context.ControlView, 
                    Context.ControlViewSnapshot);
            }
            catch (System.Exception)
            {
                Image = null;
            }


        }


        /// <summary>
        /// Returns the id of the first snapshot listed for the context's control view, or an empty
        /// string when there are none.
        /// </summary>
        public async Task<string> GetSnapshotId(Context context)
        {
            var snaps = await DataSource.GetControlViewSnapshots(
                    context.Workspace,
                    context.Project,
                    context.Piece,
                    context.ControlView);
            if (snaps.Count > 0)
                return snaps[0].Id;
            return string.Empty;
        }
    }
}
