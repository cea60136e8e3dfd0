/*
 * Reads the checked-in Data/Book.xlsx through ExcelFileHelper and checks three things: the sheet
 * list in workbook order, a named sheet's trimmed headers, and its rows without the header row,
 * with every cell as a string and an empty cell as an empty string. It also checks that the file
 * can still be read while another stream holds it open for writing. A missing path throws
 * FileNotFoundException for columns and table but gives an empty sheet list.
 */
using System;
using System.IO;
using System.Linq;
using MELDADEX.App.ImportUtility.Common.Helper;
using Xunit;

namespace MELDADEX.App.ImportUtility.Common.Tests
{
    /// <summary>
    /// Data/Book.xlsx has the sheets Notes and Items. Items: " Code ", Name, Qty; A1, Apple, 42;
    /// B2, (empty), 7.
    /// </summary>
    public class ExcelFileHelperTests
    {
        /// <summary>
        /// Resolved from the test output folder, so Data/Book.xlsx must be copied beside the test
        /// assembly.
        /// </summary>
        private static readonly string BookPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Book.xlsx");

        [Fact]
        public void GetSheetNameList_ListsSheetsInOrder()
        {
            Assert.Equal(new[] { "Notes", "Items" }, ExcelFileHelper.GetSheetNameList(BookPath));
        }

        [Fact]
        public void GetColumnListWithSheetName_ReadsTrimmedHeadersOfNamedSheet()
        {
            Assert.Equal(new[] { "Code", "Name", "Qty" }, ExcelFileHelper.GetColumnListWithSheetName(BookPath, "Items"));
        }

        [Fact]
        public void GetDataTableWithSheetName_LeavesOutHeaderRow()
        {
            var table = ExcelFileHelper.GetDataTableWithSheetName(BookPath, "Items");

            Assert.Equal(new[] { "Code", "Name", "Qty" }, table.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal(new object[] { "A1", "Apple", "42" }, table.Rows[0].ItemArray);
            Assert.Equal(new object[] { "B2", "", "7" }, table.Rows[1].ItemArray);
        }

        [Fact]
        public void FileOpenForWritingElsewhere_IsStillRead()
        {
            // This stream has write access and shares only reading. The helper therefore passes
            // only if it opens the file read-only, with a share mode that allows an existing
            // writer.
            using (new FileStream(BookPath, FileMode.Open, FileAccess.ReadWrite, FileShare.Read))
            {
                Assert.Equal(new[] { "Notes", "Items" }, ExcelFileHelper.GetSheetNameList(BookPath));
                Assert.Equal(new[] { "Code", "Name", "Qty" }, ExcelFileHelper.GetColumnListWithSheetName(BookPath, "Items"));
                Assert.Equal(2, ExcelFileHelper.GetDataTableWithSheetName(BookPath, "Items").Rows.Count);
            }
        }

        [Fact]
        public void MissingFile_ThrowsForColumnsAndTable_EmptySheetList()
        {
            var filePath = TestFiles.Missing("book.xlsx");

            Assert.Throws<FileNotFoundException>(() => ExcelFileHelper.GetColumnListWithSheetName(filePath, "Items"));
            Assert.Throws<FileNotFoundException>(() => ExcelFileHelper.GetDataTableWithSheetName(filePath, "Items"));
            Assert.Empty(ExcelFileHelper.GetSheetNameList(filePath));
        }
    }
}
