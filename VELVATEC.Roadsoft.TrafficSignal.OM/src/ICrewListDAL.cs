using System.Data;

namespace VELVATEC.Roadsoft.TrafficSignal.OM
{
    /// <summary>
    /// Data access of the inspection crews.
    /// </summary>
    public interface ICrewListDAL
    {
        DataTable GetInspectionCrewByMaxDate();
    }
}
