using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace PWInspectorCOM.Util
{
    /// <summary>
    /// Runs calls to the application's COM API under a message filter.
    /// </summary>
    public interface IComExecution
    {
        T ExecuteWithFilter<T>(Func<T> func);
        void ExecuteWithFilter(Action action);
    }

    /// <summary>
    /// The message filter retries a call that the application rejects while it is busy
    /// (RPC_E_CALL_REJECTED, RPC_E_SERVERCALL_RETRYLATER), as the OLE message filter does.
    /// </summary>
    public class ComExecution : IComExecution
    {
        private const int RPC_E_CALL_REJECTED = unchecked((int)0x80010001);
        private const int RPC_E_SERVERCALL_RETRYLATER = unchecked((int)0x8001010A);
        private const int Retries = 20;
        private const int RetryDelayMilliseconds = 250;

        public T ExecuteWithFilter<T>(Func<T> func)
        {
            for (int attempt = 1; ; attempt++)
            {
                try
                {
                    return func();
                }
                catch (COMException e) when ((e.ErrorCode == RPC_E_CALL_REJECTED || e.ErrorCode == RPC_E_SERVERCALL_RETRYLATER) && attempt < Retries)
                {
                    Thread.Sleep(RetryDelayMilliseconds);
                }
            }
        }

        public void ExecuteWithFilter(Action action)
        {
            ExecuteWithFilter(() =>
            {
                action();
                return true;
            });
        }

        /// <summary>
        /// The filter is needed on single-threaded apartment threads (the host's UI thread), where the
        /// application's calls come back through the message loop; elsewhere the call runs directly.
        /// </summary>
        public T ExecuteWithFilterIfNeeded<T>(Func<T> func)
        {
            if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
            {
                return ExecuteWithFilter(func);
            }
            return func();
        }
    }
}
