/*
 * Checks what a report shows when the application's values change after its formulas were written.
 * Both tests edit the sample data in session.Inspector after computing cells, so that the cells
 * and the application disagree. The first test reopens the workbook and expects the saved value to
 * stay. The second runs UpdateDataFinder, then UpdateFormLogic for UpdateType.Sheet, and expects
 * only the active sheet to take the new values.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Office.Interop.Excel;
using Newtonsoft.Json.Linq;
using PolyWorksObmeVo.Logic;
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Logic.Core.UDF;
using PolyWorksObmeVo.Logic.UI.Forms;
using Xunit;

namespace PolyWorksObmeVo.Tests.Logic
{
    /// <summary>
    /// Values kept in a saved report, and the update that brings in the application's new values.
    /// </summary>
    public class UpdateTests : IDisposable
    {
        private const string Ws = AddinSession.Workspace, Project = AddinSession.Project;
        private readonly AddinSession session = new AddinSession();

        public void Dispose() => session.Dispose();

        /// <summary>
        /// The Meas node of Circle 1's Diameter in the live data. Indexing it by piece name sets
        /// that piece's measured value, as done for Piece 002 below.
        /// </summary>
        private JToken Diameter => AddinSession.Circle1Diameter(session.Inspector)["Meas"];

        [Fact]
        public async Task APendingFormulaKeepsItsSavedValueWhenTheReportConnects()
        {
            session.RegisterFunctions();
            // A new workbook, unlike the saved one the other tests open.
            var wb = session.Excel.Workbooks.Add();
            await session.Connect();
            var formula = PW_ProjectProperty.ToString(Ws, Project, "PartNumber");
            Assert.Equal("BR-4410-A", session.Compute("A1", formula));
            // The part number changes after A1 was computed, so the cell and the application now
            // disagree.
            session.Inspector.GetWorkspace(AddinSession.WorkspacePath).GetProject(Project).Properties["Part Number"] = "BR-4410-Z";

            // Reopening and connecting again must leave A1 at its saved value.
            Worksheet sheet = session.Reopen(wb).ActiveSheet;
            await session.Connect();

            Assert.Equal("BR-4410-A", session.WaitForValue(sheet.Range["A1"]));
            // The cell's formula now has the IFERROR form, with the saved value BR-4410-A as its
            // fallback.
            Assert.Equal(IFErrorMacro.AddIfErrorFormula(formula, "BR-4410-A"), sheet.Range["A1"].Formula);
            // The reopened report tracks exactly that one formula.
            Assert.Single(session.Report.GetFormulas());
        }

        [Fact]
        public async Task UpdatingASheetBringsInTheActivePiecesNewValues()
        {
            session.RegisterFunctions();
            var wb = session.OpenSavedWorkbook();
            var report = await session.Connect();
            var formula = PW_ControlPropertyFromObject.ToStringMacroIfError(Ws, Project, "Piece 002", "Circle 1", "Diameter", "Meas", 11.97);
            // The added sheet gets the same formula in B2, so the test can show that the update
            // leaves it alone.
            Worksheet other = wb.Sheets.Add();
            Assert.Equal(11.97, session.Compute("B2", formula));
            ((Worksheet)wb.Sheets[2]).Activate();
            Assert.Equal(11.97, session.Compute("B2", formula));
            // B3 reads the template's nominal diameter, which is 12 at insert.
            var template = PW_ControlPropertyFromObject.ToStringMacroIfError(Ws, Project, "Template A", "Circle 1", "Diameter", "Nom", 12);
            session.Compute("B3", template);
            // Both formulas are now stale: Piece 002 measures 12.04 and the template's nominal is
            // 12.01.
            Diameter["Piece 002"] = 12.04;
            AddinSession.Circle1Diameter(session.Inspector)["Nom"] = 12.01;

            // FindDataToUpdate collects the formulas of the active sheet. Start then applies them
            // and raises OnUpdate, whose data is captured in updated.
            var data = await new UpdateDataFinder(report).FindDataToUpdate(UpdateType.Sheet);
            var logic = new UpdateFormLogic(report) { UpdateType = UpdateType.Sheet };
            UpdateData updated = null;
            logic.OnUpdate += (s, e) => updated = e;
            await logic.Start(data);
            session.Excel.WaitForMacros();

            Worksheet sheet = session.Excel.ActiveSheet;
            Assert.Equal(12.04, sheet.Range["B2"].Value);
            // The IFERROR fallback inside the formula follows the new value: 11.97 in the formula
            // text becomes 12.04.
            Assert.Equal(formula.Replace("11.97", "12.04"), sheet.Range["B2"].Formula);
            // Template A is switched to as a template, and Piece 002 is active again after.
            Assert.Equal<object>(12.01, sheet.Range["B3"].Value);
            // Both pieces read during the update are reported. The names are sorted so the
            // comparison does not depend on order.
            Assert.Equal(new[] { "Piece 002", "Template A" }, updated.PiecesUpdated.Select(p => p.Name).OrderBy(n => n));
            Assert.Equal("Piece 002", session.Inspector.GetWorkspace(Ws).GetProject(Project).ActivePiece);
            // Nothing outside the sheet changes, also once the application's notifications are in.
            await Task.Delay(1000);
            session.Excel.WaitForMacros();
            // The other sheet's B2 still shows the old 11.97.
            Assert.Equal(11.97, other.Range["B2"].Value);
        }
    }
}
