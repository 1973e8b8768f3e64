/*
 * Gives one entry point to a set of data-access objects, most of which share the connection
 * provider passed to the constructor. Most properties build their object on first read, keep it in
 * a private field and return that same instance on later reads from this DAL. The language service
 * is held only for the network database context. The lookup-table editors come from the lookup DAL
 * classes, and each one wraps the connection provider.
 */
using DALRINOR.Roadsoft.Shared.TSQL;
using VELVATEC.Roadsoft.Core.DAL;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using System.Diagnostics;
using DALRINOR.Entity.Storage.TSQL;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;

namespace DALRINOR.Roadsoft.Shared.TSQL.PCL
{
    /// <summary>
    /// Implements ISharedDAL by composition and holds no query logic of its own. ConnectionProvider
    /// from DALBase is the main state handed down to the members it creates.
    /// </summary>
    public class DAL : DALBase, DALRINOR.Roadsoft.Shared.PCL.ISharedDAL
    {
        /// <summary>
        /// The constructor only stores this; it is read only when Network first builds its context.
        /// </summary>
        private readonly TsqlLanguageService _LanguageService;
        private DALRINOR.Roadsoft.Shared.PCL.IPRDAL _PR;
        private FrameworkSegmentDAL _FrameworkSegment;
        private FWSegmentAliasDAL _FWSegmentAliasDAL;

        private IntersectionDAL _IntersectionDAL;
        private ISharedLookups _Lookups;
        private RoadsoftDBContext _Network;
        private MapAnnotationDAL _MapAnnotationDAL;
        private InactiveLookupDAL _InactiveLookupDAL;
        private ISubGroupLookupDAL _SubGroupLookup;
        private IInactiveLookupDAL _InactiveLookup;
        private IMultiplierLookupDAL _MultiplierLookup;
        private IGenericLookupDAL _GenericLookup;
        private IDefaultLookupDAL _DefaultLookup;
        private IDefaultIDLookupDAL _DefaultIDLookup;
        private IColorIntLookupDAL _ColorIntLookup;
        private ICategoryLookupDAL _CategoryLookup;
        private ITableIdentityLookupDAL _TableIdentityLookup;

        public DAL(IDBConnectionProvider connectionProvider, TsqlLanguageService languageService) : base(connectionProvider)
        {
            _LanguageService = languageService;
        }


        public IPRDAL PR
        {
            // The ?? assignment creates the PRDAL on the first read only. Later reads return the
            // cached one, which keeps the provider this DAL was constructed with.
            get { return _PR ?? (_PR = new PRDAL(ConnectionProvider)); }
        }

        public IFrameworkSegmentSharedDAL FrameworkSegment
        {
            get { return _FrameworkSegment ?? (_FrameworkSegment = new FrameworkSegmentDAL(ConnectionProvider)); }
        }


        public IFWSegmentAliasDAL FWSegmentAlias
        {
            get { return _FWSegmentAliasDAL ?? (_FWSegmentAliasDAL = new FWSegmentAliasDAL(ConnectionProvider)); }
        }


        public IIntersectionSharedDAL Intersection
        {
            get { return _IntersectionDAL ?? (_IntersectionDAL = new IntersectionDAL(ConnectionProvider)); }
        }

        public ISharedLookups Lookups
        {
            // Unlike the other members, this object is built without the connection provider.
            get { return _Lookups ?? (_Lookups = new Roadsoft.Shared.PCL.SharedLookupsPCL()); }
        }

        public RoadsoftDBContext Network
        {
            // The only member that receives the language service along with the provider.
            get { return _Network ?? (_Network = new RoadsoftDBContext(ConnectionProvider, _LanguageService)); }
        }

        /// <summary>
        /// Reading this property always throws NotSupportedException, so callers going through this
        /// implementation cannot obtain a module DAL from it.
        /// </summary>
        public IRoadsoftModuleDAL RoadsoftModule { get { throw new System.NotSupportedException(); } }

        public IMapAnnotationDAL MapAnnotationDAL
        {
            get { return _MapAnnotationDAL ?? (_MapAnnotationDAL = new MapAnnotationDAL(ConnectionProvider)); }
        }

        public IInactiveLookupDAL InactiveLookup
        {
            get { return _InactiveLookupDAL ?? (_InactiveLookupDAL = new InactiveLookupDAL(ConnectionProvider)); }
        }

        public ISubGroupLookupDAL SubGroupLookup
        {
            // DebuggerStepThrough makes the debugger step over this getter and the ones below it,
            // so stepping into a call such as SubGroupLookup.Update lands in the lookup DAL's
            // method.
            [DebuggerStepThrough]
            get { return _SubGroupLookup ?? (_SubGroupLookup = new SubGroupLookupDAL(ConnectionProvider)); }
        }

        public IMultiplierLookupDAL MultiplierLookup
        {
            [DebuggerStepThrough]
            get { return _MultiplierLookup ?? (_MultiplierLookup = new MultiplierLookupDAL(ConnectionProvider)); }
        }

        public IGenericLookupDAL GenericLookup
        {
            [DebuggerStepThrough]
            get { return _GenericLookup ?? (_GenericLookup = new GenericLookupDAL(ConnectionProvider)); }
        }

        public IDefaultLookupDAL DefaultLookup
        {
            [DebuggerStepThrough]
            get { return _DefaultLookup ?? (_DefaultLookup = new DefaultLookupDAL(ConnectionProvider)); }
        }

        public IDefaultIDLookupDAL DefaultIDLookup
        {
            [DebuggerStepThrough]
            get { return _DefaultIDLookup ?? (_DefaultIDLookup = new DefaultIDLookupDAL(ConnectionProvider)); }
        }

        public IColorIntLookupDAL ColorIntLookup
        {
            [DebuggerStepThrough]
            get { return _ColorIntLookup ?? (_ColorIntLookup = new ColorIntLookupDAL(ConnectionProvider)); }
        }

        public ICategoryLookupDAL CategoryLookup
        {
            [DebuggerStepThrough]
            get { return _CategoryLookup ?? (_CategoryLookup = new CategoryLookupDAL(ConnectionProvider)); }
        }

        public ITableIdentityLookupDAL TableIdentityLookup
        {
            [DebuggerStepThrough]
            get { return _TableIdentityLookup ?? (_TableIdentityLookup = new TableIdentityLookupDAL(ConnectionProvider)); }
        }
    }
}
