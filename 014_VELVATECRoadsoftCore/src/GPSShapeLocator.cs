/*
 * Snaps the rows of a DataTable to framework road segments and writes the matched segment's
 * identifiers back into each row. The constructor keeps a projection helper for the given
 * coordinate system and the linear units used for snap distances. LocateLineOrPoly matches shapes
 * from another layer by trying growing buffer distances. The LocatePoint overloads project each
 * row's Lat/Lon, find a segment, and derive PR number, milepoint and, on request, the nearest
 * intersection. Both loops raise ProgressChanged after every row with the integer percent done.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using LorlaRel.RENNORIX;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.GPS;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Linq;
using VELVATEC.Roadsoft.Shared.OM;
using VELVATEC.Tatuk;
using System.Text;
using DALRINOR.Common.DB.PCL;


namespace VELVATEC.Roadsoft.Core
{
    public class GPSShapeLocator
    {
        private VELVATEC.Tatuk.ProjectionHelper _ProjectionHelper;
        /// <summary>
        /// Units of the coordinate system. Buffer distances in meters are converted into these
        /// before searching. If the system is neither projected nor geographic, this stays at its
        /// default.
        /// </summary>
        private LorlaRel.RENNORIX.DRAROVEL_CSUnits _SnapUnits;

        public event ProgressChangedEventHandler ProgressChanged;

        /// <summary>
        /// The handler is copied to a local so that an unsubscribe between the null check and the
        /// call cannot cause a null invocation.
        /// </summary>
        private void OnProgressChanged(int progressPercentage)
        {
            ProgressChangedEventHandler progressChangedEventHandler = this.ProgressChanged;
            if (progressChangedEventHandler == null)
                return;
            progressChangedEventHandler((object)this, new ProgressChangedEventArgs(progressPercentage, (object)null));
        }

        /// <summary>
        /// The projected case is tested first and returns early. Only otherwise is the geographic
        /// case tried.
        /// </summary>
        public GPSShapeLocator(LorlaRel.RENNORIX.DRAROVEL_CSCoordinateSystem cs)
        {
            this._ProjectionHelper = new ProjectionHelper(cs);
            DRAROVEL_CSProjectedCoordinateSystem projectedCs = cs as DRAROVEL_CSProjectedCoordinateSystem;
            if (projectedCs != null)
            {
                this._SnapUnits = projectedCs.Units;
                return;
            }
            DRAROVEL_CSGeographicCoordinateSystem geographicCs = cs as DRAROVEL_CSGeographicCoordinateSystem;
            if (geographicCs != null)
                this._SnapUnits = geographicCs.Units;
        }

        /// <summary>
        /// Coordinate is built as (x, y), that is (longitude, latitude). The helper projects both
        /// values in place into map coordinates.
        /// </summary>
        private DALRINOR.GPS.Coordinate ConvertLatLonToMapCoord(DALRINOR.GPS.Coordinate wgsPoint)
        {
            double x = wgsPoint.Longitude;
            double y = wgsPoint.Latitude;
            this._ProjectionHelper.Project(ref x, ref y);
            return new DALRINOR.GPS.Coordinate(x, y);
        }

        /// <summary>
        /// The table must have UID, PRNo and FWSegID columns. UID is a shape id in the layer named
        /// by rsLayerType. Rows for which no segment is found keep their existing PRNo and FWSegID.
        /// </summary>
        public void LocateLineOrPoly(DataTable table, RoadsoftLayerType rsLayerType, double maxBufferSize)
        {
            int num1 = 0;
            int count = table.Rows.Count;
            using (SqlMapLayer sqlMapLayer = SqlMapLayer.Load((IDBConnectionProvider)CoreUtils.GlobalUserInfo.ConnectionInfo, rsLayerType.TatukLayerName))
            {
                DRAROVEL_LayerVector drarovelLayer = (DRAROVEL_LayerVector)sqlMapLayer;
                using (SqlMapLayer sqlMapLayer2 = SqlMapLayer.Load((IDBConnectionProvider)CoreUtils.GlobalUserInfo.ConnectionInfo, SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.FrameworkSegment)))
                {
                // The source layer is given the framework segment layer's coordinate system so
                // shape comparisons happen in one CS. That second layer is inside its own using
                // block.
                drarovelLayer.CS = sqlMapLayer2.DRAROVELLayer.CS;
                List<double> doubleList = new List<double>();
                // Builds buffer radii of 0, 10, 20 and so on meters up to maxBufferSize, each
                // converted to snap units. For example, a maxBufferSize of 25 gives 0, 10 and 20.
                // A negative maxBufferSize gives an empty list.
                for (double bufferDistInMeters = 0.0; bufferDistInMeters <= maxBufferSize; bufferDistInMeters += 10.0)
                    doubleList.Add(VELVATEC.Tatuk.Convert.Measurement(bufferDistInMeters, TatukUtils.UnitsMeters, this._SnapUnits));
                List<double> list = new List<double>((IEnumerable<double>)doubleList);
                foreach (DataRow row in table.Rows)
                {
                    ++num1;
                    // The direct (int) unbox requires UID to be stored as Int32. Any other boxed
                    // numeric type throws InvalidCastException.
                    int num2 = (int)row["UID"];
                    DRAROVEL_Shape shape = drarovelLayer.GetShape(num2);
                    DRAROVEL_Shape closestSegmentShapeFromLineOrPolyShape = TatukUtils.GetClosestSegmentShapeFromLineOrPolyShape((DRAROVEL_LayerVector)sqlMapLayer2, shape, list);
                    if (closestSegmentShapeFromLineOrPolyShape != null)
                    {
                        int num3 = System.Convert.ToInt32(closestSegmentShapeFromLineOrPolyShape.GetField("ID"));
                        int num4 = System.Convert.ToInt32(closestSegmentShapeFromLineOrPolyShape.GetField("PRNo"));
                        row["PRNo"] = (object)num4;
                        row["FWSegID"] = (object)num3;
                    }
                    // Integer percent: row 3 of 8 gives 300 / 8 = 37. An empty table never enters
                    // the loop, so division by a zero count is not reached.
                    this.OnProgressChanged(num1 * 100 / count);
                }
                }
            }
        }

        public void LocatePoint(DataTable table)
        {
            this.LocatePoint(table, string.Empty, false);
        }

        /// <summary>
        /// Uses a buffer of 55.0. An empty roadNameCol skips the road-name lookup.
        /// </summary>
        public void LocatePoint(DataTable table, string roadNameCol, bool getNearestInt = false)
        {
            this.LocatePoint(table, roadNameCol, getNearestInt, 55.0);
        }

        /// <summary>
        /// Reads the Lat and Lon columns and writes PRNo, MP and FWSegID. When getNearestInt is
        /// true, it also writes RefMiles and PtID.
        /// </summary>
        public void LocatePoint(DataTable table, string roadNameCol, bool getNearestInt, double maxBufferSize)
        {
            int num1 = 0;
            int count = table.Rows.Count;
            StringBuilder stringBuilder = new StringBuilder();
            using (SqlMapLayer sqlMapLayer = SqlMapLayer.Load((IDBConnectionProvider)CoreUtils.GlobalUserInfo.ConnectionInfo, SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.FrameworkSegment)))
            {
                foreach (DataRow row in table.Rows)
                {
                    ++num1;
                    double num2 = 0.0;
                    double num3 = 0.0;
                    // A value that cannot be parsed becomes 0. Any row whose latitude or longitude
                    // is exactly 0 is skipped but still counts toward progress.
                    double.TryParse(row["Lat"].ToSafeString(), out num2);
                    double.TryParse(row["Lon"].ToSafeString(), out num3);
                    if (num2 != 0.0 && num3 != 0.0)
                    {
                        DALRINOR.GPS.Coordinate coordinate = new DALRINOR.GPS.Coordinate(num3, num2);
                        DRAROVEL_Point ptWithCoord = this.ConvertLatLonToMapCoord(coordinate).ToDRAROVELPoint();
                        DRAROVEL_Point ptOut = new DRAROVEL_Point(double.NaN, double.NaN);
                        string roadName = string.Empty;
                        if (!roadNameCol.IsNullOrEmpty())
                            roadName = row[roadNameCol].ToSafeString();
                        DRAROVEL_Shape drarovelShape = TatukUtils.GetIntersectingSegmentShapeFromPoint(this._ProjectionHelper, (DRAROVEL_LayerVector)sqlMapLayer, num2, num3, ref ptOut, string.Empty, roadName, maxBufferSize);
                        // If the search filtered by road name finds nothing, it is repeated with
                        // an empty road name. This lets a row with an unmatched name still snap to
                        // a segment.
                        if (drarovelShape == null)
                            drarovelShape = drarovelShape = TatukUtils.GetIntersectingSegmentShapeFromPoint(this._ProjectionHelper, (DRAROVEL_LayerVector)sqlMapLayer, num2, num3, ref ptOut, string.Empty, string.Empty, maxBufferSize);
                        if (drarovelShape != null)
                        {
                            DRAROVEL_Point ptLocation = new DRAROVEL_Point();
                            // Distance2Part writes a location on the matched shape for the
                            // projected point into ptLocation. That location, not the raw GPS
                            // point, feeds the reference calculation.
                            drarovelShape.Distance2Part(ptWithCoord, 0.0, 0, ref ptLocation);
                            DALRINOR.GPS.Coordinate coordinate1 = ptLocation.ToCoordinate();
                            int num4 = System.Convert.ToInt32(drarovelShape.GetField("ID"));
                            int num5 = System.Convert.ToInt32(drarovelShape.GetField("PRNo"));
                            decimal num6 = System.Convert.ToDecimal(drarovelShape.GetField("BMP"));
                            decimal num7 = System.Convert.ToDecimal(drarovelShape.GetField("EMP"));
                            // The segment ID is passed both as the layer ID and as the segment ID.
                            int layerID = num4;
                            // Combines the shape, the snapped coordinate, and the segment's ID,
                            // PRNo, BMP and EMP into a ReferencedPoint. Its PR number, milepoint
                            // and FWSegID are copied into the row.
                            ReferencedPoint referenceInformation = GpsSnapHelper.GenerateReferenceInformation(drarovelShape, coordinate1, drarovelShape.Uid, layerID, num4, num5, num6, num7);
                            row["PRNo"] = (object)referenceInformation.PR.PRNo;
                            row["MP"] = (object)referenceInformation.Milepoint;
                            row["FWSegID"] = (object)referenceInformation.FWSegID;
                            if (getNearestInt)
                            {
                                decimal refMiles = 0.0M;
                                string PtID = string.Empty;
                                decimal refOffset = 0.0M;
                                // Looks up the nearest intersection from the snapped PR number and
                                // milepoint. Only RefMiles and PtID are stored; refOffset is
                                // discarded.
                                ValidateDataUtils.GetNearestIntersection(referenceInformation.PR.PRNo, referenceInformation.Milepoint, out refMiles, out PtID, out refOffset);
                                row["RefMiles"] = (object)refMiles;
                                row["PtID"] = (object)PtID;
                            }
                        }
                        else
                            stringBuilder.AppendLine(string.Format("Lon: {0}, Lat: {1}", (object)num3, (object)num2));
                    }
                    this.OnProgressChanged(num1 * 100 / count);
                }
                // Points that matched no segment are gathered as "Lon, Lat" lines and written to
                // trace output once, after all rows.
                System.Diagnostics.Trace.WriteLine(stringBuilder.ToString());
            }
        }
    }
}
