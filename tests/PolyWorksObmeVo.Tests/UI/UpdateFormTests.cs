using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using PolyWorksObmeVo.Controller.Forms;
using PolyWorksObmeVo.Logic;
using PolyWorksObmeVo.Logic.Core.UDF;
using PolyWorksObmeVo.Tests.Logic;
using PolyWorksObmeVo.UI.Forms;
using Xunit;

namespace PolyWorksObmeVo.Tests.UI
{
    /// <summary>
    /// The update window on Excel's thread, as the update command opens it for a connected report.
    /// </summary>
    public class UpdateFormTests : IDisposable
    {
        private readonly AddinSession session = new AddinSession();

        public void Dispose() => session.Dispose();

        [Fact]
        public async Task ContinueUpdatesTheReportAndShowsWhatWasUpdated()
        {
            session.RegisterFunctions();
            session.OpenSavedWorkbook();
            var report = await session.Connect();
            session.Compute("B2", PW_ControlPropertyFromObject.ToStringMacroIfError(AddinSession.Workspace, AddinSession.Project, "Piece 002", "Circle 1", "Diameter", "Meas", 11.97));
            session.Inspector.GetWorkspace(AddinSession.WorkspacePath).GetProject(AddinSession.Project).Objects
                .First(o => (string)o["Name"] == "Circle 1")["Dimensions"][0]["Meas"]["Piece 002"] = 12.04;
            var data = await new UpdateDataFinder(report).FindDataToUpdate(UpdateType.Sheet);
            UpdateForm form = session.Excel.Host.Invoke(() => new UpdateForm());
            var controller = new UpdateFormController(form, report, UpdateType.Sheet);

            session.Excel.Host.Invoke(() =>
            {
                controller.Start(data);
                FormDriver.Click(form, "btnContinue");
            });

            FormDriver.WaitUntil(() => session.Excel.Host.Invoke(() => FormDriver.Find<Button>(form, "btnClose").Visible));
            session.Excel.WaitForMacros();
            Worksheet sheet = session.Excel.ActiveSheet;
            Assert.Equal(12.04, sheet.Range["B2"].Value);
            Assert.True(session.Excel.Host.Invoke(() => FormDriver.Find<DataGridView>(form, "dgProjects").Columns["colStatus"].Visible));
            session.Excel.Host.Invoke(() => form.CloseForm());
        }
    }
}
