/*
 * Carries road-inventory data from an old framework layer onto a new one during migration.
 * Interchanges and their segment and ramp elements are rebuilt by SQL that joins the new framework
 * table FW_FWSegMst with temp tables of old rows and a map from old to new segment IDs. New
 * framework and intersection shapes are loaded from versioned .sql files, and jurisdiction shapes
 * are imported. GPS-located culverts, driveways and guardrails get new mileposts and FWSegIDs, and
 * culvert and driveway shapes are then created. The methods share _Transaction, _Connection and
 * _StatusForm, report progress through the status form, and wrap any failure in a CoreException
 * that names the step.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
//using VELVATEC.Roadsoft.Road.OM.RoadObjects;

namespace VELVATEC.Roadsoft.TalvaDor
{
    internal partial class Migration
    {
        /// <summary>
        /// Populates the migrated interchange data.
        /// </summary>
        private void PopulateMigratedInterchangeData()
        {
            // execute only if data found.
            if (!_LayerHasData[RoadsoftModuleType.Interchange])
                return;

            // Used both for the progress display and in the exception message, so both name the
            // same step.
            var statusText = "Populating Migrated Interchange Data";

            _StatusForm.SetStatus(statusText);

            // Add necessary interchanges for framework segments.
            try
            {
                // Inserts one placeholder row, with blank, zero or 99 defaults, for each distinct
                // non-empty ICN in the framework that Interchanges lacks; ICNs already present are
                // skipped by the outer join's null test, so running it twice adds no duplicates.
                string sql = "INSERT INTO dbo.Interchanges (ICN, intc_id, rte_name, rte_type, rte_num, cros_rd_name, intc_type_cd, sa_intc_type_cd, intc_jnct_type_cd, \r\n   intc_litg_cd, intc_dvlp_cd, cnty_cd, region_cd, PRNo, PRNo_mp, ICN_Length, Memo) \r\nSELECT Distinct fw.ICN, '', '', 0, 0, '', 0, 99,0,0,0,0,0,0,0,0,'' FROM dbo.FW_FWSegMst fw \r\n   LEFT OUTER JOIN dbo.Interchanges ON fw.ICN=Interchanges.ICN \r\nWHERE fw.ICN is not null AND fw.ICN<>'' AND dbo.Interchanges.ICN Is Null";

                // Must run before the update below so the placeholders exist to be overwritten;
                // ICNs with no row in #OldFW_Interchanges keep these defaults.
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                // Update Interchanges from the old framework layer (ie. migrated).
                sql = "UPDATE ints \r\nSET ints.intc_id=old.intc_id, ints.rte_name=old.rte_name, ints.rte_type=old.rte_type, ints.rte_num=old.rte_num, \r\n    ints.cros_rd_name=old.cros_rd_name, ints.intc_type_cd=old.intc_type_cd, ints.sa_intc_type_cd=old.sa_intc_type_cd, \r\n    ints.intc_jnct_type_cd=old.intc_jnct_type_cd, ints.intc_litg_cd=old.intc_litg_cd, ints.intc_dvlp_cd=old.intc_dvlp_cd, \r\n    ints.cnty_cd=old.cnty_cd, ints.region_cd=old.region_cd, ints.PRNo=old.PRNo, \r\n    ints.PRNo_mp=old.PRNo_mp, ints.ICN_Length=old.ICN_Length, ints.Memo=old.Memo \r\nFROM dbo.Interchanges ints INNER JOIN #OldFW_Interchanges old ON ints.ICN = old.ICN";

                // Copies every attribute from the temp table #OldFW_Interchanges, which must
                // already exist on this transaction's connection, onto rows whose ICN matches,
                // including those inserted just above.
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                // Add framework segments for Interchanges.
                // I have to concern myself with multiple ICN's associated with a single FWSegID.  (Bad database design.)
                // I need to attempt to add as many ICN's as I can for that FWSegID with the unique constraint.
                sql = ";WITH cte AS\r\n(SELECT DISTINCT new.NewFWSegID, old.ICN, old.element_type, new.NewFWSegID AS FWSegID, fw.PRNo, fw.bmp, fw.emp, fw.ControlSection, fw.CSBmp, fw.CSEmp, ROW_NUMBER() OVER ( PARTITION BY new.NewFWSegID ORDER BY old.ICN) AS rn \r\nFROM #OldFW_Interchange_Elements_Segments old \r\n   INNER JOIN #NewFW_Elements new ON old.FWSegID=new.OldFWSegID \r\n   INNER JOIN dbo.Interchanges ints ON old.ICN=ints.ICN \r\n   INNER JOIN dbo.FW_FWSegMst fw ON new.NewFWSegID=fw.ID)\r\nINSERT INTO Interchange_Elements_Segments (ID, ICN, element_type, FWSegID, PRNo, bmp, emp, ControlSection, CSBmp, CSEmp) \r\nSELECT NewFWSegID, ICN, element_type, FWSegID, PRNo, Bmp, Emp, ControlSection, CSBmp, CSEmp\r\nFROM cte\r\nWHERE rn=1";

                // The CTE numbers rows within each new segment by ICN, and rn=1 keeps only the
                // lowest. For example, if new segment 17 maps to old rows with ICNs 'A12' and
                // 'B03', only the 'A12' row is inserted. Both ID and FWSegID receive the new
                // segment ID, and the milepost and control-section columns come from the current
                // framework, not the old rows.
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                // Update the remaining segments.
                sql = "UPDATE newSeg \r\nSET newSeg.element_description=old.element_description, newSeg.site_sub_type=old.site_sub_type, newSeg.terrain=old.terrain, \r\n   newSeg.roadway_class1=old.roadway_class1, newSeg.thruLaneTotal=old.thruLaneTotal, newSeg.medianType=old.medianType, \r\n   newSeg.medianType2=old.medianType2, newSeg.medianWidth=old.medianWidth, newSeg.accessControl=old.accessControl, \r\n   newSeg.postedSpeed=old.postedSpeed, newSeg.operationWay=old.operationWay, newSeg.travelDirection=old.travelDirection, \r\n   newSeg.increasingMPDirection=old.increasingMPDirection, newSeg.Lighting=old.Lighting, newSeg.Memo=old.Memo, \r\n   newSeg.OperationLaneType=old.OperationLaneType\r\nFROM Interchange_Elements_Segments newSeg \r\n    INNER JOIN #NewFW_Elements ON newSeg.FWSegID=#NewFW_Elements.NewFWSegID \r\n    INNER JOIN #OldFW_Interchange_Elements_Segments old ON #NewFW_Elements.OldFWSegID = old.FWSegID ";

                // Fills the descriptive columns the insert left empty, tracing each new segment
                // back through #NewFW_Elements to its old row. It only touches rows the previous
                // insert created.
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                // Add Ramp elements.
                sql = "INSERT INTO Interchange_Elements_Ramps (ID, ICN, element_type, FWSegID, PRNo, bmp, emp, RampID, ControlSection, CSBmp, CSEmp) \r\nSELECT DISTINCT new.NewFWSegID, old.ICN, old.element_type, new.NewFWSegID, FW_FWSegMst.PRNo, FW_FWSegMst.bmp, FW_FWSegMst.emp, \r\n   FW_FWSegMst.RampID, FW_FWSegMst.ControlSection, FW_FWSegMst.CSBmp, FW_FWSegMst.CSEmp \r\nFROM #OldFW_Interchange_Elements_Ramps old \r\n    INNER JOIN #NewFW_Elements new ON old.FWSegID=new.OldFWSegID \r\n    INNER JOIN Interchanges ON old.ICN=Interchanges.ICN \r\n    INNER JOIN FW_FWSegMst ON new.NewFWSegID=FW_FWSegMst.ID ";

                // Same pattern for ramps, but filtered only by DISTINCT, with RampID taken from
                // the new framework segment. Ramps whose ICN is not in Interchanges are dropped by
                // the inner join, which is why the interchanges are added first.
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                // Update remaining ramp information.
                sql = "UPDATE newSeg \r\nSET newSeg.element_description=old.element_description, newSeg.site_sub_type=old.site_sub_type, newSeg.ramp_type=old.ramp_type, \r\n   newSeg.ramp_type_sa=old.ramp_type_sa, newSeg.ramp_passage_type=old.ramp_passage_type, newSeg.ramp_metering=old.ramp_metering, \r\n   newSeg.ramp_config=old.ramp_config, newSeg.operation_lane_type=old.operation_lane_type, newSeg.terminal_lane_type=old.terminal_lane_type, \r\n   newSeg.connection_type=old.connection_type, newSeg.ramp_term_mp=old.ramp_term_mp, newSeg.lanes=old.lanes, newSeg.lighting=old.lighting, \r\n   newSeg.posted_warning_speed=old.posted_warning_speed, newSeg.terminal_traffic_type=old.terminal_traffic_type, \r\n   newSeg.fwy_conn_sa=old.fwy_conn_sa, newSeg.cross_road_conn_sa=old.cross_road_conn_sa, newSeg.Memo=old.Memo \r\nFROM Interchange_Elements_Ramps newSeg \r\n    INNER JOIN #NewFW_Elements ON newSeg.FWSegID=#NewFW_Elements.NewFWSegID \r\n    INNER JOIN #OldFW_Interchange_Elements_Ramps old ON #NewFW_Elements.OldFWSegID = old.FWSegID ";

                // Copies the remaining ramp attributes from the old ramp rows, matched through the
                // same old-to-new ID map.
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                // Populate the Interchange Tables for display
                DALUtils.Procs.ExecuteNonQuery(_Transaction, "dbo.INTCHG_PopulateInterchangeTables");

                // Reached only when every statement above succeeded; the stored procedure runs
                // last so it sees the finished rows.
                _StatusForm.SetStatusComplete(statusText);
            }
            catch (Exception ex)
            {
                // Produces, for example, "An exception was thrown Populating Migrated Interchange
                // Data." with the original exception kept as the inner exception.
                throw new CoreException("An exception was thrown " + statusText + ".", ex);
            }
        }

        /// <summary>
        /// Loads the segment-master layer, then the intersection layer, from .sql files named after
        /// the current framework map version, and fixes the ShapeType of each layer's
        /// ttkGISLayerSQL row.
        /// </summary>
        private void LoadNewFrameworkSQLShapes()
        {
            var statusText = "Loading new Framework Shapes";
            // Tracks which section is running so the error message can name it; it must be updated
            // before each section starts.
            var sectionStatus = "Framework Segment Master";

            _StatusForm.SetStatus(statusText);

            try
            {
                // Same text as the initial sectionStatus value; keep the two in step when
                // renaming.
                _StatusForm.SetSubStatus("Framework Segment Master");

                // Framework Segment Master Layer
                var curFile = string.Format("FWSegV{0}.sql", _ViewManager.CurrentFrameworkMapVersion);
                // Extraction has to come before loading; for map version 12 the file is
                // "FWSegV12.sql".
                ExtractFWDataFile(curFile);
                LoadSqlShapesToDatabase(curFile);
                // Sets ShapeType 4 on the row named TTK_FWSeg, and does so inside the migration
                // transaction.
                var sql = "UPDATE RSUser.ttkGISLayerSQL SET ShapeType=4 WHERE Name='TTK_FWSeg';";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);
                                
                // Advanced before the intersection work so that a failure is reported as ":
                // Intersection." rather than as the segment master.
                sectionStatus = "Intersection";
                _StatusForm.SetSubStatus("Intersection");

                // Intersection Layer
                curFile = string.Format("IntersectionV{0}.sql", _ViewManager.CurrentFrameworkMapVersion);
                // Same extract-then-load order, e.g. "IntersectionV12.sql" for version 12.
                ExtractFWDataFile(curFile);
                LoadSqlShapesToDatabase(curFile);
                // The intersection layer gets ShapeType 2, unlike the segment layer's 4.
                sql = "UPDATE RSUser.ttkGISLayerSQL SET ShapeType=2 WHERE Name='TTK_Intersection';";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                _StatusForm.SetStatusComplete(statusText);
            }
            catch (Exception ex)
            {
                // For example "An exception was thrown Loading new Framework Shapes:
                // Intersection."
                throw new CoreException("An exception was thrown " + statusText + ": " + sectionStatus + ".", ex);
            }
        }

        /// <summary>
        /// Replaces the shared _LocalDistributionInfo field with a fresh instance before importing,
        /// so later steps that read the field see this one.
        /// </summary>
        private void LoadJurisdictionShapes()
        {
            var statusText = "Loading new jurisdiction shapes";

            _StatusForm.SetStatus(statusText);

            try
            {
                _LocalDistributionInfo = new DistributionInfo(true);
                // The status form is passed in so the import can report its own progress.
                _LocalDistributionInfo.ImportJurisdictionShapes(_StatusForm);
                _StatusForm.SetStatusComplete(statusText);
            }
            catch (Exception ex)
            {
                throw new CoreException("An exception was thrown " + statusText + ".", ex);
            }
        }

        /// <summary>
        /// Migrates the GPS Culverts
        /// </summary>
        private void MigrateGPSCulverts()
        {
            // execute only if data found
            if (!_LayerHasData[RoadsoftModuleType.Culvert])
                return;

            // Unlike the other steps, status is only set once rows are found, so an empty result
            // leaves the display untouched.
            var statusText = "Migrating GPS located Culverts";

            try
            {
                // Latitude and Longitude are aliased to Lat and Lon, the same names the driveway
                // query produces, because both tables go through MigrateGPSPoints.
                var sql = "SELECT ID, PRNo, Latitude AS Lat, Longitude as Lon, MP, RefMiles, PtID FROM dbo.CULVERT WHERE bGPS=1 ORDER BY PRNo";

                // The adapter is used only for its UpdateCommand; it wraps the FWSegID update as
                // well so everything is disposed after the commit.
                using (var adapter = new SqlDataAdapter())
                {
                    // Read through the global connection info, not through _Transaction.
                    using (var dt = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql))
                    {
                        // Returning here skips the transaction, the FWSegID update and
                        // SetStatusComplete.
                        if (dt.Rows.Count == 0)
                            return;

                        _StatusForm.SetStatus(statusText);
                        // Runs before the transaction is opened and works on the in-memory table;
                        // the adapter below writes back only the rows it changed.
                        MigrateGPSPoints(dt);

                        // Replaces the shared _Transaction; the update command and the FWSegID
                        // statement both run on it, and one commit covers both.
                        _Transaction = _Connection.BeginTransaction();

                        // Update the culvert data with new MP and refMiles.
                        adapter.UpdateCommand = (SqlCommand)_Transaction.CreateCommand();
                        adapter.UpdateCommand.CommandText =
                            "UPDATE dbo.CULVERT SET MP=@MP, RefMiles=@refMiles, PtID=@ptID WHERE ID=@ID";
                        adapter.UpdateCommand.Parameters.Add("@MP", SqlDbType.Decimal).SourceColumn = "MP";
                        adapter.UpdateCommand.Parameters.Add("@refMiles", SqlDbType.Decimal).SourceColumn = "RefMiles";
                        adapter.UpdateCommand.Parameters.Add("@ptID", SqlDbType.VarChar).SourceColumn = "PtID";
                        adapter.UpdateCommand.Parameters.Add("@ID", SqlDbType.Int).SourceColumn = "ID";

                        // Sends the UpdateCommand once for each modified row, binding parameters
                        // from that row's MP, RefMiles, PtID and ID columns.
                        adapter.Update(dt);
                    }

                    // Update the culvert record with new FWSegID
                    sql =
                        "UPDATE s SET s.FWSegID = fw.ID FROM dbo.CULVERT s INNER JOIN FW_FWSegMst fw ON s.PRNo = fw.PRNo AND s.MP >= fw.BMP AND s.MP <= fw.EMP WHERE s.bGPS=1 ";

                    DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                    // Commits both the milepost write-back and the FWSegID assignment together.
                    _Transaction.Commit();
                }

                _StatusForm.SetStatusComplete(statusText);
            }
            catch (Exception ex)
            {
                throw new CoreException("An exception was thrown " + statusText + ".", ex);
            }
        }

        /// <summary>
        /// Delegates the shape work to ShapeCreator and forwards its progress events to this
        /// class's handler.
        /// </summary>
        private void CreateCulvertShapes()
        {
            // execute only if data found
            if (!_LayerHasData[RoadsoftModuleType.Culvert])
                return;

            var statusText = "Creating Culvert Shapes";

            _StatusForm.SetStatus(statusText);

            try
            {
                var sh = new ShapeCreator();

                // set the event listener
                sh.ShapeCreatorStatusUpdated += ShapeCreatorStatusUpdated;

                sh.CreateCulvertShapes();

                _StatusForm.SetStatusComplete(statusText);
                // Resets the progress bar after completion so the next step starts from zero.
                _StatusForm.UpdateProgress(0);
            }
            catch (Exception ex)
            {
                throw new CoreException("An exception was thrown " + statusText + ".", ex);
            }
        }

        /// <summary>
        /// Same flow as the culvert migration, applied to dbo.Driveway.
        /// </summary>
        private void MigrateGPSDriveways()
        {
            // execute only if data found
            if (!_LayerHasData[RoadsoftModuleType.Driveway])
                return;

            var statusText = "Migrating GPS located Driveways";

            try
            {
                // The source column is [Long], aliased to Lon so MigrateGPSPoints sees the same
                // column names as for culverts.
                var sql = "SELECT ID, PRNo, Lat, [Long] as Lon, MP, RefMiles, PtID FROM dbo.Driveway WHERE bGPS=1 ORDER BY PRNo";

                using (var adapter = new SqlDataAdapter())
                {
                    using (var dt = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql))
                    {
                        // As with culverts, no rows means no transaction, no FWSegID update and no
                        // completion status.
                        if (dt.Rows.Count == 0)
                            return;

                        _StatusForm.SetStatus(statusText);
                        MigrateGPSPoints(dt);

                        // Opened only after MigrateGPSPoints has finished, so only the write-back
                        // and FWSegID update are inside it.
                        _Transaction = _Connection.BeginTransaction();

                        // Update the Driveway data with new MP and refMiles.
                        adapter.UpdateCommand = (SqlCommand)_Transaction.CreateCommand();
                        adapter.UpdateCommand.CommandText =
                            "UPDATE dbo.Driveway SET MP=@MP, RefMiles=@refMiles, PtID=@ptID WHERE ID=@ID";
                        adapter.UpdateCommand.Parameters.Add("@MP", SqlDbType.Decimal).SourceColumn = "MP";
                        adapter.UpdateCommand.Parameters.Add("@refMiles", SqlDbType.Decimal).SourceColumn = "RefMiles";
                        adapter.UpdateCommand.Parameters.Add("@ptID", SqlDbType.VarChar).SourceColumn = "PtID";
                        adapter.UpdateCommand.Parameters.Add("@ID", SqlDbType.Int).SourceColumn = "ID";

                        // Writes back only the rows MigrateGPSPoints modified, matched by ID.
                        adapter.Update(dt);
                    }

                    // Update the Driveway record with new FWSegID
                    sql =
                        "UPDATE s SET s.FWSegID = fw.ID FROM dbo.Driveway s INNER JOIN FW_FWSegMst fw ON s.PRNo = fw.PRNo AND s.MP >= fw.BMP AND s.MP <= fw.EMP WHERE s.bGPS=1 ";

                    DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                    // Commits both the milepost write-back and the FWSegID assignment as one unit.
                    _Transaction.Commit();
                }

                _StatusForm.SetStatusComplete(statusText);
            }
            catch (Exception ex)
            {
                throw new CoreException("An exception was thrown " + statusText + ".", ex);
            }
        }

        /// <summary>
        /// Unlike culverts, the driveway call needs the projection of the current framework
        /// version.
        /// </summary>
        private void CreateDrivewayShapes()
        {
            // execute only if data found
            if (!_LayerHasData[RoadsoftModuleType.Driveway])
                return;

            var statusText = "Creating Driveway Shapes";

            _StatusForm.SetStatus(statusText);

            try
            {
                var sh = new ShapeCreator();

                // set the event listener
                sh.ShapeCreatorStatusUpdated += ShapeCreatorStatusUpdated;

                // The projection comes from _ViewManager, so that view manager must already
                // describe the new framework.
                sh.CreateDrivewayShapes(_ViewManager.CurrentFrameworkVersionInfo.Projection);

                _StatusForm.SetStatusComplete(statusText);
                _StatusForm.UpdateProgress(0);
            }
            catch (Exception ex)
            {
                throw new CoreException("An exception was thrown " + statusText + ".", ex);
            }
        }

        /// <summary>
        /// Moves guardrail ends to the new framework, then assigns FWSegIDs to every GRAIL row in a
        /// fixed order of tests, strictest first.
        /// </summary>
        private void MigrateGPSGuardrails()
        {
            // execute only if data found.
            if (!_LayerHasData[RoadsoftModuleType.Guardrail])
                return;

            var statusText = "Migrating GPS located Guardrails";

            try
            {
                // Set before the query, so the status shows even when no GPS rows exist.
                _StatusForm.SetStatus(statusText);

                // Build the adapter to update the GRAIL table
                var sql = "SELECT ID, RefPRNo, AppLat, AppLong, DepPRNo, DepLat, DepLong, DepEndMp, RefEndMP, RefPtID FROM dbo.GRAIL WHERE bGPS=1 ORDER BY RefPRNo";

                using (var adapter = new SqlDataAdapter())
                {
                    using (var dt = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql))
                    {
                        // Begun whether or not rows were found, because the FWSegID pass below
                        // runs on every GRAIL row regardless.
                        _Transaction = _Connection.BeginTransaction();

                        if (dt.Rows.Count > 0)
                        {
                            // Gets the reference and departure coordinates; the changed rows are
                            // then written back by the adapter.
                            MigrateGPSGuardrailPoints(dt);

                            adapter.UpdateCommand = (SqlCommand)_Transaction.CreateCommand();
                            adapter.UpdateCommand.CommandText =
                                "UPDATE dbo.GRAIL SET DepEndMp=@NewDepEndMp, RefEndMP=@NewRefEndMp, RefPtID=@NewRefPtID WHERE ID=@ID";
                            adapter.UpdateCommand.Parameters.Add("@NewDepEndMp", SqlDbType.Decimal).SourceColumn =
                                "DepEndMp";
                            adapter.UpdateCommand.Parameters.Add("@NewRefEndMp", SqlDbType.Decimal).SourceColumn =
                                "RefEndMp";
                            adapter.UpdateCommand.Parameters.Add("@NewRefPtID", SqlDbType.VarChar).SourceColumn =
                                "RefPtID";
                            adapter.UpdateCommand.Parameters.Add("@ID", SqlDbType.Int).SourceColumn = "ID";

                            // Writes back the new end mileposts and RefPtID for each modified row.
                            adapter.Update(dt);
                        }
                    }

                    // BEGIN UPDATING FWSEGID FOR GUARDRAILS
                    // Update all records initially to 0.
                    sql = "UPDATE dbo.GRAIL SET FWSegID = 0";

                    DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                    // update GRAIL records inside framework by endpoints.
                    sql = "UPDATE g SET g.FWSegID=fw.ID \r\n   FROM dbo.GRAIL g INNER JOIN dbo.FW_FWSegMst fw ON g.RefPRNo=fw.PRNo \r\n   WHERE g.RefEndMP > fw.Bmp AND g.RefEndMP < fw.Emp";

                    // Strict inequalities: with a segment from 1.0 to 2.0, a RefEndMP of 1.5
                    // matches here, but 2.0 does not and is left for the break-point tests below.
                    DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                    // update GRAIL segments by matching end points with framework break points.
                    sql = "UPDATE g SET g.FWSegID=fw.ID \r\nFROM dbo.GRAIL g INNER JOIN dbo.FW_FWSegMst fw ON g.RefPRNo=fw.PRNo \r\nWHERE g.RefEndMP=fw.Emp AND g.RefEndMP>g.DepEndMP AND g.RefPRNo=g.DepPRNo AND FWSegID=0";

                    // For ends that land exactly on a break point, which the strict test above
                    // missed, with the departure end before it on the same PRNo. The FWSegID=0
                    // filter means no earlier match is overwritten.
                    DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                    sql = "UPDATE g SET g.FWSegID=fw.ID \r\nFROM dbo.GRAIL g INNER JOIN dbo.FW_FWSegMst fw ON g.RefPRNo=fw.PRNo \r\nWHERE g.RefEndMP=fw.Bmp AND g.RefEndMP<g.DepEndMP AND g.RefPRNo=g.DepPRNo AND FWSegID=0";

                    // Runs after the EMP match. For an end on a break point whose departure end
                    // lies further along the same PRNo, the segment starting there is chosen.
                    DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                    sql = "UPDATE g SET g.FWSegID=fw.ID \r\nFROM dbo.GRAIL g INNER JOIN dbo.FW_FWSegMst fw ON g.RefPRNo=fw.PRNo \r\nWHERE g.RefEndMP=fw.Emp AND g.RefEndMP>g.DepEndMP AND g.RefPRNo=g.DepPRNo AND FWSegID=0";

                    DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                    sql = "UPDATE g SET g.FWSegID=fw.ID \r\nFROM dbo.GRAIL g INNER JOIN dbo.FW_FWSegMst fw ON g.RefPRNo=fw.PRNo \r\nWHERE g.RefEndMP=fw.Bmp AND g.RefEndMP<g.DepEndMP AND g.RefPRNo=g.DepPRNo AND FWSegID=0";

                    DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                    // Fallback for ends still at 0 that sit on a segment's end, such as those
                    // whose departure end is on another PRNo. Example: RefEndMP 2.0 with DepPRNo
                    // different gets the segment from 1.0 to 2.0.
                    sql = "UPDATE g SET g.FWSegID=FW_FWSegMst.ID \r\nFROM dbo.GRAIL g INNER JOIN FW_FWSegMst ON g.RefPRNo=FW_FWSegMst.PRNo \r\nWHERE g.RefEndMP=FW_FWSegMst.Emp AND FWSegID=0";

                    DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                    // Last fallback, applied to a segment's start; because it runs after the EMP
                    // test, an end shared by two segments goes to the one ending there. Rows
                    // matching no test keep FWSegID 0.
                    sql = "UPDATE g SET g.FWSegID=fw.ID \r\nFROM dbo.GRAIL g INNER JOIN dbo.FW_FWSegMst fw ON g.RefPRNo=fw.PRNo \r\nWHERE g.RefEndMP=fw.Bmp AND FWSegID=0";

                    DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);
                    // END UPDATING FWSEGID FOR GUARDRAILS

                    _Transaction.Commit();
                }

                // Only reached after the commit, so completion is shown only once all guardrail
                // changes are stored.
                _StatusForm.SetStatusComplete(statusText);
            }
            catch (Exception ex)
            {
                // Wraps any failure from the read, write-back or FWSegID updates with the step
                // name, keeping the original as the inner exception.
                throw new CoreException("An exception was thrown " + statusText + ".", ex);
            }
        }
    }

}
