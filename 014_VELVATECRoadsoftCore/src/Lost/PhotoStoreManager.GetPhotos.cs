using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared.FileStore
{
    public partial class PhotoStoreManager
    {
        /// <summary>
        /// The photos (files with one of ImageExtensions) that features of the module refer to.
        /// </summary>
        public IEnumerable<IFileStoreFile> GetPhotos(RoadsoftModuleType module)
        {
            return GetFiles(module).Where(f => ImageExtensions.Contains((Path.GetExtension(f.OriginalFilename) ?? string.Empty).ToLowerInvariant())).ToList();
        }

        /// <summary>
        /// Removes the feature's reference to the photo.
        /// </summary>
        public void DeletePhoto(IFileStoreFile photo)
        {
            DeleteFile(photo);
        }

        /// <summary>
        /// Whether a photo with the content of the file (the same hash) is in the photo store.
        /// </summary>
        public bool ContainsFile(string fileName)
        {
            FileStoreFile file;
            return ContainsFile(fileName, out file);
        }
    }

    public partial class PhotoStoreFile
    {
        /// <summary>
        /// Where the photo was taken (X the longitude, Y the latitude, from its PS_PhotoStore row), or
        /// Coordinate2D.Empty when the row holds no position.
        /// </summary>
        public VELVATEC.Tatuk.Coordinate2D Location
        {
            get
            {
                DataRow row = Inline.GetDataRow(ConnectionProvider, "SELECT Latitude, Longitude FROM dbo.PS_PhotoStore WHERE FSID=@FSID", "@FSID", FSID);
                if (row == null || row["Latitude"] == DBNull.Value || row["Longitude"] == DBNull.Value)
                    return VELVATEC.Tatuk.Coordinate2D.Empty;

                return new VELVATEC.Tatuk.Coordinate2D(Convert.ToDouble(row["Longitude"]), Convert.ToDouble(row["Latitude"]));
            }
        }
    }
}
