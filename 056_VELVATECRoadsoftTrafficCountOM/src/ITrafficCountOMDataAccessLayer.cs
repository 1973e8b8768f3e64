/*
 * Single access point to the traffic count data-access objects, with one property per kind of
 * record, plus an IsMobile flag whose meaning is left to the implementing class.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;

namespace VELVATEC.Roadsoft.TrafficCount.OM
{
    public interface ITrafficCountOMDataAccessLayer: IDAL
    {
        IStationDAL Station { get; }
        IStationAADTDAL StationAADTDAL { get; }
        IStationADTDAL StationADTDAL { get; }
        IStationAWDTDAL StationAWDTDAL { get; }
        IStationDetailCountDAL StationDetailCountDAL { get; }
        IStationSummaryCountDAL StationSummaryCountDAL { get; }
        IVehicleClassDAL VehicleClassDAL { get; }
        bool IsMobile { get; }
    }
}
