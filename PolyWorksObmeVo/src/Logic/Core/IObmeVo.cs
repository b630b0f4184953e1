/*
 * Contract for the add-in object that owns the Excel application and its report workbooks. Factory
 * builds IReportWorkbook wrappers from Excel workbooks, and Workbooks holds a list of them.
 * ActiveWorkbook and LastWorkbookCreated are single references. LoadWorkbook, UnLoadWorkbook,
 * FindWorkbook and UpdateActiveWorkbook take Excel Workbook objects. Events signal workbook
 * removal and save.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;

namespace PolyWorksObmeVo.Logic.Core
{
    public interface IObmeVo
    {
        bool InteractiveMode { get; set; }
        Microsoft.Office.Interop.Excel.Application ExcelApp { get; }

        IReportWorkbook ActiveWorkbook { get; set; }
        IReportWorkbookFactory Factory { get; set; }
        IReportWorkbook LastWorkbookCreated { get; set; }

        event EventHandler OnWorkbookRemoved;
        event EventHandler<IReportWorkbook> OnWorkbookSaved;

        List<IReportWorkbook> Workbooks { get; set; }
        void ClearSelection();
        IReportWorkbook CreateWorkbook();
        /// <summary>
        /// Both deltas default to 0, which inserts at the selected cell; the IReportWorkbook doc
        /// says the deltas shift that insertion point.
        /// </summary>
        void InsertUDF(string udf, int deltaPosRow = 0, int deltaPosCol = 0);
        void LoadWorkbook(Microsoft.Office.Interop.Excel.Workbook book);
        void UnLoadWorkbook(Microsoft.Office.Interop.Excel.Workbook book);

        /// <summary>
        /// Make a wb, the active one
        /// </summary>
        void UpdateActiveWorkbook(Microsoft.Office.Interop.Excel.Workbook wb);

        IReportWorkbook FindWorkbook(Workbook wb);

        /// <summary>
        /// Shows wait cursor
        /// </summary>
        void ShowWaitCursor();

        /// <summary>
        /// Restore default cursor
        /// </summary>
        void RestoreCursor();

    }
}
