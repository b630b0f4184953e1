using LanroVel.Inspector;

using PolyWorksObmeVo.Controller.Factory;
using PolyWorksObmeVo.Controller.Forms;
using PolyWorksObmeVo.Controller.Ribbon;
using PolyWorksObmeVo.Controller.Undo;
using PolyWorksObmeVo.Logic;
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Logic.IO;
using PolyWorksObmeVo.Logic.UI.TaskPane;
using PolyWorksObmeVo.Logic.Util;
using PolyWorksObmeVo.Polyworks;
using PolyWorksObmeVo.Properties;
using PolyWorksObmeVo.Resources.Language;
using PolyWorksObmeVo.Util;

using PWInspectorCOM;

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Controller.TaskPane
{
    public class PolyworksTaskPanelController
    {
        private IPolyworksTaskPanel Panel { get; set; }
        public IRoutingTable RoutingTable { get; set; }
        private IReportWorkbook CurrentReport { get; set; }
        private PolyworksTaskPanelModel Model { get; set; }
        private IObmeVo ObmeVo { get; set; }
        private IMigrationManagerController Migration { get; set; }
        private IConnectFormController ConnectFormController { get; set; }
        private IUpdatedPiecesController UpdatedPiecesController { get; set; }
        private IDisconnectDialog DisconnectDlg { get; set; }
        private IExcelTask ExcelTasks { get; set; }
        private IPolyworksRibbon Ribbon { get; set; }
        private IUpdateOnConnectController UpdateOnConnectController { get; set; }
        private RLUndoController RLUndoController { get; set; }
        private PolyworksTaskPanelLangModel LangModel { get; set; }
        private IViewFactory ViewFactory { get; set; }
        private IControllersFactory ControllerFactory { get; set; }
        private ILoadingForm LoadingForm { get; set; }

        [ExcludeFromCodeCoverage]
        public PolyworksTaskPanelController(IPolyworksTaskPanel panel, IPolyworksRibbon ribbon, IViewFactory viewFactory, IControllersFactory controllerFactory)
        {
            ControllerFactory = controllerFactory;
            ViewFactory = viewFactory;
            LangModel = new PolyworksTaskPanelLangModel();
            Model = new PolyworksTaskPanelModel();
            Panel = panel;
            Panel.SetLangModel(LangModel);
            Migration = null;
            ConnectFormController = null;
            UpdatedPiecesController = null;
            UpdateOnConnectController = null;
            RLUndoController = null;
            DisconnectDlg = ViewFactory.CreateDisconnectDialog();
            DisconnectDlg.SetLangModel(LangModel);
            ExcelTasks = new ExcelTask();
            Ribbon = ribbon;

            Panel.Model = Model;
            RoutingTable = new RoutingTable();
            ObmeVo = ObmeVoApp.App;
            BindEvents();
            ApplyFontSize();
        }

        public PolyworksTaskPanelController(IPolyworksTaskPanel panel, Microsoft.Office.Interop.Excel.Application app, IObmeVo obmeVo, IPolyworksRibbon ribbon, IViewFactory factory, IControllersFactory controllerFactory)
        {
            ViewFactory = factory;
            ControllerFactory = controllerFactory;
            LangModel = new PolyworksTaskPanelLangModel();
            Model = new PolyworksTaskPanelModel();
            Panel = panel;
            Panel.SetLangModel(LangModel);
            Migration = null;
            ConnectFormController = null;
            UpdatedPiecesController = null;
            UpdateOnConnectController = null;
            RLUndoController = null;
            DisconnectDlg = ViewFactory.CreateDisconnectDialog();
            DisconnectDlg.SetLangModel(LangModel);
            ExcelTasks = new ExcelTask();
            Ribbon = ribbon;

            Panel.Model = Model;
            RoutingTable = new RoutingTable();

            ObmeVo = obmeVo;

            BindEvents();
            ApplyFontSize();
        }

        public bool Connected => Panel.Model.IsConnected;

        public void Start()
        {
            Panel.StartLoading();
        }

        private DialogResponse ShowDisconnectDialog()
        {
            return DisconnectDlg.ShowForm();
        }

        private async Task Disconnect()
        {
            try
            {
                DialogResponse response = ShowDisconnectDialog();
                if (response == DialogResponse.OK)
                {
                    Panel.RenderShowLoading();
                    await ExcelTasks.Run(async () =>
                    {
                        await CurrentReport.Disconnect();
                    });
                    Panel.Reset();
                    await ExcelTasks.Run(async () =>
                    {
                        Ribbon.DisableMultiPiecesReportButton();
                        Ribbon.EnableReplacePieceButton(false);
                        await Task.Run(() =>
                        {

                        });
                    });
                }
            }
            catch (Exception error)
            {
                Log.LogEntry(error);
            }
        }

        [ExcludeFromCodeCoverage]
        private async Task Connect()
        {
            ObmeVo.ActiveWorkbook.VerifyChartSheets();
            if (ObmeVo.ActiveWorkbook.ExistsChartSheets)
            {
                ViewFactory.CreatePolyMessageBox().Show(LangModel.NoSupportChartSheetsMessage, LangModel.WarningTitleWindow);
                Log.LogEntry(PWInspector.Common.Util.LoggingLevelType.Error, "The conection has failled, ObmeVo does not support chart sheets.");
                return;
            }

            if (Migration != null)
            {
                return;
            }

            if (RLUndoController == null)
            {
                RLUndoController = new RLUndoController(ObmeVo.ActiveWorkbook, Ribbon, ViewFactory.CreatePolyMessageBox());
            }

            if (UpdatedPiecesController == null)
            {
                UpdatedPiecesController = new UpdatedPiecesController(ViewFactory);
            }

            if (UpdateOnConnectController == null)
            {
                UpdateOnConnectController = new UpdateOnConnectController(ViewFactory);
            }

            ConnectFormController = new ConnectFormController(ViewFactory);
            ConnectFormController.SetLangModel(LangModel);

            await StartConnection();
        }

        private async Task<bool> LaunchMigration()
        {
            PrepareLoading();
            if (Migration != null)
            {
                return true;
            }

            try
            {
                bool waslaunched = false;
                Migration = CreateMigrationController();
                if (Migration.HasLargeRange())
                {
                    Log.LogEntry(PWInspector.Common.Util.LoggingLevelType.Warning, "The report has a large range of used cells...");
                    LoadingForm.ShowForm(false);
                }

                if (Migration.IsMigrationNeeded())
                {
                    LoadingForm.CloseForm();
                    Migration.OnClose += Migration_OnClose;
                    waslaunched = true;
                    await Migration.LaunchForm();
                }
                else
                {
                    LoadingForm.CloseForm();
                    Migration.UpdateToCurrentVersion();
                    Migration = null;
                }

                return waslaunched;
            }
            catch (Exception)
            {
                Migration = null;
                throw;
            }
        }

        private bool IsPolyworksAvailable()
        {
            return RoutingTable.IsMetrologySuiteAvailable() || RoutingTable.IsSDKActivationAvailable();
        }

        private IMigrationManagerController CreateMigrationController()
        {
            return ControllerFactory.CreateMigrationManagerController();
        }

        private void Migration_OnClose(object sender, EventArgs e)
        {
            Migration.OnClose -= Migration_OnClose;
            Migration = null;
        }

        private void PrepareLoading()
        {
            try
            {
                LoadingForm = ViewFactory.CreateLoadingForm();
                LoadingForm.Model = CreateLoadingModel();
            }
            catch (Exception ex)
            {
                LoadingForm.CloseForm();
                Log.LogEntry(ex);
            }
        }

        private LoadingFormModel CreateLoadingModel()
        {
            return new LoadingFormModel()
            {
                Title = language.RL0118,
            };
        }

        private async Task StartConnection()
        {
            try
            {
                if (!IsPolyworksAvailable())
                {
                    ShowWarningMessage(LangModel.ToProceedOpenPolyworksMessage, LangModel.MessageTitleWindow);
                    return;
                }

                bool wasLaunched = await LaunchMigration();
                if (wasLaunched)
                {
                    return;
                }

                List<ReturnInstance> sources = RoutingTable.FindDataSources();
                if (sources == null || sources.Count == 0)
                {
                    ShowWarningMessage(LangModel.ToProceedOpenPolyworksMessage, LangModel.MessageTitleWindow);
                    return;
                }

                ConnectFormController.SetDataSources(sources);
                DialogResponse response = DialogResponse.OK;
                if (sources.Count() > 1)
                {
                    response = ConnectFormController.ShowConnectionForm();
                }
                else
                {
                    response = DialogResponse.OK;
                }

                ConnectSource sourceConnected = ConnectFormController.GetSelectedSource();
                if (response == DialogResponse.OK && sourceConnected != null)
                {
                    Panel.RenderShowLoading();
                    try
                    {
                        DataSourceData selectedSrc = await RoutingTable.StartInstanceServer(sourceConnected.WorkspaceName, sourceConnected.ProjectName);
                        CurrentReport = ObmeVo.ActiveWorkbook;
                        await CurrentReport.Connect(selectedSrc.DataSource);
                        CurrentReport.Context.ActiveWorkspace.FullPath = sourceConnected.WorkspaceName;

                        bool status = await GetConnectionStatus(selectedSrc.DataSource);
                        Panel.Model.IsConnected = status;

                        if (status)
                        {
                            await Panel.RenderConnected(sourceConnected.InstanceName);
                            EnableConnectedEvents();
                            App_VerifyFormat();
                            Panel.Model.IsConnected = true;
                            EnableTooltipError();

                            Ribbon.EnableMultiPiecesReportButton();
                            Ribbon.EnableReplacePieceButton(true);

                            CurrentReport.RegisterReportSource(sourceConnected.WorkspaceName,
                                                        selectedSrc.WorkspaceId,
                                                        selectedSrc.ProjectId,
                                                        selectedSrc.ProjectName,
                                                        selectedSrc.DataSource.GetVersion()
                                );
                            await UpdateOnConnect();
                            CurrentReport.AfterRefreshTreeview -= AfterWarningOutOfRange;
                            CurrentReport.AfterRefreshTreeview += AfterWarningOutOfRange;
                            WarningOutOfRange();

#if !TEST
                            IConfirmController controllerConfirm = ControllerFactory.CreateConfirmController();
                            controllerConfirm.NotifyInsertionWarning();
#endif
                        }
                        else
                        {
                            Panel.RenderDisconnected();
                            Panel.RenderHideLoading();
                            ShowWarningMessage(LangModel.ToProceedOpenPolyworksMessage, LangModel.MessageTitleWindow);
                        }
                    }
                    catch (IMOpenAPI.RestException ex)
                    {
                        Panel.RenderHideLoading();
                        string tooltipMsg;
                        if (GetRestAPIMsg(ex, out tooltipMsg))
                        {
                            ShowWarningMessage(LangModel.InspectorEditModeMessage, "");
                        }
                        Panel.RenderDisconnected();
                        CurrentReport = null;

                        Log.LogEntry("Error connecting ", ex);
                    }
                    catch (Exception ex)
                    {
                        Panel.RenderHideLoading();
                        ShowWarningMessage(LangModel.ToProceedOpenPolyworksMessage, LangModel.MessageTitleWindow);
                        Panel.RenderDisconnected();
                        CurrentReport = null;
                        Log.LogEntry("Error connecting ", ex);
                    }
                }
            }
            catch (PWInspectorCOM.PermissionException)
            {
                ShowWarningMessage(LangModel.PermissionExceptionMessage, LangModel.MessageTitleWindow);
            }
            catch (Exception ex)
            {
                Log.LogEntry("Error connecting general ", ex);
            }
        }

        private async Task UpdateOnConnect()
        {
            List<IFormula> allFormulas = CurrentReport.GetFormulas();
            List<IReportObject> allReportObjec = CurrentReport.GetReportObjects();
            if (allFormulas.Count > 0 || allReportObjec.Count > 0)
            {
                if (SessionManager.Preferences.UpdateOnconnect == UpdateOnConnectOption.True)
                {
                    await UpdateWorkbookAsync(CurrentReport);
                }
                else if (SessionManager.Preferences.UpdateOnconnect == UpdateOnConnectOption.Confirm && IsFromActivePiece(allFormulas, allReportObjec))
                {
                    DialogResponse response = UpdateOnConnectController.OpenWindow();
                    if (response == DialogResponse.YES)
                    {
                        await UpdateWorkbookAsync(CurrentReport);
                    }
                }
            }
        }

        private bool IsFromActivePiece(List<IFormula> formulas, List<IReportObject> objects)
        {
            bool found = false;
            foreach (IFormula f in formulas)
            {
                if (f.Context.IsPieceContext(CurrentReport.Context.ActiveWorkspace.Id, CurrentReport.Context.ActiveProject.Id, CurrentReport.Context.ActivePiece.Id))
                {
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                foreach (IReportObject ro in objects)
                {
                    if (ro.Context.IsPieceContext(CurrentReport.Context.ActiveWorkspace.Id, CurrentReport.Context.ActiveProject.Id, CurrentReport.Context.ActivePiece.Id))
                    {
                        found = true;
                        break;
                    }
                }
            }
            return found;
        }

        private void AfterWarningOutOfRange(object sender, EventArgs e){
            WarningOutOfRange();
        }

        private void WarningOutOfRange()
        {
            try
            {
                if (CurrentReport.PiecesOutOfRange)
                {
                    Panel.DrawWarning();
                }else
                {
                    Panel.HideWarning();
                }
            }catch
            {

            }
        }


        private async Task UpdateWorkbookAsync(IReportWorkbook book)
        {
            UpdatedProject report = await CurrentReport.UpdateWorkbookAsync();

            if (report.ProjectName != null && report.WorkspaceName != null && report.Pieces != null)
            {
                UpdatedPiecesController.ShowUpdatedPieces(report);
            }
        }

        private void OnSveInspectorShowUpdatedPieces(object sender, UpdatedProject e)
        {
            if (e.ProjectName != null && e.WorkspaceName != null && e.Pieces != null)
            {
                UpdatedPiecesController.ShowUpdatedPieces(e);
            }
        }

        private void EnableConnectedEvents()
        {
            ObmeVo.OnWorkbookSaved -= ObmeVo_OnWorkbookSaved;
            ObmeVo.OnWorkbookSaved += ObmeVo_OnWorkbookSaved;

            CurrentReport.OnInspectorSave -= OnSveInspectorShowUpdatedPieces;
            CurrentReport.OnInspectorSave += OnSveInspectorShowUpdatedPieces;
        }

        private void ObmeVo_OnWorkbookSaved(object sender, IReportWorkbook e)
        {
            App_VerifyFormat();
        }

        private void App_VerifyFormat()
        {
            if (!ObmeVo.ActiveWorkbook.IsSafeFormat())
            {
                ShowWarningMessage(LangModel.ExcelFileFormatMessage);
            }
        }

        private bool GetRestAPIMsg(IMOpenAPI.RestException ex, out string tooltipMsg)
        {
            tooltipMsg = string.Empty;
            try
            {
                ExceptionContent exceptionContent = null;
                using (Newtonsoft.Json.JsonTextReader jsonReader = new Newtonsoft.Json.JsonTextReader(new System.IO.StringReader(ex.Content)))
                {
                    exceptionContent = new Newtonsoft.Json.JsonSerializer().Deserialize<ExceptionContent>(jsonReader);
                }

                if (exceptionContent != null)
                {
                    string piecedId = exceptionContent.id.Substring(0, 2);
                    if (exceptionContent.id == "29e6bfdb-a317-4b07-93e4-d36877a88b56")
                    {
                        return true;
                    }
                }

                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// //comprobamos el status de la coxn. Hacemos una prueba accediendo a los workspaces
        /// </summary>
        private async Task<bool> GetConnectionStatus(IPolyworksDataSource ds)
        {
            try
            {
                await ds.GetWorkspaces();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void ShowWarningMessage(string text, string caption = "")
        {
            if (string.IsNullOrEmpty(caption))
            {
                caption = LangModel.WarningTitleWindow;
            }

            Panel.ShowMessageBox(text, caption);
        }

        public void EnableTooltipError()
        {
            if (CurrentReport == null)
            {
                return;
            }
            CurrentReport.OnShowTooltipError -= ShowTooltipError;
            CurrentReport.OnShowTooltipError += ShowTooltipError;
        }

        private void ShowTooltipError(object sender, ToolTipEventArgs e)
        {
            Panel.ShowTooltip(e.MyEventString);
        }

        /// <summary>
        /// ***************************************************************
        /// ****************** Events bindings ****************************
        /// ***************************************************************
        /// </summary>

        private void BindEvents()
        {
            Panel.OnClickConnect -= Panel_OnClickConnect;
            Panel.OnClickDisconnect -= Panel_OnClickDisconnect;
            Panel.OnClickRefreshTreeView -= Panel_OnClickRefreshTreeView;
            Panel.OnClickConnect += Panel_OnClickConnect;
            Panel.OnClickDisconnect += Panel_OnClickDisconnect;
            Panel.OnClickRefreshTreeView += Panel_OnClickRefreshTreeView;

        }

        private async void Panel_OnClickRefreshTreeView(object sender, EventArgs e)
        {
            try
            {
                await Panel.RefreshTreeView();
            }
            catch (Exception ex)
            {
                Log.LogEntry(ex);
            }
        }

        private async void Panel_OnClickDisconnect(object sender, EventArgs e)
        {
            try
            {
                await Disconnect();
            }
            catch (Exception ex)
            {
                Log.LogEntry(ex);
            }
        }

        private async void Panel_OnClickConnect(object sender, EventArgs e)
        {
            try
            {
                await Connect();
            }
            catch (Exception ex)
            {
                Log.LogEntry(ex);
            }
        }

        private void ApplyFontSize()
        {
            if (SessionManager.Preferences.FontSize >= UI.Util.FontUtil.MinFontSize && SessionManager.Preferences.FontSize <= UI.Util.FontUtil.MaxFontSize)
            {
                Panel.ApplyFontSize(SessionManager.Preferences.FontSize);
            }
        }

    }

    public class PolyworksTaskPanelModel
    {
        public bool IsConnected { get; set; }
    }
}
