/*
 * Draws flow-direction markers for drainage pipes on a separate scratch layer that it adds to the
 * same viewer as the pipe layer. When the layer joins a viewer it hooks layer and viewer events
 * and queries the database for each pipe's linked structure location and flow direction.
 * PaintFlowIndicator turns each pipe's segments into chevrons or triple-line markers, built in
 * screen pixels and converted to map points. Three dictionaries keyed by pipe shape UID hold the
 * marker UIDs, direction and structure location, so markers can be deleted, restyled on selection
 * and rebuilt from memory after a zoom. The paint handlers detach and reattach themselves around
 * each paint so that, at an unchanged extent, markers show only for pipes the layer actually
 * draws.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Stormwater.OM.PCL;
using DALRINOR.Roadsoft.Stormwater.OM.PCL.Stormwater01;
using LorlaRel.RENNORIX;
using VELVATEC.Tatuk;
using VELVATEC.Tatuk.Util;
using System.Drawing;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    using DataRow = System.Data.DataRow;

    /// <summary>
    /// Pipe layer that also owns FlowLayer; loading, export and description come from the base
    /// class.
    /// </summary>
    internal class DrainagePipeMapLayer : EntityMirrorMapLayer<DrainagePipe>
    {
        /// <summary>
        /// Passes the base export DAL through unchanged.
        /// </summary>
        public override IExportToShapeFileDAL ExportToShapeFileDAL => base.ExportToShapeFileDAL;

        /// <summary>
        /// Backing field for FlowLayer; null until the property is first read.
        /// </summary>
        private ScratchMapLayer _FlowLayer;
        /// <summary>
        /// Created on first read, so any access, including the IsOnViewer check in
        /// DrainagePipeMapLayer_Disposing, creates a scratch layer if none exists yet.
        /// </summary>
        public ScratchMapLayer FlowLayer => _FlowLayer ?? (_FlowLayer = ScratchMapLayer.Create());

        /// <summary>
        /// Pipe shape UID to the UIDs of the marker shapes drawn for it on FlowLayer. An empty list
        /// means the pipe was recorded while the viewer had no extent and is waiting for a rebuild.
        /// </summary>
        private Dictionary<int, List<int>> _FlowShapeUIDs;
        /// <summary>
        /// Pipe shape UID to the structure point used to decide which pipe end lies at the
        /// structure; kept so markers can be rebuilt without a database query.
        /// </summary>
        private Dictionary<int, DRAROVEL_Point> _FlowShapeStructureLocations;
        /// <summary>
        /// Pipe shape UID to its flow direction ID, which is compared with the Inlet and Outlet
        /// lookup IDs.
        /// </summary>
        private Dictionary<int, int> _FlowShapeDirections;

        /// <summary>
        /// The three dictionaries are created lazily and always gain and lose a key together, so
        /// RepaintAllFlowIndicators can index the other two with any key taken from FlowShapeUIDs.
        /// </summary>
        private Dictionary<int, int> FlowShapeDirections => _FlowShapeDirections ?? (_FlowShapeDirections = new Dictionary<int, int>());
        private Dictionary<int, DRAROVEL_Point> FlowShapeStructureLocations => _FlowShapeStructureLocations ?? (_FlowShapeStructureLocations = new Dictionary<int, DRAROVEL_Point>());
        private Dictionary<int, List<int>> FlowShapeUIDs => _FlowShapeUIDs ?? (_FlowShapeUIDs = new Dictionary<int, List<int>>());

        /// <summary>
        /// Default marker style: a blue line with a dark blue outline. Each read returns a new
        /// instance.
        /// </summary>
        private DRAROVEL_ParamsSectionVector FlowParams
        {
            get
            {
                DRAROVEL_ParamsSectionVector result = new DRAROVEL_ParamsSectionVector();
                result.Line.Color = Color.Blue;
                result.Line.Pattern = DRAROVEL_BrushStyle.Solid;
                result.Line.Style = DRAROVEL_PenStyle.Solid;
                result.Line.Width = -2;
                result.Line.OutlineColor = Color.DarkBlue;
                result.Line.OutlinePattern = DRAROVEL_BrushStyle.Solid;
                result.Line.Style = DRAROVEL_PenStyle.Solid;
                result.Line.OutlineWidth = -1;
                return result;
            }
        }

        /// <summary>
        /// Same layout as FlowParams but orange-red with a black outline, used for markers whose
        /// pipe is selected.
        /// </summary>
        private DRAROVEL_ParamsSectionVector SelectedFlowParams
        {
            get
            {
                DRAROVEL_ParamsSectionVector result = new DRAROVEL_ParamsSectionVector();
                result.Line.Color = Color.OrangeRed;
                result.Line.Pattern = DRAROVEL_BrushStyle.Solid;
                result.Line.Style = DRAROVEL_PenStyle.Solid;
                result.Line.Width = -2;
                result.Line.OutlineColor = Color.Black;
                result.Line.OutlinePattern = DRAROVEL_BrushStyle.Solid;
                result.Line.Style = DRAROVEL_PenStyle.Solid;
                result.Line.OutlineWidth = -1;
                return result;
            }
        }

        /// <summary>
        /// Both constructors pass their arguments to the base class and record DrainagePipe as the
        /// shape set type.
        /// </summary>
        public DrainagePipeMapLayer(RoadsoftShapeDBSet<DrainagePipe> dbSet, RoadsoftLayerType layer, string layername, int viewLayerID, bool clone)
            : base(dbSet, layer, layername, viewLayerID, clone)
        {
            RoadsoftShapeDBSetType = typeof(DrainagePipe);
        }

        public DrainagePipeMapLayer(RoadsoftShapeDBSet<DrainagePipe> dbSet, RoadsoftLayerType layer, string layername, int viewLayerID)
            : base(dbSet, layer, layername, viewLayerID)
        {
            RoadsoftShapeDBSetType = typeof(DrainagePipe);
        }

        /// <summary>
        /// These three overrides only call the base implementation.
        /// </summary>
        public override string GetAssetDescriptionForUID(int selUID)
        {
            return base.GetAssetDescriptionForUID(selUID);
        }

        public override Dictionary<string, string> GetEntityMirrorExportSelectStatements()
        {
            return base.GetEntityMirrorExportSelectStatements();
        }

        public override void ImportDataToLayer(ViewManager viewManager, Image image, IDBSet dbSet, IEnumerable<RSMapLayer> externals, RoadsoftModuleType module)
        {
            base.ImportDataToLayer(viewManager, image, dbSet, externals, module);
        }

        /// <summary>
        /// Loads through the base loader, wraps its shape set in a new DrainagePipeMapLayer that
        /// copies ID and Visible, and disposes the temporary base layer. Returns null when the base
        /// loader finds nothing. The explicit cast throws if the loader returns a layer of another
        /// type.
        /// </summary>
        public static new DrainagePipeMapLayer Load(RoadsoftLayerType layer, string shapeKey, int id)
        {
            DrainagePipeMapLayer result = null;
            var temp = (EntityMirrorMapLayer<DrainagePipe>) EntityMirrorMapLayer.Load(layer, shapeKey, id); // load the dbset
            if (temp != null)
            {
                result = new DrainagePipeMapLayer(temp.RoadsoftShapeDBSet, layer, shapeKey, id)
                    {ID = id, Visible = temp.Visible};
                temp.Dispose();
            }
            return result;
        }

        /// <summary>
        /// Reloads by layer type, name and ID instead of copying this instance. The clone therefore
        /// starts with empty flow dictionaries and no markers, and it can be null if Load finds
        /// nothing.
        /// </summary>
        public override object Clone()
        {
            return Load(RSLayerType, LayerName, ID);
        }

        /// <summary>
        /// Draws markers for every pipe that has a linked structure. The query takes the
        /// structure's XMIN and YMIN as its location. A pipe linked to two structures yields two
        /// rows and two paint calls: with a non-empty viewer extent the later row replaces the
        /// earlier markers, while with an all-zero extent the first row's values are the ones kept.
        /// </summary>
        private void CreateAllFlowIndicators()
        {
            using (DbConnection conn = ((SqlServerConnectionInfo) CoreUtils.GlobalUserInfo.ConnectionInfo).CreateConnection())
            {
                conn.Open();
                string query = @"SELECT XMIN AS StructureX, YMIN AS StructureY, TTK_Storm_DrainageLine_FEA.UID AS DrainagePipeUID, FlowDirectionID
                              FROM Stormwater01.DrainageStructurePipe
                              INNER JOIN Stormwater01.DrainageStructure_JoinTo_DrainageStructurePipe
                                 ON DrainageStructure_JoinTo_DrainageStructurePipe.DrainageStructurePipeID = DrainageStructurePipe.ID
                              INNER JOIN RSUser.TTK_Storm_DrainageStructure_FEA
                                 ON TTK_Storm_DrainageStructure_FEA.ID = DrainageStructure_JoinTo_DrainageStructurePipe.DrainageStructureID
                              INNER JOIN RSUser.TTK_Storm_DrainageStructure_GEO
                                 ON TTK_Storm_DrainageStructure_FEA.UID = TTK_Storm_DrainageStructure_GEO.UID   
                              INNER JOIN RSUser.TTK_Storm_DrainageLine_FEA
                                 ON TTK_Storm_DrainageLine_FEA.ID = DrainageStructurePipe.DrainagePipeID
                              WHERE IsDrainagePipeDefined = 1";
                // Every column is parsed from its string form, so a null value in any of them
                // makes the parse throw and ends the loop.
                foreach (DataRow row in DALUtils.Inline.GetDataTable(conn, query).Rows)
                {
                    PaintFlowIndicator(int.Parse(row["FlowDirectionID"].ToString()),
                        DRAROVELLayer.GetShape(int.Parse(row["DrainagePipeUID"].ToString())),
                        new DRAROVEL_Point(double.Parse(row["StructureX"].ToString()), double.Parse(row["StructureY"].ToString())));
                }
            }
        }

        public void CreateFlowIndicator(int pipeUID)
        {
            DeleteFlowIndicator(pipeUID);
            using (DbConnection conn = ((SqlServerConnectionInfo) CoreUtils.GlobalUserInfo.ConnectionInfo).CreateConnection())
            {
                conn.Open();
                string query = @"SELECT XMIN AS StructureX, YMIN AS StructureY, TTK_Storm_DrainageLine_FEA.UID AS DrainagePipeUID, FlowDirectionID
                                       FROM Stormwater01.DrainageStructurePipe
                                       INNER JOIN Stormwater01.DrainageStructure_JoinTo_DrainageStructurePipe
                                          ON DrainageStructure_JoinTo_DrainageStructurePipe.DrainageStructurePipeID = DrainageStructurePipe.ID
                                       INNER JOIN RSUser.TTK_Storm_DrainageStructure_FEA
                                          ON TTK_Storm_DrainageStructure_FEA.ID = DrainageStructure_JoinTo_DrainageStructurePipe.DrainageStructureID
                                       INNER JOIN RSUser.TTK_Storm_DrainageStructure_GEO
                                          ON TTK_Storm_DrainageStructure_FEA.UID = TTK_Storm_DrainageStructure_GEO.UID   
                                       INNER JOIN RSUser.TTK_Storm_DrainageLine_FEA
                                          ON TTK_Storm_DrainageLine_FEA.ID = DrainageStructurePipe.DrainagePipeID
                                       WHERE IsDrainagePipeDefined = 1 AND TTK_Storm_DrainageLine_FEA.UID = @PipeUID";
                // The pipe shape is looked up by the passed UID, which the filter makes equal to
                // the row's DrainagePipeUID.
                foreach (DataRow row in DALUtils.Inline.GetDataTable(conn, query, "@PipeUID", pipeUID).Rows)
                {
                    PaintFlowIndicator(int.Parse(row["FlowDirectionID"].ToString()),
                        DRAROVELLayer.GetShape(pipeUID), new DRAROVEL_Point(double.Parse(row["StructureX"].ToString()),
                        double.Parse(row["StructureY"].ToString())));
                }
            }
        }

        /// <summary>
        /// Deletes each marker shape of the pipe from FlowLayer and drops all three dictionary
        /// entries. Does nothing for a pipe with no entry, and unlike PaintFlowIndicator it does
        /// not hide or invalidate the shapes first.
        /// </summary>
        private void DeleteFlowIndicator(int pipeUID)
        {
            if (FlowShapeUIDs.ContainsKey(pipeUID))
            {
                foreach (int uid in FlowShapeUIDs[pipeUID])
                {
                    FlowLayer.DRAROVELLayer.Delete(uid);
                }
                FlowShapeUIDs.Remove(pipeUID);
                FlowShapeDirections.Remove(pipeUID);
                FlowShapeStructureLocations.Remove(pipeUID);
            }
        }

        /// <summary>
        /// Builds the markers for one pipe. Marker sizes are in screen pixels and are converted to
        /// map points with ScreenToMap, so they only fit the scale at which they were built.
        /// </summary>
        private void PaintFlowIndicator(int flowDirection, DRAROVEL_Shape pipeShape, DRAROVEL_Point structureLocation) 
        {
            // Nothing is recorded in either of these cases, so such pipes are not revisited by
            // RepaintAllFlowIndicators.
            if (pipeShape == null || !IsOnViewer) {
                return;
            }
            if (DRAROVELLayer.Viewer.Ref.VisibleExtent.XMin == 0 && DRAROVELLayer.Viewer.Ref.VisibleExtent.XMax == 0 &&
                DRAROVELLayer.Viewer.Ref.VisibleExtent.YMin == 0 && DRAROVELLayer.Viewer.Ref.VisibleExtent.YMax == 0) { //the visible extent for the tatuk viewer is all 0
                // The pipe is recorded with an empty marker list so a later rebuild can draw it
                // once the viewer has an extent. An existing entry is left unchanged.
                if (!FlowShapeUIDs.ContainsKey((int)pipeShape.Uid)) {
                    FlowShapeUIDs.Add((int)pipeShape.Uid, new List<int>());
                    FlowShapeDirections.Add((int)pipeShape.Uid, flowDirection);
                    FlowShapeStructureLocations.Add((int)pipeShape.Uid, structureLocation);
                }
                return; //we cannot calculate screen points and get lengths from shape points to screen when the viewer doesn't have an extent
            }
            // Old markers are hidden, deleted and invalidated so their area is redrawn. Their
            // entries are removed as well, which keeps the Add calls at the end from meeting a
            // duplicate key.
            if (FlowShapeUIDs.ContainsKey((int)pipeShape.Uid)) {
                foreach (int uid in FlowShapeUIDs[(int)pipeShape.Uid]) {
                    DRAROVEL_Shape shape = FlowLayer.DRAROVELLayer.GetShape(uid);
                    shape.IsHidden = true;
                    FlowLayer.DRAROVELLayer.Delete(uid);
                    shape.Invalidate();
                }
                FlowShapeUIDs.Remove((int)pipeShape.Uid);
                FlowShapeDirections.Remove((int)pipeShape.Uid);
                FlowShapeStructureLocations.Remove((int)pipeShape.Uid);
            }

            if (pipeShape.GetNumPoints() >= 2) //it is possible for a shape to only have 1 point
            {
                double arrowLength = 14; //this is the length of the drainage pipe flow indicator arrow
                double arrowWidth = (VectorParameters.Line.Width + VectorParameters.Line.OutlineWidth) / 2f - 2; // subtract 2 because the arrow parts overlap slightly to create a stronger visual
                // Axial distance from the arrow's apex to the ends of its arms, with the arm as
                // hypotenuse and arrowWidth as the side offset. With arrowWidth 4 it is sqrt(196 −
                // 16) ≈ 13.42 pixels. An arrowWidth larger than 14 in magnitude gives NaN.
                double segmentLengthToArrowTip = Math.Sqrt(Math.Pow(arrowLength, 2) - Math.Pow(arrowWidth, 2));
                
                // True when the first vertex is nearer the structure than the last vertex by
                // straight-line map distance. Equal distances count as not forward.
                bool isForward = Math.Sqrt(Math.Pow(pipeShape.GetFirstPoint().X - structureLocation.X, 2) + Math.Pow(pipeShape.GetFirstPoint().Y - structureLocation.Y,2)) <
                                 Math.Sqrt(Math.Pow(pipeShape.GetLastPoint().X - structureLocation.X, 2) + Math.Pow(pipeShape.GetLastPoint().Y - structureLocation.Y,2));
                // The walk runs first-to-last for an Inlet pipe that starts at the structure and for
                // an Outlet pipe that ends at it, and last-to-first otherwise, so the arrows point the
                // same way relative to the structure whatever the vertex order.
                bool isInlet = (isForward && flowDirection == FlowDirectionLookupValue.Inlet.ID) ||
                               (!isForward && flowDirection == FlowDirectionLookupValue.Outlet.ID);
            
                // A single short segment hides every marker of the pipe: isValid starts from the
                // layer's Visible and is ANDed over all segments before any marker is drawn.
                bool isValid = Visible;
                int boundIndex = isInlet ? 0 : pipeShape.GetNumPoints() - 1;
                // Walks the same segments in the same order as the drawing loop below.
                while (isInlet ? boundIndex < pipeShape.GetNumPoints() - 1 : boundIndex > 0) {
                    DRAROVEL_Point p1 = pipeShape.GetPoint(0, boundIndex);
                    DRAROVEL_Point p2 = pipeShape.GetPoint(0, boundIndex + (isInlet ? 1 : -1));
                    // Each segment's on-screen length, truncated to whole pixels, must reach
                    // segmentLengthToArrowTip + 4 × arrowWidth. With arrowWidth 4 that threshold
                    // is about 29.42, so a 29-pixel segment fails and a 30-pixel segment passes.
                    isValid &= (int) Math.Sqrt(Math.Pow(DRAROVELLayer.Viewer.Ref.MapToScreen(p2).X - DRAROVELLayer.Viewer.Ref.MapToScreen(p1).X, 2) +
                               Math.Pow(DRAROVELLayer.Viewer.Ref.MapToScreen(p2).Y - DRAROVELLayer.Viewer.Ref.MapToScreen(p1).Y, 2)) >= (segmentLengthToArrowTip + 4 * arrowWidth);
                    boundIndex += isInlet ? 1 : -1;
                }
                
                // Collects the UIDs of every marker created for this pipe; they are stored under
                // the pipe's UID at the end.
                List<int> shapes = new List<int>();
                int i1 = isInlet ? 0 : pipeShape.GetNumPoints() - 1; // starting index (inclusive)
                while (isInlet ? i1 < pipeShape.GetNumPoints() - 1 : i1 > 0) {
                    DRAROVEL_Point p1 = pipeShape.GetPoint(0, i1);
                    DRAROVEL_Point p2 = pipeShape.GetPoint(0, i1 + (isInlet ? 1 : -1));
                    // The marker is centred on the segment midpoint, taken in map coordinates
                    // before conversion to the screen.
                    DRAROVEL_Point middle = new DRAROVEL_Point(p1.X + (p2.X - p1.X) / 2, p1.Y + (p2.Y - p1.Y) / 2);
                    //this is a little odd, but I am outputting from 0 to 2PI, meaning that I need some additional checking to figure out which quadrant I am in
                    double angle = Math.Atan((p2.Y - p1.Y) / (p2.X - p1.X));
                    // Atan only covers −π/2 to π/2, so a segment running toward smaller X is
                    // turned by π. A vertical segment gives an infinite ratio, so Atan returns
                    // ±π/2. Two coincident vertices give NaN.
                    if (p1.X > p2.X) {
                        angle += Math.PI;
                    }
                    Point midpoint = DRAROVELLayer.Viewer.Ref.MapToScreen(middle);
                    // Inlet and Outlet pipes get one chevron per segment. The walk order chosen
                    // above already carries the direction, so both cases share this drawing.
                    if (flowDirection == FlowDirectionLookupValue.Inlet.ID || flowDirection == FlowDirectionLookupValue.Outlet.ID) {
                        // The chevron's apex is the midpoint moved half of segmentLengthToArrowTip
                        // along angle, with the Y term's sign opposite to the X term's as for
                        // screen coordinates. The arms reach back segmentLengthToArrowTip along
                        // the axis, so the chevron is centred on the midpoint.
                        Point backpoint = new Point(midpoint.X - (int) (Math.Cos(angle) * -(segmentLengthToArrowTip / 2)), midpoint.Y + (int) (Math.Sin(angle) * -(segmentLengthToArrowTip / 2)));
                        double smallAngle = Math.Asin(arrowWidth / arrowLength); //this is the small angle between a side and end of arrow
                        // An open three-point line: arm end, apex, arm end. Each arm is
                        // arrowLength long and turned by smallAngle to either side of the segment
                        // direction.
                        DRAROVEL_Shape shape = FlowLayer.DRAROVELLayer.CreateShape(DRAROVEL_ShapeType.Arc);
                        shape.AddPart();
                        shape.AddPoint(DRAROVELLayer.Viewer.Ref.ScreenToMap(new Point((int) (backpoint.X - Math.Cos(angle + smallAngle) * arrowLength), (int) (backpoint.Y + Math.Sin(angle + smallAngle) * arrowLength))));
                        shape.AddPoint(DRAROVELLayer.Viewer.Ref.ScreenToMap(backpoint));
                        shape.AddPoint(DRAROVELLayer.Viewer.Ref.ScreenToMap(new Point((int) (backpoint.X - Math.Cos(angle - smallAngle) * arrowLength), (int) (backpoint.Y + Math.Sin(angle - smallAngle) * arrowLength))));
                        shape.LocalParams = true;
                        // Selected pipes get the highlight style; later selection changes are
                        // applied by UpdateFlowShapeSelection.
                        shape.Params = pipeShape.IsSelected ? SelectedFlowParams : FlowParams;
                        shape.IsHidden = !isValid;
                        shape.Invalidate();
                        shapes.Add((int)shape.Uid);
                    }
                    else {
                        // Any other direction gets three parallel strokes with no head. Each
                        // stroke spans segmentLengthToArrowTip on either side of the midpoint: one
                        // on the axis and one on each side, offset by arrowWidth minus the
                        // magnitude of FlowParams' line width. With arrowWidth 4 and width −2, the
                        // offset is 2 pixels.
                        DRAROVEL_Shape shape = FlowLayer.DRAROVELLayer.CreateShape(DRAROVEL_ShapeType.Arc);
                        shapes.Add((int)shape.Uid);
                        shape.AddPart();
                        Point point = midpoint;
                        // This stroke's offset uses angle − π/2 and the third stroke's uses angle
                        // + π/2, which puts them on opposite sides of the centre stroke.
                        point.X = (int) (midpoint.X - Math.Cos(angle) * segmentLengthToArrowTip - Math.Cos(angle - Math.PI / 2) * (arrowWidth - Math.Abs(FlowParams.Line.Width)));
                        point.Y = (int) (midpoint.Y + Math.Sin(angle) * segmentLengthToArrowTip + Math.Sin(angle - Math.PI / 2) * (arrowWidth - Math.Abs(FlowParams.Line.Width)));
                        shape.AddPoint(DRAROVELLayer.Viewer.Ref.ScreenToMap(point));
                        point.X = (int) (midpoint.X - Math.Cos(angle + Math.PI) * segmentLengthToArrowTip - Math.Cos(angle - Math.PI / 2) * (arrowWidth - Math.Abs(FlowParams.Line.Width)));
                        point.Y = (int) (midpoint.Y + Math.Sin(angle + Math.PI) * segmentLengthToArrowTip + Math.Sin(angle - Math.PI / 2) * (arrowWidth - Math.Abs(FlowParams.Line.Width)));
                        shape.AddPoint(DRAROVELLayer.Viewer.Ref.ScreenToMap(point));
                        shape.LocalParams = true;
                        shape.Params = pipeShape.IsSelected ? SelectedFlowParams : FlowParams;
                        shape.IsHidden = !isValid;
                        shape.Invalidate();
                        shapes.Add((int)shape.Uid);
                        shape = FlowLayer.DRAROVELLayer.CreateShape(DRAROVEL_ShapeType.Arc);
                        shapes.Add((int)shape.Uid);
                        shape.AddPart();
                        point.X = (int) (midpoint.X - Math.Cos(angle) * segmentLengthToArrowTip);
                        point.Y = (int) (midpoint.Y + Math.Sin(angle) * segmentLengthToArrowTip);
                        shape.AddPoint(DRAROVELLayer.Viewer.Ref.ScreenToMap(point));
                        point.X = (int) (midpoint.X - Math.Cos(angle + Math.PI) * segmentLengthToArrowTip);
                        point.Y = (int) (midpoint.Y + Math.Sin(angle + Math.PI) * segmentLengthToArrowTip);
                        shape.AddPoint(DRAROVELLayer.Viewer.Ref.ScreenToMap(point)); 
                        shape.LocalParams = true;
                        shape.Params = pipeShape.IsSelected ? SelectedFlowParams : FlowParams;
                        shape.IsHidden = !isValid;
                        shape.Invalidate();
                        shapes.Add((int)shape.Uid);
                        shape = FlowLayer.DRAROVELLayer.CreateShape(DRAROVEL_ShapeType.Arc);
                        shapes.Add((int)shape.Uid);
                        shape.AddPart();
                        point.X = (int) (midpoint.X - Math.Cos(angle) * segmentLengthToArrowTip - Math.Cos(angle + Math.PI / 2) * (arrowWidth - Math.Abs(FlowParams.Line.Width)));
                        point.Y = (int) (midpoint.Y + Math.Sin(angle) * segmentLengthToArrowTip + Math.Sin(angle + Math.PI / 2) * (arrowWidth - Math.Abs(FlowParams.Line.Width)));
                        shape.AddPoint(DRAROVELLayer.Viewer.Ref.ScreenToMap(point));
                        point.X = (int) (midpoint.X - Math.Cos(angle + Math.PI) * segmentLengthToArrowTip - Math.Cos(angle + Math.PI / 2) * (arrowWidth - Math.Abs(FlowParams.Line.Width)));
                        point.Y = (int) (midpoint.Y + Math.Sin(angle + Math.PI) * segmentLengthToArrowTip + Math.Sin(angle + Math.PI / 2) * (arrowWidth - Math.Abs(FlowParams.Line.Width)));
                        shape.AddPoint(DRAROVELLayer.Viewer.Ref.ScreenToMap(point));
                        shape.LocalParams = true;
                        shape.Params = pipeShape.IsSelected ? SelectedFlowParams : FlowParams;
                        shape.IsHidden = !isValid;
                        shape.Invalidate();
                        shapes.Add((int)shape.Uid);
                    }
                    i1 += isInlet ? 1 : -1;
                }
                // The removal near the start of this method ensures none of these keys is present,
                // so Add does not throw. A pipe with fewer than two points ends with no entry at
                // all.
                FlowShapeUIDs.Add((int)pipeShape.Uid, shapes);
                FlowShapeDirections.Add((int)pipeShape.Uid, flowDirection);
                FlowShapeStructureLocations.Add((int)pipeShape.Uid, structureLocation);
            }
        }

        /// <summary>
        /// Rebuilds the markers of every recorded pipe from its stored direction and structure
        /// location, with no database query. The keys are copied first because PaintFlowIndicator
        /// removes and re-adds each entry while the loop runs.
        /// </summary>
        private void RepaintAllFlowIndicators()
        {
            foreach (int uid in FlowShapeUIDs.Keys.ToList())  
            {
                // DRAROVELLayer.GetShape can return null for a pipe that no longer exists;
                // PaintFlowIndicator then returns without touching the stored entry.
                PaintFlowIndicator(FlowShapeDirections[uid], DRAROVELLayer.GetShape(uid), FlowShapeStructureLocations[uid]);
            }
        }

        /// <summary>
        /// The flow layer is added and wired before the base class's own handling runs.
        /// </summary>
        protected override void OnAddedToViewer()
        {
            AddFlowLayerToViewer();
            base.OnAddedToViewer();
        }

        /// <summary>
        /// Clears the zoom flag and saves the current extent for the first PaintFlowLayer
        /// comparison. Then it adds FlowLayer to the same viewer, moves it in the layer order by
        /// minus the viewer's item count, subscribes the handlers and draws all markers from the
        /// database.
        /// </summary>
        private void AddFlowLayerToViewer()
        {
            _ZoomUpdate = false;
            _PreviousExtent = (Extent) DRAROVELLayer.Viewer.Ref.VisibleExtent;
            FlowLayer.AddLayerToViewer(DRAROVELLayer.Viewer.Ref);
            FlowLayer.DRAROVELLayer.Move(-(FlowLayer.DRAROVELLayer.Viewer.Ref.Items).Count);
            Disposing += DrainagePipeMapLayer_Disposing;
            DRAROVELLayer.PaintLayerEvent += PaintFlowLayer;
            ((DRAROVEL_Viewer)DRAROVELLayer.Viewer.Ref).ZoomChangeEvent += ZoomFlowLayer;
            PropertyChanged += UpdateFlowLayerVisibility;
            SelectionChanged += UpdateFlowShapeSelection;
            ShapeAddedOrEdited += CreateFlowIndicatorForNewShape;
            CreateAllFlowIndicators();
        }

        /// <summary>
        /// Runs when the layer reports a pipe shape added or edited, and replaces that pipe's
        /// markers with ones read from the database.
        /// </summary>
        private void CreateFlowIndicatorForNewShape(object sender, ShapeAddedOrEditedEventArgs e)
        {
            CreateFlowIndicator(e.ShapeUID); //this can get delayed when the object is created and then the database is updated, hopefully not a big deal.
            FlowLayer.Update(); //this is in case the first update didn't get all the shapes, this indicator may take a while to show up, but it will eventually draw. It might be taking a while for the database to update
        }

        /// <summary>
        /// Acts only while FlowLayer is on a viewer: it unsubscribes itself, deletes every recorded
        /// marker and removes FlowLayer from the map. The dictionaries keep their entries.
        /// </summary>
        private void DrainagePipeMapLayer_Disposing(object sender, EventArgs e) {
            if (FlowLayer.IsOnViewer) {
                Disposing -= DrainagePipeMapLayer_Disposing;
                foreach (int pipeUID in FlowShapeUIDs.Keys) {
                    foreach (int shapeUID in FlowShapeUIDs[pipeUID]) {
                        FlowLayer.DRAROVELLayer.Delete(shapeUID);
                    }
                }
                FlowLayer.RemoveLayerFromMap();
            }
        }

        /// <summary>
        /// Handles the pipe layer's paint. The handler is detached while e.Layer.Paint runs and
        /// reattached at the end, so a PaintLayerEvent raised during that paint is not handled
        /// again.
        /// </summary>
        private void PaintFlowLayer(object sender, DRAROVEL_LayerEventArgs e)
        {
            DRAROVELLayer.PaintLayerEvent -= PaintFlowLayer;
            // When no zoom is pending and the extent matches the last paint, every marker is
            // hidden, and PaintFlowShape shows the markers of each pipe the layer paints. After a
            // zoom, or when the extent differs, the markers are left as they are.
            if (!_ZoomUpdate && (Extent) DRAROVELLayer.Viewer.Ref.VisibleExtent == _PreviousExtent) {
                DRAROVELLayer.PaintShapeEvent += PaintFlowShape;
                foreach (int pipeUID in FlowShapeUIDs.Keys.ToList()) {
                    foreach (int uid in FlowShapeUIDs[pipeUID]) {
                        FlowLayer.DRAROVELLayer.GetShape(uid).IsHidden = true;
                    }
                }
                e.Layer.Paint();
                DRAROVELLayer.PaintShapeEvent -= PaintFlowShape;
            }
            else {
                e.Layer.Paint();
            }
            // The zoom flag covers a single paint, and the extent is saved for the next
            // comparison.
            if (_ZoomUpdate) {
                _ZoomUpdate = false;
            }
            _PreviousExtent = (Extent) DRAROVELLayer.Viewer.Ref.VisibleExtent;
            DRAROVELLayer.PaintLayerEvent += PaintFlowLayer;
        }

        /// <summary>
        /// Called for each pipe shape during the filtered paint. It detaches itself around Draw for
        /// the same re-entry reason, draws the pipe, then sets all of that pipe's markers visible,
        /// including those built hidden.
        /// </summary>
        private void PaintFlowShape(object sender, DRAROVEL_ShapeEventArgs e)
        {
            DRAROVELLayer.PaintShapeEvent -= PaintFlowShape;
            e.Shape.Draw();
            if (FlowShapeUIDs.ContainsKey((int)e.Shape.Uid)) {
                foreach (int uid in FlowShapeUIDs[(int)e.Shape.Uid]) {
                    FlowLayer.DRAROVELLayer.GetShape(uid).IsHidden = false;
                }
            }
            DRAROVELLayer.PaintShapeEvent += PaintFlowShape;
        }

        /// <summary>
        /// Keeps FlowLayer's visibility equal to this layer's; changes to other properties are
        /// ignored.
        /// </summary>
        private void UpdateFlowLayerVisibility(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.EqualsIgnoreCase("Visible")) {
                FlowLayer.Visible = Visible;
            }
        }

        /// <summary>
        /// Restyles every marker by whether its pipe UID is in SelectedUIDs, and invalidates each
        /// one so the change is drawn.
        /// </summary>
        private void UpdateFlowShapeSelection(object sender, EventArgs e)
        {
            foreach (int pipeUID in FlowShapeUIDs.Keys) {
                foreach (int uid in FlowShapeUIDs[pipeUID]) {
                    FlowLayer.DRAROVELLayer.GetShape(uid).Params = SelectedUIDs.Contains(pipeUID) ? SelectedFlowParams : FlowParams;
                    FlowLayer.InvalidateShape(uid);
                }
            }
        }

        /// <summary>
        /// Set by ZoomFlowLayer and cleared by the next PaintFlowLayer. While set, that paint skips
        /// the hide-and-reveal pass.
        /// </summary>
        private bool _ZoomUpdate;
        /// <summary>
        /// The visible extent saved at the end of the last paint, or when the flow layer was added.
        /// It is compared at the start of the next paint.
        /// </summary>
        private Extent _PreviousExtent;

        /// <summary>
        /// Marks the next paint as a zoom and rebuilds all markers at the new scale, because each
        /// marker's map size came from the scale at which it was built.
        /// </summary>
        private void ZoomFlowLayer(object sender, EventArgs e)
        {
            _ZoomUpdate = true;
            RepaintAllFlowIndicators();
        }

    }

}
