/*
 * Report item that holds an inspector Context and refreshes itself asynchronously.
 */
using PWInspector.Common.Models;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Logic.Core
{
    public interface IReportObject
    {
        Context Context { get; set; }
        Task UpdateAsync();
    }
}
