using PolyWorksObmeVo.UI.Controls;

namespace PolyWorksObmeVo.UI.Forms
{
    partial class MultiPieceReportForm
    {
        /// <summary>
        /// Variable del diseñador necesaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.DataGridView dgNewPieces;
        private System.Windows.Forms.Button btnAddCells;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TextBox tbSelectedCells;
        private System.Windows.Forms.Button btnSelectedCells;
        private System.Windows.Forms.Label lblSourceCells;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.PictureBox pbWarning;
        private System.Windows.Forms.FlowLayoutPanel LayCloseCancelButtons;
        private System.Windows.Forms.Label lblWarning;
        private System.Windows.Forms.Label lblDestinationCells;
        private System.Windows.Forms.Button btnInsertDirectionByRow;
        private System.Windows.Forms.Button btnInsertDirectionByColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Selected;
        private System.Windows.Forms.DataGridViewTextBoxColumn AvailablePieces;
        private TextAndImageColumn DestinationCell;
        private TextAndImageColumn textAndImageColumn1;
        private System.Windows.Forms.DataGridViewImageColumn ColumnStatus;
        private System.Windows.Forms.TableLayoutPanel LayMain;
        private System.Windows.Forms.TableLayoutPanel LaySelectCells;
        private System.Windows.Forms.TableLayoutPanel LayWarning;
        private System.Windows.Forms.TableLayoutPanel LayBodyName;
        private System.Windows.Forms.TableLayoutPanel LayBody;
        private System.Windows.Forms.TableLayoutPanel LayCellsOrientation;
        private System.Windows.Forms.TableLayoutPanel LayButtons;

        /// <summary>
        /// Limpiar los recursos que se estén utilizando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben desechar; false en caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de Windows Forms

