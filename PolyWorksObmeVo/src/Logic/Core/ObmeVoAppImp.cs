/*
 * Keeps the add-in's workbook model in step with Excel by handling the application's workbook and
 * sheet events. Opening or creating a workbook loads it into ObmeVo and hooks its sheet events,
 * and activating one updates the active report. Saving writes the report XML, and closing runs the
 * default save handling and, unless it is cancelled, unloads the workbook. Finish detaches every
 * handler and unloads all tracked workbooks, ending the tracking the constructor started.
 */
using Microsoft.Office.Interop.Excel;
using PolyWorksObmeVo.Controller.Factory;
using PolyWorksObmeVo.Polyworks;
using PolyWorksObmeVo.Resources.Language;
using PolyWorksObmeVo.Util;
using System;
using System.Linq;
using Application = Microsoft.Office.Interop.Excel.Application;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;

namespace PolyWorksObmeVo.Logic.Core
{
    public partial class ObmeVoAppImp
    {
        public IObmeVo ObmeVo { get; set; }
        public Application ExcelApp { get; set; }
        private ExcelSaveUtil ExcelUtil;
        private IViewFactory Views;

        public event EventHandler<IReportWorkbook> OnWorkbookActivate;
        public event EventHandler<IReportWorkbook> OnWorkbookBeforeClose;
        public event EventHandler OnLoadWorkbook;

        /// <summary>
        /// Tracks the workbooks already open and every one opened or created later.
        /// </summary>
        public ObmeVoAppImp(IViewFactory views, Application app)
        {
            Views = views;
            ExcelApp = app;
            ExcelUtil = new ExcelSaveUtil(views);
            ObmeVo = new ObmeVo(app);
            ExcelApp.WorkbookOpen += ExcelApp_WorkbookOpen;
            ExcelApp.NewWorkbook += AddWorkbook;
            ExcelApp.WorkbookActivate += ExcelApp_WorkbookActivate;
            ExcelApp.WorkbookBeforeClose += ExcelApp_WorkbookBeforeClose;
            ExcelApp.WorkbookBeforeSave += ExcelApp_WorkbookBeforeSave;
            // Workbooks already open before construction raise no open event, so they are loaded
            // here.
            foreach (Workbook wb in ExcelApp.Workbooks)
            {
                AddWorkbook(wb);
            }
            UpdateActiveWorkbook();
        }

        public void Finish()
        {
            ExcelApp.WorkbookOpen -= ExcelApp_WorkbookOpen;
            ExcelApp.NewWorkbook -= AddWorkbook;
            ExcelApp.WorkbookActivate -= ExcelApp_WorkbookActivate;
            ExcelApp.WorkbookBeforeClose -= ExcelApp_WorkbookBeforeClose;
            ExcelApp.WorkbookBeforeSave -= ExcelApp_WorkbookBeforeSave;
            // Iterates a copy made by ToList, so the enumeration is not disturbed even if
            // UnLoadWorkbook changes ObmeVo.Workbooks.
            foreach (var report in ObmeVo.Workbooks.ToList())
            {
                RemoveWorkbook(report.Workbook);
            }
        }

        /// <summary>
        /// The report starts on the workbook's active sheet; a workbook that fails to load is
        /// logged and left untracked.
        /// </summary>
        private void AddWorkbook(Workbook wb)
        {
            try
            {
                ObmeVo.LoadWorkbook(wb);
                FindReportWorkbook(wb).UpdateActiveSheet();
                // Removing each handler before adding it means a workbook loaded twice does not
                // receive the same sheet event twice.
                wb.SheetActivate -= Wb_SheetActivate;
                wb.SheetActivate += Wb_SheetActivate;
                wb.NewSheet -= NewSheet;
                wb.NewSheet += NewSheet;
                wb.SheetBeforeDelete -= RemoveSheet;
                wb.SheetBeforeDelete += RemoveSheet;
                // Raised with null arguments, and only after a workbook has loaded without error.
                OnLoadWorkbook?.Invoke(this, null);
            }
            catch (Exception e)
            {
                Log.LogEntry("Error loading workbook " + wb.Name, e);
            }
        }

