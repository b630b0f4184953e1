/*
 * Draws a checkbox centered in a DataGridView column header and toggles it when a click lands on
 * the glyph. Paint records the glyph size, the glyph position and the cell origin, all in grid
 * coordinates. OnMouseClick reuses these values to hit-test, so a click only registers after the
 * header has been painted at least once. Each toggle raises OnCheckBoxHeaderClick with the new
 * state.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace PolyWorksObmeVo.UI.Forms
{
    class CheckBoxHeaderCell : DataGridViewColumnHeaderCell
    {
        /// <summary>
        /// Stays zero until the first Paint, so the hit test fails for any click before then.
        /// </summary>
        private Size checkboxsize;
        private Point location;
        private Point cellboundsLocation;
        private CheckBoxState state = CheckBoxState.UncheckedNormal;

        public CheckType ChecHeaderState { get; set; }

        public event PolyWorksObmeVo.UI.Forms.CheckBoxHeaderClickHandler OnCheckBoxHeaderClick;

        public CheckBoxHeaderCell()
        {
            location = new Point();
            cellboundsLocation = new Point();
            ChecHeaderState = CheckType.Checked;
        }

        protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
        {
            // Mouse coordinates are relative to the cell, so the cell origin is added before
            // comparing with location; a cell at X 100 plus e.X 25 gives 125.
            Point p = new Point(e.X + this.cellboundsLocation.X, e.Y + this.cellboundsLocation.Y);
            // The strict comparisons leave the glyph's edge pixels outside the hit area.
            if (p.X > location.X && p.X < location.X + checkboxsize.Width && p.Y > location.Y && p.Y < location.Y + checkboxsize.Height)
            {
                // Unchecked becomes Checked, and every other state, including Indeterminate and
                // CheckedDisabled, becomes Unchecked.
                if (ChecHeaderState == CheckType.Unchecked)
                {
                    ChecHeaderState = CheckType.Checked;
                }
                else
                {
                    ChecHeaderState = CheckType.Unchecked;
                }
                if (this.OnCheckBoxHeaderClick != null)
                {
                    this.OnCheckBoxHeaderClick(new PolyWorksObmeVo.UI.Forms.CheckBoxHeaderCellEventArgs((int)this.ChecHeaderState));
                    this.DataGridView.InvalidateCell(this);
                }
            }
            base.OnMouseClick(e);
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates dataGridViewElementState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // Paint the base content
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, dataGridViewElementState, value,
            formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            //Get the column header cell bounds
            checkboxsize = CheckBoxRenderer.GetGlyphSize(graphics, CheckBoxState.UncheckedPressed);
            // Centers the glyph in the cell: a cell at X 100 that is 60 wide, with a 13-pixel
            // glyph, gives 100 + 30 - 6 = 124.
            location.X = (cellBounds.X + (cellBounds.Width / 2)) - (checkboxsize.Width / 2);
            location.Y = (cellBounds.Y + (cellBounds.Height / 2)) - (checkboxsize.Height / 2);
            this.cellboundsLocation = cellBounds.Location;
            Rectangle newRect = cellBounds;
            newRect.X = cellBounds.X + 1;

            string checkboxcontent = "";

            if (ChecHeaderState == CheckType.Checked)
            {
                state = CheckBoxState.CheckedNormal;
            }else if (ChecHeaderState == CheckType.Unchecked)
            {
                state = CheckBoxState.UncheckedNormal;
            }else if (ChecHeaderState == CheckType.Indeterminate)
            {
                // Indeterminate has no renderer state of its own here, so it is drawn as an
                // unchecked box with a filled square as its text.
                state = CheckBoxState.UncheckedNormal;
                checkboxcontent = "◼";
            }
            else if (ChecHeaderState == CheckType.CheckedDisabled)
            {
                state = CheckBoxState.CheckedDisabled;
            }

            Font fontContent = new Font(Control.DefaultFont, FontStyle.Regular);
            CheckBoxRenderer.DrawCheckBox(graphics, this.location, newRect, checkboxcontent, fontContent, false, state);
        }
    }
}
