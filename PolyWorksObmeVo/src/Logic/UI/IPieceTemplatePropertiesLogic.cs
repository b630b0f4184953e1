/*
 * Backs a piece template property view: GetListProperties returns the PieceTemplate,
 * RefreshModelAsync takes a new Context, and Ctx holds one.
 */
using LanroVel.Inspector;
using System.Threading.Tasks;
using Models = PWInspector.Common.Models;
namespace PolyWorksObmeVo.Logic.UI
{
	public interface IPieceTemplatePropertiesLogic
	{
		Models.Context Ctx { get; set; }

		PieceTemplate GetListProperties();

		Task InsertUDF(string udf);

		/// <summary>
		/// Set filter by searchname text
		/// </summary>	
		Task RefreshModelAsync(Models.Context ctx);
	}
}
