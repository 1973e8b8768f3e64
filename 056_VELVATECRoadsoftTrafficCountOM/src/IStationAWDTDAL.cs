/*
 * Data-access contract for StationAWDT: look up a station's latest AWDTData or StationAWDT by
 * station ID, and save.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;

namespace VELVATEC.Roadsoft.TrafficCount.OM
{
    public interface IStationAWDTDAL : IDAL
    {
        StationAWDT.AWDTData GetLatestYear(int stationID);
        StationAWDT GetLatestAWDT (int stationID);
        void Save(StationAWDT stationAWDT);
    }
}
