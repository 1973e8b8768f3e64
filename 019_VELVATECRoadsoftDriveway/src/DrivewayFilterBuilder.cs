/*
 * Builds the SQL fragments that the base FilterBuilder assembles into a Driveway record query. The
 * FROM clause joins dbo.Driveway to the shape table aliased shp, and the select returns distinct
 * shp ID and UID. The join clause is built from the tables named by the current criteria. The
 * class also supplies a caption with the unfiltered record count, and hands saved-filter
 * temp-table population to the base using a second builder that shares this one's custom field
 * set.
 */
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Filter;

namespace VELVATEC.Roadsoft.Driveway
{
	public class DrivewayFilterBuilder : FilterBuilder
	{
		public DrivewayFilterBuilder() : base(RoadsoftLayerType.Driveway, "zlkFILTERFields_Driveway") { }

		public override string RetrievedRecordsCaptionForNoCriteria
		{
			get
			{
				// The count query runs on every read of this property. If the scalar is null or
				// not numeric, TryParse leaves totalCount at 0 and the caption reads "0
				// Driveway(s) [unfiltered]".
				var records = DALRINOR.Common.DB.PCL.DALUtils.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT COUNT(ID) FROM dbo.Driveway WITH (NOLOCK)");
				int totalCount = 0;
				int.TryParse(records.ToSafeString(), out totalCount);

				return string.Format("{0} Driveway(s) [unfiltered]", totalCount);
			}
		}

		protected override void PopulateTempTable_SavedFilter(SqlConnection connection, bool equals, List<short> filterIDs)
		{
			// A separate builder evaluates the saved filters and is disposed afterwards. It is
			// given this builder's custom field set so that saved criteria on custom fields can
			// still resolve their tables.
			using (var fb = new DrivewayFilterBuilder())
			{
				fb.CustomFieldsDBSet = this.CustomFieldsDBSet;
				base.PopulateTempTable_SavedFilter(connection, equals, filterIDs, fb, "dbo.Driveway");
			}
		}

		protected override string RetrieveRecords_BuildFromStatement()
		{
			// The alias shp is also used by the select statement, so a change to it must be made
			// in both places.
			return "FROM dbo.Driveway WITH (NOLOCK) INNER JOIN RSUser.TTK_Driveway_FEA shp WITH (NOLOCK) ON dbo.Driveway.ID=shp.ID";
		}

