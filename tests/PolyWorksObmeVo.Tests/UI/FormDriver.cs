using System;
using System.Linq;
using System.Windows.Forms;

namespace PolyWorksObmeVo.Tests.UI
{
    /// <summary>
    /// Acts on a window as a user would, once it is shown: a timer on the showing thread finds the
    /// open window of the given type and hands it to the test. A window left open longer than ten
    /// seconds is closed, so a test fails instead of waiting.
    /// </summary>
    internal static class FormDriver
    {
        private static bool excelStarted;

        /// <summary>
        /// Under Mono, WinForms marshals every awaited continuation through the first thread of the
        /// process that ran a message loop. Excel's (stand-in) thread is made that thread before a
        /// test shows a dialog on its own thread, as the add-in's dialogs run on Excel's thread.
        /// </summary>
        public static void StartExcelThread()
        {
            if (!excelStarted)
            {
                new Microsoft.Office.Interop.Excel.Application().Quit();
                excelStarted = true;
            }
        }

        public static TResult WhenShown<TForm, TResult>(Action<TForm> act, Func<TResult> show) where TForm : Form
        {
            DateTime start = DateTime.Now;
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    TForm form = Application.OpenForms.OfType<TForm>().FirstOrDefault(f => f.Visible);
                    if (form != null)
                    {
                        timer.Stop();
                        act(form);
                    }
                    else if (DateTime.Now - start > TimeSpan.FromSeconds(10))
                    {
                        timer.Stop();
                        foreach (Form open in Application.OpenForms.OfType<TForm>().ToList())
                        {
                            open.Close();
                        }
                    }
                };
                timer.Start();
                return show();
            }
        }

        public static void Click(Form form, string buttonName)
        {
            ((Button)form.Controls.Find(buttonName, true).Single()).PerformClick();
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Polls until the condition holds; fails after twenty seconds.
        /// </summary>
        public static void WaitUntil(Func<bool> condition)
        {
            var watch = System.Diagnostics.Stopwatch.StartNew();
            while (!condition())
            {
                Xunit.Assert.True(watch.ElapsedMilliseconds < 20000, "timed out");
                System.Threading.Thread.Sleep(50);
            }
        }
    }
}
