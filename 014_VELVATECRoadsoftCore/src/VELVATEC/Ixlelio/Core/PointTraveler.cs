/*
 * A Windows Forms control that shows one road stretch as a vertical strip map and lets the user
 * pick points along it. PopulateMap must run first: for a new road it rebuilds the road,
 * intersection, point and pointer layers and sets _Loaded, and for the same road it only clears
 * the points. Callers then add shapes with DrawPoint or DrawLine and mark one with DrawPointer.
 * Each milepoint is scaled onto the y range 0 to 100000, and the lateral offset becomes x. In
 * Select mode, left clicks toggle the selection of the shapes under the cursor and raise
 * PointSelected, PointDeselected and CurrentPointChanged, while zoom and resize events redraw the
 * pointer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using DALRINOR.Common;
using DALRINOR.Common.Utils;
using DALRINOR.WinForms.Controls;
using LorlaRel.RENNORIX.WinForms;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;
using VELVATEC.Roadsoft.Shared.Properties;
using VELVATEC.Roadsoft.Shared.OM;

namespace VELVATEC.Roadsoft.Core
{
  public class PointTraveler : UserControl
  {
    #region Events

    /// <summary>
    /// Raised from _Map_MouseDown once for each ID that a click newly selects. These handlers get
    /// only the ID, with no sender.
    /// </summary>
    public event PointEventHandler PointSelected;
    /// <summary>
    /// Raised once for each ID that a click toggles off, and also from DeselectPointsOnPR when
    /// extended selection clears earlier picks.
    /// </summary>
    public event PointEventHandler PointDeselected;
    /// <summary>
    /// Raised after a click with the last ID that click newly selected, and only when that ID is
    /// greater than zero.
    /// </summary>
    public event PointEventHandler CurrentPointChanged;
    /// <summary>
    /// Raised by the Add toolbar button. The control draws nothing itself; the handler decides what
    /// to add.
    /// </summary>
    public event EventHandler AddNewPoint;
    public event EventHandler SimpleSelectionChanged;

    private void OnSimpleSelectionChanged()
    {
      if(SimpleSelectionChanged != null) 
        SimpleSelectionChanged(this, EventArgs.Empty);
    }
    protected void OnPointSelected(int id)
    {
      // The handler is copied to a local so that an unsubscribe between the null check and the
      // call cannot leave a null delegate to invoke.
      PointEventHandler eventHandler = PointSelected;
      if(eventHandler != null) eventHandler(new PointEventArgs(id));
    }

    protected void OnPointDeselected(int id)
    {
      PointEventHandler eventHandler = PointDeselected;
      if(eventHandler != null) eventHandler(new PointEventArgs(id));
    }

    protected void OnCurrentPointChanged(int id)
    {
      PointEventHandler eventHandler = CurrentPointChanged;
      if(eventHandler != null) eventHandler(new PointEventArgs(id));
    }

    protected void OnPointAddNew()
    {
      if(AddNewPoint != null) AddNewPoint(this, EventArgs.Empty);
    }

    #endregion

    public PointTraveler()
    {
      // The toolbar images are assigned after the designer code runs. The map starts in Select
      // mode, and the button check states are synced to match.
      InitializeComponent();

      _SelectButton.Image = Resources.tool_select_bare;
      _PanButton.Image = Resources.pan;
      _ZoomButton.Image = Resources.zoom_fit;
      _ZoomFullExtent.Image = Resources.Zoom_to_Full_Extent;
      _AddPointButton.Image = Resources.add;
      _OptionsButton.Image = Resources.options;

      _Map.Mode = LorlaRel.RENNORIX.DRAROVEL_ViewerMode.Select;
      SetMapModeToolbarButtons();
    }

    protected override void OnVisibleChanged(EventArgs e)
    {
      // Whenever visibility changes while there is a parent form, ParentForm_Shown is attached, so
      // the map zooms to full extent once the form is shown.
      base.OnVisibleChanged(e);
      if(ParentForm != null)
        ParentForm.Shown += ParentForm_Shown;
    }

    private void ParentForm_Shown(object sender, EventArgs e)
    {
      try
      {
        // The zoom runs only after PopulateMap has built the layers. A failure here is only
        // written to the trace and is not shown to the user.
        if(_Loaded)
          _Map.FullExtent();
      }
      catch(Exception ex)
      {
        Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") zooming to Full Extent on " +
                        "Traveler.ParentForm.Shown: " + ex.ToString(), typeof(PointTraveler).Name);
      }
    }

    #region Properties

    [DisplayName("Allow Add")]
    [Category("Behavior")]
    [Description("Determines whether the Add Feature button is visible.")]
    [DefaultValue(true)]
    public bool AllowAdd
    {
      get { return _AllowAdd; }
      // The setter updates the button and its separator even when the value is unchanged, so
      // assigning the same value reapplies the visibility.
      set
      {
        if(_AllowAdd != value)
        {
          _AllowAdd = value;
        }
        _AddPointButton.Visible = _AllowAdd;
        toolStripSeparator3.Visible = _AllowAdd;
      }
    }

    private bool _AllowAdd = true;

    [Browsable(false)]
    public int CurrentID
    {
      // This is the ID of the shape the pointer marks. It is 0 before any pointer is drawn and
      // EmptyID after ClearPointer.
      get { return _CurrentID; }
    }

    [Browsable(false)]
    public PRDetails CurrentPR
    {
      get { return _CurrentPR; }
      // Setting this redraws nothing. PopulateMap compares its PRNo with the incoming road, so a
      // value with the same PRNo makes the next PopulateMap only clear the points.
      set
      {
        if(_CurrentPR != value) _CurrentPR = value;
      }
    }

    /// <summary>
    /// The ID checks elsewhere test for values below 1, so both this value and the initial 0 mean
    /// that there is no current point.
    /// </summary>
    public const int EmptyID = -1;

    [Browsable(false)]
    public DRAROVEL_ViewerWnd Map
    {
      get { return _Map; }
    }

    [Browsable(false)]
    public LorlaRel.RENNORIX.DRAROVEL_LayerVector PointLayer
    {
      // This is the same object as PointLayerScratch, cast to the vector layer type. It is null
      // until the first PopulateMap.
      get { return _PointLayer; }
    }

    [Browsable(false)]
    public ScratchMapLayer PointLayerScratch
    {
      get { return _PointScratchLayer; }
    }

    [Browsable(false)]
    public LorlaRel.RENNORIX.DRAROVEL_LayerVector RoadLayer
    {
      get { return _RoadLayer; }
      // PopulateMap replaces this with a new scratch layer whenever it loads a different road.
      set
      {
        if(_RoadLayer != value) _RoadLayer = value;
      }
    }

    /// <summary>
    /// When simple selection is true, user can click a shape to select and or deselect it.
    /// When simple selection is false, the user must hold down the shift key to select multiple
    /// shapes because a single click deselects all other shapes. Occassionally used to set which
    /// selection mode this traveler is in.
    /// </summary>
    [DisplayName("Simple Selection")]
    [Category("Behavior")]
    [Description("When simple selection is true, user can click a shape to select/deselect. When false, the user must hold Shift/Ctrl for multiple selection.")]
    [DefaultValue(true)]
    public bool SimpleSelection
    {
      get
      {
        return _SimpleSelection;
      }
      set
      {
        // The two menu items stay mutually exclusive, and SimpleSelectionChanged is raised only on
        // an actual change.
        if(_SimpleSelection != value)
        {
          _SimpleSelection = value;

          _ExtendedSelectionTypeMenuItem.Checked = !_SimpleSelection;
          _SimpleSelectionTypeMenuItem.Checked = _SimpleSelection;
          OnSimpleSelectionChanged();
        }
      }
    }
    private bool _SimpleSelection = true;
    #endregion

    private void MapToolbar_Button_Click(object sender, EventArgs e)
    {
      // One handler serves every toolbar button. Each mode button sets the map mode and then
      // re-syncs the checked state, and exceptions are shown to the user.
      try
      {
        if(sender == _SelectButton)
        {
          _Map.Mode = LorlaRel.RENNORIX.DRAROVEL_ViewerMode.Select;
          SetMapModeToolbarButtons();
        }
        if(sender == _ZoomButton)
        {
          _Map.Mode = LorlaRel.RENNORIX.DRAROVEL_ViewerMode.Zoom;
          SetMapModeToolbarButtons();
        }
        if(sender == _PanButton)
        {
          _Map.Mode = LorlaRel.RENNORIX.DRAROVEL_ViewerMode.Drag;
          SetMapModeToolbarButtons();
        }

        if(sender == _ZoomFullExtent)
          _Map.FullExtent();

        if(sender == _AddPointButton)
        {
          OnPointAddNew();
        }
      }
      catch(Exception ex)
      {
        ex.DisplayException(this.ParentForm);
      }
    }

    private void _Map_ZoomChange(object sender, EventArgs e)
    {
      // Tatuk doesn't create the layers when the map is sized to have no width/height
      // during a Statewide query, so the layers are missing and the event causes an exception
      const string id = "PointTraveler_Map_ZoomChange";
      // The pointer redraw is scheduled through DelayedEventHandler under a fixed id, with a 750
      // ms delay on the current synchronization context, and only when the first check for that id
      // returns false.
      if(!DelayedEventHandler.DelayedEvent(this, id, true))
      {
        DelayedEventHandler.DelayedEvent(this, id, SynchronizationContext.Current, 750, () =>
        {
          try
          {
            // The redraw is needed because DrawPointer converts its 10-pixel offset to map units
            // at the current zoom, so a zoom change leaves an old pointer misplaced. Without
            // loaded layers or a current ID of at least 1, there is nothing to redraw.
            if(!_Loaded) return;
            if(_PointLayer == null) return;
            if(_CurrentID < 1) return;

            // This looks across the whole layer extent for the first shape whose ID field equals
            // the current ID.
            LorlaRel.RENNORIX.DRAROVEL_Shape sCurrentPoint = _PointLayer.FindFirst(_PointLayer.Extent, "ID = " + _CurrentID.ToString());
            if(sCurrentPoint != null)
              DrawPointer(sCurrentPoint, _CurrentID);
          }
          catch(Exception ex) { ex.DisplayException(ParentForm); }
        }, true);
      }
    }

    #region Private Methods

    private void _Map_MouseDown(object sender, MouseEventArgs e)
    {
      try
      {

        // Clicks in Zoom or Pan mode are left to the map.
        if(_Map.Mode != LorlaRel.RENNORIX.DRAROVEL_ViewerMode.Select) return;

        if(e.Button == MouseButtons.Left)
        {
          // The Ctrl/Shift state is read from the current keyboard modifiers, so it is correct
          // whichever child control has the focus.
          bool ctrlShift = (Control.ModifierKeys & (Keys.Control | Keys.Shift)) != Keys.None;
          // This stays EmptyID unless a shape is newly selected. After the loop it holds the last
          // newly selected ID.
          int firstNewID = EmptyID;

          // The search tolerance is 5 divided by the current zoom, so it shrinks in map units as
          // the zoom grows. At zoom 2 it is 2.5; at zoom 10 it is 0.5.
          LorlaRel.RENNORIX.DRAROVEL_Shape sClickedShape = _PointLayer.Locate(_Map.ScreenToMap(LorlaRel.RENNORIX.DRAROVEL_Utils.Point(e.X, e.Y)), 5 / _Map.Zoom);

          if(sClickedShape != null)
          {
            // In extended mode, a click without Ctrl or Shift first clears the earlier selection
            // and raises PointDeselected for each cleared shape.
            if(!_SimpleSelection && !ctrlShift)
              DeselectPointsOnPR();

            // Pick up all intersecting panels. Fold in size in case clicking on panel selects a single marker.
            LorlaRel.RENNORIX.DRAROVEL_Shape s = _PointLayer.FindFirst(sClickedShape.Extent, "", sClickedShape, "T********", true);
            // The pattern is a DE-9IM matrix that requires the interiors to intersect. The clicked
            // shape can match itself, so null here means nothing matched.
            if(s == null) return;

            List<int> idsToDeselect = new List<int>();
            List<int> idsToSelect = new List<int>();

            // Each match is toggled. Selected shapes are deselected and the others are selected.
            // Convert.ToInt32 reads the ID whether the field is stored as a string or as a number.
            while(s != null)
            {
              if(s.IsSelected)
              {
                ((MapLayer)_PointScratchLayer).DeselectShape(s);
                var id = System.Convert.ToInt32(s.GetField("ID"));
                idsToDeselect.Add(id);
              }
              else
              {
                ((MapLayer)_PointScratchLayer).SelectShape(s);
                var id = System.Convert.ToInt32(s.GetField("ID"));
                firstNewID = id;
                idsToSelect.Add(id);
              }
              s = _PointLayer.FindNext();
            }
            // The events are raised only after every toggle is done, with all deselections before
            // the selections, so handlers see the final selection.
            if(idsToDeselect.Count > 0)
            {
              foreach(int id in idsToDeselect)
                OnPointDeselected(id);
            }
            if(idsToSelect.Count > 0)
            {
              foreach(int id in idsToSelect)
                OnPointSelected(id);
            }
          }
          // A click that only deselected shapes leaves the current point unchanged.
          if(firstNewID > 0)
            OnCurrentPointChanged(firstNewID);
        }

      }
      catch(Exception ex)
      {ex.DisplayException(this.ParentForm);}
    }

    bool _CtrlShiftPressed;
    private void PointTraveler_KeyDown(object sender, KeyEventArgs e)
    {
      _CtrlShiftPressed = e.Control || e.Shift;
    }

    private void PointTraveler_KeyUp(object sender, KeyEventArgs e)
    {
      _CtrlShiftPressed = e.Control || e.Shift;
    }

    private void _SimpleSelectionTypeMenuItem_Click(object sender, EventArgs e)
    {
      // CheckOnClick has already flipped the clicked item. For example, clicking a checked Simple
      // item unchecks it, Extended becomes checked, and SimpleSelection becomes false.
      _ExtendedSelectionTypeMenuItem.Checked = !_SimpleSelectionTypeMenuItem.Checked;
      SimpleSelection = _SimpleSelectionTypeMenuItem.Checked;
    }

    private void _ExtendedSelectionTypeMenuItem_Click(object sender, EventArgs e)
    {
      // This mirrors the Simple handler. The Simple item's new state decides the property.
      _SimpleSelectionTypeMenuItem.Checked = !_ExtendedSelectionTypeMenuItem.Checked;
      SimpleSelection = _SimpleSelectionTypeMenuItem.Checked;
    }

    /// <summary>
    /// This is the map width seen at the previous size change. It starts at 0.
    /// </summary>
    private int _MapWidth;

    private void _Map_SizeChanged(object sender, EventArgs e)
    {
      try
      {

        if(_MapWidth == 1) // it is also going to go from 0 to a bigger number, but we want to keep that as zooming to fit the point
        {

          // A pointer drawn while the width was 1 got no pixel offset in DrawPointer, so it is
          // redrawn now that the width has changed.
          if(!_Loaded || _PointLayer == null || _CurrentID < 1)
            return;

          LorlaRel.RENNORIX.DRAROVEL_Shape sCurrentPoint = _PointLayer.FindFirst(_PointLayer.Extent, "ID = " + _CurrentID.ToString());
          if(sCurrentPoint != null)
            DrawPointer(sCurrentPoint, _CurrentID);
        }

        // The width is recorded after the check, so the next change compares against this one.
        _MapWidth = _Map.Width;
      }
      catch(Exception ex)
      {ex.DisplayException(this.ParentForm);}
    }

    private void SetMapModeToolbarButtons()
    {
      // At most one button is checked. A map mode other than these three leaves all of them
      // unchecked.
      _SelectButton.Checked = _Map.Mode == LorlaRel.RENNORIX.DRAROVEL_ViewerMode.Select;
      _ZoomButton.Checked = _Map.Mode == LorlaRel.RENNORIX.DRAROVEL_ViewerMode.Zoom;
      _PanButton.Checked = _Map.Mode == LorlaRel.RENNORIX.DRAROVEL_ViewerMode.Drag;
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Sets up the details of the point map (it's the displayed map, that zooms in on a particluar point).
    /// </summary>
    /// <param name="pr">
    ///     <para>
    ///     The details of the stretch of road to draw.
    ///     </para>
    /// </param>
    /// <param name="rspointLayer">
    ///     <para>
    ///     The rs points layer
    ///     </para>
    /// </param>
    public void PopulateMap(PRDetails pr, MapLayer rspointLayer)
    {
      // The pr argument must not be null. When its PRNo matches the loaded road, pr is ignored and
      // the earlier PRDetails object is kept.
      if(_CurrentPR == null || _CurrentPR.PRNo != pr.PRNo)
      {
        // The flag stays false during the rebuild, so deferred zoom handlers, resize handlers and
        // ParentForm_Shown skip their work until the new layers exist.
        _Loaded = false;

        _CurrentPR = pr;

        _Map.Close();
        _Map.Update();

        _RoadScratchLayer = ScratchMapLayer.Create();
        _RoadScratchLayer.AddLayerToViewer(_Map);
        _RoadLayer = (LorlaRel.RENNORIX.DRAROVEL_LayerVector)_RoadScratchLayer;

        // This fixed extent spans x 0 to 50000 and y 0 to 100000, matching the scale in
        // DistanceToMapUnits. It must be set before ZoomToExtent and DrawIntersections, which both
        // read it.
        _RoadLayer.Extent = VELVATEC.Tatuk.Extent.Create(0, 50000, 0, 100000);

        _IntersectionScratchLayer = ScratchMapLayer.Create();
        _IntersectionScratchLayer.AddLayerToViewer(_Map);
        _IntersectionLayer = (LorlaRel.RENNORIX.DRAROVEL_LayerVector)_IntersectionScratchLayer;

        ZoomToExtent();

        DrawRoad();
        DrawIntersections();

        // The caller's layer is only read. Its selected UIDs decide the initial selection of new
        // shapes, and its point and line parameters are copied so the scratch shapes look the
        // same.
        _RSPointLayer = rspointLayer;
        _PointScratchLayer = ScratchMapLayer.Create();

        FeatureParameters.CopyValues(_RSPointLayer.VectorParameters.Point, _PointScratchLayer.VectorParameters.Point);
        FeatureParameters.CopyValues(_RSPointLayer.VectorParameters.Line, _PointScratchLayer.VectorParameters.Line);

        _PointScratchLayer.AddLayerToViewer(_Map);
        _PointLayer = (LorlaRel.RENNORIX.DRAROVEL_LayerVector)_PointScratchLayer;

        // The ID field type depends on the parent control's name. Point clicks convert this field
        // to int, whichever type it is stored as.
        if(this.Parent.Name == "CounterTraveler")
        {
          _PointLayer.AddField("ID", LorlaRel.RENNORIX.DRAROVEL_FieldType.String, 38, 0); // changed from integer for marker id value
        }
        else
        {
          _PointLayer.AddField("ID", LorlaRel.RENNORIX.DRAROVEL_FieldType.Number, 0, 0);
        }
       
        // The duplicate list is reset along with the new point layer.
        _PointIDs = new List<string>();

        // This layer holds only the pointer triangle, so clearing it never touches the points.
        _CurrentPointScratchLayer = ScratchMapLayer.Create();
        _CurrentPointScratchLayer.AddLayerToViewer(_Map);
        _CurrentPointLayer = (LorlaRel.RENNORIX.DRAROVEL_LayerVector)_CurrentPointScratchLayer;

        _Map.FullExtent();
        // The flag is set only after every layer exists and the map has zoomed.
        _Loaded = true;
      }
      else
      {
        // For the same road, the road and intersection drawings are kept and only the points are
        // cleared.
        ClearPointLayer();
      }
    }

    public void ClearPointer()
    {
      // CurrentID becomes EmptyID even if the layer was already empty.
      ClearLayer(_CurrentPointLayer);
      _CurrentID = EmptyID;
    }

    /// <summary>
    /// These are the IDs drawn since the last PopulateMap or clear. DrawPoint and DrawLine skip any
    /// ID already here, so a second shape with the same ID is never drawn.
    /// </summary>
    private List<string> _PointIDs;

    private void ClearPointLayer()
    {
      // Shapes are visited from last to first, so reverting a shape does not shift the indexes
      // still to be visited.
      _PointScratchLayer.ClearSelections(); // Clear selections because I know that we're removing selected shapes
      {
        // Don't delete the shape, just mark it as deleted.
        // This is a lot faster than deleting a lot of shapes
        for(int i = _PointLayer.Items.Count; i > 0; i--)
        {
          LorlaRel.RENNORIX.DRAROVEL_Shape s = (LorlaRel.RENNORIX.DRAROVEL_Shape)_PointLayer.Items[i - 1];
          _PointLayer.Revert(s.Uid);
        }
        _PointIDs = new List<string>();
      }
    }

    private void ClearLayer(LorlaRel.RENNORIX.DRAROVEL_LayerVector layer)
    {
      {
        // Don't delete the shape, just mark it as deleted.
        // This is a lot faster than deleting a lot of shapes
        for(int i = layer.Items.Count; i > 0; i--)
        {
          LorlaRel.RENNORIX.DRAROVEL_Shape s = (LorlaRel.RENNORIX.DRAROVEL_Shape)layer.Items[i - 1];
          _CurrentPointLayer.Revert(s.Uid);
        }
      }
    }

    public void DrawPointer(LorlaRel.RENNORIX.DRAROVEL_Shape shape, int id)
    {
      // The old pointer is always cleared first. A null shape therefore leaves no pointer and
      // CurrentID set to EmptyID.
      ClearPointer();
      if(shape == null) return;

      LorlaRel.RENNORIX.DRAROVEL_Shape s = _PointLayer.CreateShape(LorlaRel.RENNORIX.DRAROVEL_ShapeType.Point);
      s = _CurrentPointLayer.AddShape(s);
      s.Lock(LorlaRel.RENNORIX.DRAROVEL_Lock.Extent);
      s.AddPart();
      double pixelOffset = 0;
      // While the map is 1 pixel wide or less, the offset stays 0. _Map_SizeChanged redraws the
      // pointer once the width grows from 1.
      if(_Map.Width > 1)
        pixelOffset = TatukUtils.PixelsToMapUnits(_Map, 10);

      LorlaRel.RENNORIX.DRAROVEL_Point sPoint, firstPoint;
      firstPoint = shape.GetFirstPoint();

      // The anchor is the vertex with the smallest X across all parts, and the strict comparison
      // keeps the first one on ties. For a DrawLine tick from (0, y) to (40, y), the anchor is (0,
      // y).
      for(int part = 0; part < shape.GetNumParts(); part++)
      {
        for(int pointIndex = 0; pointIndex < shape.GetPartSize(part); pointIndex++)
        {
          sPoint = shape.GetPoint(part, pointIndex);

          // smallest X value
          if(sPoint.X < firstPoint.X)
            firstPoint = sPoint;
        }
      }

      s.AddPoint(firstPoint);
      s.Unlock();

      s.Params.Marker.Style = LorlaRel.RENNORIX.DRAROVEL_MarkerStyle.TriangleRight;
      s.Params.Marker.Size = -10;
     
      s.Params.Marker.Color = Color.Red;
      s.Params.Marker.OutlineColor = LorlaRel.RENNORIX.DRAROVEL_Utils.GisSafeColor(Color.Black);
      s.Params.Marker.OutlineStyle = LorlaRel.RENNORIX.DRAROVEL_PenStyle.Solid;
      s.Params.Marker.OutlineWidth = -1;
      s.IsSelected = false;

      // The triangle is moved 10 pixels' worth of map units to the left of the anchor, so it
      // points right at the shape.
      s.SetPosition(LorlaRel.RENNORIX.DRAROVEL_Utils.GisPoint((s.GetPoint(0, 0).X) - pixelOffset, s.GetPoint(0, 0).Y), _CurrentPointLayer, 0);

      // CurrentID is set only after the pointer exists.
      _CurrentID = id;
    }

    public void DrawPoint(int uid, string id, decimal milepoint)
    {
      // An offset of 0 places the point on the road axis.
      DrawPoint(uid, id, milepoint, 0);
    }

    public void DrawPoint(int uid, string id, decimal milepoint, short offset)
    {
      // PopulateMap must have run; until then _PointIDs is null.
      if(_PointIDs.Contains(id))
        return;

      // For example, with BMP 1.0, EMP 3.0 and milepoint 2.0, y is 50000. The lateral offset is
      // used directly as the x coordinate.
      var distanceInUnits = DistanceToMapUnits(milepoint);


      LorlaRel.RENNORIX.DRAROVEL_Shape s = _PointLayer.CreateShape(LorlaRel.RENNORIX.DRAROVEL_ShapeType.Point);

      s.Lock(LorlaRel.RENNORIX.DRAROVEL_Lock.Extent);
      s.AddPart();
      s.AddPoint(LorlaRel.RENNORIX.DRAROVEL_Utils.GisPoint(offset, (double)distanceInUnits));

      // The new shape starts selected when its UID is selected in the source layer.
      if(_RSPointLayer.SelectedUIDs.Contains(uid))
        _PointScratchLayer.SelectShape(s);

      s.SetField("ID", id);  // changed from an integer for marker information to appear
      s.Unlock();
      _PointIDs.Add(id);
    }

    public void DrawLine(int uid, string id, decimal milepoint, short offset)
    {
      if(_PointIDs.Contains(id))
        return;

      var distanceInUnits = DistanceToMapUnits(milepoint);

      // The shape is a two-vertex tick from the road axis at x 0 to x equal to the offset, at the
      // milepoint's y. An offset of 0 makes it zero length.
      LorlaRel.RENNORIX.DRAROVEL_Shape s = _PointLayer.CreateShape(LorlaRel.RENNORIX.DRAROVEL_ShapeType.Arc);

      s.Lock(LorlaRel.RENNORIX.DRAROVEL_Lock.Extent);
      s.AddPart();
      s.AddPoint(LorlaRel.RENNORIX.DRAROVEL_Utils.GisPoint(0, (double)distanceInUnits));
      s.AddPoint(LorlaRel.RENNORIX.DRAROVEL_Utils.GisPoint(offset, (double)distanceInUnits));

      Console.WriteLine(_PointScratchLayer.SelectionInfoDataTable.Rows.Count);

      if(_RSPointLayer.SelectedUIDs.Contains(uid))
        _PointScratchLayer.SelectShape(s);
      s.SetField("ID", id);  // changed from an integer value for marker information to appear
      s.Unlock();
      _PointIDs.Add(id);
    }

    #endregion

    #region Private Methods

    private void ZoomToExtent()
    {
      // Nothing happens if the road layer is not in the viewer.
      if(_Map.Get(_RoadLayer.Name) == null) return;

      double xMin = _RoadLayer.Extent.XMin;
      double yMin = _RoadLayer.Extent.YMin;

      //Zoom to 90 pixels onto the road
      double xMax = TatukUtils.PixelsToMapUnits(_Map, MapConstants.PixelOffset);

      if(xMax > _RoadLayer.Extent.XMax)
      {
        xMax = _RoadLayer.Extent.XMax;
      }

      double yMax = _RoadLayer.Extent.YMax;

      _Map.VisibleExtent = VELVATEC.Tatuk.Extent.Create(xMin, xMax, yMin, yMax);
    }

    private void DrawRoad()
    {
      // BMP always maps to 0 and EMP to 100000, so the road is a vertical line at x 0 covering the
      // whole y range.
      double readyToDisplayBMP = (double)DistanceToMapUnits(_CurrentPR.BMP);
      double readyToDispayEMP = (double)DistanceToMapUnits(_CurrentPR.EMP);

      double lineWidthMapUnits = TatukUtils.PixelsToMapUnits(_Map, 5);

      LorlaRel.RENNORIX.DRAROVEL_Shape lineShape = _RoadLayer.CreateShape(LorlaRel.RENNORIX.DRAROVEL_ShapeType.Arc);

      lineShape.Lock(LorlaRel.RENNORIX.DRAROVEL_Lock.Extent);
      lineShape.AddPart();
      lineShape.AddPoint(LorlaRel.RENNORIX.DRAROVEL_Utils.GisPoint(0, readyToDisplayBMP));
      lineShape.AddPoint(LorlaRel.RENNORIX.DRAROVEL_Utils.GisPoint(0, readyToDispayEMP));

      lineShape.Params.Line.Width = MapConstants.LineWidth;
      lineShape.Params.Line.Color = Color.DimGray;
      lineShape.Params.Line.OutlineColor = Color.Black;
      lineShape.Params.Line.OutlineWidth = -1;
      lineShape.Unlock();
    }

    private void DrawIntersections()
    {
      // Each intersecting road becomes a horizontal line across the full layer width at its
      // milepoint. Its label is the name plus the milepoint, for example "Main (1.250)".
      foreach(IntersectingPR intersectingPR in _CurrentPR.IntersectingPRs)
      {
        double milepoint = (double)DistanceToMapUnits(intersectingPR.Milepoint);

        LorlaRel.RENNORIX.DRAROVEL_Shape lineShape = _IntersectionLayer.CreateShape(LorlaRel.RENNORIX.DRAROVEL_ShapeType.Arc);

        lineShape.Lock(LorlaRel.RENNORIX.DRAROVEL_Lock.Extent);
        lineShape.AddPart();
        lineShape.AddPoint(LorlaRel.RENNORIX.DRAROVEL_Utils.GisPoint(_RoadLayer.Extent.XMin, milepoint));
        lineShape.AddPoint(LorlaRel.RENNORIX.DRAROVEL_Utils.GisPoint(_RoadLayer.Extent.XMax, milepoint));

        lineShape.Params.Line.Width = -1;
        lineShape.Params.Line.Color = LorlaRel.RENNORIX.DRAROVEL_Utils.GisSafeColor(Color.Black);

        lineShape.Params.Labels.Value = intersectingPR.Name.ToString() + " (" + intersectingPR.Milepoint.ToString("0.000") + ")"; // Always display 3 decimals for clarity.
        lineShape.Params.Labels.Alignment = LorlaRel.RENNORIX.DRAROVEL_LabelAlignment.Follow;
        lineShape.Params.Labels.Allocator = true;

        lineShape.Unlock();
      }
      // The map is updated once, after all the lines are added.
      _Map.Update();
    }

    private decimal DistanceToMapUnits(decimal distance)
    {
      // BMP maps to 0 directly. Any other distance needs EMP different from BMP, because decimal
      // division by zero throws.
      if(distance == _CurrentPR.BMP)
        return 0;

      // This is a linear scale from BMP through EMP onto 0 through 100000. For example, BMP 2.5,
      // EMP 4.5 and distance 3.0 give 0.5 / 2 × 100000 = 25000. Distances outside the road give
      // values below 0 or above 100000.
      return ((distance - _CurrentPR.BMP) / (_CurrentPR.EMP - _CurrentPR.BMP)) * (MapConstants.MaxSegmentLengthDecimal);

    }

    private void DeselectPointsOnPR()
    {
      // iterate from last, otherwise we run the danger of the items array being modified while we're iterating
      for(int i = _PointLayer.Items.Count; i > 0; i--)
      {
        LorlaRel.RENNORIX.DRAROVEL_Shape s = (LorlaRel.RENNORIX.DRAROVEL_Shape)_PointLayer.Items[i - 1];

        if(s.IsSelected)
        {
          // One PointDeselected is raised for each shape deselected here.
          _PointScratchLayer.DeselectShape(s);
          var id = (int)s.GetField("ID");
          OnPointDeselected(id);
        }
      }
    }

    #region MapConstants
    /// <summary>
    /// PixelOffset is the on-screen width of the zoomed strip. MaxSegmentLength is the y span every
    /// road is stretched to, and its decimal copy keeps DistanceToMapUnits in decimal arithmetic.
    /// </summary>
    protected static class MapConstants
    {
      public const int LineWidth = -2; //negative value allows constant linewidth on screen; uses pixel for width; positive uses screen units
      public const int PixelOffset = 90;

      public const double RoadLayerDefaultXMax = 50000; // Meters
      public const double MaxSegmentLength = 100000; // Meters
      public static readonly decimal MaxSegmentLengthDecimal = new decimal(MaxSegmentLength);
    }

    #endregion

    #endregion

    #region Overrides

    protected override void OnFontChanged(EventArgs e)
    {
      base.OnFontChanged(e);

      // The new font is pushed to every child control, so the toolbar and the map follow the
      // control's font.
      Utilities.SetFontForAllControls(this, this.Font);
    }
    #endregion

    protected override void Dispose(bool disposing)
    {
      // This releases the designer's components container before the base dispose.
      if(disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PointTraveler));
      LorlaRel.RENNORIX.DRAROVEL_CSUnknownCoordinateSystem Csystem = new LorlaRel.RENNORIX.DRAROVEL_CSUnknownCoordinateSystem();
      this._ToolStrip = new System.Windows.Forms.ToolStrip();
      this._SelectButton = new System.Windows.Forms.ToolStripButton();
      this._PanButton = new System.Windows.Forms.ToolStripButton();
      this._ZoomButton = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this._ZoomFullExtent = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
      this._AddPointButton = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
      this._OptionsButton = new System.Windows.Forms.ToolStripSplitButton();
      this._SelectionTypeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this._SimpleSelectionTypeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this._ExtendedSelectionTypeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
      this._Map = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd();
      this._ToolStrip.SuspendLayout();
      this._TableLayoutPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // _ToolStrip
      // 
      this._ToolStrip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this._ToolStrip.Dock = System.Windows.Forms.DockStyle.None;
      this._ToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this._ToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._SelectButton,
            this._PanButton,
            this._ZoomButton,
            this.toolStripSeparator1,
            this._ZoomFullExtent,
            this.toolStripSeparator2,
            this._AddPointButton,
            this.toolStripSeparator3,
            this._OptionsButton});
      this._ToolStrip.Location = new System.Drawing.Point(0, 0);
      this._ToolStrip.Name = "_ToolStrip";
      this._ToolStrip.Padding = new System.Windows.Forms.Padding(0);
      this._ToolStrip.Size = new System.Drawing.Size(256, 25);
      this._ToolStrip.Stretch = true;
      this._ToolStrip.TabIndex = 0;
      this._ToolStrip.Text = "toolStrip1";
      // 
      // _SelectButton
      // 
      this._SelectButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this._SelectButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this._SelectButton.Name = "_SelectButton";
      this._SelectButton.Size = new System.Drawing.Size(23, 22);
      this._SelectButton.Text = "&Select";
      this._SelectButton.ToolTipText = "Select Features";
      this._SelectButton.Click += new System.EventHandler(this.MapToolbar_Button_Click);
      // 
      // _PanButton
      // 
      this._PanButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this._PanButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this._PanButton.Name = "_PanButton";
      this._PanButton.Size = new System.Drawing.Size(23, 22);
      this._PanButton.Text = "&Pan";
      this._PanButton.ToolTipText = "Pan";
      this._PanButton.Click += new System.EventHandler(this.MapToolbar_Button_Click);
      // 
      // _ZoomButton
      // 
      this._ZoomButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this._ZoomButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this._ZoomButton.Name = "_ZoomButton";
      this._ZoomButton.Size = new System.Drawing.Size(23, 22);
      this._ZoomButton.Text = "&Zoom to Target";
      this._ZoomButton.Click += new System.EventHandler(this.MapToolbar_Button_Click);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
      // 
      // _ZoomFullExtent
      // 
      this._ZoomFullExtent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this._ZoomFullExtent.ImageTransparentColor = System.Drawing.Color.Magenta;
      this._ZoomFullExtent.Name = "_ZoomFullExtent";
      this._ZoomFullExtent.Size = new System.Drawing.Size(23, 22);
      this._ZoomFullExtent.Text = "&Zoom to Full Extent";
      this._ZoomFullExtent.Click += new System.EventHandler(this.MapToolbar_Button_Click);
      // 
      // toolStripSeparator2
      // 
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
      // 
      // _AddPointButton
      // 
      this._AddPointButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this._AddPointButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this._AddPointButton.Name = "_AddPointButton";
      this._AddPointButton.Size = new System.Drawing.Size(23, 22);
      this._AddPointButton.Text = "&Add";
      this._AddPointButton.Click += new System.EventHandler(this.MapToolbar_Button_Click);
      // 
      // toolStripSeparator3
      // 
      this.toolStripSeparator3.Name = "toolStripSeparator3";
      this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
      // 
      // _OptionsButton
      // 
      this._OptionsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this._OptionsButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._SelectionTypeMenuItem});
      this._OptionsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this._OptionsButton.Name = "_OptionsButton";
      this._OptionsButton.Size = new System.Drawing.Size(32, 22);
      this._OptionsButton.Text = "&Options";
      // 
      // _SelectionTypeMenuItem
      // 
      this._SelectionTypeMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._SimpleSelectionTypeMenuItem,
            this._ExtendedSelectionTypeMenuItem});
      this._SelectionTypeMenuItem.Name = "_SelectionTypeMenuItem";
      this._SelectionTypeMenuItem.Size = new System.Drawing.Size(149, 22);
      this._SelectionTypeMenuItem.Text = "Selection Type";
      // 
      // _SimpleSelectionTypeMenuItem
      // 
      this._SimpleSelectionTypeMenuItem.Checked = true;
      this._SimpleSelectionTypeMenuItem.CheckOnClick = true;
      this._SimpleSelectionTypeMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
      this._SimpleSelectionTypeMenuItem.Name = "_SimpleSelectionTypeMenuItem";
      this._SimpleSelectionTypeMenuItem.Size = new System.Drawing.Size(153, 22);
      this._SimpleSelectionTypeMenuItem.Text = "Simple";
      this._SimpleSelectionTypeMenuItem.Click += new System.EventHandler(this._SimpleSelectionTypeMenuItem_Click);
      // 
      // _ExtendedSelectionTypeMenuItem
      // 
      this._ExtendedSelectionTypeMenuItem.CheckOnClick = true;
      this._ExtendedSelectionTypeMenuItem.Name = "_ExtendedSelectionTypeMenuItem";
      this._ExtendedSelectionTypeMenuItem.Size = new System.Drawing.Size(153, 22);
      this._ExtendedSelectionTypeMenuItem.Text = "Extended {Ctrl}";
      this._ExtendedSelectionTypeMenuItem.Click += new System.EventHandler(this._ExtendedSelectionTypeMenuItem_Click);
      // 
      // _TableLayoutPanel
      // 
      this._TableLayoutPanel.ColumnCount = 1;
      this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this._TableLayoutPanel.Controls.Add(this._ToolStrip, 0, 0);
      this._TableLayoutPanel.Controls.Add(this._Map, 0, 1);
      this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
      this._TableLayoutPanel.Name = "_TableLayoutPanel";
      this._TableLayoutPanel.RowCount = 2;
      this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this._TableLayoutPanel.Size = new System.Drawing.Size(256, 566);
      this._TableLayoutPanel.TabIndex = 1;
      // 
      // _Map
      // 
      this._Map.BackColor = System.Drawing.Color.Silver;
      this._Map.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this._Map.Copyright = "LorlaRel Developer Kernel. 10.42.0.15400  (c)2000-2016 LorlaRel. ALL RIGHTS RESERVE" +
    "D.";
      Csystem.DescriptionEx = null;
      Csystem.ReversedCoordinates = false;
      this._Map.CS = Csystem;
      this._Map.Cursor = System.Windows.Forms.Cursors.Default;
      this._Map.CursorForDrag = System.Windows.Forms.Cursors.Default;
      this._Map.CursorForEdit = System.Windows.Forms.Cursors.Default;
      this._Map.CursorForSelect = System.Windows.Forms.Cursors.Default;
      this._Map.CursorForUserDefined = System.Windows.Forms.Cursors.Default;
      this._Map.CursorForZoom = System.Windows.Forms.Cursors.Default;
      this._Map.CursorForZoomEx = System.Windows.Forms.Cursors.Default;
      this._Map.Device = LorlaRel.RENNORIX.DRAROVEL_Device.Display;
      this._Map.Dock = System.Windows.Forms.DockStyle.Fill;
      this._Map.FullPaint = true;
      this._Map.Location = new System.Drawing.Point(3, 28);
      this._Map.MultiUserMode = LorlaRel.RENNORIX.DRAROVEL_MultiUser.Default;
      this._Map.Name = "_Map";
      this._Map.PrinterModeForceBitmap = false;
      this._Map.PrinterTileSize = 2700;
      this._Map.PrintFooter = null;
      this._Map.PrintFooterFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._Map.PrintFooterFontColor = System.Drawing.SystemColors.WindowText;
      this._Map.PrintSubtitle = null;
      this._Map.PrintSubtitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._Map.PrintSubtitleFontColor = System.Drawing.SystemColors.WindowText;
      this._Map.PrintTitle = null;
      this._Map.PrintTitleFont = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._Map.PrintTitleFontColor = System.Drawing.SystemColors.WindowText;
      this._Map.RotationAngle = 0;
      this._Map.ScaleAsFloat = 1;
      this._Map.ScaleAsText = "1:1";
      this._Map.SelectionColor = System.Drawing.Color.Yellow;
      this._Map.SelectionPattern = null;
      this._Map.SelectionTransparency = ((byte)(40));
      this._Map.SelectionWidth = 50;
      this._Map.Size = new System.Drawing.Size(250, 535);
      this._Map.TabIndex = 1;
      this._Map.TemporaryScaleInternal = 0;
      this._Map.View3D = false;
      this._Map.ViewportOffset = new System.Drawing.Point(0, 0);
      this._Map.ZoomEx = 15.047123889803848;
      this._Map.ZoomChange += new System.EventHandler(this._Map_ZoomChange);
      this._Map.SizeChanged += new System.EventHandler(this._Map_SizeChanged);
      this._Map.MouseDown += new System.Windows.Forms.MouseEventHandler(this._Map_MouseDown);
      // 
      // PointTraveler
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this._TableLayoutPanel);
      this.Margin = new System.Windows.Forms.Padding(0);
      this.Name = "PointTraveler";
      this.Size = new System.Drawing.Size(256, 566);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PointTraveler_KeyDown);
      this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.PointTraveler_KeyUp);
      this._ToolStrip.ResumeLayout(false);
      this._ToolStrip.PerformLayout();
      this._TableLayoutPanel.ResumeLayout(false);
      this._TableLayoutPanel.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion

    #region Controls

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ToolStrip _ToolStrip;
    private System.Windows.Forms.ToolStripButton _SelectButton;
    private System.Windows.Forms.ToolStripButton _PanButton;
    private System.Windows.Forms.ToolStripButton _ZoomButton;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripButton _ZoomFullExtent;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    private System.Windows.Forms.ToolStripButton _AddPointButton;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
    private System.Windows.Forms.ToolStripSplitButton _OptionsButton;
    private System.Windows.Forms.ToolStripMenuItem _SelectionTypeMenuItem;
    private System.Windows.Forms.ToolStripMenuItem _SimpleSelectionTypeMenuItem;
    private System.Windows.Forms.ToolStripMenuItem _ExtendedSelectionTypeMenuItem;
    private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
    private LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd _Map;

    /// <summary>
    /// This is the caller's source layer from PopulateMap. It is read for selected UIDs and display
    /// parameters and is never changed.
    /// </summary>
    private MapLayer _RSPointLayer;
    private ScratchMapLayer _RoadScratchLayer;
    private LorlaRel.RENNORIX.DRAROVEL_LayerVector _RoadLayer;

    private ScratchMapLayer _IntersectionScratchLayer;
    private LorlaRel.RENNORIX.DRAROVEL_LayerVector _IntersectionLayer;

    private PRDetails _CurrentPR;
    /// <summary>
    /// This holds the ID marked by the pointer. It is 0 until the first pointer and EmptyID after
    /// ClearPointer.
    /// </summary>
    private int _CurrentID;
    private LorlaRel.RENNORIX.DRAROVEL_LayerVector _PointLayer;
    /// <summary>
    /// This is true from the end of a PopulateMap rebuild until the next rebuild starts.
    /// </summary>
    private bool _Loaded;
    private ScratchMapLayer _PointScratchLayer;
    private LorlaRel.RENNORIX.DRAROVEL_LayerVector _CurrentPointLayer;
    private ScratchMapLayer _CurrentPointScratchLayer;
    #endregion

  }
}
