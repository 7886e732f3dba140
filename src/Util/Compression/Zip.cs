using System.IO;
using System.IO.Compression;

namespace PrireNor.PM.Util.Compression
{
    /// <summary>
    /// Packs a folder into one .zip file.
    /// </summary>
    public class Zip
    {
        #region Methods

        /// <summary>
        /// Packs the files and sub-folders of a folder into a zip file (entries relative to the folder),
        /// replacing a zip file of that name.
        /// </summary>
        public void CreateZip(string sourceFolder, string zipFile)
        {
            if (File.Exists(zipFile))
            {
                File.Delete(zipFile);
            }
            ZipFile.CreateFromDirectory(sourceFolder, zipFile, CompressionLevel.Optimal, false);
        }

        #endregion
    }
}
