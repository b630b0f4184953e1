/*
 * Keeps one custom task pane per workbook, created on demand for whichever workbook is active.
 * Every pane access goes through TaskPaneData, which looks up the active workbook in the list. If
 * that workbook has no entry yet, it asks the factory for one and hooks the pane's visibility
 * event and the workbook's close event. Hiding a pane raises Closed. Closing a workbook runs the
 * save step, stores preferences with the pane width, deletes the active workbook's pane and forces
 * garbage collection.
 */
using ExcelDna.Integration.CustomUI;
using PolyWorksObmeVo.Controller.TaskPane;
using PolyWorksObmeVo.Logic.IO;
using PolyWorksObmeVo.UI.Util;
using PolyWorksObmeVo.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;

namespace PolyWorksObmeVo.UI.TaskPane
{
    public partial class TaskPaneManager
    {
        private List<TaskPaneData> TaskPaneList { get; set; }

        private Type ControlType { get; set; }

        private string Title { get; set; }

        public ITaskPaneFactory TaskPaneFactory { get; set; }

        private IExcelSaveUtil ExcelUtilObj { get; set; }

        public event EventHandler<CustomTaskPane> Closed;

        private Excel.Application Excel { get; set; }

        /// <summary>
        /// Reading this may create a pane, since it goes through TaskPaneData.
        /// </summary>
        public CustomTaskPane TaskPane
        {
            get
            {
                return TaskPaneData.Pane;
            }
        }

        /// <summary>
        /// Lookup is by reference equality on the interop workbook object; a miss creates and
        /// registers a new pane.
        /// </summary>
        public TaskPaneData TaskPaneData
        {
            get
            {
                var wb = Excel.ActiveWorkbook;

                TaskPaneData tpd = null;

                if (Contains(wb))
                {
                    tpd = Find(wb);
                }
                else
                {
                    tpd = Create();
                }

                return tpd;
            }
        }

        /// <summary>
        /// Any exception from reaching the pane, including one from creating it, reads as not
        /// visible.
        /// </summary>
        public bool Visible
        {
            get
            {
                try
                {
                    return TaskPane.Visible;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        public TaskPaneManager(Excel.Application excel, Type type, string title, IExcelSaveUtil saveUtil, ITaskPaneFactory factory)
        {
            Excel = excel;
            ControlType = type;
            Title = title;
            TaskPaneList = new List<TaskPaneData>();
            ExcelUtilObj = saveUtil;
            TaskPaneFactory = factory;
        }

        public void Show()
        {
            TaskPane.Visible = true;
        }

        /// <summary>
        /// Makes the active workbook's pane; closing the workbook deletes it.
        /// </summary>
        private TaskPaneData Create()
        {
            var wb = Excel.ActiveWorkbook;
            var tpd = TaskPaneFactory.Create(ControlType, Title, wb);
            tpd.Pane.VisibleStateChange += VisibleStateChange;
            wb.BeforeClose += ActiveWorkbook_BeforeClose;
            TaskPaneList.Add(tpd);
            return tpd;
        }

        private bool Contains(Excel.Workbook wb)
        {
            return TaskPaneList.Exists(e => e.Wb == wb);
        }

        private TaskPaneData Find(Excel.Workbook wb)
        {
            return TaskPaneList.FirstOrDefault(e => e.Wb == wb);
        }

        /// <summary>
        /// Passes the pane of the currently active workbook as the event argument.
        /// </summary>
        protected virtual void OnClosed()
        {
            Closed?.Invoke(this, TaskPane);
        }

        /// <summary>
        /// Only a change to hidden raises Closed; becoming visible is ignored.
        /// </summary>
        private void VisibleStateChange(CustomTaskPane customTaskPanel)
        {
            if (!customTaskPanel.Visible)
            {
                OnClosed();
            }
        }

        public void Hide()
        {
            TaskPane.Visible = false;
        }

        private void Delete(Excel.Workbook wb)
        {
            if (Contains(wb))
            {
                var tpd = Find(wb);
                tpd.Delete();
                TaskPaneList.Remove(tpd);
            }
        }

        /// <summary>
        /// If the save step sets cancel, nothing else runs and the workbook stays open. Otherwise a
        /// preferences failure is only logged, so the pane is still deleted.
        /// </summary>
        private void ActiveWorkbook_BeforeClose(ref bool cancel)
        {
            ExcelUtilObj.DefaultSaveExcel(Excel.ActiveWorkbook, ref cancel);

            if (!cancel)
            {
                try
                {
                    RLPreferencesHelper.SaveAllPreferences(TaskPane.Width);
                }
                catch (Exception e)
                {
                    Log.LogEntry("Error On Saving Preferences. ", e);
                }

                Delete(Excel.ActiveWorkbook);

                InvokeGC();
            }
        }

        /// <summary>
        /// Two rounds of finalize-then-collect: objects that become unreachable only after the
        /// first round's finalizers run are collected in the second.
        /// </summary>
        private void InvokeGC()
        {
            GC.WaitForPendingFinalizers();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }
    }
}
