/*
 * Computes each of the add-in's worksheet functions in a connected report and compares the cell
 * with its expected sample value. It then checks two failure cases: the application going away and
 * an object that does not exist. Connected performs the setup every test needs, in order: register
 * the functions, open a saved workbook, connect.
 */
using System;
using System.Threading.Tasks;
using PolyWorksObmeVo.Logic.Core.UDF;
using Xunit;

namespace PolyWorksObmeVo.Tests.Logic
{
    /// <summary>
    /// The six worksheet functions computing cells of a connected report from the sample data, as
    /// the add-in writes them (wrapped in IFERROR with the value shown when inserted).
    /// </summary>
    public class WorksheetFunctionTests : IDisposable
    {
        private const string Ws = AddinSession.Workspace, Project = AddinSession.Project;
        private readonly AddinSession session = new AddinSession();

        public void Dispose() => session.Dispose();

        private async Task Connected()
        {
            session.RegisterFunctions();
            session.OpenSavedWorkbook();
            await session.Connect();
        }

        [Fact]
        public async Task EachFunctionComputesItsValueFromTheApplication()
        {
            await Connected();

            Assert.Equal("BR-4410-A", session.Compute("A1", PW_ProjectProperty.ToStringMacroIfError(Ws, Project, "PartNumber")));
            Assert.Equal("SN-1001", session.Compute("A2", PW_PieceProperty.ToStringMacroIfError(Ws, Project, "Piece 001", "SerialNumber")));
            Assert.Equal("Mounting hole", session.Compute("A3", PW_ObjectProperty.ToStringMacroIfError(Ws, Project, "Piece 002", "Circle 1", "CustomProperties.Zone")));
            // Numeric results compare as doubles and text results as strings.
            Assert.Equal(11.97, session.Compute("A4", PW_ControlPropertyFromObject.ToStringMacroIfError(Ws, Project, "Piece 002", "Circle 1", "Diameter", "Meas")));
            // Flatness is reached through the Overview control view, not through an object.
            Assert.Equal(0.034, session.Compute("A5", PW_ControlPropertyFromControlView.ToStringMacroIfError(Ws, Project, "Piece 002", "Overview", "Flatness", "Meas")));
            Assert.Equal("Flatness", session.Compute("A6", PW_ReportTableValue.ToStringMacroIfError(Ws, Project, "Piece 002", "Control Table", "1", "1")));
        }

        [Fact]
        public async Task AFormulaShowsItsFallbackWhenTheApplicationIsGone()
        {
            await Connected();
            Assert.Equal("BR-4410-A", session.Compute("A1", PW_ProjectProperty.ToStringMacroIfError(Ws, Project, "PartNumber")));

            // The application closes: the instance the report is connected to answers no more.
            InspectorStandIn.InspectorApplication.Load();

            // A2 shows SN-old, the fallback given as the last argument, and not Piece 001's
            // SN-1001.
            Assert.Equal("SN-old", session.Compute("A2", PW_PieceProperty.ToStringMacroIfError(Ws, Project, "Piece 001", "SerialNumber", "SN-old")));
        }

        [Fact]
        public async Task AMissingObjectShowsMissing()
        {
            await Connected();

            // A missing object shows #MISSING!, not its fallback "old".
            Assert.Equal("#MISSING!", session.Compute("B1", PW_ObjectProperty.ToStringMacroIfError(Ws, Project, "Piece 002", "Circle 9", "Name", "old")));
        }
    }
}
