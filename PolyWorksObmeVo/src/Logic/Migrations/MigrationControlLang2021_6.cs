/*
 * Decides whether a workbook's PW_ControlPropertyFromObject formulas must be migrated to report
 * version 21.6, and runs that migration sheet by sheet. NeedsMigration applies four checks in a
 * fixed order and returns false at the first one that rules migration out. MigrateAsync registers
 * pending UDFs, groups the matching formulas by project and starts the current servers. It stops
 * with an exception if a server is older than 21.5 or a referenced project has no open server, and
 * otherwise passes each sheet and the server list to the sheet migration object. Every version is
 * compared as an RLVersion built from a major and minor number, Year taking the major part.
 */
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Polyworks;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Logic.Migrations
{
    class MigrationControlLang2021_6: LogicBase, IMigration
    {
        private IRoutingTable RoutingTable { get; set; }

        private ISheetMigrationControlLang2021_6 SheetMigration { get; set; }

        public RLVersion VersionAfterMigration { get => VersionAfterMigration_; }

        private RLVersion VersionAfterMigration_ { get; set; }


        public MigrationControlLang2021_6(IReportWorkbook book):base(book)
        {
            SheetMigration = new SheetMigrationControlLang2021_6(book);
            RoutingTable = new RoutingTable();
            VersionAfterMigration_ = new RLVersion() { Year = 21, Major = 6};
        }

        public MigrationControlLang2021_6(IReportWorkbook book, IRoutingTable table, ISheetMigrationControlLang2021_6 sheetMigration) : base(book)
        {
            SheetMigration = sheetMigration;
            RoutingTable = table;
        }

        public async Task MigrateAsync(CancellationToken token = default)
        {
            await ReportWorkbook.RegisterPendingUDF();
            // Keeps only formula objects that are PW_ControlPropertyFromObject instances; other
            // UDFs play no part in the project check.
            List<IFormula> udfsAux = ReportWorkbook.GetFormulas().Where(e => e is Core.UDF.PW_ControlPropertyFromObject).ToList();
            List<ObjectsGroupedByProject> udfsByProject = ReportUtil.GroupByProject(udfsAux);
            // The started server list is used three times: for the version check, for the
            // open-instance check and by each sheet migration.
            List<DataSourceData> polyServers = await RoutingTable.StartCurrentServersAsync();
            // An empty server list passes this check, because the loop finds nothing below 21.5.
            if (!IsPolyServerVersionAbove2021IR5(polyServers))
            {
                throw new Exception("To migrate Polyworks 2021 IR5 or above must be installed");
            }

            if (IsMissingPolyInstance(udfsByProject, polyServers))
            {
                throw new Exception("There are polyworks instances that need to open before migration");
            }

            // Sheets are migrated one after another and each call is awaited, so an exception on
            // one sheet leaves the later sheets unmigrated.
            foreach (var sheetRL in ReportWorkbook.Sheets)
            {
                await SheetMigration.MigrateSheet(sheetRL, polyServers);
            }
        }

        /// <summary>
        /// Reads the first two dot parts of each server version, so "21.5.2" becomes Year 21, Major
        /// 5, which compares equal to 21.5 and passes, while "20.9" fails. Version 21.5 itself is
        /// accepted. A version string with no dot, or with a non-numeric part, makes parsing throw.
        /// </summary>
        private bool IsPolyServerVersionAbove2021IR5(List<DataSourceData> polyServers)
        {
            foreach(var polyServer in polyServers)
            {
                string[] serverVersionArray = polyServer.DataSource.GetVersion().Split('.');
                int serverVersionMajor = Int32.Parse(serverVersionArray[0]);
                int serverVersionMinor = Int32.Parse(serverVersionArray[1]);
                var serverVersion = new Version(serverVersionMajor, serverVersionMinor);
                var version21_5 = new RLVersion() { Year = 21, Major = 5 };
                var serverVersionConvert = new RLVersion();
                serverVersionConvert.Year = serverVersion.Major;
                serverVersionConvert.Major = serverVersion.Minor;

                if (serverVersionConvert.Compare(version21_5) < 0)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The checks run in this order. A missing report version means no migration. A report
        /// strictly above 21.5 whose projects are all at 21.5 or later needs none. A workbook with
        /// no PW_ControlPropertyFromObject call needs none. A connected PolyWorks older than 21.5
        /// also gives false. Only when all four checks pass is the result true.
        /// </summary>
        public bool NeedsMigration()
        {


            if (ReportWorkbook.ReportVersion == null)
            {
                return false;
            }

            // Both parts must hold to skip migration; for example, a 21.6 report that still holds
            // a 21.4 project goes on to the next checks.
            if (AllProjectsAreAbove21_5(ReportWorkbook.ProjectData) && IsReportAboveVersion21_5())
            {
                return false;
            }

            if (!AnyUDFisPWControlPropertyFromObject())
            {
                return false;
            }

            if (!IsRunningPolyworks21_5OrAbove())
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Reads the version from the routing table instead of from started servers, so it can run
        /// before MigrateAsync. Any exception is logged and then passed on to the caller of
        /// NeedsMigration.
        /// </summary>
        private bool IsRunningPolyworks21_5OrAbove()
        {
            try
            {
                Version serverVersion = RoutingTable.GetVersion();
                var version21_5 = new RLVersion() { Year = 21, Major = 5 };
                var serverVersionConvert = new RLVersion();
                serverVersionConvert.Year = serverVersion.Major;
                serverVersionConvert.Major = serverVersion.Minor;

                return serverVersionConvert.Compare(version21_5) >= 0;
            }
            catch (Exception e)
            {
                PolyWorksObmeVo.Util.Log.LogEntry(e);
                throw e;
            }
        }


        private bool AnyUDFisPWControlPropertyFromObject()
        {
            // A plain text search for the function name followed by "(", so any formula text
            // containing that call counts, wherever it appears.
            string controlPropertyCall = Core.UDF.PW_ControlPropertyFromObject.GetName() + "(";
            return ReportWorkbook.ExistsFormula(formula => formula.Contains(controlPropertyCall));
        }

        /// <summary>
        /// Returns false for a project whose SourceVersion is null or empty, so a project with
        /// unknown origin counts as needing migration. A SourceVersion with only one part cannot be
        /// parsed by Version and throws.
        /// </summary>
        private bool AllProjectsAreAbove21_5(LanroVel.Inspector.PWProjectData data)
        {
            foreach (var workspace in data.Workspaces)
            {
                foreach (var project in workspace.Project)
                {
                    if (string.IsNullOrEmpty(project.SourceVersion))
                    {
                        return false;
                    }

                    // The first two dot-separated parts are parsed, for example "2024.1.0" gives
                    // 2024.1 and "21.05.3" gives 21.5.
                    Version version = new Version(string.Join(".", project.SourceVersion.Split('.').Take(2)));
                    var project_version = new RLVersion();
                    project_version.Year = version.Major;
                    project_version.Major = version.Minor;
                    var version21_5 = new RLVersion() { Year = 21, Major = 5};
                    // For example, a project at 21.4 gives a negative comparison and returns
                    // false, while 21.5 or 2024.1 continues the loop.
                    if (project_version.Compare(version21_5) < 0)
                    {
                        return false;
                    }
                }
            }

            return true;
        }


        /// <summary>
        /// The comparison is strict, so a report at exactly 21.5 is not above it and still counts
        /// as needing migration, while 21.6 is above.
        /// </summary>
        private bool IsReportAboveVersion21_5()
        {
            var version21_5 = new RLVersion() { Year = 21, Major = 5 };
            var reportVersion = new RLVersion() { Year = ReportWorkbook.ReportVersion.Year, Major = ReportWorkbook.ReportVersion.Major };
            return reportVersion.Compare(version21_5) > 0;
        }

        /// <summary>
        /// Takes the first object of each group as the group's project and returns true at the
        /// first group with no server whose context matches it. Empty groups are skipped, and no
        /// groups means nothing is missing.
        /// </summary>
        private bool IsMissingPolyInstance(List<ObjectsGroupedByProject> objsGroupedByProject, List<DataSourceData> servers)
        {
            foreach (ObjectsGroupedByProject groupedProject in objsGroupedByProject)
            {
                var projObjs = groupedProject.ReportObjects;
                if (projObjs.Count() > 0)
                {
                    IReportObject obj = projObjs.First();
                    if (!servers.Exists(e => IsProjectContext(e.Context, obj)))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// A server matches when its context reports the object's workspace and project, each given
        /// as an id or a name.
        /// </summary>
        private bool IsProjectContext(PWInspector.Common.Models.Context serverCtx, IReportObject obj)
        {
            return serverCtx.IsProjectContext(obj.Context.WorkspaceIdOrName, obj.Context.ProjectIdOrName);
        }
    }
}
