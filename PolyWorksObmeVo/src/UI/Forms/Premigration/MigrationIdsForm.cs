/*
 * A grid view that maps each entry of Model.Data to a chosen piece and turns user actions into
 * events for a controller. Render builds one row per entry and stores the entry in the row's Tag.
 * The cell handlers and SetStatus later read that Tag back to update or find the entry.
 * RenderState is where the model's Show and Enable flags reach the controls, and it is called
 * after every change to them. DisableFormEvents, SetProgress and SetStatus update the same
 * controls while a conversion runs; after DisplayResult, the Cancel button only closes the form.
 */
using PolyWorksObmeVo.Controller.Forms.Migration;
using System;
using System.Linq;
using System.Windows.Forms;

namespace PolyWorksObmeVo.UI.Forms.Premigration
{
    /// <summary>
    /// Maps each old piece id of a workbook to a piece of its project. One row per id shows where
    /// it is first used; Convert is enabled once every id has a piece. Clicking the cell value of
    /// a snapshot row asks for its preview.
    /// </summary>
    public partial class MigrationIdsForm : Form, IMigrationIdsForm
    {
        /// <summary>
        /// Raised only when the form is closed other than through CloseForm, for example from the
        /// window frame.
        /// </summary>
        public event EventHandler OnClose;
        /// <summary>
        /// Raised by the Cancel button until DisplayResult unhooks its handler.
        /// </summary>
        public event EventHandler OnCancel;
        public event EventHandler OnConvert;
        public event EventHandler<PreviewEventArgs> OnPreview;

        public MigrationIdsFormModel Model { get; set; }

        /// <summary>
        /// Set by CloseForm so the FormClosing handler does not raise OnClose; it is never reset.
        /// </summary>
        private bool ClosingByCode { get; set; }

        public MigrationIdsForm()
        {
            InitializeComponent();
            // Render and RenderState read Model at each call, so a model set through the property
            // afterwards is the one drawn.
            Model = new MigrationIdsFormModel();
            FormClosing += MigrationIdsForm_FormClosing;
        }

        public void ShowForm()
        {
            Show();
        }

        public void Render()
        {
            Text = Model.Strings.Title;
            lblMessage.Text = Model.Strings.Messsage;
            colPieceId.HeaderText = Model.Strings.ColPieceId;
            colPieceName.HeaderText = Model.Strings.ColPieceName;
            colProjectName.HeaderText = Model.Strings.ColProjectName;
            colSheet.HeaderText = Model.Strings.ColSheet;
            colFirstMatchFormula.HeaderText = Model.Strings.ColFirstMatchFormula;
            colFirstMatchCell.HeaderText = Model.Strings.ColFirstMatchCell;
            colCellValue.HeaderText = Model.Strings.ColCellValue;
            colStatus.HeaderText = Model.Strings.ColStatus;
            btnConvert.Text = Model.Strings.Convert;
            btnCancel.Text = Model.Strings.Cancel;

            // Clearing first lets Render be called again without duplicating rows.
            dgPieces.Rows.Clear();
            foreach (MigrationIdPieceData data in Model.Data)
            {
                // The values are positional, in column order: piece id, piece name, project,
                // sheet, formula, cell, cell value and status. The combo and status cells start
                // empty and are filled below or by SetStatus.
                int index = dgPieces.Rows.Add(data.PieceId, null, data.ProjectName, data.SheetName, data.FirstMatchFormula, data.FirstMatchCell, data.CellValue, null);
                DataGridViewRow row = dgPieces.Rows[index];
                // SetStatus and both cell handlers cast this Tag, so every row must carry its
                // entry.
                row.Tag = data;
                DataGridViewComboBoxCell combo = (DataGridViewComboBoxCell)row.Cells[colPieceName.Index];
                // The first choice stands for "no piece chosen yet".
                combo.Items.Add(data.PieceNames.Select(p => p.DefaultValue).FirstOrDefault() ?? string.Empty);
                combo.Items.AddRange(data.PieceNames.Select(p => (object)p.PieceName).ToArray());
                // If no piece was chosen, the value is the placeholder at index 0. With an empty
                // PieceNames, the placeholder is string.Empty and is the only item.
                combo.Value = data.SelectedPiece != null ? data.SelectedPiece.PieceName : combo.Items[0];
                if (!string.IsNullOrEmpty(data.SnapId))
                {
                    // The underline marks the cells that DgPieces_CellClick turns into a preview
                    // request, using the same SnapId test.
                    row.Cells[colCellValue.Index].Style.Font = new System.Drawing.Font(dgPieces.Font, System.Drawing.FontStyle.Underline);
                }
            }
            RenderState();
        }

