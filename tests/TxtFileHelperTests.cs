/*
 * Checks that WriteFile creates missing folders and appends each text as its own line across
 * calls. It checks that OpenFile throws FileNotFoundException for a missing path. For an existing
 * file, it checks only that OpenFile throws nothing.
 */
using System.IO;
using MELDADEX.App.ImportUtility.Common.Helper;
using Xunit;

namespace MELDADEX.App.ImportUtility.Common.Tests
{
    public class TxtFileHelperTests
    {
        [Fact]
        public void WriteFile_CreatesFolderAndAppendsLines()
        {
            var filePath = Path.Combine(TestFiles.Folder, "new", "folder", "notes.txt");

            TxtFileHelper.WriteFile("first", filePath);
            TxtFileHelper.WriteFile("second", filePath);

            Assert.Equal(new[] { "first", "second" }, File.ReadAllLines(filePath));
        }

        [Fact]
        public void OpenFile_StartsNotepadWithFile()
        {
            TxtFileHelper.OpenFile(TestFiles.Write("notes.txt", "opened"));
        }

        [Fact]
        public void OpenFile_MissingFileThrows()
        {
            Assert.Throws<FileNotFoundException>(() => TxtFileHelper.OpenFile(TestFiles.Missing("notes.txt")));
        }
    }
}
