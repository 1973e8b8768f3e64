using System.Data;

namespace VELVATEC.Roadsoft.TrafficSignal.OM
{
    /// <summary>
    /// Data access of the direction faces of a signal.
    /// </summary>
    public interface IDirectionFacesDAL
    {
        DataTable GetDirectionFaces(int facesID, int signalID);

        DataTable GetDirectionFacesList(int signalID);

        void Save(DirectionFaces faces);

        void Delete(int id);
    }
}
