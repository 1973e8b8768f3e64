using System.Data;

namespace VELVATEC.Roadsoft.TrafficSignal.OM
{
    /// <summary>
    /// Data access of the signal locations and their network.
    /// </summary>
    public interface ISignalLocationDAL
    {
        DataTable GetSignalLocationsOnPR(int prno);

        DataTable GetSignalLocation(int locationID);

        DataTable GetNetwork(int LocationID);

        void DeleteNetwork(int CommCabPRNo, decimal CommCabMP);

        void UpdateNetwork(int LocationID, int PRNo, decimal MP, byte dir);
    }
}
