using System;
using System.IO;
using LoggerLib;
using Xunit;

namespace Tests
{
    // Logger joins directory and file with a backslash: these tests need MONO_IOMAP=all (test.sh sets it).
    public class LoggerTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "qg40n-log-" + Guid.NewGuid().ToString("N"));
        private string LogText => File.ReadAllText(Path.Combine(dir, "log.txt"));

        public void Dispose() => Directory.Delete(dir, true);

        [Fact]
        public void EntryReachesItsFileOnceOnUpdate()
        {
            var logger = new Logger("log", dir, false);
            logger.StartEntry();
            logger.LogProperty("Sensor", 42, true, 0);
            logger.LogDate();
            logger.EndEntry();
            Assert.Equal("", LogText);
            logger.UpdateFile();
            logger.UpdateFile();
            Assert.Matches(@"^    Sensor:   42\r\n        \d{1,2}:\d\d:\d\d:   \r\n\r\n\r\n$", LogText);
        }

        [Fact]
        public void EntriesPastMaxFileSizeAreDroppedAndLaterOnesThatFitAreWritten()
        {
            var logger = new Logger("log", dir, false) { MaxFileSize = 1 };
            logger.LogProperty("Big", new string('x', 1024 * 1024), true, 0);
            logger.UpdateFile();
            Assert.Equal("", LogText);
            logger.LogProperty("Small", 1, true, 0);
            logger.UpdateFile();
            Assert.Equal("Small:   1\r\n", LogText);
        }
    }
}