        /// <summary>
        /// Sheet handlers are detached before the model unloads the workbook.
        /// </summary>
        private void RemoveWorkbook(Workbook wb)
        {
            wb.SheetActivate -= Wb_SheetActivate;
            wb.NewSheet -= NewSheet;
            wb.SheetBeforeDelete -= RemoveSheet;
            ObmeVo.UnLoadWorkbook(wb);
        }

        public void UpdateActiveWorkbook()
        {
            if (ExcelApp.ActiveWorkbook != null)
                ObmeVo.UpdateActiveWorkbook(ExcelApp.ActiveWorkbook);
        }

        /// <summary>
        /// Saving a tracked workbook also saves its report XML; untracked workbooks are saved
        /// without it, and the save is never cancelled here.
        /// </summary>
        private void ExcelApp_WorkbookBeforeSave(Workbook wb, bool saveasUi, ref bool cancel)
        {
            IReportWorkbook report = FindReportWorkbook(wb);
            if (report != null)
                report.SaveXML();
        }

        /// <summary>
        /// Chart sheets and untracked workbooks are ignored; only a worksheet's report refreshes
        /// its active sheet.
        /// </summary>
        private void Wb_SheetActivate(dynamic sh)
        {
            if (sh is Worksheet)
            {
                Worksheet worksheet = sh as Worksheet;
                Workbook tempWb = (Workbook)worksheet.Parent;
                IReportWorkbook report = FindReportWorkbook(tempWb);
                if (report != null)
                    report.UpdateActiveSheet();
            }
        }
        private void NewSheet(dynamic sh)
        {
            if (sh is Worksheet)
            {
                Worksheet worksheet = sh as Worksheet;
                Workbook tempWb = (Workbook)worksheet.Parent;
                IReportWorkbook report = FindReportWorkbook(tempWb);
                if (report != null)
                    report.LoadSheet(worksheet);
            }
            else if (sh is Chart)
            {
                // A chart sheet is never loaded; on a connected report it only sets
                // ExistsChartSheets and warns the user, once for each sheet created.
                Chart chart = sh as Chart;
                Workbook tempWb = (Workbook)chart.Parent;
                IReportWorkbook report = FindReportWorkbook(tempWb);
                if (report != null && report.IsConnected)
                {
                    report.ExistsChartSheets = true;
                    Views.CreatePolyMessageBox().Show(language.RL0155, language.RL0037);
                    Log.LogEntry(PWInspector.Common.Util.LoggingLevelType.Warning, "User has created a Chart Sheet, some ObmeVo functionalities might not work properly.");
                }
            }
        }

        /// <summary>
        /// Only worksheets are unloaded, and the chart-sheet flag is re-checked afterwards;
        /// deleting a chart sheet is not handled here.
        /// </summary>
        private void RemoveSheet(dynamic sh)
        {
            if (sh is Worksheet)
            {
                Worksheet worksheet = sh as Worksheet;
                Workbook tempWb = (Workbook)worksheet.Parent;
                IReportWorkbook report = FindReportWorkbook(tempWb);
                if (report != null)
                {
                    report.UnloadSheet(worksheet);
                    report.VerifyChartSheets();
                }

            }
        }
        private IReportWorkbook FindReportWorkbook(Workbook wb)
        {
            return ObmeVo.FindWorkbook(wb);
        }

        private void ExcelApp_WorkbookOpen(Workbook wb)
        {
            AddWorkbook(wb);
        }
        /// <summary>
        /// DefaultSaveExcel may set cancel, and the workbook is unloaded only if closing goes
        /// ahead. Subscribers are notified before the unload, while the report is still loaded.
        /// </summary>
        private void ExcelApp_WorkbookBeforeClose(Workbook wb, ref bool cancel)
        {
            ExcelUtil.DefaultSaveExcel(wb, ref cancel);
            if (!cancel)
            {
                IReportWorkbook report = FindReportWorkbook(wb);
                OnWorkbookBeforeClose?.Invoke(this, report);
                RemoveWorkbook(wb);
            }
        }
        /// <summary>
        /// The model is updated first so the event carries the newly active report.
        /// </summary>
        private void ExcelApp_WorkbookActivate(Workbook wb)
        {
            ObmeVo.UpdateActiveWorkbook(wb);
            OnWorkbookActivate?.Invoke(this, ObmeVo.ActiveWorkbook);
        }
    }
}
