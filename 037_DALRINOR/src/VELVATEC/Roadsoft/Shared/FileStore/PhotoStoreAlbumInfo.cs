namespace VELVATEC.Roadsoft.Shared.FileStore
{
	/// <summary>
	/// One album of the photo store (a row of PS_PhotoStoreAlbums), as the album lists show it.
	/// CreateNewInfo is the entry of the lists that stands for an album still to be created.
	/// </summary>
	public class PhotoStoreAlbumInfo
	{
		/// <summary>The entry that stands for a new album; it has no ID yet.</summary>
		public static readonly PhotoStoreAlbumInfo CreateNewInfo = new PhotoStoreAlbumInfo(0, "New Album...");

		public PhotoStoreAlbumInfo(int id, string name)
		{
			ID = id;
			Name = name;
		}

		/// <summary>The ID of the album (PS_PhotoStoreAlbums.ID, PS_PhotoStore.AlbumID).</summary>
		public int ID { get; }

		public string Name { get; }

		public override string ToString() => Name;
	}
}
