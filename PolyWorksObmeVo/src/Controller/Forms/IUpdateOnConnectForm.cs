/*
 * Declares the update-on-connect form. Its ShowForm returns the user's DialogResponse, and it
 * raises OnClose.
 */
using System;
using System.Windows.Forms;

namespace PolyWorksObmeVo.Controller.Forms {
	public interface IUpdateOnConnectForm {
		DialogResponse ShowForm();
		void SetLangModel(UpdateOnConnectFormLangModel langModel);
		event EventHandler OnClose;
	}
}
