using System;

namespace VELVATEC.Roadsoft.Shared.FileStore
{
	public partial interface IFileStoreFile
	{
		/// <summary>The key of the file's FS_FileStore row ([GUID]) that documents and projects keep.</summary>
		Guid GUID { get; }

		/// <summary>Writes the file's changes back through its manager.</summary>
		void Save();
	}

	public partial interface IPhotoStoreFile
	{
		/// <summary>When the photo was taken (PS_PhotoStore.DateTaken).</summary>
		DateTime DateTaken { get; }

		/// <summary>The album of the photo (PS_PhotoStore.AlbumID).</summary>
		int AlbumID { get; }

		/// <summary>Where the photo was taken: X the longitude, Y the latitude.</summary>
		VELVATEC.Tatuk.Coordinate2D Location { get; }

		/// <summary>Who added the photo and when.</summary>
		IFileStoreAuditData AuditData { get; }
	}

	/// <summary>
	/// Who added a stored file and when (FS_FileStore.AddedDate, AddedByRSUser, AddedByUser).
	/// </summary>
	public interface IFileStoreAuditData
	{
		DateTime Date { get; }

		/// <summary>The Roadsoft user.</summary>
		string RSUserName { get; }

		/// <summary>The Windows user.</summary>
		string UserName { get; }
	}
}
