/*
 * Copies staged migration data from session temp tables (the #NewFW_ and #UserRoad_ tables) into
 * the permanent framework and road tables, running every statement on the shared _Transaction and
 * reporting progress on _StatusForm. PopulateMigratedRoadData runs the steps in a fixed order:
 * framework segments and MIRE data, intersections, road segments and the values derived from them,
 * the ownership and alias helpers, the dependent road tables, and finally description cleanup and
 * priority scoring. Both helpers need ROAD_Segment to already hold the migrated rows, and they
 * select new rows by the 'New Seg' memo marker. The main method clears that marker only after the
 * helpers and the From/To updates have used it. Any failure is rethrown as a CoreException naming
 * the phase and the last sub-step.
 */
using System;
using System.Data.Common;
using System.Windows.Forms;
using System.Data.SqlClient;
using DALRINOR.Common.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road;
using VELVATEC.Roadsoft.Road.OM;



namespace VELVATEC.Roadsoft.TalvaDor
{
    partial class Migration
    {
        #region methods

        /// <summary>
        /// Performs the population of the road data for the migration
        /// </summary>
        private void PopulateMigratedRoadData()
        {
            String sPhase = "Populating Migrated Road Data";
            // Reassigned before each step so that the catch block can name the step that was
            // running when a statement failed.
            String sSubProgress = "FW Segment Master";
            String sSQL;

            _StatusForm.SetStatus(sPhase);

            try
            {
                _StatusForm.SetSubStatus(sSubProgress);

                // SELECT * relies on the temp table having the same columns, in the same order, as
                // the target table.
                sSQL = "INSERT INTO FW_FWSegMst SELECT * FROM #NewFW_FW_FWSegMst";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, 600, null);

                sSubProgress = "FW MIRE";

                _StatusForm.SetSubStatus(sSubProgress);

                sSQL = "INSERT INTO dbo.FW_MIRE SELECT * FROM #NewFW_FW_MIRE";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, 600, null);

                // Runs after the FW_MIRE insert so the procedure sees the MIRE rows just copied,
                // and it is given a larger limit (3600) than the 600 used by the other statements.
                DALUtils.Procs.ExecuteNonQuery(_Transaction, "dbo.FW_PopulateFWSegMIREData", 3600, null);

                sSubProgress = "Intersection";

                _StatusForm.SetSubStatus(sSubProgress);
              
                // Rewrites PtType 10 to 0 in the staged rows before the copy, so no intersection
                // reaches FW_Intersection with PtType 10.
                sSQL = "UPDATE #NewFW_FW_Intersection " +
                        "SET PtType=0 " +
                        "FROM #NewFW_FW_Intersection " +
                        "WHERE PtType=10";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, 600, null);
              
