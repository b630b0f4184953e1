/*
 * Implements IConfirmDialog by building a new ConfirmDialog from the given model on every call and
 * returning its answer, either a bool or a DialogResponse.
 */
using PolyWorksObmeVo.Controller.Forms;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace PolyWorksObmeVo.UI.Forms
{
    [ExcludeFromCodeCoverage]
    public class ConfirmDialogManager : IConfirmDialog
    {
        /// <summary>
        /// No dialog is cached; each call starts again from the model.
        /// </summary>
        public bool GetConfirmResponse(ConfirmDialogModel model)
        {
            ConfirmDialog confirmDialog = new ConfirmDialog(model);
            return confirmDialog.GetConfirmResponse();
        }

        public DialogResponse GetResponse(ConfirmDialogModel model)
        {
            ConfirmDialog confirmDialog = new ConfirmDialog(model);
            return confirmDialog.GetResponse();
        }
    }
}
