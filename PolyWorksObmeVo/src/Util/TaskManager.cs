/*
 * Runs work on the thread pool and then an optional follow-up, which is skipped if Cancel was
 * called while the work was pending. Each run gets a numbered token stored in a dictionary until
 * the run ends. Cancel only flags these tokens and does not stop the work itself.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Util
{
    public class TaskManager
    {
        private int indexTask;

        /// <summary>
        ///  key: index, value: pending token
        /// </summary>
        private Dictionary<int, MyToken> pendingTokens;

        public TaskManager()
        {
            this.indexTask = 0;

            this.pendingTokens = new Dictionary<int, MyToken>();
        }

        /// <summary>
        /// The token is taken before the work starts, so a Cancel during the await suppresses
        /// after; a Cancel after completion has no effect.
        /// </summary>
        public async Task Run(Func<Task> res, Action after = null)
        {
            MyToken token = CreateToken();

            await Task.Run(res);

            if (!token.CancellationTokenSource.IsCancellationRequested && after != null)
            {
                after();
            }

            Remove(token);
        }

        /// <summary>
        /// Runs started later get fresh tokens and are unaffected.
        /// </summary>
        public void Cancel()
        {
            foreach (var item in this.pendingTokens)
            {
                CancellationTokenSource source = item.Value.CancellationTokenSource;

                if (!source.IsCancellationRequested)
                {
                    source.Cancel();
                }
            }
        }

        /// <summary>
        /// Ids come from an increasing counter, first id 1.
        /// </summary>
        private MyToken CreateToken()
        {
            indexTask++;

            MyToken token = new MyToken
            {
                CancellationTokenSource = new CancellationTokenSource(),
                Id = indexTask,
            };

            if (this.pendingTokens.ContainsKey(indexTask))
            {
                this.pendingTokens.Remove(indexTask);
            }
            this.pendingTokens.Add(indexTask, token);

            return token;
        }

        private void Remove(MyToken token)
        {
            if (this.pendingTokens.ContainsKey(token.Id))
            {
                this.pendingTokens.Remove(token.Id);
            }
        }

        public class MyToken
        {
            public int Id { get; set; }

            public CancellationTokenSource CancellationTokenSource { get; set; }
        }
    }
}
