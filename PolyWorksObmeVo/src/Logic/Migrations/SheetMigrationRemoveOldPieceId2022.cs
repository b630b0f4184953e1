/*
 * Finds and rewrites, for one sheet, the report formulas and snapshots that still refer to a piece
 * by its old ID. FindPWFormulasToMigrate picks the cells that call one of five UDFs and whose
 * third parameter is an ID. ShouldMigrate and CalcGroupsToMigrate build on that search;
 * CalcGroupsToMigrate groups cells and snapshots by piece ID and looks up the workspace, project
 * and piece list from the running servers. Migrate then opens the chosen replacement piece,
 * rewrites the group's formulas through an insert cache, points the snapshots at the new piece ID
 * and registers the project as a report source.
 */
using LanroVel.Inspector;
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Logic.Core.UDF;
using PolyWorksObmeVo.Polyworks;
using PWInspector.Common.Models;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Logic.Migrations
{
    public class SheetMigrationRemoveOldPieceId2022 : ISheetMigrationRemoveOldPieceId2022
    {
        private FormulaUtil FormulaUtil { get; set; }
        private FormulaParser Parser { get; set; }
        private IRoutingTable RoutingTable { get; set; }
        private IInspectorClientFactory ClientFactory { get; set; }
        private IInsertCacheFactory InsertFactory { get; set; }

        private IReportWorkbook ReportWorkbook { get; set; }

        public SheetMigrationRemoveOldPieceId2022(IReportWorkbook worksbook)
        {
            Parser = new FormulaParser();
            FormulaUtil = new FormulaUtil();

            RoutingTable = new RoutingTable();
            ClientFactory = new InspectorClientFactory();
            ReportWorkbook = worksbook;
            InsertFactory = new InsertCacheFactory();
        }

        /// <summary>
        /// Takes the routing table and both factories from outside; the parser and the formula
        /// helper are always created here.
        /// </summary>
        public SheetMigrationRemoveOldPieceId2022(IReportWorkbook wb, IRoutingTable routingTable, IInsertCacheFactory cacheFactory, IInspectorClientFactory clientFactory)
        {
            Parser = new FormulaParser();
            FormulaUtil = new FormulaUtil();

            ClientFactory = clientFactory;
            InsertFactory = cacheFactory;
            RoutingTable = routingTable;
            ReportWorkbook = wb;
        }

        public bool ShouldMigrate(IReportSheet sheet)
        {
            var cellsToMigrate = FindPWFormulasToMigrate(sheet);

            // Returns on the first item, so the lazy search stops at the first matching formula.
            foreach (var cellToMigrate in cellsToMigrate)
            {
                return true;
            }

            // Any snapshot makes the sheet qualify, whatever piece it refers to.
            if (sheet.GetSnaps().Count > 0)
            {
                return true;
            }

            return false;
        }


        public async Task<List<GroupToMigrateOldId>> CalcGroupsToMigrate(IReportSheet sheet)
        {
            var groupsMap = new Dictionary<string, GroupToMigrateOldId>();
            var cellsToMigrate = FindPWFormulasToMigrate(sheet);

            foreach (var migrationCell in cellsToMigrate)
            {
                var pieceId = migrationCell.PieceId;

                // The first cell seen for a piece builds its group: server lookups give the
                // workspace, project and piece list, and that cell supplies the first-match data.
                if (!groupsMap.ContainsKey(pieceId))
                {
                    var group = new GroupToMigrateOldId();
                    group = await CalcContextData(group, sheet, migrationCell.WorkspaceIdOrName, migrationCell.ProjectIdOrName);
                    group.PieceIdGroup = pieceId;
                    group.FirstMatch = CreateFirstMatchinData(sheet, migrationCell.Cell);
                    groupsMap.Add(pieceId, group);
                }
                groupsMap[pieceId].CellsToMigrate.Add(migrationCell.Cell);
            }


            // Snapshots are grouped by the piece in their context; a group made only of snapshots
            // gets context data but no first-match data.
            foreach (var snap in sheet.GetSnaps())
            {
                var pieceId = snap.Context.Piece;
                if (!groupsMap.ContainsKey(pieceId))
                {
                    var group = new GroupToMigrateOldId();
                    group = await CalcContextData(group, sheet, snap.Context.WorkspaceIdOrName, snap.Context.ProjectIdOrName);
                    group.PieceIdGroup = pieceId;
                    groupsMap.Add(pieceId, group);
                }

                var currentGroup = groupsMap[pieceId];
                var snapToMigrate = new SnapToMigrate
                {
                    SheetId = sheet.Id,
                    Snap = snap
                };

                currentGroup.SnapsToMigrate.Add(snapToMigrate);
            }

           return groupsMap.Select(e => e.Value).ToList();
        }

        /// <summary>
        /// Formulas are rewritten to the replacement piece's base name, while snapshots get its ID.
        /// Each cell is matched to a formula by column and row, and a cell with no formula at that
        /// position is skipped.
        /// </summary>
        public async Task Migrate(IReportSheet sheet, IEnumerable<ReportCell> cellsToMigrate, IEnumerable<SnapToMigrate> snapsToMigrate, Context projectCtx, PieceBase pieceToMigrate, CancellationToken token = default)
        {
            var wsPath = projectCtx.WorkspaceFullPath;
            var prName = projectCtx.ProjectName;

            var pieceName = pieceToMigrate.BaseName;
            var isPieceTemplate = pieceToMigrate is PieceTemplate;

            // Gets a server for the workspace path and project name; the piece must open on it
            // before any formula is converted.
            var ds = await RoutingTable.StartInstanceServer(wsPath, prName);

            if (token.IsCancellationRequested)
            {
                return;
            }

            var client = ClientFactory.Create(ds.DataSource);

            var couldOpen = ds.DataSource.OpenPieceCOM(wsPath, prName, pieceName, isPieceTemplate);

            if (!couldOpen)
            {
                throw new System.Exception("could not open piece " + pieceName + ". In project: " + prName);
            }

            // Rewritten formulas are collected together with the client and written to the sheet
            // in one Insert call after the loop.
            var insertCache = InsertFactory.Create(ReportWorkbook, sheet);
            foreach (var cell in cellsToMigrate)
            {
                var formula = sheet.GetFormulas().FirstOrDefault(e => e.ColumnIndex == cell.IndexColumn && e.RowIndex == cell.IndexRow);

                if (formula != null)
                {
                    var colIndex = formula.Cell.ColumnFirst;
                    var rowIndex = formula.Cell.RowFirst;

                    var newFormula = formula.ReplaceInput(pieceToMigrate.BaseName);

                    if (token.IsCancellationRequested)
                    {
                        return;
                    }

                    await insertCache.AddFormula(newFormula, rowIndex, colIndex, client);
                }
            }
            if (token.IsCancellationRequested)
            {
                return;
            }
            await insertCache.Insert(false);

            // Cancelling returns without undoing earlier steps; cancelling here leaves the
            // formulas rewritten but the snapshots unchanged and no report source registered.
            if (token.IsCancellationRequested)
            {
                return;
            }

            foreach (var s in snapsToMigrate)
            {
                var snap = s.Snap;
                // The snapshot's context is changed in place and then stored back to the sheet.
                snap.Context.Piece = pieceToMigrate.Id;
                sheet.UpdateSnapContext(snap.Id, snap.Context);
            }

            ReportWorkbook.RegisterReportSource(ds.WorkspaceFullPath, ds.WorkspaceId, ds.ProjectId, ds.ProjectName, ds.DataSource.GetVersion());
        }

        public PWPicture GetSnapPreview(string sheetId, string snapId)
        {
            // Expects sheetId to match an existing sheet; the first sheet with that ID supplies
            // the preview.
            return ReportWorkbook.Sheets.FirstOrDefault(x => x.Id.Equals(sheetId)).GetSnapPreview(snapId);
        }

        private async Task<GroupToMigrateOldId> CalcContextData(GroupToMigrateOldId group, IReportSheet sheet, string workspaceIdOrName, string projectIdOrName)
        {
            // Throws when no running server matches the workspace and project, which stops the
            // whole grouping.
            DataSourceData server = await FindDataSourceFromCell(workspaceIdOrName, projectIdOrName);

            if (server == null)
            {
                throw new System.Exception("The project " + workspaceIdOrName + " " + projectIdOrName + " is not opened ");
            }

            var ds = server.DataSource;
            group.Workspace = await ds.GetWorkspace(server.WorkspaceId);

            // The workspace takes the server's full path, which the group later supplies as the
            // workspace path for Migrate.
            group.Workspace.FullPath = server.WorkspaceFullPath;
            group.Project = await ds.GetProject(server.WorkspaceId, server.ProjectId);

            group.ProjectPieces = await ds.GetPiecesBase(server.WorkspaceId, server.ProjectId);

            return group;
        }

        private async Task<DataSourceData> FindDataSourceFromCell(string workspaceIdOrName, string projectIdOrName)
        {
            // The servers are queried again for each new group.
            var servers = await RoutingTable.StartCurrentServersAsync();

            return servers.FirstOrDefault(e => e.Context.IsProjectContext(workspaceIdOrName, projectIdOrName));
        }

        private FirstMatchMigration CreateFirstMatchinData(IReportSheet sheet, ReportCell cell)
        {
            // Captures the group's first cell: its address, its formula without the IFERROR
            // wrapper, the sheet name, and its value as text, or empty text when the value is
            // null.
            var cellAdress = sheet.GetStringFromRange(new RangeSelection(cell.IndexRow, cell.IndexColumn));
            var formula = string.Empty;

            if (!string.IsNullOrEmpty(cell.Formula))
            {
                formula = FormulaUtil.RemoveIFErrorMacro(cell.Formula);
            }

            return new FirstMatchMigration
            {
                Cell = cellAdress,
                Formula = formula,
                Sheet = sheet.Name,
                Value = cell.Value != null ? cell.Value.ToString() : ""
            };
        }

        private IEnumerable<ReportCellToMigrate> FindPWFormulasToMigrate(IReportSheet sheet)
        {
            var udfsToConsider = GetUDFNamesToConsider();
            var formulasWithUDF = sheet.FindPWFormulas();

            foreach (var cell in formulasWithUDF)
            {
                // The IFERROR wrapper is removed first so that the parser sees the UDF call
                // itself.
                var formula = FormulaUtil.RemoveIFErrorMacro(cell.Formula);
                ParsedFormulaData udfData = Parser.Parse(formula);

                if (udfsToConsider.Exists(udf => udf == udfData.Name))
                {
                    // The third parameter holds the piece ID or base name. Only IDs are yielded,
                    // so cells that already use base names are left out. The first two parameters
                    // give the workspace and project.
                    var idOrBaseName = RemoveDoubleQuotes(udfData.Parameters[2]);

                    if (FormulaUtil.ParamIsId(idOrBaseName))
                    {
                        var wid = RemoveDoubleQuotes(udfData.Parameters[0]);
                        var pid = RemoveDoubleQuotes(udfData.Parameters[1]);
                        yield return new ReportCellToMigrate
                        {
                            Cell = cell,
                            PieceId = idOrBaseName,
                            WorkspaceIdOrName = wid,
                            ProjectIdOrName = pid
                        };
                    }
                }
            }
        }

        private string RemoveDoubleQuotes(string s)
        {
            // Removes every leading and trailing double quote, not just one pair; a value with two
            // quote marks on each side loses all four.
            s = s.TrimStart('\"');
            s = s.TrimEnd('\"');
            return s;
        }

        private List<string> GetUDFNamesToConsider()
        {
            // Formulas that call any other UDF are never selected.
            return new List<string>()
            {
                PW_ControlPropertyFromControlView.GetName(),
                PW_ControlPropertyFromObject.GetName(),
                PW_ObjectProperty.GetName(),
                PW_PieceProperty.GetName(),
                PW_ReportTableValue.GetName()
            };
        }
    }

    /// <summary>
    /// Pairs a found cell with its piece ID and the workspace and project strings read from its
    /// formula.
    /// </summary>
    internal class ReportCellToMigrate
    {
        public ReportCell Cell { get; set; }
        public string PieceId { get; set; }
        public string WorkspaceIdOrName { get; set; }
        public string ProjectIdOrName { get; set; }
    }
}
