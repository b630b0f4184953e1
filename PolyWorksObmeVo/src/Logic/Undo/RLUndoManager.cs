/*
 * Turns workbook insert events into undo history. Before each insert, App_BeforeInsert records the
 * target cells' current formulas or values, or only the picture for a snapshot, in an RLStackInfo
 * and hands it to the undo logic; a multi-pieces report clears the history instead.
 * BeforeInsertEventData carries the sheet, the UDF grid and its zero-based start position.
 * Deleting a sheet purges that sheet's entries, and each change updates the ribbon's undo label.
 * Undo requests, stack size and not-found errors pass between callers and the wrapped
 * IRLUndoLogic.
 */
using Microsoft.Office.Interop.Excel;
using PolyWorksObmeVo.Controller.Ribbon;
using PolyWorksObmeVo.Logic.Core;
using System;
using System.Collections.Generic;

namespace PolyWorksObmeVo.Logic.Undo
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class BeforeInsertEventData
    {
        public Worksheet Worksheet { get; set; }
        public string[,] Udfs { get; set; }
        public int ColIndex { get; set; }
        public int RowIndex { get; set; }
        public bool IsSnapshot { get; set; }
        public InsertType InsertType { get; set; }
        public PWSnap Snap { get; set; }
        public BeforeInsertEventData(Worksheet ws, string[,] udfs, int colIndex, int rowIndex, InsertType insertType, PWSnap snap = null, bool isSnaoshot = false)
        {
            this.Worksheet = ws;
            this.Udfs = udfs;
            this.ColIndex = colIndex;
            this.RowIndex = rowIndex;
            this.InsertType = insertType;
            this.Snap = snap;
            this.IsSnapshot = isSnaoshot;
        }
    }
    public class RLUndoManager : IRLUndoManager
    {
        public event EventHandler<UndoErrorType> OnUndoObjectNotFound;

        IRLUndoLogic RLUndoLogic;
        IReportWorkbook Book;
        IPolyworksRibbon Ribbon;

        /// <summary>
        /// Entries of a sheet are dropped when the sheet is deleted.
        /// </summary>
        public RLUndoManager(IReportWorkbook book, IPolyworksRibbon ribbon) : this(book, ribbon, new RLUndoLogic())
        {
            // The chained constructor has already run, so Book is set here; the three-argument
            // constructor alone does not subscribe to sheet deletion.
            Book.Workbook.SheetBeforeDelete += Workbook_SheetBeforeDelete;
        }

        /// <summary>
        /// Subscribes to the workbook's BeforeInsert and forwards the logic's not-found errors; the
        /// given objects are used as they are.
        /// </summary>
        public RLUndoManager(IReportWorkbook bookMock, IPolyworksRibbon ribbonMock, IRLUndoLogic rLUndoLogicMock)
        {
            Book = bookMock;
            Ribbon = ribbonMock;
            RLUndoLogic = rLUndoLogicMock;

            Book.BeforeInsert += App_BeforeInsert;
            RLUndoLogic.OnObjectNotFound += RLUndoLogic_OnObjectNotFound;
        }

        private void RLUndoLogic_OnObjectNotFound(object sender, UndoErrorType e)
        {
            // Re-raised with this manager as sender, because the logic raises the event with a
            // null sender.
            OnUndoObjectNotFound?.Invoke(this, e);
        }
        public void UndoLastInsert()
        {
            RLUndoLogic.UndoLastInsert();
        }

        public int GetStackSize()
        {
            return RLUndoLogic.GetStackSize();
        }
        void Workbook_SheetBeforeDelete(object sheet)
        {
            RLUndoLogic.OnDeleteSheet((Worksheet)sheet);
            // The ribbon label is reset to "Insert" after a purge, even when no entry belonged to
            // the sheet.
            Ribbon.SetUndoEventType("Insert");
        }

        /// <summary>
        /// Only NormalInsert and MultiPiecesReport are handled; any other InsertType leaves the
        /// stack and the ribbon untouched.
        /// </summary>
        void App_BeforeInsert(object sender, BeforeInsertEventData e)
        {
            InsertType insertType = e.InsertType;

            switch (insertType)
            {
                case InsertType.NormalInsert:
                    bool isSnapshot = e.IsSnapshot;
                    PWSnap snap = e.Snap;

                    Worksheet ws = e.Worksheet;

                    // For a snapshot, OldData stays empty, and undo relies only on Snap.
                    var insertOperationInfo = new RLStackInfo { Sheet = ws, OldData = new List<InsertData>(), InsertType = insertType, IsSnapshot = isSnapshot, Snap = snap };

                    // Old cell data is only kept for UDF inserts
                    if (!isSnapshot)
                    {
                        string[,] udfs = e.Udfs;
                        // An empty UDF grid records nothing and leaves the ribbon label unchanged.
                        if (udfs.Length == 0)
                            return;

                        // The indices are zero-based while Cells is one-based, so ColIndex 0 and
                        // RowIndex 0 address A1.
                        int c = e.ColIndex + 1;
                        int r = e.RowIndex + 1;
                        // GetUpperBound returns the last index, so a 2x3 grid gives maxRow 1 and
                        // maxCol 2, and both loops are inclusive.
                        int maxRow = udfs.GetUpperBound(0);
                        int maxCol = udfs.GetUpperBound(1);
                        int originCol = c;
                        int originRow = r;

                        for (int i = 0; i <= maxRow; i++)
                        {
                            int maxRowRange = 1;
                            c = originCol;
                            for (int j = 0; j <= maxCol; j++)
                            {
                                Range cell = ws.Cells[r, c];
                                int colspan = 1;
                                // Merged areas are walked by their top-left cell. For a 1x2 grid
                                // starting at B2 where B2:C3 is merged, B2 is recorded, the column
                                // advances by 2 to D2, D2 is recorded, and the next grid row
                                // starts at B4 because the tallest merge in the row spans 2 rows.
                                if (cell.MergeCells is bool && cell.MergeCells == true)
                                {
                                    cell = cell.MergeArea.Cells[1, 1];
                                    colspan = cell.MergeArea.Columns.Count;
                                    maxRowRange = (cell.MergeArea.Rows.Count > maxRowRange) ? cell.MergeArea.Rows.Count : maxRowRange;
                                }

                                insertOperationInfo.OldData.Add(CreateInsertInfoForStack(cell));

                                c += colspan;
                            }
                            r += maxRowRange;
                        }
                    }

                    RLUndoLogic.AddInsertOperation(insertOperationInfo);
                    Ribbon.SetUndoEventType("Insert");
                    break;

                    case InsertType.MultiPiecesReport:
                    // A multi-pieces report discards the whole history, and the ribbon label
                    // switches to "Action".
                    RLUndoLogic.ClearStack();
                    Ribbon.SetUndoEventType("Action");
                    break;
            }
        }

        InsertData CreateInsertInfoForStack(Range cell)
        {
            var insertInfo = new InsertData();
            // The two false arguments drop the $ signs, giving a relative A1 address such as "B2"
            // that UndoLastInsert later passes to ws.Range.
            insertInfo.Cell = cell.Address[false, false, XlReferenceStyle.xlA1, Type.Missing, Type.Missing];

            if (cell.HasFormula)
            {
                insertInfo.Formula = cell.Formula.ToString();
                insertInfo.Value = null;
            }
            else
            {
                // An empty cell is stored as "" instead of null, so the Formula ?? Value choice
                // made during undo still writes something back.
                insertInfo.Value = (cell.Value == null) ? "" : cell.Value.ToString();
                insertInfo.Formula = null;
            }

            return insertInfo;
        }

    }
}
