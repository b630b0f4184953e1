/*
 * Runs a modeless dialog that builds one new report workbook per piece: it summarizes the chosen
 * source sheets and their pieces, lists the destination pieces in an editable grid, and raises
 * events so a controller can react to source changes, confirmation, cancel and close. The grid
 * rows and the source summary are both rebuilt from Model, and edits to check boxes and names are
 * written straight back into Model.DestinationData.Pieces by row index, so row order must match
 * that list. Public render and status methods marshal onto the UI thread, and rendering the source
 * panel must come before the piece grid because grid validation reads the warning label's
 * visibility.
 */
using PolyWorksObmeVo.Controller.Forms;
using PolyWorksObmeVo.Logic.UI.Forms;
using PolyWorksObmeVo.UI.Controls;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PolyWorksObmeVo.Logic.Util;

namespace PolyWorksObmeVo.UI.Forms
{
    [ExcludeFromCodeCoverage]
    public partial class MultiPieceReportWorkbookForm : Form, IMultiPieceReportWorkbooksForm
    {
        /// <summary>
        /// Shared with the controller; its ChoicesData drives the source summary and
        /// DestinationData drives the grid rows.
        /// </summary>
        public ReportMultiPiecesWorkbookData Model { get; set; }
        /// <summary>
        /// Index 0 is the all-sheets choice and 1 the specific-sheets choice, in the order
        /// SetLangModel adds them; -1 means nothing is selected.
        /// </summary>
        public int GetSourceSheetsIndex => cbSourceInfo.SelectedIndex;

        /// <summary>
        /// Custom header check box for the first grid column, created by InitHeaderCheck.
        /// </summary>
        private CheckBoxHeaderCell CheckHeader { get; set; }

        /// <summary>
        /// When false, ValidatePieces leaves the header check state alone; it is cleared while the
        /// header click updates every row.
        /// </summary>
        private bool CheckedInTable { get; set; }

        /// <summary>
        /// Tracks whether the header click handler is attached, so it is added again only after
        /// being removed.
        /// </summary>
        private bool CheckSubscribed { get; set; }

        /// <summary>
        /// These texts stay null until SetLangModel fills them from the language model.
        /// </summary>
        private string WarningSheetNoDataText { get; set; }
        private string WarningNoDataText { get; set; }
        private string WarningManyPiecesText { get; set; }
        private string WarningNotConnectedProjectText { get; set; }
        private string DescriptionNoDataText { get; set; }
        private string DescriptionNoPiecesText { get; set; }
        private string ErrorTooltipText { get; set; }
        /// <summary>
        /// Only created when DrawWarning runs.
        /// </summary>
        private ImageLabel LblWarning { get; set; }
        private string WarningOutOfRangeText { get; set; }

        public event EventHandler OnClickConfirm;

        public event EventHandler OnOpenSourceSelection;

        public event EventHandler OnRestartModel;

        public event EventHandler OnCancel;

        public event EventHandler OnFormClosedEvent;

        #region "Construction"

        /// <summary>
        /// InitHeaderCheck needs the columns created by InitializeComponent, so the order of these
        /// two calls matters.
        /// </summary>
        public MultiPieceReportWorkbookForm(ReportMultiPiecesWorkbookData model)
        {
            InitializeComponent();
            InitHeaderCheck();
            dgNewWorkbooks.Invalidate();
            FormClosed += MultiPieceReportWorkbookForm_FormClosed;

            Model = model;

            // A 1x1 bitmap replaces the image column's default null image, so rows with no status
            // yet show an empty cell instead of a broken-image glyph.
            dgNewWorkbooks.Columns["ColumnStatus"].DefaultCellStyle.NullValue = new Bitmap(1, 1);

            // Restricted-character checks run whenever a cell value changes, separate from
            // CellEndEdit, which stores the name in the model.
            dgNewWorkbooks.CellValueChanged += NewPiecesDg_CellEditEnding;

            // The header handler was attached in InitHeaderCheck, so both flags start true.
            CheckedInTable = true;
            CheckSubscribed = true;
        }

        #endregion

        private void MultiPieceReportWorkbookForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            OnFormClosedEvent?.Invoke(this, null);
        }

