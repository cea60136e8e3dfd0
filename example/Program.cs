/*
 * Chooses a reader by file extension and takes both the column list and the row table from that
 * same helper. It writes both to standard output and returns 0. Exit code 1 means either no
 * argument was given or an exception occurred, in which case only the exception's message goes to
 * standard error.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using MELDADEX.App.ImportUtility.Common.Helper;

namespace MELDADEX.App.ImportUtility.Example
{
    /// <summary>
    /// ImportExample &lt;file&gt; [sheet]: prints the column list of a .csv, .xls or .xlsx file,
    /// then its rows as JSON. Errors are logged to logs/ImportExample.log beside the program.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("Usage: ImportExample <file> [sheet]");
                return 1;
            }
            // This runs after the usage check, so a call without arguments sets up no logging. The
            // folder is logs beside the executable, not the current directory.
            LoggingModule.InitData("ImportExample.log", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs"));
            try
            {
                var filePath = args[0];
                List<string> columnList;
                DataTable dataTable;
                // Only a .csv extension, in any case such as .CSV, goes to the CSV reader. Every
                // other extension, .txt included, is opened as a workbook.
                if (Path.GetExtension(filePath).Equals(".csv", StringComparison.OrdinalIgnoreCase))
                {
                    columnList = CSVFileHelper.GetColumnList(filePath);
                    dataTable = CSVFileHelper.GetDataTable(filePath);
                }
                else
                {
                    // Without a second argument the first sheet is used. For a missing file the
                    // sheet list is empty, so sheetName is null and the next call throws
                    // FileNotFoundException, which the catch turns into exit code 1.
                    var sheetName = args.Length > 1 ? args[1] : ExcelFileHelper.GetSheetNameList(filePath).FirstOrDefault();
                    columnList = ExcelFileHelper.GetColumnListWithSheetName(filePath, sheetName);
                    dataTable = ExcelFileHelper.GetDataTableWithSheetName(filePath, sheetName);
                }
                Console.WriteLine(string.Join(", ", columnList));
                Console.WriteLine(JsonFileHelper.SerializeObject(dataTable));
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 1;
            }
        }
    }
}
