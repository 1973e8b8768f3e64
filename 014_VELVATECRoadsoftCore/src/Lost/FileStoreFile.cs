using System;
using System.Data;
using System.Drawing;
using System.IO;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared.FileStore
{
    /// <summary>
    /// A document of the file store, read from a row of the file store procedures; its content is
    /// read from the store on first use.
    /// </summary>
    public partial class FileStoreFile : IFileStoreFile
    {
        private readonly FileStoreManager _Manager;
        private byte[] _File;

        public FileStoreFile(IDBConnectionProvider connectionProvider, FileStoreManager manager, DataRow row)
            : this(connectionProvider, manager, row, true)
        {
        }

        /// <param name="delayLoadFile">False reads the content now; true reads it when File is first asked for.</param>
        public FileStoreFile(IDBConnectionProvider connectionProvider, FileStoreManager manager, DataRow row, bool delayLoadFile)
        {
            if (manager == null)
                throw new ArgumentNullException("manager");
            _Manager = manager;
            ConnectionProvider = connectionProvider;
            if (row != null)
                Load(row, delayLoadFile);
        }

        public IDBConnectionProvider ConnectionProvider { get; private set; }

        protected FileStoreManager Manager
        {
            get { return _Manager; }
        }

        public int FSID { get; protected set; }

        public RoadsoftModuleType Module { get; protected set; }


        public string OriginalFilename { get; set; }

        public string Hash { get; protected set; }

        public string Comment { get; set; }

        public byte[] File
        {
            get { return _File ?? (_File = _Manager.LoadFile(this)); }
        }

        public bool WaitingOnLoad
        {
            get { return _File == null; }
        }

        public Icon FileIcon
        {
            get
            {
                string path = Path.Combine(Path.GetTempPath(), "FileStoreIcons");
                Directory.CreateDirectory(path);
                WriteFile(path, true);
                return Icon.ExtractAssociatedIcon(Path.Combine(path, OriginalFilename));
            }
        }

        public void WriteFile(string path, bool overwrite)
        {
            string fileName = Path.Combine(path, OriginalFilename);
            if (overwrite || !System.IO.File.Exists(fileName))
                System.IO.File.WriteAllBytes(fileName, File);
        }
    }

    /// <summary>
    /// A photo of the file store; its thumbnail is kept in the photo store (PS_PhotoStore) and read on first use.
    /// </summary>
    public partial class PhotoStoreFile : FileStoreFile, IPhotoStoreFile
    {
        private byte[] _Thumbnail;

        public PhotoStoreFile(IDBConnectionProvider connectionProvider, PhotoStoreManager manager, DataRow row)
            : this(connectionProvider, manager, row, true)
        {
        }

        public PhotoStoreFile(IDBConnectionProvider connectionProvider, PhotoStoreManager manager, DataRow row, bool delayLoadFile)
            : base(connectionProvider, manager, row, delayLoadFile)
        {
        }

        public Image ToThumbnailImage()
        {
            if (_Thumbnail == null)
                _Thumbnail = Manager.LoadThumbnail(this);
            using (MemoryStream stream = new MemoryStream(_Thumbnail))
            {
                return new Bitmap(Image.FromStream(stream));
            }
        }
    }
}
