using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared.FileStore
{
    /// <summary>
    /// Which date of a photo a date query of the photo store compares: when it was taken or when it
    /// was added to the store.
    /// </summary>
    public enum PhotoStoreDateQueryType
    {
        ByDateTaken,
        ByDateAdded,
        /* names other callers use (the same queries) */ PhotoDate = ByDateTaken, RecordDate = ByDateAdded
    }

    /// <summary>
    /// What a photo store operation did to a photo.
    /// </summary>
    public enum PhotoStoreActionType
    {
        Unspecified,
        Add,
        Delete,
        Get,
        UpdateAlbum,
        UpdateDateTaken,
        UpdateLocation
    }

    /// <summary>
    /// A photo store event: the photo action, and the file store action it counts as (Add, Delete, or
    /// else Modify).
    /// </summary>
    public class PhotoStoreFileEventArgs : FileStoreEventArgs
    {
        public PhotoStoreFileEventArgs(PhotoStoreActionType action, IPhotoStoreFile file)
            : base(action == PhotoStoreActionType.Add ? FileStoreActionType.Add
                   : action == PhotoStoreActionType.Delete ? FileStoreActionType.Delete : FileStoreActionType.Modify, file)
        {
            PhotoStoreAction = action;
            PhotoStoreFile = file;
        }

        public PhotoStoreActionType PhotoStoreAction { get; private set; }

        public IPhotoStoreFile PhotoStoreFile { get; private set; }
    }

    public delegate void PhotoStoreFileEventHandler(PhotoStoreManager manager, PhotoStoreFileEventArgs args);

    public partial class FileStoreManager
    {
        /// <summary>
        /// While this key is hushed (DALRINOR.Common.PCL.HushHelper) the manager raises no file events;
        /// a derived manager hushes it to raise its own event in place of the base one.
        /// </summary>
        protected readonly object FileOpEventHushSync = new object();

        /// <summary>
        /// The stored file with this file store ID, or null.
        /// </summary>
        public IFileStoreFile GetFile(int fsid)
        {
            return GetFile(new object[] { "@FSID", fsid });
        }

        /// <summary>
        /// The stored file with this [GUID], or null.
        /// </summary>
        public IFileStoreFile GetFile(Guid guid)
        {
            return GetFile(new object[] { "@GUID", guid });
        }

        /// <summary>
        /// The first file that FS_GetFile returns for the name/value pairs of <paramref name="keys"/>, or null.
        /// </summary>
        public IFileStoreFile GetFile(object[] keys)
        {
            using (DataTable tbl = FileStoreDAL.GetFile(keys))
            {
                return tbl.Rows.Count == 0 ? null : CreateFile(tbl.Rows[0]);
            }
        }

        /// <summary>
        /// Stores the file for the module without a feature (feature ID 0, chosen: no caller names one).
        /// </summary>
        public IFileStoreFile AddFile(RoadsoftModuleType module, string fileName)
        {
            return AddFile(module, 0, fileName, string.Empty);
        }

        /// <summary>
        /// Refers the feature <paramref name="featureID"/> of <paramref name="module"/> to the stored file too.
        /// </summary>
        public IFileStoreFile CopyFile(IFileStoreFile file, RoadsoftModuleType module, int featureID)
        {
            IFileStoreFile copy;
            using (DataTable tbl = FileStoreDAL.CopyFile(file, module, featureID))
            {
                copy = tbl.Rows.Count == 0 ? null : CreateFile(tbl.Rows[0]);
            }
            if (copy != null)
                OnFileOperations(FileStoreActionType.Add, copy);
            return copy;
        }

        /// <summary>A file of this store read from a row of the file store procedures.</summary>
        protected virtual IFileStoreFile CreateFile(DataRow row)
        {
            return new FileStoreFile(ConnectionProvider, this, row);
        }
    }

    public partial class PhotoStoreManager
    {
        /// <summary>The width and height of a stored thumbnail, in pixels (as the photo importers make them).</summary>
        private const int ThumbnailSize = 128;

        public event PhotoStoreFileEventHandler PhotoAdded;
        public event PhotoStoreFileEventHandler PhotoDeleted;
        public event PhotoStoreFileEventHandler PhotoModified;

        /// <summary>
        /// The filter of an open-file dialog that offers the files of ImageExtensions.
        /// </summary>
        public static string ImageExtensionsCommonDialogFilter
        {
            get
            {
                string patterns = string.Join(";", _ImageExtensions.Select(e => "*" + e).ToArray());
                return "Images (" + patterns + ")|" + patterns;
            }
        }

        /// <summary>
        /// The thumbnail that the photo store keeps of the image file: the image scaled to fit 128 pixels, as JPEG.
        /// </summary>
        public static byte[] GetThumbnail(string fileName)
        {
            using (Image thumb = CreateThumbnail(fileName, ThumbnailSize, ImageFormat.Jpeg))
            using (MemoryStream stream = new MemoryStream())
            {
                thumb.Save(stream, ImageFormat.Jpeg);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// When the photo was taken: its EXIF original date, else its EXIF date, else the file's last write time.
        /// </summary>
        public static DateTime GetImageDate(string fileName)
        {
            using (Image image = Image.FromFile(fileName))
            {
                // 0x9003: DateTimeOriginal, 0x0132: DateTime ("yyyy:MM:dd HH:mm:ss").
                foreach (int id in new[] { 0x9003, 0x0132 })
                {
                    if (!image.PropertyIdList.Contains(id))
                        continue;
                    string text = System.Text.Encoding.ASCII.GetString(image.GetPropertyItem(id).Value).TrimEnd('\0', ' ');
                    DateTime date;
                    if (DateTime.TryParseExact(text, "yyyy:MM:dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture,
                                               System.Globalization.DateTimeStyles.None, out date))
                        return date;
                }
            }
            return File.GetLastWriteTime(fileName);
        }

        /// <summary>
        /// The position that the photo's EXIF GPS tags hold, in degrees; 0 and 0 when it holds none (chosen:
        /// the photo store's procedures take numbers).
        /// </summary>
        public static void GetImageLocation(string fileName, out double latitude, out double longitude)
        {
            VELVATEC.Tatuk.Coordinate2D location = GetImageLocation(fileName);
            bool empty = double.IsNaN(location.X) || double.IsNaN(location.Y);
            latitude = empty ? 0 : location.Y;
            longitude = empty ? 0 : location.X;
        }

        /// <summary>
        /// The photo, read again as a plain photo of the store once a module has let it go.
        /// </summary>
        public IPhotoStoreFile DemotePhoto(PhotoStoreIDQueryType queryType, int id)
        {
            IPhotoStoreFile file = GetPhoto(queryType, id);
            if (file != null)
                OnFileOperations(PhotoStoreActionType.Unspecified, file);
            return file;
        }

        /// <summary>
        /// Puts the photos of the album into album.Photos: all of them here; a module's manager puts its own.
        /// </summary>
        protected internal virtual void PopulateAlbum(PhotoStoreAlbum album)
        {
            foreach (IPhotoStoreFile photo in GetPhotos(album.ID))
                album.Photos.Add(photo);
        }

        /// <summary>
        /// The photos of the album (the PS_PhotoStore rows with its AlbumID).
        /// </summary>
        public IEnumerable<IPhotoStoreFile> GetPhotos(int albumID)
        {
            List<int> ids = new List<int>();
            using (DataTable tbl = Inline.GetDataTable(ConnectionProvider, "SELECT FSID FROM dbo.PS_PhotoStore WHERE AlbumID=@AlbumID", new object[] { "@AlbumID", albumID }))
            {
                foreach (DataRow row in tbl.Rows)
                    ids.Add(Convert.ToInt32(row["FSID"]));
            }
            List<IPhotoStoreFile> photos = new List<IPhotoStoreFile>(ids.Count);
            foreach (int fsid in ids)
            {
                IPhotoStoreFile photo = GetPhoto(PhotoStoreIDQueryType.FSID, fsid);
                if (photo != null)
                    photos.Add(photo);
            }
            return photos;
        }

        /// <summary>
        /// Whether the feature of the module refers to the stored file; <paramref name="file"/> is
        /// that reference, or null.
        /// </summary>
        public bool ContainsFile(int fsid, int featureID, RoadsoftModuleType module, ref FileStoreFile file)
        {
            return base.ContainsFile(fsid, featureID, module, out file);
        }

        protected override IFileStoreFile CreateFile(DataRow row)
        {
            string ext = (Path.GetExtension(row["OriginalFilename"] as string ?? string.Empty) ?? string.Empty).ToLowerInvariant();
            return _ImageExtensions.Contains(ext) ? new PhotoStoreFile(ConnectionProvider, this, row) : base.CreateFile(row);
        }

        /// <summary>
        /// Raises the photo event of the action and the file store event that matches it.
        /// </summary>
        protected void OnFileOperations(PhotoStoreActionType action, IPhotoStoreFile file)
        {
            PhotoStoreFileEventHandler handler = null;
            FileStoreActionType? fileAction = null;
            switch (action)
            {
                case PhotoStoreActionType.Add:
                    handler = PhotoAdded;
                    fileAction = FileStoreActionType.Add;
                    break;
                case PhotoStoreActionType.Delete:
                    handler = PhotoDeleted;
                    fileAction = FileStoreActionType.Delete;
                    break;
                case PhotoStoreActionType.UpdateAlbum:
                case PhotoStoreActionType.UpdateDateTaken:
                case PhotoStoreActionType.UpdateLocation:
                    handler = PhotoModified;
                    fileAction = FileStoreActionType.Modify;
                    break;
            }
            if (handler != null)
                handler(this, new PhotoStoreFileEventArgs(action, file));
            if (fileAction.HasValue)
                OnFileOperations(fileAction.Value, file);
        }
    }
}
