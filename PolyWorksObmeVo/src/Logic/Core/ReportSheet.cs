/*
 * Wraps one Excel worksheet as a report sheet. It keeps a stable id in a worksheet custom
 * property, writes tables of UDF formula strings into cells, passes snapshot work to a
 * SnapshotManager, and copies cells, snapshots and pictures to another sheet. Async table inserts
 * make two passes through ExcelTask.Run and ComExecution.ExecuteWithFilter, with Excel's
 * Interactive flag turned off during each pass. The first pass clears the target cells and the
 * second writes them, raising before, progress and after events along the way. Formulas registered
 * through AddFormula are matched by position against a scan of the used range to find cells that
 * are not yet registered.
 */
using Excel = Microsoft.Office.Interop.Excel;
using Drawing = System.Drawing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Diagnostics;
using PolyWorksObmeVo.Logic.Undo;
using PolyWorksObmeVo.Util;
using PolyWorksObmeVo.Logic.Util;
using System.Runtime.InteropServices;
using PolyWorksObmeVo.Polyworks;
using PWInspectorCOM.Util;
using Log = PolyWorksObmeVo.Util.Log;

namespace PolyWorksObmeVo.Logic.Core
{
    /// <summary>
    /// Row and column indexes in the public methods are zero-based and are shifted by one before
    /// reaching Excel's one-based Cells; for example, column 0, row 2 is cell A3.
    /// </summary>
    public class ReportSheet : IReportSheet
    {
        public class CUSTOM_PROP
        {
            /// <summary>
            /// Name of the worksheet custom property that holds the sheet id; ReadSheetId looks for
            /// it and WriteSheetId creates it.
            /// </summary>
            public static readonly string REPORT_SHEET_ID = "PolyworksSheetId";
        }

        /// <summary>
        /// Raised with null arguments around every UDF insert; the after event is raised from a
        /// finally block, so it fires even when the write throws.
        /// </summary>
        public event EventHandler BeforeUDFTableInsert;
        public event EventHandler AfterUDFTableInsert;
        /// <summary>
        /// Raised once per non-empty entry written during the write pass, never during the clearing
        /// pass.
        /// </summary>
        public event EventHandler<ProgressReport> OnInsertProgress;
        /// <summary>
        /// Carries the sheet, the table and the target position before any cell changes; for
        /// snapshots it is raised after the snapshot manager has inserted the picture.
        /// </summary>
        public event EventHandler<BeforeInsertEventData> BeforeInsert;
        /// <summary>
        /// Forwarded from the worksheet's SelectionChange event with null arguments.
        /// </summary>
        public event EventHandler OnSelectionChanged;

        // Properties
        public string Id { get; private set; } // Read from Excel custom properties to link with Workbook data model

        public string Name
        {
            get { return this.Worksheet.Name; }
        }
        public Excel.Worksheet Worksheet { get; set; }
        public Excel.Chart Chart { get; set; }

        public List<PWSnap> ListSnap { get; set; }
        /// <summary>
        /// The setter also hands the source to Snapshots, so Snapshots must be assigned before
        /// DataSource; with Snapshots still null the setter throws NullReferenceException.
        /// </summary>
        public IPolyworksDataSource DataSource { get =>this.DataSource_; set { DataSource_ = value; this.Snapshots.DataSource = value; } }


        public ISnapshotManager Snapshots { get; set; }

        private IPolyworksDataSource DataSource_ { get; set; }
        /// <summary>
        /// Registry of known formulas; IsRegistered matches by position, and AddFormula skips a
        /// formula only if the same object is already present.
        /// </summary>
        private List<IFormula> Formulas { get; set; } // Formulas that are conencted with their respective Excel cell

        private Excel.Application ExcelApp { get; set; }

        private IExcelTask ExcelTask { get; set; }

        private ISheetCopy SheetCopier { get; set; }

        private IComExecution ComExecution { get; set; }

