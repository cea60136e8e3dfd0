// Stand-in for the RetailHero logging library (ILogger, TraceLogger), which no registry serves.
// Only the members that LoggingModule calls: each call appends one entry to a log file.
using System;
using System.IO;

namespace RetailHero.POS.Core.Shared.Service.Logging
{
    public interface ILogger
    {
        void Debug(string message);
        void Info(string message);
        void Warn(string message);
        void Error(string message);
        void Error(Exception exception);
    }

    public class TraceLogger : ILogger
    {
        // One lock for every logger, since two writers of one file would get a sharing violation.
        private static readonly object writeLock = new object();
        private readonly string folder;
        private readonly string filePath;

        public TraceLogger(string fileName, string folder)
        {
            this.folder = folder;
            filePath = Path.Combine(folder, fileName);
        }

        public void Debug(string message) => Write("DEBUG", message);

        public void Info(string message) => Write("INFO", message);

        public void Warn(string message) => Write("WARN", message);

        public void Error(string message) => Write("ERROR", message);

        public void Error(Exception exception) => Write("ERROR", exception.ToString());

        private void Write(string level, string message)
        {
            lock (writeLock)
            {
                Directory.CreateDirectory(folder);
                File.AppendAllText(filePath, string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1} {2}{3}", DateTime.Now, level, message, Environment.NewLine));
            }
        }
    }
}
