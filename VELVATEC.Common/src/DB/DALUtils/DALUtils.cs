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
    public static class DAL
    {
        public abstract class Inline : DALRINOR.Common.DB.PCL.DALUtils.Inline
        {
        }

        public abstract class Procs : DALRINOR.Common.DB.PCL.DALUtils.Procs
        {
        }
    }
}
