/*
 * Lists traffic-control codes from a query on their table that selects Code and Description and
 * sorts by Description, run through OMDAL's connection provider.
 */
using System.Linq;
using static VELVATEC.Roadsoft.Crash.OM.DAL;
using DALRINOR.Common.DB.PCL;
namespace VELVATEC.Roadsoft.Crash.OM {
	public class TrafficControlLookup : Lookup<TrafficControlLookupValue>
	{
		public TrafficControlLookup() : base("SELECT Code, Description FROM dbo.zlkCRASH_TrafficControl ORDER BY Description", OMDAL.ConnectionProvider)
		{
		}
	}
}
