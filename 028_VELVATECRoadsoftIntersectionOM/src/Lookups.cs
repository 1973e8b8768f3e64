using System;
using System.Diagnostics;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;

namespace VELVATEC.Roadsoft.Intersection.OM
{
    /// <summary>
    /// Holds one lazily created instance of each intersection lookup; each is loaded on first access
    /// and kept until refreshed.
    /// </summary>
    public class Lookups : ILookupManager
    {
        private static ILookupManager _Instance;
        private static DefaultLookup<GeometryLookupValue> _GeometryLookup;
        private static DefaultLookup<TrafficControlLookupValue> _TrafficControlLookup;

        public static DefaultLookup<GeometryLookupValue> GeometryLookup
        { [DebuggerStepThrough] get { return _GeometryLookup ?? (_GeometryLookup = new DefaultLookup<GeometryLookupValue>(GeometryLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }

        public static DefaultLookup<TrafficControlLookupValue> TrafficControlLookup
        { [DebuggerStepThrough] get { return _TrafficControlLookup ?? (_TrafficControlLookup = new DefaultLookup<TrafficControlLookupValue>(TrafficControlLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }

        public static ILookupManager Instance()
        {
            return _Instance ?? (_Instance = new Lookups());
        }

        public RoadsoftModuleType ModuleType { get { return RoadsoftModuleType.Intersection; } }

        public String Name { get { return "Intersection"; } }

        public Object[] FindValuesByType(Type type)
        {
            if (type == typeof(GeometryLookupValue))
                return GeometryLookup.ToArray();
            else if (type == typeof(TrafficControlLookupValue))
                return TrafficControlLookup.ToArray();
            else throw new NotImplementedException();
        }
    }

    /// <summary>Entry of zlkIntersection_Geometry.</summary>
    public class GeometryLookupValue : DefaultLookupValue
    {
        public const string TABLE = "zlkIntersection_Geometry";

        public GeometryLookupValue()
        { }

        public override IEnhancedLookup Lookup { get { return Lookups.GeometryLookup; } }

        public override String Table { get { return TABLE; } }
    }

    /// <summary>Entry of zlkIntersection_TrafficControl.</summary>
    public class TrafficControlLookupValue : DefaultLookupValue
    {
        public const string TABLE = "zlkIntersection_TrafficControl";

        public TrafficControlLookupValue()
        { }

        public override IEnhancedLookup Lookup { get { return Lookups.TrafficControlLookup; } }

        public override String Table { get { return TABLE; } }
    }
}
