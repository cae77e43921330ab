using System.IO.Compression;

namespace TorvoDex.Tests
{
    /// <summary>
    /// A folder of the test's own under the temp path, holding "in" with a.csv, b.txt and sub/c.csv,
    /// and the path of an archive beside it that each test makes.
    /// </summary>
    public abstract class TempFolder : IDisposable
    {
        protected readonly string Root = Path.Combine(Path.GetTempPath(), "TorvoDex-" + Guid.NewGuid().ToString("N"));

        protected string In => Path.Combine(Root, "in");

        protected string ZipPath => Path.Combine(Root, "in.zip");

        protected TempFolder()
        {
            Directory.CreateDirectory(Path.Combine(In, "sub"));
            File.WriteAllText(Path.Combine(In, "a.csv"), "1,2");
            File.WriteAllText(Path.Combine(In, "b.txt"), "bee");
            File.WriteAllText(Path.Combine(In, "sub", "c.csv"), "3,4");
        }

        protected static string[] Names(string zipFile)
        {
            using var zip = ZipFile.OpenRead(zipFile);
            return zip.Entries.Select(e => e.FullName).Order(StringComparer.Ordinal).ToArray();
        }

        protected static string Text(string zipFile, string entry)
        {
            using var zip = ZipFile.OpenRead(zipFile);
            using var reader = new StreamReader(zip.GetEntry(entry).Open());
            return reader.ReadToEnd();
        }

        public void Dispose() => Directory.Delete(Root, true);
    }
}
