/*
 * Each test opens a dialog the way the add-in does, then answers it by clicking its controls and
 * checks what the call returned or what it wrote to the preferences. FormDriver.WhenShown starts a
 * 50 ms timer before calling the show delegate, so a modal dialog blocks the test only until a
 * tick finds the visible window and runs the act delegate on it. If no window appears within ten
 * seconds, the timer closes any open one so the call returns. The constructor starts Excel's
 * thread before any dialog runs. Tests that read SessionManager.Preferences set the value first,
 * so no test depends on what an earlier one left there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PolyWorksObmeVo.Controller;
using PolyWorksObmeVo.Controller.Forms;
using PolyWorksObmeVo.Controller.Forms.Migration;
using PolyWorksObmeVo.Controller.TaskPane;
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Logic.IO;
using PolyWorksObmeVo.Tests.Logic;
using PolyWorksObmeVo.UI.Forms;
using PolyWorksObmeVo.UI.Forms.Premigration;
using PolyWorksObmeVo.UI.TaskPane;
using PolyWorksObmeVo.Util;
using PWInspectorCOM;
using Xunit;

namespace PolyWorksObmeVo.Tests.UI
{
    /// <summary>
    /// The add-in's dialogs as the controllers open them (through ViewFactory where they do),
    /// answered by clicking their buttons.
    /// </summary>
    public class DialogTests : IDisposable
    {
        /// <summary>
        /// Created with each test instance and disposed in Dispose, so it lasts for a single test.
        /// </summary>
        private readonly PreferencesFile preferences = new PreferencesFile();

        public DialogTests()
        {
            // StartExcelThread acts only on its first call in the process, so building many test
            // instances starts Excel once.
            FormDriver.StartExcelThread();
        }

        public void Dispose() => preferences.Dispose();

        /// <summary>
        /// xUnit runs the test once for each row, pairing a button name with the answer Show must
        /// return for it.
        /// </summary>
        [Theory]
        [InlineData("btnYes", DialogResponse.YES)]
        [InlineData("btnNo", DialogResponse.NO)]
        [InlineData("btnCancel", DialogResponse.Cancel)]
        public void MessageBoxAnswersTheButtonPressed(string button, DialogResponse expected)
        {
            // The click has to end the modal loop, or Show never returns and the ten-second
            // timeout closes the dialog instead.
            DialogResponse response = FormDriver.WhenShown<ConfirmDialog, DialogResponse>(
                form => FormDriver.Click(form, button),
                () => new PolyMessageBox().Show("Save the changes?", "Report", PolyMessageBoxButtons.YesNoCancel));

            Assert.Equal(expected, response);
        }

        [Fact]
        public void InsertionWarningStopsOnceConfirmedWithItsCheckBox()
        {
            // Set to True first so the warning is shown whatever an earlier test left.
            SessionManager.Preferences.InsertWarning = ConfirmType.True;
            var controller = new ConfirmController(new ViewFactory().CreateConfirmDialogManager());

            // The show lambda returns true only to give WhenShown a result, as
            // NotifyInsertionWarning returns none.
            FormDriver.WhenShown<ConfirmDialog, bool>(form =>
            {
                ((CheckBox)form.Controls.Find("chkConfirm", true).Single()).Checked = true;
                // The box is ticked before Yes is clicked, so the state is already set when the
                // click is handled.
                FormDriver.Click(form, "btnYes");
            }, () => { controller.NotifyInsertionWarning(); return true; });

            // Once confirmed with the box ticked, the preference becomes False.
            Assert.Equal(ConfirmType.False, SessionManager.Preferences.InsertWarning);
        }

        [Fact]
        public void ConnectFormReturnsTheChosenInstance()
        {
            var controller = new ConnectFormController(new ViewFactory());
            controller.SetLangModel(new PolyworksTaskPanelLangModel());
            // Both sources have the same workbook path, so only the name tells them apart.
            controller.SetDataSources(new List<ReturnInstance> { new ReturnInstance(@"C:\W\Line.pwk", "A"), new ReturnInstance(@"C:\W\Line.pwk", "B") });

            DialogResponse response = FormDriver.WhenShown<ConnectForm, DialogResponse>(form =>
            {
                ((ListBox)form.Controls.Find("lbSources", true).Single()).SelectedIndex = 1;
                FormDriver.Click(form, "btnConnect");
            }, controller.ShowConnectionForm);

            Assert.Equal(DialogResponse.OK, response);
            Assert.Equal("B (Line.pwk)", controller.GetSelectedSource().ToString());
        }

        [Fact]
        public void OptionsFormSavesTheChosenUpdateOnConnect()
        {
            // Starting from Confirm makes the change to True visible in both checks below.
            SessionManager.Preferences.UpdateOnconnect = UpdateOnConnectOption.Confirm;
            RLPreferencesHelper.VerifyPreferencesFile();
            var controller = new OptionsFormController(new OptionsForm());

            FormDriver.WhenShown<OptionsForm, bool>(form =>
            {
                ((ComboBox)form.Controls.Find("cboUpdateFormulas", true).Single()).SelectedIndex = (int)UpdateOnConnectOption.True;
                FormDriver.Click(form, "btnOk");
            }, controller.LaunchForm);

            Assert.Equal(UpdateOnConnectOption.True, SessionManager.Preferences.UpdateOnconnect);
            // Reading the preferences back through RLPreferencesHelper checks the saved copy as
            // well as the in-memory one.
            Assert.Equal(UpdateOnConnectOption.True, RLPreferencesHelper.GetPreferences().UpdateOnconnect);
        }

        [Fact]
        public void UpdatedPiecesWindowAddsThePiecesOfLaterUpdates()
        {
            var controller = new UpdatedPiecesController(new ViewFactory());
            controller.ShowUpdatedPieces(new UpdatedProject { WorkspaceName = "Line", ProjectName = "A", Pieces = new List<string> { "P1" } });
            // The second update for the same project lists P1 again; the tree must end with P1 and
            // P2, with no duplicate.
            controller.ShowUpdatedPieces(new UpdatedProject { WorkspaceName = "Line", ProjectName = "A", Pieces = new List<string> { "P1", "P2" } });

            // The window is found among the open forms, as the controller does not hand it out.
            UpdatedPiecesForm form = Application.OpenForms.OfType<UpdatedPiecesForm>().Single(f => f.Visible);
            TreeView pieces = (TreeView)form.Controls.Find("tvPieces", true).Single();
            Assert.Equal(new[] { "P1", "P2" }, pieces.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
            // Closing only hides this window: the same form and tree are checked again below.
            form.Close();
            Assert.False(form.Visible);

            // An update for another project shows the hidden window again and replaces the tree,
            // leaving only B's node, labelled project then workspace.
            controller.ShowUpdatedPieces(new UpdatedProject { WorkspaceName = "Line", ProjectName = "B", Pieces = new List<string> { "P3" } });
            Assert.True(form.Visible);
            Assert.Equal(new[] { "B (Line)" }, pieces.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal(new[] { "P3" }, pieces.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
            form.Close();
            // Disposed here because Close left the form alive.
            form.Dispose();
        }

        [Fact]
        public void MigrationErrorCanBeSkipped()
        {
            var handler = new MigrationErrorHandler(new ViewFactory().CreateMigrationDialog());

            // Yes on the migration error dialog means carry on despite the error.
            MigrationErrorUserResponse response = FormDriver.WhenShown<ConfirmDialog, MigrationErrorUserResponse>(
                form => FormDriver.Click(form, "btnYes"), () => handler.AskUser(new Exception("no server")));

            Assert.Equal(MigrationErrorUserResponse.ContinueAnyWay, response);
        }

        [Fact]
        public void MigrationIdsFormConvertsOnceEveryIdHasAPiece()
        {
            IMigrationIdsForm form = new ViewFactory().CreateMigrationIdsForm();
            // One id with a single candidate piece, so choosing that piece completes the mapping.
            form.Model.Data.Add(new MigrationIdPieceData
            {
                PieceId = "17",
                PieceNames = new List<MigrationIdComboPiecesModel> { new MigrationIdComboPiecesModel { PieceId = "p1", PieceName = "Piece 001", DefaultValue = "-" } }
            });
            bool converted = false;
            form.OnConvert += (s, e) => converted = true;
            // ShowForm must return without blocking, since the test goes on to act on the window
            // from this same thread.
            form.Render();
            form.ShowForm();
            var window = (MigrationIdsForm)form;
            Button convert = (Button)window.Controls.Find("btnConvert", true).Single();
            DataGridView grid = (DataGridView)window.Controls.Find("dgPieces", true).Single();
            // Convert stays disabled while an id has no piece chosen.
            Assert.False(convert.Enabled);

            // The cell takes the piece's name; the check below shows the form maps it back to the
            // id p1.
            grid.Rows[0].Cells["colPieceName"].Value = "Piece 001";
            // PerformClick does nothing on a disabled button, so OnConvert runs only if setting
            // the cell enabled Convert.
            convert.PerformClick();

            Assert.True(converted);
            Assert.Equal("p1", form.Model.Data[0].SelectedPiece.PieceId);
            form.CloseForm();
        }
    }
}
