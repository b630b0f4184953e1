/*
 * Shows MigrationFormModel: the controller fills Model and calls Render, which copies texts,
 * visibility and progress into the controls. Each public call goes through UseInvoke, so the
 * controller may call from a worker thread. A closing by the user is cancelled and reported as
 * OnClose, and only CloseForm really closes the window.
 */
using PolyWorksObmeVo.Controller.Forms;
using System;
using System.Windows.Forms;

namespace PolyWorksObmeVo.UI.Forms
{
    /// <summary>
    /// Offers to convert a workbook made by an older add-in and shows the conversion's progress.
    /// Convert and Cancel are raised to the controller; closing the window raises OnClose.
    /// </summary>
    public partial class MigrationLegacyForm : Form, IMigrationForm
    {
        public event EventHandler OnConvert;
        public event EventHandler OnClose;
        public event EventHandler OnCancel;

        public MigrationFormModel Model { get; set; }

        /// <summary>
        /// Set only by CloseForm and never cleared, so once it is set every later closing goes
        /// through.
        /// </summary>
        private bool ClosingByCode { get; set; }

        public MigrationLegacyForm()
        {
            InitializeComponent();
            Model = new MigrationFormModel();
            FormClosing += MigrationLegacyForm_FormClosing;
        }

        public void ShowForm()
        {
            UseInvoke(Show);
        }

        public void Render()
        {
            UseInvoke(() =>
            {
                Text = Model.Strings.Title;
                lblMessage.Text = Model.Strings.MainMessage;
                lblProgress.Text = Model.Strings.ProgressMessage;
                btnConvert.Text = Model.Strings.ConvertButton;
                btnCancel.Text = Model.Strings.CancelButton;
                lblProgress.Visible = Model.ShowProgressBar;
                pbProgress.Visible = Model.ShowProgressBar;
                // Maximum is kept at 1 or more and Value is clamped into 0..Maximum, since
                // ProgressBar throws on a value out of range; for example, ProgressTotal 0 with
                // Progress 5 gives Maximum 1 and Value 1.
                pbProgress.Maximum = Math.Max(1, Model.ProgressTotal);
                pbProgress.Value = Math.Max(0, Math.Min(Model.Progress, pbProgress.Maximum));
                btnConvert.Visible = Model.ShowConvertButton;
                btnCancel.Visible = Model.ShowCancelButton;
                flButtons.FlowDirection = Model.CenterCancelButton ? FlowDirection.LeftToRight : FlowDirection.RightToLeft;
                // A left padding of half the spare width centres the cancel button; a panel 400
                // wide and a button 90 wide give (400 - 90) / 2 = 155.
                flButtons.Padding = new Padding(Model.CenterCancelButton ? (flButtons.Width - btnCancel.Width) / 2 : 0, 0, 0, 0);
            });
        }

        public void CloseForm()
        {
            UseInvoke(() =>
            {
                // The flag must be set before Close, because Close raises FormClosing at once and
                // the handler reads it.
                ClosingByCode = true;
                Close();
            });
        }

        public void HideForm()
        {
            UseInvoke(Hide);
        }

        public void ActivateForm()
        {
            UseInvoke(Activate);
        }

        private void MigrationLegacyForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The controller closes the window itself once told, so only the user's closing is
            // reported.
            if (!ClosingByCode)
            {
                e.Cancel = true;
                OnClose?.Invoke(this, EventArgs.Empty);
            }
        }

        private void BtnConvert_Click(object sender, EventArgs e)
        {
            OnConvert?.Invoke(this, e);
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            OnCancel?.Invoke(this, e);
        }

        private void UseInvoke(Action f)
        {
            if (InvokeRequired)
            {
                // The worker's call returns only after the UI thread has finished the action.
                Invoke(f);
                return;
            }
            f();
        }
    }
}
