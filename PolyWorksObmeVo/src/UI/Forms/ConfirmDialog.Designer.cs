using System.Windows.Forms;

namespace PolyWorksObmeVo.UI.Forms
{
    partial class ConfirmDialog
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
            tlMain = new TableLayoutPanel();
            pbIcon = new PictureBox();
            lblTitle = new Label();
            chkConfirm = new CheckBox();
            flButtons = new FlowLayoutPanel();
            btnCancel = new Button();
            btnNo = new Button();
            btnYes = new Button();
            tlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pbIcon).BeginInit();
            flButtons.SuspendLayout();
            SuspendLayout();
            // 
            // tlMain
            // 
            tlMain.AutoSize = true;
            tlMain.ColumnCount = 2;
            tlMain.ColumnStyles.Add(new ColumnStyle());
            tlMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlMain.Controls.Add(pbIcon, 0, 0);
            tlMain.Controls.Add(lblTitle, 1, 0);
            tlMain.Controls.Add(chkConfirm, 1, 1);
            tlMain.Controls.Add(flButtons, 0, 2);
            tlMain.SetColumnSpan(flButtons, 2);
            tlMain.Dock = DockStyle.Fill;
            tlMain.Name = "tlMain";
            tlMain.Padding = new Padding(12);
            tlMain.RowCount = 3;
            tlMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlMain.RowStyles.Add(new RowStyle());
            tlMain.RowStyles.Add(new RowStyle());
            // 
            // pbIcon
            // 
            pbIcon.Image = global::PolyWorksObmeVo.Properties.Resources.info_32x32;
            pbIcon.Name = "pbIcon";
            pbIcon.Size = new System.Drawing.Size(32, 32);
            pbIcon.SizeMode = PictureBoxSizeMode.StretchImage;
            pbIcon.TabStop = false;
            // 
            // lblTitle
            // 
            lblTitle.AutoSize = true;
            lblTitle.MaximumSize = new System.Drawing.Size(380, 0);
            lblTitle.Margin = new Padding(8, 3, 3, 12);
            lblTitle.Name = "lblTitle";
            // 
            // chkConfirm
            // 
            chkConfirm.AutoSize = true;
            chkConfirm.Name = "chkConfirm";
            // 
            // flButtons
            // 
            flButtons.AutoSize = true;
            flButtons.Controls.Add(btnCancel);
            flButtons.Controls.Add(btnNo);
            flButtons.Controls.Add(btnYes);
            flButtons.Dock = DockStyle.Fill;
            flButtons.FlowDirection = FlowDirection.RightToLeft;
            flButtons.Name = "flButtons";
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(80, 26);
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnNo
            // 
            btnNo.DialogResult = DialogResult.No;
            btnNo.Name = "btnNo";
            btnNo.Size = new System.Drawing.Size(80, 26);
            btnNo.UseVisualStyleBackColor = true;
            // 
            // btnYes
            // 
            btnYes.DialogResult = DialogResult.Yes;
            btnYes.Name = "btnYes";
            btnYes.Size = new System.Drawing.Size(80, 26);
            btnYes.UseVisualStyleBackColor = true;
            // 
            // ConfirmDialog
            // 
            AcceptButton = btnYes;
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            CancelButton = btnCancel;
            Controls.Add(tlMain);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(300, 120);
            Name = "ConfirmDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            tlMain.ResumeLayout(false);
            tlMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)pbIcon).EndInit();
            flButtons.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private TableLayoutPanel tlMain;
        private PictureBox pbIcon;
        private Label lblTitle;
        private CheckBox chkConfirm;
        private FlowLayoutPanel flButtons;
        private Button btnCancel;
        private Button btnNo;
        private Button btnYes;
    }
}
