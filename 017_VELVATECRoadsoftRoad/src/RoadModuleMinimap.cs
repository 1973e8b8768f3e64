/*
 * Draws a road minimap over the module's map viewer. PopulateMapSegmentsAndInts fills a "Roads"
 * scratch layer with the chosen road segments, hidden, and with their neighbouring segments drawn
 * as thin black lines. It also fills an "Intersections" layer with milepost markers at segment
 * ends. Initialize sets the outline colour and builds a styled "main" scratch layer. A mouse click
 * on the "Roads" layer sends the picked segment's ID back through
 * ModuleMinimapInfo.UpdateCurrentFeature, so clicks find nothing until PopulateMapSegmentsAndInts
 * has created that layer.
 */
using System.Collections.Generic;
using System.Data;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using System.Drawing;
using System.Windows.Forms;
using LorlaRel.RENNORIX;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Tatuk;

namespace VELVATEC.Roadsoft.Road
{
    public class RoadModuleMinimap : ModuleMinimap
    {
        public RoadModuleMinimap(IModuleMiniMapInfo moduleMiniMapInfo, IModuleDataManager dataManager,
            IModuleManager moduleManager, ViewManager viewManager, RSMapLayer rsMapLayer)
            : base( moduleMiniMapInfo, dataManager, moduleManager, viewManager, rsMapLayer)
        {
            
        }

        /// <summary>
        /// Builds the "main" scratch layer only once, because the null check makes later calls do
        /// nothing. It starts from copies of the module layer's point, line and polygon settings
        /// and then overrides the line and label style. _UnselectedColorPoint keeps the module
        /// layer's point colour as it was before anything here changes it.
        /// </summary>
        private void CreateMainScratchLayer()
        {
            if (_MainScratchLayer == null)
            {
                _MainScratchLayer = ScratchMapLayer.Create();

                _UnselectedColorLine = Color.White;
                _UnselectedColorPoint = _ModuleMapLayer.VectorParameters.Point.Color;

                FeatureParameters.CopyValues(_ModuleMapLayer.VectorParameters.Point, _MainScratchLayer.VectorParameters.Point);
                FeatureParameters.CopyValues(_ModuleMapLayer.VectorParameters.Line, _MainScratchLayer.VectorParameters.Line);
                FeatureParameters.CopyValues(_ModuleMapLayer.VectorParameters.Polygon, _MainScratchLayer.VectorParameters.Polygon);

                _MainScratchLayer.AddLayerToViewer(_MapViewer);

                DRAROVEL_LayerVector layer = (DRAROVEL_LayerVector)_MainScratchLayer.DRAROVELLayer;


                // These negative widths and sizes are passed to the map library as they are. The
                // "Roads" and "Intersections" layers use the same kind of values.
                layer.Params.Line.Width = -3;
                layer.Params.Line.OutlineWidth = -1;
                layer.Params.Line.Color = Color.White;
            
                layer.Params.Labels.Alignment = DRAROVEL_LabelAlignment.Follow;
                layer.Params.Labels.Allocator = true;
                layer.Params.Labels.Position = DRAROVEL_LabelPosition.Flow;
                // Labels are read from the "Label" field added below, so that field name must stay
                // the same.
                layer.Params.Labels.Field = "Label";
                layer.Params.Labels.Color = Color.Black;
                layer.Params.Labels.OutlineColor = Color.Black;
                layer.Params.Labels.FontColor = Color.Black;


                layer.Name = "main";

                _MainScratchLayer.VectorParameters.Polygon.Pattern = Pattern.DotsMedium;

                layer.AddField("ID", DRAROVEL_FieldType.Number, 15, 0);
                layer.AddField("origUID", DRAROVEL_FieldType.Number, 15, 0);
                layer.AddField("Label", DRAROVEL_FieldType.String, 255, 0);
            }
        }

        /// <summary>
        /// Looks for a "Roads" shape near the clicked point. The search radius is 5 divided by the
        /// current zoom, so at zoom 2 it is 2.5 map units. If nothing is near, the click is
        /// ignored.
        /// </summary>
        protected override void HandleViewerMouseDown( MouseEventArgs e )
        {
            DRAROVEL_Shape s = ((DRAROVEL_LayerVector)_SegmentScratchLayer).Locate(
                _MapViewer.ScreenToMap(DRAROVEL_Utils.Point(e.X, e.Y)), 5 / _MapViewer.Zoom);
            if (s != null)
            {
                // Unboxing with (int)(object) only works when the stored field value is a boxed
                // int; any other type throws an InvalidCastException.
                var o = (int)(object)s.GetField("ID");
                ModuleMinimapInfo.UpdateCurrentFeature(o);
            }
        }

