/*
 * Checks CSVFileHelper against small files written through TestFiles. Header names come back
 * trimmed, quoted fields keep their commas, and rows come back as strings. A data line with fewer
 * fields than the header throws IndexOutOfRangeException rather than being padded.
 */
using System;
using System.Linq;
using MELDADEX.App.ImportUtility.Common.Helper;
using Xunit;

namespace MELDADEX.App.ImportUtility.Common.Tests
{
    public class CSVFileHelperTests
    {
        [Fact]
        public void GetColumnList_ReadsTrimmedHeadersAndQuotedCommas()
        {
            var filePath = TestFiles.Write("items.csv", " Code ,\"Name, Full\",Qty\nA1,Apple,42\n");

            Assert.Equal(new[] { "Code", "Name, Full", "Qty" }, CSVFileHelper.GetColumnList(filePath));
        }

        [Fact]
        public void GetDataTable_ReadsRowsAsStrings()
        {
            var filePath = TestFiles.Write("items.csv", "Code, Name ,Qty\nA1,\"Apple, red\",42\nB2,,7\n");

            var table = CSVFileHelper.GetDataTable(filePath);

            Assert.Equal(new[] { "Code", "Name", "Qty" }, table.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(new object[] { "A1", "Apple, red", "42" }, table.Rows[0].ItemArray);
            // The empty middle field of B2,,7 comes back as an empty string, not DBNull.
            Assert.Equal(new object[] { "B2", "", "7" }, table.Rows[1].ItemArray);
        }

        [Fact]
        public void GetDataTable_LineShorterThanHeaderThrows()
        {
            var filePath = TestFiles.Write("short.csv", "Code,Name,Qty\nA1,Apple\n");

            Assert.Throws<IndexOutOfRangeException>(() => CSVFileHelper.GetDataTable(filePath));
        }
    }
}
