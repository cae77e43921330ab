/*
 * Checks that UpdateFile swaps one entry's contents in an archive built from the shared folder,
 * keeping the entry names and the other entries, and that a missing replacement file gives an
 * error while leaving the archive unchanged.
 */
using System.IO.Compression;
using Xunit;

namespace TorvoDex.Tests
{
    public class ZIPUpdaterTests : TempFolder
    {
        private readonly ZIPUpdater _updater = new ZIPUpdater();

        public ZIPUpdaterTests()
        {
            ZipFile.CreateFromDirectory(In, ZipPath);
        }

        [Fact]
        public void UpdateFileReplacesTheEntry()
        {
            var update = Path.Combine(Root, "new.csv");
            File.WriteAllText(update, "5,6,7");
            _updater.UpdateFile(ZipPath, "a.csv", update);

            Assert.Equal("", _updater.ErrorDescription());
            // The same three names, so the entry was replaced, not added a second time.
            Assert.Equal(new[] { "a.csv", "b.txt", "sub/c.csv" }, Names(ZipPath));
            Assert.Equal("5,6,7", Text(ZipPath, "a.csv"));
            Assert.Equal("bee", Text(ZipPath, "b.txt"));
        }

        [Fact]
        public void AMissingUpdateFileLeavesTheArchiveAsItWas()
        {
            _updater.UpdateFile(ZipPath, "a.csv", Path.Combine(Root, "none.csv"));

            Assert.NotEqual("", _updater.ErrorDescription());
            Assert.Equal("1,2", Text(ZipPath, "a.csv"));
        }
    }
}
