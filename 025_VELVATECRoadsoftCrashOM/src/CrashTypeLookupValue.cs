/*
 * Typed crash-type item, built from an id and a description passed to LookupValue.
 */
using DALRINOR.Common.DB.PCL;
namespace VELVATEC.Roadsoft.Crash.OM {
	public class CrashTypeLookupValue : LookupValue
	{
		public CrashTypeLookupValue()
		{
		}
		public CrashTypeLookupValue(int id, string desc) : base(id, desc)
		{
		}
	}
}
