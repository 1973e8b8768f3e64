using System.Data;

namespace VELVATEC.Roadsoft.TrafficSignal.OM
{
    /// <summary>
    /// Data access of the signals.
    /// </summary>
    public interface ISignalDAL
    {
        void DeleteLocation(int locationID);

        /// <summary>
        /// Returns the number of signals left at the location after the delete.
        /// </summary>
        int DeleteSignal(int signalID);

        DataTable GetTrafficSignal(int signalID);

        /// <summary>
        /// Both counts take a signal ID, not a pole or span ID.
        /// </summary>
        int GetSignalCountOnPole(int signalID);

        int GetSignalCountOnSpan(int signalID);

        void Save(Signal signal);
    }
}
