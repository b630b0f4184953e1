/*
 * Turns text, caption and button choices into a ConfirmDialogModel and passes it to an
 * IConfirmDialog. The overloads that return nothing call GetConfirmResponse and drop its result.
 * The overloads that return a DialogResponse call GetResponse and pass its answer back to the
 * caller.
 */
using PolyWorksObmeVo.Controller.Forms;
using System.Diagnostics.CodeAnalysis;

namespace PolyWorksObmeVo.UI.Forms
{
    [ExcludeFromCodeCoverage]
    public class PolyMessageBox : IPolyMessageBox
    {
        /// <summary>
        /// Every Show overload sends its model here, so the dialog set by the constructor decides
        /// how the message is shown.
        /// </summary>
        private IConfirmDialog Dialog { get; set; }

        /// <summary>
        /// The parameterless constructor uses ConfirmDialogManager as the dialog.
        /// </summary>
        public PolyMessageBox()
        {
            this.Dialog = new ConfirmDialogManager();
        }

        /// <summary>
        /// This constructor lets a caller supply a different IConfirmDialog.
        /// </summary>
        public PolyMessageBox(IConfirmDialog dialog)
        {
            this.Dialog = dialog;
        }

        public void Show(string text, string caption)
        {
            ConfirmDialogModel dialog = new ConfirmDialogModel
            {
                Title = text,
                Caption = caption
            };

            this.Dialog.GetConfirmResponse(dialog);
        }

        /// <summary>
        /// This overload is the same as the two-argument one, except that it also sets TopMost on
        /// the model.
        /// </summary>
        public void Show(string text, string caption, bool topMost)
        {
            ConfirmDialogModel dialog = new ConfirmDialogModel
            {
                Title = text,
                Caption = caption,
                TopMost = topMost
            };

            this.Dialog.GetConfirmResponse(dialog);
        }

        /// <summary>
        /// This overload always shows OK and Cancel with a custom OK text and an icon, and returns
        /// the user's response.
        /// </summary>
        public DialogResponse Show(string text, string caption, string txtOkButton)
        {
            ConfirmDialogModel dialog = new ConfirmDialogModel
            {
                Title = text,
                Caption = caption,
                Buttons = PolyMessageBoxButtons.OKCancel,
                OkBtnText = txtOkButton,
                ShowIcon = true
            };

            return this.Dialog.GetResponse(dialog);
        }

        public DialogResponse Show(string text, string caption, PolyMessageBoxButtons buttons)
        {
            // This throwaway model only supplies the default button texts that the branches below
            // pick from.
            ConfirmDialogModel d = new ConfirmDialogModel();
            string okBtnTxt = d.OkBtnText;
            string cancelBtnTxt = d.CancelBtnText;

            // The text is remapped by button set. OKCancel shows the Yes and No texts on its two
            // buttons. OK shows the Yes text on its single button. Any other set keeps the default
            // OK and Cancel texts.
            if (buttons == PolyMessageBoxButtons.OKCancel)
            {
                okBtnTxt = d.YesBtnText;
                cancelBtnTxt = d.NoBtnText;
            }
            else if (buttons == PolyMessageBoxButtons.OK)
            {
                okBtnTxt = d.YesBtnText;
            }

            ConfirmDialogModel dialog = new ConfirmDialogModel
            {
                Title = text,
                Caption = caption,
                Buttons = buttons,
                OkBtnText = okBtnTxt,
                CancelBtnText = cancelBtnTxt,
                ShowIcon = true
            };

            return this.Dialog.GetResponse(dialog);
        }
    }
}
