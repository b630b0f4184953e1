/*
 * Runs one update of workbook data, from the button press to the hand-off to an update form
 * controller. Start refuses to overlap: while IsInProgress is true, it only brings the open update
 * form forward. Otherwise it checks whether the reviewer must be launched, runs any pending
 * migration, verifies projects, reports empty or missing selections, optionally saves unsaved
 * instances, and then starts the update form. After a successful start IsInProgress stays true; it
 * is reset when the update form closes, or on an early exit or exception.
 */
using PolyWorksObmeVo.Logic;
using PolyWorksObmeVo.Logic.UI.Forms;
using PWInspectorCOM;
using PolyWorksObmeVo.Resources.Language;
using PolyWorksObmeVo.Util;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Controller.Forms
{
    public class UpdateProcessController
    {
        private IUpdateProcessLogic Logic { get; set; }
        private IUpdateFormController CurrentUpdateForm { get; set; }
        private IVerifyProjectController VerifyingController { get; set; }
        private IControllersFactory UpdateFormControllerFactory { get; set; }
        private IUpdateSaveController UpdateSaveController { get; set; }
        private IPolyMessageBox PolyMessageBox { get; set; }
        private IPolyDialog PolyDialog { get; set; }
        /// <summary>
        /// Non-null while a migration form is open. LaunchMigration sets it, and it is cleared when
        /// that migration closes.
        /// </summary>
        private IMigrationManagerController Migration { get; set; }


        public Boolean IsInProgress { get; set; }

        public event EventHandler OnClosed;

        

        public UpdateProcessController(IUpdateProcessLogic logic, IControllersFactory controllerUpdateFactory,IVerifyProjectController controllerVerify, IPolyMessageBox messagebox, IPolyDialog dialog, IUpdateSaveController saveController)
        {
            Logic = logic;
            UpdateFormControllerFactory = controllerUpdateFactory;
            VerifyingController = controllerVerify;
            UpdateSaveController = saveController;
            PolyMessageBox = messagebox;
            PolyDialog = dialog;
            IsInProgress = false;
            
        }

        public async Task Start(UpdateType t)
        {
            // A second call during an update does not start another one. It activates the existing
            // form, if one is already shown, and returns.
            if (IsInProgress)
            {
                if (CurrentUpdateForm != null)
                    CurrentUpdateForm.Activate();

                return;
            }

            try
            {
                IsInProgress = true;

                if (Logic.LaunchReviewerIsNeeded())
                {
                    Show(String.Format(language.RL0137, "2022"), language.RL0153);
                    IsInProgress = false;
                    return;
                }

                // True means a migration form was just opened or is still open, so the update
                // stops here and must be started again afterwards.
                if (await LaunchMigration())
                {
                    IsInProgress = false;
                    return;
                }

                VerifyProjectResponse res = await VerifyingController.VerifyProjects(t);

                // A null WasCanceled is treated as not cancelled.
                if (res.WasCanceled.HasValue)
                {
                    if (res.WasCanceled.Value)
                    {
                        IsInProgress = false;
                        return;
                    }
                }

                if (!res.LaunchedInstances)
                {
                    Show(language.RL0115);
                    IsInProgress = false;
                    return;
                }

                // With no data and an empty selection, the type-specific message is shown and the
                // update stops. With no data and no project found, RL0123 is shown and the update
                // stops. With, say, three items and at least one project missing, RL0123 is shown
                // but the update continues with the three items. With no data and neither flag
                // set, the update also continues.
                if (res.DataToUpdate.Count() <= 0 && res.ProjectsToUpdate.EmtpySelection)
                {
                    ShowMessage(t); //There is no piece to update
                    IsInProgress = false;
                    return;
                }
                else if (res.DataToUpdate.Count() <= 0 && res.ProjectsToUpdate.NoProjectFound)
                {
                    Show(language.RL0123);
                    IsInProgress = false;
                    return;
                }
                else if (res.DataToUpdate.Count() >= 1 && res.ProjectsToUpdate.AtLeastOneProjectNotFound)
                {
                    Show(language.RL0123);
                }

                // Only an explicit true asks about saving. Declining the dialog stops the update.
                // Otherwise every entry not yet saved goes to the save controller, and cancelling
                // that also stops the update.
                if (res.ShouldWarnAutomaticSave.HasValue && res.ShouldWarnAutomaticSave.Value)
                {
                    if (!ShowSaveInstancesDialog())
                    {
                        IsInProgress = false;
                        return;
                    }

                    List<UpdateData> unsavedData = res.SaveStatus.Where(e => e.IsSaved == false).Select(e => e.UpdateData).ToList<UpdateData>();

                    if (unsavedData.Count > 0)
                    {
                        UpdateSaveResponse saveResult = await UpdateSaveController.Start(unsavedData);

                        if (saveResult.WasCanceled)
                        {
                            IsInProgress = false;
                            return;
                        }
                    }

                }

                CurrentUpdateForm = UpdateFormControllerFactory.CreateUpdateFormController(Logic.WorkBook, t);

                // Removing the handler before adding it keeps it subscribed at most once.
                CurrentUpdateForm.OnClosed -= CurrentUpdateForm_OnClosed;
                CurrentUpdateForm.OnClosed += CurrentUpdateForm_OnClosed;
                // Automatic saving is turned off when the update targets only the current piece.
                CurrentUpdateForm.ShouldDoAutomaticSave = !res.IsCurrentPieceUpdate;
                CurrentUpdateForm.PiecesOutOfRange = res.OutOfRangeInList;
                // IsInProgress is left true here; CurrentUpdateForm_OnClosed resets it.
                CurrentUpdateForm.Start(res.DataToUpdate);
            }
            catch (IMOpenAPI.RestException restErr)
            {
                // Each handler clears the form reference and the progress flag, so the next Start
                // begins afresh. Rest errors are rethrown only when their content contains the
                // given string. Permission errors are always rethrown, and any other exception is
                // logged and swallowed.
                CurrentUpdateForm = null;
                IsInProgress = false;
                Log.LogEntry(restErr);
                if (restErr.Content.Contains("29e6bfdb-a317-4b07-93e4-d36877a88b56")) throw restErr;
            }
            catch (PWInspectorCOM.PermissionException permErr)
            {
                CurrentUpdateForm = null;
                IsInProgress = false;
                
                Log.LogEntry(permErr);

                throw permErr;
            }
            catch (Exception err)
            {
                CurrentUpdateForm = null;
                IsInProgress = false;
                Log.LogEntry(err);
            }
        }

        private void ShowMessage(UpdateType t)
        {
            // Update types not listed here show no message.
            switch (t)
            {
                case UpdateType.SelectedCells:
                    Show(language.RL0121);
                    break;

                case UpdateType.SelectedSnapshots:
                    Show(language.RL0122);
                    break;

                case UpdateType.Sheet:
                    Show(language.RL0120);
                    break;

                case UpdateType.Workbook:
                    Show(language.RL0015);
                    break;
            }
        }

        /// <summary>
        /// Returns true when the update must not continue because a migration form is open, either
        /// from an earlier call or just launched here. When no migration is needed, the stored
        /// version is brought up to date, the manager is discarded and the method returns false.
        /// </summary>
        private async Task<bool> LaunchMigration()
        {
            if (Migration != null)
                return true;

            try
            {
                Boolean waslaunched = false;
                Migration = UpdateFormControllerFactory.CreateMigrationManagerController();

                if (Migration.IsMigrationNeeded())
                {
                    Migration.OnClose += Migration_OnClose;
                    waslaunched = true;
                    await Migration.LaunchForm();
                }
                else
                {
                    Migration.UpdateToCurrentVersion();
                    Migration = null;
                }

                return waslaunched;
            }
            catch(Exception)
            {
                // Clearing the manager on failure lets the next Start try again; the exception
                // then reaches the handlers in Start.
                Migration = null;
                throw;
            }
            
        }

        private void Migration_OnClose(object sender, EventArgs e)
        {
            // Unsubscribing and clearing the manager lets the next Start create a new one and
            // check again.
            Migration.OnClose -= Migration_OnClose;
            Migration = null;
        }

        private void CurrentUpdateForm_OnClosed(object sender, EventArgs e)
        {
            // State is reset before OnClosed is forwarded, so a listener can start a new update
            // right away.
            CurrentUpdateForm.OnClosed -= CurrentUpdateForm_OnClosed;
            CurrentUpdateForm = null;
            IsInProgress = false;
            OnClosed?.Invoke(this, e);
        }

        private void Show(String msg)
        {
            Show(msg, language.RL0003);
        }

        private void Show(String msg, String caption)
        {
            PolyMessageBox.Show(msg, caption);
        }

        private Boolean ShowSaveInstancesDialog()
        {
            return PolyDialog.ShowOkDialog();
        }
    }
}
