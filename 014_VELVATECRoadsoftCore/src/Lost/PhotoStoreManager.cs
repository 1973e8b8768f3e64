using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using DALRINOR.Common.DB.PCL;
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
        ModuleFeature
    }

    /// <summary>
    /// The outcome of an operation of a file store view model.
    /// </summary>
    public enum FileStoreViewModelResult
    {
        Success,
        Fail,
        Error,
        FileNotFound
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
    public class PhotoStoreManager : FileStoreManager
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

        public IFileStoreFile AddPhoto(RoadsoftModuleType module, int featureID, string fileName)
        {
            throw new NotSupportedException("PhotoStoreManager.AddPhoto is lost: the photo store's procedures are not known.");
        }

        /// <summary>
        /// The photo that the IDs name: FileStore takes the file store ID; ModuleFeature the file store ID, the
        /// module ID and the feature ID. Null when there is none.
        /// </summary>
        public IPhotoStoreFile GetPhoto(PhotoStoreIDQueryType queryType, params int[] ids)
        {
            object[] args;
            switch (queryType)
            {
                case PhotoStoreIDQueryType.FileStore:
                    args = new object[] { "@FSID", ids[0] };
                    break;
                case PhotoStoreIDQueryType.ModuleFeature:
                    args = new object[] { "@FSID", ids[0], "@ModuleID", ids[1], "@FeatureID", ids[2] };
                    break;
                default:
                    throw new NotSupportedException("PhotoStoreManager.GetPhoto by " + queryType + " is lost: the photo store's procedures are not known.");
            }
            using (DataTable tbl = FileStoreDAL.GetFile(args))
            {
                return tbl.Rows.Count == 0 ? null : new PhotoStoreFile(ConnectionProvider, this, tbl.Rows[0]);
            }
        }
    }
}
