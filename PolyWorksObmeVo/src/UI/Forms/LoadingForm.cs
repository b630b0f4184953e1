/*
 * Texts are read from Model when the form is shown and the circle spins until CloseForm, while
 * Cancel is only passed on as OnCancel; the cursor helpers share one saved cursor.
 */
using PolyWorksObmeVo.Controller.Forms;
using System;
using System.Windows.Forms;

namespace PolyWorksObmeVo.UI.Forms
{
    /// <summary>
    /// Busy window shown while the add-in works; Cancel raises OnCancel. It is shown without
    /// blocking, and may be closed from any thread.
    /// </summary>
    public partial class LoadingForm : Form, ILoadingForm
    {
        public event EventHandler OnCancel;

        public LoadingFormModel Model { get; set; }

        /// <summary>
        /// Holds the cursor saved by BackUpCursor; when nothing was saved, RestoreCursor falls back
        /// to the default cursor.
        /// </summary>
        private Cursor BackUp { get; set; }

        public LoadingForm()
        {
            InitializeComponent();
            Model = new LoadingFormModel();
        }

        public void ShowForm()
        {
            ShowForm(true);
        }

        public void ShowForm(bool showButton)
        {
            // Model must be filled before this call, because its texts are copied only here and
            // later changes do not reach the controls.
            lblTitle.Text = Model.Title;
            btnCancel.Text = Model.CancelBtnText;
            btnCancel.Visible = showButton;
            loadingCircle.Active = true;
            Show();
        }

        public void CloseForm()
        {
            UseInvoke(() =>
            {
                loadingCircle.Active = false;
                Close();
            });
        }

        public void BackUpCursor()
        {
            BackUp = Cursor.Current;
        }

        public void RestoreCursor()
        {
            Cursor.Current = BackUp ?? Cursors.Default;
        }

        public void SetLoadingCursor()
        {
            Cursor.Current = Cursors.WaitCursor;
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            OnCancel?.Invoke(this, e);
        }

        private void UseInvoke(Action f)
        {
            // Invoke blocks the calling thread until the UI thread has run the action.
            if (InvokeRequired)
            {
                Invoke(f);
                return;
            }
            f();
        }
    }
}
