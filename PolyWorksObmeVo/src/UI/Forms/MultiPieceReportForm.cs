/*
 * Shows a non-modal dialog that lists pieces to report, each with a check box, a piece name, a
 * destination cell and a status, plus a source-cells text box and a warning area. Callers fill
 * Model, call SetLangModel so the warning texts and button width are set, then ShowForm; Load runs
 * Init, which renders the source panel and then the grid. User actions are not handled here but
 * raised as events, and the controller replies through the Render, Show and SetReportStatus
 * methods, which may be called from other threads because they go through Invoke or UseInvoke.
 * Confirm is enabled only while some piece is selected and no source warning is showing, and the
 * header check box mirrors the row check boxes.
 */
using ExcelDna.Integration;
using PolyWorksObmeVo.Controller.Forms;
using PolyWorksObmeVo.Logic.UI.Forms;
using PolyWorksObmeVo.UI.Controls;
using PolyWorksObmeVo.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PolyWorksObmeVo.UI.Forms
{
    public partial class MultiPieceReportForm : Form, IMultiPieceReportCellsForm
    {
        /// <summary>
        /// Get or set the model for this form
        /// </summary>
        public ReportMultiPiecesData Model { get; set; }

        /// <summary>
        /// Holds the grid's MultiSelect setting while a destination cell is edited; CellEndEdit
        /// puts it back.
        /// </summary>
        private bool MultiselectBackup { get; set; }

        /// <summary>
        /// Row of the last destination-cell edit; ShowToolTipWarningGrid_ places the tooltip next
        /// to this row.
        /// </summary>
        private int LastRowEditedIndex { get; set; }

        /// <summary>
        /// Column index of DestinationCell, the third grid column after Selected and
        /// AvailablePieces.
        /// </summary>
        private int IndexColumnDestinationCells { get; set; }

        private ToolTip TooltipSelectedCells { get; set; }

        private ToolTip TooltipGrid { get; set; }

        private CheckBoxHeaderCell CheckHeader { get; set; }

        /// <summary>
        /// When false, ValidatePieces leaves the header check box state alone, so a header click
        /// can update every row without the header being recomputed after each row.
        /// </summary>
        private bool CheckedInTable { get; set; }

        /// <summary>
        /// Tracks whether CheckHeader_OnCheckBoxHeaderClick is attached, so RenderNewPieces_
        /// attaches it again only after it was removed for an empty grid.
        /// </summary>
        private bool CheckSubscribed { get; set; }

        private string WarningManyPiecesText { get; set; }

        private string WarningEmptyCellsText { get; set; }

        /// <summary>
        /// Label added to LayMain by DrawWarning; it is a separate control from the designer's
        /// lblWarning and WarningShown does not track it.
        /// </summary>
        private PolyWorksObmeVo.UI.Controls.ImageLabel LblWarning { get; set; }

        private string WarningOutOfRangeText { get; set; }

        /// <summary>
        /// Whether lblWarning has been set to show, independent of whether the form is visible.
        /// </summary>
        private bool WarningShown { get; set; }

        /// <summary>
        /// Get or set the event to notify that
        /// it when the apply range button was clicked.
        /// </summary>
        public event EventHandler<GridCellEvent> OnSelectDestinationCells;

        /// <summary>
        /// Raised after a destination cell edit, with the typed text and the row index.
        /// </summary>
        public event EventHandler<UpdateDestinationCellEvent> OnUpdateDestinationCells;

        /// <summary>
        /// Get or sets the event which notify that the button to add
        /// piece reports was clicked.
        /// </summary>
        public event EventHandler<ConfirmEventParams> OnClickConfirm;

        /// <summary>
        /// Get or sets the event which notify that the
        /// cancel button was clicked.
        /// </summary>
        public event EventHandler OnCancel;

        /// <summary>
        /// Event to notify that the button to select cells was clicked.
        /// </summary>
        public event EventHandler OnSelectCells;

        /// <summary>
        /// Get or set the event to notify that the user typping.
        /// </summary>
        public event EventHandler OnTyping;

        /// <summary>
        /// Get or sets the event which notify that the
        /// selected cell was edited.
        /// </summary>
        public event EventHandler<SelectedCellsEdited> OnSelectedCellsEdited;

        /// <summary>
        /// Get or sets the event which notify that the
        /// button Enter was pressed when selected cells text is focused.
        /// </summary>
        public event EventHandler<SelectedCellsEdited> OnSelectedCellsPressEnter;

        /// <summary>
        /// Get or sets the event to notify that the
        /// direction insert button was clicked.
        /// </summary>
        public event EventHandler<InsertDirection> OnInsertDirectionClick;

        /// <summary>
        /// Raised from FormClosed with null event arguments.
        /// </summary>
        public event EventHandler OnMultiPieceFormClosed;

        /// <summary>
        /// Initialize the MultiPiece form. 
        /// </summary>
        public MultiPieceReportForm(ReportMultiPiecesData model)
        {
            // InitializeComponent must run first because InitHeaderCheck replaces the header cell
            // of the Selected column it creates.
            InitializeComponent();
            InitHeaderCheck();

            IndexColumnDestinationCells = 2;
            Model = model;
            // A 1x1 bitmap as the null value keeps status cells with no value blank instead of
            // showing the grid's default missing-image picture.
            dgNewPieces.Columns["ColumnStatus"].DefaultCellStyle.NullValue = new Bitmap(1, 1);
            TooltipSelectedCells = new ToolTip();
            TooltipGrid = new ToolTip();
            LastRowEditedIndex = 0;
            // Both flags start true: header syncing is on and InitHeaderCheck has just attached
            // the header click handler.
            CheckedInTable = true;
            CheckSubscribed = true;
        }

        /// <summary>
        /// Set the language to use in graphical interface elements.
        /// </summary>
        public void SetLangModel(MultiPieceCellLangModel model)
        {            
            // Copies the translated texts onto the form; the warning texts are only stored here
            // and shown later by the Display methods.
            Text = model.FormTitle;
            lblSourceCells.Text = model.LblSourceCells;
            lblDestinationCells.Text = model.LblDestinationCells;
            btnAddCells.Text = model.BtnAddCells;
            btnCancel.Text = model.BtnCancel;
            btnClose.Text = model.BtnClose;
            AvailablePieces.HeaderText = model.AvailablePieces;
            DestinationCell.HeaderText = model.DestinationCell;
            ColumnStatus.HeaderText = model.ColumnStatus;
            var msgInsertByColumn = model.TooltipMsgDirectionByColumn;
            var msgInsertByRow = model.TooltipMsgDirectionByRow;
            ToolTip toolTip1 = new ToolTip();
            ToolTip toolTip2 = new ToolTip();
            toolTip1.SetToolTip(btnInsertDirectionByColumn, msgInsertByColumn);
            toolTip2.SetToolTip(btnInsertDirectionByRow, msgInsertByRow);
            WarningManyPiecesText = model.LblWarningManyPieces;
            WarningEmptyCellsText = model.LblWarningEmptyCells;
            WarningOutOfRangeText = model.WarningOutOfRange;
            
            // Runs after the button text is replaced, because the Add button width is measured
            // from the new text.
            ResizeControls();
        }

        public void DrawWarning()
        {
            // Each call creates a new ImageLabel and places it in LayMain row 8, the auto-sized
            // row between the grid spacer and the buttons row.
            LblWarning = new ImageLabel();
            LblWarning.Margin = new Padding(0, 0, 0, 7);
            LayMain.Controls.Add(LblWarning, 0, 8);
            LblWarning.Text = WarningOutOfRangeText;
        }

        private void ResizeControls()
        {
            using (var graphics = this.CreateGraphics())
            {
                var currentWidth = btnAddCells.Width;
                // Width is the measured text width truncated to an int plus 15 pixels; e.g. a
                // measured 92.4 gives 107, which replaces the designer width of 80.
                var desiredWidth = (int)graphics.MeasureString(btnAddCells.Text, btnAddCells.Font).Width + 15;

                // The button only grows, so a short translation keeps the designer width.
                if(desiredWidth > currentWidth)
                {
                    btnAddCells.Width = desiredWidth;
                }
            }
        }

        /// <summary>
        /// Show the form. 
        /// </summary>
        public void ShowForm()
        {
            // Wraps Excel's main window handle so the form can be shown with Excel as its owner
            // and stays above it.
            var excelWindow = new NativeWindow();
            excelWindow.AssignHandle(ExcelDnaUtil.WindowHandle);

            Show(excelWindow);
        }

        public void CloseForm()
        {
            // Invoke runs the close on the form's UI thread, so this can be called from a worker
            // thread.
            this.Invoke(new Action(() => { this.Close(); }));
        }

        /// <summary>
        /// Hide the form.
        /// </summary>
        public void HideForm()
        {
            this.Hide();
        }

        /// <summary>
        /// Get the form location. 
        /// </summary>
        public Point GetFormLocation()
        {
            return this.Location;
        }

        public void Render()
        {
            this.Invoke(new Action(() => {
                // Order matters: the source panel sets WarningShown first, and
                // RenderNewPieces_ then reads it through ValidatePieces to decide whether confirm
                // stays enabled.
                RenderSourceInfoPanel_();
                RenderNewPieces_();
            }));
        }

        public void RenderNewPieces()
        {
            // UseInvoke runs the render directly when already on the UI thread and marshals
            // otherwise.
            UseInvoke(() => RenderNewPieces_());
        } 

        public void RenderSourceInfoPanel()
        {
            this.Invoke(new Action(() => {
                RenderSourceInfoPanel_();
            }));
        }

        public void RenderSourceInfoPanel_()
        {
            // The checks run in priority order: a range without UDFs shows the empty-cells warning
            // even when DisplayWarning is also set; otherwise the many-pieces warning; otherwise
            // any warning is hidden.
            tbSelectedCells.Text = Model.SourceInfoData.SelectedCells;

            if (!Model.SourceInfoData.RangeHasUDFs)
            {
                DisplayWarningEmptyCells();
                return;
            }

            if (Model.SourceInfoData.DisplayWarning)
            {
                DisplayWarning();
                return;
            }

            HideWarning();
        }

        public void ShowCloseButton(bool show = true)
        {
            // These setters go through UseInvoke so the controller can call them from any thread.
            UseInvoke(() => btnClose.Visible = show);
        }

        public void ShowConfirmButton(bool show = true)
        {
            UseInvoke(() => btnAddCells.Visible = show);
        }

        public void ShowCancelButton(bool show = true)
        {
            UseInvoke(() => btnCancel.Visible = show);
        }

        public void EnableConfirmButton(bool enable = true)
        {
            UseInvoke(() => btnAddCells.Enabled = enable);
        }

        public void SetReportStatus(string pieceName, string status)
        {
            UseInvoke(() => SetReportStatus_(pieceName, status));
        }

        public void ShowToolTipWarningGrid(string msg)
        {
            UseInvoke(() => ShowToolTipWarningGrid_(msg));
        }

        public void ShowToolTipWarningSelectedCells(string msg)
        {
            UseInvoke(() => ShowToolTipWarningSelectedCells_(msg));
        }

        public void SetReportStatus_ReportName(string reportName, bool success)
        {
            UseInvoke(() => SetReportStatus_ReportName_(reportName, success));
        }

        public void ResetFocus()
        {
            tbSelectedCells.Focus();
        }

        public void DisableFormEvents()
        {
            UseInvoke(() => DisableFormEvents_());
        }

        private void Init()
        {
            // Falls back to an empty model so rendering does not need a null check on Model.
            Model = Model ?? new ReportMultiPiecesData();
            Render();
        }

        private void RenderNewPieces_()
        {
            // Collects each piece's Selected flag to work out the header state and whether Confirm
            // can be enabled.
            var allSelected = new List<bool>();

            var grid = dgNewPieces;
            // The grid is rebuilt from Model on every render, so edits that were not written back
            // to Model are lost.
            grid.Rows.Clear();

            Graphics graphics = this.CreateGraphics();

            foreach (var piece in Model.NewPiecesData.Pieces)
            {
                // The destination column shows the cell followed by its range in parentheses;
                // CellBeginEdit strips that suffix back off while editing.
                grid.Rows.Add(new object[] { piece.Selected, piece.AvailablePiece, piece.DestinationCell + " (" + piece.DestinationRange + ")" });
                allSelected.Add(piece.Selected);

                int rowIndex = grid.Rows.Count - 1;
                int cellIndex = grid.Rows[rowIndex].Cells.Count - 1; //First column are the check boxes
                // The handler is attached to the grid itself, not the row, so removing before
                // adding keeps exactly one subscription however many rows and renders there are.
                grid.Rows[rowIndex].Cells[cellIndex].DataGridView.CellMouseClick -= NewPiecesGrid_CellMouseClick;
                grid.Rows[rowIndex].Cells[cellIndex].DataGridView.CellMouseClick += NewPiecesGrid_CellMouseClick;

                grid.Rows[rowIndex].Cells[0].DataGridView.CurrentCellDirtyStateChanged -= NewPiecesGrid_CheckContentChanged;
                grid.Rows[rowIndex].Cells[0].DataGridView.CurrentCellDirtyStateChanged += NewPiecesGrid_CheckContentChanged;
                // Row height is the text height of "Pj" in the grid font plus Ceiling(PageScale *
                // 9); with a PageScale of 1 and a 15 pixel text height the row is 24 pixels.
                grid.Rows[rowIndex].Height = TextRenderer.MeasureText("Pj", grid.Font).Height + (int)Math.Ceiling((graphics.PageScale * 9f));
            }

            bool thereAreTrue;
            bool thereAreFalse;

            // Find returns the first true value or false when none is found, so this is true when
            // any piece is selected; the next line is true when any piece is not selected.
            thereAreTrue = Convert.ToBoolean(allSelected.Find(f => f));
            thereAreFalse = Convert.ToBoolean(allSelected.Any(item => item.Equals(false)));

            // With no pieces both flags are false, so Confirm is disabled and the header becomes
            // Unchecked before the next block sets it to CheckedDisabled.
            ValidatePieces(thereAreTrue, thereAreFalse);

            // An empty grid disables the header and detaches its click handler; the following
            // block reattaches it once rows exist again.
            if (dgNewPieces.RowCount < 1)
            {
                CheckHeader.ChecHeaderState = CheckType.CheckedDisabled;
                CheckHeader.OnCheckBoxHeaderClick -= CheckHeader_OnCheckBoxHeaderClick;
                CheckSubscribed = false;
            }

            if (dgNewPieces.RowCount > 0 && CheckSubscribed == false)
            {
                CheckHeader.OnCheckBoxHeaderClick += CheckHeader_OnCheckBoxHeaderClick;
                CheckSubscribed = true;
            }
        }

        private void ShowToolTipWarningGrid_(string msg)
        {
            // The tooltip position is the sum of the widths of the columns before the destination
            // column plus a third of its width, and the sum of the heights of the rows above the
            // edited row plus half its height plus 45 pixels.
            int indexColumn = IndexColumnDestinationCells;

            int indexRow = LastRowEditedIndex;
            int heigthLocation = 0;
            int widthLocation = 0;


            for (int i = 0; i < indexColumn; i++)
            {
                widthLocation += dgNewPieces.Columns[i].Width;
            }
            for (int i = 0; i < indexRow; i++)
            {
                heigthLocation += dgNewPieces.Rows[i].Height;
            }

            // E.g. columns of 30 and 200 pixels and a 150 pixel destination column give x = 230 +
            // 50 = 280; editing row 2 with 24 pixel rows gives y = 48 + 12 + 45 = 105.
            widthLocation += dgNewPieces.Columns[indexColumn].Width / 3;
            heigthLocation += dgNewPieces.Rows[indexRow].Height / 2;
            heigthLocation += 45; 

            // The coordinates are relative to LayBody and the tooltip hides after 2000 ms.
            TooltipGrid.Show(msg, LayBody, widthLocation, heigthLocation, 2000);
        }

        private void ShowToolTipWarningSelectedCells_(string msg)
        {
            TooltipSelectedCells.Show(msg, tbSelectedCells, 2000);
        }

        private void SetReportStatus_(string pieceName, string status)
        {
            foreach (DataGridViewRow row in dgNewPieces.Rows)
            {
                // Every row whose piece name equals pieceName is updated, not only the first.
                if (row.Cells["AvailablePieces"].Value.ToString().Equals(pieceName))
                {
                    // The image cell is replaced by a text cell so the column can show a status
                    // string in this row.
                    row.Cells["ColumnStatus"] = new DataGridViewTextBoxCell();
                    row.Cells["ColumnStatus"].Value = status;
                }
            }
        }

        

        private void SetReportStatus_ReportName_(string reportName, bool success)
        {
            foreach (DataGridViewRow row in dgNewPieces.Rows)
            {
                if (row.Cells["AvailablePieces"].Value.ToString().Equals(reportName))
                {
                    // Puts an image cell back in the status column: a measured icon on success, an
                    // error icon otherwise.
                    Bitmap image = success ? Properties.Resources.MeasuredStatus20 : Properties.Resources.Error20;
                    row.Cells["ColumnStatus"] = new DataGridViewImageCell();
                    row.Cells["ColumnStatus"].Value = image;
                }
            }
        }

        /// <summary>
        /// enabled means at least one piece is selected and isIndeterminate means at least one is
        /// not; together they pick the header state: both true gives Indeterminate, only enabled
        /// gives Checked, and not enabled gives Unchecked.
        /// </summary>
        private void ValidatePieces(bool enabled, bool isIndeterminate)
        {
            EnableConfirmButton(enabled);

            if (enabled)
            {
                // Confirm stays enabled only if some piece is selected and no warning is showing.
                // This reads the state of the designer label lblWarning, not the LblWarning added by
                // DrawWarning.
                EnableConfirmButton(!WarningShown);
            }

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

                // Invalidate repaints the grid so the custom header cell draws its new state.
                dgNewPieces.Invalidate();
            }
        }

        private bool GetRightValue(string value)
        {
            // Matches the column's TrueValue and FalseValue strings exactly and case-sensitively;
            // any other text counts as false.
            if (value.Equals("true")) { return true; }
            if (value.Equals("false")) { return false; }

            return false;
        }

        /// <summary>
        /// Convert an object to a boolean value using its type.
        /// </summary>
        /// <param name="value">Expected True or False (1 or 0).</param>
        private bool GetRightValue(int value)
        {
            // Only 1 counts as true, so 2 or -1 give false.
            if (value == 1) { return true; }

            return false;
        }

        /// <summary>
        /// Convert an object to a boolean value using its type.
        /// </summary>
        /// <param name="value">Expected True or False.</param>
        private bool GetRightValue(object value)
        {
            // A bool or a number converts to an int, with true giving 1 and null giving 0; text
            // such as "true" makes Convert.ToInt32 throw and is then compared as a string.
            try
            {
                return GetRightValue(Convert.ToInt32(value));
            }
            catch (Exception)
            {
                return GetRightValue(value.ToString());
            }            
        }

        private void MultiPieceReportForm_Load(object sender, EventArgs e)
        {
            Init();

            // Repeats the empty-grid handling after the first render and repaints so the disabled
            // header shows at once.
            if (this.dgNewPieces.RowCount == 0)
            {
                this.CheckHeader.ChecHeaderState = CheckType.CheckedDisabled;
                this.dgNewPieces.Invalidate();
                this.CheckHeader.OnCheckBoxHeaderClick -= new CheckBoxHeaderClickHandler(CheckHeader_OnCheckBoxHeaderClick);
            }
        }

        /// <summary>
        /// Stop all events so that the form do not react to user actions.
        /// </summary>
        private void DisableFormEvents_()
        {
            // Detaches the grid-level handlers and disables the inputs, leaving only the bottom
            // buttons working; with no pieces the loop body does not run.
            var grid = this.dgNewPieces;

            foreach (var piece in Model.NewPiecesData.Pieces)
            {
                int rowIndex = grid.Rows.Count - 1;
                int cellIndex = grid.Rows[rowIndex].Cells.Count - 1; // First column are the check boxes
                grid.Rows[rowIndex].Cells[cellIndex].DataGridView.CellMouseClick -= NewPiecesGrid_CellMouseClick;
                grid.Rows[rowIndex].Cells[0].DataGridView.CurrentCellDirtyStateChanged -= NewPiecesGrid_CheckContentChanged;
            }

            this.dgNewPieces.ReadOnly = true;
            this.btnSelectedCells.Click -= this.SelectedCellsBtn_Click;
            this.tbSelectedCells.Enabled = false;

            this.btnInsertDirectionByColumn.Enabled = false;
            this.btnInsertDirectionByRow.Enabled = false;

            this.CheckHeader.OnCheckBoxHeaderClick -= CheckHeader_OnCheckBoxHeaderClick;
        }

        internal void DisplayWarning()
        {
            // Setting WarningShown here is what keeps ValidatePieces from re-enabling Confirm on
            // the next grid render.
            lblWarning.Text = WarningManyPiecesText;
            WarningShown = true;
            lblWarning.Visible = true;
            pbWarning.Visible = true;
            btnAddCells.Enabled = false;

        }

        internal void HideWarning()
        {
            WarningShown = false;
            lblWarning.Visible = false;
            pbWarning.Visible = false;
            // Confirm is enabled even with no piece selected; a later RenderNewPieces_ recomputes
            // it through ValidatePieces.
            btnAddCells.Enabled = true;
        }

        internal void DisplayWarningEmptyCells()
        {
            lblWarning.Text = WarningEmptyCellsText;
            WarningShown = true;
            lblWarning.Visible = true;
            pbWarning.Visible = true;
            btnAddCells.Enabled = false;
        }

        private void UseInvoke(Action f)
        {
            // Invoke blocks until f has run on the UI thread, so both branches finish before
            // returning.
            if (this.InvokeRequired)
            {
                this.Invoke(f);
            }
            else
            {
                f();
            }
        }

        private void NewPiecesGrid_CheckContentChanged(object sender, EventArgs e)
        {
            try
            {
                // The handler is attached to the whole grid's dirty state, so edits in other
                // columns are ignored here.
                if (dgNewPieces.CurrentCell.GetType() != typeof(DataGridViewCheckBoxCell))
                {
                    return;
                }

                // Ending the edit commits the check box so cell.Value already holds the new state
                // when the rows are counted below.
                dgNewPieces.EndEdit();

                var allSelected = new List<bool>();

                foreach (DataGridViewRow row in dgNewPieces.Rows)
                {
                    var cell = row.Cells[0] as DataGridViewCheckBoxCell;
                    if (cell.IsInEditMode)
                    {
                        allSelected.Add(GetRightValue(cell.Value));
                    }
                    else
                    {
                        allSelected.Add(GetRightValue(cell.Value));
                    }
                }

                bool thereAreTrue;
                bool thereAreFalse;

                thereAreTrue = Convert.ToBoolean(allSelected.Find(f => f));
                thereAreFalse = Convert.ToBoolean(allSelected.Any(item => item.Equals(false)));

                ValidatePieces(thereAreTrue, thereAreFalse);
            }
            catch (Exception ex)
            {
                // Any exception is logged and swallowed so a failure does not reach the grid's
                // event loop.
                Log.LogEntry(ex);
            }
        }

        
        private void NewPiecesGrid_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            var grid = this.dgNewPieces;

            // Negative indices come from clicks on headers, which are handled elsewhere.
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }

            DataGridViewCell cell = grid.Rows[e.RowIndex].Cells[e.ColumnIndex];

            // e.Location is relative to the cell, so only clicks 125 pixels or more into a
            // destination cell ask the controller to pick destination cells; clicks further left
            // fall through to normal editing.
            if (e.Location.X >= 125 && cell.GetType() == typeof(TextAndImageCell))
            {
                OnSelectDestinationCells?.Invoke(sender, new GridCellEvent()
                {
                    RowIndex = e.RowIndex
                });
                return;
            }

            if (cell.GetType() == typeof(DataGridViewCheckBoxCell))
            {
                var chbox = (DataGridViewCheckBoxCell)cell;
                // Rows and Model pieces share indices because RenderNewPieces_ adds one row per
                // piece in order.
                var piece = Model.NewPiecesData.Pieces[e.RowIndex];
                var editedFormattedValue = (bool)chbox.EditedFormattedValue;
                // The model stores the inverse of the check box value read when the click arrives.
                piece.Selected = !editedFormattedValue;
            }
            
        }

        void SelectedCellsBtn_Click(object sender, EventArgs e)
        {
            OnSelectCells?.Invoke(sender, e);                        
        }

        private void ConfirmBtn_Click(object sender, EventArgs e)
        {
            // Sends the current source-cells text along with the confirm request.
            OnClickConfirm?.Invoke(this, new ConfirmEventParams() {
                SelectedCells = tbSelectedCells.Text
            });
        }

        private void CancelBtn_Click(object sender, EventArgs e)
        {
            OnCancel?.Invoke(sender, e);
        }

        private void CloseBtn_Click(object sender, EventArgs e)
        {
            // Closes the form directly; FormClosed then raises OnMultiPieceFormClosed.
            this.Close();
        }

        void TbSelectedCells_TextChanged(object sender, EventArgs e)
        {
            OnTyping?.Invoke(sender, e);                      
        }

        private void DgNewPieces_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            try
            {
                // Only the destination column is edited this way; MultiSelect is turned off for
                // the edit and restored by CellEndEdit.
                if(e.ColumnIndex == IndexColumnDestinationCells)
                {
                    this.MultiselectBackup = dgNewPieces.MultiSelect;
                    this.dgNewPieces.MultiSelect = false;
                    var cell = dgNewPieces.Rows[e.RowIndex].Cells[e.ColumnIndex];
                    if (cell.Value == null) return;
                    // Keeps the text before the first space, so "B5 (B5:C7)" becomes "B5" while
                    // the user edits.
                    var components = cell.Value.ToString().Split(' ');

                    if (components.Count() > 1)
                    {
                        cell.Value = components[0];
                    }
                }
            }
            catch (Exception ex)
            {
                Log.LogEntry(ex);
            }
        }

        private void DgNewPieces_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.ColumnIndex == IndexColumnDestinationCells)
                {
                    var grid = dgNewPieces;
                    // Remembered so a later grid warning tooltip appears next to this row.
                    this.LastRowEditedIndex = e.RowIndex;
                    var cellEdited = grid.Rows[e.RowIndex].Cells[e.ColumnIndex];
                    var newValue = cellEdited.Value == null ? string.Empty : cellEdited.Value.ToString();

                    // BeginInvoke raises the update after the grid has finished ending the edit,
                    // and the finally block restores MultiSelect even if a handler throws.
                    this.BeginInvoke(new MethodInvoker(() => {
                        try
                        {
                            this.OnUpdateDestinationCells?.Invoke(sender, new UpdateDestinationCellEvent()
                            {
                                DestinationCellNewValue = newValue,
                                IndexPiece = e.RowIndex
                            });
                        }
                        finally
                        {
                            this.dgNewPieces.MultiSelect = this.MultiselectBackup;
                        }
                    }));
                }
            }
            catch (Exception ex)
            {
                Log.LogEntry(ex);
            }

        }

        private void BtnInsertDirectionByColumn_Click(object sender, EventArgs e)
        {
            this.OnInsertDirectionClick?.Invoke(this, InsertDirection.ByColum);
        }

        private void BtnInsertDirectionByRow_Click(object sender, EventArgs e)
        {
            this.OnInsertDirectionClick?.Invoke(this, InsertDirection.ByRow);
        }

        private void TbSelectedCells_Leave(object sender, EventArgs e)
        {
            OnSelectedCellsEdited?.Invoke(this, new SelectedCellsEdited()
            {
                SelectedCells = tbSelectedCells.Text
            });
        }

        private void TbSelectedCells_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Leaving the text box later also raises OnSelectedCellsEdited, so handlers may
                // see both events for one entry.
                OnSelectedCellsPressEnter?.Invoke(this, new SelectedCellsEdited()
                {
                    SelectedCells = tbSelectedCells.Text
                });
            }
        }

        private void CheckHeader_OnCheckBoxHeaderClick(CheckBoxHeaderCellEventArgs e)
        {
            // With ||, the rows are updated whenever the grid is editable or has any rows.
            if (dgNewPieces.ReadOnly == false || dgNewPieces.RowCount > 0)
            {
                // Header syncing is paused while each row is set, so the per-row ValidatePieces
                // calls do not overwrite the state the user just clicked.
                CheckedInTable = false;
                foreach (DataGridViewRow row in dgNewPieces.Rows)
                {
                    row.Cells[0].Value = e.CheckState;
                    Model.NewPiecesData.Pieces[row.Index].Selected = Convert.ToBoolean(e.CheckState);
                    // Reuses the check handler to re-enable or disable Confirm; it returns early
                    // unless the current cell is a check box cell.
                    this.NewPiecesGrid_CheckContentChanged(row, e);
                }
                CheckedInTable = true;

                // Refreshes the current cell so an active check box editor shows the new value.
                dgNewPieces.RefreshEdit();
            }

        }

        private void InitHeaderCheck()
        {
            // The custom header cell draws the select-all check box; its click handler is attached
            // here, matching CheckSubscribed starting true.
            CheckHeader = new CheckBoxHeaderCell();
            CheckHeader.OnCheckBoxHeaderClick += CheckHeader_OnCheckBoxHeaderClick;
            Selected.HeaderCell = CheckHeader;
            Selected.HeaderText = "";
        }

        private void MultiPieceReportForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            OnMultiPieceFormClosed?.Invoke(this, null);
        }
    }
}
