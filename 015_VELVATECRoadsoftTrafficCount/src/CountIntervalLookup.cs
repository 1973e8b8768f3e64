/*
 * Provides interval values, including a shared 'Undefined' value with ID 0, and a lookup that
 * loads every interval code and description ordered by code over the global user connection.
 */
using DALRINOR.Common.DB.PCL;

using VELVATEC.Roadsoft.Core;

using Value = VELVATEC.Roadsoft.TrafficCount.CountIntervalLookupValue;

namespace VELVATEC.Roadsoft.TrafficCount
{
    public class CountIntervalLookupValue : LookupValue
    {
        public static readonly CountIntervalLookupValue UndefinedValue = new CountIntervalLookupValue(0, "Undefined");
        public CountIntervalLookupValue() { }
        public CountIntervalLookupValue(int id, string desc) : base(id, desc) { }
    }

    public class CountIntervalLookup : Lookup<Value>
    {
        public CountIntervalLookup()
            : base("SELECT code, description FROM zlkTCount_Intervals ORDER BY Code", CoreUtils.GlobalUserInfo.ConnectionInfo) { }
    }
}
