using System.Windows.Forms;

namespace PolyWorksObmeVo.UI.Forms
{
    partial class AboutForm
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
            pbLogo = new PictureBox();
            lblProduct = new Label();
            lblVersion = new Label();
            btnOk = new Button();
            ((System.ComponentModel.ISupportInitialize)pbLogo).BeginInit();
            SuspendLayout();
            // 
            // pbLogo
            // 
            pbLogo.Image = global::PolyWorksObmeVo.Properties.Resources.ObmeVo_60x60;
            pbLogo.Location = new System.Drawing.Point(16, 16);
            pbLogo.Name = "pbLogo";
            pbLogo.Size = new System.Drawing.Size(60, 60);
            pbLogo.SizeMode = PictureBoxSizeMode.Zoom;
            pbLogo.TabStop = false;
            // 
            // lblProduct
            // 
            lblProduct.AutoSize = true;
            lblProduct.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            lblProduct.Location = new System.Drawing.Point(92, 20);
            lblProduct.Name = "lblProduct";
            // 
            // lblVersion
            // 
            lblVersion.AutoSize = true;
            lblVersion.Location = new System.Drawing.Point(94, 52);
            lblVersion.Name = "lblVersion";
            // 
            // btnOk
            // 
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Location = new System.Drawing.Point(224, 96);
            btnOk.Name = "btnOk";
            btnOk.Size = new System.Drawing.Size(80, 26);
            btnOk.UseVisualStyleBackColor = true;
            // 
            // AboutForm
            // 
            AcceptButton = btnOk;
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            CancelButton = btnOk;
            ClientSize = new System.Drawing.Size(320, 136);
            Controls.Add(pbLogo);
            Controls.Add(lblProduct);
            Controls.Add(lblVersion);
            Controls.Add(btnOk);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AboutForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)pbLogo).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private PictureBox pbLogo;
        private Label lblProduct;
        private Label lblVersion;
        private Button btnOk;
    }
}
