/*
 * Pairs WaterwayAdequacyLookupValue, a LookupValue constructed from an id and a description, with
 * a Lookup that reads zlkBRIDGE_WaterwayAdequacy codes and descriptions, sorted by description,
 * through OMDAL.ConnectionProvider.
 */
using System.Linq;

using DALRINOR.Common.DB.PCL;

using static VELVATEC.Roadsoft.Bridge.OM.DAL;


namespace VELVATEC.Roadsoft.Bridge.OM
{
	public class WaterwayAdequacyLookupValue : LookupValue
	{
		public WaterwayAdequacyLookupValue()
		{
		}

		public WaterwayAdequacyLookupValue(int id, string desc)
			: base(id, desc)
		{
		}
	}


	public class WaterwayAdequacyLookup : Lookup<WaterwayAdequacyLookupValue>
	{
		public WaterwayAdequacyLookup()
			: base("SELECT Code, description FROM zlkBRIDGE_WaterwayAdequacy ORDER BY description", OMDAL.ConnectionProvider)
		{ }
	}
}
