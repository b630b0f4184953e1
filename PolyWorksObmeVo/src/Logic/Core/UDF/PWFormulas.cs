/*
 * Exposes static Excel worksheet functions whose names start with PW_, plus per-cell caching
 * helpers. Each function first checks whether the add-in is still starting; if so, it hands back
 * the calling cell's current value. Otherwise it reads the calling cell through xlfCaller, splits
 * the sheet reference into workbook and sheet names, and finds the matching tracked workbook. It
 * then delegates to that workbook's UDF object, passing a CallerData. CustomValueFilter keeps
 * UDFData entries keyed by report sheet, column and row, and each entry can be consumed a limited
 * number of times.
 */
using ExcelDna.Integration;
using ExcelDna.Logging;
using LanroVel.Inspector;
using PolyWorksObmeVo.Logic.Core.UDF;
using PolyWorksObmeVo.Polyworks;
using PolyWorksObmeVo.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace PolyWorksObmeVo.Logic.Core.UDF
{
    public class PWFormulas
    {
        /// <summary>
        /// Every PW_ function follows this pattern. During startup it returns what the cell already
        /// shows, so no evaluation runs against partly loaded state. Otherwise the caller's own
        /// workbook handles the call.
        /// </summary>
        public static object PW_ProjectProperty(
            [ExcelArgument("Workspace ID")] string workspace,
            [ExcelArgument("Project ID")] string project,
            [ExcelArgument("Property name")] string property)
        {
            if (IsStarting())
            {
                return GetCallerValue();
            }

            var caller = GetCaller(GetCallerRange());
            var execworkbook = GetExecutingWorkbook(caller);
            return execworkbook.UDF.UDF_PW_ProjectProperty(workspace, project, property, caller);
        }

        public static object PW_PieceProperty(
            [ExcelArgument("Workspace ID")] string workspaceID,
            [ExcelArgument("Project ID")] string projectID,
            [ExcelArgument("Piece ID")] string pieceID,
            [ExcelArgument("Property ID")] string propertyID)
        {
            if (IsStarting())
            {
                return GetCallerValue();
            }

            var caller = GetCaller(GetCallerRange());
            var execworkbook = GetExecutingWorkbook(caller);
            return execworkbook.UDF.UDF_PW_PieceProperty(workspaceID, projectID, pieceID, propertyID, caller);
        }

        public static object PW_ObjectProperty(
            [ExcelArgument("Workspace ID")] string workspaceID,
            [ExcelArgument("Project ID")] string projectID,
            [ExcelArgument("Piece ID")] string pieceID,
            [ExcelArgument("Object ID")] string object_,
            [ExcelArgument("Property name")] string propertyName)
        {
            if (IsStarting())
            {
                return GetCallerValue();
            }

            var caller = GetCaller(GetCallerRange());
            var execworkbook = GetExecutingWorkbook(caller);
            return execworkbook.UDF.UDF_PW_ObjectProperty(workspaceID, projectID, pieceID, object_, propertyName, caller);
        }

        public static object PW_ControlPropertyFromObject(
            [ExcelArgument("Workspace ID")] string workspaceID,
            [ExcelArgument("property ID")] string projectID,
            [ExcelArgument("Project ID")] string pieceID,
            [ExcelArgument("Piece ID")] string object_,
            [ExcelArgument("Object ID")] string controlID,
            [ExcelArgument("Property ID")] string property)
        {
            if (IsStarting())
            {
                return GetCallerValue();
            }

            var caller = GetCaller(GetCallerRange());
            var execworkbook = GetExecutingWorkbook(caller);
            return execworkbook.UDF.UDF_PW_ControlPropertyFromObject(workspaceID, projectID, pieceID, object_, controlID, property, caller);
        }

        public static object PW_ControlPropertyFromControlView(
            [ExcelArgument("Workspace ID")] string workspace,
            [ExcelArgument("Project ID")] string project,
            [ExcelArgument("Piece ID")] string piece,
            [ExcelArgument("Control view ID")] string controlview,
            [ExcelArgument("Control ID")] string control,
            [ExcelArgument("Property ")] string property)
        {
            if (IsStarting())
            {
                return GetCallerValue();
            }
            var caller = GetCaller(GetCallerRange());
            var execworkbook = GetExecutingWorkbook(caller);
            return execworkbook.UDF.UDF_PW_ControlPropertyFromControlView(workspace, project, piece, controlview, control, property, caller);
        }

        /// <summary>
        /// colIndex and rowIndex arrive from Excel as ints and are passed as they are to the
        /// workbook's UDF handler.
        /// </summary>
        public static object PW_ReportTableValue(
            [ExcelArgument("Workspace ID")] string workspace,
            [ExcelArgument("Project ID")] string project,
            [ExcelArgument("Piece ID")] string piece,
            [ExcelArgument("Table ID")] string tableid,
            [ExcelArgument("Column index")] int colIndex,
            [ExcelArgument("Row index")] int rowIndex)
        {
            if (IsStarting())
            {
                return GetCallerValue();
            }
            var caller = GetCaller(GetCallerRange());
            var execworkbook = GetExecutingWorkbook(caller);
            return execworkbook.UDF.UDF_PW_ReportTableValue(workspace, project, piece, tableid, colIndex, rowIndex, caller);
        }

        /// <summary>
        /// Uses reflection over public methods and keeps the static ones whose names start with
        /// "PW_". Here that yields the six worksheet functions above, such as "PW_ProjectProperty".
        /// The private helpers are left out because GetMethods() returns public members only.
        /// </summary>
        public static List<string> GetUDFNames()
        {
            var list = new List<string>();
            var methods = typeof(PWFormulas).GetMethods();
            foreach (var method in methods)
            {
                if (method.IsStatic)
                {
                    var custom = method.GetCustomAttributes(false);
                    if (method.Name.StartsWith("PW_"))
                    {
                        list.Add(method.Name);
                    }
                }
            }
            return list;
        }

        #region Private Methods
        private static ExcelReference GetCallerRange()
        {
            return (ExcelReference)XlCall.Excel(XlCall.xlfCaller);
        }

        /// <summary>
        /// Counts as starting while there is no active workbook, or while Excel has more workbooks
        /// open than the app has registered, for example 3 open in Excel but 2 tracked.
        /// </summary>
        private static bool IsStarting()
        {            
            IObmeVo app = ObmeVoApp.App;
            if (app.ActiveWorkbook == null) { return true; }
            if (app.ExcelApp.Workbooks.Count > app.Workbooks.Count) { return true; }
            return false;
        }

        /// <summary>
        /// Returning the caller's own value lets the cell keep its last displayed result instead of
        /// recalculating it.
        /// </summary>
        private static object GetCallerValue()
        {
            var xlref = (ExcelReference)XlCall.Excel(XlCall.xlfCaller);            
            return xlref.GetValue();
        }

        /// <summary>
        /// Splits the sheet text on ']': the first part minus its leading '[' is the workbook name,
        /// and the second part is the sheet name. Position and sheet id are copied from the
        /// reference for later lookup.
        /// </summary>
        private static CallerData GetCaller(ExcelReference caller)
        {
            var d = ((string)XlCall.Excel(XlCall.xlSheetNm, caller)).Split(']'); // '[Book1.xlsx]Sheet1'!C1:C16384
            var workbookname = d[0].Substring(1);
            var sheetname = d[1];
            var data = new CallerData
            {
                WorkbookName = workbookname,
                SheetName = sheetname,
                ColumnFirst = caller.ColumnFirst,
                RowFirst = caller.RowFirst,
                SheetId = caller.SheetId,
                Reference = caller
            };
            return data;
        }

        /// <summary>
        /// Checks the active workbook first, then searches all tracked workbooks by name. Returns
        /// null when none matches.
        /// </summary>
        private static IReportWorkbook GetExecutingWorkbook(CallerData data)
        {
            var context = ObmeVoApp.App.ActiveWorkbook;
            if (context.Workbook.Name == data.WorkbookName) { return context; }
            return ObmeVoApp.App.Workbooks.FirstOrDefault(e => e.Workbook.Name == data.WorkbookName);
        }
        #endregion
    }

    /// <summary>
    /// Snapshot of the calling cell that is passed to the workbook UDF handlers: the names parsed
    /// from the sheet reference plus the raw ExcelReference.
    /// </summary>
    public class CallerData
    {
        public string WorkbookName { get; set; }

        public string SheetName { get; set; }

        public int ColumnFirst { get; set; }

        public int RowFirst { get; set; }

        public IntPtr SheetId { get; set; }

        public ExcelDna.Integration.ExcelReference Reference { get; set; }
    }

    /// <summary>
    /// Holds pending UDFData per cell. ConsumeCache serves an entry until that entry's own count
    /// reaches zero.
    /// </summary>
    public class CustomValueFilter
    {
        Dictionary<string, UDFData> Pending { get; set; }

        int ConsumeCount { get; set; }

        public CustomValueFilter()
        {
            Pending = new Dictionary<string, UDFData>();
            ConsumeCount = 2;
        }

        public int PendingCacheCount { get => Pending.Count; private set { } }        

        /// <summary>
        /// The key is built from the report sheet id and the cell position. If the key is already
        /// present, the first entry is kept and the new one is ignored.
        /// </summary>
        public void AddCacheValue(UDFData data)
        {            
            var id = CreateId(data);
            if (!Pending.ContainsKey(id))
            {
                Pending.Add(id, data);
            }            
        }

        public void ClearCache()
        {
            Pending.Clear();
        }

        public bool ContainsCache(string sheetId, int indexCol, int indexRow)
        {
            var id = CreateId(sheetId, indexCol, indexRow);
            return Pending.ContainsKey(id);
        }

        /// <summary>
        /// Returns null when no entry exists. With the default count of 2, the first call leaves
        /// the entry in place and the second call removes it. Func still runs on that final call,
        /// because removal happens before invocation. An exception from Func also yields null, so a
        /// failed call looks the same as a missing entry.
        /// </summary>
        public object ConsumeCache(string sheetid, int indexCol, int indexRow)
        {
            object value = null;
            var id = CreateId(sheetid, indexCol, indexRow);
            if(Pending.ContainsKey(id))
            {
                var data = Pending[id];
                data.ConsumeCount -= 1;                
                if(data.ConsumeCount == 0)
                {
                    Pending.Remove(id);
                }
                try
                { 
                    value = data.Func.Invoke();
                }
                catch( Exception e )
                {
                    value = null;
                }
            }
            return value;
        }

       
        private string CreateId(UDFData data)
        {
            return CreateId(data.ReportSheetId, data.Cell.IndexFirstColumn, data.Cell.IndexFirstRow);
        }

        /// <summary>
        /// Example: sheet "R1", column 3 and row 7 give the key "R1@3@7".
        /// </summary>
        private string CreateId(string reportsheetId, int indexCol, int indexRow)
        {
            return reportsheetId +"@"+indexCol.ToString()+"@"+indexRow.ToString();
        }
    }
    
    /// <summary>
    /// Per-cell deferred value. ConsumeCache invokes Func on each call it serves, and ConsumeCount
    /// limits how many calls are served.
    /// </summary>
    public class UDFData
    {
        public RangeSelection Cell { get; set; }

        public string ReportSheetId { get; set; }

        public Func<object> Func { get; set; }

        public bool OnlyOnce { get; set; }

        public object Value { get; set; }

        public Exception LastError { get; internal set; }

        public int? ConsumeCount { get; set; }

        /// <summary>
        /// These defaults allow two consumptions before the entry is dropped.
        /// </summary>
        public UDFData()
        {
            ConsumeCount = 2;
            OnlyOnce = true;
        }
    }
}
