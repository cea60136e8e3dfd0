/*
 * Writes text to a file and opens a file in Notepad. WriteFile creates the folder if it is missing
 * and adds the content as a new line. Both methods log any exception through LoggingModule and
 * rethrow it.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace MELDADEX.App.ImportUtility.Common.Helper
{
    public static class TxtFileHelper
    {
        public static void WriteFile(string content, string filePath)
        {
            try
            {
                var directory = Path.GetDirectoryName(filePath);
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                // A new file is created with the content as its first line. An existing file gets
                // the content appended, so repeated calls add one line per call.
                if (!File.Exists(filePath))
                {
                    using (StreamWriter sw = File.CreateText(filePath))
                    {
                        sw.WriteLine(content);
                    }
                }
                else
                {
                    using (StreamWriter sw = File.AppendText(filePath))
                    {
                        sw.WriteLine(content);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggingModule.LogError(ex);
                throw ex;
            }
        }

        public static void OpenFile(string filePath)
        {
            try
            {
                var fileName = Path.GetFileName(filePath);
                if (!File.Exists(filePath))
                {
                    var fileNotExistEx = new FileNotFoundException(fileName);
                    LoggingModule.LogError(fileNotExistEx);
                    throw fileNotExistEx;
                }

                // After the existence check, the path is passed to Notepad as its argument, and
                // the new process is not waited on.
                Process.Start("notepad.exe", filePath);
            }
            catch (Exception ex)
            {
                LoggingModule.LogError(ex);
                throw ex;
            }
        }
    }
}
