using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.PCL.Security;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared.FileStore.DAL;

namespace VELVATEC.Roadsoft.Shared.FileStore
{
    /// <summary>
    /// What a file store operation did to a file.
    /// </summary>
    public enum FileStoreActionType
    {
        Add,
        Delete,
        Modify
    }

    /// <summary>
    /// Which key the ID arguments of PhotoStoreManager.GetPhoto name.
    /// </summary>
    public enum PhotoStoreIDQueryType
    {
        FileStore,
        PhotoStore,
        /// <summary>The file store ID, the module ID and the feature ID.</summary>
        ModuleFeature,
        /* names other callers use (chosen: the same keys) */ FSID = FileStore, GUID = ModuleFeature
    }

    /// <summary>
    /// The outcome of an operation of a file store view model.
    /// </summary>
    public enum FileStoreViewModelResult
    {
        Success,
        Fail,
        Error,
        FileNotFound,
        /* names other callers use; CANCEL chosen */ SUCCESS = Success, FAILURE = Fail, CANCEL = 4
    }

    public class FileStoreEventArgs : EventArgs
    {
        public FileStoreEventArgs(FileStoreActionType action, IFileStoreFile file)
        {
            Action = action;
            File = file;
        }

        public FileStoreActionType Action { get; private set; }

        public IFileStoreFile File { get; private set; }
    }

    public delegate void FileStoreEventHandler(FileStoreManager manager, FileStoreEventArgs args);

    /// <summary>
    /// The files of the current feature as a table that a form binds to, with the operations on them.
    /// </summary>
    public interface IFileStoreViewModel
    {
        event EventHandler FilesChanged;
        event FileStoreEventHandler FileAdded;
        event FileStoreEventHandler FileDeleted;
        event FileStoreEventHandler FileModified;

        DataTable ViewModel { get; }

        FileStoreViewModelResult Add(IFileStoreFile[] File);
        FileStoreViewModelResult Add(string[] File, IEnumerable<int> FeatIDs);
        FileStoreViewModelResult Delete(IFileStoreFile[] File);
        FileStoreViewModelResult Load(out Image LoadedObject, IFileStoreFile File);
        FileStoreViewModelResult View(IFileStoreFile[] File);
    }

    /// <summary>
    /// Adds, reads and removes the documents that features of the modules refer to, through the
    /// file store procedures, and raises an event after each change.
    /// </summary>
    public partial class FileStoreManager
    {
        private readonly IFileStoreDAL _DAL;

        public event FileStoreEventHandler FileAdded;
        public event FileStoreEventHandler FileDeleted;
        public event FileStoreEventHandler FileModified;

        public FileStoreManager(IDBConnectionProvider connectionProvider, RSUserInfo userInfo)
        {
            if (userInfo == null)
                throw new ArgumentNullException("userInfo");
            ConnectionProvider = connectionProvider;
            UserInfo = userInfo;
            _DAL = new Core.DAL.FileStoreDAL(connectionProvider);
        }

        public IDBConnectionProvider ConnectionProvider { get; private set; }

        public RSUserInfo UserInfo { get; private set; }

        protected IFileStoreDAL FileStoreDAL
        {
            get { return _DAL; }
        }

        /// <summary>
        /// Stores the file and refers the feature to it.
        /// </summary>
        public IFileStoreFile AddFile(RoadsoftModuleType module, int featureID, string fileName, string comment)
        {
            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException("fileName");
            if (!File.Exists(fileName))
                throw new FileNotFoundException(null, fileName);

            IFileStoreFile file;
            using (DataTable tbl = _DAL.AddFile(module, featureID, fileName, comment, UserInfo.UserName))
            {
                file = new FileStoreFile(ConnectionProvider, this, tbl.Rows[0]);
            }
            OnFileOperations(FileStoreActionType.Add, file);
            return file;
        }

        /// <summary>
        /// The files that features of the module refer to.
        /// </summary>
        public IEnumerable<IFileStoreFile> GetFiles(RoadsoftModuleType module)
        {
            return ReadFiles(_DAL.GetFiles(new object[] { "@ModuleID", module.ID }));
        }

        /// <summary>
        /// The files that one feature of the module refers to.
        /// </summary>
        public IEnumerable<IFileStoreFile> GetFiles(RoadsoftModuleType module, int featureID)
        {
            return ReadFiles(_DAL.GetFiles(new object[] { "@ModuleID", module.ID, "@FeatureID", featureID }));
        }

        private List<IFileStoreFile> ReadFiles(DataTable tbl)
        {
            List<IFileStoreFile> files = new List<IFileStoreFile>();
            using (tbl)
            {
                foreach (DataRow row in tbl.Rows)
                    files.Add(new FileStoreFile(ConnectionProvider, this, row));
            }
            return files;
        }

        /// <summary>
        /// Removes the feature's reference to the file.
        /// </summary>
        public virtual void DeleteFile(IFileStoreFile file)
        {
            _DAL.DeleteFile(file);
            OnFileOperations(FileStoreActionType.Delete, file);
        }

