/*
 * Reads and writes single crash records through stored procedures. GetCrash returns what
 * CRASH_GetCrash yields for one crash ID as a DataTable, and Save sends a crash object's editable
 * fields to CRASH_UpdateEditable. Both calls go through DALUtils.Procs with the connection
 * provider that the constructor passes to DALBase.
 */
using System.Data;
using System.Data.SqlTypes;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using VELVATEC.Roadsoft.Crash.OM;
using VELVATEC.Roadsoft.Shared.Utils;
using VELVATEC.Roadsoft.Shared.PCL;
using VELVATEC.Common.DB;

namespace VELVATEC.Roadsoft.Crash
{
    public class CrashDAL : DALBase, ICrashDAL
    {
        public CrashDAL(IDBConnectionProvider connectionProvider) : base(connectionProvider) { }

        public DataTable GetCrash(int crashID)
        {
            return DALUtils.Procs.GetDataTable(ConnectionProvider, true, "CRASH_GetCrash",
                "@CrashID", crashID);
        }

        public void Save(OM.Crash crash)
        {
            // update the Editable fields in the Crash table
            DALUtils.Procs.ExecuteNonQuery(ConnectionProvider, false, "CRASH_UpdateEditable"
                , "@ID", crash.ID
                , "@AreaCode", crash.AreaCode
                , "@AreaType", crash.AreaType
                , "@RouteClass", crash.RouteClass
                , "@RouteNo", crash.RouteNo
                , "@Trunkline", crash.Trunkline
                , "@CrashType", crash.CrashType
                , "@Bicycle", crash.Bicycle
                , "@Animal", crash.Animal
                , "@EmergVeh", crash.EmergVeh
                , "@FarmEquip", crash.FarmEquip
                , "@MotorCycle", crash.MotorCycl
                , "@OffRdVeh", crash.OffRdVeh
                , "@Pedestrian", crash.Pedstrian
                , "@SchoolBus", crash.SchoolBus
                , "@Snwmobile", crash.Snwmobile
                , "@Train", crash.Train
                , "@TruckBus", crash.TruckBus
                , "@SurfCond", crash.SurfCond
                , "@Weather", crash.Weather
                , "@Lighting", crash.Lighting
                , "@TrfCtlDev", crash.TrfCtrlDev
                , "@WhereOnRoad", crash.WhereOnRoad
                , "@SpdLmtPosted", crash.SpdLmtPosted
                , "@SpeedLimit", crash.SpeedLimit
                , "@WorkZoneAct", crash.WorkZoneAct
                , "@WorkZoneType", crash.WorkZoneType
                , "@WorkZoneLoc", crash.WorkZoneLoc
                , "@V1Dir", crash.V1Directn.ToSafeString()
                , "@V2Dir", crash.V2Directn.ToSafeString()
                , "@V3Dir", crash.V3Directn.ToSafeString()
                );
        }
    }
}
