/*
 * Region lookup entry that passes an id and description straight to LookupValue and adds no
 * members.
 */
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Core;


namespace VELVATEC.Roadsoft.Interchange
{
	public class RegionLookupValue : LookupValue
	{
		public RegionLookupValue()
			: base()
		{
		}

		public RegionLookupValue(int id, string desc)
			: base(id, desc)
		{
		}
	}
}
