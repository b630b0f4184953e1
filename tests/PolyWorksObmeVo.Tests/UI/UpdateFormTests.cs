/*
 * Drives the update window and the save step of the update flow against a simulated session. The
 * first test registers functions, opens a saved workbook, connects a report and writes a formula
 * into B2. It then finds sheet-level update data and runs the form on Excel's host thread until
 * the close button appears. The second test empties the inspector sessions so the save has no open
 * project, and expects it to throw.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using PolyWorksObmeVo.Controller.Forms;
using PolyWorksObmeVo.Logic;
using PolyWorksObmeVo.Logic.Core.UDF;
using PolyWorksObmeVo.Logic.UI.Forms;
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
        /// <summary>
        /// xUnit creates a new class instance for each test, so each test gets its own session,
        /// which Dispose releases.
        /// </summary>
        private readonly AddinSession session = new AddinSession();

        public void Dispose() => session.Dispose();

        [Fact]
        public async Task ContinueRunsTheUpdateAndShowsItsStatus()
        {
            session.RegisterFunctions();
            session.OpenSavedWorkbook();
            var report = await session.Connect();
            session.Compute("B2", PW_ControlPropertyFromObject.ToStringMacroIfError(AddinSession.Workspace, AddinSession.Project, "Piece 002", "Circle 1", "Diameter", "Meas", 11.97));
            var data = await new UpdateDataFinder(report).FindDataToUpdate(UpdateType.Sheet);
            // The form is created through Host.Invoke so that it belongs to Excel's thread, the
            // same thread the later form calls use.
            UpdateForm form = session.Excel.Host.Invoke(() => new UpdateForm());
            var controller = new UpdateFormController(form, report, UpdateType.Sheet);

            session.Excel.Host.Invoke(() =>
            {
                controller.Start(data);
                FormDriver.Click(form, "btnContinue");
            });

            // WaitUntil polls, and the close button becoming visible is taken as the sign that the
            // update has finished.
            FormDriver.WaitUntil(() => session.Excel.Host.Invoke(() => FormDriver.Find<Button>(form, "btnClose").Visible));
            Assert.True(session.Excel.Host.Invoke(() => FormDriver.Find<DataGridView>(form, "dgProjects").Columns["colStatus"].Visible));
            session.Excel.Host.Invoke(() => form.CloseForm());
        }

        [Fact]
        public async Task ASaveThatFailsBeforeTheUpdateDoesNotPassForDone()
        {
            session.Excel.Workbooks.Add();
            var report = await session.Connect();
            var unsaved = new List<UpdateData> { new UpdateData { WorkspaceFullPath = AddinSession.WorkspacePath, ProjectName = AddinSession.Project } };
            // The project is closed in the application while its save is asked for.
            session.Inspector.Sessions.Clear();
            var controller = new UpdateSaveController(new UpdateProcessLogic(report), new ViewFactory());

            // Start runs inside Host.Invoke and its task is awaited, so an exception from the
            // failing save surfaces here.
            await Assert.ThrowsAnyAsync<Exception>(() => session.Excel.Host.Invoke(() => controller.Start(unsaved)));
        }
    }
}
