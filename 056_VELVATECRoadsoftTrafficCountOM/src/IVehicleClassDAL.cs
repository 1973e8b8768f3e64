/*
 * Data access that returns the vehicle classes of one station, looked up by station ID, as a
 * DataTable.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;
using System.Data;

namespace VELVATEC.Roadsoft.TrafficCount.OM
{
   public interface IVehicleClassDAL : IDAL
    {
       DataTable GetVehicleClassByStation(int id);
    }
}
