/*
 * Adapts the generic FilterBuilder to URCI samples by supplying the SQL pieces it assembles. The
 * FROM clause pairs each sample with its row in the shape table. The join clause adds one join set
 * for each criteria table the filter refers to. The select returns distinct shape IDs and UIDs.
 * Before the query runs, the base temp tables are filled, then #URCIData when the criteria use it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Data.SqlClient;

using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Filter;

using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL;


namespace VELVATEC.Roadsoft.Road
{
	public class URCISampleFilterBuilder : FilterBuilder
	{
		/// <summary>
		/// Passes the layer type and the table that lists the filterable fields for this layer.
		/// </summary>
		public URCISampleFilterBuilder()
			: base(RoadsoftLayerType.URCISample, "zlkFILTERFields_URCISample")
		{
		}


		public override string RetrievedRecordsCaptionForNoCriteria
		{
			get
			{
				int totalRecords = 0;
				// If the scalar does not parse as an integer, TryParse leaves totalRecords at 0. A
				// count of 125 gives "125 URCI Sample(s) [unfiltered]".
				Int32.TryParse(DALUtils.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT COUNT(ID) FROM dbo.URCI_Sample WITH (NOLOCK)").ToSafeString(), out totalRecords);
				return String.Format("{0} URCI Sample(s) [unfiltered]", totalRecords);
			}
		}

		protected override void PopulateTempTable_SavedFilter(SqlConnection connection, bool equals, List<short> filterIDs)
		{
			// A fresh builder of this type and the sample table name are handed to the base
			// routine, and the builder is disposed afterwards.
			using ( FilterBuilder builder = new URCISampleFilterBuilder() )
			{
				base.PopulateTempTable_SavedFilter(connection, equals, filterIDs, builder, "dbo.URCI_Sample");
			}
		}

		/// <summary>
		/// Creates a temp table used to store the URCI sample distress data
		/// </summary>
		private void PopulateTempTable_URCIData(SqlConnection connection)
		{
			// Local temp tables live for the connection's session, so a later call on the same
			// connection keeps the first copy and does not reload it.
			if ( !CommonDBUtils.TempTableExists(connection, "#URCIData") )
			{
				string sqlStmt = "CREATE TABLE #URCIData (SampleID int, DistressType smallint, Severity varchar(1), Quantity numeric(6,1), Density numeric(6,1), DeductValue smallint)";
				DALUtils.Inline.ExecuteNonQuery(connection, sqlStmt);

				// Copies every sample-data row, then indexes SampleID, the column used in the
				// #URCIData join.
				sqlStmt = "INSERT INTO #URCIData\r\n"
					+ "                SELECT SampleID, DistressType, Severity, Quantity, Density, DeductValue\r\n"
					+ "                FROM dbo.URCI_SampleData WITH (NOLOCK)\r\n"
					+ "                CREATE INDEX IX_tmpURCIData on #URCIData (SampleID);";
				DALUtils.Inline.ExecuteNonQuery(connection, sqlStmt);
			}
		}

		#region Overrides
		protected override string RetrieveRecords_BuildFromStatement()
		{
			// The alias shp is what the SELECT statement reads from.
			return "FROM dbo.URCI_Sample WITH (NOLOCK) INNER JOIN RSUser.TTK_URCI_FEA shp WITH (NOLOCK) ON dbo.URCI_Sample.ID=shp.ID";
		}
		protected override string RetrieveRecords_BuildJoinClause()
		{
			string joinClause = String.Empty;
			List<string> criteriaTables = ListCriteriaTables();

			foreach ( string s in criteriaTables )
			{
				// Table names are lowercased, so the matching ignores case.
				switch ( s.ToLower() )
				{
					case "fw_fwsegmst":
						// The Contains check keeps FW_FWSegMst from being joined twice when both
						// fw tables appear. A sample joins a segment only if it lies wholly inside
						// it: with a segment from 0.0 to 1.0, a sample from 0.2 to 0.5 matches and
						// one from 0.8 to 1.2 does not.
						if ( joinClause.Contains(" INNER JOIN dbo.FW_FWSegMst ") == false )
							joinClause += " INNER JOIN dbo.FW_FWSegMst "
										+ "WITH (NOLOCK) ON dbo.URCI_Sample.PRNo=dbo.FW_FWSegMst.PRNo "
										+ "AND dbo.URCI_Sample.BMP>=dbo.FW_FWSegMst.BMP AND dbo.URCI_Sample.EMP<=dbo.FW_FWSegMst.EMP ";
						break;
					case "fw_fwsegirrdata":
						if ( joinClause.Contains(" INNER JOIN dbo.FW_FWSegMst ") == false )
							joinClause += " INNER JOIN dbo.FW_FWSegMst "
										+ "WITH (NOLOCK) ON dbo.URCI_Sample.PRNo=dbo.FW_FWSegMst.PRNo "
										+ "AND dbo.URCI_Sample.BMP>=dbo.FW_FWSegMst.BMP AND dbo.URCI_Sample.EMP<=dbo.FW_FWSegMst.EMP ";

						joinClause += " INNER JOIN dbo.FW_FWSegIRRData "
										+ "WITH (NOLOCK) on dbo.FW_FWSegMst.ID=dbo.FW_FWSegIRRData.FWSegID";
						break;
					case "#roadfilter":
					case "road_segment":
					case "#restriction":
					case "#aadt":
					case "#adtlast":
					case "#rudesig":
					case "#traffic":
					case "#fedaid":
					case "#boundary":
					case "#nhs":
						// A sample matches a segment if its start lies in [BMP, EMP) or its end
						// lies in (BMP, EMP]. With a segment from 1.0 to 2.0, a sample from 0.5 to
						// 1.5 matches through its end. A sample overlapping two segments joins
						// both, which is why the SELECT uses DISTINCT.
						if ( joinClause.Contains(" INNER JOIN dbo.ROAD_Segment ") == false )
							joinClause += " INNER JOIN dbo.ROAD_Segment WITH (NOLOCK) ON dbo.URCI_Sample.PRNo=dbo.ROAD_Segment.PRNo "
									+ "AND  " +
										"(" +
											"(dbo.URCI_Sample.BMP>=dbo.ROAD_Segment.BMP AND dbo.URCI_Sample.BMP<dbo.ROAD_Segment.EMP) "
											+ "OR "
											+ "(dbo.URCI_Sample.EMP>dbo.ROAD_Segment.BMP AND dbo.URCI_Sample.EMP<=dbo.ROAD_Segment.EMP)"
										+ ") ";
						break;
					case "road_traffic":
						if ( joinClause.Contains(" INNER JOIN dbo.ROAD_Segment ") == false )
							joinClause += " INNER JOIN dbo.ROAD_Segment WITH (NOLOCK) ON dbo.URCI_Sample.PRNo=dbo.ROAD_Segment.PRNo "
									+ "AND  " +
										"(" +
											"(dbo.URCI_Sample.BMP>=dbo.ROAD_Segment.BMP AND dbo.URCI_Sample.BMP<dbo.ROAD_Segment.EMP) "
											+ "OR "
											+ "(dbo.URCI_Sample.EMP>dbo.ROAD_Segment.BMP AND dbo.URCI_Sample.EMP<=dbo.ROAD_Segment.EMP)"
										+ ") ";
						// The LEFT JOIN keeps segments that have no traffic rows.
						joinClause += " LEFT JOIN dbo.ROAD_Traffic WITH (NOLOCK) ON dbo.ROAD_Segment.ID=dbo.ROAD_Traffic.SegmentID ";
						break;
					case "zlkfw_fips":
						if ( joinClause.Contains(" INNER JOIN dbo.ROAD_Segment ") == false )
							joinClause += " INNER JOIN dbo.ROAD_Segment WITH (NOLOCK) ON dbo.URCI_Sample.PRNo=dbo.ROAD_Segment.PRNo "
									+ "AND  " +
										"(" +
											"(dbo.URCI_Sample.BMP>=dbo.ROAD_Segment.BMP AND dbo.URCI_Sample.BMP<dbo.ROAD_Segment.EMP) "
											+ "OR "
											+ "(dbo.URCI_Sample.EMP>dbo.ROAD_Segment.BMP AND dbo.URCI_Sample.EMP<=dbo.ROAD_Segment.EMP)"
										+ ") ";
						// Matches the segment's city or township code to the FIPS lookup.
						joinClause += " INNER JOIN zlkFW_FIPS WITH (NOLOCK) ON dbo.ROAD_Segment.CityTwp=zlkFW_FIPS.FIPSCODE ";
						break;
					case "#savedfilter":
                        // The LEFT JOIN keeps every sample, whether or not it appears in
                        // #SavedFilter.
                        joinClause += " LEFT JOIN #SavedFilter ON dbo.URCI_Sample.ID=#SavedFilter.ID ";
						break;
					case "#urcidata":
						joinClause += " INNER JOIN #URCIData ON dbo.URCI_Sample.ID=#URCIData.SampleID ";
						break;
					// The sample table is already in the FROM clause, so it needs no join.
					case "urci_sample":
						break;
					default:
						// Unknown table names add no join and only write a debug message.
						Debug.WriteLine("Skipped JOIN generation for criteria table name: [" + s + "]");
						break;
				}
			}

			// The base class's joins are appended after this builder's joins.
			joinClause = joinClause + base.RetrieveRecords_BuildJoinClause();
			return joinClause;
		}
		protected override string RetrieveRecords_BuildSelectStatement()
		{
			// DISTINCT collapses the repeated rows produced when range joins match a sample to
			// several segments.
			return "SELECT DISTINCT shp.ID, shp.UID ";
		}

		protected override void RetrieveRecords_PopulateTempTables(SqlConnection connection)
		{
			// The base temp tables are filled first; #URCIData is then built only if the criteria
			// list it.
			base.RetrieveRecords_PopulateTempTables(connection);

			foreach ( string s in ListCriteriaTempTables() )
			{
				switch ( s.ToLower() )
				{
					case "#urcidata":
						PopulateTempTable_URCIData(connection);
						break;
				}
			}
		}
		#endregion Overrides
	}
}
