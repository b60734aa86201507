/*
 * Tests the logger against a fresh temporary folder for each test instance. Entries are held in
 * memory and reach the file only when UpdateFile runs. Null values, entry layout and the size
 * limit shape what gets written. A background writer must not lose entries logged while it writes.
 * Dispose deletes the folder, but the background test uses its own folder.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using LoggerLib;
using Xunit;

namespace Tests
{
    // Logger joins directory and file with a backslash: these tests need MONO_IOMAP=all (test.sh sets it).
    public class LoggerTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own uniquely named
        /// folder.
        /// </summary>
        private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "qg40n-log-" + Guid.NewGuid().ToString("N"))).FullName;
        /// <summary>
        /// Throws if the logger never created the file, so every test calls UpdateFile before
        /// reading.
        /// </summary>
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
            // Nothing reaches the file between EndEntry and UpdateFile.
            Assert.Equal("", LogText);
            logger.UpdateFile();
            // The second UpdateFile proves that an entry already flushed is not written again.
            logger.UpdateFile();
            // Inside an entry the property is indented four spaces and the date line eight. Each
            // line ends in CRLF, and two blank lines close the entry.
            Assert.Matches(@"^    Sensor:   42\r\n        \d{1,2}:\d\d:\d\d:   \r\n\r\n\r\n$", LogText);
        }

        [Fact]
        public void ANullPropertyIsLoggedEmpty()
        {
            var logger = new Logger("log", dir, false);
            logger.LogProperty("Sensor", null, true, 0);
            logger.UpdateFile();
            // Outside an entry there is no indentation and no closing blank lines. The null value
            // leaves only the name, the colon and three spaces.
            Assert.Equal("Sensor:   \r\n", LogText);
        }

        [Fact]
        public void ATimeStampedNameMakesNoFoldersFromTheDate()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Pins the culture so the time stamp has a known shape; the finally restores it even
            // if the constructor throws.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            try
            {
                new Logger("log", dir, true).UpdateFile();
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            // The expected name has hyphens and semicolons, with no path separators. Single proves
            // that exactly one file lies directly in the folder.
            Assert.Matches(@"^\d+-\d+-\d{4} \d\d;\d\d; - log\.txt$", Path.GetFileName(Directory.GetFiles(dir).Single()));
        }

        [Fact]
        public void EntriesLoggedWhileTheBackgroundThreadWritesAreAllWritten()
        {
            // Many entries, so that some are logged between the background thread's write and the
            // clear of its list. The background thread never ends, so its folder stays.
            string folder = Path.Combine(Path.GetTempPath(), "qg40n-log-background-" + Guid.NewGuid().ToString("N"));
            var logger = new Logger("log", folder, false) { FileUpdateTime = 0 };
            logger.RunInBackGround();
            for (int i = 0; i < 50000; i++)
            {
                // Fifty thousand one-line entries, none inside an entry, so each adds exactly one
                // newline.
                logger.LogProperty("n", i, true, 0);
            }
            logger.FileUpdateTime = int.MaxValue;
            // The final explicit flush writes whatever the background thread has not yet written.
            logger.UpdateFile();
            // Read beside the background thread, which may still open the file to append.
            using (var reader = new StreamReader(new FileStream(Path.Combine(folder, "log.txt"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                // Splitting on the newline gives one piece more than there are lines, so 50000
                // means no entry was lost or doubled.
                Assert.Equal(50000, reader.ReadToEnd().Split('\n').Length - 1);
            }
        }

        [Fact]
        public void EntriesPastMaxFileSizeAreDroppedAndLaterOnesThatFitAreWritten()
        {
            var logger = new Logger("log", dir, false) { MaxFileSize = 1 };
            // A one-megabyte value puts this single entry far past the limit set above.
            logger.LogProperty("Big", new string('x', 1024 * 1024), true, 0);
            logger.UpdateFile();
            Assert.Equal("", LogText);
            logger.LogProperty("Small", 1, true, 0);
            logger.UpdateFile();
            // The dropped entry does not block later ones; the small entry is written alone.
            Assert.Equal("Small:   1\r\n", LogText);
        }
    }
}
