using LanroVel.Inspector;
using System.Threading.Tasks;
using Models = PWInspector.Common.Models;
namespace PolyWorksObmeVo.Logic.UI
{
	public interface IProjectPropertiesLogic
	{
		Project GetListProperties();
		Task InsertUDF(string udf);

		/// <summary>
		/// Set filter by searchname text
		/// </summary>	
		Task RefreshModelAsync(Models.Context ctx);
		
	}
}
