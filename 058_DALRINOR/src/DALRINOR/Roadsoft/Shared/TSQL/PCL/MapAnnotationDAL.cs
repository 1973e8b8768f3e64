/*
 * Reads and writes map annotations in dbo.MapAnnotation, each paired by ID with a feature row in
 * RSUser.TTK_MapAnnotation_FEA, and manages tags through the MapAnnotation_zlk_Tag lookup and the
 * MapAnnotation_Tags link table. The list methods return MapAnnotation objects built from the ID
 * alone, while GetMapAnnotation and GetTags hand back raw DataTables with the full columns.
 * Deleting an annotation or a tag removes link rows first, then the row they point to. Nothing is
 * cached; every call goes straight to the database.
 */
using DALRINOR.Common.DB.PCL;
using DALUtils = DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using System.Collections.Generic;
using System.Data;
using DALRINOR.Common.Extensions.PCL;

namespace DALRINOR.Roadsoft.Shared.TSQL.PCL
{
  public class MapAnnotationDAL: DALBase, IMapAnnotationDAL
  {
    // --- Map Annotation ---
    public const string _RETRIEVELIST = "SELECT ID FROM RSUser.TTK_MapAnnotation_FEA; ";
    /// <summary>
    /// Maps a feature UID back to its annotation ID; RetrieveListFromDT runs it once per input row.
    /// </summary>
    public const string _RETRIEVE_IDFROMUID = "SELECT ID FROM RSUser.TTK_MapAnnotation_FEA WHERE UID=@UID; ";
    /// <summary>
    /// The inner join drops annotations that have no feature row, so such an ID yields an empty
    /// table.
    /// </summary>
    public const string _RETRIEVE =
      @"SELECT m.ID,m.PRNo,m.MP,m.RoadName,m.FWSegID,m.CreatedBy,m.CreatedDate,m.Notes,m.Title,m.Latitude,m.Longitude,f.UID
                                        FROM dbo.MapAnnotation m
                                          INNER JOIN RSUser.TTK_MapAnnotation_FEA f ON m.ID=f.ID
                                        WHERE m.ID=@ID
                                        ORDER BY CreatedDate; ";
    public const string _RETRIEVEALL =
      @"SELECT m.ID,m.PRNo,m.RoadName,m.CreatedBy,m.CreatedDate,m.Notes,f.UID
                                        FROM dbo.MapAnnotation m
                                          INNER JOIN RSUser.TTK_MapAnnotation_FEA f ON m.ID=f.ID
                                        ORDER BY CreatedDate; ";
    /// <summary>
    /// SCOPE_IDENTITY returns the identity created by this batch's insert, giving the new
    /// annotation ID in the same round trip.
    /// </summary>
    private const string _INSERT =
      @"INSERT INTO dbo.MapAnnotation (PRNo,MP,RoadName,FWSegID,CreatedBy,CreatedDate,Notes,Title,Latitude,Longitude)
                                                   VALUES (@PRNo,@MP,@RoadName,@FWSegID,@CreatedBy,@CreatedDate,@Notes,@Title,@Latitude,@Longitude);
                                                SELECT SCOPE_IDENTITY() AS [ID]";
    private const string _UPDATE =
      @"UPDATE dbo.MapAnnotation SET PRNo=@PRNo,MP=@MP,RoadName=@RoadName,FWSegID=@FWSegID,CreatedBy=@CreatedBy,CreatedDate=@CreatedDate,
                                          Notes=@Notes,Title=@Title,Latitude=@Latitude,Longitude=@Longitude 
                                       WHERE ID=@ID;";

    // --- Tag   ---
    //Lookup=MapAnnotation_zlk_Tag
    //Join=MapAnnotation_Tags, Columns=TagID, AnnoID
    public const string _TAG_RETRIEVE_LIST = "SELECT ID FROM RSUser.TTK_MapAnnotation_FEA; ";
    public const string _TAG_RETRIEVE_ID_FROM_UID = "SELECT ID FROM RSUser.TTK_MapAnnotation_FEA WHERE UID=@UID; ";
    public const string _TAG_RETRIEVE =
      @"SELECT tagTable.[Code], tagTable.[Description]
                                        FROM [dbo].[MapAnnotation_zlk_Tag] tagTable
                                          INNER JOIN [dbo].[MapAnnotation_Tags] joinTable ON tagTable.[Code]=joinTable.[TagID]
                                        WHERE joinTable.[AnnoID]=@AnnoID";
    public const string _TAG_RETRIEVE_ALL =
      @"SELECT m.ID,m.PRNo,m.RoadName,m.CreatedBy,m.CreatedDate,m.Notes,f.UID
                                        FROM dbo.MapAnnotation m
                                          INNER JOIN RSUser.TTK_MapAnnotation_FEA f ON m.ID=f.ID
                                        ORDER BY CreatedDate; ";
    private const string _TAG_INSERT =
      @"INSERT INTO [dbo].[MapAnnotation_zlk_Tag] ([Description]) VALUES (@Description); SELECT SCOPE_IDENTITY() AS [ID];";
    private const string _TAG_UPDATE_ADD =
      @"INSERT INTO [dbo].[MapAnnotation_Tags] ([TagID], [AnnoID]) VALUES (@TagID, @AnnoID);";
    private const string _TAG_UPDATE_REMOVE =
      @"DELETE FROM [dbo].[MapAnnotation_Tags] WHERE [TagID] = @TagID AND [AnnoID] = @AnnoID;";
    /// <summary>
    /// Link rows are deleted first so no MapAnnotation_Tags row is left pointing at a removed
    /// lookup code.
    /// </summary>
    private const string _TAG_DELETE = @"DELETE FROM [dbo].[MapAnnotation_Tags] WHERE [TagID] = @TagID;
                                           DELETE FROM [dbo].[MapAnnotation_zlk_Tag] WHERE [Code] = @TagID";




