using PolyWorksObmeVo.Controller.Forms;
using PolyWorksObmeVo.Logic.IO;
using System;
using System.Windows.Forms;

namespace PolyWorksObmeVo.UI.Forms
{
    /// <summary>
    /// Options of the add-in: whether formulas are updated when a workbook connects (no, yes or
    /// ask), and resetting the warnings that the user turned off. OK raises OnContinue; the
    /// controller saves and closes.
    /// </summary>
    public partial class OptionsForm : Form, IOptionsForm
    {
        public event EventHandler OnContinue;

        /// <summary>
        /// The choices of the combo box stand in the order of the option's values.
        /// </summary>
        public UpdateOnConnectOption AutomaticUpdate
        {
            get { return (UpdateOnConnectOption)cboUpdateFormulas.SelectedIndex; }
            set { cboUpdateFormulas.SelectedIndex = (int)value; }
        }

        /// <summary>
        /// Ticking the box turns the warnings on again; otherwise they stay as loaded.
        /// </summary>
        public ConfirmType ResetWarnings
        {
            get { return chkResetWarnings.Checked ? ConfirmType.True : LoadedWarnings; }
            set { LoadedWarnings = value; }
        }

        private ConfirmType LoadedWarnings { get; set; }
        private OptionsFormLangModel LangModel { get; set; }

        public OptionsForm()
        {
            InitializeComponent();
            // The texts of the choices come with the language model, after the saved option is
            // loaded.
            cboUpdateFormulas.Items.AddRange(new object[] { string.Empty, string.Empty, string.Empty });
            cboUpdateFormulas.SelectedIndex = (int)UpdateOnConnectOption.Confirm;
        }

        public void ShowForm()
        {
            ShowDialog();
        }

        public void CloseForm()
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        public void OnLoadCheckedState(UpdateOnConnectOption state)
        {
            AutomaticUpdate = state;
        }

        public void OnLoadResetWarningsState(ConfirmType state)
        {
            ResetWarnings = state;
            chkResetWarnings.Checked = false;
        }

        public void ShowWarningMessage(string text, string caption)
        {
            new PolyMessageBox().Show(text, caption);
        }

        public void ShowWarningMessage()
        {
            ShowWarningMessage(LangModel.WarningMsgText, LangModel.WarningMsgTitle);
        }

        public void SetLangModel(OptionsFormLangModel langModel)
        {
            LangModel = langModel;
            Text = langModel.FormTitle;
            btnOk.Text = langModel.BtnOK;
            btnCancel.Text = langModel.BtnCancel;
            lblUpdateFormulas.Text = langModel.LblUpdateFormulas;
            lblHint.Text = langModel.LblHint;
            chkResetWarnings.Text = langModel.LblResetWarnings;
            lblWarnings.Text = string.Join(Environment.NewLine, langModel.WarningMessages);
            int selected = cboUpdateFormulas.SelectedIndex;
            cboUpdateFormulas.Items.Clear();
            cboUpdateFormulas.Items.AddRange(new object[] { langModel.CboConfirm_No, langModel.CboConfirm_Yes, langModel.CboConfirm_Confirm });
            cboUpdateFormulas.SelectedIndex = selected;
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            OnContinue?.Invoke(this, e);
        }
    }
}
