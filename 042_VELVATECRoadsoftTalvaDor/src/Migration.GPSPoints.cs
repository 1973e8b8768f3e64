/*
 * Fills each row of a GPS reference table with a milepoint, a reference point and a location id by
 * snapping the row's latitude and longitude onto the nearest framework segment that carries the
 * same PRNo. A scratch map viewer is set to the framework's coordinate system, and three layers
 * are added to it: the stored segment layer, a search layer holding one point shape that is moved
 * to each GPS point, and a temporary layer used to find the nearest point on one chosen segment.
 * Progress goes to the status form as rows are processed, and a separate handler forwards
 * shape-creator status events to the same form.
 */
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;
using System;
using System.Data;
using LorlaRel.RENNORIX;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.TalvaDor.Properties;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;

namespace VELVATEC.Roadsoft.TalvaDor
{
    internal partial class Migration
    {
        #region Private Methods

        /// <summary>
        /// Imports gps reference points
        /// </summary>
        private void MigrateGPSPoints(DataTable refTable)
        {
            // Any failure, including a Lat, Lon or PRNo value that cannot be parsed or cast, is
            // rethrown as a CoreException with the original as inner exception, so one bad row
            // stops the whole migration.
            try
            {
                var current = 0;
                var newPercent = 0;
                // With an empty table the loop never runs, so the percentage division by total
                // never happens.
                var total = refTable.Rows.Count;
                // Zero means the search point shape has not been created yet; after the first row
                // it holds that shape's Uid.
                long uidToUse = 0;

                using (var scratchMap = new ScratchMap())
                {
                    // The projection string is either a numeric EPSG code or WKT text; the same
                    // string feeds ProjectionHelper below, so GPS points end up in the viewer's
                    // coordinate system.
                    var projection = _ViewManager.CurrentFrameworkVersionInfo.Projection;

                    // Set the CS of the viewer

                    if (projection.IsNumeric<int>())
                    {
                        var projectionNumeric = int.Parse(projection);
                        scratchMap.Viewer.SetCSByEPSG(projectionNumeric);
                    }
                    else
                    {
                        scratchMap.Viewer.SetCSByWKT(projection);
                    }

                    var projectionHelper = new ProjectionHelper(_ViewManager.CurrentFrameworkVersionInfo.Projection);

                    var segmentLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo,
                                                        SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.FrameworkSegment));

                    segmentLayer.AddLayerToViewer(scratchMap.Viewer);
                    // The wrapper layers are cast to the underlying vector layer type to reach the
                    // search and shape calls used below.
                    var segmentTatukLayer = (DRAROVEL_LayerVector)segmentLayer;

                    var searchLayer = new ScratchMapLayer();
                    searchLayer.AddLayerToViewer(scratchMap.Viewer);
                    var searchTatukLayer = (DRAROVEL_LayerVector)searchLayer;

                    var tempLayer = new ScratchMapLayer();
                    tempLayer.AddLayerToViewer(scratchMap.Viewer);
                    var tempTatukLayer = (DRAROVEL_LayerVector)tempLayer;

                    var topology = new DRAROVEL_Topology();

                    // Collect the points
                    foreach (DataRow row in refTable.Rows)
                    {
                        current++;

                        // Project the point
                        double lat = double.Parse(row["Lat"].ToString());
                        double lon = double.Parse(row["Lon"].ToString());
                        // Project converts in place and takes longitude first, as x, then
                        // latitude, as y.
                        projectionHelper.Project(ref lon, ref lat);
                        var point = new DRAROVEL_Point(lon, lat);

                        DRAROVEL_ShapePoint searchShape = null;
                        // The first row creates the point shape and every later row moves that
                        // same shape, so the search layer never holds more than one point.
                        if (uidToUse <= 0)
                        {
                            searchShape = (DRAROVEL_ShapePoint)searchTatukLayer.CreateShape(DRAROVEL_ShapeType.Point);
                            uidToUse = searchShape.Uid;
                            searchShape.AddPart();
                            searchShape.AddPoint(point);
                        }
                        else
                        {
                            searchShape = (DRAROVEL_ShapePoint)searchTatukLayer.GetShape(uidToUse);
                            searchShape.SetPosition(point);
                        }

                        var prNo = (int)row["PRNo"];

                        int buffer = 10;
                        DRAROVEL_ShapeArc closestShape = null;
                        int closestShapeUid = 0;
                        double closestShapeDistance = 300;
                        DRAROVEL_Point projected = new DRAROVEL_Point();

                        // The buffer grows by 10 from 10 up to 200, so at most 20 searches run per
                        // row; the loop ends early as soon as a usable segment is kept.
                        while (buffer <= 200 && closestShape == null)
                        {
                            // Reset on every pass so only candidates nearer than 300, in the units
                            // Distance returns, can be kept.
                            closestShapeDistance = 300;
                            var bufferShape = (DRAROVEL_ShapePolygon)topology.MakeBuffer(searchShape, buffer, 8);

                            // Only segments inside the buffer's extent whose PRNo attribute equals
                            // the row's PRNo are returned.
                            closestShape =
                                segmentTatukLayer.FindFirst(bufferShape.Extent, "PRNo=" + prNo.ToString(), bufferShape, "T********") as DRAROVEL_ShapeArc;

                            long closeshapeuid = 0;
                            // Get the closest line
                            if (closestShape != null)
                            {
                                double distance = 0;
                                // Walks every hit and keeps the Uid of the nearest; for distances
                                // 40, 25 and 60 it ends on the one at 25.
                                while (closestShape != null)
                                {
                                    distance = closestShape.Distance(point, 201);

                                    if (distance < closestShapeDistance)
                                    {

                                        closeshapeuid = closestShape.Uid;
                                        closestShapeDistance = distance;
                                    }

                                    closestShape = segmentTatukLayer.FindNext() as DRAROVEL_ShapeArc;
                                }

                                // Get the actual closest shape
                                closestShape = (DRAROVEL_ShapeArc)segmentTatukLayer.GetShape(closeshapeuid);

                                // Add the closest shape to the temp layer (so we can find the closest point)
                                closeshapeuid = tempTatukLayer.AddShape(closestShape, false).Uid;
                                // LocateEx runs on the temporary layer holding only this copy, so
                                // the located point and distance come from the chosen segment
                                // alone; the copy is deleted straight after so the layer is empty
                                // for the next search.
                                var outIdx = 0;

                                // Find the closest point on the closest shape to the GPS point
                                tempTatukLayer.LocateEx(point, 200, closeshapeuid, ref closestShapeDistance, ref outIdx, ref projected);

                                // Delete the shape from the temp layer
                                tempTatukLayer.Delete(closeshapeuid);

                                // If this wasn't even close then don't use it and don't quit the loop
                                if (projected.X == 0 && projected.Y == 0)
                                {
                                    // A located point of (0,0) counts as no result, so the outer
                                    // loop keeps widening the buffer.
                                    closestShape = null;
                                }
                            }

                            buffer += 10;
                        }

                        // Fill in the row with data if we found the mile post
                        if (closestShape != null)
                        {
                            // Bmp and Emp give the values at the segment's two ends that the
                            // milepoint is interpolated between; both must parse as doubles.
                            double segmentStart = double.Parse(closestShape.GetField("Bmp").ToString());
                            double segmentEnd = double.Parse(closestShape.GetField("Emp").ToString());

                            double numMeters = 0;
                            int partIndex = 0, pointIndex = 0;
                            var distanceFromLine = closestShape.GetDistanceOnLine(projected, ref partIndex, ref pointIndex, ref numMeters);
                            // Linear interpolation by the share of the line's length up to the
                            // projected point: with Bmp 1.0, Emp 2.0 and 250 along a line of
                            // length 1000, the result is 1.0 + 0.25 × 1.0 = 1.25.
                            var milePoint = segmentStart + ((distanceFromLine / closestShape.Length()) * (segmentEnd - segmentStart));

                            // Get nearest intersection for this milepoint
                            decimal refPt;
                            string locationID;
                            decimal miles;
                            // The nearest intersection for the same PRNo and milepoint supplies
                            // the reference value and location id written to the row.
                            GetNearestIntersection(prNo, milePoint, out refPt, out locationID, out miles);

                            // Set
                            row["MP"] = milePoint;
                            row["RefMiles"] = refPt;
                            row["PtID"] = locationID;
                        }

                        // Display update progress
                        var newPct = (current * 100) / total;
                        if (newPct != newPercent)
                        {
                            newPercent = newPct;
                            _StatusForm.UpdateProgress(newPercent);
                        }
                    }
                }
                // Resets the bar once every row is done; an exception skips this step.
                _StatusForm.UpdateProgress(0);
            }
            catch (Exception ex)
            {
                throw new CoreException("An exception was thrown migrating GPS points.", ex);
            }
        }

        #endregion Private Methods

        #region Form Event Handlers

        /// <summary>
        /// Display status of migration to user
        /// </summary>
        private void ShapeCreatorStatusUpdated(object sender, ShapeCreatorEventArgs e)
        {
            // An empty status leaves the current sub-status text in place, while the percentage is
            // always passed on.
            if (!e.Status.IsNullOrEmpty())
            {
                _StatusForm.SetSubStatus(e.Status);
            }
            _StatusForm.UpdateProgress(e.PctDone);
        }
        #endregion
    }
}
