/*
 * RampSiteSubTypeSA lookup entries and the list that loads them: code and description pairs from
 * zlkINTCHG_RampSiteSubTypeSA, ordered by description, queried through the global user's
 * connection info.
 */
using System.Linq;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Core;


namespace VELVATEC.Roadsoft.Interchange
{
	public class RampSiteSubTypeSALookupValue : LookupValue
	{
		public RampSiteSubTypeSALookupValue()
			: base()
		{
		}

		public RampSiteSubTypeSALookupValue(int id, string desc)
			: base(id, desc)
		{
		}
	}

	public class RampSiteSubTypeSALookup : Lookup<RampSiteSubTypeSALookupValue>
	{
		public RampSiteSubTypeSALookup()
			: base("SELECT code, description FROM zlkINTCHG_RampSiteSubTypeSA ORDER BY description", CoreUtils.GlobalUserInfo.ConnectionInfo)
		{
		}
	}
}
