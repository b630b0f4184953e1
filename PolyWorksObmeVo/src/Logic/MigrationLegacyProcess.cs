/*
 * Runs two workbook migration scripts in sequence and stamps the workbook with a report version
 * after them. NeedsMigration asks each script once and caches the answers in nullable flags.
 * MigrateAsync and ShouldLaunchInstances reuse those flags and ask a script themselves only when
 * its flag is still null. MigrateAsync reports progress through OnProgress and raises OnFinish on
 * a full run. It also keeps IsInProgress and MigrationDone current for callers that poll the
 * state.
 */
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Logic.Migrations;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Logic
{
    public class MigrationLegacyProcess : LogicBase, IMigrationProcess
    {
        public event EventHandler OnFinish;
        public event EventHandler<ProgressMigration> OnProgress;

        public bool MigrationDone { get; private set; }

        public bool IsInProgress { get; private set; }

        private IMigration FirstMigrationIfError { get; set; }
        private IMigration SecondMigrationContrlLang { get; set; }

        private bool? NeedsFirstMigration { get; set; }
        private bool? NeedsSecondMigration { get; set; }

        /// <summary>
        /// Both flags start at false rather than null, so MigrateAsync and ShouldLaunchInstances
        /// treat both scripts as not needed unless NeedsMigration has been called first.
        /// </summary>
        public MigrationLegacyProcess()
        {
            FirstMigrationIfError = new MigrationIfError2020_1_2(ReportWorkbook);
            SecondMigrationContrlLang = new MigrationControlLang2021_6(ReportWorkbook);
            MigrationDone = false;
            IsInProgress = false;

            NeedsFirstMigration = false;
            NeedsSecondMigration = false;
        }

        public MigrationLegacyProcess(IReportWorkbook reportworkbok) : base(reportworkbok)
        {
            Init(new MigrationIfError2020_1_2(ReportWorkbook),
                 new MigrationControlLang2021_6(ReportWorkbook));
        }


        /// <summary>
        /// Takes both scripts from the caller, so either can be replaced. Through Init the flags
        /// start null and are filled on first use.
        /// </summary>
        public MigrationLegacyProcess(IReportWorkbook wb,
                                      IMigration firstMigration,
                                      IMigration secondMigration) : base(wb)
        {
            Init(firstMigration, secondMigration);
        }

        private void Init(IMigration firstMigration, IMigration secondMigration)
        {
            this.FirstMigrationIfError = firstMigration;
            this.SecondMigrationContrlLang = secondMigration;
            MigrationDone = false;
            IsInProgress = false;

            NeedsFirstMigration = null;
            NeedsSecondMigration = null;
        }

        public bool NeedsMigration()
        {
            // With the skip flag set, this returns false without asking the scripts and leaves the
            // cached flags as they were.
            if (ReportWorkbook.SkipMigrationFlag)
            {
                return false;
            }

            // Both scripts are asked, rather than stopping at the first yes, so both flags are
            // cached for MigrateAsync.
            NeedsFirstMigration = FirstMigrationIfError.NeedsMigration();
            NeedsSecondMigration = SecondMigrationContrlLang.NeedsMigration();
            return NeedsFirstMigration.Value || NeedsSecondMigration.Value;
        }

        public void UpdateToCurrentVersion()
        {
            UpdateVersion(ObmeVo.GetAddinVersion());
        }

        private void UpdateVersion(RLVersion version)
        {
            ReportWorkbook.ReportVersion = version;
        }

        public async Task MigrateAsync(CancellationToken token = new CancellationToken())
        {
            IsInProgress = true;
            MigrationDone = false;

            try
            {
                if (token.IsCancellationRequested) return;

                // Reuses answers cached by NeedsMigration; a script is asked here only when its
                // flag is null.
                NeedsFirstMigration = NeedsFirstMigration ?? FirstMigrationIfError.NeedsMigration();
                NeedsSecondMigration = NeedsSecondMigration ?? SecondMigrationContrlLang.NeedsMigration();

                if (NeedsFirstMigration.Value)
                {
                    await FirstMigrationIfError.MigrateAsync(token);
                }

                OnProgress?.Invoke(this, new ProgressMigration() { Progress = 50, Total = 100 });
                // A cancel returns before OnFinish, so MigrationDone stays false and the version
                // stamp below is skipped.
                if (token.IsCancellationRequested) return;

                //Update version for the first script
                UpdateVersion(FirstMigrationIfError.VersionAfterMigration);

                // The first script's version is stamped even when that script did not run. When
                // the second script is needed, the add-in's own version then overwrites it.
                if (NeedsSecondMigration.Value)
                {
                    //Second script
                    await SecondMigrationContrlLang.MigrateAsync(token);

                    if (token.IsCancellationRequested) return;

                    // The two pauses only space out the 60 and 80 progress reports; no work runs
                    // between them.
                    await Task.Delay(250);
                    OnProgress?.Invoke(this, new ProgressMigration() { Progress = 60, Total = 100 });
                    await Task.Delay(250);
                    OnProgress?.Invoke(this, new ProgressMigration() { Progress = 80, Total = 100 });

                    if (token.IsCancellationRequested) return;

                    //Update to current version - second script may have different 
                    UpdateToCurrentVersion();
                    // Project data is refreshed only on the second-script path; a run that needs
                    // only the first script skips it.
                    ReportWorkbook.UpdateProjectData();
                }

                OnProgress?.Invoke(this, new ProgressMigration() { Progress = 100, Total = 100 });
                // OnFinish passes null event arguments.
                OnFinish?.Invoke(this, null);

                MigrationDone = true;
            }
            catch (Exception)
            {
                // A failure resets MigrationDone and rethrows to the caller.
                MigrationDone = false;
                throw;
            }
            finally
            {
                // Every way out, a cancelled return included, ends the run.
                IsInProgress = false;
            }
        }

        /// <summary>
        /// Decides from the second script alone; the first script's need never makes this true.
        /// </summary>
        public bool ShouldLaunchInstances()
        {
            NeedsSecondMigration = NeedsSecondMigration ?? SecondMigrationContrlLang.NeedsMigration();
            return NeedsSecondMigration.Value;
        }

        public void SetSkipMigrationFlag(bool v)
        {
            ReportWorkbook.SkipMigrationFlag = v;
        }
    }
}
