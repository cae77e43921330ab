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
        }
        public string ErrorDescription()
        {
            return _lastErrorDsc;
        }
    }
}
