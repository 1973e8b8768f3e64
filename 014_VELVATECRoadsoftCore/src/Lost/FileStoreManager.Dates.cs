using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared.FileStore
{
    /// <summary>
    /// An error of the file store.
    /// </summary>
    public class FileStoreException : Exception
    {
        public FileStoreException(string message)
            : base(message)
        {
        }

        public FileStoreException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    public partial class FileStoreManager
    {
        // The columns of FS_FileStore, FS_Features and PS_PhotoStore as the data export and import read them.
        private const string FileColumns = @"fs.ID AS FSID, f.ModuleID, f.FeatureID, fs.OriginalFilename, fs.[Hash], fs.Comment,
                       fs.[GUID], fs.AddedDate, fs.AddedByRSUser, fs.AddedByUser";

        /// <summary>The files added on <paramref name="date"/> (its day) that features of the module refer to.</summary>
        public IEnumerable<IFileStoreFile> GetFiles(RoadsoftModuleType module, DateTime date)
        {
            return GetFiles(module, date.Date, date.Date);
        }

        /// <summary>The files added from <paramref name="startDate"/> to <paramref name="endDate"/> (whole days) that features of the module refer to.</summary>
        public IEnumerable<IFileStoreFile> GetFiles(RoadsoftModuleType module, DateTime startDate, DateTime endDate)
        {
            return QueryFiles(false, module, null, "fs.AddedDate", startDate, endDate).Select(CreateFile).ToList();
        }

        /// <summary>The files added on <paramref name="date"/> (its day) that the feature of the module refers to.</summary>
        public IEnumerable<IFileStoreFile> GetFiles(RoadsoftModuleType module, int featureID, DateTime date)
        {
            return GetFiles(module, featureID, date.Date, date.Date);
        }

        /// <summary>The files added from <paramref name="startDate"/> to <paramref name="endDate"/> (whole days) that the feature of the module refers to.</summary>
        public IEnumerable<IFileStoreFile> GetFiles(RoadsoftModuleType module, int featureID, DateTime startDate, DateTime endDate)
        {
            return QueryFiles(false, module, featureID, "fs.AddedDate", startDate, endDate).Select(CreateFile).ToList();
        }

        /// <summary>The files added on <paramref name="date"/> (its day), of any module.</summary>
        public IEnumerable<IFileStoreFile> GetFiles(DateTime date)
        {
            return GetFiles(date.Date, date.Date);
        }

        /// <summary>The files added from <paramref name="startDate"/> to <paramref name="endDate"/> (whole days), of any module.</summary>
        public IEnumerable<IFileStoreFile> GetFiles(DateTime startDate, DateTime endDate)
        {
            return QueryFiles(false, null, null, "fs.AddedDate", startDate, endDate).Select(CreateFile).ToList();
        }

        /// <summary>
        /// The rows (one per feature reference) of the stored files, or with <paramref name="photos"/> of the
        /// photos (with their PS_PhotoStore DateTaken and AlbumID), of the module and feature where given, whose
        /// <paramref name="dateColumn"/> falls on the days from <paramref name="startDate"/> to
        /// <paramref name="endDate"/> where given.
        /// </summary>
        protected List<DataRow> QueryFiles(bool photos, RoadsoftModuleType module, int? featureID, string dateColumn, DateTime? startDate, DateTime? endDate)
        {
            List<object> args = new List<object>();
            List<string> where = new List<string>();
            if (module != null)
            {
                where.Add("f.ModuleID = @ModuleID");
                args.AddRange(new object[] { "@ModuleID", module.ID });
            }
            if (featureID.HasValue)
            {
                where.Add("f.FeatureID = @FeatureID");
                args.AddRange(new object[] { "@FeatureID", featureID.Value });
            }
            if (startDate.HasValue && endDate.HasValue)
            {
                where.Add(dateColumn + " >= @StartDate AND " + dateColumn + " < @EndDate");
                args.AddRange(new object[] { "@StartDate", startDate.Value.Date, "@EndDate", endDate.Value.Date.AddDays(1) });
            }
            string sql = "SELECT " + FileColumns + (photos ? ", ps.DateTaken, ps.AlbumID" : string.Empty) + @"
                  FROM [dbo].[FS_FileStore] AS fs
                       INNER JOIN [dbo].[FS_Features] AS f ON f.FSID = fs.ID" +
                  (photos ? @"
                       INNER JOIN [dbo].[PS_PhotoStore] AS ps ON ps.FSID = fs.ID" : string.Empty) +
                  (where.Count > 0 ? @"
                 WHERE " + string.Join(" AND ", where.ToArray()) : string.Empty);
            using (DataTable tbl = Inline.GetDataTable(ConnectionProvider, sql, args.ToArray()))
            {
                return tbl.Rows.Cast<DataRow>().ToList();
            }
        }
    }

    public partial class PhotoStoreManager
    {
        /// <summary>The photo with this [GUID], or null.</summary>
        public IPhotoStoreFile GetPhoto(Guid guid)
        {
            using (DataTable tbl = FileStoreDAL.GetFile(new object[] { "@GUID", guid }))
            {
                return tbl.Rows.Count == 0 ? null : new PhotoStoreFile(ConnectionProvider, this, tbl.Rows[0]);
            }
        }

        /// <summary>The photos that the feature of the module refers to.</summary>
        public IEnumerable<IPhotoStoreFile> GetPhotos(RoadsoftModuleType module, int featureID)
        {
            return ReadPhotos(QueryFiles(true, module, featureID, null, null, null));
        }

        /// <summary>The photos of the feature of the module taken (PhotoDate) or added (RecordDate) on <paramref name="date"/>'s day.</summary>
        public IEnumerable<IPhotoStoreFile> GetPhotos(RoadsoftModuleType module, int featureID, PhotoStoreDateQueryType dateType, DateTime date)
        {
            return GetPhotos(module, featureID, dateType, date.Date, date.Date);
        }

        /// <summary>The photos of the feature of the module taken (PhotoDate) or added (RecordDate) on the days from <paramref name="startDate"/> to <paramref name="endDate"/>.</summary>
        public IEnumerable<IPhotoStoreFile> GetPhotos(RoadsoftModuleType module, int featureID, PhotoStoreDateQueryType dateType, DateTime startDate, DateTime endDate)
        {
            return ReadPhotos(QueryFiles(true, module, featureID, DateColumn(dateType), startDate, endDate));
        }

        /// <summary>The photos of the module taken (PhotoDate) or added (RecordDate) on <paramref name="date"/>'s day.</summary>
        public IEnumerable<IPhotoStoreFile> GetPhotos(RoadsoftModuleType module, PhotoStoreDateQueryType dateType, DateTime date)
        {
            return GetPhotos(module, dateType, date.Date, date.Date);
        }

        /// <summary>The photos of the module taken (PhotoDate) or added (RecordDate) on the days from <paramref name="startDate"/> to <paramref name="endDate"/>.</summary>
        public IEnumerable<IPhotoStoreFile> GetPhotos(RoadsoftModuleType module, PhotoStoreDateQueryType dateType, DateTime startDate, DateTime endDate)
        {
            return ReadPhotos(QueryFiles(true, module, null, DateColumn(dateType), startDate, endDate));
        }

        /// <summary>The photos of any module taken (PhotoDate) or added (RecordDate) on <paramref name="date"/>'s day.</summary>
        public IEnumerable<IPhotoStoreFile> GetPhotos(PhotoStoreDateQueryType dateType, DateTime date)
        {
            return GetPhotos(dateType, date.Date, date.Date);
        }

        /// <summary>The photos of any module taken (PhotoDate) or added (RecordDate) on the days from <paramref name="startDate"/> to <paramref name="endDate"/>.</summary>
        public IEnumerable<IPhotoStoreFile> GetPhotos(PhotoStoreDateQueryType dateType, DateTime startDate, DateTime endDate)
        {
            return ReadPhotos(QueryFiles(true, null, null, DateColumn(dateType), startDate, endDate));
        }

        private static string DateColumn(PhotoStoreDateQueryType dateType)
        {
            return dateType == PhotoStoreDateQueryType.ByDateTaken ? "ps.DateTaken" : "fs.AddedDate";
        }

        private List<IPhotoStoreFile> ReadPhotos(IEnumerable<DataRow> rows)
        {
            return rows.Select(row => (IPhotoStoreFile)new PhotoStoreFile(ConnectionProvider, this, row)).ToList();
        }
    }
}
