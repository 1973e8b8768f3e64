/*
 * Shows project, routine-maintenance or planner segments as coloured overlays on a road map, and
 * renders per-year or per-project map images into a report table. The map loads lazily: the
 * constructor prepares settings, colours and the road layer but keeps the viewer hidden until
 * LoadUpMap runs, from the Apply button or from Make_ProjectImages. Callers hand in a filtered
 * project table through PopulateProjectsOnMap, which only stores it until _LoadMap is true. After
 * that it redraws the "Select" scratch layer through DrawShapesOnMap, which also fills the tooltip
 * and colour dictionaries that mouse handling and AddImagesToDataTable read. Settings such as
 * background colour and legend mode are loaded from the database at construction and saved on
 * closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using VELVATEC.Roadsoft.Core;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;
using VELVATEC.Roadsoft.Road.OM;
using static VELVATEC.Roadsoft.Road.OM.Strategy.Planner;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Common.Extensions;
using VELVATEC.Common.DB;
using DALRINOR.Common.PCL;
using VELVATEC.Tatuk;

namespace VELVATEC.Roadsoft.Road
{
    /// <remarks>
    /// This form contains a Project, Planner, or Routine Maintenance Map along
    /// with the data structures and methods needed to display the segments of the loaded projects.
    /// </remarks>

    public class ProjectMapDisplayForm : RSLDCBaseDockableForm
    {

        /// <summary>
        /// Raised when the user picks "Reset Dock Window State" in the settings menu; the form only
        /// signals the request and leaves the actual reset to subscribers.
        /// </summary>
        public event EventHandler ResetDockWindowStateRequested;
        private void OnResetDockWindowStateRequested()
        {
            // Copying the delegate to a local first means an unsubscribe between the null check
            // and the call cannot leave a null handler to invoke.
            EventHandler handler = ResetDockWindowStateRequested;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        #region Data Members

        protected PlannerDataManager _DataManager;
        protected ViewManager _ViewManager;
        protected RSMapLayer _RoadLayer;
        private ScratchMapLayer _ProjectScratchLayer;
        private ScratchMapLayer _ConditionScratchLayer;
        private ScratchMapLayer _SelectedScratchLayer;
        /// <summary>
        /// Tooltip text keyed by segment ID, the same value DrawShapesOnMap writes into each
        /// shape's "ID" field and _Viewer_MouseMove reads back.
        /// </summary>
        private Dictionary<int, string> _ToolTipDictionary;
        protected Color _CandidateColor;
        protected Color _SamePavementColor;
        protected Color _SelectedColor = Color.Yellow;

        /// <summary>
        /// Last tooltip text shown, so mouse moves over the same segment do not reset the tooltip
        /// on every event.
        /// </summary>
        private string _CurrentTooltip;

        private Dictionary<int, DRAROVEL_Shape> _FilterShapes;
        /// <summary>
        /// Colour last given to each project ID by DrawShapesOnMap; AddImagesToDataTable copies it
        /// into the report's R, G and B columns.
        /// </summary>
        private Dictionary<int, Color> _ColorSegsDictionary;

        /// <summary>
        /// Used both as the viewer's selection width and as the line width of the scratch layers.
        /// </summary>
        private int _SelectedWidth = -7;
        private int _StandardWidth = -5;

        private DataTable _ReportDataTable;
        public DataTable ReportDataTable
        {
            get { return _ReportDataTable; }
        }
        /// <summary>
        /// Last table passed to PopulateProjectsOnMap, kept so the map can be drawn later by
        /// LoadUpMap or redrawn when the legend mode changes.
        /// </summary>
        private DataTable _ProjectDataTable;
        private DataTable _FilteredDT;
        /// <summary>
        /// Segment rows for every project, fetched by LoadUpMap for the current mode and joined
        /// against the filtered projects on ProjectID.
        /// </summary>
        private DataTable _MapSegmentsDataTable;
        private OM.Project _RightClickProject;

        /// <summary>
        /// Rendered map images, keyed by year in per-year mode or by project ID in per-project
        /// mode; rebuilt on each PrintProjectMaps call.
        /// </summary>
        private Dictionary<ProjectImageKey, Image> _ProjectImages;
        /// <summary>
        /// False until LoadUpMap has run; drawing, selection and map updates are skipped while it
        /// is false.
        /// </summary>
        private bool _LoadMap;
        private ProjectMapFormMode _MapMode;
        /// <summary>
        /// Segment colour for each treatment type when the legend is set to activity type; filled
        /// once in the constructor.
        /// </summary>
        private Dictionary<TreatmentType, Color> _ColorByType;
        private ProjectMapDisplayFormSettings _FormSettings;
        protected Color _Yellow = System.Drawing.Color.Gold;
        protected Color _Blue = System.Drawing.Color.FromArgb(0, 114, 178);
        protected Color _Vermillion = System.Drawing.Color.FromArgb(213, 94, 0);

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private System.Windows.Forms.ToolTip _MapTooltip;
        private System.Windows.Forms.ContextMenuStrip _SettingsClickContextMenu;
        private System.Windows.Forms.ToolStripMenuItem _LegendAsTypeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _ChangeMapBackgroundColorToolStripMenuItem;
        private System.Windows.Forms.ToolStrip _MapToolStrip;
        private System.Windows.Forms.ToolStripButton _SelectButton;
        private System.Windows.Forms.ToolStripButton _PanButton;
        private System.Windows.Forms.ToolStripButton _ZoomButton;
        private System.Windows.Forms.ToolStripButton _ZoomExButton;
        private System.Windows.Forms.ToolStripSeparator _toolStripSeparator;
        private System.Windows.Forms.ToolStripButton _ZoomInButton;
        private System.Windows.Forms.ToolStripButton _ZoomOutButton;
        private System.Windows.Forms.ToolStripButton _ZoomToFullExtentButton;
        private System.Windows.Forms.ToolStripButton _ZoomToSelectionButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton _SettingsToolStripButton;
        private LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd _Viewer;
        private System.Windows.Forms.ToolStripMenuItem _ResetDockWindowStateToolStripMenuItem;
        private System.Windows.Forms.Button _ApplyButton;

        #region Legend Colors

        /// <summary>
        /// Palette of 33 colours cycled per project when the legend is not by activity type; after
        /// the last entry the next project starts again at the first.
        /// </summary>
        private static string[] ColorValues = new string[]
            {
                "#FFFF00","#4FC601","#66186E","#D55E00","#FF34FF","#004D43","#8A328A",
                "#D782A0","#3E706D","#EEC194","#809693","#1B4400","#4A3B53","#FF2F80",
                "#61615A","#6B7900","#FFAA92","#FF90C9","#B903AA","#D16100","#7B4F4B",
                "#A1C299","#372101","#FFB500","#C0B9B2","#C2FF99","#001E09","#6F0062",
                "#EEC3FF","#456D75","#B77B68","#7A87A1","#788D66"
            };

        #endregion

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Constructs a new instance of ProjectMapDisplayForm.
        /// </summary>
        public ProjectMapDisplayForm(ViewManager viewManager, ProjectMapFormMode formMode, IModuleManager moduleManager, RoadsoftModuleType moduleType)
        {
            InitializeComponent();

            #region Set Icons on Buttons

            _SelectButton.Image = Roadsoft.Shared.Properties.Resources.cursor;
            _PanButton.Image = Roadsoft.Shared.Properties.Resources.pan_big;
            _ZoomButton.Image = Roadsoft.Shared.Properties.Resources.zoom_fit_big;
            _ZoomExButton.Image = Roadsoft.Shared.Properties.Resources.zoom_extend_big;
            _ZoomInButton.Image = Roadsoft.Shared.Properties.Resources.zoom_in_big;
            _ZoomOutButton.Image = Roadsoft.Shared.Properties.Resources.zoom_out_big;
            _ZoomToFullExtentButton.Image = Roadsoft.Shared.Properties.Resources.Zoom_to_Full_Extent_Big;
            _ZoomToSelectionButton.Image = Roadsoft.Shared.Properties.Resources.zoom_gps_big;
            _SettingsToolStripButton.Image = Road.Properties.Resources.cog;

            #endregion

            _LoadMap = false;

            _MapMode = formMode;

            _ViewManager = viewManager;



            // The viewer takes the coordinate system of the main view manager's viewer so the road
            // layer and copied segment shapes share its coordinates.
            _Viewer.SetCSByWKT(viewManager.Viewer.CS.FullWKT);
            // A null result means no saved settings exist for this module, so defaults are created
            // instead of casting null.
            var contents = ModuleSettingsBase.LoadFromDatabase(moduleType, typeof(ProjectMapDisplayFormSettings));

            _FormSettings = contents == null ? new ProjectMapDisplayFormSettings() : (ProjectMapDisplayFormSettings)contents;
            _FormSettings.Initialize(moduleManager, moduleType);
           

            // Syncs the checked state of the mode buttons with the viewer's starting mode.
            SetMapModeToolbarButtons();

            this.MouseWheel += MapForm_MouseWheel;

            _Viewer.AutoCenter = false;
            _Viewer.SelectionWidth = _SelectedWidth;
            _Viewer.SelectionTransparency = 50;
            _Viewer.SelectionColor = Color.Yellow;

            // An empty saved colour falls back to beige and writes it into the settings, so the
            // value saved at closing is a real colour.
            if (_FormSettings.BackgroundColor.IsEmpty)
            {
                _Viewer.BackColor = Color.Beige;
                _FormSettings.BackgroundColor = System.Drawing.Color.Beige;
            }
            else
                _Viewer.BackColor = _FormSettings.BackgroundColor;
            // Setting Checked here can raise CheckedChanged; at this point _LoadMap is false and
            // no table is stored yet, so PopulateProjectsOnMap only records a null table and
            // returns.
            _LegendAsTypeToolStripMenuItem.Checked = _FormSettings.IsActivityTypeLegend;
            // The form starts with only the full-size "Click to Load Map" button visible; the
            // toolbar and viewer appear once LoadUpMap succeeds.
            _ApplyButton.Visible = true;
            _TableLayoutPanel.Visible = false;
            _MapToolStrip.Visible = false;
            _Viewer.Visible = false;
            // Must run before any drawing, since DrawShapesOnMap indexes _ColorByType when the
            // legend is by activity type.
            PopulateColorByActivityType();
            SetupRoadLayer();

            
        }

        #endregion

        #region Private Methods

        protected PlannerDataManager DataManager
        {
            get { return _DataManager; }
            set
            {
                if (_DataManager != value)
                {
                    _DataManager = value;
                }
            }
        }

        public DRAROVEL_ViewerWnd Viewer { get { return _Viewer; } }

        /// <summary>
        /// Loads the segment data and shows the map on first use.
        /// </summary>
        private void _ApplyButton_Click(object sender, EventArgs e)
        {
            LoadUpMap();
        }

        /// <summary>
        /// Colours are compared with ToArgb because Color equality also compares whether a colour
        /// is named, so Color.Beige and a saved beige built from ARGB values would not compare
        /// equal.
        /// </summary>
        private void _ChangeMapBackgroundColorButton_Click(object sender, EventArgs e)
        {
            Color resetColor = Color.Beige;
            if (_Viewer.BackColor.ToArgb() != resetColor.ToArgb())
            {
                // Choosing Yes restores beige; choosing No falls through to the colour picker so
                // the user can still choose a new colour.
                if (MessageBox.Show("Would you like to reset the background color to the Default Color (Beige)?", "Reset Background Color", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    _Viewer.BackColor = Color.Beige;
                    _FormSettings.BackgroundColor = _Viewer.BackColor;
                    _Viewer.Update();
                }
                else
                {
                    Color oldColor = _Viewer.BackColor;
                    Color newColor = GenerateNewColor(oldColor);
                    // A cancelled dialog returns the old colour, so nothing is changed or redrawn.
                    if (newColor != oldColor)
                    {
                        _Viewer.BackColor = newColor;
                        _FormSettings.BackgroundColor = newColor;
                        _Viewer.Update();
                    }
                }
            }
            else
            {
                Color oldColor = _Viewer.BackColor;
                Color newColor = GenerateNewColor(oldColor);
                if (newColor != oldColor)
                {
                    _Viewer.BackColor = newColor;
                    _FormSettings.BackgroundColor = newColor;
                    _Viewer.Update();
                }
            }
        }

        /// <summary>
        /// Select, Pan, Zoom and ZoomEx switch the viewer mode and refresh the toggle state; the
        /// zoom in, out, full-extent and selection buttons act once without changing mode.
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
                    ZoomOut();
                else if (sender == _ZoomInButton)
                    ZoomIn();
                else if (sender == _ZoomToFullExtentButton)
                    ZoomtoFullExtent();
                else if (sender == _ZoomToSelectionButton)
                    ZoomToSelection();
                else
                    throw new NotImplementedException("Unknown map-mode button has been pressed.");
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Handler for MouseDown event on TatukMap control.
        /// </summary>
        /// <remarks>
        /// Selects the full project under the mouse.
        /// </remarks>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _Viewer_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // The 5 / Zoom tolerance shrinks as Zoom grows, so the hit radius stays about the
                // same on screen; at Zoom 2 a segment within 2.5 map units is found.
                var point = _Viewer.ScreenToMap(new Point(e.X, e.Y));
                var onSelectedSegment = (_SelectedScratchLayer.DRAROVELLayer as DRAROVEL_LayerVector).Locate(point, 5 / _Viewer.Zoom);

                // Check that we got a return. 
                if (onSelectedSegment == null)
                    return;

                var projID = (int)onSelectedSegment.GetField("ProjectID");
                // Right clicks and clicks in pan or zoom modes leave the selection unchanged.
                if (e.Button != MouseButtons.Right)
                {
                    if(_Viewer.Mode == DRAROVEL_ViewerMode.Select)
                        SelectFullProject(projID);
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Stores the legend mode and redraws the stored table with the new colouring; before the
        /// map is loaded the redraw returns early and nothing is painted.
        /// </summary>
        private void _LegendAsTypeToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            _FormSettings.IsActivityTypeLegend = _LegendAsTypeToolStripMenuItem.Checked;

            if (_FormSettings.IsActivityTypeLegend)
                _LegendAsTypeToolStripMenuItem.Image = Roadsoft.Core.Properties.Resources.check;
            else
                _LegendAsTypeToolStripMenuItem.Image = Roadsoft.Core.Properties.Resources.uncheck;

            PopulateProjectsOnMap(_ProjectDataTable);
            if (_LoadMap)
                _Viewer.Update();
        }

        private void _SettingsToolStripButton_Click(object sender, EventArgs e)
        {
            _SettingsClickContextMenu.Show(new Point(Cursor.Position.X, Cursor.Position.Y));
        }

        /// <summary>
        /// Shows the start date, completed date, activity and status of the segment under the
        /// cursor, and clears the tooltip when no segment is near.
        /// </summary>
        private void _Viewer_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                var point = _Viewer.ScreenToMap(new Point(e.X, e.Y));
                var onSelectedSegment = (_SelectedScratchLayer.DRAROVELLayer as DRAROVEL_LayerVector).Locate(point, 5 / _Viewer.Zoom);
                if (onSelectedSegment == null)
                {
                    _MapTooltip.SetToolTip(_Viewer, string.Empty);
                    _MapTooltip.Active = false;
                    _CurrentTooltip = string.Empty;
                    return;
                }
                // The "ID" field holds the segment ID, the same key DrawShapesOnMap used in
                // _ToolTipDictionary; a segment missing from the dictionary throws here and the
                // catch only traces it.
                var uid = (int)onSelectedSegment.GetField("ID");
                var tooltip = _ToolTipDictionary[uid];
                if (!String.IsNullOrEmpty(tooltip) && _CurrentTooltip != tooltip)
                {
                    _MapTooltip.SetToolTip(_Viewer, tooltip);
                    _MapTooltip.Active = true;
                    _CurrentTooltip = tooltip;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(String.Format("Swallowed exception ({0}) Setting Milepoint Tooltip on map: {1}", ex.GetType().Name, ex.ToHumanReadableString()), typeof(ProjectMapDisplayForm).Name);
            }
        }

        // Used for zooming with the mouse wheel.
        private void MapForm_MouseWheel(object sender, MouseEventArgs e)
        {
            try
            {
                if (!_Viewer.IsEmpty)
                {
                    // Wheel down zooms by 0.8 and wheel up by 1.25; since 0.8 × 1.25 = 1, one
                    // notch down then one up returns to the same zoom.
                    var zoomFactor = e.Delta < 0 ? 0.8 : 1.25;
                    _Viewer.ZoomBy(zoomFactor, e.X, e.Y);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(String.Format("Swallowed exception ({0}) responding to MouseWheel: {1}", ex.GetType().Name, ex.ToHumanReadableString()), typeof(MapFWEdit).Name);
            }
        }

        /// <summary>
        /// Drops the scratch layer references, unhooks the wheel handler added in the constructor
        /// and saves the legend and background settings.
        /// </summary>
        public void ProjectMapDisplayForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            _ProjectScratchLayer = null;
            _SelectedScratchLayer = null;
            _ConditionScratchLayer = null;
            this.MouseWheel -= MapForm_MouseWheel;
            _FormSettings.Save();
        }

        private void _LegendAsTypeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _FormSettings.IsActivityTypeLegend = _LegendAsTypeToolStripMenuItem.Checked;
        }

        private void _ResetDockWindowStateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                OnResetDockWindowStateRequested();
            }
            catch (Exception ex)
            {
                PortableUtils.DisplayException(ex, this);
            }
        }

        #endregion


        /// <summary>
        /// Returns the original colour when the dialog is cancelled, which callers use to skip
        /// redrawing.
        /// </summary>
        private Color GenerateNewColor(Color originalColor)
        {
            ColorDialog dialog = new ColorDialog();
            dialog.Color = originalColor;
            dialog.FullOpen = true;
            var attemptResult = dialog.ShowDialog(ParentForm);
            if (attemptResult == DialogResult.Cancel)
                return originalColor;
            else
                return dialog.Color;
        }

        /// <summary>
        /// Clears earlier output folders under the temp root, creates a fresh one and, except in
        /// planner mode, renders images into it and adds them to reportDT.
        /// </summary>
        public void PrintProjectMaps(DataTable reportDT, bool allProjects = false)
        {
            _ProjectImages = new Dictionary<ProjectImageKey, Image>();
            var path_Root = Path.Combine(Path.GetTempPath(), @"Roadsoft\ProjectMap\");
            if (Directory.Exists(path_Root))
            {
                var dirs = Directory.GetDirectories(path_Root);
                // A folder that cannot be deleted is skipped and the rest are still removed.
                foreach (var dir in dirs)
                {
                    try
                    {
                        Directory.Delete(dir, true);
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            // Each part is zero-padded to two digits with "0#", so month 3 becomes "03" and folder
            // names sort by time.
            var outPutFolder = "Project_" +
                       string.Format("{0}_{1}_{2}_{3}_{4}_{5}",
                       DateTime.Now.Year.ToString(),
                       DateTime.Now.Month.ToString("0#"),
                       DateTime.Now.Day.ToString("0#"),
                       DateTime.Now.Hour.ToString("0#"),
                       DateTime.Now.Minute.ToString("0#"),
                       DateTime.Now.Second.ToString("0#"));

            var path = Path.Combine(path_Root, outPutFolder);
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
            if (_MapMode != ProjectMapFormMode.PlannerMapView)
            {
                // The output folder is still created when reportDT is empty; only the image
                // rendering is skipped.
                if (reportDT.Rows.Count == 0)
                    return;
                 Make_ProjectImages(reportDT, path, allProjects);
            }
        }

        /// <summary>
        /// Draws the rows of reportDT on a separate "project" scratch layer, exports one PNG per
        /// year or per project, then adds the images and colours to reportDT as new columns.
        /// </summary>
        public void Make_ProjectImages(DataTable reportDT, string imagePath, bool allProjects = false)
        {
            try
            {
                this.DoOnUIThread(() =>
                {
                    Cursor.Current = Cursors.WaitCursor;
                    // Rendering needs the segment data and road layer that LoadUpMap provides, so
                    // an unloaded map is loaded first.
                    if (!_LoadMap)
                        LoadUpMap();
                    // Hides the interactive selection layer so exported images show only the
                    // project layer; the finally block shows it again.
                    _SelectedScratchLayer.Visible = false;

                    var projectOutline = _RoadLayer.DRAROVELLayer as DRAROVEL_LayerVector;
                    // Road labels are shrunk to size 4 for the exported images and set back to 8
                    // after all exports.
                    projectOutline.Params.Labels.AssignSizeToFont(4);

                    DRAROVEL_LayerVector scratchLayer = null;
                    // The "project" layer is created once with the same fields as the "Select"
                    // layer and reused by name on later calls.
                    if (_ProjectScratchLayer == null)
                    {
                        _ProjectScratchLayer = new ScratchMapLayer();
                        _ProjectScratchLayer.AddLayerToViewer(_Viewer);
                        scratchLayer = _ProjectScratchLayer.DRAROVELLayer as DRAROVEL_LayerVector;

                        scratchLayer.Name = "project";
                        scratchLayer.Params.Line.Width = _SelectedWidth;
                        scratchLayer.Params.Line.OutlineWidth = -1;
                        scratchLayer.Params.Line.Color = _SelectedColor;

                        scratchLayer.AddField("ID", DRAROVEL_FieldType.Number, 15, 0);
                        scratchLayer.AddField("origUID", DRAROVEL_FieldType.Number, 15, 0);
                        scratchLayer.AddField("ProjectID", DRAROVEL_FieldType.Number, 15, 0);
                        scratchLayer.AddField("Label", DRAROVEL_FieldType.String, 255, 0);
                        scratchLayer.AddField("BMP", DRAROVEL_FieldType.String, 50, 0);
                        scratchLayer.AddField("EMP", DRAROVEL_FieldType.String, 50, 0);
                    }
                    else
                        scratchLayer = _Viewer.Get("project") as DRAROVEL_LayerVector;
                    _ProjectScratchLayer.Visible = true;
                    _ProjectScratchLayer.ClearSelections(false);

                    if (!allProjects)
                    {
                        int maxYear = 1900;
                        int minYear = 1900;
                        // Only years above 1900 bound the loop; if no row has such a year, Max
                        // throws and the outer catch reports it. Years in the range with no rows
                        // produce no image.
                        maxYear = reportDT.AsEnumerable().Where(row => (int)row["ProjYear"] > 1900).Max(row => (int)row["ProjYear"]);
                        minYear = reportDT.AsEnumerable().Where(row => (int)row["ProjYear"] > 1900).Min(row => (int)row["ProjYear"]);
                        for (int i = minYear; i <= maxYear; i = i + 1)
                        {
                            DataTable dt = null;
                            var check = reportDT.AsEnumerable().Where(r => r.Field<int>("ProjYear") == i);
                            if (check.Any())
                            {
                                dt = check.CopyToDataTable();
                                // RevertShapes clears the previous year's shapes so each image
                                // shows only one year's segments.
                                scratchLayer.RevertShapes();
                                var extent = (Extent)DrawShapesOnMap(dt, scratchLayer);
                                // The drawn extent is padded by 50 on each call before export, so
                                // segments at the edge are not clipped.
                                TatukUtils.BufferExtent(ref extent, 50, null, null);

                                string fileName = Path.Combine(imagePath, "Year-" + i.ToString() + ".png");
                                ((DRAROVEL_LayerAbstract)scratchLayer).Viewer.ExportToImage(fileName, (DRAROVEL_Extent)extent);
                                var image = System.Drawing.Image.FromFile(fileName);
                                var key = new ProjectImageKey
                                {
                                    Year = i,
                                };
                                _ProjectImages.Add(key, image);
                            }
                        }
                    }
                    else
                    {
                        // Clone copies only the schema, so each pass holds exactly one project row
                        // for DrawShapesOnMap.
                        var dtBase = reportDT.Clone();
                        foreach (DataRow row in reportDT.Rows)
                        {
                            dtBase.Rows.Clear();
                            dtBase.ImportRow(row);
                            scratchLayer.RevertShapes();
                            var shapesExtent = DrawShapesOnMap(dtBase, scratchLayer);
                            var id = (int)row["ProjectID"];
                            var extent = (Extent)shapesExtent;
                            TatukUtils.BufferExtent(ref extent, 50, null, null);

                            string fileName = Path.Combine(imagePath, "ProjectID-" + id.ToString() + ".png");
                            ((DRAROVEL_LayerAbstract)scratchLayer).Viewer.ExportToImage(fileName, (DRAROVEL_Extent)extent);
                            var image = System.Drawing.Image.FromFile(fileName);
                            var key = new ProjectImageKey
                            {
                                ProjectID = id
                            };
                            // Images are keyed by project ID, so two rows with the same ProjectID
                            // make Add throw, which the outer catch reports.
                            _ProjectImages.Add(key, image);
                        }
                    }

                    projectOutline.Params.Labels.AssignSizeToFont(8);

                    // Runs after drawing so _ColorSegsDictionary holds the colours used in the
                    // exported images; because the palette restarts on each DrawShapesOnMap call,
                    // each year's projects start again at the first colour.
                    AddImagesToDataTable(reportDT, allProjects);
                }, true);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
            finally
            {
                // Restores layer visibility and the cursor even if rendering failed.
                _SelectedScratchLayer.Visible = true;
                _ProjectScratchLayer.Visible = false;
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// reportDT must not already have the ProjectMap, R, G or B columns, since adding a column
        /// name twice throws.
        /// </summary>
        private void AddImagesToDataTable(DataTable reportDT, bool allProjects = false)
        {
            reportDT.Columns.Add("ProjectMap", typeof(byte[]));
            reportDT.Columns.Add("R", typeof(byte));
            reportDT.Columns.Add("G", typeof(byte));
            reportDT.Columns.Add("B", typeof(byte));
            var closedBrick = 0;
            string projectIDfield = "ID";
            // Report tables may name the project key either "ProjectID" or "ID"; "ProjectID" is
            // used when present.
            if (reportDT.Columns.Contains("ProjectID"))
                projectIDfield = "ProjectID";
            var orderedRows = reportDT.AsEnumerable().OrderBy(r => r.Field<int>("ProjYear"));
            if (orderedRows.Any())
            {
                foreach (DataRow row in orderedRows)
                {
                    var id = (int)row[projectIDfield];
                    ProjectImageKey key;
                    key = new ProjectImageKey();
                    Color color = Color.White;
                    // Projects that were not drawn get white.
                    if (_ColorSegsDictionary.ContainsKey(id))
                        color = _ColorSegsDictionary[id];

                    row["R"] = color.R;
                    row["G"] = color.G;
                    row["B"] = color.B;

                    if (!allProjects)
                    {
                        key.Year = (int)row["ProjYear"];
                        // In per-year mode only the first row of each year, in ProjYear order,
                        // receives the image bytes; for two rows of one year followed by one of
                        // the next, the first and third rows get images and the second stays
                        // empty.
                        if (closedBrick != key.Year && _ProjectImages.ContainsKey(key))
                        {
                            closedBrick = key.Year;
                            row["ProjectMap"] = _ProjectImages[key].ConvertToByteArray();
                        }
                    }
                    else
                    {
                        // In per-project mode every row gets its own image, and a project without
                        // one throws on the lookup.
                        key.ProjectID = id;
                        row["ProjectMap"] = _ProjectImages[key].ConvertToByteArray();
                    }
                }
            }
        }

        /// <summary>
        /// Always stores the table; drawing only happens after LoadUpMap, which calls back here
        /// with the stored table.
        /// </summary>
        public void PopulateProjectsOnMap(DataTable filteredDT)
        {
            _ProjectDataTable = filteredDT;
            if (!_LoadMap)
                return;

            // Both dictionaries are rebuilt so tooltips and colours match only the projects now
            // drawn.
            _ToolTipDictionary = new Dictionary<int, string>();
            _ColorSegsDictionary = new Dictionary<int, Color>();

            DRAROVEL_LayerVector scratchLayer = null;
            // The "Select" layer is created on first draw; later draws reuse it by name and revert
            // its shapes so old projects disappear.
            if (_SelectedScratchLayer == null)
            {
                _SelectedScratchLayer = new ScratchMapLayer();
                _SelectedScratchLayer.AddLayerToViewer(_Viewer);
                scratchLayer = _SelectedScratchLayer.DRAROVELLayer as DRAROVEL_LayerVector;

                scratchLayer.Name = "Select";
                scratchLayer.Params.Line.Width = _SelectedWidth;
                scratchLayer.Params.Line.OutlineWidth = -1;
                scratchLayer.Params.Line.Color = _SelectedColor;

                scratchLayer.AddField("ID", DRAROVEL_FieldType.Number, 15, 0);
                scratchLayer.AddField("origUID", DRAROVEL_FieldType.Number, 15, 0);
                scratchLayer.AddField("ProjectID", DRAROVEL_FieldType.Number, 15, 0);
                scratchLayer.AddField("Label", DRAROVEL_FieldType.String, 255, 0);
                scratchLayer.AddField("BMP", DRAROVEL_FieldType.String, 50, 0);
                scratchLayer.AddField("EMP", DRAROVEL_FieldType.String, 50, 0);
            }
            else
            {
                scratchLayer = _Viewer.Get("Select") as DRAROVEL_LayerVector;
                scratchLayer.RevertShapes();
            }
            _SelectedScratchLayer.ClearSelections(false);

            DrawShapesOnMap(filteredDT, scratchLayer);
        }

        /// <summary>
        /// Selects every shape on the "Select" layer whose ProjectID matches, so clicking one
        /// segment highlights the whole project.
        /// </summary>
        private void SelectFullProject(int projectID)
        {
            _SelectedScratchLayer.ClearSelections(false);
            var selectedLayer = _SelectedScratchLayer.DRAROVELLayer as DRAROVEL_LayerVector;
            // The query spans the whole layer extent, and FindNext continues the same query until
            // it returns null.
            var shape = selectedLayer.FindFirst((DRAROVEL_Extent)_SelectedScratchLayer.Extent, "ProjectID=" + projectID.ToString());
            while (shape != null)
            {
                _SelectedScratchLayer.SelectShape(shape);
                shape = selectedLayer.FindNext();
            }
            _Viewer.Update();
        }

        /// <summary>
        /// Copies road shapes for every segment of the projects in filteredDT onto scratchLayer,
        /// colours them, records tooltips and colours, and returns the combined extent of the added
        /// shapes.
        /// </summary>
        private DRAROVEL_Extent DrawShapesOnMap(DataTable filteredDT, DRAROVEL_LayerVector scratchLayer)
        {
            DRAROVEL_Extent extent = new DRAROVEL_Extent();
            try
            {
                var roadLayer = _RoadLayer.DRAROVELLayer as DRAROVEL_LayerVector;

                var closedBrick = 0;
                var count = -1;
                Color svColor = System.Drawing.ColorTranslator.FromHtml(ColorValues[0].ToString());
                // With no project rows or no segment data an empty extent is returned; when the
                // two share no project IDs, the road layer's full extent is returned instead.
                if (filteredDT.Rows.Count == 0 || _MapSegmentsDataTable.Rows.Count == 0)
                    return extent;
                string projectIDfield = "ID";
                if (filteredDT.Columns.Contains("ProjectID"))
                    projectIDfield = "ProjectID";
                // Intersect yields each shared project ID once, so the Join below returns each
                // matching segment row once.
                var intersect = _MapSegmentsDataTable.AsEnumerable().Select(r => r.Field<int>("ProjectID")).Intersect(filteredDT.AsEnumerable().Select(r => r.Field<int>(projectIDfield)));
                if (!intersect.Any())
                    return roadLayer.Extent;
                var dt = _MapSegmentsDataTable.AsEnumerable().Join(intersect, row => row.Field<int>("ProjectID"), ID => ID, (row, ID) => row).CopyToDataTable();
                foreach (DataRow row in dt.Rows)
                {
                    var uid = (int)row["UID"];
                    var shp = roadLayer.GetShape(uid);
                    // Segments whose road UID has no shape on the road layer are skipped without a
                    // tooltip or colour.
                    if (shp == null)
                        continue;
                        
                    TreatmentType type = TreatmentType.NONE;
                    if (_FormSettings.IsActivityTypeLegend)
                    {
                        // Without an ActType column the activity-type legend is switched off in
                        // the settings, which are saved at closing, and the remaining rows use the
                        // per-project palette.
                        if (!row.Table.Columns.Contains("ActType"))
                        {
                            _FormSettings.IsActivityTypeLegend = false;
                            _Viewer.SelectionColor = System.Drawing.Color.Yellow;
                        }
                        else
                        {
                            type = (TreatmentType)(byte)row["ActType"];
                            _Viewer.SelectionColor = System.Drawing.Color.Red;
                        }
                    }
                   
                    var projectID = (int)row["ProjectID"];
                    var segID = (int)row["SegmentID"];
                    // A missing FinishDate leaves the completed date blank. StartDate is cast
                    // directly to DateTime, so a DBNull there throws and is reported by the catch below.
                    var completeDate = "Completed Date: " + (row["FinishDate"] == DBNull.Value ? string.Empty : ((DateTime)row["FinishDate"]).ToString("d"));
                    var startDate = "Start Date: " + ((DateTime)row["StartDate"]).ToString("d");
                    var actType = row["Activity"].ToSafeString();
                    var status = row["Status"].ToSafeString();
                    var toolTip = startDate + "\r\n" + completeDate + "\r\n" + actType + "\r\n" + status;
                    // A segment seen twice keeps the tooltip from its last row.
                    if (_ToolTipDictionary.ContainsKey(segID))
                        _ToolTipDictionary.Remove(segID);
                    _ToolTipDictionary.Add(segID, toolTip);
                    var shape = scratchLayer.AddShape(shp.CreateCopy());
                    shape.SetField("origUID", uid);
                    shape.SetField("ProjectID", projectID);
                    shape.SetField("ID", segID);
                    shape.SetField("Label", toolTip);
                    
                    // In per-project mode a new palette colour is taken each time ProjectID
                    // differs from the previous row's. For rows with project IDs 5, 5, 7, 5 the
                    // colour indexes are 0, 0, 1, 2, and project 5 ends with colour 2 in
                    // _ColorSegsDictionary.
                    if (_FormSettings.IsActivityTypeLegend)
                        svColor = _ColorByType[type];
                    else if (projectID != closedBrick)
                    {
                        count++;
                        if (count > ColorValues.Count() - 1)
                            count = 0;
                        svColor = System.Drawing.ColorTranslator.FromHtml(ColorValues[count].ToString());
                        closedBrick = projectID;
                    }
                    shape.Params.Line.Color = svColor;
                    if (_ColorSegsDictionary.ContainsKey(projectID))
                        _ColorSegsDictionary.Remove(projectID);
                    _ColorSegsDictionary.Add(projectID, svColor);

                    // The first shape sets the extent; each later shape widens it to the union of
                    // both.
                    if (extent.Equals(new DRAROVEL_Extent()))
                        extent = shape.Extent;
                    else
                        extent = DRAROVEL_Utils.GisMaxExtent(extent, shape.Extent);
                }
                return extent;
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
                return extent;
            }
        }
        /// <summary>
        /// Fetches all segments for the form's mode, sets the tab title, draws the stored projects
        /// and swaps the load button for the map.
        /// </summary>
        private void LoadUpMap()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                switch (_MapMode)
                {
                    case ProjectMapFormMode.ProjectMapView:
                        {
                            this.TabText = "Project Map";
                            _MapSegmentsDataTable = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "PROJ_GetAllProjectSegments");
                        }
                        break;
                    case ProjectMapFormMode.RoutineMaintenanceMapView:
                        {
                            this.TabText = "Routine Maintenance Map";
                            _MapSegmentsDataTable = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "RoutineMaintenance_GetAllRMSegments");
                        }
                        break;
                    case ProjectMapFormMode.PlannerMapView:
                        {
                            this.TabText = "Planner Map";
                            // Planner mode reads the same project segments as project mode.
                            _MapSegmentsDataTable = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "PROJ_GetAllProjectSegments");
                        }
                        break;
                }
                // Set before PopulateProjectsOnMap, which would otherwise just store the table and
                // return without drawing.
                _LoadMap = true;
                PopulateProjectsOnMap(_ProjectDataTable);
                _ApplyButton.Visible = false;
                _TableLayoutPanel.Visible = true;
                _MapToolStrip.Visible = true;
                _Viewer.Visible = true;
                ZoomtoFullExtent();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Treatment types missing here make DrawShapesOnMap throw when the activity-type legend is
        /// on; the throw is reported by its catch.
        /// </summary>
        private void PopulateColorByActivityType()
        {
            _ColorByType = new Dictionary<TreatmentType, Color>();
            _ColorByType.Add(TreatmentType.NONE, Color.Silver);
            _ColorByType.Add(TreatmentType.PR, _Vermillion);
            _ColorByType.Add(TreatmentType.D, _Blue);
            _ColorByType.Add(TreatmentType.C, _Yellow);

        }

        public void UpdateMap()
        {
            if (!_LoadMap)
                return;
            _Viewer.Update();

        }

        /// <summary>
        /// Selects a project's segments and zooms to them; before the map is loaded this does
        /// nothing.
        /// </summary>
        public void SelectShapes(int projectID)
        {
            if (!_LoadMap)
                return;
            SelectFullProject(projectID);
            _SelectedScratchLayer.ZoomToSelection();
        }

        #region Layer and Mode Setup

        /// <summary>
        /// Loads the built-in road layer as grey lines with black labels from its "Label" field;
        /// the scratch layers are added to the viewer after it.
        /// </summary>
        private void SetupRoadLayer()
        {
            _RoadLayer = BuiltinMapLayer.Load(RoadsoftLayerType.Road);
            _RoadLayer.AddLayerToViewer(_Viewer);
            DRAROVEL_LayerVector road = _RoadLayer.DRAROVELLayer as DRAROVEL_LayerVector;
            road.Params.Labels.AssignSizeToFont(8);
            road.Params.Line.Width = -1;
            road.Params.Line.OutlineWidth = 0;
            road.Params.Line.Color = System.Drawing.Color.Gray;
            road.Params.Labels.Alignment = DRAROVEL_LabelAlignment.Follow;
            road.Params.Labels.Allocator = true;
            road.Params.Labels.Position = DRAROVEL_LabelPosition.Flow;
            road.Params.Labels.Field = "Label";
            road.Params.Labels.Color = System.Drawing.Color.Black;
            road.Params.Labels.OutlineColor = System.Drawing.Color.Black;
            road.Params.Labels.FontColor = System.Drawing.Color.Black;
        }

        #endregion

        #region Map Toolbar Setup

        /// <summary>
        /// At most one of the four mode buttons ends up checked; in any other viewer mode none are.
        /// </summary>
        private void SetMapModeToolbarButtons()
        {
            _SelectButton.Checked = _Viewer.Mode == DRAROVEL_ViewerMode.Select;
            _PanButton.Checked = _Viewer.Mode == DRAROVEL_ViewerMode.Drag;
            _ZoomButton.Checked = _Viewer.Mode == DRAROVEL_ViewerMode.Zoom;
            _ZoomExButton.Checked = _Viewer.Mode == DRAROVEL_ViewerMode.ZoomEx;

        }

        #endregion

        #region Toolbar Button Methods

        /// <summary>
        /// Skipped while the MapLayer.UpdateHushSync key is hushed.
        /// </summary>
        private void ZoomToSelection()
        {
            if (HushHelper.IsKeyHushed(MapLayer.UpdateHushSync))
                return;
            try
            {
                _SelectedScratchLayer.ZoomToSelection();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Halving Zoom zooms out by a factor of two, e.g. from 4 to 2; an empty viewer is left
        /// alone.
        /// </summary>
        private void ZoomOut()
        {
            if (_Viewer.IsEmpty)
                return;
            var origCursor = Cursor;
            try
            {
                Cursor = Cursors.WaitCursor;
                _Viewer.Zoom /= 2;
            }
            finally
            {
                Cursor = origCursor;
            }
        }

        /// <summary>
        /// Doubling Zoom zooms in by a factor of two, e.g. from 4 to 8.
        /// </summary>
        private void ZoomIn()
        {
            if (_Viewer.IsEmpty)
                return;
            var origCursor = Cursor;
            try
            {
                Cursor = Cursors.WaitCursor;
                _Viewer.Zoom *= 2;
            }
            finally
            {
                Cursor = origCursor;
            }
        }

        /// <summary>
        /// Fits the viewer to the extent of all its layers, including the road layer.
        /// </summary>
        private void ZoomtoFullExtent()
        {
            if (_Viewer.IsEmpty)
                return;
            var origCursor = Cursor;
            try
            {
                Cursor = Cursors.WaitCursor;
                _Viewer.FullExtent();
            }
            finally
            {
                Cursor = origCursor;
            }
        }


        #endregion

        #region Dispose and InitializeComponent

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // components owns the tooltip and context menu; child controls are disposed through
            // base.Dispose.
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a one-column table panel with the toolbar row above the viewer row, plus a
        /// separate load button that fills the form; both sit on the form, and toggling their
        /// Visible flags decides which one shows.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            LorlaRel.RENNORIX.DRAROVEL_CSUnknownCoordinateSystem draroVel_CSUnknownCoordinateSystem1 = new LorlaRel.RENNORIX.DRAROVEL_CSUnknownCoordinateSystem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectMapDisplayForm));
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._MapToolStrip = new System.Windows.Forms.ToolStrip();
            this._SelectButton = new System.Windows.Forms.ToolStripButton();
            this._PanButton = new System.Windows.Forms.ToolStripButton();
            this._ZoomButton = new System.Windows.Forms.ToolStripButton();
            this._ZoomExButton = new System.Windows.Forms.ToolStripButton();
            this._toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this._ZoomInButton = new System.Windows.Forms.ToolStripButton();
            this._ZoomOutButton = new System.Windows.Forms.ToolStripButton();
            this._ZoomToFullExtentButton = new System.Windows.Forms.ToolStripButton();
            this._ZoomToSelectionButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._SettingsToolStripButton = new System.Windows.Forms.ToolStripButton();
            this._Viewer = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd();
            this._MapTooltip = new System.Windows.Forms.ToolTip(this.components);
            this._SettingsClickContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._LegendAsTypeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._ChangeMapBackgroundColorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._ResetDockWindowStateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._ApplyButton = new System.Windows.Forms.Button();
            this._TableLayoutPanel.SuspendLayout();
            this._MapToolStrip.SuspendLayout();
            this._SettingsClickContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanel.ColumnCount = 1;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.Controls.Add(this._MapToolStrip, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._Viewer, 0, 1);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 2;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._TableLayoutPanel.Size = new System.Drawing.Size(478, 306);
            this._TableLayoutPanel.TabIndex = 7;
            // 
            // _MapToolStrip
            // 
            this._MapToolStrip.Dock = System.Windows.Forms.DockStyle.Fill;
            this._MapToolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            this._MapToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._SelectButton,
            this._PanButton,
            this._ZoomButton,
            this._ZoomExButton,
            this._toolStripSeparator,
            this._ZoomInButton,
            this._ZoomOutButton,
            this._ZoomToFullExtentButton,
            this._ZoomToSelectionButton,
            this.toolStripSeparator1,
            this._SettingsToolStripButton});
            this._MapToolStrip.Location = new System.Drawing.Point(0, 0);
            this._MapToolStrip.Name = "_MapToolStrip";
            this._MapToolStrip.Padding = new System.Windows.Forms.Padding(1);
            this._MapToolStrip.Size = new System.Drawing.Size(478, 46);
            this._MapToolStrip.Stretch = true;
            this._MapToolStrip.TabIndex = 9;
            this._MapToolStrip.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical270;
            // 
            // _SelectButton
            // 
            this._SelectButton.Checked = true;
            this._SelectButton.CheckState = System.Windows.Forms.CheckState.Checked;
            this._SelectButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._SelectButton.Margin = new System.Windows.Forms.Padding(4);
            this._SelectButton.Name = "_SelectButton";
            this._SelectButton.Size = new System.Drawing.Size(36, 36);
            this._SelectButton.ToolTipText = "Select";
            this._SelectButton.Click += new System.EventHandler(this.MapToolBar_Button_Click);
            // 
            // _PanButton
            // 
            this._PanButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._PanButton.Margin = new System.Windows.Forms.Padding(4);
            this._PanButton.Name = "_PanButton";
            this._PanButton.Size = new System.Drawing.Size(36, 36);
            this._PanButton.ToolTipText = "Pan";
            this._PanButton.Click += new System.EventHandler(this.MapToolBar_Button_Click);
            // 
            // _ZoomButton
            // 
            this._ZoomButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._ZoomButton.Margin = new System.Windows.Forms.Padding(4);
            this._ZoomButton.Name = "_ZoomButton";
            this._ZoomButton.Size = new System.Drawing.Size(36, 36);
            this._ZoomButton.ToolTipText = "Zoom to Target";
            this._ZoomButton.Click += new System.EventHandler(this.MapToolBar_Button_Click);
            // 
            // _ZoomExButton
            // 
            this._ZoomExButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._ZoomExButton.Margin = new System.Windows.Forms.Padding(4);
            this._ZoomExButton.Name = "_ZoomExButton";
            this._ZoomExButton.Size = new System.Drawing.Size(36, 36);
            this._ZoomExButton.ToolTipText = "Drag Zoom";
            this._ZoomExButton.Click += new System.EventHandler(this.MapToolBar_Button_Click);
            // 
            // _toolStripSeparator
            // 
            this._toolStripSeparator.Name = "_toolStripSeparator";
            this._toolStripSeparator.Size = new System.Drawing.Size(6, 44);
            this._toolStripSeparator.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical270;
            // 
            // _ZoomInButton
            // 
            this._ZoomInButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._ZoomInButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._ZoomInButton.Margin = new System.Windows.Forms.Padding(4);
            this._ZoomInButton.Name = "_ZoomInButton";
            this._ZoomInButton.Size = new System.Drawing.Size(36, 36);
            this._ZoomInButton.ToolTipText = "Zoom In";
            this._ZoomInButton.Click += new System.EventHandler(this.MapToolBar_Button_Click);
            // 
            // _ZoomOutButton
            // 
            this._ZoomOutButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._ZoomOutButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._ZoomOutButton.Margin = new System.Windows.Forms.Padding(4);
            this._ZoomOutButton.Name = "_ZoomOutButton";
            this._ZoomOutButton.Size = new System.Drawing.Size(36, 36);
            this._ZoomOutButton.ToolTipText = "Zoom Out";
            this._ZoomOutButton.Click += new System.EventHandler(this.MapToolBar_Button_Click);
            // 
            // _ZoomToFullExtentButton
            // 
            this._ZoomToFullExtentButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._ZoomToFullExtentButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._ZoomToFullExtentButton.Margin = new System.Windows.Forms.Padding(4);
            this._ZoomToFullExtentButton.Name = "_ZoomToFullExtentButton";
            this._ZoomToFullExtentButton.Size = new System.Drawing.Size(36, 36);
            this._ZoomToFullExtentButton.ToolTipText = "Zoom to Full Extent";
            this._ZoomToFullExtentButton.Click += new System.EventHandler(this.MapToolBar_Button_Click);
            // 
            // _ZoomToSelectionButton
            // 
            this._ZoomToSelectionButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._ZoomToSelectionButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._ZoomToSelectionButton.Margin = new System.Windows.Forms.Padding(4);
            this._ZoomToSelectionButton.Name = "_ZoomToSelectionButton";
            this._ZoomToSelectionButton.Size = new System.Drawing.Size(36, 36);
            this._ZoomToSelectionButton.ToolTipText = "Zoom To Selection";
            this._ZoomToSelectionButton.Click += new System.EventHandler(this.MapToolBar_Button_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 44);
            this.toolStripSeparator1.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical270;
            // 
            // _SettingsToolStripButton
            // 
            this._SettingsToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._SettingsToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._SettingsToolStripButton.Margin = new System.Windows.Forms.Padding(4);
            this._SettingsToolStripButton.Name = "_SettingsToolStripButton";
            this._SettingsToolStripButton.Size = new System.Drawing.Size(36, 36);
            this._SettingsToolStripButton.ToolTipText = "Change Map Settings";
            this._SettingsToolStripButton.Click += new System.EventHandler(this._SettingsToolStripButton_Click);
            // 
            // _Viewer
            // 
            this._Viewer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._Viewer.BackColor = System.Drawing.SystemColors.Window;
            this._Viewer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._Viewer.Copyright = "LorlaRel Developer Kernel. 10.42.0.15400  (c)2000-2016 LorlaRel. ALL RIGHTS RESERVE" +
    "D.";
            draroVel_CSUnknownCoordinateSystem1.DescriptionEx = null;
            draroVel_CSUnknownCoordinateSystem1.ReversedCoordinates = false;
            this._Viewer.CS = draroVel_CSUnknownCoordinateSystem1;
            this._Viewer.Cursor = System.Windows.Forms.Cursors.Default;
            this._Viewer.CursorForDrag = System.Windows.Forms.Cursors.Default;
            this._Viewer.CursorForEdit = System.Windows.Forms.Cursors.Default;
            this._Viewer.CursorForSelect = System.Windows.Forms.Cursors.Default;
            this._Viewer.CursorForUserDefined = System.Windows.Forms.Cursors.Default;
            this._Viewer.CursorForZoom = System.Windows.Forms.Cursors.Default;
            this._Viewer.CursorForZoomEx = System.Windows.Forms.Cursors.Default;
            this._Viewer.Device = LorlaRel.RENNORIX.DRAROVEL_Device.GDI;
            this._Viewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this._Viewer.FullPaint = true;
            this._Viewer.IncrementalPaint = false;
            this._Viewer.Location = new System.Drawing.Point(3, 49);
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
            this._Viewer.Size = new System.Drawing.Size(472, 254);
            this._Viewer.TabIndex = 3;
            this._Viewer.TemporaryScaleInternal = 0D;
            this._MapTooltip.SetToolTip(this._Viewer, "Add or remove segments from the project plan.");
            this._Viewer.View3D = false;
            this._Viewer.ViewportOffset = new System.Drawing.Point(0, 0);
            this._Viewer.Visible = false;
            this._Viewer.Zoom = 0D;
            this._Viewer.ZoomEx = 0D;
            this._Viewer.MouseDown += new System.Windows.Forms.MouseEventHandler(this._Viewer_MouseDown);
            this._Viewer.MouseMove += new System.Windows.Forms.MouseEventHandler(this._Viewer_MouseMove);
            // 
            // _MapTooltip
            // 
            this._MapTooltip.AutoPopDelay = 10000;
            this._MapTooltip.InitialDelay = 500;
            this._MapTooltip.ReshowDelay = 100;
            // 
            // _SettingsClickContextMenu
            // 
            this._SettingsClickContextMenu.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SettingsClickContextMenu.ImageScalingSize = new System.Drawing.Size(32, 32);
            this._SettingsClickContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._LegendAsTypeToolStripMenuItem,
            this._ChangeMapBackgroundColorToolStripMenuItem,
            this._ResetDockWindowStateToolStripMenuItem});
            this._SettingsClickContextMenu.Name = "_SmartPropertyGrid_ContextMenu";
            this._SettingsClickContextMenu.Size = new System.Drawing.Size(323, 116);
            // 
            // _LegendAsTypeToolStripMenuItem
            // 
            this._LegendAsTypeToolStripMenuItem.Checked = true;
            this._LegendAsTypeToolStripMenuItem.CheckOnClick = true;
            this._LegendAsTypeToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this._LegendAsTypeToolStripMenuItem.Image = global::VELVATEC.Roadsoft.Road.Properties.Resources.check;
            this._LegendAsTypeToolStripMenuItem.Name = "_LegendAsTypeToolStripMenuItem";
            this._LegendAsTypeToolStripMenuItem.Padding = new System.Windows.Forms.Padding(0);
            this._LegendAsTypeToolStripMenuItem.Size = new System.Drawing.Size(322, 36);
            this._LegendAsTypeToolStripMenuItem.Text = "Set Legend as Activity Type";
            this._LegendAsTypeToolStripMenuItem.CheckedChanged += new System.EventHandler(this._LegendAsTypeToolStripMenuItem_CheckedChanged);
            this._LegendAsTypeToolStripMenuItem.Click += new System.EventHandler(this._LegendAsTypeToolStripMenuItem_Click);
            // 
            // _ChangeMapBackgroundColorToolStripMenuItem
            // 
            this._ChangeMapBackgroundColorToolStripMenuItem.Image = global::VELVATEC.Roadsoft.Road.Properties.Resources.map_refresh;
            this._ChangeMapBackgroundColorToolStripMenuItem.Name = "_ChangeMapBackgroundColorToolStripMenuItem";
            this._ChangeMapBackgroundColorToolStripMenuItem.Size = new System.Drawing.Size(322, 38);
            this._ChangeMapBackgroundColorToolStripMenuItem.Text = "Change Map Background Color...";
            this._ChangeMapBackgroundColorToolStripMenuItem.Click += new System.EventHandler(this._ChangeMapBackgroundColorButton_Click);
            // 
            // _ResetDockWindowStateToolStripMenuItem
            // 
            this._ResetDockWindowStateToolStripMenuItem.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.undo_green;
            this._ResetDockWindowStateToolStripMenuItem.Name = "_ResetDockWindowStateToolStripMenuItem";
            this._ResetDockWindowStateToolStripMenuItem.Size = new System.Drawing.Size(322, 38);
            this._ResetDockWindowStateToolStripMenuItem.Text = "Reset Dock Window State";
            this._ResetDockWindowStateToolStripMenuItem.Click += new System.EventHandler(this._ResetDockWindowStateToolStripMenuItem_Click);
            // 
            // _ApplyButton
            // 
            this._ApplyButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ApplyButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ApplyButton.ForeColor = System.Drawing.Color.RoyalBlue;
            this._ApplyButton.Location = new System.Drawing.Point(0, 0);
            this._ApplyButton.MinimumSize = new System.Drawing.Size(25, 25);
            this._ApplyButton.Name = "_ApplyButton";
            this._ApplyButton.Size = new System.Drawing.Size(478, 306);
            this._ApplyButton.TabIndex = 11;
            this._ApplyButton.Text = "Click to Load Map";
            this._ApplyButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ApplyButton.UseVisualStyleBackColor = true;
            this._ApplyButton.Click += new System.EventHandler(this._ApplyButton_Click);
            // 
            // ProjectMapDisplayForm
            // 
            this.AutoHidePortion = 0.9D;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(478, 306);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.Controls.Add(this._TableLayoutPanel);
            this.Controls.Add(this._ApplyButton);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.Name = "ProjectMapDisplayForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.TabText = "Map";
            this.Text = "Map";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProjectMapDisplayForm_FormClosing);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            this._MapToolStrip.ResumeLayout(false);
            this._MapToolStrip.PerformLayout();
            this._SettingsClickContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
