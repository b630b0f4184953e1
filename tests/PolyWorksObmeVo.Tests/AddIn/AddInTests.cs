using System;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using InspectorStandIn;
using Microsoft.Office.Interop.Excel;
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Logic.Core.UDF;
using PolyWorksObmeVo.Logic.IO;
using PolyWorksObmeVo.Resources.Language;
using PolyWorksObmeVo.Tests.Logic;
using PolyWorksObmeVo.Tests.UI;
using PolyWorksObmeVo.UI.Forms;
using PolyWorksObmeVo.UI.Ribbon;
using PolyWorksObmeVo.UI.TaskPane;
using PolyWorksObmeVo.Util;
using Xunit;

namespace PolyWorksObmeVo.Tests.AddIn
{
    /// <summary>
    /// The add-in loaded as its host loads it (Excel-DNA's part of the Excel stand-in: AutoOpen, the
    /// ribbon, the worksheet functions), with one workbook open.
    /// </summary>
    public class AddInTests : IDisposable
    {
        private readonly InspectorApplication inspector = InspectorApplication.Load();
        private readonly Application excel = new Application();
        private readonly PreferencesFile preferencesFile = new PreferencesFile();

        /// <summary>
        /// The add-in is loaded before the workbook is added, so the tests can reach that workbook
        /// as ActiveWorkbook and ActiveSheet.
        /// </summary>
        public AddInTests()
        {
            excel.LoadAddIn(typeof(PWAddin).Assembly);
            excel.Workbooks.Add();
        }

        /// <summary>
        /// Excel quits before the preferences file is disposed.
        /// </summary>
        public void Dispose()
        {
            excel.Quit();
            preferencesFile.Dispose();
        }

        /// <summary>
        /// Checks the ribbon's state right after loading, without connecting: the show button's
        /// label, the update menu enabled, undo disabled, and the update menu's four items in this
        /// order.
        /// </summary>
        [Fact]
        public void TheRibbonAnswersItsCallbacks()
        {
            var ribbon = excel.Ribbon;

            Assert.Equal(language.RL0001, ribbon.Find("ShowButton").Label);
            Assert.True(ribbon.Find("UpdateDynamicMenu").Enabled);
            Assert.False(ribbon.Find("UndoBtn").Enabled);
            var items = ribbon.Find("UpdateDynamicMenu").Content;
            Assert.Equal(new[] { "updateWorkbook", "updateSheet", "updateCells", "updateSnapshot" }, items.Select(c => c.Id));
            Assert.Equal(language.RL0004, items[0].Label);
            Assert.NotNull(items[0].Image);
        }

        [Fact]
        public void TheShowButtonTogglesTheTaskPane()
        {
            // The first click creates the single task pane; the second click must hide that same
            // pane object rather than add another one.
            excel.Ribbon.Click("ShowButton");

            var pane = Assert.Single(excel.TaskPanes);
            Assert.True(pane.Visible);
            Assert.IsType<PolyworksTaskPanel>(pane.ContentControl);
            Assert.Equal(language.RL0002, excel.Ribbon.Find("ShowButton").Label);

            excel.Ribbon.Click("ShowButton");

            Assert.False(pane.Visible);
            Assert.False(excel.Ribbon.Find("ShowButton").Pressed);
        }

        /// <summary>
        /// Shows the task pane and clicks its connect icon, as the user connects the workbook.
        /// </summary>
        private PolyworksTaskPanel ConnectThroughTheTaskPane()
        {
            SessionManager.Preferences.InsertWarning = ConfirmType.False;
            excel.Ribbon.Click("ShowButton");
            var panel = (PolyworksTaskPanel)excel.TaskPanes.Single().ContentControl;
            Click(panel, "pictureBox2");
            // Clicking the connect icon returns before the connection is made; the replace-piece
            // button becoming enabled is the sign that connecting has finished.
            FormDriver.WaitUntil(() => excel.Ribbon.Find("ReplacePieceBtn").Enabled);
            return panel;
        }

