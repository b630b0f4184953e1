/*
 * Looks up names, ids and images of snapshots and control views for a PWSnap by querying the
 * workbook's data source with the snap's workspace, project and piece context. Each name or id
 * lookup fetches a fresh list and takes the first entry that matches on name or id. It returns an
 * empty string when nothing matches. The snap's RI flag chooses between report-item snapshots and
 * control-view snapshots.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using LanroVel.Inspector;
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Polyworks;

namespace PolyWorksObmeVo.Logic.UI.Forms
{
    /// <summary>
    /// Encapsulates use of PWDataProcessor
    /// </summary>
    internal class DataSourceSnapUtil
    {
        private IReportWorkbook Workbook { get; set; }

        /// <summary>
        /// Re-read from Workbook on every access rather than cached when the object is built.
        /// </summary>
        private IPolyworksDataSource DataSource { get { return Workbook.DataSource; } }

        public DataSourceSnapUtil(IReportWorkbook ws)
        {
            Workbook = ws;
        }


        public async Task<string> GetControlViewId(PWSnap pwsnap, string cvName)
        {

            // Name comparison is exact and case-sensitive, and Find takes the first match, so
            // duplicate names resolve to whichever control view the data source lists first.
            var cv = (await DataSource.GetControlViews(pwsnap.Context.Workspace, pwsnap.Context.Project, pwsnap.Context.Piece, null, null)).Find(e => e.Name == cvName);
            if (cv != null) return cv.Id;

            return string.Empty;
        }

        public async Task<string> GetSnapshotName(PWSnap pwsnap)
        {
            var snapshot = (await DataSource.GetReportItemSnapshot(pwsnap.Context.Workspace, pwsnap.Context.Project, pwsnap.Context.Piece)).Find(e => 
            e.Id == pwsnap.Context.ReportItemSnapshot);
            if (snapshot != null) return snapshot.Name;

            return string.Empty;
        }

        public async Task<string> GetCVName(PWSnap pwsnap)
        {
            // Inverse of GetControlViewId: matches on the id stored in the snap's context and
            // returns the name.
            var cv = (await DataSource.GetControlViews(pwsnap.Context.Workspace, pwsnap.Context.Project, pwsnap.Context.Piece, null, null)).Find(e => e.Id == pwsnap.Context.ControlView);
            if (cv != null) return cv.Name;
            return string.Empty;
        }

        public async Task<string> GetCVSnapshotName(PWSnap pwsnap)
        {
            // The search is scoped to the snap's ControlView, so a snapshot id belonging to
            // another control view yields an empty string.
            var snapshot = (await DataSource.GetControlViewSnapshots(pwsnap.Context.Workspace, pwsnap.Context.Project, pwsnap.Context.Piece, pwsnap.Context.ControlView)).Find(e => e.Id == pwsnap.Context.ControlViewSnapshot);
            if (snapshot != null) return snapshot.Name;
            return string.Empty;
        }
        public async Task<string> GetSnapshotId(PWSnap pwsnap)
        {
            if (pwsnap.RI)
            {
                // Report-item snaps are resolved by the stored snapshot name.
                var ss = (await DataSource.GetReportItemSnapshot(pwsnap.Context.Workspace, pwsnap.Context.Project, pwsnap.Context.Piece)).Find(e => e.Name == pwsnap.Context.ReportItemSnapshotName);
                if (ss != null) return ss.Id;
                return string.Empty;
            }
            else
            {
                var l = await DataSource.GetControlViewSnapshots(pwsnap.Context.Workspace, pwsnap.Context.Project, pwsnap.Context.Piece, pwsnap.Context.ControlView);
                // Control-view snaps take the first listed snapshot without checking
                // ControlViewSnapshot or any name, and an empty list gives an empty string.
                if (l.Count > 0) return l[0].Id;
                return string.Empty;
            }
        }

        public async Task<Image> GetImageAsync(PWSnap localPWSnap)
        {

            // Images are fetched by the stored ids, not names, so the relevant snapshot id must
            // already be in the context.
            if (localPWSnap.RI)
            {
                return await DataSource.GetReportItemSnapshotImage(
                    localPWSnap.Context.Workspace,
                    localPWSnap.Context.Project,
                    localPWSnap.Context.Piece,
                    localPWSnap.Context.ReportItemSnapshot
                    );
            }
            else
            {
                return await DataSource.GetControlViewSnapshotImage(
                    localPWSnap.Context.Workspace,
                    localPWSnap.Context.Project,
                    localPWSnap.Context.Piece,
                    localPWSnap.Context.ControlView,
                    localPWSnap.Context.ControlViewSnapshot
                    );
            }
        }
    }
}
