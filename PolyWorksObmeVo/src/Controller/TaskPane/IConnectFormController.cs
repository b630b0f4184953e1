/*
 * Declares the connect-form controller: it receives ReturnInstance sources, exposes them as
 * ConnectSource entries, shows the form and returns the selected source.
 */
using PolyWorksObmeVo.Controller.Forms;
using PolyWorksObmeVo.Logic.UI.TaskPane;
using PWInspectorCOM;
using System.Collections.Generic;

namespace PolyWorksObmeVo.Controller.TaskPane {
	public interface IConnectFormController {
		void SetDataSources(List<ReturnInstance> dataSources);
		List<ConnectSource> GetDataSourcelist();
		DialogResponse ShowConnectionForm();
		ConnectSource GetSelectedSource();
		void SetLangModel(PolyworksTaskPanelLangModel langModel);
	}
}
