/*
 * Builds a yes/no confirm dialog from the language model's texts and waits for the answer. It then
 * raises OnClose and returns the answer to the caller. SetLangModel has to run before ShowForm,
 * which reads every text from LangModel.
 */
using PolyWorksObmeVo.Controller.Forms;
using System;

namespace PolyWorksObmeVo.UI.Forms
{
    /// <summary>
    /// Asks whether to update the workbook's formulas now that it is connected; answers YES or NO.
    /// </summary>
    public class UpdateOnConnectForm : IUpdateOnConnectForm
    {
        public event EventHandler OnClose;

        private UpdateOnConnectFormLangModel LangModel { get; set; }

        public DialogResponse ShowForm()
        {
            ConfirmDialog dialog = new ConfirmDialog(new ConfirmDialogModel
            {
                Caption = LangModel.FormTitle,
                Title = LangModel.Message,
                YesBtnText = LangModel.BtnYes,
                NoBtnText = LangModel.BtnNo,
                Buttons = PolyMessageBoxButtons.YesNo,
                ShowIcon = true
            });
            DialogResponse response = dialog.GetResponse();
            // Raised after the dialog has returned and before the answer goes back, whatever the
            // answer was.
            OnClose?.Invoke(this, EventArgs.Empty);
            return response;
        }

        public void SetLangModel(UpdateOnConnectFormLangModel langModel)
        {
            LangModel = langModel;
        }
    }
}
