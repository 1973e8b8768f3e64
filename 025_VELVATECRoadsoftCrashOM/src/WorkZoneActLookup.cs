/*
 * Declares both the typed work-zone activity item and its list. The item is built from an id and a
 * description, and the list queries Code and Description from the work-zone activity table, sorted
 * by Description, through OMDAL's connection provider.
 */
using System.Linq;
using static VELVATEC.Roadsoft.Crash.OM.DAL;
using DALRINOR.Common.DB.PCL;
namespace VELVATEC.Roadsoft.Crash.OM {
	public class WorkZoneActLookupValue : LookupValue
	{
		public WorkZoneActLookupValue()
		{
		}
		public WorkZoneActLookupValue(int id, string desc) : base(id, desc)
		{
		}
	}

	public class WorkZoneActLookup : Lookup<WorkZoneActLookupValue>
	{
		public WorkZoneActLookup() : base("SELECT Code, Description FROM dbo.zlkCRASH_WorkZoneAct ORDER BY Description", OMDAL.ConnectionProvider)
		{
		}
	}
}
