using PolyWorksObmeVo.Controller.Forms;
using PolyWorksObmeVo.UI.Forms;
using Xunit;

namespace PolyWorksObmeVo.Tests.UI
{
    /// <summary>
    /// The add-in's dialogs as the controllers use them, answered by clicking their buttons.
    /// </summary>
    public class DialogTests
    {
        [Theory]
        [InlineData("btnYes", DialogResponse.YES)]
        [InlineData("btnNo", DialogResponse.NO)]
        [InlineData("btnCancel", DialogResponse.Cancel)]
        public void MessageBoxAnswersTheButtonPressed(string button, DialogResponse expected)
        {
            DialogResponse response = FormDriver.WhenShown<ConfirmDialog, DialogResponse>(
                form => FormDriver.Click(form, button),
                () => new PolyMessageBox().Show("Save the changes?", "Report", PolyMessageBoxButtons.YesNoCancel));

            Assert.Equal(expected, response);
        }
    }
}
