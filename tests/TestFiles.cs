using System;
using System.IO;
using MELDADEX.App.ImportUtility.Common.Helper;

namespace MELDADEX.App.ImportUtility.Common.Tests
{
    /// <summary>
    /// A temp folder for the tests' files. LoggingModule creates its logger once, so every test
    /// logs to the one file set up here.
    /// </summary>
    internal static class TestFiles
    {
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "ImportUtilityTests", Guid.NewGuid().ToString("N"));
        public static readonly string LogFile = Path.Combine(Folder, "logs", "test.log");

        static TestFiles()
        {
            LoggingModule.InitData(Path.GetFileName(LogFile), Path.GetDirectoryName(LogFile));
        }

        public static string Write(string fileName, string content)
        {
            var filePath = Path.Combine(Folder, Guid.NewGuid().ToString("N"), fileName);
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            File.WriteAllText(filePath, content);
            return filePath;
        }

        public static string Missing(string fileName)
        {
            return Path.Combine(Folder, "missing", fileName);
        }
    }
}
