/*
 * Checks the add-in's workbook core through Excel objects. It covers ObmeVoApp tracking open
 * workbooks as reports, the save prompt on close, the chart-sheet warning, inserting a formula
 * with undo, and report data saved as custom XML and read back. Each test opens a saved workbook
 * through the session. It then acts on Excel directly and reads results from ObmeVoApp.App,
 * session.Report or session.Views.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Office.Interop.Excel;
using PolyWorksObmeVo.Controller.Forms;
using PolyWorksObmeVo.Controller.Undo;
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Resources.Language;
using PolyWorksObmeVo.Util;
using PWInspector.Common.Models;
using Xunit;

namespace PolyWorksObmeVo.Tests.Logic
{
    /// <summary>
    /// The workbook core (ObmeVoApp, ReportWorkbook, ReportSheet) on the Excel stand-in.
    /// </summary>
    public class WorkbookCoreTests : IDisposable
    {
        private readonly AddinSession session = new AddinSession();

        public void Dispose() => session.Dispose();

        [Fact]
        public void OpeningAWorkbookTracksItAsAReportAndClosingUntracksIt()
        {
            var wb = session.OpenSavedWorkbook();

            // FindWorkbook maps an Excel workbook to its report, and the workbook just opened is
            // also the active report.
            var report = ObmeVoApp.App.FindWorkbook(wb);
            Assert.Same(report, ObmeVoApp.App.ActiveWorkbook);
            Assert.Equal("Sheet1", Assert.Single(report.Sheets).Name);

            wb.Close(false);
            // Once the workbook is closed, FindWorkbook returns null for it.
            Assert.Null(ObmeVoApp.App.FindWorkbook(wb));
        }

        [Fact]
        public void ClosingAChangedWorkbookAsksAgainWhenOnlyAPdfCopyWasWritten()
        {
            var wb = session.OpenSavedWorkbook();
            ((Worksheet)wb.ActiveSheet).Range["A1"].Value = "changed";
            // The first save prompt answers YES, which leads to Save As. The next prompt answers
            // Cancel.
            session.Views.SaveAnswers.Enqueue(DialogResponse.YES);
            session.Views.SaveAnswers.Enqueue(DialogResponse.Cancel);
            // Save As picks a PDF next to the workbook, which writes a copy but leaves the
            // workbook itself unsaved.
            session.Views.SaveAs = new SaveDialogResult { Result = DialogResponse.YES, File = Path.ChangeExtension(wb.FullName, ".pdf"), Format = XlFixedFormatType.xlTypePDF };

            wb.Close();

            Assert.True(File.Exists(Path.ChangeExtension(wb.FullName, ".pdf")));
            // Because only a PDF was written, close asks again. The Cancel answer keeps the
            // workbook open, unsaved and still tracked.
            Assert.False(wb.Saved);
            Assert.NotNull(ObmeVoApp.App.FindWorkbook(wb));
        }

        [Fact]
        public async Task AChartSheetAddedToAConnectedReportWarns()
        {
            session.OpenSavedWorkbook();
            var report = await session.Connect();

            // Type is passed as a named argument of Sheets.Add, so a chart sheet is added rather
            // than a worksheet.
            report.Workbook.Sheets.Add(Type: XlSheetType.xlChart);

            Assert.True(report.ExistsChartSheets);
            // The RL0155 warning is the one and only message shown.
            Assert.Equal(language.RL0155, Assert.Single(session.Views.Messages));
        }

        [Fact]
        public async Task AnInsertedFormulaLandsAtTheActiveCellAndIsUndone()
        {
            // B3 holds "old" before the insert, so the undo has a value to bring back.
            var wb = session.OpenSavedWorkbook(w => ((Worksheet)w.ActiveSheet).Range["B3"].Value = "old");
            var report = session.Report;
            new RLUndoController(report, session, session.Views);
            Worksheet sheet = wb.ActiveSheet;
            // Selecting B3 makes it the active cell, where InsertUDF writes.
            sheet.Range["B3"].Select();
            var udf = PolyWorksObmeVo.Logic.Core.UDF.PW_ProjectProperty.ToStringMacroIfError("Bracket Line", "Bracket A", "Part Number", "BR-4410-A");

            await report.InsertUDF(udf);

            Assert.Equal(udf, sheet.Range["B3"].Formula);
            // The insert pushed exactly one entry on the undo stack.
            Assert.Equal(1, report.RLUndoManager.GetStackSize());
            report.RLUndoManager.UndoLastInsert();
            Assert.Equal("old", sheet.Range["B3"].Value);
        }

        [Fact]
        public void SavingWritesTheReportXmlAndReopeningReadsItBack()
        {
            var wb = session.OpenSavedWorkbook();
            var report = session.Report;
            // Sets a version and a snapshot with known context values, so both can be compared
            // after reopening.
            report.ReportVersion = new RLVersion { Year = 21, Major = 5, Minor = 0, Build = 1 };
            var context = new Context { Workspace = "w1", Project = "p1", Piece = "pc1", ControlView = "cv1", ControlViewSnapshot = "snap1" };
            report.InsertSnapshot(new PWSnap("", context), new Bitmap(20, 10));
            var snapId = Assert.Single(report.GetSnaps()).Id;

            wb.Save();
            // Saving adds a custom XML part whose XML starts with <ObmeVo>.
            Assert.Contains(wb.CustomXMLParts.Cast<Microsoft.Office.Core.CustomXMLPart>(), p => p.XML.StartsWith("<ObmeVo>"));
            var path = wb.FullName;
            wb.Close(false);
            session.Excel.Workbooks.Open(path);

            // The report of the reopened workbook is built from that saved XML.
            var reopened = session.Report;
            Assert.Equal((21, 5), (reopened.ReportVersion.Year, reopened.ReportVersion.Major));
            var snap = Assert.Single(reopened.GetSnaps());
            Assert.Equal((snapId, "snap1", "pc1"), (snap.Id, snap.Context.ControlViewSnapshot, snap.Context.Piece));
        }
    }
}
