/*
 * Keeps one report wrapper per open Excel workbook object: LoadWorkbook creates and loads a
 * wrapper through the factory, and UnLoadWorkbook drops it. CreateWorkbook adds a book through
 * Excel and then expects the registry to have grown by exactly one during that call. In this class
 * only LoadWorkbook adds to the registry, so the new wrapper is read back from
 * LastWorkbookCreated. Save events from each registered wrapper are re-raised as this object's
 * OnWorkbookSaved. Cursor changes are queued to run as Excel macros rather than being set at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Logic.IO;
using PolyWorksObmeVo.Logic.Core;
using ExcelDna.Integration;
using PolyWorksObmeVo.Logic.Util;

namespace PolyWorksObmeVo.Logic.Core
{
    public class ObmeVo : IObmeVo
    {
        public List<IReportWorkbook> Workbooks { get; set; }
        public IReportWorkbook ActiveWorkbook { get; set; }
        public Microsoft.Office.Interop.Excel.Application ExcelApp { get; private set; }
        public IReportWorkbookFactory Factory { get; set; }
        public IReportWorkbook LastWorkbookCreated { get; set; }
        private IExcelAsyncUtil ExcelAsyncUtil { get; set; }

        public event EventHandler OnWorkbookRemoved;
        public event EventHandler<IReportWorkbook> OnWorkbookSaved;

        public ObmeVo(Microsoft.Office.Interop.Excel.Application app)
        {
            ExcelApp = app;
            Workbooks = new List<IReportWorkbook>();
            Factory = new ReportWorkbookFactory();
            ExcelAsyncUtil = new ExcelAsyncUtilImp();
        }

        public static RLVersion GetAddinVersion()
        {

            return new RLVersion
            {
                Year = PolyWorksObmeVo.Util.AddInVersion.Year,
                Major = PolyWorksObmeVo.Util.AddInVersion.Major,
                Minor = PolyWorksObmeVo.Util.AddInVersion.Minor,
                Build = PolyWorksObmeVo.Util.AddInVersion.Build
            };
        }
        public void LoadWorkbook(Workbook book)
        {
            // Matching compares the interop Workbook references, so loading the same book twice
            // creates no second wrapper. The preference file is still verified and read in that
            // case.
            var oldWb = Workbooks.FirstOrDefault(e => e.Workbook == book);
            if (oldWb == null)
            {
                var wb = Factory.Create(book,ExcelApp);
                wb.Load();
                Workbooks.Add(wb);
                LastWorkbookCreated = wb;
                // UnLoadWorkbook removes this subscription, so a dropped wrapper no longer
                // forwards its saves.
                wb.OnWorkbookSaved += Wb_OnWorkbookSaved;
            }
            RLPreferencesHelper.VerifyPreferencesFile();
            RLPreferencesHelper.GetPreferences();
        }

        public bool InteractiveMode
        {
            get
            {
                return ExcelApp.Interactive;
            }
            set
            {
                ExcelApp.Interactive = value;
            }
        }
        public void UnLoadWorkbook(Workbook book)
        {
            var wb = Workbooks.FirstOrDefault(e => e.Workbook == book);
            if (wb != null)
            {
                Workbooks.Remove(wb);
                wb.OnWorkbookSaved -= Wb_OnWorkbookSaved;
                // The event carries null arguments, so listeners must read Workbooks themselves to
                // see what changed.
                OnWorkbookRemoved?.Invoke(this, null);
            }
        }
        
        public IReportWorkbook CreateWorkbook()
        {
            var beforeCount = Workbooks.Count();
            ExcelApp.Workbooks.Add();
            // For example, with 2 wrappers registered the count must be 3 after Add. Any other
            // count throws, because LastWorkbookCreated would not be the new book.
            if (beforeCount + 1 != Workbooks.Count())
            {
                throw new Exception("There was an error creating the new workbook");
            }
            return LastWorkbookCreated;
        }
        /// <summary>
        /// A null book, or one not in the registry, leaves ActiveWorkbook unchanged.
        /// </summary>
        public void UpdateActiveWorkbook(Workbook wb)
        {
            if (wb != null)
            {
                var wbIn = Workbooks.FirstOrDefault(e => e.Workbook == wb);
                if (wbIn != null)
                {
                    ActiveWorkbook = wbIn;
                }
            }
        }
        public void InsertUDF(string udf, int deltaPosRow = 0, int deltaPosCol = 0)
        {
            // With no active workbook the call does nothing and reports nothing.
            if (ActiveWorkbook != null)
            {
                ActiveWorkbook.InsertUDF(udf, deltaPosRow, deltaPosCol);
            }
        }
        public void ClearSelection()
        {
            ExcelApp.CutCopyMode = XlCutCopyMode.xlCopy;
        }

        public IReportWorkbook FindWorkbook(Workbook wb)
        {
            return Workbooks.FirstOrDefault(e => e.Workbook == wb);
        }

        public void ShowWaitCursor()
        {
            // The assignment runs later, when Excel runs the queued macro, not before this method
            // returns.
            ExcelAsyncUtil.QueueAsMacro(() => ExcelApp.Cursor = XlMousePointer.xlWait);
        }

        public void RestoreCursor()
        {
            ExcelAsyncUtil.QueueAsMacro(() => ExcelApp.Cursor = XlMousePointer.xlDefault);
        }

        private void Wb_OnWorkbookSaved(object sender, IReportWorkbook e)
        {
            OnWorkbookSaved?.Invoke(this, e);
        }
    }
}