        public void SetLangModel(MultiPieceWorkbookLangModel model)
        {
            Text = model.FormTitle;
            lblSourceSheet.Text = model.LblSourceSheet;
            lblNewWorkbooks.Text = model.LblNewWorkbooks;
            btnCreateWorkbooks.Text = model.BtnCreateWorkbooks;
            btnCancel.Text = model.BtnCancel;
            btnClose.Text = model.BtnClose;
            PiecesToReport.HeaderText = model.PiecesToReport;
            dataGridViewTextBoxColumn5.HeaderText = model.PiecesToReport;
            NewSheetNames.HeaderText = model.NewSheetNames;
            ColumnStatus.HeaderText = model.ColumnStatus;
            // The two options are appended in this order, which fixes the 0 = all, 1 = specific
            // meaning used throughout the form.
            cbSourceInfo.Items.Add(model.SourceInfoAll);
            cbSourceInfo.Items.Add(model.SourceInfoSpecific);
            WarningSheetNoDataText = model.WarningSheetNoData;
            WarningNoDataText = model.WarningNoData;
            WarningManyPiecesText = model.WarningManyPieces;
            WarningNotConnectedProjectText = model.WarningNotConnectedProject;
            DescriptionNoDataText = model.DescriptionNoData;
            DescriptionNoPiecesText = model.DescriptionNoPieces;
            ErrorTooltipText = model.ErrorTooltip;
            WarningOutOfRangeText = model.WarningOutOfRange;
            // Going from -1 to 0 raises SelectedIndexChanged, which fires OnRestartModel if a
            // handler is attached.
            cbSourceInfo.SelectedIndex = 0;
            ResizeControls();
        }

        private void ResizeControls()
        {
            // The button only grows, never shrinks: if its text measures 130 px, the width becomes
            // 145, which is more than the designed 120, so it is widened.
            using (Graphics graphics = CreateGraphics())
            {
                int originalWith = btnCreateWorkbooks.Width;
                int lblWidth = (int)graphics.MeasureString(btnCreateWorkbooks.Text, btnCreateWorkbooks.Font).Width + 15;
                if (lblWidth > originalWith)
                {
                    btnCreateWorkbooks.Width = lblWidth;
                }
            }
        }

        public void DrawWarning()
        {
            // Placed in row 3 of tlBody, the auto-sized row below the grid.
            LblWarning = new ImageLabel
            {
                Margin = new Padding(11, 7, 11, 0),
            };

            tlBody.Controls.Add(LblWarning, 0, 3);
            LblWarning.Text = WarningOutOfRangeText;
        }

        /* UI controls methods */
        public void ShowForm()
        {
            // Wrapping the Excel main window handle lets the form be shown modeless with Excel as
            // its owner.
            var window = new NativeWindow();

            window.AssignHandle(ExcelDna.Integration.ExcelDnaUtil.WindowHandle);

            Show(window);
        }

        public void CloseForm()
        {
            // Control.Invoke needs the window handle to exist, and from the UI thread it simply
            // runs the action synchronously.
            this.Invoke(new Action(() => { this.Close(); }));
        }

        public void EnableForm(bool enabledControls)
        {
            this.Enabled = enabledControls;
        }

        public System.Drawing.Point GetFormLocation()
        {
            return Location;
        }

        /// <summary>
        /// The source panel is rendered first because RenderNewPieces_ enables the confirm button
        /// only when lblWarning is hidden.
        /// </summary>
        public void Render()
        {
            this.Invoke(new Action(() =>
            {
                RenderSourceInfoPanel_();
                RenderNewPieces_();
            }));
        }

        public void RenderSourceInfoPanel()
        {
            this.Invoke(new Action(() =>
            {
                RenderSourceInfoPanel_();
            }));
        }

        public void RenderNewPieces()
        {
            this.Invoke(new Action(() =>
            {
                RenderNewPieces_();
            }));
        }

        public List<PolyWorksObmeVo.Logic.Core.IReportSheet> GetSelectedSheets()
        {
            // Mode 0 returns every source sheet, mode 1 only those flagged Selected, and any other
            // index, such as -1, an empty list.
            if (cbSourceInfo.SelectedIndex == 0)
            {
                return Model.ChoicesData.Items.Select(e => e.Sheet).ToList();
            }
            else if (cbSourceInfo.SelectedIndex == 1)
            {
                return Model.ChoicesData.Items.Where(e => e.Selected).Select(e => e.Sheet).ToList();
            }
            return new List<Logic.Core.IReportSheet>();
        }