        protected override void Initialize()
        {
            _OutlineColor = Color.Blue;

            // Initialize has to set _OutlineColor before the main layer is created here.
            CreateMainScratchLayer();
        }

        /// <summary>
        /// Rebuilds the minimap from the rows of ModuleMinimapInfo.MiniMapFeatures. Each row needs
        /// an int "UID" and decimal "BMP" and "EMP" values; otherwise the casts below throw.
        /// </summary>
        protected override void PopulateMapSegmentsAndInts()
        {
            // Collects neighbouring segments keyed by segment ID, so a neighbour found from
            // several features is kept only once.
            Dictionary<int, DRAROVEL_Shape> uids = new Dictionary<int, DRAROVEL_Shape>();

            DRAROVEL_LayerVector roadLayer = null;

            if (_SegmentScratchLayer == null)
            {
                _SegmentScratchLayer = new ScratchMapLayer();
                _SegmentScratchLayer.AddLayerToViewer(_MapViewer);
                roadLayer = (DRAROVEL_LayerVector)_SegmentScratchLayer.DRAROVELLayer;

                roadLayer.Name = "Roads";

                roadLayer.Params.Line.Width = -3;
                roadLayer.Params.Line.OutlineWidth = -1;
                roadLayer.Params.Line.Color = Color.White;

                roadLayer.Params.Labels.Alignment = DRAROVEL_LabelAlignment.Follow;
                roadLayer.Params.Labels.Allocator = true;
                roadLayer.Params.Labels.Position = DRAROVEL_LabelPosition.Flow;
                roadLayer.Params.Labels.Field = "Label";
                roadLayer.Params.Labels.Color = Color.Black;
                roadLayer.Params.Labels.OutlineColor = Color.Black;
                roadLayer.Params.Labels.FontColor = Color.Black;

                roadLayer.AddField("ID", DRAROVEL_FieldType.Number, 15, 0);
                roadLayer.AddField("Label", DRAROVEL_FieldType.String, 255, 0);
                roadLayer.AddField("BMP", DRAROVEL_FieldType.String, 50, 0);
                roadLayer.AddField("EMP", DRAROVEL_FieldType.String, 50, 0);
            }
            else
            {
                // On later calls the existing layer is found by the name "Roads" given when it was
                // first created. RevertShapes is called on it before any shapes are added again.
                roadLayer = (DRAROVEL_LayerVector) _MapViewer.Get("Roads");
                roadLayer.RevertShapes();
            }

            DRAROVEL_LayerVector regionLayer = _ModuleMapLayer.DRAROVELLayer as DRAROVEL_LayerVector;

            _SegmentShapes = new Dictionary<int, DRAROVEL_Shape>();

            // Holds the UIDs of every feature row, so a segment that is itself a feature is not
            // also drawn as a neighbour.
            List<int> ignore = new List<int>();

            foreach (DataRow r2 in ModuleMinimapInfo.MiniMapFeatures.Rows)
            {
                int uid = (int)r2["UID"];
                ignore.Add(uid);
            }

            foreach (DataRow r in ModuleMinimapInfo.MiniMapFeatures.Rows)
            {
                int uid = (int)r["UID"];
                decimal bmp = (decimal)r["BMP"];
                decimal emp = (decimal)r["EMP"];

                // A row whose UID has no shape in the module layer is skipped and adds nothing.
                DRAROVEL_Shape s = regionLayer.GetShape(uid);
                if (s != null)
                {
                    int segId = (int)s.GetField("ID");
                    DRAROVEL_Shape sRoad = roadLayer.AddShape(s.CreateCopy());
                    sRoad.SetField("ID", segId);
                    sRoad.SetField("Label", s.GetField("Label"));
                    // Mileposts are stored as text with three decimals, so 1.5 becomes "1.500".
                    // The marker step later compares these strings.
                    sRoad.SetField("BMP", bmp.ToString("0.000"));
                    sRoad.SetField("EMP", emp.ToString("0.000"));
                    sRoad.IsHidden = true;

                    // Dictionary.Add throws if two rows point to shapes with the same segment ID.
                    _SegmentShapes.Add(segId, sRoad.CreateCopy());

                    // Asks the module layer for the shapes that intersect this segment, passing 40
                    // and the "ID" field. Each neighbour's segment ID is read from its "ID" field.
                    Dictionary<DRAROVEL_Shape, int> shapes = ((BuiltinMapLayer)_ModuleMapLayer).GetIntersectingShapes(s, 40, "ID");

                    foreach (DRAROVEL_Shape s2 in shapes.Keys)
                    {
                        int uid2 = (int)s2.Uid;
                        int segId2 = int.Parse(s2.GetField("ID").ToSafeString());
                        if (!uids.ContainsKey(segId2) && !ignore.Contains(uid2))
                        {
                            uids.Add(segId2, s2.CreateCopy());
                        }
                    }
                }
            }

            // Neighbours are added as visible thin black lines. Unlike the feature copies, they
            // are not hidden and have no BMP or EMP values.
            foreach (KeyValuePair<int, DRAROVEL_Shape> kvp in uids)
            {
                if (!ignore.Contains(kvp.Key))
                {
                    DRAROVEL_Shape s3 = roadLayer.AddShape(kvp.Value);
                    s3.SetField("ID", kvp.Key);
                    s3.SetField("Label", kvp.Value.GetField("Label"));

                    s3.Params.Line.Width = -1;
                    s3.Params.Line.Color = Color.Black;
                    s3.Params.Line.OutlineWidth = 0;
                }
            }

            DRAROVEL_LayerVector markerLayer = null;
            // Builds the marker layer the same way as "Roads": it is created on the first call,
            // and on later calls it is looked up by name and reverted.
            if (_IntersectionScratchLayer == null)
            {
                _IntersectionScratchLayer = new ScratchMapLayer();
                _IntersectionScratchLayer.AddLayerToViewer(_MapViewer);
                markerLayer = (DRAROVEL_LayerVector)_IntersectionScratchLayer.DRAROVELLayer;
                
                markerLayer.Name = "Intersections";
                
                markerLayer.Params.Marker.Size = -5;
                markerLayer.Params.Marker.OutlineWidth = -1;

                markerLayer.AddField("MP", DRAROVEL_FieldType.String, 50, 0);
            }
            else
            {
                markerLayer = (DRAROVEL_LayerVector) _MapViewer.Get("Intersections");
                markerLayer.RevertShapes();
            }

            // Places one marker at the first point of each segment for its BMP and one at the last
            // point for its EMP. Duplicate milepost strings are skipped, so segments 0.000–1.250
            // and 1.250–2.000 give three markers, not four.
            var mileposts = new List<string>();
            foreach (var kvp in _SegmentShapes)
            {
                var shape = kvp.Value;
                var mp = shape.GetField("BMP").ToString();
                if (!mileposts.Contains(mp))
                {
                    mileposts.Add(mp);
                    if (shape != null)
                    {
                        var marker = markerLayer.CreateShape(DRAROVEL_ShapeType.Point) as DRAROVEL_ShapePoint;
                        marker.AddPart();
                        marker.AddPoint(shape.GetFirstPoint());
                        marker.SetField("MP", mp);
                    }
                }
                mp = shape.GetField("EMP").ToString();
                if (!mileposts.Contains(mp))
                {
                    mileposts.Add(mp);
                    if (shape != null)
                    {
                        var marker = markerLayer.CreateShape(DRAROVEL_ShapeType.Point) as DRAROVEL_ShapePoint;
                        marker.AddPart();
                        marker.AddPoint(shape.GetLastPoint());
                        marker.SetField("MP", mp);
                    }
                }
            }

            // Fits the view to the full extent once all layers are filled.
            _MapViewer.FullExtent();
        }

        public override void ZoomToSelection()
        {
            base.ZoomToSelection();
            // Divides the zoom that the base method set by 1.1, so a zoom of 10 becomes about
            // 9.09.
            _MapViewer.Zoom = _MapViewer.Zoom / 1.1;
        }
    }
}
