/*
 * Data access for detail counts: loads a station's detail counts for one summary count as a
 * BindingList ready for data binding, and saves one.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;
using System.ComponentModel;

namespace VELVATEC.Roadsoft.TrafficCount.OM
{
    public interface IStationDetailCountDAL : IDAL
    {
         BindingList<StationDetailCount> GetStationCountDetailList(int stationId, int stationCountId);
         void Save(StationDetailCount stationDetailCount);
    }
}
