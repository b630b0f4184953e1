/*
 * Migration run group by group: CalcGroupsToMigrate returns GroupToMigrateOldId groups, and
 * Migrate applies one group to a chosen piece. UpdateVersion is a separate call. GetSnapPreview
 * and HasLargeRange give extra data about the migration.
 */
using PolyWorksObmeVo.Logic.Core;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Logic.Migrations
{
	public interface IMigrationRemoveOldPieceId2022
	{
		bool NeedsMigration();
		Task<List<GroupToMigrateOldId>> CalcGroupsToMigrate();
		void UpdateVersion();

		Task Migrate(GroupToMigrateOldId migrate, LanroVel.Inspector.PieceBase pieceToMigrate, CancellationToken token = default(CancellationToken));

		PWPicture GetSnapPreview(string sheetId, string snapId);

		bool HasLargeRange();
	}
}