        /// <summary>
        /// A sheet keeps its id in a custom property, so it is found again after the workbook is
        /// reopened; a sheet without one gets a new id.
        /// </summary>
        public ReportSheet(Excel.Worksheet sheet, IPolyworksDataSource ds, Excel.Application app, ISheetCopy sheetCopy)
        {
            Worksheet = sheet;
            ExcelApp = app;
            SheetCopier = sheetCopy;
            // Must run before the DataSource assignment below, because the DataSource setter
            // writes through Snapshots.
            Snapshots = new SnapshotManager(this);
            DataSource = ds;
            Formulas = new List<IFormula>();
            ListSnap = new List<PWSnap>();
            ExcelTask = new ExcelTask();
            ComExecution = new ComExecution();
            // ReadSheetId gives null when the property is absent, so a new sheet gets a fresh GUID
            // that is stored right away and read back on later loads.
            Id = ReadSheetId();
            if (string.IsNullOrEmpty(Id))
            {
                Id = Guid.NewGuid().ToString();
                WriteSheetId(Id);
            }
            Worksheet.SelectionChange += NotifySelectionChange;
        }

        // Methods
        public void Rename(string name)
        {
            this.Worksheet.Name = name;
        }

        public void InsertUDF(string udf, int colIndex, int rowIndex, InsertType insertType = InsertType.NormalInsert)
        {
            // A null or empty string returns before any event is raised.
            if (String.IsNullOrEmpty(udf)) { return; }

            try
            {
                this.BeforeUDFTableInsert?.Invoke(this, null);
                this.NotifyBeforeInsert(new BeforeInsertEventData(this.Worksheet, new[,] { { udf } }, colIndex, rowIndex, insertType));

                // This synchronous path writes on the calling thread without turning off
                // Interactive, without the COM filter and without progress events.
                Excel.Range cell = this.Worksheet.Cells[rowIndex + 1, colIndex + 1];
                cell.Value = udf;
            }
            finally
            {
                this.AfterUDFTableInsert?.Invoke(this, null);
            }
        }

        public async Task InsertUDFAsync(string udf, int colIndex, int rowIndex, InsertType insertType = InsertType.NormalInsert)
        {
            if (String.IsNullOrEmpty(udf)) { return; }

            var table = new[,] { { udf } };

            // Sent through the table path as a 1x1 table with calculateMergedCells false, so a
            // merged target cell is written only at its own cell rather than at its merge area.
            await InsertUDFTableAsync(new UDFTable(1, table), colIndex, rowIndex, false, insertType);
        }

        public async Task InsertUDFTableAsync(UDFTable udfs, int colIndex, int rowIndex)
        {
            // This overload turns merged-cell handling on, so merged areas are filled as a whole
            // and widen the column step.
            await this.InsertUDFTableAsync(udfs, colIndex, rowIndex, true);
        }

        public async Task InsertUDFTableAsync(UDFTable table, int colIndex, int rowIndex, bool calculateMergedCells, InsertType insertType = InsertType.NormalInsert, string pieceId = "")
        {
            var udfs = table.Table;

            try
            {
                this.BeforeUDFTableInsert?.Invoke(this, null);
                this.NotifyBeforeInsert(new BeforeInsertEventData(this.Worksheet, udfs, colIndex, rowIndex, insertType));

                // Disable interactivity to avoid error 
                // NOTE: ExcelTask is continuously accessing the COM for background operations
                //       and can cause these fatal errors on the Excel process or this.

                // Resets the target cells
                await ExcelTask.Run(()=>
                {
                    ComExecution.ExecuteWithFilter(() =>
                    {
                        this.InsertUDFTableOffInterative_(table, colIndex, rowIndex, calculateMergedCells, pieceId, true);
                    });
                });

                // Only the write pass is timed; the clearing pass is not counted in the logged
                // milliseconds.
                var watcher = new Stopwatch();
                watcher.Start();
                // Writes the UDF table
                await ExcelTask.Run(() =>
                {
                    ComExecution.ExecuteWithFilter(() =>
                    {
                        this.InsertUDFTableOffInterative_(table, colIndex, rowIndex, calculateMergedCells, pieceId);
                    });
                });
                watcher.Stop();
                var nCol = udfs.GetUpperBound(0) + 1;
                var nRows = udfs.GetUpperBound(1) + 1;
                var message = $"Inserted UDF table {nCol}x{nRows} in {watcher.ElapsedMilliseconds} miliseconds";
                Log.LogEntry(PWInspector.Common.Util.LoggingLevelType.Information, 
                    message);
            }
            finally
            {
                this.AfterUDFTableInsert?.Invoke(this, null);
            }
        }

