using System;
using System.IO;

namespace VELVATEC.Roadsoft.Shared
{
    public static partial class SharedUtils
    {
        /// <summary>The steps of the data-collector (LDC) imports and exports that get their own temporary folder.</summary>
        public enum LDCImportExportStep
        {
            Export,
            ExportRALLANEX,
            ExportUpload,
            ExportRALLANEXExportFile,
            CloudImport
        }

        /// <summary>
        /// The temporary folder of the step (created when missing), under Roadsoft's folder of the user's
        /// temporary files. With createNewSubfolder a new, empty folder inside it is handed out instead,
        /// so each call stages into a fresh folder.
        /// </summary>
        public static string CreateTempDirectoryForLDCImportsAndExports(LDCImportExportStep step, bool createNewSubfolder = false)
        {
            string path = Path.Combine(Path.GetTempPath(), "VELVATEC", "Roadsoft", "LDC", step.ToString());
            if (createNewSubfolder)
                path = Path.Combine(path, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// The data-collector program's local data folder, under the user's local application data beside
        /// Roadsoft's own folders (name chosen: VELVATEC\LDC\Data). It exists only where the data collector
        /// is installed.
        /// </summary>
        public static string LDCDataLocalFolder =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "VELVATEC", "LDC", "Data");

        /// <summary>
        /// The folder of the data-collector program that Roadsoft exports go to directly, inside its data
        /// folder (name chosen: RSToLDC).
        /// </summary>
        public static string RSToLDCFolder => Path.Combine(LDCDataLocalFolder, "RSToLDC");
    }
}
