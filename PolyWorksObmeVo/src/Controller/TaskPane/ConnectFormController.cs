/*
 * Links the connect form view with ConnectFormLogic. Data sources pass through the logic, which
 * turns them into ConnectSource entries before the form receives them. The form comes from the
 * injected view factory at construction. After ShowConnectionForm returns, the user's choice is
 * read back from the form.
 */
using PolyWorksObmeVo.Controller.Factory;
using PolyWorksObmeVo.Logic.UI.TaskPane;
using PWInspectorCOM;
using System.Collections.Generic;

namespace PolyWorksObmeVo.Controller.TaskPane
{
    public class ConnectFormController : IConnectFormController
    {
        ConnectFormLogic Logic { get; set; }
        public IConnectForm ConnectForm { get; set; }

        public ConnectFormController(IViewFactory factory)
        {
            Logic = new ConnectFormLogic();
            ConnectForm = factory.CreateConnectForm();
        }

        /// <summary>
        /// Sets the language model of the connect form
        /// </summary>
        public void SetLangModel(PolyworksTaskPanelLangModel langModel)
        {
            ConnectForm.SetLangModel(langModel);
        }

        public void SetDataSources(List<ReturnInstance> dataSources)
        {
            // The logic converts the raw instances, and the form receives only the converted list.
            List<ConnectSource> sourcelist = Logic.SetDataSources(dataSources);
            ConnectForm.SetDataSources(sourcelist);
        }

        public List<ConnectSource> GetDataSourcelist()
        {
            // Reads the list from the logic, not from the form.
            return Logic.GetSourcelist();
        }

        public Forms.DialogResponse ShowConnectionForm()
        {
            return ConnectForm.ShowForm();
        }

        public ConnectSource GetSelectedSource()
        {
            // Read from the form's SelSource property, so it reflects whatever the form holds when
            // this is called.
            return ConnectForm.SelSource;
        }

    }
}
