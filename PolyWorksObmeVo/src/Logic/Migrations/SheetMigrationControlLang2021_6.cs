/*
 * Migrates a sheet's PW_ControlPropertyFromObject formulas one project and then one piece at a
 * time. MigrateSheet groups these formulas by project and matches each group to a running data
 * source. MigrateObjs then opens each piece through COM, converts each formula with the UDF
 * migration and caches its value, and writes the converted formulas back as one UDF table. After
 * each piece group, the workbook records the project as a report source.
 */
using LanroVel.Inspector;
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Logic.Core.UDF;
using PolyWorksObmeVo.Logic.Undo;
using PolyWorksObmeVo.Polyworks;
using PolyWorksObmeVo.Util;
using PWInspector.Common.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Logic.Migrations
{
  internal class SheetMigrationControlLang2021_6 : LogicBase, ISheetMigrationControlLang2021_6
    {
        private IUDFMigrationControlLang2021_6 UDFMigration { get; set; }
        private IInspectorClientFactory ClientFactory { get; set; }
        private ICacheUtil CacheUtil { get; set; }


        public SheetMigrationControlLang2021_6(IReportWorkbook workbook) : this(workbook, new UDFMigrationControlLang2021_6(), new InspectorClientFactory(), new CacheUtil())
        { }

        public SheetMigrationControlLang2021_6(IReportWorkbook workbook, IUDFMigrationControlLang2021_6 migration,
            IInspectorClientFactory factory, ICacheUtil cacheutil) : base(workbook)
        {
            UDFMigration = migration;
            CacheUtil = cacheutil;
            ClientFactory = factory;
        }

        public async Task MigrateSheet(IReportSheet sheet, List<DataSourceData> polyServers)
        {
            // Only control-property-from-object formulas are taken; every other formula on the
            // sheet is left out of this migration.
            var objectsGrouped = ReportUtil.GroupByProject(sheet.GetFormulas().Where( e => e is PW_ControlPropertyFromObject).ToList());

            foreach (var projGroup in objectsGrouped)
            {
                var objs = projGroup.ReportObjects;

                var objsCount = objs.Count();

                if (objsCount <= 0)
                {
                    continue;
                }

                // The server is chosen by the first object's workspace and project, which stand
                // for the whole group because the objects were grouped by project. FirstOrDefault
                // yields null when no running server matches.
                var testContext = objs.First();

                var server = polyServers.FirstOrDefault(e => IsProjectContext(e.Context, testContext));

                await MigrateObjs(sheet, objs, server);
            }
        }

        private async Task MigrateObjs(IReportSheet sheet, List<IReportObject> objs, DataSourceData server)
        {
            var wsPath = server.WorkspaceId;
            var prId = server.ProjectId;

            var currentPieces = await server.DataSource.GetPiecesBase(wsPath, prId);

            var objectsGrouped = ReportUtil.GroupByPiece(objs);

            //Looking for Piece by Name/ID 
            foreach (var group in objectsGrouped.PieceGroups)
            {
                var piece = group.Key;
                var objsGrouped = group.Value;
                // A piece key may be either an ID or a base name, so the lookup matches both.
                var pieceWithId = currentPieces.FirstOrDefault(e => e.Id == piece || e.BaseName == piece);

                if (pieceWithId == null)
                {
                    throw new Exception("piece not found " + piece);
                }

                // The piece must be open on the server before its formulas are converted; if it
                // cannot be opened, the exception ends the whole sheet's migration.
                var couldOpenPiece = server.DataSource.OpenPieceCOM(server.WorkspaceFullPath, server.ProjectName, pieceWithId.BaseName, pieceWithId is PieceTemplate);

                if (!couldOpenPiece)
                {
                    throw new Exception("could not open piece " + pieceWithId.BaseName);
                }

                var tableCreator = new UDFTableCreatorHelper();
                var client = ClientFactory.Create(server.DataSource);


                foreach (var obj in objsGrouped)
                {
                    PW_ControlPropertyFromObject controlUdf = (PW_ControlPropertyFromObject)obj;
                    var result = await UDFMigration.Migrate(controlUdf, client);

                    // Formulas that the UDF migration reports as not migrated are not added to the
                    // table.
                    if (result.WasMigrated)
                    {
                        var colIndex = controlUdf.Cell.ColumnFirst;
                        var rowIndex = controlUdf.Cell.RowFirst;
                        var newUdf = result.Formula;

                        // Cache data is built for the new formula at its original cell and
                        // registered with the workbook; its value and last error are embedded in
                        // the IFERROR-wrapped formula text.
                        var data = await CacheUtil.CreateCacheData(sheet, newUdf, colIndex, rowIndex);

                        CacheUtil.AddCache(ReportWorkbook, data);
                        var formula = newUdf.ToStringMacroIferror(data.Value, data.LastError);

                        tableCreator.Add(formula, rowIndex, colIndex);
                    }
                }

                //We insert the UDF table
                if (tableCreator.GetFormulasCount() > 0)
                {
                    // The table is anchored at the start row and column that the creator reports,
                    // and the cache is awaited before the next piece group starts.
                    var udfTable = tableCreator.Create();
                    var rowIndex = tableCreator.GetInitRowIndex();
                    var colIndex = tableCreator.GetInitColIndex();
                    await sheet.InsertUDFTableAsync(udfTable, colIndex, rowIndex);

                    await CacheUtil.WaitForCache(ReportWorkbook);
                }

                // Called once per piece group, with the same project values each time.
                ReportWorkbook.RegisterReportSource(server.WorkspaceFullPath, server.WorkspaceId, server.ProjectId, server.ProjectName, server.DataSource.GetVersion());
            }
        }

        private bool IsProjectContext(Context serverCtx, IReportObject obj)
        {
            // Matching accepts either names or IDs, because a report context may hold either one.
            return serverCtx.IsProjectContext(obj.Context.WorkspaceIdOrName, obj.Context.ProjectIdOrName);
        }
    }

    /// <summary>
    /// Plain holder for the five values that RegisterReportSource takes: workspace path, workspace
    /// and project IDs, project name and source version.
    /// </summary>
    internal class ReportSourceData
    {
        public string WorkspacePath { get; set; }
        public string WorkspaceId { get; set; }
        public string ProjectId { get; set; }
        public string ProjectName { get; set; }
        public string SourceVersion { get; set; }
    }

}
