namespace PolyWorksObmeVo.UI.Forms
{
    partial class MultiPieceReportWorkbookForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MultiPieceReportWorkbookForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tlReportWorkbooks = new System.Windows.Forms.TableLayoutPanel();
            this.tlHeader = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.pbWarning = new System.Windows.Forms.PictureBox();
            this.lblWarning = new System.Windows.Forms.Label();
            this.lblSourceSheet = new System.Windows.Forms.Label();
            this.flSheetsSource = new System.Windows.Forms.FlowLayoutPanel();
            this.cbSourceInfo = new System.Windows.Forms.ComboBox();
            this.btnSelectSource = new System.Windows.Forms.Button();
            this.SelectedSheetsTextBox = new System.Windows.Forms.TextBox();
            this.tlBody = new System.Windows.Forms.TableLayoutPanel();
            this.lblNewWorkbooks = new System.Windows.Forms.Label();
            this.dgNewWorkbooks = new System.Windows.Forms.DataGridView();
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NewSheetNames = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnStatus = new System.Windows.Forms.DataGridViewImageColumn();
            this.tlFooter = new System.Windows.Forms.TableLayoutPanel();
            this.flButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnCreateWorkbooks = new System.Windows.Forms.Button();
            this.ttCharactersWarning = new System.Windows.Forms.ToolTip(this.components);
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewImageColumn1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.Selected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PiecesToReport = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tlReportWorkbooks.SuspendLayout();
            this.tlHeader.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbWarning)).BeginInit();
            this.flSheetsSource.SuspendLayout();
            this.tlBody.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgNewWorkbooks)).BeginInit();
            this.tlFooter.SuspendLayout();
            this.flButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlReportWorkbooks
            // 
            this.tlReportWorkbooks.BackColor = System.Drawing.SystemColors.Control;
            this.tlReportWorkbooks.ColumnCount = 1;
            this.tlReportWorkbooks.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlReportWorkbooks.Controls.Add(this.tlHeader, 0, 0);
            this.tlReportWorkbooks.Controls.Add(this.tlBody, 0, 1);
            this.tlReportWorkbooks.Controls.Add(this.tlFooter, 0, 2);
            this.tlReportWorkbooks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlReportWorkbooks.Location = new System.Drawing.Point(0, 0);
            this.tlReportWorkbooks.Margin = new System.Windows.Forms.Padding(0);
            this.tlReportWorkbooks.Name = "tlReportWorkbooks";
            this.tlReportWorkbooks.RowCount = 3;
            this.tlReportWorkbooks.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tlReportWorkbooks.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlReportWorkbooks.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 41F));
            this.tlReportWorkbooks.Size = new System.Drawing.Size(482, 341);
            this.tlReportWorkbooks.TabIndex = 0;
            // 
            // tlHeader
            // 
            this.tlHeader.ColumnCount = 2;
            this.tlHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 27.73F));
            this.tlHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 72.27F));
            this.tlHeader.Controls.Add(this.tableLayoutPanel1, 1, 3);
            this.tlHeader.Controls.Add(this.lblSourceSheet, 0, 0);
            this.tlHeader.Controls.Add(this.flSheetsSource, 1, 0);
            this.tlHeader.Controls.Add(this.SelectedSheetsTextBox, 1, 1);
            this.tlHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlHeader.Location = new System.Drawing.Point(0, 0);
            this.tlHeader.Margin = new System.Windows.Forms.Padding(0);
            this.tlHeader.Name = "tlHeader";
            this.tlHeader.RowCount = 4;
            this.tlHeader.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 41F));
            this.tlHeader.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tlHeader.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tlHeader.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlHeader.Size = new System.Drawing.Size(482, 100);
            this.tlHeader.TabIndex = 2;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 7F));
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblWarning, 2, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(133, 69);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(349, 31);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Controls.Add(this.pbWarning, 0, 1);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 3;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(20, 31);
            this.tableLayoutPanel2.TabIndex = 2;
            // 
            // pbWarning
            // 
            this.pbWarning.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbWarning.Image = ((System.Drawing.Image)(resources.GetObject("pbWarning.Image")));
            this.pbWarning.Location = new System.Drawing.Point(0, 5);
            this.pbWarning.Margin = new System.Windows.Forms.Padding(0);
            this.pbWarning.Name = "pbWarning";
            this.pbWarning.Size = new System.Drawing.Size(20, 20);
            this.pbWarning.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbWarning.TabIndex = 13;
            this.pbWarning.TabStop = false;
            this.pbWarning.Visible = false;
            // 
            // lblWarning
            // 
            this.lblWarning.AutoSize = true;
            this.lblWarning.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblWarning.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWarning.Location = new System.Drawing.Point(24, 0);
            this.lblWarning.Margin = new System.Windows.Forms.Padding(0);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Size = new System.Drawing.Size(318, 31);
            this.lblWarning.TabIndex = 14;
            this.lblWarning.Text = "Au moins une feuille ne contient aucune donnée pour génération de rapport.";
            this.lblWarning.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblWarning.Visible = false;
            // 
            // lblSourceSheet
            // 
            this.lblSourceSheet.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblSourceSheet.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSourceSheet.Location = new System.Drawing.Point(11, 11);
            this.lblSourceSheet.Margin = new System.Windows.Forms.Padding(11, 11, 0, 0);
            this.lblSourceSheet.Name = "lblSourceSheet";
            this.tlHeader.SetRowSpan(this.lblSourceSheet, 2);
            this.lblSourceSheet.Size = new System.Drawing.Size(115, 53);
            this.lblSourceSheet.TabIndex = 4;
            this.lblSourceSheet.Text = "Source sheets:";
            // 
            // flSheetsSource
            // 
            this.flSheetsSource.Controls.Add(this.cbSourceInfo);
            this.flSheetsSource.Controls.Add(this.btnSelectSource);
            this.flSheetsSource.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flSheetsSource.Location = new System.Drawing.Point(133, 0);
            this.flSheetsSource.Margin = new System.Windows.Forms.Padding(0);
            this.flSheetsSource.Name = "flSheetsSource";
            this.flSheetsSource.Size = new System.Drawing.Size(349, 41);
            this.flSheetsSource.TabIndex = 12;
            // 
            // cbSourceInfo
            // 
            this.cbSourceInfo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSourceInfo.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbSourceInfo.FormattingEnabled = true;
            this.cbSourceInfo.Location = new System.Drawing.Point(0, 11);
            this.cbSourceInfo.Margin = new System.Windows.Forms.Padding(0, 11, 0, 0);
            this.cbSourceInfo.Name = "cbSourceInfo";
            this.cbSourceInfo.Size = new System.Drawing.Size(224, 23);
            this.cbSourceInfo.TabIndex = 5;
            this.cbSourceInfo.SelectedIndexChanged += new System.EventHandler(this.SourceInfoCombo_SelectedIndexChanged);
            // 
            // btnSelectSource
            // 
            this.btnSelectSource.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectSource.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSelectSource.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSelectSource.Image = ((System.Drawing.Image)(resources.GetObject("btnSelectSource.Image")));
            this.btnSelectSource.Location = new System.Drawing.Point(231, 11);
            this.btnSelectSource.Margin = new System.Windows.Forms.Padding(7, 11, 0, 1);
            this.btnSelectSource.Name = "btnSelectSource";
            this.btnSelectSource.Size = new System.Drawing.Size(32, 23);
            this.btnSelectSource.TabIndex = 10;
            this.btnSelectSource.TabStop = false;
            this.btnSelectSource.UseVisualStyleBackColor = true;
            this.btnSelectSource.Click += new System.EventHandler(this.SelectSourceButton_Click);
            // 
            // SelectedSheetsTextBox
            // 
            this.SelectedSheetsTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.SelectedSheetsTextBox.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SelectedSheetsTextBox.Location = new System.Drawing.Point(133, 41);
            this.SelectedSheetsTextBox.Margin = new System.Windows.Forms.Padding(0);
            this.SelectedSheetsTextBox.Multiline = true;
            this.SelectedSheetsTextBox.Name = "SelectedSheetsTextBox";
            this.SelectedSheetsTextBox.ReadOnly = true;
            this.SelectedSheetsTextBox.Size = new System.Drawing.Size(224, 23);
            this.SelectedSheetsTextBox.TabIndex = 11;
            this.SelectedSheetsTextBox.TabStop = false;
            // 
            // tlBody
            // 
            this.tlBody.ColumnCount = 1;
            this.tlBody.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlBody.Controls.Add(this.lblNewWorkbooks, 0, 0);
            this.tlBody.Controls.Add(this.dgNewWorkbooks, 0, 1);
            this.tlBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlBody.Location = new System.Drawing.Point(0, 100);
            this.tlBody.Margin = new System.Windows.Forms.Padding(0);
            this.tlBody.Name = "tlBody";
            this.tlBody.RowCount = 4;
            this.tlBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tlBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.tlBody.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlBody.Size = new System.Drawing.Size(482, 200);
            this.tlBody.TabIndex = 3;
            // 
            // lblNewWorkbooks
            // 
            this.lblNewWorkbooks.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblNewWorkbooks.AutoSize = true;
            this.lblNewWorkbooks.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNewWorkbooks.Location = new System.Drawing.Point(11, 8);
            this.lblNewWorkbooks.Margin = new System.Windows.Forms.Padding(11, 0, 0, 0);
            this.lblNewWorkbooks.Name = "lblNewWorkbooks";
            this.lblNewWorkbooks.Size = new System.Drawing.Size(95, 15);
            this.lblNewWorkbooks.TabIndex = 0;
            this.lblNewWorkbooks.Text = "New workbooks:";
            // 
            // dgNewWorkbooks
            // 
            this.dgNewWorkbooks.AllowUserToAddRows = false;
            this.dgNewWorkbooks.AllowUserToDeleteRows = false;
            this.dgNewWorkbooks.AllowUserToResizeColumns = false;
            this.dgNewWorkbooks.AllowUserToResizeRows = false;
            this.dgNewWorkbooks.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgNewWorkbooks.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgNewWorkbooks.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgNewWorkbooks.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgNewWorkbooks.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewCheckBoxColumn1,
            this.dataGridViewTextBoxColumn5,
            this.NewSheetNames,
            this.ColumnStatus});
            this.dgNewWorkbooks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgNewWorkbooks.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgNewWorkbooks.Location = new System.Drawing.Point(11, 23);
            this.dgNewWorkbooks.Margin = new System.Windows.Forms.Padding(11, 0, 11, 0);
            this.dgNewWorkbooks.Name = "dgNewWorkbooks";
            this.dgNewWorkbooks.RowHeadersVisible = false;
            this.dgNewWorkbooks.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgNewWorkbooks.RowTemplate.Height = 24;
            this.dgNewWorkbooks.Size = new System.Drawing.Size(460, 173);
            this.dgNewWorkbooks.TabIndex = 2;
            this.dgNewWorkbooks.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.NewPiecesGrid_CellEndEdit);
            // 
            // dataGridViewCheckBoxColumn1
            // 
            this.dataGridViewCheckBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewCheckBoxColumn1.DataPropertyName = "DataValue";
            this.dataGridViewCheckBoxColumn1.FalseValue = "0";
            this.dataGridViewCheckBoxColumn1.HeaderText = "";
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            this.dataGridViewCheckBoxColumn1.TrueValue = "1";
            this.dataGridViewCheckBoxColumn1.Width = 30;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn5.HeaderText = "Pieces to Report";
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            this.dataGridViewTextBoxColumn5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // NewSheetNames
            // 
            this.NewSheetNames.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.NewSheetNames.DefaultCellStyle = dataGridViewCellStyle1;
            this.NewSheetNames.FillWeight = 120F;
            this.NewSheetNames.HeaderText = "New Workbook Name";
            this.NewSheetNames.MinimumWidth = 4;
            this.NewSheetNames.Name = "NewSheetNames";
            this.NewSheetNames.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.NewSheetNames.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnStatus
            // 
            this.ColumnStatus.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.ColumnStatus.HeaderText = "Status";
            this.ColumnStatus.Name = "ColumnStatus";
            this.ColumnStatus.ReadOnly = true;
            this.ColumnStatus.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnStatus.Width = 45;
            // 
            // tlFooter
            // 
            this.tlFooter.ColumnCount = 2;
            this.tlFooter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlFooter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 86F));
            this.tlFooter.Controls.Add(this.flButtons, 1, 0);
            this.tlFooter.Controls.Add(this.btnCreateWorkbooks, 0, 0);
            this.tlFooter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlFooter.Location = new System.Drawing.Point(0, 300);
            this.tlFooter.Margin = new System.Windows.Forms.Padding(0);
            this.tlFooter.Name = "tlFooter";
            this.tlFooter.RowCount = 1;
            this.tlFooter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlFooter.Size = new System.Drawing.Size(482, 41);
            this.tlFooter.TabIndex = 4;
            // 
            // flButtons
            // 
            this.flButtons.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.flButtons.AutoSize = true;
            this.flButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flButtons.Controls.Add(this.btnClose);
            this.flButtons.Controls.Add(this.btnCancel);
            this.flButtons.Location = new System.Drawing.Point(396, 0);
            this.flButtons.Margin = new System.Windows.Forms.Padding(0, 0, 11, 11);
            this.flButtons.Name = "flButtons";
            this.flButtons.Size = new System.Drawing.Size(75, 30);
            this.flButtons.TabIndex = 0;
            // 
            // btnClose
            // 
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.Location = new System.Drawing.Point(0, 0);
            this.btnClose.Margin = new System.Windows.Forms.Padding(0);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Visible = false;
            this.btnClose.Click += new System.EventHandler(this.CloseBtn_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Location = new System.Drawing.Point(0, 23);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.CancelBtn_Click);
            // 
            // btnCreateWorkbooks
            // 
            this.btnCreateWorkbooks.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCreateWorkbooks.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCreateWorkbooks.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCreateWorkbooks.Location = new System.Drawing.Point(269, 7);
            this.btnCreateWorkbooks.Margin = new System.Windows.Forms.Padding(0, 0, 7, 11);
            this.btnCreateWorkbooks.Name = "btnCreateWorkbooks";
            this.btnCreateWorkbooks.Size = new System.Drawing.Size(120, 23);
            this.btnCreateWorkbooks.TabIndex = 1;
            this.btnCreateWorkbooks.Text = "Create Workbooks";
            this.btnCreateWorkbooks.UseVisualStyleBackColor = true;
            this.btnCreateWorkbooks.Click += new System.EventHandler(this.ConfirmBtn_Click);
            // 
            // ttCharactersWarning
            // 
            this.ttCharactersWarning.IsBalloon = true;
            this.ttCharactersWarning.ShowAlways = true;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn1.HeaderText = "Description";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.dataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewTextBoxColumn2.FillWeight = 120F;
            this.dataGridViewTextBoxColumn2.HeaderText = "InnerObj";
            this.dataGridViewTextBoxColumn2.MinimumWidth = 4;
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn2.Visible = false;
            // 
            // dataGridViewImageColumn1
            // 
            this.dataGridViewImageColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.dataGridViewImageColumn1.HeaderText = "Status";
            this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
            this.dataGridViewImageColumn1.ReadOnly = true;
            this.dataGridViewImageColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // Selected
            // 
            this.Selected.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Selected.DataPropertyName = "DataValue";
            this.Selected.FalseValue = "0";
            this.Selected.HeaderText = "";
            this.Selected.Name = "Selected";
            this.Selected.TrueValue = "1";
            this.Selected.Width = 30;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewTextBoxColumn3.FillWeight = 64.05694F;
            this.dataGridViewTextBoxColumn3.HeaderText = "Available Pieces";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn3.Width = 130;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.HeaderText = "Destination Cell";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.Visible = false;
            // 
            // PiecesToReport
            // 
            this.PiecesToReport.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.PiecesToReport.HeaderText = "Pieces to report";
            this.PiecesToReport.Name = "PiecesToReport";
            this.PiecesToReport.ReadOnly = true;
            // 
            // MultiPieceReportWorkbookForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(482, 341);
            this.Controls.Add(this.tlReportWorkbooks);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MultiPieceReportWorkbookForm";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Add Pieces - One Workbook per Piece";
            this.Load += new System.EventHandler(this.MultiPieceReportForm_Load);
            this.tlReportWorkbooks.ResumeLayout(false);
            this.tlHeader.ResumeLayout(false);
            this.tlHeader.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbWarning)).EndInit();
            this.flSheetsSource.ResumeLayout(false);
            this.tlBody.ResumeLayout(false);
            this.tlBody.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgNewWorkbooks)).EndInit();
            this.tlFooter.ResumeLayout(false);
            this.tlFooter.PerformLayout();
            this.flButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tlReportWorkbooks;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Selected;
        private System.Windows.Forms.DataGridViewTextBoxColumn PiecesToReport;
        private System.Windows.Forms.TextBox SelectedSheetsTextBox;
        private System.Windows.Forms.Button btnSelectSource;
        private System.Windows.Forms.ComboBox cbSourceInfo;
        private System.Windows.Forms.Label lblSourceSheet;
        private System.Windows.Forms.DataGridView dgNewWorkbooks;
        private System.Windows.Forms.Label lblNewWorkbooks;
        private System.Windows.Forms.Button btnCreateWorkbooks;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.ToolTip ttCharactersWarning;
        private System.Windows.Forms.PictureBox pbWarning;
        private System.Windows.Forms.TableLayoutPanel tlHeader;
        private System.Windows.Forms.TableLayoutPanel tlBody;
        private System.Windows.Forms.FlowLayoutPanel flSheetsSource;
        private System.Windows.Forms.TableLayoutPanel tlFooter;
        private System.Windows.Forms.FlowLayoutPanel flButtons;
        private System.Windows.Forms.Label lblWarning;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private System.Windows.Forms.DataGridViewTextBoxColumn NewSheetNames;
        private System.Windows.Forms.DataGridViewImageColumn ColumnStatus;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
    }
}
