/*
 * Per-sheet counterpart of IMigrationRemoveOldPieceId2022. ShouldMigrate tests a sheet, and
 * CalcGroupsToMigrate returns its groups. Migrate then handles the given cells and snapshots for
 * one piece within a project Context, with optional cancellation. GetSnapPreview needs both sheet
 * id and snapshot id.
 */
using PolyWorksObmeVo.Logic.Core;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Logic.Migrations
{
	public interface ISheetMigrationRemoveOldPieceId2022
	{
		bool ShouldMigrate(IReportSheet sheet);
		Task<List<GroupToMigrateOldId>> CalcGroupsToMigrate(IReportSheet sheet);
		Task Migrate
			(
			IReportSheet sheet,
			IEnumerable<ReportCell> cellsToMigrate,
			IEnumerable<SnapToMigrate> snapsToMigrate,
			PWInspector.Common.Models.Context projectCtx,
			LanroVel.Inspector.PieceBase pieceToMigrate,
			System.Threading.CancellationToken token = default(System.Threading.CancellationToken)
			);
		PWPicture GetSnapPreview(string sheetId, string snapId);
	}
}
