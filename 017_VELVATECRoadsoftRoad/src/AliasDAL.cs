/*
 * Runs the street-name alias stored procedures for a road segment. Both lookups call
 * ROAD_AliasesSelect with the segment ID. The single-alias lookup also passes @AliasID. Save sends
 * every alias field through ROAD_AliasCreateUpdate and casts the procedure's scalar result to int.
 */
using System;
using System.Data;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;
using VELVATEC.Roadsoft.Road.OM;

namespace VELVATEC.Roadsoft.Road
{
	/// <summary>
	/// Performs DB routines for street name aliases.
	/// </summary>
	public class AliasDAL : DALBase, IAliasDAL
	{		
		public AliasDAL(IDBConnectionProvider connectionProvider) : base (connectionProvider)
		{
		}
		public DataTable GetAlias(int id, int segmentID)
		{
			return Procs.GetDataTable(ConnectionProvider,true,"ROAD_AliasesSelect", new object[] {"@SegmentID", segmentID, "@AliasID", id} );
		}

		public DataTable GetAliases(int segmentID)
		{
			return Procs.GetDataTable(ConnectionProvider,true,"ROAD_AliasesSelect", new object[] {"@SegmentID", segmentID});
		}
		public int Save(Alias alias, int segmentID)
		{
			// Casting the scalar to int throws if the procedure returns null or a non-int value.
			return (int)Procs.GetScalar(ConnectionProvider,"dbo.ROAD_AliasCreateUpdate",
				new object[] {"@ID", alias.ID, "@SegmentID", segmentID, "@PrefixDir", alias.DirectionPrefix, "@Name", alias.Name,
								 "@Type", alias.Type, "@SuffixDir", alias.DirectionSuffix, "@FullName", alias.FullName, "@IsDefault", alias.IsDefault});
		}
	}
}
