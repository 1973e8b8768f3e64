/*
 * Loads the count intervals from zlkTCount_Intervals sorted by code, and gives a shared Undefined
 * value for when no interval is chosen.
 */
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.TrafficCount.OM
{
    public class CountIntervalLookupValue : LookupValue
    {
        public CountIntervalLookupValue()
        { }

        public CountIntervalLookupValue(int id, string desc)
            : base(id, desc)
        { }

        /// <summary>
        /// ID 0; Lookups uses it as the starting and reset interval for the hour lookup, which then
        /// queries IntervalCode = 0.
        /// </summary>
        public static readonly CountIntervalLookupValue UndefinedValue = new CountIntervalLookupValue(0, "Undefined");
    }

    public class CountIntervalLookup : Lookup<CountIntervalLookupValue>
    {
        public CountIntervalLookup()
            : base("SELECT code, description FROM zlkTCount_Intervals ORDER BY Code", DAL.OMDAL.ConnectionProvider)
        { }
    }
}
