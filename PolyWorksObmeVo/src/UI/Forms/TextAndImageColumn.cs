/*
 * Supplies a grid column whose cell template is a TextAndImageCell. It holds a default image that
 * those cells use when they have none of their own.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PolyWorksObmeVo.UI.Forms
{
    public class TextAndImageColumn : DataGridViewTextBoxColumn
    {
        public Image ImageValue { get; set; }

        private Size imageSize { get; set; }

        public string Text { get; set; }

        public TextAndImageColumn()
        {
            // Setting this template makes every cell the column creates a TextAndImageCell, which
            // can then fall back to this column's Image.
            this.CellTemplate = new TextAndImageCell();
        }

        /// <summary>
        /// The clone copies the image and its size as well, so a copied column keeps its default
        /// image.
        /// </summary>
        public override object Clone()
        {
            TextAndImageColumn c = base.Clone() as TextAndImageColumn;
            c.ImageValue = this.ImageValue;
            c.imageSize = this.imageSize;
            return c;
        }

        public Image Image
        {
            get
            {
                return ImageValue;
            }
            set
            {
                if (this.Image != value)
                {
                    this.ImageValue = value;
                    this.imageSize = value.Size;

                    // InheritedStyle is checked for null first. When a style is present, the
                    // column's default cell style gets zero left padding and keeps the other
                    // sides.
                    if (this.InheritedStyle != null)
                    {
                        Padding padding = this.InheritedStyle.Padding;
                        this.DefaultCellStyle.Padding = new Padding(0, padding.Top, padding.Right, padding.Bottom);
                    }
                }
            }
        }

        private TextAndImageCell TextAndImageCellTemplate
        {
            get
            {
                return this.CellTemplate as TextAndImageCell;
            }
        }

        /// <summary>
        /// This exposes the stored image size read-only to code inside the same assembly.
        /// </summary>
        internal Size ImageSize
        {
            get
            {
                return this.imageSize;
            }
        }
    }
}
