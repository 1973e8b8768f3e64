/*
 * Hosts a map viewer in which the user picks a framework segment and narrows it to a milepoint
 * range. The constructor clones the main view's visible layers into its own viewer and adds a
 * hidden framework segment layer, a scratch layer for the highlighted line and layers for
 * reference point markers. A left click in Select mode finds the nearest segment and calls
 * GenerateReferenceInformation. That call rebuilds SelectionData and then assigns ReferenceData.
 * The ReferenceData setter subscribes to PropertyChanged, so later edits of CurrentBottomMP or
 * CurrentTopMP re-trim the drawn line through SnipLine and AdjustLineLength. The hosting form must
 * call FormLoaded, which locks the viewer, before FormShown, which unlocks it and sets the first
 * extent.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;
using VELVATEC.Roadsoft.Shared.Properties;
using VELVATEC.Tatuk;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using Extent=VELVATEC.Tatuk.Extent;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Common.DB;
using Convert=VELVATEC.Tatuk.Convert;
using DALRINOR.Roadsoft.Sidewalk.OM;

namespace VELVATEC.Roadsoft.Core
{
  /// <summary>
  /// The control is built entirely in code: InitializeComponent places the toolbar and the map
  /// viewer inside one ToolStripContainer that fills the control.
  /// </summary>
  public class SegmentSelectControl : Control
  {
    #region Fields
    /// <summary>
    /// Built once by the static constructor and shared by all instances. Each new viewer starts
    /// with it, and the instance constructor then replaces it through SetCSByWKT.
    /// </summary>
    private static readonly DRAROVEL_CSUnknownCoordinateSystem _DrarovelCSUnknownCoordinateSystem2;
    /// <summary>
    /// Hidden clone of the framework segment layer. Mouse clicks hit-test it with Locate, and the
    /// public GenerateReferenceInformation looks segments up in it with FindFirst.
    /// </summary>
    private readonly RSMapLayer _FWSegLayer;
    /// <summary>
    /// Intersection layer clone whose point markers are sized to zero. The milepoint overload of
    /// GenerateIntersectionData copies shapes out of it by UID.
    /// </summary>
    private readonly RSMapLayer _IntLayer;
    /// <summary>
    /// Holds the begin and end reference point markers. Every call to GenerateIntersectionData
    /// empties it with RevertAll and re-adds its fields.
    /// </summary>
    private readonly ScratchMapLayer _IntScratchMapLayer;
    private readonly MapPointEdit.MapPointEditConfiguration _LayerShapeConfig;
    /// <summary>
    /// Holds the center line and the two offset lines of the current pick.
    /// ResetAndCreateSelectionShapes clears it on every rebuild.
    /// </summary>
    private readonly ScratchMapLayer _ScratchMapLayer;
    private readonly ViewManager _ViewManager;
    /// <summary>
    /// Holds the cloned visible layers plus any measure-tool overlays. It is passed to
    /// NearbyShapesSelectionData on each pick.
    /// </summary>
    private readonly MapLayerBindingList<MapLayer> _VisibleMapLayers;
    private bool _IntersectionImported;
    private RoadsoftLayerType _Layer;
    private LineReferenceData _LinearReferenceData;
    private SelectionDisplay _LineDisplay;
    private ToolStrip _MapToolStrip;
    /// <summary>
    /// Holds the EMP of the last picked segment, paired with _MinMP below. Both are set by
    /// GenerateReferenceInformation and become the initial current range.
    /// </summary>
    private decimal _MaxMP;
    private decimal _MinMP;
    /// <summary>
    /// Padded zoom extent for the current pick. Null means it must be recalculated; every new pick
    /// resets it to null.
    /// </summary>
    private Extent? _SelectedShapeExtent;

    private bool _IsEditForm;

    private ToolStripButton _PanButton;
    /// <summary>
    /// FormShown uses this extent only when it is non-empty and smaller in both width and height
    /// than the main map's visible extent.
    /// </summary>
    private Extent _RequestedExtent;
    private ToolStripContainer _RootToolStripContainer;
    private ToolStripButton _SelectButton;
    private ToolStripSeparator _Separator;
    /// <summary>
    /// Eight distances from 5 to 40 metres in 5-metre steps, converted into the scratch layer's
    /// units by the constructor.
    /// </summary>
    private ReadOnlyCollection<double> _SnapSearchIncrements;
    private NearbyShapesSelectionData _SpatialSelectionData;
    private DRAROVEL_ViewerWnd _Viewer;
    private ToolStripButton _ZoomButton;
    private ToolStripButton _ZoomExButton;
    private ToolStripButton _AuxZoomButton;
    private ToolStripButton _ZoomOutButton;
    private ToolStripButton _ZoomInButton;
    /// <summary>
    /// The viewer mode saved when the middle button goes down; MouseUp restores it.
    /// </summary>
    private DRAROVEL_ViewerMode _PrevMode;
    /// <summary>
    /// Distance handed to CreateOffsetLines for the left and right lines: 10, or 5 for the Sidewalk
    /// layer.
    /// </summary>
    private double _Offset;
    #endregion

    #region Constructor
    /// <summary>
    /// Builds the shared coordinate system once per type, with reversed coordinates turned off.
    /// </summary>
    static SegmentSelectControl()
    {
      var unknownCS = new DRAROVEL_CSUnknownCoordinateSystem();
      unknownCS.DescriptionEx = null;
      unknownCS.ReversedCoordinates = false;
      _DrarovelCSUnknownCoordinateSystem2 = unknownCS;
    }

    /// <summary>
    /// The order of the steps matters. Fields read by InitializeComponent (_IsEditForm) are set
    /// first. Layers are then added in a fixed sequence: cloned view layers, measure overlays,
    /// hidden segment layer, highlight scratch layer, intersection layer, and the marker scratch
    /// layer last.
    /// </summary>
    public SegmentSelectControl(ViewManager viewManager, RoadsoftLayerType layer, Extent extentToZoom, MapPointEdit.MapPointEditConfiguration config, SelectionModeEnum selectMode = SelectionModeEnum.FreeSelection, bool isEditForm = false)
    {
      _RequestedExtent = extentToZoom;
      _ViewManager = viewManager;
      _Layer = layer;
      _LayerShapeConfig = config;
      _IsEditForm = isEditForm;
      
      // InitializeComponent reads the Viewer property, which creates _Viewer. The direct _Viewer
      // uses further down depend on this call coming first.
      InitializeComponent();

      _Offset = 10;
            if (_Layer == RoadsoftLayerType.Sidewalk)
                _Offset = 5;

      // Copies the main viewer's coordinate system by WKT so that the cloned layers line up with
      // the main map.
      Viewer.SetCSByWKT(_ViewManager.Viewer.CS.FullWKT);

      _IntersectionImported = CoreDBUtils.IntersectionLayerHasData();

      _VisibleMapLayers = new MapLayerBindingList<MapLayer>();
      // Walks the current view's layers in reverse list order. Intersection layers are skipped
      // here because a dedicated intersection clone is added later.
      foreach (var l in _ViewManager.CurrentView.MapLayers.Reverse())
      {
        if (l.Visible && l.RSLayerType != RoadsoftLayerType.Intersection)
        {
          var layer1 = (RSMapLayer)l.Clone();
          layer1.AddLayerToViewer(Viewer);
          _VisibleMapLayers.Add(layer1);
        }
      }
      // Measure overlays are added only when a form named MeasureToolForm is open and the main
      // scratch layer returns more than one shape in its selection extent. The break stops after
      // the first matching form, so the overlays are added once.
      foreach (var frm in Application.OpenForms)
      {
        if (((Form)frm).Name.Equals("MeasureToolForm") && viewManager.CurrentView.ScratchLayer.GetShapes(viewManager.CurrentView.ScratchLayer.GetSelectionExtent()).Count > 1)
        {
          List<DRAROVEL_Point> pointsToCompare = new List<DRAROVEL_Point>();
          List<DRAROVEL_Shape> shapes = viewManager.CurrentView.ScratchLayer.GetShapes(viewManager.CurrentView.ScratchLayer.GetSelectionExtent());
          // Processing order matters: a non-arc shape gets a marker at every vertex collected from
          // arcs handled before it. A non-arc shape handled before any arc therefore adds nothing.
          shapes.Reverse();
          foreach (var shape in shapes)
          {

            // Each arc is drawn twice: first as a 50% transparent copy in its own layer, then in a
            // second layer as a yellow line overlaid by a black dotted line.
            if (shape.ShapeType == DRAROVEL_ShapeType.Arc)
            {
              var measureShapeBackground = new ScratchMapLayer();
              DRAROVEL_Shape line = (measureShapeBackground.DRAROVELLayer.AddShape(shape));
              for (int i = 0; i < line.GetNumPoints(); i++)
              {
                // Only vertices of part 0 are collected for the vertex markers.
                pointsToCompare.Add(line.GetPoint(0, i));
              }
              measureShapeBackground.Transparency = 50;
              measureShapeBackground.AddLayerToViewer(_Viewer);
              _VisibleMapLayers.Add(measureShapeBackground);
              var measureShape = new ScratchMapLayer();
              DRAROVEL_Shape measureLine = measureShape.DRAROVELLayer.AddShape(shape);
              measureLine.Params.Line.Width = -1;
              measureLine.Params.Line.Color = Color.Yellow;
              DRAROVEL_Shape measureLine2 = measureShape.DRAROVELLayer.AddShape(shape);
              measureLine2.Params.Line.Style = DRAROVEL_PenStyle.Dot;
              measureLine2.Params.Line.Width = -1;
              measureLine2.Params.Line.Color = Color.Black;
              measureShape.AddLayerToViewer(_Viewer);
              _VisibleMapLayers.Add(measureShape);
            }
            else
            {
              // Each collected vertex gets its own layer holding a green marker moved to that
              // vertex. For example, after an arc with 4 vertices, every later non-arc shape adds
              // 4 layers.
              foreach (var point in pointsToCompare)
              {
                var measureVertices = new ScratchMapLayer();
                DRAROVEL_Shape mpVertex = measureVertices.DRAROVELLayer.AddShape(shape);
                mpVertex.SetPosition(point, (DRAROVEL_LayerVector)measureVertices, 0);
                mpVertex.Params.Marker.Color = Color.Green;
                mpVertex.Params.Marker.Size = -7;
                mpVertex.Params.Marker.Pattern = DRAROVEL_BrushStyle.Solid;
                measureVertices.AddLayerToViewer(_Viewer);
                _VisibleMapLayers.Add(measureVertices);
              }
            }
          }

          break;
        }
      }

      // Start by adding the Framework Segments Layer to the bottom
      var layer2 = BuiltinMapLayer.Load(RoadsoftLayerType.FrameworkSegment);
      // Added after the cloned layers and then hidden. In this control it is used only for
      // lookups.
      _FWSegLayer = (RSMapLayer)layer2.Clone();
      _FWSegLayer.AddLayerToViewer(Viewer);
      _FWSegLayer.Visible = false; // Hide this layer since we should never actually see it.

      // Will hold the highlighted segment from which the reference data is derived.
      _ScratchMapLayer = new ScratchMapLayer();
      // Added after the segment layer. It holds the orange lines built by
      // ResetAndCreateSelectionShapes.
      _ScratchMapLayer.AddLayerToViewer(Viewer);

      // Add our layer to the top
      var layer3 = IntersectionMapLayer.Load(_ViewManager.CurrentView);
            // Its shapes stay in the viewer so that GenerateIntersectionData can fetch them by
            // UID. The zero point size below keeps them from showing.
            _IntLayer = (RSMapLayer)layer3.Clone();
      _IntLayer.AddLayerToViewer(Viewer);
      // Make sure we can't see it
      _IntLayer.VectorParameters.Point.Size = 0;

      // This layer will hold points to visually display points where intersections are possible to be stopped.
      _IntScratchMapLayer = new ScratchMapLayer();
      // Added last of the layers in this constructor.
      _IntScratchMapLayer.AddLayerToViewer(Viewer);

      // Converts 5, 10, … 40 metres into the scratch layer's units. For example, in feet the
      // 5-metre step becomes about 16.4.
      DRAROVEL_CSUnits shapeUnits = _ScratchMapLayer.GetUnits();
      var metersUnits = TatukUtils.UnitsMeters;
      var snapSearchIncrements = new List<double>();
      double j;
      for (j = 5; j <= 40; j += 5)
      {
        snapSearchIncrements.Add(Convert.Measurement(j, metersUnits, shapeUnits));
      }
      _SnapSearchIncrements = new ReadOnlyCollection<double>(snapSearchIncrements);

      var symbols = new DRAROVEL_SymbolList();

      #region Cursor Text Fix

      // Writes every cursor change of the viewer to the trace output.
      _Viewer.CursorChanged += (sender, args) => Trace.WriteLine("Cursor:" + _Viewer.Cursor);
      #endregion

      // SelectionMode is get-only, so this constructor is the only place it is set.
      SelectionMode = selectMode;
    }
    #endregion

    #region Events
    public event EventHandler ReferenceDataChanged;
    #endregion

    #region Properties

    /// <summary>
    /// With FixedSelection the mouse-down handler returns before hit-testing, so clicks never pick
    /// a new segment.
    /// </summary>
    public SelectionModeEnum SelectionMode { get; }

    /// <summary>
    /// Chooses which of the center, left and right lines is visible. The backing field starts as
    /// Center because that is the enum's zero value. Setting it restyles the current pick, if there
    /// is one, and repaints.
    /// </summary>
    public SelectionDisplay LineDisplay
    {
      get { return _LineDisplay; }
      set
      {
        _LineDisplay = value;
                // The drawn lines are updated only once a segment has been picked.
                if (this.SelectionData != null)
                  UpdateDisplayLine(this.SelectionData, _LineDisplay);
        Viewer.Update();
      }
    }

    /// <summary>
    /// The setter moves the PropertyChanged subscription from the old object to the new one, so
    /// only the current reference data drives AdjustLineLength. ReferenceDataChanged is raised on
    /// every assignment, including null or the same object.
    /// </summary>
    public LineReferenceData ReferenceData
    {
      get { return _LinearReferenceData; }
      set
      {
        if (_LinearReferenceData != null)
        {
          _LinearReferenceData.PropertyChanged -= LinearReferenceData_OnPropertyChanged;
        }
        _LinearReferenceData = value;
        if (_LinearReferenceData != null)
        {
          _LinearReferenceData.PropertyChanged += LinearReferenceData_OnPropertyChanged;
        }
        OnReferenceDataChanged();
      }
    }

    /// <summary>
    /// Replaced by GenerateReferenceInformation on every new pick.
    /// </summary>
    public NearbyShapesSelectionData SpatialSelectionData
    {
      get { return _SpatialSelectionData; }
      set
      {
        _SpatialSelectionData = value;
      }
    }

    /// <summary>
    /// Null until the first pick. AdjustLineLength writes new line shapes into this same object
    /// instead of replacing it, so SelectedShape and the reference points survive each trim.
    /// </summary>
    internal CurrentSelectionData SelectionData { get; private set; }

    /// <summary>
    /// The viewer is created lazily on first access, with its event handlers wired at that point.
    /// InitializeComponent is the first caller, because it adds the viewer to the container.
    /// </summary>
    private DRAROVEL_ViewerWnd Viewer
    {
      get
      {
        if (_Viewer == null)
        {
          _Viewer = new DRAROVEL_ViewerWnd();
          {
            _Viewer.AllowDrop = true;
            _Viewer.BackColor = SystemColors.Window;
            _Viewer.BorderStyle = BorderStyle.Fixed3D;
            _Viewer.Copyright = @"LorlaRel Developer Kernel. 10.42.0.15400  (c)2000-2016 LorlaRel. ALL RIGHTS RESERVED.";
            _Viewer.CS = _DrarovelCSUnknownCoordinateSystem2;
            _Viewer.Cursor = Cursors.Default;
            _Viewer.CursorForDrag = Cursors.Default;
            _Viewer.CursorForEdit = Cursors.Default;
            _Viewer.CursorForSelect = Cursors.Default;
            _Viewer.CursorForUserDefined = Cursors.Default;
            _Viewer.CursorForZoom = Cursors.Default;
            _Viewer.CursorForZoomEx = Cursors.Default;
            _Viewer.Device = DRAROVEL_Device.GDI;
            _Viewer.Dock = DockStyle.Fill;
            _Viewer.FullPaint = true;
            _Viewer.Location = new Point(0, 0);
            _Viewer.MultiUserMode = DRAROVEL_MultiUser.Default;
            _Viewer.Name = "_Viewer";
            _Viewer.PrinterModeForceBitmap = false;
            _Viewer.PrinterTileSize = 1024;
            _Viewer.PrintFooter = null;
            _Viewer.PrintFooterFont = new Font(@"Arial", 10F, FontStyle.Regular,
                                               GraphicsUnit.Point, 0);
            _Viewer.PrintFooterFontColor = SystemColors.WindowText;
            _Viewer.PrintSubtitle = null;
            _Viewer.PrintSubtitleFont = new Font(@"Arial", 14F, FontStyle.Bold,
                                                 GraphicsUnit.Point, 0);
            _Viewer.PrintSubtitleFontColor = SystemColors.WindowText;
            _Viewer.PrintTitle = null;
            _Viewer.PrintTitleFont = new Font(@"Arial", 18F, FontStyle.Bold,
                                              GraphicsUnit.Point, 0);
            _Viewer.PrintTitleFontColor = SystemColors.WindowText;
            _Viewer.RotationAngle = 0;
            _Viewer.ScaleAsFloat = 1;
            _Viewer.ScaleAsText = @"1:1";
            _Viewer.SelectionColor = Color.White;
            _Viewer.SelectionPattern = null;
            _Viewer.Size = new Size(654, 426);
            _Viewer.TabIndex = 4;
            _Viewer.TemporaryScaleInternal = 0;
            _Viewer.ViewportOffset = new Point(0, 0);
            _Viewer.View3D = false;
            _Viewer.ZoomEx = 15.047123889803848;
            _Viewer.MouseDown += _Viewer_MouseDown;
            _Viewer.ModeChange += _Viewer_ModeChange;
            _Viewer.MouseUp += _Viewer_MouseUp;
            _Viewer.PaintException += _Viewer_PaintException;
            _Viewer.MouseWheel += _Viewer_MouseWheel;
            _Viewer.ScrollBars = ScrollBars.Both;
          }
        }
        return this._Viewer;
      }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Empties the scratch layer with RevertAll, then adds a copy of the given shape plus left and
    /// right offset lines, all solid orange at width -4. The returned object has no reference
    /// points set; callers fill those in or copy only the line shapes.
    /// </summary>
    private static CurrentSelectionData ResetAndCreateSelectionShapes(ScratchMapLayer scratchMapLayer, DRAROVEL_Shape selectedShape, double offset = 10)
    {
      scratchMapLayer.DRAROVELLayer.RevertAll();

      DRAROVEL_Shape centerShape = scratchMapLayer.DRAROVELLayer.AddShape(selectedShape);
      centerShape.Params.Line.Style = DRAROVEL_PenStyle.Solid;
      centerShape.Params.Line.Width = -4;
      centerShape.Params.Line.Color = Color.Orange;

      // Produces arcs on both sides of the center line at the given offset. Copies of them are
      // what get added to the layer.
      TatukUtils.CreateOffsetLines((DRAROVEL_ShapeArc)centerShape, offset, out DRAROVEL_ShapeArc newLineOffsetRight, out DRAROVEL_ShapeArc newLineOffsetLeft);

      DRAROVEL_Shape negativeLine = scratchMapLayer.DRAROVELLayer.AddShape(newLineOffsetLeft.CreateCopy());
      negativeLine.Params.Line.Style = DRAROVEL_PenStyle.Solid;
      negativeLine.Params.Line.Width = -4;
      negativeLine.Params.Line.Color = Color.Orange;

      DRAROVEL_Shape positiveLine = scratchMapLayer.DRAROVELLayer.AddShape(newLineOffsetRight.CreateCopy());
      positiveLine.Params.Line.Style = DRAROVEL_PenStyle.Solid;
      positiveLine.Params.Line.Width = -4;
      positiveLine.Params.Line.Color = Color.Orange;

      var retn = new CurrentSelectionData
                    {
                        LeftShape           = negativeLine,
                        RightShape          = positiveLine,
                        CenterShape         = centerShape,
                        SelectedShape       = selectedShape,
                    };


      return retn;
    }

    /// <summary>
    /// Center shows only the middle line, Left and Right show one offset line each, and BothSides
    /// shows both offset lines while hiding the center. Any other enum value throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    private static void UpdateDisplayLine(CurrentSelectionData selectionData, SelectionDisplay lineDisplay)
    {
      switch (lineDisplay)
      {
        case SelectionDisplay.Center:
          selectionData.LeftShape.IsHidden = true;
          selectionData.CenterShape.IsHidden = false;
          selectionData.RightShape.IsHidden = true;
          break;
        case SelectionDisplay.Left:
          selectionData.LeftShape.IsHidden = false;
          selectionData.CenterShape.IsHidden = true;
          selectionData.RightShape.IsHidden = true;
          break;
        case SelectionDisplay.Right:
          selectionData.LeftShape.IsHidden = true;
          selectionData.CenterShape.IsHidden = true;
          selectionData.RightShape.IsHidden = false;
          break;
        case SelectionDisplay.BothSides:
          selectionData.LeftShape.IsHidden = false;
          selectionData.CenterShape.IsHidden = true;
          selectionData.RightShape.IsHidden = false;
          break;
        default:
          throw new ArgumentOutOfRangeException();
      }
    }

    /// <summary>
    /// Cuts the full segment shape down to the part between CurrentBottomMP and CurrentTopMP. First
    /// the start is trimmed using a factor of the full shape length. Then the end is trimmed using
    /// a second factor applied to the length of that already trimmed piece. It returns null when
    /// bottom and top differ by less than 1e-8.
    /// </summary>
    internal static DRAROVEL_ShapeArc SnipLine(CurrentSelectionData selectionData, LineReferenceData lineReference, SelectionDisplay lineDisplay)
    {
      if (Math.Abs(lineReference.CurrentBottomMP - lineReference.CurrentTopMP) < .00000001)
      {
        return null;
      }
      DRAROVEL_ShapeArc shapeToAdjust = (DRAROVEL_ShapeArc)selectionData.SelectedShape.CreateCopy();

      var newBeginMP = SharedUtils.PercentOfSegment(0, lineReference.MaxLength, lineReference.CurrentBottomMP - lineReference.SegmentBottomMP);
      var reqBeginLen = newBeginMP * selectionData.SelectedShape.Length();

      // The upper bound stays 1e-13 below the full length so the request ends inside the shape. If
      // GetSegment gives null, the untrimmed copy is used.
      DRAROVEL_ShapeArc newShapeBeg = shapeToAdjust.GetSegment(reqBeginLen, selectionData.SelectedShape.Length() - .0000000000001);
      if (newShapeBeg == null)
        newShapeBeg = shapeToAdjust;

      var newEndMP = SharedUtils.PercentOfSegment(lineReference.CurrentBottomMP - lineReference.SegmentBottomMP,
                                            lineReference.MaxLength, (lineReference.CurrentTopMP - lineReference.SegmentBottomMP));

      var reqEndLen = 0d;
      // A factor of 1 or more clamps the end to just under the trimmed piece's length. For
      // example, a factor of 1.2 yields the whole piece rather than a request past its end.
      if (newEndMP >= 1)
      {
        reqEndLen = newShapeBeg.Length() - .0000000000001;
      }
      else
      {
        reqEndLen = newEndMP * newShapeBeg.Length();
      }

      DRAROVEL_ShapeArc newShapeEnd = newShapeBeg.GetSegment(0, reqEndLen);
      if (newShapeEnd == null)
        newShapeEnd = newShapeBeg;

      return newShapeEnd;
    }

    /// <summary>
    /// Rebuilds the orange lines from the trimmed shape and reapplies the current display choice.
    /// It then copies only the three line shapes into SelectionData, so the next trim still starts
    /// from the full SelectedShape. Nothing changes when SnipLine returns null, as happens for a
    /// zero-length range.
    /// </summary>
    private void AdjustLineLength(ScratchMapLayer scratchMapLayer, CurrentSelectionData selectionData, LineReferenceData lineReference, SelectionDisplay lineDisplay)
    {
      var shape = SegmentSelectControl.SnipLine(selectionData, lineReference, lineDisplay);
      if (scratchMapLayer == null || selectionData == null || lineReference == null || shape == null)
      {
        return;
      }
      // This rebuild clears the scratch layer, which removes the lines from the previous trim
      // before the new ones are added.
      selectionData = ResetAndCreateSelectionShapes(scratchMapLayer, shape, _Offset);
      UpdateDisplayLine(selectionData, lineDisplay);
      SelectionData.CenterShape = selectionData.CenterShape;
      SelectionData.LeftShape = selectionData.LeftShape;
      SelectionData.RightShape = selectionData.RightShape;
      Viewer.Update();
    }

    /// <summary>
    /// Sets the selection outline look and switches to Select mode while the viewer is locked.
    /// FormShown must follow, because it is the call that unlocks.
    /// </summary>
    public void FormLoaded()
    {
      Viewer.AutoCenter = false;

      // Selection Parameters
      Viewer.SelectionOutlineOnly = true;
      Viewer.SelectionWidth = -2;
      Viewer.SelectionTransparency = 50;

      Viewer.Lock();
      Viewer.Mode = DRAROVEL_ViewerMode.Select;
    }

    /// <summary>
    /// Unlock the Viewer if necessary once the form has been shown.
    /// </summary>
    public void FormShown()
    {
      Viewer.Unlock();

      var subject = _ViewManager.CurrentView.Viewer.VisibleExtent;
      Extent ex = subject;

      // Example: with a main extent of 1000 by 800, a requested extent of 1200 by 300 is rejected
      // because its width is not smaller, so the main extent is shown instead.
      if (_RequestedExtent != Extent.Empty)
      {
        if (_RequestedExtent.Width < ex.Width && _RequestedExtent.Height < ex.Height)
        {
          Viewer.VisibleExtent = _RequestedExtent;
        }
        else
        {
          Viewer.VisibleExtent = ex;
        }
      }
      else
      {
        Viewer.VisibleExtent = ex;
      }
    }

    /// <summary>
    /// Generates the intersection data for and intersection given an mp.
    /// </summary>
    /// <param name="llrd">Object pertaining to linear reference data.</param>
    /// <param name="selectionData">Object for holding all the reference related DRAROVEL_Shapes.</param>
    /// <param name="mp">The mp associated with intersection of interest.</param>
    /// <param name="bmp">The point at which we should assign BegPtID</param>
    /// <param name="emp">The point at which we should assign EndPtID</param>
    private void GenerateIntersectionData(LineReferenceData llrd, CurrentSelectionData selectionData, decimal mp, decimal bmp, decimal emp)
    {
      // The rows arrive nearest-first relative to bmp, so the row counted as zero becomes the
      // selected reference, drawn as a red cross. Every other row gets a green box.
      var pointid = 0;

      // The layer is emptied and its three fields re-added on every call, so markers never
      // accumulate across picks.
      _IntScratchMapLayer.DRAROVELLayer.RevertAll();
      _IntScratchMapLayer.DRAROVELLayer.AddField("PtID", DRAROVEL_FieldType.String, 40, 0);
      _IntScratchMapLayer.DRAROVELLayer.AddField("RefMP", DRAROVEL_FieldType.Float, 15, 3);
      _IntScratchMapLayer.DRAROVELLayer.AddField("Name", DRAROVEL_FieldType.String, 255, 0);

      DataTable intDataSource = GetIntersections(llrd.PRNo, bmp);

      try
      {
        var rowCount = intDataSource.Rows.Count;
        foreach (DataRow iRow in intDataSource.Rows)
        {
          string ptId = iRow["PtID"].ToString();
          // The direct casts require the query to return RefMP as decimal and UID as int; any
          // other column type throws InvalidCastException.
          decimal refMP = (decimal)iRow["RefMP"];
          string name = iRow["Name"].ToSafeString();

          var uid = (int)iRow["UID"];
          // UID identifies the matching shape in the hidden intersection layer. Its copy in the
          // scratch layer then receives the row's fields.
          DRAROVEL_Shape srcIntShape = ((DRAROVEL_LayerVector)_IntLayer.DRAROVELLayer).GetShape(uid);

          DRAROVEL_Shape intShape = _IntScratchMapLayer.DRAROVELLayer.AddShape(srcIntShape);
          intShape.SetField("PtID", ptId);
          intShape.SetField("RefMP", refMP);
          intShape.SetField("Name", name);

          // This is an exact decimal comparison: a RefMP of 1.2345 does not match a bmp of 1.234.
          if (refMP == bmp)
          {
            selectionData.BegReferencePoint = intShape;
            llrd.BegPointID = ptId;
          }

          if (refMP == emp)
          {
            selectionData.EndReferencePoint = intShape;
            llrd.EndPointID = ptId;
          }

          if (pointid == 0)
          {
            selectionData.SelectedReferencePoint = intShape;
            llrd.CurrentPointID = ptId;

            intShape.Params.Marker.Style = DRAROVEL_MarkerStyle.DiagCross;
            intShape.Params.Marker.Size = -15;
            intShape.Params.Marker.Color = Color.Red;
          }
          else
          {
            intShape.Params.Marker.Style = DRAROVEL_MarkerStyle.Box;
            intShape.Params.Marker.Size = -6;
            intShape.Params.Marker.Color = Color.Green;
          }
          intShape.Params.Marker.OutlineStyle = DRAROVEL_PenStyle.Solid;
          intShape.Params.Marker.OutlinePattern = DRAROVEL_BrushStyle.Solid;
          intShape.Params.Marker.OutlineColor = Color.Black;
          intShape.Params.Marker.OutlineWidth = -1;

          pointid += 1;
        }
      }
      finally
      {
        // Disposes the table even when reading a row throws.
        if (intDataSource != null)
        {
          ((IDisposable)intDataSource).Dispose();
        }
      }
    }

    /// <summary>
    /// Adds the beginning and end reference markers for a fwSeg.
    /// </summary>
    /// <param name="llrd"></param>
    /// <param name="selectionData"></param>
    private void GenerateIntersectionData(LineReferenceData llrd, CurrentSelectionData selectionData, DRAROVEL_Shape fwShape, FWSegment fwseg)
    {
      _IntScratchMapLayer.DRAROVELLayer.RevertAll();
      _IntScratchMapLayer.DRAROVELLayer.AddField("PtID", DRAROVEL_FieldType.String, 40, 0);
      _IntScratchMapLayer.DRAROVELLayer.AddField("RefMP", DRAROVEL_FieldType.Float, 15, 3);
      _IntScratchMapLayer.DRAROVELLayer.AddField("Name", DRAROVEL_FieldType.String, 255, 0);

      // Add the beginning point
      var firstPoint = fwShape.GetFirstPoint();
      var fwShBeg = _IntScratchMapLayer.DRAROVELLayer.CreateShape(DRAROVEL_ShapeType.Point);

      fwShBeg.AddPart();
      fwShBeg.AddPoint(firstPoint);
      fwShBeg.SetField("PtID", fwseg.BPT);
      fwShBeg.SetField("RefMP", fwseg.BMP);
      fwShBeg.SetField("Name", fwseg.FromDescription);

      selectionData.BegReferencePoint = fwShBeg;
      llrd.BegPointID = fwseg.BPT;

      selectionData.SelectedReferencePoint = fwShBeg;
      llrd.CurrentPointID = fwseg.BPT;

      fwShBeg.Params.Marker.Style = DRAROVEL_MarkerStyle.DiagCross;
      fwShBeg.Params.Marker.Size = -15;
      fwShBeg.Params.Marker.Color = Color.Red;

      fwShBeg.Params.Marker.OutlineStyle = DRAROVEL_PenStyle.Solid;
      fwShBeg.Params.Marker.OutlinePattern = DRAROVEL_BrushStyle.Solid;
      fwShBeg.Params.Marker.OutlineColor = Color.Black;
      fwShBeg.Params.Marker.OutlineWidth = -1;

      // Add the ending point
      var lastPoint = fwShape.GetLastPoint();
      var fwShEnd = _IntScratchMapLayer.DRAROVELLayer.CreateShape(DRAROVEL_ShapeType.Point);

      fwShEnd.AddPart();
      fwShEnd.AddPoint(lastPoint);
      fwShEnd.SetField("PtID", fwseg.EPT);
      fwShEnd.SetField("RefMP", fwseg.EMP);
      fwShEnd.SetField("Name", fwseg.ToDescription);

      selectionData.EndReferencePoint = fwShEnd;
      llrd.EndPointID = fwseg.EPT;

      fwShEnd.Params.Marker.Style = DRAROVEL_MarkerStyle.Box;
      fwShEnd.Params.Marker.Size = -6;
      fwShEnd.Params.Marker.Color = Color.Green;

      fwShEnd.Params.Marker.OutlineStyle = DRAROVEL_PenStyle.Solid;
      fwShEnd.Params.Marker.OutlinePattern = DRAROVEL_BrushStyle.Solid;
      fwShEnd.Params.Marker.OutlineColor = Color.Black;
      fwShEnd.Params.Marker.OutlineWidth = -1;
    }
    /// <summary>
    /// Selects a segment by ID, searching the whole layer extent, and snaps to its first vertex.
    /// The ID must match a shape in the hidden segment layer.
    /// </summary>
    public void GenerateReferenceInformation(int fwSegID)
    {
      var whereClause = $"ID={fwSegID}";
      DRAROVEL_ShapeArc selectedShape = (DRAROVEL_ShapeArc)((DRAROVEL_LayerVector)_FWSegLayer.DRAROVELLayer).FindFirst(_FWSegLayer.Extent, whereClause);
      DRAROVEL_Point pt = selectedShape.GetFirstPoint();
      GenerateReferenceInformation(selectedShape, pt);
    }

    /// <summary>
    /// Delegates with the reset flag set to true.
    /// </summary>
    private void GenerateReferenceInformation(DRAROVEL_Shape fwShape, DRAROVEL_Point snapPoint)
    {
      GenerateReferenceInformation(fwShape, snapPoint, true);
    }

    /// <summary>
    /// Calculates all the reference information and generates all the selection point data.
    /// </summary>
    /// <param name="fwShape">The DRAROVEL_Shape that contains the framework segment data.</param>
    private void GenerateReferenceInformation(DRAROVEL_Shape fwShape, DRAROVEL_Point snapPoint, bool resetIntersections)
    {
      // Check to see if the shape is null reference.
      if (fwShape == null)
      {
        throw new ArgumentNullException("shape", "Parameter 'shape' can not be null.");
      }

      // Set up variables that will account for all the reference information requested by the ReferenceData object.
      int fwsegID = System.Convert.ToInt32(fwShape.GetField("ID"));

      FWSegment fwseg = new FWSegment(fwsegID);

      int PRNO = System.Convert.ToInt32(fwShape.GetField("PRNo"));
      decimal BMP = System.Convert.ToDecimal((fwShape.GetField("BMP")));
      decimal EMP = System.Convert.ToDecimal((fwShape.GetField("EMP")));
      decimal RoadLen = (EMP - BMP);

      DRAROVEL_ShapeArc arcShape = (DRAROVEL_ShapeArc)fwShape;

      var shortestDistance = 0d; 
      var beginIndex = 0;
      var endIndex = 0;
      var pct = arcShape.GetDistanceOnLine(snapPoint, ref beginIndex, ref endIndex, ref shortestDistance) / arcShape.Length();
      decimal.Round(BMP + (decimal)pct * RoadLen, 3);

      _MinMP = BMP;
      _MaxMP = EMP;

      // Example: BMP 1.2 and EMP 3.7 give a max length of 2.5, a bottom of 1.2 and a top of 3.7.
      // The initializer runs before the ReferenceData setter subscribes, so no trim fires here.
      var lineRef = new LineReferenceData(PRNO, fwsegID, System.Convert.ToDouble(_MaxMP - _MinMP))
      {
        SegmentTopMP = System.Convert.ToDouble(_MaxMP),
        SegmentBottomMP = System.Convert.ToDouble(_MinMP),
        CurrentTopMP = System.Convert.ToDouble(_MaxMP),
        CurrentBottomMP = System.Convert.ToDouble(_MinMP),
      };

      CurrentSelectionData selectionData = ResetAndCreateSelectionShapes(_ScratchMapLayer, fwShape, _Offset);
      UpdateDisplayLine(selectionData, _LineDisplay);

      lineRef.BegPointID = fwseg.BPT;
      lineRef.EndPointID = fwseg.EPT;
      GenerateIntersectionData(lineRef, selectionData, fwShape, fwseg);
      this.SelectionData = selectionData;
      // Forces ZoomtoSelection to recompute its extent for the newly picked segment.
      _SelectedShapeExtent = null;

      SpatialSelectionData = new NearbyShapesSelectionData(_VisibleMapLayers, _ScratchMapLayer.GetUnits(), fwShape);
      ReferenceData = lineRef;
    }

    /// <summary>
    /// Parameterized query for the intersections on route prno whose ptType is 1 or 9. It sorts
    /// them by absolute distance from mp, so the nearest comes first.
    /// </summary>
    private DataTable GetIntersections(int prno, decimal mp)
    {
      var sqlIntersectStmt = @"SELECT f.PtID, f.MP as RefMP, i.Name, fea.UID
                        FROM dbo.FW_Intersection f
                           INNER JOIN dbo.Intersection i ON i.ID=f.PtID
                           INNER JOIN RSuser.TTK_Intersection_FEA fea ON fea.ID=i.ID
                        WHERE f.PRNo=@PRNo AND f.ptType IN (1,9)
                        ORDER BY Abs(@MP-f.MP)";
      return DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sqlIntersectStmt, "@PRNo", prno, "@MP", mp);
    }

    /// <summary>
    /// The SelectedShapeExtent can be called multiple times but should only be calculated once per <seealso cref="GenerateReferenceInformation"/> call.
    /// </summary>
    private void CalculateSelectedShapeExtent()
    {
      // Pads the segment's bounds by a quarter of its width and height on each side. For example,
      // a 400 by 200 shape gains 100 and 50 on each side and gives a 600 by 300 extent.
      // SelectionData must already be set.
      var xRange = (this.SelectionData.SelectedShape.Extent.XMax - this.SelectionData.SelectedShape.Extent.XMin) / 4;
      var yRange = (this.SelectionData.SelectedShape.Extent.YMax - this.SelectionData.SelectedShape.Extent.YMin) / 4;

      var xMin = this.SelectionData.SelectedShape.Extent.XMin - xRange;
      var xMax = this.SelectionData.SelectedShape.Extent.XMax + xRange;

      var yMin = this.SelectionData.SelectedShape.Extent.YMin - yRange;
      var yMax = this.SelectionData.SelectedShape.Extent.YMax + yRange;

      _SelectedShapeExtent = new Extent(xMin, xMax, yMin, yMax);
    }

    /// <summary>
    /// The four mode buttons only set the viewer mode, and _Viewer_ModeChange keeps their check
    /// marks in sync. Zoom In, Zoom Out and the extra button act immediately. The extra button's
    /// image and action depend on _IsEditForm, which the constructor must set before this runs.
    /// </summary>
    private void InitializeComponent()
    {
      _SelectButton = new ToolStripButton
                         {
                           Checked = true,
                           CheckState = CheckState.Checked,
                           Image = Resources.cursor,
                           ImageTransparentColor = Color.Magenta,
                           Margin = new Padding(4),
                           Name = @"_SelectButton",
                           Size = new Size(36, 36),
                           ToolTipText = @"Select Features",
                         };
      _SelectButton.Click += delegate
                               {
                                 try
                                 {
                                   Viewer.Mode = DRAROVEL_ViewerMode.Select;
                                 }
                                 catch (Exception exception)
                                 {
                                   CommonUtils.DisplayException(exception);
                                 }
                               };
      _PanButton = new ToolStripButton
                      {
                        Image = Resources.pan_big,
                        ImageTransparentColor = Color.Magenta,
                        Margin = new Padding(4),
                        Name = @"_PanButton",
                        Size = new Size(36, 36),
                        ToolTipText = @"Pan",
                      };
      _PanButton.Click += delegate
                            {
                              try
                              {
                                Viewer.Mode = DRAROVEL_ViewerMode.Drag;
                              }
                              catch (Exception exception1)
                              {
                                CommonUtils.DisplayException(exception1);
                              }
                            };
      _ZoomButton = new ToolStripButton
                       {
                         Image = Resources.zoom_fit_big,
                         ImageTransparentColor = Color.Magenta,
                         Margin = new Padding(4),
                         Name = @"_ZoomButton",
                         Size = new Size(36, 36),
                         ToolTipText = @"Zoom to Target",
                       };
      _ZoomButton.Click += delegate
                             {
                               try
                               {
                                 Viewer.Mode = DRAROVEL_ViewerMode.Zoom;
                               }
                               catch (Exception exception2)
                               {
                                 CommonUtils.DisplayException(exception2);
                               }
                             };
      _ZoomExButton = new ToolStripButton
                         {
                           Image = Resources.zoom_extend_big,
                           ImageTransparentColor = Color.Magenta,
                           Margin = new Padding(4),
                           Name = @"_ZoomExButton",
                           Size = new Size(36, 36),
                           ToolTipText = @"Drag Zoom",
                         };
      _ZoomExButton.Click += delegate
                               {
                                 try
                                 {
                                   Viewer.Mode = DRAROVEL_ViewerMode.ZoomEx;
                                 }
                                 catch (Exception exception3)
                                 {
                                   CommonUtils.DisplayException(exception3);
                                 }
                               };
      _Separator = new ToolStripSeparator
                      {
                        Name = @"_toolStripSeparator",
                        Size = new Size(6, 44),
                        TextDirection = ToolStripTextDirection.Vertical270,
                      };
      _ZoomInButton = new ToolStripButton
                         {
                           DisplayStyle = ToolStripItemDisplayStyle.Image,
                           Image = Resources.zoom_in_big,
                           ImageTransparentColor = Color.Magenta,
                           Margin = new Padding(4),
                           Name = @"_ZoomInButton",
                           Size = new Size(36, 36),
                           ToolTipText = @"Zoom In",
                         };
      _ZoomInButton.Click += delegate
                               {
                                 try
                                 {
                                   ZoomIn();
                                 }
                                 catch (Exception exception5)
                                 {
                                   CommonUtils.DisplayException(exception5);
                                 }
                               };
      _ZoomOutButton = new ToolStripButton
                          {
                            DisplayStyle = ToolStripItemDisplayStyle.Image,
                            Image = Resources.zoom_out_big,
                            ImageTransparentColor = Color.Magenta,
                            Margin = new Padding(4),
                            Name = @"_ZoomOutButton",
                            Size = new Size(36, 36),
                            ToolTipText = @"Zoom Out",
                          };
      _ZoomOutButton.Click += delegate
                                {
                                  try
                                  {
                                    ZoomOut();
                                  }
                                  catch (Exception exception4)
                                  {
                                    CommonUtils.DisplayException(exception4);
                                  }
                                };

      Image auxBtnImage; string auxBtnName, auxBtnToolTip;
      if (_IsEditForm)
      {
        auxBtnImage = Resources.Zoom_to_Selection_Big;
        auxBtnName = "_ZoomSelectionButton";
        auxBtnToolTip = "Zoom to Selection";
      } else
      {
        auxBtnImage = Resources.Zoom_to_Full_Extent_Big;
        auxBtnName = "_ZoomToFullExtentButton";
        auxBtnToolTip = "Zoom to Full Extent";
      }

      _AuxZoomButton = new ToolStripButton
      {
        DisplayStyle = ToolStripItemDisplayStyle.Image,
        Image = auxBtnImage,
        ImageTransparentColor = Color.Magenta,
        Margin = new Padding(4),
        Name = auxBtnName,
        Size = new Size(36, 36),
        ToolTipText = auxBtnToolTip,
      };

      _AuxZoomButton.Click += delegate
                                {
                                  try
                                  {
                                    if (_IsEditForm)
                                    {
                                      ZoomtoSelection();
                                    }
                                    else
                                    {
                                      ZoomtoFullExtent();
                                    }
                                  }
                                  catch (Exception exception3)
                                  {
                                    CommonUtils.DisplayException(exception3);
                                  }
                                };

      _MapToolStrip = new ToolStrip
                         {
                           Items =
                             {
                               _SelectButton, 
                               _PanButton, 
                               _ZoomButton, 
                               _ZoomExButton, 
                               _Separator, 
                               _ZoomInButton, 
                               _ZoomOutButton,
                               _AuxZoomButton
                             },
                           Dock = DockStyle.None,
                           ImageScalingSize = new Size(32, 32),
                           Location = new Point(0, 0),
                           Name = @"_MapToolStrip",
                           Padding = new Padding(1),
                           Size = new Size(654, 46),
                           Stretch = true,
                           TabIndex = 8,
                           TextDirection = ToolStripTextDirection.Vertical270,
                         };
      _RootToolStripContainer = new ToolStripContainer
                                   {
                                     Dock = DockStyle.Fill,
                                     Location = new Point(133, 3),
                                     Name = @"_RootToolStripContainer",
                                     Size = new Size(654, 472),
                                     TabIndex = 3,
                                     Text = @"_RootToolStripContainer",
                                   };
      _RootToolStripContainer.ContentPanel.SuspendLayout();
      _RootToolStripContainer.TopToolStripPanel.SuspendLayout();
      Controls.Add(_RootToolStripContainer);
      _RootToolStripContainer.ContentPanel.Controls.Add(Viewer);
      _RootToolStripContainer.ContentPanel.Size = new Size(654, 426);
      _RootToolStripContainer.TopToolStripPanel.Controls.Add(_MapToolStrip);
      _RootToolStripContainer.ContentPanel.ResumeLayout();
      _RootToolStripContainer.TopToolStripPanel.ResumeLayout();
    }

    /// <summary>
    /// Makes the nearest point of intersection the reference point and the other point of intersection the non-reference point. 
    /// </summary>
    public void SwitchReferenceIntersection()
    {
      // Swaps which of the begin and end markers is the selected reference, exchanging their
      // marker styles, and toggles CurrentPointID between BegPointID and EndPointID. SelectionData
      // must hold both reference points. Markers and IDs are toggled separately and stay in step
      // because both start at the begin point.
      DRAROVEL_Shape currentRef;
      DRAROVEL_Shape otherRef;
      if (SelectionData.BegReferencePoint == SelectionData.SelectedReferencePoint)
      {
        currentRef = SelectionData.BegReferencePoint;
        otherRef = SelectionData.EndReferencePoint;
      }
      else
      {
        otherRef = SelectionData.BegReferencePoint;
        currentRef = SelectionData.EndReferencePoint;
      }

      currentRef.Params.Marker.Style = DRAROVEL_MarkerStyle.Box;
      currentRef.Params.Marker.Size = -6;
      currentRef.Params.Marker.Color = Color.Green;

      otherRef.Params.Marker.Style = DRAROVEL_MarkerStyle.DiagCross;
      otherRef.Params.Marker.Size = -15;
      otherRef.Params.Marker.Color = Color.Red;

      SelectionData.SelectedReferencePoint = otherRef;
      Viewer.Update();

      // If BegPointID equals EndPointID, CurrentPointID keeps the same value after the toggle.
      if (_LinearReferenceData.CurrentPointID == _LinearReferenceData.BegPointID)
      {
        _LinearReferenceData.CurrentPointID = _LinearReferenceData.EndPointID;
      }
      else
      {
        _LinearReferenceData.CurrentPointID = _LinearReferenceData.BegPointID;
      }
    }

    public void UpdateViewer() => Viewer.Update();

    /// <summary>
    /// Doubles the zoom, while ZoomOut below halves it. Both do nothing on an empty viewer and
    /// restore the cursor in finally, even if the zoom throws.
    /// </summary>
    private void ZoomIn()
    {
      if (Viewer.IsEmpty) return;
      var oldCursor = Cursor;

      try
      {
        Cursor = Cursors.WaitCursor;

        Viewer.Zoom = Viewer.Zoom * 2;
      }
      finally
      {
        Cursor = oldCursor;
      }
    }

    private void ZoomOut()
    {
      if (Viewer.IsEmpty) return;
      var oldCursor = Cursor;

      try
      {
        Cursor = Cursors.WaitCursor;

        Viewer.Zoom = Viewer.Zoom / 2;
      }
      finally
      {
        Cursor = oldCursor;
      }
    }

    /// <summary>
    /// Shows the full extent of the viewer's layers and does nothing on an empty viewer.
    /// </summary>
    private void ZoomtoFullExtent()
    {
      if (Viewer.IsEmpty) return;

      Cursor oldCursor = Cursor;

      try
      {
        Cursor = Cursors.WaitCursor;

        Viewer.FullExtent();
      }
      finally
      {
        Cursor = oldCursor;
      }
    }

    /// <summary>
    /// SelectedExtent which is different from VisibleExtent when the user is zooming but requests the Segment Selection Screen attention.
    /// </summary>
    private void ZoomtoSelection()
    {
      // Computes the padded extent only once per pick. Because CalculateSelectedShapeExtent reads
      // SelectionData, this needs a segment to have been picked.
      if (Viewer.IsEmpty) return;

      // Don't recalculate the selected shape extent, who wants to wait anyways. Use what we have already.
      if (_SelectedShapeExtent == null)
      {
        CalculateSelectedShapeExtent();
      }

      Cursor oldCursor = Cursor;

      try
      {
        Cursor = Cursors.WaitCursor;

        Viewer.VisibleExtent = _SelectedShapeExtent.Value;

        Viewer.Update();
      }
      finally
      {
        Cursor = oldCursor;
      }
    }

    /// <summary>
    /// Also runs after the temporary middle-button drag, so the check marks always reflect the real
    /// mode.
    /// </summary>
    private void _Viewer_ModeChange(object sender, EventArgs e)
    {
      try
      {
        _SelectButton.Checked = Viewer.Mode == DRAROVEL_ViewerMode.Select;
        _PanButton.Checked = Viewer.Mode == DRAROVEL_ViewerMode.Drag;
        _ZoomButton.Checked = Viewer.Mode == DRAROVEL_ViewerMode.Zoom;
        _ZoomExButton.Checked = Viewer.Mode == DRAROVEL_ViewerMode.ZoomEx;
      }
      catch (Exception exception)
      {
        CommonUtils.DisplayException(exception);
      }
    }

    /// <summary>
    /// Pressing the middle button switches to Drag mode with the middle button as the drag button,
    /// and the old mode is saved. A pick happens only on a left click in Select mode with
    /// FreeSelection.
    /// </summary>
    private void _Viewer_MouseDown(object sender, MouseEventArgs e)
    {
      try
      {
        if (e.Button == MouseButtons.Middle)
        {
          _PrevMode = Viewer.Mode;
          Viewer.Mode = DRAROVEL_ViewerMode.Drag;
          _Viewer.ModeMouseButton = MouseButtons.Middle;
          return;
        }
        // Select Mode
        if (Viewer.Mode != DRAROVEL_ViewerMode.Select)
          return;
        // Left mouse button
        if (e.Button != MouseButtons.Left)
          return;
        // No Selection
        if (SelectionMode == SelectionModeEnum.FixedSelection)
          return;

        // The search tolerance is 5 divided by the zoom: a zoom of 0.5 gives 10 map units, a zoom
        // of 2 gives 2.5. A click that finds nothing leaves the current pick unchanged.
        var pt = Viewer.ScreenToMap(DRAROVEL_Utils.Point(e.X, e.Y));

        // When we click on the map, we should snap to the nearby shape.
        var fwSegLocate = ((DRAROVEL_LayerVector)_FWSegLayer.DRAROVELLayer).Locate(pt, 5d / Viewer.Zoom);
        if (fwSegLocate != null)
        {
          GenerateReferenceInformation(fwSegLocate, pt);
        }
        Viewer.Update();
      }
      catch (Exception exception)
      {
        CommonUtils.DisplayException(exception);
      }
    }

    /// <summary>
    /// Restores the mode saved on middle-button down and makes the left button the mode button
    /// again.
    /// </summary>
    private void _Viewer_MouseUp(object sender, MouseEventArgs e)
    {
      try
      {
        if (e.Button == MouseButtons.Middle)
        {
          Viewer.Mode = _PrevMode;
          Viewer.ModeMouseButton = MouseButtons.Left;
        }
      }
      catch (Exception exception)
      {
        CommonUtils.DisplayException(exception);
      }
    }

    /// <summary>
    /// Zooms around the cursor: a negative delta scales by 0.8, otherwise by 1.25. Since 0.8 × 1.25
    /// = 1, one notch in and one out return to the same zoom. Exceptions are only traced.
    /// </summary>
    private void _Viewer_MouseWheel(object sender, MouseEventArgs e)
    {
      try
      {
        if (!_Viewer.IsEmpty)
        {
          double multiplier = (e.Delta < 0) ? .8 : 1.25;
          _Viewer.ZoomBy(multiplier, e.X, e.Y);
        }
      }
      catch (Exception ex)
      {
        System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") responding to Map MouseWheel: " + ex.ToHumanReadableString());
      }
    }

    /// <summary>
    /// Paint errors are only written to the trace output.
    /// </summary>
    private void _Viewer_PaintException(object sender, DRAROVEL_PaintExceptionEventArgs e)
    {
      try
      {
        Trace.WriteLine("Paint Exception");
      }
      catch (Exception exception)
      {
        CommonUtils.DisplayException(exception);
      }
    }

    /// <summary>
    /// This method is used to call the AdjustLineLength method on any changes to values requested by the user
    /// .
    /// </summary>
    /// <param name="o"></param>
    /// <param name="args"></param>
    // ReSharper disable once UnusedParameter.Local
    private void LinearReferenceData_OnPropertyChanged(object o, PropertyChangedEventArgs args)
    {
      if (args.PropertyName == "CurrentTopMP")
      {
        AdjustLineLength(_ScratchMapLayer, this.SelectionData, _LinearReferenceData, this._LineDisplay);
      }
      else if (args.PropertyName == "CurrentBottomMP")
      {
        AdjustLineLength(_ScratchMapLayer, this.SelectionData, _LinearReferenceData, this._LineDisplay);
      }
    }

    /// <summary>
    /// Raised by every ReferenceData assignment.
    /// </summary>
    protected virtual void OnReferenceDataChanged()
    {
      ReferenceDataChanged?.Invoke(this, EventArgs.Empty);
    }

    #endregion

    #region Enumerations
    /// <summary>
    /// SelectedShape stays the full segment that trims start from. CenterShape, LeftShape and
    /// RightShape are the drawn, possibly trimmed lines. The reference point shapes live in the
    /// marker scratch layer.
    /// </summary>
    internal class CurrentSelectionData
    {
      public DRAROVEL_Shape BegReferencePoint
      {
        get;
        set;
      }

      public DRAROVEL_Shape CenterShape
      {
        get;
        set;
      }

      public DRAROVEL_Shape EndReferencePoint
      {
        get;
        set;
      }

      public DRAROVEL_Shape LeftShape
      {
        get;
        set;
      }

      public DRAROVEL_Shape RightShape
      {
        get;
        set;
      }

      public DRAROVEL_Shape SelectedReferencePoint
      {
        get;
        set;
      }

      public DRAROVEL_Shape SelectedShape
      {
        get;
        set;
      }

      /// <summary>
      /// True only when both the begin and the end reference points are set.
      /// </summary>
      public bool HasBothReferencePoints
      {
        get
        {
          if (this.BegReferencePoint != null &&
              this.EndReferencePoint != null
             )
          {
            return true;
          }
          return false;
        }
      }
    }

    /// <summary>
    /// UpdateDisplayLine maps each value to the set of lines it shows.
    /// </summary>
    public enum SelectionDisplay
    {
      Center,
      Left,
      Right,
      BothSides,
    }

    /// <summary>
    /// FixedSelection is the zero value. The mouse handler compares with ==, so a combined value is
    /// not treated as fixed.
    /// </summary>
    [Flags]
    public enum SelectionModeEnum
    {
      FixedSelection = 0,
      FreeSelection = 1,
    }
    #endregion
  }
}
