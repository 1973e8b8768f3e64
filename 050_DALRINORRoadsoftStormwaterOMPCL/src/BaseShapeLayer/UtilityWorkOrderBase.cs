/*
 * Abstract base for the utility work order entities. The constructor hands the entity's database
 * set and module settings straight to WorkOrderBase. Priorities and Statuses are overridden to
 * return the application-wide static lookups, and both are hidden from property grids.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

namespace DALRINOR.Roadsoft.Stormwater.OM.PCL.BaseShapeLayer
{
    public abstract class UtilityWorkOrderBase<T> : WorkOrderBase<T> where T : WorkOrderBase<T>, new()
    {
        protected UtilityWorkOrderBase(DBSet<T> dbSet, IModuleSettingsPortable moduleSettings)
            : base(dbSet, moduleSettings)
        {
        }

        [Browsable(false)]
        public override EntityMirrorLookup<WorkOrderPriorityLookupValue> Priorities
        {
            // Every derived work order type gets the same shared priority list.
            get { return App.StaticLookups.WorkOrderPriorities; }
        }


        [Browsable(false)]
        public override EntityMirrorLookup<WorkOrderStatusLookupValue> Statuses
        {
            // Statuses come from the shared static lookups too, so each utility work order type
            // offers one status list.
            get { return App.StaticLookups.WorkOrderStatuses; }
        }
    }
}