        private T Shown<T>() where T : System.Windows.Forms.Form
        {
            T form = null;
            // Polls Application.OpenForms on Excel's thread until a visible form of type T
            // appears. The assignment inside the lambda keeps the form that was found, so it can
            // be returned once the wait ends.
            FormDriver.WaitUntil(() => (form = excel.Host.Invoke(() => System.Windows.Forms.Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible))) != null);
            return form;
        }

        /// <summary>
        /// Waits until the cells' values have arrived (a formula shows "..." while its fetch runs).
        /// </summary>
        private void Computed(Range cells)
        {
            FormDriver.WaitUntil(() =>
            {
                // Runs pending macros on each poll so that fetches still in progress can write
                // their values before the cells are read again.
                excel.WaitForMacros();
                return cells.Cells.Cast<Range>().All(c => !"...".Equals(c.Value));
            });
        }

        [Fact]
        public void ASaveInTheApplicationRefreshesTheReportAndShowsTheUpdatedPieces()
        {
            ConnectThroughTheTaskPane();
            Worksheet sheet = excel.ActiveSheet;
            // The formula falls back to 11.97. After the save, B2 must show 12.04, the value set
            // on the next line, which proves it was fetched again.
            sheet.Range["B2"].Formula = PW_ControlPropertyFromObject.ToStringMacroIfError("Bracket Line", "Bracket A", "Piece 002", "Circle 1", "Diameter", "Meas", 11.97);
            AddinSession.Circle1Diameter(inspector)["Meas"]["Piece 002"] = 12.04;

            // The save raises the project-saved notification, which makes the add-in show the
            // updated-pieces form and recompute the cell.
            inspector.Save(inspector.GetWorkspace("Bracket Line").GetProject("Bracket A"));

            var form = Shown<UpdatedPiecesForm>();
            Computed(sheet.Range["B2"]);
            Assert.Equal(12.04, sheet.Range["B2"].Value);
            Assert.Equal("Piece 002", excel.Host.Invoke(() => FormDriver.Find<System.Windows.Forms.TreeView>(form, "tvPieces").Nodes[0].Nodes[0].Text));
            excel.Host.Invoke(() => FormDriver.Click(form, "btnOk"));
            Assert.False(form.Visible);
        }

