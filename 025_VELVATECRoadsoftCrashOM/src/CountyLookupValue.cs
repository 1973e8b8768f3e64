/*
 * Typed county item, built from an id and a description passed straight to LookupValue.
 */
using DALRINOR.Common.DB.PCL;
namespace VELVATEC.Roadsoft.Crash.OM {
	public class CountyLookupValue : LookupValue
	{
		public CountyLookupValue()
		{
		}
		public CountyLookupValue(int id, string desc) : base(id, desc)
		{
		}
	}
}
