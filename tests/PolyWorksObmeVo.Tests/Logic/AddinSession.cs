using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using InspectorStandIn;
using Microsoft.Office.Interop.Excel;
using Newtonsoft.Json.Linq;
using PolyWorksObmeVo.Controller.Ribbon;
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Polyworks;
using PolyWorksObmeVo.Util;

// The Excel stand-in (ExcelDnaUtil.Application) and the inspection application state are shared by
// the whole process, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace PolyWorksObmeVo.Tests.Logic
{
    /// <summary>
    /// The add-in's logic started on the Excel stand-in as the add-in starts it (ObmeVoApp.Start),
    /// with the sample inspection application; ended with ObmeVoApp.Finish and Excel's Quit.
    /// </summary>
    public class AddinSession : IDisposable, IPolyworksRibbon
    {
        public const string Workspace = "Bracket Line";
        public const string WorkspacePath = @"C:\Inspection\Bracket Line\Bracket Line.pwk";
        public const string Project = "Bracket A";

        public Application Excel { get; } = new Application();
        public Views Views { get; } = new Views();
        public InspectorApplication Inspector { get; } = InspectorApplication.Load();

        public AddinSession()
        {
            ObmeVoApp.Start(Views, Excel);
        }

        public IReportWorkbook Report => ObmeVoApp.App.ActiveWorkbook;

        /// <summary>
        /// Registers the add-in's worksheet functions with Excel, as Excel-DNA does on load.
        /// </summary>
        public void RegisterFunctions()
        {
            Excel.Calculation.RegisterFunctions(typeof(ObmeVoApp).Assembly);
        }

        /// <summary>
        /// Writes a formula into a cell of the active sheet and waits until the cell shows a value
        /// other than the add-in's "..." placeholder (or Excel's #N/A while the value is pending).
        /// </summary>
        public object Compute(string address, string formula)
        {
            Worksheet sheet = Excel.ActiveSheet;
            sheet.Range[address].Formula = formula;
            return WaitForValue(sheet.Range[address]);
        }

        public object WaitForValue(Range cell)
        {
            var watch = System.Diagnostics.Stopwatch.StartNew();
            object value;
            do
            {
                Excel.WaitForMacros();
                value = cell.Value;
            }
            while ((value as string == "..." || value is int code && code == -2146826246) && watch.ElapsedMilliseconds < 20000 && Sleep());
            return value;
        }

        private static bool Sleep()
        {
            System.Threading.Thread.Sleep(50);
            return true;
        }

        /// <summary>
        /// A new workbook saved to a temporary file, closed and opened again, as the user opens a
        /// report.
        /// </summary>
        public Workbook OpenSavedWorkbook(Action<Workbook> fill = null)
        {
            var wb = Excel.Workbooks.Add();
            fill?.Invoke(wb);
            return Reopen(wb);
        }

        /// <summary>
        /// Saves the workbook to a temporary file, closes it and opens it again.
        /// </summary>
        public Workbook Reopen(Workbook wb)
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            wb.SaveAs(path);
            wb.Close(false);
            return Excel.Workbooks.Open(path);
        }

        /// <summary>
        /// A report written by an older add-in: its cells are computed while connected, then it is
        /// saved stamped with that add-in's version and opened again, not connected.
        /// </summary>
        public async Task<Worksheet> OlderReport(RLVersion version, params string[] formulas)
        {
            RegisterFunctions();
            var wb = Excel.Workbooks.Add();
            await Connect();
            for (int i = 0; i < formulas.Length; i++)
            {
                Compute("A" + (i + 1), formulas[i]);
            }
            await Report.Disconnect();
            Report.ReportVersion = version;
            return Reopen(wb).ActiveSheet;
        }

        /// <summary>
        /// Connects the active report to the running project, as the task pane's link does.
        /// </summary>
        public async Task<IReportWorkbook> Connect()
        {
            await Report.Connect((await RunningInstance()).DataSource);
            return Report;
        }

        /// <summary>
        /// The one running project with its server started, as the task pane's link finds it.
        /// </summary>
        public static async Task<DataSourceData> RunningInstance()
        {
            var routing = new RoutingTable();
            var instance = routing.FindDataSources().Single();
            return await routing.StartInstanceServer(instance.WorkspaceName, instance.ProjectName);
        }

        /// <summary>
        /// The Diameter control of Bracket A's Circle 1; its "Meas" holds the measured value of each piece.
        /// </summary>
        public static JToken Circle1Diameter(InspectorApplication inspector)
        {
            return inspector.GetWorkspace(Workspace).GetProject(Project).Objects.First(o => (string)o["Name"] == "Circle 1")["Dimensions"][0];
        }

        public void Dispose()
        {
            foreach (var report in ObmeVoApp.App.Workbooks)
            {
                report.Disconnect().Wait();
            }
            ObmeVoApp.Finish();
            Excel.Quit();
        }

        public string UndoEventType { get; private set; }
        public void EnableMultiPiecesReportButton() { }
        public void DisableMultiPiecesReportButton() { }
        public void EnableReplacePieceButton(bool isEnabled) { }
        public void SetUndoEventType(string type) => UndoEventType = type;
        public bool SaveAsFirst(Workbook w, ExcelSaveUtil u) => true;
    }
}