        /// <summary>
        /// Clicks a picture button of the task pane, on Excel's thread.
        /// </summary>
        private void Click(PolyworksTaskPanel panel, string name)
        {
            // OnClick is protected, so it is called through reflection. It raises Click as a user
            // click on the picture would.
            excel.Host.Invoke(() => typeof(System.Windows.Forms.Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(FormDriver.Find<System.Windows.Forms.Control>(panel, name), new object[] { EventArgs.Empty }));
        }

        [Fact]
        public void TheRefreshButtonReloadsTheTree()
        {
            var panel = ConnectThroughTheTaskPane();
            var tree = FormDriver.Find<System.Windows.Forms.TreeView>(panel, "treeView");

            Click(panel, "pictureBox3");

            // The reload ends by selecting the root, with the active piece's folders loaded again.
            FormDriver.WaitUntil(() => excel.Host.Invoke(() => tree.SelectedNode != null && tree.SelectedNode == tree.Nodes[0]
                && tree.Nodes.Find("5e0d2c41-8b7a-4f36-a1c2-020100000002", true).Single().Nodes.Count == 3));
        }

        [Fact]
        public void TheLinkDisconnectsTheWorkbookOnceConfirmed()
        {
            var panel = ConnectThroughTheTaskPane();
            var link = FormDriver.Find<System.Windows.Forms.LinkLabel>(panel, "lnkDisconnect");

            // WhenShown answers the confirmation with Yes while the protected OnLinkClicked,
            // called by reflection, raises the link's click.
            excel.Host.Invoke(() => FormDriver.WhenShown<ConfirmDialog, bool>(form => FormDriver.Click(form, "btnYes"), () =>
            {
                typeof(System.Windows.Forms.LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(link, new object[] { new System.Windows.Forms.LinkLabelLinkClickedEventArgs(link.Links[0]) });
                return true;
            }));

            // Disconnecting must both clear the workbook's connection and bring back the connect
            // link in the pane.
            FormDriver.WaitUntil(() => !ObmeVoApp.App.ActiveWorkbook.IsConnected && excel.Host.Invoke(() => FormDriver.Find<System.Windows.Forms.Control>(panel, "lnkConnect").Visible));
        }

        [Fact]
        public void TheFontButtonsStepTheTaskPaneFontBetween9And13()
        {
            excel.Ribbon.Click("ShowButton");
            var panel = (PolyworksTaskPanel)Assert.Single(excel.TaskPanes).ContentControl;
            var link = FormDriver.Find<System.Windows.Forms.Control>(panel, "lnkConnect");
            Func<string, float> click = name =>
            {
                Click(panel, name);
                return excel.Host.Invoke(() => link.Font.Size);
            };
            // Two decreases first bring the font to its floor of 9 from whatever size the
            // preferences held, provided it was 13 or less.
            click("pbDecreaseFont");
            click("pbDecreaseFont");

            // The font steps by 2: increases give 11, 13, then stay at the ceiling of 13;
            // decreases give 11, 9, then stay at the floor of 9. The last size is written to the
            // preferences.
            Assert.Equal(new[] { 11f, 13f, 13f, 11f, 9f, 9f },
                new[] { "pbIncreaseFont", "pbIncreaseFont", "pbIncreaseFont", "pbDecreaseFont", "pbDecreaseFont", "pbDecreaseFont" }.Select(click));
            Assert.Equal(9, SessionManager.Preferences.FontSize);
        }

        [Fact]
        public void UpdatingTheWorkbookLaunchesTheProjectNotRunningAndSavesTheUnsavedOne()
        {
            // A file in a fresh temporary folder, so the workspace path points at a file that
            // exists on this machine.
            var pwk = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "Bracket Line.pwk");
            Directory.CreateDirectory(Path.GetDirectoryName(pwk));
            File.WriteAllText(pwk, "");
            // The workspace file lies on this machine, where the report records it.
            var workspace = inspector.GetWorkspace("Bracket Line");
            workspace.Path = pwk;
            var bracketA = workspace.GetProject("Bracket A");
            ConnectThroughTheTaskPane();
            Worksheet sheet = excel.ActiveSheet;
            sheet.Range["B2"].Formula = PW_ControlPropertyFromObject.ToStringMacroIfError("Bracket Line", "Bracket A", "Piece 002", "Circle 1", "Diameter", "Meas", 11.97);
            // B3 reads Bracket B with a fallback of 0. After the update it must hold 0.044, and a
            // session for Bracket B must exist.
            sheet.Range["B3"].Formula = PW_ControlPropertyFromObject.ToStringMacroIfError("Bracket Line", "Bracket B", "Piece 001", "Plane 1", "Flatness", "Meas", 0);
            AddinSession.Circle1Diameter(inspector)["Meas"]["Piece 002"] = 12.04;
            // Marks Bracket A modified but not saved, so the update first asks whether to save it.
            inspector.Modify(bracketA);

            excel.Ribbon.Find("UpdateDynamicMenu").Content[0].Click();
            var save = Shown<ConfirmDialog>();
            excel.Host.Invoke(() => FormDriver.Click(save, "btnYes"));
            var form = Shown<UpdateForm>();
            excel.Host.Invoke(() => FormDriver.Click(form, "btnContinue"));
            // The close button becoming visible is the sign that the update has finished.
            FormDriver.WaitUntil(() => excel.Host.Invoke(() => FormDriver.Find<System.Windows.Forms.Button>(form, "btnClose").Visible));
            Computed(sheet.Range["B2:B3"]);

            Assert.True(bracketA.Saved);
            Assert.Contains(inspector.Sessions, s => s.ProjectName == "Bracket B");
            Assert.Equal(12.04, sheet.Range["B2"].Value);
            Assert.Equal(0.044, sheet.Range["B3"].Value);
            excel.Host.Invoke(() => FormDriver.Click(form, "btnClose"));
            // The second menu item opens the update form again; here it is only closed.
            excel.Ribbon.Find("UpdateDynamicMenu").Content[1].Click();
            form = Shown<UpdateForm>();
            excel.Host.Invoke(() => form.Close());
        }

        [Fact]
        public void ReleaseNotesMissingFromTheDocumentationFolderShowTheHelpError()
        {
            string title = null;
            // Captures the title of the first form shown when the release-notes command runs, then
            // closes that form.
            excel.Host.Invoke(() => FormDriver.WhenShown<System.Windows.Forms.Form, bool>(form =>
            {
                title = form.Text;
                form.Close();
            }, () => { excel.Ribbon.Click("helpReleaseNotes"); return true; }));

            Assert.Equal(language.RL0153, title);
        }

        [Fact]
        public void AboutOpensTheAboutWindow()
        {
            bool shown = false;
            excel.Host.Invoke(() => FormDriver.WhenShown<AboutForm, bool>(form =>
            {
                shown = true;
                FormDriver.Click(form, "btnOk");
            }, () => { excel.Ribbon.Click("helpAbout"); return true; }));

            Assert.True(shown);
        }

        [Fact]
        public async Task FindOnAReportWarnsUntilTheWarningIsConfirmed()
        {
            // Connects the workbook directly to the running instance's data source, without going
            // through the task pane.
            await ObmeVoApp.App.ActiveWorkbook.Connect((await AddinSession.RunningInstance()).DataSource);
            var preferences = new RLPreferencesWrapper();
            var saved = preferences.Read();
            saved.PromptFindReplaceWarning = true;
            preferences.Write(saved);
            Worksheet sheet = excel.ActiveSheet;
            // Puts a report formula on the sheet before the Find command runs.
            sheet.Range["A1"].Formula = "=PW_ProjectProperty(\"Bracket Line\",\"Bracket A\",\"PartNumber\")";

            // ExecuteMso returns whether the Find dialog opens. Answering Yes to the warning must
            // let it open and also turn the warning preference off.
            bool findOpens = excel.Host.Invoke(() => FormDriver.WhenShown<ConfirmDialog, bool>(form => FormDriver.Click(form, "btnYes"), () => excel.Ribbon.ExecuteMso("FindDialogExcel")));

            Assert.True(findOpens);
            Assert.False(preferences.Read().PromptFindReplaceWarning);
        }

        [Fact]
        public void ClosingAChangedWorkbookAsksToSaveItFirst()
        {
            Workbook book = excel.ActiveWorkbook;
            ((Worksheet)excel.ActiveSheet).Range["A1"].Value = "changed";

            // Cancel keeps the changed workbook open and still active.
            excel.Host.Invoke(() => FormDriver.WhenShown<ConfirmDialog, bool>(form => FormDriver.Click(form, "btnCancel"), () => { book.Close(); return true; }));
            Assert.Same(book, excel.ActiveWorkbook);

            // No closes it without saving, which leaves no active workbook.
            excel.Host.Invoke(() => FormDriver.WhenShown<ConfirmDialog, bool>(form => FormDriver.Click(form, "btnNo"), () => { book.Close(); return true; }));
            Assert.Null(excel.ActiveWorkbook);
        }

        [Fact]
        public void TheNamedPipeAnswersHelloWorld()
        {
            using (var pipe = new NamedPipeClientStream(".", "ObmeVoPipe", PipeDirection.InOut))
            {
                pipe.Connect(5000);
                var writer = new StreamWriter(pipe);
                // A header line of id, message name and body length, then the body: "World" in
                // quotes is 7 characters.
                writer.Write("1 HelloWorld 7\n\"World\"");
                writer.Flush();

                var reader = new StreamReader(pipe);
                // The reply uses the same framing: the quoted "Hello World" is 13 characters, 11
                // letters and a space plus two quotes.
                Assert.Equal("1 HelloWorldResponse 13", reader.ReadLine());
                Assert.Equal("\"Hello World\"", reader.ReadToEnd());
            }
        }
    }
}