    public MapAnnotationDAL(IDBConnectionProvider connectionProvider) : base(connectionProvider) { }

    #region Private Methods
    private List<MapAnnotation> PopulateList(DataTable table)
    {
      List<MapAnnotation> list = new List<MapAnnotation>();
      foreach (DataRow row in table.Rows)
      {
        MapAnnotation mapAnnotation = PopulateMapAnnotation(row);
        list.Add(mapAnnotation);
      }
      return list;
    }

    /// <summary>
    /// Only ID is read and other columns are ignored, so every list built through here carries IDs
    /// alone.
    /// </summary>
    private MapAnnotation PopulateMapAnnotation(DataRow row)
    {
      MapAnnotation mapAnnotation = new MapAnnotation(int.Parse(row["ID"].ToSafeString()));
      return mapAnnotation;
    }
    #endregion//Private Methods


    public MapAnnotation Insert(MapAnnotation mapAnnotation)
    {
      // SCOPE_IDENTITY comes back as a decimal, so the ID is read through its text, e.g. 42 gives
      // "42" and then 42. CreatedDate is sent as text to whole seconds, dropping any fraction.
      int newID = int.Parse(DALUtils.Inline.GetScalar(ConnectionProvider, _INSERT,
         "@PRNo", mapAnnotation.PRNo,
        "@MP", mapAnnotation.MP,
        "@RoadName", mapAnnotation.RoadName,
        "@FWSegID", mapAnnotation.FWSegID,
        "@CreatedBy", mapAnnotation.CreatedBy,
        "@CreatedDate", string.Format("{0:yyyy-MM-dd HH:mm:ss}", mapAnnotation.CreatedDate),
        "@Notes", mapAnnotation.Notes,
        "@Title", mapAnnotation.Title,
        "@Latitude", mapAnnotation.Latitude,
         "@Longitude", mapAnnotation.Longitude
        ).ToString());
      // Each tag in the caller's list gets one link row to the new ID, sent as separate statements
      // after the insert.
      foreach (TagLookupValue tag in mapAnnotation.Tags)
      {
        DALUtils.Inline.ExecuteNonQuery(ConnectionProvider, _TAG_UPDATE_ADD,
            "@TagID", tag.ID, "@AnnoID", newID);
      }
      // The returned object holds only the new ID; the caller's annotation object is not given it.
      return new MapAnnotation(newID);
    }

    /// <summary>
    /// Returns a lookup value holding the new Code from SCOPE_IDENTITY and the description as
    /// passed.
    /// </summary>
    public TagLookupValue InsertTag(string description)
    {
      return new TagLookupValue(int.Parse(DALUtils.Inline.GetScalar(ConnectionProvider, _TAG_INSERT,
          "@Description", description).ToString()), description);
    }

    /// <summary>
    /// Gets the MapAnnotation Data from the database
    /// </summary>
    /// <param name="mapAnnotationID">MapAnnotation_ID</param>
    /// <returns>DataTable</returns>
    public DataTable GetMapAnnotation(int mapAnnotationID)
    {
      // The method does not dispose the DataTable it returns; that is left to the caller.
      return DALUtils.Inline.GetDataTable(ConnectionProvider, _RETRIEVE, "@ID", mapAnnotationID);
    }

    public DataTable GetTags(int mapAnnotationID)
    {
      // Lists Code and Description of every tag linked to the annotation; an annotation with no
      // tags gives an empty table.
      return DALUtils.Inline.GetDataTable(ConnectionProvider, _TAG_RETRIEVE, "@AnnoID", mapAnnotationID);
    }

