using System.Diagnostics;

namespace VELVATEC.Roadsoft.Culvert.OM.PCL
{
    /// <summary>
    /// Holds the culvert data access layer the module hands in; the models and lookups read their
    /// connection provider from here, so OMDAL must be set before any of them is built.
    /// </summary>
    public static class DAL
    {
        private static ICulvertOMDataAccessLayer _CulvertOMDAL;

        public static ICulvertOMDataAccessLayer OMDAL { [DebuggerStepThrough] get { return _CulvertOMDAL; } [DebuggerStepThrough] set { if (_CulvertOMDAL != value) { _CulvertOMDAL = value; } } }
    }
}
