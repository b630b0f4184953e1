using System.Windows.Forms;

namespace PolyWorksObmeVo.UI.Forms
{
    partial class UpdatedPiecesForm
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
            lblTitle = new Label();
            tvPieces = new TreeView();
            btnOk = new Button();
            SuspendLayout();
            // 
            // lblTitle
            // 
            lblTitle.Dock = DockStyle.Top;
            lblTitle.Name = "lblTitle";
            lblTitle.Padding = new Padding(6);
            lblTitle.Size = new System.Drawing.Size(320, 30);
            // 
            // tvPieces
            // 
            tvPieces.Dock = DockStyle.Fill;
            tvPieces.Name = "tvPieces";
            // 
            // btnOk
            // 
            btnOk.Dock = DockStyle.Bottom;
            btnOk.Name = "btnOk";
            btnOk.Size = new System.Drawing.Size(320, 28);
            btnOk.UseVisualStyleBackColor = true;
            btnOk.Click += new System.EventHandler(BtnOk_Click);
            // 
            // UpdatedPiecesForm
            // 
            AcceptButton = btnOk;
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new System.Drawing.Size(320, 240);
            Controls.Add(tvPieces);
            Controls.Add(lblTitle);
            Controls.Add(btnOk);
            Name = "UpdatedPiecesForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            ResumeLayout(false);
        }

        #endregion

        private Label lblTitle;
        private TreeView tvPieces;
        private Button btnOk;
    }
}
