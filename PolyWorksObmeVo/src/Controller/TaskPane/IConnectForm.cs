/*
 * Declares a connection form: the controller supplies the data sources, ShowForm returns the
 * user's answer, and SelSource holds the chosen source.
 */
using PolyWorksObmeVo.Controller.Forms;
using PolyWorksObmeVo.Logic.UI.TaskPane;
using System.Collections.Generic;

namespace PolyWorksObmeVo.Controller.TaskPane {
	public interface IConnectForm {
		ConnectSource SelSource { get; }

		DialogResponse ShowForm();
		void SetDataSources(List<ConnectSource> sources);
		void SetLangModel(PolyworksTaskPanelLangModel langModel);
	}
}
