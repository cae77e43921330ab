/*
 * Checks the reader against an archive built by ZipFile.CreateFromDirectory from the shared
 * folder, holding a.csv, b.txt and sub/c.csv. Each test opens, acts and closes, then checks the
 * error text, the extracted contents or that the archive handle is gone.
 */
using System.IO.Compression;
using Xunit;

namespace TorvoDex.Tests
{
    public class ZIPReaderTests : TempFolder
    {
        private readonly ZIPReader _reader = new ZIPReader();

        public ZIPReaderTests()
        {
            ZipFile.CreateFromDirectory(In, ZipPath);
        }

        [Fact]
        public void ListFilesGivesEveryEntryUntilClose()
        {
            _reader.Open(ZipPath);
            // Sorted ordinally, as the test does not rely on the order in which ListFiles returns
            // entries.
            Assert.Equal(new[] { "a.csv", "b.txt", "sub/c.csv" }, _reader.ListFiles().Order(StringComparer.Ordinal));
            _reader.Close();

            Assert.Empty(_reader.ListFiles());
            // Opening with FileShare.None throws if any handle to the archive is still open, so
            // this passes only if Close released it.
            using (File.Open(ZipPath, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
        }

        [Fact]
        public void ExtractOverwritesThePath()
        {
            var path = Path.Combine(Root, "out.csv");
            // The old text is longer than the three characters extracted, so reading back "3,4"
            // also shows the file was truncated rather than partly overwritten.
            File.WriteAllText(path, "old content");
            _reader.Open(ZipPath);
            _reader.Extract("sub/c.csv", path);
            _reader.Close();

            Assert.Equal("", _reader.ErrorDescription());
            Assert.Equal("3,4", File.ReadAllText(path));
        }

        [Fact]
        public void ExtractAllOverwritesFilesUnderTheDirectory()
        {
            var outDir = Path.Combine(Root, "out");
            Directory.CreateDirectory(outDir);
            File.WriteAllText(Path.Combine(outDir, "a.csv"), "old content");
            _reader.Open(ZipPath);
            _reader.ExtractAll(outDir);
            _reader.Close();

            Assert.Equal("", _reader.ErrorDescription());
            Assert.Equal("1,2", File.ReadAllText(Path.Combine(outDir, "a.csv")));
            Assert.Equal("3,4", File.ReadAllText(Path.Combine(outDir, "sub", "c.csv")));
        }

        [Fact]
        public void FailuresLeaveAMessageAndSuccessClearsIt()
        {
            var missing = Path.Combine(Root, "missing.zip");
            _reader.Open(missing);
            Assert.Contains(missing, _reader.ErrorDescription());

            Assert.Empty(_reader.ListFiles());
            Assert.Equal("ZIP file not found", _reader.ErrorDescription());

            _reader.Open(ZipPath);
            Assert.Equal("", _reader.ErrorDescription());
            _reader.Extract("none.txt", Path.Combine(Root, "none.txt"));
            Assert.NotEqual("", _reader.ErrorDescription());

            // A failed Extract leaves the archive open: listing still sees all three entries, and
            // this success clears the earlier message.
            Assert.Equal(3, _reader.ListFiles().Length);
            Assert.Equal("", _reader.ErrorDescription());
            _reader.Close();
        }
    }
}
