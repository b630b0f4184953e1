/*
 * Logging contract with a Level threshold, synchronous and asynchronous writes, exception
 * overloads and a log-rotation hook; LoggingLevelType orders the levels.
 */
using System;
using System.Threading.Tasks;

namespace PWInspector.Common.Util {
    public interface ILog {

        LoggingLevelType Level { get; set; }

        void LogEntry(LoggingLevelType level, string msg);
        void LogEntry(Exception e);
        Task LogEntryAsync(LoggingLevelType level, string msg);
        Task LogEntryAsync(Exception e);
        void LogEntry(string msg, Exception e);
        void LogBackup();
    }

    /// <summary>
    /// Disabled is the highest value, so Log, which drops entries below Level, writes nothing at
    /// that setting; aliases such as Fatal share values with the base levels.
    /// </summary>
    public enum LoggingLevelType {
        Trace = 0,
        Debug = 1,
        Warning = 2,
        Error = 3,
        Disabled = 4,

        // Names used by the callers, each filed under the level it stands for.
        Audit = Trace,
        Information = Debug,
        NORMAL = Debug,
        WARN = Warning,
        ERROR = Error,
        Fatal = Error
    }
}
