using System.Linq;
using VELVATEC.Roadsoft.Crash.DAL;
using DALRINOR.Common.DB.PCL;
namespace VELVATEC.Roadsoft.Crash.OM {
	public class WorkZoneTypeLookup : Lookup<WorkZoneTypeLookupValue>
	{
		/// <summary>
		/// Sorted by description; the editor list shows this order.
		/// </summary>
		public WorkZoneTypeLookup() : base("SELECT Code, Description FROM dbo.zlkCRASH_WorkZoneType ORDER BY Description", OMDAL.ConnectionProvider)
		{
		}
	}
}
