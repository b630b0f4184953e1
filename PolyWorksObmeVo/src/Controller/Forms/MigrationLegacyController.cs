/*
 * Drives a legacy migration from a form. The first constructor routes the form's convert, close
 * and cancel events and the migration's progress event into this controller, so a Convert click
 * creates a cancellation source, may launch instances for the whole workbook, and then runs the
 * migration. Migration progress is rescaled so the first LaunchInstancesProgress percent of the
 * bar belongs to the launch step. Close and Cancel cancel a running migration when a source exists
 * and otherwise close the form and raise OnClose. A failure asks the user whether to continue,
 * closes the form and rethrows the error.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using PolyWorksObmeVo.Logic;
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Util;
using PolyWorksObmeVo.Resources;
using PolyWorksObmeVo.Resources.Language;
using System.Diagnostics.CodeAnalysis;
using PolyWorksObmeVo.Controller.Factory;

namespace PolyWorksObmeVo.Controller.Forms
{
    public class MigrationLegacyController : IMigrationLegacyController
    {
        private string DialogMsgSuccessCase { get; set; }

        /// <summary>
        /// Percent of the progress bar reserved for launching instances. The first constructor sets
        /// it to 20; the second leaves it at 0, where progress values pass through unscaled.
        /// </summary>
        private int LaunchInstancesProgress { get; set; }

        private IMigrationForm Form { get; set; }

        private IMigrationDialog Dialog { get; set; }

        private IMigrationProcess Migration { get; set; }

        /// <summary>
        /// Non-null only while Form_OnConvert is awaiting Convert; the close and cancel handlers
        /// check it before calling Cancel.
        /// </summary>
        private CancellationTokenSource Cancellation { get; set; }

        private MigrationErrorHandler ErrorHandler { get; set; }

        private ILaunchInstancesController LaunchInstances { get; set; }

        /// <summary>
        /// Reads through to the migration process; assigning to it has no effect.
        /// </summary>
        public bool MigrationDone {
            get { return Migration.MigrationDone;  }
            set { /* No se usa este setter */ }
        }

        /// <summary>
        /// SetStrings runs last because it writes into Form and Dialog, which must already be
        /// assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public MigrationLegacyController(IMigrationForm form, IMigrationDialog dlg, ILaunchInstancesController launchInstances)
        {
            Cancellation = null;
            // debe usarse para lanzar las instancioas cuando corresponda
            LaunchInstances = launchInstances;
            Form = form;
            Form.OnConvert += new EventHandler(Form_OnConvert); ;
            Form.OnClose += new EventHandler(Form_OnClose); ;
            Form.OnCancel += new EventHandler(Form_OnCancel); ;
            Dialog = dlg;
            Migration = new MigrationLegacyProcess();
            Migration.OnProgress += new EventHandler<ProgressMigration>(Migration_OnProgress); ;
            ErrorHandler = new MigrationErrorHandler(Dialog);
            LaunchInstancesProgress = 20;
            SetStrings();
        }

        /// <summary>
        /// Subscribes no form or migration events, so callers drive Convert themselves.
        /// </summary>
        public MigrationLegacyController(IMigrationForm form, IMigrationDialog dlg, IMigrationProcess migration)
        {
            Cancellation = null;
            Form = form;
            Dialog = dlg;
            Migration = migration;
            ErrorHandler = new MigrationErrorHandler(Dialog);
            SetStrings();
        }

        /// <summary>
        /// LaunchForm calls this too, so the texts are refreshed each time the form is shown.
        /// </summary>
        private void SetStrings()
        {
            Form.Model.Strings.Title = language.RL0037;
            Form.Model.Strings.MainMessage = language.RL0091;
            Form.Model.Strings.ProgressMessage = language.RL0093;
            Form.Model.Strings.CancelButton = language.RL0011;
            Form.Model.Strings.ConvertButton = language.RL0092;

            Dialog.SetLangModel(PrepareDialogLangModel());
            DialogMsgSuccessCase = language.RL0094;
        }

        private MigrationDialogLangModel PrepareDialogLangModel()
        {
            return new MigrationDialogLangModel
            {
                FormTitle = language.RL0153,
                DefaultMessage = language.RL0094
            };
        }

        private void Migration_OnProgress(object sender, ProgressMigration e)
        {
            Progress(e);
        }

        private void StartProgress()
        {
            SetOnProgressFormState();
            Progress(0, 100);
        }

        private void Progress(int progress, int total)
        {
            Progress(new ProgressMigration { Total = total, Progress = progress });
        }

        /// <summary>
        /// Maps a migration step onto the bar. With LaunchInstancesProgress 20, total 100 and
        /// progress 50, the PolyWorks share is 100 - 20 = 80 and the bar reads 20 + 80 * 0.5 = 60;
        /// progress 0 already reads 20. Rendering failures are logged and swallowed so they never
        /// interrupt the migration.
        /// </summary>
        private void Progress(ProgressMigration e)
        {
            try
            {
                int total = e.Total;
                int progress = e.Progress;
                //número total (0-100) de pasos de progreso que son de ejecución en PolyWorks
                double pwProgressSteps = total - (total * LaunchInstancesProgress / 100.0 );
                double progressTotal = LaunchInstancesProgress + (pwProgressSteps * (progress * 1.0 / total));
                Form.Model.Progress = (int)Math.Round(progressTotal);
                Form.Model.ProgressTotal = total;
                Form.Render();
            }
            catch (Exception exception)
            {
                Log.LogEntry(exception);
            }
        }

        public async Task Convert(CancellationToken token = default(CancellationToken))
        {
            Exception error = null;
            try
            {
                StartProgress();
                // 6.5 migration must deletes pwl before migrate cells
                if (Migration.ShouldLaunchInstances())
                {
                    // The launch result is not inspected, so migration runs next whenever the
                    // token is not cancelled. The following Progress(LaunchInstancesProgress, 100)
                    // call goes through the same rescaling, so with 20 the bar reads 20 + 80 * 0.2
                    // = 36.
                    await LaunchInstances.LaunchInstances(UpdateType.Workbook, token);
                    Form.ActivateForm();
                    Progress(LaunchInstancesProgress, 100);
                }
                if (!token.IsCancellationRequested)
                {
                    await Migration.MigrateAsync(token);
                }
            }
            catch(Exception e)
            {
                error = e;
                Log.LogEntry(e);
            }

            // Any failure from launching or migrating ends here. If the user picks ContinueAnyWay,
            // the skip flag is set and the version is updated, but the error is still rethrown
            // after the form closes, and Form_OnConvert logs it.
            if (error != null)
            {
                Form.HideForm();
                if (ErrorHandler.AskUser(error) == MigrationErrorUserResponse.ContinueAnyWay)
                {
                    // corregir la tabla
                    Migration.SetSkipMigrationFlag(true);
                    // Actualizar la versión y terminar exitosamente
                    Migration.UpdateToCurrentVersion();
                }
                CloseForm();
                throw error;
            }

            // A finished migration hides the form, shows the success text and closes. A cancelled
            // one only closes. If neither holds, the form stays open in its progress state.
            if (Migration.MigrationDone)
            {
                Form.HideForm();
                Dialog.ShowDialog(DialogMsgSuccessCase);
                CloseForm();
            } 
            else if (token.IsCancellationRequested)
            {
                CloseForm();
            }
        }

        public bool IsMigrationNeeded()
        {
            return Migration.NeedsMigration();
        }

        /// <summary>
        /// Resets the form to its pre-convert layout, with the convert button shown and no progress
        /// bar, before showing it. The return value is always false.
        /// </summary>
        public bool LaunchForm()
        {
            SetStrings();
            SetInitialFormState();
            Form.Render();
            Form.ShowForm();
            return false;
        }

        public void UpdateToCurrentVersion()
        {
            Migration.UpdateToCurrentVersion();
        }

        public bool MigrationWasCompleted()
        {
            return MigrationDone;
        }

        public event EventHandler OnClose;

        private void CloseForm()
        {
            Form.CloseForm();
            if (OnClose != null)
            {
                OnClose(this, null);
            }
        }

        private void SetInitialFormState()
        {
            Form.Model.ShowProgressBar = false;
            Form.Model.ShowConvertButton = true;
            Form.Model.CenterCancelButton = false;
        }

        private void SetOnProgressFormState()
        {
            Form.Model.ShowProgressBar = true;
            Form.Model.ShowConvertButton = false;
            Form.Model.ShowCancelButton = true;
            Form.Model.CenterCancelButton = true;
        }

        /// <summary>
        /// This handler is async void, so exceptions, including the one Convert rethrows, must be
        /// caught here or they would escape to the UI's synchronization context. The finally clears
        /// Cancellation, so later Close or Cancel clicks close the form instead of cancelling.
        /// </summary>
        private async void Form_OnConvert(object sender, EventArgs e)
        {
            try
            {
                Cancellation = new CancellationTokenSource();
                await Convert(Cancellation.Token);
            }
            catch (Exception exception)
            {
                Log.LogEntry(exception);
            }
            finally
            {
                Cancellation = null;
            }
        }

        /// <summary>
        /// Cancels only while a migration is running under a live source. In every other case,
        /// including before Convert is clicked, the form closes at once.
        /// </summary>
        private void Form_OnClose(object sender, EventArgs e)
        {
            if (Migration.IsInProgress && Cancellation != null)
            {
                Cancellation.Cancel();
            }
            else
            {
                CloseForm();
            }
        }

        /// <summary>
        /// Same rule as Form_OnClose, but failures from Cancel or CloseForm are logged instead of
        /// thrown.
        /// </summary>
        private void Form_OnCancel(object sender, EventArgs e)
        {
            try
            {
                if (Cancellation != null && Migration.IsInProgress)
                {
                    Cancellation.Cancel();
                } 
                else
                {
                    CloseForm();
                }
            } 
            catch (Exception exception)
            {
            Log.LogEntry(exception);
            }
        }
    }

    [ExcludeFromCodeCoverage]
    public class MigrationFormLangModel
    {
        public string Title { get; set; }
        public string MainMessage { get; set; }
        public string ProgressMessage { get; set; }
        public string ConvertButton { get; set; }
        public string CancelButton { get; set; }
    }

    public class MigrationDialogLangModel
    {
        public string FormTitle { get; set; }
        public string DefaultMessage { get; set; }
    }

    [ExcludeFromCodeCoverage]
    public class MigrationFormModel
    {
        public MigrationFormLangModel Strings { get; set; }
        public bool ShowConvertButton { get; set; }
        public bool ShowCancelButton { get; set; }
        public bool CenterCancelButton { get; set; }
        public bool ShowProgressBar { get; set; }
        public int Progress { get; set; }
        public int ProgressTotal { get; set; }

        /// <summary>
        /// These defaults show the progress bar; SetInitialFormState hides it before the form is
        /// first shown.
        /// </summary>
        public MigrationFormModel()
        {
            Strings = new MigrationFormLangModel();
            Progress = 0;
            ProgressTotal = 100;
            ShowConvertButton = true;
            ShowProgressBar = true;
            ShowCancelButton = true;
            CenterCancelButton = false;
        }
    }
}
