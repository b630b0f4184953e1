/*
 * Runs a modeless dialog where the user picks a source sheet and chooses which pieces get their
 * own new report sheet, with an editable name per piece. The shared model holds the source-sheet
 * choices and the destination pieces; the Render methods draw it, and grid and combo handlers
 * write the user's changes back into it by row or item index. Confirm, cancel, sheet change and
 * close are raised as events, and progress comes back through the status-setting methods. Public
 * methods called from other threads go through Invoke or UseInvoke. A custom header checkbox
 * reflects and drives the per-row selection.
 */
using PolyWorksObmeVo.Controller.Forms;
using PolyWorksObmeVo.Logic.UI.Forms;
using PolyWorksObmeVo.Logic.Util;
using Log = PolyWorksObmeVo.Util.Log;
using PolyWorksObmeVo.UI.Controls;
using PolyWorksObmeVo.Util;
using PWInspector.Common.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PolyWorksObmeVo.UI.Forms
{
    [ExcludeFromCodeCoverage]
    public partial class MultiPieceReportSheetsForm : Form, IMultiPieceReportSheetsForm
    {
        /// <summary>
        /// Shared state: ChoicesData feeds the source combo and DestinationData feeds the grid, and
        /// grid row i always maps to DestinationData.Pieces[i].
        /// </summary>
        public ReportMultiPiecesSheetsData Model { get; set; }
        /// <summary>
        /// Custom header cell of the Selected column; its state is recomputed in ValidatePieces and
        /// its click handler is attached or detached as the grid is locked or emptied.
        /// </summary>
        CheckBoxHeaderCell CheckHeader { get; set; }
        /// <summary>
        /// While false, ValidatePieces leaves the header state alone; the header click handler
        /// clears it during its own bulk update so per-row validation cannot overwrite the state
        /// the user just clicked.
        /// </summary>
        bool CheckedInTable { get; set; }

        /// <summary>
        /// Localized texts filled by SetLangModel; they stay null until it is called, so warnings
        /// shown earlier have no text.
        /// </summary>
        string WarningNameModifiedText { get; set; }
        string WarningNoDataText { get; set; }
        string WarningManyPiecesText { get; set; }
        string WarningNotConnectedProjectText { get; set; }
        string DescriptionNoDataText { get; set; }
        string DescriptionNoPiecesText { get; set; }
        string ErrorTooltipText { get; set; }
        /// <summary>
        /// Label created by DrawWarning; each call creates a new one and replaces this reference.
        /// </summary>
        ImageLabel LblWarning { get; set; }
        string WarningOutOfRangeText { get; set; }

        public MultiPieceReportSheetsForm(ReportMultiPiecesSheetsData model)
        {
            // InitializeComponent must run before InitHeaderCheck, because that method replaces
            // the header cell of the Selected column created here.
            InitializeComponent();
            InitHeaderCheck();
            Model = model;

            // Rows are added with no status value, so a 1x1 bitmap is shown instead of the image
            // column's default placeholder until a status is set.
            this.dgNewSheets.Columns["ColumnStatus"].DefaultCellStyle.NullValue = new Bitmap(1, 1);
            // Fires on every committed cell value change, not only at end of edit, so an invalid
            // name shows its tooltip as soon as the value lands.
            this.dgNewSheets.CellValueChanged += NewPiecesDg_CellEditEnding;
            CheckedInTable = true;
        }

        public void SetLangModel(MultiPieceSheetLangModel model)
        {
            this.Text = model.FormTitle;
            lblSourceSheet.Text = model.LblSourceSheet;
            lblNewSheets.Text = model.LblNewSheets;
            btnAddSheets.Text = model.BtnAddSheets;
            btnCancel.Text = model.BtnCancel;
            btnClose.Text = model.BtnClose;
            PiecesToReport.HeaderText = model.PiecesToReport;
            NewSheetNames.HeaderText = model.NewSheetNames;
            ColumnStatus.HeaderText = model.ColumnStatus;
            WarningNameModifiedText = model.WarningNameModified;
            WarningNoDataText = model.WarningNoData;
            WarningManyPiecesText = model.WarningManyPieces;
            WarningNotConnectedProjectText = model.WarningNotConnectedProject;
            DescriptionNoDataText = model.DescriptionNoData;
            DescriptionNoPiecesText = model.DescriptionNoPieces;
            ErrorTooltipText = model.ErrorTooltip;
            WarningOutOfRangeText = model.WarningOutOfRange;
            // Runs after the texts are set, because the button width depends on the localized
            // caption.
            ResizeControls();
        }
        void ResizeControls()
        {
            using (Graphics graphic = this.CreateGraphics())
            {
                float widthTextBox = btnAddSheets.Width;
                // Only widens, never shrinks: with a width of 80 and a caption measuring 90, the
                // button becomes 105; a caption measuring 50 leaves it at 80.
                int widthTextBoxMeasure = (int)graphic.MeasureString(btnAddSheets.Text, btnAddSheets.Font).Width + 15; //Add 15px as padding

                if (widthTextBoxMeasure > widthTextBox)
                {
                    btnAddSheets.Width = widthTextBoxMeasure;
                }
            }
        }

        public void DrawWarning()
        {
            LblWarning = new ImageLabel();
            LblWarning.Margin = new Padding(11, 7, 11, 0);
            // Row 3 of tlBody is the auto-sized row below the grid, so the label takes space only
            // once added.
            tlBody.Controls.Add(LblWarning, 0, 3);

            LblWarning.Text = WarningOutOfRangeText;
        }

        public void ShowWarning(string warning)
        {
        }

        public void ShowForm()
        {
            NativeWindow win32Window = new NativeWindow();
            // Parents the dialog to the Excel main window so it stays above it while Show keeps it
            // modeless.
            win32Window.AssignHandle(ExcelDna.Integration.ExcelDnaUtil.WindowHandle);
            this.Show(win32Window);
        }

        public void CloseForm()
        {
            // Invoke needs a created handle, so this is only usable after the form is shown.
            Invoke(new Action(() => CloseForm_()));
        }

        public void Render()
        {
            // Order matters: the combo render sets ChoicesData.SelectedIndex, which the warning
            // render reads, and the grid render then recomputes the confirm button state over the
            // one the warning set.
            Invoke(new Action(() =>
            {
                RenderSourceInfoPanel_();
                RenderSourceComboWarning();
                RenderNewPieces_();
            }));
        }

        public void RenderNewPieces() => Invoke(new Action(() => RenderNewPieces_()));

        /// <summary>
        /// These toggles go through UseInvoke, so they work from the UI thread or any other thread.
        /// </summary>
        public void ShowCloseButton(bool show = true) => UseInvoke(() => btnClose.Visible = show);

        public void ShowConfirmButton(bool show = true) => UseInvoke(() => btnAddSheets.Visible = show);

        public void ShowCancelButton(bool show = true) => UseInvoke(() => btnCancel.Visible = show);

        public void EnableConfirmButton(bool enable = true) => UseInvoke(() => btnAddSheets.Enabled = enable);

        public void SetReportStatus(string pieceName, string status)
        {
            UseInvoke(() => SetReportStatus_(pieceName, status));
        }
        private void SetReportStatus_(string pieceName, string status)
        {
            // Every row whose piece text equals the name is updated, so duplicate piece names all
            // get the same status.
            foreach (DataGridViewRow row in this.dgNewSheets.Rows)
            {
                if (row.Cells["PiecesToReport"].Value.ToString().Equals(pieceName))
                {
                    Log.LogEntry(LoggingLevelType.Audit, "Piece found " + pieceName + " status: " + status);

                    // The image cell is swapped for a text cell so a plain status string can be
                    // shown in the image column.
                    row.Cells["ColumnStatus"] = new DataGridViewTextBoxCell { Value = status };
                }
            }
        }


        public void SetReportStatus_ReportName(string reportName, bool isDone)
        {
            UseInvoke(() => SetReportStatus_ReportName_(reportName, isDone));
        }

        private void SetReportStatus_ReportName_(string reportName, bool isDone)
        {
            foreach (DataGridViewRow row in this.dgNewSheets.Rows)
            {
                if (row.Cells["PiecesToReport"].Value.ToString().Equals(reportName))
                {
                    string status = isDone ? "Done" : "Error";
                    Log.LogEntry(LoggingLevelType.Audit, "Piece found " + reportName + " status: " + status);


                    // Success and failure each map to one icon from the resources; the logged word
                    // is only for the audit log.
                    var image = isDone ? Properties.Resources.MeasuredStatus20 : Properties.Resources.Error20;

                    row.Cells["ColumnStatus"] = new DataGridViewImageCell { Value = image };
                }
            }
        }


        public void ShowErrorTooltip(int posX, int posY)/*Show error description*/
        {
            // Clearing first keeps only one balloon on screen; the new one hides after 3000 ms.
            ttCharactersWarning.RemoveAll();
            ttCharactersWarning.Show(ErrorTooltipText, tlBody, posX, posY, 3000);
        }

        public void NewPiecesDg_CellEditEnding(object sender, DataGridViewCellEventArgs e)
        {
            // Only the name column is checked; a negative row index comes from header changes and
            // is skipped.
            if (e.ColumnIndex == this.dgNewSheets.Columns["NewSheetNames"].Index && e.RowIndex >= 0)
            {
                object cellValue = this.dgNewSheets.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;

                if (cellValue != null && PreviewFilterUtil.HasRestrictedValues(cellValue.ToString()))
                {
                    Rectangle rectangleRowPos = dgNewSheets.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
                    // The tooltip is raised half a cell above the cell top: a cell at top 48 with
                    // height 24 puts it at 36.
                    this.ShowErrorTooltip(rectangleRowPos.Left, rectangleRowPos.Top - (rectangleRowPos.Height / 2));
                }
            }
        }

        public Point GetRestrictedCell(string value)
        {
            try
            {
                // The grid is found by walking control names, so renaming any of these containers
                // makes the lookup fail and return (-1, -1).
                DataGridView grid = (DataGridView)this.Controls["tlReportSheets"].Controls["tlBody"].Controls["dgNewSheets"];
                foreach (DataGridViewRow row in grid.Rows)
                {
                    // Column 2 is NewSheetNames; the first row whose name equals the value wins. A
                    // row with a null name throws, which is caught below.
                    if (row.Cells[2].Value.ToString() == value)
                    {
                        Rectangle rectangleRowPos = grid.GetCellDisplayRectangle(2, row.Index, false);
                        return new Point(rectangleRowPos.Left, rectangleRowPos.Top - (rectangleRowPos.Height / 2));
                    }
                }
                return new Point(-1, -1);
            }
            catch (Exception)
            {
                return new Point(-1, -1);
            }
        }

        public void DisableFormEvents(bool enabledControls = false)
        {
            cbSources.Enabled = enabledControls;
            dgNewSheets.ReadOnly = !enabledControls;
            // This detaches the header click so the select-all box can't change the selection
            // while the grid is read-only, and attaches it once again when editing resumes.
            CheckHeader.OnCheckBoxHeaderClick -= new CheckBoxHeaderClickHandler(CheckHeader_OnCheckBoxHeaderClick);
            // Removing an unattached handler does nothing, so detaching first and then attaching
            // keeps at most one subscription however often this is called.
            if (enabledControls)
            {
                CheckHeader.OnCheckBoxHeaderClick += new CheckBoxHeaderClickHandler(CheckHeader_OnCheckBoxHeaderClick);
            }
        }

        public void SetNewDestinationPieceData(NewPiecesData newData)
        {
            // Replaces the whole destination list and redraws the grid, so unsaved edits in the
            // old rows are dropped.
            Model.DestinationData = newData;
            RenderNewPieces();
        }

        /// <summary>
        /// Invoke runs the action synchronously on the UI thread, blocking the caller until it
        /// finishes.
        /// </summary>
        public void QueueOperation(System.Action action) => Invoke(action);

        /// <summary>
        /// Touches controls directly, so it must be called on the UI thread. The rename warning is
        /// non-blocking, which is why confirm stays enabled.
        /// </summary>
        public void SetWindowStateRenamedSheets()
        {
            pbWarning.Visible = true;
            lblWarning.Text = WarningNameModifiedText;
            lblWarning.Visible = true;
            btnAddSheets.Enabled = true;
        }


        #region DrawMethods
        private void CloseForm_()
        {
            Close();
        }

        private void RenderSourceInfoPanel_()
        {
            ComboBox cb = this.cbSources;
            cb.Items.Clear();
            foreach (var pieceBySheet in Model.ChoicesData.Items)
            {
                // Builds display text such as "S1 (P1, P2)": the first piece is added bare, later
                // ones with a leading space, with a comma after each but the last.
                string sheetName = pieceBySheet.Sheet.Name;
                sheetName += " (";
                int inextPiece = 0;
                // An empty sheet is tested before the piece count, so it shows the no-data text
                // even when its piece list is also empty.
                if (pieceBySheet.IsEmptySheet)
                {
                    sheetName += DescriptionNoDataText;
                }
                else if (pieceBySheet.Pieces.Count == 0)
                {
                    sheetName += DescriptionNoPiecesText;
                }
                else
                {
                    foreach (var piece in pieceBySheet.Pieces)
                    {
                        sheetName += (inextPiece != 0 ? " " + piece.BaseName : piece.BaseName ?? "");
                        if (inextPiece != pieceBySheet.Pieces.Count - 1)
                        {
                            sheetName += ",";
                        }
                        inextPiece++;
                    }
                }

                sheetName += ")";

                cb.Items.Add(sheetName);
            }

            // Selects the first item whose text contains the active sheet name anywhere, including
            // inside piece names. Items checked before the match reset the index to 0, so with no
            // match it ends at 0; with no items nothing is selected.
            foreach (var item in cb.Items)
            {
                if (item.ToString().Contains(Model.ChoicesData.ActiveSheet))
                {
                    cb.SelectedIndex = cb.Items.IndexOf(item);
                    Model.ChoicesData.SelectedIndex = cb.SelectedIndex;
                    break;
                }
                else
                {
                    cb.SelectedIndex = 0;
                    Model.ChoicesData.SelectedIndex = cb.SelectedIndex;
                }
            }
        }

        private void RenderNewPieces_()
        {
            List<bool> bools = new List<bool>();

            DataGridView grid = this.dgNewSheets;
            // Rows are rebuilt from the model each time, in Pieces order, which keeps row index
            // and piece index aligned.
            grid.Rows.Clear();
            var g = this.CreateGraphics();
            foreach (var piece in Model.DestinationData.Pieces)
            {
                // Only the first three columns get values; the status column stays null and shows
                // the 1x1 placeholder.
                grid.Rows.Add(new object[] { piece.Selected, piece.AvailablePiece, piece.Name });
                bools.Add(piece.Selected);
                var rowNumber = grid.Rows.Count - 1;
                var posDelete = grid.Rows[rowNumber].Cells.Count - 1;
                // The cell's DataGridView is the grid itself, so these handlers are grid-wide;
                // removing before adding keeps one subscription no matter how many rows or
                // renders.
                grid.Rows[rowNumber].Cells[posDelete].DataGridView.CellMouseClick -= NewPiecesGrid_CellMouseClick;
                grid.Rows[rowNumber].Cells[posDelete].DataGridView.CellMouseClick += NewPiecesGrid_CellMouseClick;
                grid.Rows[rowNumber].Cells[0].DataGridView.CurrentCellDirtyStateChanged -= new EventHandler(NewPiecesGrid_CheckContentChanged);
                grid.Rows[rowNumber].Cells[0].DataGridView.CurrentCellDirtyStateChanged += new EventHandler(NewPiecesGrid_CheckContentChanged);
                // The height of "Pj" covers ascenders and descenders, and 9 × PageScale adds
                // padding: a 15-px text height at scale 1 gives 24-px rows.
                grid.Rows[rowNumber].Height = TextRenderer.MeasureText("Pj", grid.Font).Height + (int)Math.Ceiling(9 * g.PageScale);
            }

            // Find returns the first true or false when none exists, so this means "any piece
            // selected"; the next line means "any piece unselected".
            bool first = Convert.ToBoolean(bools.Find(f => f == true));
            bool second = Convert.ToBoolean(bools.Any(item => item.Equals(false)));//False

            ValidatePieces(first, second);
            // An empty grid has nothing to toggle, so the header is shown checked-disabled and its
            // click handler removed.
            if (dgNewSheets.RowCount < 1)
            {
                CheckHeader.ChecHeaderState = CheckType.CheckedDisabled;
                CheckHeader.OnCheckBoxHeaderClick -= new CheckBoxHeaderClickHandler(CheckHeader_OnCheckBoxHeaderClick);
            }
            else
            {
                CheckHeader.OnCheckBoxHeaderClick -= new CheckBoxHeaderClickHandler(CheckHeader_OnCheckBoxHeaderClick);
                CheckHeader.OnCheckBoxHeaderClick += new CheckBoxHeaderClickHandler(CheckHeader_OnCheckBoxHeaderClick);
            }
        }

        private void RenderSourceComboWarning()
        {
            int selectedWindow = Model.ChoicesData.SelectedIndex;
            // An index outside the items leaves the warning and button state as they were.
            if (selectedWindow >= 0 && selectedWindow < Model.ChoicesData.Items.Count)
            {
                var sourceInfoSelected = Model.ChoicesData.Items[selectedWindow];
                ReportMultiPiecesWarnings warnings = Model.GetCurrentWarnings();
                bool isWarning = (warnings.EmptySheetWarning || warnings.MultiplePiecesInSheetWarning || warnings.RenamedSheetsWarnings || warnings.DiffentProjectWarning);

                cbSources.Enabled = true;

                if (isWarning)
                {
                    pbWarning.Visible = true;
                    lblWarning.Visible = true;
                    lblWarning.Text = GetWarningString(warnings);

                    // The rename warning is shown but still lets the user confirm; the other three
                    // block confirmation.
                    if (warnings.EmptySheetWarning || warnings.MultiplePiecesInSheetWarning || warnings.DiffentProjectWarning)
                    {
                        btnAddSheets.Enabled = false;
                    }
                    else
                    {
                        btnAddSheets.Enabled = true;
                    }
                }
                else
                {
                    lblWarning.Visible = false;
                    pbWarning.Visible = false;
                    btnAddSheets.Enabled = true;
                }
            }
            else
            {
                return;
            }
        }

        private string GetWarningString(ReportMultiPiecesWarnings warnings)
        {
            string warningString = string.Empty;

            // Only one message is shown, in this priority: empty sheet, many pieces, different
            // project, renamed sheets. With no flag set the result is empty.
            if (warnings.EmptySheetWarning)
            {
                warningString = WarningNoDataText;
            }
            else if (warnings.MultiplePiecesInSheetWarning)
            {
                warningString = WarningManyPiecesText;
            }
            else if (warnings.DiffentProjectWarning)
            {
                warningString = WarningNotConnectedProjectText;
            } else if (warnings.RenamedSheetsWarnings) {
                warningString = WarningNameModifiedText;
            }

            return warningString;
        }

        private void UseInvoke(Action f)
        {
            // Runs the action directly when already on the UI thread and marshals it otherwise;
            // unlike bare Invoke, this also works before the handle exists if called on the UI
            // thread.
            if (InvokeRequired)
            {
                Invoke(f);
            }
            else
            {
                f();
            }
        }
        #endregion DrawMethods

        #region EventMethods

        private void MultiPieceReportForm_Load(object sender, EventArgs e)
        {
            // A missing model is replaced by an empty one so the render methods have data to read.
            Model = Model ?? new ReportMultiPiecesSheetsData();
            this.Render();
            if (dgNewSheets.RowCount == 0)
            {
                CheckHeader.ChecHeaderState = CheckType.CheckedDisabled;
                dgNewSheets.Invalidate();
                CheckHeader.OnCheckBoxHeaderClick -= new CheckBoxHeaderClickHandler(CheckHeader_OnCheckBoxHeaderClick);
            }
        }

        private void ConfirmBtn_Click(object sender, EventArgs e)
        {
            // Locks the combo, the grid and the header checkbox before raising the event, so
            // selections and names cannot change while sheets are added; they stay locked until
            // DisableFormEvents(true) is called.
            DisableFormEvents(false);
            OnClickConfirm?.Invoke(sender: this, e);
        }

        private void NewPiecesGrid_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridView dataGridView = dgNewSheets;
            var point = e.Location;
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                var clickedCell = dgNewSheets.Rows[e.RowIndex].Cells[e.ColumnIndex];

                // Only checkbox cells update the model; the row index guard above skips header
                // clicks.
                if (clickedCell.GetType() == typeof(DataGridViewCheckBoxCell))
                {
                    bool oldValue = (bool)((DataGridViewCheckBoxCell)clickedCell).EditedFormattedValue;
                    // Stores the inverse of the value the cell held when the click arrived into
                    // the piece at the same index as the row.
                    Model.DestinationData.Pieces[e.RowIndex].Selected = !oldValue;
                }
            }
        }

        public event EventHandler OnClickConfirm;

        private void CancelBtn_Click(object sender, EventArgs e)
        {
            // Only raises the event; closing is left to whoever handles it.
            OnCancel?.Invoke(sender, e);
        }

        private void CloseBtn_Click(object sender, EventArgs e)
        {
            // Closing raises FormClosed, which in turn raises OnClosedForm.
            this.Close();
        }
        public event EventHandler OnSelectedSheetChanged;
        public event EventHandler OnCancel;
        public event EventHandler OnClosedForm;

        private void NewPiecesGrid_CellEndEdit_1(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                int rowIndex = e.RowIndex;
                int columnIndex = e.ColumnIndex;

                if (columnIndex < 0 || rowIndex < 0)
                {
                    return;
                }
                if (dgNewSheets.Columns[columnIndex].Name == "NewSheetNames")
                {
                    // Copies the edited name into the piece at the same index; a null cell value
                    // throws here and is only logged.
                    string cellValue = dgNewSheets.Rows[rowIndex].Cells[columnIndex].Value.ToString();
                    Model.DestinationData.Pieces[rowIndex].Name = cellValue;
                }
            }
            catch (System.Exception ex)
            {
                Log.LogEntry(ex);
            }
        }

        private void CheckHeader_OnCheckBoxHeaderClick(CheckBoxHeaderCellEventArgs e)
        {
            // Acts when the grid is editable or has rows.
            if (!dgNewSheets.ReadOnly || dgNewSheets.RowCount > 0)
            {
                CheckedInTable = false;
                foreach (DataGridViewRow row in dgNewSheets.Rows)
                {
                    // Each row's check box and model piece get the header's state, and the per-row
                    // validation keeps the confirm button in step.
                    row.Cells[0].Value = e.CheckState;
                    Model.DestinationData.Pieces[row.Index].Selected = Convert.ToBoolean(e.CheckState);
                    NewPiecesGrid_CheckContentChanged(row, e);
                }
                CheckedInTable = true;
                // Refreshes the cell in edit mode so it shows the new value instead of its pending
                // edit.
                dgNewSheets.RefreshEdit();
            }
        }

        private void SourceInfoCombo_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;
            try
            {

                // The model is updated before the event is raised so listeners see the new index;
                // warnings and selection are then revalidated for the sheet now chosen.
                if (Model.ChoicesData.Items[comboBox.SelectedIndex] != null)
                {
                    Model.ChoicesData.SelectedIndex = comboBox.SelectedIndex;
                    OnSelectedSheetChanged?.Invoke(this, null);
                    RenderSourceComboWarning();
                    ValidateCheckedPieces();
                }
            }
            catch (Exception)
            {
            }
        }

        private void NewPiecesGrid_CheckContentChanged(object sender, EventArgs e)
        {
            ValidateCheckedPieces();
        }

        private void ValidateCheckedPieces()
        {
            // Commits a pending checkbox edit so cell.Value holds the latest state before it is
            // read.
            this.dgNewSheets.EndEdit();
            List<bool> bools = new List<bool>();

            foreach (var x in dgNewSheets.Rows)
            {
                var cell = ((DataGridViewRow)x).Cells[0] as DataGridViewCheckBoxCell;

                if (cell.IsInEditMode)
                {
                    bools.Add(GetRightValue(cell.Value));
                }
                else
                {
                    bools.Add(GetRightValue(cell.Value));
                }
            }

            bool first = Convert.ToBoolean(bools.Find(f => f == true));
            bool second = Convert.ToBoolean(bools.Any(item => item.Equals(false)));//False
            ValidatePieces(first, second);
        }

        private void ValidatePieces(bool enabled, bool isIndeterminate)
        {

            // Confirm needs at least one selected piece; with a selection, a blocking warning
            // still disables it, while the rename warning does not.
            EnableConfirmButton(enabled);

            if (enabled)
            {
                ReportMultiPiecesWarnings warnings = Model.GetCurrentWarnings();
                bool isWarning = (warnings.EmptySheetWarning || warnings.MultiplePiecesInSheetWarning || warnings.DiffentProjectWarning);
                EnableConfirmButton(!isWarning);
            }

            if (CheckedInTable)
            {
                // Header state from the two flags: [true, false] gives Indeterminate, [true, true]
                // gives Checked, and no selection gives Unchecked.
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
                // The header cell draws its own check box, so the grid is repainted to show the
                // new state.
                dgNewSheets.Invalidate();
            }
        }

        private bool GetRightValue(string value)
        {
            // Comparison is exact and case-sensitive; any other text counts as false.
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
            // Only 1 counts as selected, matching the column's TrueValue "1"; 0, 2 or any other
            // number is false.
            if (value == 1)
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        private bool GetRightValue(object value)
        {
            try
            {
                // Numeric conversion is tried first: "1" or 1 gives true, a bool true converts to
                // 1, and null converts to 0, giving false. Values that fail conversion fall back
                // to the string comparison.
                return GetRightValue(Convert.ToInt32(value));
            }
            catch (Exception)
            {
                return GetRightValue(value.ToString());
            }
        }

        #endregion EventMethods

        private void InitHeaderCheck()
        {
            CheckHeader = new CheckBoxHeaderCell();
            // The click handler is attached here once; later renders and locks detach and reattach
            // it.
            CheckHeader.OnCheckBoxHeaderClick += new CheckBoxHeaderClickHandler(CheckHeader_OnCheckBoxHeaderClick);
            Selected.HeaderCell = CheckHeader;
            Selected.HeaderText = "";
        }

        private void MultiPieceReportSheetsForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Sender and arguments are both passed as null, so listeners cannot rely on either.
            OnClosedForm?.Invoke(null, null);
        }
    }
}
