/*
 * Typed item for the great-injury-severity list, built from an id and a description passed to
 * LookupValue.
 */
using DALRINOR.Common.DB.PCL;
namespace VELVATEC.Roadsoft.Crash.OM {
	public class GreatInjurySeverityLookupValue : LookupValue
	{
		public GreatInjurySeverityLookupValue()
		{
		}
		public GreatInjurySeverityLookupValue(int id, string desc) : base(id, desc)
		{
		}
	}
}
