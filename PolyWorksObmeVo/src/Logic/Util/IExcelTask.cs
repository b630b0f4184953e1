/*
 * Runs an async function or a plain action and returns a Task to await.
 */
using System;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Logic.Util
{
    public interface IExcelTask
    {
        Task Run(Func<Task> function);
        Task Run(Action action);
    }
}
