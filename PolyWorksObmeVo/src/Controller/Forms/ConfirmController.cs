/*
 * Shows an insertion warning dialog only while the InsertWarning session preference is True. The
 * dialog model is built once in the constructor and reused on every call. A true response from the
 * form turns the preference off, so later calls skip the dialog.
 */
using PolyWorksObmeVo.Logic.IO;
using PolyWorksObmeVo.Resources.Language;
using PolyWorksObmeVo.Util;

namespace PolyWorksObmeVo.Controller.Forms
{
    public class ConfirmController : IConfirmController
    {
        private ConfirmDialogModel Model { get; set; }
        private IConfirmDialog Form { get; set; }

        public ConfirmController(IConfirmDialog form)
        {
            Form = form;
            Init();
        }

        private void Init()
        {
            Model = new ConfirmDialogModel()
            {
                Title = language.RL0144,
                ShowCheck = true
            };
        }

        public void NotifyInsertionWarning()
        {
            if (SessionManager.Preferences.InsertWarning == ConfirmType.True)
            {
                if (Form.GetConfirmResponse(Model))
                {
                    SessionManager.Preferences.InsertWarning = ConfirmType.False;
                }
            }
        }
    }
}
