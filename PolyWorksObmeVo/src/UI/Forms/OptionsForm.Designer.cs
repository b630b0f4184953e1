using System.Windows.Forms;

namespace PolyWorksObmeVo.UI.Forms
{
    partial class OptionsForm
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
            lblUpdateFormulas = new Label();
            cboUpdateFormulas = new ComboBox();
            lblHint = new Label();
            chkResetWarnings = new CheckBox();
            lblWarnings = new Label();
            flButtons = new FlowLayoutPanel();
            btnCancel = new Button();
            btnOk = new Button();
            tlMain.SuspendLayout();
            flButtons.SuspendLayout();
            SuspendLayout();
            // 
            // tlMain
            // 
            tlMain.ColumnCount = 2;
            tlMain.ColumnStyles.Add(new ColumnStyle());
            tlMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlMain.Controls.Add(lblUpdateFormulas, 0, 0);
            tlMain.Controls.Add(cboUpdateFormulas, 1, 0);
            tlMain.Controls.Add(lblHint, 0, 1);
            tlMain.Controls.Add(chkResetWarnings, 0, 2);
            tlMain.Controls.Add(lblWarnings, 0, 3);
            tlMain.SetColumnSpan(lblHint, 2);
            tlMain.SetColumnSpan(chkResetWarnings, 2);
            tlMain.SetColumnSpan(lblWarnings, 2);
            tlMain.Dock = DockStyle.Fill;
            tlMain.Name = "tlMain";
            tlMain.Padding = new Padding(8);
            tlMain.RowCount = 5;
            tlMain.RowStyles.Add(new RowStyle());
            tlMain.RowStyles.Add(new RowStyle());
            tlMain.RowStyles.Add(new RowStyle());
            tlMain.RowStyles.Add(new RowStyle());
            tlMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            // 
            // lblUpdateFormulas
            // 
            lblUpdateFormulas.Anchor = AnchorStyles.Left;
            lblUpdateFormulas.AutoSize = true;
            lblUpdateFormulas.Name = "lblUpdateFormulas";
            // 
            // cboUpdateFormulas
            // 
            cboUpdateFormulas.Dock = DockStyle.Fill;
            cboUpdateFormulas.DropDownStyle = ComboBoxStyle.DropDownList;
            cboUpdateFormulas.Name = "cboUpdateFormulas";
            // 
            // lblHint
            // 
            lblHint.AutoSize = true;
            lblHint.ForeColor = System.Drawing.Color.DimGray;
            lblHint.MaximumSize = new System.Drawing.Size(380, 0);
            lblHint.Margin = new Padding(3, 3, 3, 12);
            lblHint.Name = "lblHint";
            // 
            // chkResetWarnings
            // 
            chkResetWarnings.AutoSize = true;
            chkResetWarnings.Name = "chkResetWarnings";
            // 
            // lblWarnings
            // 
            lblWarnings.AutoSize = true;
            lblWarnings.ForeColor = System.Drawing.Color.DimGray;
            lblWarnings.MaximumSize = new System.Drawing.Size(380, 0);
            lblWarnings.Margin = new Padding(20, 3, 3, 3);
            lblWarnings.Name = "lblWarnings";
            // 
            // flButtons
            // 
            flButtons.Controls.Add(btnCancel);
            flButtons.Controls.Add(btnOk);
            flButtons.Dock = DockStyle.Bottom;
            flButtons.FlowDirection = FlowDirection.RightToLeft;
            flButtons.Name = "flButtons";
            flButtons.Size = new System.Drawing.Size(420, 36);
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(80, 26);
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            btnOk.Name = "btnOk";
            btnOk.Size = new System.Drawing.Size(80, 26);
            btnOk.UseVisualStyleBackColor = true;
            btnOk.Click += new System.EventHandler(BtnOk_Click);
            // 
            // OptionsForm
            // 
            AcceptButton = btnOk;
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(420, 220);
            Controls.Add(tlMain);
            Controls.Add(flButtons);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "OptionsForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            tlMain.ResumeLayout(false);
            tlMain.PerformLayout();
            flButtons.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private TableLayoutPanel tlMain;
        private Label lblUpdateFormulas;
        private ComboBox cboUpdateFormulas;
        private Label lblHint;
        private CheckBox chkResetWarnings;
        private Label lblWarnings;
        private FlowLayoutPanel flButtons;
        private Button btnCancel;
        private Button btnOk;
    }
}
