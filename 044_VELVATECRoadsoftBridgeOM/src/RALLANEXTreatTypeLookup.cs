/*
 * Holds the lookup of RALLANEXTreatType codes and descriptions from zlkBRIDGE_RALLANEXTreatType,
 * sorted by description and read through OMDAL.ConnectionProvider. A second constructor narrows
 * the rows to one ProjClassCode.
 */
using System.Linq;

using DALRINOR.Common.DB.PCL;

using static VELVATEC.Roadsoft.Bridge.OM.DAL;


namespace VELVATEC.Roadsoft.Bridge.OM
{
	public class RALLANEXTreatTypeLookupValue : LookupValue
	{
		public RALLANEXTreatTypeLookupValue()
		{
		}

		public RALLANEXTreatTypeLookupValue(int id, string desc)
			: base(id, desc)
		{
		}
	}


	public class RALLANEXTreatTypeLookup : Lookup<RALLANEXTreatTypeLookupValue>
	{
		public RALLANEXTreatTypeLookup()
			: base("SELECT Code, description FROM zlkBRIDGE_RALLANEXTreatType ORDER BY description", OMDAL.ConnectionProvider)
		{ }

		/// <summary>
		/// The integer is written straight into the SQL text: ProjClass 4 yields WHERE
		/// ProjClassCode = 4 ahead of the ORDER BY.
		/// </summary>
		public RALLANEXTreatTypeLookup(int ProjClass)
			: base("SELECT Code, description FROM zlkBRIDGE_RALLANEXTreatType WHERE ProjClassCode = " + ProjClass.ToString() + " ORDER BY description", OMDAL.ConnectionProvider)

		{ }
	}
}
