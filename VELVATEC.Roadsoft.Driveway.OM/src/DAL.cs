using System.Diagnostics;

namespace VELVATEC.Roadsoft.Driveway.OM
{
    /// <summary>
    /// Holds the driveway data access layer the module hands in; the models read their DALs from
    /// here, so OMDAL must be set before any driveway loads or saves.
    /// </summary>
    public static class DAL
    {
        private static IDrivewayOMDataAccessLayer _DrivewayOMDAL;

        public static IDrivewayOMDataAccessLayer OMDAL { [DebuggerStepThrough] get { return _DrivewayOMDAL; } [DebuggerStepThrough] set { if (_DrivewayOMDAL != value) { _DrivewayOMDAL = value; } } }
    }
}
