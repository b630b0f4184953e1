/*
 * Drives the 2022 migration that replaces old piece IDs in report formulas and snapshots, handing
 * the per-sheet work to a sheet migration object. NeedsMigration checks the report version first
 * and only then scans the sheets. CalcGroupsToMigrate merges each sheet's groups into one group
 * per old piece ID. Migrate then applies one group to every sheet, using a replacement piece that
 * the caller supplies. UpdateVersion stamps the workbook as 22.0.0 afterwards; MigrateAsync itself
 * throws, so the group-based calls are the working path.
 */
using LanroVel.Inspector;
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Util;
using PWInspector.Common.Models;
using PWInspector.Common.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Log = PolyWorksObmeVo.Util.Log;

namespace PolyWorksObmeVo.Logic.Migrations
{
    internal class MigrationRemoveOldPieceId2022 : LogicBase, IMigration, IMigrationRemoveOldPieceId2022
    {
        public RLVersion VersionAfterMigration { get { return VersionAfterMigration_; } }

        private ISheetMigrationRemoveOldPieceId2022 SheetMigration { get; set; }

        private RLVersion VersionAfterMigration_ { get; set; }

        /// <summary>
        /// Takes the sheet-level migration from outside; the other constructor builds one from the
        /// workbook.
        /// </summary>
        public MigrationRemoveOldPieceId2022(IReportWorkbook wb, ISheetMigrationRemoveOldPieceId2022 sheetMigration) : base(wb)
        {
            SheetMigration = sheetMigration;
            VersionAfterMigration_ = new RLVersion()
            {
                Year = 22,
                Major = 0,
                Minor = 0
            };
        }


        public MigrationRemoveOldPieceId2022(IReportWorkbook wb) : base(wb)
        {
            SheetMigration = new SheetMigrationRemoveOldPieceId2022(wb);
            VersionAfterMigration_ = new RLVersion()
            {
                Year = 22,
                Major = 0,
                Minor = 0
            };
        }

        public Task MigrateAsync(CancellationToken token = default)
        {
            throw new NotSupportedException();
        }

        public bool HasLargeRange()
        {
            try
            {
                // Sums the used-range cell counts over all sheets and returns true only above one
                // million. For example, three sheets of 400,000 give 1,200,000 and true, while
                // exactly 1,000,000 gives false. Any exception while counting is logged and yields
                // false.
                int maxRangeAccepted = 1000000;
                int cellsCounter = 0;
                var sheets = ReportWorkbook.Sheets;

                foreach (var sh in sheets)
                {
                    cellsCounter += sh.GetUsedRangeCount();
                }

                return cellsCounter > maxRangeAccepted;
            }
            catch (Exception ex)
            {
                Log.LogEntry(LoggingLevelType.NORMAL, "Error on GetUsedRangeCount()");
                Log.LogEntry(ex);
                return false;
            }
        }

        public bool NeedsMigration()
        {
            // Short-circuits, so the sheets are scanned only when the version is missing or older
            // than 22.0.0.0.
            return IsRLBreakingVersion() && AnySheetNeedsMigration();
        }

        public async Task<List<GroupToMigrateOldId>> CalcGroupsToMigrate()
        {
            var groupsDict = new Dictionary<string, GroupToMigrateOldId>();

            foreach (var sheet in ReportWorkbook.Sheets)
            {
                var groupsToMigrate = await SheetMigration.CalcGroupsToMigrate(sheet);

                foreach (var group in groupsToMigrate)
                {
                    // The first group seen for a piece ID is kept with its workspace, project and
                    // first-match data; groups from later sheets only append their cells and snaps
                    // to it.
                    if (groupsDict.ContainsKey(group.PieceIdGroup))
                    {
                        var current = groupsDict[group.PieceIdGroup];
                        current.CellsToMigrate.AddRange(group.CellsToMigrate);
                        current.SnapsToMigrate.AddRange(group.SnapsToMigrate);
                    }
                    else
                    {
                        groupsDict.Add(group.PieceIdGroup, group);
                    }
                    // SheetMigrationRemoveOldPieceId2022 returns at most one group per piece ID
                    // for each sheet, so with it a sheet is added here once for each group it
                    // contributes to.
                    groupsDict[group.PieceIdGroup].AffectedSheets.Add(sheet);
                }
            }

            return groupsDict.Select(e => e.Value).ToList();
        }

        public async Task Migrate(GroupToMigrateOldId migrate, PieceBase pieceToMigrate, CancellationToken token = default)
        {
            var ws = migrate.Workspace;
            var project = migrate.Project;

            // The context keeps the old piece ID from the group; the replacement piece is passed
            // to each sheet separately.
            var pieceContext = new Context
            {
                Workspace = ws.Id,
                WorkspaceName = ws.Name,
                Project = project.Id,
                ProjectName = project.Name,
                Piece = migrate.PieceIdGroup,
                WorkspaceFullPath = ws.FullPath
            };

            await ReportWorkbook.RegisterPendingUDF();

            foreach (var sheet in ReportWorkbook.Sheets)
            {
                // The group's cells and snaps are split by sheet ID so each sheet sees only its
                // own; a sheet with neither still gets a call with empty lists.
                var cellsToMigrate = migrate.CellsToMigrate.Where(e => e.SheetId == sheet.Id).ToList();
   
                var snapsToMigrate = migrate.SnapsToMigrate.Where(e => e.SheetId == sheet.Id).ToList();

                // Checked before each sheet; cancelling returns silently and leaves the earlier
                // sheets already migrated.
                if (token.IsCancellationRequested)
                {
                    return;
                }

                await SheetMigration.Migrate(sheet, cellsToMigrate, snapsToMigrate, pieceContext, pieceToMigrate);
            }
        }

        public void UpdateVersion()
        {
            ReportWorkbook.ReportVersion = VersionAfterMigration;
        }

        public PWPicture GetSnapPreview(string sheetId, string snapId)
        {
            return SheetMigration.GetSnapPreview(sheetId, snapId);
        }

        private bool IsRLBreakingVersion()
        {
            var version = ReportWorkbook.ReportVersion;

            // A missing version counts as old, which leaves the decision to the sheet scan.
            if (version == null)
            {
                return true;
            }

            var breakingVersion = GetRLBreakingVersion();

            if (version.Compare(breakingVersion) < 0)
            {
                return true;
            }

            return false;
        }

        private bool AnySheetNeedsMigration()
        {
            foreach (var sheet in ReportWorkbook.Sheets)
            {
                if (SheetMigration.ShouldMigrate(sheet))
                {
                    return true;
                }
            }

            return false;
        }

        private RLVersion GetRLBreakingVersion()
        {
            return new RLVersion
            {
                Year = 22,
                Major = 0,
                Minor = 0,
                Build = 0
            };
        }
    }
}
