/*
 * Lists each worksheet from the model as a grid row with a checkbox and a label naming the sheet
 * and its pieces, and keeps each item's Selected flag in step with clicks on the checkboxes.
 * Render snapshots the current selections before building rows so that Cancel can put them back,
 * while Confirm and Cancel only raise events for the owner to handle. OK is enabled only while at
 * least one sheet is selected. The constructor renders once before SetLangModel can run, so the
 * empty-sheet and no-pieces texts stay empty until Render is called again.
 */
using PolyWorksObmeVo.Controller.Forms;
using PolyWorksObmeVo.Logic.UI.Forms;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PolyWorksObmeVo.UI.Forms
{
    public partial class MultiPieceReportWorkbookSourceForm : Form, IMultiPieceReportWorkbookSourceForm
    {
        /// <summary>
        /// Each item's Selected flag, by position, captured on every render; Cancel writes these
        /// values back.
        /// </summary>
        private List<bool> BackUpChoices;
        public ReportMultiPiecesWorkbookData Model { get; set; }
        public event EventHandler OnClickConfirm;
        public event EventHandler OnClickCancel;
        public event EventHandler OnFormClosedEvent;
        private string DescriptionNoDataText { get; set; }
        private string DescriptionNoPiecesText { get; set; }

        public MultiPieceReportWorkbookSourceForm(ReportMultiPiecesWorkbookData model)
        {
            InitializeComponent();
            FormClosed += MultiPieceReportWorkbookSourceForm_FormClosed;
            Model = model;
            Render();
        }

        public void SetLangModel(MultiPieceWorkbookSourceLangModel model)
        {
            this.Text = model.FormTitle;
            btnConfirm.Text = model.BtnConfirm;
            btnCancel.Text = model.BtnCancel;
            DescriptionNoDataText = model.DescriptionNoData;
            DescriptionNoPiecesText = model.DescriptionNoPieces;
        }

        public void Render()
        {
            RenderSourceSheets_();
        }

        private void RenderSourceSheets_()
        {
            NewPiecesGrid.Rows.Clear();

            DataGridView dataGridView1 = NewPiecesGrid;
            dataGridView1.Rows.Clear();
            int countPiece = 0;
            // Despite its name, this is true when at least one sheet is selected.
            bool isEmptyDataSelect = false;
            BackUpChoices = new List<bool>();
            foreach (PiecesPerSheet ppsheet in Model.ChoicesData.Items)
            {
                BackUpChoices.Add(ppsheet.Selected);
                if (ppsheet.Selected)
                {
                    isEmptyDataSelect = true;
                }
            }

            btnConfirm.Enabled = isEmptyDataSelect;
            Graphics graphics = this.CreateGraphics();
            foreach (PiecesPerSheet SheetDate in Model.ChoicesData.Items)
            {
                countPiece = 0;
                string SumPieces = SheetDate.Sheet.Name;
                SumPieces += " (";
                if (SheetDate.IsEmptySheet)
                {
                    SumPieces += DescriptionNoDataText;
                }
                else if (SheetDate.Pieces.Count == 0)
                {
                    SumPieces += DescriptionNoPiecesText;
                }
                else
                {
                    foreach (LanroVel.Inspector.PieceBase item in SheetDate.Pieces)
                    {
                        SumPieces += item.BaseName;

                        // Adds a comma after every piece but the last: with three pieces, counts 0
                        // and 1 pass the test (<= 1) and count 2 fails, giving "A,B,C".
                        if (countPiece <= SheetDate.Pieces.Count - 2)
                            SumPieces += ",";

                        countPiece++;
                    }
                }

                SumPieces += ")";
                dataGridView1.Rows.Add(
                new object[]
                {
                SheetDate.Selected,
                    SumPieces
                });

                // The handler is attached to the grid itself, not the cell, so it is removed
                // before being added to keep a single subscription while this runs once per row.
                dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0].DataGridView.CellMouseClick -= new DataGridViewCellMouseEventHandler(this.NewPiecesGrid_CellMouseClick);
                dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0].DataGridView.CellMouseClick += new DataGridViewCellMouseEventHandler(this.NewPiecesGrid_CellMouseClick);
                // The row height is the height of "Pj" (tall and descending letters) in the grid
                // font, plus 9 scaled by the page scale and rounded up.
                dataGridView1.Rows[dataGridView1.Rows.Count - 1].Height = TextRenderer.MeasureText("Pj", dataGridView1.Font).Height + (int)Math.Ceiling((9f * graphics.PageScale));
            }
        }
        private void NewPiecesGrid_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
                return;
            DataGridViewCell dataGridViewCell = NewPiecesGrid.Rows[e.RowIndex].Cells[e.ColumnIndex];
            bool isControlWithData = false;
            if (dataGridViewCell.GetType() == typeof(DataGridViewCheckBoxCell))
            {
                // Row indexes match item indexes because rows are added in the same order as
                // Items; Selected becomes the opposite of the cell's edited value as read at click
                // time.
                bool oldValueb = (bool)((DataGridViewCheckBoxCell)dataGridViewCell).EditedFormattedValue;
                Model.ChoicesData.Items[e.RowIndex].Selected = !oldValueb;
            }

            foreach (PiecesPerSheet sData in Model.ChoicesData.Items)
            {
                if (sData.Selected)
                {
                    isControlWithData = true;
                }
            }
            btnConfirm.Enabled = isControlWithData;
        }

        private void ConfirmBtn_Click(object sender, EventArgs e)
        {
            OnClickConfirm?.Invoke(sender, e);
        }

        private void CancelBtn_Click(object sender, EventArgs e)
        {
            int index = 0;

            foreach(PiecesPerSheet s in Model.ChoicesData.Items)
            {
                // BackUpChoices is indexed in step with Items, so the item list must not change
                // length between Render and Cancel.
                s.Selected = BackUpChoices[index];
                index++;
            }

            OnClickCancel?.Invoke(sender, e);
        }

        private void MultiPieceReportWorkbookSourceForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The form passes itself as the sender and null for the event data.
            OnFormClosedEvent?.Invoke(this, null);
        }
    }
}
