/*
 * Creates an Excel-DNA custom task pane with the given control type and title. It pairs the pane
 * with a PolyworksTaskPanelController wired to the stored ribbon and to new view and controller
 * factories. The pane, the workbook and the controller are returned together as a TaskPaneData.
 */
using ExcelDna.Integration.CustomUI;
using Microsoft.Office.Interop.Excel;
using PolyWorksObmeVo.Controller.Factory;
using PolyWorksObmeVo.Controller.Forms;
using PolyWorksObmeVo.Controller.Ribbon;
using PolyWorksObmeVo.Controller.TaskPane;
using PolyWorksObmeVo.Ribbon.Polyworks;
using PolyWorksObmeVo.UI.Forms;
using PolyWorksObmeVo.UI.TaskPane;
using System;
using System.Diagnostics.CodeAnalysis;

namespace PolyWorksObmeVo.UI.TaskPane
{
    [ExcludeFromCodeCoverage]
    public class TaskPaneFactory : ITaskPaneFactory
    {
        private IPolyworksRibbon Ribbon { get; set; }

        public TaskPaneFactory(IPolyworksRibbon ribbon)
        {
            this.Ribbon = ribbon;
        }
        public TaskPaneData Create(Type type, string title, Workbook wb)
        {
            var pane = CustomTaskPaneFactory.CreateCustomTaskPane(type, title);
            // The cast requires the pane's ContentControl, built from the given type, to implement
            // IPolyworksTaskPanel; otherwise an InvalidCastException is thrown here.
            var PanelController = new PolyworksTaskPanelController(
                (IPolyworksTaskPanel)pane.ContentControl,
                this.Ribbon,
                new ViewFactory(),
                new ControllersFactory()
                );

            // The workbook is not used to create the pane; it is only recorded alongside it.
            return new TaskPaneData(pane, wb, PanelController);
        }
    }
}
