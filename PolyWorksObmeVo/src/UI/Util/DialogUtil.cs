/*
 * Translates between the Windows Forms dialog enums and the application's own dialog types. One
 * overload maps a DialogResult to a DialogResponse. The other maps a PolyMessageBoxButtons value
 * to a MessageBoxButtons value.
 */
using System.Windows.Forms;
using PolyWorksObmeVo.Controller.Forms;

namespace PolyWorksObmeVo.UI.Util
{
    class DialogUtil
    {
        public static DialogResponse Convert(DialogResult dlgResult)
        {
            
            // Results other than OK, No and Yes, such as Cancel or Abort, keep this NoResponse
            // default.
            DialogResponse dlgReponse = DialogResponse.NoResponse;

            switch (dlgResult)
            {
                case DialogResult.OK:
                    dlgReponse = DialogResponse.OK;
                    break;
                case DialogResult.No:
                    dlgReponse = DialogResponse.NO;
                    break;
                case DialogResult.Yes:
                    dlgReponse = DialogResponse.YES;
                    break;
            }
            return dlgReponse;
        }

        /// <summary>
        /// Values are matched by name; for example, OKCancel maps to MessageBoxButtons.OKCancel.
        /// </summary>
        public static MessageBoxButtons Convert(PolyMessageBoxButtons btns)
        {
            
            switch(btns)
            {
                case PolyMessageBoxButtons.AbortRetryIgnore:
                    return MessageBoxButtons.AbortRetryIgnore;
                case PolyMessageBoxButtons.OK:
                    return MessageBoxButtons.OK;
                case PolyMessageBoxButtons.OKCancel:
                    return MessageBoxButtons.OKCancel;
                case PolyMessageBoxButtons.RetryCancel:
                    return MessageBoxButtons.RetryCancel;
                case PolyMessageBoxButtons.YesNo:
                    return MessageBoxButtons.YesNo;
                // Any value not matched above falls back to YesNoCancel.
                default:
                    return MessageBoxButtons.YesNoCancel;
            }
        }
    }
}
