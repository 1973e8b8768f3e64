/*
 * Typed item for the traffic-control list, built from an id and a description passed to
 * LookupValue.
 */
using DALRINOR.Common.DB.PCL;
namespace VELVATEC.Roadsoft.Crash.OM {
	public class TrafficControlLookupValue : LookupValue
	{
		public TrafficControlLookupValue()
		{
		}
		public TrafficControlLookupValue(int id, string desc) : base(id, desc)
		{
		}
	}
}
