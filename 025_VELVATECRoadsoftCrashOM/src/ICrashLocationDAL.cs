using System.Data;
using DALRINOR.Common.PCL;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;

namespace VELVATEC.Roadsoft.Crash.OM {
  /// <summary>
  /// Location lookups return DataTables so results can be exported or bound without mapping to
  /// objects.
  /// </summary>
  public interface ICrashLocationDAL : IDAL {
    /// <summary>
    /// Return a table with one line of location data for the crash.
    /// </summary>
    /// <param name="crashID"></param>
    /// <returns></returns>
    DataTable GetCrashLocation(int crashID);

    /// <summary>
    /// Get a table of vehicle crash locations on a particular Highway PR, suitable for 
    /// exporting crash locations.
    /// </summary>
    /// <param name="prno"></param>
    /// <param name="includeAnimalCrashes">true if the user wants to save animal crashes as well, else false</param>
    DataTable GetCrashLocationsOnPR(int prno, bool includeAnimalCrashes);
  }
}
