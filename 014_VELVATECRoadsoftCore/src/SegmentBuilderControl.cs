/*
 * Lets the user build and edit an ordered chain of segment points on an embedded map viewer. A
 * left click near a marker starts dragging it; elsewhere it places a new point at the start, at
 * the end or between two points, whichever is nearest; a right click removes the nearby marker.
 * Mouse-down picks the edit mode, mouse-move draws named preview and snap layers for it, and
 * mouse-up stores the snapped position, clears the previews and raises ShapeChanged. Changes that
 * the shared point list reports trigger a full redraw onto the scratch layer, which rebuilds the
 * hidden per-pair arcs used for distance tests.
 */
using C1.Win.C1Command;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.WinForms.Controls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VELVATEC.Tatuk;
using System.Diagnostics.CodeAnalysis;
using LorlaRel.RENNORIX;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// All editing runs through the _Viewer mouse handlers below. Each handler catches exceptions
    /// and shows them through CommonUtils.DisplayException, except the wheel handler, which only
    /// traces them.
    /// </summary>
    public class SegmentBuilderControl : Control
    {
        #region Private Variables
        /// <summary>
        /// Names under which the temporary preview layers are added to the viewer. Each Draw method
        /// first deletes any layer found under its name and then adds a fresh one, and the Clear
        /// methods delete it, so a new preview replaces the last one instead of piling up.
        /// </summary>
        private const string CURRENT_ACTION_LAYER = "currentActionLayer";
        private const string POINT_MOVING_LAYER = "PointMovingLayer";
        private const string SNAP_POINT_LAYER = "SNAP_POINT_LAYER";
        private const string SNAP_LABEL_LAYER = "SNAP_LABEL_LAYER";
        private const string TWO_POINTS_TO_CURRENT_POINT_LAYER = "TWO_Points_TO_CURRENT_POINT_LAYER";


        /// <summary>
        /// Shared placeholder coordinate system given to the viewer in its initializer. The Viewer
        /// getter replaces it right afterwards with the main viewer's system through SetCSByWKT.
        /// </summary>
        private static readonly DRAROVEL_CSUnknownCoordinateSystem _DrarovelCSUnknownCoordinateSystem2;
        /// <summary>
        /// Its ShapePresentationReference decides whether RedrawLinesAndPoints builds the segment
        /// as an arc or as a polygon.
        /// </summary>
        private readonly MapPointEdit.MapPointEditConfiguration _LayerShapeConfig;
        /// <summary>
        /// The constructor appends every layer in this list to _SelectedSnapLayers.
        /// </summary>
        private readonly List<RSMapLayer> _PossibleSnapLayers;
        /// <summary>
        /// Holds the segment shape, one marker per drawn point, the hidden arcs between consecutive
        /// points and, briefly, the probe points used for distance tests.
        /// LocateNearbyPointForSelection searches it for markers.
        /// </summary>
        private readonly ScratchMapLayer _ScratchMapLayer;
        /// <summary>
        /// Shared with the caller. The constructor subscribes to its LinkedListChanged event, so
        /// any change the list reports redraws the scratch layer.
        /// </summary>
        private readonly LinkedListNotifier<SegmentPoint> _SegmentPoints;
        /// <summary>
        /// Passed to SnapHelper.FindSnapPoint on every snap lookup. It is the caller's own list, so
        /// the layers appended here also show up for the caller.
        /// </summary>
        private readonly List<MapLayer> _SelectedSnapLayers;
        private readonly ViewManager _ViewManager;
        /// <summary>
        /// Also receives the scratch layers that the constructor builds from measuring-tool shapes.
        /// </summary>
        private readonly MapLayerBindingList<MapLayer> _VisibleMapLayers;
        /// <summary>
        /// The point after which a pending in-between insertion goes. AdjustLine sets it on
        /// mouse-down; mouse-move reads it for the preview and mouse-up reads it to insert.
        /// </summary>
        private SegmentPoint _AddBetweenPrevPoint;

        /// <summary>
        /// The point being placed or dragged. RedrawLinesAndPoints leaves it out while it sits at
        /// either end of a list of two or more, and mouse-up sets it back to null before the final
        /// redraw.
        /// </summary>
        private SegmentPoint _CurrentEditPoint;

        private RoadsoftLayerType _Layer;
        /// <summary>
        /// The main view's layer of the edited type. Only its line outline settings are read, to
        /// style the scratch layer.
        /// </summary>
        private RSMapLayer _MapLayer;
        private ToolStrip _MapToolStrip;
        private MapLayer _MeasureToolLayer;
        /// <summary>
        /// Edit mode chosen on mouse-down. Mouse-move and mouse-up both switch on it, and the None
        /// case of mouse-up resets it.
        /// </summary>
        private CurrentEdit _MouseDownEditSelection;

        private SegmentPoint _SelectedPoint;
        private ToolStripSeparator _Separator;
        /// <summary>
        /// The shape last returned by RedrawLinesAndPoints. It is null until the first redraw, and
        /// CurrentShapeCopy hands out copies of it.
        /// </summary>
        private DRAROVEL_Shape _DRAROVELShape;
        /// <summary>
        /// Eight search distances from 5 to 40 metres, converted to the scratch layer's units in
        /// the constructor.
        /// </summary>
        private ReadOnlyCollection<double> _SnapSearchIncrements;
        /// <summary>
        /// Backing field for Viewer. Members that use this field directly rely on the constructor
        /// having already touched Viewer.
        /// </summary>
        private LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd _Viewer;
        private ToolStripButton _ZoomFullExtentButton;
        private ToolStripButton _ZoomInButton;
        private ToolStripButton _ZoomOutButton;


        /// <summary>
        /// The viewer mode in force before a middle-button press switched to Drag; it is restored
        /// on middle-button release.
        /// </summary>
        private DRAROVEL_ViewerMode _PrevMode;
        /// <summary>
        /// Hidden two-point arc from each drawn point to the next drawn point, keyed by the earlier
        /// point. Every RedrawLinesAndPoints clears and refills it, and LocateDistanceToPoint scans
        /// it to find the nearest line piece.
        /// </summary>
        private readonly Dictionary<SegmentPoint, DRAROVEL_ShapeArc> _PrevPointToNextPointArcs = new Dictionary<SegmentPoint, DRAROVEL_ShapeArc>();
        #endregion

        #region Static Constructor
        /// <summary>
        /// Runs once for the type, so all instances share the same placeholder coordinate system
        /// object.
        /// </summary>
        static SegmentBuilderControl()
        {
            var unknownCoordinateSystem = new DRAROVEL_CSUnknownCoordinateSystem
            {
                DescriptionEx = null,
                ReversedCoordinates = false
            };
            _DrarovelCSUnknownCoordinateSystem2 = unknownCoordinateSystem;
        }
        #endregion

        #region Public Constructors
        /// <summary>
        /// Order matters here. _ViewManager must be set before the first use of Viewer, because the
        /// getter reads the main viewer's coordinate system, and the scratch layer must exist
        /// before the list-change handler or the preload redraw can run.
        /// </summary>
        public SegmentBuilderControl(ViewManager viewManager, RoadsoftLayerType layer, Extent extentToZoom,
                                     MapPointEdit.MapPointEditConfiguration config, List<RSMapLayer> possibleLayers, MapLayerBindingList<MapLayer> mapLayersToAdd,
                                     LinkedListNotifier<SegmentPoint> segmentPoints, List<MapLayer> selectedSnapLayers)
        {
            _ViewManager = viewManager;
            _Layer = layer;
            _LayerShapeConfig = config;
            _MapLayer = _ViewManager.CurrentView.MapLayers[layer];
            _SegmentPoints = segmentPoints;
            _VisibleMapLayers = mapLayersToAdd;
            _PossibleSnapLayers = possibleLayers;
            // Only visible layers are cloned in. Intersection layers are skipped here because a
            // clone of the intersection layer is added further down with its point size set to
            // zero.
            foreach (RSMapLayer mapLayer in mapLayersToAdd)
            {
                if ((mapLayer.Visible) && (mapLayer.RSLayerType != RoadsoftLayerType.Intersection))
                {
                    RSMapLayer cloneMapLayer = (RSMapLayer)mapLayer.Clone(); //no need to connect to storage panel here
                    cloneMapLayer.AddLayerToViewer(Viewer);
                }
            }
            foreach (var o in Application.OpenForms)
            {
                var form = (Form)o;
                // Measuring-tool shapes are copied only when a form with this name is open and the
                // main view's scratch layer holds more than one shape within its selection extent.
                if ((form.Name == "MeasureToolForm") &&
                    ((MapLayer) viewManager.CurrentView.ScratchLayer).GetShapes(((MapLayer) viewManager.CurrentView.ScratchLayer).GetSelectionExtent()).Count > 1)
                {
                    var pts = new List<DRAROVEL_Point>();
                    var shps = ((MapLayer) viewManager.CurrentView.ScratchLayer).GetShapes(((MapLayer) viewManager.CurrentView.ScratchLayer).GetSelectionExtent()); 
                    shps.Reverse(); //we want to add the measurement shapes in the right order to support snapping between map points.
                    // The vertices of each arc are collected in pts, and each later non-arc shape
                    // is then copied once for every vertex collected so far. For example, after an
                    // arc with three vertices, one point shape yields three green markers at those
                    // vertices.
                    foreach (var shp in shps)
                    {
                        if (shp.ShapeType == DRAROVEL_ShapeType.Arc)
                        {
                            // Each arc gets its own half-transparent scratch layer. A second layer
                            // draws a yellow line, and then a black dotted line added after it,
                            // over the same path.
                            var arcLayer = new ScratchMapLayer();
                            var arc = ((DRAROVEL_LayerVector)arcLayer.DRAROVELLayer).AddShape(shp);
                            //add arc's points to pts
                            for (var i = 0; i < arc.GetNumPoints(); i++)
                                pts.Add(arc.GetPoint(0,i)); 
                            arcLayer.Transparency = 50;
                            arcLayer.AddLayerToViewer(Viewer);
                            _VisibleMapLayers.Add(arcLayer);
                            var outlineLayer = new ScratchMapLayer();
                            var arc2 = ((DRAROVEL_LayerVector)outlineLayer.DRAROVELLayer).AddShape(shp);
                            arc2.Params.Line.Width = -1;
                            arc2.Params.Line.Color = Color.Yellow;
                            var arc3 = ((DRAROVEL_LayerVector)outlineLayer.DRAROVELLayer).AddShape(shp);
                            arc3.Params.Line.Style = DRAROVEL_PenStyle.Dot;
                            arc3.Params.Line.Width = -1;
                            arc3.Params.Line.Color = Color.Black;
                            outlineLayer.AddLayerToViewer(_Viewer);
                            _VisibleMapLayers.Add(outlineLayer);
                        } else
                        {
                            foreach (var pt in pts)
                            {
                                // Copy of the non-arc shape moved onto one collected vertex, drawn
                                // with a green marker and a clear brush pattern.
                                var pointLayer = new ScratchMapLayer();
                                var point = ((DRAROVEL_LayerVector)pointLayer.DRAROVELLayer).AddShape(shp); 
                                point.SetPosition(pt, (DRAROVEL_LayerVector)pointLayer, 0);
                                point.Params.Marker.Color = Color.Green;
                                point.Params.Marker.Size = -7;
                                point.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                                pointLayer.AddLayerToViewer(_Viewer);
                                _VisibleMapLayers.Add(pointLayer);
                            }
                        }
                    }
                    // Stops after the first open form that meets the condition.
                    break;
                }
            }
            // The caller's list is kept by reference, and every possible snap layer is appended to
            // it.
            _SelectedSnapLayers = selectedSnapLayers;
            foreach (RSMapLayer possibleLayer in possibleLayers)
            {
                _SelectedSnapLayers.Add(possibleLayer);
            }
            
            // The viewer is suspended and locked while InitializeComponent builds the toolbar and
            // the layout around it.
            Viewer.SuspendLayout();
            Viewer.Lock();
            InitializeComponent();
            Viewer.ResumeLayout(false);
            Viewer.PerformLayout();
            Viewer.Unlock();
            //add framework segment layer (hidden)
            RSMapLayer mapLayer2 = (RSMapLayer)BuiltinMapLayer.Load(RoadsoftLayerType.FrameworkSegment).Clone();
            // Framework segments are added to the viewer but hidden, so they draw nothing here.
            mapLayer2.AddLayerToViewer(Viewer);
            mapLayer2.Visible = false;
            // The scratch layer is added after the cloned and hidden layers. Its coordinate system
            // is set to the main viewer's, and every FromWGS conversion and preview layer in this
            // class takes its system from this layer.
            _ScratchMapLayer = new ScratchMapLayer();
            _ScratchMapLayer.AddLayerToViewer(Viewer);
            _ScratchMapLayer.DRAROVELLayer.CS = _ViewManager.Viewer.CS;
            // Tan solid line for the segment. The outline settings below are copied from the
            // edited layer in the main view.
            _ScratchMapLayer.VectorParameters.Line.Color = Color.Tan;
            _ScratchMapLayer.VectorParameters.Line.Pattern = Pattern.Solid;
            _ScratchMapLayer.VectorParameters.Line.Style = LineStyle.Solid;
            _ScratchMapLayer.VectorParameters.Line.Width = -3;
            _ScratchMapLayer.VectorParameters.Line.OutlineColor = _MapLayer.VectorParameters.Line.OutlineColor;
            _ScratchMapLayer.VectorParameters.Line.OutlinePattern = _MapLayer.VectorParameters.Line.OutlinePattern;
            _ScratchMapLayer.VectorParameters.Line.OutlineStyle = _MapLayer.VectorParameters.Line.OutlineStyle;
            _ScratchMapLayer.VectorParameters.Line.OutlineWidth = _MapLayer.VectorParameters.Line.OutlineWidth;

            //Add Intersection layer
            RSMapLayer intersectionLayer = (RSMapLayer)IntersectionMapLayer.Load(_ViewManager.CurrentView).Clone();
            // The intersection clone is added with its point size set to zero on the next line.
            intersectionLayer.AddLayerToViewer(Viewer);
            intersectionLayer.VectorParameters.Point.Size = 0;

            var snapPointLayer = new ScratchMapLayer();
            snapPointLayer.AddLayerToViewer(Viewer);

            // The loop runs for i = 5, 10, up to 40, giving eight distances in metres, each
            // converted to the scratch layer's units.
            DRAROVEL_CSUnits units = _ScratchMapLayer.GetUnits();
            var searchAmounts = new List<double>();
            for (double i = 5; i <= 40; i += 5)
            {
                searchAmounts.Add(VELVATEC.Tatuk.Convert.Measurement(i, TatukUtils.UnitsMeters, units));
            }
            _SnapSearchIncrements = new ReadOnlyCollection<double>(searchAmounts);

            var symList = new DRAROVEL_SymbolList();

            // Traces each cursor change of the viewer.
            Viewer.CursorChanged += (sender, args) =>
            {
                Trace.WriteLine("Cursor:" + Viewer.Cursor);
            };

            // set default extent
            var currentViewerVisibleExtent = (Extent)_ViewManager.CurrentView.Viewer.VisibleExtent;
            // The requested extent is used only when it is non-empty and strictly narrower and
            // shorter than the main viewer's visible extent. With a main view 1000 by 800, a 200
            // by 150 extent is used, while a 1200 by 150 extent falls back to the main view's
            // extent.
            if (extentToZoom != Extent.Empty && extentToZoom.Width < currentViewerVisibleExtent.Width && extentToZoom.Height < currentViewerVisibleExtent.Height)
            {
                _Viewer.VisibleExtent = extentToZoom;
            }
            else
            {
                _Viewer.VisibleExtent = _ViewManager.CurrentView.Viewer.VisibleExtent;
            }

            //Preload any existing points in the viewer
            _SegmentPoints.LinkedListChanged += _SegmentPoints_LinkedListChanged;
            // Points already in the list before the subscription need this explicit redraw, since
            // the handler only reacts to later changes.
            if (_SegmentPoints.Any())
            {
                _DRAROVELShape = RedrawLinesAndPoints(segmentPoints, (DRAROVEL_LayerVector)_ScratchMapLayer);
                Viewer.Update();
            }
        }

        #endregion
        #region Public Properties
        /// <summary>
        /// Counts every point in the list, including one being placed that the redraw leaves out.
        /// </summary>
        public int PointCount => _SegmentPoints.Count;

        public SegmentPoint CurrentEditPoint
        {
            get { return _CurrentEditPoint; }
            set { _CurrentEditPoint = value; }
        }

        public DRAROVEL_Shape CurrentShapeCopy
        {
            get
            {
                // Callers receive a CreateCopy result instead of the shape that the next redraw
                // replaces; the result is null before any redraw.
                if (_DRAROVELShape == null)
                    return null;
                DRAROVEL_Shape shapeCopy = _DRAROVELShape.CreateCopy();
                return shapeCopy;
            }
        }

        public DRAROVEL_CSUnits ScratchLayerUnits => _ScratchMapLayer.GetUnits();


        public MapLayerBindingList<MapLayer> VisibleMapLayers => _VisibleMapLayers;
        #endregion
        #region Events
        public event EventHandler ReferenceDataChanged;
        /// <summary>
        /// Raised when a point is added at either end, when a point is deleted, and at the end of
        /// every left mouse-up in Select mode.
        /// </summary>
        public event EventHandler ShapeChanged;
        #endregion
        #region Properties
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd Viewer
        {
            // Created on first access. The getter reads _ViewManager.Viewer.CS, so it cannot run
            // before the constructor has set _ViewManager.
            get
            {
                if (_Viewer == null)
                {
                    var viewerWnd = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd
                    {
                        AllowDrop = true,
                        BackColor = SystemColors.Window,
                        BorderStyle = BorderStyle.Fixed3D,
                        Copyright = "LorlaRel Developer Kernel. 10.42.0.15400  (c)2000-2016 LorlaRel. ALL RIGHTS RESERVED.",
                        CS = _DrarovelCSUnknownCoordinateSystem2,
                        Cursor = Cursors.Default,
                        CursorForDrag = Cursors.Default,
                        CursorForEdit = Cursors.Default,
                        CursorForSelect = Cursors.Default,
                        CursorForUserDefined = Cursors.Default,
                        CursorForZoom = Cursors.Default,
                        CursorForZoomEx = Cursors.Default,
                        Device = DRAROVEL_Device.GDI,
                        Dock = DockStyle.Fill,
                        FullPaint = true,
                        Location = new Point(0, 0),
                        MultiUserMode = DRAROVEL_MultiUser.Default,
                        Name = "_Viewer",
                        PrinterModeForceBitmap = false,
                        PrinterTileSize = 1024,
                        PrintFooter = null,
                        PrintFooterFont = new Font("Arial", 10, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0))),
                        PrintFooterFontColor = SystemColors.WindowText,
                        PrintSubtitle = null,
                        PrintSubtitleFont = new Font("Arial", 14, FontStyle.Bold, GraphicsUnit.Point, ((byte) (0))),
                        PrintSubtitleFontColor = SystemColors.WindowText,
                        PrintTitle = null,
                        PrintTitleFont = new Font("Arial", 18, FontStyle.Bold, GraphicsUnit.Point, ((byte) (0))),
                        PrintTitleFontColor = SystemColors.WindowText,
                        RotationAngle = 0,
                        ScaleAsFloat = 1,
                        ScaleAsText = "1:1",
                        SelectionColor = Color.White,
                        SelectionPattern = null,
                        Size = new Size(300, 200),
                        TabIndex = 4,
                        TemporaryScaleInternal = 0,
                        View3D = false,
                        ViewportOffset = new Point(0, 0),
                        Zoom = 0,
                        ZoomEx = 15.047123889803848,
                        AutoCenter = false,
                        SelectionOutlineOnly = true,
                        SelectionWidth = -2,
                        SelectionTransparency = 50,
                        Mode = DRAROVEL_ViewerMode.Select
                    };
                    _Viewer = viewerWnd;
                    // Replaces the placeholder coordinate system with the main viewer's full WKT,
                    // so map coordinates here match the main view's.
                    _Viewer.SetCSByWKT(_ViewManager.Viewer.CS.FullWKT);
                    // The mouse handlers are attached once, when the viewer is created.
                    _Viewer.MouseDown += _Viewer_MouseDown;
                    _Viewer.MouseMove += _Viewer_MouseMove;
                    _Viewer.MouseUp += _Viewer_MouseUp;
                    _Viewer.MouseWheel += _Viewer_MouseWheel;
                    _Viewer.MouseLeave += _Viewer_MouseLeave;
                }
                return _Viewer;
            }
        }
        #endregion
        #region Public Methods 
        /// <summary>
        ///     Creates a visual animation that causes a shape to flash visually three times before returning to a solid color.
        /// </summary>
        /// <param name="shapePointUid">
        ///     The uid of the shape on the Scratch Map (an auto-generated DRAROVEL Uid, not the
        ///     ShapePoint.Uid in the UI Objects.
        /// </param>
        public void FlashShape(int shapePointUid)
        {
            _ScratchMapLayer.FlashShape(shapePointUid);
        }

        /// <summary>
        ///     Update the viewer
        /// </summary>
        public void UpdateViewer()
        {
            _Viewer.Update();
        }

        #endregion

        #region Methods - Private Points

        /// <summary>
        ///     Adds a new point to the beginning of the _SegmentPoints list of points.
        /// </summary>
        /// <param name="mapPoint">The map point.</param>
        void AddNewPointToBeginning(DRAROVEL_Point mapPoint)
        {
            // The snap tolerance is the editor's pixel margin converted to map units at the
            // current zoom, so it keeps the same size on screen.
            double pixelMargin = TatukUtils.PixelsToMapUnits(_Viewer, _Viewer.Editor.SnapMargin); 
            MapLayer snappedToLayer;
            DRAROVEL_Shape snapShape;
            // mapPoint is passed by reference, so the position stored below is whatever
            // FindSnapPoint leaves in it.
            DRAROVEL_ShapePoint snappingPoint = SnapHelper.FindSnapPoint(_SelectedSnapLayers, ref mapPoint, false, _ScratchMapLayer, pixelMargin, out snappedToLayer, out snapShape);

            var newPoint = new SegmentPoint(new GeoPosition(mapPoint, _ScratchMapLayer.DRAROVELLayer.CS))
            {
                SnappedToShape = snappingPoint,
                SnappedToLayer = snappedToLayer
            };
            // Set before AddFirst so that the redraw run by the list's change handler treats the
            // new point as the one being placed and leaves it off the front of the drawn line.
            CurrentEditPoint = newPoint;
            _SegmentPoints.AddFirst(newPoint);
            OnShapeChanged();

            // NewPoint makes mouse-move drag a preview from this point and makes mouse-up store
            // its final snapped position.
            _MouseDownEditSelection = CurrentEdit.NewPoint;
        }

        /// <summary>
        ///     Adds a new point to the end of the _SegmentPoints List of Points.
        /// </summary>
        /// <param name="mapPoint"></param>
        void AddNewPointToEnd(DRAROVEL_Point mapPoint)
        {
            double pixelMargin = TatukUtils.PixelsToMapUnits(_Viewer, _Viewer.Editor.SnapMargin); 
            MapLayer snappedToLayer;
            DRAROVEL_Shape snapShape;
            DRAROVEL_ShapePoint snappingPoint = SnapHelper.FindSnapPoint(_SelectedSnapLayers, ref mapPoint, false, _ScratchMapLayer, pixelMargin, out snappedToLayer, out snapShape);

            var newPoint = new SegmentPoint(new GeoPosition(mapPoint, _ScratchMapLayer.DRAROVELLayer.CS))
            {
                SnappedToShape = snappingPoint,
                SnappedToLayer = snappedToLayer
            };
            CurrentEditPoint = newPoint;
            // Same flow as AddNewPointToBeginning, except that the point is left off the end of
            // the drawn line while it is being placed.
            _SegmentPoints.AddLast(newPoint);
            OnShapeChanged();

            _MouseDownEditSelection = CurrentEdit.NewPoint;
        }

        /// <summary>
        ///     Adds a new point between two points
        /// </summary>
        /// <param name="mapPoint">The point where the user has clicked on the map.</param>
        /// <param name="addBetweenPrevPoint">
        ///     The previous point such that the new point will be placed between addBetweenPrevPoint and
        ///     the following point.
        /// </param>
        void AddPointBetweenTwoPoints(DRAROVEL_Point mapPoint, SegmentPoint addBetweenPrevPoint)
        {
            // Called from mouse-up once the in-between preview is finished. ShapeChanged is raised
            // by the None case there rather than here.
            var pixelMargin = TatukUtils.PixelsToMapUnits(_Viewer, _Viewer.Editor.SnapMargin);
            MapLayer snappedToLayer;
            DRAROVEL_Shape snapShape;
            DRAROVEL_Shape snappingPoint = SnapHelper.FindSnapPoint(_SelectedSnapLayers, ref mapPoint, false, _ScratchMapLayer, pixelMargin, out snappedToLayer, out snapShape);
            var newPoint = new SegmentPoint(new GeoPosition(mapPoint, _ScratchMapLayer.DRAROVELLayer.CS))
            {
                SnappedToShape = snappingPoint,
                SnappedToLayer = snappedToLayer
            };
            // Inserts right after addBetweenPrevPoint's node. With points A, B, C and A passed in,
            // the order becomes A, new, B, C.
            var currentNode = _SegmentPoints.Find(addBetweenPrevPoint);
            _SegmentPoints.AddAfter(currentNode, newPoint);
        }

        /// <summary>
        ///     Adjusts a line in which the distance between firstLineSegPoint and mapPoint is less than any other distance
        ///     measured.
        /// </summary>
        /// <param name="mapPoint">The end point of the line.</param>
        /// <param name="firstLineSegPoint">The start point of the line.</param>
        void AdjustLine(DRAROVEL_Point mapPoint, SegmentPoint firstLineSegPoint)
        {
            // Nothing is inserted yet. This records where the point will go and draws the
            // three-point preview; mouse-up does the insertion.
            _MouseDownEditSelection = CurrentEdit.AddBetweenTwoPoints;
            _AddBetweenPrevPoint = firstLineSegPoint;
            DrawTwoPointsToCurrentPointLayer(mapPoint, firstLineSegPoint);
        }

        /// <summary>
        ///     Clears and deletes <see cref="CURRENT_ACTION_LAYER" />
        /// </summary>
        void ClearDisplayCurrentActionLayer()
        {
            // Deletes only when a layer of that name is present.
            if (_Viewer.Get(CURRENT_ACTION_LAYER) != null)
                _Viewer.Delete(CURRENT_ACTION_LAYER);
        }

        /// <summary>
        ///     Clears and deletes the <see cref="POINT_MOVING_LAYER" />
        /// </summary>
        void ClearPointMovingLayer()
        {
            // Invalidate makes the viewer repaint without the deleted layer.
            if (_Viewer.Get(POINT_MOVING_LAYER) != null)
                _Viewer.Delete(POINT_MOVING_LAYER);
            _Viewer.Invalidate();
        }

        /// <summary>
        ///     Deletes the SNAP_POINT_LAYER and the SNAP_LABEL_LAYER
        /// </summary>
        void ClearSnapShapeLayer()
        {
            // Both snap layers are removed together because DrawSnapShapeLayer always adds them as
            // a pair.
            if (_Viewer.Get(SNAP_POINT_LAYER) != null)
                _Viewer.Delete(SNAP_POINT_LAYER);
            if (_Viewer.Get(SNAP_LABEL_LAYER) != null)
                _Viewer.Delete(SNAP_LABEL_LAYER);
            _Viewer.Invalidate();
        }

        /// <summary>
        ///     Clears and deletes <see cref="TWO_POINTS_TO_CURRENT_POINT_LAYER" />
        /// </summary>
        void ClearTwoPointsToCurrentPointLayer()
        {
            if (_Viewer.Get(TWO_POINTS_TO_CURRENT_POINT_LAYER) != null)
                _Viewer.Delete(TWO_POINTS_TO_CURRENT_POINT_LAYER);
            _Viewer.Invalidate();
        }

        /// <summary>
        ///     Finds if there is a point near the mapPoint passed in and removes that SegmentPoint from _SegmentPoints.
        /// </summary>
        /// <param name="mapPoint"></param>
        void DeleteNearbyPointIfExists(DRAROVEL_Point mapPoint)
        {
            DRAROVEL_ShapePoint pointToSelect;


            // Only a marker on the scratch layer found by the selection search counts; a right
            // click anywhere else does nothing.
            if (LocateNearbyPointForSelection(mapPoint, out pointToSelect))
            {
                // Markers are matched back to segment points by Uid. First() throws if none
                // matches, and the mouse-down handler catches and shows that exception.
                SegmentPoint segPoint = _SegmentPoints.First(sp => sp.ShapePoint.Uid == pointToSelect.Uid);
                _SegmentPoints.Remove(segPoint);
                OnShapeChanged();
            }
        }

        /// <summary>
        ///     Attempts to determine the overall action from this mapPoint.  In order of presidence it goes
        ///     to see if there's a point near the mouse.  Then to see if there are points selected
        /// </summary>
        /// <param name="mapPoint">The map point.</param>
        /// <returns>The Current Action at this point.</returns>
        string DetermineCurrentActionAtPoint(DRAROVEL_Point mapPoint)
        {
            // Checks in the same order as the mouse-down handler, so the label names what a left
            // click here would do: a nearby marker first, then an empty list, then the nearest of
            // the two ends and the line.
            DRAROVEL_ShapePoint pointForSelection;
            LocateNearbyPointForSelection(mapPoint, out pointForSelection);

            if (LocateNearbyPointForSelection(mapPoint, out pointForSelection))
            {
                return "Move (left click) or delete (right click) point";
            }
            if (!_SegmentPoints.Any())
            {
                return "Add first point";
            }


            double begPointDist, endPointDist, nearestLineSegDist;
            SegmentPoint firstLineSegPoint;
            // LocateDistanceToPoint also recolours the markers, so hovering highlights the two
            // ends of the nearest line piece.
            LocateDistanceToPoint(mapPoint, out begPointDist, out endPointDist, out nearestLineSegDist, out firstLineSegPoint);
            // Ties go to the beginning, then to the end. With one point, both other distances stay
            // at double.MaxValue, so the result is Add to beginning. A click beyond the first
            // point, where the nearest spot on the first line piece is that point itself, also
            // ties and picks the beginning.
            var nearestDistanceOfAllLocatedPoints = double.MaxValue;
            nearestDistanceOfAllLocatedPoints = Math.Min(begPointDist, nearestDistanceOfAllLocatedPoints);
            nearestDistanceOfAllLocatedPoints = Math.Min(endPointDist, nearestDistanceOfAllLocatedPoints);
            nearestDistanceOfAllLocatedPoints = Math.Min(nearestLineSegDist, nearestDistanceOfAllLocatedPoints);

            if (nearestDistanceOfAllLocatedPoints == begPointDist)
            {
                return "Add to beginning";
            }
            if (nearestDistanceOfAllLocatedPoints == endPointDist)
            {
                return "Add to end";
            }
            return "Adjust line";
        }

        /// <summary>
        ///     Draws the current position label.  This is a function of determining what action the user would take
        ///     if they clicked at this location.
        /// </summary>
        /// <param name="mapPoint">The map point.</param>
        /// <param name="currentAction">The current action.</param>
        void DrawCurrentPositionLabel(DRAROVEL_Point mapPoint, string currentAction)
        {
            // The old label layer is removed first, so only one hint shows at a time.
            if (_Viewer.Get(CURRENT_ACTION_LAYER) != null)
                _Viewer.Delete(CURRENT_ACTION_LAYER);
            _Viewer.Invalidate();


            // Preview layers copy the scratch layer's coordinate system and extent, so points
            // taken from it draw in place.
            var currentActionLayer = new DRAROVEL_LayerVector
            {
                Name = CURRENT_ACTION_LAYER,
                CS = _ScratchMapLayer.DRAROVELLayer.CS,
                Extent = _ScratchMapLayer.Extent
            };
            Viewer.Add(currentActionLayer);
            // Moves the label layer to the end of the viewer's item list, after the layers added
            // earlier.
            currentActionLayer.Move(Viewer.Items.Count);

            var p = (DRAROVEL_ShapePoint)currentActionLayer.CreateShape(DRAROVEL_ShapeType.Point);
            p.AddPart();
            p.AddPoint(mapPoint);
            // A marker size of zero leaves only the label text visible.
            p.Params.Marker.Size = 0;
            p.Params.Labels.Value = currentAction;
            p.Params.Labels.Visible = true;
            p.Params.Labels.Color = Color.Transparent;
            p.Params.Labels.Font.Name = "Arial"; p.Params.Labels.Font.Size = 14;
        }

        /// <summary>
        ///     Draws the line between the previousValue, the mapPoint, and the nextValue (if they're not null).  These points are
        ///     on the point moving layer.
        /// </summary>
        /// <param name="prevValue">The previous value.</param>
        /// <param name="nextValue">The next value.</param>
        /// <param name="mapPoint">The map point.</param>
        void DrawPointMovingLayer(SegmentPoint prevValue, SegmentPoint nextValue, DRAROVEL_Point mapPoint)
        {
            // Traces on every call, and this runs on each mouse move while a point is dragged.
            Trace.WriteLine("Mouse Move: (" + mapPoint.X + ", " + mapPoint.Y + ")");
            if (_Viewer.Get(POINT_MOVING_LAYER) != null)
                _Viewer.Delete(POINT_MOVING_LAYER);
            _Viewer.Invalidate();
            // adds shape indicating current position to viewer
            var newPoint = new DRAROVEL_LayerVector
            {
                Name = POINT_MOVING_LAYER,
                CS = _ScratchMapLayer.DRAROVELLayer.CS,
                Extent = _ScratchMapLayer.Extent
            };
            Viewer.Add(newPoint);
            // One arc runs from the previous point through the cursor to the next point, skipping
            // whichever neighbour is null. Dragging the first point of A, B, C shows only cursor
            // to B; dragging B shows A to cursor to C.
            var arc = (DRAROVEL_ShapeArc)newPoint.CreateShape(DRAROVEL_ShapeType.Arc);
            arc.AddPart();
            if (prevValue != null)
            {
                // Neighbours are stored in WGS and converted with this layer's coordinate system;
                // the cursor point is already in map units.
                DRAROVEL_Point origPoint = prevValue.Position.WGSTGISPoint;
                DRAROVEL_Point drarovelPoint = newPoint.CS.FromWGS(origPoint);
                var tempShape = (DRAROVEL_ShapePoint)newPoint.CreateShape(DRAROVEL_ShapeType.Point);
                tempShape.AddPart();
                tempShape.AddPoint(drarovelPoint);

                arc.AddPoint(drarovelPoint);
            }

            // A crimson cross marks the cursor position itself.
            var tempPoint = (DRAROVEL_ShapePoint)newPoint.CreateShape(DRAROVEL_ShapeType.Point);
            tempPoint.AddPart();
            tempPoint.AddPoint(mapPoint);
            tempPoint.Params.Marker.Color = Color.Crimson;
            tempPoint.Params.Marker.Style = DRAROVEL_MarkerStyle.Cross;
            tempPoint.Params.Marker.Size = -7;

            arc.AddPoint(mapPoint);



            if (nextValue != null)
            {
                DRAROVEL_Point origPoint = nextValue.Position.WGSTGISPoint;
                DRAROVEL_Point drarovelPoint = newPoint.CS.FromWGS(origPoint);
                var tempShape = (DRAROVEL_ShapePoint)newPoint.CreateShape(DRAROVEL_ShapeType.Point);
                tempShape.AddPart();
                tempShape.AddPoint(drarovelPoint);

                arc.AddPoint(drarovelPoint);
            }
        }

        /// <summary>
        ///     A shape was identified that the user can snap to.  This indicates which one it is in the map.
        /// </summary>
        /// <param name="snapShape">The snap shape.</param>
        /// <param name="snappedToLayer">The snapped to layer (which we need to add to the map if it wasn't added).</param>
        void DrawSnapShapeLayer(MapLayer snappedToLayer, DRAROVEL_ShapePoint snapShape)
        {
            // Removes both snap layers, so the new pair replaces the previous pair.
            if (_Viewer.Get(SNAP_POINT_LAYER) != null)
                _Viewer.Delete(SNAP_POINT_LAYER);

            if (_Viewer.Get(SNAP_LABEL_LAYER) != null)
                _Viewer.Delete(SNAP_LABEL_LAYER);
            _Viewer.Invalidate();


            var snapLayer = new DRAROVEL_LayerVector
            {
                Name = SNAP_POINT_LAYER,
                CS = _ScratchMapLayer.DRAROVELLayer.CS,
                Extent = _ScratchMapLayer.Extent
            };
            Viewer.Add(snapLayer);
            // Adds a copy of the snap point to the preview layer and reassigns the parameter to
            // that copy, so the styling below changes only the copy.
            snapShape = (DRAROVEL_ShapePoint)snapLayer.AddShape(snapShape.CreateCopy());
            snapShape.Params.Marker.Size = -20;
            snapShape.Params.Marker.Style = DRAROVEL_MarkerStyle.DiagCross;
            snapShape.Params.Marker.Color = Color.DarkRed;
            snapShape.IsHidden = false;

            var snapLabelLayer = new DRAROVEL_LayerVector
            {
                Name = SNAP_LABEL_LAYER,
                CS = _ScratchMapLayer.DRAROVELLayer.CS,
                Extent = _ScratchMapLayer.Extent
            };
            Viewer.Add(snapLabelLayer);
            // Moves the label layer to the end of the viewer's item list, after the snap marker
            // layer.
            snapLabelLayer.Move(Viewer.Items.Count);

            var snapLabel = (DRAROVEL_ShapePoint)snapLabelLayer.CreateShape(DRAROVEL_ShapeType.Point);
            snapLabel.AddPart();
            // The label sits at the copied snap point's last vertex.
            snapLabel.AddPoint(snapShape.GetLastPoint());
            snapLabel.Params.Marker.Size = -20;
            snapLabel.Params.Marker.Pattern = DRAROVEL_BrushStyle.Solid;
            snapLabel.Params.Labels.Value = "Snap Shape: " + snappedToLayer.DisplayName;
            snapLabel.Params.Labels.Visible = true;
            snapLabel.Params.Labels.Font.Name = "Arial"; snapLabel.Params.Labels.Font.Size = 14;
            snapLabel.Params.Labels.Pattern = DRAROVEL_BrushStyle.Clear;
            // The label side is chosen against the middle of the visible extent. In an extent
            // running 0 to 100 on both axes, a centroid at (20, 30) gets UpRight and one at (80,
            // 70) gets DownLeft.
            if (snapLabel.Centroid().X < _Viewer.VisibleExtent.XMin + (_Viewer.VisibleExtent.XMax - _Viewer.VisibleExtent.XMin) / 2)
            {
                if (snapLabel.Centroid().Y < _Viewer.VisibleExtent.YMin + (_Viewer.VisibleExtent.YMax - _Viewer.VisibleExtent.YMin) / 2)
                {
                    snapLabel.Params.Labels.Position = DRAROVEL_LabelPosition.UpRight;
                }
                else
                {
                    snapLabel.Params.Labels.Position = DRAROVEL_LabelPosition.DownRight;
                }
            }
            else
            {
                if (snapLabel.Centroid().Y < _Viewer.VisibleExtent.YMin + (_Viewer.VisibleExtent.YMax - _Viewer.VisibleExtent.YMin) / 2)
                {
                    snapLabel.Params.Labels.Position = DRAROVEL_LabelPosition.UpLeft;
                }
                else
                {
                    snapLabel.Params.Labels.Position = DRAROVEL_LabelPosition.DownLeft;
                }
            }
        }

        /// <summary>
        ///     Draws the two points to current point layer.
        /// </summary>
        /// <param name="mapPoint">The map point.</param>
        /// <param name="addBetweenPrevPoint">The previous point</param>
        void DrawTwoPointsToCurrentPointLayer(DRAROVEL_Point mapPoint, SegmentPoint addBetweenPrevPoint)
        {
            if (_Viewer.Get(TWO_POINTS_TO_CURRENT_POINT_LAYER) != null)
                _Viewer.Delete(TWO_POINTS_TO_CURRENT_POINT_LAYER);
            _Viewer.Invalidate();
            var newLayer = new DRAROVEL_LayerVector
            {
                Name = TWO_POINTS_TO_CURRENT_POINT_LAYER,
                CS = _ScratchMapLayer.DRAROVELLayer.CS,
                Extent = _ScratchMapLayer.Extent
            };
            Viewer.Add(newLayer);

            // The preview arc runs from the centroid of the earlier point's marker, through the
            // cursor, to the centroid of the following point's marker.
            var arc = (DRAROVEL_ShapeArc)newLayer.CreateShape(DRAROVEL_ShapeType.Arc);
            arc.AddPart();
            arc.AddPoint(addBetweenPrevPoint.ShapePoint.Centroid());
            arc.AddPoint(mapPoint);
            // Expects addBetweenPrevPoint to have a successor. AdjustLine receives either a key of
            // the arc map or the first point of a list of two or more, and both have one.
            SegmentPoint nextPoint = _SegmentPoints.Find(addBetweenPrevPoint).Next.Value;
            arc.AddPoint(nextPoint.ShapePoint.Centroid());
        }

        /// <summary>
        ///     Initializes all of the generic Viewer elements (not specific to the Segment Point layer).
        /// </summary>
        void InitializeComponent()
        {
            _MapToolStrip = new ToolStrip
            {
                Dock = DockStyle.None,
                ImageScalingSize = new Size(32, 32),
                Location = new Point(0, 0),
                Name = "_MapToolStrip",
                Padding = new Padding(1),
                Size = new Size(654, 46),
                Stretch = true,
                TabIndex = 8,
                TextDirection = ToolStripTextDirection.Vertical270
            };
            MiniMapTools.AddViewerModes(Viewer, _MapToolStrip);
            _Separator = new ToolStripSeparator
            {
                Name = "_toolStripSeparator",
                Size = new Size(6, 44),
                TextDirection = ToolStripTextDirection.Vertical270
            };
            _ZoomInButton = new ToolStripButton
            {
                DisplayStyle = ToolStripItemDisplayStyle.Image,
                Image = VELVATEC.Roadsoft.Shared.Properties.Resources.zoom_in_big,
                ImageTransparentColor = Color.Magenta,
                Margin = new Padding(4),
                Name = "_ZoomInButton",
                Size = new Size(36, 36),
                ToolTipText = "Zoom In"
            };
            _ZoomInButton.Click += (sender, args) =>
            {
                try
                {
                    ZoomIn();
                }
                catch (Exception exception)
                {
                    CommonUtils.DisplayException(exception);
                }
            };
            _ZoomOutButton = new ToolStripButton
            {
                DisplayStyle = ToolStripItemDisplayStyle.Image,
                Image = VELVATEC.Roadsoft.Shared.Properties.Resources.zoom_out_big,
                ImageTransparentColor = Color.Magenta,
                Margin = new Padding(4),
                Name = "_ZoomOutButton",
                Size = new Size(36, 36),
                ToolTipText = "Zoom Out"
            };
            _ZoomOutButton.Click += (sender, args) =>
            {
                try
                {
                    ZoomOut();
                }
                catch (Exception exception)
                {
                    CommonUtils.DisplayException(exception);
                }
            };

            _ZoomFullExtentButton = new ToolStripButton
            {
                DisplayStyle = ToolStripItemDisplayStyle.Image,
                Image = VELVATEC.Roadsoft.Shared.Properties.Resources.Zoom_to_Full_Extent_Big,
                ImageTransparentColor = Color.Magenta,
                Margin = new Padding(4),
                Name = "_ZoomToFullExtentButton",
                Size = new Size(36, 36),
                ToolTipText = "Zoom to Full Extent"
            };
            _ZoomFullExtentButton.Click += (sender, args) =>
            {
                try
                {
                    ZoomtoFullExtent();
                }
                catch (Exception exception)
                {
                    CommonUtils.DisplayException(exception);
                }
            };

            _MapToolStrip.Items.Add(_Separator);
            _MapToolStrip.Items.Add(_ZoomInButton);
            _MapToolStrip.Items.Add(_ZoomOutButton);
            _MapToolStrip.Items.Add(_ZoomFullExtentButton);


            var tableLayoutPanel1 = new TableLayoutPanel
            {
                Dock = DockStyle.Fill,
                ColumnStyles =
                {
                    new ColumnStyle(SizeType.Percent, 100F)
                },
                RowStyles =
                {
                    new RowStyle(SizeType.Absolute, 52F),
                    new RowStyle(SizeType.Percent, 100F)
                },
                Controls =
                {
                    { _MapToolStrip, 0, 0 },
                    { Viewer, 0, 1 }
                }
            };
            Controls.Add(tableLayoutPanel1);
            _Viewer.Unlock();
        }

        /// <summary>
        ///     Determines if a snap shape is nearby the mapPoint passed in.
        /// </summary>
        /// <param name="mapPoint">The map point.</param>
        /// <param name="snappedToLayer">
        ///     The snapped to layer (if true is returned.  Note, if the layer is not already added to the
        ///     Viewer this will be used to paint it locally).  If false is returned, is set to null.
        /// </param>
        /// <param name="snapPoint">The snap point to draw a temporary snap shape with (if true is returned.  Else null.)</param>
        /// <returns><c>true</c> if [is snap shape available] [the specified map point]; otherwise, <c>false</c>.</returns>
        bool IsSnapShapeAvailable(DRAROVEL_Point mapPoint, out MapLayer snappedToLayer, out DRAROVEL_ShapePoint snapPoint)
        {
            // Same pixel-based snap tolerance as the add and update methods use.
            var pixelMargin = TatukUtils.PixelsToMapUnits(_Viewer, _Viewer.Editor.SnapMargin); 
            DRAROVEL_Shape snappedToShape;

            // Callers draw at the returned snap point's last vertex rather than at mapPoint.
            snapPoint = SnapHelper.FindSnapPoint(_SelectedSnapLayers, ref mapPoint, false, _ScratchMapLayer, pixelMargin, out snappedToLayer, out snappedToShape);
            // Returns true whenever FindSnapPoint returned a point; snappedToLayer comes straight
            // from that call.
            return snapPoint != null;
        }

        /// <summary>
        ///     Locates the distance to the SegPoint of the first line on either side of this mapPoint (or excludePoint)
        /// </summary>
        /// <param name="mapPoint">The map point.</param>
        /// <param name="begPointDist">The distance to the start point (null if there is no start point).</param>
        /// <param name="endPointDist">The distance to the end point (null if there is no end point).</param>
        /// <param name="nearestLineSegDist">The distance to the nearest line segment (of any)</param>
        /// <param name="firstLineSegPoint">
        ///     First point of first line that the mapPoint passed in falls under.  Will be the same as
        ///     begPoint if the user is clicking somewhere between begPoint and the point following begPoint.
        /// </param>
        void LocateDistanceToPoint(DRAROVEL_Point mapPoint, out double begPointDist, out double endPointDist, out double nearestLineSegDist,
                                   out SegmentPoint firstLineSegPoint)
        {
            // remove any selections
            foreach (SegmentPoint t in _SegmentPoints)
            {
                // Resets every marker to a green box before the nearest line piece's two points
                // are marked in orange below. This also runs on every hover in the idle state.
                t.ShapePoint.Params.Marker.Style = DRAROVEL_MarkerStyle.Box;
                t.ShapePoint.Params.Marker.Color = Color.Green;
            }


            // calculate distances
            DRAROVEL_ShapePoint mouseClickCircleForRoundingPurposes = (DRAROVEL_ShapePoint)((DRAROVEL_LayerVector)_ScratchMapLayer).CreateShape(DRAROVEL_ShapeType.Point);
            // Temporary point on the scratch layer used as the target for Distance2Shape. It is
            // deleted on both return paths; otherwise LocateNearbyPointForSelection could find it
            // and fail to map it back to a segment point.
            mouseClickCircleForRoundingPurposes.AddPart();
            mouseClickCircleForRoundingPurposes.AddPoint(mapPoint);
            endPointDist = double.MaxValue;
            nearestLineSegDist = double.MaxValue;
            firstLineSegPoint = null;

            // calculate distance to first point
            begPointDist = _SegmentPoints.First.Value.ShapePoint.Distance2Shape(mouseClickCircleForRoundingPurposes);

            // Callers check that the list is non-empty first, because First.Value is read
            // unguarded. With a single point, only begPointDist is measured and the other two
            // distances stay at double.MaxValue.
            if (_SegmentPoints.Count == 1)
            {
                mouseClickCircleForRoundingPurposes.Delete();
                return;
            }

            // calculate distance to last point
            endPointDist = _SegmentPoints.Last.Value.ShapePoint.Distance2Shape(mouseClickCircleForRoundingPurposes);

            // iterate through points in line
            firstLineSegPoint = _SegmentPoints.First.Value;
            // firstLineSegPoint becomes the key of the closest hidden arc, and ties keep the one
            // found first. If no arc was drawn, it stays on the first point.
            foreach (var kvp in _PrevPointToNextPointArcs)
            {
                SegmentPoint p = kvp.Key;
                double dist = kvp.Value.Distance2Shape(mouseClickCircleForRoundingPurposes);

                if (dist < nearestLineSegDist)
                {
                    nearestLineSegDist = dist;
                    firstLineSegPoint = p;
                }
            }


            // firstLineSegPoint has a successor here, since arc keys are points that have a drawn
            // follower and the first point of a list of two or more has one too.
            var node = _SegmentPoints.Find(firstLineSegPoint).Next;
            SegmentPoint nextValue = node.Value;
            firstLineSegPoint.ShapePoint.Params.Marker.Style = DRAROVEL_MarkerStyle.Cross;
            firstLineSegPoint.ShapePoint.Params.Marker.Color = Color.DarkOrange;

            nextValue.ShapePoint.Params.Marker.Style = DRAROVEL_MarkerStyle.Cross;
            nextValue.ShapePoint.Params.Marker.Color = Color.DarkOrange;

            mouseClickCircleForRoundingPurposes.Delete();
            return;
        }


        /// <summary>
        ///     If a point falls within the search radius between two points, it indicates that the firstLineSegPoint and mapPoint
        ///     passed in are the correct location for storing access to the newly spliced in point.
        /// </summary>
        /// <param name="mapPoint">The map point.</param>
        /// <param name="prevToBe">The next segment point to be after the point that is currently being moved around.</param>
        /// <param name="nextToBe">
        ///     The previous segment point to be before the point that is currently being moved around.
        /// </param>
        /// <returns><c>true</c> if [is shape intersection available] [the specified map point]; otherwise, <c>false</c>.</returns>
        /// <exception cref="System.Exception">Could not locate inersection of shape.</exception>
        bool LocateNearbyLineForAddingInBetweenPoint(DRAROVEL_Point mapPoint, out SegmentPoint prevToBe, out SegmentPoint nextToBe)
        {
            // Needs a drawn shape with more than two vertices in its first part; otherwise both
            // outputs are null and the method returns false.
            if (_DRAROVELShape == null || _DRAROVELShape.GetPartSize(0) <= 2)
            {
                prevToBe = null;
                nextToBe = null;
                return false;
            }
            var scratchLayer = (DRAROVEL_LayerVector)_ScratchMapLayer;
            foreach (SegmentPoint segmentPoint in _SegmentPoints)
            {
                segmentPoint.ShapePoint.Params.Marker.Style = DRAROVEL_MarkerStyle.Box;
            }

            // calculate distances
            var mouseClickCircleForRoundingPurposes = (DRAROVEL_ShapePoint)scratchLayer.CreateShape(DRAROVEL_ShapeType.Point);
            mouseClickCircleForRoundingPurposes.AddPart();
            mouseClickCircleForRoundingPurposes.AddPoint(mapPoint);

            var newLineFromLastExistingToNewLocation = (DRAROVEL_ShapeArc)scratchLayer.CreateShape(DRAROVEL_ShapeType.Arc);
            newLineFromLastExistingToNewLocation.AddPart();
            var newLineFromLastExistingToNewLocation2 = (DRAROVEL_ShapeArc)scratchLayer.CreateShape(DRAROVEL_ShapeType.Arc);
            newLineFromLastExistingToNewLocation2.AddPart();
            newLineFromLastExistingToNewLocation2.AddPoint(_DRAROVELShape.GetLastPoint());
            newLineFromLastExistingToNewLocation2.AddPoint(mapPoint);
            // numParts holds the vertex count of part 0. The long line takes every vertex but the
            // last, and the short line runs from the last vertex to the cursor; with vertices v0
            // to v4, it tests v4-to-cursor against v0 through v3.
            var numParts = _DRAROVELShape.GetPartSize(0);

            for (var i = 0; i < numParts - 1; i++)
            {
                newLineFromLastExistingToNewLocation.AddPoint(_DRAROVELShape.GetPoint(0, i));
            }

            //perform existing polyline portion to new point intersection.  Note this intersection count does not include the mapPoint.
            if (newLineFromLastExistingToNewLocation2.Intersect(newLineFromLastExistingToNewLocation))
            {
                //find linear segment that is nearest to the intersection.
                var pointBefore = -1;

                DRAROVEL_ShapeArc currentSegment = null;
                var leastDistToIntersection = double.MaxValue;
                // Tests pieces v0-v1 up to v(n-3)-v(n-2), which for five vertices are v0-v1, v1-v2
                // and v2-v3, and keeps the crossing piece closest to the cursor.
                for (var i = 0; i < numParts - 2; i++)
                {
                    currentSegment = (DRAROVEL_ShapeArc)scratchLayer.CreateShape(DRAROVEL_ShapeType.Arc);
                    currentSegment.AddPart();
                    currentSegment.AddPoint(_DRAROVELShape.GetPoint(0, i));
                    currentSegment.AddPoint(_DRAROVELShape.GetPoint(0, i + 1));
                    //is it a linear segment intersection?
                    if (currentSegment.Intersect(newLineFromLastExistingToNewLocation2))
                    {
                        //how close does it come to the mouse click? Which is the least?
                        var currentDist = currentSegment.Distance2Shape(mouseClickCircleForRoundingPurposes);
                        if (currentDist < leastDistToIntersection)
                        { 
                            leastDistToIntersection = currentDist;
                            pointBefore = i;                            
                        }
                    }
                    currentSegment.Delete();
                }
                // Throws when the whole line crossed the short line but no single tested piece
                // did.
                if (pointBefore == -1)
                {
                    throw new Exception("Could not locate inersection of shape.");
                }

                //Assign output
                LinkedListNode<SegmentPoint> shapePointBeforeIntersection = _SegmentPoints[pointBefore];
                // List entry pointBefore and its successor become the two outputs.
                prevToBe = shapePointBeforeIntersection.Value;
                LinkedListNode<SegmentPoint> shapePointAfterIntersection = shapePointBeforeIntersection.Next;
                nextToBe = shapePointAfterIntersection.Value;

                //mark intersected segment
                prevToBe.ShapePoint.Params.Marker.Style = DRAROVEL_MarkerStyle.Cross;
                // Both ends of the crossed piece get a cross marker.
                nextToBe.ShapePoint.Params.Marker.Style = DRAROVEL_MarkerStyle.Cross;

                //remove segments and temporary vertex
                currentSegment.Delete();
                newLineFromLastExistingToNewLocation2.Delete();
                newLineFromLastExistingToNewLocation.Delete();
                mouseClickCircleForRoundingPurposes.Delete();

                Viewer.Update();
                return true;
            }
            //remove temporary vertex
            mouseClickCircleForRoundingPurposes.Delete();
            // The temporary shapes are removed on the no-crossing path as well, before returning
            // false.
            newLineFromLastExistingToNewLocation2.Delete();
            newLineFromLastExistingToNewLocation.Delete();
            Viewer.Update();

            prevToBe = null;
            nextToBe = null;

            return false;
        }

        /// <summary>
        ///     If there is a point located within a 50 pixel radius of the mapPoint handed in you could normally select it to move
        ///     it around (or to delete it).
        /// </summary>
        /// <param name="mapPoint">The map point.</param>
        /// <param name="pointToSelect">The point to select.</param>
        /// <returns>If a point is available for selection.</returns>
        bool LocateNearbyPointForSelection(DRAROVEL_Point mapPoint, out DRAROVEL_ShapePoint pointToSelect)
        {
            // Picks the nearest point marker on the scratch layer around mapPoint; ties keep the
            // first shape found.
            bool foundPoint = false;
            pointToSelect = null;
            var closestDistance = double.MaxValue;
            // A zero-size extent at the cursor is buffered by 5 through TatukUtils, so GetShapes
            // returns the shapes around the cursor.
            var searchExtent = new Extent(mapPoint.X, mapPoint.X, mapPoint.Y, mapPoint.Y);
            searchExtent = TatukUtils.BufferedExtent(searchExtent, 5, _Viewer); 
            var shapesInRadius = _ScratchMapLayer.GetShapes(searchExtent);
            if (shapesInRadius.Any())
            {

                foreach (DRAROVEL_Shape s in shapesInRadius)
                {
                    // Only point shapes count, so the segment shape and the hidden arcs on the
                    // same layer are ignored.
                    if (s is DRAROVEL_ShapePoint)
                    {
                        // A shape is taken only when it is strictly closer than the best found so
                        // far.
                        var dist = s.Distance(mapPoint, 50);
                        if (dist < closestDistance)
                        {
                            closestDistance = dist;
                            foundPoint = true;
                            pointToSelect = (DRAROVEL_ShapePoint)s;
                        }
                    }
                }
            }
            return foundPoint;
        }

        /// <summary>
        ///     Checks to see if a point is nearby the map point passed in.  If so, prepares to move it around the screen.
        /// </summary>
        /// <param name="mapPoint">The map point.</param>
        /// <returns><c>true</c> if [nearby selectable point located] [the specified map point]; otherwise, <c>false</c>.</returns>
        bool NearbySelectablePointLocated(DRAROVEL_Point mapPoint)
        {
            DRAROVEL_ShapePoint pointToSelect;


            bool foundPoint = LocateNearbyPointForSelection(mapPoint, out pointToSelect);

            if (foundPoint)
            {
                // Maps the DRAROVEL marker back to its SegmentPoint by Uid. First() throws if the
                // marker belongs to no segment point.
                SegmentPoint segPoint = _SegmentPoints.First(sp => sp.ShapePoint.Uid == pointToSelect.Uid);
                var segmentNode = _SegmentPoints.Find(segPoint);
                LinkedListNode<SegmentPoint> prevNode = segmentNode.Previous;
                LinkedListNode<SegmentPoint> nextNode = segmentNode.Next;
                CurrentEditPoint = segPoint;
                // The neighbours of the picked point seed the drag preview right away, before any
                // mouse move.
                DrawPointMovingLayer(prevNode?.Value, nextNode?.Value, mapPoint);
                // MovePoint makes mouse-move redraw this preview and makes mouse-up store the new
                // position.
                _MouseDownEditSelection = CurrentEdit.MovePoint;
            }

            return foundPoint;
        }

        /// <summary>
        ///     Redraws the lines and points.
        /// </summary>
        /// <param name="segmentPoints">The segment points to redraw</param>
        /// <param name="layer">The layer expected to have lines and points drawn onto it.</param>
        /// <returns>Resulting DRAROVEL_Shape</returns>
        /// <exception cref="System.NotSupportedException"></exception>
        DRAROVEL_Shape RedrawLinesAndPoints(LinkedListNotifier<SegmentPoint> segmentPoints, DRAROVEL_LayerVector layer)
        {
            // Starts from scratch on every call: the arc map is emptied and RevertAll is called on
            // the layer before anything is drawn.
            _PrevPointToNextPointArcs.Clear();
            layer.RevertAll();
            DRAROVEL_Shape segmentShape;
            // FixedPoints draws an open arc and FloatingPoints a polygon; any other setting throws
            // NotSupportedException.
            if (_LayerShapeConfig.ShapePresentationReference == LinearReferenceType.FixedPoints)
                segmentShape = layer.CreateShape(DRAROVEL_ShapeType.Arc);
            else if (_LayerShapeConfig.ShapePresentationReference == LinearReferenceType.FloatingPoints)
                segmentShape = layer.CreateShape(DRAROVEL_ShapeType.Polygon);
            else
                throw new NotSupportedException();
            segmentShape.AddPart();

            int ptCount = 0;
            SegmentPoint prevPoint = null;
            
            foreach (SegmentPoint segmentPoint in segmentPoints)
            {
                // The point being placed is left out at either end of a list of two or more: at
                // the front the loop skips it, and at the back it stops. With A, B, C and C being
                // placed, only A and B are drawn with one hidden arc from A to B; C gets its
                // marker once mouse-up clears CurrentEditPoint.
                if ((segmentPoints.Count > 1) && (CurrentEditPoint == segmentPoint) && (segmentPoint == segmentPoints.First.Value))
                {
                    continue;
                }

                if ((segmentPoints.Count > 1) && (CurrentEditPoint == segmentPoint) && (segmentPoint == segmentPoints.Last.Value))
                {
                    break;
                }
                // Positions are stored in WGS and converted with the layer's coordinate system.
                DRAROVEL_Point point3 = layer.CS.FromWGS(segmentPoint.Position.WGSTGISPoint);
                if (prevPoint != null)
                {
                    // Hidden arc from the previous drawn point to this one, keyed by the previous
                    // point, so a point appearing twice in the list would make Add throw.
                    var segmentHolder = (DRAROVEL_ShapeArc)layer.CreateShape(DRAROVEL_ShapeType.Arc);
                    segmentHolder.AddPart();

                    DRAROVEL_Point point2 = layer.CS.FromWGS(prevPoint.Position.WGSTGISPoint);
                    segmentHolder.AddPoint(point2);
                    segmentHolder.AddPoint(point3);
                    segmentHolder.IsHidden = true;
                    _PrevPointToNextPointArcs.Add(prevPoint, segmentHolder);
                }

                // Each drawn point gets a green box marker labelled with its drawing index,
                // starting at 0.
                DRAROVEL_ShapePoint shapePoint = (DRAROVEL_ShapePoint)layer.CreateShape(DRAROVEL_ShapeType.Point);
                shapePoint.AddPart();    
                shapePoint.AddPoint(point3);
                shapePoint.Params.Marker.Size = -8;
                shapePoint.Params.Marker.OutlineWidth = -1;
                shapePoint.Params.Marker.Style = DRAROVEL_MarkerStyle.Box;
                shapePoint.Params.Marker.Color = Color.Green;
                shapePoint.Params.Labels.Visible = true;
                shapePoint.Params.Labels.Value = ptCount.ToString();
                shapePoint.Params.Labels.Color = Color.DarkGreen;
                shapePoint.Params.Labels.Font.Name = "Arial"; shapePoint.Params.Labels.Font.Size = 14;
                shapePoint.Params.Labels.OutlineBackcolor = Color.Orange;
                shapePoint.Params.Labels.Pattern = DRAROVEL_BrushStyle.Clear;

                segmentShape.AddPoint(point3);
                // The old marker is deleted before the new one is attached, so markers from
                // earlier redraws do not remain for LocateNearbyPointForSelection to find.
                segmentPoint.ShapePoint?.Delete();
                segmentPoint.ShapePoint = shapePoint;
                ptCount++;
                prevPoint = segmentPoint;
            }
            return segmentShape;
        }

        /// <summary>
        ///     Updates the point location from the DRAROVEL Position of the mapPoint passed in.  Also finds if there are any snap
        ///     shape layers and keeps track of them.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <param name="mapPoint">The map point.</param>
        void UpdatePointLocation(SegmentPoint point, DRAROVEL_Point mapPoint)
        {
            // Same snap lookup as when adding points, but here the snapped shape returned through
            // the out argument is stored rather than the returned shape point.
            var pixelMargin = TatukUtils.PixelsToMapUnits(_Viewer, _Viewer.Editor.SnapMargin); 
            MapLayer snappedToLayer;
            DRAROVEL_Shape snapShape;
            SnapHelper.FindSnapPoint(_SelectedSnapLayers, ref mapPoint, false, _ScratchMapLayer, pixelMargin, out snappedToLayer, out snapShape);

            // mapPoint, which FindSnapPoint received by reference, becomes the stored position in
            // the scratch layer's coordinate system.
            point.Position.UpdatePosition(mapPoint, _ScratchMapLayer.DRAROVELLayer.CS);
            point.SnappedToLayer = snappedToLayer;
            point.SnappedToShape = snapShape;
        }

        #endregion

        #region Methods - Protected 

        protected virtual void OnReferenceDataChanged()
        {
            ReferenceDataChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raises the event with empty arguments and does nothing when no handler is attached.
        /// </summary>
        protected virtual void OnShapeChanged()
        {
            ShapeChanged?.Invoke(this, EventArgs.Empty);
        }
        #endregion
        #region Methods - Map Manipulation

        /// <summary>
        /// Doubles the viewer's Zoom value and does nothing when the viewer is empty. The finally
        /// block restores the cursor even if setting Zoom throws.
        /// </summary>
        void ZoomIn()
        {
            if (_Viewer.IsEmpty) return;
            var orgCursor = Cursor;
            try
            {
                Cursor = Cursors.WaitCursor;
                _Viewer.Zoom = _Viewer.Zoom*2;
            }
            finally
            {
                Cursor = orgCursor;
            }
        }

        /// <summary>
        /// Halves the Zoom value, with the same empty-viewer guard and cursor handling as ZoomIn.
        /// </summary>
        void ZoomOut()
        {
            if (_Viewer.IsEmpty) return;
            var orgCursor = Cursor;
            try
            {
                Cursor = Cursors.WaitCursor;
                _Viewer.Zoom = _Viewer.Zoom/2;
            }
            finally
            {
                Cursor = orgCursor;
            }
        }

        /// <summary>
        /// Uses the viewer's FullExtent, with the same empty-viewer guard and cursor handling as
        /// ZoomIn.
        /// </summary>
        void ZoomtoFullExtent()
        {
            if (_Viewer.IsEmpty) return;
            var orgCursor = Cursor;
            try
            {
                Cursor = Cursors.WaitCursor;
                _Viewer.FullExtent();
            }
            finally
            {
                Cursor = orgCursor;
            }
        }
        #endregion

        /// <summary>
        /// None shows the hover hint; NewPoint and MovePoint drag one point; AddBetweenTwoPoints
        /// previews and then inserts a point after _AddBetweenPrevPoint.
        /// </summary>
        enum CurrentEdit
        {
            None,
            NewPoint,
            MovePoint,
            AddBetweenTwoPoints
        }

        #region Methods - Events
        /// <summary>
        /// Redraws everything on each list change and stores the new shape for CurrentShapeCopy;
        /// failures are shown instead of escaping the event.
        /// </summary>
        void _SegmentPoints_LinkedListChanged(object sender, EventArgs e)
        {
            try
            {
                //Completely Redraw
                _DRAROVELShape = RedrawLinesAndPoints(_SegmentPoints, (DRAROVEL_LayerVector)_ScratchMapLayer);
                _ScratchMapLayer.Update();
            }
            catch (Exception exception)
            {
                CommonUtils.DisplayException(exception);
            }
        }

        /// <summary>
        /// The middle button pans, the left button picks the edit mode and the right button
        /// deletes; left and right act only in Select mode.
        /// </summary>
        void _Viewer_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Middle)
                {
                    //Allow Panning:
                    this._PrevMode = _Viewer.Mode;
                    // Switches to Drag bound to the middle button; mouse-up restores _PrevMode.
                    this._Viewer.Mode = DRAROVEL_ViewerMode.Drag;
                    this._Viewer.ModeMouseButton = MouseButtons.Middle;
                    return;
                }
                if (_Viewer.Mode != DRAROVEL_ViewerMode.Select) return;
                var mapPoint = _Viewer.ScreenToMap(DRAROVEL_Utils.Point(e.X, e.Y));
                if (e.Button == MouseButtons.Left)
                {
                    //If no point was found nearby, add to the beginning, the end or between two points, whichever is nearest
                    if (!(NearbySelectablePointLocated(mapPoint)))
                    {
                        // A left click away from any marker. With no points, the first point goes
                        // to the end; otherwise the choice mirrors DetermineCurrentActionAtPoint,
                        // with ties going to the beginning and then the end.
                        if (_SegmentPoints.Any())
                        {
                            double begPointDist;
                            double endPointDist;
                            double nearestLineSegDist;
                            SegmentPoint firstLineSegPoint;
                            LocateDistanceToPoint(mapPoint, out begPointDist, out endPointDist, out nearestLineSegDist, out firstLineSegPoint);
                            var nearestDistanceOfAllLocatedPoints = double.MaxValue;
                            nearestDistanceOfAllLocatedPoints = Math.Min(begPointDist, nearestDistanceOfAllLocatedPoints);
                            nearestDistanceOfAllLocatedPoints = Math.Min(endPointDist, nearestDistanceOfAllLocatedPoints);
                            nearestDistanceOfAllLocatedPoints = Math.Min(nearestLineSegDist, nearestDistanceOfAllLocatedPoints);
                            // With begPointDist 4, endPointDist 30 and nearestLineSegDist 4, the
                            // minimum 4 equals begPointDist, so the point goes to the beginning.
                            // With 10, 30 and 3, AdjustLine runs instead.
                            if (nearestDistanceOfAllLocatedPoints.Equals(begPointDist))
                            {
                                AddNewPointToBeginning(mapPoint);
                            }
                            else if (nearestDistanceOfAllLocatedPoints.Equals(endPointDist))
                            {
                                AddNewPointToEnd(mapPoint);
                            }
                            else
                            {
                                AdjustLine(mapPoint, firstLineSegPoint);
                            }
                        }
                        else
                        {
                            AddNewPointToEnd(mapPoint);
                        }
                    }
                    // Repaints the viewer with the new point, the drag preview or the in-between
                    // preview.
                    _Viewer.Update();
                    Trace.WriteLine(string.Format("Map Point: ({0}, {1})", mapPoint.X, mapPoint.Y));
                    return;
                }
                if (e.Button == MouseButtons.Right)
                {
                    // A right click only deletes and never changes the edit mode.
                    DeleteNearbyPointIfExists(mapPoint);
                    return;
                }
            }
            catch (Exception exception)
            {
                CommonUtils.DisplayException(exception);
            }
        }

        /// <summary>
        /// Removes the hover hint when the cursor leaves the viewer.
        /// </summary>
        void _Viewer_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                ClearDisplayCurrentActionLayer();
            }
            catch (Exception exception)
            {
                CommonUtils.DisplayException(exception);
            }
        }

        /// <summary>
        /// Skipped while a wheel zoom is running, because the wheel handler holds the MouseWheel
        /// hush for that time.
        /// </summary>
        void _Viewer_MouseMove(object sender, MouseEventArgs e)
        {
            if (HushHelper.IsKeyHushed("MouseWheel"))
                return;
            try
            {
                if (_Viewer.Mode != DRAROVEL_ViewerMode.Select) return;
                var mapPoint = _Viewer.ScreenToMap(DRAROVEL_Utils.Point(e.X, e.Y));

                // The snap layers are cleared on every move and redrawn only if a snap point is
                // found at the new position.
                ClearSnapShapeLayer();
                DRAROVEL_ShapePoint snapShape;
                MapLayer snappedToLayer;
                switch (_MouseDownEditSelection)
                {
                    case CurrentEdit.MovePoint:
                    case CurrentEdit.NewPoint:
                        // The hover hint is removed while a point is being dragged.
                        ClearDisplayCurrentActionLayer();
                        // The dragged point's node gives the neighbours that anchor the preview
                        // line.
                        var node = _SegmentPoints.Find(CurrentEditPoint);
                        var prevNode = node.Previous;
                        var nextNode = node.Next;
                        if (IsSnapShapeAvailable(mapPoint, out snappedToLayer, out snapShape))
                        {
                            // When there is a snap point, the preview is drawn at the snap point's
                            // last vertex rather than at the cursor.
                            DrawPointMovingLayer(prevNode?.Value, nextNode?.Value, snapShape.GetLastPoint());
                            DrawSnapShapeLayer(snappedToLayer, snapShape);
                        }
                        else
                        {
                            DrawPointMovingLayer(prevNode?.Value, nextNode?.Value, mapPoint);
                        }
                        break;
                    case CurrentEdit.AddBetweenTwoPoints:
                        // Same snap handling as dragging, but the preview is the three-point line
                        // through _AddBetweenPrevPoint and its follower.
                        if (IsSnapShapeAvailable(mapPoint, out snappedToLayer, out snapShape))
                        {
                            DrawTwoPointsToCurrentPointLayer(snapShape.GetLastPoint(), _AddBetweenPrevPoint);
                            DrawSnapShapeLayer(snappedToLayer, snapShape);
                        }
                        else
                        {
                            DrawTwoPointsToCurrentPointLayer(mapPoint, _AddBetweenPrevPoint);
                        }
                        break;
                    case CurrentEdit.None:
                        // Idle: labels the cursor with what a left click would do there.
                        var currentAction = DetermineCurrentActionAtPoint(mapPoint);
                        DrawCurrentPositionLabel(mapPoint, currentAction);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                _Viewer.Update();
            }
            catch (Exception exception)
            {
                CommonUtils.DisplayException(exception);
            }
        }

        void _Viewer_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Middle)
                {
                    // Restores the mode saved on the middle-button press and binds the mode back
                    // to the left button.
                    this._Viewer.Mode = this._PrevMode;
                    this._Viewer.ModeMouseButton = MouseButtons.Left;
                    return;
                }
                if (_Viewer.Mode != DRAROVEL_ViewerMode.Select) return;
                // Only left-button releases in Select mode commit an edit.
                if (e.Button != MouseButtons.Left) return;
                
                var point = _Viewer.ScreenToMap(DRAROVEL_Utils.Point(e.X, e.Y)); //In control
                switch (_MouseDownEditSelection)
                {
                    case CurrentEdit.MovePoint:
                    case CurrentEdit.NewPoint:
                        // Snaps and stores the final position, then clears CurrentEditPoint before
                        // redrawing, so the redraw no longer leaves the point out at an end.
                        UpdatePointLocation(CurrentEditPoint, point);
                        ClearPointMovingLayer();
                        CurrentEditPoint = null;
                        _DRAROVELShape = RedrawLinesAndPoints(_SegmentPoints, (DRAROVEL_LayerVector)_ScratchMapLayer);
                        // Falls through to the shared None work: clearing the snap layers,
                        // resetting the mode and raising ShapeChanged.
                        goto case CurrentEdit.None;
                    case CurrentEdit.AddBetweenTwoPoints:
                        ClearTwoPointsToCurrentPointLayer();
                        // The release point is snapped again when the new point is created.
                        AddPointBetweenTwoPoints(point, _AddBetweenPrevPoint);
                        goto case CurrentEdit.None;
                    case CurrentEdit.None:
                        ClearSnapShapeLayer();
                        _MouseDownEditSelection = CurrentEdit.None;
                        OnShapeChanged();
                        Viewer.Update();
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            catch (Exception exception)
            {
                CommonUtils.DisplayException(exception);
            }
        }

        /// <summary>
        ///     Zooms out on a backward wheel turn and zooms in on a forward
        ///     turn.  Zooms into the location that the mouse cursor is at.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs" /> instance containing the event data.</param>
        void _Viewer_MouseWheel(object sender, MouseEventArgs e)
        {
            // The hush is held for the whole zoom, so mouse-move events raised in the meantime
            // return early.
            using (new HushHelper("MouseWheel"))
            {
                try
                {
                    if (!_Viewer.IsEmpty)
                    {
                        // A backward turn (negative Delta) zooms by 0.8 and a forward turn by
                        // 1.25, centred on the cursor's screen position.
                        var scaleFactor = e.Delta < 0 ? .8 : 1.25;
                        _Viewer.ZoomBy(scaleFactor, e.X, e.Y);
                    }
                }
                catch (Exception exception)
                {
                    // Wheel errors are traced but not shown to the user.
                    Trace.WriteLine("Swallowed exception (" + exception.GetType().Name + ") responding to Map MouseWheel: " + exception.ToHumanReadableString());
                }
            }
        }
        #endregion
    }
}
