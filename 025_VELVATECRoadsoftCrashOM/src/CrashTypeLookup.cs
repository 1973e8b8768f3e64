/*
 * Lists crash types from a query on the crash-type table that selects Code and Description and
 * sorts by Description, run through OMDAL's connection provider.
 */
using System.Linq;
using static VELVATEC.Roadsoft.Crash.OM.DAL;
using DALRINOR.Common.DB.PCL;
namespace VELVATEC.Roadsoft.Crash.OM {
	public class CrashTypeLookup : Lookup<CrashTypeLookupValue>
	{
		public CrashTypeLookup() : base("SELECT Code, Description FROM dbo.zlkCRASH_CrashType ORDER BY Description", OMDAL.ConnectionProvider)
		{
		}
	}
}
