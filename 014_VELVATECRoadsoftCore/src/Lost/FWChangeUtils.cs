using System;
using System.Globalization;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using LorlaRel.RENNORIX;
using VELVATEC.Roadsoft.Shared.OM;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Helpers for the framework change requests: where the picture of the map is written and how it is stored.
    /// </summary>
    public static class FWChangeUtils
    {
        /// <summary>
        /// The path in the temporary folder for a new picture with the given file name; a file left there
        /// by an earlier request is removed.
        /// </summary>
        public static string GetNewImageFileNameAndPath(string imageFileName)
        {
            string folder = Path.Combine(Path.GetTempPath(), "VELVATEC", "Roadsoft", "FWChange");
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, Path.GetFileName(imageFileName));
            if (File.Exists(path))
                File.Delete(path);

            return path;
        }

        /// <summary>
        /// The bytes of a zip file that holds the picture (as FWChange.Image keeps it).
        /// </summary>
        public static byte[] GetByteArrayOfZipFileFromImage(string imageFileName)
        {
            using (var stream = new MemoryStream())
            {
                using (var zip = new ZipOutputStream(stream))
                {
                    zip.IsStreamOwner = false;
                    zip.PutNextEntry(new ZipEntry(Path.GetFileName(imageFileName)) { DateTime = File.GetLastWriteTime(imageFileName) });
                    byte[] data = File.ReadAllBytes(imageFileName);
                    zip.Write(data, 0, data.Length);
                    zip.CloseEntry();
                    zip.Finish();
                }

                return stream.ToArray();
            }
        }
    }
}

namespace VELVATEC.Roadsoft.Shared.OM
{
    public static class FWChangeExtensions
    {
        /// <summary>
        /// Sets the change's latitude and longitude (degrees) to the center of the extent, which is in the
        /// coordinate system <paramref name="cs"/>.
        /// </summary>
        public static void SetLatLon(this FWChange change, DRAROVEL_CSCoordinateSystem cs, DRAROVEL_Extent extent)
        {
            var center = new DRAROVEL_Point((extent.XMin + extent.XMax) / 2, (extent.YMin + extent.YMax) / 2);
            // ToWGS answers radians.
            DRAROVEL_Point wgs = cs.ToWGS(center);
            double rad2Deg = 180.0 / Math.PI;
            change.Latitude = (wgs.Y * rad2Deg).ToString("0.000000", CultureInfo.InvariantCulture);
            change.Longitude = (wgs.X * rad2Deg).ToString("0.000000", CultureInfo.InvariantCulture);
        }
    }
}
