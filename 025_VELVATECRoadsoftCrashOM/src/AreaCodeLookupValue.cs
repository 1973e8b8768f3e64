/*
 * Typed area-code item, built from an id and a description passed straight to LookupValue.
 */
using DALRINOR.Common.DB.PCL;
namespace VELVATEC.Roadsoft.Crash.OM {
	public class AreaCodeLookupValue : LookupValue
	{
		public AreaCodeLookupValue()
		{
		}
		public AreaCodeLookupValue(int id, string desc) : base(id, desc)
		{
		}
	}
}
