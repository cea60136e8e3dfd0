// Stand-in for the Telerik spreadsheet library (RadSpreadProcessing), which no registry serves.
// Only the members that ExcelFileHelper calls; the .xlsx file itself is read by ExcelDataReader.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using ExcelDataReader;
using Telerik.Windows.Documents.Spreadsheet.Model;

namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders
{
    public interface IWorkbookFormatProvider
    {
        string Extension { get; }

        Workbook Import(Stream input);
    }

    public static class WorkbookFormatProvidersManager
    {
        private static readonly ConcurrentDictionary<string, IWorkbookFormatProvider> providers =
            new ConcurrentDictionary<string, IWorkbookFormatProvider>(StringComparer.OrdinalIgnoreCase);

        public static void RegisterFormatProvider(IWorkbookFormatProvider provider)
        {
            providers[provider.Extension] = provider;
        }

        /// <summary>
        /// Imports with the provider registered for the extension; null where there is none.
        /// </summary>
        public static Workbook Import(string extension, Stream input)
        {
            return providers.TryGetValue(extension, out var provider) ? provider.Import(input) : null;
        }
    }
}

namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx
{
    public class XlsxFormatProvider : IWorkbookFormatProvider
    {
        public string Extension => ".xlsx";

        public Workbook Import(Stream input)
        {
            var workbook = new Workbook();
            using (var reader = ExcelReaderFactory.CreateOpenXmlReader(input))
            {
                do
                {
                    var rows = new List<object[]>();
                    while (reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        for (int i = 0; i < row.Length; i++)
                        {
                            row[i] = reader.GetValue(i);
                        }
                        rows.Add(row);
                    }
                    workbook.Worksheets.Add(new Worksheet(reader.Name, rows));
                }
                while (reader.NextResult());
            }
            return workbook;
        }
    }
}

namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    public class Workbook
    {
        public WorksheetCollection Worksheets { get; } = new WorksheetCollection();
    }

    public class WorksheetCollection : List<Worksheet>
    {
        /// <summary>
        /// The sheet with this name, or null.
        /// </summary>
        public Worksheet this[string sheetName] => Find(worksheet => worksheet.Name == sheetName);
    }

    public class Worksheet
    {
        public Worksheet(string name, List<object[]> rows)
        {
            Name = name;
            Cells = new Cells(rows);
            var columnCount = 0;
            foreach (var row in rows)
            {
                columnCount = Math.Max(columnCount, row.Length);
            }
            UsedCellRange = new CellRange(rows.Count, columnCount);
        }

        public string Name { get; }

        public CellRange UsedCellRange { get; }

        public Cells Cells { get; }
    }

    public class CellRange
    {
        public CellRange(int rowCount, int columnCount)
        {
            RowCount = rowCount;
            ColumnCount = columnCount;
        }

        public int RowCount { get; }

        public int ColumnCount { get; }
    }

    public class Cells
    {
        private readonly List<object[]> rows;

        public Cells(List<object[]> rows)
        {
            this.rows = rows;
        }

        public CellSelection this[int rowIndex, int columnIndex]
        {
            get
            {
                var row = rows[rowIndex];
                var value = columnIndex < row.Length ? row[columnIndex] : null;
                // An empty or missing cell gives a Value of null in this stub, while Telerik gives
                // an empty-cell value object rather than null.
                return new CellSelection(value == null ? null : new CellValue(value));
            }
        }
    }

    public class CellSelection
    {
        private readonly CellValue value;

        public CellSelection(CellValue value)
        {
            this.value = value;
        }

        public CellSelection GetValue() => this;

        /// <summary>
        /// The cell's value, null for an empty cell.
        /// </summary>
        public CellValue Value => value;
    }

    public class CellValue
    {
        private readonly object value;

        public CellValue(object value)
        {
            this.value = value;
        }

        public string GetResultValueAsString(CellValueFormat format)
        {
            // This stub applies the format as a .NET format string in the current culture, whereas
            // Telerik's CellValueFormat takes Excel number format codes.
            return value is IFormattable formattable
                ? formattable.ToString(format.FormatString, CultureInfo.CurrentCulture)
                : Convert.ToString(value, CultureInfo.CurrentCulture);
        }
    }

    public class CellValueFormat
    {
        public CellValueFormat(string formatString)
        {
            FormatString = formatString;
        }

        public string FormatString { get; }
    }
}
