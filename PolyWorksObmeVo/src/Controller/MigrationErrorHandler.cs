/*
 * Shows a migration error to the user through the injected dialog and turns the reply into a
 * MigrationErrorUserResponse. The constructor stores the dialog and loads the localized texts, so
 * those texts are fixed when the handler is built. A Polyworks.ControlNotFound error gets a plain
 * message and yields Cancel. Any other error gets a dialog with an OK button and yields
 * ContinueAnyWay only when the user answers OK or YES.
 */
using PolyWorksObmeVo.Resources.Language;

namespace PolyWorksObmeVo.Controller
{
    public class MigrationErrorHandler : IMigrationErrorHandler
    {
        private string DialogMsgErrorControlNotFound { get; set; }
        private string DialogMsgErrorCase { get; set; }
        /// <summary>
        /// Passed as the button text to ShowDialogResponse in AskUser.
        /// </summary>
        public string DialogOkButtonMsg { get; set; }

        private Forms.IMigrationDialog Dialog { get; set; }

        public MigrationErrorHandler(Forms.IMigrationDialog dialog)
        {
            Dialog = dialog;
            SetStrings();
        }

        private void SetStrings()
        {
            // The language model is set here once and set again before each dialog in AskUser.
            Dialog.SetLangModel(PrepareDialogLangModel());
            DialogMsgErrorControlNotFound = language.RL0208;
            DialogMsgErrorCase = language.RL0104;
            DialogOkButtonMsg = language.RL0209;
        }

        public MigrationErrorUserResponse AskUser(System.Exception error)
        {
            // Uses the generic error-case text as the message.
            return AskUser(error, DialogMsgErrorCase);
        }

        public MigrationErrorUserResponse AskUser(System.Exception error, string continueAnyWayErrorMsg)
        {
            // Cancel is the default; only the non-ControlNotFound branch can change it.
            MigrationErrorUserResponse response = MigrationErrorUserResponse.Cancel;

            // The result of ShowDialog is not read here, so this branch cannot let the user
            // continue.
            if (error is Polyworks.ControlNotFound)
            {
                Dialog.SetLangModel(PrepareDialogLangModelForError());
                Dialog.ShowDialog(DialogMsgErrorControlNotFound);
            }
            else
            {
                Dialog.SetLangModel(PrepareDialogLangModelForError());
                Forms.DialogResponse dialog = Dialog.ShowDialogResponse(continueAnyWayErrorMsg, DialogOkButtonMsg);

                // Any other reply, such as a cancel or a closed window, leaves the response at
                // Cancel.
                if (dialog == Forms.DialogResponse.OK || dialog == Forms.DialogResponse.YES)
                {
                    response = MigrationErrorUserResponse.ContinueAnyWay;
                }
            }
            

            return response;
        }

        /// <summary>
        /// Builds the same title and default message as PrepareDialogLangModel.
        /// </summary>
        private Forms.MigrationDialogLangModel PrepareDialogLangModelForError()
        {

            return new Forms.MigrationDialogLangModel
            {
                FormTitle = language.RL0153,
                DefaultMessage = language.RL0094
            };
        }

        private Forms.MigrationDialogLangModel PrepareDialogLangModel()
        {

            return new Forms.MigrationDialogLangModel
            {
                FormTitle = language.RL0153,
                DefaultMessage = language.RL0094
            };
        }

    }
}
