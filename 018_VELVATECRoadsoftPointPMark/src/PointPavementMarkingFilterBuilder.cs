/*
 * Builds the SQL pieces the shared filter engine uses to retrieve point pavement marks. These are
 * a FROM over points joined to their map features, a DISTINCT select of feature ID and UID, and
 * extra joins for each table named in the current criteria. The join builder walks
 * ListCriteriaTables once, checking the text built so far for most tables to avoid joining twice,
 * then appends the base class joins. Saved filters go through a second builder of the same type
 * that shares this one's custom fields set.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.Extensions.PCL;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Core;
using DALRINOR.Common.DB.PCL.CustomFields;
using VELVATEC.Roadsoft.Core.Filter;

using DALRINOR.Common.DB;
using DALRINOR.Common.DB.DALUtils;

using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.PointPMark
{
    using System.Collections.Generic;

    using DALRINOR.Entity.Storage;

    class PointPavementMarkingFilterBuilder : FilterBuilder
    {
        public PointPavementMarkingFilterBuilder()
            : base(RoadsoftLayerType.PointPavementMarking, "zlkFILTERFields_PMark_Point")
        {
        }

        /// <summary>
        /// Counts all point marks without filtering: 37 rows gives "37 Point PMark(s)
        /// [unfiltered]".
        /// </summary>
        public override string RetrievedRecordsCaptionForNoCriteria
        {
            get
            {
                var count = DAL.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, @"SELECT COUNT(ID) FROM dbo.PMARK_Point WITH (NOLOCK)").ToSafeString().TryParseInt();
                return string.Format("{0} Point PMark(s) [unfiltered]", count);
            }
        }

        /// <summary>
        /// A separate builder shares this one's custom field definitions, is handed to the base to
        /// fill the saved-filter temp table for dbo.PMARK_Point, and is disposed afterwards.
        /// </summary>
        protected override void PopulateTempTable_SavedFilter(SqlConnection connection, bool equals, List<short> filterIDs)
        {
            using (var pmFilterBuilder = new PointPavementMarkingFilterBuilder())
            {
                pmFilterBuilder.CustomFieldsDBSet = this.CustomFieldsDBSet;
                base.PopulateTempTable_SavedFilter(connection, equals, filterIDs, pmFilterBuilder, "dbo.PMARK_Point");
            }
        }

        /// <summary>
        /// RetrieveRecords_BuildSelectStatement reads the shp alias; each point appears once per
        /// matching feature row.
        /// </summary>
        protected override string RetrieveRecords_BuildFromStatement()
        {
            return "FROM dbo.PMARK_Point WITH (NOLOCK) INNER JOIN RSUser.TTK_PMarkP_FEA shp WITH (NOLOCK) ON dbo.PMARK_Point.ID=shp.ID";
        }

        /// <summary>
        /// Table names are matched case-insensitively. The duplicate checks compare against the
        /// exact join text added below, so the two must stay in sync.
        /// </summary>
        protected override string RetrieveRecords_BuildJoinClause()
        {
            string join = String.Empty;

            foreach (string table in base.ListCriteriaTables())
            {
                switch (table.ToLower())
                {
                    case "fw_fwsegmst":
                        if (!join.Contains(" INNER JOIN dbo.FW_FWSegMst "))
                        join += " INNER JOIN dbo.FW_FWSegMst WITH (NOLOCK) ON dbo.PMARK_Point.FWSegID=dbo.FW_FWSegMst.ID ";
                        break;

                    case "fw_fwsegirrdata":
                        if (!join.Contains(" INNER JOIN dbo.FW_FWSegIRRData "))
                        join += " INNER JOIN dbo.FW_FWSegIRRData WITH (NOLOCK) ON dbo.PMARK_Point.FWSegID=dbo.FW_FWSegIRRData.FWSegID ";
                        break;

                    case "road_traffic":
                        // A road segment matches on the same framework segment, with the point's
                        // MP inside the segment's BMP to EMP range, ends included.
                        if (!join.Contains(" INNER JOIN dbo.ROAD_Segment "))
                            join += " INNER JOIN dbo.ROAD_Segment WITH (NOLOCK) ON dbo.PMARK_Point.FWSegID=dbo.ROAD_Segment.FWSegID AND dbo.PMARK_Point.MP>=dbo.ROAD_Segment.BMP AND dbo.PMARK_Point.MP<=dbo.ROAD_Segment.EMP ";
                        join += " LEFT JOIN dbo.ROAD_Traffic WITH (NOLOCK) ON dbo.ROAD_Segment.ID=dbo.ROAD_Traffic.SegmentID ";
                        break;

                    case "zlkfw_fips":
                        if (!join.Contains(" INNER JOIN dbo.ROAD_Segment "))
                            join += " INNER JOIN dbo.ROAD_Segment WITH (NOLOCK) ON dbo.PMARK_Point.FWSegID=dbo.ROAD_Segment.FWSegID AND dbo.PMARK_Point.MP>=dbo.ROAD_Segment.BMP AND dbo.PMARK_Point.MP<=dbo.ROAD_Segment.EMP ";
                        join += " INNER JOIN zlkFW_FIPS WITH (NOLOCK) ON dbo.ROAD_Segment.CityTwp=zlkFW_FIPS.FIPSCODE ";
                        break;

                    // The LEFT JOIN keeps points that have no row in #SavedFilter.
                    case "#savedfilter":
                        join += " LEFT JOIN #SavedFilter ON dbo.PMARK_Point.ID=#SavedFilter.ID ";
                        break;

                    case "pmark_pointmaintlatest_view":
                        join += "inner join dbo.PMark_PointMaintLatest_VIEW on dbo.PMark_PointMaintLatest_VIEW.PMarkID = dbo.PMARK_Point.ID ";
                        break;

                    case "pmark_maintenance":
                        join += "inner join dbo.PMARK_Maintenance on dbo.PMARK_Maintenance.PMarkID = dbo.PMARK_Point.ID  ";
                        break;

                    case "pointpmark_hasdocattachments_view":
                        join += "inner join dbo.PointPMark_HasDocAttachments_VIEW on dbo.PointPMark_HasDocAttachments_VIEW.PMARK_PointID = dbo.PMARK_Point.ID ";
                        break;

                    case "pmark_pointcustomfields":
                        if (!join.Contains(" INNER JOIN dbo.PMARK_PointCustomFields "))
                        join += " INNER JOIN dbo.PMARK_PointCustomFields ON dbo.PMARK_Point.ID=dbo.PMARK_PointCustomFields.ID ";
                        break;

                    // Work orders are reached through PMARK_WOPMark, so naming either table adds
                    // both joins, and a later mention of either is skipped once both are present.
                    case "pmark_workorder":
                        if (join.Contains(" INNER JOIN PMARK_WorkOrder "))
                            break;
                        if (!join.Contains(" INNER JOIN PMARK_WOPMark "))
                            join += " INNER JOIN PMARK_WOPMark WITH (NOLOCK) ON dbo.PMARK_Point.ID=PMARK_WOPMark.PointMarkID ";
                        join += " INNER JOIN PMARK_WorkOrder WITH (NOLOCK) ON PMARK_WOPMark.WOItemID=PMARK_WorkOrder.ID ";
                        break;

                    case "pmark_wopmark":
                        if (join.Contains(" INNER JOIN PMARK_WOPMark "))
                            break;
                        if (!join.Contains(" INNER JOIN PMARK_WorkOrder "))
                            join += " INNER JOIN PMARK_WOPMark WITH (NOLOCK) ON dbo.PMARK_Point.ID=PMARK_WOPMark.PointMarkID ";
                        join += " INNER JOIN PMARK_WorkOrder WITH (NOLOCK) ON PMARK_WOPMark.WOItemID=PMARK_WorkOrder.ID ";
                        break;

                    // The point table is already in the FROM clause.
                    case "pmark_point":
                        break;

                    default:
                        // Road segment criteria and the base class road filter temp tables both
                        // rely on the ROAD_Segment join; BETWEEN includes both ends, matching the
                        // range used above.
                        if (table.EqualsIgnoreCase("road_segment") || base.RoadFilterTempTables.Contains(table.ToLower()))
                        {
                            if (!join.Contains(" INNER JOIN dbo.ROAD_Segment "))
                                join += " INNER JOIN dbo.ROAD_Segment WITH (NOLOCK) ON dbo.PMARK_Point.FWSegID=dbo.ROAD_Segment.FWSegID AND dbo.PMARK_Point.MP BETWEEN dbo.ROAD_Segment.BMP AND dbo.ROAD_Segment.EMP ";
                        }
                        break;
                }

                // For custom field lookup tables, the custom field table is joined first. The
                // first lookup column whose name occurs in the table name then picks the lookup
                // table, joined on its ID. A column Surface with lookup table S.T adds INNER JOIN
                // S.T ON S.T.ID=dbo.PMARK_PointCustomFields.Surface. First throws if no column
                // name matches.
                if (table.ToLower().Contains("pmark_pointcustomfields_lk"))
                {
                    // The lower-case comparison also recognizes the upper-case join that the
                    // switch may already have added.
                    if (!join.ToLower().Contains("inner join dbo.pmark_pointcustomfields on"))
                        join += " INNER JOIN dbo.PMARK_PointCustomFields ON dbo.PMARK_Point.ID=dbo.PMARK_PointCustomFields.ID ";
                    ICustomColumn cc = CustomFieldsDBSet.CustomLookupFields.Keys.First(c => table.ToLower().Contains(c.Name.ToLower()));
                    TableAttribute ta = this.CustomFieldsDBSet.LookupInitializer(cc).Table;
                    join += " INNER JOIN " + ta.Schema + "." + ta.Name + " ON " + ta.Schema + "." + ta.Name + ".ID=dbo.PMARK_PointCustomFields." + cc.Name + " ";
                }
            }

            // Base class joins come last, after the point-specific ones.
            return join += base.RetrieveRecords_BuildJoinClause();
        }

        /// <summary>
        /// DISTINCT removes the repeats produced by one-to-many joins such as maintenance or work
        /// orders.
        /// </summary>
        protected override string RetrieveRecords_BuildSelectStatement()
        {
            return "SELECT DISTINCT shp.ID, shp.UID ";
        }

        protected override void RetrieveRecords_PopulateTempTables(SqlConnection connection)
        {
            base.RetrieveRecords_PopulateTempTables(connection);
        }
    }
}
