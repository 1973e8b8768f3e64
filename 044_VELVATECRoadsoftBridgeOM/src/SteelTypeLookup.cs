/*
 * Pairs SteelTypeLookupValue, a LookupValue built from an id and a description, with a Lookup
 * reading zlkBRIDGE_SteelType codes and descriptions, sorted by description, via
 * OMDAL.ConnectionProvider.
 */
using System.Linq;

using DALRINOR.Common.DB.PCL;

using static VELVATEC.Roadsoft.Bridge.OM.DAL;


namespace VELVATEC.Roadsoft.Bridge.OM
{
	public class SteelTypeLookupValue : LookupValue
	{
		public SteelTypeLookupValue()
		{
		}

		public SteelTypeLookupValue(int id, string desc)
			: base(id, desc)
		{
		}
	}


	public class SteelTypeLookup : Lookup<SteelTypeLookupValue>
	{
		public SteelTypeLookup()
			: base("SELECT Code, description FROM zlkBRIDGE_SteelType ORDER BY description", OMDAL.ConnectionProvider)
		{ }
	}
}
