/*
 * Carries the save window's outcome: the user's response, the chosen file path and the selected
 * format key, typed object because it may hold either format enum.
 */
namespace PolyWorksObmeVo.Util
{
    using System.Diagnostics.CodeAnalysis;
    using PolyWorksObmeVo.Controller.Forms;

    [ExcludeFromCodeCoverage]
    public class SaveDialogResult
    {
        public DialogResponse Result { get; set; }

        public string File { get; set; }

        public object Format { get; set; }
    }
}
