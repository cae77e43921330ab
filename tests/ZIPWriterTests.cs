/*
 * Checks the writer, which each test's constructor opens on the shared archive path before
 * anything is added. Files added by path carry that full path as their entry name, while
 * AddDirectory prefixes the folder name. The tests also check that opening another path finishes
 * the first archive and that opening an existing archive fails.
 */
using Xunit;

namespace TorvoDex.Tests
{
    public class ZIPWriterTests : TempFolder
    {
        private readonly ZIPWriter _writer = new ZIPWriter();

        public ZIPWriterTests()
        {
            _writer.Open(ZipPath);
        }

        [Fact]
        public void AddFileStoresThePathAsPassed()
        {
            var file = Path.Combine(In, "a.csv");
            _writer.AddFile(file);
            // No Close on the first archive: opening another path must leave the first one
            // complete enough to read.
            _writer.Open(Path.Combine(Root, "next.zip"));
            _writer.Close();

            Assert.Equal("", _writer.ErrorDescription());
            Assert.Equal(new[] { file }, Names(ZipPath));
            Assert.Equal("1,2", Text(ZipPath, file));
        }

        [Fact]
        public void AddFilesTakesSubfoldersOnlyWhenRecursive()
        {
            _writer.AddFiles("*.csv", In, true);
            // Non-recursive, so sub/c.csv is not matched again and no top-level file starts with
            // c, leaving two entries.
            _writer.AddFiles("c.*", In, false);
            _writer.Close();

            var c = Path.Combine(In, "sub", "c.csv");
            Assert.Equal(new[] { Path.Combine(In, "a.csv"), c }, Names(ZipPath));
            Assert.Equal("3,4", Text(ZipPath, c));
        }

        [Fact]
        public void AddDirectoryStoresTopFilesUnderTheFolderName()
        {
            _writer.AddDirectory(In);
            _writer.Close();

            // Only top-level files are stored: sub/c.csv is left out.
            Assert.Equal(new[] { "in/a.csv", "in/b.txt" }, Names(ZipPath));
            Assert.Equal("bee", Text(ZipPath, "in/b.txt"));
        }

        [Fact]
        public void AddDirectoryContentStoresTopFilesAsGetFilesGivesThem()
        {
            _writer.AddDirectoryContent(In);
            _writer.Close();

            Assert.Equal(Directory.GetFiles(In).Order(StringComparer.Ordinal), Names(ZipPath));
            Assert.Equal("bee", Text(ZipPath, Path.Combine(In, "b.txt")));
        }

        [Fact]
        public void FailuresLeaveAMessageAndSuccessClearsIt()
        {
            _writer.AddFile(Path.Combine(In, "none.txt"));
            Assert.NotEqual("", _writer.ErrorDescription());
            _writer.AddFile(Path.Combine(In, "a.csv"));
            Assert.Equal("", _writer.ErrorDescription());
            _writer.Close();

            var existing = new ZIPWriter();
            existing.Open(ZipPath);
            // ZipPath already exists from the first writer, so this Open fails, AddFile then
            // reports that there is no open archive, and the archive keeps its one entry.
            Assert.Contains(ZipPath, existing.ErrorDescription());
            existing.AddFile(Path.Combine(In, "b.txt"));
            Assert.Equal("ZIP file not found", existing.ErrorDescription());
            Assert.Single(Names(ZipPath));
            existing.Open(Path.Combine(Root, "next.zip"));
            Assert.Equal("", existing.ErrorDescription());
            existing.Close();
        }
    }
}
