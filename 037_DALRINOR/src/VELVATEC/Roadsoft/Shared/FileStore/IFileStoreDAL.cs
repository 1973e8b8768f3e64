using System.Collections.Generic;
using System.Data;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared.FileStore.DAL
{
	/// <summary>
	/// Stores documents and photos of the features of the modules. The Get methods take the stored
	/// procedures' arguments as name/value pairs.
	/// </summary>
	public interface IFileStoreDAL : IDAL
	{
		DataTable AddFile(RoadsoftModuleType module, int featureID, string fileName, string comment, string UserInfo);
		DataTable AddFile(IFileStoreFile file, string UserInfo);
		DataTable CopyFile(IFileStoreFile file, RoadsoftModuleType NewModule, int NewFeatureID);
		void DeleteFile(IFileStoreFile fsFile);
		void DeleteFromModule(IFileStoreFile fsFile, RoadsoftModuleType module);
		/// <summary>How many features refer to the stored file.</summary>
		int FileStoreReferenceCount(int FSID);
		void FullDelete(IFileStoreFile fsFile);
		IEnumerable<RoadsoftModuleType> GetAllReferencedModules(int FSID);
		DataTable GetFile(object[] args);
		DataTable GetFiles(object[] args);
		DataTable GetPhotos(object[] args);
		void Save(IFileStoreFile file);
		byte[] LoadFile(IFileStoreFile file);
		byte[] LoadThumbnail(IPhotoStoreFile file);
	}
}