                sSQL = "INSERT INTO FW_Intersection SELECT * FROM #NewFW_FW_Intersection";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, 600, null);

                sSubProgress = "Road Ownership";

                _StatusForm.SetSubStatus(sSubProgress);

                // This overload is called without the numeric limit that the other calls pass.
                DALUtils.Procs.ExecuteNonQuery(_Transaction, "dbo.FW_PopulatezlkROAD_Ownership", null);

                sSubProgress = "Road Segment";

                _StatusForm.SetSubStatus(sSubProgress);

                // Update the migrated MIRE surface data 
                sSQL = "UPDATE seg " +
                        "SET seg.MIRESurfaceType=sst.MIRESurfaceType " +
                        "FROM #NewFW_ROAD_Segment seg " +
                        "   INNER JOIN dbo.ROAD_zlk_SurfaceSubType sst " +
                        "   ON seg.SurfaceSubType=sst.Code " +
                        "WHERE seg.MIRESurfaceType IS NULL";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, 600, null);

                // Get the list of fields for the ROAD_Segment table
                String sTableFields = CommonDBUtils.GetCSVTableFields(_Transaction, "ROAD_Segment");

                // SQL Server needs an explicit column list while IDENTITY_INSERT is on, so the
                // list is read from the live table. The staged segment IDs are then kept, and
                // FWSegID and the alias joins later depend on those IDs.
                sSQL = "SET IDENTITY_INSERT dbo.ROAD_Segment ON;" + Environment.NewLine +
                        "   INSERT INTO dbo.ROAD_Segment (" + sTableFields + ") " +
                        "   SELECT " + sTableFields + " " +
                        "   FROM #NewFW_ROAD_Segment;" + Environment.NewLine +
                        "   SET IDENTITY_INSERT ROAD_Segment OFF;";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, 600, null);

                // Overwrites these columns on every segment linked by FWSegID, whether migrated or
                // not, with the current framework values. It must run before the GovOwner mapping,
                // which reads Act51.
                sSQL = "UPDATE rseg " +
                        "SET rseg.Act51=fw.FW_Act51, rseg.NFC=fw.FW_NFC, rseg.RU_L=fw.FW_RU_L, rseg.RU_R=fw.FW_RU_R, rseg.NHS=fw.FW_NHS " +
                        "FROM dbo.ROAD_Segment rseg INNER JOIN dbo.FW_FWSegMst fw ON rseg.FWSegID=fw.ID";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, 600, null);

                // Maps Act51 to GovOwner. For example, Act51=4 gives 3 and Act51=6 gives 0. Rows
                // with Act51=9 keep their existing GovOwner. Rows with a NULL Act51 also stay
                // unchanged, because NOT IN evaluates to unknown for NULL.
                sSQL = "UPDATE dbo.ROAD_Segment SET GovOwner=1 WHERE Act51=1; -- State\r\n" +
                        "UPDATE dbo.ROAD_Segment SET GovOwner=2 WHERE Act51 IN (2,3); -- County\r\n" +
                        "UPDATE dbo.ROAD_Segment SET GovOwner=3 WHERE Act51 IN (4,5); -- City\r\n" +
                        "UPDATE dbo.ROAD_Segment SET GovOwner=4 WHERE Act51=7; -- Other\r\n" +
                        "UPDATE dbo.ROAD_Segment SET GovOwner=0 WHERE Act51 NOT IN (1,2,3,4,5,7,9);";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, 600, null);

                // This sub-step name is not sent to the status form. It only labels the step in
                // the error message if the helper throws.
                sSubProgress = "Updating Road Ownership";
                //Updates the City/Twp and Maintained By columns
                PopulateMigratedRoadData_UpdateRoadOwnership();

                sSubProgress = "Road Alias";
                //Updates the road alias
                PopulateMigratedRoadData_RoadAlias();            

                // Population the road alias tables
                sSubProgress = "PR Alias";

                _StatusForm.SetSubStatus(sSubProgress);

                // Runs after the segment insert because the EXISTS filter keeps only PR numbers
                // that some ROAD_Segment row uses.
                sSQL = "INSERT INTO ROAD_AliasPR (PRNo, PDir, Name, Type, SDir, FullName) " +
                        "SELECT #NewFW_AliasPR.PRNo, #NewFW_AliasPR.PDir, #NewFW_AliasPR.Name, #NewFW_AliasPR.Type, #NewFW_AliasPR.SDir, #NewFW_AliasPR.FullName " +
                        "FROM #NewFW_AliasPR " +
                        "WHERE EXISTS (SELECT 'X' FROM ROAD_Segment WHERE ROAD_Segment.PRNo=#NewFW_AliasPR.PRNo)";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, 600, null);

                // Adds staged road PR aliases only for PR numbers that have no framework alias.
                // Unlike the previous insert, these rows are not filtered by segment usage.
                sSQL = "INSERT INTO ROAD_AliasPR (PRNo, PDir, Name, Type, SDir, FullName) " +
                        "SELECT #NewFW_ROAD_AliasPR.PRNo, #NewFW_ROAD_AliasPR.PDir, #NewFW_ROAD_AliasPR.Name, #NewFW_ROAD_AliasPR.Type, #NewFW_ROAD_AliasPR.SDir, #NewFW_ROAD_AliasPR.FullName " +
                        "FROM #NewFW_ROAD_AliasPR " +
                        "WHERE NOT EXISTS (SELECT 'X' FROM #NewFW_AliasPR WHERE #NewFW_AliasPR.PRNo=#NewFW_ROAD_AliasPR.PRNo)";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, 600, null);

                // Runs last among the PR alias steps so that user-entered names overwrite
                // whichever row was inserted for a PRNo, and it flags those rows as UserDefined.
                sSQL = "UPDATE a " +
                        "SET a.PDir=u.PDir, a.Name=u.Name, a.Type=u.Type, a.SDir=u.SDir, a.FullName=u.FullName, a.UserDefined=1 " +
                        "FROM dbo.ROAD_AliasPR a INNER JOIN #UserRoad_AliasPR u ON a.PRNo=u.PRNo";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, null);

                sSubProgress = "FW Seg Alias";

                _StatusForm.SetSubStatus(sSubProgress);

                sSQL = "INSERT INTO dbo.FW_AliasFWSeg SELECT * FROM #NewFW_Alias";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, 600, null);

                sSubProgress = "AADT";

                _StatusForm.SetSubStatus(sSubProgress);

                // The AADT, curb, generic field, restriction, shoulder, surface design, traffic,
                // curvature and IRR copies below all rely on the temp and target column order
                // matching, in the same way as the first insert.
                sSQL = "INSERT INTO dbo.ROAD_AADT SELECT * FROM #NewFW_ROAD_AADT";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, 600, null);

                sSubProgress = "ADT";

                _StatusForm.SetSubStatus(sSubProgress);

                // The column list is read with the extra true argument, and the insert runs
                // without IDENTITY_INSERT.
                sTableFields = CommonDBUtils.GetCSVTableFields(_Transaction, "ROAD_ADT", true);

                sSQL = "INSERT INTO dbo.ROAD_ADT (" + sTableFields + ") " +
                        "SELECT " + sTableFields + " " +
                        "FROM #NewFW_ROAD_ADT";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, 600, null);

                sSubProgress = "Curb and Gutter";

                _StatusForm.SetSubStatus(sSubProgress);

                sSQL = "INSERT INTO dbo.ROAD_CurbGutter SELECT * FROM #NewFW_ROAD_CurbGutter";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, 600, null);

                sSubProgress = "User-Defined Fields";

                _StatusForm.SetSubStatus(sSubProgress);

                sSQL = "INSERT INTO ROAD_GenericFields SELECT * FROM #NewFW_ROAD_GenericFields";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, 600, null);

                sSubProgress = "Custom Fields";

                _StatusForm.SetSubStatus(sSubProgress);

                sSQL = "INSERT INTO ROAD_SegmentCustomFields SELECT * FROM #NewFW_ROAD_SegmentCustomFields";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, 600, null);

                // Gives every segment without a custom-fields row an empty-Guid row. Afterwards,
                // each ROAD_Segment ID has a matching ROAD_SegmentCustomFields row. It must follow
                // the staged custom-field insert so that staged rows are not duplicated.
                sSQL = "INSERT INTO dbo.ROAD_SegmentCustomFields (ID, Guid) " + 
                        "SELECT s.ID, '' as Guid " +
                        "FROM dbo.ROAD_Segment s " + 
                        "   LEFT JOIN dbo.ROAD_SegmentCustomFields cf ON s.ID=cf.ID " +
                        "WHERE cf.ID Is Null ";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, 600, null);

                sSubProgress = "History";

                _StatusForm.SetSubStatus(sSubProgress);

                sTableFields = CommonDBUtils.GetCSVTableFields(_Transaction, "ROAD_History");

                // The History, IBR, IBR Presets, Other Ratings and Scheduled Maintenance copies
                // keep their staged identity values in the same way as the segment copy.
                sSQL = "SET IDENTITY_INSERT dbo.ROAD_History ON;" + Environment.NewLine +
                        "   INSERT INTO dbo.ROAD_History (" + sTableFields + ") " +
                        "   SELECT " + sTableFields + " " +
                        "   FROM #NewFW_ROAD_History" + Environment.NewLine +
                        "   SET IDENTITY_INSERT dbo.ROAD_History OFF;";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, 600, null);

                sSubProgress = "IBR Ratings";

                _StatusForm.SetSubStatus(sSubProgress);

                sTableFields = CommonDBUtils.GetCSVTableFields(_Transaction, "ROAD_IBR");

                sSQL = "SET IDENTITY_INSERT dbo.ROAD_IBR ON;" + Environment.NewLine +
                        "   INSERT INTO dbo.ROAD_IBR (" + sTableFields + ") " +
                        "   SELECT " + sTableFields + " " +
                        "   FROM #NewFW_ROAD_IBR" + Environment.NewLine +
                        "   SET IDENTITY_INSERT dbo.ROAD_IBR OFF;";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, 600, null);

                sSubProgress = "IBR Presets";

                _StatusForm.SetSubStatus(sSubProgress);

                // Get the list of fields for the ROAD_IBR_Presets table
                sTableFields = CommonDBUtils.GetCSVTableFields(_Transaction, "ROAD_IBR_Presets");

                sSQL = "SET IDENTITY_INSERT dbo.ROAD_IBR_Presets ON;" + Environment.NewLine +
                        "   INSERT INTO dbo.ROAD_IBR_Presets (" + sTableFields + ") " +
                        "   SELECT " + sTableFields + " " +
                        "   FROM #NewFW_ROAD_IBR_Presets" + Environment.NewLine +
                        "   SET IDENTITY_INSERT dbo.ROAD_IBR_Presets OFF;";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, 600, null);

                sSubProgress = "Other Ratings";

                _StatusForm.SetSubStatus(sSubProgress);

                sTableFields = CommonDBUtils.GetCSVTableFields(_Transaction, "ROAD_OtherRatings");

                sSQL = "SET IDENTITY_INSERT dbo.ROAD_OtherRatings ON;" + Environment.NewLine +
                        "   INSERT INTO dbo.ROAD_OtherRatings (" + sTableFields + ") " +
                        "   SELECT " + sTableFields + " " +
                        "   FROM #NewFW_ROAD_OtherRatings" + Environment.NewLine +
                        "   SET IDENTITY_INSERT dbo.ROAD_OtherRatings OFF;";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, 600, null);

                sSubProgress = "Restriction";

                _StatusForm.SetSubStatus(sSubProgress);

                sSQL = "INSERT INTO ROAD_Restriction SELECT * FROM #NewFW_ROAD_Restriction";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, 600, null);

                sSubProgress = "Scheduled Maintenance";

                _StatusForm.SetSubStatus(sSubProgress);

                sTableFields = CommonDBUtils.GetCSVTableFields(_Transaction, "ROAD_ScheduledMaintenance");

                sSQL = "SET IDENTITY_INSERT dbo.ROAD_ScheduledMaintenance ON;" + Environment.NewLine +
                        "   INSERT INTO dbo.ROAD_ScheduledMaintenance (" + sTableFields + ") " +
                        "   SELECT " + sTableFields + " " +
                        "   FROM #NewFW_ROAD_ScheduledMaintenance" + Environment.NewLine +
                        "   SET IDENTITY_INSERT dbo.ROAD_ScheduledMaintenance OFF;";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, 600, null);

                sSubProgress = "Shoulder";

                _StatusForm.SetSubStatus(sSubProgress);

                sSQL = "INSERT INTO dbo.ROAD_Shoulder SELECT * FROM #NewFW_ROAD_Shoulder";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, 600, null);

                sSubProgress = "Surface Design";

                _StatusForm.SetSubStatus(sSubProgress);

                sSQL = "INSERT INTO dbo.ROAD_SurfaceDesign SELECT * FROM #NewFW_ROAD_SurfaceDesign";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, 600, null);

                sSubProgress = "Traffic";

                _StatusForm.SetSubStatus(sSubProgress);

                sSQL = "INSERT INTO dbo.ROAD_Traffic SELECT * FROM #NewFW_ROAD_Traffic";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, 600, null);

                sSubProgress = "Road Curvature";

                _StatusForm.SetSubStatus(sSubProgress);

                sSQL = "INSERT INTO dbo.ROAD_Curvature SELECT * FROM #NewFW_ROAD_Curvature";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, 600, null);

                sSubProgress = "IRR Data";

                _StatusForm.SetSubStatus(sSubProgress);

                sSQL = "INSERT INTO dbo.FW_FWSegIRRData SELECT * FROM #NewFW_FW_FWSegIRRData";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, 600, null);

                sSubProgress = "Updating From/To Descriptions";

                _StatusForm.SetSubStatus(sSubProgress);

                // Takes the framework From description only where the segment starts at the
                // framework segment's Bmp, and only for segments still marked 'New Seg'.
                sSQL = "UPDATE seg " +
                        "SET seg.FromDesc=fw.FromDesc " +
                        "FROM dbo.ROAD_Segment seg INNER JOIN dbo.FW_FWSegMst fw ON seg.FWSegID=fw.ID " +
                        "WHERE seg.Bmp=fw.Bmp AND fw.FromDesc IS NOT NULL AND seg.Memo LIKE '%New Seg%'";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, 600, null);

                // This is the matching rule for the end point: ToDesc is copied only when Emp
                // equals the framework segment's Emp.
                sSQL = "UPDATE seg " +
                        "SET seg.ToDesc=fw.ToDesc " +
                        "FROM dbo.ROAD_Segment seg INNER JOIN dbo.FW_FWSegMst fw ON seg.FWSegID=fw.ID " +
                        "WHERE seg.Emp=fw.Emp AND fw.ToDesc IS NOT NULL AND seg.Memo LIKE '%New Seg%'";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, 600, null);

                // Clears the 'New Seg' marker. This must stay after the ownership helper and the
                // From/To updates, because every one of them selects rows by this marker.
                sSQL = "UPDATE dbo.ROAD_Segment SET Memo = '' WHERE (Memo LIKE '%New Seg%')";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, 600, null);

                // A description of '0' becomes an empty string on all segments, including
                // descriptions copied just above.
                sSQL = "UPDATE dbo.ROAD_Segment SET FromDesc = '' WHERE FromDesc='0'";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, 600, null);

                sSQL = "UPDATE dbo.ROAD_Segment SET ToDesc = '' WHERE ToDesc='0'";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, 600, null);

                // Runs last so that scoring sees the fully populated segments and their related
                // tables.
                DALUtils.Procs.ExecuteNonQuery(_Transaction, "ROAD_CalculatePriorityScore", 600);

                _StatusForm.SetStatusComplete(sPhase);
            }
            catch ( Exception exc )
            {
                // Wraps any failure together with the phase and the last assigned sub-step. For
                // example, an error in the AADT insert reports "Populating Migrated Road Data:
                // AADT".
                throw new CoreException("An exception was thrown " + sPhase + ": " + sSubProgress + ".", exc);
            }
        }

    
        /// <summary>
        /// Updates the road ownership and maintained by for segments
        /// </summary>
        private void PopulateMigratedRoadData_UpdateRoadOwnership()
        {         
            // Updates the CityTwp column for new segments based on the CityTwpL column
            String sSQL = "UPDATE ROAD_Segment SET ROAD_Segment.CityTwp=FW_FWSegMst.CityTwpL " +
                        "   FROM ROAD_Segment INNER JOIN FW_FWSegMst ON ROAD_Segment.FWSegID=FW_FWSegMst.ID " +
                        "      INNER JOIN dbo.zlkROAD_Ownership z ON FW_FWSegMst.CityTwpL=z.Code " +
                        "WHERE ROAD_Segment.Memo LIKE '%New Seg%'";

            // Applies only to 'New Seg' segments whose left-side CityTwpL code exists in
            // zlkROAD_Ownership. Other segments keep their CityTwp, which the branches below can
            // still replace from the right side.
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, null);

            // Selects between the two rule sets below according to the jurisdiction type of the
            // current distribution's framework version.
            FWJurisdictionType jurisdictionType = _ViewManager.CurrentDistributionInfo.FrameworkVersionInfo.JurisdictionType;

            if (jurisdictionType == FWJurisdictionType.FIPS || jurisdictionType == FWJurisdictionType.NameBased ||
                jurisdictionType == FWJurisdictionType.NFOD)
            {
                // Uses the right-side code when the left side left CityTwp at 0, or when the FIPS
                // row has TWPCode above 0. That code must exist both in zlk_FIPSMDOT and in
                // zlkROAD_Ownership.
                sSQL = "UPDATE ROAD_Segment SET ROAD_Segment.CityTwp=zlk_FIPSMDOT.Code " + 
                            "FROM ROAD_Segment INNER JOIN FW_FWSegMst ON ROAD_Segment.FWSegID=FW_FWSegMst.ID " +
                            "   INNER JOIN zlk_FIPSMDOT ON FW_FWSegMst.CityTwpR=zlk_FIPSMDOT.Code " +
                            "   INNER JOIN dbo.zlkROAD_Ownership z ON zlk_FIPSMDOT.Code=z.Code " +
                        "WHERE (ROAD_Segment.CityTwp=0 AND ROAD_Segment.Memo LIKE '%New Seg%') OR " + 
                        "   (zlk_FIPSMDOT.TWPCode>0 AND ROAD_Segment.Memo LIKE '%New Seg%')";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, null);

                // In this branch, every new segment starts as MaintainedBy=1. The steps below then
                // lower it to 0 for unresolved or Act51=1 segments.
                sSQL = "UPDATE ROAD_Segment SET ROAD_Segment.MaintainedBy=1 WHERE ROAD_Segment.Memo LIKE '%New Seg%'";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, null);

                // Remove Segments where the CityTwp doesn't exist in the zlkROAD_Ownership table
                sSQL = "UPDATE ROAD_Segment SET ROAD_Segment.CityTwp=0 " +
                        "FROM ROAD_Segment LEFT JOIN zlkROAD_Ownership ON ROAD_Segment.CityTwp=zlkROAD_Ownership.Code " +
                        "WHERE zlkROAD_Ownership.Code Is Null";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, null);

                sSQL = "UPDATE ROAD_Segment SET MaintainedBy=0 WHERE CityTwp=0 AND ROAD_Segment.Memo LIKE '%New Seg%'";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, null);

                // Reads the Act51 that was copied from FW_FWSegMst before this helper ran.
                sSQL = "UPDATE ROAD_Segment SET MaintainedBy=0 WHERE Act51=1 AND Memo LIKE '%New Seg%'";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, null);
            }
            else
            {
                // Same as the other branch, except that the right-side code wins when TWPCode is
                // below 29 rather than above 0.
                sSQL = "UPDATE ROAD_Segment SET ROAD_Segment.CityTwp=zlk_FIPSMDOT.Code " + 
                            "FROM ROAD_Segment INNER JOIN FW_FWSegMst ON ROAD_Segment.FWSegID=FW_FWSegMst.ID " +
                            "   INNER JOIN zlk_FIPSMDOT ON FW_FWSegMst.CityTwpR=zlk_FIPSMDOT.Code " +
                            "   INNER JOIN dbo.zlkROAD_Ownership z ON zlk_FIPSMDOT.Code=z.Code " +
                        "WHERE (ROAD_Segment.CityTwp=0 AND ROAD_Segment.Memo LIKE '%New Seg%') OR " +
                        "   (zlk_FIPSMDOT.TWPCode<29 AND ROAD_Segment.Memo LIKE '%New Seg%')";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, null);

                // MaintainedBy is set to 1 only when the chosen CityTwp maps to a FIPS row with
                // TWPCode below 29, or, in the next statement, when the framework Act51 is 2 or 3.
                // Other new segments keep whatever value they already had.
                sSQL = "UPDATE ROAD_Segment SET ROAD_Segment.MaintainedBy=1 " +
                        "FROM ROAD_Segment INNER JOIN zlk_FIPSMDOT ON ROAD_Segment.CityTwp=zlk_FIPSMDOT.Code " +
                        "WHERE zlk_FIPSMDOT.TWPCode<29 AND ROAD_Segment.Memo LIKE '%New Seg%'";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, null);

                sSQL = "UPDATE ROAD_Segment SET ROAD_Segment.MaintainedBy=1 " +
                        "FROM ROAD_Segment INNER JOIN FW_FWSegMst ON ROAD_Segment.FWSegID=FW_FWSegMst.ID " +
                        "WHERE (FW_FWSegMst.FW_Act51=2 AND ROAD_Segment.Memo LIKE '%New Seg%') OR " + 
                        "   (FW_FWSegMst.FW_Act51=3 AND ROAD_Segment.Memo LIKE '%New Seg%')";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, null);

                // Remove Segments where the CityTwp doesn't exist in the zlkROAD_Ownership table
                sSQL = "UPDATE ROAD_Segment SET ROAD_Segment.CityTwp=0 " +
                        "FROM ROAD_Segment LEFT JOIN zlkROAD_Ownership ON ROAD_Segment.CityTwp=zlkROAD_Ownership.Code " +
                        "Where zlkROAD_Ownership.Code Is Null";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, null);

                sSQL = "UPDATE ROAD_Segment SET MaintainedBy=0 WHERE CityTwp=0 AND ROAD_Segment.Memo LIKE '%New Seg%'";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, null);
            }
        }

        /// <summary>
        /// Builds ROAD_Alias for the migrated segments from the framework aliases. It then restores
        /// the earlier default flags and user-defined aliases from #NewFW_ROAD_Alias, and makes
        /// sure each aliased segment has a default where an ID 1 alias exists. It needs
        /// ROAD_Segment to be populated, because every alias is matched to a segment by FWSegID or
        /// SegmentID.
        /// </summary>
        private void PopulateMigratedRoadData_RoadAlias()
        {
            _StatusForm.SetSubStatus("Road Alias");
            //all aliases in the FW_AliasFWSeg table are copied to the ROAD_Alias table
            String sSQL = "INSERT INTO dbo.ROAD_Alias (SegmentID, ID, PDir, Name, Type, SDir, FullName, " +
                            "IsDefault, UserDefined, SearchName) " +
                           "SELECT seg.ID, alias.ID, alias.PDir, alias.Name, alias.Type, alias.SDir, alias.FullName, " +
                            "0, 0, SearchName " + 
                           "FROM dbo.ROAD_Segment seg INNER JOIN #NewFW_Alias alias ON seg.FWSegID=alias.FWSegID";
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, null);
            
            //update default alias for segments that have a default alias
            sSQL = "UPDATE rAlias " +
                    "SET rAlias.IsDefault = 1 " +
                    "FROM dbo.ROAD_Alias rAlias INNER JOIN #NewFW_ROAD_Alias fwAlias " +
                    "   ON rAlias.SegmentID=fwAlias.SegmentID " +
                    "   AND rAlias.ID=fwAlias.ID " +
                    "WHERE fwAlias.IsDefault = 1";
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, null);

            //duplicate user-defined aliases
            DropTempTable("#NewFW_SegAliasDupe");
            // Collects staged user-defined aliases whose SegmentID and ID pair is already taken by
            // a framework alias inserted above.
            sSQL = "SELECT t.SegmentID, t.ID, t.PDir, t.Name, t.Type, t.SDir, t.FullName, t.IsDefault, t.UserDefined, t.SearchName \r\n" +
                            "  INTO #NewFW_SegAliasDupe FROM #NewFW_ROAD_Alias t INNER JOIN dbo.ROAD_Alias a ON t.SegmentID=a.SegmentID and t.ID=a.ID\r\n" +
                            "  WHERE t.UserDefined=1";
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, null);

            //if user-defined alias's existing ID doesn't conflict with ID of new alias, insert it
            sSQL = "INSERT INTO dbo.ROAD_Alias (SegmentID, ID, PDir, Name, Type, SDir, FullName, IsDefault, UserDefined, SearchName) \r\n" +
                            "SELECT t.SegmentID, t.ID, t.PDir, t.Name, t.Type, t.SDir, t.FullName, t.IsDefault, t.UserDefined, t.SearchName \r\n" +
                            "FROM #NewFW_ROAD_Alias t LEFT JOIN #NewFW_SegAliasDupe d ON t.SegmentID=d.SegmentID and t.ID=d.ID\r\n" +
                            "WHERE t.UserDefined=1 AND d.ID IS NULL";
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, null);

            //if user-defined alias's existing ID conflicts with new alias ID, insert it with conflict-resolved ID (+5)
            sSQL = "INSERT INTO dbo.ROAD_Alias (SegmentID, ID, PDir, Name, Type, SDir, FullName, IsDefault, UserDefined, SearchName) \r\n" +
                            "SELECT t.SegmentID, t.ID+5, t.PDir, t.Name, t.Type, t.SDir, t.FullName, t.IsDefault, t.UserDefined, t.SearchName \r\n" +
                            "FROM #NewFW_ROAD_Alias t INNER JOIN #NewFW_SegAliasDupe d ON t.SegmentID=d.SegmentID and t.ID=d.ID\r\n" +
                            "WHERE t.UserDefined=1";
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, null);

            DropTempTable("#NewFW_SegNoAlias");
            // The primary key on SegmentID holds one row per segment. The GROUP BY below fills it
            // with at most one row each.
            sSQL = "CREATE TABLE #NewFW_SegNoAlias (SegmentID int NOT NULL PRIMARY KEY, isDef smallint)";
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, null);

            //get list of segments without defaults
            sSQL = "INSERT INTO #NewFW_SegNoAlias SELECT SegmentID, MAX(convert(smallint,IsDefault)) FROM dbo.ROAD_Alias GROUP BY SegmentID HAVING Max(convert(SmallInt, IsDefault)) = 0";
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, null);

            //set the default for those segments to the default (first) alias
            sSQL = "UPDATE alias SET IsDefault = 1 FROM dbo.ROAD_Alias alias INNER JOIN #NewFW_SegNoAlias seg ON alias.SegmentID=seg.SegmentID WHERE alias.ID=1";
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sSQL, null);
        }

        #endregion // methods
    }
}
