// Part of the Excel stand-in: Excel-DNA's custom task pane (CustomUI.CustomTaskPane) as the host
// keeps it: the user control, its title, width and visibility; the window docks the visible ones.
using System.Windows.Forms;
using ExcelDna.Integration.CustomUI;
using Microsoft.Office.Interop.Excel;
using Application = Microsoft.Office.Interop.Excel.Application;

namespace ExcelStub
{
    public class TaskPane : CustomTaskPane
    {
        private readonly Application app;
        private bool visible;

        internal TaskPane(Application app, object control, string title)
        {
            this.app = app;
            ContentControl = control;
            Title = title;
            Window = app.ActiveWorkbook;
        }

        /// <summary>The workbook active when the pane was made: Excel shows the pane in its window only.</summary>
        internal Workbook Window { get; }

        public object ContentControl { get; }

        public string Title { get; }

        public int Width { get; set; } = 300;

        /// <summary>Showing or hiding raises VisibleStateChange (on the host thread).</summary>
        public bool Visible
        {
            get => visible;
            set
            {
                if (visible != value)
                {
                    app.Host.Invoke(() =>
                    {
                        visible = value;
                        VisibleStateChange?.Invoke(this);
                        app.Changed();
                    });
                }
            }
        }

        public event CustomTaskPaneEvents_VisibleStateChangeEventHandler VisibleStateChange;

        /// <summary>Removes the pane and disposes its control.</summary>
        public void Delete()
        {
            app.Host.Invoke(() =>
            {
                app.TaskPanes.Remove(this);
                (ContentControl as Control)?.Dispose();
                app.Changed();
            });
        }
    }
}
