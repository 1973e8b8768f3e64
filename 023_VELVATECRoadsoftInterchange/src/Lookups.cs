/*
 * Keeps one shared instance of each interchange code-table lookup, builds it lazily, and lets the
 * whole set be refreshed in place. Each public property checks its private field. On the first
 * read it constructs the lookup and stores it, and every later read returns that stored object.
 * Callers such as the list box editors, which fill their items from a lookup and select by its
 * index, therefore all work on the same object. RefreshLookups walks the fields and calls Refresh
 * only on lookups that already exist. A lookup that has not been read yet is still null, so it is
 * skipped and gets built by its property as usual when first needed.
 */
using System.Diagnostics;
using VELVATEC.Roadsoft.Core;
namespace VELVATEC.Roadsoft.Interchange
{
    /// <summary>
    /// The class is static, so its fields last for the life of the application domain. Nothing here
    /// ever sets a field back to null. Once a lookup is built, the same object is kept, and only
    /// its contents change through Refresh.
    /// </summary>
    public static class Lookups
    {
		#region Class member variables

        /// <summary>
        /// These are the backing fields for the properties below. Each starts null and stays null
        /// until its property is first read. That null test is also how RefreshLookups decides
        /// which lookups to refresh.
        /// </summary>
        private static CountyLookup _CountyLookup;
        private static AccessControlLookup _AccessControlLookup;
        private static AuxiliaryLaneTypeLookup _AuxiliaryLaneTypeLookup;
        private static ConnectionTypeLookup _ConnectionTypeLookup;
        private static ElementTypeLookup _ElementTypeLookup;
        private static InterchangeTypeLookup _InterchangeTypeLookup;
        private static InterchangeTypeSALookup _InterchangeTypeSALookup;
        private static JunctionTypeLookup _JunctionTypeLookup;
        private static LaneageTypeLookup _LaneageTypeLookup;
        private static LightingLookup _LightingLookup;
        /// <summary>
        /// _MedianTypeLookup and _MedianType2Lookup are separate types held in separate fields.
        /// Each has its own property and its own guarded step in RefreshLookups.
        /// </summary>
        private static MedianTypeLookup _MedianTypeLookup;
        private static MedianType2Lookup _MedianType2Lookup;
        private static OperationLookup _OperationLookup;
        private static RampConfigurationLookup _RampConfigurationLookup;
        private static RampCrossroadConnectionLookup _RampCrossroadConnectionLookup;
        private static RampFreewayConnectionLookup _RampFreewayConnectionLookup;
        private static RampPassageTypeLookup _RampPassageTypeLookup;
        private static RampSiteSubTypeSALookup _RampSiteSubTypeSALookup;
        private static RampTerminalLaneageTypeLookup _RampTerminalLaneageTypeLookup;
        private static RampTypeLookup _RampTypeLookup;
        private static RampTypeSALookup _RampTypeSALookup;
        private static RegionLookup _RegionLookup;
        private static RoadwayClassificationLookup _RoadwayClassificationLookup;
        private static RoadsideDevelopmentLookup _RoadsideDevelopmentLookup;
        private static RouteTypeLookup _RouteTypeLookup;
        private static SegmentSiteSubTypeSALookup _SegmentSiteSubTypeSALookup;
        private static ShoulderTypeLookup _ShoulderTypeLookup;
        private static TerminalTrafficTypeLookup _TerminalTrafficTypeLookup;
        private static TerrainLookup _TerrainLookup;
        private static TrafficControlLookup _TrafficControlLookup;
        private static TravelDirectionLookup _TravelDirectionLookup;
        #endregion

        #region Access to lookups

