/*
 * Implements IPolyDialog by building a fresh PolyDialog on every call and returning what its
 * ShowOkForm reports.
 */
using PolyWorksObmeVo.Controller.Forms;
using System.Diagnostics.CodeAnalysis;

namespace PolyWorksObmeVo.UI.Forms
{
    public class PolyDialogManager: IPolyDialog
    {
        public bool ShowOkDialog()
        {
            PolyDialog dialog = new PolyDialog();
            return dialog.ShowOkForm();
        }  
    }
}