        public void InsertSnapshot(PWSnap tempPW, Drawing.Image image)
        {
            this.Snapshots.InsertSnapshot(tempPW, image);
            // Sends the last entry of ListSnap as the inserted snap; with an empty list the index
            // is -1 and this throws ArgumentOutOfRangeException after the picture is already in
            // the sheet.
            NotifyBeforeInsert(new BeforeInsertEventData(this.Worksheet, null, 0, 0, InsertType.NormalInsert, ListSnap[ListSnap.Count - 1], true));
        }

        public async Task InsertDuplicatedSnapshot(PWSnap tempPW, Drawing.Image image)
        {
            await this.Snapshots.InsertDuplicatedSnapshot(tempPW, image);
            // Duplicated snapshots send no snap object, and they use the MultiPiecesReport insert
            // type.
            NotifyBeforeInsert(new BeforeInsertEventData(this.Worksheet, null, 0, 0, InsertType.MultiPiecesReport, null, true));
        }

        public async Task<Drawing.Image> GetOnlyImage(PWSnap tempPW)
        {
            return await Snapshots.GetOnlyImage(tempPW);
        }

        public void AsociateSnaps(List<PWSnap> listnap)
        {
            this.Snapshots.AsociateSnaps(listnap);
        }

        public List<PWSnap> GetSnaps(Excel.Pictures selection)
        {
            return Snapshots.GetSnaps(selection);
        }

        public List<PWSnap> GetSnaps(Excel.DrawingObjects selection)
        {
            return Snapshots.GetSnaps(selection);
        }

        public List<PWSnap> GetSnaps(Excel.Picture selection)
        {
            return Snapshots.GetSnaps(selection);
        }

        public void RemoveSnap(string id)
        {
            this.Snapshots.RemoveSnap(id);
        }

        public void UpdateSnap(string id, PWSnap snap)
        {
            this.Snapshots.UpdateSnap(id, snap);
        }

        public void UpdateSnapContext(string id, PWInspector.Common.Models.Context ctx)
        {
            this.Snapshots.UpdateSnapContext(id, ctx);
        }

        public PWPicture GetSnapPreview(string snapId)
        {
            // Copies the found picture's position and size into single-precision fields alongside
            // the picture itself.
            var offsetLayout = new PWPicture();
            var excelPicture = Snapshots.FindImageInSheet(snapId);
            offsetLayout.Pic = excelPicture;
            offsetLayout.Width = (float)excelPicture.Width;
            offsetLayout.Height = (float)excelPicture.Height;
            offsetLayout.Left = (float)excelPicture.Left;
            offsetLayout.Top = (float)excelPicture.Top;
            return offsetLayout;
        }

        /// <summary>
        /// Keeps only snaps whose Id equals the name of a picture on the sheet, refreshes each kept
        /// snap through AddSnapData, and replaces ListSnap with the result. For example, if
        /// ListSnap holds A and B and the sheet has only picture A, ListSnap becomes [A].
        /// </summary>
        public List<PWSnap> GetSnaps()
        {
            List<PWSnap> AuxListSnap = new List<PWSnap>();
            foreach (PWSnap Snap in this.ListSnap)
            {
                foreach (var Sheet in Worksheet.Pictures(Type.Missing) as Excel.Pictures)
                {
                    if (Sheet is Excel.Picture Pic && Pic.Name == Snap.Id)
                    {
                        Snapshots.AddSnapData(Snap, Pic);
                        AuxListSnap.Add(Snap);
                        break;
                    }
                }
            }
            this.ListSnap = AuxListSnap;
            return AuxListSnap;
        }

