/*
 * These tests build reports through AddinSession.OlderReport: formulas are computed while
 * connected, the workbook is stamped with an older RLVersion, then saved and reopened without a
 * connection. MigrationLegacyProcess or MigrationController then rewrites cell A1, and each test
 * checks the new formula, its value and the version stamp. Each test gets its own AddinSession,
 * and Dispose disconnects the reports, calls Finish and quits Excel. The last test writes a
 * workbook file by hand as XML, with a customXml part holding version 21.4 and the project data,
 * and checks that opening it alone calls for migration.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Threading.Tasks;
using Microsoft.Office.Interop.Excel;
using PolyWorksObmeVo.Controller;
using PolyWorksObmeVo.Controller.Forms;
using PolyWorksObmeVo.Controller.Forms.Migration;
using PolyWorksObmeVo.Logic;
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Logic.Core.UDF;
using Xunit;

namespace PolyWorksObmeVo.Tests.Logic
{
    /// <summary>
    /// Reports of older add-in versions rewritten to the current formulas: IFERROR wrapping
    /// (2020.1.2), language-independent control names (2021.6) and piece names instead of old
    /// piece ids (2022).
    /// </summary>
    public class MigrationTests : IDisposable
    {
        private const string Ws = AddinSession.Workspace, Project = AddinSession.Project;
        /// <summary>
        /// A new session is created for each test, because xUnit creates a new class instance for
        /// every [Fact].
        /// </summary>
        private readonly AddinSession session = new AddinSession();

        public void Dispose() => session.Dispose();

        [Fact]
        public async Task The2020_1_2MigrationWrapsFormulasInIfErrorWithTheirValue()
        {
            var formula = PW_ProjectProperty.ToString(Ws, Project, "PartNumber");
            // Version 20.1 is older than 20.1.2, so the IFERROR migration applies.
            Worksheet sheet = await session.OlderReport(new RLVersion { Year = 20, Major = 1 }, formula);
            var process = new MigrationLegacyProcess(session.Report);

            Assert.True(process.NeedsMigration());
            await process.MigrateAsync();

            // The IFERROR fallback is "BR-4410-A", the value the cell computed while it was
            // connected.
            Assert.Equal(IFErrorMacro.AddIfErrorFormula(formula, "BR-4410-A"), sheet.Range["A1"].Formula);
            // After this migration the report is stamped 20.1.2, not the current version.
            Assert.Equal((20, 1, 2), (session.Report.ReportVersion.Year, session.Report.ReportVersion.Major, session.Report.ReportVersion.Minor));
        }

        [Fact]
        public async Task The2021_6MigrationWritesControlsByTheirLanguageIndependentName()
        {
            // The control name in the project data is changed before the report is built, so the
            // older report's formula carries "Diamètre".
            AddinSession.Circle1Diameter(session.Inspector)["Control"] = "Diamètre";
            Worksheet sheet = await session.OlderReport(new RLVersion { Year = 21, Major = 4 },
                PW_ControlPropertyFromObject.ToStringMacroIfError(Ws, Project, "Piece 002", "Circle 1", "Diamètre", "Meas", 11.97));
            var process = new MigrationLegacyProcess(session.Report);

            Assert.True(process.NeedsMigration());
            await process.MigrateAsync();

            Assert.Equal(PW_ControlPropertyFromObject.ToStringMacroIfError(Ws, Project, "Piece 002", "Circle 1", "Diameter", "Meas", 11.97), sheet.Range["A1"].Formula);
            // The rewritten formula computes 11.97 again against the running project.
            Assert.Equal(11.97, session.WaitForValue(sheet.Range["A1"]));
            // Compare returns 0 here, so the report now carries the current add-in version.
            Assert.Equal(0, session.Report.ReportVersion.Compare(ObmeVo.GetAddinVersion()));
        }

        [Fact]
        public async Task The2022MigrationReplacesOldPieceIdsByTheChosenPiece()
        {
            // This is the old-style id of the piece that the user is made to choose below as Piece
            // 003.
            const string piece3Id = "5e0d2c41-8b7a-4f36-a1c2-020100000003";
            Worksheet sheet = await session.OlderReport(new RLVersion { Year = 21, Major = 6 },
                PW_PieceProperty.ToStringMacroIfError(Ws, Project, piece3Id, "SerialNumber", "SN-1003"));
            // One MigrationIdsForm object serves as every view and helper the controller takes,
            // apart from the error handler.
            var form = new MigrationIdsForm();
            var controller = new MigrationController(session.Report, form, form, new MigrationErrorHandler(session.Views), form, form, form);

            Assert.True(controller.IsMigrationNeeded());
            await controller.LaunchConfirmationDialog();
            // The dialog's model holds one row, for the single old piece id found in the report.
            var row = Assert.Single(form.Model.Data);
            Assert.Equal(piece3Id, row.PieceId);
            // The user's choice is made by setting SelectedPiece on the row before MigrateData
            // runs.
            row.SelectedPiece = row.PieceNames.Single(p => p.PieceName == "Piece 003");
            await controller.MigrateData(new Progress<PolyWorksObmeVo.Controller.Forms.Migration.ProgressReport>());

            Assert.True(controller.MigrationWasCompleted());
            // The id is replaced by the piece name, and the fallback value "SN-1003" is kept.
            Assert.Equal(PW_PieceProperty.ToStringMacroIfError(Ws, Project, "Piece 003", "SerialNumber", "SN-1003"), sheet.Range["A1"].Formula);
            Assert.Equal("SN-1003", session.WaitForValue(sheet.Range["A1"]));
        }

        [Fact]
        public void AWorkbookFileOfVersion21_4WithItsProjectDataNeedsTheLanguageMigration()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            var formula = PW_ControlPropertyFromObject.ToStringMacroIfError(Ws, Project, "Piece 002", "Circle 1", "Diameter", "Meas", 11.97);
            var report = "<ObmeVo><AddInVersion year=\"21\" major=\"4\" minor=\"0\" build=\"0\"></AddInVersion><ProjectData><Workspaces><Workspace>"
                + "<FullPath>" + AddinSession.WorkspacePath + "</FullPath><Projects><Project><Name>Bracket A</Name><SourceVersion>2024.1.0</SourceVersion>"
                + "</Project></Projects></Workspace></Workspaces></ProjectData></ObmeVo>";
            // Row 1, column 1 is cell A1.
            var cell = new XElement("cell", new XAttribute("r", 1), new XAttribute("c", 1), new XAttribute("f", formula));
            File.WriteAllText(path, new XElement("workbook", new XElement("sheet", new XAttribute("name", "Sheet1"), cell), new XElement("customXml", report)).ToString());
            // Opening the file makes it the active report, and no connection is made.
            session.Excel.Workbooks.Open(path);

            Assert.True(new MigrationLegacyProcess(session.Report).NeedsMigration());
        }

        /// <summary>
        /// The piece id migration's views: the user confirms, and instances are already running.
        /// </summary>
        private class MigrationIdsForm : IMigrationIdsForm, IMigrationIdsDialog, ILaunchInstancesController, ISnapPreviewForm, IClipboard
        {
            public event EventHandler OnClose;
            public event EventHandler OnCancel;
            public event EventHandler OnConvert;
            public event EventHandler<PreviewEventArgs> OnPreview;
            public MigrationIdsFormModel Model { get; set; } = new MigrationIdsFormModel();
            SnapPreviewFormModel ISnapPreviewForm.Model { get; set; }
            public void ShowForm() { }
            public void Render() { }
            public void CloseForm() { }
            public void DisableFormEvents() { }
            public void DisplayResult(bool isSuccessful) { }
            public void SetProgress(int progress) { }
            public void SetStatus(string pieceId, bool success) { }
            public void SetLangModel(MigrationIdsDialogLangModel langModel) { }
            public void ShowDialog(string msg = null) { }
            /// <summary>
            /// The dialog always answers YES, so the migration goes ahead.
            /// </summary>
            public DialogResponse ShowDialogResponse() => DialogResponse.YES;
            /// <summary>
            /// LaunchInstances reports success without launching anything, because the project is
            /// already running.
            /// </summary>
            public Task<bool> LaunchInstances(UpdateType t, System.Threading.CancellationToken token = default) => Task.FromResult(true);
            public void Clear() { }
            public bool ContainsImage() => false;
            public System.Drawing.Image GetImage() => null;
        }
    }
}
