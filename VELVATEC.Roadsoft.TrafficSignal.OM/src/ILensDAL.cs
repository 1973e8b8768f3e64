using System.Data;

namespace VELVATEC.Roadsoft.TrafficSignal.OM
{
    /// <summary>
    /// Data access of the lenses of a signal.
    /// </summary>
    public interface ILensDAL
    {
        DataTable GetLens(int lensID, int signalID);

        DataTable GetLensList(int signalID);

        void Save(Lens lens);

        void Delete(int id);

        void DeleteBySignal(int signalid);
    }
}
