/*
 * Lists counties from a query on the county table that selects Code and Description and sorts by
 * Description, run through OMDAL's connection provider.
 */
using System.Linq;
using static VELVATEC.Roadsoft.Crash.OM.DAL;
using DALRINOR.Common.DB.PCL;
namespace VELVATEC.Roadsoft.Crash.OM {
	public class CountyLookup : Lookup<CountyLookupValue>
	{
		public CountyLookup() : base("SELECT Code, Description FROM dbo.zlkCRASH_County ORDER BY Description", OMDAL.ConnectionProvider)
		{
		}
	}
}