		protected override string RetrieveRecords_BuildJoinClause()
		{
			string joinClause = string.Empty;

			// Several criteria tables need the same ROAD_Segment join, and the Contains checks add
			// it only once. For example, road_traffic followed by zlkfw_fips adds ROAD_Segment
			// once, then ROAD_Traffic, then zlkFW_FIPS.
			foreach (var table in this.ListCriteriaTables())
			{
				switch (table.ToLower())
				{
					case "fw_fwsegmst":
						if (joinClause.Contains(" INNER JOIN dbo.FW_FWSegMst ")) { break; }
						joinClause += " INNER JOIN dbo.FW_FWSegMst WITH (NOLOCK) ON dbo.Driveway.FWSegID=dbo.FW_FWSegMst.ID ";
						break;
					case "fw_fwsegirrdata":
						joinClause += " INNER JOIN dbo.FW_FWSegIRRData WITH (NOLOCK) on dbo.Driveway.FWSegID=dbo.FW_FWSegIRRData.FWSegID";
						break;
					case "road_traffic":
						if (!joinClause.Contains(" INNER JOIN dbo.ROAD_Segment "))
						{ joinClause += " INNER JOIN dbo.ROAD_Segment WITH (NOLOCK) ON dbo.Driveway.FWSegID=dbo.ROAD_Segment.FWSegID AND dbo.Driveway.MP>=dbo.ROAD_Segment.BMP AND dbo.Driveway.MP<=dbo.ROAD_Segment.EMP "; }
						// This is a left join so that driveways whose segment has no traffic rows
						// are not dropped.
						joinClause += " LEFT JOIN dbo.ROAD_Traffic WITH (NOLOCK) ON dbo.ROAD_Segment.ID=dbo.ROAD_Traffic.SegmentID ";
						break;
					case "zlkfw_fips":
						if (!joinClause.Contains(" INNER JOIN dbo.ROAD_Segment "))
						{ joinClause += " INNER JOIN dbo.ROAD_Segment WITH (NOLOCK) ON dbo.Driveway.FWSegID=dbo.ROAD_Segment.FWSegID AND dbo.Driveway.MP>=dbo.ROAD_Segment.BMP AND dbo.Driveway.MP<=dbo.ROAD_Segment.EMP "; }
						joinClause += " INNER JOIN zlkFW_FIPS WITH (NOLOCK) ON ROAD_Segment.CityTwp=zlkFW_FIPS.FIPSCODE ";
						break;
					case "#savedfilter":
						// This is a left join, so driveways missing from #SavedFilter stay in the
						// rowset and the criteria decide their fate.
						joinClause += " LEFT JOIN #SavedFilter ON dbo.Driveway.ID=#SavedFilter.ID";
						break;
					case "driveway_hasdocattachments_view":
						joinClause += " INNER JOIN Driveway_HasDocAttachments_VIEW ON dbo.Driveway.ID=Driveway_HasDocAttachments_VIEW.DrivewayID";
						break;
					case "drivewaycustomfields":
						if (joinClause.Contains(" INNER JOIN dbo.DrivewayCustomFields ")) { break; }
						joinClause += " INNER JOIN dbo.DrivewayCustomFields ON dbo.DRIVEWAY.ID=dbo.DrivewayCustomFields.ID ";
						break;
					case "driveway":
						// Driveway is already the FROM table, so it needs no join.
						break;
					default:
						// Road filter temp tables are reached through ROAD_Segment, so only the
						// segment join is guaranteed here.
						if (table.EqualsIgnoreCase("road_segment") || base.RoadFilterTempTables.Contains(table.ToLower()))
						{
							if (!joinClause.Contains(" INNER JOIN dbo.ROAD_Segment "))
							{ joinClause += " INNER JOIN dbo.ROAD_Segment WITH (NOLOCK) ON dbo.Driveway.FWSegID=dbo.ROAD_Segment.FWSegID AND dbo.Driveway.MP BETWEEN dbo.ROAD_Segment.BMP AND dbo.ROAD_Segment.EMP "; }
						}
						break;
				}

				//Custom lookup fields
				if (table.ToLower().Contains("drivewaycustomfields_lk"))
				{
					// The comparison is lowercased so that it matches the join text added by the
					// drivewaycustomfields case.
					if (!joinClause.ToLower().Contains("inner join dbo.drivewaycustomfields on"))
					{ joinClause += " INNER JOIN dbo.DrivewayCustomFields ON dbo.DRIVEWAY.ID=dbo.DrivewayCustomFields.ID "; }
					var customField = this.CustomFieldsDBSet.CustomLookupFields.Keys.First(cc => table.ToLower().Contains(cc.Name.ToLower()));
					var lookupTableAttr = ((EntityDBInitializer)(object)this.CustomFieldsDBSet.LookupInitializer(customField)).Table;
					joinClause += " INNER JOIN " + lookupTableAttr.Schema + "." + lookupTableAttr.Name + " ON " + lookupTableAttr.Schema + "." + lookupTableAttr.Name +
						 ".ID=dbo.DrivewayCustomFields." + customField.Name + " ";
				}
			}

			// The base class's join clauses are appended after the Driveway-specific ones.
			return joinClause += base.RetrieveRecords_BuildJoinClause();
		}

		protected override string RetrieveRecords_BuildSelectStatement()
		{
			// DISTINCT is needed because the segment, traffic and lookup joins can return the same
			// driveway more than once.
			return "SELECT DISTINCT shp.ID, shp.UID ";
		}

		protected override void RetrieveRecords_PopulateTempTables(SqlConnection connection)
		{
			base.RetrieveRecords_PopulateTempTables(connection);
		}
	}
}
