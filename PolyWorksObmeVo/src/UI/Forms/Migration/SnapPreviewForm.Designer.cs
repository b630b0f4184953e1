using System.Windows.Forms;

namespace PolyWorksObmeVo.UI.Forms.Migration
{
    partial class SnapPreviewForm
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
            pbPreview = new PictureBox();
            btnClose = new Button();
            ((System.ComponentModel.ISupportInitialize)pbPreview).BeginInit();
            SuspendLayout();
            // 
            // pbPreview
            // 
            pbPreview.BackColor = System.Drawing.Color.White;
            pbPreview.Dock = DockStyle.Fill;
            pbPreview.Name = "pbPreview";
            pbPreview.SizeMode = PictureBoxSizeMode.Zoom;
            pbPreview.TabStop = false;
            // 
            // btnClose
            // 
            btnClose.Dock = DockStyle.Bottom;
            btnClose.Name = "btnClose";
            btnClose.Size = new System.Drawing.Size(400, 28);
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Click += new System.EventHandler(BtnClose_Click);
            // 
            // SnapPreviewForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new System.Drawing.Size(400, 330);
            Controls.Add(pbPreview);
            Controls.Add(btnClose);
            Name = "SnapPreviewForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            ((System.ComponentModel.ISupportInitialize)pbPreview).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private PictureBox pbPreview;
        private Button btnClose;
    }
}
