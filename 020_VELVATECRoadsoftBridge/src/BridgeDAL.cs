using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.Extensions.PCL;
using System.Data;
using System.Data.SqlClient;
using VELVATEC.Roadsoft.Bridge.OM;

namespace VELVATEC.Roadsoft.Bridge
{
  /// <summary>
  /// Implements IBridgeDAL using MS SQL Server database and the Roadsoft application.
  /// </summary>
  public class BridgeDAL : DALBase, IBridgeDAL
  {
    /// <summary>
    /// Instantiates with a connection information object typically provided
    /// by the global user info.
    /// </summary>
    public BridgeDAL(IDBConnectionProvider connectionProvider)
      : base(connectionProvider)
    { }

    /// <summary>
    /// Returns a single row for the bridge with this ID from the stored procedure.
    /// </summary>
    public DataRow GetBridgeData(int id)
    {
      string proc = "dbo.BRIDGE_GetBridgeData";
      return DAL.Procs.GetDataRow(ConnectionProvider, proc, "@ID", id);
    }

    /// <summary>
    /// Gets the bridge data for all bridges using a #foo temporary table
    /// as a filter (inner join).
    /// </summary>
    public DataTable GetSelectedBridgeList(SqlTransaction trans)
    {
      string sql =
@"SELECT shp.UID, b.ID, b.PRNo, b.PTID, b.MP, b.FWSegID, alias.FullName AS RoadName, bd.*, 
	ISNULL(r.FromDesc,'{unknown}') + ' and ' + ISNULL(r.ToDesc,'{unknown}') AS BetweenRoads, ISNULL(bm.Memo,'') AS Memo
	FROM dbo.Bridge b INNER JOIN dbo.Bridge_Data bd ON b.STRU=bd.StructureNumber
		INNER JOIN dbo.Bridge_ROAD_Join_VIEW r ON b.ID=r.BridgeID
      INNER JOIN RSUser.TTK_Bridge_FEA shp ON b.ID=shp.ID
      INNER JOIN #foo t ON shp.UID=t.UID
		LEFT JOIN dbo.ROAD_AliasPR alias ON b.PRNo=alias.PRNo
      LEFT JOIN dbo.Bridge_Memo bm ON bd.StructureNumber=bm.StructureNumber
   ORDER BY alias.Name, alias.FullName, b.PRNo, b.MP DESC";
      // The #foo table exists only for the session, so this must run on the same transaction that
      // created and filled it.
      return DAL.Inline.GetDataTable(trans, sql);
    }

    public void SaveMemo(VELVATEC.Roadsoft.Bridge.OM.Bridge bridge, string memo)
    {
      // Upsert creates or replaces the one memo per structure number; a null memo is sent as a
      // safe string.
      DAL.Procs.ExecuteNonQuery(ConnectionProvider, "dbo.BRIDGE_MemoUpsert",
        "@StructureNumber", bridge.StructureNumber,
        "@Memo", memo.ToSafeString());
      // The object is updated only after the database call, so a failed save leaves bridge.Memo as
      // it was.
      bridge.Memo = memo;
    }
  }
}