        public void CloseForm()
        {
            // The flag must be set before Close, because FormClosing runs inside the call.
            ClosingByCode = true;
            Close();
        }

        /// <summary>
        /// While converting, the choices are locked and Cancel stops the conversion.
        /// </summary>
        public void DisableFormEvents()
        {
            // RenderState also reads ReadOnly, which keeps Convert disabled during the conversion
            // even if EnableConvertButton is true.
            dgPieces.ReadOnly = true;
            btnConvert.Enabled = false;
            btnCancel.Text = Model.Strings.Stop;
            Model.ShowProgress = true;
            Model.ShowWarning = false;
            RenderState();
        }

        public void DisplayResult(bool isSuccessful)
        {
            lblWarning.Text = isSuccessful ? Model.Strings.SuccessMsg : Model.Strings.WarningNotConverted;
            lblWarning.Visible = true;
            btnConvert.Visible = false;
            btnCancel.Text = Model.Strings.Close;
            // Removing this handler stops OnCancel. The new handler closes the form, and because
            // ClosingByCode stays false, that close raises OnClose.
            btnCancel.Click -= BtnCancel_Click;
            btnCancel.Click += (s, e) => Close();
        }

        public void SetProgress(int progress)
        {
            // ProgressBar throws on a value outside its range, so the value is clamped. With a
            // range of 0 to 100, 120 becomes 100 and -5 becomes 0.
            pbProgress.Value = Math.Max(pbProgress.Minimum, Math.Min(progress, pbProgress.Maximum));
        }

        public void SetStatus(string pieceId, bool success)
        {
            // Every row with the matching id is updated, not just the first one.
            foreach (DataGridViewRow row in dgPieces.Rows)
            {
                if (((MigrationIdPieceData)row.Tag).PieceId == pieceId)
                {
                    row.Cells[colStatus.Index].Value = success ? Properties.Resources.MeasuredStatus20 : Properties.Resources.Error20;
                }
            }
        }

        private void RenderState()
        {
            btnConvert.Visible = Model.ShowConvertButton;
            // Convert is enabled only when all pieces are chosen and the grid is editable.
            btnConvert.Enabled = Model.EnableConvertButton && !dgPieces.ReadOnly;
            btnCancel.Visible = Model.ShowCancelButton;
            pbProgress.Visible = Model.ShowProgress;
            // The text is reset here because DisplayResult reuses lblWarning for its result
            // message.
            lblWarning.Text = Model.Strings.WarningPieceNotSelected;
            lblWarning.Visible = Model.ShowWarning;
        }

        private void DgPieces_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // A header click has row index -1. Columns other than the piece combo are ignored.
            if (e.RowIndex < 0 || e.ColumnIndex != colPieceName.Index)
            {
                return;
            }
            MigrationIdPieceData data = (MigrationIdPieceData)dgPieces.Rows[e.RowIndex].Tag;
            string name = dgPieces.Rows[e.RowIndex].Cells[e.ColumnIndex].Value as string;
            // A name with no matching piece, such as the placeholder, sets SelectedPiece back to
            // null. Choosing the placeholder therefore disables Convert again.
            data.SelectedPiece = data.PieceNames.FirstOrDefault(p => p.PieceName == name);
            // On an empty Data, All returns true, so Convert is enabled and the warning hidden.
            bool allSelected = Model.Data.All(d => d.SelectedPiece != null);
            Model.EnableConvertButton = allSelected;
            Model.ShowWarning = !allSelected;
            RenderState();
        }

        private void DgPieces_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // A combo box choice is committed at once, so the value change is seen right away.
            if (dgPieces.IsCurrentCellDirty)
            {
                // Without this commit, CellValueChanged would fire only when the cell leaves edit
                // mode.
                dgPieces.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void DgPieces_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex != colCellValue.Index)
            {
                return;
            }
            MigrationIdPieceData data = (MigrationIdPieceData)dgPieces.Rows[e.RowIndex].Tag;
            // Only rows with a snapshot id request a preview; clicks on other rows do nothing.
            if (!string.IsNullOrEmpty(data.SnapId))
            {
                OnPreview?.Invoke(this, new PreviewEventArgs { SheetId = data.SnapSheet, SnapId = data.SnapId });
            }
        }

        private void MigrationIdsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!ClosingByCode)
            {
                OnClose?.Invoke(this, EventArgs.Empty);
            }
        }

        private void BtnConvert_Click(object sender, EventArgs e)
        {
            OnConvert?.Invoke(this, e);
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            OnCancel?.Invoke(this, e);
        }
    }
}
