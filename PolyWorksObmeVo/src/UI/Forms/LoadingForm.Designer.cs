using System.Windows.Forms;

namespace PolyWorksObmeVo.UI.Forms
{
    partial class LoadingForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            loadingCircle = new PolyWorksObmeVo.UI.Controls.LoadingCircle();
            lblTitle = new Label();
            btnCancel = new Button();
            SuspendLayout();
            // 
            // loadingCircle
            // 
            loadingCircle.Dock = DockStyle.Left;
            loadingCircle.Name = "loadingCircle";
            loadingCircle.Size = new System.Drawing.Size(48, 60);
            loadingCircle.StylePreset = PolyWorksObmeVo.UI.Controls.LoadingCircle.StylePresets.MacOSX;
            // 
            // lblTitle
            // 
            lblTitle.Dock = DockStyle.Fill;
            lblTitle.Name = "lblTitle";
            lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnCancel
            // 
            btnCancel.Dock = DockStyle.Bottom;
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(300, 28);
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new System.EventHandler(BtnCancel_Click);
            // 
            // LoadingForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new System.Drawing.Size(300, 90);
            ControlBox = false;
            Controls.Add(lblTitle);
            Controls.Add(loadingCircle);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "LoadingForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            ResumeLayout(false);
        }

        #endregion

        private PolyWorksObmeVo.UI.Controls.LoadingCircle loadingCircle;
        private Label lblTitle;
        private Button btnCancel;
    }
}
