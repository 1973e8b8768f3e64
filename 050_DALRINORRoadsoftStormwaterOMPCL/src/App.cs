/*
 * Holds the shared application object and builds the lookups and drainage database contexts from
 * it on first read, then caches them. Every getter reads Application, so it must be set before any
 * lookup or context is touched. Setting Application disposes and drops the three cached drainage
 * contexts, so later reads open new ones through the new connection provider and language service.
 * Caching uses a null check and assignment with no locking.
 */
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Stormwater.OM.PCL.Stormwater01;

namespace DALRINOR.Roadsoft.Stormwater.OM.PCL
{
    public static class App
    {
        /// <summary>
        /// Null until assigned, and each getter below reads it.
        /// </summary>
        private static IUtilityApp _Application;

        public static IUtilityApp Application
        {
            get { return _Application; }
            set
            {
                _Application = value;
                // Drops contexts that were opened through the previous application, so no later
                // read reuses them.
                DrainageStructure.Clear();
            }
        }

        /// <summary>
        /// Each lookup is created on first read and then kept in its field. Of the four, only
        /// FlowDirection passes the language service to its DBSet.
        /// </summary>
        public static class StaticLookups
        {
            private static EntityMirrorLookup<Shared.PCL.EntityMirroring.WorkOrderStatusLookupValue> _WorkOrderStatuses;
            private static EntityMirrorLookup<Shared.PCL.EntityMirroring.WorkOrderPriorityLookupValue> _WorkOrderPriorities;
            private static EntityMirrorLookup<Shared.PCL.EntityMirroring.ProjectStatusLookupValue> _ProjectStatusLookupValue;
            private static EntityMirrorLookup<FlowDirectionLookupValue> _FlowDirectionLookupValue;

            public static EntityMirrorLookup<FlowDirectionLookupValue> FlowDirection 
            {
                // The ?? assignment creates the lookup only while the field is null, so later
                // reads return the same instance.
                get { return _FlowDirectionLookupValue ?? (_FlowDirectionLookupValue = new EntityMirrorLookup<FlowDirectionLookupValue>(new DBSet<FlowDirectionLookupValue>(Application.ConnectionProvider, App.Application.LanguageService))); }
            }

            public static EntityMirrorLookup<Shared.PCL.EntityMirroring.ProjectStatusLookupValue> ProjectStatuses 
            {
                get { return _ProjectStatusLookupValue ?? (_ProjectStatusLookupValue = new EntityMirrorLookup<Shared.PCL.EntityMirroring.ProjectStatusLookupValue>(new DBSet<Shared.PCL.EntityMirroring.ProjectStatusLookupValue>(Application.ConnectionProvider))); }
            }

            public static EntityMirrorLookup<Shared.PCL.EntityMirroring.WorkOrderPriorityLookupValue> WorkOrderPriorities
            {
                get { return _WorkOrderPriorities ?? (_WorkOrderPriorities = new EntityMirrorLookup<Shared.PCL.EntityMirroring.WorkOrderPriorityLookupValue>(new DBSet<Shared.PCL.EntityMirroring.WorkOrderPriorityLookupValue>(Application.ConnectionProvider))); }
            }

            public static EntityMirrorLookup<Shared.PCL.EntityMirroring.WorkOrderStatusLookupValue> WorkOrderStatuses
            {
                get { return _WorkOrderStatuses ?? (_WorkOrderStatuses = new EntityMirrorLookup<Shared.PCL.EntityMirroring.WorkOrderStatusLookupValue>(new DBSet<Shared.PCL.EntityMirroring.WorkOrderStatusLookupValue>(Application.ConnectionProvider))); }
            }
        }

        public static class DrainageStructure
        {
            private static DrainageStructureDBContext _DrainageStructure;
            private static DrainagePipeDBContext _DrainagePipe;
            private static DrainageBasinDBContext _DrainageBasin;

            /// <summary>
            /// Each context is disposed and then set to null, so its getter rebuilds it on the next
            /// read. The ?. calls make this do nothing when a context was never created, and a
            /// second call in a row finds nothing left to dispose.
            /// </summary>
            public static void Clear()
            {
                _DrainageStructure?.Dispose();
                _DrainageStructure = null;
                _DrainagePipe?.Dispose();
                _DrainagePipe = null;
                _DrainageBasin?.Dispose();
                _DrainageBasin = null;
            }

            public static DrainageStructureDBContext DBContext
            {
                // The structure, pipe and basin contexts are cached on their own, so reading one
                // does not open the others.
                get { return _DrainageStructure ?? (_DrainageStructure = new DrainageStructureDBContext(Application.ConnectionProvider, Application.LanguageService)); }
            }

            public static DrainagePipeDBContext PipeDBContext
            {
                get { return _DrainagePipe ?? (_DrainagePipe = new DrainagePipeDBContext(Application.ConnectionProvider, Application.LanguageService)); }
            }

            public static DrainageBasinDBContext BasinDBContext
            {
                get { return _DrainageBasin ?? (_DrainageBasin = new DrainageBasinDBContext(Application.ConnectionProvider, Application.LanguageService)); }
            }
        }
    }
}