        /// <summary>
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MultiPieceReportForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle textAndImageColumn1_DefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.tbSelectedCells = new System.Windows.Forms.TextBox();
            this.btnSelectedCells = new System.Windows.Forms.Button();
            this.pbWarning = new System.Windows.Forms.PictureBox();
            this.lblWarning = new System.Windows.Forms.Label();
            this.lblSourceCells = new System.Windows.Forms.Label();
            this.lblDestinationCells = new System.Windows.Forms.Label();
            this.dgNewPieces = new System.Windows.Forms.DataGridView();
            this.Selected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.AvailablePieces = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DestinationCell = new TextAndImageColumn();
            this.ColumnStatus = new System.Windows.Forms.DataGridViewImageColumn();
            this.btnInsertDirectionByRow = new System.Windows.Forms.Button();
            this.btnInsertDirectionByColumn = new System.Windows.Forms.Button();
            this.btnAddCells = new System.Windows.Forms.Button();
            this.LayCloseCancelButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.textAndImageColumn1 = new TextAndImageColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LayMain = new System.Windows.Forms.TableLayoutPanel();
            this.LaySelectCells = new System.Windows.Forms.TableLayoutPanel();
            this.LayWarning = new System.Windows.Forms.TableLayoutPanel();
            this.LayBodyName = new System.Windows.Forms.TableLayoutPanel();
            this.LayBody = new System.Windows.Forms.TableLayoutPanel();
            this.LayCellsOrientation = new System.Windows.Forms.TableLayoutPanel();
            this.LayButtons = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.pbWarning)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgNewPieces)).BeginInit();
            this.LayCloseCancelButtons.SuspendLayout();
            this.LayMain.SuspendLayout();
            this.LaySelectCells.SuspendLayout();
            this.LayWarning.SuspendLayout();
            this.LayBodyName.SuspendLayout();
            this.LayBody.SuspendLayout();
            this.LayCellsOrientation.SuspendLayout();
            this.LayButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbSelectedCells
            // 
            this.tbSelectedCells.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbSelectedCells.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.tbSelectedCells.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbSelectedCells.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbSelectedCells.Location = new System.Drawing.Point(120, 0);
            this.tbSelectedCells.Margin = new System.Windows.Forms.Padding(0);
            this.tbSelectedCells.Name = "tbSelectedCells";
            this.tbSelectedCells.Size = new System.Drawing.Size(248, 23);
            this.tbSelectedCells.TabIndex = 2;
            this.tbSelectedCells.TextChanged += new System.EventHandler(this.TbSelectedCells_TextChanged);
            this.tbSelectedCells.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TbSelectedCells_KeyDown);
            this.tbSelectedCells.Leave += new System.EventHandler(this.TbSelectedCells_Leave);
            // 
            // btnSelectedCells
            // 
            this.btnSelectedCells.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnSelectedCells.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSelectedCells.Image = ((System.Drawing.Image)(resources.GetObject("btnSelectedCells.Image")));
            this.btnSelectedCells.Location = new System.Drawing.Point(375, 0);
            this.btnSelectedCells.Margin = new System.Windows.Forms.Padding(0);
            this.btnSelectedCells.Name = "btnSelectedCells";
            this.btnSelectedCells.Size = new System.Drawing.Size(27, 23);
            this.btnSelectedCells.TabIndex = 3;
            this.btnSelectedCells.TabStop = false;
            this.btnSelectedCells.UseVisualStyleBackColor = true;
            this.btnSelectedCells.Click += new System.EventHandler(this.SelectedCellsBtn_Click);
            // 
            // pbWarning
            // 
            this.pbWarning.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbWarning.Image = ((System.Drawing.Image)(resources.GetObject("pbWarning.Image")));
            this.pbWarning.Location = new System.Drawing.Point(120, 0);
            this.pbWarning.Margin = new System.Windows.Forms.Padding(0);
            this.pbWarning.Name = "pbWarning";
            this.pbWarning.Size = new System.Drawing.Size(20, 20);
            this.pbWarning.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbWarning.TabIndex = 11;
            this.pbWarning.TabStop = false;
            this.pbWarning.Visible = false;
            // 
            // lblWarning
            // 
            this.lblWarning.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblWarning.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblWarning.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWarning.Location = new System.Drawing.Point(147, 0);
            this.lblWarning.Margin = new System.Windows.Forms.Padding(0);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Size = new System.Drawing.Size(315, 20);
            this.lblWarning.TabIndex = 12;
            this.lblWarning.Text = "The selection refers to more than one piece.";
            this.lblWarning.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblWarning.Visible = false;
            // 
            // lblSourceCells
            // 
            this.lblSourceCells.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSourceCells.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblSourceCells.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSourceCells.Location = new System.Drawing.Point(0, 0);
            this.lblSourceCells.Margin = new System.Windows.Forms.Padding(0);
            this.lblSourceCells.Name = "lblSourceCells";
            this.lblSourceCells.Size = new System.Drawing.Size(120, 23);
            this.lblSourceCells.TabIndex = 4;
            this.lblSourceCells.Text = "Source cells:";
            this.lblSourceCells.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDestinationCells
            // 
            this.lblDestinationCells.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDestinationCells.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblDestinationCells.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDestinationCells.Location = new System.Drawing.Point(0, 0);
            this.lblDestinationCells.Margin = new System.Windows.Forms.Padding(0);
            this.lblDestinationCells.Name = "lblDestinationCells";
            this.lblDestinationCells.Size = new System.Drawing.Size(240, 23);
            this.lblDestinationCells.TabIndex = 2;
            this.lblDestinationCells.Text = "Destination cells:";
            this.lblDestinationCells.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dgNewPieces
            // 
            this.dgNewPieces.AllowUserToAddRows = false;
            this.dgNewPieces.AllowUserToDeleteRows = false;
            this.dgNewPieces.AllowUserToResizeColumns = false;
            this.dgNewPieces.AllowUserToResizeRows = false;
            this.dgNewPieces.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgNewPieces.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgNewPieces.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgNewPieces.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgNewPieces.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Selected,
            this.AvailablePieces,
            this.DestinationCell,
            this.ColumnStatus});
            this.dgNewPieces.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgNewPieces.Location = new System.Drawing.Point(0, 0);
            this.dgNewPieces.Margin = new System.Windows.Forms.Padding(0);
            this.dgNewPieces.Name = "dgNewPieces";
            this.dgNewPieces.RowHeadersVisible = false;
            this.dgNewPieces.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.dgNewPieces.RowTemplate.Height = 24;
            this.dgNewPieces.Size = new System.Drawing.Size(428, 210);
            this.dgNewPieces.TabIndex = 1;
            this.dgNewPieces.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.DgNewPieces_CellBeginEdit);
            this.dgNewPieces.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.DgNewPieces_CellEndEdit);
            // 
            // Selected
            // 
            this.Selected.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Selected.FalseValue = "false";
            this.Selected.HeaderText = "";
            this.Selected.Name = "Selected";
            this.Selected.TrueValue = "true";
            this.Selected.Width = 30;
            // 
            // AvailablePieces
            // 
            this.AvailablePieces.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.AvailablePieces.HeaderText = "Pieces to Report";
            this.AvailablePieces.Name = "AvailablePieces";
            this.AvailablePieces.ReadOnly = true;
            this.AvailablePieces.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // DestinationCell
            // 
            this.DestinationCell.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.DestinationCell.DefaultCellStyle = dataGridViewCellStyle1;
            this.DestinationCell.HeaderText = "First Destination Cell";
            this.DestinationCell.Image = ((System.Drawing.Image)(resources.GetObject("DestinationCell.Image")));
            this.DestinationCell.ImageValue = ((System.Drawing.Bitmap)(resources.GetObject("DestinationCell.ImageValue")));
            this.DestinationCell.MinimumWidth = 4;
            this.DestinationCell.Name = "DestinationCell";
            this.DestinationCell.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.DestinationCell.Text = null;
            // 
            // ColumnStatus
            // 
            this.ColumnStatus.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.ColumnStatus.HeaderText = "Status";
            this.ColumnStatus.Name = "ColumnStatus";
            this.ColumnStatus.ReadOnly = true;
            this.ColumnStatus.Width = 45;
            // 
            // btnInsertDirectionByRow
            // 
            this.btnInsertDirectionByRow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnInsertDirectionByRow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnInsertDirectionByRow.Image = ((System.Drawing.Image)(resources.GetObject("btnInsertDirectionByRow.Image")));
            this.btnInsertDirectionByRow.Location = new System.Drawing.Point(0, 30);
            this.btnInsertDirectionByRow.Margin = new System.Windows.Forms.Padding(0);
            this.btnInsertDirectionByRow.Name = "btnInsertDirectionByRow";
            this.btnInsertDirectionByRow.Size = new System.Drawing.Size(27, 23);
            this.btnInsertDirectionByRow.TabIndex = 1;
            this.btnInsertDirectionByRow.UseVisualStyleBackColor = true;
            this.btnInsertDirectionByRow.Click += new System.EventHandler(this.BtnInsertDirectionByRow_Click);
            // 
            // btnInsertDirectionByColumn
            // 
            this.btnInsertDirectionByColumn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnInsertDirectionByColumn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnInsertDirectionByColumn.Image = ((System.Drawing.Image)(resources.GetObject("btnInsertDirectionByColumn.Image")));
            this.btnInsertDirectionByColumn.Location = new System.Drawing.Point(0, 0);
            this.btnInsertDirectionByColumn.Margin = new System.Windows.Forms.Padding(0);
            this.btnInsertDirectionByColumn.Name = "btnInsertDirectionByColumn";
            this.btnInsertDirectionByColumn.Size = new System.Drawing.Size(27, 23);
            this.btnInsertDirectionByColumn.TabIndex = 0;
            this.btnInsertDirectionByColumn.UseVisualStyleBackColor = true;
            this.btnInsertDirectionByColumn.Click += new System.EventHandler(this.BtnInsertDirectionByColumn_Click);
            // 
            // btnAddCells
            // 
            this.btnAddCells.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddCells.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddCells.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAddCells.Location = new System.Drawing.Point(295, 0);
            this.btnAddCells.Margin = new System.Windows.Forms.Padding(0);
            this.btnAddCells.Name = "btnAddCells";
            this.btnAddCells.Size = new System.Drawing.Size(80, 23);
            this.btnAddCells.TabIndex = 1;
            this.btnAddCells.Text = "Add Pieces";
            this.btnAddCells.UseVisualStyleBackColor = true;
            this.btnAddCells.Click += new System.EventHandler(this.ConfirmBtn_Click);
            // 
            // LayCloseCancelButtons
            // 
            this.LayCloseCancelButtons.AutoSize = true;
            this.LayCloseCancelButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.LayCloseCancelButtons.Controls.Add(this.btnCancel);
            this.LayCloseCancelButtons.Controls.Add(this.btnClose);
            this.LayCloseCancelButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LayCloseCancelButtons.Location = new System.Drawing.Point(382, 0);
            this.LayCloseCancelButtons.Margin = new System.Windows.Forms.Padding(0);
            this.LayCloseCancelButtons.Name = "LayCloseCancelButtons";
            this.LayCloseCancelButtons.Size = new System.Drawing.Size(80, 23);
            this.LayCloseCancelButtons.TabIndex = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Location = new System.Drawing.Point(0, 0);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.CancelBtn_Click);
            // 
            // btnClose
            // 
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.Location = new System.Drawing.Point(0, 23);
            this.btnClose.Margin = new System.Windows.Forms.Padding(0);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Visible = false;
            this.btnClose.Click += new System.EventHandler(this.CloseBtn_Click);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn1.HeaderText = "Description";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.HeaderText = "InnerObj";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.Visible = false;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.HeaderText = "Available Pieces";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.Width = 130;
            // 
            // textAndImageColumn1
            // 
            textAndImageColumn1_DefaultCellStyle.Padding = new System.Windows.Forms.Padding(200, 0, 0, 0);
            this.textAndImageColumn1.DefaultCellStyle = textAndImageColumn1_DefaultCellStyle;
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
            // LayMain
            // 
            this.LayMain.ColumnCount = 1;
            this.LayMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.LayMain.Controls.Add(this.LaySelectCells, 0, 0);
            this.LayMain.Controls.Add(this.LayWarning, 0, 2);
            this.LayMain.Controls.Add(this.LayBodyName, 0, 4);
            this.LayMain.Controls.Add(this.LayBody, 0, 6);
            this.LayMain.Controls.Add(this.LayButtons, 0, 9);
            this.LayMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LayMain.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LayMain.Location = new System.Drawing.Point(11, 11);
            this.LayMain.Margin = new System.Windows.Forms.Padding(0);
            this.LayMain.Name = "LayMain";
            this.LayMain.RowCount = 10;
            this.LayMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.LayMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 7F));
            this.LayMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.LayMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 7F));
            this.LayMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.LayMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 7F));
            this.LayMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.LayMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 11F));
            this.LayMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.LayMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.LayMain.Size = new System.Drawing.Size(462, 331);
            this.LayMain.TabIndex = 1;
            // 
            // LaySelectCells
            // 
            this.LaySelectCells.ColumnCount = 5;
            this.LaySelectCells.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.LaySelectCells.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.LaySelectCells.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 7F));
            this.LaySelectCells.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.LaySelectCells.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.LaySelectCells.Controls.Add(this.lblSourceCells, 0, 0);
            this.LaySelectCells.Controls.Add(this.tbSelectedCells, 1, 0);
            this.LaySelectCells.Controls.Add(this.btnSelectedCells, 3, 0);
            this.LaySelectCells.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LaySelectCells.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LaySelectCells.Location = new System.Drawing.Point(0, 0);
            this.LaySelectCells.Margin = new System.Windows.Forms.Padding(0);
            this.LaySelectCells.Name = "LaySelectCells";
            this.LaySelectCells.RowCount = 1;
            this.LaySelectCells.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.LaySelectCells.Size = new System.Drawing.Size(462, 23);
            this.LaySelectCells.TabIndex = 0;
            // 
            // LayWarning
            // 
            this.LayWarning.ColumnCount = 4;
            this.LayWarning.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.LayWarning.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.LayWarning.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 7F));
            this.LayWarning.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.LayWarning.Controls.Add(this.lblWarning, 3, 0);
            this.LayWarning.Controls.Add(this.pbWarning, 1, 0);
            this.LayWarning.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LayWarning.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LayWarning.Location = new System.Drawing.Point(0, 30);
            this.LayWarning.Margin = new System.Windows.Forms.Padding(0);
            this.LayWarning.Name = "LayWarning";
            this.LayWarning.RowCount = 1;
            this.LayWarning.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.LayWarning.Size = new System.Drawing.Size(462, 20);
            this.LayWarning.TabIndex = 1;
            // 
            // LayBodyName
            // 
            this.LayBodyName.ColumnCount = 2;
            this.LayBodyName.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 240F));
            this.LayBodyName.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.LayBodyName.Controls.Add(this.lblDestinationCells, 0, 0);
            this.LayBodyName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LayBodyName.Location = new System.Drawing.Point(0, 57);
            this.LayBodyName.Margin = new System.Windows.Forms.Padding(0);
            this.LayBodyName.Name = "LayBodyName";
            this.LayBodyName.RowCount = 1;
            this.LayBodyName.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.LayBodyName.Size = new System.Drawing.Size(462, 23);
            this.LayBodyName.TabIndex = 2;
            // 
            // LayBody
            // 
            this.LayBody.ColumnCount = 3;
            this.LayBody.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.LayBody.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 7F));
            this.LayBody.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.LayBody.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.LayBody.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.LayBody.Controls.Add(this.dgNewPieces, 0, 0);
            this.LayBody.Controls.Add(this.LayCellsOrientation, 2, 0);
            this.LayBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LayBody.Location = new System.Drawing.Point(0, 87);
            this.LayBody.Margin = new System.Windows.Forms.Padding(0);
            this.LayBody.Name = "LayBody";
            this.LayBody.RowCount = 1;
            this.LayBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.LayBody.Size = new System.Drawing.Size(462, 210);
            this.LayBody.TabIndex = 3;
            // 
            // LayCellsOrientation
            // 
            this.LayCellsOrientation.ColumnCount = 1;
            this.LayCellsOrientation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.LayCellsOrientation.Controls.Add(this.btnInsertDirectionByRow, 0, 2);
            this.LayCellsOrientation.Controls.Add(this.btnInsertDirectionByColumn, 0, 0);
            this.LayCellsOrientation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LayCellsOrientation.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LayCellsOrientation.Location = new System.Drawing.Point(435, 0);
            this.LayCellsOrientation.Margin = new System.Windows.Forms.Padding(0);
            this.LayCellsOrientation.Name = "LayCellsOrientation";
            this.LayCellsOrientation.RowCount = 4;
            this.LayCellsOrientation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.LayCellsOrientation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 7F));
            this.LayCellsOrientation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.LayCellsOrientation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.LayCellsOrientation.Size = new System.Drawing.Size(27, 210);
            this.LayCellsOrientation.TabIndex = 2;
            // 
            // LayButtons
            // 
            this.LayButtons.ColumnCount = 4;
            this.LayButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.LayButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.LayButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 7F));
            this.LayButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.LayButtons.Controls.Add(this.LayCloseCancelButtons, 3, 0);
            this.LayButtons.Controls.Add(this.btnAddCells, 1, 0);
            this.LayButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LayButtons.Location = new System.Drawing.Point(0, 308);
            this.LayButtons.Margin = new System.Windows.Forms.Padding(0);
            this.LayButtons.Name = "LayButtons";
            this.LayButtons.RowCount = 1;
            this.LayButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.LayButtons.Size = new System.Drawing.Size(462, 23);
            this.LayButtons.TabIndex = 4;
            // 
            // MultiPieceReportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(484, 353);
            this.Controls.Add(this.LayMain);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MultiPieceReportForm";
            this.Padding = new System.Windows.Forms.Padding(11);
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Add Pieces - Specific Cells";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MultiPieceReportForm_FormClosed);
            this.Load += new System.EventHandler(this.MultiPieceReportForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pbWarning)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgNewPieces)).EndInit();
            this.LayCloseCancelButtons.ResumeLayout(false);
            this.LayMain.ResumeLayout(false);
            this.LaySelectCells.ResumeLayout(false);
            this.LaySelectCells.PerformLayout();
            this.LayWarning.ResumeLayout(false);
            this.LayBodyName.ResumeLayout(false);
            this.LayBody.ResumeLayout(false);
            this.LayCellsOrientation.ResumeLayout(false);
            this.LayButtons.ResumeLayout(false);
            this.LayButtons.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
