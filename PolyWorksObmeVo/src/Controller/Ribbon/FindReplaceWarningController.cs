/*
 * Shows a find-and-replace warning until the user accepts it once. LaunchWarning reads the stored
 * preferences and checks whether the workbook holds report items. When the user confirms, it
 * clears the prompt flag and writes the preferences back, so later calls stay silent.
 */
using PolyWorksObmeVo.Controller.Forms;
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Logic.IO;
using PolyWorksObmeVo.Resources.Language;

namespace PolyWorksObmeVo.Controller.Ribbon
{
    public class FindReplaceWarningController
    {
        private IConfirmDialog Form { get; set; }
        private IRLPreferencesWrapper Preferences { get; set; }
        private IReportWorkbook Workbook { get; set; }

        public FindReplaceWarningController(IConfirmDialog form, IRLPreferencesWrapper preferences, IReportWorkbook workbook)
        {
            Form = form;
            Preferences = preferences;
            Workbook = workbook;
        }

        public void LaunchWarning()
        {
            string msg = language.RL0147;
            RLPreferences preferences = Preferences.Read();
            bool containsReportItems = Workbook.ContainsReportItems();
            ConfirmDialogModel confirmModel = new ConfirmDialogModel()
            {
                Title = msg
            };

            // The && short-circuits, so the dialog appears only when the workbook has report items
            // and the flag is still set. Declining leaves the flag set, so the warning comes back
            // next time.
            if (containsReportItems && preferences.PromptFindReplaceWarning &&  Form.GetConfirmResponse(confirmModel))
            {
                preferences.PromptFindReplaceWarning = false;
                Preferences.Write(preferences);
            }
        }
    }
}
