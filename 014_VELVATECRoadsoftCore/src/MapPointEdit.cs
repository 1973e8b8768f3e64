using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared;
using DALRINOR.Roadsoft.Shared.PCL;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;

using DALRINOR.Common.Utils;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Properties;
using VELVATEC.Roadsoft.Shared.OM;
using VELVATEC.Tatuk;
using DALRINOR.WinForms.Controls;
using Convert = System.Convert;

namespace VELVATEC.Roadsoft.Core
{
    public partial class MapPointEdit : RSLDCBaseForm
    {
        /// <summary>
        /// The numeric values 1 to 3 must match the Tag strings "1", "2" and "3" on the three mode
        /// radio buttons, because _MapSelectionMode_CheckedChanged parses the Tag and casts it to
        /// this enum.
        /// </summary>
        private enum MapSelectionMode { AddAsset = 1, ChangePR, ChangeIntersection }

        #region Fields
        /// <summary>
        /// Holds clones of the host view's visible layers, without the intersection layer, plus any
        /// layers built from the measure-tool scratch shapes. It is handed to SpatialMapSelection
        /// so the side grid can list shapes near the placed point.
        /// </summary>
        private MapLayerBindingList<MapLayer> _VisibleMapLayers;
        /// <summary>
        /// Holds the orange copy of the current framework segment, sky-blue copies of the other
        /// segments on the same route, and the red center or offset shapes.
        /// GenerateReferenceInformation empties it with RevertAll each time, so those shapes are
        /// rebuilt on every relocation.
        /// </summary>
        private ScratchMapLayer _ScratchMapLayer;
        /// <summary>
        /// Holds copies of the nearby intersections, each with PtID, RefMP and Name fields. The
        /// current reference intersection is drawn as a red diagonal cross and the others as green
        /// boxes.
        /// </summary>
        private ScratchMapLayer _IntScratchMapLayer;
        /// <summary>
        /// Holds at most one shape, the blue cross for the clicked or entered location.
        /// DrawGPSShape reverts this layer before adding a new one.
        /// </summary>
        private ScratchMapLayer _GPSMapLayer;
        /// <summary>
        /// Holds a copy of the asset's location as it was when editing began. DrawOriginalShape
        /// adds it once and styles it with the configuration colors.
        /// </summary>
        private ScratchMapLayer _OriginalLayer;
        /// <summary>
        /// A hidden clone of the framework segment layer, used only to locate segments near a click
        /// and to fetch a segment by UID.
        /// </summary>
        private RSMapLayer _FWSegLayer;
        /// <summary>
        /// Source of intersection geometry; GenerateIntersectionData fetches shapes from it by the
        /// UID returned in the query rows.
        /// </summary>
        private RSMapLayer _IntLayer;
        /// <summary>
        /// The shape handed back to the caller. Depending on configuration and side it is the
        /// center point, a left or right point or line, the GPS cross, or the existing shape passed
        /// to the shape-based constructor.
        /// </summary>
        private DRAROVEL_Shape _NewShape;
        /// <summary>
        /// Null while no framework segment has been located. The OK and Add &amp; Continue paths
        /// require it unless the configuration allows a geo-reference only.
        /// </summary>
        private ReferencedPoint _LinearReferenceData;
        private DRAROVEL_Shape _GPSShape;
        /// <summary>
        /// UID of the highlighted intersection inside _IntScratchMapLayer, not inside _IntLayer.
        /// ChangeIntersection looks up the old marker through this value.
        /// </summary>
        private int _IntersectionUID;
        /// <summary>
        /// Milepoint of the current reference intersection. Reference distance is always the asset
        /// milepoint minus this value.
        /// </summary>
        private decimal _IntersectionMP;
        private RoadsoftLayerType _Layer;
        private DRAROVEL_ShapeArc _LeftLine;
        private DRAROVEL_ShapeArc _RightLine;
        private DRAROVEL_ShapePoint _LeftShapePoint;
        private DRAROVEL_ShapePoint _CenterShapePoint;
        private DRAROVEL_ShapePoint _RightShapePoint;
        private MapSelectionMode _MapSelectionMode;
        /// <summary>
        /// Search radii of 5 to 40 meters, expressed in map units. The field is static, so every
        /// dialog instance and FindLinearReference overwrite the same collection.
        /// </summary>
        private static ReadOnlyCollection<double> _SnapSearchIncrements;
        private ViewManager _ViewManager;
        private DRAROVEL_ViewerMode _PrevMode;
        /// <summary>
        /// Lowest BMP over all segments of the current route. GenerateReferenceInformation starts
        /// it at the clicked segment and GetPRShapes widens it.
        /// </summary>
        private decimal _MinMP;
        /// <summary>
        /// Highest EMP over all segments of the current route. The milepoint and reference distance
        /// validators use it as their upper bound.
        /// </summary>
        private decimal _MaxMP;
        /// <summary>
        /// True when the reference distance box shows whole feet rather than decimal miles.
        /// </summary>
        private bool _IsFeet;
        /// <summary>
        /// Set by DrawGPSShape and cleared when a typed milepoint moves the asset. It decides which
        /// source point ChangePR snaps from and whether geo-only configurations may finish.
        /// </summary>
        private bool _IsGPSLocated;
        private double _GPSLatitude, _GPSLongitude;
        /// <summary>
        /// When true, DrawOffsetShape keeps the stored side instead of choosing the side nearest
        /// the click, and the first drawn shape is copied to _OriginalLayer.
        /// </summary>
        private bool _EditingExisting;
        /// <summary>
        /// Guard so only the first shape drawn during an edit becomes the "original" marker.
        /// </summary>
        private bool _OriginalShapeDrawn;
        /// <summary>
        /// Records whether the intersection table has any rows. The milepoint-editing constructor
        /// stops early when it is false.
        /// </summary>
        private bool _IntersectionImported;
        /// <summary>
        /// Side restored when editing an existing asset and updated by ToggleOffsetSide.
        /// DrawOffsetShape reads it to pick which end to test against the route end.
        /// </summary>
        private SideOfStreetOffset _CurrentSideOfStreet;
        private readonly MapPointEditConfiguration _Configuration;
        /// <summary>
        /// The last latitude and longitude typed into the lat/lon dialog, used to prefill it on the
        /// next use.
        /// </summary>
        private double _previousLat;
        private double _previousLon;
        #endregion

        #region Designer Fields
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private System.Windows.Forms.ToolStripContainer _RootToolStripContainer;
        private DRAROVEL_ViewerWnd _Viewer;
        private System.Windows.Forms.ToolStrip _MapToolStrip;
        private System.Windows.Forms.ToolStripButton _SelectButton;
        private System.Windows.Forms.ToolStripButton _PanButton;
        private System.Windows.Forms.ToolStripButton _ZoomButton;
        private System.Windows.Forms.ToolStripButton _ZoomExButton;
        private System.Windows.Forms.ToolStripSeparator _toolStripSeparator;
        private System.Windows.Forms.ToolStripButton _ZoomOutButton;
        private System.Windows.Forms.ToolStripButton _ZoomToFullExtentButton;
        private System.Windows.Forms.Button _OKButton;
        private System.Windows.Forms.Button _AddAndContinueButton;
        private System.Windows.Forms.RadioButton _CenterRadioButton;
        private System.Windows.Forms.RadioButton _RightRadioButton;
        private System.Windows.Forms.RadioButton _LeftRadioButton;
        private System.Windows.Forms.FlowLayoutPanel _FlowLayoutPanel;
        private System.Windows.Forms.RadioButton _AddAssetRadioButton;
        private System.Windows.Forms.RadioButton _ChangePRRadioButton;
        private System.Windows.Forms.RadioButton _ChangeIntersectionRadioButton;
        private System.Windows.Forms.Label _ReferenceDistanceLabel;
        private System.Windows.Forms.Label _MilepointLabel;
        private System.Windows.Forms.TextBox _ReferenceDistanceTextBox;
        private System.Windows.Forms.TextBox _MilepointTextBox;
        private System.Windows.Forms.Button _MilesFeetButton;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private SpatialReferenceShapesControl _SpatialReferenceShapesControl;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.ToolStripButton _ZoomInButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton _AddByLatLonButton;
        #endregion

        #region Builders

        /// <summary>
        /// Adds a new point using the built-in configuration for the layer.
        /// BuildLayerSpecificConfigurations throws NotImplementedException for any layer other than
        /// culvert, driveway, sign, traffic count, traffic signal and point pavement marking.
        /// </summary>
        public static MapPointEditData AddPoint(ViewManager viewManager, RoadsoftLayerType layer, Action<MapPointEditData> addAndContinue = null)
        {
            MapPointEditConfiguration config = BuildLayerSpecificConfigurations(layer);
            return AddPoint(viewManager, layer, config, addAndContinue);
        }

        /// <summary>
        /// Adds a new point with a caller-supplied configuration. When addAndContinue is given,
        /// each point added with Add &amp; Continue is passed to it while the dialog stays open.
        /// </summary>
        public static MapPointEditData AddPoint(ViewManager viewManager, RoadsoftLayerType layer,
            MapPointEditConfiguration config,
            Action<MapPointEditData> addAndContinue = null)
        {
            // reload Intersections layer because it's slow to add/edit a cul so when we come back from the form, sometimes there is no points. so reload here
            if (!CoreUtils.LoadIntersectionLayer(viewManager))
            {
                // If the intersection layer cannot be loaded, the dialog is never shown and the
                // caller receives null.
                return null;
            }

            MapPointEditData formReturnObject = null;
            // Passing Extent.Empty makes the constructor copy the host view's visible extent.
            using (MapPointEdit editorForm = new MapPointEdit(viewManager, layer, Extent.Empty, config))
            {
                editorForm.AddAndContinueCommand = addAndContinue;
                if (editorForm.ShowDialog(viewManager.HostingForm) != DialogResult.OK)
                {
                    // If the user added points with Add & Continue and then closed without OK, the
                    // last added point is returned. That same point was already passed to the
                    // callback.
                    if (editorForm._PrevAddedPoint != null)
                    {
                        return editorForm._PrevAddedPoint;
                    }

                    return null;
                }

                // The shape is copied with CreateCopy before the using block disposes the form and
                // the scratch layers that own the live shape.
                formReturnObject = new MapPointEditData(editorForm._GPSLatitude, editorForm._GPSLongitude, editorForm._IsGPSLocated, editorForm._LinearReferenceData, editorForm._NewShape.CreateCopy());
            }

            return formReturnObject;
        }

        /// <summary>
        /// Setting a non-null command shows the Add &amp; Continue button, and null hides it. The
        /// button exists only after InitializeComponent, so the setter is used after construction.
        /// </summary>
        Action<MapPointEditData> AddAndContinueCommand
        {
            get => _AddAndContinueCommand;
            set
            {
                _AddAndContinueCommand = value;
                if (_AddAndContinueCommand != null)
                {
                    _AddAndContinueButton.Visible = true;
                }
                else
                {
                    _AddAndContinueButton.Visible = false;
                }
            }
        }

        /// <summary>
        /// New Point will be added according to the distance from Framework Segment.
        /// </summary>
        public static PointReference FindLinearReference(ViewManager viewManager, double longitude, double latitude)
        {
            // Assumes the host view's FrameworkSegment layer is a BuiltinMapLayer that can be cast
            // to the vector layer type.
            BuiltinMapLayer fwLayer = (BuiltinMapLayer)viewManager.CurrentView.MapLayers[RoadsoftLayerType.FrameworkSegment];
            DRAROVEL_LayerVector lv = (DRAROVEL_LayerVector)fwLayer;
            // Longitude and latitude are divided by 57.29577951308232, the degrees in one radian,
            // so FromWGS gets radians, with longitude as X and latitude as Y.
            DRAROVEL_Point newPoint = lv.CS.FromWGS(new DRAROVEL_Point(longitude / 57.29577951308232, latitude / 57.29577951308232));
            DRAROVEL_Point rotation = new DRAROVEL_Point(Double.NaN, Double.NaN);
            // Rebuilds the shared static radii in the framework layer's units. Any dialog that is
            // open therefore sees the same values afterwards.
            _SnapSearchIncrements = InitializeSearchIncrements(fwLayer.GetUnits());
            DRAROVEL_Shape shp = null;
            PointReference pr = new PointReference(RoadsoftNetwork.Road);
            // Tries radii from smallest to largest: 5 m, then 10 m, up to 40 m. The first radius
            // that finds a segment wins. If nothing lies within 40 m, the returned reference
            // carries only the GPS coordinates.
            foreach (double increment in _SnapSearchIncrements)
            {
                double dist = increment;
                int side = 0;
                shp = lv.LocateEx(newPoint, increment, -1, ref dist, ref side, ref rotation);
                if (shp != null)
                {
                    break;
                }
            }

            if (shp != null)
            {
                ApplyLinearReference(pr, shp, newPoint, RoadsoftNetwork.Road);
            }

            // GPS fields are filled whether or not a segment was found.
            pr.IsGPSLocated = true;
            pr.Latitude = latitude;
            pr.Longitude = longitude;

            return pr;
        }

        /// <summary>
        /// Applies a linear reference to the PointReference using the fwsegShape, mapPoint, and network as the source information.
        /// </summary>
        public static void ApplyLinearReference(PointReference networkPointReference, DRAROVEL_Shape fwShape, DRAROVEL_Point mapPoint, RoadsoftNetwork network)
        {
            DRAROVEL_Point snapPoint = new DRAROVEL_Point();
            // Distance2Part writes the point on the segment nearest to mapPoint into snapPoint;
            // that point, not the raw map point, is measured along the line.
            fwShape.Distance2Part(mapPoint, 0, 0, ref snapPoint);
            int fwsegUID = Convert.ToInt32(fwShape.GetField("ID"));
            int prno = Convert.ToInt32(fwShape.GetField("PRNo"));
            decimal bmp = Convert.ToDecimal(fwShape.GetField("BMP"));
            decimal emp = Convert.ToDecimal(fwShape.GetField("EMP"));
            // Milepoint span of the segment, in the same units as BMP and EMP.
            decimal measure = emp - bmp;

            DRAROVEL_ShapeArc lineShape = (DRAROVEL_ShapeArc)fwShape;
            int part, index;
            part = index = 0;

            double dist = 0;
            // Returns the distance from the start of the line to the snapped point, in map units.
            double distOnLine = lineShape.GetDistanceOnLine(snapPoint, ref part, ref index, ref dist);

            // The milepoint is read off proportionally. Example: BMP 1.200, EMP 1.700, an 800-unit
            // shape and a snap 200 units along give 0.25, so 1.200 + 0.25 × 0.500 = 1.325 after
            // rounding to three places.
            double relativePosition = distOnLine / fwShape.Length();
            decimal milepoint = bmp + (decimal)relativePosition * measure;
            milepoint = decimal.Round(milepoint, 3);

             // Intersections on the route come back ordered nearest first by absolute milepoint
             // difference. If the joined query returns none, the query without the shape join is
             // tried.
             DataTable intersections = GetIntersections(prno, milepoint);

            if (intersections.Rows.Count <= 0)
            {
                intersections = GetIntersections(prno, milepoint, true);
            }

            // Row 0 is the nearest intersection and becomes the reference point.
            DataRow row = intersections.Rows[0];
            string ptID = row["PtID"].ToString();
            decimal refMP = (decimal)row["RefMP"];
            string name = row["Name"].ToSafeString();

            networkPointReference.LinkID = fwsegUID;
            networkPointReference.MeasurePoint = (double)milepoint;
            networkPointReference.Network = network;
            // Points placed from coordinates are always stored with no side offset.
            networkPointReference.OffsetPosition = (short)OffsetPositionType.OffsetNone;
            networkPointReference.CorridorID = prno;
            networkPointReference.PointID = ptID;
            // Reference distance is signed. Example: milepoint 1.325 with the intersection at
            // 1.400 gives -0.075, meaning before the intersection.
            networkPointReference.RefMiles = (double)milepoint - (double)refMP;
        }

        public static void ApplyLinearReference()
        {
        }

        #endregion

        #region Configuration Builders


