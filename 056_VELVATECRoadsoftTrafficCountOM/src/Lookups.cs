/*
 * Keeps one cached instance of each traffic count lookup in static fields and builds each on its
 * first get. The instance side implements ILookupManager for the traffic count module, returning
 * values by type for the four editable lookups. The hour lookup depends on a chosen interval:
 * SetCountHourLookupInterval stores the interval and rebuilds the hour lookup at once.
 * RefreshLookups reloads only the lookups already built and resets the stored interval to
 * Undefined.
 */
using System;
using System.Diagnostics;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;

namespace VELVATEC.Roadsoft.TrafficCount.OM
{
    public class Lookups : ILookupManager
    {
        /// <summary>
        /// Built on first get, then the same instance is returned until the process ends;
        /// RefreshLookups reloads it in place.
        /// </summary>
        public static DefaultLookup<CountDurationLookupValue> CountDurationLookup
        { [DebuggerStepThrough] get { return _CountDurationLookup ?? (_CountDurationLookup = new DefaultLookup<CountDurationLookupValue>(CountDurationLookupValue.TABLE, CountDurationLookupValue.ORDERING)); } }

        /// <summary>
        /// The three sort keys give: all other rows by description, then 'Unknown', then
        /// 'Undefined'. For Tube, Unknown, Manual and Undefined the keys are (1,1), (1,2), (1,1)
        /// and (2,1), so the result is Manual, Tube, Unknown, Undefined.
        /// </summary>
        public static DefaultLookup<CounterTypeLookupValue> CounterTypeLookup
        { [DebuggerStepThrough] get { return _CounterTypeLookup ?? (_CounterTypeLookup = new DefaultLookup<CounterTypeLookupValue>(CounterTypeLookupValue.TABLE, " ORDER BY CASE WHEN [Description] = 'Undefined' THEN 2 ELSE 1 END, CASE WHEN [Description] = 'Unknown' THEN 2 ELSE 1 END, [Description]")); } }
        private static ILookupManager _Instance;

        /// <summary>
        /// If built before any interval is set, the lookup uses the Undefined interval, ID 0, and
        /// so queries IntervalCode = 0.
        /// </summary>
        public static CountHourLookup CountHourLookup
        {
            [DebuggerStepThrough]
            get
            {
                if (_CountHourLookup == null)
                {
                    _CountHourLookup = new CountHourLookup(_CountHourLookupInterval);
                }
                return _CountHourLookup;
            }

        }

        /// <summary>
        /// Builds a new hour lookup rather than refreshing the cached one, so holders of the
        /// earlier instance keep the old interval's rows.
        /// </summary>
        public static void SetCountHourLookupInterval(CountIntervalLookupValue interval)
        {
            _CountHourLookupInterval = interval;
            _CountHourLookup = new CountHourLookup(_CountHourLookupInterval);
        }

        /// <summary>
        /// Lists hours for every interval; it does not depend on the stored interval.
        /// </summary>
        public static CountHourAllLookup CountHourAllLookup
        {
            [DebuggerStepThrough]
            get
            {
                if (_CountHourAllLookup == null)
                {
                    _CountHourAllLookup = new CountHourAllLookup();
                }
                return _CountHourAllLookup;
            }

        }

        public static CountIntervalLookup CountIntervalLookup
        {
            [DebuggerStepThrough]
            get
            {
                if (_CountIntervalLookup == null)
                {
                    _CountIntervalLookup = new CountIntervalLookup();
                }
                return _CountIntervalLookup;
            }

        }

        public static DefaultLookup<CountLaneLookupValue> CountLaneLookup
        { [DebuggerStepThrough] get { return _CountLaneLookup ?? (_CountLaneLookup = new DefaultLookup<CountLaneLookupValue>(CountLaneLookupValue.TABLE, CountLaneLookupValue.ORDERING)); } }

