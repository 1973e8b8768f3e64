/*
 * Data access for summary counts that also serves as the asset-activity data access for
 * StationSummaryCount: fetch one count or all of a station's counts, then save, create or delete.
 */
using System.ComponentModel;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;
using DALRINOR.Entity.Core;

namespace VELVATEC.Roadsoft.TrafficCount.OM
{
    public interface IStationSummaryCountDAL: IDAL, IAssetActivityDAL<StationSummaryCount>
    {
         StationSummaryCount GetSummaryCount(int stationID, int stationCountID );
         BindingList<StationSummaryCount> GetStationSummaryCountByStation(int stationID);
         void Save(StationSummaryCount stationSummaryCount);
         /// <summary>
         /// A count is addressed by both station ID and count ID, the same pair GetSummaryCount
         /// takes.
         /// </summary>
         void Delete(int stationID, int countID);
        void Create(StationSummaryCount summaryCount);
    }
}
