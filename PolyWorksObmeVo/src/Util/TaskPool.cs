/*
 * Limits how many asynchronous operations started through Execute are in flight at once. Before
 * starting one, it prunes finished tasks from the pending list and, while the list is full, awaits
 * any of them. When disabled it just runs the operation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Util
{
    internal class TaskPool
    {
        private int _poolSize;

        private List<Task> _pendingTask;

        /// <summary>
        /// Static, so this lock is shared by every pool instance.
        /// </summary>
        private static object objectLock = new object();

        public int MaxSize
        {
            get { return _poolSize; }
            set
            {
                // Values below 1 become 1; e.g. 0 or -5 gives a size of 1.
                _poolSize = (value < 1) ? 1 : value;
            }
        }

        public int Size
        {
            // May include finished tasks until the next prune.
            get { return _pendingTask.Count; }
        }

        public bool Enable
        {
            get;
            set;
        }

        public TaskPool()
        {
            this._poolSize = 10;
            this._pendingTask = new List<Task>();
            this.Enable = true;
        }

        public async Task<T> Execute<T>(Func<Task<T>> funcTask)
        {
            if (!Enable)
            {
                return await funcTask();
            }

            UpdatePendingTask();

            // With MaxSize 2 and two unfinished tasks, a third caller waits here until one
            // completes, then rechecks.
            while (_pendingTask.Count >= _poolSize)
            {
                await Task.WhenAny(_pendingTask.ToArray());
                UpdatePendingTask();
            }

            var ft = funcTask();
            AddTask(ft);

            return await ft;
        }

        private void UpdatePendingTask()
        {
            var result = new List<Task>();
            lock (objectLock)
            {
                foreach (var item in _pendingTask)
                {
                    // Keeps only unfinished tasks; completed, faulted and cancelled ones are
                    // dropped.
                    if (item.Status == TaskStatus.Running ||
                        item.Status == TaskStatus.WaitingForActivation ||
                        item.Status == TaskStatus.WaitingForChildrenToComplete ||
                        item.Status == TaskStatus.WaitingToRun ||
                        item.Status == TaskStatus.Created)
                    {
                        result.Add(item);
                    }
                }

                _pendingTask = result;
            }
        }

        private void AddTask(Task a)
        {
            lock (objectLock)
            {
                _pendingTask.Add(a);
            }
        }
    }
}