        public void ShowCloseButton(bool show = true)
        {
            // Unlike Render, UseInvoke only marshals when called off the UI thread.
            UseInvoke(() => { btnClose.Visible = show; });
        }

        public void ShowErrorTooltip(int posX, int posY)
        {
            ttCharactersWarning.RemoveAll();
            // The old tooltip is cleared first so only one balloon is visible, and the coordinates
            // are taken relative to tlBody.
            ttCharactersWarning.Show(ErrorTooltipText, tlBody, posX, posY, 3000); //3000 is the duration before the tooltip disappear
        }

        public void ShowConfirmButton(bool show = true)
        {
            UseInvoke(() => { btnCreateWorkbooks.Visible = show; });
        }

        public void ShowCancelButton(bool show = true)
        {
            UseInvoke(() => { btnCancel.Visible = show; });
        }

        public void EnableConfirmButton(bool enable = true)
        {
            UseInvoke(() => { btnCreateWorkbooks.Enabled = enable; });

        }

        public void SetReportStatus(string pieceName, string status)
        {
            UseInvoke(() => { SetReportStatus_(pieceName, status); });
        }

        /// <summary>
        /// Rows are matched on the Pieces to Report text, and each match gets its status cell
        /// replaced with a text cell showing the status string.
        /// </summary>
        private void SetReportStatus_(string pieceName, string status)
        {
            foreach (DataGridViewRow row in dgNewWorkbooks.Rows)
            {
                if (row.Cells["dataGridViewTextBoxColumn5"].Value.ToString().Equals(pieceName))
                {
                    row.Cells["ColumnStatus"] = new DataGridViewTextBoxCell() { Value = status };
                }
            }
        }

        public void SetReportStatus_ReportName(string reportName, bool isDone)
        {
            UseInvoke(() => { SetReportStatus_ReportName_(reportName, isDone); });
        }

        /// <summary>
        /// Like SetReportStatus_, but the status cell becomes an image cell holding a done or error
        /// icon chosen by isDone.
        /// </summary>
        private void SetReportStatus_ReportName_(string reportName, bool isDone)
        {
            foreach (DataGridViewRow row in dgNewWorkbooks.Rows)
            {
                if (row.Cells["dataGridViewTextBoxColumn5"].Value.ToString().Equals(reportName))
                {
                    Bitmap img = isDone ? Properties.Resources.MeasuredStatus20 : Properties.Resources.Error20;
                    row.Cells["ColumnStatus"] = new DataGridViewImageCell() { Value = img };
                }
            }
        }

        public void ResetFocus()
        {
            cbSourceInfo.Focus();
        }

        public void UpdateSourceIndex(string option)
        {
            // FindStringExact returns -1 when nothing matches, and any index other than 0 makes
            // the combo handler raise OnOpenSourceSelection.
            cbSourceInfo.SelectedIndex = cbSourceInfo.FindStringExact(option);
        }

        public Point GetRestrictedCell(string value)
        {
            try
            {
                // The grid is found through the control tree by name, so renaming or moving any of
                // these three controls makes the cast or lookup fail and the method return (-1,
                // -1).
                var dataGridView = ((TableLayoutPanel)Controls["tlReportWorkbooks"]).Controls["tlBody"].Controls["dgNewWorkbooks"] as DataGridView;
                foreach (DataGridViewRow row in dataGridView.Rows)
                {
                    // Column 2 is NewSheetNames; the point is half a row above the cell's top so a
                    // tooltip shown there sits above the cell.
                    var cell = row.Cells[2];
                    if (cell.Value.ToString() == value)
                    {
                        var pos = dataGridView.GetCellDisplayRectangle(2, row.Index, false);
                        return new Point(pos.Left, pos.Top - pos.Height / 2);
                    }
                }
                return new Point(-1, -1);
            }
            catch (Exception)
            {
                return new Point(-1, -1);
            }
        }


