/*
 * Shows a modal map dialog in which the user picks the road segments that belong to a project. The
 * constructor builds three layers in the viewer: a cloned road layer, a yellow overlay of copied
 * selected shapes, and a scratch layer of red end-point markers. When the form is shown, the
 * project's segment IDs are looked up in the road layer to seed the selection and the view is
 * fitted to them. A rectangle rubberband in select mode then adds, toggles or removes segments,
 * keeping a list of layer UIDs and a parallel list of "ID" field values. OK writes the ID list
 * back into the project and selects the UIDs in the main view's active layer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;

using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;

using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared.Properties;
using VELVATEC.Tatuk;

namespace VELVATEC.Roadsoft.Road;

/// <summary>
/// Provides a gui for road segment selection for project segment assignment.
/// </summary>
internal class EditProjectSegmentSelectionMapForm : Shared.RSLDCBaseForm
{
    #region Fields

    /// <summary>
    /// Supplies the projection and the current view that receives the final selection. The
    /// constructor sets this field directly, so the Disposed subscription made in the ViewManager
    /// property setter is only made when that property is assigned.
    /// </summary>
    private ViewManager _ViewManager;
    /// <summary>
    /// Assigned through the RoadLayer property, which disposes any previous layer and adds the new
    /// one to the viewer.
    /// </summary>
    private RSMapLayer _RoadLayer;
    /// <summary>
    /// Overlay holding a copy of each selected shape, tagged with its road-layer UID so the copy
    /// can be found and deleted when that segment is deselected.
    /// </summary>
    private DRAROVEL_LayerVector _SegmentSelectionLayer;
    /// <summary>
    /// Union of the extents of shapes added to the selection; it stays Empty until the first one
    /// and only grows, since removals do not shrink it. The zoom-to-selection button uses it.
    /// </summary>
    private Extent _SelectionExtent = Extent.Empty;

    // list holding the UIDs of the currently selected segments
    private List<int> _SelectedSegs;

    /// <summary>
    /// Scratch layer that holds the begin and end point markers of selected segments.
    /// </summary>
    private ScratchMapLayer _PointsScratchLayer;

    /// <summary>
    /// Maps a road shape UID to the UIDs of its two marker points, as [begin, end]; an existing
    /// entry makes CreateEndPoints return without adding markers again.
    /// </summary>
    private Dictionary<int, int[]> _PointUIDs;

    /// <summary>
    /// Enabled only while the viewer is in Select mode; its Finished event drives every interactive
    /// selection change.
    /// </summary>
    private MapRectangleRubberband _RectangleRubberband;

    /// <summary>
    /// The form itself; KeyPreview lets it see key presses while a child control such as the viewer
    /// has focus.
    /// </summary>
    private Form _Invoker;

    // for keeping track if user is adjusting selection or pan/zoom
    private bool _CtrlShiftPressed = false;

    /// <summary>
    /// Its SegmentIDs seed the selection when the form is shown and are replaced on OK.
    /// </summary>
    private Project _Project;

    /// <summary>
    /// Values of the road shapes' "ID" field, kept alongside _SelectedSegs; these, not the UIDs,
    /// are written into the project.
    /// </summary>
    private List<int> _SelectedSegmentIDs;

    private IContainer components;
    private TableLayoutPanel _TableLayoutPanel;
    private DRAROVEL_ViewerWnd _Viewer;
    private ToolStrip _ToolStrip;
    private ToolStripButton _ToolStripAddSegmentsButton;
    private ToolStripButton _ToolStripPanButton;
    private ToolStripButton _ToolStripZoomButton;
    private ToolStripButton _ToolStripZoomExButton;
    private ToolStripSeparator _ToolStripSeparator1;
    private ToolStripButton _ToolStripZoomSelectionButton;
    private ToolStripButton _ToolStripZoomOutButton;
    private Button _CancelButton;
    private Button _OKButton;
    private ToolStripButton _ToolStripZoomInButton;
    #endregion

    #region Constructors

    /// <summary>
    /// InitializeComponent must run first because it creates _Viewer and the buttons used below,
    /// and the rubberband must exist before InitializeLayers, which enables it and needs
    /// _ViewManager already assigned.
    /// </summary>
    public EditProjectSegmentSelectionMapForm(ViewManager viewManager, Project project)
    {
        InitializeComponent();

        _CancelButton.Image = Resources.cancel;
        _OKButton.Image = Resources.accept;

        _ToolStripAddSegmentsButton.Image = Resources.cursor;
        _ToolStripPanButton.Image = Resources.pan_big;
        _ToolStripZoomButton.Image = Resources.zoom_fit;
        _ToolStripZoomExButton.Image = Resources.zoom_extend_big;
        _ToolStripZoomInButton.Image = Resources.zoom_in_big;
        _ToolStripZoomOutButton.Image = Resources.zoom_out_big;
        _ToolStripZoomSelectionButton.Image = Resources.Zoom_to_Selection_Big;

        _ViewManager = viewManager;
        _Project = project;

        _PointUIDs = new Dictionary<int, int[]>();

        _Invoker = this;
        _Invoker.KeyPreview = true;
        _Invoker.KeyDown += _Invoker_KeyDown;
        _Invoker.KeyUp += _Invoker_KeyUp;

        _RectangleRubberband = new MapRectangleRubberband(_Viewer);
        _RectangleRubberband.Finished += _Rubberband_Finished;

        InitializeLayers();

        // Wheel events that reach the form are forwarded to the viewer's handler, but only once
        // the viewer holds content.
        MouseWheel += (s, e) => { if (_Viewer.IsEmpty) return;  _Viewer_MouseWheel(s, e); };
        _Viewer.MouseWheel += _Viewer_MouseWheel;
    }

    private void _Viewer_MouseWheel(object sender, MouseEventArgs e)
    {
        if (_Viewer.IsEmpty)
        {
            return;
        }

        try
        {
            // A negative delta halves the zoom and any other delta doubles it; a Zoom of 4 becomes
            // 2 on one notch toward the user and 8 on one notch away.
            double zoomFactor = (e.Delta < 0) ? 0.5 : 2;

            _Viewer.Zoom *= zoomFactor;
        }
        catch(Exception ex)
        {
            CommonUtils.DisplayException(ex);
        }
    }

    #endregion Constructors

    #region Event Handlers

    private void _CancelButton_Click(object sender, EventArgs e)
    {
        Close();
    }

    /// <summary>
    /// The initial selection is loaded after the form is shown rather than in the constructor, so
    /// the viewer already has its final size when the view is fitted to the segments.
    /// </summary>
    private void EditSegmentSelectionMapForm_Shown(object sender, EventArgs e)
    {
        try
        {
            SelectCurrentSegments();
            SetMapModeToolbarButtons();
        }
        catch (Exception exception)
        {
            CommonUtils.DisplayException(exception, this);
        }
    }

    /// <summary>
    /// The flag follows the modifier state of each key event; releasing Ctrl while Shift is held
    /// leaves it true.
    /// </summary>
    private void _Invoker_KeyDown(object sender, KeyEventArgs e)
    {
        _CtrlShiftPressed = (e.Control || e.Shift);
    }

    private void _Invoker_KeyUp(object sender, KeyEventArgs e)
    {
        _CtrlShiftPressed = (e.Control || e.Shift);
    }

    /// <summary>
    /// If any step throws, the message is shown and the dialog stays open with its DialogResult
    /// unchanged.
    /// </summary>
    private void _OKButton_Click(object sender, EventArgs e)
    {
        try
        {
            _ViewManager.CurrentView.ActiveLayer.SelectShapes(_SelectedSegs, true);

            // The project list is cleared and refilled, so it ends up holding exactly the IDs
            // selected in this dialog, in selection order.
            _Project.SegmentIDs.Clear();

            foreach (int segmentID in _SelectedSegmentIDs)
            {
                _Project.SegmentIDs.Add(segmentID);
            }

            DialogResult = DialogResult.OK;
            Close();
        }
        catch (Exception exception)
        {
            CommonUtils.DisplayException(exception, this);
        }
    }

    /// <summary>
    /// The Alt key is read when the drag ends, so holding Alt at release turns this drag into a
    /// removal.
    /// </summary>
    private void _Rubberband_Finished(object sender, EventArgs e)
    {
        try
        {
            MapSelectionMode selectionMode = MapSelectionMode.Add;

            if ((Control.ModifierKeys & Keys.Alt) == Keys.Alt)
            {
                selectionMode = MapSelectionMode.Remove;
            }


            if (sender == _RectangleRubberband)
            {
                Extent e2 = Extent.Create(_Viewer.ScreenToMapRect(_RectangleRubberband.MapRectangle));

                // A click without a drag gives a zero-size rectangle, so it is widened by 3 pixels
                // on each side; if one pixel is 2 map units, pan is 6 and the click becomes a 12
                // by 12 square.
                if ((e2.XMin == e2.XMax) && (e2.YMin == e2.YMax))
                {
                    // set selection bounds to a square with some width
                    double pan = TatukUtils.PixelsToMapUnits(_Viewer, 3);

                    e2.XMin -= pan;
                    e2.XMax += pan;
                    e2.YMin -= pan;
                    e2.YMax += pan;
                }

                DRAROVEL_LayerVector roadDRAROVELLayer = (DRAROVEL_LayerVector)_RoadLayer;

                Extent selectionExtentInLayerCoordinateSystem = e2;

                // If the viewer's coordinate system is different from the layer's, then 
                // we must transform the rectangular extent to the layer's coordinate system,
                // otherwise some selections will fail (Find()).
                if (roadDRAROVELLayer.CS.EPSG != LorlaRel.RENNORIX.DRAROVEL_Utils.CSUnknownCoordinateSystem.EPSG &&
                    roadDRAROVELLayer.CS.EPSG != roadDRAROVELLayer.Viewer.CS.EPSG)
                {
                    selectionExtentInLayerCoordinateSystem = (Extent)roadDRAROVELLayer.CS.ExtentFromCS(roadDRAROVELLayer.Viewer.CS,
                                                             (DRAROVEL_Extent)e2);
                }

                Extent newSelectionExtent = Extent.Empty;

                // The spatial query and the centre test below both use the extent converted to
                // the layer's coordinate system.
                foreach (DRAROVEL_Shape shp in roadDRAROVELLayer.Loop((DRAROVEL_Extent)selectionExtentInLayerCoordinateSystem))
                {
                    if (shp.IsInsideExtent((DRAROVEL_Extent)selectionExtentInLayerCoordinateSystem, DRAROVEL_InsideType.Center))
                    {
                        int segUID = (int)shp.Uid;

                        bool removed = false;

                        int segmentID = (int)shp.GetField("ID");

                        // Add mode works as a toggle: a UID not yet selected is added and gets
                        // end-point markers, while one already selected is removed and its overlay
                        // copy deleted. The ID list is toggled separately by the field value.
                        if (selectionMode == MapSelectionMode.Add)
                        {
                            if (!_SelectedSegs.Contains(segUID))
                            {
                                _SelectedSegs.Add(segUID);

                                CreateEndPoints(shp);
                            }
                            else
                            {
                                removed = true;
                                _SelectedSegs.Remove(segUID);
                            }
                            if (!_SelectedSegmentIDs.Contains(segmentID))
                            {
                                _SelectedSegmentIDs.Add(segmentID);
                            }
                            else
                            {
                                _SelectedSegmentIDs.Remove(segmentID);
                            }

                        }
                        else
                        {
                            // In Remove mode the overlay lookup below always runs; for a segment
                            // that was never selected FindFirst finds nothing and no shape is
                            // deleted.
                            removed = true;

                            if (_SelectedSegs.Contains(segUID))
                            {
                                _SelectedSegs.Remove(segUID);
                            }
                            if (_SelectedSegmentIDs.Contains(segmentID))
                            {
                                _SelectedSegmentIDs.Remove(segmentID);
                            }
                        }

                        if (!removed)
                        {
                            // The overlay receives a copy of the road shape, and the copy is
                            // tagged with the road UID that the lookup below searches for.
                            DRAROVEL_Shape tempShp = _SegmentSelectionLayer.AddShape(shp.MakeEditable().CreateCopy());

                            tempShp.SetField("segUID", segUID);

                            // if the new shape extent falls outside the created extent
                            // move the extent to match it

                            if (newSelectionExtent.Equals(Extent.Empty))
                            {
                                newSelectionExtent = (Extent)shp.Extent;
                            }
                            else
                            {
                                newSelectionExtent = (Extent)DRAROVEL_Utils.GisMaxExtent((DRAROVEL_Extent)newSelectionExtent, shp.Extent);
                            }
                        }
                        else
                        {
                            // Searches the whole overlay with a query such as "segUID=42" and
                            // deletes the first copy found.
                            DRAROVEL_Shape tempShp = _SegmentSelectionLayer.FindFirst(_SegmentSelectionLayer.Extent, String.Format("{0}={1}", "segUID", segUID));

                            if (tempShp != null)
                            {
                                tempShp.Delete();
                            }
                        }
                    }
                }

                // The stored extent is only widened when this drag added at least one shape.
                if (!newSelectionExtent.Equals(Extent.Empty))
                {
                    if (!_SelectionExtent.Equals(Extent.Empty))
                    {
                        _SelectionExtent = (Extent)DRAROVEL_Utils.GisMaxExtent((DRAROVEL_Extent)newSelectionExtent, (DRAROVEL_Extent)_SelectionExtent);
                    }
                    else
                    {
                        _SelectionExtent = newSelectionExtent;
                    }
                }

                _Viewer.Update();
            }
            else
            {
                // Only the form's own rubberband is handled; any other sender raises an exception
                // that the catch below displays.
                throw new NotImplementedException("An unknown rubberband has finished it's work.");
            }
        }
        catch (Exception exception)
        {
            CommonUtils.DisplayException(exception, this);
        }
    }

    /// <summary>
    /// Shared click handler for all toolbar buttons. The four mode buttons set the viewer mode,
    /// enable the rubberband only for Select, and resynchronise the check marks, because
    /// CheckOnClick alone would leave several buttons checked.
    /// </summary>
    private void _ToolStripButton_Click(object sender, EventArgs e)
    {
        try
        {
            if (sender == _ToolStripAddSegmentsButton)
            {
                _Viewer.Mode = DRAROVEL_ViewerMode.Select;
                _RectangleRubberband.Enabled = true;

                SetMapModeToolbarButtons();
            }
            else if (sender == _ToolStripPanButton)
            {
                _RectangleRubberband.Enabled = false;
                _Viewer.Mode = DRAROVEL_ViewerMode.Drag;

                SetMapModeToolbarButtons();
            }
            else if (sender == _ToolStripZoomButton)
            {
                _RectangleRubberband.Enabled = false;
                _Viewer.Mode = DRAROVEL_ViewerMode.Zoom;

                SetMapModeToolbarButtons();
            }
            else if (sender == _ToolStripZoomExButton)
            {
                _RectangleRubberband.Enabled = false;
                _Viewer.Mode = DRAROVEL_ViewerMode.ZoomEx;

                SetMapModeToolbarButtons();
            }
            else if (sender == _ToolStripZoomSelectionButton)
            {
                // With nothing selected yet the extent is Empty and the button does nothing.
                if (_SelectionExtent != Extent.Empty)
                {
                    _Viewer.VisibleExtent = (DRAROVEL_Extent)_SelectionExtent;
                }
            }
            else if (sender == _ToolStripZoomInButton)
            {
                ZoomIn();
            }
            else if (sender == _ToolStripZoomOutButton)
            {
                ZoomOut();
            }
        }
        catch (Exception exception)
        {
            CommonUtils.DisplayException(exception, this);
        }
    }

    private void _ViewManager_Disposed(object sender, EventArgs e)
    {
        try
        {
            // Assigning through the property detaches the Disposed handler from the old view
            // manager.
            ViewManager = null;
        }
        catch (Exception exception)
        {
            CommonUtils.DisplayException(exception, this);
        }
    }

    #endregion Event Handlers

    #region Properties

    /// <summary>
    /// Setting a different layer disposes the old one, styles the new one's points as red circles
    /// with a black outline, and adds it to the viewer; assigning the same instance does nothing.
    /// </summary>
    private ScratchMapLayer PointsScratchLayer
    {
        [DebuggerStepThrough]
        get
        {
            return _PointsScratchLayer;
        }
        set
        {
            if (_PointsScratchLayer != value)
            {
                if (_PointsScratchLayer != null)
                {
                    _PointsScratchLayer.Dispose();
                }

                _PointsScratchLayer = value;

                if (_PointsScratchLayer != null)
                {
                    var parameters = _PointsScratchLayer.VectorParameters;

                    parameters.Point.Style = PointStyle.Circle;
                    parameters.Point.Size = -4;
                    parameters.Point.OutlineWidth = -1;

                    parameters.Point.Color = Color.Red;
                    parameters.Point.OutlineColor = Color.Black;

                    _PointsScratchLayer.AddLayerToViewer(_Viewer);
                }
            }
        }
    }
    /// <summary>
    /// Same replace-dispose-attach pattern as PointsScratchLayer, without any styling.
    /// </summary>
    private RSMapLayer RoadLayer
    {
        get
        {
            return _RoadLayer;
        }
        set
        {
            if (_RoadLayer != value)
            {
                if (_RoadLayer != null)
                {
                    _RoadLayer.Dispose();
                }

                _RoadLayer = value;

                if (_RoadLayer != null)
                {
                    _RoadLayer.AddLayerToViewer(_Viewer);
                }
            }
        }
    }

    private ViewManager ViewManager
    {
        [DebuggerStepThrough]
        get
        {
            return _ViewManager;
        }
        set
        {
            // ReferenceEquals compares identity, so an overloaded equality operator on ViewManager
            // cannot skip or force the resubscription.
            if (!ReferenceEquals(_ViewManager, value))
            {
                if (ViewManager != null)
                {
                    _ViewManager.Disposed -= _ViewManager_Disposed;
                }

                _ViewManager = value;

                if (ViewManager != null)
                {
                    _ViewManager.Disposed += _ViewManager_Disposed;
                }
            }
        }
    }

    #endregion Properties

    #region Methods

    /// <summary>
    /// Adds two point shapes to the scratch layer at the segment's first and last vertices and
    /// records their UIDs under the segment UID. PointsScratchLayer must already be set, which
    /// InitializeLayers does last.
    /// </summary>
    private void CreateEndPoints(DRAROVEL_Shape rdShp)
    {
        int segUID = (int)rdShp.Uid;

        if (_PointUIDs.ContainsKey(segUID))
        {
            return;
        }

        DRAROVEL_LayerVector pointsDRAROVELLayer = (DRAROVEL_LayerVector)PointsScratchLayer;

        // create start point
        DRAROVEL_Shape beginPoint = pointsDRAROVELLayer.CreateShape(DRAROVEL_ShapeType.Point);

        beginPoint.AddPart();
        beginPoint.AddPoint(rdShp.GetFirstPoint());

        // create end point
        DRAROVEL_Shape endPoint = pointsDRAROVELLayer.CreateShape(DRAROVEL_ShapeType.Point);

        endPoint.AddPart();
        endPoint.AddPoint(rdShp.GetLastPoint());

        _PointUIDs.Add((int)rdShp.Uid, new[] { (int)beginPoint.Uid, (int)endPoint.Uid });
    }

    /// <summary>
    /// Sets up the selection lists, the viewer coordinate system, the road and overlay layers, road
    /// labels, and the points layer. Any exception, including a missing road layer, is displayed
    /// and the rest of the setup is skipped.
    /// </summary>
    private void InitializeLayers()
    {
        try
        {
            _SelectedSegs = new List<int>();
            _SelectedSegmentIDs = new List<int>();

            int epsgCode = 0;

            // if current source framework is a numeric code define it as EPSG number
            if (int.TryParse(_ViewManager.CurrentDistributionInfo.FrameworkVersionInfo.Projection, out epsgCode))
            {
                _Viewer.SetCSByEPSG(epsgCode);
            }
            // else parse it as a WKT string
            else
            {
                _Viewer.SetCSByWKT(_ViewManager.CurrentDistributionInfo.FrameworkVersionInfo.Projection);
            }

            _Viewer.SelectionColor = Color.Yellow;
            _Viewer.SelectionTransparency = 70;

            _Viewer.Cursor = Cursors.Default;
            _Viewer.Mode = DRAROVEL_ViewerMode.Select;
            _RectangleRubberband.Enabled = true;

            var builtInMapLayer = BuiltinMapLayer.Load(DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType.Road);

            if (builtInMapLayer == null)
            {
                throw new InvalidOperationException("The road layer must be loaded into the current view.");
            }

            // The clone goes through the RoadLayer property, which adds it to the viewer.
            RoadLayer = (RSMapLayer)builtInMapLayer.Clone();

            _SegmentSelectionLayer = new DRAROVEL_LayerVector();

            _SegmentSelectionLayer.Params.Line.Color = Color.Yellow;
            _SegmentSelectionLayer.Params.Line.OutlineColor = Color.Black;
            _SegmentSelectionLayer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Solid;
            _SegmentSelectionLayer.Params.Line.OutlinePattern = DRAROVEL_BrushStyle.Solid;
            _SegmentSelectionLayer.Params.Line.OutlineWidth = -1;
            _SegmentSelectionLayer.Params.Line.Width = -4;

            _Viewer.Add(_SegmentSelectionLayer);

            // Setup road labels           
            RoadLayer.VectorParameters.Labels.Visible = true;
            RoadLayer.VectorParameters.Labels.Alignment = DRAROVEL_LabelAlignment.Follow;
            RoadLayer.VectorParameters.Labels.Allocator = true;

            RoadLayer.VectorParameters.Labels.ColorOle = 65793;
            RoadLayer.VectorParameters.Labels.Duplicates = false;
            // Road labels are drawn from the "Label" attribute, follow the line direction, and
            // suppress duplicates.
            RoadLayer.VectorParameters.Labels.Field = "Label";
            RoadLayer.VectorParameters.Labels.Color = Color.Black;
            RoadLayer.VectorParameters.Labels.Color = RoadLayer.VectorParameters.Labels.FontColor = Color.Black;
            Font defLabelFont = new Font(RoadLayer.VectorParameters.Labels.Font.FontFamily, 10);
            RoadLayer.VectorParameters.Labels.Font = defLabelFont;
            RoadLayer.VectorParameters.Labels.Position = DRAROVEL_LabelPosition.PositionDefault;

            // Numeric field that receives each overlay copy's road UID tag.
            _SegmentSelectionLayer.AddField("SegUID", DRAROVEL_FieldType.Number, 15, 0);

            PointsScratchLayer = new ScratchMapLayer();
        }
        catch (Exception exception)
        {
            CommonUtils.DisplayException(exception, this);
        }
    }

    /// <summary>
    /// Check states come from the viewer mode, so exactly the button of the current mode is
    /// checked; zoom in, zoom out and zoom to selection are actions, not modes.
    /// </summary>
    private void SetMapModeToolbarButtons()
    {
        _ToolStripAddSegmentsButton.Checked = _Viewer.Mode == DRAROVEL_ViewerMode.Select;
        _ToolStripPanButton.Checked = _Viewer.Mode == DRAROVEL_ViewerMode.Drag;
        _ToolStripZoomButton.Checked = _Viewer.Mode == DRAROVEL_ViewerMode.Zoom;
        _ToolStripZoomExButton.Checked = _Viewer.Mode == DRAROVEL_ViewerMode.ZoomEx;
    }

    /// <summary>
    /// Clears the road layer's selections, then rebuilds the selection from the project.
    /// </summary>
    private void SelectCurrentSegments()
    {
        _RoadLayer.ClearSelections(false);

        UpdateRoadSelection();
    }

    /// <summary>
    /// Rebuilds both selection lists from the project's segment IDs, copies each matching road
    /// shape into the overlay with markers, unions their extents into _SelectionExtent, buffers it
    /// by 20, and fits the view to it. IDs with no matching road shape are skipped.
    /// </summary>
    private void UpdateRoadSelection()
    {
        Extent newSelectionExtent = Extent.Empty;

        _SelectedSegs.Clear();
        _SelectedSegmentIDs.Clear();

        DRAROVEL_LayerVector tgLyr = (DRAROVEL_LayerVector)_RoadLayer.DRAROVELLayer;

        foreach(int segmentID in _Project.SegmentIDs)
        {
            // Queries the road layer with a string such as "ID=17" and takes only the first
            // matching shape.
            DRAROVEL_Shape selectedShape = tgLyr.FindFirst(tgLyr.Extent, String.Format("{0}={1}", "ID", segmentID));

            if (selectedShape == null)
            {
                continue;
            }

            CreateEndPoints(selectedShape);

            DRAROVEL_Shape tempShp = _SegmentSelectionLayer.AddShape(selectedShape.MakeEditable().CreateCopy());

            tempShp.SetField("segUID", selectedShape.Uid);

            // if the new shape extent falls outside the created extent
            // move the extent to match it

            if (newSelectionExtent.Equals(Extent.Empty))
            {
                newSelectionExtent = (Extent)selectedShape.Extent;
            }
            else
            {
                newSelectionExtent = (Extent)DRAROVEL_Utils.GisMaxExtent((DRAROVEL_Extent)newSelectionExtent, selectedShape.Extent);
            }

            // The Contains guards keep both lists free of duplicates when the project lists the
            // same ID twice.
            if(!_SelectedSegs.Contains((int)selectedShape.Uid)) _SelectedSegs.Add((int)selectedShape.Uid);
            if(!_SelectedSegmentIDs.Contains(segmentID)) _SelectedSegmentIDs.Add(segmentID);
        }

        if (!_SelectionExtent.Equals(Extent.Empty))
        {
            _SelectionExtent = (Extent)DRAROVEL_Utils.GisMaxExtent((DRAROVEL_Extent)newSelectionExtent, (DRAROVEL_Extent)_SelectionExtent);
        }
        else
        {
            _SelectionExtent = newSelectionExtent;
        }

        TatukUtils.BufferExtent(ref _SelectionExtent, 20, null, null);
        _Viewer.VisibleExtent = (DRAROVEL_Extent)_SelectionExtent;

        _Viewer.Update();
    }


    /// <summary>
    /// Doubles the zoom under a wait cursor; the finally block restores the previous cursor even if
    /// the zoom throws.
    /// </summary>
    private void ZoomIn()
    {
        if (_Viewer.IsEmpty)
        {
            return;
        }

        Cursor restoreCursor = Cursor;

        try
        {
            Cursor = Cursors.WaitCursor;
            _Viewer.Zoom *= 2;
        }
        finally
        {
            Cursor = restoreCursor;
        }
    }

    /// <summary>
    /// Halves the zoom, restoring the cursor the same way as ZoomIn.
    /// </summary>
    private void ZoomOut()
    {
        if (_Viewer.IsEmpty)
        {
            return;
        }

        Cursor restoreCursor = Cursor;

        try
        {
            Cursor = Cursors.WaitCursor;
            _Viewer.Zoom /= 2;
        }
        finally
        {
            Cursor = restoreCursor;
        }
    }

    #endregion Methods

    #region Disposable

    /// <summary>
    /// Disposes the designer components, then detaches from the view manager; any exception from
    /// that is traced and swallowed so base.Dispose still runs.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }

            try
            {
                ViewManager = null;
            }
            catch (Exception exception)
            {
                Trace.WriteLine("Swallowed exception (" + exception.GetType().Name + ") setting ViewManager = null: " + exception.ToHumanReadableString(), typeof(EditProjectSegmentSelectionMapForm).Name);

                // swallow exception
            }
        }

        base.Dispose(disposing);
    }

    #endregion Disposable

    #region Designer

    /// <summary>
    /// Builds a two-column, three-row table layout with the toolbar and the viewer each spanning
    /// both columns, and OK and Cancel in the bottom row. It also wires the toolbar, button, Shown
    /// and key event handlers.
    /// </summary>
    private void InitializeComponent()
    {
        DRAROVEL_CSUnknownCoordinateSystem unknownCS = new DRAROVEL_CSUnknownCoordinateSystem();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(EditProjectSegmentSelectionMapForm));
        _TableLayoutPanel = new TableLayoutPanel();
        _Viewer = new DRAROVEL_ViewerWnd();
        _ToolStrip = new ToolStrip();
        _ToolStripAddSegmentsButton = new ToolStripButton();
        _ToolStripPanButton = new ToolStripButton();
        _ToolStripZoomButton = new ToolStripButton();
        _ToolStripZoomExButton = new ToolStripButton();
        _ToolStripSeparator1 = new ToolStripSeparator();
        _ToolStripZoomInButton = new ToolStripButton();
        _ToolStripZoomOutButton = new ToolStripButton();
        _ToolStripZoomSelectionButton = new ToolStripButton();
        _OKButton = new Button();
        _CancelButton = new Button();
        _TableLayoutPanel.SuspendLayout();
        _ToolStrip.SuspendLayout();
        SuspendLayout();
        //
        // _TableLayoutPanel
        //
        _TableLayoutPanel.ColumnCount = 2;
        _TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
        _TableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
        _TableLayoutPanel.Controls.Add(_Viewer, 0, 1);
        _TableLayoutPanel.Controls.Add(_ToolStrip, 0, 0);
        _TableLayoutPanel.Controls.Add(_OKButton, 0, 2);
        _TableLayoutPanel.Controls.Add(_CancelButton, 1, 2);
        _TableLayoutPanel.Dock = DockStyle.Fill;
        _TableLayoutPanel.Location = new Point(0, 0);
        _TableLayoutPanel.Name = "_TableLayoutPanel";
        _TableLayoutPanel.RowCount = 3;
        _TableLayoutPanel.RowStyles.Add(new RowStyle());
        _TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
        _TableLayoutPanel.RowStyles.Add(new RowStyle());
        _TableLayoutPanel.Size = new Size(510, 541);
        _TableLayoutPanel.TabIndex = 6;
        //
        // _Viewer
        //
        _Viewer.BackColor = Color.PapayaWhip;
        _Viewer.BorderStyle = BorderStyle.Fixed3D;
        _Viewer.Copyright = "LorlaRel Developer Kernel. 10.42.0.15400  (c)2000-2026 LorlaRel. ALL RIGHTS RESERVED.";
        unknownCS.DescriptionEx = null;
        unknownCS.ReversedCoordinates = false;
        _Viewer.CS = unknownCS;
        _Viewer.Cursor = Cursors.Default;
        _Viewer.CursorForDrag = Cursors.Default;
        _Viewer.CursorForEdit = Cursors.Default;
        _Viewer.CursorForSelect = Cursors.Default;
        _Viewer.CursorForUserDefined = Cursors.Default;
        _Viewer.CursorForZoom = Cursors.Default;
        _Viewer.CursorForZoomEx = Cursors.Default;
        _Viewer.Device = DRAROVEL_Device.Screen;
        _Viewer.Dock = DockStyle.Fill;
        _Viewer.FullPaint = true;
        _Viewer.Location = new Point(3, 42);
        _Viewer.MultiUserMode = DRAROVEL_MultiUser.Default;
        _Viewer.Name = "_Viewer";
        _Viewer.PrinterModeForceBitmap = false;
        _Viewer.PrinterTileSize = 2700;
        _Viewer.PrintFooter = null;
        _Viewer.PrintFooterFont = new Font("Arial", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
        _Viewer.PrintFooterFontColor = SystemColors.WindowText;
        _Viewer.PrintSubtitle = null;
        _Viewer.PrintSubtitleFont = new Font("Arial", 14F, FontStyle.Bold, GraphicsUnit.Point, 0);
        _Viewer.PrintSubtitleFontColor = SystemColors.WindowText;
        _Viewer.PrintTitle = null;
        _Viewer.PrintTitleFont = new Font("Arial", 18F, FontStyle.Bold, GraphicsUnit.Point, 0);
        _Viewer.PrintTitleFontColor = SystemColors.WindowText;
        _Viewer.RotationAngle = 0D;
        _Viewer.ScaleAsFloat = 1D;
        _Viewer.ScaleAsText = "1:1";
        _Viewer.SelectionColor = Color.Yellow;
        _Viewer.SelectionPattern = (Bitmap)resources.GetObject("_Viewer.SelectionPattern");
        _Viewer.Size = new Size(504, 454);
        _Viewer.TabIndex = 8;
        _Viewer.TemporaryScaleInternal = 0D;
        _Viewer.View3D = false;
        _Viewer.ViewportOffset = new Point(0, 0);
        _Viewer.ZoomEx = 15.047123889803848D;
        _Viewer.KeyDownEx += _Invoker_KeyDown;
        _Viewer.KeyUpEx += _Invoker_KeyUp;
        _TableLayoutPanel.SetColumnSpan(_Viewer, 2);
        //
        // _ToolStrip
        //
        _ToolStrip.GripStyle = ToolStripGripStyle.Hidden;
        _ToolStrip.ImageScalingSize = new Size(32, 32);
        _ToolStrip.Items.AddRange(new ToolStripItem[]
        {
            _ToolStripAddSegmentsButton,
            _ToolStripPanButton,
            _ToolStripZoomButton,
            _ToolStripZoomExButton,
            _ToolStripSeparator1,
            _ToolStripZoomInButton,
            _ToolStripZoomOutButton,
            _ToolStripZoomSelectionButton
        });
        _ToolStrip.Location = new Point(0, 0);
        _ToolStrip.Name = "_ToolStrip";
        _ToolStrip.Size = new Size(510, 39);
        _ToolStrip.TabIndex = 6;
        _ToolStrip.Text = "toolStrip1";
        _TableLayoutPanel.SetColumnSpan(_ToolStrip, 2);
        //
        // _ToolStripAddSegmentsButton
        //
        _ToolStripAddSegmentsButton.CheckOnClick = true;
        _ToolStripAddSegmentsButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
        _ToolStripAddSegmentsButton.ImageTransparentColor = Color.Magenta;
        _ToolStripAddSegmentsButton.Name = "_ToolStripAddSegmentsButton";
        _ToolStripAddSegmentsButton.Size = new Size(36, 36);
        _ToolStripAddSegmentsButton.Text = "Add/Edit Road Segments";
        _ToolStripAddSegmentsButton.Click += _ToolStripButton_Click;
        //
        // _ToolStripPanButton
        //
        _ToolStripPanButton.CheckOnClick = true;
        _ToolStripPanButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
        _ToolStripPanButton.ImageTransparentColor = Color.Magenta;
        _ToolStripPanButton.Name = "_ToolStripPanButton";
        _ToolStripPanButton.Size = new Size(36, 36);
        _ToolStripPanButton.Text = "Pan";
        _ToolStripPanButton.Click += _ToolStripButton_Click;
        //
        // _ToolStripZoomButton
        //
        _ToolStripZoomButton.CheckOnClick = true;
        _ToolStripZoomButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
        _ToolStripZoomButton.ImageTransparentColor = Color.Magenta;
        _ToolStripZoomButton.Name = "_ToolStripZoomButton";
        _ToolStripZoomButton.Size = new Size(36, 36);
        _ToolStripZoomButton.Text = "Zoom to Target";
        _ToolStripZoomButton.Click += _ToolStripButton_Click;
        //
        // _ToolStripZoomExButton
        //
        _ToolStripZoomExButton.CheckOnClick = true;
        _ToolStripZoomExButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
        _ToolStripZoomExButton.ImageTransparentColor = Color.Magenta;
        _ToolStripZoomExButton.Name = "_ToolStripZoomExButton";
        _ToolStripZoomExButton.Size = new Size(36, 36);
        _ToolStripZoomExButton.Text = "Drag to Zoom";
        _ToolStripZoomExButton.Click += _ToolStripButton_Click;
        //
        // _ToolStripSeparator1
        //
        _ToolStripSeparator1.Name = "_ToolStripSeparator1";
        _ToolStripSeparator1.Size = new Size(6, 39);
        //
        // _ToolStripZoomInButton
        //
        _ToolStripZoomInButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
        _ToolStripZoomInButton.ImageTransparentColor = Color.Magenta;
        _ToolStripZoomInButton.Name = "_ToolStripZoomInButton";
        _ToolStripZoomInButton.Size = new Size(36, 36);
        _ToolStripZoomInButton.Text = "Zoom In";
        _ToolStripZoomInButton.ToolTipText = "Zoom In";
        _ToolStripZoomInButton.Click += _ToolStripButton_Click;
        //
        // _ToolStripZoomOutButton
        //
        _ToolStripZoomOutButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
        _ToolStripZoomOutButton.ImageTransparentColor = Color.Magenta;
        _ToolStripZoomOutButton.Name = "_ToolStripZoomOutButton";
        _ToolStripZoomOutButton.Size = new Size(36, 36);
        _ToolStripZoomOutButton.Text = "toolStripButton1";
        _ToolStripZoomOutButton.ToolTipText = "Zoom Out";
        _ToolStripZoomOutButton.Click += _ToolStripButton_Click;
        //
        // _ToolStripZoomSelectionButton
        //
        _ToolStripZoomSelectionButton.Name = "_ToolStripZoomSelectionButton";
        _ToolStripZoomSelectionButton.Size = new Size(36, 36);
        _ToolStripZoomSelectionButton.Click += _ToolStripButton_Click;
        //
        // _CancelButton
        //
        _CancelButton.Anchor = AnchorStyles.Right;
        _CancelButton.DialogResult = DialogResult.Cancel;
        _CancelButton.Location = new Point(378, 448);
        _CancelButton.Name = "_CancelButton";
        _CancelButton.Size = new Size(75, 38);
        _CancelButton.TabIndex = 7;
        _CancelButton.Text = "Cancel";
        _CancelButton.TextImageRelation = TextImageRelation.ImageBeforeText;
        _CancelButton.UseVisualStyleBackColor = true;
        _CancelButton.Click += _CancelButton_Click;
        //
        // _OKButton
        //
        _OKButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        _OKButton.AutoSize = true;
        _OKButton.Location = new Point(380, 501);
        _OKButton.Margin = new Padding(3, 2, 3, 2);
        _OKButton.Name = "_OKButton";
        _OKButton.Size = new Size(55, 38);
        _OKButton.TabIndex = 9;
        _OKButton.Text = "OK";
        _OKButton.TextImageRelation = TextImageRelation.ImageBeforeText;
        _OKButton.UseVisualStyleBackColor = true;
        _OKButton.Click += _OKButton_Click;
        //
        // EditProjectSegmentSelectionMapForm
        //
        AcceptButton = _OKButton;
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        CancelButton = _CancelButton;
        ClientSize = new Size(510, 541);
        Controls.Add(_TableLayoutPanel);
        Icon = (Icon)resources.GetObject("$this.Icon");
        MinimizeBox = false;
        Name = "EditSegmentSelectionMapForm";
        StartPosition = FormStartPosition.CenterParent;
        Text = "Edit Project Road Segments";
        Shown += EditSegmentSelectionMapForm_Shown;
        KeyDown += _Invoker_KeyDown;
        KeyUp += _Invoker_KeyUp;
        _TableLayoutPanel.ResumeLayout(false);
        _TableLayoutPanel.PerformLayout();
        _ToolStrip.ResumeLayout(false);
        _ToolStrip.PerformLayout();
        ResumeLayout(false);
    }

    #endregion Designer
}
