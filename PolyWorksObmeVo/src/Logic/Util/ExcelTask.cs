/*
 * Forwards each call to ExcelAsyncTask.Run behind IExcelTask, so that UpdateAlgorithm can take
 * another runner through its constructor.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Logic.Util
{
    [ExcludeFromCodeCoverage]
    public class ExcelTask: IExcelTask
    {
        public Task Run(Func<Task> function)
        {
            return ExcelAsyncTask.Run(function);
        }

        public Task Run(Action action)
        {
            return ExcelAsyncTask.Run(action);
        }
    }
}
