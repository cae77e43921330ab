using System;
using System.IO;
using System.IO.Compression;

namespace TorvoDex
{
    /// <summary>
    /// This class follows the reader and writer in reporting errors through ErrorDescription.
    /// </summary>
    public class ZIPUpdater
    {
        private string _lastErrorDsc="";
        public void UpdateFile(string zipFilePath, string entryPath, string updatefilePath)
        {
            try
            {
                // The new content is opened before the archive, so a missing file leaves the
                // archive as it was; disposing the archive writes the change to disk.
                using (var source = File.OpenRead(updatefilePath))
                using (var zip = ZipFile.Open(zipFilePath, ZipArchiveMode.Update))
                {
                    zip.GetEntry(entryPath)?.Delete();
                    using (var target = zip.CreateEntry(entryPath).Open())
                        source.CopyTo(target);
                }
                _lastErrorDsc = "";
            }
            catch (Exception e)
            {
                _lastErrorDsc = e.Message;
            }
        }
        public string ErrorDescription()
        {
            return _lastErrorDsc;
        }
    }
}
