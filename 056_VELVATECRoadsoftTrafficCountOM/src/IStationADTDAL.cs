/*
 * Data-access contract for StationADT records: fetch a station's latest ADTData or StationADT by
 * ID, save, or create one.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;

namespace VELVATEC.Roadsoft.TrafficCount.OM
{
   public interface IStationADTDAL :  IDAL 
    {
        StationADT.ADTData GetLatestDate(int stationID);
        StationADT GetLatestADT(int stationID);
        void Save(StationADT stationADT);
        void Create(StationADT stationADT);
    }
}
