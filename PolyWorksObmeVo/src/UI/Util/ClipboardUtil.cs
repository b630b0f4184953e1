/*
 * Reads and clears the Windows clipboard for callers on any thread. Each static helper starts a
 * new single-threaded-apartment (STA) thread, makes one clipboard call on it, waits for that
 * thread to finish and returns what it captured. The instance methods implement IClipboard by
 * passing straight through to those helpers.
 */
using PolyWorksObmeVo.Controller.Forms;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace PolyWorksObmeVo.UI.Util
{
    public class ClipboardUtil : IClipboard
    {
        public static void ClearClipboard()
        {

            // Windows Forms clipboard calls require an STA thread, so a dedicated thread is used
            // instead of the caller's thread.
            Thread clipboardThread = new Thread(() => {
                Clipboard.Clear();
            });
            clipboardThread.SetApartmentState(ApartmentState.STA);

            // Start the new thread and wait for it to finish
            clipboardThread.Start();
            clipboardThread.Join();
        }

        public static bool ContainsImg()
        {
            bool result = false;
            // The lambda writes into the local result; it is read only after Join, once the thread
            // has finished.
            Thread clipboardThread = new Thread(() => {
                result = Clipboard.ContainsImage();
            });
            clipboardThread.SetApartmentState(ApartmentState.STA);

            // Start the new thread and wait for it to finish
            clipboardThread.Start();
            clipboardThread.Join();
            return result;
        }

        public static Image GetImg()
        {
            // Stays null when the clipboard holds no image, because GetImage returns null in that
            // case.
            Image img = null;

            Thread clipboardThread = new Thread(() => {
                img = Clipboard.GetImage();
            });
            clipboardThread.SetApartmentState(ApartmentState.STA);

            // Start the new thread and wait for it to finish
            clipboardThread.Start();
            clipboardThread.Join();
            return img;
        }

        /// <summary>
        /// Each interface method only delegates, so callers of IClipboard get the same thread
        /// handling.
        /// </summary>
        public void Clear()
        {
            ClearClipboard();
        }

        public bool ContainsImage()
        {
            return ContainsImg();
        }

        public Image GetImage()
        {
            return GetImg();
        }
    }
}
