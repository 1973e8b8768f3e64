/*
 * Shows a project's road segments on a map viewer and lists them in a read-only grid below it. The
 * constructor binds the ViewManager and calls InitializeViewer, which sets the coordinate system,
 * takes a clone of the built-in road layer, and creates a yellow selection layer and two scratch
 * layers. On Load, UpdateRoadSelection copies each of the project's segment shapes into the
 * selection layer, adds endpoint markers, and fits the view to them. On Shown, the grid is filled
 * from the database and the map zooms to the selection. Picking a grid row redraws that segment in
 * the blue scratch layer. "Edit Segments" opens a dialog and refreshes the map and grid when it
 * returns OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.UI;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.WinForms.Controls;

using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;

using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;

namespace VELVATEC.Roadsoft.Road
{
    internal partial class ProjectSegmentMapForm : RSLDCBaseDockableForm
    {
        /// <summary>
        /// Assign through the ViewManager property rather than this field, so the Disposed
        /// subscription stays paired with the reference.
        /// </summary>
        private ViewManager _ViewManager;
        /// <summary>
        /// Its SegmentIDs drive the map selection, and its ID decides whether the save reminder
        /// appears after resegmenting.
        /// </summary>
        private Project _Project;

        /// <summary>
        /// Owned by this form: the RoadLayer setter disposes the previous instance, and Dispose
        /// sets the property to null to release it.
        /// </summary>
        private RSMapLayer _RoadLayer;

        /// <summary>
        /// Road layer used to highlight selected segments.
        /// </summary>
        private DRAROVEL_LayerVector _SegmentSelectionLayer;

        /// <summary>
        /// Selection of segments by svUIDs
        /// </summary>
        private List<int> _SelectedSegs;

        /// <summary>
        /// Temporary layer use to show different colored selected segments.
        /// </summary>
        private ScratchMapLayer _RoadSegSelScratchLayer;
        
        /// <summary>
        /// Temporary layer to show endpoints of selected segments.
        /// </summary>
        private ScratchMapLayer _PointsScratchLayer;

        /// <summary>
        /// Shape uids for the two endpoints used in the Points layer.
        /// </summary>
        private Dictionary<int, int[]> _PointUIDs;

        /// <summary>
        /// Union of the selected segments' extents, buffered by UpdateRoadSelection and then
        /// applied as the viewer's visible extent.
        /// </summary>
        private Extent _SelectionExtent = Extent.Empty;

        private DataTable _GridDataTable;
        /// <summary>
        /// Datatable of active segments.
        /// </summary>
        private DataTable GridDataTable
        {
            // The setter rebinds only when a different table instance is assigned, so clearing and
            // merging rows into the same table keeps the existing binding.
            get { return _GridDataTable; }
            set
            {
                // Reference comparison; assigning the table that is already bound does nothing.
                if (_GridDataTable != value)
                {
                    _GridDataTable = value;

                    // Binding regenerates the grid columns, so the hiding below has to follow it.
                    _SegmentDataGridView.DataSource = _GridDataTable;

                    // UID and RSegID are hidden but kept in the table, because the selection
                    // handler reads UID from the bound DataRow to find the map shape.
                    if (_SegmentDataGridView.Columns.Contains("UID"))
                    {
                        _SegmentDataGridView.Columns["UID"].Visible = false;
                    }
                    if (_SegmentDataGridView.Columns.Contains("RSegID"))
                    {
                        _SegmentDataGridView.Columns["RSegID"].Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// True while Ctrl or Shift is held, updated on every KeyDown and KeyUp; KeyDown uses it to
        /// skip the S and D shortcuts when a modifier is pressed.
        /// </summary>
        private bool _CtrlShiftPressed;
        private MapMode _MapMode;
        /// <summary>
        /// Current mapping mode.
        /// </summary>
        private MapMode MapMode
        {
            get { return _MapMode; }
            set
            {
                // Each mode maps to one viewer mode: Pan to Drag, ZoomInTarget to Zoom, ZoomInDrag
                // to ZoomEx. Any other value throws RoadOMException.
                _MapMode = value;

                switch(_MapMode)
                {
                    case MapMode.Pan:
                        _Viewer.Mode = DRAROVEL_ViewerMode.Drag;
                        break;
                    case MapMode.ZoomInTarget:
                        _Viewer.Mode = DRAROVEL_ViewerMode.Zoom;
                        break;
                    case MapMode.ZoomInDrag:
                        _Viewer.Mode = DRAROVEL_ViewerMode.ZoomEx;
                        break;
                    default:
                        throw new RoadOMException("Unexpected MapMode encountered: '" + _MapMode + "'");
                }

                // The checked state of the buttons is read back from _Viewer.Mode, so this call
                // must come after the switch.
                SetMapModeToolbarButtons();
            }
        }

        private DRAROVEL_Shape _SelectedGridShape;
        /// <summary>
        /// Highlights one shape at a time. The previous shape's outline width is reset to 0, and
        /// the new one gets a -2 crimson outline.
        /// </summary>
        private DRAROVEL_Shape SelectedGridShape
        {
            get { return _SelectedGridShape; }
            set
            {
                if (ReferenceEquals(_SelectedGridShape, value) == false)
                {
                    if (ReferenceEquals(_SelectedGridShape, null) == false)
                    {
                        // Clear the old shape's outline before replacing the reference, so only
                        // one shape keeps the crimson highlight.
                        _SelectedGridShape.Params.Line.OutlineWidth = 0;
                    }

                    _SelectedGridShape = value;

                    if (ReferenceEquals(_SelectedGridShape, null) == false)
                    {
                        _SelectedGridShape.Params.Line.OutlineWidth = -2;
                        _SelectedGridShape.Params.Line.OutlineColor = Color.Crimson;
                        // The layer is redrawn only when a non-null shape is set; assigning null
                        // only resets the previous outline.
                        RoadLayer.Update();
                    }
                }
            }
        }

        /// <summary>
        /// The form keeps a handler on the manager's Disposed event, so it drops its reference when
        /// the manager goes away.
        /// </summary>
        private ViewManager ViewManager
        {
            get { return _ViewManager; }
            set
            {
                if (ReferenceEquals(_ViewManager, value) == false)
                {
                    if (_ViewManager != null)
                    {
                        // Unhook from the old manager first, so a replaced manager no longer calls
                        // back into this form.
                        _ViewManager.Disposed -= _ViewManager_Disposed;
                    }

                    _ViewManager = value;

                    if (_ViewManager != null)
                    {
                        _ViewManager.Disposed += _ViewManager_Disposed;
                    }
                }
            }
        }

        /// <summary>
        /// The setter disposes the old layer, then styles the new one with a blue line and black
        /// outline. Its width is shifted by 4 with the same sign as the road layer's line width: a
        /// road width of -2 gives an adjustment of -4, and a width of 3 gives +4.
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
                        _RoadSegSelScratchLayer.VectorParameters.Line.Color = Color.Blue;
                        _RoadSegSelScratchLayer.VectorParameters.Line.OutlineColor = Color.Black;
                        // Reads RoadLayer, so RoadLayer must already be set when this property is
                        // assigned; InitializeViewer keeps that order.
                        _RoadSegSelScratchLayer.VectorParameters.Line.Width += RoadLayer.VectorParameters.Line.Width < 0 ? -4 : 4;

                        // Added to the viewer only after styling, so the layer is drawn with these
                        // parameters.
                        _RoadSegSelScratchLayer.AddLayerToViewer(_Viewer);
                    }
                }
            }
        }

        private RSMapLayer RoadLayer
        {
            get { return _RoadLayer; }
            set
            {
                if (_RoadLayer != value)
                {
                    if (_RoadLayer != null)
                    {
                        // Disposing here also runs when Dispose sets this property to null at form
                        // teardown.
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

        private ScratchMapLayer PointsScratchLayer
        {
            get { return _PointsScratchLayer; }
            set
            {
                // Same replace-and-dispose pattern as the other layer properties; each new points
                // layer is styled as red diamonds with a black outline.
                if (_PointsScratchLayer != value)
                {
                    if (_PointsScratchLayer != null)
                    {
                        _PointsScratchLayer.Dispose();
                    }

                    _PointsScratchLayer = value;

                    if (_PointsScratchLayer != null)
                    {
                        VectorLayerParameters vectorParams = _PointsScratchLayer.VectorParameters;

                        vectorParams.Point.Style = VELVATEC.Tatuk.PointStyle.Diamond;
                        vectorParams.Point.Size = -4;
                        vectorParams.Point.OutlineWidth = -1;
                        vectorParams.Point.Color = Color.Red;
                        vectorParams.Point.OutlineColor = Color.Black;

                        _PointsScratchLayer.AddLayerToViewer(_Viewer);
                    }
                }
            }
        }

        /// <summary>
        /// Order matters. InitializeComponent creates the controls, _PointUIDs and _Project must
        /// exist before InitializeViewer runs, and ViewManager must be set first because
        /// InitializeViewer reads the projection from _ViewManager.
        /// </summary>
        public ProjectSegmentMapForm(ViewManager viewManager, Project project)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Button images are assigned here from resources instead of in the designer code.
            _PanToolStripButton.Image = Shared.Properties.Resources.pan_big;
            _ZoomExToolStripButton.Image = Shared.Properties.Resources.zoom_extend_big;
            _ZoomToolStripButton.Image = Shared.Properties.Resources.zoom_fit_big;
            _ToolStripZoomOutButton.Image = Shared.Properties.Resources.zoom_out_big;
            _ZoomSelectionToolStripButton.Image = Shared.Properties.Resources.Zoom_to_Selection_Big;
            _ResegmentToolStripButton.Image = Properties.Resources.project_segment_edit;
            _ToolStripZoomInButton.Image = Shared.Properties.Resources.zoom_in_big;

            // Builds a bold copy of the button's current font, keeping its name and size.
            _ResegmentToolStripButton.Font = new Font(_ResegmentToolStripButton.Font.Name,
                _ResegmentToolStripButton.Font.Size, FontStyle.Bold);

            Utilities.SetDataGridViewDefaults(_SegmentDataGridView);

            _PointUIDs = new Dictionary<int, int[]>();
            _Project = project;

            ViewManager = viewManager;

            // With showMessage false, a user without write access just gets a disabled "Edit
            // Segments" button and no message box.
            if (GetWritePermissions(false) == false)
            {
                _ResegmentToolStripButton.Enabled = false;
            }

            InitializeViewer();

            // Forwards wheel events that reach the form itself to the viewer's handler, so zooming
            // works even when the viewer does not have focus.
            this.MouseWheel += (s, e) =>
            {
                if (_Viewer.IsEmpty)
                {
                    return;
                }

                _Viewer_MouseWheel(s, e);
            };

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
                // A downward notch (negative Delta) halves the zoom and any other delta doubles
                // it. For example, Zoom 4 becomes 2 when scrolling down and 8 when scrolling up.
                double step = e.Delta < 0 ? 0.5 : 2;

                _Viewer.Zoom *= step;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }

        private void _SegmentDataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                // Cells already red keep their colour. Every other cell in a row that is not
                // deleted is painted blue.
                if (e.CellStyle.ForeColor != Color.Red)
                {
                    // Indexes the table by the grid row index. This relies on grid rows matching
                    // table rows, which holds because AddSelectedSegDataToGrid turns off column
                    // sorting.
                    if (GridDataTable.Rows[e.RowIndex].RowState == DataRowState.Deleted)
                    {
                        return;
                    }

                    e.CellStyle.ForeColor = Color.Blue;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _Form_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Recorded before the key checks so the KeyUp handler and this handler agree on
                // the modifier state.
                _CtrlShiftPressed = e.Control || e.Shift;

                if (_CtrlShiftPressed)
                {
                    return;
                }
                // S switches to Pan and D to drag-zoom. Other keys leave the mode unchanged. The
                // designer sets KeyPreview, so the form sees these keys before its child controls.
                if (e.KeyCode == Keys.S)
                {
                    MapMode = MapMode.Pan;
                }
                else if (e.KeyCode == Keys.D)
                {
                    MapMode = MapMode.ZoomInDrag;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _Form_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                _CtrlShiftPressed = e.Control || e.Shift;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }


        private void ProjectSegmentMapForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Load runs before Shown. The map selection is rebuilt here, and the grid is
                // filled later in Shown.
                RoadLayer.ClearSelections(false);

                UpdateRoadSelection();

                MapMode = MapMode.Pan;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void ProjectSegmentMapForm_Shown(object sender, EventArgs e)
        {
            try
            {
                // PopulateDataGrid wraps its failures in RoadOMException, which the catch below
                // displays.
                PopulateDataGrid();

                // Uses the _SelectedSegs list filled during Load by UpdateRoadSelection.
                ZoomToSelection();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void Resegment_MenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                using (EditProjectSegmentSelectionMapForm pssForm = new EditProjectSegmentSelectionMapForm(ViewManager, _Project))
                {
                    // The dialog is modal and disposed by the using block. Nothing is refreshed
                    // unless it returns OK.
                    DialogResult dr = pssForm.ShowDialog();
                    if (dr == DialogResult.OK)
                    {
                        // Rebuild the map selection from the project's updated SegmentIDs before
                        // reloading the grid from the database.
                        UpdateRoadSelection();

                        PopulateDataGrid();

                        // The reminder is shown only when _Project.ID is greater than zero.
                        if (_Project.ID > 0)
                        {
                            MessageBox.Show("You must save the project for resegmentation to be finalized.",
                                "Project must be saved", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _Viewer_MouseUp(object sender, MouseEventArgs e)
        {
        }

        private void _SegmentDataGridView_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // Ignore selection changes that leave no row selected, such as while the grid is
                // being rebound or cleared.
                if (_SegmentDataGridView.SelectedRows.Count < 1)
                {
                    return;
                }
                // The row is taken by CurrentRow.Index from the table. UID is the road layer shape
                // uid supplied by the query's #segs join.
                DataRow dr = GridDataTable.Rows[_SegmentDataGridView.CurrentRow.Index];
                int uid = dr.Field<int>("UID");
                int rSegID = dr.Field<int>("RSegID");

                ((DRAROVEL_LayerVector)RoadSegSelScratchLayer).RevertShapes();
                // Only the chosen segment stays highlighted in blue. The scratch layer is cleared
                // first, then a copy of the road shape with that uid is added.
                DRAROVEL_ShapeArc rdShp = (DRAROVEL_ShapeArc)((DRAROVEL_LayerVector)RoadLayer).GetShape(uid);
                ((DRAROVEL_LayerVector)RoadSegSelScratchLayer).AddShape(rdShp.MakeEditable().CreateCopy());

                _Viewer.Update();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Change the map mode as a result of a toolbar click.
        /// </summary>
        private void _ToolStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Dispatches on the sender's reference. Mode buttons set MapMode, which also
                // updates their checked state, while the zoom buttons act once. An unrecognised
                // sender raises NotImplementedException, and the catch displays it.
                if (sender == _PanToolStripButton)
                {
                    MapMode = MapMode.Pan;
                }
                else if (sender == _ZoomToolStripButton)
                {
                    MapMode = MapMode.ZoomInTarget;
                }
                else if (sender == _ZoomExToolStripButton)
                {
                    MapMode = MapMode.ZoomInDrag;
                }
                else if (sender == _ZoomSelectionToolStripButton)
                {
                    ZoomToSelection();
                }
                else if (sender == _ToolStripZoomInButton)
                {
                    ZoomIn();
                }
                else if (sender == _ToolStripZoomOutButton)
                {
                    ZoomOut();
                }
                else
                {
                    throw new NotImplementedException("Unknown button pressed.");
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _ViewManager_Disposed(object sender, EventArgs e)
        {
            try
            {
                // Going through the property also removes this handler from the disposed manager.
                ViewManager = null;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void AddSelectedSegDataToGrid(DataTable selectedSegs)
        {
            // On the first call the table is cloned from the query result and bound through the
            // GridDataTable setter. Later calls reuse it after PopulateDataGrid has cleared it.
            if (GridDataTable == null)
            {
                GridDataTable = selectedSegs.Clone();
            }

            // MissingSchemaAction.Add brings in any columns missing from the bound table, and rows
            // from selectedSegs are merged in.
            GridDataTable.Merge(selectedSegs, false, MissingSchemaAction.Add);

            // The last column fills the remaining width of the grid.
            _SegmentDataGridView.Columns[_SegmentDataGridView.Columns.Count - 1].AutoSizeMode =
                DataGridViewAutoSizeColumnMode.Fill;
            _SegmentDataGridView.Refresh();

            // Sorting is turned off so grid row indexes keep matching GridDataTable row indexes,
            // which CellFormatting and SelectionChanged depend on.
            foreach (var item in _SegmentDataGridView.Columns)
            {
                ((DataGridViewColumn)item).SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        /// <summary>
        /// Adds two one-point polygons to the points scratch layer, at the shape's first and last
        /// points, and records their uids under the road shape's uid.
        /// </summary>
        private void CreateEndPoints(DRAROVEL_Shape rdShp)
        {
            int uid = (int)rdShp.Uid;

            // A road shape that already has markers is skipped, so repeated calls to
            // UpdateRoadSelection do not stack duplicate endpoints.
            if (_PointUIDs.ContainsKey(uid))
            {
                return;
            }

            DRAROVEL_LayerVector layerVector = (DRAROVEL_LayerVector)PointsScratchLayer;
            DRAROVEL_Shape firstPoly = layerVector.CreateShape(DRAROVEL_ShapeType.Polygon);
            firstPoly.AddPart();
            firstPoly.AddPoint(rdShp.GetFirstPoint());
            DRAROVEL_Shape lastPoly = layerVector.CreateShape(DRAROVEL_ShapeType.Polygon);
            lastPoly.AddPart();
            lastPoly.AddPoint(rdShp.GetLastPoint());

            _PointUIDs.Add((int)rdShp.Uid, new int[] { (int)firstPoly.Uid, (int)lastPoly.Uid });
        }

        /// <summary>
        /// Fills a newly created datatable from the database containing selected segment information.
        /// </summary>
        /// <returns>datatable containing summary info about a selection of segments.</returns>
        /// <remarks>It is up to the calling method to Dispose of the datatable.</remarks>
        private DataTable GetSelectedSegments()
        {
            // Starts as an empty table, so if the query fails the caller gets an empty table with
            // no rows instead of null.
            DataTable dt = new DataTable();
            // Segments are returned only when they have an alias row with IsDefault=1. Results are
            // ordered by PRNo and then Bmp, and s.UID is the road shape uid used by the grid
            // selection handler.
            string commText = 
                @"SELECT a.FullName AS 'RoadName', rd.PRNo, rd.Bmp, rd.Emp, rd.FromDesc AS 'From', rd.ToDesc AS 'To', rd.Lanes, s.UID, rd.ID AS 'RSegID' 
                        FROM dbo.ROAD_Segment rd 
	                        INNER JOIN #segs s ON rd.ID=s.ID
	                        LEFT JOIN dbo.ROAD_Alias a ON rd.ID = a.SegmentID
                        WHERE a.IsDefault=1
                        ORDER BY rd.PRNo, rd.Bmp";
            try
            {
                using (SqlConnection cn = new SqlConnection(
                    ((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString)
                )
                {
                    // Every statement runs on this one open connection because #segs is a
                    // session-local temp table that exists only on the connection that created it.
                    cn.Open();
                    // Drop any leftover #segs first, so the CREATE TABLE below does not fail on an
                    // existing table.
                    DAL.Inline.ExecuteNonQuery(cn,
                        "if (SELECT OBJECT_ID('tempdb..#segs') ) is not null drop table #segs", null);
                    DAL.Inline.ExecuteNonQuery(cn,
                        "CREATE TABLE #segs (ID INT PRIMARY KEY NOT NULL, UID INT NOT NULL)", null);
                    // The stored procedure's result columns are inserted into #segs (ID, UID) by
                    // position, for the current session ID.
                    DAL.Inline.ExecuteNonQuery(cn,
                        "INSERT INTO #segs EXEC dbo.ROAD_GetSelectedSegments @SessionID"
                        , "@SessionID", CoreUtils.GlobalUserInfo.SessionID.ToSafeString());
                    dt = DAL.Inline.GetDataTable(cn, commText, 300);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
            return dt;
        }

        private void InitializeViewer()
        {
            try
            {
                _SelectedSegs = new List<int>();
                int frameworkProject = 0;
                // A projection string that parses as an integer is used as an EPSG code. Any other
                // string is passed to the viewer as WKT.
                if (int.TryParse(_ViewManager.CurrentDistributionInfo.FrameworkVersionInfo.Projection, out frameworkProject))
                {
                    _Viewer.SetCSByEPSG(frameworkProject);
                }
                else
                {
                    _Viewer.SetCSByWKT(_ViewManager.CurrentDistributionInfo.FrameworkVersionInfo.Projection);
                }
                _Viewer.SelectionColor = Color.Yellow;
                _Viewer.SelectionTransparency = 70;
                _Viewer.Cursor = Cursors.Default;

                // road layer
                BuiltinMapLayer road_layer = BuiltinMapLayer.Load(RoadsoftLayerType.Road);
                // Throws if the road layer is not loaded; the catch below displays the error and
                // the rest of the setup is skipped.
                if (road_layer == null)
                {
                    throw new InvalidOperationException("The road layer must be loaded into the current view.");
                }

                // The clone is owned and disposed by this form through the RoadLayer property.
                RoadLayer = road_layer.Clone() as RSMapLayer;

                // Holds copies of the project's segment shapes, drawn as yellow lines of width -4
                // with a -1 black outline. The SegUID field added below stores each copy's source
                // shape uid.
                _SegmentSelectionLayer = new DRAROVEL_LayerVector();
                _SegmentSelectionLayer.Params.Line.Color = Color.Yellow;
                _SegmentSelectionLayer.Params.Line.OutlineColor = Color.Black;
                _SegmentSelectionLayer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Solid;
                _SegmentSelectionLayer.Params.Line.OutlinePattern = DRAROVEL_BrushStyle.Solid;
                _SegmentSelectionLayer.Params.Line.OutlineWidth = -1;
                _SegmentSelectionLayer.Params.Line.Width = -4;
                _Viewer.Add(_SegmentSelectionLayer);

                // Labels follow the line and are taken from the "Label" field, with duplicate
                // labels turned off.
                RoadLayer.VectorParameters.Labels.Visible = true;
                RoadLayer.VectorParameters.Labels.Alignment = DRAROVEL_LabelAlignment.Follow;
                RoadLayer.VectorParameters.Labels.Allocator = true;
                RoadLayer.VectorParameters.Labels.ColorOle = 0x00010101;
                RoadLayer.VectorParameters.Labels.Duplicates = false;
                RoadLayer.VectorParameters.Labels.Field = "Label";
                RoadLayer.VectorParameters.Labels.Color = Color.Black;
                // Sets both the label Color and the FontColor to black in one assignment chain.
                RoadLayer.VectorParameters.Labels.Color = RoadLayer.VectorParameters.Labels.FontColor = Color.Black;
                Font font1 = new Font(RoadLayer.VectorParameters.Labels.Font.FontFamily, 10);
                RoadLayer.VectorParameters.Labels.Font = font1;
                RoadLayer.VectorParameters.Labels.Position = default(DRAROVEL_LabelPosition);

                _SegmentSelectionLayer.AddField("SegUID", DRAROVEL_FieldType.Number, 15, 0);

                // Created last, because the RoadSegSelScratchLayer setter reads RoadLayer's line
                // width.
                PointsScratchLayer = new ScratchMapLayer();
                RoadSegSelScratchLayer = new ScratchMapLayer();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void PopulateDataGrid()
        {
            try
            {
                // Clear existing rows so a reload replaces the list instead of appending to it.
                // The same table instance stays bound to the grid.
                if (GridDataTable != null)
                {
                    GridDataTable.Clear();
                }
                using (DataTable dt = GetSelectedSegments())
                {
                    AddSelectedSegDataToGrid(dt);
                }
            }
            catch (Exception ex)
            {
                // Wraps any failure, so callers catch a single RoadOMException that carries the
                // original as its inner exception.
                throw new RoadOMException(
                    "Failed trying to populate the grid with the project segment information.", ex);
            }
        }

        private void SetMapModeToolbarButtons()
        {
            _PanToolStripButton.Checked = _Viewer.Mode == DRAROVEL_ViewerMode.Drag;
            _ZoomToolStripButton.Checked = _Viewer.Mode == DRAROVEL_ViewerMode.Zoom;
            _ZoomExToolStripButton.Checked = _Viewer.Mode == DRAROVEL_ViewerMode.ZoomEx;
        }

        #region Map handling code

        /// <summary>
        /// Adjusts the layer selection and the viewer based upon current ProjectSegments in the Project.
        /// </summary>
        private void UpdateRoadSelection()
        {
            // Resets the extent, the selected uid list and the selection layer's shapes before
            // rebuilding them from _Project.SegmentIDs. Endpoint markers are kept, because
            // CreateEndPoints skips shapes it has already handled.
            Extent extent = Extent.Empty;
            _SelectionExtent = Extent.Empty;
            _SelectedSegs.Clear();
            _SegmentSelectionLayer.RevertShapes();

            DRAROVEL_LayerVector layer = (DRAROVEL_LayerVector)_RoadLayer.DRAROVELLayer;
            foreach (int segID in _Project.SegmentIDs)
            {
                // Finds the first shape across the whole layer extent whose ID attribute matches;
                // segment 123 becomes the query "ID=123".
                DRAROVEL_Shape selShape = layer.FindFirst(layer.Extent, "ID=" + segID.ToString());
                CreateEndPoints(selShape);

                DRAROVEL_Shape newSelShape = _SegmentSelectionLayer.AddShape(selShape.MakeEditable().CreateCopy());
                // Stores the source road shape uid on the copied shape.
                newSelShape.SetField("segUID", selShape.Uid);

                // The first shape seeds the extent, and each later shape is merged in with
                // GisMaxExtent.
                if (extent.Equals(Extent.Empty))
                {
                    extent = (Extent)selShape.Extent;
                }
                else
                {
                    extent = (Extent)DRAROVEL_Utils.GisMaxExtent(extent, selShape.Extent);
                }

                // Each road shape uid is added only once, even if the same segment ID appears more
                // than once.
                if (!_SelectedSegs.Contains((int)selShape.Uid))
                {
                    _SelectedSegs.Add((int)selShape.Uid);
                }
            }

            // _SelectionExtent was reset at the start of this method, so here it takes the extent
            // gathered in the loop.
            if (!_SelectionExtent.Equals(Extent.Empty))
            {
                _SelectionExtent = (Extent)DRAROVEL_Utils.GisMaxExtent(extent, _SelectionExtent);
            }
            else
            {
                _SelectionExtent = extent;
            }

            // Grows the extent by 20 on every side before it becomes the visible extent, leaving a
            // margin around the segments.
            TatukUtils.BufferExtent(ref _SelectionExtent, 20, null, null);
            _Viewer.VisibleExtent = _SelectionExtent;

            _Viewer.Update();
        }

        private void ZoomIn()
        {
            if (_Viewer.IsEmpty)
            {
                return;
            }

            // The previous cursor is put back in finally, even if changing the zoom throws.
            Cursor current = this.Cursor;
            try
            {
                this.Cursor = Cursors.WaitCursor;

                // Doubles the zoom; for example, 1.5 becomes 3.
                _Viewer.Zoom *= 2;
            }
            finally
            {
                this.Cursor = current;
            }
        }

        private void ZoomOut()
        {
            if (_Viewer.IsEmpty)
            {
                return;
            }

            Cursor current = this.Cursor;
            try
            {
                this.Cursor = Cursors.WaitCursor;

                // Halves the zoom; for example, 3 becomes 1.5.
                _Viewer.Zoom /= 2;
            }
            finally
            {
                this.Cursor = current;
            }
        }

        private void ZoomToSelection()
        {
            // Computes the extent of the shapes whose uids are in _SelectedSegs on RoadLayer,
            // passing 50 to GetExtent.
            Extent selExt = TatukUtils.GetExtent(RoadLayer, _SelectedSegs, 50);
            _Viewer.VisibleExtent = selExt;
            _Viewer.Update();
        }
        #endregion

        #region App stuff
        private bool GetWritePermissions(bool showMessage)
        {
            // Returns true only when the user's Road module permission equals ReadWrite.
            // showMessage controls whether a warning box is also shown.
            if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.Road] != ModulePermissions.ReadWrite)
            {
                if (showMessage)
                {
                    MessageBox.Show("You do not have write permissions for the Traffic Count Layer",
                        "Permission Denied.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return false;
            }

            return true;
        }
        #endregion
    }
}
