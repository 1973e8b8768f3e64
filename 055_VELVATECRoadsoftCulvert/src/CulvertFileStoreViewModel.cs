/*
 * Adapts the shared file-store view model to culverts so that photos belonging to stream crossing
 * surveys are not deleted from this view. The constructor subscribes to the module's photo store
 * so that photo additions and deletions reach this view. Delete detaches the deletion handlers
 * while it works, deletes each ordinary file and removes its grid row, and collects survey photos
 * instead of deleting them. It then warns the user about those photos and reattaches the handlers
 * in finally.
 */
using System;
using VELVATEC.Roadsoft.Core;
using DALRINOR.Roadsoft.Shared.PCL;
using System.Collections.Generic;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Shared.FileStore;
using System.Windows.Forms;
using System.Text;


namespace VELVATEC.Roadsoft.Culvert
{
    public class CulvertFileStoreViewModel : RSFileStoreViewModel
    {
        /// <summary>
        /// Casts the module manager to CulvertModuleManager, so any other manager type makes the
        /// constructor throw.
        /// </summary>
        public CulvertFileStoreViewModel(IModuleDataManager DataManager, IModuleManager ModuleManager)
            : base(DataManager, ModuleManager)
        {
            ((CulvertModuleManager)this._modulemanager).PhotoStoreManager.CulvertPhotoDeleted += new CulvertPhotoStoreEventHandler(this._FileManager_FileDeleted);
            ((CulvertModuleManager)this._modulemanager).PhotoStoreManager.CulvertPhotoAdded += new CulvertPhotoStoreEventHandler(this._FileManager_FileAdded);
        }
        public override FileStoreViewModelResult Delete(IFileStoreFile[] File)
        {
            FileStoreFile temp = new FileStoreFile();
            FileStoreViewModelResult Result = FileStoreViewModelResult.SUCCESS;
            try
            {
                var cannotDelete = new List<CulvertPhotoStoreFile>();
                // Detached so deletions made here do not call back into _FileManager_FileDeleted
                // while this loop removes the rows itself.
                this.FileStoreManager.FileDeleted -= new FileStoreEventHandler(this._FileManager_FileDeleted);
                ((CulvertModuleManager)this._modulemanager).PhotoStoreManager.CulvertPhotoDeleted -= new CulvertPhotoStoreEventHandler(this._FileManager_FileDeleted);
                foreach (IFileStoreFile file in File)
                {
                    // Only files found in this module's photo store for their feature are handled;
                    // any others in the array are skipped without notice.
                    if (((CulvertModuleManager)this._modulemanager).PhotoStoreManager.ContainsFile(file.FSID, file.FeatureID, this._modulemanager.ModuleType, ref temp))
                    {
                        CulvertPhotoStoreFile pfile;
                        // Survey photos are set aside for the warning instead of being deleted.
                        if (((CulvertModuleManager)this._modulemanager).PhotoStoreManager.IsCulvertPhotoStoreFile(file, out pfile))
                        {
                            cannotDelete.Add(pfile);
                        }
                        else
                        {
                            this.FileStoreManager.DeleteFile(file);

                            // The row map is keyed by file hash, and a row is removed only if one
                            // is shown for that file.
                            if (this._fsf_to_row.ContainsKey(file.Hash))
                            {
                                this.ViewModel.Rows.Remove(this._fsf_to_row[file.Hash]);
                                this._fsf_to_row.Remove(file.Hash);
                            }
                        }
                    }
                }
                if (cannotDelete.Count >= 1)
                {
                    StringBuilder sb = new StringBuilder();
                    // The message depends on the count: one file is named inline, two to ten are
                    // listed one per line, and more than ten get a general sentence.
                    if (cannotDelete.Count == 1)
                    {
                        sb
                            .Append("The item: ")
                            .Append(cannotDelete[0].OriginalFilename)
                            .Append(" is apart of a stream crossing survey and cannot be deleted here.");
                    }
                    else if (cannotDelete.Count <= 10)
                    {
                        sb.AppendLine("The following items:");
                        foreach (var item in cannotDelete)
                        {
                            sb.AppendLine(item.OriginalFilename);
                        }
                        sb.AppendLine("are apart of stream crossing surveys and cannot be deleted here.");
                    }
                    else
                    {
                        sb.Append("Many of the selected items are apart of stream crossing surveys and cannot be deleted here.");
                    }
                    MessageBox.Show(sb.ToString(), "Unable to delete", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                // An exception ends the loop, and files deleted before it stay deleted.
                Result = FileStoreViewModelResult.FAILURE;
                CommonUtils.DisplayException(ex);
            }
            finally
            {
                // Runs on success and on failure, so the handlers are reattached whatever
                // happened.
                this.FileStoreManager.FileDeleted += new FileStoreEventHandler(this._FileManager_FileDeleted);
                ((CulvertModuleManager)this._modulemanager).PhotoStoreManager.CulvertPhotoDeleted += new CulvertPhotoStoreEventHandler(this._FileManager_FileDeleted);
                // A failure is reported to the caller as CANCEL because the exception has already
                // been shown to the user.
                if (Result == FileStoreViewModelResult.FAILURE)
                {
                    Result = FileStoreViewModelResult.CANCEL;
                }
                base._finalTable = base._viewmodel;
            }
            return Result;
        }
    }
}
