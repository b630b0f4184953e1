/*
 * Wraps Excel's main window handle, taken from ExcelDna, in a WinForms NativeWindow at
 * construction and exposes it through the object-typed NativeWindow property.
 */
using ExcelDna.Integration;
using PolyWorksObmeVo.Controller.Forms;
using System.Windows.Forms;

namespace PolyWorksObmeVo.UI.Forms
{
    public class ExcelNativeWindow : IExcelNativeWindow
    {
        public object NativeWindow
        {
            get
            {
                return NativeWindow_;
            }
        }

        public NativeWindow NativeWindow_ { get; set; }

        public ExcelNativeWindow()
        {
            NativeWindow_ = new NativeWindow();
            NativeWindow_.AssignHandle(ExcelDnaUtil.WindowHandle);
        }
    }
}
