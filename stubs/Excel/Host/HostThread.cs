// Part of the Excel stand-in: the host's main thread. Excel runs macros, ribbon callbacks, events
// and worksheet functions on one thread; here that thread runs a WinForms message loop, so task
// panes and the window live on it too.
using System;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace ExcelStub
{
    public sealed class HostThread
    {
        private readonly Thread thread;
        private readonly object gate = new object();
        private Control marshal;
        private int pending;
        private static HostThread shared;

        /// <summary>
        /// The one host thread of the process: every Application runs on it, since WinForms marshals
        /// posted continuations through the first thread that used it.
        /// </summary>
        internal static HostThread Shared
        {
            get
            {
                lock (typeof(HostThread))
                {
                    return shared ?? (shared = new HostThread());
                }
            }
        }

        private HostThread()
        {
            var ready = new ManualResetEventSlim();
            thread = new Thread(() =>
            {
                marshal = new Control();
                marshal.CreateControl();
                System.Windows.Forms.Application.ThreadException += (s, e) => Console.Error.WriteLine("Excel host: " + e.Exception);
                ready.Set();
                System.Windows.Forms.Application.Run();
            });
            thread.IsBackground = true;
            thread.Name = "Excel host";
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.Wait();
        }

        public bool IsCurrent => Thread.CurrentThread == thread;

        /// <summary>Queues the callback on the host thread (as ExcelAsyncUtil.QueueAsMacro does).</summary>
        public void Post(SendOrPostCallback callback, object state)
        {
            lock (gate)
            {
                pending++;
            }
            marshal.BeginInvoke((Action)(() =>
            {
                try
                {
                    callback(state);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("Excel host: a queued macro failed: " + e);
                }
                finally
                {
                    lock (gate)
                    {
                        pending--;
                        Monitor.PulseAll(gate);
                    }
                }
            }));
        }

        /// <summary>Runs the function on the host thread and waits for its result (inline when already there).</summary>
        public T Invoke<T>(Func<T> function)
        {
            if (IsCurrent)
            {
                return function();
            }
            T result = default(T);
            ExceptionDispatchInfo error = null;
            marshal.Invoke((Action)(() =>
            {
                try
                {
                    result = function();
                }
                catch (Exception e)
                {
                    error = ExceptionDispatchInfo.Capture(e);
                }
            }));
            error?.Throw();
            return result;
        }

        public void Invoke(Action action)
        {
            Invoke<object>(() =>
            {
                action();
                return null;
            });
        }

        /// <summary>Waits until every queued macro (and those they queued) has run; false on timeout.</summary>
        public bool WaitForMacros(int timeoutMilliseconds = 30000)
        {
            var end = DateTime.UtcNow.AddMilliseconds(timeoutMilliseconds);
            if (IsCurrent)
            {
                while (pending > 0 && DateTime.UtcNow < end)
                {
                    System.Windows.Forms.Application.DoEvents();
                }
                return pending == 0;
            }
            lock (gate)
            {
                while (pending > 0)
                {
                    var left = end - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero || !Monitor.Wait(gate, left))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
