/*
 * Pairs SurfaceTypeLookupValue, a LookupValue built from an id and a description, with a Lookup
 * loading zlkBRIDGE_SurfaceType codes and descriptions by description order through
 * OMDAL.ConnectionProvider.
 */
using System.Linq;

using DALRINOR.Common.DB.PCL;

using static VELVATEC.Roadsoft.Bridge.OM.DAL;


namespace VELVATEC.Roadsoft.Bridge.OM
{
	public class SurfaceTypeLookupValue : LookupValue
	{
		public SurfaceTypeLookupValue()
		{
		}

		public SurfaceTypeLookupValue(int id, string desc)
			: base(id, desc)
		{
		}
	}


	public class SurfaceTypeLookup : Lookup<SurfaceTypeLookupValue>
	{
		public SurfaceTypeLookup()
			: base("SELECT Code, description FROM zlkBRIDGE_SurfaceType ORDER BY description", OMDAL.ConnectionProvider)
		{ }
	}
}
