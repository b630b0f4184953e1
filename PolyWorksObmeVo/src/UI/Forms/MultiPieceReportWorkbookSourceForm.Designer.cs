using PolyWorksObmeVo.Controller.Forms;
using System.Windows.Forms;

namespace PolyWorksObmeVo.UI.Forms
{
    partial class MultiPieceReportWorkbookSourceForm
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
            tlFooter = new TableLayoutPanel();
            btnConfirm = new Button();
            btnCancel = new Button();
            NewPiecesGrid = new DataGridView();
            dataGridViewCheckBoxColumn1 = new DataGridViewCheckBoxColumn();
            dataGridViewTextBoxColumn5 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            tlSourceSheets = new TableLayoutPanel();
            tlFooter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)NewPiecesGrid).BeginInit();
            tlSourceSheets.SuspendLayout();
            SuspendLayout();
            // 
            // tlFooter
            // 
            tlFooter.ColumnCount = 4;
            tlFooter.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlFooter.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 80F));
            tlFooter.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 6F));
            tlFooter.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 80F));
            tlFooter.Controls.Add(btnConfirm, 1, 0);
            tlFooter.Controls.Add(btnCancel, 3, 0);
            tlFooter.Dock = DockStyle.Fill;
            tlFooter.Location = new System.Drawing.Point(0, 291);
            tlFooter.Margin = new Padding(0);
            tlFooter.Name = "tlFooter";
            tlFooter.RowCount = 1;
            tlFooter.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlFooter.Size = new System.Drawing.Size(462, 23);
            tlFooter.TabIndex = 2;
            // 
            // btnConfirm
            // 
            btnConfirm.Dock = DockStyle.Fill;
            btnConfirm.FlatStyle = FlatStyle.Flat;
            btnConfirm.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnConfirm.Location = new System.Drawing.Point(296, 0);
            btnConfirm.Margin = new Padding(0);
            btnConfirm.Name = "btnConfirm";
            btnConfirm.Size = new System.Drawing.Size(80, 23);
            btnConfirm.TabIndex = 1;
            btnConfirm.TabStop = false;
            btnConfirm.Text = "OK";
            btnConfirm.UseVisualStyleBackColor = true;
            btnConfirm.Click += ConfirmBtn_Click;
            // 
            // btnCancel
            // 
            btnCancel.Dock = DockStyle.Fill;
            btnCancel.FlatStyle = FlatStyle.Flat;
            btnCancel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnCancel.Location = new System.Drawing.Point(382, 0);
            btnCancel.Margin = new Padding(0);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(80, 23);
            btnCancel.TabIndex = 0;
            btnCancel.TabStop = false;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += CancelBtn_Click;
            // 
            // NewPiecesGrid
            // 
            NewPiecesGrid.AllowUserToAddRows = false;
            NewPiecesGrid.AllowUserToDeleteRows = false;
            NewPiecesGrid.AllowUserToResizeColumns = false;
            NewPiecesGrid.AllowUserToResizeRows = false;
            NewPiecesGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            NewPiecesGrid.BorderStyle = BorderStyle.None;
            NewPiecesGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            NewPiecesGrid.ColumnHeadersVisible = false;
            NewPiecesGrid.Columns.AddRange(new DataGridViewColumn[] { dataGridViewCheckBoxColumn1, dataGridViewTextBoxColumn5 });
            NewPiecesGrid.Dock = DockStyle.Fill;
            NewPiecesGrid.Location = new System.Drawing.Point(0, 0);
            NewPiecesGrid.Margin = new Padding(0);
            NewPiecesGrid.Name = "NewPiecesGrid";
            NewPiecesGrid.RowHeadersVisible = false;
            NewPiecesGrid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            NewPiecesGrid.RowTemplate.Height = 24;
            NewPiecesGrid.Size = new System.Drawing.Size(462, 280);
            NewPiecesGrid.TabIndex = 2;
            // 
            // dataGridViewCheckBoxColumn1
            // 
            dataGridViewCheckBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGridViewCheckBoxColumn1.DataPropertyName = "DataValue";
            dataGridViewCheckBoxColumn1.FalseValue = "0";
            dataGridViewCheckBoxColumn1.HeaderText = "";
            dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            dataGridViewCheckBoxColumn1.TrueValue = "1";
            dataGridViewCheckBoxColumn1.Width = 30;
            // 
            // dataGridViewTextBoxColumn5
            // 
            dataGridViewTextBoxColumn5.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewTextBoxColumn5.HeaderText = "Sheets";
            dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            dataGridViewTextBoxColumn5.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn1
            // 
            dataGridViewTextBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewTextBoxColumn1.HeaderText = "Sheets";
            dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // tlSourceSheets
            // 
            tlSourceSheets.ColumnCount = 1;
            tlSourceSheets.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlSourceSheets.Controls.Add(tlFooter, 0, 2);
            tlSourceSheets.Controls.Add(NewPiecesGrid, 0, 0);
            tlSourceSheets.Dock = DockStyle.Fill;
            tlSourceSheets.Location = new System.Drawing.Point(11, 11);
            tlSourceSheets.Margin = new Padding(2);
            tlSourceSheets.Name = "tlSourceSheets";
            tlSourceSheets.RowCount = 3;
            tlSourceSheets.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlSourceSheets.RowStyles.Add(new RowStyle(SizeType.Absolute, 11F));
            tlSourceSheets.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
            tlSourceSheets.Size = new System.Drawing.Size(462, 314);
            tlSourceSheets.TabIndex = 2;
            // 
            // MultiPieceReportWorkbookSourceForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new System.Drawing.Size(484, 336);
            Controls.Add(tlSourceSheets);
            Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Location = new System.Drawing.Point(100, 100);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "MultiPieceReportWorkbookSourceForm";
            Padding = new Padding(11);
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Text = "Select Source Sheets";
            tlFooter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)NewPiecesGrid).EndInit();
            tlSourceSheets.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion

        private TableLayoutPanel tlFooter;
        private Button btnConfirm;
        private Button btnCancel;
        private DataGridView NewPiecesGrid;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private TableLayoutPanel tlSourceSheets;

        System.Drawing.Point IMultiPieceReportWorkbookSourceForm.Location
        {
            get => this.Location;
            set => this.Location = value;
        }

        void IMultiPieceReportWorkbookSourceForm.Close()
        {
            Close();
        }

        public void Show(IExcelNativeWindow parentForm)
        {
            if (parentForm.NativeWindow is System.Windows.Forms.IWin32Window)
                Show((System.Windows.Forms.IWin32Window)parentForm.NativeWindow);
        }
    }
}
