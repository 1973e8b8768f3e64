/*
 * Single access point to the shared data layer: one property per enhanced-lookup DAL, plus DALs
 * for inactive lookups, modules, PRs, framework segments, segment aliases, intersections and map
 * annotations, along with the network context and the shared lookups.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;
using DALRINOR.Entity.View.CopyPaste;
using System.Data.Common;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public interface ISharedDAL : IDAL
    {
        /// <summary>
        /// The eight enhanced-lookup DALs are named by their full namespace.
        /// </summary>
        VELVATEC.Roadsoft.Shared.EnhancedLookup.IGenericLookupDAL GenericLookup { get; }
        /// <summary>
        /// MultiplierLookup's type does not extend IDAL, unlike the other lookup DALs here.
        /// </summary>
        VELVATEC.Roadsoft.Shared.EnhancedLookup.IMultiplierLookupDAL MultiplierLookup { get; }
        VELVATEC.Roadsoft.Shared.EnhancedLookup.IDefaultLookupDAL DefaultLookup { get; }
        VELVATEC.Roadsoft.Shared.EnhancedLookup.ISubGroupLookupDAL SubGroupLookup { get; }
        VELVATEC.Roadsoft.Shared.EnhancedLookup.IDefaultIDLookupDAL DefaultIDLookup { get; }
        VELVATEC.Roadsoft.Shared.EnhancedLookup.IColorIntLookupDAL ColorIntLookup { get; }
        VELVATEC.Roadsoft.Shared.EnhancedLookup.ICategoryLookupDAL CategoryLookup { get; }
        VELVATEC.Roadsoft.Shared.EnhancedLookup.ITableIdentityLookupDAL TableIdentityLookup { get; }
        IInactiveLookupDAL InactiveLookup { get; }
        IRoadsoftModuleDAL RoadsoftModule { get; }
        IPRDAL PR { get; }
        IFrameworkSegmentSharedDAL FrameworkSegment { get; }
        
        /// <summary>
        /// Network is a RoadsoftDBContext rather than a DAL.
        /// </summary>
        RoadsoftDBContext Network { get; }
        ISharedLookups Lookups { get; }
        IFWSegmentAliasDAL FWSegmentAlias { get; }
        IIntersectionSharedDAL Intersection { get; }

        IMapAnnotationDAL MapAnnotationDAL { get; }
        
    }
}
