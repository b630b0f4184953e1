/*
 * Declares a disconnect dialog whose ShowForm returns a DialogResponse, with texts from the
 * task-panel language model.
 */
using PolyWorksObmeVo.Controller.Forms;
using PolyWorksObmeVo.Logic.UI.TaskPane;

namespace PolyWorksObmeVo.Controller.TaskPane {
	public interface IDisconnectDialog {
		DialogResponse ShowForm();
		void SetLangModel(PolyworksTaskPanelLangModel langModel);
	}
}
