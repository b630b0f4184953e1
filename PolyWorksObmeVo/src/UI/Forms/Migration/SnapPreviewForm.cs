using PolyWorksObmeVo.Controller.Forms.Migration;
using System.Windows.Forms;

namespace PolyWorksObmeVo.UI.Forms.Migration
{
    /// <summary>
    /// Shows the picture of a snapshot whose piece id is being converted. Closing it only hides
    /// it, so the same window shows the next preview.
    /// </summary>
    public partial class SnapPreviewForm : Form, ISnapPreviewForm
    {
        public SnapPreviewFormModel Model { get; set; }

        public SnapPreviewForm()
        {
            InitializeComponent();
            Model = new SnapPreviewFormModel();
            FormClosing += (s, e) =>
            {
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    Hide();
                }
            };
        }

        public void ShowForm()
        {
            Show();
            Activate();
        }

        public void Render()
        {
            Text = Model.Strings.Title;
            btnClose.Text = Model.Strings.Close;
            pbPreview.Image = Model.Preview;
        }

        private void BtnClose_Click(object sender, System.EventArgs e)
        {
            Hide();
        }
    }
}
