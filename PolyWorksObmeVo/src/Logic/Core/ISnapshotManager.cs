/*
 * Contract for the snapshot side of a report sheet, working on ReportSheet through DataSource.
 * Snapshot images are inserted as Excel Pictures, either directly or as duplicates of an original,
 * and FindImageInSheet looks a Picture up by id. SnapData per snapshot can be added with its
 * Picture, then read, updated, given a new Context or removed by id. Its members mirror the
 * snapshot members of IReportSheet.
 */
using Microsoft.Office.Interop.Excel;
using PolyWorksObmeVo.Polyworks;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Logic.Core
{
    public interface ISnapshotManager
    {
        IPolyworksDataSource DataSource { get; set; }
        IReportSheet ReportSheet { get; set; }

        void AsociateSnaps(List<PWSnap> listSnap);
        void CleanErased();

        Picture FindImageInSheet(string id);
        Task<Image> GetOnlyImage(PWSnap localPWSnap);
        List<PWSnap> GetSnaps(DrawingObjects selection);
        List<PWSnap> GetSnaps(Picture selection);
        List<PWSnap> GetSnaps(Pictures selection);
        Task InsertDuplicatedSnapshot(PWSnap original, Image image);
        void InsertSnapshot(PWSnap tempPW, Image image);
        Task Update(PWSnap localPWSnap);
        void UpdateClonedSnap(PWSnap localPWSnap);

        SnapData GetSnapData(string snap);
        void RemoveSnap(string id);
        void UpdateSnap(string id, PWSnap snap);
        void AddSnapData(PWSnap snap, Picture pic);
        void UpdateSnapContext(string idSnap, PWInspector.Common.Models.Context ctx);
    }
}
