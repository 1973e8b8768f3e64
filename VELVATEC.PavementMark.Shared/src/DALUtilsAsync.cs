namespace VELVATEC.PavementMark.Shared
{
    /// <summary>
    /// The SQL helpers (DALRINOR.Common.DB.PCL.DALUtils) under the name the pavement marking callers
    /// use: DALUtilsAsync.Inline and DALUtilsAsync.Procs. Values go as name/value parameter pairs.
    /// </summary>
    public static class DALUtilsAsync
    {
        public abstract class Inline : DALRINOR.Common.DB.PCL.DALUtils.Inline
        {
        }

        public abstract class Procs : DALRINOR.Common.DB.PCL.DALUtils.Procs
        {
        }
    }
}
