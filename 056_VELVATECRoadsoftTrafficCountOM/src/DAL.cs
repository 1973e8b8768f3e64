/*
 * Holds the one data access object that the traffic count models read through, set from outside.
 * The hour, interval and lane-of-travel lookups read DAL.OMDAL.ConnectionProvider in their
 * constructors, so OMDAL must be set before any of them is built, or that access throws
 * NullReferenceException.
 */
using DALRINOR.Common.DB.PCL;
using System.Diagnostics;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.TrafficCount.OM
{
    public static class DAL
    {
        private static ITrafficCountOMDataAccessLayer _TCountOMDAL;
        /// <summary>
        /// Returns null until first set; the setter assigns only when the new value differs from
        /// the held one.
        /// </summary>
        public static ITrafficCountOMDataAccessLayer OMDAL { [DebuggerStepThrough] get { return _TCountOMDAL; } [DebuggerStepThrough] set { if (_TCountOMDAL != value) { _TCountOMDAL = value; } } }

        /// <summary>The connection, station ADT and summary count access of OMDAL, as the models read them.</summary>
        public static IDBConnectionProvider ConnectionProvider => OMDAL.ConnectionProvider;
        public static IStationADTDAL StationADTDAL => OMDAL.StationADTDAL;
        public static IStationSummaryCountDAL StationSummaryCountDAL => OMDAL.StationSummaryCountDAL;
    }
}
