/*
 * Builds a new WorkbookContext asynchronously from the given data source.
 */
using PolyWorksObmeVo.Polyworks;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Logic.Core
{
	public interface IWorkbookContextUpdater
	{
		Task<WorkbookContext> Update(IPolyworksDataSource ds);
	}
}