        public List<PWPicture> GetPics()
        {
            // Collects pictures not recognised as snapshots by IsPWSnap, recording each one's
            // position and size so it can be pasted at the same place.
            var shapes = Worksheet.Pictures(Type.Missing) as Excel.Pictures;
            var newList = new List<PWPicture>();
            foreach (var shape in shapes)
            {
                if (shape is Excel.Picture pic)
                {
                    if (!this.IsPWSnap(pic.Name))
                    {

                        var newPic = new PWPicture();
                        newPic.Pic = pic;
                        newPic.Top = (float)pic.Top;
                        newPic.Left = (float)pic.Left;
                        newPic.Height = (float)pic.Height;
                        newPic.Width = (float)pic.Width;
                        newList.Add(newPic);
                    }
                }
            }
            return newList;
        }

        public void CopySnapsAndPics(IReportSheet to)
        {
            // GetSnaps also prunes this sheet's ListSnap of snaps whose picture is gone.
            var snap = this.GetSnaps();
            for (int i = 0; i < snap.Count; i++)
            {
                // Each duplicated snapshot is finished before the next step, so none is still
                // inserting while the pictures below are being pasted.
                to.InsertDuplicatedSnapshot(snap[i], snap[i].Source).GetAwaiter().GetResult();
            }
            var Pic = this.GetPics();
            for(int i = 0; i < Pic.Count; i++)
            {
                // Uses the clipboard, so anything the user had copied is replaced.
                Pic[i].Pic.Copy();
                to.Worksheet.Paste(Type.Missing, Type.Missing);
                // Takes the last shape as the pasted one; Shapes.Item is one-based, so Count is
                // the newest shape.
                var PastedPic = to.Worksheet.Shapes.Item(to.Worksheet.Shapes.Count);
                PastedPic.Top = Pic[i].Top;
                PastedPic.Left = Pic[i].Left;
                PastedPic.Width = Pic[i].Width;
                PastedPic.Height = Pic[i].Height;
            }
        }
        public bool IsEmpty()
        {
            // On an empty sheet, UsedRange is the single cell A1, whose Value is null. Any
            // multi-cell used range returns a non-null array, so a sheet whose used range spans
            // several empty but formatted cells counts as not empty.
            return this.Worksheet.UsedRange.Cells.Value == null ? true : false;
        }

        public List<IFormula> GetFormulas()
        {
            // Returns the live registry rather than a copy, so callers that change it change this
            // sheet's state.
            return this.Formulas;
        }

        public List<IReportObject> GetReportObjects()
        {
            var result = new List<IReportObject>();
            result.AddRange(this.GetFormulas());
            result.AddRange(this.ListSnap);
            return result;        
        }

        /// <summary>
        /// Example: "B3:D4" gives first column 1, first row 2, last column 1+3-1=3 and last row
        /// 2+2-1=3.
        /// </summary>
        public RangeSelection ParseRange(string range)
        {
            var cell = Worksheet.Range[range];
            var indexFirstCol = cell.Column - 1;
            var indexFirstRow = cell.Row - 1;
            var indexLastCol = indexFirstCol + cell.Columns.Count - 1;
            var indexLastRow = indexFirstRow + cell.Rows.Count - 1;
            return new RangeSelection
            {
                IndexFirstColumn = indexFirstCol,
                IndexLastColumn = indexLastCol,
                IndexFirstRow = indexFirstRow,
                IndexLastRow = indexLastRow,
            };
        }

        public bool IsMergedCell(RangeSelection selection)
        {
            Excel.Range cell = Worksheet.Cells[selection.IndexFirstRow + 1, selection.IndexFirstColumn + 1];
            // MergeCells comes back untyped; the bool test keeps a non-bool value out of the
            // comparison.
            if (cell.MergeCells is bool && cell.MergeCells == true)
            {
                // True only when the first cell's merge area has exactly the selection's size,
                // e.g. a 2x3 selection on a cell merged as 2x3.
                if (selection.Cols == cell.MergeArea.Columns.Count && selection.Rows == cell.MergeArea.Rows.Count)
                {
                    return true;
                }
            }
            return false;
        }

