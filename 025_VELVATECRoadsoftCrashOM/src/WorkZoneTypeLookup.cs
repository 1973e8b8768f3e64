/*
 * Lists work-zone types from a query on their table that selects Code and Description and sorts by
 * Description, run through OMDAL's connection provider.
 */
using System.Linq;
using static VELVATEC.Roadsoft.Crash.OM.DAL;
using DALRINOR.Common.DB.PCL;
namespace VELVATEC.Roadsoft.Crash.OM {
	public class WorkZoneTypeLookup : Lookup<WorkZoneTypeLookupValue>
	{
		public WorkZoneTypeLookup() : base("SELECT Code, Description FROM dbo.zlkCRASH_WorkZoneType ORDER BY Description", OMDAL.ConnectionProvider)
		{
		}
	}
}
