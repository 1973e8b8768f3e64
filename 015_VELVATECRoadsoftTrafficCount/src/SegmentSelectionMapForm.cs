/*
 * Shows the current traffic count station's road segment network on a map, using copies of the
 * view's road and station layers, and lists those segments in a read-only grid. A segment is
 * selected by clicking the map or a grid row, and the form can zoom, pan, split the selected
 * segment or open the segment editor. When the station changes, UpdateCurrentStation clears the
 * scratch layers and their UID maps, reloads the segments from the database, copies them into the
 * network scratch layer, merges them into the grid and zooms to them. Merging rows
 * programmatically clicks a grid row, which highlights that segment, draws its end markers and
 * raises SelectedSegmentChanged. The three dictionaries map a road-layer shape UID to the UIDs of
 * its copies in the scratch layers and must stay in step with them. Nothing is drawn until the
 * Load handler's InitializeViewer has created the road layer copy, so refreshes made earlier
 * return at once.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.TrafficCount.OM;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Tatuk;
using VELVATEC.Tatuk.Linq;

using DALRINOR.Common.Utils;
using VELVATEC.Common.DB.DALSchemaManager;
using VELVATEC.Roadsoft.Forms.MapSegment;
using DALRINOR.Common.DB.ThrowAway;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;

using VELVATEC.Common.Linq;

using ROADUtils = VELVATEC.Tatuk.TatukUtils;
using ROADLinq = VELVATEC.Tatuk.Linq;


using ROADMapLayer = VELVATEC.Tatuk.MapLayer;
using ROADVectorLayerParams = VELVATEC.Tatuk.VectorLayerParameters;
using ROADCons = VELVATEC.Roadsoft.Shared.SharedUtils;
using DALRINOR.Common.Extensions.CTDF;
using DALRINOR.Common.Utils.CTVF.DataTable;
using DALRINOR.Common.Extensions.PCL;
using VELVATEC.Roadsoft.TrafficCount.Properties;

using LorlaRel.RENNORIX;
using DALRINOR.Common.DB.PCL.Enums;

namespace VELVATEC.Roadsoft.TrafficCount
{
    using DALUtils = VELVATEC.Common.DB.DALUtils;
    internal partial class SegmentSelectionMapForm : RSLDCBaseDockableForm
    {
        #region Fields

        /// <summary>
        /// Supplies the current view's map layers; the setter subscribes to its Disposed event so
        /// the reference is dropped when the manager goes away.
        /// </summary>
        private ViewManager _ViewManager;

        /// <summary>
        /// Source of the current station; the setter subscribes to CurrentStationChanged and copies
        /// the manager's station into CurrentStation.
        /// </summary>
        private StationDataManager _StationDataManager;

        /// <summary>
        /// Station whose network is on display; the setter hooks its PropertyChanged so a milepoint
        /// change rebuilds the map and grid.
        /// </summary>
        private VELVATEC.Roadsoft.TrafficCount.OM.Station _CurrentStation;

        /// <summary>
        /// RdSegID from the first result table of the station segments query; reset to -1 at the
        /// start of each station refresh.
        /// </summary>
        private int _StationRdSegID;

        /// <summary>
        /// The form's own copy of the road layer, added to the viewer; map clicks, shape lookups,
        /// styling and extents all go through it, and it is disposed when replaced.
        /// </summary>
        private RSMapLayer _RoadMapLayer;

        /// <summary>
        /// Copy of the traffic count layer, recreated on every station refresh so the station shape
        /// can be selected in it.
        /// </summary>
        private RSMapLayer _StationMapLayer;

        /// <summary>
        /// Holds the copy of the single selected segment, drawn in blue at half transparency over
        /// the road layer.
        /// </summary>
        private ScratchMapLayer _RoadSegSelScratchLayer;

        /// <summary>
        /// Road-layer shape UID to the UID of its copy in the selection scratch layer; emptied
        /// whenever that layer's items are cleared.
        /// </summary>
        private Dictionary<int, int> _RoadSegSelUIDs;

        /// <summary>
        /// Holds copies of every segment in the station network, drawn in orange-red.
        /// </summary>
        private ScratchMapLayer _TCSegNetworkScratchLayer;

        /// <summary>
        /// Road-layer shape UID to the UID of its copy in the network scratch layer.
        /// </summary>
        private Dictionary<int, int> _TCSegNetworkUIDs;

        /// <summary>
        /// Holds the yellow circle markers drawn at the first and last vertex of each tracked
        /// segment.
        /// </summary>
        private ScratchMapLayer _PointsScratchLayer;

        /// <summary>
        /// Road-layer shape UID to a two-element array of marker UIDs: start point first, end point
        /// second.
        /// </summary>
        private Dictionary<int, int[]> _PointUIDs;

        /// <summary>
        /// Table bound to the grid; each row describes one segment and carries hidden UID, RSegID
        /// and SegType columns that the handlers read back.
        /// </summary>
        private DataTable _GridDataTable;

        /// <summary>
        /// True while Ctrl or Shift is held; the keyboard mode shortcuts are ignored while it is
        /// set.
        /// </summary>
        private bool _CtrlShiftPressed = false;

        /// <summary>
        /// Backing value of MapMode; its setter keeps the viewer mode and the checked toolbar
        /// buttons in step.
        /// </summary>
        private MapMode _MapMode;

        /// <summary>
        /// Shape currently drawn with a crimson outline; the setter resets the previous shape's
        /// outline.
        /// </summary>
        private DRAROVEL_Shape _SelectedGridShape;

        /// <summary>
        /// The view's own traffic count layer, not a copy; the form only listens to it so the
        /// viewer repaints when its data changes.
        /// </summary>
        private BuiltinMapLayer _TrafficCountMapLayer;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the SegmentSelectionMapForm class.
        /// </summary>
        /// <param name="viewManager">The view manager that supplies the map layers.</param>
        /// <param name="stationDataManager">The manager that supplies the current station.</param>
        public SegmentSelectionMapForm(ViewManager viewManager, StationDataManager stationDataManager)
        {
			// Must run first, since every following line touches controls that it creates.
			InitializeComponent();

			// Toolbar images are assigned here from the shared resources; the designer gives the
			// buttons none.
			this._SelectToolStripButton.Image = Shared.Properties.Resources.cursor;
			this._PanToolStripButton.Image = Shared.Properties.Resources.pan_big;
			this._ZoomExToolStripButton.Image = Shared.Properties.Resources.zoom_extend_big;
			this._ZoomToolStripButton.Image = Shared.Properties.Resources.zoom_fit_big;
			this._ToolStripZoomOutButton.Image = Shared.Properties.Resources.zoom_out_big;
			this._ZoomSelectionToolStripButton.Image = Shared.Properties.Resources.Zoom_to_Selection_Big;

			// These two images come from this project's resources rather than the shared ones.
			this._SaveSegmentsToolStripButton1.Image = Resources.map_edit;
			this._SplitToolStripButton1.Image = Resources.split32;
			this._ToolStripZoomInButton.Image = Shared.Properties.Resources.zoom_in_big;

			// Hook up DataGridView properties
            DALRINOR.WinForms.Controls.Utilities.SetDataGridViewDefaults(this._SegmentDataGridView);

            // The UID maps are created before the managers are assigned, because the manager
            // setters can reach the selection and refresh code that reads them.
            _RoadSegSelUIDs = new Dictionary<int, int>();
            _TCSegNetworkUIDs = new Dictionary<int, int>();
            _PointUIDs = new Dictionary<int, int[]>();

            // Assigned before the station manager, whose setter sets CurrentStation and so may
            // look up layers through the view manager.
            this.ViewManager = viewManager;
            // This also sets CurrentStation, but RoadMapLayer is still null here, so
            // UpdateCurrentStation returns at once and the real refresh happens in the Load
            // handler.
            this.StationDataManager = stationDataManager;

            // Passing false checks the permission silently; without write access the split and
            // edit buttons stay disabled.
            if (!GetWritePermissions(false))
            {
                _SplitToolStripButton1.Enabled = false;
                _SaveSegmentsToolStripButton1.Enabled = false;
            }

            // A direct cast, so a traffic count layer of another type throws here and the form is
            // not created.
            this.TrafficCountMapLayer = (BuiltinMapLayer)_ViewManager.CurrentView.MapLayers[RoadsoftLayerType.TrafficCount];
            //Allows for mouse wheel zoom/zoomout
            this.MouseWheel += (s, e) => { if (_Viewer.IsEmpty) return; _Viewer_MouseWheel(s, e); };
            // Wheel events from both the form and the viewer go to the same zoom handler; the
            // form's wrapper also skips an empty viewer.
            _Viewer.MouseWheel += _Viewer_MouseWheel;
        }

        /// <summary>
        /// Each wheel event doubles or halves the zoom: a negative delta (scrolling toward the
        /// user) turns Zoom 4 into 2, and any other delta, zero included, turns it into 8.
        /// </summary>
        private void _Viewer_MouseWheel(object sender, MouseEventArgs e)
        {

            if(_Viewer.IsEmpty) return;

            var zoomMod = e.Delta < 0 ? .5 : 2.0;

            try
            {
				// A failed zoom is shown to the user instead of escaping the event handler.
				_Viewer.Zoom *= zoomMod;
            }
			catch(Exception ex)
			{ ex.DisplayException(); }
        }
        #endregion

        #region Events

        /// <summary>
        /// Raised with a road segment ID each time a segment is selected from the map or the grid,
        /// and when a refresh selects the first grid row.
        /// </summary>
        public event PointEventHandler SelectedSegmentChanged;


		/// <summary>
		/// A grid click raises this twice: once with the row's RSegID, then again from
		/// UpdateSelectionOnMap with the shape's ID field.
		/// </summary>
		private void OnSelectedSegmentChanged(int segmentID)
        {
            PointEventArgs args = new PointEventArgs(segmentID);
            if (SelectedSegmentChanged != null)
            {
                SelectedSegmentChanged(args);
            }
        }

        /// <summary>
        /// Does nothing without a station; otherwise it rebuilds the whole map and grid for the
        /// station, which drops any extra selection.
        /// </summary>
        private void ClearSelection_MenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.CurrentStation == null)
                    return;

                UpdateCurrentStation();
            }
            catch (Exception exc)
            { exc.DisplayException(this); }
        }

        /// <summary>
        /// Only a Milepoint change, matched without regard to case, triggers a rebuild; all other
        /// property changes are ignored.
        /// </summary>
        void _CurrentStation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (e.PropertyName.EqualsIgnoreCase("Milepoint"))
                {
                    UpdateCurrentStation();
                }
            }
            catch (Exception exc)
            { exc.DisplayException(this); }
        }

        /// <summary>
        /// Colours whole rows by their hidden SegType: station network rows are orange and all
        /// others blue, while a cell already styled red keeps its colour.
        /// </summary>
        private void _SegmentDataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                if (e.CellStyle.ForeColor != Color.Red)
                {
                    // The grid is bound to a DataTable, so each row's bound item is a DataRowView.
                    DataRow row = ((DataRowView)_SegmentDataGridView.Rows[e.RowIndex].DataBoundItem).Row;
                    // Reading a field from a deleted DataRow throws, so deleted rows keep the
                    // default style.
                    if (row.RowState == DataRowState.Deleted)
                        return;

                    if (row.Field<SegType>("SegType") == SegType.StationNetwork)
                    {
                        e.CellStyle.ForeColor = Color.Orange;
                    }
                    else
                    {
                        e.CellStyle.ForeColor = Color.Blue;
                    }
                }
            }
            catch (Exception exc)
            { exc.DisplayException(this); }
        }

        /// <summary>
        /// The form has KeyPreview on, so these keys arrive even when a child control has focus: A
        /// selects, S pans, D drag-zooms.
        /// </summary>
        private void _Form_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                _CtrlShiftPressed = e.Control || e.Shift;

                // Any combination with Ctrl or Shift leaves the mode unchanged.
                if (_CtrlShiftPressed)
                    return;

                if (e.KeyCode == Keys.A)
                {
                    MapMode = MapMode.Normal;
                }
                else if (e.KeyCode == Keys.S)
                {
                    MapMode = MapMode.Pan;
                }
                else if (e.KeyCode == Keys.D)
                {
                    MapMode = MapMode.ZoomEx;
                }

            }
            catch (Exception exc)
            { exc.DisplayException(this); }
        }

        /// <summary>
        /// Recomputed on release so the flag clears once the modifier keys are let go.
        /// </summary>
        private void _Form_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                _CtrlShiftPressed = e.Control || e.Shift;
            }
            catch (Exception exc)
            { exc.DisplayException(this); }
        }

        /// <summary>
        /// Order matters: InitializeViewer creates the road layer copy and scratch layers, and only
        /// after that can UpdateCurrentStation draw anything.
        /// </summary>
        private void SegmentSelectionMapForm_Load(object sender, EventArgs e)
        {
            try
            {
                InitializeViewer();

                // The station may have been set in the constructor while no layers existed, so it
                // is refreshed again here.
                if (this.CurrentStation != null)
                    this.UpdateCurrentStation();

                //Set to the default mode.
                this.MapMode = MapMode.Normal;
            }
            catch (Exception exc)
            { exc.DisplayException(this); }
        }

        /// <summary>
        /// Does nothing without a station; otherwise it opens the segment editor modally for the
        /// station's ID.
        /// </summary>
        private void SaveSelection_MenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.CurrentStation == null)
                    return;

                using (EditSegmentSelectionMapForm form = new EditSegmentSelectionMapForm(_ViewManager, CurrentStation.ID))
                {
                    form.ShowDialog();
                }

                // Reloads from the database after the dialog closes so edits made there appear on
                // the map and in the grid.
                this.UpdateCurrentStation();
            }
            catch (Exception exc)
            { exc.DisplayException(this); }
        }

        /// <summary>
        /// Acts only in Select mode; a click on empty map or in any other mode changes nothing.
        /// Failures are wrapped in TrafficCountException and rethrown rather than shown to the
        /// user.
        /// </summary>
        private void _Viewer_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                if (_Viewer.Mode == DRAROVEL_ViewerMode.Select)
                {
                    // Converts the click from screen pixels to map coordinates before searching
                    // the road layer copy.
                    DRAROVEL_Point point = _Viewer.ScreenToMap(new Point(e.X, e.Y));
                    // The search tolerance shrinks as zoom grows: Zoom 2 gives 2.5 map units and
                    // Zoom 10 gives 0.5.
                    double paddingDistance = 5.0 / _Viewer.Zoom;
                    double pixelDistance = 0.0;
                    int locatePartIndex = -1;
                    DRAROVEL_Point locatePoint = new DRAROVEL_Point(double.NaN, double.NaN);
                    DRAROVEL_Shape shp = ((DRAROVEL_LayerVector)RoadMapLayer.DRAROVELLayer).LocateEx(point, paddingDistance, -1, ref pixelDistance, ref locatePartIndex, ref locatePoint);
                    // No road shape lies within the tolerance.
                    if (shp == null)
                        return;

                    DRAROVEL_ShapeArc roadSeg = (DRAROVEL_ShapeArc)shp.MakeEditable();

                    // The road segment's ID field, which the grid stores in its hidden RSegID
                    // column.
                    int selectedRoadSegID = roadSeg.Field<int>("ID");

                    // Replaces the highlighted selection and raises SelectedSegmentChanged before
                    // the grid is brought in line.
                    UpdateSelectionOnMap(roadSeg);

                    //Find the grid row to select
                    int gridRowIndex = 0;
                    // Matches on RSegID compared as text; when the clicked road is not in the grid
                    // the index stays 0, so the first row is highlighted instead.
                    DataGridViewRow selectedRow = _SegmentDataGridView.Rows.Cast<DataGridViewRow>().Where(r => r.Cells["RSegID"].Value.ToString().Equals(selectedRoadSegID.ToString())).FirstOrDefault();
                    if (selectedRow != null)
                    {
                        gridRowIndex = selectedRow.Index;
                    }
                    // At most one row ends up selected, and only when the grid has rows.
                    _SegmentDataGridView.ClearSelection();
                    if (_SegmentDataGridView.Rows.Count > 0)
                        _SegmentDataGridView.Rows[gridRowIndex].Selected = true;
                    _Viewer.Update();
                }
            }
            catch (Exception ex)
            {
                throw new TrafficCountException("Error selecting segment on map.", ex);
            }
        }

        /// <summary>
        /// ClearSelection(true) first empties the selection scratch layer, removes the selection
        /// rows from the grid and deletes the end markers of earlier selections that are not
        /// network segments.
        /// </summary>
        private void UpdateSelectionOnMap(DRAROVEL_ShapeArc editShape)
        {
            try
            {
                ClearSelection(true);

                // The copy is added to the selection scratch layer and its ID field is then set
                // explicitly from the source shape.
                DRAROVEL_Shape copyShape = ((DRAROVEL_LayerVector)this.RoadSegSelScratchLayer).AddShape(editShape, false);
                int sshpID = editShape.Field<int>("ID");
                copyShape.SetField("ID", sshpID);
                // Recorded so that DoSegmentSplit and ZoomToSelection can find the copy from the
                // road UID.
                RoadSegSelUIDs[(int)editShape.Uid] = (int)copyShape.Uid;
                // Markers are drawn from a copy of the shape; CreateEndPoints skips UIDs that
                // already have markers, as network segments do.
                CreateEndPoints(editShape.CreateCopy());

                //Send new station segment anchor point to whoever is listening.
                this.OnSelectedSegmentChanged(sshpID);

                _Viewer.Update();
			}
			catch (Exception ex)
            {
				throw new TrafficCountException("Error selecting segment.", ex);
            }
        }

        /// <summary>
        /// Also called directly by AddSelectedSegDataToGrid to select a row after a refresh.
        /// </summary>
        private void _SegmentGrid_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // A negative row index means the column header was clicked.
                if (e.RowIndex < 0)
                    return;

                DataRow row = ((DataRowView)_SegmentDataGridView.Rows[e.RowIndex].DataBoundItem).Row;

				// UID is the shape's UID in the road layer; RSegID is the segment ID passed to
				// listeners.
				int selectedShpUID = row.Field<int>("UID");
                int selectedRoadSegID = row.Field<int>("RSegID");

                OnSelectedSegmentChanged(selectedRoadSegID);

                SegType segType = row.Field<SegType>("SegType");
                // The shape is looked up by UID in the current view's road layer, not in the
                // form's copy.
                DRAROVEL_ShapeArc editShape = (DRAROVEL_ShapeArc)((DRAROVEL_LayerVector)(RoadMapLayer)this.ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Road]).GetShape(selectedShpUID).MakeEditable();

                UpdateSelectionOnMap(editShape);
            }
            catch (Exception exc)
            { exc.DisplayException(this); }
        }

        private void _SplitMenuToolbarItem_Click(object sender, EventArgs e)
        {
            try
            {
                //Using the currently active StationSegments scartch layer, allow the user to split the currently
                //selected road segment for the station and create a new station segment in the scartch layer.
                //Also, update grid. If the current selection in the status grid is not from the station segments query
                //then the selected segment will be swapped by the splitting process.
                if (_SegmentDataGridView.CurrentRow == null
                    || _SegmentDataGridView.CurrentRow.Index < 0)
                    return;

                this.DoSegmentSplit();
            }
            catch (Exception exc)
            { exc.DisplayException(this); }
        }

        private void _StationDataManager_StationSelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // The CurrentStation setter unhooks the old station and rebuilds the display for
                // the new one.
                CurrentStation = StationDataManager.CurrentStation;
			}
			catch(Exception ex)
			{ ex.DisplayException(this); }
        }

        /// <summary>
        /// Shared by the four mode buttons and three zoom buttons; with no station loaded every one
        /// of them is ignored.
        /// </summary>
        private void _ToolStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.CurrentStation == null)
                    return;

                if (sender == _SelectToolStripButton)
                {
                    this.MapMode = MapMode.Normal;
                }
                else if (sender == _PanToolStripButton)
                {
                    this.MapMode = MapMode.Pan;
                }
                else if (sender == _ZoomToolStripButton)
                {
                    this.MapMode = MapMode.Zoom;
                }
                else if (sender == _ZoomExToolStripButton)
                {
                    this.MapMode = MapMode.ZoomEx;
                }
                else if (sender == _ZoomSelectionToolStripButton)
                {
                    this.ZoomToSelection();
                }
                else if (sender == _ToolStripZoomInButton)
                {
                    this.ZoomIn();
                }
                else if (sender == _ToolStripZoomOutButton)
                {
                    this.ZoomOut();
                }
                else
                { throw new NotImplementedException("Unknown button pressed."); }
            }
            catch (Exception exc)
            { exc.DisplayException(this); }
        }

        void trafficCountLayer_LayerDataUpdated(LayerDataUpdatedEventArgs e)
        {
            // Repaints when the view's traffic count data changes.
            _Viewer.Update();
        }

        private void _ViewManager_Disposed(object sender, EventArgs e)
        {
            try
            {
                // The setter unhooks from the disposed manager's Disposed event.
                this.ViewManager = null;
            }
            catch (Exception exc)
            { exc.DisplayException(this); }
        }
        #endregion
        #region Properties

        /// <summary>
        /// Assigning the same station does nothing. The old station is unhooked and its selection
        /// and grid rows cleared; a non-null new station is hooked and drawn at once.
        /// </summary>
        public VELVATEC.Roadsoft.TrafficCount.OM.Station CurrentStation
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _CurrentStation; }
            set
            {
                if (_CurrentStation != value)
                {
                    if (_CurrentStation != null)
                    {
                        _CurrentStation.PropertyChanged -= _CurrentStation_PropertyChanged;
                        // False clears every grid row, not just the selection rows.
                        this.ClearSelection(false); //Update later when set to new station.
                    }

                    _CurrentStation = value;

                    if (_CurrentStation != null)
                    {
                        _CurrentStation.PropertyChanged += _CurrentStation_PropertyChanged;
                        this.UpdateCurrentStation();
                    }
                }
            }
        }

        /// <summary>
        /// Binding happens only when the table reference changes; rows later merged into the same
        /// table show up without rebinding.
        /// </summary>
        private DataTable GridDataTable
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _GridDataTable; }
            set
            {
                if (_GridDataTable != value)
                {
                    _GridDataTable = value;
                    _SegmentDataGridView.DataSource = _GridDataTable;

                    // These columns stay in the table because handlers read them from the bound
                    // row, but users never see them.
                    if (_SegmentDataGridView.Columns.Contains("UID"))
                        _SegmentDataGridView.Columns["UID"].Visible = false;

                    if (_SegmentDataGridView.Columns.Contains("RSegID"))
                        _SegmentDataGridView.Columns["RSegID"].Visible = false;

                    if (_SegmentDataGridView.Columns.Contains("PRBmp"))
                        _SegmentDataGridView.Columns["PRBmp"].Visible = false;

                    if (_SegmentDataGridView.Columns.Contains("PREmp"))
                        _SegmentDataGridView.Columns["PREmp"].Visible = false;

                    if (_SegmentDataGridView.Columns.Contains("SegType"))
                        _SegmentDataGridView.Columns["SegType"].Visible = false;
                }
            }
        }

        /// <summary>
        /// Maps each MapMode to the matching viewer mode; a value outside the four handled ones
        /// throws before the toolbar is touched.
        /// </summary>
        private MapMode MapMode
        {
            get { return _MapMode; }
            set
            {
                _MapMode = value;

                switch (_MapMode)
                {
                    case MapMode.Normal:
                        this._Viewer.Mode = DRAROVEL_ViewerMode.Select;
                        break;
                    case MapMode.Pan:
                        this._Viewer.Mode = DRAROVEL_ViewerMode.Drag;
                        break;
                    case MapMode.Zoom:
                        this._Viewer.Mode = DRAROVEL_ViewerMode.Zoom;
                        break;
                    case MapMode.ZoomEx:
                        this._Viewer.Mode = DRAROVEL_ViewerMode.ZoomEx;
                        break;
                    default:
                        {
                            throw new TrafficCountException("Unexpected MapMode encountered: '" + _MapMode.ToString() + "'");
                        }
                } //End switch

                // Button states are read back from the viewer's mode rather than from the value
                // just stored.
                SetMapModeToolbarButtons();
            }
        }

        /// <summary>
        /// Replacing the layer disposes the previous one; a new layer is styled as small yellow
        /// circles with grey outlines and added to the viewer.
        /// </summary>
        public ScratchMapLayer PointsScratchLayer
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _PointsScratchLayer; }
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
                        ROADVectorLayerParams vectorParams = _PointsScratchLayer.VectorParameters;
                        vectorParams.Point.Style = PointStyle.Circle;
                        vectorParams.Point.Size = -4;
                        vectorParams.Point.OutlineWidth = -1;
                        vectorParams.Point.Color = Color.Yellow;
                        vectorParams.Point.OutlineColor = Color.Gray;

                        _PointsScratchLayer.AddLayerToViewer(_Viewer);
                    }
                }
            }
        }

        private Dictionary<int, int[]> PointUIDs
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _PointUIDs; }
        }

        /// <summary>
        /// The form owns this copy: replacing it disposes the previous one. It must be set before
        /// the scratch layers, whose setters copy its style.
        /// </summary>
        private RSMapLayer RoadMapLayer
        {
            get { return _RoadMapLayer; }
            set
            {
                if (_RoadMapLayer != value)
                {
                    if (_RoadMapLayer != null)
                    {
                        _RoadMapLayer.Dispose();
                    }

                    _RoadMapLayer = value;

                    if (_RoadMapLayer != null)
                    {
                        _RoadMapLayer.AddLayerToViewer(_Viewer);
                    }
                }
            }
        }

        /// <summary>
        /// No equality check: the old layer is always unsubscribed before the new one is
        /// subscribed, so assigning the same layer again leaves one subscription. The layer belongs
        /// to the view and is never disposed here.
        /// </summary>
        private BuiltinMapLayer TrafficCountMapLayer
        {
            get { return _TrafficCountMapLayer; }
            set
            {
                if (_TrafficCountMapLayer != null)
                    _TrafficCountMapLayer.LayerDataUpdated -= trafficCountLayer_LayerDataUpdated;
                _TrafficCountMapLayer = value;
                if (_TrafficCountMapLayer != null)
                    _TrafficCountMapLayer.LayerDataUpdated += trafficCountLayer_LayerDataUpdated;
            }
        }

        /// <summary>
        /// A new layer takes the road layer's vector style, then gets a blue line, a black outline
        /// and 50 transparency, and is widened by 4 in the sign of the road width: 3 becomes 7 and
        /// -2 becomes -6.
        /// </summary>
        private ScratchMapLayer RoadSegSelScratchLayer
        {
            get { return _RoadSegSelScratchLayer; }
            set
            {
                if (_RoadSegSelScratchLayer != value)
                {
                    if (_RoadSegSelScratchLayer != null)
                    {
                        _RoadSegSelScratchLayer.Dispose();
                    }

                    _RoadSegSelScratchLayer = value;

                    if (_RoadSegSelScratchLayer != null)
                    {
                        ROADVectorLayerParams vectorParams = _RoadSegSelScratchLayer.VectorParameters;
                        // Reads the road layer copy, so RoadMapLayer must already be set or this
                        // line throws.
                        this.RoadMapLayer.VectorParameters.CopyValuesTo(ref vectorParams, this.RoadMapLayer.VectorTypes);
                        _RoadSegSelScratchLayer.VectorParameters.Line.Color = Color.Blue;
                        _RoadSegSelScratchLayer.VectorParameters.Line.OutlineColor = Color.Black;
                        _RoadSegSelScratchLayer.VectorParameters.Line.Width += this.RoadMapLayer.VectorParameters.Line.Width < 0 ? -4 : +4;
                        _RoadSegSelScratchLayer.Transparency = 50;

                        DRAROVEL_LayerVector layer = (DRAROVEL_LayerVector)_RoadSegSelScratchLayer;
                        // The ID field lets copies carry the road segment ID; SaveAll commits the
                        // new field before shapes are added.
                        layer.AddField("ID", DRAROVEL_FieldType.Number, 9, 0);
                        layer.SaveAll();

                        _RoadSegSelScratchLayer.AddLayerToViewer(_Viewer);
                    }
                }
            }
        }

        private Dictionary<int, int> RoadSegSelUIDs
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _RoadSegSelUIDs; }
        }

        /// <summary>
        /// Swapping shapes resets the previous shape's outline width to 0 and gives the new one a
        /// crimson outline, then redraws the road layer.
        /// </summary>
        private DRAROVEL_Shape SelectedGridShape
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _SelectedGridShape; }
            set
            {
                if (_SelectedGridShape != value)
                {
                    if (_SelectedGridShape != null)
                    {
                        _SelectedGridShape.Params.Line.OutlineWidth = 0;
                    }

                    _SelectedGridShape = value;

                    if (_SelectedGridShape != null)
                    {
                        _SelectedGridShape.Params.Line.OutlineWidth = -2;
                        _SelectedGridShape.Params.Line.OutlineColor = Color.Crimson;

                        RoadMapLayer.Update();
                    }
                }
            }
        }

        /// <summary>
        /// Changing managers unhooks the old one and clears CurrentStation, then hooks the new one
        /// and takes its current station.
        /// </summary>
        private StationDataManager StationDataManager
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _StationDataManager; }
            set
            {
                if (_StationDataManager != value)
                {
                    if (StationDataManager != null)
                    {
                        _StationDataManager.CurrentStationChanged -= this._StationDataManager_StationSelectionChanged;
                        this.CurrentStation = null;
                    }

                    _StationDataManager = value;

                    if (StationDataManager != null)
                    {
                        _StationDataManager.CurrentStationChanged += this._StationDataManager_StationSelectionChanged;
                        this.CurrentStation = _StationDataManager.CurrentStation;
                    }
                }
            }
        }

        /// <summary>
        /// Gets and sets the station layer for the current view.
        /// </summary>
        private RSMapLayer StationMapLayer
        {
            // Setting null, as UpdateCurrentStation does before each refresh, disposes the
            // previous copy.
            get { return _StationMapLayer; }
            set
            {
                if (_StationMapLayer != value)
                {
                    if (_StationMapLayer != null)
                    {
                        _StationMapLayer.Dispose();
                    }

                    _StationMapLayer = value;

                    if (_StationMapLayer != null)
                    {

                        _StationMapLayer.AddLayerToViewer(_Viewer);
                    }
                }
            }
        }

        /// <summary>
        /// Holds -1 while no station's segments are loaded.
        /// </summary>
        private int StationRdSegID
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                return _StationRdSegID;
            }
            set
            {
                if (_StationRdSegID != value)
                {
                    _StationRdSegID = value;
                }
            }
        }

        /// <summary>
        /// Styled like the selection layer but in orange-red for both line and outline, so network
        /// segments stand apart from the blue selection.
        /// </summary>
        private ScratchMapLayer TCSegNetworkScratchLayer
        {
            get { return _TCSegNetworkScratchLayer; }
            set
            {
                if (_TCSegNetworkScratchLayer != value)
                {
                    if (_TCSegNetworkScratchLayer != null)
                    {
                        _TCSegNetworkScratchLayer.Dispose();
                    }

                    _TCSegNetworkScratchLayer = value;

                    if (_TCSegNetworkScratchLayer != null)
                    {
                        ROADVectorLayerParams vectorParams = _TCSegNetworkScratchLayer.VectorParameters;
                        // As with the selection layer, this needs the road layer copy to exist
                        // first.
                        this.RoadMapLayer.VectorParameters.CopyValuesTo(ref vectorParams, this.RoadMapLayer.VectorTypes);
                        _TCSegNetworkScratchLayer.VectorParameters.Line.Color = Color.OrangeRed;
                        _TCSegNetworkScratchLayer.VectorParameters.Line.OutlineColor = Color.OrangeRed;
                        _TCSegNetworkScratchLayer.VectorParameters.Line.Width += this.RoadMapLayer.VectorParameters.Line.Width < 0 ? -4 : +4;
                        _TCSegNetworkScratchLayer.Transparency = 50;

                        DRAROVEL_LayerVector layer = (DRAROVEL_LayerVector)_TCSegNetworkScratchLayer;
                        layer.AddField("ID", DRAROVEL_FieldType.Number, 9, 0);
                        layer.SaveAll();


                        _TCSegNetworkScratchLayer.AddLayerToViewer(_Viewer);
                    }
                }
            }
        }

        private Dictionary<int, int> TCSegNetworkUIDs
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _TCSegNetworkUIDs; }
        }

        /// <summary>
        /// Only swaps the Disposed subscription; the manager itself is never disposed here.
        /// </summary>
        private ViewManager ViewManager
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _ViewManager; }
            set
            {
                if (_ViewManager != value)
                {
                    if (_ViewManager != null)
                    {
                        _ViewManager.Disposed -= this._ViewManager_Disposed;
                    }

                    _ViewManager = value;

                    if (_ViewManager != null)
                    {
                        _ViewManager.Disposed += this._ViewManager_Disposed;
                    }
                }
            }
        }

        #endregion
        #region Methods

        /// <summary>
        /// This method will merge the passed-in segment records into the grid's data table.
        /// </summary>
        /// <param name="selectedSegs">DataTable containing information about the road segments to show.</param>
        private void AddSelectedSegDataToGrid(DataTable selectedSegs)
        {
            // The first merge needs a target with the same columns, so the schema alone is cloned
            // and the rows are then merged in.
            if (this.GridDataTable == null)
            {
                this.GridDataTable = selectedSegs.Clone();
            }

            // Rows are appended; where the tables define a primary key, rows with matching keys
            // are updated instead.
            this.GridDataTable.Merge(selectedSegs, false, MissingSchemaAction.Add);

            //Set up the last column width.
            _SegmentDataGridView.Columns[_SegmentDataGridView.Columns.Count - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            // Makes the last column fill the remaining grid width.
            _SegmentDataGridView.Refresh();

            if (_SegmentDataGridView.Rows.Count > 0)
            {
                // Simulates a click on column 0 of the selected row so the map highlight, end
                // markers and SelectedSegmentChanged all follow the grid.
                this._SegmentGrid_CellClick(_SegmentDataGridView, new DataGridViewCellEventArgs(0, _SegmentDataGridView.SelectedRows[0].Index));
            }
        }

        /// <summary>
        /// True removes only the selection rows from the grid; false empties the grid. In both
        /// cases the selection scratch layer and its UID map end up empty.
        /// </summary>
        private void ClearSelection(bool clearJustSelections)
        {
            if (RoadSegSelScratchLayer != null)
            {
                ((DRAROVEL_LayerVector)this.RoadSegSelScratchLayer).Items.Clear();

                // The end-point markers are deleted for every tracked selection before the UID map
                // is emptied. Once the map is empty, the marker UIDs could no longer be found. A
                // selected station network segment keeps the markers its network drew.
                foreach (var UID in RoadSegSelUIDs.Keys)
                {
                    if (!TCSegNetworkUIDs.ContainsKey(UID))
                        DeleteEndPoints(UID);
                }

                RoadSegSelUIDs.Clear();
            }

            //Remove roadsegselection entries from DataGrid.
            if (GridDataTable != null && clearJustSelections)
            {
                // The filter compares SegType to the number 1, giving the expression "SegType =
                // 1".
                const int Selections = 1;
                string filterExpression = "SegType = " + Selections;
                // Select returns a separate array, so rows can be removed from the table inside
                // the loop.
                DataRow[] rows = GridDataTable.Select(filterExpression);
                foreach (var row in rows)
                {
                    GridDataTable.Rows.Remove(row);
                }
            }
            else if (GridDataTable != null)
            {
                GridDataTable.Clear();
            }

            // Repeated here so the map is emptied even when the scratch layer was never created.
            RoadSegSelUIDs.Clear();
        }

        /// <summary>
        /// Opens each minimap layer, loads its built-in legend, adds it to the given viewer and
        /// copies the transparency of the view layer with the same LayerName.
        /// </summary>
        private IEnumerable<SqlMapLayer> CloneJurLayers(DRAROVEL_Viewer viewer)
        {
            var layers = ViewManager.CurrentView.GetMinimapLayers();
            // Only BuiltinMapLayer instances take part in the name match.
            var viewLayers = ViewManager.CurrentView.MapLayers.Where(lyr => lyr is BuiltinMapLayer).Cast<BuiltinMapLayer>();

            //Order of basemap and details must match already.
            var layersToViewLayers = layers.Join<SqlMapLayer, BuiltinMapLayer, string, BuiltinMapLayer>(viewLayers, layer => layer.LayerName, viewLayer => viewLayer.LayerName, (layer, viewLayer) => viewLayer);

            // layers is enumerated twice, once for Count and once for the loop.
            var clonedLayers = new List<SqlMapLayer>(layers.Count());
            foreach (var rsLayer in layers)
            {
                rsLayer.OpenLayer();

                //Determine the legend ID for the layer.
                int legendID = RSLegendManager.GetLegendIDForName(SharedUtils.GetLayerForTatukLayerName(rsLayer.Name), "Built-In Legend");
                // The legend manager is disposed at the end of this block, so the import has to
                // happen inside it.
                using (var rsLegendManager = new RSLegendManager(rsLayer.VectorTypes))
                {
                    rsLegendManager.Load(legendID);
                    clonedLayers.Add(rsLayer);

                    rsLayer.AddLayerToViewer(viewer);
                    rsLayer.LegendManager.ImportFromLegendManager(rsLegendManager);
                    // First throws when the view has no layer with the same name.
                    rsLayer.Transparency = layersToViewLayers.First(lyr => lyr.LayerName.Equals(rsLayer.LayerName)).Transparency;
                }
            }
            return clonedLayers;
        }

        /// <summary>
        /// Adds two point shapes to the points layer, one at the first vertex and one at the last,
        /// and records their UIDs under the road shape's UID.
        /// </summary>
        private void CreateEndPoints(DRAROVEL_Shape rdShp)
        {
            DRAROVEL_Shape shpStart, shpEnd;

            int rdUID = (int)rdShp.Uid;

            // Markers already exist for this segment, for example when a network segment is also
            // the selected one; drawing them again would leave duplicates that could not be
            // deleted.
            if (this.PointUIDs.ContainsKey(rdUID))
                return;

            DRAROVEL_LayerVector layer = (DRAROVEL_LayerVector)this.PointsScratchLayer;

            //Create the Start Point
            shpStart = layer.CreateShape(DRAROVEL_ShapeType.Point);
            shpStart.AddPart();
            shpStart.AddPoint(rdShp.GetFirstPoint());

            //Create the End Point
            shpEnd = layer.CreateShape(DRAROVEL_ShapeType.Point);
            shpEnd.AddPart();
            shpEnd.AddPoint(rdShp.GetLastPoint());

            this.PointUIDs.Add((int)rdShp.Uid, new int[2] { (int)shpStart.Uid, (int)shpEnd.Uid });
        }

        /// <summary>
        /// Deletes both marker shapes and forgets the UID entry; an unknown UID does nothing.
        /// </summary>
        private void DeleteEndPoints(int rdUid)
        {
            if (this.PointUIDs.ContainsKey(rdUid))
            {
                int[] uids = this.PointUIDs[rdUid];
                DRAROVEL_LayerVector road = (DRAROVEL_LayerVector)PointsScratchLayer;

                foreach (int shpUID in uids)
                {
                    road.Delete(shpUID);
                }

                this.PointUIDs.Remove(rdUid);
            }
        }

        /// <summary>
        /// Works on the grid's first selected row; with no selection it returns without asking.
        /// </summary>
        private void DoSegmentSplit()
        {
            if (_SegmentDataGridView.SelectedRows.Count <= 0)
                return;

            DataRowView dataRowView = (DataRowView)_SegmentDataGridView.SelectedRows[0].DataBoundItem;
            DataRow row = dataRowView.Row;

            SegType segType = row.Field<SegType>("SegType");
            Dictionary<int, int> uidDictionary;
            DRAROVEL_LayerVector pseudoLayer;
            // Network rows are found through the network scratch layer; any other row type is
            // expected to be the current selection.
            if (segType == SegType.StationNetwork)
            {
                uidDictionary = TCSegNetworkUIDs;
                pseudoLayer = (DRAROVEL_LayerVector)TCSegNetworkScratchLayer;
            }
            else
            {
                uidDictionary = RoadSegSelUIDs;
                pseudoLayer = (DRAROVEL_LayerVector)RoadSegSelScratchLayer;
            }

            int roadUID = row.Field<int>("UID");
            // The dictionary indexer throws KeyNotFoundException when the road UID has no copy in
            // the chosen scratch layer.
            int pseudoUID = uidDictionary[roadUID];
            RoadMapLayer roadLayer = (RoadMapLayer)ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Road];
            DRAROVEL_ShapeArc realArc = (DRAROVEL_ShapeArc)((DRAROVEL_LayerVector)roadLayer).GetShape(roadUID).MakeEditable();
            DRAROVEL_ShapeArc pseudoArc = (DRAROVEL_ShapeArc)pseudoLayer.GetShape(pseudoUID).MakeEditable();
            // When the copy lies outside the visible extent the view zooms to the tracked segments
            // first, so the flash can be seen.
            if (!((DRAROVEL_Shape)pseudoArc).IsInsideExtent(((DRAROVEL_Viewer)_Viewer).VisibleExtent, DRAROVEL_InsideType.General))
            {
                ZoomToSelection();
            }

            pseudoArc.Flash();

            // Nothing is changed unless the user answers Yes.
            DialogResult result = MessageBox.Show(this, "The current grid selection will be split.  Continue?", "Split Segment", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                int prNo = row.Field<int>("PRNo");
                decimal prBmp = row.Field<decimal>("Bmp");
                decimal prEmp = row.Field<decimal>("Emp");
                IEnumerable<ROADMapLayer> list = new List<ROADMapLayer>();
                // The road layer performs the split on the real shape using the row's milepoints
                // converted to double; an empty layer list is passed.
                int segs = roadLayer.SplitSegmentAndShape(list, realArc, 0, null, (double)prBmp, (double)prEmp, this);
                // A positive count means segments were created, so the station is reloaded to show
                // them.
                if (segs > 0)
                {
                    this.UpdateCurrentStation();
                }
            }
        }

        /// <summary>
        /// Any failure here is shown to the user; if the road layer copy was not created,
        /// UpdateCurrentStation keeps returning early and the map stays empty.
        /// </summary>
        private void InitializeViewer()
        {
            try
            {
                _Viewer.SelectionColor = Color.Yellow;
                _Viewer.SelectionTransparency = 70;

                _Viewer.Cursor = Cursors.Default;

                //Add the roadsegment layer.
                BuiltinMapLayer oldRoadLayer = BuiltinMapLayer.Load(RoadsoftLayerType.Road);
                if (oldRoadLayer == null)
                    throw new InvalidOperationException("The road layer must be loaded into the current view.");

                // The form works on a copy, so restyling and selections do not touch the view's
                // own road layer.
                RoadMapLayer = oldRoadLayer.Clone() as RSMapLayer;

                // Labels follow the road line above its centre, come from the Label field, skip
                // duplicates and are drawn in black at size 10.
                _RoadMapLayer.VectorParameters.Labels.Visible = true;
                _RoadMapLayer.VectorParameters.Labels.Alignment = DRAROVEL_LabelAlignment.Follow;
                _RoadMapLayer.VectorParameters.Labels.Allocator = true;
                _RoadMapLayer.VectorParameters.Labels.ColorOle = 65793;
                _RoadMapLayer.VectorParameters.Labels.Duplicates = false;
                _RoadMapLayer.VectorParameters.Labels.Field = "Label";
                _RoadMapLayer.VectorParameters.Labels.Color = Color.Black;
                _RoadMapLayer.VectorParameters.Labels.Color = _RoadMapLayer.VectorParameters.Labels.FontColor = Color.Black;
                // Keeps the existing font family and only changes the size.
                Font font = new Font(_RoadMapLayer.VectorParameters.Labels.Font.FontFamily, 10);
                _RoadMapLayer.VectorParameters.Labels.Font = font;
                _RoadMapLayer.VectorParameters.Labels.Position = DRAROVEL_LabelPosition.AboveCenter;

                //Station Segments Scratch layer
                TCSegNetworkScratchLayer = new ScratchMapLayer();

                //Selection Segments Scratch layer
                RoadSegSelScratchLayer = new ScratchMapLayer();

                //Scratch points layer for determining segment start and end points.
                PointsScratchLayer = new ScratchMapLayer();
            }
            catch (Exception exc)
            { exc.DisplayException(this); }
        }

        /// <summary>
        /// Toggles each road UID: a UID that already has a copy loses the copy, its map entry and
        /// its markers; otherwise a copy is added with its ID field, recorded and given end
        /// markers. For example, [7, 7] adds and then removes shape 7.
        /// </summary>
        private void PopulateSegLayer(IEnumerable<int> roadSegUids, DRAROVEL_LayerVector destinationLayer, Dictionary<int, int> crossRefLookup)
        {
            DRAROVEL_LayerVector baseLayer = (DRAROVEL_LayerVector)RoadMapLayer;
            foreach (int rdSegID in roadSegUids)
            {
                DRAROVEL_Shape editShape = baseLayer.GetShape(rdSegID).MakeEditable();
                if (crossRefLookup.ContainsKey((int)editShape.Uid))
                {
                    destinationLayer.Delete(crossRefLookup[(int)editShape.Uid]);
                    crossRefLookup.Remove((int)editShape.Uid);
                    DeleteEndPoints((int)editShape.Uid);
                }
                else
                {
                    DRAROVEL_Shape copyShape = destinationLayer.AddShape(editShape, false);
                    crossRefLookup.Add((int)editShape.Uid, (int)copyShape.Uid);

                    int sshpID = editShape.Field<int>("ID");
                    copyShape.SetField("ID", sshpID);
                    CreateEndPoints(editShape.CreateCopy());
                }
            }
        }

        /// <summary>
        /// Removes every grid row whose UID matches, using filters such as "UID=5"; a null list
        /// throws ArgumentNullException.
        /// </summary>
        private void RemoveGridRowsByUID(List<int> UIDsList)
        {
            if (UIDsList == null)
            { throw new ArgumentNullException("UIDsList", "Parameter 'UIDsList' can not be null."); }

            foreach (int UID in UIDsList)
            {
                string filterExpression = "UID=" + UID;
                DataRow[] rows = GridDataTable.Select(filterExpression);
                foreach (var row in rows)
                {
                    GridDataTable.Rows.Remove(row);
                }
            }
        }

        /// <summary>
        /// At most one of the four mode buttons is checked, and none is when the viewer is in some
        /// other mode.
        /// </summary>
        private void SetMapModeToolbarButtons()
        {
            _SelectToolStripButton.Checked = _Viewer.Mode == DRAROVEL_ViewerMode.Select;
            _PanToolStripButton.Checked = _Viewer.Mode == DRAROVEL_ViewerMode.Drag;
            _ZoomToolStripButton.Checked = _Viewer.Mode == DRAROVEL_ViewerMode.Zoom;
            _ZoomExToolStripButton.Checked = _Viewer.Mode == DRAROVEL_ViewerMode.ZoomEx;
        }

        public void UpdateCurrentStation()
        {
            // Nothing is shown until the viewer layers exist; the Load handler refreshes the
            // station once they do.
            if (RoadMapLayer == null)
                return;

            #region Remove all of the end point shapes from the scratch layer.

            // ToList takes a snapshot because DeleteEndPoints removes entries from the dictionary
            // being iterated.
            foreach (int key in PointUIDs.Keys.ToList())
                DeleteEndPoints(key);

            PointUIDs.Clear();

            #endregion


            #region Remove added temporary content.

            if (RoadMapLayer != null)
                RoadMapLayer.ClearSelections(false);

            if (RoadSegSelScratchLayer != null)
            {
                ((DRAROVEL_LayerVector)RoadSegSelScratchLayer).Items.Clear();
            }

            RoadSegSelUIDs.Clear();

            #endregion

            #region Station Layer

            // Setting null disposes the previous copy before a new one is cloned.
            this.StationMapLayer = null;
            var trafficCountLayer = this._ViewManager.CurrentView.MapLayers[RoadsoftLayerType.TrafficCount] as BuiltinMapLayer;
            // A missing traffic count layer throws out of the refresh.
            if (trafficCountLayer == null)
                throw new InvalidOperationException("The Traffic Count layer must be loaded into the current view.");

            this.StationMapLayer = trafficCountLayer.Clone() as BuiltinMapLayer;

            #endregion

            #region TC Network segments

            if (this.TCSegNetworkScratchLayer != null)
            {
                ((DRAROVEL_LayerVector)this.TCSegNetworkScratchLayer).Items.Clear();
            }

            this.TCSegNetworkUIDs.Clear();

            #endregion

            if (this.GridDataTable != null)
            {
                this.GridDataTable.Clear();
            }

            // Reset before the query so a failed load leaves -1.
            this.StationRdSegID = -1;


            // Only a station that is actually set gets shown; otherwise the map and grid stay
            // cleared.
            if (this._StationDataManager.CurrentStation != null)
            {
                // Highlights the station's own shape in the traffic count copy.
                this.StationMapLayer.SelectShape(this.CurrentStation.UID);

                this.PopulateTCNetworkLayer();
                // Zooms to every segment tracked in both scratch layers.
                ZoomToSelection();
            }
        }

        /// <summary>
        /// This method is to Populate all of the station's segment from the database it is a 
        /// helper method to UpdateCurrentStation() as it is used many times within that method.
        /// </summary>
        private void PopulateTCNetworkLayer()
        {
            // Runs the station segments procedure in a database transaction with the station ID,
            // copies the result into a temporary table, draws the segments and merges them into
            // the grid. Any failure is wrapped in TrafficCountException.
            DRAROVEL_LayerVector tcNetworkLyr = (DRAROVEL_LayerVector)TCSegNetworkScratchLayer;

            DataTable tmpTable = null;

            try
            {
                //Load all of this station's segments into a DataGridView
                DALBase.ExecuteDbTransaction((transaction) =>
                {
                    using (DataSet ds = DALUtils.Procs.GetDataSet(transaction, "TCOUNT_GetStationSegments",
                                                            new object[] { "@ID", _StationDataManager.CurrentStation.ID }))
                    {
                        // table 0 holds the station's own road segment
                        DataTable firstTable = ds.Tables[0];
                        // If the first table has no rows, indexing row 0 throws and the whole load
                        // fails with the wrapped exception.
                        StationRdSegID = firstTable.Rows[0].Field<int>("RdSegID");

                        // Clone copies the schema and Merge the rows, so tmpTable stays usable
                        // after the DataSet is disposed at the end of the using block.
                        tmpTable = ds.Tables[1].Clone();
                        tmpTable.Merge(ds.Tables[1], false, MissingSchemaAction.Add);
                    }
                    return;
                }, CoreUtils.GlobalUserInfo.ConnectionInfo);



                // Lazily read UIDs; PopulateSegLayer enumerates them before the table gains its
                // SegType column.
                IEnumerable<int> TCNetworkRdSegUids = tmpTable.AsEnumerable().Select(row => row.Field<int>("UID"));
                PopulateSegLayer(TCNetworkRdSegUids, tcNetworkLyr, TCSegNetworkUIDs);

                // Every row is tagged StationNetwork, which CellFormatting draws orange and
                // DoSegmentSplit uses to pick the network scratch layer.
                tmpTable.Columns.Add("SegType", typeof(SegType));

                foreach (DataRow row in tmpTable.Rows)
                    row["SegType"] = SegType.StationNetwork;

                AddSelectedSegDataToGrid(tmpTable);
            }
            catch (Exception ex)
            {
                throw new TrafficCountException("Failed trying to populate the grid with the TC Station Network segment information.", ex);
            }
            finally
            {
                // The grid already holds merged copies of these rows, so the temporary table can
                // be disposed.
                if (tmpTable != null)
                    tmpTable.Dispose();
            }
        }

        /// <summary>
        /// Doubles the zoom, turning 3 into 6, and shows a wait cursor that is restored even if the
        /// zoom throws.
        /// </summary>
        private void ZoomIn()
        {
            if (this._Viewer.IsEmpty)
                return;

            Cursor old = this.Cursor;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                _Viewer.Zoom *= 2;
            }
            finally
            {
                this.Cursor = old;
            }
        }

        /// <summary>
        /// Halves the zoom, turning 6 into 3, with the same cursor handling as ZoomIn.
        /// </summary>
        private void ZoomOut()
        {
            if (this._Viewer.IsEmpty)
                return;

            Cursor old = this.Cursor;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                _Viewer.Zoom /= 2;
            }
            finally
            {
                this.Cursor = old;
            }
        }

        private void ZoomToSelection()
        {
            // Union drops duplicate UIDs, so a segment that is both a network member and the
            // selection counts once.
            var rdUids = new List<int>(RoadSegSelUIDs.Keys.Count + TCSegNetworkUIDs.Keys.Count);
            rdUids.AddRange(RoadSegSelUIDs.Keys.Union(TCSegNetworkUIDs.Keys));
            // The extent is measured on the road layer copy.
            LorlaRel.RENNORIX.DRAROVEL_Extent extent = (LorlaRel.RENNORIX.DRAROVEL_Extent)ROADUtils.GetExtent(this.RoadMapLayer, rdUids, 50);

            _Viewer.VisibleExtent = extent;
            _Viewer.Update();
        }

        private bool GetWritePermissions(bool showMessage)
        {
            // Only the exact TrafficCountWrite permission grants access; any other value for the
            // module denies it.
            if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.TrafficCount] != ModulePermissions.TrafficCountWrite)
            {
                if (showMessage)
                    MessageBox.Show("You do not have write permissions for the Traffic Count Layer", "Permission Denied.",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return false;
            }
            return true;
        }


        /// <summary>
        /// Each layer and manager is released through its setter, which disposes owned copies and
        /// unhooks events. Each runs in its own try so one failure cannot stop the rest, and
        /// failures are only traced.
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
                { StationMapLayer = null; }
                catch (Exception exc1)
                { System.Diagnostics.Trace.WriteLine("Swallowed exception (" + exc1.GetType().Name + ") trying to dispose of the TC layer copy: " + exc1.ToHumanReadableString(), typeof(SegmentSelectionMapForm).Name); }
                try
                { RoadMapLayer = null; }
                catch (Exception exc2)
                { System.Diagnostics.Trace.WriteLine("Swallowed exception (" + exc2.GetType().Name + ") trying to dispose of the road layer copy: " + exc2.ToHumanReadableString(), typeof(SegmentSelectionMapForm).Name); }
                // This setter only unsubscribes; the layer belongs to the view and is not
                // disposed.
                try
                { TrafficCountMapLayer = null; }
                catch (Exception exc3)
                { System.Diagnostics.Trace.WriteLine("Swallowed exception (" + exc3.GetType().Name + ") trying to dispose of the TrafficCount layer copy: " + exc3.ToHumanReadableString(), typeof(SegmentSelectionMapForm).Name); }
                try
                { RoadSegSelScratchLayer = null; }
                catch (Exception exc4)
                { System.Diagnostics.Trace.WriteLine("Swallowed exception (" + exc4.GetType().Name + ") trying to dispose of the segment-selections scratch layer: " + exc4.ToHumanReadableString(), typeof(SegmentSelectionMapForm).Name); }
                try
                { TCSegNetworkScratchLayer = null; }
                catch (Exception exc5)
                { System.Diagnostics.Trace.WriteLine("Swallowed exception (" + exc5.GetType().Name + ") trying to dispose of the station-segments scartch layer: " + exc5.ToHumanReadableString(), typeof(SegmentSelectionMapForm).Name); }
                try
                { ViewManager = null; }
                catch (Exception exc6)
                { System.Diagnostics.Trace.WriteLine("Swallowed exception (" + exc6.GetType().Name + ") trying to unhooking from the ViewManager: " + exc6.ToHumanReadableString(), typeof(SegmentSelectionMapForm).Name); }
                // Clearing the manager also sets CurrentStation to null, which unhooks the station
                // and clears the grid.
                try
                { StationDataManager = null; }
                catch (Exception exc9)
                { System.Diagnostics.Trace.WriteLine("Swallowed exception (" + exc9.GetType().Name + ") trying to unhook from the StationDataManager: " + exc9.ToHumanReadableString(), typeof(SegmentSelectionMapForm).Name); }
            }
            // The base class releases the form's controls after the layers are gone.
            base.Dispose(disposing);
        }

        #endregion
    }
}