        /// <summary>
        /// Shown when more than one distinct piece base name is found; unlike RenderWarning it
        /// always disables the create button.
        /// </summary>
        private void ShowErrorMsg_()
        {
            pbWarning.Visible = true;
            lblWarning.Text = WarningManyPiecesText;
            lblWarning.Visible = true;
            btnCreateWorkbooks.Enabled = false;
        }

        private void HideErrorMsg_()
        {
            pbWarning.Visible = false;
            lblWarning.Visible = false;
            btnCreateWorkbooks.Enabled = true;
        }

        /// <summary>
        /// Builds a summary such as "S1 (A, B), S2 (C)" from the included sheets, then picks one
        /// warning by precedence: no data, some sheets without data, sheets from another project,
        /// then more than one piece.
        /// </summary>
        private void RenderSourceInfoPanel_()
        {
            var s = string.Empty;
            bool showErrorControlFlag = false;
            var allFormulasPieces = new List<string>();
            var formulasPieces = new List<string>();
            int sheetsCount = 0;
            int totalSelected = 0;
            bool showWarning = false;

            // In all-sheets mode every item counts; in specific mode only Selected ones do, which
            // decides where the ", " separators go.
            totalSelected = Model.ChoicesData.Items.Count;
            if (cbSourceInfo.SelectedIndex == 1)
            {
                totalSelected = 0;
                foreach (var check in Model.ChoicesData.Items)
                {
                    if (check.Selected)
                    {
                        totalSelected++;
                    }
                }
            }

            foreach (var items in Model.ChoicesData.Items)
            {
                // Reset for each sheet so a sheet with two or more distinct base names is flagged
                // on its own, while allFormulasPieces gathers names across every included sheet.
                formulasPieces = new List<string>();
                if (cbSourceInfo.SelectedIndex == 0 || (items.Selected && cbSourceInfo.SelectedIndex == 1))
                {
                    foreach (var piece in items.Pieces)
                    {
                        if (formulasPieces.Find(p => p == piece.BaseName) == null)
                        {
                            formulasPieces.Add(piece.BaseName);
                        }

                        if (allFormulasPieces.Find(p => p == piece.BaseName) == null)
                        {
                            allFormulasPieces.Add(piece.BaseName);
                        }
                    }

                    /* Workaround SetFormulaValue not returning the formulas stored in the sheet (PW Issue) */
                    items.Sheet.GetFormulas();

                    if (formulasPieces.Count > 1)
                    {
                        showErrorControlFlag = true;
                    }

                    var sheetInfo = items.Sheet.Name;
                    sheetInfo += " (";

                    if (items.IsEmptySheet)
                    {
                        sheetInfo += DescriptionNoDataText;
                    }
                    else if (items.Pieces.Count == 0)
                    {
                        sheetInfo += DescriptionNoPiecesText;
                    }
                    else
                    {
                        // A comma follows every piece but the last, and a space precedes every
                        // piece but the first: for pieces A and B, i=0 adds "A,", i=1 adds " B",
                        // giving "A, B".
                        var i = 0;
                        foreach (var piece in items.Pieces)
                        {
                            sheetInfo += ((i == 0 ? "" : " ") + piece.BaseName);
                            if (i <= items.Pieces.Count - 2)
                            {
                                sheetInfo += ",";
                            }
                            i++;
                        }
                    }
                    sheetInfo += ")";

                    // The separator is added after every included sheet except the last; with
                    // totalSelected 2, sheetsCount 0 gets ", " and sheetsCount 1 gets none.
                    if (sheetsCount <= totalSelected - 2)
                    {
                        sheetInfo += ", ";
                    }

                    s += sheetInfo;
                    sheetsCount++;

                    // Once one included sheet matches an entry in DifferentProjectData, the lookup
                    // stops for the remaining sheets.
                    if (Model.DifferentProjectData != null && !showWarning)
                    {
                        showWarning = Model.DifferentProjectData.Exists(x => x.ReportSheetId == items.Sheet.Id);
                    }
                }
            }
            
            SelectedSheetsTextBox.Text = s;

            // A single source that is empty and selected blocks creation; the create button is
            // disabled.
            if (Model.ChoicesData.Items.Count == 1 && Model.ChoicesData.Items[0].IsEmptySheet && Model.ChoicesData.Items[0].Selected)
            {
                RenderWarning(WarningNoDataText);
            }
            else if (Model.ChoicesData.Items.Count > 1 && Model.ChoicesData.Items.FindAll(x => x.Selected).All(x => x.IsEmptySheet))
            {
                RenderWarning(WarningNoDataText);
            }
            else if (Model.ChoicesData.Items.Count > 1 &&
                     Model.ChoicesData.Items.FindAll(x => x.Selected).Exists(x => x.IsEmptySheet) &&
                     Model.ChoicesData.Items.FindAll(x => x.Selected).Exists(x => !x.IsEmptySheet))
            {
                // A mix of empty and non-empty selected sheets only warns; the true argument
                // leaves the create button enabled.
                RenderWarning(WarningSheetNoDataText, true);
            }
            else if (showWarning)
            {
                RenderWarning(WarningNotConnectedProjectText);
            }
            else
            {
                // The cross-sheet piece count is only checked when none of the warnings above
                // apply.
                if (allFormulasPieces.Count > 1)
                {
                    showErrorControlFlag = true;
                }

                if (showErrorControlFlag)
                {
                    ShowErrorMsg_();
                }
                else
                {
                    HideErrorMsg_();
                }
            }
        }

