/*
 * Shows the application's save and message dialogs through ICustomDialog and turns their outcome
 * into DialogResponse values. The save dialog builds its filter from the values of a format
 * dictionary and maps the chosen filter back to that dictionary's key. The message methods pass a
 * button set to PolyMessageBox.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PolyWorksObmeVo.Util;
using PolyWorksObmeVo.Controller.Forms;
using static PolyWorksObmeVo.Controller.Forms.DialogResponse;

namespace PolyWorksObmeVo.UI.Forms
{
    public class CustomDialog : ICustomDialog
    {
        public SaveDialogResult ShowExcelSaveWindow(string name, Dictionary<object, string> formats)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            // Each value must be a full description|pattern pair so that filter positions line up
            // with dictionary entries.
            saveFileDialog.Filter = string.Join("|", formats.Select(x => x.Value).ToArray());
            if (!string.IsNullOrEmpty(name))
            {
                saveFileDialog.FileName = name;
            }
            saveFileDialog.CreatePrompt = false;
            saveFileDialog.AddExtension = true;
            saveFileDialog.DefaultExt = "xlsx";

            SaveDialogResult resultat = new SaveDialogResult();
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                resultat.Result = YES;
                // FilterIndex is one-based, so choosing the second filter gives ElementAt(1), the
                // second entry in the dictionary's enumeration order.
                resultat.Format = formats.ElementAt(saveFileDialog.FilterIndex - 1).Key;
                resultat.File = saveFileDialog.FileName;
            }
            else
            {
                // Any result other than OK counts as Cancel, and Format and File stay unset.
                resultat.Result = Cancel;
            }
            return resultat;
        }

        public DialogResponse ShowMessageBoxCancel(string message, string caption)
        {
            return ShowMessageBox(message, caption, PolyMessageBoxButtons.YesNoCancel);
        }

        public DialogResponse ShowMessageBox(string message, string caption)
        {
            return ShowMessageBox(message, caption, PolyMessageBoxButtons.OK);
        }

        public void ShowMessageBox_Custom(string message, string caption)
        {
            PolyMessageBox mess = new PolyMessageBox();
            mess.Show(message, caption);
        }

        DialogResponse ShowMessageBox(string message, string caption, PolyMessageBoxButtons buttons)
        {
            PolyMessageBox mess = new PolyMessageBox();
            return mess.Show(message, caption, buttons);
        }
    }
}
