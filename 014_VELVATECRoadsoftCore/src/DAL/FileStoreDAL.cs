/*
 * Stores file attachments in a database and links each one, by its FSID, to a module and a
 * feature. Callers pass parameter name/value pairs in a flat object array to the Procs and Inline
 * helpers. Adding, copying and deleting work on these module and feature links, while FullDelete
 * and the reference count use only the FSID. LoadFile reads the bytes from the database row. If
 * the row holds no bytes, it fetches the content from blob storage, keyed by the file's hash.
 */
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Collections.Generic;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.PCL.Security;
using DALRINOR.Roadsoft.Shared.PCL;

using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.FileStore;
using VELVATEC.Roadsoft.Shared.FileStore.DAL;
using DALRINOR.AzureStorage;
using DALRINOR.Common.Extensions.PCL;

namespace VELVATEC.Roadsoft.Core.DAL
{
    public class FileStoreDAL : DALBase, IFileStoreDAL
    {

        #region Construction
        public FileStoreDAL(IDBConnectionProvider connectionProvider) : base(connectionProvider) {  }
        #endregion

        #region Public methods
        /// <summary>
        /// Reads the whole file from disk into memory, hashes those bytes, and sends the bytes and
        /// the hash to FS_AddFile. Only the file name part is stored, so "C:\docs\a.pdf" is saved
        /// as "a.pdf".
        /// </summary>
        public DataTable AddFile(RoadsoftModuleType module, int featureID, string fileName, string comment, string UserInfo)
        {
                byte[] fileData = File.ReadAllBytes(fileName);

                object[] args = new object[]
                {
                    "@ModuleID"       , module.ID        ,
                    "@FeatureID"    , featureID        ,
                    "@RSUser"       , UserInfo       ,
                    "@WinUser"      , Environment.UserDomainName + "\\" + Environment.UserName ,
                    "@OriginalFilename" , Path.GetFileName(fileName) ,
                    "@Hash"         , Security.CreateHashString(fileData),
                    "@File"         , fileData ,
                    "@Comment"      , comment
                };
                DataTable dt = null;
                using (DataTable t = Procs.GetDataTable(ConnectionProvider, "FS_AddFile", args))
                {
                    dt = t;
                }
                return dt;
        }

        /// <summary>
        /// Does the same insert as the path overload, but takes the content and hash already set on
        /// the file object. Nothing is read from disk or hashed here, so the caller must keep Hash
        /// consistent with File.
        /// </summary>
        public DataTable AddFile(IFileStoreFile file, string UserInfo)
        { 
            object[] args = new object[]
            {
                    "@ModuleID"        , file.Module.ID        ,
                    "@FeatureID"    , file.FeatureID        ,
                    "@RSUser"       , UserInfo       ,
                    "@WinUser"      , Environment.UserDomainName + "\\" + Environment.UserName ,
                    "@OriginalFilename" , file.OriginalFilename ,
                    "@Hash"         , file.Hash,
                    "@File"         , file.File ,
                    "@Comment"      , file.Comment
            };
            DataTable dt;
            using (dt = Procs.GetDataTable(ConnectionProvider, "FS_AddFile", args)){}


            return dt;
        }

        /// <summary>
        /// Links an existing stored file to another module and feature. Only the target module, the
        /// feature and the source FSID are sent, with no file bytes.
        /// </summary>
        public DataTable CopyFile(IFileStoreFile file, RoadsoftModuleType NewModule, int NewFeatureID)
        {
            object[] args = new object[]
            {
                    "@ModuleID"        , NewModule.ID        ,
                    "@FeatureID"    , NewFeatureID        ,
                    "@FSID"       , file.FSID               
            };

            DataTable dt = null;
            using (DataTable t = Procs.GetDataTable(ConnectionProvider, "FS_CopyFile", args))
            {
                dt = t;
            }
            return dt;
        }


        /// <summary>
        /// Sends the file's own module and feature along with its FSID, so the procedure can single
        /// out that one pairing.
        /// </summary>
        public void DeleteFile(IFileStoreFile fsFile)
        {

            Procs.ExecuteNonQuery(ConnectionProvider, true, "FS_DeleteFile", new
                object[]
                {
                    "@FSID", fsFile.FSID,
                    "@FeatureID", fsFile.FeatureID,
                    "@ModuleID", fsFile.Module.ID
                });
        }

        /// <summary>
        /// Uses the given module instead of the file's own and sends no feature ID, so the pairing
        /// is identified by FSID and module only.
        /// </summary>
        public void DeleteFromModule(IFileStoreFile fsFile, RoadsoftModuleType module)
        {

            Procs.ExecuteNonQuery(ConnectionProvider, "FS_DeleteForModule", new
                object[]
                {
                    "@FSID"     , fsFile.FSID,
                    "@ModuleID" , module.ID
                });



        }

