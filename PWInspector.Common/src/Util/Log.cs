using System;
using System.Threading.Tasks;
using System.IO;

namespace PWInspector.Common.Util {
    /// <summary>
    /// Class: Log
    /// Description: Log text to file.
    /// Default file name: Log.txt
    /// </summary>
    public class Log : ILog {
        
        #region Public Properties

        public string FileName { get; set; }

        //Sets the prefix message that will be logged
        public IEntryFormater Formater { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Class default constructor.
        /// </summary>
        public Log() {
            this.FileName = "Log.txt";
            this.Level = LoggingLevelType.Error;
            this.Formater = new DefaultFormater();
        }
        #endregion

        #region ILog Implementation
        /// <summary>
        /// Compared against bytes as MaxLogSize * 1000000, so 10 means 10,000,000 bytes, not 10
        /// MiB.
        /// </summary>
        int MaxLogSize = 10; //in Mb

        public void LogEntry(LoggingLevelType msgLevel, string msg) {

            // Entries below Level are dropped; Disabled is highest, so it drops every level except
            // Disabled itself.
            if (msgLevel < Level) return;
            
            try {
                // Rotation runs before opening the writer so the entry lands in a fresh file once
                // the old one is moved.
                LogBackup();

                // Opened in append mode and disposed per entry, so nothing stays locked between
                // calls.
                using (StreamWriter logFile = new StreamWriter(this.FileName, true)) {
                    string message = Formater.Format(msg, msgLevel.ToString());
                    logFile.WriteLine(message);
                }
            } catch (Exception) {
                //Just ignore and continue.
                //Even if it's not possible to log, the application must not be interrupted. 
            }
        }
        public async Task LogEntryAsync(LoggingLevelType msgLevel, string msg) {

            if (msgLevel < Level) return;

            try {
                LogBackup();

                // Concurrent async calls may each open the file; a sharing failure is swallowed by
                // the catch below.
                using (StreamWriter logFile = new StreamWriter(this.FileName, true)) {
                    string message = Formater.Format(msg, msgLevel.ToString());
                    await logFile.WriteLineAsync(message);
                }
            } catch (Exception) {
                //Just ignore and continue.
                //Even if it's not possible to log, the application must not be interrupted. 
            }
        }

        public void LogEntry(Exception e) {
            LogEntry(LoggingLevelType.Error, e.ToString());
        }
        public async Task LogEntryAsync(Exception e) {
            await LogEntryAsync(LoggingLevelType.Error, e.ToString());
        }

        public void LogEntry(string msg, Exception e) {
            LogEntry(LoggingLevelType.Error, msg + " --- " + e.ToString());
        }

        public void LogBackup() {
            // Move the log file to a timestamped backup e.g. "Log_20190527101214.txt".
            DateTime now = DateTime.Now;
            // The backup name has one-second resolution, so two rotations within a second make
            // File.Move throw.
            if (File.Exists(this.FileName) && new FileInfo(this.FileName).Length > MaxLogSize * 1000000) { // if > 10Mb
                string backup = "Log_" + now.ToString("yyyyMMddHHmmss") + ".txt";
                // GetDirectoryName of a bare "Log.txt" is empty, so the backup goes to the current
                // directory.
                var backupPath = Path.Combine(Path.GetDirectoryName(this.FileName), backup);
                File.Move(this.FileName, backupPath);
            }
        }
        #endregion
        public LoggingLevelType Level { get; set; }
    }
}
