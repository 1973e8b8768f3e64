/*
 * Keeps a DataTable of the files attached to the data manager's selected feature in step with a
 * PhotoStoreManager, and lets callers add, delete, preview and open those files. The constructor
 * subscribes to feature-selection changes and to the store's add, modify and delete events, then
 * builds the table. A selection change clears and rebuilds the whole table, while store events
 * add, refresh or remove single rows. Rows are found again through a map from file hash to row, so
 * the paths that add or remove rows also update that map. Previews start empty and are filled in
 * row by row by Load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DALRINOR.Common.ExceptionHandling;
using VELVATEC.Roadsoft.Shared.FileStore;
using System.IO;
using DALRINOR.Roadsoft.Shared.PCL;
using System.Data;
using System.Drawing;
using DALRINOR.Common.PCL.UtilityTypes;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Core
{
    public class RSFileStoreViewModel : IFileStoreViewModel
    {

        /// <summary>
        /// Table being built or edited; _finalTable is what ViewModel hands out, and it is pointed
        /// at this table after populate, Delete and the path-based Add.
        /// </summary>
        protected DataTable _viewmodel;
        protected DataTable _finalTable;
        protected PhotoStoreManager _filestore;
        protected IModuleDataManager _dataManager;
        /// <summary>
        /// Maps a file's Hash to its row; used to find rows on modify, delete and load, and to skip
        /// store add events for files already listed.
        /// </summary>
        protected Dictionary<string, DataRow> _fsf_to_row;
        protected IModuleManager _modulemanager;

        public event EventHandler FilesChanged;

        public RSFileStoreViewModel(IModuleDataManager dataManager, IModuleManager moduleManager)
        {
            _dataManager = dataManager;
            _modulemanager = moduleManager;
            _filestore = moduleManager.FileManager;

            dataManager.CurrentFeatureIDChanged += _DataManager_SelectionChanged;

            FileStoreManager.FileDeleted += _FileManager_FileDeleted;
            FileStoreManager.FileModified += _FileManager_FileModified;
            FileStoreManager.FileAdded += _FileManager_FileAdded;

            // The map must exist before populate runs, because populate's Add writes into it.
            _fsf_to_row = new Dictionary<string, DataRow>();
            populate();
        }

        protected void _FileManager_FileAdded(FileStoreManager manager, FileStoreEventArgs args)
        {
            // Only files of the selected feature get a row, and a hash already in the map is
            // ignored, so a listed file is not added twice.
            if (args.Action == FileStoreActionType.Add && !_fsf_to_row.ContainsKey(args.File.Hash)
                    && _dataManager.HasSelection() && args.File.FeatureID == _dataManager.CurrentFeatureID)
            {
                Add(new[] { args.File });
            }
        }

        protected void _FileManager_FileModified(FileStoreManager manager, FileStoreEventArgs args)
        {
            if (args.Action == FileStoreActionType.Modify
                    && _fsf_to_row.ContainsKey(args.File.Hash))
            {
                _viewmodel.BeginLoadData();
                // The row is rebuilt with an empty Preview, so any thumbnail shown before is
                // dropped until Load runs again; AcceptChanges keeps the row from being marked
                // modified.
                _fsf_to_row[args.File.Hash].ItemArray = new object[] { null, new FileInfo(args.File.OriginalFilename).Name, args.File };
                _fsf_to_row[args.File.Hash].AcceptChanges();
                _viewmodel.EndLoadData();
            }

        }

        protected void _FileManager_FileDeleted(FileStoreManager manager, FileStoreEventArgs args)
        {
            if (args.Action == FileStoreActionType.Delete
                    && _fsf_to_row.ContainsKey(args.File.Hash))
            {
                // Delete removes the row and map entry, and detaches this handler while it runs,
                // so its own deletion in the store does not call back in here.
                Delete(new [] { args.File });
            }
        }

        /// <summary>
        /// Occurs when the DataManager's current feature has changed.
        /// </summary>
        /// <param name="sender">The DataManager that recognized the change.</param>
        /// <param name="e">Unused.</param>
        protected void _DataManager_SelectionChanged(object sender, EventArgs e)
        {
            ViewModel.BeginInit();
            // Emptying the map along with the rows keeps stale hashes from pointing at rows of the
            // old table.
            clear();
            populate();
            ViewModel.EndInit();
        }

        public PhotoStoreManager FileStoreManager
        {
            get { return _filestore; }
        }

        public IModuleDataManager DataManager
        {
            get { return _dataManager; }
        }

        public DataTable ViewModel
        {
            get
            {
                if (_finalTable == null)
                {
                    populate();
                }
                return _finalTable;
            }
        }

        public event FileStoreEventHandler FileAdded;

        public event FileStoreEventHandler FileDeleted;

        public event FileStoreEventHandler FileModified;

        private void clear()
        {
            this._viewmodel.Clear();
            this._fsf_to_row.Clear();
        }

        private void populate()
        {
            // A new table object is made on each call, so anyone holding the previous ViewModel
            // reference keeps the old table.
            _viewmodel = new DataTable();

            DataColumn col1 = new DataColumn();
            col1.DataType = typeof(Image);
            col1.DefaultValue = null;
            col1.ColumnName = "Preview";

            _viewmodel.Columns.Add(col1);

            DataColumn col2 = new DataColumn();
            col2.DataType = typeof(String);
            col2.DefaultValue = "";
            col2.ColumnName = "File Name";

            _viewmodel.Columns.Add(col2);

            DataColumn col3 = new DataColumn();
            // The hidden column carries the store object a row was built from; for image files
            // this is the photo fetched from the store, not the file passed in.
            col3.DataType = typeof(IFileStoreFile);
            col3.DefaultValue = null;
            col3.ColumnMapping = MappingType.Hidden;
            col3.ColumnName = "FileStoreFile";

            _viewmodel.Columns.Add(col3);

            if (_dataManager.HasSelection())
            {
                // Without a selected feature the table has its columns but no rows.
                this.Add(FileStoreManager.GetFiles(_modulemanager.ModuleType, _dataManager.CurrentFeatureID).ToArray());
            }

            _finalTable = _viewmodel;
            OnFilesChanged();
        }

        public FileStoreViewModelResult Add(IFileStoreFile[] File)
        {
            // Fail marks no error yet: an exception on one file sets Error and the loop goes on,
            // and a remaining Fail becomes Success at the end, so an empty array also returns
            // Success.
            FileStoreViewModelResult retval = FileStoreViewModelResult.Fail;
            // BeginLoadData suspends notifications, index upkeep and constraints while rows are
            // added in bulk; EndLoadData restores them.
            _viewmodel.BeginLoadData();
            foreach (var file in File)
            {
                try
                {
                    addItem_helper(file);
                }
                catch (Exception ex)
                {
                    retval = FileStoreViewModelResult.Error;
                    CommonUtils.DisplayException(ex);
                }
            }
            if (retval == FileStoreViewModelResult.Fail)
            {
                retval = FileStoreViewModelResult.Success;
            }
            _viewmodel.EndLoadData();
            return retval;
        }

        private void addItem_helper(IFileStoreFile file)
        {
            FileInfo info = new FileInfo(file.OriginalFilename);
            DataRow row = _viewmodel.NewRow();

            if (this.photoDecider(info))
            {
                IPhotoStoreFile photo = this.FileStoreManager.GetPhoto(PhotoStoreIDQueryType.ModuleFeature, file.FSID, file.Module.ID, file.FeatureID);
                // The returned thumbnail is not kept, and the call is skipped while the file is
                // still waiting on load; the Preview cell itself is only set later by Load.
                if(!file.WaitingOnLoad)
                photo.ToThumbnailImage();
                row.ItemArray = new object[] { null, info.Name, photo };
                _viewmodel.Rows.Add(row);
            }
            else
            {
                if (!file.WaitingOnLoad)
                    file.FileIcon.ToBitmap();
                row.ItemArray = new object[] { null, info.Name, file };
                _viewmodel.Rows.Add(row);
            }
            // A second file with the same hash still gets its own row, but the map keeps pointing
            // at the first one.
            if (!_fsf_to_row.ContainsKey(file.Hash))
            {
                _fsf_to_row.Add(file.Hash, row);
            }
        }

        /// <summary>
        /// Helper function to decide if the File is a 'PhotoStoreFile' or an 'IFileStoreFile'
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        private bool photoDecider(FileInfo file)
        {
            // FileInfo.Extension includes the leading dot and the comparison ignores case, so if
            // ImageExtensions holds ".jpg", "Bridge.JPG" counts as a photo.
            return PhotoStoreManager.ImageExtensions.Contains(file.Extension, new CaselessStringComparer());
        }

        public virtual FileStoreViewModelResult Delete(IFileStoreFile[] File)
        {
            FileStoreViewModelResult retval = FileStoreViewModelResult.Fail;
            try
            {
                // The finally block attaches this handler again, even after an exception.
                _filestore.FileDeleted -= _FileManager_FileDeleted;
                // Unlike Add, one try spans the whole loop, so an exception stops the remaining
                // files and the call returns Error.
                foreach (var file in File)
                {
                    _filestore.DeleteFile(file);
                    if (_fsf_to_row.ContainsKey(file.Hash))
                    {
                        // Files without a row are still deleted from the store; only mapped ones
                        // lose a row.
                        ViewModel.Rows.Remove(_fsf_to_row[file.Hash]);
                        _fsf_to_row.Remove(file.Hash);
                    }

                }
            }
            catch (Exception ex)
            {
                retval = FileStoreViewModelResult.Error;
                CommonUtils.DisplayException(ex);
            }
            finally
            {
                _filestore.FileDeleted += _FileManager_FileDeleted;
                if (retval == FileStoreViewModelResult.Fail)
                {
                    retval = FileStoreViewModelResult.Success;
                }
                _finalTable = _viewmodel;
            }
            return retval;
        }
        
        public FileStoreViewModelResult Load(out Image LoadedObject, IFileStoreFile File)
        {
            LoadedObject = null;
            // A file unknown to the map returns Error with LoadedObject left null.
            if (!_fsf_to_row.ContainsKey(File.Hash))
            {
                IPhotoStoreFile f = File as IPhotoStoreFile;
                if (f == null || !_fsf_to_row.ContainsKey(f.Hash))
                {
                    return FileStoreViewModelResult.Error;
                }
            }

            FileInfo info = new FileInfo(File.OriginalFilename);

            if (this.photoDecider(info))
            {
                // The thumbnail is scaled to 32 by 32 pixels; LoadedObject is read back from the
                // row, so it is the same image the table shows.
                Image img = ((File as IPhotoStoreFile).ToThumbnailImage()).GetThumbnailImage(32, 32, null, IntPtr.Zero);
                if (_fsf_to_row.ContainsKey(File.Hash))
                {
                    _fsf_to_row[File.Hash].SetField("Preview", img);
                    LoadedObject = _fsf_to_row[File.Hash].Field<Image>("Preview");
                }
            }
            else
            {
                var f = File.FileIcon;
                if (_fsf_to_row.ContainsKey(File.Hash))
                {
                    _fsf_to_row[File.Hash].SetField<Image>("Preview", f.ToBitmap());
                    LoadedObject = _fsf_to_row[File.Hash].Field<Image>("Preview");
                }
            }
            // AcceptChanges keeps the preview update from marking the row as modified.
            _fsf_to_row[File.Hash].AcceptChanges();
            return FileStoreViewModelResult.Success;
        }

        public FileStoreViewModelResult View(IFileStoreFile[] File)
        {
            FileStoreViewModelResult retval = FileStoreViewModelResult.Fail;
            try
            {
                string path = CoreUtils.TempDocsPath;

                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                // Every file is written to the temp folder before any is opened, so a write
                // failure returns Error before anything is launched.
                List<IFileStoreFile> FilesToOpen = new List<IFileStoreFile>(File);

                foreach (var v in FilesToOpen)
                {
                    v.WriteFile(path, true);
                }
                foreach (var v in FilesToOpen)
                {
                    System.Diagnostics.Process.Start(Path.Combine(path, v.OriginalFilename));
                }
                retval = FileStoreViewModelResult.Success;
            }
            catch (Exception ex)
            {
                retval = FileStoreViewModelResult.Error;
                CommonUtils.DisplayException(ex);
            }
            finally
            {
                if (retval == FileStoreViewModelResult.Fail)
                {
                    retval = FileStoreViewModelResult.Success;
                }
            }
            return retval;
        }

        public FileStoreViewModelResult Add(string[] File, IEnumerable<int> FeatIDs)
        {
            FileStoreViewModelResult retval = FileStoreViewModelResult.Fail;
            ViewModel.BeginLoadData();
            // Each path is added once per feature ID: two paths and three features make six store
            // additions, and only those for the selected feature gain rows.
            foreach (var fid in FeatIDs)
            {


                foreach (var file in File)
                {


                    try
                    {
                        addItem_helper(file, fid);
                    }
                    catch (Exception ex)
                    {
                        retval = FileStoreViewModelResult.Error;
                        CommonUtils.DisplayException(ex);
                    }
                }
            }
            _viewmodel.EndLoadData();
            if (retval == FileStoreViewModelResult.Fail)
            {
                retval = FileStoreViewModelResult.Success;
            }
            _finalTable = _viewmodel;
            return retval;
        }

        private void addItem_helper(string FileName, int featID)
        {
            FileInfo fInfo = new FileInfo(FileName);

            IFileStoreFile file = null;
            if (photoDecider(fInfo))
            {
                // Paths with an image extension go to the store as photos and all others as plain
                // files, both under the data manager's module type and the given feature.
                file = _filestore.AddPhoto(DataManager.ModuleType, featID, fInfo.FullName);
            }
            else
            {
                file = _filestore.AddFile(DataManager.ModuleType, featID, fInfo.FullName, "");
            }
            // The store's FileAdded event puts a row for this hash into the table during AddPhoto
            // or AddFile only when the file belongs to the current feature.
            if (_fsf_to_row.ContainsKey(file.Hash))
            {
                // The row added by the event is accepted so it does not count as a pending change.
                _fsf_to_row[file.Hash].AcceptChanges();
            }
        }

        protected virtual void OnFilesChanged()
        {
            // Raised only from populate, once the new table is in _finalTable.
            if (FilesChanged != null)
            {
                FilesChanged(this, EventArgs.Empty);
            }
        }
    }
}
