using System.Linq;

namespace PolyWorksObmeVo.Logic.Core.UDF
{
    /// <summary>
    /// Helper class that allows you to get the ids of the objects in this report
    /// </summary>
    public class ReportData : IReportData
    {
        /// <summary>
        /// Forces missing sheets into the workbook before searching; returns an empty string when
        /// no sheet has that name.
        /// </summary>
        public string FindMissingSheetId(string sheetNameMissing, IReportWorkbook workbook)
        {
            workbook.AddMissingSheets();
            foreach (var item in workbook.Sheets)
            {
                if (item.Name == sheetNameMissing)
                {
                    return item.Id;
                }
            }

            return string.Empty;
        }

        public string FindSheetId(CallerData caller)
        {
            // The active workbook may not be the caller's, so the caller's workbook name decides
            // which one is used.
            IReportWorkbook wb = ObmeVoApp.App.ActiveWorkbook;
            ///When dispatched from a thread, the ActiveWorkbook is invalid, this is just security against such scenario
            /// But its not expected to be used, because if we were to always use the workbook, then we could just stored once, and get the other ones cached
            if (wb.Workbook.Name != caller.WorkbookName)
            {
                // Returns null if no open workbook matches, and the call below would then throw.
                wb = ObmeVoApp.App.Workbooks.FirstOrDefault(e => e.Workbook.Name == caller.WorkbookName);
            }

            return FindMissingSheetId(caller.SheetName, wb);
        }
    }
}