        /// <summary>
        /// Removes the references of every feature of the module to the file.
        /// </summary>
        public void DeleteFromModule(IFileStoreFile file, RoadsoftModuleType module)
        {
            _DAL.DeleteFromModule(file, module);
            OnFileOperations(FileStoreActionType.Delete, file);
        }

        /// <summary>
        /// Writes the file's name, comment and content back.
        /// </summary>
        public virtual void Save(FileStoreFile file)
        {
            _DAL.Save(file);
            OnFileOperations(FileStoreActionType.Modify, file);
        }

        internal byte[] LoadFile(IFileStoreFile file)
        {
            return _DAL.LoadFile(file);
        }

        internal byte[] LoadThumbnail(IPhotoStoreFile file)
        {
            return _DAL.LoadThumbnail(file);
        }

        protected void OnFileOperations(FileStoreActionType action, IFileStoreFile file)
        {
            if (DALRINOR.Common.PCL.HushHelper.IsKeyHushed(FileOpEventHushSync)) return;
            FileStoreEventHandler handler;
            switch (action)
            {
                case FileStoreActionType.Add: handler = FileAdded; break;
                case FileStoreActionType.Delete: handler = FileDeleted; break;
                default: handler = FileModified; break;
            }
            if (handler != null)
                handler(this, new FileStoreEventArgs(action, file));
        }
    }

    /// <summary>
    /// The file store with the photos in it: photos are the files with one of ImageExtensions.
    /// </summary>
    public partial class PhotoStoreManager : FileStoreManager
    {
        private static readonly string[] _ImageExtensions = { ".jpg", ".jpeg", ".png", ".bmp", ".gif", ".tif" };

        public PhotoStoreManager(IDBConnectionProvider connectionProvider, RSUserInfo userInfo)
            : base(connectionProvider, userInfo)
        {
        }

        /// <summary>
        /// The extensions (with their dot) of the files kept as photos.
        /// </summary>
        public static IEnumerable<string> ImageExtensions
        {
            get { return _ImageExtensions; }
        }

        /// <summary>
        /// Stores the photo in no album (album 0, as the culvert photo store's test form adds photos) and
        /// refers the feature to it.
        /// </summary>
        public IFileStoreFile AddPhoto(RoadsoftModuleType module, int featureID, string fileName)
        {
            return AddPhoto(module, featureID, 0, fileName, string.Empty);
        }

        /// <summary>
        /// Stores the photo in the album and refers the feature to it.
        /// </summary>
        public IFileStoreFile AddPhoto(RoadsoftModuleType module, int featureID, int albumID, string fileName, string comment)
        {
            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException("fileName");
            if (!File.Exists(fileName))
                throw new FileNotFoundException(null, fileName);

            DataRow row;
            using (DataTable tbl = FileStoreDAL.AddFile(module, featureID, fileName, comment, UserInfo.UserName))
            {
                row = tbl.Rows[0];
            }
            DateTime dateTaken = GetImageDate(fileName);
            VELVATEC.Tatuk.Coordinate2D location = GetImageLocation(fileName);
            bool located = !double.IsNaN(location.X) && !double.IsNaN(location.Y);
            // The photo row of PS_PhotoStore (its columns as the data import writes them); a file the
            // store already held (the same hash) keeps its photo row. QueryDateTaken: the day taken (chosen).
            Inline.ExecuteNonQuery(ConnectionProvider, @"
                IF NOT EXISTS (SELECT FSID FROM [dbo].[PS_PhotoStore] WHERE FSID = @FSID)
                   INSERT INTO [dbo].[PS_PhotoStore] ([FSID], [AlbumID], [DateTaken], [QueryDateTaken], [Latitude], [Longitude], [Thumbnail])
                   VALUES (@FSID, @AlbumID, @DateTaken, @QueryDateTaken, @Latitude, @Longitude, @Thumbnail)",
                "@FSID", Convert.ToInt32(row["FSID"]), "@AlbumID", albumID, "@DateTaken", dateTaken, "@QueryDateTaken", dateTaken.Date,
                "@Latitude", located ? (object)location.Y : DBNull.Value, "@Longitude", located ? (object)location.X : DBNull.Value,
                "@Thumbnail", GetThumbnail(fileName));

            PhotoStoreFile file = new PhotoStoreFile(ConnectionProvider, this, row);
            file.DateTaken = dateTaken;
            file.AlbumID = albumID;
            OnFileOperations(PhotoStoreActionType.Add, file);
            return file;
        }

