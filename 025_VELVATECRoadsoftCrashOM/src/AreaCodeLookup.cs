/*
 * Lists area codes from a query on the area-code table that selects Code and Description and sorts
 * by Description, run through OMDAL's connection provider.
 */
using System.Linq;
using static VELVATEC.Roadsoft.Crash.OM.DAL;
using DALRINOR.Common.DB.PCL;
namespace VELVATEC.Roadsoft.Crash.OM {
	public class AreaCodeLookup : Lookup<AreaCodeLookupValue>
	{
		public AreaCodeLookup() : base("SELECT Code, Description FROM dbo.zlkCRASH_AreaCode ORDER BY Description", OMDAL.ConnectionProvider)
		{
		}
	}
}
