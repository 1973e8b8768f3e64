using System.Data;

namespace VELVATEC.Roadsoft.TrafficSignal.OM
{
    /// <summary>
    /// Data access of the participating agencies of a signal location.
    /// </summary>
    public interface IParticipationDAL
    {
        DataTable GetParticipation(int participationID);

        DataTable GetParticipationList(int locationID);

        void Save(Participation participation);

        void Delete(int id);
    }
}
