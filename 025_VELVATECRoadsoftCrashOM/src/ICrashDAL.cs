using System.Data;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;

namespace VELVATEC.Roadsoft.Crash.OM {
  /// <summary>
  /// Crash loading and saving, with loads returned as a raw DataTable rather than a Crash object.
  /// </summary>
  public interface ICrashDAL : IDAL {
    /// <summary>
    /// Return the crash table data for a crash.
    /// </summary>
    /// <param name="id"></param>
    DataTable GetCrash(int id);

    /// <summary>
    /// Save a record to the database.
    /// </summary>
    /// <param name="crash"></param>
    void Save(Crash crash);
  }
}
