/*
 * Runs a workbook migration in stages: a confirmation dialog, then a form listing groups of old
 * piece ids, then a cancellable conversion with progress, then an optional legacy migration.
 * LaunchConfirmationDialog launches instances, asks Logic for the groups, sorts them, fills the
 * form model and shows the form. The form's Convert event drives MigrateData, which runs
 * MigrateOldIds and then, unless cancelled, the legacy step. CancelToken is set only while
 * MigrateData runs, which lets the cancel and close handlers tell a running conversion from an
 * idle form. Errors go to an error handler that asks the user what to do.
 */
using LanroVel.Inspector;
using PolyWorksObmeVo.Logic;
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Logic.Migrations;
using PolyWorksObmeVo.Resources.Language;
using PolyWorksObmeVo.Util;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Controller.Forms.Migration
{
    [ExcludeFromCodeCoverage]
    public class MigrationIdsDialogLangModel
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string OkButton { get; set; }
    }

    [ExcludeFromCodeCoverage]
    public class PreviewEventArgs : EventArgs
    {
        /// <summary>
        /// Passed on unchanged to Logic.GetSnapPreview to fetch the picture for one snap.
        /// </summary>
        public string SheetId { get; set; }
        public string SnapId { get; set; }
    }

    [ExcludeFromCodeCoverage]
    public class SnapPreviewFormModel
    {
        public SnapPreviewFormLangModel Strings { get; set; }
        public Image Preview { get; set; }

        public SnapPreviewFormModel()
        {
            // Strings is created here so SetStringsSnapPreview can assign its fields without a
            // null check.
            Strings = new SnapPreviewFormLangModel();
        }
    }

    [ExcludeFromCodeCoverage]
    public class SnapPreviewFormLangModel
    {
        public string Title { get; set; }
        public string Close { get; set; }
    }

    /// <summary>
    /// Subscribes to the form's events in both constructors, so one controller instance drives one
    /// form for its whole life.
    /// </summary>
    public class MigrationController : IMigrationController
    {
        private IMigrationIdsForm Form { get; set; }
        private ISnapPreviewForm PreviewForm { get; set; }
        private IMigrationRemoveOldPieceId2022 Logic { get; set; }
        private IMigrationIdsDialog Dialog { get; set; }
        private ILaunchInstancesController LaunchInstances { get; set; }
        /// <summary>
        /// Stays false until MigrateData ends without cancellation and either without error or with
        /// a continue-anyway answer.
        /// </summary>
        private bool MigrationCompleted { get; set; }
        private List<GroupToMigrateOldId> Data { get; set; }
        /// <summary>
        /// Null whenever no conversion is running; MigrateData creates it and clears it again when
        /// it finishes.
        /// </summary>
        private CancellationTokenSource CancelToken { get; set; }
        private IClipboard Clipboard { get; set; }
        private IMigrationProcess MigrationLegacy { get; set; }
        private IMigrationErrorHandler ErrorHandler { get; set; }
        private string ErrorMsgInContinueAnyWay { get; set; }

        public event EventHandler OnClose;
        public event EventHandler OnCancel;


        [ExcludeFromCodeCoverage]
        public MigrationController(
            IReportWorkbook workbook,
            IMigrationIdsForm form,
            IMigrationIdsDialog dialog,
            IMigrationErrorHandler errorManager,
            ILaunchInstancesController launchInstances,
            ISnapPreviewForm previewForm,
            IClipboard clipboard)
        {
            MigrationLegacy = new MigrationLegacyProcess(workbook);
            ErrorHandler = errorManager;
            // PrepareDialogLangModel replaces this text with a localized one when the last
            // constructor line calls it.
            ErrorMsgInContinueAnyWay = "An error ocurred while converting ObmeVo items. At least one ObmeVo item has not been converted.";

            Logic = new MigrationRemoveOldPieceId2022(workbook);
            LaunchInstances = launchInstances;
            Dialog = dialog;
            Form = form;
            PreviewForm = previewForm;
            Clipboard = clipboard;
            CancelToken = null;
            MigrationCompleted = false;
            Form.OnCancel += Form_OnCancel; ;
            Form.OnClose += Form_OnClose;
            Form.OnConvert += Form_OnConvert;
            Form.OnPreview += Form_OnPreview;

            Dialog.SetLangModel(PrepareDialogLangModel());
        }

        /// <summary>
        /// Takes the logic, legacy migration and error handler as parameters instead of building
        /// them from the workbook.
        /// </summary>
        public MigrationController(
          IReportWorkbook workbook,
          IMigrationIdsForm form,
          IMigrationIdsDialog dialog,
          ILaunchInstancesController launchInstances,
          IMigrationRemoveOldPieceId2022 logic,
          ISnapPreviewForm previewForm,
          IClipboard clipboard,
          IMigrationProcess legacyMigration,
          IMigrationErrorHandler errorHandle)
        {
            MigrationLegacy = legacyMigration;
            ErrorHandler = errorHandle;
            ErrorMsgInContinueAnyWay = "An error ocurred while converting ObmeVo items. At least one ObmeVo item has not been converted.";

            Logic = logic;
            LaunchInstances = launchInstances;
            Dialog = dialog;
            Form = form;
            PreviewForm = previewForm;
            Clipboard = clipboard;
            CancelToken = null;
            MigrationCompleted = false;
            Form.OnCancel += Form_OnCancel; ;
            Form.OnClose += Form_OnClose;
            Form.OnConvert += Form_OnConvert;
            Form.OnPreview += Form_OnPreview;

            Dialog.SetLangModel(PrepareDialogLangModel());
        }

        public bool HasLargeRange()
        {
            return Logic.HasLargeRange();
        }

        public bool IsMigrationNeeded()
        {
            return Logic.NeedsMigration();
        }

        public bool MigrationWasCompleted()
        {
            return MigrationCompleted;
        }

        public async Task LaunchConfirmationDialog()
        {
            try
            {
                DialogResponse response = Dialog.ShowDialogResponse();

                // Only YES or OK go ahead; any other answer raises OnCancel and nothing is loaded.
                if (response == DialogResponse.YES || response == DialogResponse.OK)
                {
                    // Instances are launched before Logic computes the groups to migrate.
                    await LaunchInstances.LaunchInstances(UpdateType.Workbook);
                    List<GroupToMigrateOldId> data = await Logic.CalcGroupsToMigrate();
                    SetData(data);
                    CreateFormDataModel();
                    LaunchForm();
                }
                else
                {
                    OnCancel?.Invoke(this, null);
                }
            }
            catch(Exception e)
            {
                // Cancel raises OnCancel; any other answer, including continue-anyway, raises
                // OnClose.
                MigrationErrorUserResponse response = HandleMigrationError(e);
                if (response == MigrationErrorUserResponse.Cancel)
                {
                    OnCancel?.Invoke(this, null);
                }
                else
                {
                    OnClose?.Invoke(this, null);
                }
            }
        }

        public void SetData(List<GroupToMigrateOldId> data)
        {
            // The key is a bool and false sorts before true, so groups with a FirstMatch come
            // first and the rest follow; OrderBy is stable, so each part keeps its original order.
            Data = data.OrderBy(x => x.FirstMatch == null).ToList();
        }

        public void LaunchForm()
        {
            SetStrings();
            Form.Render();
            Form.ShowForm();
        }

        public void UpdateVersion()
        {
            Logic.UpdateVersion();
        }

        /// <summary>
        /// Progress starts at 2 percent, MigrateOldIds takes it up to 80, and the legacy step
        /// reports nothing here.
        /// </summary>
        public async Task MigrateData(IProgress<ProgressReport> progress)
        {
            bool completed = true;
            CancelToken = new CancellationTokenSource();

            try 
            {
                progress.Report(new ProgressReport
                {
                    PercentComplete = 2
                });

                await MigrateOldIds(progress, CancelToken.Token);

                // The legacy migration is skipped once cancellation is requested, even if it is
                // needed.
                if (!CancelToken.IsCancellationRequested && MigrationLegacy.NeedsMigration())
                {
                    await MigrationLegacy.MigrateAsync(CancelToken.Token);
                }

            }
            catch (Exception e)
            {
                Log.LogEntry(e);
                MigrationErrorUserResponse response = HandleMigrationError(e);
                // A continue-anyway answer keeps completed true, because HandleMigrationError has
                // already flagged the legacy migration to be skipped.
                if (response != MigrationErrorUserResponse.ContinueAnyWay)
                {
                    completed = false;
                }
            }


            // Cancellation marks the run incomplete even when no error occurred.
            if (CancelToken.IsCancellationRequested)
            {
                completed = false;
            }

            MigrationCompleted = completed;
            // Clearing the token makes a later cancel from the form close it instead of
            // cancelling.
            CancelToken = null;
        }

        /// <summary>
        /// A failing group does not stop the loop; the remaining groups are still tried and only
        /// the last exception is rethrown afterwards, so earlier failures are dropped.
        /// </summary>
        public async Task MigrateOldIds(IProgress<ProgressReport> progress, CancellationToken token = default)
        {
            int index = 1;
            int totalProcess = Data.Count;
            ProgressReport progressReport = new ProgressReport();

            Exception lastError = null;

            foreach (GroupToMigrateOldId group in Data)
            {
                try
                {
                    // Finds the form row for this group and takes the piece the user picked in its
                    // combo, then looks that piece up among the group's project pieces.
                    var pieceId = Form.Model.Data.FirstOrDefault(x => x.PieceId == group.PieceIdGroup).SelectedPiece.PieceId;
                    PieceBase pieceSelected = group.ProjectPieces.FirstOrDefault(x => x.Id == pieceId);

                    // Integer math spreads the groups over 1 to 80 percent: with 3 groups the
                    // reports are 26, 53 and 80.
                    progressReport.PercentComplete = index++ * 80 / totalProcess;

                    // After cancellation the remaining groups are not migrated and not marked
                    // done, but progress is still reported.
                    if (!token.IsCancellationRequested)
                    {
                        await Logic.Migrate(group, pieceSelected, token);
                        Form.SetStatus(group.PieceIdGroup, true);
                    }
                    progress.Report(progressReport);
                }
                catch (Exception e)
                {
                    lastError = e;
                }
            }

            if (lastError != null) { throw lastError; }
        }

        public void LaunchPreviewForm()
        {
            // If the clipboard holds no image, Preview keeps whatever value it had before.
            if (Clipboard.ContainsImage())
            {
                PreviewForm.Model.Preview = Clipboard.GetImage();
            }
            SetStringsSnapPreview();
            PreviewForm.Render();
            PreviewForm.ShowForm();
        }

        private MigrationErrorUserResponse HandleMigrationError(Exception error)
        {
            MigrationErrorUserResponse response = ErrorHandler.AskUser(error, ErrorMsgInContinueAnyWay);

            if (response == MigrationErrorUserResponse.ContinueAnyWay)
            {
                // Continuing anyway sets the legacy migration's skip flag and moves the workbook
                // to the current version instead of converting it.
                MigrationLegacy.SetSkipMigrationFlag(true);
                MigrationLegacy.UpdateToCurrentVersion();
            }

            return response;
        }

        private void SetStrings()
        {
            Form.Model.Strings.Title = language.RL0212;
            Form.Model.Strings.Messsage = language.RL0213;
            Form.Model.Strings.ColPieceId = language.RL0214;
            Form.Model.Strings.ColPieceName = language.RL0215;
            Form.Model.Strings.ColProjectName = language.RL0216;
            Form.Model.Strings.ColSheet = language.RL0217;
            Form.Model.Strings.ColFirstMatchFormula = language.RL0218;
            Form.Model.Strings.ColFirstMatchCell = language.RL0219;
            Form.Model.Strings.ColCellValue = language.RL0220;
            Form.Model.Strings.ColStatus = language.RL0221;
            Form.Model.Strings.Convert = language.RL0224;
            Form.Model.Strings.Cancel = language.RL0011;
            Form.Model.Strings.WarningPieceNotSelected = language.RL0223;
            Form.Model.Strings.Close = language.RL0012;
            Form.Model.Strings.SuccessMsg = language.RL0227;
            Form.Model.Strings.WarningNotConverted = language.RL0226;
            Form.Model.Strings.Stop = language.RL0225;
        }

        private void CreateFormDataModel()
        {
            foreach(GroupToMigrateOldId group in Data)
            {
                // A group counts as snap-only when it has no cells but at least one snap; its row
                // then shows the first snap's sheet and snap id plus fixed texts for formula, cell
                // and value, while other rows take them from FirstMatch.
                var isSnap = (group.CellsToMigrate.Count == 0 && group.SnapsToMigrate.Count > 0);

                Form.Model.Data.Add(new MigrationIdPieceData
                {
                    PieceId = group.PieceIdGroup,
                    PieceNames = group.ProjectPieces.Select(x => new MigrationIdComboPiecesModel
                    {
                        PieceId = x.Id,
                        PieceName = x.BaseName,
                        DefaultValue = language.RL0222
                    }).ToList(),
                    ProjectName = group.Project.Name,
                    SheetName = isSnap ? group.AffectedSheets.FirstOrDefault(x => x.Id == group.SnapsToMigrate[0].SheetId).Name : group.FirstMatch.Sheet,
                    FirstMatchFormula = isSnap ? language.RL0029 : group.FirstMatch.Formula,
                    FirstMatchCell = isSnap ? language.RL0233 :group.FirstMatch.Cell,
                    CellValue = isSnap ? language.RL0230 : group.FirstMatch.Value,
                    SnapId = isSnap ? group.SnapsToMigrate[0].Snap.Id : "",
                    SnapSheet = isSnap ? group.SnapsToMigrate[0].SheetId : ""
                });
            }
        }

        private MigrationIdsDialogLangModel PrepareDialogLangModel()
        {
            // Also replaces the error text shown when the user is asked whether to continue after
            // a failure.
            ErrorMsgInContinueAnyWay = language.RL0232 + " " + language.RL0226;

            return new MigrationIdsDialogLangModel
            {
                Title = language.RL0153,
                OkButton = language.RL0224,
                Message = language.RL0211
            };
        }

        private void SetStringsSnapPreview()
        {
            PreviewForm.Model.Strings.Title = language.RL0231;
            PreviewForm.Model.Strings.Close = language.RL0012;
        }

        private void Form_OnCancel(object sender, EventArgs e)
        {
            // Exceptions are logged and not rethrown, since this runs as an event handler.
            try
            {
                // While converting, cancel only stops the loop and leaves the form open to show
                // the result; when idle it closes the form. OnCancel is raised in both cases.
                if (CancelToken != null)
                {
                    CancelToken.Cancel();
                }
                else
                {
                    CloseForm();
                }
                OnCancel?.Invoke(this, null);
            }
            catch (Exception err)
            {
                Log.LogEntry(err);
            }
        }

        private void CloseForm()
        {
            Form.CloseForm();
        }

        private void Form_OnClose(object sender, EventArgs e)
        {
            try
            {
                // Stops a running conversion, but leaves closing the form to OnClose subscribers.
                if (CancelToken != null)
                {
                    CancelToken.Cancel();
                }
                OnClose?.Invoke(this, null);
            }
            catch(Exception err)
            {
                Log.LogEntry(err);
            }
        }

        private async void Form_OnConvert(object sender, EventArgs e)
        {
            // Form events stay off during the conversion; DisplayResult is then shown from the
            // final MigrationCompleted value.
            Form.DisableFormEvents();
            // Progress<T> posts each report to the synchronization context captured when it is
            // created, so SetProgress runs on the thread that raised the event when that thread
            // has a context.
            var progress = new Progress<ProgressReport>();
            progress.ProgressChanged += (o, report) =>
            {
                Form.SetProgress(report.PercentComplete);
            };
            await MigrateData(progress);
            Form.DisplayResult(MigrationCompleted);
        }

        private void Form_OnPreview(object sender, PreviewEventArgs e)
        {
            // LaunchPreviewForm reads its image from the clipboard, so Copy is called first; when
            // Pic is null the form still opens.
            PWPicture pic = Logic.GetSnapPreview(e.SheetId, e.SnapId);

            if (pic.Pic != null)
            {
                pic.Pic.Copy();
            }

            LaunchPreviewForm();
        }
    }

    [ExcludeFromCodeCoverage]
    public class ProgressReport
    {
        /// <summary>
        /// Holds values from 0 to 100; this controller reports 2 at the start and up to 80 from
        /// MigrateOldIds.
        /// </summary>
        public int PercentComplete { get; set; }
    }
}
