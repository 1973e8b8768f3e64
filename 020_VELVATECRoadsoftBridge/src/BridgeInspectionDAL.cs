/*
 * Reads every inspection row for one structure number from the bridge inspections table, newest
 * inspection date first, through a parameterized inline query on the constructor's connection
 * provider.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DALUtils;
using System.Data;
using VELVATEC.Roadsoft.Bridge.OM;

namespace VELVATEC.Roadsoft.Bridge
{
  public class BridgeInspectionDAL : DALBase, IBridgeInspectionDAL
  {
    public BridgeInspectionDAL(IDBConnectionProvider connectionProvider) : base(connectionProvider) { }
    public DataTable GetBridgeInspectionData(int structureNumber)
    {
      string sql =
        @"SELECT * FROM dbo.Bridge_Inspections
WHERE StructureNumber=@StructureNumber
ORDER BY InspectionDate DESC";
      return DAL.Inline.GetDataTable(ConnectionProvider, sql, "@StructureNumber", structureNumber);
    }
  }
}
