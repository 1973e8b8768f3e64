/*
 * Loads hour codes and descriptions from zlkTCount_Hours, either only those for one interval or
 * all of them, in each case sorted by description.
 */
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.TrafficCount.OM
{
    public class CountHourLookupValue : LookupValue
    {
        public CountHourLookupValue()
        { }

        public CountHourLookupValue(int id, string desc)
            : base(id, desc)
        { }
    }

    public class CountHourLookup : Lookup<CountHourLookupValue>
    {
        /// <summary>
        /// The interval's ID is written straight into the SQL, so an interval with ID 3 gives WHERE
        /// IntervalCode = 3; a null interval throws when ID is read.
        /// </summary>
        public CountHourLookup(CountIntervalLookupValue interval)
            : base("SELECT code, description FROM zlkTCount_Hours WHERE IntervalCode = " + interval.ID.ToString() + " ORDER BY description", DAL.OMDAL.ConnectionProvider)
        { }
    }

    public class CountHourAllLookup : Lookup<CountHourLookupValue>
    {
        public CountHourAllLookup()
            : base("SELECT code, description FROM zlkTCount_Hours ORDER BY description", DAL.OMDAL.ConnectionProvider)
        { }
    }
}
