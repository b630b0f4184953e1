using PolyWorksObmeVo.Controller.Forms;

namespace PolyWorksObmeVo.UI.Forms
{
    /// <summary>
    /// Asks whether to save the projects of the inspection application, with the texts of
    /// PolyDialogModel.
    /// </summary>
    public class PolyDialog
    {
        public PolyDialogModel Model { get; set; }

        public PolyDialog()
        {
            Model = new PolyDialogModel();
        }

        /// <summary>
        /// True when the user accepts.
        /// </summary>
        public bool ShowOkForm()
        {
            ConfirmDialog dialog = new ConfirmDialog(new ConfirmDialogModel
            {
                Caption = Model.WindowTitle,
                Title = Model.Title,
                OkBtnText = Model.OkBtnText,
                CancelBtnText = Model.CancelBtnText,
                Buttons = PolyMessageBoxButtons.OKCancel,
                ShowIcon = true
            });
            return dialog.GetResponse() == DialogResponse.YES;
        }
    }
}
