/*
 * Shows a yes/no confirm dialog with the disconnect texts and maps its answer to OK or Cancel.
 * SetLangModel must run first, since ShowForm reads every text from LangModel.
 */
using PolyWorksObmeVo.Controller.Forms;
using PolyWorksObmeVo.Controller.TaskPane;
using PolyWorksObmeVo.UI.Forms;

namespace PolyWorksObmeVo.UI.TaskPane
{
    /// <summary>
    /// Asks the user to confirm a disconnect; Yes answers OK.
    /// </summary>
    public class DisconnectDialog : IDisconnectDialog
    {
        private DisconnectWindowLangModel LangModel { get; set; }

        public DialogResponse ShowForm()
        {
            ConfirmDialog dialog = new ConfirmDialog(new ConfirmDialogModel
            {
                Caption = LangModel.WindowTitleText,
                Title = LangModel.WindowBodyText,
                YesBtnText = LangModel.ButtonYes,
                NoBtnText = LangModel.ButtonNo,
                Buttons = PolyMessageBoxButtons.YesNo,
                ShowIcon = true
            });
            // Every answer other than YES becomes Cancel.
            return dialog.GetResponse() == DialogResponse.YES ? DialogResponse.OK : DialogResponse.Cancel;
        }

        public void SetLangModel(PolyworksTaskPanelLangModel langModel)
        {
            // Only the disconnect part of the task pane's language model is kept.
            LangModel = langModel.DisconnectWindowLangModel;
        }
    }
}
