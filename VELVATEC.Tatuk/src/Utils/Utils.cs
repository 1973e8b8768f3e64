using System;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Tatuk.Utils
{
    /// <summary>
    /// Layer exports that go beyond one map layer.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Writes a SQL map layer into a file geodatabase as a feature class, in the coordinate system
        /// the WKT names. The kernel's file geodatabase writer (DRAROVEL_FileFGDB, over the native
        /// FileGDB library) is not in the build, so this raises NotSupportedException.
        /// </summary>
        public static bool ExportSqlLayerToFileGeodatabase(IDBConnectionProvider connectionInfo, string layerName, string featureClassName, string outputPath, string coordinateSystemWKT)
        {
            throw new NotSupportedException("Utils.ExportSqlLayerToFileGeodatabase: the kernel's file geodatabase writer is not in the build.");
        }

        /// <summary>
        /// Writes the layer file at <paramref name="layerPath"/> into a file geodatabase as a feature class; raises
        /// NotSupportedException for the same reason as <see cref="ExportSqlLayerToFileGeodatabase"/>.
        /// </summary>
        public static bool ExportFileLayertoFileGeodatabase(string layerPath, string featureClassName, string outputPath)
        {
            throw new NotSupportedException("Utils.ExportFileLayertoFileGeodatabase: the kernel's file geodatabase writer is not in the build.");
        }
    }
}
