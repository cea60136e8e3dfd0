/*
 * Reads Excel workbooks, choosing the reader by file extension. .xls files go through the Jet OLE
 * DB provider with HDR=NO, so the header row arrives as ordinary data, while .xlsx files are
 * loaded whole with Telerik's XlsxFormatProvider. GetSheetNameList lists the sheet names.
 * GetColumnListWithSheetName returns the trimmed header cells of a named sheet, and
 * GetDataTableWithSheetName returns that sheet as a DataTable of strings whose columns are named
 * from the header row. Any other extension falls through the switch and gives an empty list or an
 * empty table. Errors are logged through LoggingModule and rethrown, except in GetSheetNameList.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;

namespace MELDADEX.App.ImportUtility.Common.Helper
{
    public static class ExcelFileHelper
    {
        public static List<string> GetColumnListWithSheetName(string filePath, string sheetName)
        {
            try
            {
                // A missing file is logged here, then caught and logged again by the outer handler
                // before it is rethrown.
                if (!File.Exists(filePath))
                {
                    var fileNotFoundEx = new FileNotFoundException(string.Format("File {0} was not found!", filePath));
                    LoggingModule.LogError(fileNotFoundEx);
                    throw fileNotFoundEx;
                }
                var columnNameList = new List<string>();
                var extension = Path.GetExtension(filePath);
                // The extension is lowered before matching, so "Book.XLS" takes the .xls branch as
                // well.
                switch (extension.ToLower())
                {
                    case ".xls":
                        // IMEX=1 makes the provider read mixed-type columns as text. HDR=NO keeps
                        // the first sheet row as data, so its cells can be read as names.
                        var conn = new OleDbConnection(string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0}; Extended Properties='Excel 8.0;HDR=NO;IMEX=1;'", filePath));
                        try
                        {
                            conn.Open();
                            var allSheetList = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                            // The sheet name goes inside square brackets in the query, so a name
                            // holding a closing bracket would end that identifier early and is
                            // rejected.
                            if (sheetName != null && sheetName.Contains("]"))
                            {
                                throw new ArgumentException("Invalid sheet name.", nameof(sheetName));
                            }
                            var dataAdapter = new OleDbDataAdapter(new OleDbCommand("SELECT * FROM [" + sheetName + "] WHERE 1=1", conn));
                            var dataTable = new DataTable();
                            dataAdapter.Fill(dataTable);
                            // On a sheet with no rows, the detached new row is used instead. Its
                            // cells are DBNull, so a table with three columns gives three empty
                            // strings.
                            var firstRow = dataTable.NewRow();
                            if (dataTable.Rows.Count > 0)
                            {
                                firstRow = dataTable.Rows[0];
                            }
                            for (int i = 0; i < firstRow.ItemArray.Count(); i++)
                            {
                                var columnName = firstRow[i].ToString().Trim();
                                columnNameList.Add(columnName);
                            }
                        }
                        catch (Exception ex)
                        {
                            LoggingModule.LogError(ex);
                            throw ex;
                        }
                        finally
                        {
                            // Close runs in finally, so the connection is released on success and
                            // on failure alike.
                            conn.Close();
                        }

                        break;
                    case ".xlsx":
                        var formatProvider = new XlsxFormatProvider();
                        // The provider is registered with the static manager on every call, before
                        // Import picks a format by the file extension.
                        WorkbookFormatProvidersManager.RegisterFormatProvider(formatProvider);
                        Workbook workbook;
                        // FileShare.ReadWrite lets the workbook be read while another process
                        // still has it open for writing.
                        using (Stream input = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        {
                            workbook = WorkbookFormatProvidersManager.Import(extension, input);
                        }

                        if (workbook != null)
                        {
                            // The sheet is looked up by name in the loaded workbook. This branch
                            // builds no query, so it has no bracket check.
                            var worksheet = workbook.Worksheets[sheetName];
                            var rowIndex = 0;
                            // Only row 0 is read, across columns 0 to ColumnCount - 1. An empty
                            // cell gives an empty string, so list positions still match the
                            // sheet's columns.
                            for (int j = 0; j < worksheet.UsedCellRange.ColumnCount; j++)
                            {
                                var cellValue = worksheet.Cells[rowIndex, j].GetValue();
                                var columnName = cellValue.Value != null ? cellValue.Value.GetResultValueAsString(new CellValueFormat("")).Trim() : string.Empty;
                                columnNameList.Add(columnName);
                            }
                        }

                        break;
                }

                return columnNameList;
            }
            catch (Exception ex)
            {
                LoggingModule.LogError(ex);
                throw ex;
            }
        }

        public static DataTable GetDataTableWithSheetName(string filePath, string sheetName)
        {
            try
            {
                var resultTable = new DataTable();
                if (!File.Exists(filePath))
                {
                    var fileNotFoundEx = new FileNotFoundException(string.Format("File {0} was not found!", filePath));
                    LoggingModule.LogError(fileNotFoundEx);
                    throw fileNotFoundEx;
                }
                var extension = Path.GetExtension(filePath);
                switch (extension.ToLower())
                {
                    case ".xls":
                        var conn = new OleDbConnection(string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0}; Extended Properties='Excel 8.0;HDR=NO;IMEX=1;'", filePath));
                        try
                        {
                            conn.Open();
                            var allSheetList = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                            if (sheetName != null && sheetName.Contains("]"))
                            {
                                throw new ArgumentException("Invalid sheet name.", nameof(sheetName));
                            }
                            var dataAdapter = new OleDbDataAdapter(new OleDbCommand("SELECT * FROM [" + sheetName + "] WHERE 1=1", conn));
                            dataAdapter.Fill(resultTable);
                            foreach (DataColumn col in resultTable.Columns)
                            {
                                // Row 0 holds the headers (HDR=NO). They become the column names,
                                // then the row is removed. A blank header keeps the provider's
                                // name (F1, F2, ...). A sheet with no rows throws here, and
                                // repeated header text throws DuplicateNameException on rename.
                                var columnName = resultTable.Rows[0][col.ColumnName].ToString().Trim();
                                if (columnName != string.Empty)
                                {
                                    col.ColumnName = columnName;
                                }
                            }
                            // The header row is removed only after the rename loop, because that
                            // loop reads every name from Rows[0].
                            resultTable.Rows.RemoveAt(0);
                        }
                        catch (Exception ex)
                        {
                            LoggingModule.LogError(ex);
                            throw ex;
                        }
                        finally
                        {
                            conn.Close();
                        }

                        break;
                    case ".xlsx":
                        var formatProvider = new XlsxFormatProvider();
                        WorkbookFormatProvidersManager.RegisterFormatProvider(formatProvider);
                        Workbook workbook;
                        using (Stream input = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        {
                            workbook = WorkbookFormatProvidersManager.Import(extension, input);
                        }

                        // Each reading method imports the whole workbook on its own, so reading
                        // the columns and then the data table loads the file twice.
                        if (workbook != null)
                        {
                            var worksheet = workbook.Worksheets[sheetName];
                            var rowIndex = 0;
                            // Each header cell becomes a column name. A blank header is added with
                            // an empty name, which DataColumnCollection replaces with a default
                            // name, and a repeated header makes Add throw.
                            for (int j = 0; j < worksheet.UsedCellRange.ColumnCount; j++)
                            {
                                var cellValue = worksheet.Cells[rowIndex, j].GetValue();
                                var columnName = cellValue.Value != null ? cellValue.Value.GetResultValueAsString(new CellValueFormat("")).Trim() : string.Empty;
                                resultTable.Columns.Add(columnName);
                            }

                            // Data starts at row 1 because row 0 held the headers, and the loop
                            // runs up to RowCount - 1 of the used range.
                            for (int j = 1; j < worksheet.UsedCellRange.RowCount; j++)
                            {
                                var tableRow = resultTable.NewRow();
                                for (int i = 0; i < worksheet.UsedCellRange.ColumnCount; i++)
                                {
                                    var cellValue = worksheet.Cells[j, i].GetValue();
                                    // Unlike the headers, data cells are not trimmed. An empty
                                    // cell becomes an empty string rather than DBNull.
                                    tableRow[i] = cellValue.Value != null ? cellValue.Value.GetResultValueAsString(new CellValueFormat("")) : string.Empty;
                                }

                                resultTable.Rows.Add(tableRow);
                            }
                        }

                        break;
                }

                return resultTable;
            }
            catch (Exception ex)
            {
                LoggingModule.LogError(ex);
                throw ex;
            }
        }

        public static List<string> GetSheetNameList(string filePath)
        {
            try
            {
                // Unlike the other two methods, a missing file returns an empty list instead of
                // throwing.
                if (!File.Exists(filePath))
                {
                    return new List<string>();
                }
                var sheetNameList = new List<string>();
                var extension = Path.GetExtension(filePath);
                switch (extension.ToLower())
                {
                    case ".xls":
                        var conn = new OleDbConnection(string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0}; Extended Properties='Excel 8.0;HDR=NO;IMEX=1;'", filePath));
                        try
                        {
                            // Any failure while opening the connection or reading the schema is
                            // swallowed. The caller then gets the names gathered so far, or an
                            // empty list.
                            conn.Open();
                            var allSheetList = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                            foreach (DataRow row in allSheetList.Rows)
                            {
                                // Each schema row's TABLE_NAME is added unchanged, and the .xls
                                // branches above place such a name inside brackets in their query.
                                var sheetName = row["TABLE_NAME"].ToString();
                                sheetNameList.Add(sheetName);
                            }
                        }
                        catch (Exception)
                        {
                        }
                        finally
                        {
                            conn.Close();
                        }

                        break;
                    case ".xlsx":
                        var formatProvider = new XlsxFormatProvider();
                        WorkbookFormatProvidersManager.RegisterFormatProvider(formatProvider);
                        Workbook workbook;
                        using (Stream input = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        {
                            workbook = WorkbookFormatProvidersManager.Import(extension, input);
                        }

                        if (workbook != null)
                        {
                            foreach (var worksheet in workbook.Worksheets)
                            {
                                var sheetName = worksheet.Name;
                                sheetNameList.Add(sheetName);
                            }
                        }

                        break;
                }

                return sheetNameList;
            }
            catch (Exception ex)
            {
                LoggingModule.LogError(ex);
                throw ex;
            }
        }
    }
}
