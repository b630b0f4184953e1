/*
 * Binds the base task pane manager to the PolyworksTaskPanel control type and gives typed access
 * to the pane's controller and content control.
 */
using ExcelDna.Integration.CustomUI;
using PolyWorksObmeVo.Controller.TaskPane;
using PolyWorksObmeVo.Util;

namespace PolyWorksObmeVo.UI.TaskPane
{
	public class PolyworksTaskPanelManager : TaskPaneManager
	{
		public PolyworksTaskPanelController PaneController => base.TaskPaneData.Controller;

		/// <summary>
		/// Both casts throw InvalidCastException if the pane is not a CustomTaskPane or its content
		/// is not a PolyworksTaskPanel.
		/// </summary>
		public PolyworksTaskPanel Panel => (PolyworksTaskPanel)((CustomTaskPane)base.TaskPane).ContentControl;

		public PolyworksTaskPanelManager(global::Microsoft.Office.Interop.Excel.Application app, string title, IExcelSaveUtil saveutil, ITaskPaneFactory factory)
			: base(app, typeof(PolyworksTaskPanel), title, saveutil, factory)
		{
		}
	}
}
