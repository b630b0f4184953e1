/*
 * Shows dialogs: message boxes with or without a cancel option, a custom message box that returns
 * nothing, and an Excel save window built from a file name and a map of formats to labels.
 */
using PolyWorksObmeVo.Controller.Forms;
using System.Collections.Generic;

namespace PolyWorksObmeVo.Util
{
    /// <summary>
    /// With implicit numbering, Yes is 0, No is 1 and Cancel is 2, so a default-initialised value
    /// reads as Yes.
    /// </summary>
    public enum CustomDialogResult
    {
        Yes,
        No,
        Cancel
    }
    public interface ICustomDialog
    {
        DialogResponse ShowMessageBoxCancel(string message, string caption);
        SaveDialogResult ShowExcelSaveWindow(string name, Dictionary<object, string> formats);
        DialogResponse ShowMessageBox(string message, string caption);
        void ShowMessageBox_Custom(string message, string caption);
    }
}
