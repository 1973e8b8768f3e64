using System;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.TrafficCount
{
    /// <summary>
    /// The import of a station-format file that the import counts form starts. Its code is in no file.
    /// </summary>
    public class ImportStationData
    {
        /// <summary>Lost: no file holds how a station-format file is read and imported.</summary>
        public bool ProcessIncomingFile(string incomingFile, ViewManager viewManager, string fwVersion, bool headerChecked,
            out bool showBadFmtMsg, out int totalBadRows, out int totalCountsAdded)
        {
            throw new NotSupportedException("ImportStationData.ProcessIncomingFile is lost: no file holds the station-format import.");
        }
    }
}
