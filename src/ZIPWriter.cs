/*
 * Builds a new zip archive from files on disk. Open creates it in Create mode, the Add methods
 * append entries, and Close disposes it, which writes the archive out. Failures are caught and
 * their message kept for ErrorDescription, as in the reader, and every Add goes through init
 * first. AddFile, AddFiles and AddDirectoryContent use the file path as given as the entry name.
 * AddDirectory instead files each entry under the directory's last segment.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace TorvoDex
{
    public class ZIPWriter
    {
        private string _lastErrorDsc="";

        private ZipArchive _zip;

        public void Open(string file)
        {
            try
            {
                Close();
                _zip = ZipFile.Open(file, ZipArchiveMode.Create);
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

        public void Compression(int value)
        {
        }

        public void AddFile(string file)
        {
            try
            {
                // The entry name is the path string itself, so "data/a.txt" is stored as entry
                // "data/a.txt".
                if (init()) _zip.CreateEntryFromFile(file, file, CompressionLevel.Optimal);
            }
            catch (Exception e)
            {
                _lastErrorDsc = e.Message;
            }
        }

        public void AddFiles(string pattern, string directory, bool recursive)
        {
            try
            {
                if (init())
                {
                    // GetFiles returns paths that start with directory. For example, directory
                    // "logs" with pattern "*.txt" yields entry "logs/a.txt". Recursive also takes
                    // files from subfolders.
                    var fileEntries = Directory.GetFiles(directory, pattern, recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
                    foreach (var fileName in fileEntries)
                        _zip.CreateEntryFromFile(fileName, fileName);
                }
            }
            catch (Exception e)
            {
                _lastErrorDsc = e.Message;
            }
        }

        public void AddDirectory(string directory)
        {
            // For example, "C:\data\logs" gives "logs", so file a.txt becomes entry "logs/a.txt".
            // Only top-level files are added, not subfolders.
            var fName = Path.GetFileName(directory);
            try
            {
                if (init())
                {
                    var fileEntries = Directory.GetFiles(directory);
                    foreach (var fileName in fileEntries)
                        _zip.CreateEntryFromFile(fileName, fName + "/" + Path.GetFileName(fileName));
                }
            }
            catch (Exception e)
            {
                _lastErrorDsc = e.Message;
            }
        }

        public void AddDirectoryContent(string directory)
        {
            try
            {
                if (init())
                {
                    // Takes only top-level files, each named by the full path that GetFiles
                    // returns.
                    var fileEntries = Directory.GetFiles(directory);
                    foreach (var fileName in fileEntries)
                        _zip.CreateEntryFromFile(fileName, fileName);
                }
            }
            catch (Exception e)
            {
                _lastErrorDsc = e.Message;
            }
        }


        public void Save()
        {
        }

        public string ErrorDescription()
        {
            return _lastErrorDsc;
        }


        /// <summary>
        /// Every Add method checks this first, so nothing is added before a successful Open.
        /// </summary>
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
