/*
 * Caches three lookups: project statuses, work order priorities and work order statuses. Each is
 * built on first read from a new DBSet on the application's connection provider and reused
 * afterwards. Replacing App.Application clears only the point and line contexts, so these lookups
 * keep the sets built at first use.
 */
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

namespace DALRINOR.Roadsoft.Custom.OM.PCL
{
    public static partial class App
    {
        /// <summary>
        /// The lookups are populated with data from the SQL server. Access requests for lookup objects should access this lazy loaded static class.
        /// </summary>
        public static class StaticLookups
        {
            private static EntityMirrorLookup<WorkOrderStatusLookupValue> _WorkOrderStatuses;
            private static EntityMirrorLookup<WorkOrderPriorityLookupValue> _WorkOrderPriorities;
            private static EntityMirrorLookup<ProjectStatusLookupValue> _ProjectStatusLookupValue;
            /// <summary>
            /// Reading any of these before App.Application is set throws, since the getter
            /// dereferences Application to get its connection provider.
            /// </summary>
            public static EntityMirrorLookup<ProjectStatusLookupValue> ProjectStatuses { get { return _ProjectStatusLookupValue ?? (_ProjectStatusLookupValue = new EntityMirrorLookup<ProjectStatusLookupValue>(new DBSet<ProjectStatusLookupValue>(Application.ConnectionProvider))); } }
            public static EntityMirrorLookup<WorkOrderPriorityLookupValue> WorkOrderPriorities { get { return _WorkOrderPriorities ?? (_WorkOrderPriorities = new EntityMirrorLookup<WorkOrderPriorityLookupValue>(new DBSet<WorkOrderPriorityLookupValue>(Application.ConnectionProvider))); } }
            public static EntityMirrorLookup<WorkOrderStatusLookupValue> WorkOrderStatuses { get { return _WorkOrderStatuses ?? (_WorkOrderStatuses = new EntityMirrorLookup<WorkOrderStatusLookupValue>(new DBSet<WorkOrderStatusLookupValue>(Application.ConnectionProvider))); } }
        }
    }
}
