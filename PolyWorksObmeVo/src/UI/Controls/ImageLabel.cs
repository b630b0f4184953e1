using System.Drawing;
using System.Windows.Forms;

namespace PolyWorksObmeVo.UI.Controls
{
    /// <summary>
    /// Warning line of the dialogs: a warning icon followed by text that wraps to the width of the
    /// label, the height following the text.
    /// </summary>
    public class ImageLabel : Label
    {
        public ImageLabel()
        {
            Image = Properties.Resources.warning_16;
            ImageAlign = ContentAlignment.TopLeft;
            TextAlign = ContentAlignment.TopLeft;
            Padding = new Padding(20, 0, 0, 0);
            Dock = DockStyle.Fill;
            AutoSize = false;
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            FitHeight();
        }

        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
            FitHeight();
        }

        private void FitHeight()
        {
            int width = System.Math.Max(1, Width - Padding.Horizontal);
            int height = System.Math.Max(Image.Height, TextRenderer.MeasureText(Text, Font, new Size(width, 0), TextFormatFlags.WordBreak).Height);
            if (Height != height)
            {
                Height = height;
            }
        }
    }
}
