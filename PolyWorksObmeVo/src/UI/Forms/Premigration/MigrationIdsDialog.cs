using PolyWorksObmeVo.Controller.Forms;
using PolyWorksObmeVo.Controller.Forms.Migration;

namespace PolyWorksObmeVo.UI.Forms.Premigration
{
    /// <summary>
    /// Asks before the old piece ids of a workbook are converted, or shows a notice about it.
    /// </summary>
    public class MigrationIdsDialog : IMigrationIdsDialog
    {
        private MigrationIdsDialogLangModel LangModel { get; set; }

        public MigrationIdsDialog()
        {
            LangModel = new MigrationIdsDialogLangModel();
        }

        public void SetLangModel(MigrationIdsDialogLangModel langModel)
        {
            LangModel = langModel;
        }

        public void ShowDialog(string msg = null)
        {
            new ConfirmDialog(new ConfirmDialogModel
            {
                Caption = LangModel.Title,
                Title = msg ?? LangModel.Message,
                ShowIcon = true
            }).GetResponse();
        }

        /// <summary>
        /// The accept button carries the language model's convert text.
        /// </summary>
        public DialogResponse ShowDialogResponse()
        {
            return new ConfirmDialog(new ConfirmDialogModel
            {
                Caption = LangModel.Title,
                Title = LangModel.Message,
                OkBtnText = LangModel.OkButton,
                Buttons = PolyMessageBoxButtons.OKCancel,
                ShowIcon = true
            }).GetResponse();
        }
    }
}
