/*
 * Places GPS-located asset records onto framework segments of a route and clears the records tied
 * to a segment that is being re-cut. MigrateGPSPoints(FWSegment, type) picks a select and an
 * update statement for one asset table and loads rows for the segment's PRNo that have no map
 * feature yet. It passes them to the DataTable overload, which snaps each latitude/longitude to
 * the nearest framework arc on the same PRNo and writes MP, RefMiles, PtID and FWSegID back into
 * the rows. A SqlDataAdapter then saves those rows inside a serializable transaction.
 * MigrateGPSGrails runs the same flow twice, once for each guardrail end. The other members reset
 * edit state, turn a crossing point into a milepoint, and look up segments and shapes on
 * _FWSegLayer.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.OM;
using VELVATEC.Tatuk;

namespace VELVATEC.Roadsoft.Core
{
    public partial class MapFWEdit : RSLDCBaseForm
    {
        private void EditEntityMirrorPointsOnFWSeg(SqlTransaction trans, FWSegment fwSegment)
        {
            // Widens the segment's range by 0.01 on each side, and the query is inclusive. For
            // example, BMP 1.250 and EMP 2.000 give a range of 1.240 to 2.010, so points sitting
            // just past either end are also caught.
            decimal BMP = fwSegment.BMP - 0.01M;
            decimal EMP = fwSegment.EMP + 0.01M;
            // Sets LinkID to 0 for matching PointReference rows on this corridor with layer type
            // 38. LinkID = 0 is exactly what the fallback branch of MigrateGPSPoints selects, so
            // these rows are queued for re-snapping.
            string sql = @"UPDATE [Network].[PointReference] SET LinkID = 0, MeasurePoint=-1
               WHERE MeasurePoint>=@bmp AND MeasurePoint<=@emp AND CorridorID=@PRNo AND LayerTypeID = 38 ";

            VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(trans, sql, "@PRNo", fwSegment.PRNo, "@bmp", BMP, "@emp", EMP);
        }

        /// <summary>
        /// Rows still at LinkID 0 when this runs get LinkID -1 and have their measure, point and
        /// corridor fields zeroed. This includes rows the migration could not snap. If it ran
        /// before the migration, those rows would drop out of the migration's LinkID = 0 input. It
        /// uses its own connection, not a caller's transaction.
        /// </summary>
        private void FixUnlocatedEntityMirrorPoints()
        {
            string sql = @"UPDATE [Network].[PointReference] SET LinkID = -1, MeasurePoint=0, PointID='-1', RefMiles=0, CorridorID=0
                        WHERE LinkID=0 ";
            VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, sql);
        }

        /// <summary>
        /// Deletes the feature and geometry rows of guardrails linked to the segment. Once those
        /// rows are gone, the guardrails match the "shp.ID Is Null" filter in MigrateGPSGrails
        /// again and get re-located.
        /// </summary>
        private void EditGrailsOnFWSeg(SqlTransaction trans, FWSegment fwSegment)
        {
            // Within each batch the GEO rows are deleted first, because they are found by joining
            // through FEA. Deleting FEA first would leave the GEO rows unreachable by this join.
            string sql = @"DELETE RSUser.TTK_Grail_GEO FROM RSUser.TTK_Grail_GEO 
                                 INNER JOIN RSUser.TTK_Grail_FEA ON RSUser.TTK_Grail_GEO.UID = RSUser.TTK_Grail_FEA.UID 
                                 INNER JOIN dbo.GRAIL ON RSUser.TTK_Grail_FEA.ID = GRAIL.ID 
                             WHERE GRAIL.FWSegID = @FWSegID;
                             DELETE RSUser.TTK_Grail_FEA FROM RSUser.TTK_Grail_FEA 
                                 INNER JOIN dbo.GRAIL ON RSUser.TTK_Grail_FEA.ID = GRAIL.ID 
                             WHERE GRAIL.FWSegID = @FWSegID ";

            VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(trans, sql, "@FWSegID", fwSegment.ID);

            // Second pass: guardrails whose deployed end falls on this segment's route, with
            // DepEndMP inside the segment's BMP..EMP (inclusive), even if their FWSegID points
            // elsewhere.
            sql = @"DELETE RSUser.TTK_Grail_GEO FROM RSUser.TTK_Grail_GEO 
                     INNER JOIN RSUser.TTK_Grail_FEA ON RSUser.TTK_Grail_GEO.UID = RSUser.TTK_Grail_FEA.UID 
                     INNER JOIN dbo.GRAIL g ON RSUser.TTK_Grail_FEA.ID = g.ID 
                     INNER JOIN dbo.FW_FWSegMst f ON g.DepPRNo=f.PRNo AND g.DepEndMP>=f.BMP AND g.DepEndMP<=f.EMP
                  WHERE f.ID=@FWSegID; 
                  DELETE RSUser.TTK_Grail_FEA FROM RSUser.TTK_Grail_FEA 
                     INNER JOIN GRAIL g ON RSUser.TTK_Grail_FEA.ID = g.ID 
                     INNER JOIN dbo.FW_FWSegMst f ON g.DepPRNo=f.PRNo AND g.DepEndMP>=f.BMP AND g.DepEndMP<=f.EMP
                  WHERE f.ID=@FWSegID; ";

            VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(trans, sql, "@FWSegID", fwSegment.ID);
        }

        private void MigrateGPSPoints(FWSegment fwsegment, RoadsoftLayerType type)
        {
            // Every branch aliases its columns to one shared set: ID, PRNo, Lat, Lon, MP, FWSegID,
            // plus RefMiles and PtID where present. The DataTable overload and the adapter
            // parameters rely on these names.
            string table = string.Empty;
            string bySql = string.Empty;
            if (type == RoadsoftLayerType.Culvert)
            {
                table = "CULVERT";
                // The LEFT JOIN with "shp.ID Is Null" keeps only records that have no feature row
                // in the layer's TTK table.
                bySql = @"SELECT s.ID, s.PRNo, s.Longitude AS Lon, s.Latitude as Lat, s.MP, s.RefMiles, s.PtID, s.FWSegID 
                           FROM dbo.CULVERT s
                              LEFT JOIN RSUser.TTK_Culvert_FEA shp ON s.ID=shp.ID 
                           WHERE s.bGPS=1 AND shp.ID Is Null AND s.PRNO=@PRNo
                           ORDER BY s.PRNo, s.MP";
            }
            else if (type == RoadsoftLayerType.Crash)
            {
                table = "CRASH";
                // Crash rows have no GPS flag filter and no RefMiles or PtID columns. The Crash
                // update statement and the isCrash flag below both follow from that.
                bySql = @"SELECT s.ID, s.PRNo, s.Lat, s.Lon, s.MP, s.FWSegID 
                           FROM dbo.CRASH s
                              LEFT JOIN RSUser.TTK_Crash_FEA shp ON s.ID=shp.ID 
                           WHERE shp.ID Is Null AND s.PRNO=@PRNo
                           ORDER BY s.PRNo, s.FWSegID, s.MP";
            }
            else if (type == RoadsoftLayerType.Bridge)
            {
                table = "Bridge";
                // Bridge coordinates come from Bridge_Data, matched on structure number. Because
                // this is an inner join, bridges without a Bridge_Data row are never selected.
                bySql = @"SELECT s.ID, s.PRNo, bd.Latitude as Lat, bd.Longitude as Lon, s.MP, s.FWSegID 
                           FROM dbo.Bridge s
                              INNER JOIN dbo.Bridge_Data bd ON s.STRU=bd.StructureNumber
                              LEFT JOIN RSUser.TTK_Bridge_FEA shp ON s.ID=shp.ID 
                           WHERE shp.ID Is Null AND s.PRNO=@PRNo
                           ORDER BY s.PRNo, s.FWSegID, s.MP";
            }
            else if (type == RoadsoftLayerType.Driveway)
            {
                table = "DRIVEWAY";
                bySql = @"SELECT s.ID, s.PRNo, s.Lat, s.Long as Lon, s.MP, s.RefMiles, s.PtID, s.FWSegID 
                           FROM dbo.DRIVEWAY s
                              LEFT JOIN RSUser.TTK_Driveway_FEA shp ON s.ID=shp.ID 
                           WHERE s.bGPS=1 AND shp.ID Is Null AND s.PRNO=@PRNo
                           ORDER BY s.PRNo, s.MP";
            }
            else if (type == RoadsoftLayerType.PointPavementMarking)
            {
                table = "PMARK_Point";
                bySql = @"SELECT s.ID, s.PRNo, s.Latitude as Lat, s.Longitude as Lon, s.MP, s.RefMiles, s.PtID, s.FWSegID 
                           FROM dbo.PMARK_Point s
                              LEFT JOIN RSUser.TTK_PMarkP_FEA shp ON s.ID=shp.ID 
                           WHERE s.GPS=1 AND shp.ID Is Null AND s.PRNO=@PRNo
                           ORDER BY s.PRNo, s.MP";
            }
            else if (type == RoadsoftLayerType.TrafficCount)
            {
                table = "TCOUNT_Station";
                bySql = @"SELECT s.ID, s.PRNo, s.Latitude as Lat, s.Longitude as Lon, s.MP, s.RefMiles, s.PtID, s.FWSegID 
                           FROM dbo.TCOUNT_Station s
                              LEFT JOIN RSUser.TTK_TrafficCount_FEA shp ON s.ID=shp.ID 
                           WHERE s.GPSLocation=1 AND shp.ID Is Null AND s.PRNO=@PRNo
                           ORDER BY s.PRNo, s.MP";
            }
            else if (type == RoadsoftLayerType.TrafficSignal)
            {
                table = "SIGNAL_Location";
                bySql = @"SELECT s.ID, s.PRNo, s.Latitude as Lat, s.Longitude as Lon, s.MP, s.RefMiles, s.PtID, s.FWSegID 
                           FROM dbo.SIGNAL_Location s
                              LEFT JOIN RSUser.TTK_TrafficSignal_FEA shp ON s.ID=shp.ID 
                           WHERE s.bGPS=1 AND shp.ID Is Null AND s.PRNO=@PRNo
                           ORDER BY s.PRNo, s.MP";
            }
            else if (type == RoadsoftLayerType.Sign)
            {
                table = "SIGN_Support";
                // For signs, Lon is read from user_y and Lat from user_x.
                bySql = @"SELECT s.ID, s.PRNo, s.user_y AS Lon, s.user_x as Lat, s.MP, s.RefMiles, s.PtID, s.FWSegID 
                           FROM dbo.SIGN_Support s
                              LEFT JOIN RSUser.TTK_Sign_FEA shp ON s.ID=shp.ID 
                           WHERE s.bGPS=1 AND shp.ID Is Null AND s.PRNO=@PRNo
                           ORDER BY s.PRNo, s.MP";
            }
            else
            {
                // Any layer type not listed above lands here. This query ignores the segment's
                // PRNo and takes every PointReference row with LinkID 0 across all corridors,
                // ordered by corridor and measure.
                table = "[Network].[PointReference]";
                bySql = @"SELECT s.AssetID as ID, s.CorridorID as PRNo, s.Latitude as Lat, s.Longitude as Lon, s.MeasurePoint as MP, s.RefMiles, s.PointID as PtID, s.LinkID as FWSegID 
                           FROM [Network].[PointReference] s
                           WHERE s.LinkID=0
                           ORDER BY s.CorridorID, s.MeasurePoint";
            }

            // The default update prefixes "dbo." and uses the shared column names. PointReference
            // replaces it because its table name already carries a schema and its columns are
            // named differently.
            string updateSQL = "UPDATE dbo." + table + " SET MP=@MP, RefMiles=@refMiles, PtID=@ptID, FWSegID=@FWSegID WHERE ID=@ID";
            if (table == "[Network].[PointReference]")
            {
                updateSQL = "UPDATE [Network].[PointReference] SET MeasurePoint=@MP, RefMiles=@refMiles, PointID=@ptID, LinkID=@FWSegID WHERE AssetID=@ID";
            }
            // Crash and Bridge write only MP and FWSegID, matching the columns their selects
            // return.
            if (type == RoadsoftLayerType.Crash)
            {
                updateSQL = "UPDATE dbo.CRASH SET MP=@MP, FWSegID=@FWSegID WHERE ID=@ID";
            }
            if (type == RoadsoftLayerType.Bridge)
            {
                updateSQL = "UPDATE dbo.Bridge SET MP=@MP, FWSegID=@FWSegID WHERE ID=@ID";
            }
            string result = "Migrating GPS located records in: " + table;
            try
            {
                // Each call opens its own connection with a serializable transaction for the
                // writes. The rows are read through GetDataTable on the global connection info,
                // not through this transaction.
                using (SqlConnection cn = new SqlConnection(((DALRINOR.Entity.Storage.TSQL.SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETDTCSafeConnectionString))
                {
                    cn.Open();
                    SqlTransaction trans = cn.BeginTransaction(System.Data.IsolationLevel.Serializable, "blockingTransaction");
                    using (SqlDataAdapter adapter = new SqlDataAdapter())
                    {
                        // Filling a DataTable
                        using (DataTable refTable = VELVATEC.Common.DB.DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, bySql, "@PRNo", fwsegment.PRNo))
                        {
                            // With no rows the method leaves before committing. Nothing has been
                            // written, so disposing the connection just discards the empty
                            // transaction.
                            if (refTable.Rows.Count == 0)
                            {
                                return;
                            }
                            bool isCrash = false;
                            // Bridge is handled like Crash, so the snap does not write RefMiles or
                            // PtID into rows whose select lacks those columns.
                            if (type == RoadsoftLayerType.Crash || type == RoadsoftLayerType.Bridge)
                            {
                                isCrash = true;
                            }
                            MigrateGPSPoints(refTable, isCrash);

                            // The command comes from the transaction, so adapter.Update writes
                            // inside it. Parameters are bound by SourceColumn, so each row
                            // supplies its own values, including ID for the WHERE clause.
                            adapter.UpdateCommand = (SqlCommand)trans.CreateCommand();
                            adapter.UpdateCommand.CommandText = updateSQL;
                            adapter.UpdateCommand.Parameters.Add("@MP", SqlDbType.Decimal).SourceColumn = "MP";
                            // The @refMiles and @ptID parameters are added only when the update
                            // text uses them, which means every type except Crash and Bridge.
                            if (type != RoadsoftLayerType.Crash && type != RoadsoftLayerType.Bridge)
                            {
                                adapter.UpdateCommand.Parameters.Add("@refMiles", SqlDbType.Decimal).SourceColumn = "RefMiles";
                                adapter.UpdateCommand.Parameters.Add("@ptID", DbType.Int32).SourceColumn = "PtID";
                            }
                            adapter.UpdateCommand.Parameters.Add("@ID", DbType.Int32).SourceColumn = "ID";
                            adapter.UpdateCommand.Parameters.Add("@FWSegID", DbType.Int32).SourceColumn = "FWSegID";
                            adapter.Update(refTable);
                        }
                        trans.Commit();
                    }
                }
            }
            catch (Exception err)
            {
                // Any failure, including one from the snap, is rethrown with the table name. In
                // that case no commit is reached for this table.
                throw new CoreException("An exception was thrown " + result + ".", err);
            }
        }

        /// <summary>
        /// Guardrails have two ends. The first pass uses RefPRNo with the approach coordinates and
        /// writes RefEndMP, RefPtID and FWSegID. The second uses DepPRNo with the deployed
        /// coordinates and writes only DepEndMP and DepPtID. Each pass has its own connection and
        /// transaction, so the first pass stays committed even if the second fails.
        /// </summary>
        private void MigrateGPSGrails(FWSegment fwsegment)
        {
            string result = "Migrating GPS located records in: " + "Guardrail ";
            try
            {
                //First use RefPRNo
                string bySql = @"SELECT s.ID, s.RefPRNo as PRNo, s.AppLat as Lat, s.AppLong as Lon, s.RefEndMP as MP, s.RefEndMP as RefMiles, s.RefPtID as PtID, s.FWSegID 
                     FROM dbo.GRAIL s
                        LEFT JOIN RSUser.TTK_Grail_FEA shp ON s.ID=shp.ID 
                     WHERE s.bGPS=1 AND shp.ID Is Null AND s.RefPRNO=@PRNo
                     ORDER BY s.RefPRNo, s.RefEndMP";

                using (SqlConnection cn = new SqlConnection(((DALRINOR.Entity.Storage.TSQL.SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETDTCSafeConnectionString))
                {
                    cn.Open();
                    SqlTransaction trans = cn.BeginTransaction(System.Data.IsolationLevel.Serializable, "blockingTransaction");
                    using (SqlDataAdapter adapter = new SqlDataAdapter())
                    {
                        // Filling a DataTable
                        using (DataTable refTable = VELVATEC.Common.DB.DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, bySql, "@PRNo", fwsegment.PRNo))
                        {
                            // An empty first pass still goes on to the deployed ends below.
                            if (refTable.Rows.Count > 0)
                            {
                                // Called without isCrash, so the snap also fills RefMiles and
                                // PtID. The RefMiles alias in the select is present only so that
                                // column exists; RefMiles is not written back.
                                MigrateGPSPoints(refTable);
                                adapter.UpdateCommand = (SqlCommand)trans.CreateCommand();
                                adapter.UpdateCommand.CommandText = "UPDATE dbo.GRAIL SET RefEndMP=@MP, RefPtID=@ptID, FWSegID=@FWSegID WHERE ID=@ID";
                                adapter.UpdateCommand.Parameters.Add("@MP", SqlDbType.Decimal).SourceColumn = "MP";
                                adapter.UpdateCommand.Parameters.Add("@ptID", DbType.Int32).SourceColumn = "PtID";
                                adapter.UpdateCommand.Parameters.Add("@ID", DbType.Int32).SourceColumn = "ID";
                                adapter.UpdateCommand.Parameters.Add("@FWSegID", DbType.Int32).SourceColumn = "FWSegID";
                                adapter.Update(refTable);
                            }
                        }
                    }
                    // Commits even when the first pass found no rows, since the empty case only
                    // skips the update block.
                    trans.Commit();
                }

                //Then do the second half of the grails deployed on prno
                bySql = @"SELECT s.ID, s.DepPRNo as PRNo, s.DepLat as Lat, s.DepLong as Lon, s.DepEndMP as MP, s.RefEndMP as RefMiles, s.DepPtID as PtID, s.FWSegID 
                     FROM dbo.GRAIL s
                        LEFT JOIN RSUser.TTK_Grail_FEA shp ON s.ID=shp.ID 
                     WHERE s.bGPS=1 AND shp.ID Is Null AND s.DepPRNo=@PRNo
                     ORDER BY s.DepPRNo, s.DepEndMP";

                using (SqlConnection cn = new SqlConnection(((DALRINOR.Entity.Storage.TSQL.SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETDTCSafeConnectionString))
                {
                    cn.Open();
                    SqlTransaction trans = cn.BeginTransaction(System.Data.IsolationLevel.Serializable, "blockingTransaction");
                    using (SqlDataAdapter adapter = new SqlDataAdapter())
                    {
                        // Filling a DataTable
                        using (DataTable refTable = VELVATEC.Common.DB.DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, bySql, "@PRNo", fwsegment.PRNo))
                        {
                            if (refTable.Rows.Count == 0)
                            {
                                // Returning here skips the commit of the second transaction, which
                                // has no writes at that point anyway.
                                return;
                            }
                            MigrateGPSPoints(refTable);
                            adapter.UpdateCommand = (SqlCommand)trans.CreateCommand();
                            // FWSegID is not updated for the deployed end, so a guardrail's
                            // FWSegID always comes from its reference end.
                            adapter.UpdateCommand.CommandText = "UPDATE dbo.GRAIL SET DepEndMP=@MP, DepPtID=@ptID WHERE ID=@ID";
                            adapter.UpdateCommand.Parameters.Add("@MP", SqlDbType.Decimal).SourceColumn = "MP";
                            adapter.UpdateCommand.Parameters.Add("@ptID", DbType.Int32).SourceColumn = "PtID";
                            adapter.UpdateCommand.Parameters.Add("@ID", DbType.Int32).SourceColumn = "ID";
                            adapter.Update(refTable);
                        }
                    }
                    trans.Commit();
                }
            }
            catch (Exception err)
            {
                throw new CoreException("An exception was thrown " + result + ".", err);
            }
        }

        /// <summary>
        /// For each row, the coordinates are projected into the framework's projection. One scratch
        /// point shape is moved to that position and buffered at radii of 10, 20, and so on up to
        /// 200 map units. The first radius that finds same-PRNo arcs settles the match. Rows that
        /// never match keep their original values. The isCrash flag stops RefMiles and PtID from
        /// being written.
        /// </summary>
        private void MigrateGPSPoints(DataTable refTable, bool isCrash = false)
        {
            ScratchMapLayer pointMap = new ScratchMapLayer();
            ScratchMapLayer arcMap = new ScratchMapLayer();
            try
            {
                // crossUID stays 0 until the first row creates the point shape. Every later row
                // reuses that one shape by moving it, instead of adding a new point per row.
                int crossUID = 0;
                pointMap.AddLayerToViewer(_Viewer);

                LorlaRel.RENNORIX.DRAROVEL_LayerVector pointLayer = (LorlaRel.RENNORIX.DRAROVEL_LayerVector)(VELVATEC.Tatuk.MapLayer)pointMap;
                arcMap.AddLayerToViewer(_Viewer);
                LorlaRel.RENNORIX.DRAROVEL_LayerVector tempArcLayer = (LorlaRel.RENNORIX.DRAROVEL_LayerVector)(VELVATEC.Tatuk.MapLayer)arcMap;
                LorlaRel.RENNORIX.DRAROVEL_Topology topology = new LorlaRel.RENNORIX.DRAROVEL_Topology();
                ProjectionHelper ph = new ProjectionHelper(_ViewManager.CurrentFrameworkVersionInfo.Projection);

                foreach (DataRow refRow in refTable.Rows)
                {
                    // The value is parsed from its string form, so a null coordinate fails to
                    // parse. The exception handler below wraps that failure, which stops the whole
                    // table.
                    double lat = double.Parse(refRow["Lat"].ToString());
                    double lon = double.Parse(refRow["Lon"].ToString());
                    ph.Project(ref lon, ref lat);
                    LorlaRel.RENNORIX.DRAROVEL_Point fixPt = new LorlaRel.RENNORIX.DRAROVEL_Point(lon, lat);
                    //Create a shape from this point
                    LorlaRel.RENNORIX.DRAROVEL_ShapePoint pointShp = null;
                    //Get the shape
                    if (crossUID <= 0)
                    {
                        pointShp = (LorlaRel.RENNORIX.DRAROVEL_ShapePoint)pointLayer.CreateShape(LorlaRel.RENNORIX.DRAROVEL_ShapeType.Point);
                        crossUID = (int)pointShp.Uid;
                        pointShp.AddPart();
                        pointShp.AddPoint(fixPt);
                    }
                    else
                    {
                        pointShp = (LorlaRel.RENNORIX.DRAROVEL_ShapePoint)pointLayer.GetShape(crossUID);
                        pointShp.SetPosition(fixPt, null, 0);
                    }

                    int prno = (int)refRow["PRNo"];
                    //Now go to the 'road layer'
                    double dist = 10;

                    //Try to find a segment from match
                    LorlaRel.RENNORIX.DRAROVEL_ShapeArc matchArc = null;
                    int clipType = 0;
                    LorlaRel.RENNORIX.DRAROVEL_Point nearestPt = new LorlaRel.RENNORIX.DRAROVEL_Point();
                    // At most 20 buffer sizes are tried per row. matchArc stays null if nothing is
                    // found or if the located nearest point comes back as (0,0).
                    while (dist <= 200 && matchArc == null)
                    {
                        // dist2 starts at 300, so only arcs closer than 300 map units can become
                        // the chosen arc.
                        double dist2 = 300;
                        // The pattern "T********" asks FindFirst for arcs whose interiors meet the
                        // buffer polygon, filtered to the row's PRNo.
                        LorlaRel.RENNORIX.DRAROVEL_ShapePolygon actPoly = (LorlaRel.RENNORIX.DRAROVEL_ShapePolygon)topology.MakeBuffer(pointShp, dist, 8, true);
                        matchArc = ((LorlaRel.RENNORIX.DRAROVEL_LayerVector)_FWSegLayer.DRAROVELLayer).FindFirst(actPoly.Extent, "PRNo=" + prno.ToString(),
                            actPoly, "T********") as LorlaRel.RENNORIX.DRAROVEL_ShapeArc;
                        int vert = 0;
                        if (matchArc != null)
                        {
                            double dist3 = 0;
                            // Walks every candidate from FindFirst/FindNext and keeps the UID of
                            // the closest one. The loop ends with matchArc null, so it is looked
                            // up again by UID afterwards.
                            while (matchArc != null)
                            {
                                dist3 = matchArc.Distance(fixPt, 201);
                                if (dist3 < dist2)
                                {
                                    vert = (int)matchArc.Uid;
                                    dist2 = dist3;
                                }
                                matchArc = ((LorlaRel.RENNORIX.DRAROVEL_LayerVector)_FWSegLayer.DRAROVELLayer).FindNext() as LorlaRel.RENNORIX.DRAROVEL_ShapeArc;
                            }
                            //Pick the arc that has the smallest distance
                            matchArc = (LorlaRel.RENNORIX.DRAROVEL_ShapeArc)((LorlaRel.RENNORIX.DRAROVEL_LayerVector)_FWSegLayer.DRAROVELLayer).GetShape(vert);
                            // The chosen arc is copied into the temporary layer, on its own, so
                            // LocateEx can only snap to that arc. The copy is deleted right after
                            // nearestPt is found.
                            vert = (int)tempArcLayer.AddShape(matchArc).Uid;
                            int refCrash = 0;
                            tempArcLayer.LocateEx(fixPt, 200, clipType, ref dist2, ref refCrash, ref nearestPt);
                            tempArcLayer.Delete(vert);

                            if (nearestPt.X == 0 && nearestPt.Y == 0)
                            {
                                matchArc = null;
                            }
                        }
                        dist += 10;
                    }
                    if (matchArc != null)
                    {
                        //Get the distance away
                        double bmp = double.Parse(matchArc.GetField("Bmp").ToString());
                        double emp = double.Parse(matchArc.GetField("Emp").ToString());
                        int fwsegUID = int.Parse(matchArc.GetField("ID").ToString());
                        double meters = 0;
                        int ptx = 0, pty = 0;
                        double dist2 = matchArc.GetDistanceOnLine(nearestPt, ref ptx, ref pty, ref meters);
                        // The milepoint is interpolated along the arc. For example, Bmp 1.0, Emp
                        // 2.0, an arc length of 500 and a distance along the line of 125 give 1.0
                        // + 125/500 × 1.0 = 1.25.
                        decimal mp = (decimal)(bmp + (dist2 / matchArc.Length() * (emp - bmp)));
                        decimal refMiles;
                        string ptID;
                        decimal refMP;
                        // RefMiles and PtID come from the nearest intersection to the new
                        // milepoint on the same PRNo.
                        ValidateDataUtils.GetNearestIntersection(prno, mp, out refMiles, out ptID, out refMP);
                        refRow["MP"] = mp;

                        if (!isCrash)
                        {
                            refRow["RefMiles"] = refMiles;
                            refRow["PtID"] = ptID;
                        }
                        refRow["FWSegID"] = fwsegUID;
                    }
                }
            }
            catch (Exception e)
            {
                throw new CoreException("An exception was thrown migrating GPS points.", e);
            }
            finally
            {
                // Both scratch layers are removed from the viewer whether or not the loop
                // finished.
                pointMap.RemoveLayerFromMap();
                arcMap.RemoveLayerFromMap();
            }
        }

        /// <summary>
        /// Leaves edit mode: it clears the edit flags, ends the viewer edit, clears the current
        /// segment before reloading the grid, closes any new-segment form and reverts both layers
        /// before redrawing.
        /// </summary>
        private void EndEdit()
        {
            _InEdit = false;
            _PickNewShape = false;
            _MergeShape = false;

            ToggleControls(false);
            _Viewer.Editor.EndEdit();

            _FWSegment = null;
            PopulateFWSegGrid();

            if (_NewSegDataForm != null)
            {
                _NewSegDataForm.Close();
                _NewSegDataForm = null;
            }

            // for some reason, revert is deleting the layers sometime..  possible fix..  call revert all instead of revert.
            _OriginalLayer.DRAROVELLayer.RevertAll();
            _ScratchMapLayer.DRAROVELLayer.RevertAll();
            // Redraws after the reverts so the discarded edits disappear, then returns the viewer
            // to select mode.
            _Viewer.Update();
            _Viewer.Mode = LorlaRel.RENNORIX.DRAROVEL_ViewerMode.Select;
        }

        /// <summary>
        /// Needs _FWSegment to be set. The crossing point's fraction of the arc length is scaled by
        /// the segment's milepoint span and added to BMP, then rounded to 3 places. For example,
        /// BMP 3.000, EMP 4.500 and a crossing 40% along give 3.000 + 0.4 × 1.5 = 3.600. A shape
        /// that is not an arc fails at the cast.
        /// </summary>
        private decimal GenerateMilepoint(LorlaRel.RENNORIX.DRAROVEL_Shape fwShape, LorlaRel.RENNORIX.DRAROVEL_Point crossPoint)
        {
            if (fwShape == null)
            {
                throw new ArgumentNullException("shape", "Parameter 'shape' can not be null.");
            }

            decimal distance = _FWSegment.EMP - _FWSegment.BMP;

            LorlaRel.RENNORIX.DRAROVEL_ShapeArc arc = (LorlaRel.RENNORIX.DRAROVEL_ShapeArc)fwShape;
            double signFromBeginning;
            int vertexIndex = 0;
            int lineNumber = 0;
            signFromBeginning = 0;
            double percent = arc.GetDistanceOnLine(crossPoint, ref vertexIndex, ref lineNumber, ref signFromBeginning) / arc.Length();

            return decimal.Round(_FWSegment.BMP + (decimal)percent * distance, 3);
        }

        /// <summary>
        /// The inclusive bounds plus ORDER BY bmp mean that at a shared boundary the segment with
        /// the lower BMP wins. For example, with segments 0–1.5 and 1.5–3, mp 1.5 returns the first
        /// one. The result is cast straight to int, so callers are expected to pass a milepoint
        /// some segment covers.
        /// </summary>
        private int GetFWSegUID(DALRINOR.Common.DB.PCL.IDBConnectionProvider connectionProvider, int prno, decimal mp)
        {
            string sql = @"SELECT top 1 fea.UID
                        FROM RSuser.TTK_FWSeg_FEA fea 
                        WHERE fea.PRNo=@PRNo AND fea.BMP<=@MP AND fea.EMP>=@MP
                        ORDER BY fea.bmp";
            return (int)VELVATEC.Common.DB.DALUtils.Inline.GetScalar(connectionProvider, sql, "@PRNo", prno, "@MP", mp);
        }

        /// <summary>
        /// Looks up the map feature UID for a framework segment ID. Like the overload above, it
        /// casts the scalar directly.
        /// </summary>
        private int GetFWSegUID(DALRINOR.Common.DB.PCL.IDBConnectionProvider connectionProvider, int fwsegID)
        {
            string sql = @"SELECT top 1 fea.UID
                        FROM RSuser.TTK_FWSeg_FEA fea 
                        WHERE fea.ID=@fwsegid";
            return (int)VELVATEC.Common.DB.DALUtils.Inline.GetScalar(connectionProvider, sql, "@fwsegid", fwsegID);
        }

        /// <summary>
        /// Scans the whole framework layer with no filter expression for shapes whose boundaries
        /// meet the given shape, using the pattern "****T****". It returns editable copies of each
        /// one except the segment currently being edited.
        /// </summary>
        private System.Collections.Generic.List<LorlaRel.RENNORIX.DRAROVEL_Shape> GetIntersectingFWSegIDs(LorlaRel.RENNORIX.DRAROVEL_Shape originalShape)
        {
            System.Collections.Generic.List<LorlaRel.RENNORIX.DRAROVEL_Shape> fwsegIDs = new System.Collections.Generic.List<LorlaRel.RENNORIX.DRAROVEL_Shape>();

            string expr = string.Empty;
            LorlaRel.RENNORIX.DRAROVEL_Shape resultShape = ((LorlaRel.RENNORIX.DRAROVEL_LayerVector)_FWSegLayer.DRAROVELLayer).FindFirst((LorlaRel.RENNORIX.DRAROVEL_Extent)_FWSegLayer.Extent, expr, originalShape, "****T****");
            while (resultShape != null)
            {
                int intersectionFWSegID = System.Convert.ToInt32(resultShape.GetField("ID"));
                if (_FWSegment.ID != intersectionFWSegID)
                {
                    fwsegIDs.Add(resultShape.MakeEditable());
                }
                resultShape = ((LorlaRel.RENNORIX.DRAROVEL_LayerVector)_FWSegLayer.DRAROVELLayer).FindNext();
            }

            return fwsegIDs;
        }

        /// <summary>
        /// Converts the shape length from the viewer's projected units to miles and rounds it to 3
        /// places. The cast requires the viewer to use a projected coordinate system.
        /// </summary>
        private decimal GetMileage(LorlaRel.RENNORIX.DRAROVEL_Shape shape)
        {
            double dist = shape.Length();
            LorlaRel.RENNORIX.DRAROVEL_CSUnits unit = ((LorlaRel.RENNORIX.DRAROVEL_CSProjectedCoordinateSystem)_Viewer.CS).Units;
            return decimal.Round((decimal)VELVATEC.Tatuk.Convert.Measurement(dist, unit, TatukUtils.UnitsMiles), 3);
        }

        /// <summary>
        /// Copies every framework shape on the current PR, except the one being edited, into the
        /// scratch layer and styles it as a solid sky-blue line. Reassigning shape to the copy does
        /// not disturb the scan, because FindNext continues on the framework layer's own cursor.
        /// </summary>
        private void GetPRShapes()
        {
            LorlaRel.RENNORIX.DRAROVEL_LayerVector lv = (LorlaRel.RENNORIX.DRAROVEL_LayerVector)_FWSegLayer.DRAROVELLayer;
            // get the PR for the current editing segment (minus the one we are editing)
            LorlaRel.RENNORIX.DRAROVEL_Shape shape = lv.FindFirst(_FWSegLayer.DRAROVELLayer.Extent, "PRNo=" + _LinearReferenceData.PR.PRNo.ToString());
            while (shape != null)
            {
                int fwsegID = System.Convert.ToInt32(shape.GetField("ID"));
                decimal bmp = System.Convert.ToDecimal(shape.GetField("BMP"));
                decimal emp = System.Convert.ToDecimal(shape.GetField("EMP"));
                if (fwsegID != _LinearReferenceData.FWSegID)
                {
                    shape = ((LorlaRel.RENNORIX.DRAROVEL_LayerVector)((MapLayer)_ScratchMapLayer).DRAROVELLayer).AddShape(shape);
                    shape.Params.Line.Style = LorlaRel.RENNORIX.DRAROVEL_PenStyle.Solid;
                    shape.Params.Line.Width = -3;
                    shape.Params.Line.Color = System.Drawing.Color.SkyBlue;
                }
                shape = lv.FindNext();
            }
        }

        /// <summary>
        /// Returns -1 when no road segment is found. The bounds are strict, so a milepoint exactly
        /// on a segment's BMP or EMP does not match that segment. For example, BMP 1.0 and EMP 2.0
        /// with mp 1.0 give no match.
        /// </summary>
        private int GetRoadSegmentID(DALRINOR.Common.DB.PCL.IDBConnectionProvider connectionProvider, int prno, decimal mp)
        {
            int sID = -1;
            string sql = @"SELECT r.ID
                        FROM dbo.ROAD_Segment r
                        WHERE r.PRNo=@PRNo AND r.BMP<@MP AND r.EMP>@MP";
            object id = VELVATEC.Common.DB.DALUtils.Inline.GetScalar(connectionProvider, sql, "@PRNo", prno, "@MP", mp);
            if (id != null)
            {
                // If a value comes back but does not parse, TryParse sets sID to 0, not -1.
                int.TryParse(id.ToSafeString(), out sID);
            }
            return sID;
        }
    }
}
