/*
 * Loads the snapshot image for a report item from the data source into Image. It also passes
 * new-image requests on to the shared snapshot logic, after marking them as report-item snapshots.
 * RefreshModelAsync keeps the context it was given and reads the image using that context's
 * workspace, project, piece and snapshot ids.
 */
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Logic.UI.TaskPane;
using System.Drawing;
using System.Threading.Tasks;
using PWInspector.Common.Models;
using System;

namespace PolyWorksObmeVo.Logic.UI
{
    public class ReportItemSnapshotLogic : LogicBase
    {
        private Context Ctx { get; set; }
        public Image Image { get; set; }

        public IAllSnapshotLogic AllSnapshotsLogic { get; set; } 

        public ReportItemSnapshotLogic()
        {
            Init(new AllSnapshotLogic());
        }

        public ReportItemSnapshotLogic(IReportWorkbook wb, IAllSnapshotLogic snapsLogic)
            :base(wb)
        {
            Init(snapsLogic);
        }

        private void Init(IAllSnapshotLogic snaps)
        {
            Image = null;
            AllSnapshotsLogic = snaps;
        }

        public async Task RefreshModelAsync(Context ctx)
        {
            Ctx = ctx;
            Image = await DataSource.GetReportItemSnapshotImage(ctx.Workspace, ctx.Project, ctx.Piece, ctx.ReportItemSnapshot);
        }

        public async Task InsertNewImageAsync(PWSnap tempPW)
        {
            // Setting RI makes the shared snapshot logic fetch a report-item image rather than a
            // control-view image.
            tempPW.RI = true;
            await AllSnapshotsLogic.InserNewImageASync(tempPW);
        }


    }
}
