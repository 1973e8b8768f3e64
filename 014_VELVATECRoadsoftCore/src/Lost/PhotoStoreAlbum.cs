using System;
using System.Collections.Generic;
using System.Data;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DALUtils;

namespace VELVATEC.Roadsoft.Shared.FileStore
{
    /// <summary>
    /// The albums of the photo store (rows of PS_PhotoStoreAlbums).
    /// </summary>
    public partial class PhotoStoreAlbum
    {
        /// <summary>
        /// The albums of the photo store, by name. The album's name is PS_PhotoStoreAlbums.Name (name chosen: no
        /// file shows the column).
        /// </summary>
        public static IEnumerable<PhotoStoreAlbumInfo> GetAlbumInfos(IDBConnectionProvider connectionProvider)
        {
            List<PhotoStoreAlbumInfo> albums = new List<PhotoStoreAlbumInfo>();
            using (DataTable tbl = Inline.GetDataTable(connectionProvider, "SELECT ID, Name FROM dbo.PS_PhotoStoreAlbums ORDER BY Name"))
            {
                foreach (DataRow row in tbl.Rows)
                    albums.Add(new PhotoStoreAlbumInfo(Convert.ToInt32(row["ID"]), Convert.ToString(row["Name"])));
            }
            return albums;
        }

        /// <summary>
        /// Adds the album <paramref name="name"/> to PS_PhotoStoreAlbums and hands back its entry.
        /// </summary>
        public static PhotoStoreAlbumInfo CreateAlbum(IDBConnectionProvider connectionProvider, string name)
        {
            object id = Inline.GetScalar(connectionProvider,
                "INSERT INTO dbo.PS_PhotoStoreAlbums (Name) VALUES (@Name); SELECT CAST(SCOPE_IDENTITY() AS int)", "@Name", name);
            return new PhotoStoreAlbumInfo(Convert.ToInt32(id), name);
        }
    }
}
