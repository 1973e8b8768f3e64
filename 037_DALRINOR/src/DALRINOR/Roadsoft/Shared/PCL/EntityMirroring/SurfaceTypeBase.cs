/*
 * Adds no members; it passes the given DBSet straight to BaseLookupValue<T>, under the same
 * constraint on T.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public abstract class SurfaceTypeBase<T> : BaseLookupValue<T> where T : BaseLookupValue<T>, new()
    {
        protected SurfaceTypeBase(DBSet<T> dbSet) : base(dbSet) { }
    }
}
