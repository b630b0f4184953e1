using PolyWorksObmeVo.Controller.Forms;
using System.Windows.Forms;

namespace PolyWorksObmeVo.UI.Forms
{
    /// <summary>
    /// The add-in's message box: the model's caption, text, optional icon and "do not show again"
    /// check box, and one to three buttons. The accept button answers YES, the No button NO, and
    /// Cancel or closing the window Cancel.
    /// </summary>
    public partial class ConfirmDialog : Form
    {
        private ConfirmDialogModel Model { get; set; }

        public ConfirmDialog(ConfirmDialogModel model)
        {
            InitializeComponent();
            Model = model;
            Render();
        }

        /// <summary>
        /// True when the user accepts and, where the check box is shown, ticks it.
        /// </summary>
        public bool GetConfirmResponse()
        {
            return GetResponse() == DialogResponse.YES && (!Model.ShowCheck || chkConfirm.Checked);
        }

        public DialogResponse GetResponse()
        {
            switch (ShowDialog())
            {
                case DialogResult.Yes:
                    return DialogResponse.YES;
                case DialogResult.No:
                    return DialogResponse.NO;
                default:
                    return DialogResponse.Cancel;
            }
        }

        private void Render()
        {
            PolyMessageBoxButtons buttons = Model.Buttons;
            bool yesTexts = buttons == PolyMessageBoxButtons.YesNo || buttons == PolyMessageBoxButtons.YesNoCancel;
            bool withNo = yesTexts || buttons == PolyMessageBoxButtons.AbortRetryIgnore;
            bool withCancel = buttons == PolyMessageBoxButtons.OKCancel || buttons == PolyMessageBoxButtons.RetryCancel
                || buttons == PolyMessageBoxButtons.YesNoCancel || buttons == PolyMessageBoxButtons.AbortRetryIgnore;

            Text = Model.Caption;
            lblTitle.Text = Model.Title;
            pbIcon.Visible = Model.ShowIcon;
            chkConfirm.Visible = Model.ShowCheck;
            chkConfirm.Text = Model.CheckTitle;
            TopMost = Model.TopMost;
            btnYes.Text = yesTexts ? Model.YesBtnText : Model.OkBtnText;
            btnNo.Text = Model.NoBtnText;
            btnNo.Visible = withNo;
            btnCancel.Text = Model.CancelBtnText;
            btnCancel.Visible = withCancel;
        }
    }
}
