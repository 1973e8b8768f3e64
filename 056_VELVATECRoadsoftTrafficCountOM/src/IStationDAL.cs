/*
 * Station data access: GetStation returns a DataTable for an ID, while Save and Delete persist or
 * remove a station.
 */
using System.Data;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;

namespace VELVATEC.Roadsoft.TrafficCount.OM
{
    public  interface IStationDAL : IDAL
    {
        DataTable GetStation(int id);
        void Save(Station station);
        void Delete(int stationID);
    }
}
