using PolyWorksObmeVo.Controller.Forms;

namespace PolyWorksObmeVo.UI.Forms
{
    /// <summary>
    /// Messages of the migration of older workbooks: a notice, or a question whose accept button
    /// carries the given text. Without a message, the default one of the language model is shown.
    /// </summary>
    public class MigrationDialog : IMigrationDialog
    {
        private MigrationDialogLangModel LangModel { get; set; }

        public MigrationDialog()
        {
            LangModel = new MigrationDialogLangModel();
        }

        public void ShowDialog(string msg = null)
        {
            new ConfirmDialog(CreateModel(msg)).GetResponse();
        }

        public void SetLangModel(MigrationDialogLangModel langModel)
        {
            LangModel = langModel;
        }

        public DialogResponse ShowDialogResponse(string msg, string btnOkTxt)
        {
            ConfirmDialogModel model = CreateModel(msg);
            model.Buttons = PolyMessageBoxButtons.OKCancel;
            model.OkBtnText = btnOkTxt;
            return new ConfirmDialog(model).GetResponse();
        }

        private ConfirmDialogModel CreateModel(string msg)
        {
            return new ConfirmDialogModel
            {
                Caption = LangModel.FormTitle,
                Title = msg ?? LangModel.DefaultMessage,
                ShowIcon = true
            };
        }
    }
}
