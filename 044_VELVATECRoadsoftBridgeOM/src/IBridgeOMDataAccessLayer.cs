using System.Data;
using System.Data.SqlClient;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;

namespace VELVATEC.Roadsoft.Bridge.OM
{
    /// <summary>
    /// Data access for the Bridge.OM classes; the program sets an implementation on DAL.OMDAL.
    /// </summary>
    public interface IBridgeOMDataAccessLayer : IDAL
    {
        IBridgeDAL Bridge { get; }
        IBridgeInspectionDAL BridgeInspection { get; }
        IBridgeMaintenanceDAL BridgeMaintenance { get; }
    }

    /// <summary>Reads and writes bridge records.</summary>
    public interface IBridgeDAL : IDAL
    {
        DataRow GetBridgeData(int id);
        DataTable GetSelectedBridgeList(SqlTransaction trans);
        void SaveMemo(Bridge bridge, string memo);
    }

    /// <summary>Reads the inspections of a bridge.</summary>
    public interface IBridgeInspectionDAL : IDAL
    {
        DataTable GetBridgeInspectionData(int structureNumber);
    }

    /// <summary>Reads, saves and deletes the maintenance records of a bridge.</summary>
    public interface IBridgeMaintenanceDAL : IDAL
    {
        void Delete(int id);
        DataTable GetBridgeMaintenanceList(int structureNumber);
        void Save(BridgeMaintenance maintenance);
    }
}