        /// <summary>
        /// Parses the Count column of the first row as text into an int. The procedure must
        /// therefore return at least one row with a numeric count, or Rows[0] or int.Parse throws.
        /// </summary>
        public int FileStoreReferenceCount(int FSID)
        {
            int iCount = 0;
            using (DataTable dt = Procs.GetDataTable(ConnectionProvider, "FS_FileStoreReferenceCount",
                 new object[] { "@FSID", FSID }))
                iCount = int.Parse(dt.Rows[0]["Count"].ToSafeString());
            return iCount;
        }

        /// <summary>
        /// Unlike DeleteFile, this sends only the FSID, with no module or feature.
        /// </summary>
        public void FullDelete(IFileStoreFile fsFile)
        {
            Procs.ExecuteNonQuery(ConnectionProvider,  "FS_FullDelete", new object[] { "@FSID", fsFile.FSID });
        }

        /// <summary>
        /// Each ModuleID is unboxed as short before it is converted to the enum. The column must
        /// come back as a smallint, or the cast throws InvalidCastException.
        /// </summary>
        public IEnumerable<RoadsoftModuleType> GetAllReferencedModules(int FSID)
        {
            List<RoadsoftModuleType> ret = new List<RoadsoftModuleType>();
            using (DataTable dt = Procs.GetDataTable(ConnectionProvider, "FS_GetAssociatedModules",
                new object[] { "@FSID", FSID }))
            {
                foreach (DataRow r in dt.Rows)
                {
                    ret.Add((RoadsoftModuleType)(short)r["ModuleID"]);
                }
            }
            
            return ret;
        }

        /// <summary>
        /// Passes the caller's name/value array unchanged to FS_GetFile.
        /// </summary>
        public DataTable GetFile(object[] args)
        {
            DataTable dt = null;
            using (DataTable t = Procs.GetDataTable(ConnectionProvider, "FS_GetFile", args))
            {
                dt = t;
            }
            return dt;
        }

        /// <summary>
        /// Calls the same FS_GetFile procedure as GetFile, so the caller's args decide what comes
        /// back.
        /// </summary>
        public DataTable GetFiles(object[] args)
        {
            DataTable dt = null;
            using (DataTable t = Procs.GetDataTable(ConnectionProvider, "FS_GetFile", args))
            {
                dt = t;
            }
            return dt;
        }

        public DataTable GetPhotos(object[] args)
        {
            DataTable dt;
            using (DbConnection conn = ConnectionProvider.CreateConnection())
            {
                conn.Open();

                using (DbTransaction tran = conn.BeginTransaction())
                {
                    using (dt = Inline.GetDataTable(tran, @"
                  Select
	                  fs.[GUID]
	                  FROM [PS_PhotoStore] AS ps
		                  INNER Join [FS_FileStore] AS fs ON fs.ID = ps.FSID
	                  WHERE DATALENGTH([File]) > @maximumDataSize", 240, args))
                    {
                        tran.Commit();
                    }
                }
            }
                return dt;
        }

        /// <summary>
        /// Overwrites the content, hash, name and comment of the row found by FSID. The module and
        /// feature links are not sent.
        /// </summary>
        public void Save(IFileStoreFile file)
        {
            object[] args = new object[]
            {
                "@FSID", file.FSID,
                "@File", file.File,
                "@Hash", file.Hash,  
                "@OriginalFilename", file.OriginalFilename,
                "@Comment", file.Comment
            };

            Procs.ExecuteNonQuery(ConnectionProvider, true, "FS_UpdateFile", args);

        }

        public byte[] LoadFile(IFileStoreFile file)
        {
            byte[] retval;
            using (DataTable dt = Procs.GetDataTable(ConnectionProvider, true, "FS_GetFileContents",
                                                        new object[] { "@ID", file.FSID }))
            {
                retval = (byte[])dt.Rows[0]["File"];
            }
            // An empty byte array means the content is not held in the row, so the file's hash is
            // used as the blob name. A DBNull value would already fail the cast above.
            if (retval.Length == 0)
            {
                retval = AzureStorageDocsHelper.CloudHelper.GetBlob(AzureStorageDocsHelper.DocCloudKey, file.Hash); 
            }

            return retval;
        }

        public byte[] LoadThumbnail(IPhotoStoreFile file)
        {
            byte[] retval;
            // Takes the thumbnail from the first matching row, so an FSID with no photo row throws
            // at Rows[0].
            using (DataTable dt = Inline.GetDataTable(ConnectionProvider, "SELECT Thumbnail FROM [dbo].[PS_PHOTOSTORE] WHERE FSID = @FSID", new
                object[] { "@FSID", file.FSID }))
            {
                retval = (byte[])dt.Rows[0]["Thumbnail"];
            }

            return retval;
        }
        #endregion
    }
}
