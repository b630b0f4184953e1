/*
 * Lets the user pick one connectable source from a list and returns the choice. SetDataSources and
 * SetLangModel fill the list and texts before ShowForm opens the window modally, and SelSource is
 * read afterwards. A double-click on an item closes the window as OK, the same as Connect.
 */
using PolyWorksObmeVo.Controller.Forms;
using PolyWorksObmeVo.Controller.TaskPane;
using PolyWorksObmeVo.Logic.UI.TaskPane;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PolyWorksObmeVo.UI.Forms
{
    /// <summary>
    /// Lists the running projects of the inspection application when there are several; Connect
    /// answers OK with the chosen one in SelSource.
    /// </summary>
    public partial class ConnectForm : Form, IConnectForm
    {
        public ConnectSource SelSource
        {
            // Null when nothing is selected, for example when the list is empty.
            get { return lbSources.SelectedItem as ConnectSource; }
        }

        public ConnectForm()
        {
            InitializeComponent();
        }

        public DialogResponse ShowForm()
        {
            // Any close other than OK, including the window's close box, counts as Cancel.
            return ShowDialog() == DialogResult.OK ? DialogResponse.OK : DialogResponse.Cancel;
        }

        public void SetDataSources(List<ConnectSource> sources)
        {
            lbSources.Items.Clear();
            lbSources.Items.AddRange(sources.ToArray());
            if (lbSources.Items.Count > 0)
            {
                // The first entry is preselected so Connect returns a source straight away. With
                // an empty list nothing is selected and SelSource stays null.
                lbSources.SelectedIndex = 0;
            }
        }

        public void SetLangModel(PolyworksTaskPanelLangModel langModel)
        {
            Text = langModel.ConnectWindowLangModel.WindowTitleText;
            lblSelect.Text = langModel.ConnectWindowLangModel.SelectProjectToConnect;
            btnCancel.Text = langModel.ConnectWindowLangModel.ButtonCancel;
            btnConnect.Text = langModel.ConnectWindowLangModel.ButtonConnect;
        }

        private void LbSources_DoubleClick(object sender, System.EventArgs e)
        {
            if (SelSource != null)
            {
                // Setting DialogResult closes the modal window. The check stops a double-click
                // with no selected source from closing it.
                DialogResult = DialogResult.OK;
            }
        }
    }
}
