using System;
using System.ComponentModel;
using System.Data;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.Shared.FileStore
{
    public partial class FileStoreFile : INotifyPropertyChanged
    {
        private int _FeatureID;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A file of no manager and no row, that FileStoreManager.ContainsFile replaces.
        /// </summary>
        public FileStoreFile()
        {
        }

        /// <summary>
        /// The feature of Module that refers to the file; a change is told through PropertyChanged
        /// and stored by Save.
        /// </summary>
        public int FeatureID
        {
            get { return _FeatureID; }
            set
            {
                if (_FeatureID != value)
                {
                    _FeatureID = value;
                    OnPropertyChanged("FeatureID");
                }
            }
        }

        /// <summary>
        /// The key of the file's FS_FileStore row; Guid.Empty when the row read holds no [GUID] column.
        /// </summary>
        public Guid GUID { get; protected set; }

        /// <summary>
        /// True once the file was removed from the store (or, for a photo of a module, from that module).
        /// </summary>
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Reads the file from a row of the file store procedures (FSID, ModuleID, FeatureID,
        /// OriginalFilename, Hash, Comment; GUID and the added-by columns where the row holds them);
        /// <paramref name="dontLoadFile"/> false reads the content now.
        /// </summary>
        protected virtual void Load(DataRow row, bool dontLoadFile)
        {
            FSID = Convert.ToInt32(row["FSID"]);
            Module = (RoadsoftModuleType)Convert.ToInt32(row["ModuleID"]);
            _FeatureID = Convert.ToInt32(row["FeatureID"]);
            OriginalFilename = row["OriginalFilename"] as string;
            Hash = row["Hash"] as string;
            Comment = row["Comment"] as string;
            DataColumnCollection columns = row.Table.Columns;
            if (columns.Contains("GUID") && row["GUID"] != DBNull.Value)
                GUID = (Guid)row["GUID"];
            if (columns.Contains("AddedDate") && columns.Contains("AddedByRSUser") && columns.Contains("AddedByUser"))
                AuditData = new SimpleAuditData(AuditAction.Added,
                    row["AddedDate"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(row["AddedDate"]),
                    row["AddedByRSUser"] as string, row["AddedByUser"] as string);
            if (!dontLoadFile)
                _File = _Manager.LoadFile(this);
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public partial class PhotoStoreFile
    {
        /// <summary>When the photo was taken (PS_PhotoStore.DateTaken; DateTime.MinValue when the row holds none).</summary>
        public DateTime DateTaken { get; set; }

        /// <summary>The album of the photo (PS_PhotoStore.AlbumID; 0 when the row holds none).</summary>
        public int AlbumID { get; set; }

        IFileStoreAuditData IPhotoStoreFile.AuditData
        {
            get { return AuditData; }
        }

        /// <summary>
        /// Reads the photo's file store columns and, where the row holds them, its PS_PhotoStore
        /// columns DateTaken and AlbumID.
        /// </summary>
        protected override void Load(DataRow row, bool dontLoadFile)
        {
            base.Load(row, dontLoadFile);
            DataColumnCollection columns = row.Table.Columns;
            if (columns.Contains("DateTaken") && row["DateTaken"] != DBNull.Value)
                DateTaken = Convert.ToDateTime(row["DateTaken"]);
            if (columns.Contains("AlbumID") && row["AlbumID"] != DBNull.Value)
                AlbumID = Convert.ToInt32(row["AlbumID"]);
        }
    }
}
