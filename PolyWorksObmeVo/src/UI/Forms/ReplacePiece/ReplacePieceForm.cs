/*
 * A Windows Forms dialog lets the user pick a piece to replace and a piece to report, then start,
 * follow and cancel a replacement run driven by a controller through events. The controller fills
 * the two combo boxes through ShowForm or the Refresh methods, sets texts with SetLangModel, and
 * listens to OnReplace, OnCancel, OnClose and the two index-changed events. Progress and mode
 * switches come back through RenderProgress and the two Render...Mode methods. These run their
 * work through UseInvoke, so they may be called from a worker thread.
 */
using PolyWorksObmeVo.Controller.Forms.ReplacePiece;
using PolyWorksObmeVo.UI.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PolyWorksObmeVo.UI.Forms.ReplacePiece
{
    public class ReplacePieceForm : Form, IReplacePieceForm
    {
        private IContainer components;

        public event EventHandler OnReplace;
        public event EventHandler OnClose;
        public event EventHandler OnCancel;
        /// <summary>
        /// Carries the combo's SelectedIndex, which is a position in the list last passed to
        /// RefreshPiecesToReplace.
        /// </summary>
        public event EventHandler<int> OnPieceToReplaceChanged;
        public event EventHandler<int> OnPieceToReportChanged;

        private Label LblPieceToReplace;
        private ComboBox CBPieceToReplace;
        private TableLayoutPanel LayProgress;
        private Label LblReplacing;
        private Label LblLblPieceToReport;
        private ComboBox CBPieceToReport;
        private ProgressBar PBReplacing;
        private TableLayoutPanel LayButtons;
        private Button BtnReplace;
        private Button BtnClose;
        private Button BtnCancel;
        private FlowLayoutPanel LayCloseCancelButtons;
        private TableLayoutPanel LayMain;
        private TableLayoutPanel LayPieceToReplace;
        private TableLayoutPanel LayPieceToReport;

        /// <summary>
        /// Stays null until DrawWarning creates it.
        /// </summary>
        private ImageLabel LblWarning { get; set; }
        /// <summary>
        /// Filled by SetLangModel and read by DrawWarning, so SetLangModel must run first for the
        /// warning to get its text.
        /// </summary>
        private string WarningOutOfRangeText { get; set; }

        public ReplacePieceForm()
        {
            InitializeComponent();

            CBPieceToReplace.SelectedIndexChanged += CBPieceToReplace_SelectedIndexChanged_1;
            CBPieceToReport.SelectedIndexChanged += CBPieceToReport_SelectedIndexChanged_1;
            FormClosed += ReplacePieceForm_FormClosed;
        }

        public void SetLangModel(ReplacePieceFormLangModel langModel)
        {
            Text = langModel.FormTitle;

            LblPieceToReplace.Text = langModel.LblPieceToReplace;
            LblLblPieceToReport.Text = langModel.LblPieceToReport;
            LblReplacing.Text = langModel.LblReplacing;
            BtnReplace.Text = langModel.BtnReplace;
            BtnClose.Text = langModel.BtnClose;
            BtnCancel.Text = langModel.BtnCancel;
            WarningOutOfRangeText = langModel.WarningOutOfRange;

            // Runs after the texts are set, because it measures the new translated strings.
            ResizeControls();
        }

        private void ResizeControls() {

            using (var g = CreateGraphics())
            {
                //Resize the left column if a label is too wide
                var lbl1Width = LblLblPieceToReport.Width;
                var lbl1Text = LblLblPieceToReport.Text;
                // Only the report label is measured, but the result widens column 0 of both piece
                // layouts so the two combo boxes stay aligned. Example: with the label 100 wide
                // and the text measuring 123.4, neededWidth is 133, so both columns become 133.
                var lbl1FontSize = g.MeasureString(lbl1Text, LblLblPieceToReport.Font);

                //Sometime size is not the same so adding 10 allow to be sure
                var neededWidth = (int)lbl1FontSize.Width + 10;


                if (neededWidth > lbl1Width)
                {
                    var stylesPieceToReplace = LayPieceToReplace.ColumnStyles;
                    var stylesPieceToReport = LayPieceToReport.ColumnStyles;

                    stylesPieceToReplace[0].Width = neededWidth;
                    stylesPieceToReport[0].Width = neededWidth;
                }

                //Resize buttons width if needed
                var neededBtnWidth = BtnReplace.Width;
                var neededBtnText = BtnReplace.Text;
                var neededBtnFontSize = g.MeasureString(neededBtnText, BtnReplace.Font);
                // Example: with BtnReplace 80 wide and its text measuring 90, btnNeededWidth is
                // 105, so column 4 of LayProgress grows by 25, from 167 to 192.
                var btnNeededWidth = (int)neededBtnFontSize.Width + 15;
                if (btnNeededWidth > neededBtnWidth)
                {
                    var lstStyles = LayProgress.ColumnStyles;
                    var currentSize = lstStyles[4].Width;
                    lstStyles[4].Width = currentSize + (btnNeededWidth - neededBtnWidth);
                }
            }
        }

        /// <summary>
        /// Puts the label in row 4 of LayMain, the auto-sized row. Each call adds another label.
        /// </summary>
        public void DrawWarning() {
            LblWarning = new ImageLabel();
            LayMain.Controls.Add(LblWarning, 0, 4);

            // Subscribed before Text is set, so the size change caused by the text already
            // enlarges the form.
            LblWarning.SizeChanged += LblWarning_SizeChanged;
            LblWarning.Text = WarningOutOfRangeText;
        }

        private void LblWarning_SizeChanged(object sender, EventArgs e) {
            // Each size change adds to the form height. A short one-line label adds a fixed 27, a
            // taller one adds 7 plus its height; for example, a height of 40 adds 47.
            if (LblWarning.Height < 20)
            {
                Height += 27;
            }
            else {
                Height += 7 + LblWarning.Height;
            }
        }

        public void ShowForm(List<string> piecesToReplace, List<string> piecesToReport)
        {
            // Both combos are filled before the form is shown. The report list ends with its last
            // item selected, and the replace list with its first.
            RefreshPiecesToReport(piecesToReport);

            //Get Main Excel window to have parent of form
            System.Windows.Forms.NativeWindow window = new System.Windows.Forms.NativeWindow();
            // Wraps Excel's main window handle (from Excel-DNA) so it can act as owner of this
            // modeless form.
            window.AssignHandle(ExcelDna.Integration.ExcelDnaUtil.WindowHandle);

            RefreshPiecesToReplace(piecesToReplace);

            Show(window);
            CenterToParent();
        }

        private void PrepareCombo(ComboBox cb, List<string> pieceNames)
        {
            UseInvoke(() =>
            {
                cb.Items.Clear();
                pieceNames.ForEach(pieceName =>
                {
                    cb.Items.Add(pieceName);
                });

                if (cb.Items.Count > 0)
                {
                    // Selecting an item raises SelectedIndexChanged and so forwards the index to
                    // the controller. An empty list leaves nothing selected.
                    cb.SelectedIndex = cb.Items.Count - 1;
                }
            });

        }

        public void CloseForm()
        {
            UseInvoke(() =>
            {
                Close();
            });
        }

        public void RenderProgress(int i)
        {
            UseInvoke(() =>
            {
                // A ProgressBar throws if the value is outside Minimum..Maximum, which is 0..100
                // unless changed.
                PBReplacing.Value = i;
            });
        }

        private void BtnReplace_Click(object sender, EventArgs e)
        {
            // Controls are locked before OnReplace is raised, so they are already disabled while
            // its handlers run.
            RenderControlsInProcessingMode(true);

            OnReplace?.Invoke(sender, e);
        }

        private void BtnClose_Click(object sender, EventArgs e)
        {
            // CloseForm already marshals through UseInvoke itself.
            UseInvoke(CloseForm);
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // Disabled at once so that a repeated click does not raise OnCancel twice. The
            // Render...Mode methods enable it again.
            BtnCancel.Enabled = false;
            OnCancel?.Invoke(this, null);
        }

        private void CBPieceToReplace_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            OnPieceToReplaceChanged?.Invoke(this, CBPieceToReplace.SelectedIndex);
        }

        private void CBPieceToReport_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            OnPieceToReportChanged?.Invoke(this, CBPieceToReport.SelectedIndex);
        }

        public void RenderControlsInProcessingMode(bool isProcessing)
        {
            UseInvoke(() =>
            {
                // Replace, both combos and Close are enabled exactly when not processing. Cancel,
                // the label and the progress bar are shown exactly when processing.
                BtnReplace.Enabled = !isProcessing;
                CBPieceToReplace.Enabled = BtnReplace.Enabled;
                CBPieceToReport.Enabled = BtnReplace.Enabled;
                BtnClose.Enabled = BtnReplace.Enabled;

                BtnCancel.Visible = isProcessing;
                BtnCancel.Enabled = isProcessing;

                BtnClose.Visible = !BtnCancel.Visible;

                LblReplacing.Visible = BtnCancel.Visible;
                PBReplacing.Visible = BtnCancel.Visible;

                if (!isProcessing)
                {
                    // Leaving processing mode resets the bar, so the next run starts from zero.
                    PBReplacing.Value = 0;
                }
            });
        }

        public void RenderControlsInDoneMode()
        {
            UseInvoke(() =>
            {
                // Final state: Replace, both combos and Close are disabled, and Close is shown in
                // place of the hidden Cancel button.
                BtnReplace.Enabled = false;
                CBPieceToReplace.Enabled = BtnReplace.Enabled;
                CBPieceToReport.Enabled = BtnReplace.Enabled;
                BtnClose.Enabled = BtnReplace.Enabled;

                BtnCancel.Visible = false;
                BtnCancel.Enabled = true;
                BtnCancel.Focus();

                BtnClose.Visible = !BtnCancel.Visible;

                LblReplacing.Visible = false;
                PBReplacing.Visible = false;
            });
        }

        public void RefreshPiecesToReplace(List<string> piecesToReplace)
        {
            UseInvoke(() =>
            {
                PrepareCombo(CBPieceToReplace, piecesToReplace);

                if (CBPieceToReplace.Items.Count > 0)
                {
                    CBPieceToReplace.SelectedIndex = 0;
                }
            });
        }

        public void RefreshPiecesToReport(List<string> piecesToReport)
        {
            PrepareCombo(CBPieceToReport, piecesToReport);
        }

        private void UseInvoke(Action f)
        {
            // Invoke runs the action on the form's UI thread and blocks the caller until it has
            // finished.
            if (InvokeRequired)
            {
                Invoke(f);
                return;
            }

            f();
        }

        private void ReplacePieceForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Raised for every way the form closes, whether through CloseForm, the Close button or
            // the window frame.
            OnClose?.Invoke(this, new EventArgs());
        }

        #region Auto-generated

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
            LblPieceToReplace = new Label();
            LblLblPieceToReport = new Label();
            CBPieceToReplace = new ComboBox();
            CBPieceToReport = new ComboBox();
            LayProgress = new TableLayoutPanel();
            PBReplacing = new ProgressBar();
            LblReplacing = new Label();
            LayButtons = new TableLayoutPanel();
            BtnReplace = new Button();
            LayCloseCancelButtons = new FlowLayoutPanel();
            BtnClose = new Button();
            BtnCancel = new Button();
            LayMain = new TableLayoutPanel();
            LayPieceToReplace = new TableLayoutPanel();
            LayPieceToReport = new TableLayoutPanel();
            LayProgress.SuspendLayout();
            LayButtons.SuspendLayout();
            LayCloseCancelButtons.SuspendLayout();
            LayMain.SuspendLayout();
            LayPieceToReplace.SuspendLayout();
            LayPieceToReport.SuspendLayout();
            SuspendLayout();
            // 
            // LblPieceToReplace
            // 
            LblPieceToReplace.AutoSize = true;
            LblPieceToReplace.Dock = DockStyle.Fill;
            LblPieceToReplace.FlatStyle = FlatStyle.Flat;
            LblPieceToReplace.Location = new System.Drawing.Point(0, 0);
            LblPieceToReplace.Margin = new Padding(0);
            LblPieceToReplace.Name = "LblPieceToReplace";
            LblPieceToReplace.Size = new System.Drawing.Size(100, 23);
            LblPieceToReplace.TabIndex = 0;
            LblPieceToReplace.Text = "Piece to replace:";
            LblPieceToReplace.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // LblLblPieceToReport
            // 
            LblLblPieceToReport.AutoSize = true;
            LblLblPieceToReport.Dock = DockStyle.Fill;
            LblLblPieceToReport.FlatStyle = FlatStyle.Flat;
            LblLblPieceToReport.Location = new System.Drawing.Point(0, 0);
            LblLblPieceToReport.Margin = new Padding(0);
            LblLblPieceToReport.Name = "LblLblPieceToReport";
            LblLblPieceToReport.Size = new System.Drawing.Size(100, 23);
            LblLblPieceToReport.TabIndex = 1;
            LblLblPieceToReport.Text = "Piece to report:";
            LblLblPieceToReport.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // CBPieceToReplace
            // 
            CBPieceToReplace.Dock = DockStyle.Fill;
            CBPieceToReplace.DropDownStyle = ComboBoxStyle.DropDownList;
            CBPieceToReplace.FlatStyle = FlatStyle.Flat;
            CBPieceToReplace.FormattingEnabled = true;
            CBPieceToReplace.Items.AddRange(new object[] { "Piece N", "F6X - Porte HP014 - OF382989 (apres cro)" });
            CBPieceToReplace.Location = new System.Drawing.Point(107, 0);
            CBPieceToReplace.Margin = new Padding(0);
            CBPieceToReplace.Name = "CBPieceToReplace";
            CBPieceToReplace.Size = new System.Drawing.Size(345, 23);
            CBPieceToReplace.TabIndex = 2;
            // 
            // CBPieceToReport
            // 
            CBPieceToReport.Dock = DockStyle.Fill;
            CBPieceToReport.DropDownStyle = ComboBoxStyle.DropDownList;
            CBPieceToReport.FlatStyle = FlatStyle.Flat;
            CBPieceToReport.FormattingEnabled = true;
            CBPieceToReport.Items.AddRange(new object[] { "Piece M" });
            CBPieceToReport.Location = new System.Drawing.Point(107, 0);
            CBPieceToReport.Margin = new Padding(0);
            CBPieceToReport.Name = "CBPieceToReport";
            CBPieceToReport.Size = new System.Drawing.Size(345, 23);
            CBPieceToReport.TabIndex = 3;
            // 
            // LayProgress
            // 
            LayProgress.BackColor = SystemColors.Control;
            LayProgress.ColumnCount = 5;
            LayProgress.ColumnStyles.Add(new ColumnStyle());
            LayProgress.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 7F));
            LayProgress.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            LayProgress.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 11F));
            LayProgress.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 167F));
            LayProgress.Controls.Add(PBReplacing, 2, 0);
            LayProgress.Controls.Add(LblReplacing, 0, 0);
            LayProgress.Controls.Add(LayButtons, 4, 0);
            LayProgress.Dock = DockStyle.Fill;
            LayProgress.Location = new System.Drawing.Point(0, 64);
            LayProgress.Margin = new Padding(0);
            LayProgress.Name = "LayProgress";
            LayProgress.RowCount = 1;
            LayProgress.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            LayProgress.Size = new System.Drawing.Size(452, 23);
            LayProgress.TabIndex = 1;
            // 
            // PBReplacing
            // 
            PBReplacing.Dock = DockStyle.Top;
            PBReplacing.ForeColor = System.Drawing.Color.ForestGreen;
            PBReplacing.Location = new System.Drawing.Point(75, 0);
            PBReplacing.Margin = new Padding(0);
            PBReplacing.Name = "PBReplacing";
            PBReplacing.Size = new System.Drawing.Size(199, 23);
            PBReplacing.Style = ProgressBarStyle.Continuous;
            PBReplacing.TabIndex = 2;
            PBReplacing.Visible = false;
            // 
            // LblReplacing
            // 
            LblReplacing.AutoSize = true;
            LblReplacing.Dock = DockStyle.Fill;
            LblReplacing.FlatStyle = FlatStyle.Flat;
            LblReplacing.Location = new System.Drawing.Point(0, 0);
            LblReplacing.Margin = new Padding(0);
            LblReplacing.Name = "LblReplacing";
            LblReplacing.Size = new System.Drawing.Size(68, 25);
            LblReplacing.TabIndex = 4;
            LblReplacing.Text = "Replacing...";
            LblReplacing.TextAlign = ContentAlignment.MiddleLeft;
            LblReplacing.Visible = false;
            // 
            // LayButtons
            // 
            LayButtons.ColumnCount = 3;
            LayButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            LayButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 7F));
            LayButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 80F));
            LayButtons.Controls.Add(BtnReplace, 0, 0);
            LayButtons.Controls.Add(LayCloseCancelButtons, 2, 0);
            LayButtons.Dock = DockStyle.Fill;
            LayButtons.Location = new System.Drawing.Point(285, 0);
            LayButtons.Margin = new Padding(0);
            LayButtons.Name = "LayButtons";
            LayButtons.RowCount = 1;
            LayButtons.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            LayButtons.Size = new System.Drawing.Size(167, 25);
            LayButtons.TabIndex = 2;
            // 
            // BtnReplace
            // 
            BtnReplace.Dock = DockStyle.Top;
            BtnReplace.FlatStyle = FlatStyle.Flat;
            BtnReplace.Location = new System.Drawing.Point(0, 0);
            BtnReplace.Margin = new Padding(0);
            BtnReplace.Name = "BtnReplace";
            BtnReplace.Size = new System.Drawing.Size(80, 23);
            BtnReplace.TabIndex = 0;
            BtnReplace.Text = "Replace";
            BtnReplace.UseVisualStyleBackColor = true;
            BtnReplace.Click += BtnReplace_Click;
            // 
            // LayCloseCancelButtons
            // 
            LayCloseCancelButtons.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            LayCloseCancelButtons.Controls.Add(BtnClose);
            LayCloseCancelButtons.Controls.Add(BtnCancel);
            LayCloseCancelButtons.Dock = DockStyle.Fill;
            LayCloseCancelButtons.Location = new System.Drawing.Point(87, 0);
            LayCloseCancelButtons.Margin = new Padding(0);
            LayCloseCancelButtons.Name = "LayCloseCancelButtons";
            LayCloseCancelButtons.Size = new System.Drawing.Size(80, 25);
            LayCloseCancelButtons.TabIndex = 4;
            // 
            // BtnClose
            // 
            BtnClose.FlatStyle = FlatStyle.Flat;
            BtnClose.Location = new System.Drawing.Point(0, 0);
            BtnClose.Margin = new Padding(0);
            BtnClose.Name = "BtnClose";
            BtnClose.Size = new System.Drawing.Size(80, 23);
            BtnClose.TabIndex = 1;
            BtnClose.Text = "Close";
            BtnClose.UseVisualStyleBackColor = true;
            BtnClose.Click += BtnClose_Click;
            // 
            // BtnCancel
            // 
            BtnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            BtnCancel.FlatStyle = FlatStyle.Flat;
            BtnCancel.Location = new System.Drawing.Point(0, 23);
            BtnCancel.Margin = new Padding(0);
            BtnCancel.Name = "BtnCancel";
            BtnCancel.Size = new System.Drawing.Size(80, 23);
            BtnCancel.TabIndex = 2;
            BtnCancel.Text = "Cancel";
            BtnCancel.UseVisualStyleBackColor = true;
            BtnCancel.Visible = false;
            BtnCancel.Click += BtnCancel_Click;
            // 
            // LayMain
            // 
            LayMain.ColumnCount = 1;
            LayMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            LayMain.Controls.Add(LayPieceToReplace, 0, 0);
            LayMain.Controls.Add(LayPieceToReport, 0, 2);
            LayMain.Controls.Add(LayProgress, 0, 5);
            LayMain.Dock = DockStyle.Fill;
            LayMain.Location = new System.Drawing.Point(11, 11);
            LayMain.Margin = new Padding(0);
            LayMain.Name = "LayMain";
            LayMain.RowCount = 6;
            LayMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            LayMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 7F));
            LayMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
            LayMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 11F));
            LayMain.RowStyles.Add(new RowStyle());
            LayMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
            LayMain.Size = new System.Drawing.Size(452, 87);
            LayMain.TabIndex = 2;
            // 
            // LayPieceToReplace
            // 
            LayPieceToReplace.ColumnCount = 3;
            LayPieceToReplace.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
            LayPieceToReplace.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 7F));
            LayPieceToReplace.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            LayPieceToReplace.Controls.Add(LblPieceToReplace, 0, 0);
            LayPieceToReplace.Controls.Add(CBPieceToReplace, 2, 0);
            LayPieceToReplace.Dock = DockStyle.Fill;
            LayPieceToReplace.Location = new System.Drawing.Point(0, 0);
            LayPieceToReplace.Margin = new Padding(0);
            LayPieceToReplace.Name = "LayPieceToReplace";
            LayPieceToReplace.RowCount = 1;
            LayPieceToReplace.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
            LayPieceToReplace.Size = new System.Drawing.Size(452, 23);
            LayPieceToReplace.TabIndex = 0;
            // 
            // LayPieceToReport
            // 
            LayPieceToReport.ColumnCount = 3;
            LayPieceToReport.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
            LayPieceToReport.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 7F));
            LayPieceToReport.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            LayPieceToReport.Controls.Add(CBPieceToReport, 2, 0);
            LayPieceToReport.Controls.Add(LblLblPieceToReport, 0, 0);
            LayPieceToReport.Dock = DockStyle.Fill;
            LayPieceToReport.Location = new System.Drawing.Point(0, 30);
            LayPieceToReport.Margin = new Padding(0);
            LayPieceToReport.Name = "LayPieceToReport";
            LayPieceToReport.RowCount = 1;
            LayPieceToReport.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
            LayPieceToReport.Size = new System.Drawing.Size(452, 23);
            LayPieceToReport.TabIndex = 1;
            // 
            // ReplacePieceForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = SystemColors.Control;
            ClientSize = new System.Drawing.Size(474, 109);
            Controls.Add(LayMain);
            Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Margin = new Padding(2);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ReplacePieceForm";
            Padding = new Padding(11);
            ShowIcon = false;
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Replace a Piece";
            LayProgress.ResumeLayout(false);
            LayProgress.PerformLayout();
            LayButtons.ResumeLayout(false);
            LayCloseCancelButtons.ResumeLayout(false);
            LayMain.ResumeLayout(false);
            LayPieceToReplace.ResumeLayout(false);
            LayPieceToReplace.PerformLayout();
            LayPieceToReport.ResumeLayout(false);
            LayPieceToReport.PerformLayout();
            ResumeLayout(false);

        }

        #endregion
        #endregion
    }
}
