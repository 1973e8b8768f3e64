/*
 * Lazily creates and caches the work-order status and priority lookups, each over a database set
 * on the shared DAL connection provider.
 */
using DALRINOR.Entity.Storage;
using JetBrains.Annotations;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

namespace DALRINOR.Roadsoft.Shared.PCL.Lookups
{
    [PublicAPI]
    public static class WorkOrderStaticLookups
    {
        private static EntityMirrorLookup<WorkOrderStatusLookupValue> _WorkOrderStatuses;
        private static EntityMirrorLookup<WorkOrderPriorityLookupValue> _WorkOrderPriorities;

        /// <summary>
        /// Built on first read with the provider current at that moment; later reads return that
        /// same cached instance.
        /// </summary>
        public static EntityMirrorLookup<WorkOrderStatusLookupValue> WorkOrderStatuses { get { return _WorkOrderStatuses ?? (_WorkOrderStatuses = new EntityMirrorLookup<WorkOrderStatusLookupValue>(new DBSet<WorkOrderStatusLookupValue>(SharedDAL.OM.ConnectionProvider))); } }
        public static EntityMirrorLookup<WorkOrderPriorityLookupValue> WorkOrderPriorities { get { return _WorkOrderPriorities ?? (_WorkOrderPriorities = new EntityMirrorLookup<WorkOrderPriorityLookupValue>(new DBSet<WorkOrderPriorityLookupValue>(SharedDAL.OM.ConnectionProvider))); } }
    }
}
