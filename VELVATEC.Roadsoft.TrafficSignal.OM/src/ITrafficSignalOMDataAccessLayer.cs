using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.TrafficSignal.OM
{
    /// <summary>
    /// Groups the data access of every traffic signal entity behind one connection provider.
    /// </summary>
    public interface ITrafficSignalOMDataAccessLayer : IDAL
    {
        ICrewListDAL CrewList { get; }
        IDeviceCategoryDAL DeviceCategory { get; }
        IDirectionFacesDAL DirectionFaces { get; }
        IInspectionDAL Inspection { get; }
        ILensDAL Lens { get; }
        IParticipationDAL Participation { get; }
        ISignalDAL Signal { get; }
        ISignalDefaultDAL SignalDefault { get; }
        ISignalLocationDAL SignalLocation { get; }
        IWorkOrderDAL WorkOrder { get; }
        IWorkOrderAssetDAL WorkOrderAsset { get; }
    }
}
