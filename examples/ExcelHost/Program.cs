using System;
using Microsoft.Office.Interop.Excel;
using PolyWorksObmeVo.UI.Ribbon;

namespace ExcelHost
{
    /// <summary>
    /// Does Excel's part and no more: creates the stand-in Excel, lets its Excel-DNA part load the
    /// add-in (AutoOpen, the ribbon, the PW worksheet functions), opens a workbook (the file given,
    /// else a new one) and shows the window until it is closed.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            var app = new Application();
            app.LoadAddIn(typeof(PWAddin).Assembly);
            if (args.Length > 0)
            {
                app.Workbooks.Open(args[0]);
            }
            else
            {
                app.Workbooks.Add();
            }
            app.RunWindow();
            app.Quit();
        }
    }
}
