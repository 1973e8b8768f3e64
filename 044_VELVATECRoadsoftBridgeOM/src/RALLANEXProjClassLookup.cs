/*
 * Pairs RALLANEXProjClassLookupValue, a LookupValue built from an id and a description, with a
 * Lookup that reads zlkBRIDGE_RALLANEXProjClass codes and descriptions through
 * OMDAL.ConnectionProvider, ordered by description.
 */
using System.Linq;

using DALRINOR.Common.DB.PCL;

using static VELVATEC.Roadsoft.Bridge.OM.DAL;


namespace VELVATEC.Roadsoft.Bridge.OM
{
	public class RALLANEXProjClassLookupValue : LookupValue
	{
		public RALLANEXProjClassLookupValue()
		{
		}

		public RALLANEXProjClassLookupValue(int id, string desc)
			: base(id, desc)
		{
		}
	}


	public class RALLANEXProjClassLookup : Lookup<RALLANEXProjClassLookupValue>
	{

		public RALLANEXProjClassLookup()
			: base("SELECT Code, description FROM zlkBRIDGE_RALLANEXProjClass ORDER BY description", OMDAL.ConnectionProvider)
		{ }
	}
}
