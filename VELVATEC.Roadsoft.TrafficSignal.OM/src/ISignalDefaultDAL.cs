using System;
using System.Data;

namespace VELVATEC.Roadsoft.TrafficSignal.OM
{
    /// <summary>
    /// Data access of the defaults of a new signal, per device.
    /// </summary>
    public interface ISignalDefaultDAL
    {
        DataTable GetSignalDefault(Int16 deviceID);

        void Delete(Int16 deviceID);

        void Save(SignalDefault signalDefault);

        void UpdateDirFaces(SignalDefault signalDefault);

        void UpdateLens(SignalDefault signalDefault);
    }
}
