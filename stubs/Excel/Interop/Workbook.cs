// Stand-in for Excel's Workbook and Sheets (Microsoft.Office.Interop.Excel), held in memory; Save /
// SaveAs write the host's own file format (Host/WorkbookFile.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Core;
using ExcelStub;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Keeps a workbook's sheets in one in-memory list that Sheets and Worksheets filter on each
    /// access, and routes activation, closing, saving and sheet changes through
    /// Application.Host.Invoke and Application.Changed. Unlike Excel, it never prompts the user:
    /// closing, saving and deleting sheets just happen or are cancelled by event handlers.
    /// </summary>
    public class Workbook
    {
        internal readonly List<object> SheetList = new List<object>();
        private dynamic activeSheet;

        internal Workbook(Application app, string name)
        {
            Application = app;
            Name = name;
        }

        public Application Application { get; }

        public Sheets Sheets => new Sheets(this, false);

        public Sheets Worksheets => new Sheets(this, true);

        public dynamic ActiveSheet => activeSheet;

        public CustomXMLParts CustomXMLParts { get; } = new CustomXMLParts();

        public XlFileFormat FileFormat { get; internal set; } = XlFileFormat.xlOpenXMLWorkbook;

        public string FullName => Path.Length == 0 ? Name : System.IO.Path.Combine(Path, Name);

        /// <summary>
        /// Fixed at false here; Excel returns true while the workbook is open as a shared workbook.
        /// </summary>
        public bool MultiUserEditing => false;

        public string Name { get; internal set; }

        /// <summary>The folder the workbook was saved in; empty until saved.</summary>
        public string Path { get; internal set; } = string.Empty;

        public bool Saved { get; set; } = true;

        public event WorkbookEvents_SheetActivateEventHandler SheetActivate;
        public event WorkbookEvents_NewSheetEventHandler NewSheet;
        public event WorkbookEvents_SheetBeforeDeleteEventHandler SheetBeforeDelete;
        public event WorkbookEvents_AfterSaveEventHandler AfterSave;
        public event WorkbookEvents_BeforeCloseEventHandler BeforeClose;

        public void Activate()
        {
            Application.Host.Invoke(() =>
            {
                if (Application.ActiveWorkbook != this && Application.Workbooks.Items.Contains(this))
                {
                    Application.ActiveWorkbook = this;
                    Application.RaiseWorkbookActivate(this);
                    Application.Changed();
                }
            });
        }

        /// <summary>
        /// Raises BeforeClose and the application's WorkbookBeforeClose (either may cancel), saves
        /// when SaveChanges is true, then removes the workbook and activates the next one.
        /// </summary>
        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            Application.Host.Invoke(() =>
            {
                bool cancel = false;
                BeforeClose?.Invoke(ref cancel);
                if (!cancel)
                {
                    Application.RaiseWorkbookBeforeClose(this, ref cancel);
                }
                if (cancel)
                {
                    return;
                }
                // When SaveChanges is left out and there are unsaved changes, Excel asks the user;
                // here the workbook then closes without saving, as with false.
                if (SaveChanges is bool save && save)
                {
                    if (Filename is string file)
                    {
                        SaveAs(file);
                    }
                    else
                    {
                        Save();
                    }
                }
                Application.Calculation.Forget(this);
                Application.Workbooks.Items.Remove(this);
                if (Application.ActiveWorkbook == this)
                {
                    Application.ActiveWorkbook = null;
                    Application.Workbooks.Items.LastOrDefault()?.Activate();
                }
                Application.Changed();
            });
        }

        /// <summary>Saves to FullName; a workbook never saved goes to DefaultFilePath as Name.xlsx.</summary>
        public void Save()
        {
            SaveAs(Path.Length == 0 ? System.IO.Path.Combine(Application.DefaultFilePath, Name + ".xlsx") : FullName);
        }

        /// <summary>Raises WorkbookBeforeSave (may cancel), writes the file, then raises AfterSave.</summary>
        public void SaveAs(object Filename = null, object FileFormat = null, object Password = null, object WriteResPassword = null,
            object ReadOnlyRecommended = null, object CreateBackup = null, XlSaveAsAccessMode AccessMode = XlSaveAsAccessMode.xlNoChange,
            object ConflictResolution = null, object AddToMru = null, object TextCodepage = null, object TextVisualLayout = null, object Local = null)
        {
            // Password, WriteResPassword, ReadOnlyRecommended, CreateBackup, AccessMode,
            // ConflictResolution, AddToMru and the text arguments are ignored here, whereas Excel
            // applies them (Password, for one, protects the saved file).
            Application.Host.Invoke(() =>
            {
                bool cancel = false;
                Application.RaiseWorkbookBeforeSave(this, false, ref cancel);
                if (cancel)
                {
                    return;
                }
                var file = System.IO.Path.GetFullPath(Filename as string ?? FullName);
                WorkbookFile.Write(this, file);
                Path = System.IO.Path.GetDirectoryName(file);
                Name = System.IO.Path.GetFileName(file);
                // Excel converts the file to the format asked for; here the value is only
                // recorded.
                FileFormat = FileFormat is XlFileFormat format ? format : WorkbookFile.FormatOf(file);
                Saved = true;
                AfterSave?.Invoke(true);
                Application.Changed();
            });
        }

        /// <summary>Writes the worksheets' cells as a PDF (XPS is not stood in).</summary>
        public void ExportAsFixedFormat(XlFixedFormatType Type, object Filename = null, object Quality = null, object IncludeDocProperties = null,
            object IgnorePrintAreas = null, object From = null, object To = null, object OpenAfterPublish = null, object FixedFormatExtClassPtr = null)
        {
            if (Type != XlFixedFormatType.xlTypePDF)
            {
                throw new NotSupportedException("Only PDF export is stood in.");
            }
            // Quality, IncludeDocProperties, IgnorePrintAreas, From, To and OpenAfterPublish are
            // ignored here; Excel uses them, for example From and To to export only a page range.
            WorkbookFile.WritePdf(this, (string)Filename);
        }

        // ----- used by the sheets -----

        internal void AddSheet(object sheet, int position = -1)
        {
            SheetList.Insert(position < 0 ? SheetList.Count : position, sheet);
            activeSheet = activeSheet ?? sheet;
        }

        /// <summary>Makes the sheet active and raises SheetActivate.</summary>
        internal void ActivateSheet(object sheet)
        {
            if (activeSheet == sheet)
            {
                return;
            }
            activeSheet = sheet;
            if (Application.ActiveWorkbook != this)
            {
                Activate();
            }
            SheetActivate?.Invoke(sheet);
            Application.Changed();
        }

        internal void ActivateSheetQuietly(object sheet) => activeSheet = sheet;

        internal void RaiseNewSheet(object sheet) => NewSheet?.Invoke(sheet);

        /// <summary>Raises SheetBeforeDelete, removes the sheet and activates a neighbour.</summary>
        internal void DeleteSheet(object sheet)
        {
            // Each handler has its own event sink in Excel: a failing one is reported and the others run.
            foreach (WorkbookEvents_SheetBeforeDeleteEventHandler handler in SheetBeforeDelete?.GetInvocationList() ?? new Delegate[0])
            {
                try
                {
                    handler(sheet);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("Excel host: SheetBeforeDelete handler failed: " + e.Message);
                }
            }
            int index = SheetList.IndexOf(sheet);
            SheetList.Remove(sheet);
            Saved = false;
            if (activeSheet == sheet)
            {
                activeSheet = null;
                if (SheetList.Count > 0)
                {
                    ActivateSheet(SheetList[Math.Min(index, SheetList.Count - 1)]);
                }
            }
            Application.Changed();
        }

        internal string NewSheetName(string prefix)
        {
            int n = 1;
            while (SheetList.Any(s => string.Equals(SheetName(s), prefix + n, StringComparison.OrdinalIgnoreCase)))
            {
                n++;
            }
            return prefix + n;
        }

        internal static string SheetName(object sheet) => sheet is Worksheet ws ? ws.Name : ((Chart)sheet).Name;
    }

    /// <summary>A workbook's sheets (worksheets and chart sheets), or its worksheets only.</summary>
    public class Sheets : IEnumerable
    {
        private readonly Workbook workbook;
        private readonly bool worksheetsOnly;

        internal Sheets(Workbook workbook, bool worksheetsOnly)
        {
            this.workbook = workbook;
            this.worksheetsOnly = worksheetsOnly;
        }

        private List<object> Items => workbook.SheetList.Where(s => !worksheetsOnly || s is Worksheet).ToList();

        public int Count => Items.Count;

        /// <summary>A sheet by 1-based index or by name.</summary>
        public dynamic this[object Index]
        {
            get
            {
                if (Index is string name)
                {
                    return Items.FirstOrDefault(s => string.Equals(Workbook.SheetName(s), name, StringComparison.OrdinalIgnoreCase))
                        ?? throw new ArgumentException("No sheet named " + name);
                }
                return Items[Convert.ToInt32(Index) - 1];
            }
        }

        /// <summary>
        /// Adds Count sheets (a chart sheet when Type is xlChart) before Before, after After, or
        /// before the active sheet; each raises NewSheet and becomes active. Returns the last one.
        /// </summary>
        public dynamic Add(object Before = null, object After = null, object Count = null, object Type = null)
        {
            return workbook.Application.Host.Invoke(() =>
            {
                object sheet = null;
                int count = Count is int n ? n : 1;
                for (int i = 0; i < count; i++)
                {
                    int position = Before != null && Before != System.Type.Missing ? workbook.SheetList.IndexOf(Before)
                        : After != null && After != System.Type.Missing ? workbook.SheetList.IndexOf(After) + 1
                        : workbook.SheetList.IndexOf((object)workbook.ActiveSheet);
                    bool chart = Type is XlSheetType type && type == XlSheetType.xlChart || Type is int code && code == (int)XlSheetType.xlChart;
                    sheet = chart ? new Chart(workbook, workbook.NewSheetName("Chart")) : (object)new Worksheet(workbook, workbook.NewSheetName("Sheet"));
                    workbook.AddSheet(sheet, Math.Max(position, 0));
                    workbook.Saved = false;
                    workbook.RaiseNewSheet(sheet);
                    workbook.ActivateSheet(sheet);
                }
                return sheet;
            });
        }

        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }
}