        /// <summary>
        /// Builds all of the defaults used per layer type.
        /// </summary>
        /// <param name="layer"></param>
        private static MapPointEditConfiguration BuildLayerSpecificConfigurations(RoadsoftLayerType layer)
        {
            // Each supported layer gets a fixed marker or line style, offset options and title.
            // None of these built-in configurations allow a geo-reference-only result.
            MapPointEditConfiguration mapPtEditConfig;

            // Culverts use a gray circle marker and no offset options, so DrawOffsetShape is false
            // and only a center point is drawn on the road.
            if (layer == RoadsoftLayerType.Culvert)
            {
                bool allowGeoReferenceOnly = false;
                LinearReferenceOffsetOption offsetOption = LinearReferenceOffsetOption.None;
                DRAROVEL_ParamsMarker pm = new DRAROVEL_ParamsMarker();
                pm.Color = Color.Gray;
                pm.OutlineStyle = DRAROVEL_PenStyle.Solid;
                pm.OutlinePattern = DRAROVEL_BrushStyle.Solid;
                pm.OutlineColor = Color.Black;
                pm.OutlineWidth = -1;
                pm.Style = DRAROVEL_MarkerStyle.Circle;
                pm.Size = -12;

                mapPtEditConfig = new MapPointEditConfiguration(allowGeoReferenceOnly,
                   offsetOption, pm)
                {
                    ShapePresentationReference = LinearReferenceType.GeoReference
                };
                mapPtEditConfig.Text = "Culvert Location";
            }
            else if (layer == RoadsoftLayerType.Driveway)
            {
                bool allowGeoReferenceOnly = false;
                // Driveways use the line constructor, so IsLine is true. Only left and right are
                // offered, and the offset is the minimum driveway length, so each side line runs
                // that far out from the centerline point.
                LinearReferenceOffsetOption offsetOption = LinearReferenceOffsetOption.Left | LinearReferenceOffsetOption.Right;
                DRAROVEL_ParamsLine pl = new DRAROVEL_ParamsLine();
                pl.Color = Color.Gray;
                pl.OutlineStyle = DRAROVEL_PenStyle.Solid;
                pl.OutlinePattern = DRAROVEL_BrushStyle.Solid;
                pl.OutlineColor = Color.Black;
                pl.OutlineWidth = -1;
                pl.Width = -4;
                mapPtEditConfig = new MapPointEditConfiguration(allowGeoReferenceOnly,
                   offsetOption, pl)
                {
                    Offset = DrivewayShapeUtils.MINIMUM_DRIVEWAY_LENGTH,
                    ShapePresentationReference = LinearReferenceType.LinearReference
                };
                mapPtEditConfig.Text = "Driveway Location";
            }
            else if (layer == RoadsoftLayerType.Sign)
            {
                bool allowGeoReferenceOnly = false;
                // Signs offer left, center and right markers set 5 map units off the road.
                LinearReferenceOffsetOption offsetOption = LinearReferenceOffsetOption.Left | LinearReferenceOffsetOption.Center | LinearReferenceOffsetOption.Right;
                DRAROVEL_ParamsMarker pm = new DRAROVEL_ParamsMarker();
                pm.Color = Color.Gray;
                pm.OutlineStyle = DRAROVEL_PenStyle.Solid;
                pm.OutlinePattern = DRAROVEL_BrushStyle.Solid;
                pm.OutlineColor = Color.Black;
                pm.OutlineWidth = -1;
                pm.Style = DRAROVEL_MarkerStyle.Circle;
                pm.Size = -12;
                mapPtEditConfig = new MapPointEditConfiguration(allowGeoReferenceOnly,
                   offsetOption, pm)
                {
                    Offset = 5,
                    Text = "Support Location",
                    ShapePresentationReference = LinearReferenceType.GeoReference
                };
            }
            else if (layer == RoadsoftLayerType.TrafficCount)
            {
                bool allowGeoReferenceOnly = false;
                // Traffic count stations are drawn as a center point only.
                LinearReferenceOffsetOption offsetOption = LinearReferenceOffsetOption.None;
                DRAROVEL_ParamsMarker pm = new DRAROVEL_ParamsMarker();
                pm.Color = Color.Gray;
                pm.OutlineStyle = DRAROVEL_PenStyle.Solid;
                pm.OutlinePattern = DRAROVEL_BrushStyle.Solid;
                pm.OutlineColor = Color.Black;
                pm.OutlineWidth = -1;
                pm.Style = DRAROVEL_MarkerStyle.Circle;
                pm.Size = -12;
                mapPtEditConfig = new MapPointEditConfiguration(allowGeoReferenceOnly,
                                                               offsetOption, pm)
                {
                    ShapePresentationReference = LinearReferenceType.GeoReference,
                    Text = "Traffic Count Station Location"
                };
            }
            else if (layer == RoadsoftLayerType.TrafficSignal)
            {
                bool allowGeoReferenceOnly = false;
                // Traffic signals are drawn as a center point only. PlaceAsset also pulls them
                // onto the intersection milepoint when placed within 50 feet of it.
                LinearReferenceOffsetOption offsetOption = LinearReferenceOffsetOption.None;
                DRAROVEL_ParamsMarker pm = new DRAROVEL_ParamsMarker();
                pm.Color = Color.Gray;
                pm.OutlineStyle = DRAROVEL_PenStyle.Solid;
                pm.OutlinePattern = DRAROVEL_BrushStyle.Solid;
                pm.OutlineColor = Color.Black;
                pm.OutlineWidth = -1;
                pm.Style = DRAROVEL_MarkerStyle.Circle;
                pm.Size = -12;
                mapPtEditConfig = new MapPointEditConfiguration(allowGeoReferenceOnly,
                                                               offsetOption, pm)
                {
                    ShapePresentationReference = LinearReferenceType.GeoReference,
                    Text = "Traffic Signal Location"
                };
            }
            else if (layer == RoadsoftLayerType.PointPavementMarking)
            {
                bool allowGeoReferenceOnly = false;
                // Point pavement markings are drawn as a center point only.
                LinearReferenceOffsetOption offsetOption = LinearReferenceOffsetOption.None;
                DRAROVEL_ParamsMarker pm = new DRAROVEL_ParamsMarker();
                pm.Color = Color.Gray;
                pm.OutlineStyle = DRAROVEL_PenStyle.Solid;
                pm.OutlinePattern = DRAROVEL_BrushStyle.Solid;
                pm.OutlineColor = Color.Black;
                pm.OutlineWidth = -1;
                pm.Style = DRAROVEL_MarkerStyle.Circle;
                pm.Size = -12;
                mapPtEditConfig = new MapPointEditConfiguration(allowGeoReferenceOnly,
                   offsetOption, pm)
                {
                    ShapePresentationReference = LinearReferenceType.GeoReference,
                    Text = "Point Pavement Marking Location"
                };
            }
            else
            {
                // Any other layer type ends here, so callers must pass their own configuration for
                // it.
                throw new NotImplementedException($"Editing of '{layer}' isn't (yet) implemented.");
            }
            return mapPtEditConfig;
        }
        #endregion Configuration Builders

        #region Editors
        #region Edit Point

        /// <summary>
        /// Opens the milepoint-editing constructor with the built-in configuration for the layer.
        /// </summary>
        public static MapPointEditData EditPoint(ViewManager viewManager, ReferencedPoint currentLocation, bool isGPSLocated, double longitude, double latitude, RoadsoftLayerType layer)
        {
            MapPointEditConfiguration mapPtEditConfig = BuildLayerSpecificConfigurations(layer);
            return EditPoint(viewManager, currentLocation, isGPSLocated, longitude, latitude, layer, mapPtEditConfig);
        }

        /// <summary>
        /// Point is dropped on current shape
        /// </summary>
        public static MapPointEditData EditPoint(ViewManager viewManager, DRAROVEL_Shape currentShape, RoadsoftLayerType layer,  MapPointEditConfiguration config)
        {
            // Reloads the intersection layer first and gives up with null if that fails.
            if (!CoreUtils.LoadIntersectionLayer(viewManager))
            {
                return null;
            }

            MapPointEditData formReturnObject = null;
            // The shape-based constructor zooms to a buffer around the shape and returns it
            // unchanged on OK if the user never clicks.
            using (MapPointEdit editorForm = new MapPointEdit(viewManager, layer, currentShape, config))
            {
                if (editorForm.ShowDialog(viewManager.HostingForm) != DialogResult.OK)
                {
                    return null;
                }

                formReturnObject = new MapPointEditData(editorForm._GPSLatitude, editorForm._GPSLongitude, editorForm._IsGPSLocated, editorForm._LinearReferenceData, editorForm._NewShape.CreateCopy());
            }

            return formReturnObject;
        }

        /// <summary>
        /// Edits from a stored linear reference plus optional GPS coordinates. Cancel returns null,
        /// and OK returns a fresh MapPointEditData built from the dialog's final state.
        /// </summary>
        public static MapPointEditData EditPoint(ViewManager viewManager, ReferencedPoint currentLocation, bool isGPSLocated, double longitude, double latitude, RoadsoftLayerType layer, MapPointEditConfiguration config)
        {
            if (!CoreUtils.LoadIntersectionLayer(viewManager))
            {
                return null;
            }

            MapPointEditData formReturnObject = null;
            // The constructor rebuilds the road position from currentLocation before the dialog is
            // shown.
            using (MapPointEdit editorForm = new MapPointEdit(viewManager, currentLocation, isGPSLocated, longitude, latitude, layer, config))
            {
                if (editorForm.ShowDialog(viewManager.HostingForm) != DialogResult.OK)
                {
                    return null;
                }

                formReturnObject = new MapPointEditData(editorForm._GPSLatitude, editorForm._GPSLongitude, editorForm._IsGPSLocated, editorForm._LinearReferenceData, editorForm._NewShape.CreateCopy());
            }

            return formReturnObject;
        }
        #endregion
        #endregion
        #region Constructors

        /// <summary>
        /// Base constructor that all three public-facing constructors chain to. It builds the
        /// viewer, copies layers, adds the scratch layers, and leaves every reference control
        /// disabled until a segment is located.
        /// </summary>
        private MapPointEdit(ViewManager viewManager, RoadsoftLayerType layer, MapPointEditConfiguration config)
        {
            InitializeComponent();

            // Swaps in the annotation icon when the host view's active layer is the map annotation
            // layer.
            if (viewManager.CurrentView.ActiveLayer.Name.Equals("TTK_MapAnnotation"))
            {
                this.Icon = Resources.Map_annotation_ico;
            }

            _SelectButton.Image = Resources.cursor;
            _PanButton.Image = Resources.pan_big;
            _ZoomButton.Image = Resources.zoom_fit_big;
            _ZoomExButton.Image = Resources.zoom_extend_big;
            _ZoomInButton.Image = Resources.zoom_in_big;
            _ZoomOutButton.Image = Resources.zoom_out_big;
            _ZoomToFullExtentButton.Image = Resources.Zoom_to_Full_Extent_Big;
            _AddAndContinueButton.Image = Resources.accept;
            _OKButton.Image = Resources.accept;
            _AddByLatLonButton.Image = Resources.zoom_gps_big;
            _Layer = layer;
            _Configuration = config;

            KeyPreview = true;
            KeyDown += new KeyEventHandler(MapPointEdit_KeyDown);

            _ViewManager = viewManager;
            // The dialog's viewer takes the host viewer's coordinate system, so map points and
            // shapes copied between them line up.
            _Viewer.SetCSByWKT(viewManager.Viewer.CS.FullWKT);

            _IntersectionImported = CoreDBUtils.IntersectionLayerHasData();

            _VisibleMapLayers = new MapLayerBindingList<MapLayer>();
            // Host layers are walked in reverse order. Hidden layers and the intersection layer
            // are skipped; SetupIntersectionLayers adds the dialog's own copy of the intersection
            // layer.
            foreach (RSMapLayer mapLayer in _ViewManager.CurrentView.MapLayers.Reverse())
            {
                if (!mapLayer.Visible)
                {
                    continue;
                }

                if (mapLayer.RSLayerType == RoadsoftLayerType.Intersection)
                {
                    continue;
                }

                // Each layer is cloned before being added, so the dialog's viewer gets its own
                // layer object.
                RSMapLayer newLayer = (RSMapLayer)mapLayer.Clone();
                newLayer.AddLayerToViewer(_Viewer);
                _VisibleMapLayers.Add(newLayer);
            }

            bool found = false;
            // Looks for an open form named "MeasureToolForm" so its measured line can be shown as
            // a drawing aid.
            foreach (Form form in System.Windows.Forms.Application.OpenForms)
            {
                if (form.Name.Equals("MeasureToolForm"))
                {
                    found = true;
                    break;
                }
            }

            // Runs only when that form is open and the host scratch layer holds more than one
            // shape inside its selection extent.
            if (found && viewManager.CurrentView.ScratchLayer.GetShapes(viewManager.CurrentView.ScratchLayer.GetSelectionExtent()).Count > 1)
            {
                List<DRAROVEL_Point> vertices = new List<DRAROVEL_Point>();
                List<DRAROVEL_Shape> ret = viewManager.CurrentView.ScratchLayer.GetShapes(viewManager.CurrentView.ScratchLayer.GetSelectionExtent());
                // The list is reversed so vertices gathered from arc shapes can be reused by point
                // shapes that come later. A point shape only gets vertex markers from arcs already
                // seen.
                ret.Reverse();
                foreach (DRAROVEL_Shape shp in ret)
                {
                    if (shp.ShapeType == DRAROVEL_ShapeType.Arc)
                    {
                        //this is the line
                        //draw as is
                        ScratchMapLayer sml = new ScratchMapLayer();
                        // The measured line is redrawn as-is on its own half-transparent layer,
                        // and its vertices are collected.
                        DRAROVEL_Shape shape = sml.DRAROVELLayer.AddShape(shp);
                        for (int i = 0; i < shape.GetNumPoints(); i++)
                        {
                            vertices.Add(shape.GetPoint(0, i));
                        }

                        sml.Transparency = 50;
                        sml.AddLayerToViewer(_Viewer);
                        _VisibleMapLayers.Add(sml);

                        //and with vertices
                        ScratchMapLayer sml2 = new ScratchMapLayer();
                        // A second copy is drawn as a thin yellow line with a dotted black copy on
                        // top.
                        DRAROVEL_Shape shape2 = sml2.DRAROVELLayer.AddShape(shp);
                        shape2.Params.Line.Width = -1;
                        shape2.Params.Line.Color = Color.Yellow;

                        DRAROVEL_Shape shape3 = sml2.DRAROVELLayer.AddShape(shp);
                        shape3.Params.Line.Style = DRAROVEL_PenStyle.Dot;
                        shape3.Params.Line.Width = -1;
                        shape3.Params.Line.Color = Color.Black;
                        sml2.AddLayerToViewer(_Viewer);
                        _VisibleMapLayers.Add(sml2);
                    }
                    else
                    {
                        // A copy of each non-arc shape is moved onto every collected vertex and
                        // drawn as a small green marker.
                        foreach (DRAROVEL_Point pt in vertices)
                        {
                            ScratchMapLayer sml = new ScratchMapLayer();
                            DRAROVEL_Shape shape = sml.DRAROVELLayer.AddShape(shp);
                            shape.SetPosition(pt, (DRAROVEL_LayerVector)sml, 0);
                            shape.Params.Marker.Color = Color.Green;
                            shape.Params.Marker.Size = -7;
                            shape.Params.Marker.Pattern = DRAROVEL_BrushStyle.Solid;
                            sml.AddLayerToViewer(_Viewer);
                            _VisibleMapLayers.Add(sml);
                        }

                        // A copy of the shape at its own position is also drawn.
                        ScratchMapLayer sml2 = new ScratchMapLayer();
                        DRAROVEL_Shape shape2 = sml2.DRAROVELLayer.AddShape(shp);
                        shape2.Params.Marker.Size = -7;
                        shape2.Params.Marker.Pattern = DRAROVEL_BrushStyle.Solid;
                        sml2.AddLayerToViewer(_Viewer);
                        _VisibleMapLayers.Add(sml2);
                    }
                }
            }

            // Layers are added in a fixed order: the hidden framework segment layer, then the
            // original layer, the GPS layer and the scratch layer, then the intersection layers.
            SetupFWSegLayer();
            _OriginalLayer = new ScratchMapLayer();
            _OriginalLayer.AddLayerToViewer(_Viewer);
            _GPSMapLayer = new ScratchMapLayer();
            _GPSMapLayer.AddLayerToViewer(_Viewer);
            _ScratchMapLayer = new ScratchMapLayer();
            _ScratchMapLayer.AddLayerToViewer(_Viewer);

            SetupIntersectionLayers();
            // Sets the snap radii in the scratch layer's units; PlaceAsset relies on them.
            PrepareScratchMapLayer();

            // Checking this button fires _MapSelectionMode_CheckedChanged, which sets the mode to
            // AddAsset.
            _AddAssetRadioButton.Checked = true;

            // Reference controls start disabled because no segment has been located yet.
            ToggleControls(false);

            // The unit button takes its text from the view manager, and only the exact string
            // "Feet" switches input to feet.
            _MilesFeetButton.Text = _ViewManager.ReferenceDistanceUnits;
            if (_ViewManager.ReferenceDistanceUnits == "Feet")
            {
                _IsFeet = true;
            }
            // OK is re-enabled after ToggleControls; _OKButton_Click itself refuses to close
            // without usable data.
            _OKButton.Enabled = true;
        }

