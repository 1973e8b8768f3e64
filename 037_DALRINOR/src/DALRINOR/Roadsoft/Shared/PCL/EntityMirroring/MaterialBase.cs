/*
 * Adds no members; it narrows T to also implement IEntityModel and IDatabaseEntity and passes the
 * DBSet to the base.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;
using VELVATEC.Roadsoft.Shared.PCL.Concrete.Enumerated;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public abstract class MaterialBase<T>: BaseLookupValue<T> where T : BaseLookupValue<T>, IEntityModel, IDatabaseEntity, new()
    {
        protected MaterialBase(DBSet<T> dbSet) : base(dbSet) { }
    }
}
