using System.Windows.Forms;

namespace PolyWorksObmeVo.UI.Forms
{
    partial class UpdateForm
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
            lblWarning = new PolyWorksObmeVo.UI.Controls.ImageLabel();
            dgProjects = new DataGridView();
            colName = new DataGridViewTextBoxColumn();
            colStatus = new DataGridViewImageColumn();
            flButtons = new FlowLayoutPanel();
            btnClose = new Button();
            btnCancel = new Button();
            btnContinue = new Button();
            ((System.ComponentModel.ISupportInitialize)dgProjects).BeginInit();
            flButtons.SuspendLayout();
            SuspendLayout();
            // 
            // lblTitle
            // 
            lblTitle.Dock = DockStyle.Top;
            lblTitle.Name = "lblTitle";
            lblTitle.Padding = new Padding(6);
            lblTitle.Size = new System.Drawing.Size(420, 30);
            // 
            // lblWarning
            // 
            lblWarning.Dock = DockStyle.Top;
            lblWarning.Name = "lblWarning";
            lblWarning.Visible = false;
            // 
            // dgProjects
            // 
            dgProjects.AllowUserToAddRows = false;
            dgProjects.AllowUserToDeleteRows = false;
            dgProjects.BackgroundColor = System.Drawing.Color.White;
            dgProjects.ColumnHeadersVisible = false;
            dgProjects.Columns.AddRange(new DataGridViewColumn[] { colName, colStatus });
            dgProjects.Dock = DockStyle.Fill;
            dgProjects.Name = "dgProjects";
            dgProjects.ReadOnly = true;
            dgProjects.RowHeadersVisible = false;
            // 
            // colName
            // 
            colName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            colName.Name = "colName";
            // 
            // colStatus
            // 
            colStatus.DefaultCellStyle = new DataGridViewCellStyle { NullValue = null };
            colStatus.Name = "colStatus";
            colStatus.Width = 30;
            // 
            // flButtons
            // 
            flButtons.Controls.Add(btnClose);
            flButtons.Controls.Add(btnCancel);
            flButtons.Controls.Add(btnContinue);
            flButtons.Dock = DockStyle.Bottom;
            flButtons.FlowDirection = FlowDirection.RightToLeft;
            flButtons.Name = "flButtons";
            flButtons.Size = new System.Drawing.Size(420, 36);
            // 
            // btnClose
            // 
            btnClose.Name = "btnClose";
            btnClose.Size = new System.Drawing.Size(90, 26);
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Click += new System.EventHandler(BtnClose_Click);
            // 
            // btnCancel
            // 
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(90, 26);
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new System.EventHandler(BtnCancel_Click);
            // 
            // btnContinue
            // 
            btnContinue.Name = "btnContinue";
            btnContinue.Size = new System.Drawing.Size(90, 26);
            btnContinue.UseVisualStyleBackColor = true;
            btnContinue.Click += new System.EventHandler(BtnContinue_Click);
            // 
            // UpdateForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new System.Drawing.Size(420, 300);
            Controls.Add(dgProjects);
            Controls.Add(lblWarning);
            Controls.Add(lblTitle);
            Controls.Add(flButtons);
            Name = "UpdateForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)dgProjects).EndInit();
            flButtons.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private Label lblTitle;
        private PolyWorksObmeVo.UI.Controls.ImageLabel lblWarning;
        private DataGridView dgProjects;
        private DataGridViewTextBoxColumn colName;
        private DataGridViewImageColumn colStatus;
        private FlowLayoutPanel flButtons;
        private Button btnClose;
        private Button btnCancel;
        private Button btnContinue;
    }
}
