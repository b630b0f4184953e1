/*
 * A small modeless window with a spinning LoadingCircle, a message label and a Cancel button, laid
 * out in code by InitializeComponent. SetLangModel fills the texts, ShowForm starts the animation
 * and shows the window, and CloseForm stops it. Cancel only raises OnCancel, and the window stays
 * up until CloseForm is called.
 */
using PolyWorksObmeVo.Controller.Forms.ReplacePiece;
using PolyWorksObmeVo.UI.Controls;
using System;
using System.Windows.Forms;

namespace PolyWorksObmeVo.UI.Forms.ReplacePiece
{
    /// <summary>
    /// Shown while the pieces of the report are read before a replacement; Cancel raises OnCancel.
    /// It is shown without blocking, and may be closed from any thread.
    /// </summary>
    public class ReplacePieceLoadingForm : Form, IReplacePieceLoadingForm
    {
        public event EventHandler OnCancel;

        private LoadingCircle LoadingCircle;
        private Label LblRetrievingInfo;
        private Button BtnCancel;

        public ReplacePieceLoadingForm()
        {
            InitializeComponent();
        }

        public void SetLangModel(ReplacePieceLoadingFormLangModel langModel)
        {
            LblRetrievingInfo.Text = langModel.LblRetrievingInfo;
            BtnCancel.Text = langModel.BtnCancel;
        }

        public void ShowForm()
        {
            LoadingCircle.Active = true;
            Show();
        }

        public void CloseForm()
        {
            // The window is hidden, not closed, so it is not disposed and ShowForm can show it
            // again.
            Action close = () =>
            {
                LoadingCircle.Active = false;
                Hide();
            };
            if (InvokeRequired)
            {
                // Invoke runs the closure on the UI thread and waits for it, so the window is
                // hidden when CloseForm returns.
                Invoke(close);
            }
            else
            {
                close();
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            OnCancel?.Invoke(this, e);
        }

        private void InitializeComponent()
        {
            this.LoadingCircle = new PolyWorksObmeVo.UI.Controls.LoadingCircle();
            this.LblRetrievingInfo = new System.Windows.Forms.Label();
            this.BtnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // LoadingCircle
            // 
            this.LoadingCircle.Dock = System.Windows.Forms.DockStyle.Left;
            this.LoadingCircle.Name = "LoadingCircle";
            this.LoadingCircle.Size = new System.Drawing.Size(48, 60);
            this.LoadingCircle.StylePreset = PolyWorksObmeVo.UI.Controls.LoadingCircle.StylePresets.MacOSX;
            // 
            // LblRetrievingInfo
            // 
            this.LblRetrievingInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LblRetrievingInfo.Name = "LblRetrievingInfo";
            this.LblRetrievingInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BtnCancel
            // 
            this.BtnCancel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(300, 28);
            this.BtnCancel.UseVisualStyleBackColor = true;
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // ReplacePieceLoadingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(300, 90);
            this.ControlBox = false;
            this.Controls.Add(this.LblRetrievingInfo);
            this.Controls.Add(this.LoadingCircle);
            this.Controls.Add(this.BtnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ReplacePieceLoadingForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
