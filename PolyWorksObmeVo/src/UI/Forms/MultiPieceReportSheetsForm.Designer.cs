namespace PolyWorksObmeVo.UI.Forms
{
    partial class MultiPieceReportSheetsForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MultiPieceReportSheetsForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tlReportSheets = new System.Windows.Forms.TableLayoutPanel();
            this.tlFooter = new System.Windows.Forms.TableLayoutPanel();
            this.btnAddSheets = new System.Windows.Forms.Button();
            this.flButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tlHeader = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblWarning = new System.Windows.Forms.Label();
            this.ifErrorMsg = new System.Windows.Forms.TableLayoutPanel();
            this.pbWarning = new System.Windows.Forms.PictureBox();
            this.lblSourceSheet = new System.Windows.Forms.Label();
            this.cbSources = new System.Windows.Forms.ComboBox();
            this.tlBody = new System.Windows.Forms.TableLayoutPanel();
            this.dgNewSheets = new System.Windows.Forms.DataGridView();
            this.Selected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.PiecesToReport = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NewSheetNames = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnStatus = new System.Windows.Forms.DataGridViewImageColumn();
            this.lblNewSheets = new System.Windows.Forms.Label();
            this.ttCharactersWarning = new System.Windows.Forms.ToolTip(this.components);
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewImageColumn1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.textAndImageColumn1 = new TextAndImageColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tlReportSheets.SuspendLayout();
            this.tlFooter.SuspendLayout();
            this.flButtons.SuspendLayout();
            this.tlHeader.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.ifErrorMsg.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbWarning)).BeginInit();
            this.tlBody.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgNewSheets)).BeginInit();
            this.SuspendLayout();
            // 
            // tlReportSheets
            // 
            this.tlReportSheets.ColumnCount = 1;
            this.tlReportSheets.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlReportSheets.Controls.Add(this.tlFooter, 0, 2);
            this.tlReportSheets.Controls.Add(this.tlHeader, 0, 0);
            this.tlReportSheets.Controls.Add(this.tlBody, 0, 1);
            this.tlReportSheets.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlReportSheets.Location = new System.Drawing.Point(0, 0);
            this.tlReportSheets.Margin = new System.Windows.Forms.Padding(0);
            this.tlReportSheets.Name = "tlReportSheets";
            this.tlReportSheets.RowCount = 3;
            this.tlReportSheets.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tlReportSheets.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlReportSheets.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 41F));
            this.tlReportSheets.Size = new System.Drawing.Size(482, 336);
            this.tlReportSheets.TabIndex = 0;
            // 
            // tlFooter
            // 
            this.tlFooter.ColumnCount = 2;
            this.tlFooter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlFooter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 86F));
            this.tlFooter.Controls.Add(this.btnAddSheets, 0, 0);
            this.tlFooter.Controls.Add(this.flButtons, 1, 0);
            this.tlFooter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlFooter.Location = new System.Drawing.Point(0, 295);
            this.tlFooter.Margin = new System.Windows.Forms.Padding(0);
            this.tlFooter.Name = "tlFooter";
            this.tlFooter.RowCount = 1;
            this.tlFooter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlFooter.Size = new System.Drawing.Size(482, 41);
            this.tlFooter.TabIndex = 2;
            // 
            // btnAddSheets
            // 
            this.btnAddSheets.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddSheets.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddSheets.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAddSheets.Location = new System.Drawing.Point(309, 7);
            this.btnAddSheets.Margin = new System.Windows.Forms.Padding(0, 0, 7, 11);
            this.btnAddSheets.Name = "btnAddSheets";
            this.btnAddSheets.Size = new System.Drawing.Size(80, 23);
            this.btnAddSheets.TabIndex = 1;
            this.btnAddSheets.Text = "Add Sheets";
            this.btnAddSheets.UseVisualStyleBackColor = true;
            this.btnAddSheets.Click += new System.EventHandler(this.ConfirmBtn_Click);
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
            this.flButtons.Size = new System.Drawing.Size(75, 34);
            this.flButtons.TabIndex = 2;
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
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Right;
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
            // tlHeader
            // 
            this.tlHeader.ColumnCount = 2;
            this.tlHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 27.73109F));
            this.tlHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 72.26891F));
            this.tlHeader.Controls.Add(this.tableLayoutPanel1, 1, 2);
            this.tlHeader.Controls.Add(this.lblSourceSheet, 0, 0);
            this.tlHeader.Controls.Add(this.cbSources, 1, 0);
            this.tlHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlHeader.Location = new System.Drawing.Point(0, 0);
            this.tlHeader.Margin = new System.Windows.Forms.Padding(0);
            this.tlHeader.Name = "tlHeader";
            this.tlHeader.RowCount = 3;
            this.tlHeader.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 41F));
            this.tlHeader.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tlHeader.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlHeader.Size = new System.Drawing.Size(482, 70);
            this.tlHeader.TabIndex = 11;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 7F));
            this.tableLayoutPanel1.Controls.Add(this.lblWarning, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.ifErrorMsg, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(133, 46);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(349, 24);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // lblWarning
            // 
            this.lblWarning.AutoSize = true;
            this.lblWarning.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblWarning.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWarning.Location = new System.Drawing.Point(24, 0);
            this.lblWarning.Margin = new System.Windows.Forms.Padding(0);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Size = new System.Drawing.Size(318, 24);
            this.lblWarning.TabIndex = 11;
            this.lblWarning.Text = "The selection refers to more than one piece.";
            this.lblWarning.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblWarning.Visible = false;
            // 
            // ifErrorMsg
            // 
            this.ifErrorMsg.ColumnCount = 1;
            this.ifErrorMsg.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.ifErrorMsg.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.ifErrorMsg.Controls.Add(this.pbWarning, 0, 1);
            this.ifErrorMsg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ifErrorMsg.Location = new System.Drawing.Point(0, 0);
            this.ifErrorMsg.Margin = new System.Windows.Forms.Padding(0);
            this.ifErrorMsg.Name = "ifErrorMsg";
            this.ifErrorMsg.RowCount = 3;
            this.ifErrorMsg.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.ifErrorMsg.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.ifErrorMsg.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.ifErrorMsg.Size = new System.Drawing.Size(20, 24);
            this.ifErrorMsg.TabIndex = 2;
            // 
            // pbWarning
            // 
            this.pbWarning.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbWarning.Image = ((System.Drawing.Image)(resources.GetObject("pbWarning.Image")));
            this.pbWarning.Location = new System.Drawing.Point(0, 2);
            this.pbWarning.Margin = new System.Windows.Forms.Padding(0);
            this.pbWarning.Name = "pbWarning";
            this.pbWarning.Size = new System.Drawing.Size(20, 20);
            this.pbWarning.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbWarning.TabIndex = 10;
            this.pbWarning.TabStop = false;
            this.pbWarning.Visible = false;
            // 
            // lblSourceSheet
            // 
            this.lblSourceSheet.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblSourceSheet.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSourceSheet.Location = new System.Drawing.Point(11, 15);
            this.lblSourceSheet.Margin = new System.Windows.Forms.Padding(11, 11, 0, 0);
            this.lblSourceSheet.Name = "lblSourceSheet";
            this.tlHeader.SetRowSpan(this.lblSourceSheet, 3);
            this.lblSourceSheet.Size = new System.Drawing.Size(115, 50);
            this.lblSourceSheet.TabIndex = 4;
            this.lblSourceSheet.Text = "Source sheet:";
            // 
            // cbSources
            // 
            this.cbSources.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSources.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbSources.FormattingEnabled = true;
            this.cbSources.Location = new System.Drawing.Point(133, 11);
            this.cbSources.Margin = new System.Windows.Forms.Padding(0, 11, 0, 0);
            this.cbSources.Name = "cbSources";
            this.cbSources.Size = new System.Drawing.Size(268, 23);
            this.cbSources.TabIndex = 5;
            this.cbSources.SelectionChangeCommitted += new System.EventHandler(this.SourceInfoCombo_SelectionChangeCommitted);
            // 
            // tlBody
            // 
            this.tlBody.BackColor = System.Drawing.SystemColors.Control;
            this.tlBody.ColumnCount = 1;
            this.tlBody.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlBody.Controls.Add(this.dgNewSheets, 0, 1);
            this.tlBody.Controls.Add(this.lblNewSheets, 0, 0);
            this.tlBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlBody.Location = new System.Drawing.Point(0, 70);
            this.tlBody.Margin = new System.Windows.Forms.Padding(0);
            this.tlBody.Name = "tlBody";
            this.tlBody.RowCount = 4;
            this.tlBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.tlBody.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlBody.Size = new System.Drawing.Size(482, 225);
            this.tlBody.TabIndex = 0;
            // 
            // dgNewSheets
            // 
            this.dgNewSheets.AllowUserToAddRows = false;
            this.dgNewSheets.AllowUserToDeleteRows = false;
            this.dgNewSheets.AllowUserToResizeColumns = false;
            this.dgNewSheets.AllowUserToResizeRows = false;
            this.dgNewSheets.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgNewSheets.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgNewSheets.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgNewSheets.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgNewSheets.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Selected,
            this.PiecesToReport,
            this.NewSheetNames,
            this.ColumnStatus});
            this.dgNewSheets.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgNewSheets.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgNewSheets.Location = new System.Drawing.Point(11, 25);
            this.dgNewSheets.Margin = new System.Windows.Forms.Padding(11, 0, 11, 0);
            this.dgNewSheets.Name = "dgNewSheets";
            this.dgNewSheets.RowHeadersVisible = false;
            this.dgNewSheets.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.dgNewSheets.RowTemplate.Height = 24;
            this.dgNewSheets.Size = new System.Drawing.Size(460, 196);
            this.dgNewSheets.TabIndex = 1;
            this.dgNewSheets.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.NewPiecesGrid_CellEndEdit_1);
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
            // PiecesToReport
            // 
            this.PiecesToReport.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.PiecesToReport.HeaderText = "Pieces to Report";
            this.PiecesToReport.Name = "PiecesToReport";
            this.PiecesToReport.ReadOnly = true;
            this.PiecesToReport.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // NewSheetNames
            // 
            this.NewSheetNames.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.NewSheetNames.DefaultCellStyle = dataGridViewCellStyle1;
            this.NewSheetNames.FillWeight = 120F;
            this.NewSheetNames.HeaderText = "New Sheet Name";
            this.NewSheetNames.MaxInputLength = 31;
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
            this.ColumnStatus.Width = 45;
            // 
            // lblNewSheets
            // 
            this.lblNewSheets.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblNewSheets.AutoSize = true;
            this.lblNewSheets.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNewSheets.Location = new System.Drawing.Point(11, 10);
            this.lblNewSheets.Margin = new System.Windows.Forms.Padding(11, 0, 0, 0);
            this.lblNewSheets.Name = "lblNewSheets";
            this.lblNewSheets.Size = new System.Drawing.Size(70, 15);
            this.lblNewSheets.TabIndex = 0;
            this.lblNewSheets.Text = "New sheets:";
            // 
            // ttCharactersWarning
            // 
            this.ttCharactersWarning.IsBalloon = true;
            this.ttCharactersWarning.ShowAlways = true;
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
            this.dataGridViewTextBoxColumn2.MaxInputLength = 31;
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
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.HeaderText = "Available Pieces";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn3.Width = 130;
            // 
            // textAndImageColumn1
            // 
            dataGridViewCellStyle3.Padding = new System.Windows.Forms.Padding(200, 0, 0, 0);
            this.textAndImageColumn1.DefaultCellStyle = dataGridViewCellStyle3;
            this.textAndImageColumn1.HeaderText = "New Sheet Name";
            this.textAndImageColumn1.Image = null;
            this.textAndImageColumn1.ImageValue = null;
            this.textAndImageColumn1.Name = "textAndImageColumn1";
            this.textAndImageColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.textAndImageColumn1.Text = null;
            this.textAndImageColumn1.Width = 160;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.HeaderText = "Destination Cell";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.Visible = false;
            // 
            // MultiPieceReportSheetsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(482, 336);
            this.Controls.Add(this.tlReportSheets);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MultiPieceReportSheetsForm";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Add Pieces - One Sheet per Piece";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MultiPieceReportSheetsForm_FormClosed);
            this.Load += new System.EventHandler(this.MultiPieceReportForm_Load);
            this.tlReportSheets.ResumeLayout(false);
            this.tlFooter.ResumeLayout(false);
            this.tlFooter.PerformLayout();
            this.flButtons.ResumeLayout(false);
            this.tlHeader.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ifErrorMsg.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbWarning)).EndInit();
            this.tlBody.ResumeLayout(false);
            this.tlBody.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgNewSheets)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tlReportSheets;
        private System.Windows.Forms.Button btnAddSheets;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private TextAndImageColumn textAndImageColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.PictureBox pbWarning;
        private System.Windows.Forms.ComboBox cbSources;
        private System.Windows.Forms.Label lblSourceSheet;
        private System.Windows.Forms.TableLayoutPanel tlBody;
        private System.Windows.Forms.DataGridView dgNewSheets;
        private System.Windows.Forms.Label lblNewSheets;
        private System.Windows.Forms.TableLayoutPanel tlHeader;
        private System.Windows.Forms.TableLayoutPanel tlFooter;
        private System.Windows.Forms.FlowLayoutPanel flButtons;
        private System.Windows.Forms.Label lblWarning;
        private System.Windows.Forms.ToolTip ttCharactersWarning;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Selected;
        private System.Windows.Forms.DataGridViewTextBoxColumn PiecesToReport;
        private System.Windows.Forms.DataGridViewTextBoxColumn NewSheetNames;
        private System.Windows.Forms.DataGridViewImageColumn ColumnStatus;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel ifErrorMsg;
    }
}
