// Stand-in for Excel itself and its Application / Workbooks objects (Microsoft.Office.Interop.Excel):
// a plain in-memory Excel that hosts an Excel-DNA add-in.
//
// Host API:
//   var app = new Application();              // starts the host thread; ExcelDnaUtil.Application is app
//   app.LoadAddIn(assembly);                  // as Excel-DNA loads an add-in: IExcelAddIn.AutoOpen,
//                                             // ExcelRibbon subclasses, [ExcelFunction] methods
//   app.Workbooks.Add() / app.Workbooks.Open(path);  wb.SaveAs(path) writes a file Open reads back
//   range.Formula = "=IFERROR(PW_X(\"a\",1),\"-\")"; // computed at once through the registered function
//   app.WaitForMacros();                      // until QueueAsMacro actions (and the recalcs they cause) ran
//   app.Ribbon.Click("id"), app.Ribbon.Find("id").Label ...; app.TaskPanes
//   app.ShowWindow(); app.RunWindow();        // the plain window (needs a display or xvfb-run)
//   app.Quit();                               // disconnects the add-ins and closes the window
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ExcelDna.Integration;
using ExcelDna.Integration.CustomUI;
using ExcelDna.Integration.Extensibility;
using ExcelStub;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        private readonly List<ExcelComAddIn> addIns = new List<ExcelComAddIn>();
        private readonly List<IExcelAddIn> autoOpened = new List<IExcelAddIn>();
        private int bookCounter;

        public Application()
        {
            Host = HostThread.Shared;
            Calculation = new Calculation(this);
            Workbooks = new Workbooks(this);
            ExcelDnaUtil.Current = this;
        }

        public Workbooks Workbooks { get; }

        public Workbook ActiveWorkbook { get; internal set; }

        public dynamic ActiveSheet => ActiveWorkbook?.ActiveSheet;

        public Range ActiveCell => (ActiveSheet as Worksheet)?.ActiveCell;

        /// <summary>The active sheet's selection: a Range, a Picture or DrawingObjects.</summary>
        public dynamic Selection => (ActiveSheet as Worksheet)?.Selection;

        public XlMousePointer Cursor { get; set; } = XlMousePointer.xlDefault;

        /// <summary>Setting it to 0 (False) empties the host's clipboard.</summary>
        public XlCutCopyMode CutCopyMode
        {
            get => Clipboard == null ? 0 : XlCutCopyMode.xlCopy;
            set
            {
                if (value == 0)
                {
                    Clipboard = null;
                }
            }
        }

        public string DefaultFilePath { get; set; } = System.IO.Path.GetTempPath();

        public bool DisplayAlerts { get; set; } = true;

        public bool Interactive { get; set; } = true;

        public event AppEvents_NewWorkbookEventHandler NewWorkbook;
        public event AppEvents_WorkbookOpenEventHandler WorkbookOpen;
        public event AppEvents_WorkbookActivateEventHandler WorkbookActivate;
        public event AppEvents_WorkbookBeforeCloseEventHandler WorkbookBeforeClose;
        public event AppEvents_WorkbookBeforeSaveEventHandler WorkbookBeforeSave;

        /// <summary>Disconnects the add-ins and closes the window; the host thread stays for the next application.</summary>
        public void Quit()
        {
            Host.Invoke(() =>
            {
                Array custom = new object[0];
                foreach (var addIn in addIns.ToList())
                {
                    // As Excel does with a failing COM add-in: report it and go on with the next one.
                    try
                    {
                        addIn.OnBeginShutdown(ref custom);
                        addIn.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
                    }
                    catch (Exception e)
                    {
                        Console.Error.WriteLine("Excel host: add-in shutdown failed: " + e);
                    }
                }
                addIns.Clear();
                autoOpened.ForEach(a => a.AutoClose());
                autoOpened.Clear();
                Window?.Close();
            });
            if (ExcelDnaUtil.Current == this)
            {
                ExcelDnaUtil.Current = null;
            }
        }

        // ----- host side (not part of Excel's object model) -----

        /// <summary>The host's main thread: macros, events, ribbon callbacks and computations run on it.</summary>
        public HostThread Host { get; }

        /// <summary>Registered worksheet functions, formula computation and observed values.</summary>
        public Calculation Calculation { get; }

        /// <summary>The ribbon of the last ExcelRibbon loaded (null before).</summary>
        public RibbonHost Ribbon { get; private set; }

        public List<TaskPane> TaskPanes { get; } = new List<TaskPane>();

        /// <summary>The window, once ShowWindow was called.</summary>
        public ExcelWindow Window { get; private set; }

        internal IntPtr WindowHandle { get; set; }

        /// <summary>What Copy put on the clipboard: a Range or a Picture.</summary>
        internal object Clipboard { get; set; }

        /// <summary>
        /// Loads an add-in assembly as Excel-DNA does: registers its [ExcelFunction] methods, runs
        /// AutoOpen of each IExcelAddIn, then connects each public ExcelRibbon subclass.
        /// </summary>
        public void LoadAddIn(Assembly assembly)
        {
            Host.Invoke(() =>
            {
                ExcelDnaUtil.Current = this;
                Calculation.RegisterFunctions(assembly);
                foreach (var type in assembly.GetExportedTypes().Where(t => t.IsClass && !t.IsAbstract))
                {
                    if (typeof(IExcelAddIn).IsAssignableFrom(type))
                    {
                        var addIn = (IExcelAddIn)Activator.CreateInstance(type);
                        autoOpened.Add(addIn);
                        addIn.AutoOpen();
                    }
                }
                foreach (var type in assembly.GetExportedTypes().Where(t => t.IsClass && !t.IsAbstract && typeof(ExcelRibbon).IsAssignableFrom(t)))
                {
                    ConnectAddIn((ExcelComAddIn)Activator.CreateInstance(type));
                }
            });
        }

        /// <summary>Connects a COM add-in (OnConnection, OnStartupComplete); then a ribbon's XML is loaded.</summary>
        public void ConnectAddIn(ExcelComAddIn addIn)
        {
            Host.Invoke(() =>
            {
                addIns.Add(addIn);
                Array custom = new object[0];
                addIn.OnConnection(this, ext_ConnectMode.ext_cm_AfterStartup, null, ref custom);
                addIn.OnStartupComplete(ref custom);
                if (addIn is ExcelRibbon ribbon)
                {
                    Ribbon = new RibbonHost(this, ribbon);
                    Changed();
                }
            });
        }

        /// <summary>Waits until the queued macros ran; false on timeout.</summary>
        public bool WaitForMacros(int timeoutMilliseconds = 30000) => Host.WaitForMacros(timeoutMilliseconds);

        /// <summary>Shows the window (on the host thread) and returns.</summary>
        public void ShowWindow()
        {
            Host.Invoke(() =>
            {
                if (Window == null || Window.IsDisposed)
                {
                    Window = new ExcelWindow(this);
                    WindowHandle = Window.Handle;
                    Window.FormClosed += (s, e) => WindowHandle = IntPtr.Zero;
                }
                Window.Show();
            });
        }

        /// <summary>Shows the window and blocks until the user closes it.</summary>
        public void RunWindow()
        {
            var closed = new System.Threading.ManualResetEventSlim();
            ShowWindow();
            Host.Invoke(() => Window.FormClosed += (s, e) => closed.Set());
            closed.Wait();
        }

        internal TaskPane AddTaskPane(object control, string title)
        {
            var pane = new TaskPane(this, control, title);
            TaskPanes.Add(pane);
            return pane;
        }

        internal string NextBookName() => "Book" + (++bookCounter);

        internal void RaiseNewWorkbook(Workbook wb) => NewWorkbook?.Invoke(wb);

        internal void RaiseWorkbookOpen(Workbook wb) => WorkbookOpen?.Invoke(wb);

        internal void RaiseWorkbookActivate(Workbook wb) => WorkbookActivate?.Invoke(wb);

        internal void RaiseWorkbookBeforeClose(Workbook wb, ref bool cancel) => WorkbookBeforeClose?.Invoke(wb, ref cancel);

        internal void RaiseWorkbookBeforeSave(Workbook wb, bool saveAsUi, ref bool cancel) => WorkbookBeforeSave?.Invoke(wb, saveAsUi, ref cancel);

        /// <summary>Lets the window follow changes made through the object model.</summary>
        internal void Changed() => Window?.Redraw();
    }

    public class Workbooks : IEnumerable
    {
        private readonly Application app;
        internal readonly List<Workbook> Items = new List<Workbook>();

        internal Workbooks(Application app)
        {
            this.app = app;
        }

        public int Count => Items.Count;

        /// <summary>A workbook by 1-based index or by name.</summary>
        public Workbook this[object Index] => Index is string name ? Items.First(w => w.Name == name) : Items[Convert.ToInt32(Index) - 1];

        /// <summary>A new workbook with one sheet (raises NewWorkbook); it becomes the active workbook.</summary>
        public Workbook Add(object Template = null)
        {
            return app.Host.Invoke(() =>
            {
                var wb = new Workbook(app, app.NextBookName());
                wb.AddSheet(new Worksheet(wb, "Sheet1"));
                Items.Add(wb);
                app.RaiseNewWorkbook(wb);
                wb.Activate();
                return wb;
            });
        }

        /// <summary>Opens a workbook saved by this host (raises WorkbookOpen, then activates it).</summary>
        public Workbook Open(string Filename)
        {
            return app.Host.Invoke(() =>
            {
                var full = System.IO.Path.GetFullPath(Filename);
                var open = Items.FirstOrDefault(w => string.Equals(w.FullName, full, StringComparison.OrdinalIgnoreCase));
                if (open != null)
                {
                    open.Activate();
                    return open;
                }
                var wb = WorkbookFile.Read(app, full);
                Items.Add(wb);
                app.RaiseWorkbookOpen(wb);
                wb.Activate();
                return wb;
            });
        }

        public IEnumerator GetEnumerator() => Items.ToList().GetEnumerator();
    }
}
