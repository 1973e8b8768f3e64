/*
 * Serves the traffic count module's lookup lists from one shared set of static caches, and exposes
 * them through a single ILookupManager instance. Each lookup property builds its cache on first
 * access and reuses it afterwards. FindValuesByType maps a value type to one of these caches. The
 * count hour cache depends on an interval held in a separate static field, which
 * SetCountHourLookupInterval changes. RefreshLookups reloads only the caches already built and
 * sets that interval back to undefined.
 */
using System;

using DALRINOR.Roadsoft.Shared.PCL;

using VELVATEC.Roadsoft.Shared.EnhancedLookup;

namespace VELVATEC.Roadsoft.TrafficCount
{
    public class Lookups : ILookupManager
    {
        #region Static fields
        private static DefaultLookup<CountDurationLookupValue> _CountDurationLookup;
        private static DefaultLookup<CounterTypeLookupValue> _CounterTypeLookup;
        private static ILookupManager _Instance;
        private static CountHourLookup _CountHourLookup;
	    private static CountHourAllLookup _CountHourAllLookup;
        private static CountIntervalLookup _CountIntervalLookup;
        /// <summary>
        /// Starts as undefined, and is read only when a CountHourLookup is built, so changing it
        /// has no effect on a cache that already exists.
        /// </summary>
        private static CountIntervalLookupValue _CountHourLookupInterval = CountIntervalLookupValue.UndefinedValue;
        /// <summary>
        /// A field for storing all the different lane specifications.
        /// </summary>
        private static DefaultLookup<CountLaneLookupValue> _CountLaneLookup;
        /// <summary>
        /// A field for storing all possible Count Types defining 
        /// how the count was conducted.
        /// </summary>
        private static DefaultLookup<CountTypeLookupValue> _CountTypeLookup;
        #endregion
        #region Instance Variables
        private static CountLaneOfTravelLookup _CountLaneOfTravelLookup;
        #endregion

        public static DefaultLookup<CountDurationLookupValue> CountDurationLookup
        {
            get
            {
                // Built once from a name and an ORDER BY clause that gives rows described as
                // 'Undefined' sort key 2 and all others 1, so Undefined entries come last.
                return _CountDurationLookup ?? (_CountDurationLookup = new DefaultLookup<CountDurationLookupValue>(
                    "zlkTCount_Durations", 
                    " ORDER BY CASE WHEN [Description] = 'Undefined' THEN 2 ELSE 1 END"));
            }
        }


        public static DefaultLookup<CounterTypeLookupValue> CounterTypeLookup
        {
            get
            {
                // Sorts Undefined rows last, Unknown rows just before them, and the rest by
                // description, so "Tube", "Undefined", "Manual", "Unknown" become Manual, Tube,
                // Unknown, Undefined.
                return _CounterTypeLookup ?? 
                    (_CounterTypeLookup = new DefaultLookup<CounterTypeLookupValue>(
                    "zlkTCount_CounterTypes", 
                    " ORDER BY CASE WHEN [Description] = 'Undefined' THEN 2 ELSE 1 END, CASE WHEN [Description] = 'Unknown' THEN 2 ELSE 1 END, [Description]"
                    ));
            }
        }

        /// <summary>
        /// Provides the primary count hour lookup cache.
        /// </summary>
        /// <remarks>
        /// Use this property when allowing users to select count hours, defaults
        /// to the UndefinedValue interval. Use <see cref="SetCountHourLookupInterval"/> method
        /// if the CountHour is based on <see cref="CountInterval"/> settings.
        /// </remarks>
        /// <seealso cref="SetCountHourLookupInterval"/>
		public static CountHourLookup CountHourLookup
		{
			get
			{
                // Builds the cache only when none exists, so a cache built earlier keeps its
                // original interval until SetCountHourLookupInterval replaces it.
                if (_CountHourLookup == null)
                {
                    _CountHourLookup =
                        new CountHourLookup(_CountHourLookupInterval);
                }
                return _CountHourLookup;
			}
        }

        /// <summary>
        /// Sets the interval that all subsequent calls will use to
        /// determine the list of CountHours to rerieve from DB.
        /// </summary>
        public static void SetCountHourLookupInterval(CountIntervalLookupValue interval)
        {
            // Both the field and the cache are replaced, so every later read of CountHourLookup
            // returns hours for the new interval.
            _CountHourLookupInterval = interval;
            _CountHourLookup =
                new CountHourLookup(_CountHourLookupInterval);
        }

		public static CountHourAllLookup CountHourAllLookup
		{
			get
			{
                // Takes no interval, unlike CountHourLookup; StationDetailCount resolves stored
                // hour IDs through this cache.
                if (_CountHourAllLookup == null)
                {
                    _CountHourAllLookup = 
                        new CountHourAllLookup();
                }
                return _CountHourAllLookup;
			}
		}

        public static CountIntervalLookup CountIntervalLookup
        {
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
        {
            get
            {
                return _CountLaneLookup ?? 
                    (_CountLaneLookup = new DefaultLookup<CountLaneLookupValue>(
                    "zlkTCount_Lanes", 
                    " ORDER BY CASE WHEN [Description] = 'Undefined' THEN 2 ELSE 1 END"
                    ));
            }
        }


        public static DefaultLookup<CountTypeLookupValue> CountTypeLookup
        {
            get
            {
                // Uses the same ordering as the counter types: Undefined last, Unknown next to
                // last, then alphabetical by description.
                return _CountTypeLookup ?? 
                    (_CountTypeLookup = new DefaultLookup<CountTypeLookupValue>(
                    "zlkTCount_CountTypes", 
                    " ORDER BY CASE WHEN [Description] = 'Undefined' THEN 2 ELSE 1 END, CASE WHEN [Description] = 'Unknown' THEN 2 ELSE 1 END, [Description]"
                    ));
            }
        }

        public static CountLaneOfTravelLookup CountLaneOfTravelLookup
        {
            get
            {
                if (_CountLaneOfTravelLookup == null)
                {
                    _CountLaneOfTravelLookup = new CountLaneOfTravelLookup();
                }
                return _CountLaneOfTravelLookup;
            }
        }

        public static ILookupManager Instance
        {
            // Created on first access; the instance keeps no data of its own and reads the static
            // caches.
            get { return _Instance ?? (_Instance = new Lookups()); }
        }

        #region ILookupManager Members

        public RoadsoftModuleType ModuleType
        {
            get { return RoadsoftModuleType.TrafficCount; }
        }

        public string Name
        {
            get { return "Traffic Count"; }
        }

        public object[] FindValuesByType(Type type)
        {
            // Only four value types are mapped; any other type, including the hour, interval and
            // lane-of-travel values, throws NotImplementedException.
            if (type == typeof(CountDurationLookupValue))
                    return CountDurationLookup.ToArray();
            if (type == typeof(CounterTypeLookupValue))
                    return CounterTypeLookup.ToArray();
            if (type == typeof(CountLaneLookupValue))
                    return CountLaneLookup.ToArray();
            if (type == typeof(CountTypeLookupValue))
                    return CountTypeLookup.ToArray();
            throw new NotImplementedException();
        }

        #endregion
        /// <summary>
        /// Iterates over each Lookup class in this namespace and 
        /// invokes the Refresh() method.
        /// </summary>
        public static void RefreshLookups() 
        {
            // Each cache is refreshed only if it has been built; a null cache is left for its
            // property to load on first access.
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
            // Restore hour lookup interval to undefined to ensure
            // next request re-evaluates interval, just in case
            // it has been re-defined in database.
            _CountHourLookupInterval = CountIntervalLookupValue.UndefinedValue;
        }
    }
}