        /// <summary>
        /// Whether a photo with the content of the file <paramref name="fileName"/> (the same hash) is
        /// in the photo store; <paramref name="file"/> is that stored photo, or null.
        /// </summary>
        public bool ContainsFile(string fileName, out FileStoreFile file)
        {
            string hash = Security.CreateHashString(File.ReadAllBytes(fileName));
            using (DataTable tbl = Inline.GetDataTable(ConnectionProvider, @"
                SELECT TOP 1 fs.ID AS FSID, ISNULL(f.ModuleID, 0) AS ModuleID, ISNULL(f.FeatureID, 0) AS FeatureID,
                       fs.OriginalFilename, fs.[Hash], fs.Comment
                  FROM [dbo].[FS_FileStore] AS fs
                       INNER JOIN [dbo].[PS_PhotoStore] AS ps ON ps.FSID = fs.ID
                       LEFT JOIN [dbo].[FS_Features] AS f ON f.FSID = fs.ID
                 WHERE fs.[Hash] = @Hash", new object[] { "@Hash", hash }))
            {
                file = tbl.Rows.Count == 0 ? null : new PhotoStoreFile(ConnectionProvider, this, tbl.Rows[0]);
            }
            return file != null;
        }

        /// <summary>
        /// The image of the file scaled to fit a square of <paramref name="size"/> pixels, encoded in
        /// <paramref name="format"/>.
        /// </summary>
        public static Image CreateThumbnail(string fileName, int size, ImageFormat format)
        {
            using (Image image = Image.FromFile(fileName))
            {
                double scale = Math.Min(1.0, Math.Min((double)size / image.Width, (double)size / image.Height));
                int width = Math.Max(1, (int)(image.Width * scale));
                int height = Math.Max(1, (int)(image.Height * scale));
                using (Bitmap thumb = new Bitmap(width, height))
                {
                    using (Graphics g = Graphics.FromImage(thumb))
                    {
                        g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        g.DrawImage(image, 0, 0, width, height);
                    }
                    MemoryStream stream = new MemoryStream();
                    thumb.Save(stream, format);
                    stream.Position = 0;
                    return Image.FromStream(stream);
                }
            }
        }

        /// <summary>
        /// The position that the photo's EXIF GPS tags hold (X the longitude, Y the latitude, in
        /// degrees), or Coordinate2D.Empty when it holds none.
        /// </summary>
        public static VELVATEC.Tatuk.Coordinate2D GetImageLocation(string fileName)
        {
            using (Image image = Image.FromFile(fileName))
            {
                int[] ids = image.PropertyIdList;
                // 1/2: latitude reference and value, 3/4: longitude reference and value.
                if (!ids.Contains(1) || !ids.Contains(2) || !ids.Contains(3) || !ids.Contains(4))
                    return VELVATEC.Tatuk.Coordinate2D.Empty;
                double latitude = ReadDegrees(image.GetPropertyItem(2));
                double longitude = ReadDegrees(image.GetPropertyItem(4));
                if (ReadReference(image.GetPropertyItem(1)) == 'S')
                    latitude = -latitude;
                if (ReadReference(image.GetPropertyItem(3)) == 'W')
                    longitude = -longitude;
                return new VELVATEC.Tatuk.Coordinate2D(longitude, latitude);
            }
        }

        private static char ReadReference(PropertyItem item)
        {
            return item.Value.Length == 0 ? '\0' : (char)item.Value[0];
        }

        /// <summary>Degrees, minutes and seconds as three unsigned rationals.</summary>
        private static double ReadDegrees(PropertyItem item)
        {
            double result = 0;
            double unit = 1;
            for (int i = 0; i + 8 <= item.Value.Length && i < 24; i += 8)
            {
                uint numerator = BitConverter.ToUInt32(item.Value, i);
                uint denominator = BitConverter.ToUInt32(item.Value, i + 4);
                if (denominator != 0)
                    result += (double)numerator / denominator / unit;
                unit *= 60;
            }
            return result;
        }

        /// <summary>
        /// The photo that the IDs name: FileStore takes the file store ID; PhotoStore the ID of its photo store row;
        /// ModuleFeature the file store ID, the module ID and the feature ID. Null when there is none.
        /// </summary>
        public IPhotoStoreFile GetPhoto(PhotoStoreIDQueryType queryType, params int[] ids)
        {
            object[] args;
            switch (queryType)
            {
                case PhotoStoreIDQueryType.FileStore:
                    args = new object[] { "@FSID", ids[0] };
                    break;
                case PhotoStoreIDQueryType.PhotoStore:
                    // The photo store row's key (name chosen: PS_PhotoStore.ID, the key as PS_PhotoStoreAlbums and
                    // FS_FileStore name theirs) gives the file store ID of its photo.
                    object fsid = Inline.GetScalar(ConnectionProvider, "SELECT FSID FROM dbo.PS_PhotoStore WHERE ID=@ID", "@ID", ids[0]);
                    if (fsid == null || fsid == DBNull.Value)
                        return null;
                    args = new object[] { "@FSID", Convert.ToInt32(fsid) };
                    break;
                case PhotoStoreIDQueryType.ModuleFeature:
                    args = new object[] { "@FSID", ids[0], "@ModuleID", ids[1], "@FeatureID", ids[2] };
                    break;
                default:
                    throw new ArgumentOutOfRangeException("queryType");
            }
            using (DataTable tbl = FileStoreDAL.GetFile(args))
            {
                return tbl.Rows.Count == 0 ? null : new PhotoStoreFile(ConnectionProvider, this, tbl.Rows[0]);
            }
        }
    }
}
