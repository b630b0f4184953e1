// Stand-in for Excel-DNA's ribbon and task pane types (ExcelDna.Integration.CustomUI). The host side
// that reads the ribbon XML and calls the callbacks is ExcelStub.RibbonHost (Host/Ribbon.cs).
using System;
using ExcelStub;

namespace ExcelDna.Integration.CustomUI
{
    /// <summary>Base class of a ribbon: the host asks GetCustomUI for its XML and calls the named callbacks on it.</summary>
    public class ExcelRibbon : ExcelComAddIn
    {
        public virtual string GetCustomUI(string RibbonID)
        {
            return null;
        }
    }

    public interface IRibbonControl
    {
        string Id { get; }
        string Tag { get; }
    }

    public interface IRibbonUI
    {
        void Invalidate();
        void InvalidateControl(string ControlID);
    }

    public delegate void CustomTaskPaneEvents_VisibleStateChangeEventHandler(CustomTaskPane CustomTaskPaneInst);

    public interface CustomTaskPane
    {
        object ContentControl { get; }
        string Title { get; }
        bool Visible { get; set; }
        int Width { get; set; }
        void Delete();
        event CustomTaskPaneEvents_VisibleStateChangeEventHandler VisibleStateChange;
    }

    public static class CustomTaskPaneFactory
    {
        /// <summary>Creates the user control on the host's thread and a hidden pane that holds it.</summary>
        public static CustomTaskPane CreateCustomTaskPane(Type userControlType, string title)
        {
            var app = ExcelDnaUtil.Current;
            return app.Host.Invoke(() =>
            {
                // Excel-DNA hosts the control in its container at once, so its window handle exists.
                var control = (System.Windows.Forms.Control)Activator.CreateInstance(userControlType);
                control.CreateControl();
                IntPtr handle = control.Handle;
                return app.AddTaskPane(control, title);
            });
        }
    }
}
