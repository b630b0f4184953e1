using System.Windows.Forms;

namespace PolyWorksObmeVo.UI.Forms
{
    partial class SelectCellsForm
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
            lblSelect = new Label();
            tbCells = new TextBox();
            lblWarning = new PolyWorksObmeVo.UI.Controls.ImageLabel();
            flButtons = new FlowLayoutPanel();
            btnCancel = new Button();
            btnOk = new Button();
            flButtons.SuspendLayout();
            SuspendLayout();
            // 
            // lblSelect
            // 
            lblSelect.Dock = DockStyle.Top;
            lblSelect.Name = "lblSelect";
            lblSelect.Padding = new Padding(6, 6, 6, 0);
            lblSelect.Size = new System.Drawing.Size(300, 26);
            // 
            // tbCells
            // 
            tbCells.Dock = DockStyle.Top;
            tbCells.Name = "tbCells";
            // 
            // lblWarning
            // 
            lblWarning.Dock = DockStyle.Top;
            lblWarning.Name = "lblWarning";
            lblWarning.Visible = false;
            // 
            // flButtons
            // 
            flButtons.Controls.Add(btnCancel);
            flButtons.Controls.Add(btnOk);
            flButtons.Dock = DockStyle.Bottom;
            flButtons.FlowDirection = FlowDirection.RightToLeft;
            flButtons.Name = "flButtons";
            flButtons.Size = new System.Drawing.Size(300, 36);
            // 
            // btnCancel
            // 
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(80, 26);
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new System.EventHandler(BtnCancel_Click);
            // 
            // btnOk
            // 
            btnOk.Name = "btnOk";
            btnOk.Size = new System.Drawing.Size(80, 26);
            btnOk.UseVisualStyleBackColor = true;
            btnOk.Click += new System.EventHandler(BtnOk_Click);
            // 
            // SelectCellsForm
            // 
            AcceptButton = btnOk;
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new System.Drawing.Size(300, 130);
            Controls.Add(lblWarning);
            Controls.Add(tbCells);
            Controls.Add(lblSelect);
            Controls.Add(flButtons);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "SelectCellsForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            flButtons.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private Label lblSelect;
        private TextBox tbCells;
        private PolyWorksObmeVo.UI.Controls.ImageLabel lblWarning;
        private FlowLayoutPanel flButtons;
        private Button btnCancel;
        private Button btnOk;
    }
}
