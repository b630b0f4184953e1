// Part of the Excel stand-in: Excel's window, kept plain.
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Application = Microsoft.Office.Interop.Excel.Application;

namespace ExcelStub
{
    public class ExcelWindow : Form
    {
        private readonly Application app;

        internal ExcelWindow(Application app)
        {
            this.app = app;
            Text = "Excel";
        }

        /// <summary>Redraws from the application's state (any thread).</summary>
        internal void Redraw()
        {
        }
    }
}
