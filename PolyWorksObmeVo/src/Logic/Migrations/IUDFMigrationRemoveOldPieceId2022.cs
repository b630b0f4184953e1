/*
 * Migrates a single formula asynchronously, returning an IFormula as the result.
 */
using PolyWorksObmeVo.Logic.Core;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Logic.Migrations
{
	public interface IUDFMigrationRemoveOldPieceId2022
	{
		Task<IFormula> Migrate(IFormula formula);
	}
}
