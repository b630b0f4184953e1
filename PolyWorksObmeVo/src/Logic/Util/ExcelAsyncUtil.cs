using ExcelDna.Integration;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Logic.Util
{
    /// <summary>
    /// This class have been tried to be refactored from old code, but the Excel Api doesn´t work well.
    /// when trying to run the mock tests, the Api chou and close everything
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class ExcelAsyncUtilImp : IExcelAsyncUtil
    {
        public object Observe(string callerFunctionName, object callerParameters, ExcelObservableSource observableSource)
        {
            return ExcelAsyncUtil.Observe(callerFunctionName, callerParameters, observableSource);
        }

        public void QueueAsMacro(ExcelAction action)
        {
            ExcelAsyncUtil.QueueAsMacro(action);
        }
    }

    /// <summary>
    /// A method that help avoid hanging when using async task, since Excel it self is waiting for instruction, it can be quite messy...
    /// This class seems to solve this problem.
    /// Use like this
    /// await ExcelAsyncTask.Run(async ()=> await SomeMethod());
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static class ExcelAsyncTask
    {
        /// <summary>
        /// Run An async Task
        /// </summary>
        /// <param name="function"></param>
        /// <returns></returns>
        public static Task Run(Func<Task> function)
        {
            // StartNew returns Task<Task> because the delegate itself returns a Task; Unwrap gives
            // a task that completes when that inner task does, not when it is merely started.
            return Task<Task>.Factory.StartNew(function, CancellationToken.None, TaskCreationOptions.DenyChildAttach, ExcelAsyncTaskScheduler.Instance).Unwrap();
        }

        /// <summary>
        /// Run a task
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public static Task Run(Action action)
        {
            // The outer delegate runs as an Excel macro, but Task.Run moves the action itself to
            // the thread pool, so the action must not touch the Excel object model.
            return Run(() => Task.Run(action));
        }
    }

    /// <summary>
    /// Runs every queued task through Excel-DNA's macro queue, so task bodies execute on Excel's
    /// main thread when Excel is ready to run macros.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal class ExcelAsyncTaskScheduler : TaskScheduler
    {
        internal static ExcelAsyncTaskScheduler Instance = new ExcelAsyncTaskScheduler();

        protected override void QueueTask(Task task)
        {
            // The task is passed as the callback state and cast back in PostCallback.
            ExcelAsyncUtil.QueueAsMacro(PostCallback, task);
        }

        private void PostCallback(object obj)
        {
            var task = (Task)obj;
            TryExecuteTask(task);
        }

        /// <summary>
        /// Refusing inline execution keeps a task from running on whatever thread waits on it; it
        /// always goes through the macro queue.
        /// </summary>
        protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
        {
            return false;
        }

        protected override System.Collections.Generic.IEnumerable<Task> GetScheduledTasks()
        {
            return null;
        }
    }
}