        /// <summary>
        /// Shares the warning icon and label with the piece error; buttonEnabled decides whether
        /// creation is still allowed.
        /// </summary>
        private void RenderWarning(string warning, bool buttonEnabled = false)
        {
            pbWarning.Visible = true;
            lblWarning.Text = warning;
            lblWarning.Visible = true;
            btnCreateWorkbooks.Enabled = buttonEnabled;
        }

        private void RenderNewPieces_()
        {
            var l = new List<bool>();
            var dg = dgNewWorkbooks;
            // Rows are rebuilt from scratch, so each row index matches the index in
            // Model.DestinationData.Pieces that the click and edit handlers write to.
            dg.Rows.Clear();
            var index = 0;

            Graphics graphics = CreateGraphics();

            const int DEFAULT_PADDING = 9; //* Default padding between characters.

            foreach (var piece in Model.DestinationData.Pieces)
            {
                // The values fill the check box, Pieces to Report and New Workbook Name columns;
                // the status column stays null and shows the blank bitmap.
                dg.Rows.Add(piece.Selected, piece.AvailablePiece, piece.Name);

                l.Add(piece.Selected);

                var rowIndex = dg.Rows.Count - 1;
                var cellIndex = dg.Rows[rowIndex].Cells.Count - 1;

                // Each cell's DataGridView is the same grid, so removing the handler before adding
                // it keeps exactly one subscription however many rows are added.
                dg.Rows[rowIndex].Cells[cellIndex].DataGridView.CellMouseClick -= NewPiecesGrid_CellMouseClick;
                dg.Rows[rowIndex].Cells[cellIndex].DataGridView.CellMouseClick += NewPiecesGrid_CellMouseClick;

                dg.Rows[rowIndex].Cells[0].DataGridView.CurrentCellDirtyStateChanged -= NewPiecesGrid_CheckContentChanged;
                dg.Rows[rowIndex].Cells[0].DataGridView.CurrentCellDirtyStateChanged += NewPiecesGrid_CheckContentChanged;

                index++;

                // "Pj" measures ascender plus descender height; with a 15 px text height and
                // PageScale 1 the row becomes 15 + 9 = 24 px.
                dg.Rows[rowIndex].Height = TextRenderer.MeasureText("Pj", dg.Font).Height + (int)Math.Ceiling(DEFAULT_PADDING * graphics.PageScale);

            }

            // Find returns the first true or false when there is none, so this is true when at
            // least one piece is selected; isIndeterminate is true when any piece is unselected.
            var allSelected = Convert.ToBoolean(l.Find(f => f));
            var isIndeterminate = Convert.ToBoolean(l.Any(item => item.Equals(false)));

            ValidatePieces(allSelected, isIndeterminate);

            // With no rows the header is drawn as checked-disabled and its click handler is
            // detached; it is reattached once rows appear.
            if (dgNewWorkbooks.RowCount < 1)
            {
                CheckHeader.ChecHeaderState = CheckType.CheckedDisabled;
                CheckHeader.OnCheckBoxHeaderClick -= CheckHeader_OnCheckBoxHeaderClick;
                CheckSubscribed = false;
            }

            if (dgNewWorkbooks.RowCount > 0 && !CheckSubscribed)
            {
                CheckHeader.OnCheckBoxHeaderClick += CheckHeader_OnCheckBoxHeaderClick;
                CheckSubscribed = true;
            }
        }

