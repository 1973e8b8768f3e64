using System.Diagnostics;

namespace VELVATEC.Roadsoft.TrafficSignal.OM
{
    public static class DAL
    {
        private static ITrafficSignalOMDataAccessLayer _TrafficSignalOMDAL;

        /// <summary>
        /// The module's data access layer; the module manager sets it when the module starts.
        /// </summary>
        public static ITrafficSignalOMDataAccessLayer OMDAL { [DebuggerStepThrough] get { return _TrafficSignalOMDAL; } [DebuggerStepThrough] set { if (_TrafficSignalOMDAL != value) { _TrafficSignalOMDAL = value; } } }
    }
}
