/*
 * Logs three entries tagged with a fresh GUID, so they can be told apart from other tests' entries
 * in the shared log file. It checks the level words: EventLogEntryType.Warning comes out as WARN,
 * and an exception as ERROR followed by its type name and message.
 */
using System;
using System.Diagnostics;
using System.IO;
using MELDADEX.App.ImportUtility.Common.Helper;
using Xunit;

namespace MELDADEX.App.ImportUtility.Common.Tests
{
    public class LoggingModuleTests
    {
        [Fact]
        public void Log_WritesLevelAndTextToLogFile()
        {
            var logFile = TestFiles.LogFile;
            var id = Guid.NewGuid().ToString("N");

            LoggingModule.Log("warning " + id, EventLogEntryType.Warning);
            LoggingModule.LogDebug("debug " + id);
            LoggingModule.LogError(new InvalidOperationException("error " + id));

            var log = File.ReadAllText(logFile);
            Assert.Contains("WARN warning " + id, log);
            Assert.Contains("DEBUG debug " + id, log);
            Assert.Contains("ERROR System.InvalidOperationException: error " + id, log);
        }
    }
}
