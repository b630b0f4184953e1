using System.Windows.Forms;

namespace PolyWorksObmeVo.UI.Forms
{
    partial class MigrationLegacyForm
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
            lblMessage = new Label();
            lblProgress = new Label();
            pbProgress = new ProgressBar();
            flButtons = new FlowLayoutPanel();
            btnCancel = new Button();
            btnConvert = new Button();
            flButtons.SuspendLayout();
            SuspendLayout();
            // 
            // lblMessage
            // 
            lblMessage.Dock = DockStyle.Fill;
            lblMessage.Name = "lblMessage";
            lblMessage.Padding = new Padding(10);
            // 
            // lblProgress
            // 
            lblProgress.Dock = DockStyle.Bottom;
            lblProgress.Name = "lblProgress";
            lblProgress.Padding = new Padding(10, 0, 10, 0);
            lblProgress.Size = new System.Drawing.Size(400, 22);
            // 
            // pbProgress
            // 
            pbProgress.Dock = DockStyle.Bottom;
            pbProgress.Name = "pbProgress";
            pbProgress.Size = new System.Drawing.Size(400, 18);
            // 
            // flButtons
            // 
            flButtons.Controls.Add(btnCancel);
            flButtons.Controls.Add(btnConvert);
            flButtons.Dock = DockStyle.Bottom;
            flButtons.FlowDirection = FlowDirection.RightToLeft;
            flButtons.Name = "flButtons";
            flButtons.Size = new System.Drawing.Size(400, 36);
            // 
            // btnCancel
            // 
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(90, 26);
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new System.EventHandler(BtnCancel_Click);
            // 
            // btnConvert
            // 
            btnConvert.Name = "btnConvert";
            btnConvert.Size = new System.Drawing.Size(90, 26);
            btnConvert.UseVisualStyleBackColor = true;
            btnConvert.Click += new System.EventHandler(BtnConvert_Click);
            // 
            // MigrationLegacyForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new System.Drawing.Size(400, 200);
            Controls.Add(lblMessage);
            Controls.Add(lblProgress);
            Controls.Add(pbProgress);
            Controls.Add(flButtons);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "MigrationLegacyForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            flButtons.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private Label lblMessage;
        private Label lblProgress;
        private ProgressBar pbProgress;
        private FlowLayoutPanel flButtons;
        private Button btnCancel;
        private Button btnConvert;
    }
}
