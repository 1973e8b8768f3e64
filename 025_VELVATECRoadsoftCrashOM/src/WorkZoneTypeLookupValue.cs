/*
 * Typed work-zone-type item, built from an id and a description passed to LookupValue.
 */
using DALRINOR.Common.DB.PCL;
namespace VELVATEC.Roadsoft.Crash.OM {
	public class WorkZoneTypeLookupValue : LookupValue
	{
		public WorkZoneTypeLookupValue()
		{
		}
		public WorkZoneTypeLookupValue(int id, string desc) : base(id, desc)
		{
		}
	}
}
