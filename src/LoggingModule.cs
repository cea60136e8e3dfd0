/*
 * Routes application logging to a TraceLogger that is created on first use. InitData stores the
 * log file and folder names, and the first Log, LogDebug or LogError call builds the logger from
 * them. InitData must therefore run with non-blank values before any logging call, because
 * InitLogger only creates the logger in that case.
 */
using System;
using System.Diagnostics;
using RetailHero.POS.Core.Shared.Service.Logging;

namespace MELDADEX.App.ImportUtility.Common.Helper
{
    public static class LoggingModule
    {
        /// <summary>
        /// Shared lock that serializes the writes made by LogDebug and LogError. Log does not take
        /// it.
        /// </summary>
        private static object fileLock = new object();
        private static ILogger _logger = null;
        private static string logFileName = string.Empty;
        private static string logFolderName = string.Empty;

        public static void InitData(string fileName, string folder)
        {
            logFileName = fileName;
            logFolderName = folder;
        }

        public static void Log(string message, EventLogEntryType type = EventLogEntryType.Information)
        {
            if (_logger == null)
            {
                InitLogger();
            }
            // Error and Warning map to their own levels. Every other entry type, the audit types
            // included, is written as Info.
            switch (type)
            {
                case EventLogEntryType.Error:
                    _logger.Error(message);
                    break;
                case EventLogEntryType.Warning:
                    _logger.Warn(message);
                    break;
                case EventLogEntryType.Information:
                case EventLogEntryType.SuccessAudit:
                case EventLogEntryType.FailureAudit:
                    _logger.Info(message);
                    break;
                default:
                    _logger.Info(message);
                    break;
            }
        }

        public static void LogDebug(string message)
        {
            if (_logger == null)
            {
                InitLogger();
            }
            lock (fileLock)
            {
                _logger.Debug(message);
            }
        }

        public static void LogError(Exception ex)
        {
            if (_logger == null)
            {
                InitLogger();
            }
            lock (fileLock)
            {
                _logger.Error(ex);
            }
        }

        private static void InitLogger()
        {
            // If the name or the folder is blank, _logger stays null, and the next logging call
            // tries again.
            if (!string.IsNullOrWhiteSpace(logFileName) && !string.IsNullOrWhiteSpace(logFolderName))
            {
                _logger = new TraceLogger(logFileName, logFolderName);
            }
        }
    }
}
