using Microsoft.Office.Interop.Excel;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using LanroVel.Inspector;
using PolyWorksObmeVo.Logic.Core.UDF;
using PolyWorksObmeVo.Logic.UI.Ribbon;
using PolyWorksObmeVo.Logic.Undo;
using PolyWorksObmeVo.Polyworks;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Logic.Core
{
    /// <summary>
    /// Report wrapper around one Excel workbook holding its sheets, data source connection, saved
    /// state and update operations.
    /// </summary>
    public interface IReportWorkbook
    {
        /// <summary>
        /// Setting this lets one save go by without raising OnWorkbookSaved.
        /// </summary>
        bool SkipNextSaveNotification { get; set; }
        RLVersion ReportVersion { get; set; }
        IReportSheet ActiveSheet { get; set; }
        WorkbookContext Context { get; }
        IPolyworksDataSource DataSource { get; }

        /// <summary>
        /// Path for created workbook
        /// </summary>
        string DefaultPath { get; }

        /// <summary>
        /// Turns workbook notifications off, for instance during batch operations.
        /// </summary>
        bool DisableNotifications { get; set; }
        Microsoft.Office.Interop.Excel.Application ExcelApp { get; set; }

        event EventHandler OnRefreshTreeview;
        event EventHandler AfterRefreshTreeview;
        event EventHandler<ToolTipEventArgs> OnShowTooltipError;
        event EventHandler<UpdatedProject> OnInspectorSave;
        event EventHandler<BeforeInsertEventData> BeforeInsert;
        event EventHandler<IReportWorkbook> OnWorkbookSaved;

        /// <summary>
        /// Tells whether a data source is connected; Connect and Disconnect change this state.
        /// </summary>
        bool IsConnected { get; }
        List<PWSnap> ListSnap { get; }
        
        string Path { get; }
        PWProjectData ProjectData { get; set; }
        /// <summary>
        /// Lists the workspaces that provide data to this report; entries are added through
        /// RegisterReportSource.
        /// </summary>
        List<PWWorkspace> ReportSources { get; set; }
        RibbonWorkbook RibbonState { get; set; }
        List<IReportSheet> Sheets { get; set; }

        IInspectorUDF UDF { get; }
        IFormulaUpdate Update { get; }
        /// <summary>
        /// When true, formulas not yet registered are checked, as RegisterPendingUDF does.
        /// </summary>
        bool VerifyPendingUDFs { get; set; }
        Microsoft.Office.Interop.Excel.Workbook Workbook { get; set; }
        IRLUndoManager RLUndoManager { get; set; }
        /// <summary>
        /// Report contains copied chart sheets from original excel file
        /// Conditionally the source excel for report has chartsheets
        /// </summary>
        bool ExistsChartSheets { get; set; }

        /// <summary>
        /// SkipMigrationFlag and PiecesOutOfRange are flags set during load and update and read by
        /// their callers.
        /// </summary>
        bool SkipMigrationFlag { get; set; }
        bool PiecesOutOfRange { get; set; }

        /// <summary>
        /// Create sheets for each missing sheet in workbook
        /// </summary>
        void AddMissingSheets();
        void Close(bool saveChanges = false);
        /// <summary>
        /// Connect and Disconnect are asynchronous, so they should be awaited before IsConnected is
        /// read.
        /// </summary>
        Task Connect(IPolyworksDataSource ds);
        IReportSheet CreateSheet(string newName = null);
        /// <summary>
        /// DisablePieceChange and EnablePieceChange are meant to bracket operations during which
        /// the active piece must not change.
        /// </summary>
        void DisablePieceChange();
        Task Disconnect();
        void EnablePieceChange();
        List<IFormula> GetCurrentSheetFormulas();
        List<IReportObject> GetCurrentSheetObjects();
        List<IFormula> GetFormulas();
        List<IReportObject> GetReportObjects();
        List<IFormula> GetSelectedFormulas();
        List<PWSnap> GetSelectedSnaps();
        List<PWSnap> GetSnaps();
        void InsertSnapshot(PWSnap tempPW, Image image);
        /// <summary>
        /// Shifts the insertion point from the selected cell by the deltas, as
        /// IObmeVo.InsertUDF does.
        /// </summary>
        Task InsertUDF(string udf, int deltaPosRow = 0, int deltaPosCol = 0);

        // Insert Range at the selected cell
        Task InsertUDFTableAsync(UDFTable udfs);

        // Insert Range at rowIndex, colIndex
        Task InsertUDFTableAsync(UDFTable udfs, int colIndex, int rowIndex);

        void Load();

        /// <summary>
        /// LoadSheet and UnloadSheet keep Sheets in step with the worksheets added to or removed
        /// from the workbook.
        /// </summary>
        IReportSheet LoadSheet(Worksheet sh);
        void NotifyShowTooltipError(string msg);
        Task RegisterPendingUDF();
        /// <summary>
        /// sourceVersion identifies the data source version for this workspace and project pair.
        /// </summary>
        void RegisterReportSource(string workspacePath, string workspaceId, string projectId, string projectName, string sourceVersion);
        void OrderSheets();
        /// <summary>
        /// When fileName is null, the workbook is saved under its current path.
        /// </summary>
        void Save(string fileName = null);
        void SaveXML();
        void UnloadSheet(Worksheet sh);
        void UpdateActiveSheet();
        /// <summary>
        /// A null filter updates every item on the active sheet; the token is used to cancel the
        /// update.
        /// </summary>
        Task UpdateCurrentSheetAsync(UpdateFilter filter = null, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Updates only selected cells (done in ONE workbook, active sheet) of current active sheet
        /// </summary>
        /// <param name="filter">Optional filter to ignore updates</param>
        /// <param name="token">Canceling token implmentation</param>
        Task UpdateSelectedCellsAsync(UpdateFilter filter = null, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Updates only selected snapshots (done in ONE workbook, active sheet) of current active sheet
        /// </summary>
        /// <param name="filter">Optional filter to ignore updates</param>
        /// <param name="token">Canceling token implmentation</param>
        Task UpdateSelectedSnapshotsAsync(UpdateFilter filter = null, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Update formula results and snaps
        /// </summary>
        /// <param name="filter">Optional filter</param>
        /// <param name="token">Cancellation token for PolyWorks Inspector async processes</param>
        Task<UpdatedProject> UpdateWorkbookAsync(UpdateFilter filter = null, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Read saved xml doc before load the document
        /// tries to find an earlier version if it is a migrated sheet
        /// </summary>
        /// <returns>Compatibility version of xml for migration</returns>
        RLVersion GetSavedVersion();

        /// <summary>
        /// Check for pw formulas and snapshots in sheets in workbook
        /// </summary>
        /// <returns>True if there are pieces in report</returns>
        bool ContainsReportItems();

        /// <summary>
        /// Update context in all sheets and objects
        /// </summary>
        Task UpdateContext();

        /// <summary>
        /// Refreshes ProjectData from the connected source.
        /// </summary>
        void UpdateProjectData();

        void NotifyInspectorUpdate();

        /// <summary>
        /// Warn user if there are chart sheets (native sheets)
        /// </summary>
        void VerifyChartSheets();

        /// <summary>
        /// Pregunta si la hoja es segura para actualizar
        /// </summary>
        bool IsSafeFormat();

        bool ExistsFormula(Func<string, bool> selector);

        void NotifyAfterRefresh();

    }
}
