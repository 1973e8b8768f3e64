/*
 * Draws a schematic sketch of an intersection in a map viewer, with one rotated arm per leg, each
 * labeled with the leg's name, PR number and milepoint. The constructor configures the viewer and
 * four scratch layers. When the form is first shown, the layers are attached and LoadIntersection
 * runs GetLegDirectionsAndSegments, which fills parallel per-leg arrays and stops on grade
 * separation or a bad leg count, and then PopulateMap. PopulateMap builds one set of unrotated
 * model shapes pointing along +Y, and CopyLeg copies them rotated by each leg's degrees while
 * collecting label copies and per-leg polygons. Those collections drive the zoom-to-leg menu,
 * zoom-dependent marker sizing and the switch of font sizes around printing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.DB.PCL;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.Intersection.OM;
using static VELVATEC.Roadsoft.Intersection.OM.DAL;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;
using static VELVATEC.Tatuk.Convert;
using Convert = System.Convert;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using LorlaRel.RENNORIX;

namespace VELVATEC.Roadsoft.Intersection
{
    using Intersection = VELVATEC.Roadsoft.Intersection.OM.Intersection;

    /// <summary>
    /// Intersection Diagram Form that displays the Basic sketch of the intersection with RoadNames, PRNos and Mileposts per leg
    /// </summary>
    public partial class IntersectionDiagramForm : RSLDCBaseForm
    {
        #region Private Constants

        #region Private Const short IntBuffer_default
        private const short IntBuffer_default = 50;
        #endregion

        #region Private Const short Block1_default
        private const short Block1_default = 40;
        #endregion

        #region Private Const short Block2_default
        private const short Block2_default = 40;
        #endregion

        #region Private Const short Block3_default
        private const short Block3_default = 40;
        #endregion

        #region Private Const short Block4_default
        private const short Block4_default = 38;
        #endregion

        #region Private Const string FIRST
        private const string FIRST = "1st Block";
        #endregion

        #region Private Const string SECOND
        private const string SECOND = "+ 2nd Block";
        #endregion

        #region Private Const string THIRD
        private const string THIRD = "+ 3rd Block";
        #endregion

        #region Private Const string FOURTH
        private const string FOURTH = "+ Farthest Block";
        #endregion

        #endregion

        #region Private Fields
        #region Private string _ScaleBarUnits
        /// <summary>
        /// Distance unit text from the caller, passed unchanged to PrintIntersectionForm.
        /// </summary>
        private string _ScaleBarUnits;
        #endregion
        #region Private int _SymbolSize
        /// <summary>
        /// Base unit of the model geometry: every coordinate in PopulateMap and AddRoadLabels is a
        /// multiple of it, and ResetImageSize scales markers by it. Halves use integer division, so
        /// 60 / 2 gives 30.
        /// </summary>
        private int _SymbolSize = 60;   // used to control the size of the symbols
        #endregion
        #region Private int _SeparatorSize
        /// <summary>
        /// Gap term added between model pieces. AddRoadLabels multiplies it by 1.5 and 2.5, so with
        /// 20 those terms are 30 and 50.
        /// </summary>
        private int _SeparatorSize = 20;  // used to control the amount of blank space between different shapes
        #endregion
        #region Private int _XStart
        /// <summary>
        /// PopulateMap overwrites this with -160 before building, so this initial value is in
        /// effect only before the first build.
        /// </summary>
        private int _XStart = -310;
        #endregion
        #region Private int _YStart
        /// <summary>
        /// ResetYStart replaces this on each build with a value derived from the gaps between leg
        /// angles.
        /// </summary>
        private int _YStart = 240;   // control the origin of the sketch
        #endregion
        #region Private ScratchMapLayer _NumberLabelLayer
        /// <summary>
        /// The four scratch layers are created in the constructor and added to the viewer on Shown.
        /// Model shapes and their copies live in the poly-leg layer (background, road labels) and
        /// the top layer (center line, block backdrops).
        /// </summary>
        private ScratchMapLayer _NumberLabelLayer;
        #endregion
        #region Private ScratchMapLayer _PolyLegLayer
        private ScratchMapLayer _PolyLegLayer;
        #endregion
        #region Private ScratchMapLayer _TopLayer
        private ScratchMapLayer _TopLayer;
        #endregion
        #region Private ScratchMapLayer _MapLayer
        private ScratchMapLayer _MapLayer;
        #endregion
        #region Private List<DRAROVEL_Shape> _Labelshapes
        /// <summary>
        /// Rotated arc copies that carry labels; the font-size reset methods walk this list.
        /// </summary>
        private List<DRAROVEL_Shape> _Labelshapes;
        #endregion
        #region Private List<DRAROVEL_Shape> _Modelshapes
        /// <summary>
        /// Unrotated template shapes built around the origin; CopyLeg copies them for each leg and
        /// PopulateMap then hides them.
        /// </summary>
        private List<DRAROVEL_Shape> _Modelshapes;
        #endregion
        #region Private DRAROVEL_Shape _CenterLabel
        /// <summary>
        /// The center dashed-line model; CopyLeg compares against it to hide the labels of its
        /// copies.
        /// </summary>
        private DRAROVEL_Shape _CenterLabel;
        #endregion
        #region Private Dictionary<int,List<DRAROVEL_Shape>> _LegShapes
        /// <summary>
        /// Maps a leg index to that leg's rotated top-layer polygons, used for zoom-to-leg extents
        /// and for marker sizing.
        /// </summary>
        private Dictionary<int, List<DRAROVEL_Shape>> _LegShapes;
        #endregion
        #region Private Arrays

        #region Private decimal[] _Milepoints
        /// <summary>
        /// Parallel per-leg arrays, eight slots each, filled through CoreUtils in
        /// GetLegDirectionsAndSegments; slot i describes leg i in every array.
        /// </summary>
        private decimal[] _Milepoints;
        #endregion
        #region Private decimal[] _BMPs
        private decimal[] _BMPs;
        #endregion
        #region Private decimal[] _EMPs
        private decimal[] _EMPs;
        #endregion
        #region Private int[] _PRNos
        private int[] _PRNos;
        #endregion
        #region Private int[] _ControlSections
        private int[] _ControlSections;
        #endregion
        #region Private int[] _SegmentIDs
        private int[] _SegmentIDs;
        #endregion
        #region Private IntLegDirection[] _CardinalDirections
        /// <summary>
        /// Leg directions by index; they label the zoom menu and map a chosen direction back to a
        /// leg index.
        /// </summary>
        private IntLegDirection[] _CardinalDirections;
        #endregion
        #region Private int[] _Degrees
        /// <summary>
        /// Leg angles in degrees: CopyLeg rotates by them and ResetYStart measures the gaps between
        /// them.
        /// </summary>
        private int[] _Degrees;
        #endregion
        #region Private string[] _LegNames
        private string[] _LegNames;
        #endregion
        #region Private List<FWSegment> _FWSegments
        /// <summary>
        /// Segments collected per leg by GetLegDirectionsAndSegments, recreated on each call.
        /// </summary>
        private List<FWSegment> _FWSegments;
        #endregion

        #endregion

        #region Private int _TotalLegs
        /// <summary>
        /// Number of legs returned by CoreUtils; after the checks in GetLegDirectionsAndSegments it
        /// is between 2 and 8 before any per-leg loop runs.
        /// </summary>
        private int _TotalLegs;
        #endregion
        #region Private Intersection _Intersection
        private Intersection _Intersection;
        #endregion

        #endregion

        #region Constructor
        #region internal IntersectionDiagramForm(IntersectionModuleManager moduleManager, Intersection intersection, string distanceUnits)
        /// <summary>
        /// Stores the intersection and units, sets up the viewer with the module viewer's
        /// coordinate system and prepares four empty scratch layers; no leg data is loaded until
        /// the form is shown.
        /// </summary>
        internal IntersectionDiagramForm(IntersectionModuleManager moduleManager, Intersection intersection, string distanceUnits)
        {
            InitializeComponent();

            // load  image resources from the Roadsoft shared/Resources folder.
            _CancelButton.Image = Roadsoft.Shared.Properties.Resources.cancel;
            _ReportButton.Image = Roadsoft.Shared.Properties.Resources.report;
            _PanButton.Image = Roadsoft.Shared.Properties.Resources.pan_big;
            _ZoomButton.Image = Roadsoft.Shared.Properties.Resources.zoom_fit_big;
            _ZoomOutButton.Image = Roadsoft.Shared.Properties.Resources.zoom_out_big;
            _ZoomToFullExtentButton.Image = Roadsoft.Shared.Properties.Resources.Zoom_to_Full_Extent_Big;
            ZoomToLegMenuButton.Image = Roadsoft.Shared.Properties.Resources.zoom_fit_big;

            _Intersection = intersection;
            _ScaleBarUnits = distanceUnits;

            SetUpViewer(moduleManager.ViewManager.Viewer.CS);

            // Each scratch layer is opened, given the viewer's EPSG coordinate system and has
            // CachedPaint turned off; none is attached to the viewer until the Shown handler runs.
            _PolyLegLayer = new ScratchMapLayer();
            _PolyLegLayer.OpenLayer();
            _PolyLegLayer.DRAROVELLayer.SetCSByEPSG(_Viewer.CS.EPSG);
            _PolyLegLayer.DRAROVELLayer.CachedPaint = false;

            _NumberLabelLayer = new ScratchMapLayer();
            _NumberLabelLayer.OpenLayer();
            _NumberLabelLayer.DRAROVELLayer.SetCSByEPSG(_Viewer.CS.EPSG);
            _NumberLabelLayer.DRAROVELLayer.CachedPaint = false;

            _MapLayer = new ScratchMapLayer();
            _MapLayer.OpenLayer();
            _MapLayer.DRAROVELLayer.SetCSByEPSG(_Viewer.CS.EPSG);

            _MapLayer.DRAROVELLayer.CachedPaint = false;

            _TopLayer = new ScratchMapLayer();
            _TopLayer.OpenLayer();
            _TopLayer.DRAROVELLayer.SetCSByEPSG(_Viewer.CS.EPSG);

            _TopLayer.DRAROVELLayer.CachedPaint = false;

            // _CardinalDirections is still null here, so this call returns without touching the
            // menu; the real entries are added once GetLegDirectionsAndSegments has loaded the
            // legs.
            PopulateZoomMenu();

        }
        #endregion
        #endregion

        #region Event Handlers

        #region private void _CancelButton_Click(object sender, EventArgs e)
        private void _CancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion
        #region private void IntersectionDiagramForm_Shown(object sender, EventArgs e)
        /// <summary>
        /// Attaches the layers, fits the view, puts the viewer in Select mode and then loads the
        /// diagram; because this runs on Shown, the message boxes raised while loading legs appear
        /// after the form is visible.
        /// </summary>
        private void IntersectionDiagramForm_Shown(object sender, EventArgs e)
        {
            // The IsEmpty check stops the four layers from being added a second time when the
            // viewer already holds layers.
            if (_Viewer.IsEmpty)
            {
                
                _Viewer.Add(_PolyLegLayer);
                _Viewer.Add(_NumberLabelLayer);
                _Viewer.Add(_MapLayer);
                _Viewer.Add(_TopLayer);
            }
            _Viewer.FullExtent();
            _Viewer.Mode = DRAROVEL_ViewerMode.Select;
            SetMapModeToolbarButtons();

            // LoadIntersection ends with its own FullExtent, so the view is fitted again once the
            // shapes exist.
            LoadIntersection();

        }
        #endregion
        #region private void MapToolBar_Button_Click(object sender, EventArgs e)
        /// <summary>
        /// Shared Click handler for the four toolbar buttons: Pan and Zoom switch the viewer mode
        /// and refresh the checked state, while Zoom Out and Full Extent act at once. Any other
        /// sender reaches the NotImplementedException branch, which, like any other exception here,
        /// is caught and shown to the user instead of escaping the event.
        /// </summary>
        private void MapToolBar_Button_Click(object sender, EventArgs e)
        {
            try
            {
                if (sender == _PanButton)
                {
                    _Viewer.Mode = DRAROVEL_ViewerMode.Drag;
                    SetMapModeToolbarButtons();
                }
                else if (sender == _ZoomButton)
                {
                    _Viewer.Mode = DRAROVEL_ViewerMode.Zoom;
                    SetMapModeToolbarButtons();
                }
                else if (sender == _ZoomOutButton)
                    ZoomOut();
                else if (sender == _ZoomToFullExtentButton)
                    ZoomtoFullExtent();
                else
                    throw new NotImplementedException("Unknown map-mode button has been pressed.");
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        #endregion
        #region private void _PrintButton_Click(object sender, EventArgs e)
        /// <summary>
        /// Switches label fonts to the smaller print sizes while the modal print dialog is open.
        /// The dialog receives the live viewer and the distance units, and the display sizes are
        /// restored after it closes.
        /// </summary>
        private void _PrintButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The print sizes are applied before the print dialog opens, and the display
                // sizes are restored after it closes.
                SetFontSizeForPrinting();

                // Update follows the font change so the viewer redraws at print sizes before
                // PrintIntersectionForm uses it, and runs again after ResetFontSizeForDisplay so
                // the screen returns to display sizes.
                _Viewer.Update();
                using (PrintIntersectionForm frm = new PrintIntersectionForm(_Viewer, _ScaleBarUnits))
                    frm.ShowDialog(this);
                ResetFontSizeForDisplay();
                _Viewer.Update();
            }

            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }


        }
        #endregion
        #region private void _Viewer_MouseDown(object sender, MouseEventArgs e)
        /// <summary>
        /// Hit-tests a left click in Select mode against the shapes of _MapLayer. Clicks in Drag or
        /// Zoom mode, clicks with other buttons and clicks that hit nothing return without further
        /// work.
        /// </summary>
        private void _Viewer_MouseDown(object sender, MouseEventArgs e)
        {
            if (_Viewer.Mode != DRAROVEL_ViewerMode.Select)
                return;
            if (e.Button != MouseButtons.Left)
                return;

            try
            {
                DRAROVEL_Point ptg = _Viewer.ScreenToMap(DRAROVEL_Utils.Point(e.X, e.Y));

                // The search tolerance is 5 divided by the current zoom, so it shrinks in map
                // units as the user zooms in: at zoom 2 it is 2.5, and at zoom 0.5 it is 10.
                double dist = 5d / _Viewer.Zoom;

                double adist = 0;
                int apart = -1;
                DRAROVEL_Point aptg = new DRAROVEL_Point(double.NaN, double.NaN);
                // LocateEx searches only _MapLayer, so shapes on the poly-leg, number-label and
                // top layers cannot be hit here.
                DRAROVEL_Shape ashape = ((DRAROVEL_LayerVector)_MapLayer.DRAROVELLayer).LocateEx(ptg, dist, -1, ref adist, ref apart, ref aptg) as DRAROVEL_Shape;
                if (ashape == null)
                    return;
                int crashType = Convert.ToInt32(ashape.GetField("CrashType"));
                int crashGroup = Convert.ToInt32(ashape.GetField("CrashGroup"));
                int legIndex = Convert.ToInt32(ashape.GetField("LegIndex"));
                int cardinal = Convert.ToInt32(ashape.GetField("Cardinal"));


                DataTable dt = new DataTable();
                dt.Columns.Add("ID", typeof(Int32));
                dt.PrimaryKey = new[] { dt.Columns["ID"] };

                _Viewer.Update();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        #endregion
        #region private void _Viewer_ZoomChange(object sender, EventArgs e)
        /// <summary>
        /// Marker sizes depend on zoom, so each zoom change recomputes them through ResetImageSize;
        /// this handler is attached in PopulateMap.
        /// </summary>
        private void _Viewer_ZoomChange(object sender, EventArgs e)
        {
           ResetImageSize();
        }
        #endregion

        #region private void _ZoomToLeg(object sender, EventArgs e)
        /// <summary>
        /// Handles the zoom-to-leg menu items, whose Tag holds the direction set by
        /// CreateZoomToLegMenuItem. Undefined marks the full-intersection entry and restores the
        /// whole extent; any other direction zooms to the union of that leg's shape extents.
        /// </summary>
        private void _ZoomToLeg(object sender, EventArgs e)
        {
            IntLegDirection cardinalDirection = (IntLegDirection)((ClonableToolStripMenuItem)sender).Tag;

            if (cardinalDirection == IntLegDirection.Undefined)
            {
                _Viewer.VisibleExtent = _Viewer.Extent;
                return;
            }

            // IndexOf returns the first leg whose direction matches, so when two legs share a
            // direction, both of their menu items zoom to the earlier leg. The index found is the
            // key CopyLeg used in _LegShapes.
            int legIndex = _CardinalDirections.ToList().IndexOf(cardinalDirection);
            List<DRAROVEL_Shape> legShapes = _LegShapes[legIndex];
            DRAROVEL_Extent extent = GetLegExtent(legShapes);
            _Viewer.VisibleExtent = extent;
        }
        #endregion
        #endregion

        #region Private Methods

        #region private void PopulateZoomMenu()
        /// <summary>
        /// Rebuilds the drop-down from scratch: the full-intersection entry first, then one entry
        /// per leg in leg order. Clearing first keeps repeated calls from stacking duplicate items,
        /// and the method returns early while the leg arrays are unallocated.
        /// </summary>
        private void PopulateZoomMenu()
        {
            if (_CardinalDirections == null) return;

            ZoomToLegMenuButton.DropDownItems.Clear();
            ZoomToLegMenuButton.DropDownItems.Add(
                CreateZoomToLegMenuItem(IntLegDirection.Undefined));

            // Undefined directions are skipped here so that value stays reserved for the
            // full-intersection entry handled in _ZoomToLeg.
            foreach (var cardinalDirection in 
                _CardinalDirections.Where(dir => dir != IntLegDirection.Undefined))
                ZoomToLegMenuButton.DropDownItems.Add(
                    CreateZoomToLegMenuItem(cardinalDirection));
        }
        #endregion
        #region private ClonableToolStripMenuItem CreateZoomToLegMenuItem(IntLegDirection leg)
        /// <summary>
        /// Creates one menu item whose Tag carries the direction back to _ZoomToLeg. Its text is
        /// "Zoom to Full Intersection" for Undefined; otherwise it is the enum name wrapped in
        /// "Zoom to" and "Leg".
        /// </summary>
        private ClonableToolStripMenuItem CreateZoomToLegMenuItem(IntLegDirection leg)
        {
            var MenuItem = new ClonableToolStripMenuItem()
            {
                Tag = leg,
                Text = leg == IntLegDirection.Undefined ? 
                    "Zoom to Full Intersection" 
                    : "Zoom to " + leg + " Leg"
            };
            MenuItem.Click += _ZoomToLeg;
            return MenuItem;
        }
        #endregion
        #region private void AddRoadLabels(int multiplier)
        /// <summary>
        /// Adds three placeholder road-label arcs to the model set, all on the poly-leg layer with
        /// zero-width gray lines. multiplier scales the model's width and must match the value
        /// PopulateMap uses for the background polygon, because both place shapes with the same
        /// terms. CopyLeg replaces the placeholder text per leg according to each arc's Tag.
        /// </summary>
        private void AddRoadLabels(int multiplier)
        {
            DRAROVEL_LayerVector layer = (DRAROVEL_LayerVector)_PolyLegLayer.DRAROVELLayer;

            //Add North-South label which contains "label" "Something Rd" and is placed west of the model and vertical 
            DRAROVEL_Shape shape = layer.CreateShape(DRAROVEL_ShapeType.Arc);
            // Tag 0 is read back in CopyLeg as LineField value 0, EWRoadName, so the copies of
            // this arc get the plain leg name.
            shape.Tag = (IntPtr)0;
            shape.Lock(DRAROVEL_Lock.Extent);
            shape.AddPart();
            // With _XStart -160, _SeparatorSize 20 and _SymbolSize 60, this arc sits at x = -160 -
            // 30 - 30 = -220, just outside the background polygon's left edge at -210, and runs
            // upward from _YStart + 420 to _YStart + 780.
            shape.AddPoint(DRAROVEL_Utils.GisPoint(_XStart - _SeparatorSize * 1.5 - _SymbolSize / 2, _YStart + 3 * _SeparatorSize + 6 * _SymbolSize));
            shape.AddPoint(DRAROVEL_Utils.GisPoint(_XStart - _SeparatorSize * 1.5 - _SymbolSize / 2, _YStart + 3 * _SeparatorSize + 12 * _SymbolSize));
            shape.Params.Line.Color = Color.Gray;
            shape.Params.Line.OutlineWidth = 0;
            shape.Params.Line.Width = 0;
            shape.SetField("label", "Something Rd.");
            shape.Params.Labels.Value = "Something Rd.";
            shape.Unlock();
            _Modelshapes.Add(shape);

            //Add label which contains "label" "Something Rd" and is placed east of the model and vertical. 
            shape = layer.CreateShape(DRAROVEL_ShapeType.Arc);
            shape.Tag = (IntPtr)0;
            shape.Lock(DRAROVEL_Lock.Extent);
            shape.AddPart();
            // With multiplier 3 the x is -160 + 300 + 50 + 30 = 220, mirroring the first arc on
            // the right. It runs downward from _YStart + 780 to _YStart + 420, the opposite
            // direction to the first arc.
            shape.AddPoint(DRAROVEL_Utils.GisPoint(_XStart + (multiplier + 2) * _SymbolSize + 2.5 * _SeparatorSize + _SymbolSize / 2, _YStart + 12 * _SymbolSize + 3 * _SeparatorSize));
            shape.AddPoint(DRAROVEL_Utils.GisPoint(_XStart + (multiplier + 2) * _SymbolSize + 2.5 * _SeparatorSize + _SymbolSize / 2, _YStart + 12 * _SymbolSize + 3 * _SeparatorSize - 6 * _SymbolSize));
            shape.Params.Line.Color = Color.Gray;
            shape.Params.Line.OutlineWidth = 0;
            shape.Params.Line.Width = 0;
            shape.SetField("label", "Something Rd.");
            shape.Params.Labels.Value = "Something Rd.";
            shape.Unlock();
            _Modelshapes.Add(shape);

            //Add the East-West road label and place it north of the model.
            shape = layer.CreateShape(DRAROVEL_ShapeType.Arc);
            // Tag 1 is LineField.NRoadName, so CopyLeg replaces this text with the leg name plus
            // the PR number and milepoint.
            shape.Tag = (IntPtr)1;
            shape.Lock(DRAROVEL_Lock.Extent);
            shape.AddPart();
            shape.AddPoint(DRAROVEL_Utils.GisPoint(_XStart - _SeparatorSize - _SymbolSize * 2, _YStart + 12 * _SymbolSize + 3 * _SeparatorSize));
            // Spans x from -300 to 300 at y = _YStart + 780, the same height as the top of the
            // background polygon, so after rotation it lies across the far end of each leg.
            shape.AddPoint(DRAROVEL_Utils.GisPoint(_XStart + (multiplier + 2) * _SymbolSize + 2 * _SeparatorSize + _SymbolSize * 2, _YStart + 12 * _SymbolSize + 3 * _SeparatorSize));
            shape.Params.Line.Color = Color.Gray;
            shape.Params.Line.OutlineWidth = 0;
            shape.Params.Line.Width = 0;
            shape.SetField("label", "Something Rd.");
            shape.Params.Labels.Value = "Something Rd.";
            shape.Unlock();
            _Modelshapes.Add(shape);
        }
        #endregion
        #region private void CopyLeg(IntLegDirection directionLeg, double degrees, int legIndex)
        /// <summary>
        /// Makes a rotated copy of every model shape for one leg, in the model's own layer, copying
        /// only part 0. On the poly-leg and top layers, polygons also get fill and outline, and
        /// arcs get line style plus label text and placement. Labeled arcs go to _Labelshapes and
        /// top-layer polygons to this leg's entry in _LegShapes. PopulateMap must already have set
        /// the collections and _CenterLabel, and the leg arrays must be filled for legIndex.
        /// </summary>
        private void CopyLeg(IntLegDirection directionLeg, double degrees, int legIndex)
        {
            int np = 0;
            double clockwiserotation = (double)Degrees.ToRadians(degrees);
            List<DRAROVEL_Shape> nshapes = new List<DRAROVEL_Shape>();

            for (int i = 0; i < _Modelshapes.Count; i++)
            {
                np = _Modelshapes[i].GetNumPoints();
                DRAROVEL_ShapeType type = _Modelshapes[i].ShapeType;
                DRAROVEL_LayerVector vlayer = _Modelshapes[i].Layer; // layer of the model shape
                DRAROVEL_Shape deepcopy = vlayer.CreateShape(type);
                deepcopy.AddPart();

                for (int j = 0; j < np; j++)  // for each point in the model.....
                {
                    DRAROVEL_Point ptg = _Modelshapes[i].GetPoint(0, j);
                    // Rotates the point clockwise about the origin by the leg's angle: x' = x cos
                    // θ + y sin θ and y' = y cos θ - x sin θ. At 90 degrees the model point (0,
                    // 100) becomes (100, 0), so a model pointing along +Y is turned to point along
                    // +X.
                    deepcopy.AddPoint(DRAROVEL_Utils.GisPoint(ptg.X * Math.Cos(clockwiserotation) + ptg.Y * Math.Sin(clockwiserotation), ptg.Y * Math.Cos(clockwiserotation) - ptg.X * Math.Sin(clockwiserotation)));  // rotate according to the direction
                }
                if ((vlayer == _PolyLegLayer.DRAROVELLayer) || (vlayer == _TopLayer.DRAROVELLayer))  // set attributes of road lines and Intersection design shapes ( not images)
                {
                    if (type == DRAROVEL_ShapeType.Polygon)
                    {
                        deepcopy.Params.Area.Color = _Modelshapes[i].Params.Area.Color;
                        deepcopy.Params.Area.OutlineColor = _Modelshapes[i].Params.Area.OutlineColor;
                        deepcopy.Params.Area.OutlineWidth = _Modelshapes[i].Params.Area.OutlineWidth;
                        // Only top-layer polygons are recorded for the leg; the gray background
                        // polygon on the poly-leg layer is styled but takes no part in zoom
                        // extents.
                        if (vlayer == _TopLayer.DRAROVELLayer)
                            nshapes.Add(deepcopy);
                    }
                    else if (type == DRAROVEL_ShapeType.Arc)
                    {
                        deepcopy.Params.Line.Width = _Modelshapes[i].Params.Line.Width;
                        deepcopy.Params.Line.Color = _Modelshapes[i].Params.Line.Color;
                        deepcopy.Params.Line.Style = _Modelshapes[i].Params.Line.Style;
                        // The Tag set on the model arc selects how the label text is built; an arc
                        // whose LineField matches no case gets no label text from this switch.
                        LineField f = (LineField)_Modelshapes[i].Tag;

                        switch (f)
                        {
                            case LineField.BlockSize:
                                deepcopy.SetField("label", _Modelshapes[i].GetField("label"));
                                deepcopy.Params.Labels.Value = _Modelshapes[i].Params.Labels.Value;
                                deepcopy.Params.Labels.AssignSizeToFont((float)(7));
                                deepcopy.Params.Labels.Color = Color.Black;
                                deepcopy.Params.Labels.FontColor = Color.Black;
                                break;
                            case LineField.NRoadName:
                                // For a leg named "Elm Ave" with PR 42 and milepoint 1.5, the
                                // label reads "Elm Ave, PR: 42 MP: 1.5"; the "PR:" substring is
                                // used later to recognise this label.
                                string roadLabel = _LegNames[legIndex] + ", PR: " + _PRNos[legIndex].ToString() + " MP: " + _Milepoints[legIndex].ToString();
                                deepcopy.SetField("label", roadLabel);
                                deepcopy.Params.Labels.Value = roadLabel;
                                deepcopy.Params.Labels.AssignSizeToFont((float)(9));
                                break;
                            case LineField.EWRoadName:
                                deepcopy.SetField("label", _LegNames[legIndex]);
                                deepcopy.Params.Labels.Value = _LegNames[legIndex];
                                deepcopy.Params.Labels.AssignSizeToFont((float)(9));
                                break;
                        }
                        deepcopy.Params.Labels.Alignment = DRAROVEL_LabelAlignment.Center;
                        // GetAngle gives the copied line's direction in radians. Lines whose angle
                        // modulo 2π exceeds π take Rotate = angle + π/2 with Up positions; the
                        // rest take angle - π/2 with Down positions, and both results are wrapped
                        // into 0 to 2π. Example: a line at 3π/2 gets (3π/2 + π/2) mod 2π = 0, and
                        // a line at π/2 gets π/2 - π/2 = 0, so both labels come out horizontal.
                        double angle = deepcopy.GetAngle(false);
                        if (angle % (2f * Math.PI) > Math.PI)
                        {
                            deepcopy.Params.Labels.Rotate = (angle + (Math.PI) / 2) % (2f * Math.PI);  //normalize rolabel to match line
                            if (deepcopy.Params.Labels.Rotate < 0)
                                deepcopy.Params.Labels.Rotate += 2f * Math.PI;
                            // Placement order: the PR label is centered above the line. Horizontal
                            // labels choose a side from the centroid's x. Other labels use UpRight
                            // when the centroid is above the viewer center with Rotate in π/4 to
                            // π/2 or 5π/4 to 3π/2, or below it with Rotate in π/2 to 3π/4 or 3π/2
                            // to 7π/4; all remaining labels use UpLeft.
                            if (((LineField)_Modelshapes[i].Tag).Equals(LineField.NRoadName))
                            {
                                deepcopy.Params.Labels.Position = DRAROVEL_LabelPosition.UpCenter;
                            }
                            else if (IsHorizontal(deepcopy.Params.Labels.Rotate))
                            {
                                // A horizontal label whose copy has its centroid left of the
                                // viewer center uses UpRight; otherwise it uses UpLeft.
                                if (deepcopy.Centroid().X < _Viewer.Center.X)
                                    deepcopy.Params.Labels.Position = DRAROVEL_LabelPosition.UpRight;
                                else
                                    deepcopy.Params.Labels.Position = DRAROVEL_LabelPosition.UpLeft;
                            }
                            else if ((deepcopy.Centroid().Y > _Viewer.Center.Y) && ((deepcopy.Params.Labels.Rotate >= (Math.PI / 4) && deepcopy.Params.Labels.Rotate <= (Math.PI / 2)) || (deepcopy.Params.Labels.Rotate >= (5 * Math.PI / 4) && deepcopy.Params.Labels.Rotate <= (3 * Math.PI / 2))) || (deepcopy.Centroid().Y < _Viewer.Center.Y) && ((deepcopy.Params.Labels.Rotate >= (Math.PI / 2) && deepcopy.Params.Labels.Rotate <= (3 * Math.PI / 4)) || (deepcopy.Params.Labels.Rotate >= (3 * Math.PI / 2) && deepcopy.Params.Labels.Rotate <= (7 * Math.PI / 4))))
                                deepcopy.Params.Labels.Position = DRAROVEL_LabelPosition.UpRight;
                            else
                                deepcopy.Params.Labels.Position = DRAROVEL_LabelPosition.UpLeft;
                        }
                        else
                        {
                            // Lines at or below π take Rotate = angle - π/2; a negative result,
                            // such as -π/2 from angle 0, is lifted by 2π to 3π/2.
                            deepcopy.Params.Labels.Rotate = (angle - (Math.PI) / 2) % (2f * Math.PI);
                            if (deepcopy.Params.Labels.Rotate < 0)
                                deepcopy.Params.Labels.Rotate += 2 * Math.PI;
                            // This branch recognises the PR label by its text rather than its Tag
                            // and centers it below the line. The other labels choose DownRight or
                            // DownLeft by the same centroid and rotation tests as the Up branch.
                            if (deepcopy.Params.Labels.Value.Contains("PR:"))
                            {
                                deepcopy.Params.Labels.Position = DRAROVEL_LabelPosition.DownCenter;
                            }
                            else if (IsHorizontal(deepcopy.Params.Labels.Rotate))
                            {
                                if (deepcopy.Centroid().X < _Viewer.Center.X)
                                    deepcopy.Params.Labels.Position = DRAROVEL_LabelPosition.DownRight;
                                else
                                    deepcopy.Params.Labels.Position = DRAROVEL_LabelPosition.DownLeft;
                            }
                            else if ((deepcopy.Centroid().Y > _Viewer.Center.Y) && ((deepcopy.Params.Labels.Rotate >= (Math.PI / 4) && deepcopy.Params.Labels.Rotate <= (Math.PI / 2)) || (deepcopy.Params.Labels.Rotate >= (5 * Math.PI / 4) && deepcopy.Params.Labels.Rotate <= (3 * Math.PI / 2))) || (deepcopy.Centroid().Y < _Viewer.Center.Y) && ((deepcopy.Params.Labels.Rotate >= (Math.PI / 2) && deepcopy.Params.Labels.Rotate <= (3 * Math.PI / 4)) || (deepcopy.Params.Labels.Rotate >= (3 * Math.PI / 2) && deepcopy.Params.Labels.Rotate <= (7 * Math.PI / 4))))
                                deepcopy.Params.Labels.Position = DRAROVEL_LabelPosition.DownRight;
                            else
                                deepcopy.Params.Labels.Position = DRAROVEL_LabelPosition.DownLeft;
                        }
                        // Copying the Tag lets ResetBlockLabelSize find block-size labels among
                        // the copies when fonts are switched for printing.
                        deepcopy.Tag = _Modelshapes[i].Tag;
                        deepcopy.Params.Labels.Allocator = false;
                        _Labelshapes.Add(deepcopy);
                    }
                    // Copies of the center dashed line keep its geometry but hide their label.
                    if (_CenterLabel.Equals(_Modelshapes[i]))
                        deepcopy.Params.Labels.Visible = false;
                }
            }
            // Dictionary.Add throws on a key that is already present, so each leg index can be
            // copied once per dictionary; PopulateMap creates a fresh dictionary before its leg
            // loop.
            _LegShapes.Add(legIndex, nshapes);

        }
        #endregion
        #region private bool GetLegDirectionsAndSegments()
        /// <summary>
        /// Loads the legs around _Intersection and the road segments on each leg's PR number, and
        /// returns false after informing the user when the diagram cannot be drawn. The leg arrays
        /// are allocated here and passed by ref to CoreUtils, which fills them and returns the leg
        /// count. Exceptions are shown to the user rather than rethrown.
        /// </summary>
        private bool GetLegDirectionsAndSegments()
        {
            try
            {
                string sqlIntCheck = "SELECT * FROM FW_Intersection WHERE PtID=@PointID AND GS <> 0 ";
                // A row in FW_Intersection for this point with a nonzero GS value stops the
                // diagram with a warning.
                if (global::VELVATEC.Common.DB.DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sqlIntCheck, "@PointID", _Intersection.PointID).Rows.Count > 0)
                {
                    MessageBox.Show("Grade Separation Exists. Intersection Diagram not created.", "Grade Separation", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }

                // Intersection data
                _SegmentIDs = new int[8];
                // Eight slots per array set the most legs this form handles, matching the
                // leg-count check below.
                _CardinalDirections = new IntLegDirection[8];
                _Degrees = new int[8];
                _LegNames = new string[8];
                _FWSegments = new List<FWSegment>();

                // Segment data
                _PRNos = new int[8];
                _ControlSections = new int[8];
                _Milepoints = new decimal[8];
                _BMPs = new decimal[8];
                _EMPs = new decimal[8];

                int n = 0;

                // Returns the number of legs found and fills the arrays for this point; the loops
                // that follow read slots 0 to _TotalLegs - 1.
                _TotalLegs = CoreUtils.GetLegsDirectionsAndSegmentsFromPointID(
                    _Intersection.PointID,
                    (decimal)150,
                    ref _SegmentIDs,
                    ref _CardinalDirections,
                    ref _Degrees,
                    ref _LegNames,
                    ref _PRNos,
                    ref _ControlSections,
                    ref _Milepoints,
                    ref _BMPs,
                    ref _EMPs);

                // Zero legs is reported as an error rather than a warning.
                if (_TotalLegs == 0)
                {
                    MessageBox.Show("Error generating legs for selected intersection.", "Error generating Legs", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                // One leg or more than eight is refused with a warning. From here on, _TotalLegs
                // is between 2 and 8, so per-leg indexes stay within the eight-slot arrays.
                if (_TotalLegs == 1 || _TotalLegs > 8)
                {
                    MessageBox.Show(_TotalLegs.ToString() + " leg(s) found at this intersection. Need 2-8 Legs for a Intersection Diagram. Intersection Diagram not created.", "Invalid Number of Legs", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }


                    //query for segments coinciding with the PRNo and on creator/active leg intersection
                while (n < _TotalLegs)
                {
                    // For each leg, queries the segments on its PR number that touch the leg's
                    // milepoint and records them in _FWSegments with the leg index, the direction
                    // and an ascending flag.
                    int theprno = _PRNos[n];
                    decimal bmp, emp;
                    bool ascending;
                    // When the leg's BMP equals its milepoint, ascending is false and the query
                    // keeps segments that start at or before the milepoint and end after it.
                    // Otherwise ascending is true and the query keeps segments that start before
                    // the milepoint and end at or after it. With milepoint 2.5, a segment from 2.0
                    // to 2.5 matches only the ascending query, and one from 2.5 to 3.0 only the
                    // other.
                    if (_BMPs[n] == _Milepoints[n])
                    {
                        ascending = false;
                        bmp = _Milepoints[n];
                        emp = _Milepoints[n] + (decimal).0000;
                        sqlIntCheck = "SELECT ID, BMP, EMP, PRNo  FROM FW_FWSegMst WHERE PRNo=@PRNo AND EMP>@BMP AND BMP<=@EMP ";
                    }
                    else
                    {
                        ascending = true;
                        bmp = _Milepoints[n] - (decimal).0000;
                        emp = _Milepoints[n];
                        sqlIntCheck = "SELECT ID, BMP, EMP, PRNo  FROM FW_FWSegMst WHERE PRNo=@PRNo AND EMP>=@BMP AND BMP<@EMP ";
                    }
                    foreach (DataRow dr in global::VELVATEC.Common.DB.DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sqlIntCheck, "@PRNo", theprno, "@BMP", bmp, "@EMP", emp).Rows)
                    {
                        // bmp and emp are reused to hold each row's own range; the query has
                        // already run, so this does not change its parameters.
                        bmp = (decimal)dr["BMP"];
                        emp = (decimal)dr["EMP"];
                        FWSegment segment = new FWSegment((int)dr["ID"], //Segment ID
                            bmp, emp, theprno,
                            n,//legs index
                            _CardinalDirections[n],
                            ascending
                            );
                        _FWSegments.Add(segment);
                    }
                    n++; // Increment the leg

                }

                // The arrays are filled now, so this call builds the real zoom-to-leg entries.
                PopulateZoomMenu();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
            return true;
        }
        #endregion
        #region private DRAROVEL_Extent GetLegExtent(List<DRAROVEL_Shape> shapes)
        /// <summary>
        /// Starts from the first shape's extent and widens it with each shape's extent in turn,
        /// giving the box that encloses the whole leg. The list comes from _LegShapes.
        /// </summary>
        private DRAROVEL_Extent GetLegExtent(List<DRAROVEL_Shape> shapes)
        {
            Extent extent = (Extent)shapes[0].Extent;

            foreach (DRAROVEL_Shape shape in shapes)
            {
                extent = (Extent)DRAROVEL_Utils.GisMaxExtent(extent, shape.Extent);
            }
            return extent;
        }
        #endregion
        #region private bool IsHorizontal(double angle)
        /// <summary>
        /// Treats angles within 45 degrees of vertical as vertical and all others as horizontal,
        /// after folding the absolute value into 0 to 2π. Example: 0.2 rad is horizontal; π/3 ≈
        /// 1.05 rad lies in π/4 to 3π/4 and is vertical; -0.2 folds to 0.2 and is horizontal.
        /// </summary>
        private bool IsHorizontal(double angle)
        {
            angle = Math.Abs(angle) % (2 * Math.PI);
            bool vertical = ((angle >= (Math.PI / 4) && angle <= (3 * Math.PI / 4)) ||
                            (angle >= (5 * Math.PI / 4) && angle <= (7 * Math.PI / 4)));
            return !vertical;
        }
        #endregion
        #region private void LoadIntersection()
        /// <summary>
        /// Loads leg data and, only when that succeeds, builds the diagram and fits the view to it;
        /// any exception is shown to the user.
        /// </summary>
        private void LoadIntersection()
        {
            try
            {
                if (!GetLegDirectionsAndSegments())
                {
                    return;
                }

                PopulateMap();

                _Viewer.FullExtent();

            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        #endregion
        #region private void PopulateMap()
        /// <summary>
        /// Populates the sketch with the model shapes and adds a rotated copy of them for each intersection leg
        /// </summary>
        private void PopulateMap()
        {
            // ResetYStart reads _Degrees and _TotalLegs, so it must run after the legs are loaded
            // and before any model shape is placed, because the y coordinates below are offset by
            // _YStart.
            ResetYStart();

            // multiplier 3 and the _XStart of -160 set below make the model symmetric about x = 0.
            // The background polygon runs from x = -160 - 20 - 30 = -210 to -160 + 300 + 40 + 30 =
            // 210, so rotating about the origin swings each leg around the intersection center.
            int multiplier = 3;
            // center the model relative to zoom extent
            _XStart = - 160;

            // The four layers are reverted before anything is built. The poly-leg and top layers
            // then get a string "label" field that drives their labels; that field must exist
            // before AddRoadLabels and CopyLeg write to it.
            _MapLayer.DRAROVELLayer.RevertAll();
            _NumberLabelLayer.DRAROVELLayer.RevertAll();
            _PolyLegLayer.DRAROVELLayer.RevertAll();
            _TopLayer.DRAROVELLayer.RevertAll();

            ((DRAROVEL_LayerVector)_PolyLegLayer.DRAROVELLayer).AddField("label", DRAROVEL_FieldType.String, 255, 0);
            ((DRAROVEL_LayerVector)_PolyLegLayer.DRAROVELLayer).Params.Labels.Field = "label";
            ((DRAROVEL_LayerVector)_PolyLegLayer.DRAROVELLayer).Params.Labels.Alignment = DRAROVEL_LabelAlignment.Follow;
            ((DRAROVEL_LayerVector)_PolyLegLayer.DRAROVELLayer).Params.Labels.Visible = true;

            ((DRAROVEL_LayerVector)_TopLayer.DRAROVELLayer).AddField("label", DRAROVEL_FieldType.String, 255, 0);
            ((DRAROVEL_LayerVector)_TopLayer.DRAROVELLayer).Params.Labels.Field = "label";
            ((DRAROVEL_LayerVector)_TopLayer.DRAROVELLayer).Params.Labels.Alignment = DRAROVEL_LabelAlignment.Follow;
            ((DRAROVEL_LayerVector)_TopLayer.DRAROVELLayer).Params.Labels.Visible = true;

            // The shape collections are recreated on each build; CopyLeg needs _LegShapes to start
            // empty because it adds entries by leg index.
            _Labelshapes = new List<DRAROVEL_Shape>();
            _Modelshapes = new List<DRAROVEL_Shape>();
            _LegShapes = new Dictionary<int, List<DRAROVEL_Shape>>();

            //Add North-South And East-West road name tags
            AddRoadLabels(multiplier);

            //Add Background polygon in gray for the MTSO intersection
            DRAROVEL_Shape shape = ((DRAROVEL_LayerVector)_PolyLegLayer.DRAROVELLayer).CreateShape(DRAROVEL_ShapeType.Polygon);
            // Gray background rectangle for a leg, with x from -210 to 210 and y from 0 to _YStart
            // + 780; with _YStart 117 it reaches y = 897.
            shape.Lock(DRAROVEL_Lock.Extent);
            shape.AddPart();
            shape.AddPoint(DRAROVEL_Utils.GisPoint(_XStart - _SeparatorSize - _SymbolSize / 2, 0));
            shape.AddPoint(DRAROVEL_Utils.GisPoint(_XStart - _SeparatorSize - _SymbolSize / 2, _YStart + 12 * _SymbolSize + 3 * _SeparatorSize));
            shape.AddPoint(DRAROVEL_Utils.GisPoint(_XStart + (multiplier + 2) * _SymbolSize + 2 * _SeparatorSize + _SymbolSize / 2, _YStart + 12 * _SymbolSize + 3 * _SeparatorSize));
            shape.AddPoint(DRAROVEL_Utils.GisPoint(_XStart + (multiplier + 2) * _SymbolSize + 2 * _SeparatorSize + _SymbolSize / 2, 0));
            shape.Params.Area.Color = Color.Gray;
            shape.Params.Area.OutlineWidth = 0;
            shape.Unlock();
            _Modelshapes.Add(shape);

            //Add Vertical line in middle to divide 4 corners of MTSO (left/right and top/bottom)
            shape = ((DRAROVEL_LayerVector)_TopLayer.DRAROVELLayer).CreateShape(DRAROVEL_ShapeType.Arc);
            // Dashed center line from the origin up to _YStart - 110; the labels of its copies are
            // hidden through _CenterLabel.
            shape.Lock(DRAROVEL_Lock.Extent);
            shape.AddPart();
            shape.AddPoint(DRAROVEL_Utils.GisPoint(0, 0));
            shape.AddPoint(DRAROVEL_Utils.GisPoint(0, _YStart - 80 - _SymbolSize / 2));
            shape.Params.Line.Width = -6;
            shape.Params.Line.Color = Color.Black;
            shape.Params.Line.Style = DRAROVEL_PenStyle.Dash;
            shape.Unlock();
            _Modelshapes.Add(shape);
            _CenterLabel = shape;

            // Block size beneath Minor
            int newy = _YStart;
            newy += 3 * _SymbolSize + _SeparatorSize;	// move down a little

            //Add Block 1 size backdrop
            shape = ((DRAROVEL_LayerVector)_TopLayer.DRAROVELLayer).CreateShape(DRAROVEL_ShapeType.Polygon);
            // Block 1 backdrop triangle. With multiplier 3 its points are (-100, _YStart - 110),
            // (-190, _YStart - 30) and (-10, _YStart - 30), so its tip sits at the same height as
            // the end of the center line.
            shape.Lock(DRAROVEL_Lock.Extent);
            shape.AddPart();
            shape.AddPoint(DRAROVEL_Utils.GisPoint(_XStart - _SymbolSize / 2 + multiplier * _SymbolSize / 2,
                (_YStart - 80) - _SymbolSize / 2));

            shape.AddPoint(DRAROVEL_Utils.GisPoint(_XStart - _SymbolSize / 2, _YStart - _SymbolSize / 2));
            shape.AddPoint(DRAROVEL_Utils.GisPoint(_XStart + multiplier * _SymbolSize - _SymbolSize / 2, _YStart - _SymbolSize / 2));
            shape.Params.Area.Color = Color.Gray;
            shape.Unlock();
            _Modelshapes.Add(shape);

            //Add backdrop for block 2 size
            newy = _YStart + 3 * _SymbolSize + _SeparatorSize;
            shape = ((DRAROVEL_LayerVector)_TopLayer.DRAROVELLayer).CreateShape(DRAROVEL_ShapeType.Polygon);
            // Block 2 backdrop triangle with newy = _YStart + 200; its points are (10, _YStart +
            // 650), (190, _YStart + 650) and (100, _YStart + 740).
            shape.Lock(DRAROVEL_Lock.Extent);
            shape.AddPart();
            shape.AddPoint(DRAROVEL_Utils.GisPoint(_XStart + multiplier * _SymbolSize + _SeparatorSize - _SymbolSize / 2,
                newy + 8 * _SymbolSize - _SymbolSize / 2));
            shape.AddPoint(DRAROVEL_Utils.GisPoint(_XStart + (multiplier + 3) * _SymbolSize + _SeparatorSize - _SymbolSize / 2,
                newy + 8 * _SymbolSize - _SymbolSize / 2));
            shape.AddPoint(DRAROVEL_Utils.GisPoint(_XStart + (multiplier + 1) * _SymbolSize + _SeparatorSize,
                newy + 9 * _SymbolSize));
            shape.Params.Area.Color = Color.Gray;
            shape.Unlock();
            _Modelshapes.Add(shape);

            //Create the shapes / Add legs to models (North, south, east or west)
            for (int i = 0; i < _TotalLegs; i++)
            {
                // Each leg gets a full rotated copy of the model, turned by its own degrees; the
                // copies for leg i are keyed by i in _LegShapes.
                CopyLeg(_CardinalDirections[i], _Degrees[i], i);
            }

            foreach (var shape1 in _Modelshapes)  // make all of the modelshapes hidden when viewing.  This keeps from having up to 128 icons on the screen.
            {
                shape1.IsHidden = true;
            }
            // The zoom handler is attached only after the leg shapes exist, because ResetImageSize
            // iterates _LegShapes.
            _Viewer.ZoomChange += _Viewer_ZoomChange;
            // Label size 10 matches ResetFontSizeForDisplay; Update redraws before the marker
            // sizes are set for the current zoom.
            ResetImageLabelSize(10);
            _Viewer.Update();
            ResetImageSize();
        }
        #endregion
        #region private void SetMapModeToolbarButtons()
        /// <summary>
        /// Keeps the Pan and Zoom buttons' checked state in step with the viewer mode; in Select
        /// mode both are unchecked.
        /// </summary>
        private void SetMapModeToolbarButtons()
        {
            _PanButton.Checked = (_Viewer.Mode == DRAROVEL_ViewerMode.Drag);
            _ZoomButton.Checked = (_Viewer.Mode == DRAROVEL_ViewerMode.Zoom);
        }
        #endregion
        #region private void ZoomOut()
        /// <summary>
        /// Halves the zoom factor, so 4 becomes 2, showing a wait cursor that is restored even if
        /// setting the zoom throws. An empty viewer is left untouched.
        /// </summary>
        private void ZoomOut()
        {
            if (_Viewer.IsEmpty)
                return;

            Cursor savedCursor = Cursor;
            try
            {
                Cursor = Cursors.WaitCursor;
                _Viewer.Zoom = _Viewer.Zoom / 2;
            }
            finally
            {
                Cursor = savedCursor;
            }
        }
        #endregion
        #region private void ZoomtoFullExtent()
        /// <summary>
        /// Fits the view to all layer content, with the same empty check and cursor handling as
        /// ZoomOut.
        /// </summary>
        private void ZoomtoFullExtent()
        {
            if (_Viewer.IsEmpty)
                return;

            Cursor savedCursor = Cursor;
            try
            {
                Cursor = Cursors.WaitCursor;
                _Viewer.FullExtent();
            }
            finally
            {
                Cursor = savedCursor;
            }
        }
        #endregion
        #region private void ResetImageSize()
        private void ResetImageSize()
        {
            // Marker size is the zoom times -_SymbolSize, truncated, plus 2: at zoom 0.5 that
            // gives -30 + 2 = -28.
            int pixelsize = (int)(_Viewer.Zoom * -_SymbolSize);

            foreach (var legShapes in _LegShapes)
            {
                foreach (var shape in legShapes.Value)
                {
                    // Only _MapLayer shapes within the per-leg lists are resized.
                    if (shape.Layer == _MapLayer.DRAROVELLayer)
                    {
                        shape.Params.Marker.Size = pixelsize + 2;
                    }
                }
            }
        }

        #endregion
        #region private void ResetImageLabelSize(int size)
        /// <summary>
        /// Applies the size, colors, bold style and outline settings to the labels of copies on the
        /// number-label layer; copies on other layers are left alone.
        /// </summary>
        private void ResetImageLabelSize(int size)
        {
            
               foreach (var shape in _Labelshapes)
                {
                    if (shape.Layer == _NumberLabelLayer.DRAROVELLayer)
                    {
                        shape.Params.Labels.AssignSizeToFont(size);
                        shape.Params.Labels.Color = Color.Black;
                        shape.Params.Labels.FontColor = Color.Yellow;
                        shape.Params.Labels.AssignStyleToFont(FontStyle.Bold);
                        shape.Params.Labels.OutlineStyle = DRAROVEL_PenStyle.Clear;
                        shape.Params.Labels.OutlineColor = Color.Black;
                   }
               }
            
        }
        #endregion
        #region private void ResetRoadLabelSize(int size)
        /// <summary>
        /// Sets the font size of labels on poly-leg layer copies, the road-name arcs, and leaves
        /// top-layer labels alone.
        /// </summary>
        private void ResetRoadLabelSize(int size)
        {
           
                foreach (var shape in _Labelshapes)
                {
                    if (shape.Layer == _PolyLegLayer.DRAROVELLayer)
                    {
                        shape.Params.Labels.AssignSizeToFont(size);
                    }
                }
            
        }
        #endregion
        #region private void ResetBlockLabelSize(int size)
        /// <summary>
        /// Resizes labels whose copied Tag is LineField.BlockSize, on any layer.
        /// </summary>
        private void ResetBlockLabelSize(int size)
        {
            foreach (var shape in _Labelshapes)
            {
                if ((LineField)shape.Tag == LineField.BlockSize)
                {
                    shape.Params.Labels.AssignSizeToFont(size);
                }
            }
        }
        #endregion
        #region private void SetFontSizeForPrinting()
        /// <summary>
        /// Print sizes are smaller than display sizes: 3 for number labels, and 5 for block and
        /// road labels.
        /// </summary>
        private void SetFontSizeForPrinting()
        {
            ResetImageLabelSize(3);
            ResetBlockLabelSize(5);
            ResetRoadLabelSize(5);
        }
        #endregion
        #region private void ResetFontSizeForDisplay()
        /// <summary>
        /// Restores 10, 9 and 9, the sizes PopulateMap and CopyLeg assign to these labels when the
        /// diagram is built.
        /// </summary>
        private void ResetFontSizeForDisplay()
        {
            ResetImageLabelSize(10);
            ResetBlockLabelSize(9);
            ResetRoadLabelSize(9);
        }
        #endregion

        #region private void ResetYStart()
        /// <summary>
        /// Sets _YStart from the smallest angle between any two legs, so the model's starting
        /// distance from the origin follows how closely the legs are packed.
        /// </summary>
        private void ResetYStart()
        {
            // The search starts at 90, so gaps of 90 degrees or more all count as 90.
            double smallestangle = 90;
            for (int i = 0; i < _TotalLegs; i++)
            {
                double one = _Degrees[i];
                for (int j = 0; j < _TotalLegs; j++)
                {
                    if (i != j)
                    {
                        if (Math.Abs(one - _Degrees[j]) < smallestangle)
                            smallestangle = Math.Abs(one - _Degrees[j]);
                        // Adding 360 covers gaps that wrap past 0: legs at 350 and 10 degrees give
                        // |10 + 360 - 350| = 20.
                        if (Math.Abs(one + 360 - _Degrees[j]) < smallestangle)
                            smallestangle = Math.Abs(one + 360 - _Degrees[j]);
                    }
                }
            }

            double v = -68.2121034494;
            double w = 0.0622160396449;
            double x = 8621.03923563;
            double y = -1.35558530634;
            // Computes (v·w + x·s^y) / (w + s^y), where s is the smallest gap. y is negative, so
            // s^y grows as s shrinks and pulls the result toward x. For s = 90, s^y ≈ 0.00224 and
            // the expression is about 234.
            int yStart = (int)((v * w + x * Math.Pow(smallestangle, y)) / (w + Math.Pow(smallestangle, y)));
            // Halving gives the final start, about 117 for the 90-degree case.
            yStart = yStart / 2;
            _YStart = yStart;

        }
        #endregion

        #region private void SetUpViewer()
        /// <summary>
        /// Places the viewer in the table's middle row spanning both columns and reapplies its
        /// settings over the designer's, including the coordinate system passed in. It also wires
        /// the click handler, sets Select mode and uses the intersection's stored name as both the
        /// print title and the form caption. _Intersection must be set before this runs.
        /// </summary>
        private void SetUpViewer(DRAROVEL_CSCoordinateSystem cs)
        {
            this._TableLayoutPanel.Controls.Add(this._Viewer, 0, 1);
            this._Viewer.AllowDrop = true;
            this._Viewer.AutoCenter = true;
            this._Viewer.BackColor = System.Drawing.SystemColors.Window;
            this._Viewer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._Viewer.Copyright = "LorlaRel Developer Kernel. 10.42.0.15400  (c)2000-2016 LorlaRel. ALL RIGHTS RESERVED.";
            this._Viewer.CS = cs;
            this._Viewer.Device = DRAROVEL_Device.WPF;
            this._Viewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this._Viewer.FullPaint = true;
            this._Viewer.MultiUserMode = DRAROVEL_MultiUser.Default;
            this._Viewer.Name = "ScratchMap_Viewer";
            this._TableLayoutPanel.SetColumnSpan(this._Viewer, 2);
            this._Viewer.PrinterModeForceBitmap = false;
            this._Viewer.PrinterTileSize = 1024;
            this._Viewer.RotationAngle = 0D;
            this._Viewer.ScaleAsFloat = 1D;
            this._Viewer.ScaleAsText = "1:1";
            this._Viewer.SelectionColor = System.Drawing.Color.White;
            this._Viewer.SelectionPattern = null;
            this._Viewer.TabIndex = 27;
            this._Viewer.MouseDown += _Viewer_MouseDown;
            _Viewer.Mode = DRAROVEL_ViewerMode.Select;
            _Viewer.PrintTitle = OMDAL.Intersection.Load(_Intersection.ID).Name;
            _Viewer.PrintSubtitle = null;
            _Viewer.PrintFooter = null;
            Text = "Intersection Diagram: " + _Viewer.PrintTitle;
        }
        #endregion

        #endregion

        #region Form Methods
        #region protected override void Dispose(bool disposing)
        /// <summary>
        /// Disposes the designer components container when disposing is true, then defers to the
        /// base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region private void InitializeComponent()
        /// <summary>
        /// Designer layout: a three-row table with the map toolbar on top, the viewer in the
        /// stretching middle row and the Close and Print Diagram buttons at the bottom. The viewer
        /// starts with an unknown coordinate system that SetUpViewer replaces. The zoom-to-leg
        /// drop-down is created empty and filled by PopulateZoomMenu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DRAROVEL_CSUnknownCoordinateSystem _Viewer_CS = new DRAROVEL_CSUnknownCoordinateSystem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IntersectionDiagramForm));
            this._FlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._CancelButton = new System.Windows.Forms.Button();
            this._ReportButton = new System.Windows.Forms.Button();
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._Viewer = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd();
            this._MapToolStrip = new System.Windows.Forms.ToolStrip();
            this._PanButton = new System.Windows.Forms.ToolStripButton();
            this._ZoomButton = new System.Windows.Forms.ToolStripButton();
            this._toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this._ZoomOutButton = new System.Windows.Forms.ToolStripButton();
            this._ZoomToFullExtentButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ZoomToLegMenuButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this._PrintFormButton = new System.Windows.Forms.Button();
            this._PrintDiagramContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._PrintAllLegsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._PrintCurrentViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clonableToolStripMenuItem1 = new DALRINOR.WinForms.Controls.ClonableToolStripMenuItem();
            this._FlowLayoutPanel.SuspendLayout();
            this._TableLayoutPanel.SuspendLayout();
            this._MapToolStrip.SuspendLayout();
            this._PrintDiagramContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _FlowLayoutPanel
            // 
            this._FlowLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._FlowLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._FlowLayoutPanel.Controls.Add(this._CancelButton);
            this._FlowLayoutPanel.Controls.Add(this._ReportButton);
            this._FlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._FlowLayoutPanel.Location = new System.Drawing.Point(374, 977);
            this._FlowLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._FlowLayoutPanel.Name = "_FlowLayoutPanel";
            this._FlowLayoutPanel.Size = new System.Drawing.Size(798, 44);
            this._FlowLayoutPanel.TabIndex = 29;
            this._FlowLayoutPanel.WrapContents = false;
            // 
            // _CancelButton
            // 
            this._CancelButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._CancelButton.Location = new System.Drawing.Point(714, 4);
            this._CancelButton.Margin = new System.Windows.Forms.Padding(1, 4, 1, 4);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Size = new System.Drawing.Size(83, 34);
            this._CancelButton.TabIndex = 32;
            this._CancelButton.Text = "&Close";
            this._CancelButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // _ReportButton
            // 
            this._ReportButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._ReportButton.AutoSize = true;
            this._ReportButton.Location = new System.Drawing.Point(576, 4);
            this._ReportButton.Margin = new System.Windows.Forms.Padding(1, 4, 1, 4);
            this._ReportButton.Name = "_ReportButton";
            this._ReportButton.Size = new System.Drawing.Size(136, 34);
            this._ReportButton.TabIndex = 37;
            this._ReportButton.Text = "&Print Diagram";
            this._ReportButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._ReportButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ReportButton.UseVisualStyleBackColor = true;
            this._ReportButton.Click += new System.EventHandler(this._PrintButton_Click);
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanel.ColumnCount = 2;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 75.4717F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 24.5283F));
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 3;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.Size = new System.Drawing.Size(1172, 977);
            this._TableLayoutPanel.TabIndex = 28;
            this._TableLayoutPanel.Controls.Add(this._Viewer, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._MapToolStrip, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._FlowLayoutPanel, 0, 2);
            this._TableLayoutPanel.SetColumnSpan(this._FlowLayoutPanel, 2);
            // 
            // _Viewer
            // 
            this._Viewer.BackColor = System.Drawing.SystemColors.Window;
            this._Viewer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._Viewer.Copyright = "LorlaRel Developer Kernel. 10.42.0.15400  (c)2000-2016 LorlaRel. ALL RIGHTS RESERVED.";
            _Viewer_CS.DescriptionEx = null;
            _Viewer_CS.ReversedCoordinates = false;
            this._Viewer.CS = _Viewer_CS;
            this._Viewer.Cursor = System.Windows.Forms.Cursors.Default;
            this._Viewer.CursorForDrag = System.Windows.Forms.Cursors.Default;
            this._Viewer.CursorForEdit = System.Windows.Forms.Cursors.Default;
            this._Viewer.CursorForSelect = System.Windows.Forms.Cursors.Default;
            this._Viewer.CursorForUserDefined = System.Windows.Forms.Cursors.Default;
            this._Viewer.CursorForZoom = System.Windows.Forms.Cursors.Default;
            this._Viewer.CursorForZoomEx = System.Windows.Forms.Cursors.Default;
            this._Viewer.Device = LorlaRel.RENNORIX.DRAROVEL_Device.WPF;
            this._Viewer.FullPaint = true;
            this._Viewer.Location = new System.Drawing.Point(3, 52);
            this._Viewer.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._Viewer.MultiUserMode = LorlaRel.RENNORIX.DRAROVEL_MultiUser.Default;
            this._Viewer.Name = "_Viewer";
            this._Viewer.PrinterModeForceBitmap = false;
            this._Viewer.PrinterTileSize = 2700;
            this._Viewer.PrintFooter = null;
            this._Viewer.PrintFooterFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._Viewer.PrintFooterFontColor = System.Drawing.SystemColors.WindowText;
            this._Viewer.PrintSubtitle = null;
            this._Viewer.PrintSubtitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._Viewer.PrintSubtitleFontColor = System.Drawing.SystemColors.WindowText;
            this._Viewer.PrintTitle = null;
            this._Viewer.PrintTitleFont = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._Viewer.PrintTitleFontColor = System.Drawing.SystemColors.WindowText;
            this._Viewer.RotationAngle = 0D;
            this._Viewer.ScaleAsFloat = 1D;
            this._Viewer.ScaleAsText = "1:1";
            this._Viewer.SelectionColor = System.Drawing.Color.White;
            this._Viewer.SelectionPattern = ((System.Drawing.Bitmap)(resources.GetObject("_Viewer.SelectionPattern")));
            this._Viewer.Size = new System.Drawing.Size(116, 130);
            this._Viewer.TabIndex = 0;
            this._Viewer.TemporaryScaleInternal = 0D;
            this._Viewer.View3D = false;
            this._Viewer.ViewportOffset = new System.Drawing.Point(0, 0);
            this._Viewer.ZoomEx = 15.047123889803848D;
            // 
            // _MapToolStrip
            // 
            this._TableLayoutPanel.SetColumnSpan(this._MapToolStrip, 2);
            this._MapToolStrip.Dock = System.Windows.Forms.DockStyle.Fill;
            this._MapToolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            this._MapToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._PanButton,
            this._ZoomButton,
            this._toolStripSeparator,
            this._ZoomOutButton,
            this._ZoomToFullExtentButton,
            this.toolStripSeparator1,
            this.ZoomToLegMenuButton,
            this.toolStripButton1});
            this._MapToolStrip.Location = new System.Drawing.Point(0, 0);
            this._MapToolStrip.Name = "_MapToolStrip";
            this._MapToolStrip.Padding = new System.Windows.Forms.Padding(1);
            this._MapToolStrip.Size = new System.Drawing.Size(1172, 48);
            this._MapToolStrip.Stretch = true;
            this._MapToolStrip.TabIndex = 9;
            this._MapToolStrip.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical270;
            // 
            // _PanButton
            // 
            this._PanButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._PanButton.Margin = new System.Windows.Forms.Padding(4);
            this._PanButton.Name = "_PanButton";
            this._PanButton.Size = new System.Drawing.Size(36, 38);
            this._PanButton.ToolTipText = "Pan";
            this._PanButton.Click += new System.EventHandler(this.MapToolBar_Button_Click);
            // 
            // _ZoomButton
            // 
            this._ZoomButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._ZoomButton.Margin = new System.Windows.Forms.Padding(4);
            this._ZoomButton.Name = "_ZoomButton";
            this._ZoomButton.Size = new System.Drawing.Size(36, 38);
            this._ZoomButton.ToolTipText = "Zoom to Target";
            this._ZoomButton.Click += new System.EventHandler(this.MapToolBar_Button_Click);
            // 
            // _toolStripSeparator
            // 
            this._toolStripSeparator.Name = "_toolStripSeparator";
            this._toolStripSeparator.Size = new System.Drawing.Size(6, 46);
            this._toolStripSeparator.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical270;
            // 
            // _ZoomOutButton
            // 
            this._ZoomOutButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._ZoomOutButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._ZoomOutButton.Margin = new System.Windows.Forms.Padding(4);
            this._ZoomOutButton.Name = "_ZoomOutButton";
            this._ZoomOutButton.Size = new System.Drawing.Size(36, 38);
            this._ZoomOutButton.ToolTipText = "Zoom Out";
            this._ZoomOutButton.Click += new System.EventHandler(this.MapToolBar_Button_Click);
            // 
            // _ZoomToFullExtentButton
            // 
            this._ZoomToFullExtentButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._ZoomToFullExtentButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._ZoomToFullExtentButton.Margin = new System.Windows.Forms.Padding(4);
            this._ZoomToFullExtentButton.Name = "_ZoomToFullExtentButton";
            this._ZoomToFullExtentButton.Size = new System.Drawing.Size(36, 38);
            this._ZoomToFullExtentButton.ToolTipText = "Zoom to Full Extent";
            this._ZoomToFullExtentButton.Click += new System.EventHandler(this.MapToolBar_Button_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 46);
            this.toolStripSeparator1.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical270;
            // 
            // ZoomToLegMenuButton
            // 
            this.ZoomToLegMenuButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ZoomToLegMenuButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ZoomToLegMenuButton.Name = "ZoomToLegMenuButton";
            this.ZoomToLegMenuButton.Size = new System.Drawing.Size(36, 43);
            this.ZoomToLegMenuButton.Text = "Zoom to Target";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(23, 43);
            this.toolStripButton1.Text = "toolStripButton1";
            this.toolStripButton1.Visible = false;
            // 
            // _PrintFormButton
            // 
            this._PrintFormButton.Location = new System.Drawing.Point(0, 0);
            this._PrintFormButton.Name = "_PrintFormButton";
            this._PrintFormButton.Size = new System.Drawing.Size(75, 23);
            this._PrintFormButton.TabIndex = 0;
            // 
            // _PrintDiagramContextMenuStrip
            // 
            this._PrintDiagramContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._PrintAllLegsToolStripMenuItem,
            this._PrintCurrentViewToolStripMenuItem});
            this._PrintDiagramContextMenuStrip.Name = "_PrintDiagramContextMenuStrip";
            this._PrintDiagramContextMenuStrip.Size = new System.Drawing.Size(171, 48);
            // 
            // _PrintAllLegsToolStripMenuItem
            // 
            this._PrintAllLegsToolStripMenuItem.Name = "_PrintAllLegsToolStripMenuItem";
            this._PrintAllLegsToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this._PrintAllLegsToolStripMenuItem.Text = "Print All Legs";
            // 
            // _PrintCurrentViewToolStripMenuItem
            // 
            this._PrintCurrentViewToolStripMenuItem.Name = "_PrintCurrentViewToolStripMenuItem";
            this._PrintCurrentViewToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this._PrintCurrentViewToolStripMenuItem.Text = "Print Current View";
            // 
            // clonableToolStripMenuItem1
            // 
            this.clonableToolStripMenuItem1.Name = "clonableToolStripMenuItem1";
            this.clonableToolStripMenuItem1.Size = new System.Drawing.Size(32, 19);
            // 
            // IntersectionDiagramForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1176, 1023);
            this.Controls.Add(this._TableLayoutPanel);
            this.Icon = global::VELVATEC.Roadsoft.Intersection.Properties.Resources.Intersection_icon;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "IntersectionDiagramForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Intersection Diagram";
            this.Shown += new System.EventHandler(this.IntersectionDiagramForm_Shown);
            this._FlowLayoutPanel.ResumeLayout(false);
            this._FlowLayoutPanel.PerformLayout();
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            this._MapToolStrip.ResumeLayout(false);
            this._MapToolStrip.PerformLayout();
            this._PrintDiagramContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

        #region Private Fields
        #region private FlowLayoutPanel _FlowLayoutPanel
        private System.Windows.Forms.FlowLayoutPanel _FlowLayoutPanel;
        #endregion
        #region private System.Windows.Forms.Button _CancelButton
        private System.Windows.Forms.Button _CancelButton;
        #endregion
        #region private TableLayoutPanel _TableLayoutPanel
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        #endregion
        #region private ToolStrip _MapToolStrip
        private System.Windows.Forms.ToolStrip _MapToolStrip;
        #endregion
        #region private ToolStripButton _PanButton
        private System.Windows.Forms.ToolStripButton _PanButton;
        #endregion
        #region private ToolStripButton _ZoomButton
        private System.Windows.Forms.ToolStripButton _ZoomButton;
        #endregion
        #region private ToolStripSeparator _toolStripSeparator
        private System.Windows.Forms.ToolStripSeparator _toolStripSeparator;
        #endregion
        #region private ToolStripButton _ZoomOutButton
        private System.Windows.Forms.ToolStripButton _ZoomOutButton;
        #endregion
        #region private ToolStripButton _ZoomToFullExtentButton
        private System.Windows.Forms.ToolStripButton _ZoomToFullExtentButton;
        #endregion
        #region private DRAROVEL_ViewerWnd _Viewer
        /// <summary>
        /// Created in InitializeComponent and configured again in SetUpViewer; the layers, zoom
        /// handling and printing all go through it.
        /// </summary>
        private LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd _Viewer;
        #endregion
        #region private ToolStripSeparator toolStripSeparator1
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        #endregion
        #region private Button _ReportButton
        private System.Windows.Forms.Button _ReportButton;
        #endregion
        #region private Button _PrintFormButton
        private System.Windows.Forms.Button _PrintFormButton;
        #endregion
        #region private ContextMenuStrip _PrintDiagramContextMenuStrip
        private System.Windows.Forms.ContextMenuStrip _PrintDiagramContextMenuStrip;
        #endregion
        #region private ToolStripMenuItem _PrintAllLegsToolStripMenuItem
        private System.Windows.Forms.ToolStripMenuItem _PrintAllLegsToolStripMenuItem;
        #endregion
        #region private ToolStripMenuItem _PrintCurrentViewToolStripMenuItem
        private System.Windows.Forms.ToolStripMenuItem _PrintCurrentViewToolStripMenuItem;
        #endregion
        #region private ToolStripDropDownButton ZoomToLegMenuButton
        /// <summary>
        /// Holds no items from the designer; PopulateZoomMenu clears and refills its drop-down
        /// after the legs load.
        /// </summary>
        private System.Windows.Forms.ToolStripDropDownButton ZoomToLegMenuButton;
        #endregion
        
        #region private ClonableToolStripMenuItem clonableToolStripMenuItem1
        private DALRINOR.WinForms.Controls.ClonableToolStripMenuItem clonableToolStripMenuItem1;
        #endregion
        #region private ToolStripButton toolStripButton1
        private ToolStripButton toolStripButton1;
        #endregion
        #region private IContainer components
        private IContainer components;
        #endregion
        #region private class FWSegment
        /// <summary>
        /// Record of one road segment found on a leg: its ID, milepoint range and PR number from
        /// the segment query, plus the leg index, leg direction and the ascending flag of that
        /// leg's query.
        /// </summary>
        private class FWSegment
        {
            #region Private Fields
            #region private int _ID
            private int _ID;
            #endregion
            #region private int _LegIndex
            private int _LegIndex;
            #endregion
            #region private decimal _BMP
            private decimal _BMP;
            #endregion
            #region private decimal _EMP
            private decimal _EMP;
            #endregion
            #region private int _PRNo
            private int _PRNo;
            #endregion
            #region private IntLegDirection _RoadDir
            private IntLegDirection _RoadDir;
            #endregion
            #region private bool _ApproachingIntersection
            private bool _ApproachingIntersection;
            #endregion
            #endregion

            #region Constructor
            #region internal FWSegment(int id, decimal bmp, decimal emp, int prno, int legIndex, IntLegDirection roadDir, bool ascending)
            /// <summary>
            /// The ascending flag computed per leg is stored as _ApproachingIntersection; the
            /// fields are assigned only in this constructor.
            /// </summary>
            internal FWSegment(int id, decimal bmp, decimal emp, int prno, int legIndex, IntLegDirection roadDir, bool ascending)
            {
                _ID = id;
                _BMP = bmp;
                _EMP = emp;
                _PRNo = prno;
                _LegIndex = legIndex;
                _RoadDir = roadDir;
                _ApproachingIntersection = ascending;
            }
            #endregion
            #endregion
        }
        #endregion
        #region private enum LineField
        /// <summary>
        /// Read from shape Tags. AddRoadLabels sets the raw values 0 and 1, which match EWRoadName
        /// and NRoadName by member order, so reordering the members would swap which arc receives
        /// the PR and milepoint text.
        /// </summary>
        private enum LineField
        {
            EWRoadName,
            NRoadName,
            BlockSize
        }
        #endregion
        #region private enum CrashGroup
        [TypeConverter(typeof(EnumDescriptionTypeConverter<CrashGroup>))]
        private enum CrashGroup
        {
            Undefined,
            Outgoing,
            Incoming,

            [Description("Incoming 1st Block")]
            IncomingA,

            [Description("Incoming 2nd Block")]
            IncomingB,

            [Description("Incoming 3rd Block")]
            IncomingC,

            [Description("Incoming 4th Block")]
            IncomingD
        }
        #endregion

        #endregion
    }

}
