/*
 * Declares the task panel view, which raises connect, disconnect and tree-refresh events while the
 * controller renders the loading, connected and disconnected states. RenderConnected and
 * RefreshTreeView can be awaited, and the panel also shows tooltips, messages and warnings.
 */
using System;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Controller.TaskPane {
	public interface IPolyworksTaskPanel {

		PolyworksTaskPanelModel Model { get; set; }
		event EventHandler OnClickConnect;
		event EventHandler OnClickDisconnect;
		event EventHandler OnClickRefreshTreeView;

		Task RefreshTreeView();
		void SetLangModel(PolyworksTaskPanelLangModel langModel);
		void ShowTooltip(string msg);
		void ShowMessageBox(string msg, string caption);
		void RenderShowLoading();
		void RenderDisconnected();
		Task RenderConnected(string selectedSrc);
		void RenderHideLoading();
		void Reset();
		void StartLoading();
		void ApplyFontSize(int fontSize);
		void DrawWarning();
		void HideWarning();
	}
}
