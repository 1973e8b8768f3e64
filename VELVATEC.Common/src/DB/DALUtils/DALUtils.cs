using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Common.DB.DALUtils
{
    /// <summary>
    /// The SQL helpers (DALRINOR.Common.DB.PCL.DALUtils.Inline) under the name the older callers use.
    /// </summary>
    public abstract class Inline : DALRINOR.Common.DB.PCL.DALUtils.Inline
    {
    }

    /// <summary>
    /// The stored-procedure helpers (DALRINOR.Common.DB.PCL.DALUtils.Procs) under the name the older callers use.
    /// </summary>
    public abstract class Procs : DALRINOR.Common.DB.PCL.DALUtils.Procs
    {
    }

    /// <summary>
    /// The same helpers as DAL.Inline and DAL.Procs.
    /// </summary>
    public static partial class DAL
    {
        public abstract class Inline : DALRINOR.Common.DB.PCL.DALUtils.Inline
        {
        }

        public abstract class Procs : DALRINOR.Common.DB.PCL.DALUtils.Procs
        {
        }
    }

    /// <summary>
    /// Plain SQL run on a provider, under the name DALUtils.DALUtils.
    /// </summary>
    public static class DALUtils
    {
        /// <summary>Runs SQL text on a new connection of the provider; args are name/value pairs.</summary>
        public static int ExecuteNonQuery(IDBConnectionProvider provider, string sql, params object[] args) =>
            Inline.ExecuteNonQuery(provider, sql, args);
    }
}
