/*
 * Deletes, lists and saves bridge maintenance records, each call running one statement or stored
 * procedure on the connection provider given to the constructor. Listing is keyed by structure
 * number, deleting by the row ID, and saving sends every field of one record to a single save
 * procedure.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.Extensions.PCL;
using System.Data;
using VELVATEC.Roadsoft.Bridge.OM;

namespace VELVATEC.Roadsoft.Bridge
{
  public class BridgeMaintenanceDAL : DALBase, IBridgeMaintenanceDAL
  {
    public BridgeMaintenanceDAL(IDBConnectionProvider connectionProvider) : base(connectionProvider) { }

    public void Delete(int id)
    {
      string sql = @"DELETE FROM dbo.Bridge_Maintenance WHERE ID=@ID";
      DAL.Inline.ExecuteNonQuery(ConnectionProvider, sql, "@ID", id);
    }

    public DataTable GetBridgeMaintenanceList(int structureNumber)
    {
      // The inner join to the treatment-type lookup drops any maintenance row whose treatment code
      // has no lookup entry, and the lookup supplies the project class column; rows come newest
      // maintenance date first.
      string sql =
@"SELECT m.ID, m.StructureNumber, m.MaintenanceDate, m.RALLANEXTreatType, zTreat.ProjClassCode AS RALLANEXProjClass, m.Cost,
	m.LifeExpectancy, m.Comment, m.MultiYear, m.ProjectID, m.IsReactionaryProj, m.IsWarrantyProj, m.InternalUse, m.JobNetID, m.EstimatedCost
FROM dbo.Bridge_Maintenance m INNER JOIN dbo.zlkBRIDGE_RALLANEXTreatType zTreat ON m.RALLANEXTreatType=zTreat.Code
WHERE m.StructureNumber=@StructureNumber
ORDER BY m.MaintenanceDate DESC";
      return DAL.Inline.GetDataTable(ConnectionProvider, sql, "@StructureNumber", structureNumber);
    }

    public void Save(BridgeMaintenance maintenance)
    {
      // ProjectID.Trim() is called directly, so a null ProjectID throws before the procedure runs,
      // and RALLANEXTreatType must be non-null because its ID is read; Comment and JobNetID go
      // through ToSafeString instead.
      DAL.Procs.ExecuteNonQuery(ConnectionProvider, "dbo.BRIDGE_MaintenanceSave",
          "@ID", maintenance.ID,
          "@StructureNumber", maintenance.StructureNumber,
          "@MaintenanceDate", maintenance.MaintenanceDate,
          "@RALLANEXTreatType", maintenance.RALLANEXTreatType.ID,
          "@Cost", maintenance.Cost,
          "@LifeExpectancy", maintenance.LifeExpectancy,
          "@Comment", maintenance.Comment.ToSafeString(),
          "@MultiYear", maintenance.MultiYear,
          "@ProjectID", maintenance.ProjectID.Trim(),
          "@IsReactionaryProj", maintenance.IsReactionaryProj,
          "@IsWarrantyProj", maintenance.IsWarrantyProj,
          "@InternalUse", maintenance.InternalUse,
          "@JobNetID", maintenance.JobNetID.ToSafeString(),
          "@EstimatedCost", maintenance.EstimatedCost);
    }
  }
}
