using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared.FileStore
{
	/// <summary>
	/// A document kept in the file store (FSID) and attached to a feature of a module. Its content is File;
	/// Hash names the content (and the blob where the content is kept in cloud storage).
	/// </summary>
	public partial interface IFileStoreFile
	{
		int FSID { get; }
		RoadsoftModuleType Module { get; }
		int FeatureID { get; set; }
		string OriginalFilename { get; }
		string Hash { get; }
		byte[] File { get; }
		string Comment { get; }
	}

	/// <summary>
	/// A photo in the file store, which has a thumbnail besides its content.
	/// </summary>
	public partial interface IPhotoStoreFile : IFileStoreFile
	{
	}
}
