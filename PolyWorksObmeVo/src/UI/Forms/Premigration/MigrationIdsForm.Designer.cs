using System.Windows.Forms;

namespace PolyWorksObmeVo.UI.Forms.Premigration
{
    partial class MigrationIdsForm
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
            dgPieces = new DataGridView();
            colPieceId = new DataGridViewTextBoxColumn();
            colPieceName = new DataGridViewComboBoxColumn();
            colProjectName = new DataGridViewTextBoxColumn();
            colSheet = new DataGridViewTextBoxColumn();
            colFirstMatchFormula = new DataGridViewTextBoxColumn();
            colFirstMatchCell = new DataGridViewTextBoxColumn();
            colCellValue = new DataGridViewTextBoxColumn();
            colStatus = new DataGridViewImageColumn();
            lblWarning = new PolyWorksObmeVo.UI.Controls.ImageLabel();
            pbProgress = new ProgressBar();
            flButtons = new FlowLayoutPanel();
            btnCancel = new Button();
            btnConvert = new Button();
            ((System.ComponentModel.ISupportInitialize)dgPieces).BeginInit();
            flButtons.SuspendLayout();
            SuspendLayout();
            // 
            // lblMessage
            // 
            lblMessage.Dock = DockStyle.Top;
            lblMessage.Name = "lblMessage";
            lblMessage.Padding = new Padding(8);
            lblMessage.Size = new System.Drawing.Size(760, 50);
            // 
            // dgPieces
            // 
            dgPieces.AllowUserToAddRows = false;
            dgPieces.AllowUserToDeleteRows = false;
            dgPieces.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgPieces.BackgroundColor = System.Drawing.Color.White;
            dgPieces.Columns.AddRange(new DataGridViewColumn[] { colPieceId, colPieceName, colProjectName, colSheet, colFirstMatchFormula, colFirstMatchCell, colCellValue, colStatus });
            dgPieces.Dock = DockStyle.Fill;
            dgPieces.Name = "dgPieces";
            dgPieces.RowHeadersVisible = false;
            dgPieces.CellClick += new DataGridViewCellEventHandler(DgPieces_CellClick);
            dgPieces.CellValueChanged += new DataGridViewCellEventHandler(DgPieces_CellValueChanged);
            dgPieces.CurrentCellDirtyStateChanged += new System.EventHandler(DgPieces_CurrentCellDirtyStateChanged);
            // 
            // columns
            // 
            colPieceId.Name = "colPieceId";
            colPieceId.ReadOnly = true;
            colPieceName.Name = "colPieceName";
            colProjectName.Name = "colProjectName";
            colProjectName.ReadOnly = true;
            colSheet.Name = "colSheet";
            colSheet.ReadOnly = true;
            colFirstMatchFormula.Name = "colFirstMatchFormula";
            colFirstMatchFormula.ReadOnly = true;
            colFirstMatchCell.Name = "colFirstMatchCell";
            colFirstMatchCell.ReadOnly = true;
            colCellValue.Name = "colCellValue";
            colCellValue.ReadOnly = true;
            colStatus.DefaultCellStyle = new DataGridViewCellStyle { NullValue = null };
            colStatus.Name = "colStatus";
            colStatus.ReadOnly = true;
            // 
            // lblWarning
            // 
            lblWarning.Dock = DockStyle.Bottom;
            lblWarning.Name = "lblWarning";
            // 
            // pbProgress
            // 
            pbProgress.Dock = DockStyle.Bottom;
            pbProgress.Name = "pbProgress";
            pbProgress.Size = new System.Drawing.Size(760, 18);
            pbProgress.Visible = false;
            // 
            // flButtons
            // 
            flButtons.Controls.Add(btnCancel);
            flButtons.Controls.Add(btnConvert);
            flButtons.Dock = DockStyle.Bottom;
            flButtons.FlowDirection = FlowDirection.RightToLeft;
            flButtons.Name = "flButtons";
            flButtons.Size = new System.Drawing.Size(760, 36);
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
            // MigrationIdsForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new System.Drawing.Size(760, 360);
            Controls.Add(dgPieces);
            Controls.Add(lblMessage);
            Controls.Add(lblWarning);
            Controls.Add(pbProgress);
            Controls.Add(flButtons);
            Name = "MigrationIdsForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)dgPieces).EndInit();
            flButtons.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private Label lblMessage;
        private DataGridView dgPieces;
        private DataGridViewTextBoxColumn colPieceId;
        private DataGridViewComboBoxColumn colPieceName;
        private DataGridViewTextBoxColumn colProjectName;
        private DataGridViewTextBoxColumn colSheet;
        private DataGridViewTextBoxColumn colFirstMatchFormula;
        private DataGridViewTextBoxColumn colFirstMatchCell;
        private DataGridViewTextBoxColumn colCellValue;
        private DataGridViewImageColumn colStatus;
        private PolyWorksObmeVo.UI.Controls.ImageLabel lblWarning;
        private ProgressBar pbProgress;
        private FlowLayoutPanel flButtons;
        private Button btnCancel;
        private Button btnConvert;
    }
}