        /// <summary>
        /// The button is first set to enabled, then, when enabled, turned off again if a warning is
        /// visible; the header shows checked, indeterminate or unchecked.
        /// </summary>
        private void ValidatePieces(bool enabled, bool isIndeterminate)
        {
            EnableConfirmButton(enabled);

            if (enabled)
                EnableConfirmButton(!lblWarning.Visible);

            if (CheckedInTable)
            {
                if (enabled)
                {
                    if (isIndeterminate)
                    {
                        CheckHeader.ChecHeaderState = CheckType.Indeterminate;
                    }
                    else
                    {
                        CheckHeader.ChecHeaderState = CheckType.Checked;
                    }
                }
                else
                {
                    CheckHeader.ChecHeaderState = CheckType.Unchecked;
                }
                dgNewWorkbooks.Invalidate();
            }
        }

        /// <summary>
        /// Matching is exact and case-sensitive; any other string gives false.
        /// </summary>
        private bool GetRightValue(string value)
        {
            if (value.Equals("true"))
            {
                return true;
            }
            else if (value.Equals("false"))
            {
                return false;
            }
            return false;
        }

        private bool GetRightValue(int value)
        {
            if (value == 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Numeric conversion is tried first, so true or "1" give 1 and null gives 0; values that
        /// cannot be converted fall back to the string comparison.
        /// </summary>
        private bool GetRightValue(object value)
        {
            try
            {
                return GetRightValue(Convert.ToInt32(value));
            }
            catch (Exception)
            {
                return GetRightValue(value.ToString());
            }
        }

        /// <summary>
        /// Passing false locks the source combo, the grid and the select button and detaches the
        /// select and header click handlers; passing true enables them and attaches the select
        /// handler.
        /// </summary>
        public void DisableFormEvents(bool enabledControls = false)
        {
            cbSourceInfo.Enabled = enabledControls;
            dgNewWorkbooks.ReadOnly = !enabledControls;
            btnSelectSource.Enabled = enabledControls;
            if (enabledControls)
            {
                btnSelectSource.Click += SelectSourceButton_Click;
            }
            else
            {
                btnSelectSource.Click -= SelectSourceButton_Click;
                CheckHeader.OnCheckBoxHeaderClick -= CheckHeader_OnCheckBoxHeaderClick;
            }
        }

        public void NewPiecesDg_CellEditEnding(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == dgNewWorkbooks.Columns["NewSheetNames"].Index && e.RowIndex >= 0)
            {
                var value = dgNewWorkbooks.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;

                // Only the flagged name triggers a balloon above the cell; the value itself is
                // kept, and CellEndEdit still stores it in the model.
                if (value != null && PreviewFilterUtil.HasRestrictedValues(value.ToString()))
                {
                    var pos = dgNewWorkbooks.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
                    ShowErrorTooltip(pos.Left, pos.Top - pos.Height / 2); //pos.Height /2 is for showing the tooltip always above the error cell
                }
            }
        }

        private void MultiPieceReportForm_Load(object sender, EventArgs e)
        {
            // A missing model is replaced with an empty one so Render can read its collections.
            Model = Model ?? new ReportMultiPiecesWorkbookData();
            Render();
            if (dgNewWorkbooks.RowCount == 0)
            {
                CheckHeader.ChecHeaderState = CheckType.CheckedDisabled;
                dgNewWorkbooks.Invalidate();
                CheckHeader.OnCheckBoxHeaderClick -= CheckHeader_OnCheckBoxHeaderClick;
                CheckSubscribed = false;
            }
        }

        private void ConfirmBtn_Click(object sender, EventArgs e)
        {
            // Controls are locked before the confirm event is raised, so the selections stay fixed
            // while the controller creates the workbooks.
            DisableFormEvents(false);
            OnClickConfirm?.Invoke(this, e);
        }

        private void NewPiecesGrid_CheckContentChanged(object sender, EventArgs e)
        {
            // Committing the edit first makes each check cell's Value reflect the click that
            // raised this event.
            dgNewWorkbooks.EndEdit();
            var l = new List<bool>();

            foreach (var row in dgNewWorkbooks.Rows)
            {
                var cell = row as DataGridViewRow;
                var check = cell.Cells[0] as DataGridViewCheckBoxCell;
                if (check.IsInEditMode)
                {
                    l.Add(GetRightValue(check.Value));
                }
                else
                {
                    l.Add(GetRightValue(check.Value));
                }
            }
            var allSelected = Convert.ToBoolean(l.Find(f => f));
            var isIndeterminate = Convert.ToBoolean(l.Any(item => item.Equals(false)));

            ValidatePieces(allSelected, isIndeterminate);
        }

        private void SourceInfoCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The all-sheets choice asks for a fresh model; any other index, including -1, opens
            // source selection.
            if (cbSourceInfo.SelectedIndex == 0)
            {
                OnRestartModel?.Invoke(this, e);
            }
            else
            {
                OnOpenSourceSelection?.Invoke(this, e);
            }
        }

