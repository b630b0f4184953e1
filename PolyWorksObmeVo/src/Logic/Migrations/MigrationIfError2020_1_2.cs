/*
 * Decides whether a report workbook saved before version 20.1.2 needs migrating and, if so,
 * migrates it by registering its pending UDFs. NeedsMigration gates MigrateAsync: it needs a known
 * report version older than 20.1.2 and at least one report item in the workbook.
 */
using PolyWorksObmeVo.Logic.Core;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Logic.Migrations
{
  public class MigrationIfError2020_1_2 : LogicBase, IMigration
    {
        public RLVersion VersionAfterMigration { get { return VersionAfterMigration_; } }

        private static RLVersion VersionAfterMigration_ { get; set; }

        public MigrationIfError2020_1_2(IReportWorkbook reportworkbok) : base(reportworkbok)
        {
            VersionAfterMigration_ = new RLVersion()
            {
                Year = 20,
                Major = 1,
                Minor = 2,
                Build = 0
            };
        }

        public static bool IsBreakingVersion(RLVersion reportVersion)
        {
            // A negative Compare result counts as breaking. This static method reads the target
            // that a constructor sets, so the comparison depends on an instance having been
            // created first.
            if (reportVersion.Compare(VersionAfterMigration_) < 0)
            {
                return true;
            }

            return false;
        }

        public bool NeedsMigration()
        {
            var wb = ReportWorkbook;
            var reportVersion = wb.ReportVersion;

            // Unlike the 2022 migration, an unknown version here means no migration.
            if (reportVersion == null)
            {
                return false;
            }

            if (!IsBreakingVersion(reportVersion))
            {
                return false;
            }

            if (!wb.ContainsReportItems())
            {
                return false;
            }

            return true;
        }

        public async Task MigrateAsync(CancellationToken token = default)
        {
            var wb = ReportWorkbook;

            if (token.IsCancellationRequested)
            {
                return;
            }

            await wb.RegisterPendingUDF();

            if (token.IsCancellationRequested)
            {
                return;
            }
        }
    }
}
