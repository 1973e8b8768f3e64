using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Culvert.OM.PCL
{
    /// <summary>
    /// Groups the data access objects of every culvert entity behind one connection provider.
    /// </summary>
    public interface ICulvertOMDataAccessLayer : IDAL
    {
        ICulvertDAL Culvert { get; }
        ICulvertDefaultDAL CulvertDefault { get; }
        ICulvertLocationDAL CulvertLocation { get; }
        IInspectionDAL Inspection { get; }
        IMaintenanceDAL Maintenance { get; }
        IRatingDAL Rating { get; }
        IStreamCrossingSurveyDAL StreamCrossingSurvey { get; }
        IStreamCrossingErosionDAL StreamCrossingErosion { get; }
        IStreamCrossingSpanDAL StreamCrossingSpan { get; }
        IWaterwayDAL Waterway { get; }
        IWorkOrderDAL WorkOrder { get; }
    }
}