    /// <summary>
    /// Gets the MapAnnotation List from the database
    /// </summary>
    /// <returns>List of MapAnnotations</returns>
    public List<MapAnnotation> RetrieveList()
    {
      // The query has no ORDER BY, so the list order is up to the server.
      DataTable mapAnnotation = DALUtils.Inline.GetDataTable(ConnectionProvider, _RETRIEVELIST);
      return PopulateList(mapAnnotation);
    }

    /// <summary>
    /// Expects a UID column holding integers; each row costs one query, and rows whose UID matches
    /// no feature row are skipped without notice.
    /// </summary>
    public List<MapAnnotation> RetrieveListFromDT(DataTable table)
    {
      List<MapAnnotation> list = new List<MapAnnotation>();
      foreach (DataRow row in table.Rows)
      {
        int uid = int.Parse(row["UID"].ToSafeString());
        DataTable table2 = DALUtils.Inline.GetDataTable(ConnectionProvider, _RETRIEVE_IDFROMUID, "@UID", uid);
        if (table2.Rows.Count > 0)
        {
          DataRow row2 = table2.Rows[0];
          MapAnnotation mapAnnotation = PopulateMapAnnotation(row2);
          list.Add(mapAnnotation);
        }
      }
      return list;
    }

    public List<MapAnnotation> RetrieveFullMapListFromDT()
    {
      List<MapAnnotation> list = new List<MapAnnotation>();
      // Rows come ordered by CreatedDate, so the list runs oldest first, though only the IDs are
      // kept.
      DataTable table = DALUtils.Inline.GetDataTable(ConnectionProvider, _RETRIEVEALL);
      foreach (DataRow row in table.Rows)
      {
        MapAnnotation mapAnnotation = PopulateMapAnnotation(row);
        list.Add(mapAnnotation);
      }
      return list;
    }

    /// <summary>
    /// Overwrites every column, CreatedBy and CreatedDate included, from the object; tags are not
    /// touched here and change only through UpdateTagAdd and UpdateTagRemove. Unlike Insert,
    /// CreatedDate is passed as the DateTime value rather than formatted text.
    /// </summary>
    public void Update(MapAnnotation mapAnnotation)
    {
      DALUtils.Inline.ExecuteNonQuery(ConnectionProvider, _UPDATE,
        "@ID", mapAnnotation.ID,
        "@PRNo", mapAnnotation.PRNo,
        "@RoadName", mapAnnotation.RoadName,
        "@MP", mapAnnotation.MP,
        "@FWSegID", mapAnnotation.FWSegID,
        "@CreatedBy", mapAnnotation.CreatedBy,
        "@CreatedDate", mapAnnotation.CreatedDate,
        "@Notes", mapAnnotation.Notes,
        "@Title", mapAnnotation.Title,
        "@Latitude", mapAnnotation.Latitude,
        "@Longitude", mapAnnotation.Longitude
        );
    }

    /// <summary>
    /// Adds one link between an existing tag and an annotation, so both must already have their
    /// database IDs.
    /// </summary>
    public void UpdateTagAdd(MapAnnotation mapAnnotation, TagLookupValue tag)
    {
      DALUtils.Inline.ExecuteNonQuery(ConnectionProvider, _TAG_UPDATE_ADD,
         "@TagID", tag.ID, "@AnnoID", mapAnnotation.ID);
    }

    /// <summary>
    /// Deletes only the link for this pair; the tag's lookup row stays, and a pair with no link
    /// changes nothing.
    /// </summary>
    public void UpdateTagRemove(MapAnnotation mapAnnotation, TagLookupValue tag)
    {
      DALUtils.Inline.ExecuteNonQuery(ConnectionProvider, _TAG_UPDATE_REMOVE,
        "@TagID", tag.ID, "@AnnoID", mapAnnotation.ID);
    }

    #region Delete Members
    /// <summary>
    /// Link rows are removed for each tag in the object's Tags list, then the annotation row
    /// itself; the feature row in TTK_MapAnnotation_FEA is not touched here.
    /// </summary>
    public void Delete(MapAnnotation mapAnnotation)
    {
      foreach (TagLookupValue tag in mapAnnotation.Tags)
      {
        DALUtils.Inline.ExecuteNonQuery(ConnectionProvider, _TAG_UPDATE_REMOVE, "@TagID", tag.ID, "@AnnoID", mapAnnotation.ID);
      }
      DALUtils.Inline.ExecuteNonQuery(ConnectionProvider, "DELETE FROM dbo.MapAnnotation WHERE ID=@ID;", "@ID", mapAnnotation.ID);
    }

    /// <summary>
    /// Removes the tag from every annotation and then from the lookup table, in one batch.
    /// </summary>
    public void DeleteTag(TagLookupValue tag)
    {
      DALUtils.Inline.ExecuteNonQuery(ConnectionProvider, _TAG_DELETE, "@TagID", tag.ID);
    }
    #endregion
  }
}
