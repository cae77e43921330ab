/*
 * Reads an existing zip archive that stays open between calls. Open loads it read-only, ListFiles
 * and the Extract methods work on it, and Close releases it. Instead of throwing, each method
 * catches exceptions and stores the message, which ErrorDescription returns until a later call
 * overwrites it. Every read goes through init, which fails when no archive is open and clears the
 * last error when one is.
 */
using System;
using System.IO.Compression;

namespace TorvoDex
{
    public class ZIPReader
    {
        private string _lastErrorDsc = "";

        private ZipArchive _zip;

        public void Open(string file)
        {
            try
            {
                // Releases any archive from an earlier Open first. If OpenRead then fails, _zip
                // stays null and later calls report "ZIP file not found".
                Close();
                _zip = ZipFile.OpenRead(file);
                _lastErrorDsc = "";
            }
            catch (Exception e)
            {
                _lastErrorDsc = e.Message;
            }
        }

        public void Close()
        {
            if (_zip != null)
            {
                _zip.Dispose();
                _zip = null;
            }
        }

        public void Password(string password)
        {
        }

        public string[] ListFiles()
        {
            var files = new string[0];
            try
            {
                if (init())
                {
                    // When no archive is open, the empty array from above is returned.
                    files = new string[_zip.Entries.Count];
                    for (var i = 0; i < _zip.Entries.Count; i++)
                        files[i] = _zip.Entries[i].FullName;
                }
            }
            catch (Exception e)
            {
                _lastErrorDsc = e.Message;
            }

            return files;
        }

        public void Extract(string fileName, string path)
        {
            try
            {
                // An unknown name makes GetEntry return null, so the extraction fails and only its
                // message is stored. The true argument overwrites an existing file at path.
                if (init()) _zip.GetEntry(fileName).ExtractToFile(path, true);
            }
            catch (Exception e)
            {
                _lastErrorDsc = e.Message;
            }
        }

        public void ExtractAll(string path)
        {
            try
            {
                // The true argument overwrites files that already exist under path.
                if (init()) _zip.ExtractToDirectory(path, true);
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

        private bool init()
        {
            if (_zip == null)
            {
                _lastErrorDsc = "ZIP file not found";
                return false;
            }

            _lastErrorDsc = "";
            return true;
        }
    }
}
