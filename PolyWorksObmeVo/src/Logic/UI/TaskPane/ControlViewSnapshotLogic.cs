/*
 * Loads a control-view snapshot image into Image for a given context, and passes new snapshots to
 * the shared snapshot logic marked as control-view snapshots.
 */
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Logic.UI.TaskPane;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Threading.Tasks;
using PWInspector.Common.Models;

namespace PolyWorksObmeVo.Logic.UI.TaskPane
{
    public class ControlViewSnapshotLogic : LogicBase
    {

        public Image Image { get; set; }

        public IAllSnapshotLogic AllSnapsLogic { get; set; }



        public ControlViewSnapshotLogic()
        {
            Image = null;
            this.AllSnapsLogic = new AllSnapshotLogic();
        }

        public ControlViewSnapshotLogic(
            IReportWorkbook workbook,
            IAllSnapshotLogic logic)
            : base(workbook)
        {
            this.AllSnapsLogic = logic;

        }

        /// <summary>
        /// Unlike the other snapshot logics, this does not keep the context; only the fetched image
        /// is stored.
        /// </summary>
        public async Task RefreshModelAsync(Context ctx)
        {

                Image = await DataSource.GetControlViewSnapshotImage(ctx.Workspace, ctx.Project, ctx.Piece, ctx.ControlView, ctx.ControlViewSnapshot);

        }

        public async Task InsertNewImageAsync(PWSnap tempPW)
        {
            // Clearing RI makes the shared logic fetch a control-view image.
            tempPW.RI = false;
            await AllSnapsLogic.InserNewImageASync(tempPW);
        }


    }
}
