/*
 * Lets the user pick a .pwk workspace file in an open-file dialog owned by Excel's main window,
 * and stores the path in SelectedFile. ShowDialog runs the dialog directly when the calling thread
 * is STA; otherwise it runs it on a new STA thread, waits for that thread, and rethrows any
 * exception raised there. SelectedFile is cleared at the start of each attempt, so it holds a path
 * only after a true return.
 */
using ExcelDna.Integration;
using PolyWorksObmeVo.Controller.Forms;
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace PolyWorksObmeVo.UI.Forms
{
    public class LaunchInstancesDialog : ILaunchInstancesDialog
    {
        public bool ShowDialog()
        {
            bool ret = false;
            if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
            {
                ret = ShowDialog_();
            }
            else
            {
                ret = ShowDialogUsingSTA();
            }
            return ret;
        }

        private bool ShowDialogUsingSTA()
        {
            bool ret = false;
            Exception exception = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    ret = ShowDialog_();
                }
                catch (Exception e)
                {
                    exception = e;
                }
            });

            // OpenFileDialog needs an STA thread. Join makes the caller wait, so ret and exception
            // are read only after the dialog has closed.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (exception != null)
            {
                throw exception;
            }

            return ret;
        }

        private bool ShowDialog_()
        {
            SelectedFile = string.Empty;
            using (OpenFileDialog fileDialog = new OpenFileDialog())
            {
                fileDialog.Filter = "files (*.pwk)|*.pwk";
                fileDialog.Title = "Open Workspace";

                // Excel's window handle is wrapped only while the dialog is open, then released.
                NativeWindow nativeWindow = new NativeWindow();
                nativeWindow.AssignHandle(ExcelDnaUtil.WindowHandle);
                DialogResult dialogResult = fileDialog.ShowDialog(nativeWindow);
                nativeWindow.ReleaseHandle();

                if (dialogResult == DialogResult.OK && fileDialog.FileNames.Length > 0)
                {
                    SelectedFile = fileDialog.FileNames.First();
                    return true;
                }
            }

            return false;
        }

        public string SelectedFile { get; set; }
    }
}
