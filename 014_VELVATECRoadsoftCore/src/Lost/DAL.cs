namespace VELVATEC.Roadsoft.Core.DAL
{
    /// <summary>
    /// The same SQL helpers as DALRINOR.Common.DB.PCL.DAL.Inline, under the name that the core's
    /// code finds first (its own DAL namespace).
    /// </summary>
    public abstract class Inline : DALRINOR.Common.DB.PCL.DAL.Inline
    {
    }

    /// <summary>
    /// The same stored-procedure helpers as DALRINOR.Common.DB.PCL.DAL.Procs, under the name that
    /// the core's code finds first (its own DAL namespace).
    /// </summary>
    public abstract class Procs : DALRINOR.Common.DB.PCL.DAL.Procs
    {
    }
}
