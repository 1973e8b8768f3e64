/*
 * County lookup entries and the list that loads them: a fixed 'Unknown' row with code 0 plus each
 * distinct COCODE and County pair from zlk_FipsJalletec, sorted by COCODE across the whole union.
 */
using System.Linq;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Core;


namespace VELVATEC.Roadsoft.Interchange
{
	public class CountyLookupValue : LookupValue
	{
		public CountyLookupValue()
			: base()
		{
		}

		public CountyLookupValue(int id, string desc)
			: base(id, desc)
		{
		}
	}

	public class CountyLookup : Lookup<CountyLookupValue>
	{
        public CountyLookup()
            : base("SELECT 0 AS COCODE, 'Unknown' AS 'County' UNION ALL SELECT DISTINCT COCODE, County from zlk_FipsJalletec ORDER BY COCODE", CoreUtils.GlobalUserInfo.ConnectionInfo)
		{
		}
	}
}
