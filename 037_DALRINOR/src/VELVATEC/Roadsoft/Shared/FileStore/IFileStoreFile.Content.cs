using System.Drawing;

namespace VELVATEC.Roadsoft.Shared.FileStore
{
	public partial interface IFileStoreFile
	{
		/// <summary>True while the content has not been read from the store yet.</summary>
		bool WaitingOnLoad { get; }
		/// <summary>The icon of the file's type.</summary>
		Icon FileIcon { get; }
		/// <summary>Writes the content to OriginalFilename in the folder path.</summary>
		void WriteFile(string path, bool overwrite);
	}

	public partial interface IPhotoStoreFile
	{
		Image ToThumbnailImage();
	}
}
