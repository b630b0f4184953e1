/*
 * Pairs a custom task pane with its workbook and controller so a manager can find the pane by
 * workbook and remove it.
 */
using ExcelDna.Integration.CustomUI;
using PolyWorksObmeVo.Controller.TaskPane;
using Excel = Microsoft.Office.Interop.Excel;

namespace PolyWorksObmeVo.UI.TaskPane
{
    public class TaskPaneData
    {
        public const string TaskPaneIdCustomProp = "ObmeVo_Polyworks_TaskPaneId";

        public PolyworksTaskPanelController Controller { get; set; }

        public CustomTaskPane Pane { get; set; }

        public Excel.Workbook Wb { get; set; }

        public TaskPaneData(CustomTaskPane pane, Excel.Workbook wb, PolyworksTaskPanelController c)
        {
            Controller = c;
            Pane = pane;
            Wb = wb;
        }

        /// <summary>
        /// Nulls the workbook link before deleting the pane, so lookups by workbook stop matching
        /// this entry.
        /// </summary>
        public void Delete()
        {
            Wb = null;
            Pane.Delete();
        }
    }
}
