// Stand-in for Excel-DNA (ExcelDna.Integration, .Extensibility, .Logging): the attributes, XlCall,
// ExcelReference, the async helpers and the COM add-in base, answered by the in-memory Excel of
// this folder (Interop/Application.cs).
using System;
using System.Threading;
using Microsoft.Office.Interop.Excel;
using ExcelStub;
using Application = Microsoft.Office.Interop.Excel.Application;

namespace ExcelDna.Integration
{
    [AttributeUsage(AttributeTargets.Method)]
    public class ExcelFunctionAttribute : Attribute
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsMacroType { get; set; }
        public bool IsHidden { get; set; }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public class ExcelArgumentAttribute : Attribute
    {
        public ExcelArgumentAttribute(string description)
        {
            Description = description;
        }

        public string Description { get; set; }
    }

    /// <summary>Excel's error values (Excel-DNA's numbering).</summary>
    public enum ExcelError
    {
        ExcelErrorNull = 0,
        ExcelErrorDiv0 = 7,
        ExcelErrorValue = 15,
        ExcelErrorRef = 23,
        ExcelErrorName = 29,
        ExcelErrorNum = 36,
        ExcelErrorNA = 42,
    }

    /// <summary>A rectangle of cells on one sheet; rows and columns are zero-based.</summary>
    public sealed class ExcelReference
    {
        public ExcelReference(int row, int column) : this(row, row, column, column)
        {
        }

        public ExcelReference(int rowFirst, int rowLast, int columnFirst, int columnLast) : this(rowFirst, rowLast, columnFirst, columnLast, IntPtr.Zero)
        {
        }

        /// <summary>sheetId IntPtr.Zero means the active sheet.</summary>
        public ExcelReference(int rowFirst, int rowLast, int columnFirst, int columnLast, IntPtr sheetId)
        {
            RowFirst = rowFirst;
            RowLast = rowLast;
            ColumnFirst = columnFirst;
            ColumnLast = columnLast;
            SheetId = sheetId == IntPtr.Zero ? (ExcelDnaUtil.Current.ActiveSheet as Worksheet)?.SheetId ?? IntPtr.Zero : sheetId;
        }

        public int RowFirst { get; }
        public int RowLast { get; }
        public int ColumnFirst { get; }
        public int ColumnLast { get; }
        public IntPtr SheetId { get; }

        /// <summary>The cells' values as Excel-DNA gives them: a single value, or object[,] for several cells.</summary>
        public object GetValue()
        {
            var sheet = Worksheet.FromId(SheetId) ?? throw new InvalidOperationException("The sheet of this reference is gone.");
            if (RowFirst == RowLast && ColumnFirst == ColumnLast)
            {
                return sheet.GetCell(RowFirst + 1, ColumnFirst + 1)?.Value;
            }
            var values = new object[RowLast - RowFirst + 1, ColumnLast - ColumnFirst + 1];
            for (int r = 0; r < values.GetLength(0); r++)
            {
                for (int c = 0; c < values.GetLength(1); c++)
                {
                    values[r, c] = sheet.GetCell(RowFirst + r + 1, ColumnFirst + c + 1)?.Value;
                }
            }
            return values;
        }
    }

    public static class XlCall
    {
        public const int xlfCaller = 89;
        public const int xlSheetNm = 0x4000 | 5;

        /// <summary>
        /// xlfCaller: the cell being computed (#REF! outside a computation);
        /// xlSheetNm(reference): "[Book]Sheet" of the reference's sheet.
        /// </summary>
        public static object Excel(int xlFunction, params object[] parameters)
        {
            switch (xlFunction)
            {
                case xlfCaller:
                    return Calculation.Caller ?? (object)ExcelError.ExcelErrorRef;
                case xlSheetNm:
                    var sheet = Worksheet.FromId(((ExcelReference)parameters[0]).SheetId);
                    return "[" + ((Workbook)sheet.Parent).Name + "]" + sheet.Name;
                default:
                    throw new NotSupportedException("XlCall function " + xlFunction + " is not stood in.");
            }
        }
    }

    public static class ExcelDnaUtil
    {
        /// <summary>The application that was created last (the one that loads add-ins).</summary>
        internal static Application Current { get; set; }

        public static object Application => Current;

        /// <summary>The handle of the host window; IntPtr.Zero while no window is shown.</summary>
        public static IntPtr WindowHandle => Current?.WindowHandle ?? IntPtr.Zero;
    }

    public delegate void ExcelAction();

    public delegate IExcelObservable ExcelObservableSource();

    public interface IExcelObserver
    {
        void OnCompleted();
        void OnError(Exception exception);
        void OnNext(object value);
    }

    public interface IExcelObservable
    {
        IDisposable Subscribe(IExcelObserver observer);
    }

    public static class ExcelAsyncUtil
    {
        /// <summary>
        /// Subscribes once per calling cell and key (function name and parameters); returns the last
        /// value the observable sent (#N/A before the first). Each later value recomputes the cell.
        /// </summary>
        public static object Observe(string callerFunctionName, object callerParameters, ExcelObservableSource observableSource)
        {
            return ExcelDnaUtil.Current.Calculation.Observe(callerFunctionName, callerParameters, observableSource);
        }

        /// <summary>Runs the action later on the host's thread.</summary>
        public static void QueueAsMacro(ExcelAction action)
        {
            ExcelDnaUtil.Current.Host.Post(_ => action(), null);
        }

        public static void QueueAsMacro(SendOrPostCallback callback, object state)
        {
            ExcelDnaUtil.Current.Host.Post(callback, state);
        }
    }

    public interface IExcelAddIn
    {
        void AutoOpen();
        void AutoClose();
    }

    /// <summary>A COM add-in that Excel connects: the host calls these hooks.</summary>
    public class ExcelComAddIn
    {
        public virtual void OnConnection(object Application, Extensibility.ext_ConnectMode ConnectMode, object AddInInst, ref Array custom)
        {
        }

        public virtual void OnDisconnection(Extensibility.ext_DisconnectMode RemoveMode, ref Array custom)
        {
        }

        public virtual void OnAddInsUpdate(ref Array custom)
        {
        }

        public virtual void OnStartupComplete(ref Array custom)
        {
        }

        public virtual void OnBeginShutdown(ref Array custom)
        {
        }
    }

    public static class ExcelComAddInHelper
    {
        /// <summary>Connects the add-in to the current application (OnConnection, then OnStartupComplete).</summary>
        public static void LoadComAddIn(ExcelComAddIn addIn)
        {
            ExcelDnaUtil.Current.ConnectAddIn(addIn);
        }
    }
}

namespace ExcelDna.Integration.Extensibility
{
    public enum ext_ConnectMode { ext_cm_AfterStartup = 0, ext_cm_Startup = 1, ext_cm_External = 2 }

    public enum ext_DisconnectMode { ext_dm_HostShutdown = 0, ext_dm_UserClosed = 1 }
}

namespace ExcelDna.Logging
{
    /// <summary>Excel-DNA's log window; the add-in imports the namespace only and calls none of it.</summary>
    public static class LogDisplay
    {
    }
}
