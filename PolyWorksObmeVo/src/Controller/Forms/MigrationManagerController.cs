/*
 * Coordinates two migration steps, a current one and a legacy one, which the controllers factory
 * creates and which are presented as one process. LaunchForm starts the current migration when it
 * is needed, otherwise the legacy one, otherwise finishes at once. Closing either child ends in
 * FinishMigrationProcess, which stamps the current version only when both steps are complete and
 * then raises OnClose. Cancelling the current migration raises OnClose without stamping. Whether
 * each step is needed is asked once and cached.
 */
using PolyWorksObmeVo.Controller.Forms.Migration;
using System;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Controller.Forms
{
    public class MigrationManagerController : IMigrationManagerController
    {
        public event EventHandler OnClose;

        private IMigrationLegacyController MigrationLegacy { get; set; }
        private IMigrationController Migration { get; set; }

        /// <summary>
        /// Null means the child has not been asked yet. After the first query the answer is reused,
        /// so a step's need is fixed for the lifetime of this instance.
        /// </summary>
        private bool? NeedsMigration { get; set; }
        private bool? NeedsMigrationLegacy { get; set; }



        public MigrationManagerController(IControllersFactory factory)
        {

            Migration = factory.CreateMigrationController();
            MigrationLegacy = factory.CreateMigrationLegacyController();
            Migration.OnClose += Migration_OnClose;
            Migration.OnCancel += Migration_Cancel;
            MigrationLegacy.OnClose += MigrationLegacy_OnClose;

            NeedsMigration = null;
            NeedsMigrationLegacy = null;
            
        }

        private void Migration_OnClose(object sender, EventArgs e)
        {
            FinishMigrationProcess();
        }

        private void MigrationLegacy_OnClose(object sender, EventArgs e)
        {
            FinishMigrationProcess();
        }

        private void Migration_Cancel(object sender, EventArgs e)
        {
            if(OnClose != null)
                OnClose(this, null);
        }

        public bool HasLargeRange()
        {
            return Migration.HasLargeRange();
        }

        public bool IsMigrationNeeded()
        {
            // The current migration is checked first; the legacy controller is queried only when
            // the current one is not needed.
            if (MigrationIsNeeded())
                return true;

            if (MigrationLegacyIsNeeded())
                return true;

            return false;
        }

        /// <summary>
        /// Returns true in every branch, so the result does not tell whether a migration ran.
        /// </summary>
        public async Task<bool> LaunchForm()
        {
            if (MigrationIsNeeded())
            {
                await Migration.LaunchConfirmationDialog();
            }
            else if (MigrationLegacyIsNeeded())
            {
                MigrationLegacy.LaunchForm();
            }
            else 
            {
                // With nothing to migrate, the process closes at once and still stamps the current
                // version, because both steps count as complete.
                FinishMigrationProcess();
            }

            return true;
        }

        public void UpdateToCurrentVersion()
        {
            MigrationLegacy.UpdateToCurrentVersion();
        }

        private void FinishMigrationProcess()
        {
            // A step that was not needed counts as complete. For example, if the current migration
            // was needed and completed and the legacy one was not needed, both checks pass and the
            // version is updated.
            if (MigrationIsComplete() && MigrationLegacyIsCompleted())
                MigrationLegacy.UpdateToCurrentVersion();

            if (OnClose != null)
                OnClose(this, null);
            
        }

        private Boolean MigrationLegacyIsCompleted()
        {
            if (!MigrationLegacyIsNeeded())
                return true;

            return MigrationLegacy.MigrationWasCompleted();
        }

        private bool MigrationIsComplete()
        {
            if (!MigrationIsNeeded())
                return true;

            return Migration.MigrationWasCompleted();
        }

        private bool MigrationIsNeeded()
        {
            if (!NeedsMigration.HasValue)
                NeedsMigration = Migration.IsMigrationNeeded();

            return NeedsMigration.Value;
        }

        private bool MigrationLegacyIsNeeded()
        {
            if (!NeedsMigrationLegacy.HasValue)
                NeedsMigrationLegacy = MigrationLegacy.IsMigrationNeeded();

            return NeedsMigrationLegacy.Value;
        }
    }
}
