/*
 * One migration step: NeedsMigration tests, MigrateAsync runs with optional cancellation, and
 * VersionAfterMigration gives the resulting RLVersion.
 */
using PolyWorksObmeVo.Logic.Core;
using System.Threading;
using System.Threading.Tasks;
namespace PolyWorksObmeVo.Logic.Migrations
{
	public interface IMigration
	{
		bool NeedsMigration();
		Task MigrateAsync(CancellationToken token = default(CancellationToken));
		RLVersion VersionAfterMigration { get; }
	}
}
