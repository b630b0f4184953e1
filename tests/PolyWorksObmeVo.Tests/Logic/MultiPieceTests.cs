/*
 * Checks that the add-in's multi-piece logic copies formulas written for one piece onto other
 * pieces, into cells, new sheets or new workbooks, and that the replace-piece logic rewrites a
 * report's formulas for another piece. Each test starts from the same report built by
 * ReportOfPiece2: two formulas for Piece 002 in A1 and A2 of a connected, saved workbook. The
 * Piece helper then looks up target pieces by base name in the report's active workspace and
 * project. xUnit creates a new instance, and so a new AddinSession, for each test and disposes it
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Office.Interop.Excel;
using PolyWorksObmeVo.Logic.Core.UDF;
using PolyWorksObmeVo.Logic.UI.Forms;
using PolyWorksObmeVo.Logic.UI.Forms.ReplacePiece;
using Xunit;

namespace PolyWorksObmeVo.Tests.Logic
{
    /// <summary>
    /// Formulas of the active piece copied to other pieces (multi-piece report: cells, sheets or
    /// workbooks) or moved to another piece (replace piece), switching the application's active
    /// piece for their values.
    /// </summary>
    public class MultiPieceTests : IDisposable
    {
        /// <summary>
        /// Ws and Project are AddinSession's workspace and project names, used as the first two
        /// arguments of every formula built in this class.
        /// </summary>
        private const string Ws = AddinSession.Workspace, Project = AddinSession.Project;
        private readonly AddinSession session = new AddinSession();

        public void Dispose() => session.Dispose();

        /// <summary>
        /// Reads the workspace and project ids from the report's context, so it is only called
        /// after ReportOfPiece2 has connected. Single throws when no piece, or more than one piece,
        /// has that base name.
        /// </summary>
        private async Task<LanroVel.Inspector.PieceBase> Piece(string name)
        {
            var ctx = session.Report.Context;
            return (await session.Report.DataSource.GetPiecesBase(ctx.ActiveWorkspace.Id, ctx.ActiveProject.Id)).Single(p => p.BaseName == name);
        }

        /// <summary>
        /// Registers the functions, opens the saved workbook and connects, in that order, before
        /// writing. A1 reads Piece 002's SerialNumber with fallback SN-1002, and A2 reads Circle
        /// 1's Diameter Meas with fallback 11.97.
        /// </summary>
        private async Task<Worksheet> ReportOfPiece2()
        {
            session.RegisterFunctions();
            session.OpenSavedWorkbook();
            await session.Connect();
            session.Compute("A1", PW_PieceProperty.ToStringMacroIfError(Ws, Project, "Piece 002", "SerialNumber", "SN-1002"));
            session.Compute("A2", PW_ControlPropertyFromObject.ToStringMacroIfError(Ws, Project, "Piece 002", "Circle 1", "Diameter", "Meas", 11.97));
            return session.Excel.ActiveSheet;
        }

        [Fact]
        public async Task AMultiPieceReportWritesOneCopyOfTheSelectedFormulasPerPiece()
        {
            Worksheet sheet = await ReportOfPiece2();
            // The template is made active in the application, and is put back as a template after.
            Assert.True(session.Report.DataSource.OpenPieceCOM(AddinSession.WorkspacePath, Project, "Template A", true));
            // Refreshes the report's context after OpenPieceCOM made Template A the application's
            // active piece.
            await session.Report.UpdateContext();
            // Each entry gives a target piece and the top-left cell for its copy of A1:A2. Piece
            // 001 fills C1:C2 and Piece 003 fills E1:E2.
            var replacements = new List<ReplaceInfo>
            {
                new ReplaceInfo { Piece = await Piece("Piece 001"), Destiny = "C1" },
                new ReplaceInfo { Piece = await Piece("Piece 003"), Destiny = "E1" }
            };

            await new MultiPieceReportLogic(session.Report).ReplaceInput("A1:A2", replacements);

            // These values differ from Piece 002's (SN-1002, 11.97), so the copies were computed
            // for their own piece and not pasted as values.
            Assert.Equal(("SN-1001", 12.03), (session.WaitForValue(sheet.Range["C1"]), session.WaitForValue(sheet.Range["C2"])));
            Assert.Equal(("SN-1003", 12.13), (session.WaitForValue(sheet.Range["E1"]), session.WaitForValue(sheet.Range["E2"])));
            // The copied formula text itself names Piece 003, not only its result.
            Assert.Contains("\"Piece 003\"", (string)sheet.Range["E2"].Formula);
            // The piece made active before the copy is active again once the copy is done.
            Assert.Equal("Template A", session.Inspector.GetWorkspace(Ws).GetProject(Project).ActivePiece);
        }

        [Fact]
        public async Task AMultiPieceSheetReportAddsACopyOfTheSheetPerPiece()
        {
            await ReportOfPiece2();

            // One NewSheetInfo adds one copy of the active sheet, named by NewSheetName, with its
            // formulas pointing to Piece 001.
            await new MultiPieceReportLogic(session.Report).ReplaceInputInNewSheet(session.Report.ActiveSheet,
                new List<NewSheetInfo> { new NewSheetInfo { PieceBase = await Piece("Piece 001"), NewSheetName = "Piece 001" } });

            Worksheet copy = session.Report.Workbook.Worksheets["Piece 001"];
            Assert.Equal(("SN-1001", 12.03), (session.WaitForValue(copy.Range["A1"]), session.WaitForValue(copy.Range["A2"])));
            // The source sheet is unchanged: A1 still shows Piece 002's serial.
            Assert.Equal("SN-1002", session.Report.Sheets[0].Worksheet.Range["A1"].Value);
        }

        [Fact]
        public async Task AMultiPieceWorkbookReportSavesAWorkbookPerPiece()
        {
            await ReportOfPiece2();
            var report = session.Report;
            // The GUID gives each run a distinct output file name in the report's folder.
            var name = "Piece 003 " + Guid.NewGuid();

            // SheetIdsToCopy lists every sheet of the report, so the new workbook carries both
            // formulas.
            await new MultiPieceReportLogic(report).ReplaceInputInNewWorbook(new List<NewWorkbookInfo>
            {
                new NewWorkbookInfo { NewWorkbookName = name, PieceReplacement = await Piece("Piece 003"), SheetIdsToCopy = report.Sheets.Select(s => s.Id).ToList() }
            });

            // Only the report is still open, so the new workbook was closed after it was written.
            Assert.Equal(1, session.Excel.Workbooks.Count);
            // The file is expected at report.Path joined with NewWorkbookName plus .xlsx.
            Worksheet sheet = session.Excel.Workbooks.Open(System.IO.Path.Combine(report.Path, name + ".xlsx")).ActiveSheet;
            Assert.Equal(("SN-1003", 12.13), (sheet.Range["A1"].Value, sheet.Range["A2"].Value));
        }

        [Fact]
        public async Task ReplacingAPieceRewritesItsFormulasForTheOtherPiece()
        {
            Worksheet sheet = await ReportOfPiece2();
            var logic = new ReplacePieceLogic(session.Report);
            // The Piece 002 entry supplies the ids and names that the Context below needs. That
            // Context describes the piece being replaced.
            var piece2 = (await logic.GetPiecesFromActiveProject(session.Report)).Single(p => p.PieceName == "Piece 002");
            var context = new PWInspector.Common.Models.Context
            {
                Workspace = piece2.WorkspaceId, WorkspaceName = piece2.WorkspaceName,
                Project = piece2.ProjectId, ProjectName = piece2.ProjectName, Piece = piece2.Id, PieceName = piece2.PieceName
            };

            // The replacement piece carries only its Id. The returned count, 2, matches the two
            // formulas in A1 and A2.
            var count = await logic.ReplaceWorkbook(context, new LanroVel.Inspector.PieceBase { Id = (await Piece("Piece 003")).Id });

            Assert.Equal(2, count);
            Assert.Equal(("SN-1003", 12.13), (session.WaitForValue(sheet.Range["A1"]), session.WaitForValue(sheet.Range["A2"])));
            Assert.Contains("\"Piece 003\"", (string)sheet.Range["A1"].Formula);
        }
    }
}