        /// <summary>
        /// Every property below follows the same pattern. A null field means the lookup has not
        /// been built, so the getter constructs it, stores it and returns the stored object. Every
        /// later read returns that same object without constructing again.
        /// </summary>
        public static AccessControlLookup AccessControlLookup
        {
            // DebuggerStepThrough makes the debugger step over this getter. Stepping into code
            // that reads a lookup therefore does not stop on the null check each time.
            [DebuggerStepThrough]
            get
            {
                // Null is the only "not built" marker. If the constructor throws, the assignment
                // never happens and the field stays null, so the next read tries to construct the
                // lookup again.
                if (_AccessControlLookup == null)
                {
                    _AccessControlLookup = new AccessControlLookup();
                }
                // The stored instance is returned, not a copy, so every caller sees changes made
                // to it by Refresh.
                return _AccessControlLookup;
            }
        }
        public static AuxiliaryLaneTypeLookup AuxiliaryLaneTypeLookup
        {
            [DebuggerStepThrough]
            get
            {
                if (_AuxiliaryLaneTypeLookup == null)
                {
                    _AuxiliaryLaneTypeLookup = new AuxiliaryLaneTypeLookup();
                }
                return _AuxiliaryLaneTypeLookup;
            }
        }
        public static ConnectionTypeLookup ConnectionTypeLookup
        {
            [DebuggerStepThrough]
            get
            {
                if (_ConnectionTypeLookup == null)
                {
                    _ConnectionTypeLookup = new ConnectionTypeLookup();
                }
                return _ConnectionTypeLookup;
            }
        }
        /// <summary>
        /// The County field is declared first, but its property sits in alphabetical order here.
        /// Declaration order has no effect, because each property touches only its own field.
        /// </summary>
        public static CountyLookup CountyLookup
        {
            [DebuggerStepThrough]
            get
            {
                if (_CountyLookup == null)
                {
                    _CountyLookup = new CountyLookup();
                }
                return _CountyLookup;
            }
        }
        public static ElementTypeLookup ElementTypeLookup
        {
            [DebuggerStepThrough]
            get
            {
                if (_ElementTypeLookup == null)
                {
                    _ElementTypeLookup = new ElementTypeLookup();
                }
                return _ElementTypeLookup;
            }
        }
        public static InterchangeTypeLookup InterchangeTypeLookup
        {
            [DebuggerStepThrough]
            get
            {
                if (_InterchangeTypeLookup == null)
                {
                    _InterchangeTypeLookup = new InterchangeTypeLookup();
                }
                return _InterchangeTypeLookup;
            }
        }
        public static InterchangeTypeSALookup InterchangeTypeSALookup
        {
            [DebuggerStepThrough]
            get
            {
                if (_InterchangeTypeSALookup == null)
                {
                    _InterchangeTypeSALookup = new InterchangeTypeSALookup();
                }
                return _InterchangeTypeSALookup;
            }
        }
        public static JunctionTypeLookup JunctionTypeLookup
        {
            [DebuggerStepThrough]
            get
            {
                if (_JunctionTypeLookup == null)
                {
                    _JunctionTypeLookup = new JunctionTypeLookup();
                }
                return _JunctionTypeLookup;
            }
        }
        public static LaneageTypeLookup LaneageTypeLookup
        {
            [DebuggerStepThrough]
            get
            {
                if (_LaneageTypeLookup == null)
                {
                    _LaneageTypeLookup = new LaneageTypeLookup();
                }
                return _LaneageTypeLookup;
            }
        }
        public static LightingLookup LightingLookup
        {
            [DebuggerStepThrough]
            get
            {
                if (_LightingLookup == null)
                {
                    _LightingLookup = new LightingLookup();
                }
                return _LightingLookup;
            }
        }
        /// <summary>
        /// MedianTypeLookupListBoxEditor fills its list from ToArray on this instance, then sets
        /// the selection with IndexOf on this same instance. The selected index matches the list
        /// rows because both calls read this one cached object.
        /// </summary>
        public static MedianTypeLookup MedianTypeLookup
        {
            [DebuggerStepThrough]
            get
            {
                if (_MedianTypeLookup == null)
                {
                    // The constructor passes its query and CoreUtils.GlobalUserInfo.ConnectionInfo
                    // to the Lookup base. That connection info is therefore read at this first
                    // access, not when the program starts, and the first read should come only
                    // after it is in place.
                    _MedianTypeLookup = new MedianTypeLookup();
                }
                return _MedianTypeLookup;
            }
        }
        public static MedianType2Lookup MedianType2Lookup
        {
            [DebuggerStepThrough]
            get
            {
                if (_MedianType2Lookup == null)
                {
                    _MedianType2Lookup = new MedianType2Lookup();
                }
                return _MedianType2Lookup;
            }
        }
        /// <summary>
        /// OperationLookupListBoxEditor calls Refresh on the object returned here when its static
        /// ItemsUpdated flag is set. A refresh can therefore come from that editor as well as from
        /// RefreshLookups.
        /// </summary>
        public static OperationLookup OperationLookup
        {
            [DebuggerStepThrough]
            get
            {
                if (_OperationLookup == null)
                {
                    _OperationLookup = new OperationLookup();
                }
                return _OperationLookup;
            }
        }
        /// <summary>
        /// The list box editors size their drop-down from this instance's Count using Math.Min(10,
        /// Count). For example, 14 rows give a box 10 font heights tall, and 3 rows give 3 heights.
        /// An empty lookup gives a height of zero.
        /// </summary>
        public static RampConfigurationLookup RampConfigurationLookup
        {
            [DebuggerStepThrough]
            get
            {
                if (_RampConfigurationLookup == null)
                {
                    // This lookup's query reads code and description from zlkINTCHG_RampConfig
                    // ordered by description. Its editor shows items in that order, and IndexOf
                    // results follow the same order.
                    _RampConfigurationLookup = new RampConfigurationLookup();
                }
                return _RampConfigurationLookup;
            }
        }
        /// <summary>
        /// RampCrossroadConnectionLookup reads from zlkINTCHG_RampCrossRoadConnSA. Its editor casts
        /// the current value to RampCrossroadConnectionLookupValue before calling IndexOf, so the
        /// value it edits must be of that type.
        /// </summary>
        public static RampCrossroadConnectionLookup RampCrossroadConnectionLookup
        {
            [DebuggerStepThrough]
            get
            {
                if (_RampCrossroadConnectionLookup == null)
                {
                    _RampCrossroadConnectionLookup = new RampCrossroadConnectionLookup();
                }
                return _RampCrossroadConnectionLookup;
            }
        }
        /// <summary>
        /// RampFreewayConnectionLookup reads from zlkINTCHG_RampFWYConnSA. Like the others, it is
        /// created on the first read, not when the program starts.
        /// </summary>
        public static RampFreewayConnectionLookup RampFreewayConnectionLookup
        {
            [DebuggerStepThrough]
            get
            {
                if (_RampFreewayConnectionLookup == null)
                {
                    _RampFreewayConnectionLookup = new RampFreewayConnectionLookup();
                }
                return _RampFreewayConnectionLookup;
            }
        }
        public static RampPassageTypeLookup RampPassageTypeLookup
        {
            [DebuggerStepThrough]
            get
            {
                if (_RampPassageTypeLookup == null)
                {
                    _RampPassageTypeLookup = new RampPassageTypeLookup();
                }
                return _RampPassageTypeLookup;
            }
        }
        public static RampSiteSubTypeSALookup RampSiteSubTypeSALookup
        {
            [DebuggerStepThrough]
            get
            {
                if (_RampSiteSubTypeSALookup == null)
                {
                    _RampSiteSubTypeSALookup = new RampSiteSubTypeSALookup();
                }
                return _RampSiteSubTypeSALookup;
            }
        }
        public static RampTerminalLaneageTypeLookup RampTerminalLaneageTypeLookup
        {
            [DebuggerStepThrough]
            get
            {
                if (_RampTerminalLaneageTypeLookup == null)
                {
                    _RampTerminalLaneageTypeLookup = new RampTerminalLaneageTypeLookup();
                }
                return _RampTerminalLaneageTypeLookup;
            }
        }
        public static RampTypeLookup RampTypeLookup
        {
            [DebuggerStepThrough]
            get
            {
                if (_RampTypeLookup == null)
                {
                    _RampTypeLookup = new RampTypeLookup();
                }
                return _RampTypeLookup;
            }
        }
        public static RampTypeSALookup RampTypeSALookup
        {
            [DebuggerStepThrough]
            get
            {
                if (_RampTypeSALookup == null)
                {
                    _RampTypeSALookup = new RampTypeSALookup();
                }
                return _RampTypeSALookup;
            }
        }
        public static RegionLookup RegionLookup
        {
            [DebuggerStepThrough]
            get
            {
                if (_RegionLookup == null)
                {
                    _RegionLookup = new RegionLookup();
                }
                return _RegionLookup;
            }
        }
        /// <summary>
        /// The RoadwayClassification property comes before RoadsideDevelopment here, but
        /// RefreshLookups visits them in the reverse order. Each property touches only its own
        /// field, so neither order links the two.
        /// </summary>
        public static RoadwayClassificationLookup RoadwayClassificationLookup
        {
            [DebuggerStepThrough]
            get
            {
                if (_RoadwayClassificationLookup == null)
                {
                    _RoadwayClassificationLookup = new RoadwayClassificationLookup();
                }
                return _RoadwayClassificationLookup;
            }
        }
        public static RoadsideDevelopmentLookup RoadsideDevelopmentLookup
        {
            [DebuggerStepThrough]
            get
            {
                if (_RoadsideDevelopmentLookup == null)
                {
                    _RoadsideDevelopmentLookup = new RoadsideDevelopmentLookup();
                }
                return _RoadsideDevelopmentLookup;
            }
        }
        public static RouteTypeLookup RouteTypeLookup
        {
            [DebuggerStepThrough]
            get
            {
                if (_RouteTypeLookup == null)
                {
                    _RouteTypeLookup = new RouteTypeLookup();
                }
                return _RouteTypeLookup;
            }
        }
        /// <summary>
        /// This property is built and cached the same way as the rest. A caller that needs fresh
        /// rows must call Refresh on it or call RefreshLookups; reading the property again does not
        /// reload anything.
        /// </summary>
        public static SegmentSiteSubTypeSALookup SegmentSiteSubTypeSALookup
        {
            [DebuggerStepThrough]
            get
            {
                if (_SegmentSiteSubTypeSALookup == null)
                {
                    _SegmentSiteSubTypeSALookup = new SegmentSiteSubTypeSALookup();
                }
                return _SegmentSiteSubTypeSALookup;
            }
        }
        public static ShoulderTypeLookup ShoulderTypeLookup
        {
            [DebuggerStepThrough]
            get
            {
                if (_ShoulderTypeLookup == null)
                {
                    _ShoulderTypeLookup = new ShoulderTypeLookup();
                }
                return _ShoulderTypeLookup;
            }
        }
        public static TerminalTrafficTypeLookup TerminalTrafficTypeLookup
        {
            [DebuggerStepThrough]
            get
            {
                if (_TerminalTrafficTypeLookup == null)
                {
                    _TerminalTrafficTypeLookup = new TerminalTrafficTypeLookup();
                }
                return _TerminalTrafficTypeLookup;
            }
        }
        public static TerrainLookup TerrainLookup
        {
            [DebuggerStepThrough]
            get
            {
                if (_TerrainLookup == null)
                {
                    _TerrainLookup = new TerrainLookup();
                }
                return _TerrainLookup;
            }
        }
        public static TrafficControlLookup TrafficControlLookup
        {
            [DebuggerStepThrough]
            get
            {
                if (_TrafficControlLookup == null)
                {
                    _TrafficControlLookup = new TrafficControlLookup();
                }
                return _TrafficControlLookup;
            }
        }
        /// <summary>
        /// This is the last shared lookup. Any lookup added to this class needs a field, a property
        /// in this pattern and its own guarded block in RefreshLookups, otherwise that method will
        /// not refresh it.
        /// </summary>
        public static TravelDirectionLookup TravelDirectionLookup
        {
            [DebuggerStepThrough]
            get
            {
                if (_TravelDirectionLookup == null)
                {
                    _TravelDirectionLookup = new TravelDirectionLookup();
                }
                return _TravelDirectionLookup;
            }
        }
        
