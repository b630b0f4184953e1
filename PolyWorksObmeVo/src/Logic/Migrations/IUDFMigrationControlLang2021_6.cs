/*
 * Migrates one control-property formula using an inspector client for name mapping, returning a
 * MigrationControlPropRes.
 */
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Logic.Core.UDF;
using PolyWorksObmeVo.Polyworks;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Logic.Migrations
{
	public interface IUDFMigrationControlLang2021_6
	{
		Task<MigrationControlPropRes> Migrate(PW_ControlPropertyFromObject udf, IInspectorClient client);
	}
}
