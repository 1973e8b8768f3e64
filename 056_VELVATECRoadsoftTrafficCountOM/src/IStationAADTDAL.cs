/*
 * Declares the data-access contract for StationAADT: fetch a station's latest record or latest
 * year's data, and save.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;

namespace VELVATEC.Roadsoft.TrafficCount.OM
{
    public interface  IStationAADTDAL : IDAL  
    {
        StationAADT GetLatestAADT(int stationID);
        StationAADT.AADTData GetLatestYear(int stationID, StationAADT stationAADT);
        void Save(StationAADT stationAADT);
    }
}
