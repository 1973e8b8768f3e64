using System.Diagnostics;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Sign.PCL.OM
{
    /// <summary>
    /// The data access of the sign object model. The module assigns OMDAL when it starts
    /// (its SQL Server layer); the model and the module's lists read through it.
    /// </summary>
    public static class DAL
    {
        private static ISignOMDataAccessLayer _SignOMDAL;

        public static ISignOMDataAccessLayer OMDAL { [DebuggerStepThrough] get { return _SignOMDAL; } [DebuggerStepThrough] set { if (_SignOMDAL != value) { _SignOMDAL = value; } } }

        /// <summary>The connection provider of OMDAL.</summary>
        public static IDBConnectionProvider ConnectionProvider => OMDAL.ConnectionProvider;
    }
}