        private void NewPiecesGrid_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                var cell = dgNewWorkbooks.Rows[e.RowIndex].Cells[e.ColumnIndex];
                if (cell.GetType() == typeof(DataGridViewCheckBoxCell) && !cell.ReadOnly)
                {
                    // EditedFormattedValue still holds the state before this click is applied, so
                    // the model gets the negated value.
                    var oldCheckedvalue = (bool)((DataGridViewCheckBoxCell)cell).EditedFormattedValue;
                    Model.DestinationData.Pieces[e.RowIndex].Selected = !oldCheckedvalue;
                }
            }
        }

        private void CancelBtn_Click(object sender, EventArgs e)
        {
            OnCancel?.Invoke(sender, e);
        }

        private void SelectSourceButton_Click(object sender, EventArgs e)
        {
            OnOpenSourceSelection?.Invoke(this, e);
        }

        private void UseInvoke(Action f)
        {
            if (InvokeRequired)
            {
                Invoke(f);
            }
            else
            {
                f();
            }
        }

        private void CloseBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void NewPiecesGrid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                var col = dgNewWorkbooks.Columns[e.ColumnIndex];
                var cell = dgNewWorkbooks.Rows[e.RowIndex].Cells[e.ColumnIndex];

                // Only non-null names in the name column are copied into the piece at the same row
                // index.
                if (col.Name == "NewSheetNames" && cell.Value != null)
                {
                    var value = cell.Value.ToString();
                    Model.DestinationData.Pieces[e.RowIndex].Name = value;
                }
            }
        }

        private void CheckHeader_OnCheckBoxHeaderClick(CheckBoxHeaderCellEventArgs e)
        {
            //avoid call when the dataGridView is disabled
            if (!dgNewWorkbooks.ReadOnly || dgNewWorkbooks.RowCount > 0)
            {
                // While every row is set, ValidatePieces updates the confirm button but leaves the
                // header state, which the header click has already set.
                CheckedInTable = false;
                foreach (DataGridViewRow row in dgNewWorkbooks.Rows)
                {
                    row.Cells[0].Value = e.CheckState;
                    Model.DestinationData.Pieces[row.Index].Selected = Convert.ToBoolean(e.CheckState);
                    NewPiecesGrid_CheckContentChanged(row, e);
                }
                CheckedInTable = true;
                // Redraws the cell being edited so it shows the new check value.
                dgNewWorkbooks.RefreshEdit();
            }
        }
        /// <summary>
        /// Replaces the check box column's header with the custom header cell and attaches its
        /// click handler.
        /// </summary>
        private void InitHeaderCheck()
        {
            CheckHeader = new CheckBoxHeaderCell();
            CheckHeader.OnCheckBoxHeaderClick += CheckHeader_OnCheckBoxHeaderClick;
            dataGridViewCheckBoxColumn1.HeaderCell = CheckHeader;
            dataGridViewCheckBoxColumn1.HeaderText = "";
        }
    }
}
