/*
 * Adds no members of its own. It narrows the self-referencing type parameter so T must derive from
 * this class, and passes the DBSet and module settings unchanged to WaterTestBase.
 */
using System.ComponentModel.DataAnnotations.Schema;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

namespace DALRINOR.Roadsoft.Stormwater.OM.PCL
{
    public abstract class SupplyWaterTestBase<T> : WaterTestBase<T> where T : SupplyWaterTestBase<T>, new()
    {
        protected SupplyWaterTestBase(DBSet<T> dbSet, IModuleSettingsPortable moduleSettings)
            : base(dbSet, moduleSettings)
        {
        }
    }
}