        private Action<MapPointEditData> _AddAndContinueCommand;

        /// <summary>
        /// Ctrl+A runs Add &amp; Continue when a callback exists. Geo-only configurations need a
        /// GPS location, and the others need a linear reference.
        /// </summary>
        private void MapPointEdit_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Control && e.KeyCode == Keys.A)
                {
                    bool allowCommand = false;
                    if (AddAndContinueCommand != null)
                    {
                        if (_Configuration.AllowGeoReferenceOnly)
                        {
                            if (this._IsGPSLocated)
                            {
                                allowCommand = true;
                            }
                        }
                        else if (this._LinearReferenceData != null)
                        {
                            allowCommand = true;
                        }

                        if (allowCommand)
                        {
                            AddAndContinue();
                            e.SuppressKeyPress = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is shown to the user rather than passed to the form.
                ex.DisplayException();
            }
        }

        /// <summary>
        /// Place Asset on map
        /// </summary>
        private MapPointEdit(ViewManager viewManager, RoadsoftLayerType layer, Extent extentToZoom, MapPointEditConfiguration config)
            : this(viewManager, layer, config)
        {
            // The requested extent is used only if it is non-empty and strictly smaller than the
            // host view in both width and height. Example: a host at 1000 by 800 and an extent of
            // 200 by 150 zooms in; otherwise the host view's extent is mirrored.
            Extent viewerExtent = _ViewManager.CurrentView.Viewer.VisibleExtent;
            if (extentToZoom != Extent.Empty && extentToZoom.Width < viewerExtent.Width && extentToZoom.Height < viewerExtent.Height)
            {
                _Viewer.VisibleExtent = extentToZoom;
            }
            else
            {
                _Viewer.VisibleExtent = _ViewManager.CurrentView.Viewer.VisibleExtent;
            }

            // _GPSShape is still null here, so the side grid receives an empty selection.
            PopulateCloseShapesPropertyGrid();
        }

        /// <summary>
        /// Point is dropped on current shape
        /// </summary>
        private MapPointEdit(ViewManager viewManager, RoadsoftLayerType layer, DRAROVEL_Shape shape, MapPointEditConfiguration config)
            : this(viewManager, layer, config)
        {
            Extent viewerExtent = _ViewManager.CurrentView.Viewer.VisibleExtent;
            // Zooms to a 140-unit buffer around the existing shape. The shape becomes _NewShape
            // but no linear reference is built, so a click is needed before OK unless the
            // configuration allows a geo-reference only.
            var bufferShape = (DRAROVEL_ShapePolygon)new DRAROVEL_Topology().MakeBuffer(shape, 140);
            _Viewer.VisibleExtent = bufferShape.Extent;
            _EditingExisting = true;
            _NewShape = shape;
            PopulateCloseShapesPropertyGrid();
        }

        /// <summary>
        /// Edit Milepoint
        /// </summary>
        private MapPointEdit(ViewManager viewManager, ReferencedPoint currentLocation, bool isGPSLocated, double longitude, double latitude, RoadsoftLayerType layer, MapPointEditConfiguration config)
            : this(viewManager, layer, config)
        {
            // Without any intersection data the dialog opens with the controls still disabled and
            // no location drawn.
            if (!_IntersectionImported)
            {
                return;
            }

            _EditingExisting = true;

            // The stored side is kept so DrawOffsetShape can re-select it.
            _CurrentSideOfStreet = currentLocation.Side;

            int fwUID = GetFWSegUID(currentLocation.FWSegID);
            // The segment UID comes from the database by segment ID; a missing shape leaves the
            // dialog without a location.
            DRAROVEL_ShapeArc lineShape = (DRAROVEL_ShapeArc)((DRAROVEL_LayerVector)_FWSegLayer.DRAROVELLayer).GetShape(fwUID);
            if (lineShape == null)
            {
                return;
            }

            var topo = new DRAROVEL_Topology();
            // The 40-unit buffer around the segment sets the final zoom extent.
            var bufferShape = (DRAROVEL_ShapePolygon)topo.MakeBuffer(lineShape, 40);

            decimal bmp = Convert.ToDecimal(lineShape.GetField("BMP"));
            decimal emp = Convert.ToDecimal(lineShape.GetField("EMP"));
            // The fraction from PercentOfSegment is multiplied by the shape length to get the
            // distance along it. For example, 0.4 on a 1000-unit shape places the point 400 units
            // in, with zero offset.
            double measure = SharedUtils.PercentOfSegment((double)bmp, (double)emp, (double)currentLocation.Milepoint);

            double snapDistance = measure * lineShape.Length();
            DRAROVEL_Point snapPoint = lineShape.GetPointOnLine(snapDistance, 0);

            _IsGPSLocated = isGPSLocated;

            // For a GPS-located asset the stored coordinates are redrawn as the cross. The snap
            // point is recomputed as the nearest point on the segment, or is the raw GPS point
            // when the configuration does not snap to the road.
            if (_IsGPSLocated)
            {
                var gpsTatukShape = TatukUtils.ShapeFromLatLon(latitude, longitude, _ViewManager.Viewer.CS);
                DRAROVEL_Point gpsPoint = gpsTatukShape.GetFirstPoint();

                DrawGPSShape(gpsPoint);

                snapPoint = new DRAROVEL_Point();
                lineShape.Distance2Part(_GPSShape.GetPoint(0, 0), 0, 0, ref snapPoint);
                if (!_Configuration.SnapShapeToRoad)
                {
                    snapPoint = gpsPoint;
                }
            }
            // This picks the nearest intersection as the reference, which may differ from the one
            // stored with the asset.
            GenerateReferenceInformation(lineShape, snapPoint);

            // If the stored PtID differs, it is restored by finding that intersection among the
            // ones just loaded; if it was not loaded, the nearest one stays.
            if (_LinearReferenceData.PtID != currentLocation.PtID)
            {
                string filterStr = "PtID=" + currentLocation.PtID;
                DRAROVEL_Shape intShape = _IntScratchMapLayer.DRAROVELLayer.FindFirst(_IntScratchMapLayer.DRAROVELLayer.Extent, filterStr);
                if (intShape != null)
                {
                    ChangeIntersection(intShape);
                }
            }

            // The stored location is now fully referenced, so editing controls are enabled.
            ToggleControls(true);

            _Viewer.VisibleExtent = bufferShape.Extent;
            PopulateCloseShapesPropertyGrid();
        }

        #endregion

        #region Overridden events
        private void Form_Load(object sender, EventArgs e)
        {
            try
            {
                // Selection is drawn as a half-transparent outline so the highlighted segment does
                // not hide the asset shapes.
                _Viewer.AutoCenter = false;
                _Viewer.SelectionOutlineOnly = true;
                _Viewer.SelectionWidth = -2;
                _Viewer.SelectionTransparency = 50;

                // The viewer is locked during load and unlocked in Form_Shown.
                _Viewer.Lock();
                _Viewer.Mode = DRAROVEL_ViewerMode.Select; //this allows a framework segment shape to be selected via the viewer
                SetMapModeToolbarButtons();

                // Title becomes "Edit " followed by the configuration text, for example "Edit
                // Culvert Location".
                this.Text = "Edit ";
                this.Text += _Configuration.Text;

                // With no offset options all three side buttons are hidden. Otherwise each button
                // is shown only if its flag is set; for example, driveways with Left|Right hide
                // Center.
                if (!_Configuration.DrawOffsetShape)
                {
                    _LeftRadioButton.Visible = false;
                    _CenterRadioButton.Visible = false;
                    _RightRadioButton.Visible = false;
                }
                else
                {
                    _LeftRadioButton.Visible = (_Configuration.OffsetOptions & LinearReferenceOffsetOption.Left) != 0;
                    _CenterRadioButton.Visible = (_Configuration.OffsetOptions & LinearReferenceOffsetOption.Center) != 0;
                    _RightRadioButton.Visible = (_Configuration.OffsetOptions & LinearReferenceOffsetOption.Right) != 0;
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        //NOTE -> During development this crashed with out of memory exception on set Locked = false
        //NOTE -> Is this a bug with the RENNORIX or environment
        //Exception thrown when Viewer.Lock = false
        //UTSysDisposed.AbstractBuffer.creat
        //An OS pipe operation has failed. The pipe is closed.
        //This happens after a viewer control has been created and disposed of
        //Appears to happen when using late binded assemblies
        private void Form_Shown(object sender, EventArgs e)
        {
            try
            {
                #region Because of above issue
                _Viewer.Unlock();
                // For geo-only configurations editing an existing shape, the shape's centroid is
                // drawn as the GPS cross. That sets the coordinates and _IsGPSLocated, so OK can
                // succeed without a road reference.
                if (_Configuration.AllowGeoReferenceOnly && this._EditingExisting && this._NewShape != null)
                {
                    this.DrawGPSShape(this._NewShape.Centroid());
                }
                #endregion
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _MapSelectionMode_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                RadioButton rd = (RadioButton)sender;
                if (rd.Checked)
                {
                    // The Tag string is parsed into the mode, so each mode button needs a numeric
                    // Tag; a missing Tag throws and is shown by the catch.
                    short modeInt = short.Parse(rd.Tag.ToString());
                    _MapSelectionMode = (MapSelectionMode)modeInt;
                    // The checked button is painted blue and the unchecked one reset, since each
                    // button raises this handler on every change.
                    rd.BackColor = Color.DodgerBlue;
                }
                else
                {
                    rd.BackColor = SystemColors.Control;
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Select, Pan, Zoom and ZoomEx change the viewer mode and resync the toolbar check marks.
        /// Zoom in, zoom out and full extent act at once and leave the mode unchanged.
        /// </summary>
        private void MapToolBar_Button_Click(object sender, EventArgs e)
        {
            try
            {
                if (sender == _SelectButton)
                {
                    _Viewer.Mode = DRAROVEL_ViewerMode.Select;
                    SetMapModeToolbarButtons();
                }
                else if (sender == _PanButton)
                {
                    _Viewer.Mode = DRAROVEL_ViewerMode.Drag;
                    SetMapModeToolbarButtons();
                }
                else if (sender == _ZoomButton)
                {
                    _Viewer.Mode = DRAROVEL_ViewerMode.Zoom;
                    SetMapModeToolbarButtons();
                }
                else if (sender == _ZoomExButton)
                {
                    _Viewer.Mode = DRAROVEL_ViewerMode.ZoomEx;
                    SetMapModeToolbarButtons();
                }
                else if (sender == _ZoomOutButton)
                {
                    ZoomOut();
                }
                else if (sender == _ZoomToFullExtentButton)
                {
                    ZoomtoFullExtent();
                }
                else if (sender == _ZoomInButton)
                {
                    ZoomIn();
                }
                else
                {
                    throw new NotImplementedException("Unknown map-mode button has been pressed.");
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        #endregion

        #region Validation
        private void _MilepointTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only control keys, digits and '.' reach the box, so typed milepoints are unsigned
            // decimals.
            if (!(char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar) || e.KeyChar == '.'))
            {
                e.Handled = true;
                return;
            }
            // When text is selected the keystroke may replace it, so the duplicate-dot check is
            // skipped.
            if (((TextBox)sender).SelectionLength > 0)
            {
                return;
            }
            if (e.KeyChar == '.' && (sender as TextBox).Text.IndexOf('.') > -1)
            {
                e.Handled = true;
                return;
            }
        }

        private void _MilepointTextBox_Validating(object sender, CancelEventArgs e)
        {
            // if the GPS is searching for a point, don't validate, because this is also when it changes _MilepointTextBox.Text, and _MilepointTextBox_TextChanged triggers validation, I guess
            if (!_MilepointTextBox.Enabled)
            {
                return;
            }
            decimal milepoint;
            // Text that fails to parse becomes 0, which is then rejected unless 0 lies inside the
            // route's range.
            decimal.TryParse(_MilepointTextBox.Text, out milepoint);

            // Bounds are inclusive and span every segment of the route, not just the current one.
            // A rejected value keeps focus in the box.
            if (milepoint > _MaxMP || milepoint < _MinMP)
            {
                MessageBox.Show(this, "Milepoint must be between " + _MinMP.ToString() + " and " + _MaxMP.ToString(), "Invalid milepoint");
                e.Cancel = true;
                return;
            }

            ResetLocationByMilepointChange(milepoint);
        }

        /// <summary>
        /// Switches between feet and miles, rewrites the reference distance in the new unit, and
        /// saves the unit in the view manager so later dialogs open with it.
        /// </summary>
        private void _MilesFeetButton_Click(object sender, EventArgs e)
        {
            if (_IsFeet)
            {
                _MilesFeetButton.Text = "Miles";
                _IsFeet = false;
                _ReferenceDistanceTextBox.Text = _LinearReferenceData.ReferenceMiles.ToSafeString();
                _ViewManager.ReferenceDistanceUnits = "Miles";
                return;
            }
            _MilesFeetButton.Text = "Feet";
            _IsFeet = true;
            _ReferenceDistanceTextBox.Text = _LinearReferenceData.ReferencedFeet.ToSafeString();
            _ViewManager.ReferenceDistanceUnits = "Feet";
        }

        private void _ReferenceDistanceTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Reference distance may be negative, so '-' is allowed along with digits and '.'.
            if (!(char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar) || e.KeyChar == '.' || e.KeyChar == '-'))
            {
                e.Handled = true;
                return;
            }
            // Feet are whole numbers, so '.' is refused in feet mode.
            if (_IsFeet && e.KeyChar == '.')
            {
                e.Handled = true;
                return;
            }
            if (((TextBox)sender).SelectionLength > 0)
            {
                return;
            }
            if (e.KeyChar == '.' && (sender as TextBox).Text.IndexOf('.') > -1)
            {
                e.Handled = true;
                return;
            }
            if (e.KeyChar == '-' && (sender as TextBox).Text.IndexOf('-') > -1)
            {
                e.Handled = true;
                return;
            }
        }

        private void _ReferenceDistanceTextBox_Validating(object sender, CancelEventArgs e)
        {
            // if the GPS is searching for a point, don't validate, because this is also when it changes _MilepointTextBox.Text, and _MilepointTextBox_TextChanged triggers validation, I guess
            if (!_ReferenceDistanceTextBox.Enabled)
            {
                return;
            }
            decimal refDist = new decimal(-999);
            int refDistInt = -10000000;
            if (_IsFeet)
            {
                // Feet input is read as an integer and converted to miles, and miles input is read
                // as a decimal. Either way a failed parse yields 0.
                int.TryParse(_ReferenceDistanceTextBox.Text, out refDistInt);
                refDist = VELVATEC.Roadsoft.Shared.Length.SharedUtilsPCL.Convert.Feet.ToMiles(refDistInt);
            }
            else
            {
                decimal.TryParse(_ReferenceDistanceTextBox.Text, out refDist);
            }

            // The allowed range is the route range shifted by the intersection milepoint. Example:
            // route 0.000 to 5.000 with the intersection at 1.200 allows -1.200 to 3.800 miles.
            decimal minMP = _MinMP - _IntersectionMP;
            decimal maxMP = _MaxMP - _IntersectionMP;
            int minMPFeet = VELVATEC.Roadsoft.Shared.Length.SharedUtilsPCL.Convert.Miles.ToFeet(minMP);
            int maxMPFeet = VELVATEC.Roadsoft.Shared.Length.SharedUtilsPCL.Convert.Miles.ToFeet(maxMP);

            if (_IsFeet)
            {
                if (refDistInt > maxMPFeet || refDistInt < minMPFeet)
                {
                    MessageBox.Show(
                        this,
                        "Reference Distance must be between " + minMPFeet + " and " + maxMPFeet,
                        "Invalid reference distance"
                        );
                    // On a bad value the box is restored from the current reference data and focus
                    // stays in the box.
                    _ReferenceDistanceTextBox.Text = _LinearReferenceData.ReferencedFeet.ToSafeString();
                    e.Cancel = true;
                    return;
                }
            }
            else
            {
                if (refDist > maxMP || refDist < minMP)
                {
                    MessageBox.Show(
                        this,
                        "Reference Distance must be between " + minMP + " and " + maxMP,
                        "Invalid reference distance"
                        );
                    _ReferenceDistanceTextBox.Text = _LinearReferenceData.ReferenceMiles.ToSafeString();
                    e.Cancel = true;
                    return;
                }
            }

            // Converts back to an absolute milepoint: intersection 1.200 plus distance 0.350 moves
            // the asset to 1.550.
            decimal milepoint = _IntersectionMP + refDist;
            ResetLocationByMilepointChange(milepoint);
        }

        #endregion

        #region Map Events
        private void _Viewer_MouseDown(object sender, MouseEventArgs e)
        {
            // A middle-button press switches to drag mode for that button and keeps the previous
            // mode for _Viewer_MouseUp to restore.
            if (e.Button == MouseButtons.Middle)
            {
                _PrevMode = _Viewer.Mode;
                _Viewer.Mode = DRAROVEL_ViewerMode.Drag;
                _Viewer.ModeMouseButton = System.Windows.Forms.MouseButtons.Middle;
            }
            else if (e.Button == MouseButtons.Left)
            {
                // Left clicks place or change the reference only in Select mode; in the other
                // modes the viewer handles the click itself.
                if (_Viewer.Mode != DRAROVEL_ViewerMode.Select)
                {
                    return;
                }

                try
                {
                    DRAROVEL_Point mapPoint = _Viewer.ScreenToMap(DRAROVEL_Utils.Point(e.X, e.Y));
                    switch (this._MapSelectionMode)
                    {
                        case MapSelectionMode.AddAsset:
                            PlaceAsset(mapPoint);
                            break;
                        case MapSelectionMode.ChangePR:
                            ChangePR(mapPoint);
                            break;
                        case MapSelectionMode.ChangeIntersection:
                            ChangeIntersection(mapPoint);
                            break;
                    }
                    // Redraws after the chosen action so new scratch shapes appear at once.
                    _Viewer.Update();
                }
                catch (Exception ex)
                {
                    ex.DisplayException(this);
                }
            }
        }

        private void _Viewer_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Middle)
                {
                    // Restores the mode saved on middle-button down and returns mode handling to
                    // the left button.
                    _Viewer.Mode = _PrevMode;
                    _Viewer.ModeMouseButton = System.Windows.Forms.MouseButtons.Left;
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _Viewer_MouseWheel(object sender, MouseEventArgs e)
        {
            try
            {
                if (!_Viewer.IsEmpty)
                {
                    // The factors 0.8 and 1.25 are reciprocals, so one notch in and one notch out
                    // return to the same scale.
                    double zoom = e.Delta < 0 ? .8 : 1.25;
                    _Viewer.ZoomBy(zoom, e.X, e.Y);
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _SmartPropertyGrid_HyperLinkPropertyClicked(object sender, VisualHint.SmartPropertyGrid.PropertyHyperLinkClickedEventArgs e)
        {
            // Builds "DisplayName = value" lines from the properties after the clicked one that
            // share its Id and copies them to the clipboard. A null property forces the loop to
            // end.
            StringBuilder sb = new StringBuilder();

            VisualHint.SmartPropertyGrid.PropertyEnumerator enumerator = e.PropertyEnum;
            int propID = enumerator.Property.Id;
            enumerator.MoveNext();
            int newPropId = enumerator.Property.Id;

            while (propID == newPropId)
            {
                sb.Append(enumerator.Property.DisplayName.ToSafeString() + " = " + enumerator.Property.Value.DisplayString + Environment.NewLine);
                enumerator.MoveNext();
                if (enumerator.Property == null)
                {
                    propID = -1;
                    newPropId = 0;
                }
                else
                {
                    propID = enumerator.Property.Id;
                }
            }

            Clipboard.SetText(sb.ToString());
        }
        #endregion Map Events

        #region Checkbox/Radio button events
        private void _OffsetSideRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton button = (RadioButton)sender;
            // Only the button that became checked acts; any button other than Left or Right means
            // Center.
            SideOfStreetOffset side = SideOfStreetOffset.Left;
            if (!button.Checked)
            {
                return;
            }
            if (button == _LeftRadioButton)
            {
                side = SideOfStreetOffset.Left;
            }
            else if (button == _RightRadioButton)
            {
                side = SideOfStreetOffset.Right;
            }
            else
            {
                side = SideOfStreetOffset.Center;
            }

            ToggleOffsetSide(side);
            // Choosing a side always leaves OK enabled.
            _OKButton.Enabled = true;
        }

        private void _OKButton_Click(object sender, EventArgs e)
        {
            // if user uncorrectly moves point that is dropped based on lat/long such that it can no longer be linear referenced
            // then there will be no sensible way to allow user to continue, so they are forced to re-enter the point
            // (the assumption being that this hardly ever happens, and will only happen if the user incorrectly uses the form to add an out-of-bounds point)
            if (_LinearReferenceData != null || (_Configuration.AllowGeoReferenceOnly && _IsGPSLocated))
            {
                this.DialogResult = DialogResult.OK;
                return;
            }
        }
        #endregion

        #region Helpers
        private void ChangeIntersection(DRAROVEL_Point mapPoint)
        {
            // The 5-unit tolerance is divided by the zoom, so a click hits within about the same
            // screen distance at any scale; for example, zoom 0.5 gives 10 map units.
            double tolerance = 5 / _Viewer.Zoom;
            double dist = 0;
            int side = -1;
            DRAROVEL_Point rotation = new DRAROVEL_Point(double.NaN, double.NaN);
            DRAROVEL_Shape intShape = _IntScratchMapLayer.DRAROVELLayer.LocateEx(mapPoint, tolerance, -1, ref dist, ref side, ref rotation);

            if (intShape == null)
            {
                return;
            }
            // Clicking the intersection already in use changes nothing.
            if (intShape.Uid == _IntersectionUID)
            {
                return;
            }
            ChangeIntersection(intShape);
        }

        private void ChangeIntersection(DRAROVEL_Shape intShape)
        {
            // The previous reference marker is restyled as a green box before the new one is set.
            DRAROVEL_Shape oldIntShape = _IntScratchMapLayer.DRAROVELLayer.GetShape(_IntersectionUID);
            oldIntShape.Params.Marker.Style = DRAROVEL_MarkerStyle.Box;
            oldIntShape.Params.Marker.Size = -6;
            oldIntShape.Params.Marker.Color = System.Drawing.Color.Green;
            string ptid = intShape.GetField("PtID").ToString();
            decimal refMP = Convert.ToDecimal(intShape.GetField("RefMP"));
            string name = Convert.ToString(intShape.GetField("Name"));
            _LinearReferenceData.PtID = ptid;
            // Only the reference distance changes, not the milepoint. Example: milepoint 1.550
            // against a new intersection at 1.200 gives 0.350 miles.
            this._LinearReferenceData.ReferenceMiles = decimal.Round(this._LinearReferenceData.Milepoint - refMP, 3);
            if (_IsFeet)
            {
                this._ReferenceDistanceTextBox.Text = this._LinearReferenceData.ReferencedFeet.ToSafeString();
            }
            else
            {
                this._ReferenceDistanceTextBox.Text = this._LinearReferenceData.ReferenceMiles.ToSafeString();
            }
            intShape.Params.Marker.Style = DRAROVEL_MarkerStyle.DiagCross;
            intShape.Params.Marker.Size = -15;
            intShape.Params.Marker.Color = System.Drawing.Color.Red;
            // The scratch-layer UID is stored so the next change can find and restyle this marker.
            _IntersectionUID = (int)intShape.Uid;
            _IntersectionMP = refMP;
        }

        private void ChangePR(DRAROVEL_Point mapPoint)
        {
            // Uses the same zoom-scaled tolerance as ChangeIntersection to find the framework
            // segment under the click.
            double tolerance = 5 / _Viewer.Zoom;
            double dist = 0;
            int side = -1;
            DRAROVEL_Point rotation = new DRAROVEL_Point(double.NaN, double.NaN);
            DRAROVEL_Shape fwsegShape = ((DRAROVEL_LayerVector)_FWSegLayer.DRAROVELLayer).LocateEx(mapPoint, tolerance, -1, ref dist, ref side, ref rotation);

            if (fwsegShape == null)
            {
                return;
            }

            DRAROVEL_Point drivewayPoint = new DRAROVEL_Point();
            DRAROVEL_Point sourcePoint = new DRAROVEL_Point();
            // The point snapped onto the new segment is the GPS cross if present, else the center
            // point, else the start of the left offset line, which is its centerline end.
            if (_IsGPSLocated)
            {
                sourcePoint = _GPSShape.GetPoint(0, 0);
            }
            else if (_CenterShapePoint != null)
            {
                sourcePoint = _CenterShapePoint.GetPoint(0, 0);
            }
            else
            {
                sourcePoint = _LeftLine.GetPoint(0, 0);
            }

            fwsegShape.Distance2Part(sourcePoint, 0, 0, ref drivewayPoint);
            // When the configuration does not snap to the road, the source point itself is
            // referenced against the new segment.
            if (!_Configuration.SnapShapeToRoad)
            {
                drivewayPoint = sourcePoint;
            }

            GenerateReferenceInformation(fwsegShape, drivewayPoint);
        }

        private void DrawCenterShape(DRAROVEL_Point point)
        {
            // Creates a new point shape in the scratch layer each call; the previous one was
            // removed by the RevertAll in GenerateReferenceInformation.
            _CenterShapePoint = (DRAROVEL_ShapePoint)_ScratchMapLayer.DRAROVELLayer.CreateShape(DRAROVEL_ShapeType.Point);
            _CenterShapePoint.AddPart();
            _CenterShapePoint.AddPoint(point);
            SetMarkerParams(_CenterShapePoint);
            this._NewShape = _CenterShapePoint;
            _LinearReferenceData.Side = SideOfStreetOffset.Center;
            // When editing, the first center point drawn is copied as the original location; later
            // calls leave it alone.
            if (this._EditingExisting)
            {
                DrawOriginalShape(_CenterShapePoint);
            }
        }

        private void DrawGPSShape(DRAROVEL_Point point)
        {
            // The GPS layer is emptied first so there is only ever one cross.
            _GPSMapLayer.DRAROVELLayer.RevertAll();
            _GPSShape = (DRAROVEL_ShapePoint)_GPSMapLayer.DRAROVELLayer.CreateShape(DRAROVEL_ShapeType.Point);
            _GPSShape.AddPart();
            _GPSShape.AddPoint(point);
            _GPSShape.Params.Marker.Style = DRAROVEL_MarkerStyle.Cross;
            _GPSShape.Params.Marker.Size = -20;
            _GPSShape.Params.Marker.OutlineWidth = -1;
            _GPSShape.Params.Marker.OutlineColor = System.Drawing.Color.Black;
            _GPSShape.Params.Marker.OutlineStyle = DRAROVEL_PenStyle.Solid;
            _GPSShape.Params.Marker.OutlinePattern = DRAROVEL_BrushStyle.Solid;
            _GPSShape.Params.Marker.Color = System.Drawing.Color.CadetBlue;

            // Converts the map point to WGS coordinates in radians and multiplies by degrees per
            // radian to store latitude and longitude in degrees. It also marks the asset as
            // GPS-located.
            DRAROVEL_Point gpsPoint = _ViewManager.Viewer.CS.ToWGS(point);
            double rho = 57.29577951308232;
            _GPSLongitude = gpsPoint.X * rho;
            _GPSLatitude = gpsPoint.Y * rho;
            _IsGPSLocated = true;
        }

        private void DrawOffsetShape(DRAROVEL_Point centerPoint, DRAROVEL_Shape fwsegShape, bool manuallyClicked)
        {
            // The offset is applied perpendicular to the segment in map units, negative for the
            // left side and positive for the right, at the snap point's distance along the line.
            double offset = _Configuration.Offset;

            double measure = 0;
            int part, index;
            part = index = 0;

            double distOnLine = ((DRAROVEL_ShapeArc)fwsegShape).GetDistanceOnLine(centerPoint, ref part, ref index, ref measure);
            DRAROVEL_Point leftPoint = ((DRAROVEL_ShapeArc)fwsegShape).GetPointOnLine(distOnLine, -offset);
            DRAROVEL_Point rightPoint = ((DRAROVEL_ShapeArc)fwsegShape).GetPointOnLine(distOnLine, offset);

            // Both side lines, and for marker configurations the three point shapes, are created
            // before any side button is checked. The side handler hides and shows them and sets
            // _NewShape from them.
            _LeftLine = (DRAROVEL_ShapeArc)_ScratchMapLayer.DRAROVELLayer.CreateShape(DRAROVEL_ShapeType.Arc);
            _RightLine = (DRAROVEL_ShapeArc)_ScratchMapLayer.DRAROVELLayer.CreateShape(DRAROVEL_ShapeType.Arc);

            if (!_Configuration.IsLine)
            {
                _LeftShapePoint = (DRAROVEL_ShapePoint)_ScratchMapLayer.DRAROVELLayer.CreateShape(DRAROVEL_ShapeType.Point);
                _RightShapePoint = (DRAROVEL_ShapePoint)_ScratchMapLayer.DRAROVELLayer.CreateShape(DRAROVEL_ShapeType.Point);
                _CenterShapePoint = (DRAROVEL_ShapePoint)_ScratchMapLayer.DRAROVELLayer.CreateShape(DRAROVEL_ShapeType.Point);
            }

            // For a new placement the side closer to the GPS cross is chosen. Unchecking first
            // makes sure CheckedChanged fires even if that button was already checked.
            if (!_EditingExisting)
            {
                //set the side of the offset to the closest side to the click point
                DRAROVEL_Point point = _GPSShape.GetPoint(0, 0);
                double leftDist = DRAROVEL_Utils.GisPoint2Point(leftPoint, point);
                double rightDist = DRAROVEL_Utils.GisPoint2Point(rightPoint, point);
                if (rightDist < leftDist)
                {
                    _RightRadioButton.Checked = false; //b/c it may already be true
                    _RightRadioButton.Checked = true;
                }
                else
                {
                    _LeftRadioButton.Checked = false;
                    _LeftRadioButton.Checked = true;
                }
            }

            if (_Configuration.IsLine)
            {
                bool enableOffset = true;
                // a gps located shape at the beginning of the pr, or past its end,
                // is drawn from the centerpoint to an end point and no offset options are shown
                if (_IsGPSLocated)
                {
                    // At the route's start (milepoint equals BMP) the line cannot extend
                    // backwards. At the end (milepoint equals EMP) IsOutsidePR checks whether the
                    // GPS point lies beyond the route.
                    bool isAtEnd = this._LinearReferenceData.Milepoint == this._LinearReferenceData.BMP;
                    if (!isAtEnd && this._LinearReferenceData.Milepoint == this._LinearReferenceData.EMP)
                    {
                        DRAROVEL_Point line = centerPoint;
                        DRAROVEL_Point pointInLine = _CurrentSideOfStreet == SideOfStreetOffset.Left ? leftPoint : rightPoint;
                        DRAROVEL_Point test = _GPSShape.GetPoint(0, 0);
                        isAtEnd = DrivewayShapeUtils.IsOutsidePR(line, pointInLine, test);
                    }

                    // In either end case both side lines run from the center to one computed end
                    // point, and the side buttons are hidden.
                    if (isAtEnd)
                    {
                        var linepoint = DrivewayShapeUtils.CreateEndPoint(centerPoint, this._GPSShape.GetPoint(0, 0));
                        leftPoint = linepoint;
                        rightPoint = leftPoint;
                        enableOffset = false;
                    }
                }

                //offset options being shown for lines is based on the existance of us not having BMP/EMP
                _LeftRadioButton.Visible = enableOffset;
                _RightRadioButton.Visible = enableOffset;
            }

            // Each side line runs from the centerline point to its offset point.
            _LeftLine.AddPart();
            _LeftLine.AddPoint(centerPoint);
            _LeftLine.AddPoint(leftPoint);
            _LeftLine.Params.Line.Width = -4;
            _LeftLine.Params.Line.Color = System.Drawing.Color.Red;
            _LeftLine.Params.Line.OutlineColor = System.Drawing.Color.Black;
            _LeftLine.Params.Line.OutlineWidth = -1;

            _RightLine.AddPart();
            _RightLine.AddPoint(centerPoint);
            _RightLine.AddPoint(rightPoint);
            _RightLine.Params.Line.Width = -4;
            _RightLine.Params.Line.Color = System.Drawing.Color.Red;
            _RightLine.Params.Line.OutlineColor = System.Drawing.Color.Black;
            _RightLine.Params.Line.OutlineWidth = -1;

            // Marker configurations also get point markers at the left, right and center
            // positions.
            if (!_Configuration.IsLine)
            {
                _LeftShapePoint.AddPart();
                _LeftShapePoint.AddPoint(leftPoint);
                SetMarkerParams(_LeftShapePoint);

                _RightShapePoint.AddPart();
                _RightShapePoint.AddPoint(rightPoint);
                SetMarkerParams(_RightShapePoint);

                _CenterShapePoint.AddPart();
                _CenterShapePoint.AddPoint(centerPoint);
                SetMarkerParams(_CenterShapePoint);
            }

            // When editing, the stored side is re-selected and its shape becomes the original
            // marker. Unchecking first forces CheckedChanged so visibility and _NewShape are
            // updated.
            if (_EditingExisting)
            {
                switch (this._CurrentSideOfStreet)
                {
                    case SideOfStreetOffset.Left:
                        _LeftRadioButton.Checked = false; //if it is already true then it won't fire CheckedChanged
                        _LeftRadioButton.Checked = true;
                        if (!_Configuration.IsLine)
                            DrawOriginalShape(_LeftShapePoint);
                        else
                            DrawOriginalShape(_LeftLine);
                        break;

                    case SideOfStreetOffset.Center:
                        _CenterRadioButton.Checked = false;
                        _CenterRadioButton.Checked = true;
                        DrawOriginalShape(_CenterShapePoint);
                        break;

                    case SideOfStreetOffset.Right:
                        _RightRadioButton.Checked = false;
                        _RightRadioButton.Checked = true;
                        if (!_Configuration.IsLine)
                            DrawOriginalShape(_RightShapePoint);
                        else
                            DrawOriginalShape(_RightLine);
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Candidate markers are always red and take their outline, style, size and symbol from the
        /// configuration's marker settings, which exist only for marker configurations.
        /// </summary>
        private void SetMarkerParams(DRAROVEL_Shape shape)
        {
            shape.Params.Marker.Color = System.Drawing.Color.Red;
            shape.Params.Marker.OutlineStyle = _Configuration.ParamsMarker.OutlineStyle;
            shape.Params.Marker.OutlinePattern = _Configuration.ParamsMarker.OutlinePattern;
            shape.Params.Marker.OutlineColor = _Configuration.ParamsMarker.OutlineColor;
            shape.Params.Marker.OutlineWidth = _Configuration.ParamsMarker.OutlineWidth;
            shape.Params.Marker.Style = _Configuration.ParamsMarker.Style;
            shape.Params.Marker.Size = _Configuration.ParamsMarker.Size;
            shape.Params.Marker.Symbol = _Configuration.ParamsMarker.Symbol;
        }

        private void DrawOriginalShape(DRAROVEL_Shape shape)
        {
            // Only the first call during an edit draws anything, so later relocations do not move
            // the original marker.
            if (_OriginalShapeDrawn)
            {
                return;
            }
            // The shape is added as a copy in the original layer and styled with the configuration
            // colors, gray for the built-in ones, to set it apart from the red candidate.
            shape = _OriginalLayer.DRAROVELLayer.AddShape(shape);
            _OriginalShapeDrawn = true;

            if (_Configuration.IsLine)
            {
                shape.Params.Line.Width = _Configuration.ParamsLine.Width;
                shape.Params.Line.Color = _Configuration.ParamsLine.Color;
                shape.Params.Line.OutlineStyle = _Configuration.ParamsLine.OutlineStyle;
                shape.Params.Line.OutlinePattern = _Configuration.ParamsLine.OutlinePattern;
                shape.Params.Line.OutlineColor = _Configuration.ParamsLine.OutlineColor;
                shape.Params.Line.OutlineWidth = _Configuration.ParamsLine.OutlineWidth;
            }
            else
            {
                SetMarkerParams(shape);
                shape.Params.Marker.Color = _Configuration.ParamsMarker.Color;
            }
        }

        private void GenerateIntersectionData()
        {
            string ptID;
            decimal refMP;
            String name;
            int uid, i = 0;

            // Clears the intersection scratch layer and re-adds its three fields before copying
            // the intersections near the current milepoint.
            _IntScratchMapLayer.DRAROVELLayer.RevertAll();
            _IntScratchMapLayer.DRAROVELLayer.AddField("PtID", DRAROVEL_FieldType.String, 40, 0);
            _IntScratchMapLayer.DRAROVELLayer.AddField("RefMP", DRAROVEL_FieldType.Float, 15, 3);
            _IntScratchMapLayer.DRAROVELLayer.AddField("Name", DRAROVEL_FieldType.String, 255, 0);

            DataTable intersections = GetIntersections(_LinearReferenceData.PR.PRNo, _LinearReferenceData.Milepoint);

            if (intersections.Rows.Count <= 0)
            {
                intersections = GetIntersections(_LinearReferenceData.PR.PRNo, _LinearReferenceData.Milepoint, true);
            }

            foreach (DataRow row in intersections.Rows)
            {
                ptID = row["PtID"].ToString();
                refMP = (decimal)row["RefMP"];
                name = row["Name"].ToSafeString();
                uid = (int)row["UID"];

                // Row 0 is the nearest intersection. It sets PtID, the reference distance, the
                // rounded milepoint and both text boxes. Example: milepoint 1.550 with
                // intersections at 1.500 and 1.800 picks 1.500 and a distance of 0.050.
                if (i == 0)
                {
                    #region Set the intersection data
                    _LinearReferenceData.PtID = ptID;
                    _LinearReferenceData.ReferenceMiles = decimal.Round(_LinearReferenceData.Milepoint - refMP, 3);
                    _LinearReferenceData.Milepoint = decimal.Round(_LinearReferenceData.Milepoint, 3);
                    _MilepointTextBox.Text = _LinearReferenceData.Milepoint.ToSafeString();
                    if (_IsFeet)
                    {
                        _ReferenceDistanceTextBox.Text = _LinearReferenceData.ReferencedFeet.ToSafeString();
                    }
                    else
                    {
                        _ReferenceDistanceTextBox.Text = _LinearReferenceData.ReferenceMiles.ToSafeString();
                    }
                    _IntersectionMP = refMP;
                    #endregion
                }

                // Rows from the fallback query carry UID -1 and have no geometry, so they are
                // skipped on the map but can still be the reference in row 0.
                if (uid > -1)
                {
                    DRAROVEL_Shape intShape = ((DRAROVEL_LayerVector)_IntLayer.DRAROVELLayer).GetShape(uid);
                    DRAROVEL_Shape newShape = _IntScratchMapLayer.DRAROVELLayer.AddShape(intShape);

                    newShape.SetField("PtID", ptID);
                    newShape.SetField("RefMP", refMP);
                    newShape.SetField("Name", name);

                    // The nearest intersection is marked in red, and its scratch-layer UID is kept
                    // for ChangeIntersection.
                    if (i == 0)
                    {
                        newShape.Params.Marker.Style = DRAROVEL_MarkerStyle.DiagCross;
                        newShape.Params.Marker.Size = -15;
                        newShape.Params.Marker.Color = System.Drawing.Color.Red;
                        _IntersectionUID = (int)newShape.Uid;
                    }
                    else
                    {
                        newShape.Params.Marker.Style = DRAROVEL_MarkerStyle.Box;
                        newShape.Params.Marker.Size = -6;
                        newShape.Params.Marker.Color = System.Drawing.Color.Green;
                    }
                    newShape.Params.Marker.OutlineStyle = DRAROVEL_PenStyle.Solid;
                    newShape.Params.Marker.OutlinePattern = DRAROVEL_BrushStyle.Solid;
                    newShape.Params.Marker.OutlineColor = System.Drawing.Color.Black;
                    newShape.Params.Marker.OutlineWidth = -1;
                }
                i++;
            }
        }

        /// <summary>
        /// The normal path also picks the nearest intersection again.
        /// </summary>
        private void GenerateReferenceInformation(DRAROVEL_Shape fwShape, DRAROVEL_Point snapPoint)
        {
            GenerateReferenceInformation(fwShape, snapPoint, true);
        }

        private void GenerateReferenceInformation(DRAROVEL_Shape fwShape, DRAROVEL_Point snapPoint, bool resetIntersections)
        {
            if (fwShape == null)
            {
                throw new ArgumentNullException("shape", "Parameter 'shape' can not be null.");
            }

            // Reads the segment's ID, route and milepoint range from the shape's fields, then
            // derives the milepoint by the same proportion used in ApplyLinearReference.
            int fwsegUID = Convert.ToInt32(fwShape.GetField("ID"));
            int prno = Convert.ToInt32(fwShape.GetField("PRNo"));
            decimal bmp = Convert.ToDecimal(fwShape.GetField("BMP"));
            decimal emp = Convert.ToDecimal(fwShape.GetField("EMP"));
            decimal measure = emp - bmp;

            DRAROVEL_ShapeArc lineShape = (DRAROVEL_ShapeArc)fwShape;
            int part, index;
            part = index = 0;

            double dist = 0;
            double distOnLine = lineShape.GetDistanceOnLine(snapPoint, ref part, ref index, ref dist);

            double relativePosition = distOnLine / fwShape.Length();
            decimal milepoint = bmp + (decimal)relativePosition * measure;
            milepoint = decimal.Round(milepoint, 3);

            // The bounds start at this segment, and GetPRShapes then widens them to the whole
            // route.
            _MinMP = bmp;
            _MaxMP = emp;

            // Clearing the scratch layer also removes the previous center or offset shapes, so
            // they are redrawn below.
            _ScratchMapLayer.DRAROVELLayer.RevertAll();
            DRAROVEL_Shape cloneShape = _ScratchMapLayer.DRAROVELLayer.AddShape(fwShape);
            cloneShape.Params.Line.Style = DRAROVEL_PenStyle.Solid;
            cloneShape.Params.Line.Width = -4;
            cloneShape.Params.Line.Color = Color.Orange;

            // id, prno, ptId, refMP, milepoint, fwseg ids, bmp, emp
            _LinearReferenceData = new ReferencedPoint((int)fwShape.Uid, prno, ReferencedPoint.NULL_PTID, 0, milepoint, fwsegUID, fwsegUID, bmp, emp);
            // Runs after the ReferencedPoint is built because it reads the route number from it.
            GetPRShapes();
            // When false, PtID stays NULL_PTID and the reference distance stays 0, so the caller
            // must restore them, as ResetLocationByMilepointChange does.
            if (resetIntersections)
            {
                GenerateIntersectionData();
            }

            if (!_Configuration.DrawOffsetShape)
            {
                DrawCenterShape(snapPoint);
            }
            else
            {
                // Offset shapes are measured against the orange scratch copy of the segment. When
                // the configuration does not snap, the GPS cross itself is the result and no
                // offset shapes are drawn.
                if (_Configuration.SnapShapeToRoad)
                {
                    DrawOffsetShape(snapPoint, cloneShape, true);
                }
                else
                {
                    _NewShape = _GPSShape;
                }
            }
        }
        #endregion

        #region Data Source
        private static DataTable GetIntersections(int prno, decimal mp, bool withoutShapes = false)
        {
            // Returns every intersection on the route with one of the listed point types, nearest
            // first by absolute milepoint difference. The inner joins drop intersections that have
            // no feature row.
            string sql = @"SELECT f.PtID, f.MP as RefMP, i.Name, fea.UID, f.ptType, f.GS
                        FROM dbo.FW_Intersection f
                           INNER JOIN dbo.Intersection i ON i.ID=f.ID
                           INNER JOIN RSuser.TTK_Intersection_FEA fea ON fea.ID=i.ID
                        WHERE f.PRNo=@PRNo AND f.ptType IN (1,9)
                        ORDER BY Abs(@MP-f.MP)";
            // The fallback reads only FW_Intersection, so it can return rows the joined query
            // dropped, with UID -1 and the name from that table.
            if(withoutShapes)
            {
                sql = @"SELECT f.PtID, f.MP as RefMP, f.Name, -1 as UID, f.ptType, f.GS
                        FROM dbo.FW_Intersection f
                        WHERE f.PRNo=@PRNo AND f.ptType IN (1,9)
                        ORDER BY Abs(@MP-f.MP)";
            }

            // Parameters are passed as alternating name and value entries.
            return DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, new object[] { "@PRNo", prno, "@MP", mp });
        }

        /// <summary>
        /// Same nearest-first query with the same fallback, mapped to Intersection objects. The
        /// unboxing casts require PtID's neighbors RefMP, ptType and GS to come back as decimal,
        /// byte and byte.
        /// </summary>
        public static IEnumerable<Intersection> GetIntersections(PR prno, double mp)
        {
            var intersections = GetIntersections((int)prno, (decimal)mp);

            if (intersections.Rows.Count <= 0)
            {
                intersections = GetIntersections((int)prno, (decimal)mp, true);
            }

            List<Intersection> result = new List<Intersection>();
            foreach (DataRow row in intersections.Rows)
            {
                string ptID = row["PtID"].ToString();
                decimal refMP = (decimal)row["RefMP"];
                string name = row["Name"].ToSafeString();
                byte pttype = (byte)row["ptType"];
                byte gs = (byte)row["GS"];
                Intersection intersection = new Intersection()
                {
                    PRNo = (int)prno,
                    PtID = ptID,
                    PtType = pttype,
                    GS = gs,
                    MP = refMP,
                    Name = name
                };
                result.Add(intersection);
            }

            return result;
        }

        private int GetFWSegUID(int prno, decimal mp)
        {
            // Picks the segment whose range contains the milepoint, preferring the lowest BMP.
            // Example: 1.700 with segments 1.200–1.700 and 1.700–2.300 picks the first.
            string sql = @"SELECT top 1 fea.UID
                        FROM RSuser.TTK_FWSeg_FEA fea 
                        WHERE fea.PRNo=@PRNo AND fea.BMP<=@MP AND fea.EMP>=@MP
                        ORDER BY fea.bmp";

            return (int)DALUtils.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, new object[] { "@PRNo", prno, "@MP", mp });
        }

        private int GetFWSegUID(int fwsegID)
        {
            // Looks up the map UID for a framework segment ID.
            string sql = @"SELECT top 1 fea.UID
                        FROM RSuser.TTK_FWSeg_FEA fea 
                        WHERE fea.ID=@fwsegid";

            return (int)DALUtils.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, new object[] { "@fwsegid", fwsegID });
        }
        #endregion

        private void GetPRShapes()
        {
            // Walks every segment of the route with FindFirst and FindNext, widening _MinMP and
            // _MaxMP. Example: current 1.2–1.7 plus 0.0–1.2 and 1.7–3.0 gives a range of 0.0 to
            // 3.0.
            DRAROVEL_LayerVector lv = (DRAROVEL_LayerVector)_FWSegLayer.DRAROVELLayer;
            DRAROVEL_Shape selShape = lv.FindFirst(_FWSegLayer.DRAROVELLayer.Extent, "PRNo=" + _LinearReferenceData.PR.PRNo.ToString());

            while (selShape != null)
            {
                int fwsegUID = Convert.ToInt32(selShape.GetField("ID"));
                decimal bmp = Convert.ToDecimal(selShape.GetField("BMP"));
                decimal emp = Convert.ToDecimal(selShape.GetField("EMP"));
                if (this._MinMP > bmp)
                {
                    this._MinMP = bmp;
                }
                if (this._MaxMP < emp)
                {
                    this._MaxMP = emp;
                }
                // The current segment is already drawn in orange, so only the other segments of
                // the route are copied in sky blue.
                if (fwsegUID != _LinearReferenceData.FWSegID)
                {
                    //copy shape to scratch
                    selShape = _ScratchMapLayer.DRAROVELLayer.AddShape(selShape);
                    selShape.Params.Line.Style = DRAROVEL_PenStyle.Solid;
                    selShape.Params.Line.Width = -3;
                    selShape.Params.Line.Color = Color.SkyBlue;
                }
                selShape = lv.FindNext();
            }
        }

        private void PlaceAsset(DRAROVEL_Point mapPoint)
        {
            // A click always starts a new placement, so later side selection follows the nearest
            // side instead of the stored one.
            _EditingExisting = false;
            DrawGPSShape(mapPoint);
            PopulateCloseShapesPropertyGrid();

            DRAROVEL_Point rotation = new DRAROVEL_Point(Double.NaN, Double.NaN);
            DRAROVEL_Shape fwsegShape = null;
            // Tries the 5 m to 40 m radii in order and stops at the first segment found.
            foreach (double increment in _SnapSearchIncrements)
            {
                double dist = increment;
                int side = 0;
                fwsegShape = ((DRAROVEL_LayerVector)_FWSegLayer.DRAROVELLayer).LocateEx(mapPoint, increment, -1, ref dist, ref side, ref rotation);
                if (fwsegShape != null)
                {
                    break;
                }
            }

            // With no road nearby, the reference is cleared, controls are disabled, drawn shapes
            // are hidden and scratch layers are emptied. The GPS cross becomes the result, which
            // geo-only configurations can still accept.
            if (fwsegShape == null)
            {
                _LinearReferenceData = null;
                ToggleControls(false);
                if (_LeftLine != null)
                {
                    _LeftLine.IsHidden = true;
                    _RightLine.IsHidden = true;
                }
                if (_CenterShapePoint != null)
                {
                    _CenterShapePoint.IsHidden = true;
                    if (_LeftShapePoint != null)
                    {
                        _LeftShapePoint.IsHidden = true;
                    }
                    if (_RightShapePoint != null)
                    {
                        _RightShapePoint.IsHidden = true;
                    }
                }
                _IntScratchMapLayer.DRAROVELLayer.RevertAll();
                _ScratchMapLayer.DRAROVELLayer.RevertAll();
                _NewShape = _GPSShape;
                return;
            }

            ToggleControls(true);

            DRAROVEL_Point snapPoint = new DRAROVEL_Point();
            // Snaps the click onto the found segment, or keeps the raw point when the
            // configuration does not snap.
            fwsegShape.Distance2Part(_GPSShape.GetPoint(0, 0), 0, 0, ref snapPoint);
            if (!_Configuration.SnapShapeToRoad)
            {
                snapPoint = _GPSShape.GetPoint(0, 0);
            }
            GenerateReferenceInformation(fwsegShape, snapPoint);

            // A traffic signal placed within 50 feet of its reference intersection, either way, is
            // moved onto the intersection milepoint, and that move clears the GPS location.
            if (_Layer == RoadsoftLayerType.TrafficSignal)
            {
                //see if we are within 50' of our intersection MP
                if (_LinearReferenceData.ReferencedFeet <= 50 && _LinearReferenceData.ReferencedFeet >= -50)
                {
                    //if so, snap to our intersection mp
                    ResetLocationByMilepointChange(_IntersectionMP);
                }
            }
        }

        /// <summary>
        /// Gets the shapes close to the point and populates the property grid
        /// </summary>
        private void PopulateCloseShapesPropertyGrid()
        {
            // Without a GPS cross an empty selection is shown. Otherwise the grid lists shapes
            // from the copied layers near the cross.
            SpatialMapSelection _SpatialMapSelection = new SpatialMapSelection(null);
            if (_GPSShape != null)
            {
                _SpatialMapSelection = new SpatialMapSelection(
                    null,
                    _VisibleMapLayers,
                    _ScratchMapLayer.GetUnits(),
                    _GPSShape,
                    null,
                    null
                );
            }

            _SpatialReferenceShapesControl.PopulateSmartPropertyGrid(_SpatialMapSelection);
        }

        /// <summary>
        /// Produces 8 radii, 5, 10, and so on to 40 meters, converted into the given units; for
        /// example, 5 m is about 16.4 feet.
        /// </summary>
        public static ReadOnlyCollection<double> InitializeSearchIncrements(DRAROVEL_CSUnits snapLayerUnits)
        {
            List<double> tempList = new List<double>();
            for (double increment = 5; increment <= 40; increment += 5)
            {
                tempList.Add(
                    VELVATEC.Tatuk.Convert.Measurement(
                        increment,
                        TatukUtils.UnitsMeters,
                        snapLayerUnits));
            }

            return new ReadOnlyCollection<double>(tempList);
        }

        /// <summary>
        /// Initializes the linear reference snap layers and shape distance units
        /// </summary>
        private void PrepareScratchMapLayer()
        {
            // Overwrites the shared static radii using the scratch layer's units.
            _SnapSearchIncrements = InitializeSearchIncrements(_ScratchMapLayer.GetUnits());

            DRAROVEL_SymbolList slGuideshack = new DRAROVEL_SymbolList();
        }

        private void ResetLocationByMilepointChange(decimal milepoint)
        {
            // Returns when the value rounds to the current milepoint. Example: 1.5504 against
            // 1.550 does nothing.
            if (this._LinearReferenceData.Milepoint == decimal.Round(milepoint, 3))
            {
                return;
            }

            // A typed milepoint replaces any GPS location, so the cross is removed and the flag
            // cleared.
            this._IsGPSLocated = false;
            this._GPSMapLayer.DRAROVELLayer.RevertAll();
            // Finds the segment containing the new milepoint, which may be a different segment of
            // the same route.
            int fwUID = GetFWSegUID(this._LinearReferenceData.PR.PRNo, milepoint);
            DRAROVEL_Shape fwsegShape = ((DRAROVEL_LayerVector)this._FWSegLayer.DRAROVELLayer).GetShape(fwUID);
            decimal bmp = Convert.ToDecimal(fwsegShape.GetField("BMP"));
            decimal emp = Convert.ToDecimal(fwsegShape.GetField("EMP"));

            double measure = SharedUtils.PercentOfSegment((double)bmp, (double)emp, (double)milepoint);
            double snapDistance = measure * fwsegShape.Length();
            DRAROVEL_Point snapPoint = ((DRAROVEL_ShapeArc)fwsegShape).GetPointOnLine(snapDistance, 0);
            string oldPtID = this._LinearReferenceData.PtID;
            // Redraws without re-picking the intersection, then restores the previous PtID. The
            // reference distance is recomputed against the kept intersection milepoint.
            GenerateReferenceInformation(fwsegShape, snapPoint, false);
            this._LinearReferenceData.PtID = oldPtID;
            this._LinearReferenceData.Milepoint = decimal.Round(this._LinearReferenceData.Milepoint, 3);
            this._LinearReferenceData.ReferenceMiles = this._LinearReferenceData.Milepoint - _IntersectionMP;
            this._MilepointTextBox.Text = this._LinearReferenceData.Milepoint.ToSafeString();
            if (_IsFeet)
            {
                this._ReferenceDistanceTextBox.Text = this._LinearReferenceData.ReferencedFeet.ToSafeString();
            }
            else
            {
                this._ReferenceDistanceTextBox.Text = this._LinearReferenceData.ReferenceMiles.ToSafeString();
            }
            this._Viewer.Update();
        }

        private void SetupFWSegLayer()
        {
            // A hidden clone of the built-in framework segment layer gives the dialog its own
            // searchable copy of the road network.
            BuiltinMapLayer fwSegLayerTemplate = BuiltinMapLayer.Load(RoadsoftLayerType.FrameworkSegment);

            _FWSegLayer = (RSMapLayer)fwSegLayerTemplate.Clone();
            _FWSegLayer.AddLayerToViewer(_Viewer);

            _FWSegLayer.Visible = false;
        }

        private void SetupIntersectionLayers()
        {
            BuiltinMapLayer intLayerTemplate = IntersectionMapLayer.Load(_ViewManager.CurrentView);

            _IntLayer = (RSMapLayer)intLayerTemplate.Clone();
            _IntLayer.AddLayerToViewer(_Viewer);
            // The source intersection layer is drawn with point size 0; the visible markers are
            // the scratch copies styled in GenerateIntersectionData.
            _IntLayer.VectorParameters.Point.Size = 0;

            _IntScratchMapLayer = new ScratchMapLayer();
            _IntScratchMapLayer.AddLayerToViewer(_Viewer);
        }

        private void SetMapModeToolbarButtons()
        {
            // Keeps exactly one mode button checked to match the viewer's mode.
            _SelectButton.Checked = (_Viewer.Mode == DRAROVEL_ViewerMode.Select);
            _PanButton.Checked = (_Viewer.Mode == DRAROVEL_ViewerMode.Drag);
            _ZoomButton.Checked = (_Viewer.Mode == DRAROVEL_ViewerMode.Zoom);
            _ZoomExButton.Checked = (_Viewer.Mode == DRAROVEL_ViewerMode.ZoomEx);
        }

        private void ToggleControls(bool enable)
        {
            // The route and intersection mode buttons always follow the flag.
            _ChangeIntersectionRadioButton.Enabled = enable;
            _ChangePRRadioButton.Enabled = enable;

            // Milepoint, reference distance, unit and side controls are editable only for
            // configurations that snap to the road; otherwise they stay disabled.
            if (_Configuration.SnapShapeToRoad)
            {
                _ReferenceDistanceTextBox.Enabled = enable;
                _MilesFeetButton.Enabled = enable;
                _MilepointTextBox.Enabled = enable;
                _LeftRadioButton.Enabled = enable;
                _CenterRadioButton.Enabled = enable;
                _RightRadioButton.Enabled = enable;
                _OKButton.Enabled = enable;
            }
            else
            {
                _ReferenceDistanceTextBox.Enabled = false;
                _MilesFeetButton.Enabled = false;
                _MilepointTextBox.Enabled = false;
                _LeftRadioButton.Enabled = false;
                _CenterRadioButton.Enabled = false;
                _RightRadioButton.Enabled = false;
            }

            ToggleAddAndContinue(enable);
        }

        private void ToggleAddAndContinue(bool enable)
        {
            // Without a GPS location, or when a road reference is required and missing, the
            // buttons follow the flag. When GPS-located and geo-only or referenced, they stay
            // enabled even after ToggleControls(false).
            if ((!_Configuration.AllowGeoReferenceOnly && _LinearReferenceData == null) || !_IsGPSLocated)
            {
                _AddAndContinueButton.Enabled = enable;
                _OKButton.Enabled = enable;
            }
            else if (_Configuration.AllowGeoReferenceOnly || _LinearReferenceData != null)
            {
                _AddAndContinueButton.Enabled = true;
                _OKButton.Enabled = true;
            }
        }

        private void ToggleOffsetSide(SideOfStreetOffset side)
        {
            // Shows the chosen side's shapes and hides the others. Line configurations return the
            // side line, and marker configurations return the side point.
            switch (side)
            {
                case SideOfStreetOffset.Left:
                    if (!_Configuration.IsLine)
                        _LeftShapePoint.IsHidden = false;
                    _LeftLine.IsHidden = false;
                    if (!_Configuration.IsLine)
                        _CenterShapePoint.IsHidden = true;
                    if (!_Configuration.IsLine)
                        _RightShapePoint.IsHidden = true;
                    _RightLine.IsHidden = true;
                    _NewShape = _LeftLine;
                    _LinearReferenceData.Side = SideOfStreetOffset.Left;
                    _CurrentSideOfStreet = SideOfStreetOffset.Left;
                    if (!_Configuration.IsLine)
                    {
                        _NewShape = _LeftShapePoint;
                    }
                    break;

                case SideOfStreetOffset.Center:
                    if (!_Configuration.IsLine)
                        _LeftShapePoint.IsHidden = true;
                    _LeftLine.IsHidden = true;
                    if (!_Configuration.IsLine)
                        _CenterShapePoint.IsHidden = false;
                    if (!_Configuration.IsLine)
                        _RightShapePoint.IsHidden = true;
                    _RightLine.IsHidden = true;
                    // Center always returns the center point, which is created only for marker
                    // configurations.
                    _NewShape = _CenterShapePoint;
                    _LinearReferenceData.Side = SideOfStreetOffset.Center;
                    _CurrentSideOfStreet = SideOfStreetOffset.Center;
                    break;

                case SideOfStreetOffset.Right:
                    if (!_Configuration.IsLine)
                        _LeftShapePoint.IsHidden = true;
                    _LeftLine.IsHidden = true;
                    if (!_Configuration.IsLine)
                        _CenterShapePoint.IsHidden = true;
                    if (!_Configuration.IsLine)
                        _RightShapePoint.IsHidden = false;
                    _RightLine.IsHidden = false;
                    _NewShape = _RightLine;
                    _LinearReferenceData.Side = SideOfStreetOffset.Right;
                    _CurrentSideOfStreet = SideOfStreetOffset.Right;
                    if (!_Configuration.IsLine)
                    {
                        _NewShape = _RightShapePoint;
                    }
                    break;
            }
            _Viewer.Update();
        }

        private void ZoomOut()
        {
            if (_Viewer.IsEmpty)
            {
                return;
            }
            // The wait cursor is restored in finally even if the zoom throws. ZoomOut halves the
            // zoom, ZoomIn doubles it, and full extent shows every layer.
            Cursor cursor = this.Cursor;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                _Viewer.Zoom /= 2;
            }
            finally
            {
                this.Cursor = cursor;
            }
        }

        private void ZoomIn()
        {
            if (_Viewer.IsEmpty)
            {
                return;
            }
            Cursor cursor = this.Cursor;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                _Viewer.Zoom *= 2;
            }
            finally
            {
                this.Cursor = cursor;
            }
        }

        private void ZoomtoFullExtent()
        {
            if (_Viewer.IsEmpty)
            {
                return;
            }
            Cursor cursor = this.Cursor;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                _Viewer.FullExtent();
            }
            finally
            {
                this.Cursor = cursor;
            }
        }

        private void _AddAndContinue_Click(object sender, EventArgs e)
        {
            try
            {
                // Does nothing when no callback was set; the button is hidden in that case.
                if (AddAndContinueCommand != null)
                {
                    AddAndContinue();
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException();
            }
        }

        private MapPointEditData _PrevAddedPoint;

        void AddAndContinue()
        {
            // Takes a snapshot of the current result, with the shape copied, and keeps it so
            // AddPoint can return it if the dialog is closed without OK.
            _PrevAddedPoint = new MapPointEditData(this._GPSLatitude, this._GPSLongitude, this._IsGPSLocated, this._LinearReferenceData, this._NewShape.CreateCopy());
            AddAndContinueCommand?.Invoke(_PrevAddedPoint);
            // Clears the location and empties the GPS, scratch and intersection layers so the next
            // click starts fresh; the original-location layer is not cleared.
            this._LinearReferenceData = null;
            this._GPSLatitude = 0;
            this._GPSLongitude = 0;
            this._IsGPSLocated = false;
            this._NewShape = null;

            this._GPSMapLayer.DRAROVELLayer.RevertAll();
            this._ScratchMapLayer.DRAROVELLayer.RevertAll();
            this._IntScratchMapLayer.DRAROVELLayer.RevertAll();
            this._Viewer.Update();
            ToggleControls(false);
        }

        private void _AddByLatLonButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Prefills the last entered coordinates. A returned latitude or longitude of
                // exactly 0 is treated as cancelled.
                var gotValue = MapPointEditGPSForm.GetCoordinate(_Viewer, _previousLat, _previousLon);
                if(gotValue.Latitude == 0 || gotValue.Longitude == 0)
                {
                    return;
                }
                _previousLat = gotValue.Latitude;
                _previousLon = gotValue.Longitude;
                DRAROVEL_Point newPoint = gotValue.GPSPoint;
                PlaceAsset(newPoint);
                _Viewer.Update();
                // Checks only the cross's minimum corner against the framework layer's extent.
                // Inside it, the map zooms to the cross, and a missing road reference is reported.
                if (_GPSShape.Extent.XMin >= _FWSegLayer.Extent.XMin && _GPSShape.Extent.XMin <= _FWSegLayer.Extent.XMax
                    && _GPSShape.Extent.YMin >= _FWSegLayer.Extent.YMin && _GPSShape.Extent.YMin <= _FWSegLayer.Extent.YMax)
                {

                    // The padding of 100 keeps segment labels near the cross on screen.
                    _GPSMapLayer.ZoomTo((int)_GPSShape.Uid, 100); //added padding to counteract framwork segment labels being partially offscreen
                    if (_LinearReferenceData == null)
                    {
                      MessageBox.Show(this, "Unable to linear reference using the entered coordinates.", "Locate by Lat/Lon", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    
                }
                else { MessageBox.Show(this, "Entered coordinates are outside the extent of the current map.", "Locate by Lat/Lon", MessageBoxButtons.OK, MessageBoxIcon.Error); }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes designer components only on an explicit dispose, then lets the base form
            // clean up.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Designer layout: the mode buttons on the left, the map and toolbar in the middle with
        /// the reference controls and OK below, and the nearby-shapes grid on the right. It also
        /// wires every event handler used above.
        /// </summary>
        private void InitializeComponent()
        {
            DRAROVEL_CSUnknownCoordinateSystem csUnknownCoordinateSystem = new DRAROVEL_CSUnknownCoordinateSystem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MapPointEdit));
            _TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            _RootToolStripContainer = new System.Windows.Forms.ToolStripContainer();
            _Viewer = new DRAROVEL_ViewerWnd();
            _MapToolStrip = new System.Windows.Forms.ToolStrip();
            _SelectButton = new System.Windows.Forms.ToolStripButton();
            _PanButton = new System.Windows.Forms.ToolStripButton();
            _ZoomButton = new System.Windows.Forms.ToolStripButton();
            _ZoomExButton = new System.Windows.Forms.ToolStripButton();
            _toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            _ZoomInButton = new System.Windows.Forms.ToolStripButton();
            _ZoomOutButton = new System.Windows.Forms.ToolStripButton();
            _ZoomToFullExtentButton = new System.Windows.Forms.ToolStripButton();
            _FlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            _AddAssetRadioButton = new System.Windows.Forms.RadioButton();
            _ChangePRRadioButton = new System.Windows.Forms.RadioButton();
            _ChangeIntersectionRadioButton = new System.Windows.Forms.RadioButton();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            _SpatialReferenceShapesControl = new SpatialReferenceShapesControl();
            tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            _AddAndContinueButton = new System.Windows.Forms.Button();
            _OKButton = new System.Windows.Forms.Button();
            _MilesFeetButton = new System.Windows.Forms.Button();
            _LeftRadioButton = new System.Windows.Forms.RadioButton();
            _ReferenceDistanceTextBox = new System.Windows.Forms.TextBox();
            _CenterRadioButton = new System.Windows.Forms.RadioButton();
            _MilepointTextBox = new System.Windows.Forms.TextBox();
            _RightRadioButton = new System.Windows.Forms.RadioButton();
            _ReferenceDistanceLabel = new System.Windows.Forms.Label();
            _MilepointLabel = new System.Windows.Forms.Label();
            toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            _AddByLatLonButton = new System.Windows.Forms.ToolStripButton();
            _TableLayoutPanel.SuspendLayout();
            _RootToolStripContainer.ContentPanel.SuspendLayout();
            _RootToolStripContainer.TopToolStripPanel.SuspendLayout();
            _RootToolStripContainer.SuspendLayout();
            _MapToolStrip.SuspendLayout();
            _FlowLayoutPanel.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            _TableLayoutPanel.ColumnCount = 3;
            _TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            _TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            _TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            _TableLayoutPanel.Controls.Add(_RootToolStripContainer, 1, 0);
            _TableLayoutPanel.Controls.Add(_FlowLayoutPanel, 0, 0);
            _TableLayoutPanel.Controls.Add(tableLayoutPanel1, 2, 0);
            _TableLayoutPanel.Controls.Add(tableLayoutPanel2, 1, 1);
            _TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            _TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            _TableLayoutPanel.Name = "_TableLayoutPanel";
            _TableLayoutPanel.RowCount = 2;
            _TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            _TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanel.Size = new System.Drawing.Size(1069, 530);
            _TableLayoutPanel.TabIndex = 8;
            // 
            // _RootToolStripContainer
            // 
            _RootToolStripContainer.ContentPanel.Controls.Add(_Viewer);
            _RootToolStripContainer.ContentPanel.Size = new System.Drawing.Size(654, 440);
            _RootToolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            _RootToolStripContainer.Location = new System.Drawing.Point(133, 3);
            _RootToolStripContainer.Name = "_RootToolStripContainer";
            _RootToolStripContainer.Size = new System.Drawing.Size(654, 465);
            _RootToolStripContainer.TabIndex = 3;
            _RootToolStripContainer.Text = "_RootToolStripContainer";
            _RootToolStripContainer.TopToolStripPanel.Controls.Add(_MapToolStrip);
            // 
            // _Viewer
            // 
            _Viewer.AllowDrop = true;
            _Viewer.BackColor = System.Drawing.SystemColors.Window;
            _Viewer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            _Viewer.Copyright = "LorlaRel Developer Kernel. 10.42.0.15400  (c)2000-2016 LorlaRel. ALL RIGHTS RESERVED.";
            csUnknownCoordinateSystem.DescriptionEx = null;
            csUnknownCoordinateSystem.ReversedCoordinates = false;
            _Viewer.CS = csUnknownCoordinateSystem;
            _Viewer.Cursor = System.Windows.Forms.Cursors.Default;
            _Viewer.CursorForDrag = System.Windows.Forms.Cursors.Default;
            _Viewer.CursorForEdit = System.Windows.Forms.Cursors.Default;
            _Viewer.CursorForSelect = System.Windows.Forms.Cursors.Default;
            _Viewer.CursorForUserDefined = System.Windows.Forms.Cursors.Default;
            _Viewer.CursorForZoom = System.Windows.Forms.Cursors.Default;
            _Viewer.CursorForZoomEx = System.Windows.Forms.Cursors.Default;
            _Viewer.Device = DRAROVEL_Device.Window;
            _Viewer.Dock = System.Windows.Forms.DockStyle.Fill;
            _Viewer.FullPaint = true;
            _Viewer.Location = new System.Drawing.Point(0, 0);
            _Viewer.MultiUserMode = DRAROVEL_MultiUser.Default;
            _Viewer.Name = "_Viewer";
            _Viewer.PrinterModeForceBitmap = false;
            _Viewer.PrinterTileSize = 1024;
            _Viewer.PrintFooter = null;
            _Viewer.PrintFooterFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            _Viewer.PrintFooterFontColor = System.Drawing.SystemColors.WindowText;
            _Viewer.PrintSubtitle = null;
            _Viewer.PrintSubtitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            _Viewer.PrintSubtitleFontColor = System.Drawing.SystemColors.WindowText;
            _Viewer.PrintTitle = null;
            _Viewer.PrintTitleFont = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            _Viewer.PrintTitleFontColor = System.Drawing.SystemColors.WindowText;
            _Viewer.RotationAngle = 0D;
            _Viewer.ScaleAsFloat = 1D;
            _Viewer.ScaleAsText = "1:1";
            _Viewer.SelectionColor = System.Drawing.Color.White;
            _Viewer.SelectionPattern = null;
            _Viewer.Size = new System.Drawing.Size(654, 440);
            _Viewer.TabIndex = 0;
            _Viewer.TemporaryScaleInternal = 0D;
            _Viewer.View3D = false;
            _Viewer.ViewportOffset = new System.Drawing.Point(0, 0);
            _Viewer.ZoomEx = 15.047123889803848D;
            _Viewer.MouseDown += new System.Windows.Forms.MouseEventHandler(_Viewer_MouseDown);
            _Viewer.MouseUp += new System.Windows.Forms.MouseEventHandler(_Viewer_MouseUp);
            _Viewer.MouseWheel += new System.Windows.Forms.MouseEventHandler(_Viewer_MouseWheel);
            // 
            // _MapToolStrip
            // 
            _MapToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            _MapToolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            _MapToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                _SelectButton,
                _PanButton,
                _ZoomButton,
                _ZoomExButton,
                _toolStripSeparator,
                _ZoomInButton,
                _ZoomOutButton,
                _ZoomToFullExtentButton,
                toolStripSeparator1,
                _AddByLatLonButton});
            _MapToolStrip.Location = new System.Drawing.Point(0, 0);
            _MapToolStrip.Name = "_MapToolStrip";
            _MapToolStrip.Padding = new System.Windows.Forms.Padding(1);
            _MapToolStrip.Size = new System.Drawing.Size(654, 25);
            _MapToolStrip.Stretch = true;
            _MapToolStrip.TabIndex = 8;
            _MapToolStrip.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical270;
            // 
            // _SelectButton
            // 
            _SelectButton.Checked = true;
            _SelectButton.CheckState = System.Windows.Forms.CheckState.Checked;
            _SelectButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            _SelectButton.Margin = new System.Windows.Forms.Padding(4);
            _SelectButton.Name = "_SelectButton";
            _SelectButton.Size = new System.Drawing.Size(23, 15);
            _SelectButton.ToolTipText = "Select Features";
            _SelectButton.Click += new System.EventHandler(MapToolBar_Button_Click);
            // 
            // _PanButton
            // 
            _PanButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            _PanButton.Margin = new System.Windows.Forms.Padding(4);
            _PanButton.Name = "_PanButton";
            _PanButton.Size = new System.Drawing.Size(23, 15);
            _PanButton.ToolTipText = "Pan";
            _PanButton.Click += new System.EventHandler(MapToolBar_Button_Click);
            // 
            // _ZoomButton
            // 
            _ZoomButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            _ZoomButton.Margin = new System.Windows.Forms.Padding(4);
            _ZoomButton.Name = "_ZoomButton";
            _ZoomButton.Size = new System.Drawing.Size(23, 15);
            _ZoomButton.ToolTipText = "Zoom to Target";
            _ZoomButton.Click += new System.EventHandler(MapToolBar_Button_Click);
            // 
            // _ZoomExButton
            // 
            _ZoomExButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            _ZoomExButton.Margin = new System.Windows.Forms.Padding(4);
            _ZoomExButton.Name = "_ZoomExButton";
            _ZoomExButton.Size = new System.Drawing.Size(23, 15);
            _ZoomExButton.ToolTipText = "Drag Zoom";
            _ZoomExButton.Click += new System.EventHandler(MapToolBar_Button_Click);
            // 
            // _toolStripSeparator
            // 
            _toolStripSeparator.Name = "_toolStripSeparator";
            _toolStripSeparator.Size = new System.Drawing.Size(6, 23);
            _toolStripSeparator.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical270;
            // 
            // _ZoomInButton
            // 
            _ZoomInButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            _ZoomInButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            _ZoomInButton.Margin = new System.Windows.Forms.Padding(4);
            _ZoomInButton.Name = "_ZoomInButton";
            _ZoomInButton.Size = new System.Drawing.Size(23, 15);
            _ZoomInButton.ToolTipText = "Zoom In";
            _ZoomInButton.Click += new System.EventHandler(MapToolBar_Button_Click);
            // 
            // _ZoomOutButton
            // 
            _ZoomOutButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            _ZoomOutButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            _ZoomOutButton.Margin = new System.Windows.Forms.Padding(4);
            _ZoomOutButton.Name = "_ZoomOutButton";
            _ZoomOutButton.Size = new System.Drawing.Size(23, 15);
            _ZoomOutButton.ToolTipText = "Zoom Out";
            _ZoomOutButton.Click += new System.EventHandler(MapToolBar_Button_Click);
            // 
            // _ZoomToFullExtentButton
            // 
            _ZoomToFullExtentButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            _ZoomToFullExtentButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            _ZoomToFullExtentButton.Margin = new System.Windows.Forms.Padding(4);
            _ZoomToFullExtentButton.Name = "_ZoomToFullExtentButton";
            _ZoomToFullExtentButton.Size = new System.Drawing.Size(23, 15);
            _ZoomToFullExtentButton.ToolTipText = "Zoom to Full Extent";
            _ZoomToFullExtentButton.Click += new System.EventHandler(MapToolBar_Button_Click);
            // 
            // _FlowLayoutPanel
            // 
            _FlowLayoutPanel.Controls.Add(_AddAssetRadioButton);
            _FlowLayoutPanel.Controls.Add(_ChangePRRadioButton);
            _FlowLayoutPanel.Controls.Add(_ChangeIntersectionRadioButton);
            _FlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            _FlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            _FlowLayoutPanel.Location = new System.Drawing.Point(3, 3);
            _FlowLayoutPanel.Name = "_FlowLayoutPanel";
            _TableLayoutPanel.SetRowSpan(_FlowLayoutPanel, 2);
            _FlowLayoutPanel.Size = new System.Drawing.Size(124, 524);
            _FlowLayoutPanel.TabIndex = 8;
            // 
            // _AddAssetRadioButton
            // 
            _AddAssetRadioButton.Appearance = System.Windows.Forms.Appearance.Button;
            _AddAssetRadioButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            _AddAssetRadioButton.Location = new System.Drawing.Point(3, 3);
            _AddAssetRadioButton.Name = "_AddAssetRadioButton";
            _AddAssetRadioButton.Size = new System.Drawing.Size(119, 120);
            _AddAssetRadioButton.TabIndex = 0;
            _AddAssetRadioButton.Tag = "1";
            _AddAssetRadioButton.Text = "Place Asset on Map";
            _AddAssetRadioButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            _AddAssetRadioButton.UseVisualStyleBackColor = true;
            _AddAssetRadioButton.CheckedChanged += new System.EventHandler(_MapSelectionMode_CheckedChanged);
            // 
            // _ChangePRRadioButton
            // 
            _ChangePRRadioButton.Appearance = System.Windows.Forms.Appearance.Button;
            _ChangePRRadioButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            _ChangePRRadioButton.Location = new System.Drawing.Point(3, 129);
            _ChangePRRadioButton.Name = "_ChangePRRadioButton";
            _ChangePRRadioButton.Size = new System.Drawing.Size(119, 120);
            _ChangePRRadioButton.TabIndex = 1;
            _ChangePRRadioButton.Tag = "2";
            _ChangePRRadioButton.Text = "Change Reference Road on Map";
            _ChangePRRadioButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            _ChangePRRadioButton.UseVisualStyleBackColor = true;
            _ChangePRRadioButton.CheckedChanged += new System.EventHandler(_MapSelectionMode_CheckedChanged);
            // 
            // _ChangeIntersectionRadioButton
            // 
            _ChangeIntersectionRadioButton.Appearance = System.Windows.Forms.Appearance.Button;
            _ChangeIntersectionRadioButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            _ChangeIntersectionRadioButton.Location = new System.Drawing.Point(3, 255);
            _ChangeIntersectionRadioButton.Name = "_ChangeIntersectionRadioButton";
            _ChangeIntersectionRadioButton.Size = new System.Drawing.Size(119, 120);
            _ChangeIntersectionRadioButton.TabIndex = 2;
            _ChangeIntersectionRadioButton.Tag = "3";
            _ChangeIntersectionRadioButton.Text = "Change Reference Intersection on Map";
            _ChangeIntersectionRadioButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            _ChangeIntersectionRadioButton.UseVisualStyleBackColor = true;
            _ChangeIntersectionRadioButton.CheckedChanged += new System.EventHandler(_MapSelectionMode_CheckedChanged);
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(_SpatialReferenceShapesControl, 0, 0);
            tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(793, 3);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 2;
            _TableLayoutPanel.SetRowSpan(tableLayoutPanel1, 2);
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tableLayoutPanel1.Size = new System.Drawing.Size(273, 524);
            tableLayoutPanel1.TabIndex = 10;
            // 
            // _SpatialReferenceShapesControl
            // 
            _SpatialReferenceShapesControl.Dock = System.Windows.Forms.DockStyle.Fill;
            _SpatialReferenceShapesControl.Font = new System.Drawing.Font("Segoe UI", 10F);
            _SpatialReferenceShapesControl.IsBuiltInSelectableLayerAction = null;
            _SpatialReferenceShapesControl.Location = new System.Drawing.Point(3, 4);
            _SpatialReferenceShapesControl.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            _SpatialReferenceShapesControl.Name = "_SpatialReferenceShapesControl";
            tableLayoutPanel1.SetRowSpan(_SpatialReferenceShapesControl, 2);
            _SpatialReferenceShapesControl.Size = new System.Drawing.Size(267, 516);
            _SpatialReferenceShapesControl.SpatialMapSelection = null;
            _SpatialReferenceShapesControl.TabIndex = 28;
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.AutoSize = true;
            tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            tableLayoutPanel2.ColumnCount = 9;
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel2.Controls.Add(_AddAndContinueButton, 7, 0);
            tableLayoutPanel2.Controls.Add(_OKButton, 8, 0);
            tableLayoutPanel2.Controls.Add(_MilesFeetButton, 5, 1);
            tableLayoutPanel2.Controls.Add(_LeftRadioButton, 0, 0);
            tableLayoutPanel2.Controls.Add(_ReferenceDistanceTextBox, 4, 1);
            tableLayoutPanel2.Controls.Add(_CenterRadioButton, 1, 0);
            tableLayoutPanel2.Controls.Add(_MilepointTextBox, 4, 0);
            tableLayoutPanel2.Controls.Add(_RightRadioButton, 2, 0);
            tableLayoutPanel2.Controls.Add(_ReferenceDistanceLabel, 3, 1);
            tableLayoutPanel2.Controls.Add(_MilepointLabel, 3, 0);
            tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel2.Location = new System.Drawing.Point(133, 474);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 2;
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel2.Size = new System.Drawing.Size(654, 53);
            tableLayoutPanel2.TabIndex = 11;
            // 
            // _AddAndContinueButton
            // 
            _AddAndContinueButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            _AddAndContinueButton.AutoSize = true;
            _AddAndContinueButton.Location = new System.Drawing.Point(471, 3);
            _AddAndContinueButton.Name = "_AddAndContinueButton";
            tableLayoutPanel2.SetRowSpan(_AddAndContinueButton, 2);
            _AddAndContinueButton.Size = new System.Drawing.Size(116, 46);
            _AddAndContinueButton.TabIndex = 0;
            _AddAndContinueButton.Text = "Add && Continue";
            _AddAndContinueButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            _AddAndContinueButton.UseVisualStyleBackColor = true;
            _AddAndContinueButton.Visible = false;
            _AddAndContinueButton.Click += new System.EventHandler(_AddAndContinue_Click);
            // 
            // _OKButton
            // 
            _OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            _OKButton.AutoSize = true;
            _OKButton.Location = new System.Drawing.Point(593, 3);
            _OKButton.Name = "_OKButton";
            tableLayoutPanel2.SetRowSpan(_OKButton, 2);
            _OKButton.Size = new System.Drawing.Size(58, 46);
            _OKButton.TabIndex = 0;
            _OKButton.Text = "OK";
            _OKButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            _OKButton.UseVisualStyleBackColor = true;
            _OKButton.Click += new System.EventHandler(_OKButton_Click);
            // 
            // _MilesFeetButton
            // 
            _MilesFeetButton.Location = new System.Drawing.Point(312, 29);
            _MilesFeetButton.Name = "_MilesFeetButton";
            _MilesFeetButton.Size = new System.Drawing.Size(43, 21);
            _MilesFeetButton.TabIndex = 4;
            _MilesFeetButton.Text = "Miles";
            _MilesFeetButton.UseVisualStyleBackColor = true;
            _MilesFeetButton.Click += new System.EventHandler(_MilesFeetButton_Click);
            // 
            // _LeftRadioButton
            // 
            _LeftRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            _LeftRadioButton.Appearance = System.Windows.Forms.Appearance.Button;
            _LeftRadioButton.AutoSize = true;
            _LeftRadioButton.Location = new System.Drawing.Point(3, 3);
            _LeftRadioButton.Name = "_LeftRadioButton";
            tableLayoutPanel2.SetRowSpan(_LeftRadioButton, 2);
            _LeftRadioButton.Size = new System.Drawing.Size(35, 47);
            _LeftRadioButton.TabIndex = 5;
            _LeftRadioButton.TabStop = true;
            _LeftRadioButton.Text = "&Left";
            _LeftRadioButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            _LeftRadioButton.UseVisualStyleBackColor = true;
            _LeftRadioButton.CheckedChanged += new System.EventHandler(_OffsetSideRadioButton_CheckedChanged);
            // 
            // _ReferenceDistanceTextBox
            // 
            _ReferenceDistanceTextBox.Location = new System.Drawing.Point(257, 29);
            _ReferenceDistanceTextBox.Name = "_ReferenceDistanceTextBox";
            _ReferenceDistanceTextBox.Size = new System.Drawing.Size(49, 20);
            _ReferenceDistanceTextBox.TabIndex = 3;
            _ReferenceDistanceTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _ReferenceDistanceTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(_ReferenceDistanceTextBox_KeyPress);
            _ReferenceDistanceTextBox.Validating += new System.ComponentModel.CancelEventHandler(_ReferenceDistanceTextBox_Validating);
            // 
            // _CenterRadioButton
            // 
            _CenterRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            _CenterRadioButton.Appearance = System.Windows.Forms.Appearance.Button;
            _CenterRadioButton.AutoSize = true;
            _CenterRadioButton.Location = new System.Drawing.Point(44, 3);
            _CenterRadioButton.Name = "_CenterRadioButton";
            tableLayoutPanel2.SetRowSpan(_CenterRadioButton, 2);
            _CenterRadioButton.Size = new System.Drawing.Size(48, 47);
            _CenterRadioButton.TabIndex = 7;
            _CenterRadioButton.TabStop = true;
            _CenterRadioButton.Text = "&Center";
            _CenterRadioButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            _CenterRadioButton.UseVisualStyleBackColor = true;
            _CenterRadioButton.CheckedChanged += new System.EventHandler(_OffsetSideRadioButton_CheckedChanged);
            // 
            // _MilepointTextBox
            // 
            _MilepointTextBox.Location = new System.Drawing.Point(257, 3);
            _MilepointTextBox.Name = "_MilepointTextBox";
            _MilepointTextBox.Size = new System.Drawing.Size(49, 20);
            _MilepointTextBox.TabIndex = 2;
            _MilepointTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _MilepointTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(_MilepointTextBox_KeyPress);
            _MilepointTextBox.Validating += new System.ComponentModel.CancelEventHandler(_MilepointTextBox_Validating);
            // 
            // _RightRadioButton
            // 
            _RightRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            _RightRadioButton.Appearance = System.Windows.Forms.Appearance.Button;
            _RightRadioButton.AutoSize = true;
            _RightRadioButton.Location = new System.Drawing.Point(98, 3);
            _RightRadioButton.Name = "_RightRadioButton";
            tableLayoutPanel2.SetRowSpan(_RightRadioButton, 2);
            _RightRadioButton.Size = new System.Drawing.Size(42, 47);
            _RightRadioButton.TabIndex = 6;
            _RightRadioButton.TabStop = true;
            _RightRadioButton.Text = "&Right";
            _RightRadioButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            _RightRadioButton.UseVisualStyleBackColor = true;
            _RightRadioButton.CheckedChanged += new System.EventHandler(_OffsetSideRadioButton_CheckedChanged);
            // 
            // _ReferenceDistanceLabel
            // 
            _ReferenceDistanceLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            _ReferenceDistanceLabel.AutoSize = true;
            _ReferenceDistanceLabel.Location = new System.Drawing.Point(146, 33);
            _ReferenceDistanceLabel.Name = "_ReferenceDistanceLabel";
            _ReferenceDistanceLabel.Size = new System.Drawing.Size(105, 13);
            _ReferenceDistanceLabel.TabIndex = 1;
            _ReferenceDistanceLabel.Text = "Reference Distance:";
            // 
            // _MilepointLabel
            // 
            _MilepointLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            _MilepointLabel.AutoSize = true;
            _MilepointLabel.Location = new System.Drawing.Point(199, 6);
            _MilepointLabel.Name = "_MilepointLabel";
            _MilepointLabel.Size = new System.Drawing.Size(52, 13);
            _MilepointLabel.TabIndex = 0;
            _MilepointLabel.Text = "Milepoint:";
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new System.Drawing.Size(6, 23);
            toolStripSeparator1.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical270;
            // 
            // _AddByLatLonButton
            // 
            _AddByLatLonButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            _AddByLatLonButton.Name = "_AddByLatLonButton";
            _AddByLatLonButton.Size = new System.Drawing.Size(82, 20);
            _AddByLatLonButton.Text = "Enter Lat/Lon";
            _AddByLatLonButton.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
            _AddByLatLonButton.ToolTipText = "Enter Lat/Lon to add asset";
            _AddByLatLonButton.Click += new System.EventHandler(_AddByLatLonButton_Click);
            // 
            // MapPointEdit
            // 
            this.AcceptButton = _OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1069, 530);
            this.Controls.Add(_TableLayoutPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(728, 422);
            this.Name = "MapPointEdit";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add";
            this.Load += new System.EventHandler(Form_Load);
            this.Shown += new System.EventHandler(Form_Shown);
            _TableLayoutPanel.ResumeLayout(false);
            _TableLayoutPanel.PerformLayout();
            _RootToolStripContainer.ContentPanel.ResumeLayout(false);
            _RootToolStripContainer.TopToolStripPanel.ResumeLayout(false);
            _RootToolStripContainer.TopToolStripPanel.PerformLayout();
            _RootToolStripContainer.ResumeLayout(false);
            _RootToolStripContainer.PerformLayout();
            _MapToolStrip.ResumeLayout(false);
            _MapToolStrip.PerformLayout();
            _FlowLayoutPanel.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        #region Nested classes
        public partial class ReferenceNetwork
        {
            /// <summary>
            /// Groups the link layer, node layer and data access object used to reference points on
            /// a network.
            /// </summary>
            public ReferenceNetwork(RoadsoftLayerType networkEdgeLayer, RoadsoftLayerType networkNodeLayer, IReferenceNetworkDAL networkDAL)
            {
                this.NetworkLinkLayer = networkEdgeLayer;
                this.NetworkNodeLayer = networkNodeLayer;
                this.NetworkDAL = networkDAL;
            }

            /// <summary>
            /// Each access returns a new instance built from the framework segment and intersection
            /// layers.
            /// </summary>
            public static ReferenceNetwork RoadMandatoryLinearReference
            {
                get { return new ReferenceNetwork(RoadsoftLayerType.FrameworkSegment, RoadsoftLayerType.Intersection, new RoadLinearReferenceNetworkDAL()); }
            }

            /// <summary>
            /// Builds the same combination of layers and data access type as
            /// RoadMandatoryLinearReference, again as a new instance on each access.
            /// </summary>
            public static ReferenceNetwork RoadOptionalLinearReference
            {
                get { return new ReferenceNetwork(RoadsoftLayerType.FrameworkSegment, RoadsoftLayerType.Intersection, new RoadLinearReferenceNetworkDAL()); }
            }

            public RoadsoftLayerType NetworkLinkLayer { get; private set; }
            public RoadsoftLayerType NetworkNodeLayer { get; private set; }
            public IReferenceNetworkDAL NetworkDAL { get; private set; }

            class RoadLinearReferenceNetworkDAL : IReferenceNetworkDAL
            {
            }
        }

        public class MapPointEditConfiguration
        {
            /// <param name="layerConfig">The configuration for the current layer</param>
            /// <param name="linearReferenceType">How the shape references the road</param>
            public static MapPointEditConfiguration Configuration(MapShapeLayerAttribute layerConfig, LinearReferenceType linearReferenceType, string displayName, bool snapShapeToRoad = true)
            {
                // Builds marker settings from the layer's defaults. Colors are ARGB integers, and
                // the default Width becomes the marker size.
                DRAROVEL_ParamsMarker pm = new DRAROVEL_ParamsMarker();
                pm.Color = Color.FromArgb(layerConfig.LayerDefaults.Color);
                pm.OutlineStyle = (DRAROVEL_PenStyle)layerConfig.LayerDefaults.OutlineStyle;
                pm.OutlinePattern = (DRAROVEL_BrushStyle)layerConfig.LayerDefaults.OutlinePattern;
                pm.OutlineColor = Color.FromArgb(layerConfig.LayerDefaults.OutlineColor);
                pm.OutlineWidth = layerConfig.LayerDefaults.OutlineWidth;
                pm.Style = (DRAROVEL_MarkerStyle)layerConfig.LayerDefaults.Style;
                pm.Size = layerConfig.LayerDefaults.Width;


                // Offset options come from the attribute's integer flags, and the title is the
                // display name followed by " Location".
                MapPointEditConfiguration configuration = new MapPointEditConfiguration(
                    layerConfig.AllowGeoReferenceOnly,
                   (LinearReferenceOffsetOption)layerConfig.OffsetOptions,
                   pm)
                {
                    ShapePresentationReference = linearReferenceType,
                    SnapShapeToRoad = snapShapeToRoad,
                    Text = $"{displayName} Location"
                };
                return configuration;
            }

            /// <summary>
            /// Distance from the road to the left and right shapes, in map units; the built-in
            /// driveway configuration replaces it.
            /// </summary>
            public double Offset { get; set; } = 5;

            /// <summary>
            /// Used by traffic signal asset which snaps too far along the road
            /// </summary>
            public bool SnapShapeToRoad { get; set; } = true;

            /// <summary>
            /// Defaults to displaying line and line offset configured options.
            /// </summary>
            public MapPointEditConfiguration(bool allowGeoReferenceOnly, LinearReferenceOffsetOption options, DRAROVEL_ParamsLine paramsLine)
            {
                // Line configuration: ParamsMarker stays null, so SetMarkerParams must not run for
                // these configurations.
                AllowGeoReferenceOnly = allowGeoReferenceOnly;
                ParamsLine = paramsLine;
                OffsetOptions = options;
                IsLine = true;
            }

            /// <summary>
            /// Defaults to displaying symbol instead of offset
            /// </summary>
            public MapPointEditConfiguration(bool allowGeoReferenceOnly, LinearReferenceOffsetOption options, DRAROVEL_ParamsMarker paramsMarker)
            {
                // Marker configuration: ParamsLine stays null, and DrawOriginalShape reads it only
                // when IsLine is true.
                AllowGeoReferenceOnly = allowGeoReferenceOnly;
                ParamsMarker = paramsMarker;
                OffsetOptions = options;
                IsLine = false;
            }

            /// <summary>
            /// When true, a GPS location alone is enough for OK and Add &amp; Continue, even with
            /// no road reference.
            /// </summary>
            public bool AllowGeoReferenceOnly { get; }

            public LinearReferenceOffsetOption OffsetOptions { get; set; }
            /// <summary>
            /// True when any side flag is set. Then GenerateReferenceInformation draws offset
            /// shapes instead of a single center point.
            /// </summary>
            public bool DrawOffsetShape => OffsetOptions != LinearReferenceOffsetOption.None;

            /// <summary>
            /// Meaning - draw a line instead of symbol
            /// </summary>
            public bool IsLine { get; }
            public DRAROVEL_ParamsLine ParamsLine { get; }
            public DRAROVEL_ParamsMarker ParamsMarker { get; }
            public LinearReferenceType ShapePresentationReference { get; set; }
            /// <summary>
            /// Appended to "Edit " to form the dialog title.
            /// </summary>
            public string Text { get; set; }
        }
        #endregion
    }
}
