using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Polyworks;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Logic.Migrations
{
	/// <summary>
	/// In version 2021.6, the ControlProperty function has been modified to accept the piece name instead of the piece ID. 
	/// The migration process replaces:
	/// - The piece part of the existing ControlProperty formula to the piece name. The name is mapped using the PolyWorks server available in the formula.
	/// - IDs of controls and controlviews to their name. The name is mapped using PolyWorks Inspector server available in the formula.
	/// </summary>
	public interface ISheetMigrationControlLang2021_6
	{
		/// <summary>
		/// polyServers supplies the servers used to map IDs to names.
		/// </summary>
		Task MigrateSheet(IReportSheet sheet, List<DataSourceData> polyServers);
	}
}
