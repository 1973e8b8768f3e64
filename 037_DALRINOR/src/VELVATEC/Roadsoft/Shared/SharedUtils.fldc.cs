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

        /// <summary>The data-collector program's local data folder; where it lies is lost.</summary>
        public static string LDCDataLocalFolder =>
            throw new NotSupportedException("SharedUtils.LDCDataLocalFolder is lost: the data collector's data folder is not known.");

        /// <summary>The folder of the data-collector program that Roadsoft exports go to directly; where it lies is lost.</summary>
        public static string RSToLDCFolder =>
            throw new NotSupportedException("SharedUtils.RSToLDCFolder is lost: the data collector's import folder is not known.");
    }
}
