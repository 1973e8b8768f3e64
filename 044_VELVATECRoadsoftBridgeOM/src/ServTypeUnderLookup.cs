/*
 * Loads distinct Code and Description pairs from zlkBRIDGE_ServiceTypeUnder through
 * OMDAL.ConnectionProvider, with no ORDER BY.
 */
using System.Linq;
using System.Data.SqlClient;

using DALRINOR.Common.DB.PCL;

using static VELVATEC.Roadsoft.Bridge.OM.DAL;


namespace VELVATEC.Roadsoft.Bridge.OM
{
	public class ServTypeUnderLookup : Lookup<ServTypeUnderLookupValue>
	{
		public ServTypeUnderLookup()
			: base("SELECT DISTINCT Code, Description from zlkBRIDGE_ServiceTypeUnder", OMDAL.ConnectionProvider)
		{ }
	}
}