        public async Task Copy(IReportSheet target)
        {
            Exception error = null;
            // The exception is caught inside the Excel task and rethrown here, so it reaches the
            // awaiting caller.
            await ExcelTask.Run(() =>
            {
                try
                {
                    ComExecution.ExecuteWithFilter(() =>
                    {
                        this.Copy_(target);
                    });
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            });

            if (error != null)
            {
                throw error;
            }
        }

        public List<PendingFormula> FindPendingFormulas()
        {
            var pending = new List<PendingFormula>();
            // Rows and columns here are Excel's one-based values, while FindPWFormulas reports
            // zero-based indexes.
            foreach (Excel.Range cell in this.GetAllPWUDF())
            {
                if (!this.IsRegistered(cell))
                {
                    pending.Add(new PendingFormula
                    {
                        Row = cell.Row,
                        Column = cell.Column,
                        Value = cell.Value,
                        Cell = cell,
                        SheetID = this.Id
                    });
                }
            }

            return pending;
        }

        public bool ExistsFormula(Func<string, bool> selector)
        {
            // The selector receives each UDF cell's formula text, and the scan stops at the first
            // match.
            foreach (Excel.Range item in this.GetAllPWUDF())
            {
                if (selector(item.Formula))
                {
                    return true;
                }
            }
            return false;
        }

        // Given the <c>row</c> and <c>column</c>, give the excel cell formula at given position.
        public string GetCellFormula(int column, int row)
        {
            return this.Worksheet.Cells[row + 1, column + 1].Formula;
        }

        public int GetUsedRangeCount()
        {
            // This is the cell count of the used rectangle, e.g. 12 for A1:C4.
            return Worksheet.UsedRange.Count;
        }

        public void Copy_(IReportSheet target)
        {
            var displayAlerts = this.ExcelApp.DisplayAlerts;
            // Alerts are turned off while pasting and restored in the finally block even if the
            // paste fails.
            this.ExcelApp.DisplayAlerts = false;

            try
            {
                Worksheet.UsedRange.Copy();

                // Pastes at the same top-left address as the source used range, so a range
                // starting at B2 lands at B2 on the target.
                var pasteColIndex = this.Worksheet.UsedRange.Column;
                var pasteRowIndex = this.Worksheet.UsedRange.Row;
                Excel.Range pasteRange = target.Worksheet.Cells[pasteRowIndex, pasteColIndex];

                pasteRange.PasteSpecial(Excel.XlPasteType.xlPasteAll,
                                      Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                      false,
                                      false);

                // Column widths need their own paste step, because the full paste above does not
                // change them; row heights are then copied by SheetCopier.
                pasteRange.PasteSpecial(Excel.XlPasteType.xlPasteColumnWidths,
                    Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                    false,
                    false);

                this.SheetCopier.CopyRowsHeight(this.Worksheet, target.Worksheet);
            }
            finally
            {
                this.ExcelApp.DisplayAlerts = displayAlerts;
            }
        }

        // Verifies if UDF formulas area already known by the DataBase (rowIndex and columnIndex must match in cells)
        private bool IsRegistered(Excel.Range cell)
        {
            // Formula indexes are zero-based and cell indexes one-based; a formula with
            // ColumnIndex 1 and RowIndex 4 matches cell B5.
            return this.Formulas.Exists(e => { return e.ColumnIndex + 1 == cell.Column && e.RowIndex + 1 == cell.Row; });
        }

        // Add one formula to the existing sheet Formula List
        public void AddFormula(IFormula formula)
        {
            // Interface operands compare by reference here, so two distinct formula objects at the
            // same cell are both kept.
            if (!this.Formulas.Exists(e => { return e == formula; }))
            {
                _ = this.Name;
                this.Formulas.Add(formula);
            }
        }

        public void RemoveFormula(IFormula e)
        {
            // Removing a formula that is not in the list does nothing.
            this.Formulas.Remove(e);
        }

        // Snapshot data---------------------------------
        public SnapData GetSnapData(string snap)
        {
            return this.Snapshots.GetSnapData(snap);
        }

        // Worksheet data -------------------------------
        public RangeSelection GetRangeFromString(string rangestring)
        {
            dynamic range = this.Worksheet.Range[rangestring, Type.Missing];
            return this.ConvertRange(range);
        }

        public string GetStringFromRange(RangeSelection range)
        {
            // Built from its two corner cells; the relative A1 address is "B3:D4" for rows 2..3
            // and columns 1..3, and "B3" for a single cell.
            dynamic excelRange = this.Worksheet.Range[
                this.Worksheet.Cells[range.IndexFirstRow + 1, range.IndexFirstColumn + 1],
                this.Worksheet.Cells[range.IndexLastRow  + 1, range.IndexLastColumn + 1]
            ];
            return excelRange.Address[false, false, Excel.XlReferenceStyle.xlA1];
        }

        // Return the used range in the sheet
        public RangeSelection GetUsedRange()
        {
            return this.ConvertRange(this.Worksheet.UsedRange);
        }

        // Select a range in the Excel
        public void SelectRange(string range)
        {
            // Selects on whichever sheet is active, which need not be this worksheet.
            dynamic selection = this.ExcelApp.ActiveSheet;
            selection.Range[range, Type.Missing].Select();
        }

        // Get the current Selection
        public string GetSelection()
        {
            // The cast throws InvalidCastException when the selection is not a cell range, such as
            // a selected picture.
            Excel.Range range = (Excel.Range)this.ExcelApp.Selection;
            return range.Address[false, false, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing];
        }

        /// <summary>
        /// return the sheetID associated with this sheet
        /// </summary>
        private string ReadSheetId()
        {
            string result = null;
            // Returns the first matching property's value, or null when the sheet has none.
            foreach (Excel.CustomProperty item in Worksheet.CustomProperties)
            {
                if (item.Name == CUSTOM_PROP.REPORT_SHEET_ID)
                {
                    item.ToString();
                    result = item.Value;
                    break;
                }
            }
            return result;
        }     

        private void WriteSheetId(string id)
        {
            // Called only when no id property was found, so a sheet does not receive a second one.
            this.Worksheet.CustomProperties.Add(CUSTOM_PROP.REPORT_SHEET_ID, id);
        }

        // Checks if the snap is a PWSNAP
        private bool IsPWSnap(string name)
        {
            // The text before the first underscore must be exactly "PWSNAP": "PWSNAP_12" and
            // "PWSNAP" match, while "pwsnap_1" and "Picture 3" do not.
            if (name.Split('_')[0] == "PWSNAP")
                return true;
            return false;
        }

        #region Private Methods

        /// <summary>
        /// Speed up inserts without turning off only screen updating
        /// </summary>
        private void InsertUDFTableOffInterative_(UDFTable udfs, int colIndex, int rowIndex, bool calculateMergedCells, string pieceID = "", bool resetCell = false)
        {
            // Don't let user change a thing while writing
            var interactivity = this.ExcelApp.Interactive;
            // The previous Interactive value is restored in finally, so a failing write does not
            // leave Excel non-interactive.
            try
            {
                this.ExcelApp.Interactive = false;
                this.InsertUDFTable_(udfs, colIndex, rowIndex, calculateMergedCells, pieceID, resetCell);
            }
            finally
            {
                this.ExcelApp.Interactive = interactivity;
            }
        }

        /// <summary>
        /// Walks udfs[i, j] with i stepping rows and j stepping columns, starting at the one-based
        /// target cell. The column resets for each row. With merged-cell handling on, a merged cell
        /// moves the column by its merge width, and the row step is the tallest merge area met in
        /// that row.
        /// </summary>
        private void InsertUDFTable_(UDFTable udfsTable, int colIndex, int rowIndex, bool calculateMergedCells, string pieceID = "", bool resetCell = false)
        {
            var numFormulas = udfsTable.NumFormulas;
            var udfs = udfsTable.Table;
            // These hold the last indexes, and the loops include them; a 3x2 array runs i over
            // 0..2 and j over 0..1.
            var lowerBound0 = udfs.GetUpperBound(0);
            var lowerBound1 = udfs.GetUpperBound(1);

            dynamic sheet = this.Worksheet;
            var progressCount = 0;
            var Excel_colIndex = colIndex + 1;
            var Excel_rowIndex = rowIndex + 1;
            var colIndex_ = Excel_colIndex;
            var rowIndex_ = Excel_rowIndex;
            for (int i = 0; i <= lowerBound0; i++)
            {
                var deltaMaxRow = 1;
                colIndex_ = Excel_colIndex;
                for (int j = 0; j <= lowerBound1; j++)
                {
                    dynamic cell = sheet.Cells[rowIndex_, colIndex_];
                    string udf = udfs[i, j];
                    var deltaCol = 1;

                    if (!String.IsNullOrEmpty(udf))
                    {
                        if (!resetCell)
                        {
                            if (calculateMergedCells && cell.MergeCells is bool && cell.MergeCells == true)
                            {
                                cell.MergeArea.Value = udf;
                            }
                            else
                            {
                                cell.Value = udf;
                            }

                            progressCount++;

                            // Progress counts written entries against the table's NumFormulas,
                            // tagged with the piece id.
                            this.NotifyUpdate(new ProgressReport { IndexProgress = progressCount, TotalProgress = numFormulas, PieceID = pieceID });
                        }
                        else
                        {
                            // Reset step
                            cell.Value = string.Empty;
                        }
                    }

                    // Runs for empty entries too, so a blank entry on a merged cell still skips
                    // the cell's full width. For example, with A1:B2 merged, the next entry goes
                    // to C1 and the next row starts at row 3.
                    if (calculateMergedCells && cell.MergeCells is bool && cell.MergeCells == true)
                    {
                        deltaCol = cell.MergeArea.Columns.Count;
                        deltaMaxRow = cell.MergeArea.Rows.Count > deltaMaxRow ? cell.MergeArea.Rows.Count : deltaMaxRow;
                    }

                    colIndex_ += deltaCol;
                }
                rowIndex_ += deltaMaxRow;
            }
        }

        /// <summary>
        /// Last index is first plus count minus one, written as -2 because Column is one-based. For
        /// C2:E5, this gives columns 2..(3+3-2)=4 and rows 1..(2+4-2)=4.
        /// </summary>
        public RangeSelection ConvertRange(Excel.Range range)
        {
            return new RangeSelection
            {
                IndexFirstColumn = range.Column - 1,
                IndexFirstRow = range.Row - 1,
                IndexLastColumn = range.Column + range.Columns.Count - 2,
                IndexLastRow = range.Row + range.Rows.Count - 2
            };
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// The selected range is ignored; subscribers only learn that the selection changed.
        /// </summary>
        private void NotifySelectionChange(Excel.Range target)
        {
            this.OnSelectionChanged?.Invoke(this, null);
        }

        private void NotifyUpdate(ProgressReport e)
        {
            this.OnInsertProgress?.Invoke(this, e);
        }

        private void NotifyBeforeInsert(BeforeInsertEventData e)
        {
            this.BeforeInsert?.Invoke(this, e);
        }

        #endregion

        /// <summary>
        /// Scans the used range lazily, one COM call per cell, and each enumeration scans again;
        /// only cells whose formula text FormulaUtil.ContainsPolyworksUDF accepts are yielded.
        /// </summary>
        private IEnumerable<Excel.Range> GetAllPWUDF()
        {
            var util = new FormulaUtil();
            var range = Worksheet.UsedRange;
            foreach (Excel.Range cell in range)
            {
                // Empty cells give an empty formula string, so they are skipped before the UDF
                // check.
                if (cell.Formula == null || String.IsNullOrEmpty(cell.Formula))
                {
                    // Do not add empty cells
                    continue;
                }

                string formula = cell.Formula;
                if (util.ContainsPolyworksUDF(formula))
                {
                    yield return cell;
                }
            }
        }

        /// <summary>
        /// Lazily maps each UDF cell to zero-based indexes together with its formula, value and
        /// this sheet's id.
        /// </summary>
        public IEnumerable<ReportCell> FindPWFormulas()
        {
            foreach (var range in this.GetAllPWUDF())
            {
                yield return new ReportCell
                {
                    IndexColumn = range.Column - 1,
                    IndexRow = range.Row - 1,
                    Formula = range.Formula,
                    SheetId = this.Id,
                    Value = range.Value
                };
            }
        }
    }
}
