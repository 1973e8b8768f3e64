using System;
using System.Collections.Generic;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Shared.FileStore
{
    /// <summary>
    /// The albums of the photo store (rows of PS_PhotoStoreAlbums).
    /// </summary>
    public partial class PhotoStoreAlbum
    {
        /// <summary>
        /// The albums of the photo store. Lost: which column of PS_PhotoStoreAlbums holds an album's name no file tells.
        /// </summary>
        public static IEnumerable<PhotoStoreAlbumInfo> GetAlbumInfos(IDBConnectionProvider connectionProvider)
        {
            throw new NotSupportedException("PhotoStoreAlbum.GetAlbumInfos is lost: the photo store's album table is not known.");
        }
    }
}
