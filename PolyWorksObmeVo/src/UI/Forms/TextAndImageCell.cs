/*
 * Extends a grid text cell to draw an image near its right edge, on top of the usual text. The
 * image comes from the cell itself or, if the cell has none, from its TextAndImageColumn. Setting
 * an image also changes the cell's padding.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace PolyWorksObmeVo.UI.Forms
{
    public class TextAndImageCell : DataGridViewTextBoxCell
    {
        public Image ImageValue { get; set; }

        public Size ImageSize { get; set; }

        public string Text { get; set; }

        /// <summary>
        /// The base clone copies the cell. The image and its size are then copied onto the clone by
        /// hand so the copy keeps the same picture.
        /// </summary>
        public override object Clone()
        {
            TextAndImageCell c = base.Clone() as TextAndImageCell;
            c.ImageValue = this.ImageValue;
            c.ImageSize = this.ImageSize;
            return c;
        }

        /// <summary>
        /// The cell's own image takes precedence. The column's image is used only when the cell has
        /// none and its owning column is a TextAndImageColumn.
        /// </summary>
        public Image Image
        {
            get
            {
                if (this.OwningColumn == null || this.OwningTextAndImageColumn == null)
                {
                    return this.ImageValue;
                }
                if (this.ImageValue != null)
                {
                    return this.ImageValue;
                }
                else
                {
                    return this.OwningTextAndImageColumn.Image;
                }
            }
            set
            {
                if (this.ImageValue != value)
                {
                    this.ImageValue = value;
                    this.ImageSize = value.Size;

                    Padding padding = this.InheritedStyle.Padding;

                    // This zeroes the left padding and keeps the top, right and bottom values from
                    // the inherited style.
                    this.Style.Padding = new Padding(0, padding.Top, padding.Right, padding.Bottom);
                }
            }
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
                                      DataGridViewElementStates cellState, object value, object formattedValue,
                                      string errorText, DataGridViewCellStyle cellStyle,
                                      DataGridViewAdvancedBorderStyle advancedBorderStyle,
                                      DataGridViewPaintParts paintParts)
        {
            // The base paints the background and text first, so the image is drawn over them.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText,
                cellStyle, advancedBorderStyle, paintParts);

            if (Image != null)
            {
                // The container saves the graphics state so that the clip set below is undone at
                // EndContainer and does not affect later painting.
                GraphicsContainer container = graphics.BeginContainer();
                // The image's top-left corner goes 25 pixels left of the cell's right edge, at the
                // cell's top. For a cell at X=100 with width 80, the right edge is 180 and the
                // image starts at X=155.
                cellBounds.Location = new Point(cellBounds.Right - 25, cellBounds.Y);
                graphics.SetClip(cellBounds);
                // The image is drawn at its own size without scaling, limited by the clip set
                // above.
                graphics.DrawImageUnscaled(this.Image, cellBounds.Location);
                graphics.EndContainer(container);
            }
        }

        private TextAndImageColumn OwningTextAndImageColumn
        {
            get
            {
                return this.OwningColumn as TextAndImageColumn;
            }
        }
    }
}
