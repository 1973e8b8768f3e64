using System.Data;

namespace VELVATEC.Roadsoft.TrafficSignal.OM
{
    /// <summary>
    /// Data access of the inspections of a signal location.
    /// </summary>
    public interface IInspectionDAL
    {
        DataTable GetInspection(int inspectionID);

        DataTable GetInspectionList(int locationID);

        void Save(Inspection inspection);

        void Delete(int id);
    }
}
