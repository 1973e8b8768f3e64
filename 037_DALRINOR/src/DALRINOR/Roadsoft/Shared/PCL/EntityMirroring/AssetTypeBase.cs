/*
 * Abstract lookup-value base that adds only a constructor handing the given DBSet to
 * BaseLookupValue.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;
using System.ComponentModel.DataAnnotations;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public abstract class AssetTypeBase<T> : BaseLookupValue<T>
        where T : BaseLookupValue<T>, new()
    {
        protected AssetTypeBase(DBSet<T> dbSet) : base(dbSet) { }
    }
}
