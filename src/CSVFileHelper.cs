/*
 * Reads comma-separated files with TextFieldParser. GetColumnList returns only the first record's
 * fields, trimmed, as column names. GetDataTable turns that record into DataTable columns and each
 * later record into a row of string values. Both methods open their own parser on the path, log
 * any exception through LoggingModule and rethrow it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Microsoft.VisualBasic.FileIO;
using SearchOption = System.IO.SearchOption;

namespace MELDADEX.App.ImportUtility.Common.Helper
{
    public static class CSVFileHelper
    {
        public static List<string> GetColumnList(string filePath)
        {
            try
            {
                var columnNameList = new List<string>();

                using (var csvParser = new TextFieldParser(filePath))
                {
                    csvParser.TextFieldType = FieldType.Delimited;
                    csvParser.SetDelimiters(",");
                    // The first record is the header. On an empty file ReadFields returns null and
                    // ToList fails, and that failure is logged and rethrown below.
                    columnNameList = csvParser.ReadFields().ToList();
                    for (int i = 0; i < columnNameList.Count; i++)
                    {
                        columnNameList[i] = columnNameList[i].Trim();
                    }
                }

                return columnNameList;
            }
            catch (Exception ex)
            {
                LoggingModule.LogError(ex);
                throw ex;
            }
        }

        public static DataTable GetDataTable(string filePath)
        {
            try
            {
                var resultTable = new DataTable();
                using (var csvParser = new TextFieldParser(filePath))
                {
                    csvParser.TextFieldType = FieldType.Delimited;
                    csvParser.SetDelimiters(",");
                    var headerFields = csvParser.ReadFields();
                    foreach (var headerField in headerFields)
                    {
                        // Header names are trimmed but data values are not. A repeated header name
                        // makes Columns.Add throw.
                        resultTable.Columns.Add(headerField.Trim());
                    }
                    while (!csvParser.EndOfData)
                    {
                        var fields = csvParser.ReadFields();
                        var tableRow = resultTable.NewRow();
                        // Exactly headerFields.Length values are copied from each record, so extra
                        // fields are dropped. A record with fewer fields throws and ends the whole
                        // read.
                        for (int i = 0; i < headerFields.Length; i++)
                        {
                            tableRow[i] = fields[i];
                        }
                        resultTable.Rows.Add(tableRow);
                    }
                }
                return resultTable;
            }
            catch (Exception ex)
            {
                LoggingModule.LogError(ex);
                throw ex;
            }
        }
    }
}
