/*
 * Loads the hour codes and descriptions for one count interval, ordered by description, over the
 * global user connection.
 */
using DALRINOR.Common.DB.PCL;

using VELVATEC.Roadsoft.Core;


namespace VELVATEC.Roadsoft.TrafficCount
{
    public class CountHourLookupValue : LookupValue
    {
        public CountHourLookupValue() { }
        public CountHourLookupValue(int id, string desc) : base(id, desc) { }
    }
    public class CountHourLookup : Lookup<CountHourLookupValue>
    {
        /// <summary>
        /// The interval ID is joined into the query text, so each interval needs its own lookup.
        /// </summary>
        public CountHourLookup(CountIntervalLookupValue interval)
            : base("SELECT code, description FROM zlkTCount_Hours WHERE IntervalCode = " + interval.ID.ToString()
                  + " ORDER BY description", CoreUtils.GlobalUserInfo.ConnectionInfo)
        {
        }
    }
}
