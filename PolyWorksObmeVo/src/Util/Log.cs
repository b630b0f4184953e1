/*
 * Routes log calls through a replaceable ILog. If none is set, it lazily creates the default log,
 * which writes to Log.txt in the Config folder.
 */
namespace PolyWorksObmeVo.Util
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using PWInspector.Common.Util;

    public class Log
    {
        private static object obj = new object();

        private static ILog _log = null;

        private static ILog Instance
        {
            get
            {
                // The lock stops concurrent first calls from each creating their own default log.
                lock (obj)
                {
                    if (_log != null)
                    {
                        return _log;
                    }

                    _log = GetDefaultImplementation();
                }

                return _log;
            }
        }

        public static void SetImplementation(ILog log)
        {
            _log = log;
        }

        public static void SetDefaultImplementation()
        {
            _log = GetDefaultImplementation();
        }

        /// <summary>
        /// Each call builds a new Config, which also creates the log folder if it is missing.
        /// </summary>
        private static ILog GetDefaultImplementation()
        {
            return new PWInspector.Common.Util.Log
            {
                FileName = new Config().RLFolder + "Log.txt",
            };
        }

        public static void LogEntry(LoggingLevelType msgLevel, string msg)
        {
            Log.Instance.LogEntry(msgLevel, msg);
        }

        public static void LogEntry(Exception e)
        {
            Log.Instance.LogEntry(e);
        }

        public static void LogEntry(string msg, Exception e)
        {
            Log.Instance.LogEntry(msg, e);
        }

        /// <summary>
        /// Any exception from the action is logged and swallowed, so the caller continues.
        /// </summary>
        public static void LogIfFails(Action action)
        {
            try
            {
                action.Invoke();
            }
            catch (Exception e)
            {
                LogEntry(e);
            }
        }
    }
}
