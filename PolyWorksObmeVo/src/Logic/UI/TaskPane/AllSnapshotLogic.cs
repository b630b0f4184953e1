/*
 * Fetches a snapshot image for a PWSnap from the data source and inserts it into the report
 * workbook. The snapshot's RI flag chooses between a report-item image and a control-view image.
 * The report-item and control-view snapshot logics set that flag before delegating here.
 */
using PolyWorksObmeVo.Util;
using System.Threading.Tasks;
using PolyWorksObmeVo.Logic.Core;
using System.Drawing;

namespace PolyWorksObmeVo.Logic.UI.TaskPane
{
    public class AllSnapshotLogic : LogicBase, IAllSnapshotLogic
    {
        /// <summary>
        /// Being static, this lock serialises workbook inserts across all instances. The image
        /// fetch happens before the lock, so several downloads can run at once.
        /// </summary>
        private static readonly object _object = new object();

        public AllSnapshotLogic()
            :base()
        {

        }

        public AllSnapshotLogic(IReportWorkbook wb)
            : base(wb)
        {

        }

        public async Task InserNewImageASync(PWSnap tempPW)
        {

            try
            {
                var image = await GetImage(tempPW);
                lock (_object)
                {
                   ReportWorkbook.InsertSnapshot(tempPW, image);
                }
            }
            catch (System.Exception ex)
            {
                // Failures are logged and then rethrown to the caller.
                Log.LogEntry(ex);
                throw ex;
            }
        }

        private async Task<Image> GetImage(PWSnap localPWSnap)
        {
            if (localPWSnap.RI)
            {
                return await this.DataSource.GetReportItemSnapshotImage(
                    localPWSnap.Context.Workspace,
                    localPWSnap.Context.Project,
                    localPWSnap.Context.Piece,
                    localPWSnap.Context.ReportItemSnapshot);
            }
            return await this.DataSource.GetControlViewSnapshotImage(
                localPWSnap.Context.Workspace,
                localPWSnap.Context.Project,
                localPWSnap.Context.Piece,
                localPWSnap.Context.ControlView,
                localPWSnap.Context.ControlViewSnapshot);
        }

    }
}
