/*
 * Keeps an in-memory model of one Excel workbook as report sheets holding formulas and snapshots,
 * and drives their refresh from a Polyworks data source. Load builds a report sheet for each
 * worksheet, then reads the stored XML to attach snapshots and project data. Connect injects the
 * data source into the UDF inspector and the sheets, registers formulas still pending from the
 * saved file, and subscribes to push messages that refresh the context, the tree view and the
 * workbook's values. Every update path gathers report objects and funnels them through
 * UpdateProcess. SaveXML writes back only the workspaces and projects still referenced by some
 * report object.
 */
using Microsoft.CSharp;
using Microsoft.Office.Interop.Excel;
using LanroVel.Inspector;
using PolyWorksObmeVo.Logic.Core.UDF;
using PolyWorksObmeVo.Logic.IO;
using PolyWorksObmeVo.Logic.UI.Ribbon;
using PolyWorksObmeVo.Logic.Undo;
using PolyWorksObmeVo.Logic.Util;
using PolyWorksObmeVo.Polyworks;
using PolyWorksObmeVo.UI.Util;
using PolyWorksObmeVo.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace PolyWorksObmeVo.Logic.Core
{
    public partial class ReportWorkbook : IReportWorkbook
    {
        #region Properties

        /// <summary>
        /// Skips the save notification if set to true.
        /// </summary>
        public bool SkipNextSaveNotification { get; set; }

        /// <summary>
        /// The number of the ObmeVo version when opening a workbook
        /// </summary>
        private RLVersion ReportVersionBeforeMigration { get; set; }

        /// <summary>
        /// The number of the ObmeVo version when opening a workbook
        /// </summary>
        public RLVersion ReportVersion { get; set; }

        /// <summary>
        /// Gets or sets the task queue used for executing Excel operations.
        /// </summary>
        public IExcelTask ExcelTask { get; set; }

        /// <summary>
        /// The ribbon state for the workbook
        /// </summary>
        public RibbonWorkbook RibbonState { get; set; }

        /// <summary>
        /// The undo/redo manager for the workbook
        /// </summary>
        public Undo.IRLUndoManager RLUndoManager { get; set; }

        /// <summary>
        /// Excel workbook
        /// </summary>
        public Excel.Workbook Workbook { get; set; }

        /// <summary>
        /// Excel active sheet on the workbook
        /// </summary>
        public IReportSheet ActiveSheet { get; set; }

        /// <summary>
        /// List of report sheets on the workbook
        /// </summary>
        public List<IReportSheet> Sheets { get; set; }

        /// <summary>
        /// Active context on the workbook
        /// </summary>
        public WorkbookContext Context { get; private set; }

        /// <summary>
        /// Reference to the Excel Application
        /// </summary>
        public Excel.Application ExcelApp { get; set; }

        /// <summary>
        /// Returns the active connection data source
        /// </summary>
        public IPolyworksDataSource DataSource { get; private set; }

        /// <summary>
        /// Sheet factory used to create sheets in the workbook
        /// </summary>
        public IReportSheetFactory SheetFactory { get; set; }

        /// <summary>
        /// The list snap for the workbook
        /// </summary>
        public List<PWSnap> ListSnap { get => GetWorkbookSnapshots(); private set { } }

        /// <summary>
        /// Raised with a null argument whenever the tree view should be rebuilt, from an inspector
        /// update or a data source message.
        /// </summary>
        public event EventHandler OnRefreshTreeview;
        public event EventHandler AfterRefreshTreeview;
        /// <summary>
        /// Raised by NotifyShowTooltipError with the message to show to the user.
        /// </summary>
        public event EventHandler<ToolTipEventArgs> OnShowTooltipError;
        /// <summary>
        /// Raised after a save message has updated the workbook, with a null sender and the
        /// UpdatedProject that UpdateWorkbookAsync returned.
        /// </summary>
        public event EventHandler<UpdatedProject> OnInspectorSave;
        /// <summary>
        /// Before UDF collection  
        /// </summary>
        public event EventHandler<BeforeInsertEventData> BeforeInsert;
        /// <summary>
        /// Raised by Ws_AfterSave only when Excel reports a successful save; the workbook is passed
        /// as both sender and argument.
        /// </summary>
        public event EventHandler<IReportWorkbook> OnWorkbookSaved;

        /// <summary>
        /// UDF Inspector
        /// </summary>
        public IInspectorUDF UDF { get; set; }

        /// <summary>
        /// UDF Updater
        /// </summary>
        public IFormulaUpdate Update { get; set; }

        /// <summary>
        /// Reads straight through to Excel on every get; the private setter ignores its value, as
        /// does the one on DefaultPath.
        /// </summary>
        public string Path { get => Workbook.Path; private set { } }
        public string DefaultPath { get => ExcelApp.DefaultFilePath; private set { } }

        /// <summary>
        /// Indicates whether there is al active connection
        /// </summary>
        public bool IsConnected { get; private set; }

        /// <summary>
        /// Disables the sync notifications to other elements
        /// </summary>
        public bool DisableNotifications { get; set; }

        /// <summary>
        /// Verify is there are pending UDFs to register after loads
        /// </summary>
        public bool VerifyPendingUDFs { get; set; }

        /// <summary>
        /// Set once RegisterPendingUDF has finished; until then the sheets' formula lists may not
        /// hold the saved formulas yet, so ContainsReportItems scans snapshots and pending formulas
        /// instead.
        /// </summary>
        private bool RegistrationFinished { get; set; }

        /// <summary>
        /// Project data in inspector.
        /// </summary>
        public PWProjectData ProjectData { get; set; }

        /// <summary>
        /// Project sources list. The list of its currently open sources.
        /// </summary>
        public List<PWWorkspace> ReportSources { get; set; }

        /// <summary>
        /// Reads and writes the XML data stored with the workbook: add-in version, snapshots and
        /// project data.
        /// </summary>
        public IReportIO ReportXML { get; set; }

        /// <summary>
        /// Updates the active context
        /// </summary>
        public IWorkbookContextUpdater ContextUpdater { get; set; }

        /// <summary>
        /// Throttles tree view refreshes on change messages; it is built with 5000 in Init and
        /// asked through AvailableChange.
        /// </summary>
        private ElapsedTime ElapsedTime { get; set; }

        /// <summary>
        /// The report sheet most recently created by LoadSheet; CreateSheet returns it as the sheet
        /// Excel has just added.
        /// </summary>
        private IReportSheet LastSheetAdded { get; set; }

        public bool ExistsChartSheets { get; set; }
        /// <summary>
        /// When set, migration of older reports is skipped.
        /// </summary>
        public bool SkipMigrationFlag { get; set; } // Developer flag
        public bool PiecesOutOfRange { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Builds a default InspectorUDF with no data source and a new pending registration list;
        /// Connect injects the data source later.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public ReportWorkbook(Excel.Workbook ws, Excel.Application app)
        {
            // The null data source is cast so the right InspectorUDF constructor overload is
            // chosen.
            Init(ws, app, new InspectorUDF((IPolyworksDataSource)null, new PendingRegistration()));
        }

        /// <summary>
        /// Takes an IInspectorUDF from the caller, so a different inspector can be supplied instead
        /// of the default one.
        /// </summary>
        public ReportWorkbook(Excel.Workbook ws, Excel.Application app, IInspectorUDF udf)
        {
            Init(ws, app, udf);
        }

        /// <summary>
        /// Wires the workbook's helpers; pending formulas of a saved workbook are registered on the
        /// first connect.
        /// </summary>
        private void Init(Excel.Workbook ws, Excel.Application app, IInspectorUDF udf)
        {
            Workbook = ws;
            ExcelApp = app;
            UDF = udf;
            // Registration events keep each report sheet's formula list in step with the
            // inspector, routed by the formula's ReportSheetId.
            UDF.OnRegistration += UDF_OnRegistration;
            UDF.OnUnRegistration += UDF_OnUnRegistration;
            // The formula updater works against the inspector's cache and uses this workbook for
            // its IFERROR macro.
            Update = new FormulaUpdate(new InspectorPieceController(UDF.InspectorCached), new IFErrorMacro(this));
            Sheets = new List<IReportSheet>();
            SheetFactory = new ReportSheetFactory();
            ReportXML = new ReportIO(ws);
            ContextUpdater = new WorkbookContextUpdater();
            ExcelTask = new ExcelTask();
            RibbonState = new RibbonWorkbook();
            ReportSources = new List<PWWorkspace>();
            ElapsedTime = new ElapsedTime(5000);
            // Starts true so the first RegisterPendingUDF call scans the sheets for formulas saved
            // in the file.
            VerifyPendingUDFs = true;
            // Excel raises AfterSave after every save attempt; Ws_AfterSave forwards only
            // successful ones.
            Workbook.AfterSave += Ws_AfterSave;
        }

        /// <summary>
        /// Returns the existing report sheet for the worksheet, or creates, stores and returns a
        /// new one bound to the current data source.
        /// </summary>
        public IReportSheet LoadSheet(Excel.Worksheet sh)
        {
            var s = sh;
            IReportSheet rsheet = Sheets.FirstOrDefault(e => e.Worksheet == s);
            if (rsheet == null)
            {
                rsheet = this.SheetFactory.Create(s, DataSource, this.ExcelApp);
                Sheets.Add(rsheet);
                LastSheetAdded = rsheet;
            }
            // Removing each handler before adding it keeps exactly one subscription per handler
            // when the same sheet is loaded again.
            rsheet.BeforeInsert -= NotifyBeforeInsert;
            rsheet.BeforeInsert += NotifyBeforeInsert;

            rsheet.BeforeUDFTableInsert -= BeforeUDFTableInserted;
            rsheet.BeforeUDFTableInsert += BeforeUDFTableInserted;

            rsheet.AfterUDFTableInsert -= AfterUDFTableInserted;
            rsheet.AfterUDFTableInsert += AfterUDFTableInserted;
            return rsheet;
        }

        /// <summary>
        /// Forgets the report sheet for a worksheet; a worksheet that was never loaded is ignored.
        /// </summary>
        public void UnloadSheet(Excel.Worksheet sh)
        {
            var s = sh;
            IReportSheet rsheet = Sheets.FirstOrDefault(e => e.Worksheet == s);
            if (rsheet != null)
            {
                rsheet.BeforeUDFTableInsert -= BeforeUDFTableInserted;
                rsheet.AfterUDFTableInsert -= AfterUDFTableInserted;
                this.Sheets.Remove(rsheet);
            }
        }

        /// <summary>
        ///     Writes the snaps and its contexts to the xml file
        /// </summary>
        public void SaveXML()
        {
            // Any exception from updating project data or writing the XML is caught and discarded,
            // so the caller continues.
            try
            {
                // Project data is refreshed only when sources have been registered; otherwise the
                // project data read at load time is written unchanged.
                if (ReportSources.Count > 0)
                {
                    UpdateProjectData();
                }
                WriteXML();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Makes ActiveSheet follow Excel's active sheet; when a chart sheet is active, ActiveSheet
        /// keeps its previous value.
        /// </summary>
        public void UpdateActiveSheet()
        {
            // The active sheet can be a chart, so it is first tested as a dynamic object before
            // being cast to a worksheet.
            dynamic obj = Workbook.ActiveSheet;

            if (obj == null || !(obj is Excel.Worksheet))
            {
                return;
            }

            var ws = Workbook.ActiveSheet as Excel.Worksheet;

            // If the current spreadsheet does not exist, it will be created
            if (ws != null && !ExistsSheet(ws))
            {
                LoadSheet(ws);
            }

            UpdateActiveSheet(ws);
        }

        /// <summary>
        /// With the default false, Excel closes the workbook without saving changes.
        /// </summary>
        public void Close(bool saveChanges = false)
        {
            Workbook.Close(saveChanges);
        }

        /// <summary>
        ///     Identifies and warns if there is a chart sheet in the workbook
        /// </summary>
        public void VerifyChartSheets()
        {
            // Every sheet is checked; a single chart sheet is enough to set the flag.
            var chartSheet = false;

            foreach (var obj in Workbook.Sheets)
            {
                if (obj is Excel.Chart)
                {
                    chartSheet = true;
                }
            }

            if (chartSheet)
            {
                Log.LogEntry(PWInspector.Common.Util.LoggingLevelType.WARN, "This Workbook contains a Chart Sheet.");
            }
            // ExistsChartSheets is read by ExistsActiveCell to explain why there is no active
            // cell.
            ExistsChartSheets = chartSheet;
        }

        /// <summary>
        /// Worksheets are loaded before the XML is read, because ReadXML hands the saved snapshots
        /// to each report sheet already in Sheets.
        /// </summary>
        public void Load()
        {
            foreach (var obj in Workbook.Sheets)
            {
                var sheet = obj as Excel.Worksheet;
                if (sheet != null)
                {
                    LoadSheet(sheet);
                }
            }
            VerifyChartSheets();

            // Gets Version and snaps info thr XML
            var report = ReadXML();
            ReportVersion = report.AddinVersion;
            // The saved version is kept separately, and stays null when the file holds none, while
            // ReportVersion falls back to the running add-in's version.
            ReportVersionBeforeMigration = report.AddinVersion;

            if (ReportVersion == null)
            {
                ReportVersion = ObmeVo.GetAddinVersion();
            }
        }

        /// <summary>
        /// Registers, once per workbook, the formulas saved in the file, using the inspector that
        /// Connect has just given a data source.
        /// </summary>
        public async Task RegisterPendingUDF()
        {
            try
            {
                if (VerifyPendingUDFs)
                {
                    var pending = FindPendingFormulas();
                    await UDF.RegisterPendingUDF(pending, new IfErrorCreator());
                }
                // Both flags change only after registration succeeds; if it throws,
                // VerifyPendingUDFs stays true so the next Connect tries again.
                RegistrationFinished = true;

                VerifyPendingUDFs = false;
            }
            catch (Exception e)
            {
                Log.LogEntry(e);
            }
        }

        /// <summary>
        /// Stops at the first sheet that holds a formula matching the selector.
        /// </summary>
        public bool ExistsFormula(Func<string, bool> selector)
        {
            foreach (var sheet in Sheets)
            {
                if (sheet.ExistsFormula(selector))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Collects from every report sheet the formulas found in its cells that still need
        /// registering.
        /// </summary>
        public List<PendingFormula> FindPendingFormulas()
        {
            var pendingFormulas = new List<PendingFormula>();

            foreach (var rsheet in Sheets)
            {
                var tempFormulas = rsheet.FindPendingFormulas();
                pendingFormulas.AddRange(tempFormulas);
            }

            return pendingFormulas;
        }

        public List<IFormula> GetFormulas()
        {
            var formulas = new List<IFormula>();

            foreach (var sheet in Sheets)
            {
                formulas.AddRange(sheet.GetFormulas());
            }
            return formulas;
        }

        /// <summary>
        /// Returns an empty list when no sheet is active, unlike GetCurrentSheetObjects, which
        /// expects ActiveSheet to be set.
        /// </summary>
        public List<IFormula> GetCurrentSheetFormulas()
        {
            if (ActiveSheet == null)
            {
                return new List<IFormula>();
            }
            return ActiveSheet.GetFormulas();
        }

        /// <summary>
        /// Returns the active sheet's formulas whose cells lie entirely inside Excel's current
        /// selection; a selection that is not a range gives an empty list.
        /// </summary>
        public List<IFormula> GetSelectedFormulas()
        {
            var selFormulas = new List<IFormula>();

            // Checks if selection is a excel range
            if (!(ExcelApp.Selection is Excel.Range))
            {
                return selFormulas;
            }

            // Creates ranges
            // UDF Range
            dynamic selRange = ExcelApp.Selection;
            // Converts Excel's 1-based selection to 0-based inclusive bounds; a selection starting
            // at column 3, row 2 that spans 2 columns and 4 rows gives columns 2 to 3 and rows 1
            // to 4.
            var range = new RangeSelection
            {
                IndexFirstColumn = selRange.Column - 1,
                IndexLastColumn = (selRange.Column + selRange.Columns.Count) - 2,
                IndexFirstRow = selRange.Row - 1,
                IndexLastRow = (selRange.Row + selRange.Rows.Count) - 2
            };

            selFormulas = ActiveSheet.GetFormulas().Where(e => range.Contains(e.Cell.ColumnFirst, e.Cell.RowFirst, e.Cell.ColumnLast, e.Cell.RowLast)).ToList();

            return selFormulas;
        }

        /// <summary>
        /// Snapshots of all sheets come first in the list, followed by all registered formulas.
        /// </summary>
        public List<IReportObject> GetReportObjects()
        {
            var formulas = GetFormulas();
            var objs = new List<IReportObject>();

            foreach (var sheet in Sheets)
            {
                objs.AddRange(sheet.GetSnaps());
            }
            objs.AddRange(formulas);

            return objs;
        }

        /// <summary>
        /// Requires ActiveSheet to be set; there is no null check here.
        /// </summary>
        public List<IReportObject> GetCurrentSheetObjects()
        {
            // Gets registered formulas from current sheet
            var objs = new List<IReportObject>();
            objs.AddRange(ActiveSheet.GetFormulas());
            objs.AddRange(ActiveSheet.ListSnap);

            return objs;
        }

        /// <summary>
        /// Adds a worksheet after the active one and returns its report sheet, renaming it to a
        /// unique variant of newName when a name is given.
        /// </summary>
        public IReportSheet CreateSheet(string newName = null)
        {
            var numSheets = Sheets.Count();

            if (!string.IsNullOrEmpty(newName))
            {
                // CreateSheetName appends "(n)" until the name differs from every report sheet's
                // name.
                newName = CreateSheetName(newName);
            }

            dynamic newsheet;
            try
            {
                // If reading the active sheet fails, the new worksheet is added after the first
                // report sheet instead.
                newsheet = Workbook.Sheets.Add(System.Type.Missing, ActiveSheet.Worksheet, System.Type.Missing, System.Type.Missing);
            }
            catch (Exception ex)
            {
                newsheet = Workbook.Sheets.Add(System.Type.Missing, Sheets[0].Worksheet, System.Type.Missing, System.Type.Missing);
                Log.LogEntry("Error on getting active sheet: ", ex);
            }

            // Sheets grows only if the new worksheet was loaded as a report sheet while Add ran;
            // if the count did not rise, an exception is thrown.
            if (numSheets >= Sheets.Count())
            {
                throw new Exception("Could create a new sheet");
            }

            // The returned report sheet comes from LastSheetAdded, while the name is applied to
            // the Excel sheet that Add returned.
            var sh = LastSheetAdded;
            if (sh != null && !string.IsNullOrEmpty(newName))
            {
                newsheet.Name = newName;
            }

            return sh;
        }

        public List<PWSnap> GetSnaps()
        {
            var snaps = new List<PWSnap>();
            foreach (var sheet in Sheets)
            {
                snaps.AddRange(sheet.GetSnaps());
            }
            return snaps;
        }

        /// <summary>
        /// Passes a sheet's BeforeInsert event on to the workbook's subscribers, with the workbook
        /// as sender.
        /// </summary>
        private void NotifyBeforeInsert(object sender, BeforeInsertEventData e)
        {
            BeforeInsert?.Invoke(this, e);
        }

        #region Connection
        /// <summary>
        /// Replaces any current connection with ds; a null ds leaves the current connection
        /// untouched.
        /// </summary>
        public async Task Connect(IPolyworksDataSource ds)
        {
            if (ds == null)
            {
                return;
            }

            // Disconnect previous connection
            await Disconnect();
            DataSource = ds;
            // The inspector needs the data source before pending formulas can be registered below,
            // so this order must be kept.
            UDF.Api = ds;        // injecting dependency
            UDF.ClearDataSourceCache();
            await RegisterPendingUDF();
            await DataSource.StartListening();

            // Sets the data source
            foreach (var rsheet in Sheets)
            {
                rsheet.DataSource = DataSource;
            }

            DataSource.OnMessageChange += DataSource_OnMessageChange;
            DataSource.OnMessageLoad += DataSource_OnMessageLoad;
            DataSource.OnMessageSave += DataSource_OnMessageSave;
            // IsConnected is set before UpdateContext, which does nothing while disconnected;
            // UpdateFormulasContext then relies on the context it fetched.
            IsConnected = true;
            await UpdateContext();
            UpdateFormulasContext();
        }

        /// <summary>
        /// Stops listening, unbinds the sheets and the inspector and clears the context; with no
        /// data source it does nothing.
        /// </summary>
        public async Task Disconnect()
        {
            if (DataSource != null)
            {
                await DataSource.StopListening();

                // Removes the data source from each sheet
                foreach (var rsheet in Sheets)
                {
                    rsheet.DataSource = null;
                }

                DataSource.OnMessageChange -= DataSource_OnMessageChange;
                DataSource.OnMessageLoad -= DataSource_OnMessageLoad;
                DataSource.OnMessageSave -= DataSource_OnMessageSave;
                // After this, IsConnectionStable reports false, so any later update returns
                // without doing anything.
                DataSource = null;
                Context = null;
                UDF.Api = null;  // cleaning dependency
                IsConnected = false;
            }
        }
        #endregion Connection

        #region Update
        /// <summary>
        /// Updates the active sheet's formulas and snapshots; with no filter, only objects in the
        /// active piece's context are updated.
        /// </summary>
        public async Task UpdateCurrentSheetAsync(UpdateFilter filter = null, CancellationToken token = default(CancellationToken))
        {
            var objs = GetCurrentSheetObjects();
            await UpdateProcess(objs, filter, token);
        }

        /// <summary>
        /// Updates every formula and snapshot in the workbook and returns the summary built by
        /// UpdateProcess, which is null when there is no stable connection.
        /// </summary>
        public async Task<UpdatedProject> UpdateWorkbookAsync(UpdateFilter filter = null, CancellationToken token = default(CancellationToken))
        {
            var objs = GetReportObjects();
            return await UpdateProcess(objs, filter, token);
        }

        /// <summary>
        /// Updates only the snapshots in Excel's current picture selection.
        /// </summary>
        public async Task UpdateSelectedSnapshotsAsync(UpdateFilter filter = null, CancellationToken token = default(CancellationToken))
        {
            var selectedSnaps = GetSelectedSnaps();
            var objs = new List<IReportObject>();
            objs.AddRange(selectedSnaps);

            await UpdateProcess(objs, filter, token);
        }

        /// <summary>
        /// Updates only the formulas whose cells lie inside the current range selection.
        /// </summary>
        public async Task UpdateSelectedCellsAsync(UpdateFilter filter = null, CancellationToken token = default(CancellationToken))
        {
            var itemsToUpdate = new List<IReportObject>();
            itemsToUpdate.AddRange(GetSelectedFormulas());     // Identifies any selected formulas

            await UpdateProcess(itemsToUpdate, filter, token);
        }

        #endregion

        /// <summary>
        /// Toggles the updater's UseChangePieces flag; the push message handlers turn it off while
        /// they refresh the workbook and back on afterwards.
        /// </summary>
        public void EnablePieceChange()
        {
            Update.UseChangePieces = true;
        }

        public void DisablePieceChange()
        {
            Update.UseChangePieces = false;
        }

        /// <summary>
        /// Inserts a formula string at the active cell, shifted by the given row and column
        /// offsets; an empty string or no active cell does nothing.
        /// </summary>
        public async Task InsertUDF(string udf, int deltaPosRow = 0, int deltaPosCol = 0)
        {
            if (string.IsNullOrEmpty(udf))
            {
                return;
            }

            var activeCell = ExistsActiveCell();
            if (activeCell == null)
            {
                return;
            }

            // Excel's indexes are 1-based; for active cell C5 with deltaPosRow 1 this gives column
            // 2 and row 5.
            int colindex = (activeCell.Column - 1) + deltaPosCol;
            int rowindex = (activeCell.Row - 1) + deltaPosRow;
            await ActiveSheet.InsertUDFAsync(udf, colindex, rowindex, InsertType.NormalInsert);
        }

        /// <summary>
        /// Inserts a UDFTable to the current position (upper left)
        /// </summary>
        /// <param name="table"></param>
        /// <param name="colindex"></param>
        /// <param name="rowindex"></param>
        public async Task InsertUDFTableAsync(UDFTable table, int colindex, int rowindex)
        {
            await ActiveSheet.InsertUDFTableAsync(table, colindex, rowindex, true, InsertType.NormalInsert);
        }

        /// <summary>
        ///     Inserts a UDFTable into the ActiveSheet
        /// </summary>
        public async Task InsertUDFTableAsync(UDFTable table)
        {
            var activeCell = ExistsActiveCell();
            if (activeCell == null)
            {
                return;
            }
            await InsertUDFTableAsync(table, activeCell.Column - 1, activeCell.Row - 1);
        }

        /// <summary>
        /// This method inserts a snapshot into the active cell
        /// </summary>
        public void InsertSnapshot(PWSnap tempPW, System.Drawing.Image image)
        {
            // Only the chart sheet warning in ExistsActiveCell matters here; its return value is
            // not used.
            ExistsActiveCell();
            ActiveSheet.InsertSnapshot(tempPW, image);
        }

        /// <summary>
        /// This method returns the selected snaps
        /// </summary>
        public List<PWSnap> GetSelectedSnaps()
        {
            var selSnap = new List<PWSnap>();
            var currentSelection = ExcelApp.Selection;

            // Snapshots are looked up only when the selection is a picture or a drawing object;
            // any other selection gives an empty list.
            if (currentSelection is Picture || currentSelection is Pictures || currentSelection is DrawingObjects)
            {
                // Locates the snaps of the current specification
                if (ActiveSheet != null)
                {
                    selSnap = ActiveSheet.GetSnaps(currentSelection);
                }
            }

            return selSnap;
        }

        /// <summary>
        /// Loads worksheets that have no report sheet yet; the count test skips the scan when
        /// Sheets already has at least as many entries as Excel has sheets.
        /// </summary>
        public void AddMissingSheets()
        {
            if (Sheets.Count() < Workbook.Sheets.Count)
            {
                foreach (var sh in Workbook.Sheets)
                {
                    var sheet = sh as Excel.Worksheet;

                    if (sheet != null && Sheets.FirstOrDefault(e => e.Worksheet == sheet) == null)
                    {
                        LoadSheet(sheet);
                    }
                }
            }
        }

        /// <summary>
        /// Notifies a error to the user
        /// </summary>
        public void NotifyShowTooltipError(string msg)
        {
            OnShowTooltipError?.Invoke(this, new ToolTipEventArgs(msg));
        }

        /// <summary>
        /// Records a workspace and project opened for this report; workspaces are matched by Id,
        /// and the stored path is replaced by the latest one.
        /// </summary>
        public void RegisterReportSource(string workspacePath, string workspaceId, string projectId, string projectName, string sourceVersion)
        {
            var existingWorkspace = ReportSources.Find(w => w.Id == workspaceId);
            var projectSource = new PWProject(projectName, projectId, sourceVersion);

            if (existingWorkspace == null)
            {
                var ws = new PWWorkspace { Fullpath = workspacePath, Id = workspaceId };
                ws.Project.Add(projectSource);
                ReportSources.Add(ws);
            }
            else
            {
                existingWorkspace.Fullpath = workspacePath;

                // A project counts as present only when both Id and Name match; a match keeps its
                // old source version.
                var existingProject = existingWorkspace.Project.Find(p => p.Id == projectSource.Id && p.Name == projectSource.Name);
                if (existingProject == null)
                {
                    existingWorkspace.Project.Add(projectSource);
                }
            }
        }

        /// <summary>
        /// A non-blank file name saves as a new file; otherwise the workbook is saved in place.
        /// </summary>
        public void Save(string fileName = null)
        {
            if (!string.IsNullOrWhiteSpace(fileName))
            {
                Workbook.SaveAs(fileName);
            }
            else
            {
                Workbook.Save();
            }
        }
        #endregion    Public Methods

        #region Logic update
        /// <summary>
        /// Reorders Sheets to follow Excel's worksheet order; a report sheet whose name is not
        /// found gets index -1 and moves to the front.
        /// </summary>
        public void OrderSheets()
        {
            var activeSheets = new List<string>();
            // Scrolls through all sheets and updates all that are not of type Chart
            foreach (var obj in Workbook.Sheets)
            {
                if (obj is Excel.Worksheet)
                {
                    activeSheets.Add(((Excel.Worksheet)obj).Name);
                }
            }
            Sheets = Sheets.OrderBy(n => activeSheets.IndexOf(n.Name)).ToList();
        }

        /// <summary>
        /// Reads the XML again, which also replaces ProjectData and hands the snapshots to the
        /// sheets again.
        /// </summary>
        public RLVersion GetSavedVersion()
        {
            var report = ReadXML();
            return report.AddinVersion;
        }

        /// <summary>
        /// Tells whether the workbook holds any snapshot or UDF formula, counting pending formulas
        /// while registration has not finished.
        /// </summary>
        public bool ContainsReportItems()
        {
            var result = false;

            if (RegistrationFinished)
            {
                result = GetReportObjects().Count() > 0;
            }
            else
            {
                result = GetWorkbookSnapshots().Count() > 0;
                if (!result)
                {
                    result = FindPendingFormulas().Count() > 0;
                }
            }

            return result;
        }

        // Find sources to save. An inspector source is a source in the workbook with Users to the are connected.
        /// Ex: When Macro is run, a source is added in the workbook but it does not have an user
        private List<PWWorkspace> FindSourcesToSave()
        {
            var reportObjs = GetReportObjects();
            var sourcesToSave = new List<PWWorkspace>();

            foreach (var source in ReportSources)
            {
                var projects = source.Project.Where(p => reportObjs.Any(r => r.Context.ProjectIdOrName == p.Id || r.Context.ProjectIdOrName == p.Name));

                if (projects.Count() > 0)
                {
                    var ws = new PWWorkspace { Fullpath = source.Fullpath, Id = source.Id };
                    foreach (var p in projects)
                    {
                        ws.Project.Add(p);
                    }
                    sourcesToSave.Add(ws);
                }
            }
            return sourcesToSave;
        }

        // Updates info about project and workspace, to save in the report.
        public void UpdateProjectData()
        {
            var sourcesToSave = FindSourcesToSave();
            // Both queries run lazily; addedWs is enumerated after the modified workspaces have
            // been updated, which does not change which Ids are present.
            var addedWs = sourcesToSave.Where(r => !ProjectData.Workspaces.Any(x => x.Id == r.Id));
            var modifiedWs = sourcesToSave.Where(r => ProjectData.Workspaces.Any(x => x.Id == r.Id));

            // update source version
            foreach (var ws in modifiedWs)
            {
                var wsData = ProjectData.Workspaces.First(x => x.Id == ws.Id);
                wsData.Fullpath = ws.Fullpath;

                foreach (var p in ws.Project)
                {
                    AddOrUpdate(p, wsData.Project);
                }
            }

            // Register new sources
            foreach (var ws in addedWs)
            {
                ProjectData.Workspaces.Add(ws);
            }

            RemoveOldProjectData();
        }

        /// <summary>
        /// Drops workspaces that no report object references by id or name, and from the rest drops
        /// projects no object references.
        /// </summary>
        private void RemoveOldProjectData()
        {
            var projectsAndWorkspaces = ReportUtil.GroupByProject(GetReportObjects());
            // Removal is deferred until the loop ends, so the list being enumerated is not
            // changed.
            var ToDelete = new List<PWWorkspace>();

            foreach (var ws in ProjectData.Workspaces)
            {
                var projectsByWorkspace = projectsAndWorkspaces.Where(e => e.WorkspaceIdOrName == ws.Id || e.WorkspaceIdOrName == ws.GetWorkspaceName()).ToList();

                if (projectsByWorkspace.Count() <= 0)
                {
                    ToDelete.Add(ws);
                }
                else
                {
                    ws.Project.RemoveAll(e => !Exists(e, projectsByWorkspace));
                }
            }

            // Remove workspaces with not formulas
            foreach (var ws in ToDelete)
            {
                ProjectData.Workspaces.Remove(ws);
            }
        }

        private bool Exists(PWProject p, List<ObjectsGroupedByProject> currentProjects)
        {
            return currentProjects.Exists(e => e.ProjectIdOrName == p.Id || e.ProjectIdOrName == p.Name);
        }

        /// <summary>
        /// Matches by Id only; a match takes the new name and source version, otherwise the project
        /// is appended.
        /// </summary>
        private void AddOrUpdate(PWProject project, List<PWProject> projectsList)
        {
            var projectInList = projectsList.FirstOrDefault(e => e.Id == project.Id);

            if (projectInList == null)
            {
                projectsList.Add(project);
                return;
            }

            // Updates properties
            projectInList.Name = project.Name;
            projectInList.SourceVersion = project.SourceVersion;
        }

        public void NotifyInspectorUpdate()
        {
            NotifyRefreshTreeview();
        }

        /// <summary>
        /// True only for the standard Open XML workbook format (.xlsx).
        /// </summary>
        public bool IsSafeFormat()
        {
            return (Workbook.FileFormat == XlFileFormat.xlOpenXMLWorkbook);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// ListSnap gathers the snapshots from all sheets at the moment of writing.
        /// </summary>
        private void WriteXML()
        {
            ReportXML.Write(new ReportXmlData
            {
                AddinVersion = ReportVersion,
                Snaps = ListSnap,
                Project = ProjectData
            });
        }

        /// <summary>
        ///     Reads the xml values and assigns to the variables
        ///     in the workbook
        /// </summary>
        private ReportXmlData ReadXML()
        {
            // ProjectData is replaced by whatever the stored XML holds.
            var report = ReportXML.Read();
            ProjectData = report.Project;

            if (report.Snaps.Count > 0)
            {
                report.Snaps = SolveMissingSnaps(report.Snaps);

                // Assigns the snaps to each sheet
                foreach (var sheet in Sheets)
                {
                    sheet.AsociateSnaps(report.Snaps);
                }
            }

            return report;
        }

        /// <summary>
        /// Returns the index of the first unclaimed picture whose name, split on '_', has the
        /// snapshot's id as its second part, or -1; with pictures "PWSNAP_A" and "PWSNAP_B" and a
        /// snapshot id of B, it returns 1 and sets idPic to "PWSNAP_B".
        /// </summary>
        public int GetFirstIndex(PWSnap elementSnap, List<LinkPicAndSnap> linked, out string idPic)
        {
            idPic = "";
            var reportItem = elementSnap.Context.ReportItemSnapshot;
            // The report item snapshot id is preferred; the control view snapshot id is used only
            // when it is empty.
            string snap = string.IsNullOrEmpty(reportItem) ? elementSnap.Context.ControlViewSnapshot : reportItem;

            if (string.IsNullOrEmpty(snap))
            {
                return -1;
            }

            var index = 0;
            foreach (var link in linked)
            {
                var temporalID = link.PicName.Split('_');
                if (link.Found == false && temporalID[1] == snap)
                {
                    idPic = link.PicName;
                    return index;
                }
                index++;
            }
            return -1;
        }

        //We are going to make a list of all pictures and link images with snaps and then we will compare with the codes of snaps saved in the xml.
        private List<PWSnap> SolveMissingSnaps(List<PWSnap> xmlSnaps)
        {
            var temporalPicList = new List<string>();
            var idFirst = 0;
            var vectorLinkSnapPic = new List<LinkPicAndSnap>();

            foreach (var sheets in Workbook.Sheets)
            {
                var obj = sheets as Excel.Worksheet;
                if (obj != null)
                {
                    foreach (var pic in obj.Pictures(Missing.Value) as Excel.Pictures)
                    {
                        var picture = pic as Excel.Picture;
                        if (picture != null)
                        {
                            temporalPicList.Add(picture.Name);
                        }
                    }
                }
            }

            foreach (var names in temporalPicList)
            {
                // Only pictures whose name starts with the PWSNAP segment are candidates.
                if (names.Split('_')[0] == "PWSNAP")
                {
                    vectorLinkSnapPic.Add(new LinkPicAndSnap { PicName = names, Found = false });
                }
            }

            foreach (var linkElement in vectorLinkSnapPic)
            {
                // Pictures already named by a saved snapshot's Id are marked found so they cannot
                // be claimed again below.
                if (xmlSnaps.FirstOrDefault(e => e.Id == linkElement.PicName) != null)
                {
                    linkElement.Found = true;
                }
            }

            //section taking only the snaps without id
            foreach (var elementSnap in xmlSnaps)
            {
                if (string.IsNullOrEmpty(elementSnap.Id))
                {
                    idFirst = GetFirstIndex(elementSnap, vectorLinkSnapPic, out string idPic);

                    if (idFirst != -1)
                    {
                        // Marking the picture found before the next snapshot is handled keeps two
                        // snapshots with the same id from claiming the same picture.
                        vectorLinkSnapPic[idFirst].Found = true;

                        // Identifies the snap type
                        elementSnap.RI = !string.IsNullOrEmpty(elementSnap.Context.ReportItemSnapshot);

                        elementSnap.Id = idPic;
                    }
                }
            }
            return xmlSnaps;
        }

        private void NotifyRefreshTreeview()
        {
            OnRefreshTreeview?.Invoke(this, null);
        }

        public void NotifyAfterRefresh()
        {
            AfterRefreshTreeview?.Invoke(this, null);
        }

        // Creates a sheet with different name to all sheets.
        private string CreateSheetName(string name)
        {
            var count = 1;
            var newName = name;
            var oldName = name;

            while (Sheets.Exists(e => e.Name == newName))
            {
                newName = oldName + "(" + count.ToString() + ")";

                count++;
            }

            return newName;
        }

        #endregion Private Methods

        #region Async methods
        /// <summary>
        /// This method processes the specifications sent from the worksheet menu only updated
        /// </summary>
        private async Task<UpdatedProject> UpdateProcess(List<IReportObject> objects, UpdateFilter filter = null, CancellationToken token = default(CancellationToken))
        {
            // The connection test runs before the IsConnected check, and without a data source it
            // already returns false.
            if (!await IsConnectionStable())
            {
                return null;
            }

            if (!IsConnected)
            {
                return null;
            }

            if (filter == null)
            {
                filter = CreateActivePieceFilter();
            }

            // Verifies that the updated objects are in an unfiltered context
            var filteredObjs = objects.Where(e => filter.Contains(e.Context)).ToList();

            // The inspector's Async flag is forced on for the update and restored in finally, even
            // if the update throws.
            var asynResp = this.UDF.Async; // save async response

            try
            {
                // BeforeUpdate is inside the try, so AfterUpdate, which also clears the cache,
                // runs on every path once this point is reached.
                BeforeUpdate();

                this.UDF.Async = true;

                //Inserts the paths of the active sources in the context
                if (filter.Sources != null && filter.Sources.Count > 0)
                {
                    Context.ActiveWorkspace.FullPath = DataSource.GetWorkspacePath();
                }

                Update.SetWorkbookContext(Context);
                // Forces update Async
                await Update.UpdateAsync(filteredObjs, token);

                if (filteredObjs.Count > 0)
                {
                    var updatedProject = new UpdatedProject
                    {
                        ProjectName = Context.ActiveProject.Name,
                        WorkspaceName = Context.ActiveWorkspace.Name,
                        Pieces = new List<string>()
                    };

                    // The summary lists the active piece's base name only when at least one
                    // updated object belongs to that piece.
                    if (filteredObjs.Exists(x => x.Context.Piece != null && x.Context.Piece.Equals(Context.ActivePiece.Id)))
                    {
                        updatedProject.Pieces = new List<string> { Context.ActivePiece.BaseName };
                    }

                    return updatedProject;
                }

                return new UpdatedProject();
            }
            finally
            {
                this.UDF.Async = asynResp; // sets the previous value

                AfterUpdate();
            }
        }

        /// <summary>
        /// Moves formulas that refer to the active project, by id or name, onto the active
        /// workspace's and project's current ids and names; the piece fields change only for
        /// formulas that refer to the active piece.
        /// </summary>
        private void UpdateFormulasContext()
        {
            // Without a connection there is no context to copy from, so nothing changes.
            if (DataSource == null)
                return;

            var context = this.Context;
            var activeContext = new PWInspector.Common.Models.Context
            {
                Workspace = context.ActiveWorkspace.Id,
                WorkspaceName = context.ActiveWorkspace.Name,
                Project = context.ActiveProject.Id,
                ProjectName = context.ActiveProject.Name,
                Piece = context.ActivePiece.Id,
                PieceName = context.ActivePiece.BaseName
            };

            var formulasToUpdate = GetFormulas();

            foreach (var formula in formulasToUpdate)
            {
                var formulaContext = formula.Context;
                if (formulaContext == null || !activeContext.IsProjectContext(formulaContext.WorkspaceIdOrName, formulaContext.ProjectIdOrName))
                    continue;

                // Update project context
                formulaContext.Workspace = activeContext.Workspace;
                formulaContext.WorkspaceName = activeContext.WorkspaceName;
                formulaContext.Project = activeContext.Project;
                formulaContext.ProjectName = activeContext.ProjectName;

                // Update piece context
                if (activeContext.IsPieceContext(formulaContext.WorkspaceIdOrName, formulaContext.ProjectIdOrName, formulaContext.PieceIdOrName))
                {
                    formulaContext.Piece = activeContext.Piece;
                    formulaContext.PieceName = activeContext.PieceName;
                }
                formula.Context = formulaContext;
            }
        }

        /// <summary>
        /// Builds a filter that accepts only objects in the active workspace, project and piece,
        /// taken from the current context.
        /// </summary>
        private UpdateFilter CreateActivePieceFilter()
        {
            var context = Context;
            var activePiece = new ActivePiece(
                context.ActiveWorkspace.Id, context.ActiveWorkspace.Name,
                context.ActiveProject.Id, context.ActiveProject.Name,
                context.ActivePiece.Id, context.ActivePiece.BaseName);

            return new UpdateFilter(activePiece.Context);
        }


        /// <summary>
        /// Runs on a save message from the data source; the context is refreshed first, even when
        /// notifications are disabled.
        /// </summary>
        private async void DataSource_OnMessageSave(object sender, EventArgs args)
        {
            // Update context
            await UpdateContext();

            if (DisableNotifications)
            {
                return;
            }

            // The skip flag is consumed by one message, so only the next save notification is
            // ignored.
            if (SkipNextSaveNotification)
            {
                SkipNextSaveNotification = false;
                return;
            }

            NotifyRefreshTreeview();
            // Piece change is turned off for the whole update and turned back on after the try,
            // whether it succeeded or failed.
            DisablePieceChange();
            try
            {
                if (await IsConnectionStable())
                {
                    UpdatedProject upp = null;
                    // The update is routed through the Excel task queue, and the event is raised
                    // there too: its subscribers show the updated pieces window, which must be
                    // created on Excel's thread.
                    await ExcelTask.Run(async () =>
                    {
                        upp = await UpdateWorkbookAsync();
                        OnInspectorSave?.Invoke(null, upp);
                    });
                }
            }
            catch (Exception ex)
            {
                Log.LogEntry("Error on push notification save ", ex);
            }
            EnablePieceChange();
        }

        /// <summary>
        /// Refreshes the context on every change message, but rebuilds the tree view only when
        /// ElapsedTime allows another refresh at the current time.
        /// </summary>
        private async void DataSource_OnMessageChange(object sender, EventArgs e)
        {
            // Update context
            await UpdateContext();

            if (DisableNotifications)
            {
                return;
            }

            // Only refreshes if the item has been modified longer than the chosen time
            if (ElapsedTime.AvailableChange(DateTime.Now))
            {
                NotifyRefreshTreeview();
            }
        }

        /// <summary>
        /// A load message refreshes the tree view and updates only the objects in the active
        /// piece's context.
        /// </summary>
        private async void DataSource_OnMessageLoad(object sender, EventArgs e)
        {
            // Update context
            await UpdateContext();

            if (DisableNotifications)
            {
                return;
            }

            NotifyRefreshTreeview();
            DisablePieceChange();
            try
            {
                if (await IsConnectionStable())
                {
                    var filter = CreateActivePieceFilter();
                    await UpdateWorkbookAsync(filter);
                }
            }
            catch (Exception ex)
            {
                Log.LogEntry("Error push notification Load", ex);
            }
            EnablePieceChange();
        }

        /// <summary>
        /// Backs the ListSnap property, so each read builds a new list from the sheets.
        /// </summary>
        private List<PWSnap> GetWorkbookSnapshots()
        {
            var snaps = new List<PWSnap>();
            foreach (var sheet in Sheets)
            {
                snaps.AddRange(sheet.ListSnap);
            }
            return snaps;
        }

        /// <summary>
        /// Any status other than Unstable counts as stable.
        /// </summary>
        private async Task<bool> IsConnectionStable()
        {
            if (DataSource == null)
            {
                return false;
            }

            var conn = await DataSource.TestConnection();
            return conn.Status != ConnectionState.State.Unstable;
        }

        /// <summary>
        /// Fetches a new context only while connected; if fetching fails, the previous context is
        /// kept.
        /// </summary>
        public async Task UpdateContext()
        {
            if (!IsConnected)
            {
                return;
            }

            try
            {
                Context = await ContextUpdater.Update(DataSource);
            }
            catch (Exception) { }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private Excel.Range ExistsActiveCell()
        {
            Excel.Range activeCell = ExcelApp.ActiveCell;

            if (activeCell == null && ExistsChartSheets)
            {
                Log.LogEntry(PWInspector.Common.Util.LoggingLevelType.ERROR, "Insertion cannot be performed. ObmeVo does not support chart sheets.");
            }

            return activeCell;
        }

        /// <summary>
        /// Assosiates the ActiveSheet to the current excel sheet
        /// </summary>
        private void UpdateActiveSheet(Excel.Worksheet ws)
        {
            var sheet = Sheets.FirstOrDefault(e => e.Worksheet == ws);
            if (sheet != null)
            {
                ActiveSheet = sheet;
            }
        }

        private bool ExistsSheet(Excel.Worksheet sh)
        {
            return Sheets.FirstOrDefault(e => e.Worksheet == sh) != null;
        }

        /// <summary>
        /// Removes a formula the inspector has unregistered from the report sheet it belongs to;
        /// formulas for an unknown sheet are ignored.
        /// </summary>
        private void UDF_OnUnRegistration(object sender, IFormula e)
        {
            var sheet = Sheets.FirstOrDefault(p => p.Id == e.ReportSheetId);
            if (sheet != null)
            {
                sheet.RemoveFormula(e);
            }
        }

        /// <summary>
        /// Adds a newly registered formula to its report sheet, found by ReportSheetId; formulas
        /// for an unknown sheet are ignored.
        /// </summary>
        private void UDF_OnRegistration(object sender, IFormula e)
        {
            var sheet = Sheets.FirstOrDefault(p => p.Id == e.ReportSheetId);
            if (sheet != null)
            {
                sheet.AddFormula(e);
            }
        }

        /// <summary>
        /// Callback executed after a new UDF has been inserted on the UDF table
        /// </summary>
        private void AfterUDFTableInserted(object sender, EventArgs e)
        {
            this.UDF.ClearDataSourceCache();
        }

        /// <summary>
        /// Callback executed before a new UDF has been inserted on the UDF table
        /// </summary>
        private void BeforeUDFTableInserted(object sender, EventArgs e)
        {
            this.UDF.ClearDataSourceCache();
        }

        private void BeforeUpdate()
        {
            this.UDF.ClearDataSourceCache();
        }

        private void AfterUpdate()
        {
            this.UDF.ClearDataSourceCache();
        }

        private void Ws_AfterSave(bool success)
        {
            if(success)
            {
                OnWorkbookSaved?.Invoke(this, this);
            }
        }

        #endregion
    }
}
