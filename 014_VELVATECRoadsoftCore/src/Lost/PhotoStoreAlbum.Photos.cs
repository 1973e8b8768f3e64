using System.Collections.Generic;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Shared.FileStore
{
    /// <summary>
    /// An album of the photo store and its photos (enumerating the album enumerates Photos).
    /// </summary>
    public partial class PhotoStoreAlbum : IEnumerable<IPhotoStoreFile>
    {
        private readonly List<IPhotoStoreFile> _Photos = new List<IPhotoStoreFile>();

        private PhotoStoreAlbum(IDBConnectionProvider connectionProvider, int id)
        {
            ConnectionProvider = connectionProvider;
            ID = id;
        }

        public IDBConnectionProvider ConnectionProvider { get; private set; }

        /// <summary>The ID of the album (PS_PhotoStoreAlbums.ID, PS_PhotoStore.AlbumID).</summary>
        public int ID { get; private set; }

        /// <summary>The photos of the album, as its manager puts them in.</summary>
        public IList<IPhotoStoreFile> Photos
        {
            get { return _Photos; }
        }

        public IEnumerator<IPhotoStoreFile> GetEnumerator()
        {
            return _Photos.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// The album <paramref name="albumID"/> with its photos, as <paramref name="manager"/> reads them.
        /// </summary>
        public static PhotoStoreAlbum GetAlbum(IDBConnectionProvider connectionProvider, PhotoStoreManager manager, int albumID)
        {
            PhotoStoreAlbum album = new PhotoStoreAlbum(connectionProvider, albumID);
            manager.PopulateAlbum(album);
            return album;
        }

        /// <summary>
        /// The album that <paramref name="albumInfo"/> names, with its photos, as <paramref name="manager"/> reads them.
        /// </summary>
        public static PhotoStoreAlbum GetAlbum(IDBConnectionProvider connectionProvider, PhotoStoreManager manager, PhotoStoreAlbumInfo albumInfo)
        {
            if (albumInfo == null)
                throw new System.ArgumentNullException("albumInfo");
            return GetAlbum(connectionProvider, manager, albumInfo.ID);
        }
    }
}
