/*
 * One test checks that Log writes to its FileName only entries at or above its Level: with Warning
 * set, the debug entry is dropped. Warning entries carry a tab-separated "[WARNING]" tag. The
 * temporary file is deleted at the end.
 */
using System.IO;
using PWInspector.Common.Util;
using Xunit;

namespace PolyWorksObmeVo.Tests.Common
{
    public class LogTests
    {
        [Fact]
        public void WritesEntriesAtAndAboveItsLevel()
        {
            string file = Path.GetTempFileName();
            var log = new Log { FileName = file, Level = LoggingLevelType.Warning };
            log.LogEntry(LoggingLevelType.Debug, "debug entry");
            log.LogEntry(LoggingLevelType.Warning, "warning entry");
            log.LogEntry(LoggingLevelType.Fatal, "fatal entry");
            string text = File.ReadAllText(file);
            Assert.DoesNotContain("debug entry", text);
            Assert.Contains("[WARNING]\twarning entry", text);
            Assert.Contains("fatal entry", text);
            File.Delete(file);
        }
    }
}