        /// <summary>
        /// Uses the same three-key order as CounterTypeLookup: other rows by description, then
        /// 'Unknown', then 'Undefined'.
        /// </summary>
        public static DefaultLookup<CountTypeLookupValue> CountTypeLookup
        { [DebuggerStepThrough] get { return _CountTypeLookup ?? (_CountTypeLookup = new DefaultLookup<CountTypeLookupValue>(CountTypeLookupValue.TABLE, " ORDER BY CASE WHEN [Description] = 'Undefined' THEN 2 ELSE 1 END, CASE WHEN [Description] = 'Unknown' THEN 2 ELSE 1 END, [Description]")); } }
    
        public static CountLaneOfTravelLookup CountLaneOfTravelLookup 
        {
            [DebuggerStepThrough]
            get
            {
                if (_CountLaneOfTravelLookup == null)
                {
                    _CountLaneOfTravelLookup = new CountLaneOfTravelLookup();
                }
                return _CountLaneOfTravelLookup;
            }

        }

        /// <summary>
        /// Every cache field is null until its property is first read; RefreshLookups uses that
        /// null to skip lookups never built.
        /// </summary>
        private static DefaultLookup<CountDurationLookupValue> _CountDurationLookup;
        private static DefaultLookup<CounterTypeLookupValue> _CounterTypeLookup;
        private static CountHourLookup _CountHourLookup;
        private static CountHourAllLookup _CountHourAllLookup;
        private static CountIntervalLookup _CountIntervalLookup;
        private static DefaultLookup<CountLaneLookupValue> _CountLaneLookup;
        private static DefaultLookup<CountTypeLookupValue> _CountTypeLookup;
        private static CountLaneOfTravelLookup _CountLaneOfTravelLookup;
        /// <summary>
        /// The interval the next CountHourLookup is built with; starts as Undefined and goes back
        /// to it on RefreshLookups.
        /// </summary>
        private static CountIntervalLookupValue _CountHourLookupInterval = CountIntervalLookupValue.UndefinedValue;
    
        /// <summary>
        /// Creates the single manager on first use and returns that same object afterwards.
        /// </summary>
        public static ILookupManager Instance
        { get { return _Instance ?? (_Instance = new Lookups()); } }

        public RoadsoftModuleType ModuleType { get { return RoadsoftModuleType.TrafficCount; } }

        public String Name { get { return "Traffic Count"; } }

        /// <summary>
        /// Handles only the four DefaultLookup value types; hour, interval, lane-of-travel or any
        /// other type throws NotImplementedException. Reading a lookup here builds it if it was not
        /// yet built.
        /// </summary>
        public Object[] FindValuesByType(Type type)
        {
            if (type == typeof(CountDurationLookupValue))
                return CountDurationLookup.ToArray();
            else if (type == typeof(CounterTypeLookupValue))
                return CounterTypeLookup.ToArray();
            else if (type == typeof(CountLaneLookupValue))
                return CountLaneLookup.ToArray();
            else if (type == typeof(CountTypeLookupValue))
                return CountTypeLookup.ToArray();
            else throw new NotImplementedException();
        }

        /// <summary>
        /// Lookups not yet built are skipped, so they load fresh on their first get instead.
        /// </summary>
        public static void RefreshLookups()
        {
            if (_CountDurationLookup != null)
                _CountDurationLookup.Refresh();
            if (_CounterTypeLookup != null)
                _CounterTypeLookup.Refresh();
            if (_CountHourAllLookup != null)
                _CountHourAllLookup.Refresh();
            if (_CountHourLookup != null)
                _CountHourLookup.Refresh();
            if (_CountIntervalLookup != null)
                _CountIntervalLookup.Refresh();
            if (_CountLaneLookup != null)
                _CountLaneLookup.Refresh();
            if (_CountLaneOfTravelLookup != null)
                _CountLaneOfTravelLookup.Refresh();
            if (_CountTypeLookup != null)
                _CountTypeLookup.Refresh();

            // Only the stored interval is reset; an hour lookup already built keeps the interval
            // it was created with until SetCountHourLookupInterval is called again.
            _CountHourLookupInterval = CountIntervalLookupValue.UndefinedValue;
        }
    }
}
