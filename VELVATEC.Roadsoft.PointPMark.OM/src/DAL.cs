using System.Diagnostics;

namespace VELVATEC.Roadsoft.PointPMark.OM
{
    /// <summary>
    /// Holds the point marking data access layer the module hands in; the models read their
    /// connection provider and DALs from here, so OMDAL must be set before any model loads.
    /// </summary>
    public static class DAL
    {
        private static IPointMarkOMDataAccessLayer _PointMarkOMDAL;

        public static IPointMarkOMDataAccessLayer OMDAL { [DebuggerStepThrough] get { return _PointMarkOMDAL; } [DebuggerStepThrough] set { if (_PointMarkOMDAL != value) { _PointMarkOMDAL = value; } } }
    }
}
