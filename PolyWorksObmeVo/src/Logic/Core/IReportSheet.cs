/*
 * Contract for one report worksheet or chart: it wraps the Excel Worksheet or Chart, uses an
 * IPolyworksDataSource, and manages the formulas (IFormula) and snapshots (PWSnap) on it. Formulas
 * go in singly, asynchronously, or as UDFTable blocks at a column and row, and InsertType tags
 * each insert. Events fire before inserts, around table inserts, on progress and on selection
 * change. Range helpers convert between address strings and RangeSelection. Snapshot lookups are
 * overloaded for DrawingObjects, Picture and Pictures selections or the whole sheet.
 */
using Microsoft.Office.Interop.Excel;
using PolyWorksObmeVo.Logic.Undo;
using PolyWorksObmeVo.Polyworks;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Logic.Core
{
    public interface IReportSheet
	{
        IPolyworksDataSource DataSource { get; set; }
        string Id { get; }
        List<PWSnap> ListSnap { get; set; }
        string Name { get; }
        Microsoft.Office.Interop.Excel.Worksheet Worksheet { get; set; }
        Microsoft.Office.Interop.Excel.Chart Chart { get; set; }

        event EventHandler<ProgressReport> OnInsertProgress;
        event EventHandler<BeforeInsertEventData> BeforeInsert;
        event EventHandler BeforeUDFTableInsert;
        event EventHandler AfterUDFTableInsert;
        event EventHandler OnSelectionChanged;

        void AddFormula(IFormula formula);
        void AsociateSnaps(List<PWSnap> listnap);
        Task Copy(IReportSheet target);
        bool IsEmpty();
        List<IFormula> GetFormulas();
        Task<Image> GetOnlyImage(PWSnap tempPW);
        List<IReportObject> GetReportObjects();
        List<PWSnap> GetSnaps(DrawingObjects selection);
        List<PWSnap> GetSnaps(Picture selection);
        List<PWSnap> GetSnaps(Pictures selection);
        List<PWSnap> GetSnaps();
        List<PWPicture> GetPics();
        Task InsertDuplicatedSnapshot(PWSnap tempPW, Image image);
        /// <summary>
        /// InsertSnapshot is synchronous; InsertDuplicatedSnapshot returns a Task and must be
        /// awaited before relying on the copy.
        /// </summary>
        void InsertSnapshot(PWSnap tempPW, Image image);
        /// <summary>
        /// Arguments are column first, then row, the reverse of the row-first deltas of
        /// IObmeVo.InsertUDF; swapping them misplaces the formula.
        /// </summary>
        void InsertUDF(string udf, int colIndex, int rowIndex, InsertType insertType = InsertType.NormalInsert);
        Task InsertUDFAsync(string udf, int colIndex, int rowIndex, InsertType insertType = InsertType.NormalInsert);
        Task InsertUDFTableAsync(UDFTable udfs, int colIndex, int rowIndex);
        /// <summary>
        /// This overload adds calculateMergedCells and an activePiece defaulting to the empty
        /// string.
        /// </summary>
        Task InsertUDFTableAsync(UDFTable udfs, int colIndex, int rowIndex, bool calculateMergedCells, InsertType insertType = InsertType.NormalInsert, string activePiece = "");
        RangeSelection ParseRange(string range);
        void RemoveFormula(IFormula e);
        void Rename(string name);
        void RemoveSnap(string id);
        void UpdateSnap(string id, PWSnap snap);
        void UpdateSnapContext(string id, PWInspector.Common.Models.Context ctx);
        List<PendingFormula> FindPendingFormulas();
        string GetCellFormula(int column, int row);
        SnapData GetSnapData(string snap);
        void CopySnapsAndPics(IReportSheet to);
        RangeSelection GetRangeFromString(string range);
        /// <summary>
        /// Inverse of GetRangeFromString: turns a RangeSelection back into an address string.
        /// </summary>
        string GetStringFromRange(RangeSelection selection);
        RangeSelection GetUsedRange();
        void SelectRange(string range);
        string GetSelection();
        bool IsMergedCell(RangeSelection selection);
        bool ExistsFormula(Func<string, bool> selector);
        IEnumerable<ReportCell> FindPWFormulas();
        PWPicture GetSnapPreview(string snapId);
        int GetUsedRangeCount();
    }
}
