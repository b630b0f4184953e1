/*
 * A window listing the projects and pieces of Model. Its buttons raise events to the controller,
 * except Close, which closes the window itself. Each public method routes its control changes
 * through UseInvoke, so they may be called from a worker thread. Every close goes through
 * FormClosing: the Close button, CloseForm and the window frame. There, OnQuit receives a
 * QuitFormEvent wrapping the closing args, and a handler that calls CancelQuit keeps the window
 * open.
 */
using PolyWorksObmeVo.Controller.Forms;
using System;
using System.Windows.Forms;

namespace PolyWorksObmeVo.UI.Forms
{
    /// <summary>
    /// Progress window of an update: the linked projects with their pieces, their progress and,
    /// once done, whether each piece was updated. Continue, Cancel and Close are raised to the
    /// controller; closing the window raises OnQuit, whose handler may keep it open.
    /// </summary>
    public partial class UpdateForm : Form, IUpdateForm
    {
        /// <summary>
        /// Lets a quit handler cancel the closing of the window.
        /// </summary>
        private class QuitFormEvent : IQuitFormEvent
        {
            /// <summary>
            /// These are the args of the FormClosing in progress. CancelQuit only has an effect
            /// while the OnQuit handler runs, because the close proceeds once the handlers return.
            /// </summary>
            private FormClosingEventArgs Args { get; set; }

            public QuitFormEvent(FormClosingEventArgs args)
            {
                Args = args;
            }

            public void CancelQuit()
            {
                Args.Cancel = true;
            }
        }

        public event EventHandler OnCancel;
        public event EventHandler OnContinue;
        public event EventHandler<IQuitFormEvent> OnQuit;

        /// <summary>
        /// Read only by DrawProjects, so it must be set before that call to take effect.
        /// </summary>
        public bool HideStatusColumn { get; set; }
        public UpdateFormModel Model { get; set; }

        private UpdateFormControllerLangModel LangModel { get; set; }

        public UpdateForm()
        {
            InitializeComponent();
            Model = new UpdateFormModel();
            // A new wrapper is made for each closing attempt, so a cancelled close can be tried
            // again.
            FormClosing += (s, e) => OnQuit?.Invoke(this, new QuitFormEvent(e));
        }

        public void ActivateForm()
        {
            UseInvoke(Activate);
        }

        public void Draw()
        {
            DrawTitle();
            DrawProjects();
        }

        public void DrawProjects()
        {
            UseInvoke(() =>
            {
                colStatus.Visible = !HideStatusColumn;
                // The grid is rebuilt from Model.Projects on each call rather than updated in
                // place.
                dgProjects.Rows.Clear();
                foreach (UpdateFormProject project in Model.Projects)
                {
                    // A project row is bold and has a null status; colStatus's NullValue of null
                    // leaves that cell blank.
                    int index = dgProjects.Rows.Add(project.ToString(), null);
                    dgProjects.Rows[index].DefaultCellStyle.Font = new System.Drawing.Font(dgProjects.Font, System.Drawing.FontStyle.Bold);
                    foreach (UpdateFormPiece piece in project.Pieces)
                    {
                        // Piece rows are indented four spaces under their project. The status
                        // image is MeasuredStatus20 when Updated is true and Error20 when it is
                        // false.
                        dgProjects.Rows.Add("    " + piece, piece.Updated ? Properties.Resources.MeasuredStatus20 : Properties.Resources.Error20);
                    }
                }
            });
        }

        public void DrawTitle()
        {
            UseInvoke(() => lblTitle.Text = Model.Title);
        }

        public void EnableCancel(bool enable)
        {
            UseInvoke(() => btnCancel.Enabled = enable);
        }

        public void EnableContinue(bool enable)
        {
            UseInvoke(() => btnContinue.Enabled = enable);
        }

        public void ShowHideCancelButton(bool show)
        {
            UseInvoke(() => btnCancel.Visible = show);
        }

        public void ShowHideCloseButton(bool show)
        {
            UseInvoke(() => btnClose.Visible = show);
        }

        public void ShowHideContinueButton(bool show)
        {
            UseInvoke(() => btnContinue.Visible = show);
        }

        public void ShowForm()
        {
            UseInvoke(Show);
        }

        public void CloseForm()
        {
            // This goes through FormClosing as well, so an OnQuit handler can cancel even this
            // close.
            UseInvoke(Close);
        }

        public void SetLangModel(UpdateFormControllerLangModel langModel)
        {
            // DrawWarning reads LangModel, so SetLangModel must run before it.
            LangModel = langModel;
            UseInvoke(() =>
            {
                Text = langModel.FormTitle;
                lblTitle.Text = langModel.LblTitle;
                btnClose.Text = langModel.BtnClose;
                btnCancel.Text = langModel.BtnCancel;
                btnContinue.Text = langModel.BtnContinue;
            });
        }

        /// <summary>
        /// Some pieces of the report are out of range of the projects found.
        /// </summary>
        public void DrawWarning()
        {
            UseInvoke(() =>
            {
                // The two message parts are joined with a single space.
                lblWarning.Text = LangModel.WarningOutOfRange_1 + " " + LangModel.WarningOutOfRange_2;
                lblWarning.Visible = true;
            });
        }

        private void BtnContinue_Click(object sender, EventArgs e)
        {
            OnContinue?.Invoke(this, e);
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            OnCancel?.Invoke(this, e);
        }

        private void BtnClose_Click(object sender, EventArgs e)
        {
            // Unlike Continue and Cancel, this raises no event of its own; the controller learns
            // of it only through OnQuit.
            Close();
        }

        private void UseInvoke(Action f)
        {
            if (InvokeRequired)
            {
                // Invoke is synchronous: the action has run on the UI thread before the method
                // returns.
                Invoke(f);
                return;
            }
            f();
        }
    }
}
