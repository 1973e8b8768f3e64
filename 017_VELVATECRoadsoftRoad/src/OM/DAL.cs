using System.Diagnostics;

namespace VELVATEC.Roadsoft.Road.OM
{
    /// <summary>
    /// Holds the data access layer of the road object model; the module managers and the strategy
    /// forms assign it before any object of this model is loaded.
    /// </summary>
    public static class DAL
    {
        private static IRoadOMDataAccessLayer _RoadOMDAL;
        public static IRoadOMDataAccessLayer OMDAL { [DebuggerStepThrough] get { return _RoadOMDAL; } [DebuggerStepThrough] set { if (_RoadOMDAL != value) { _RoadOMDAL = value; } } }
    }
}
