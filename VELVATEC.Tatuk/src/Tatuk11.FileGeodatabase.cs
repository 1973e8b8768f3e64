using System;
using System.Collections.Generic;
using DALRINOR.Common.DB.PCL;

namespace DALRINOR.Tatuk11
{
    /// <summary>
    /// One feature class of a file geodatabase export: the SQL map layer it is built from and its name in the
    /// geodatabase.
    /// </summary>
    public class FileGeodatabaseBuildInfo
    {
        public string GDBLayerName { get; set; }

        public string TatukSqlLayerName { get; set; }
    }

    /// <summary>
    /// Map layer exports of the kernel helpers.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Writes the SQL map layers into one file geodatabase at <paramref name="filePath"/>, each as a feature
        /// class named by its GDBLayerName. The kernel's file geodatabase writer is not in the build (see
        /// VELVATEC.Tatuk.Utils.Utils.ExportSqlLayerToFileGeodatabase), so this raises NotSupportedException.
        /// </summary>
        public static void ExportSqlLayersToFileGeodatabase(IDBConnectionProvider connectionInfo, List<FileGeodatabaseBuildInfo> layers, string filePath)
        {
            throw new NotSupportedException("Utils.ExportSqlLayersToFileGeodatabase: the kernel's file geodatabase writer is not in the build.");
        }
    }
}
