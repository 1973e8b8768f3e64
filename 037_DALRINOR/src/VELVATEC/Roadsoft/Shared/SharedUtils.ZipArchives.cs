using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace VELVATEC.Roadsoft.Shared
{
    public static partial class SharedUtils
    {
        /// <summary>
        /// The folder on this computer that holds the framework distribution (the framework data
        /// archives and the framework licence file), under the user's local application data.
        /// </summary>
        public static string FrameworkDataLocalFolder
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "VELVATEC", "Roadsoft", "Framework");
            }
        }

        /// <summary>
        /// Whether the zip archive holds a file of that name (in any of its folders; case ignored).
        /// </summary>
        public static bool ZipArchiveContainsFile(string zipFile, string fileName)
        {
            using (ZipArchive archive = ZipFile.OpenRead(zipFile))
            {
                return archive.Entries.Any(entry => IsEntryNamed(entry, fileName));
            }
        }

        /// <summary>
        /// Extracts the named file of the zip archive into the folder (created when missing), over a
        /// file of the same name there.
        /// </summary>
        public static void UnzipFileFromArchive(string zipFile, string fileName, string destinationFolder)
        {
            UnzipFilesFromArchive(zipFile, new[] { fileName }, destinationFolder);
        }

        /// <summary>
        /// Extracts the named files of the zip archive into the folder (created when missing), over
        /// files of the same names there; names the archive does not hold are passed over.
        /// </summary>
        public static void UnzipFilesFromArchive(string zipFile, IEnumerable<string> fileNames, string destinationFolder)
        {
            Directory.CreateDirectory(destinationFolder);
            List<string> names = fileNames.ToList();

            using (ZipArchive archive = ZipFile.OpenRead(zipFile))
            {
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    if (names.Any(name => IsEntryNamed(entry, name)))
                    {
                        entry.ExtractToFile(Path.Combine(destinationFolder, entry.Name), true);
                    }
                }
            }
        }

        private static bool IsEntryNamed(ZipArchiveEntry entry, string fileName)
        {
            return !string.IsNullOrEmpty(entry.Name)
                   && (string.Equals(entry.Name, fileName, StringComparison.OrdinalIgnoreCase)
                       || string.Equals(entry.FullName.Replace('\\', '/'), fileName.Replace('\\', '/'), StringComparison.OrdinalIgnoreCase));
        }
    }
}
