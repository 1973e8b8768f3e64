/*
 * Bundles the crash, location and weight data accessors under one IDAL interface.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;

namespace VELVATEC.Roadsoft.Crash.OM {
  public interface ICrashOMDataAccessLayer : IDAL {
    ICrashDAL Crash { get; }
    ICrashLocationDAL CrashLocation { get; }
    IWeightDAL Weight { get; }
  }
}