        // Refresh the contents of all lookups
        public static void RefreshLookups()
        {
            // Only lookups that already exist are refreshed. A null field is skipped rather than
            // built, so calling this early does not create every lookup, and a skipped lookup is
            // constructed later by its property in the normal way.
            if (_AccessControlLookup != null)
            {
                // Refresh is called on the existing object instead of replacing the field.
                // References obtained earlier from the property therefore still point to the
                // instance the property returns.
                _AccessControlLookup.Refresh();
            }
            if (_AuxiliaryLaneTypeLookup != null)
            {
                _AuxiliaryLaneTypeLookup.Refresh();
            }
            if (_ConnectionTypeLookup != null)
            {
                _ConnectionTypeLookup.Refresh();
            }
            if (_CountyLookup != null)
            {
                _CountyLookup.Refresh();
            }
            if (_ElementTypeLookup != null)
            {
                _ElementTypeLookup.Refresh();
            }
            if (_InterchangeTypeLookup != null)
            {
                _InterchangeTypeLookup.Refresh();
            }
            if (_InterchangeTypeSALookup != null)
            {
                _InterchangeTypeSALookup.Refresh();
            }
            if (_JunctionTypeLookup != null)
            {
                _JunctionTypeLookup.Refresh();
            }
            if (_LaneageTypeLookup != null)
            {
                _LaneageTypeLookup.Refresh();
            }
            if (_LightingLookup != null)
            {
                _LightingLookup.Refresh();
            }
            // Median type 2 is refreshed before median type here, the reverse of the field order.
            // Each call sits behind its own null check, and no block reads the result of another.
            if (_MedianType2Lookup != null)
            {
                _MedianType2Lookup.Refresh();
            }
            // The median type editor may also refresh this same instance when its ItemsUpdated
            // flag is set. Calling Refresh twice, once here and once there, works on the same
            // object both times.
            if (_MedianTypeLookup != null)
            {
                _MedianTypeLookup.Refresh();
            }
            if (_OperationLookup != null)
            {
                _OperationLookup.Refresh();
            }
            if (_RampConfigurationLookup != null)
            {
                _RampConfigurationLookup.Refresh();
            }
            if (_RampCrossroadConnectionLookup != null)
            {
                _RampCrossroadConnectionLookup.Refresh();
            }
            if (_RampFreewayConnectionLookup != null)
            {
                _RampFreewayConnectionLookup.Refresh();
            }
            if (_RampPassageTypeLookup != null)
            {
                _RampPassageTypeLookup.Refresh();
            }
            if (_RampSiteSubTypeSALookup != null)
            {
                _RampSiteSubTypeSALookup.Refresh();
            }
            if (_RampTerminalLaneageTypeLookup != null)
            {
                _RampTerminalLaneageTypeLookup.Refresh();
            }
            if (_RampTypeLookup != null)
            {
                _RampTypeLookup.Refresh();
            }
            if (_RampTypeSALookup != null)
            {
                _RampTypeSALookup.Refresh();
            }
            if (_RegionLookup != null)
            {
                _RegionLookup.Refresh();
            }
            if (_RoadsideDevelopmentLookup != null)
            {
                _RoadsideDevelopmentLookup.Refresh();
            }
            if (_RoadwayClassificationLookup != null)
            {
                _RoadwayClassificationLookup.Refresh();
            }
            if (_RouteTypeLookup != null)
            {
                _RouteTypeLookup.Refresh();
            }
            if (_SegmentSiteSubTypeSALookup != null)
            {
                _SegmentSiteSubTypeSALookup.Refresh();
            }
            if (_ShoulderTypeLookup != null)
            {
                _ShoulderTypeLookup.Refresh();
            }
            if (_TerminalTrafficTypeLookup != null)
            {
                _TerminalTrafficTypeLookup.Refresh();
            }
            if (_TerrainLookup != null)
            {
                _TerrainLookup.Refresh();
            }
            if (_TrafficControlLookup != null)
            {
                _TrafficControlLookup.Refresh();
            }
            // No exception is caught in this method. If one lookup's Refresh throws, the walk
            // stops there, and the lookups after it in this sequence keep whatever contents they
            // had before.
            if (_TravelDirectionLookup != null)
            {
                _TravelDirectionLookup.Refresh();
            }
        }

        #endregion
    }
}
