/*
 * Draws a collision diagram for one intersection and counts the crashes within a chosen radius by
 * leg, travel group and crash type, while a property grid holds the intersection, dates, radius
 * and block distances. LoadIntersection runs each refresh in a fixed order.
 * GetLegDirectionsAndSegments fills the per-leg arrays and the FWSegment list. PopulateCrashPoints
 * queries the crashes, sorts each into a CrashPoint bucket and adds up severity totals.
 * PopulateMap builds one hidden template of symbol blocks and copies it, rotated, onto every leg,
 * and PopulateSmartPropGrid then redraws the inputs with the new totals. Mouse clicks, zoom
 * changes, crash lists and printing later read the per-leg arrays, _CrashPoints and _LegShapes;
 * closing restores the crash filter and writes back a changed radius.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using DALRINOR.Common;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.PCL.Extensions;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.WinForms.Controls;

using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;

using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Roadsoft.Core.Reports;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.OM;
using VELVATEC.Roadsoft.Crash.OM;
using VELVATEC.Roadsoft.Shared.Properties;
using VELVATEC.Tatuk;
using Convert = System.Convert;
using VELVATEC.Tatuk.Converters;

using Utils = LorlaRel.RENNORIX.DRAROVEL_Utils;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Crash
{
    public partial class CollisionDiagramForm : RSLDCBaseForm
    {
        #region Private Members

        /// <summary>
        /// Set when the crash module has no data. The constructor then returns early and leaves
        /// _CrashModuleManager, the layers and the filter snapshot unset, although FormClosing and
        /// Shown read them. Callers can check NotLoaded before they show the form.
        /// </summary>
        private bool _NotLoaded;
        private CrashModuleManager _CrashModuleManager;
        /// <summary>
        /// Rows from the last crash query. Summarize All collapses its ID column to distinct crash
        /// IDs. The field is null until the first load reaches PopulateCrashPoints.
        /// </summary>
        private System.Data.DataTable _CrashDataTable;
        private CrashModuleSettings _UserSettings;
        /// <summary>
        /// Copies, made with Clone, of the module's filter criteria as they stood when the form
        /// opened, or as they stood when a different saved filter was picked. FormClosing restores
        /// them so that filter edits made here do not outlast the form.
        /// </summary>
        private BindingList<FilterCriteria> _OriginalFilterBuilderList;
        private short _OriginalFilterID;
        private string _OriginalCriteriaString;
        private string _QuickFilterCriteriaString;
        private CrashReportEngine _ReportEngine;
        /// <summary>
        /// Rebuilt by CreateReportDataTableAndOptions on each print. It holds one row per exported
        /// image, keyed by ID: -1 for the whole intersection and the leg index for each leg.
        /// </summary>
        private DataTable _ReportDataTable;

        //layers
        private ScratchMapLayer _NumberLabelLayer;
        /// <summary>
        /// Four scratch vector layers, built in the constructor and added to the viewer in Shown.
        /// _PolyLegLayer holds the grey road band and the road labels, _NumberLabelLayer the
        /// crash-count labels, _MapLayer the symbol squares and markers, and _TopLayer the dashed
        /// line, the triangles and the block labels.
        /// </summary>
        private ScratchMapLayer _PolyLegLayer;
        private ScratchMapLayer _TopLayer;
        private ScratchMapLayer _MapLayer;
        /// <summary>
        /// Rotated label copies. ResetImageLabelSize, ResetRoadLabelSize and ResetBlockLabelSize
        /// walk this list and pick shapes by layer or by tag.
        /// </summary>
        private List<DRAROVEL_Shape> _Labelshapes;
        /// <summary>
        /// Template shapes drawn once around the origin by PopulateMap and its helpers. CopyLeg
        /// rotates a copy of each one onto every leg, and PopulateMap then hides the templates
        /// themselves.
        /// </summary>
        private List<DRAROVEL_Shape> _Modelshapes;
        private List<DRAROVEL_Shape> _3Dshapes;
        /// <summary>
        /// Maps each crash type lookup value to its temp PNG path for the types the constructor
        /// writes. DrawBlock lays out symbols in the order this dictionary enumerates, and the
        /// report registers one key image per entry.
        /// </summary>
        private Dictionary<CrashTypeLookupValue, string> _ImageFiles;
        /// <summary>
        /// Maps a leg index to the rotated shapes CopyLeg kept for that leg: the top-layer polygons
        /// and the crash polygons and markers, but no labels. These lists give the leg extents for
        /// printing and zooming and the markers for resizing.
        /// </summary>
        private Dictionary<int, List<DRAROVEL_Shape>> _LegShapes;
        /// <summary>
        /// Per-leg values indexed 0 to _TotalLegs-1. GetLegDirectionsAndSegments allocates each
        /// with 8 slots and CoreUtils fills them; slots past _TotalLegs keep their defaults.
        /// </summary>
        private decimal[] _Milepoints;
        private decimal[] _BMPs;
        private decimal[] _EMPs;
        private int[] _PRNos;
        private int[] _ControlSections;
        private int[] _FWSegmentIDs;
        private IntLegDirection[] _CardinalDirections;
        private int[] _Degrees;
        private string[] _LegNames;
        private int[] _NumberOfPDOs;
        private int[] _NumberOfInjuries;
        private int[] _NumberOfFatals;
        private int[] _NumberOfCrashes;
        /// <summary>
        /// Totals for crashes whose group stayed Undefined. AddtoCrashTotals feeds them, and both
        /// the grid and the whole-intersection report row add them to the per-leg sums.
        /// </summary>
        private int _NumberOfPDOsUnknownLeg;
        private int _NumberOfInjuriesUnknownLeg;
        private int _NumberOfFatalsUnknownLeg;
        private int _NumberOfCrashesUnknownLeg;
        /// <summary>
        /// One entry per distinct combination of group, cardinal direction, leg and crash type,
        /// holding the crash IDs. All Undefined crashes share one entry, whatever their leg or
        /// type.
        /// </summary>
        private List<CrashPoint> _CrashPoints;
        /// <summary>
        /// Road segments found inside each leg's search window, each tagged with its leg index.
        /// PopulateCrashPoints finds a crash's leg by matching the crash's segment ID.
        /// </summary>
        private List<FWSegment> _FWSegments;
        /// <summary>
        /// Number of legs found. It lies between 2 and 8 once GetLegDirectionsAndSegments has
        /// accepted the intersection.
        /// </summary>
        private int _TotalLegs;
        /// <summary>
        /// Crashes left in the Undefined group by the last PopulateCrashPoints. The Unknown button
        /// shows this number, and its handler does nothing while it is zero.
        /// </summary>
        private int _CountofUnknown;

        //variables
        private decimal _Radius;
        /// <summary>
        /// Radius when the form opened. FormClosing writes _Radius back into the settings only if
        /// the two differ.
        /// </summary>
        private decimal _OriginalRadius;
        /// <summary>
        /// Whole-number copy of the radius, used as the upper bound of the buffer and block
        /// validators. The validators pick up a new value only when the grid is next rebuilt.
        /// </summary>
        private int _RadiusAsInt;
        private string _PointID;
        private PR _PR;
        private decimal _PRMilepoint;
        private string _IntersectionName;
        private int _CS;
        /// <summary>
        /// Template units: each symbol cell is 60 square and blocks are 20 apart. A three-row block
        /// plus its gap therefore takes 3*60+20 = 200.
        /// </summary>
        private int _SymbolSize = 60;
        private int _SeparatorSize = 20;
        /// <summary>
        /// Left edge and base height of the template. PopulateMap overwrites _XStart for each
        /// diagram type, and ResetYStart recomputes _YStart from the leg angles at the start of
        /// every build.
        /// </summary>
        private int _XStart = -310;
        private int _YStart = 240;
        private DiagramType _DiagramType;
        private const short IntBuffer_default = 50;
        /// <summary>
        /// Block lengths in feet, applied when the saved settings hold zero for all of the first
        /// three blocks: 40+40+40+38 = 158 ft in total.
        /// </summary>
        private const short Block1_default = 40;
        private const short Block2_default = 40;
        private const short Block3_default = 40;
        private const short Block4_default = 38;
        /// <summary>
        /// Grid labels that also serve as the property tags matched by the switch in
        /// _SmartPropertyGrid_PropertyChanged. Editing one of these texts changes both the label
        /// and the tag.
        /// </summary>
        private const string FIRST = "1st Block";
        private const string SECOND = "+ 2nd Block";
        private const string THIRD = "+ 3rd Block";
        private const string FOURTH = "+ Farthest Block";

        #endregion
        
        #region check properties

        private string PointID
        {
            get
            {
                return _PointID;
            }
            set
            {
                // Only an actual change of ID re-queries the intersection name and retitles the
                // window through SetIntersectionName.
                if (_PointID != value)
                {
                    _PointID = value;
                    SetIntersectionName();
                }
            }
        }

        /// <summary>
        /// The grid binds to this property by the name "UserIntRadius" as its Radius (ft.) entry,
        /// so renaming it breaks that binding. A value picked there goes straight into _Radius,
        /// which the crash query and the leg search then use.
        /// </summary>
        public decimal UserIntRadius
        {
            get
            {
                return _Radius;
            }
            set
            {
                if (_Radius != value)
                {
                    _Radius = value;
                }
            }
        }

        #endregion

        #region Properties

        public bool NotLoaded
        {
            get { return _NotLoaded; }
        }

        

        /// <summary>
        /// Distinct radius values from dbo.CRASH_GetRadiusValues. They are the only choices in the
        /// Radius list and are reloaded on every grid rebuild.
        /// </summary>
        private List<decimal> _IntersectionRadiusList;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CollisionDiagramForm"/> class.
        /// </summary>
        /// <param name="crashModuleManager">The crash module.</param>
        /// <param name="settings">The settings.</param>
        /// <param name="pointID">The point ID.</param>
        internal CollisionDiagramForm(CrashModuleManager crashModuleManager, CrashModuleSettings settings,
            string pointID)
        {
            // The designer controls must exist before the images and grid style below are assigned
            // to them.
            InitializeComponent();

            _CancelButton.Image = Resources.cancel;
            _SummarizeAllButton.Image = Properties.Resources.datagrid;
            _ReportButton.Image = Properties.Resources.EditTableHS;
            _AdvancedFilterButton.Image = Properties.Resources.application_form_add;
            _ApplyButton.Image = Resources.accept;
            _SelectButton.Image = Resources.cursor;
            _PanButton.Image = Resources.pan_big;
            _ZoomButton.Image = Resources.zoom_fit_big;
            _ZoomOutButton.Image = Resources.zoom_out_big;
            _ZoomToFullExtentButton.Image = Resources.Zoom_to_Full_Extent_Big;
            _SymbolKeyButton.Image = Properties.Resources.key;
            _ToggleFixedAndSummaryButton.Image = Properties.Resources.refresh;
            _UnknownButton.Image = Properties.Resources.unknown;
            ZoomToLegMenuButton.Image = Resources.zoom_fit_big;
            toolStripButton1.Image = Resources.image;

            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
            
            // Without data the form only records _NotLoaded and returns. Layers, settings and the
            // filter snapshot are all skipped.
            if ( ! crashModuleManager.HasData)
            {
                MessageBox.Show(crashModuleManager.NoDataMessage, "No Data for Reporting",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                _NotLoaded = true;
                return;
            }

            //general variables
            _CrashModuleManager = crashModuleManager;
            // The module's report engine is cast to CrashReportEngine; an engine of any other type
            // throws InvalidCastException here.
            _ReportEngine = (CrashReportEngine)crashModuleManager.ReportEngine;
            _UserSettings = settings;
            // The radius is kept in three forms: _Radius is the live value, _OriginalRadius the
            // baseline for FormClosing, and _RadiusAsInt the validator bound. The cast truncates,
            // so 250.5 ft becomes 250.
            _Radius = _UserSettings.RadiusInFeet;
            _OriginalRadius = _Radius;
            _RadiusAsInt = (int)_UserSettings.RadiusInFeet;
            // Assigning through the property runs SetIntersectionName, which queries the
            // intersection name and sets the window title.
            PointID = pointID;
            // The saved CDSummaryDiagram flag chooses the four-block summary layout instead of the
            // single fixed incoming block.
            _DiagramType = DiagramType.IncomingFixed;
            if (_UserSettings.CDSummaryDiagram)
                _DiagramType = DiagramType.IncomingSummary;

            //set up the viewer
            _Viewer.SelectionPattern = null;
            _Viewer.SelectionColor = Color.Yellow; 
            _Viewer.SelectionWidth = -5; 
            _Viewer.SelectionTransparency = 50; 
            _Viewer.AutoCenter = true; 
            _Viewer.SelectionOutlineOnly = true;
            _Viewer.SelectionWidth = -2;
            _Viewer.SelectionTransparency = 50;
            _Viewer.Mode = DRAROVEL_ViewerMode.Select;

            // The quick-filter text starts as {None}. BuildWhereClause replaces it with the date
            // range on each load.
            _QuickFilterCriteriaString = "\r\n{None}";
            _CriteriaTextBox.Text = "Filter:\r\n" + _QuickFilterCriteriaString + "\r\n\r\n\r\nAdvanced Filter:\r\n\r\n" +
                                    _CrashModuleManager.FilterBuilder.CriteriaString;
            // Each criterion is copied with Clone so that later edits in the filter builder do not
            // reach this snapshot.
            _OriginalFilterBuilderList = new BindingList<FilterCriteria>();
            foreach (FilterCriteria criteria in _CrashModuleManager.FilterBuilder.CriteriaList)
            {
                _OriginalFilterBuilderList.Add(criteria.Clone());
            }
            _OriginalFilterID = _CrashModuleManager.FilterBuilder.ID;
            _OriginalCriteriaString = _CrashModuleManager.FilterBuilder.CriteriaString;

            //temporary images
            int[] imagecrashTypes = { 12, 22, 26, 32, 36, 21, 39, 34, 23, 16, 33, 31, 19, 38, 11, 35, 18, 20, 14, 15, 13, 24, 25, 37 };
            // Each symbol is written to a shared temp folder as <type>.png, because both the
            // marker symbols and the report key images are loaded from file paths.
            string folder = Path.Combine(Path.GetTempPath(), "Roadsoft\\CollisionDiagram\\");
            if (!Directory.Exists(folder)) { Directory.CreateDirectory(folder); };
            _ImageFiles = new Dictionary<CrashTypeLookupValue, string>();

            foreach (int type in imagecrashTypes)
            {
                CrashTypeLookupValue color = Lookups.CrashType.GetByID(type);
                string fileName = Path.Combine(folder, type.ToSafeString() + ".png");
                // An existing file is reused and not rewritten, so a PNG left in the folder from
                // an earlier run stays as it is.
                if (!File.Exists(fileName))
                {
                    using (FileStream ms = File.Open(fileName, FileMode.OpenOrCreate))
                    {
                        Assembly.GetExecutingAssembly().GetManifestResourceStream(
                            "VELVATEC.Roadsoft.Crash.Resources." + type.ToSafeString() +
                            ".png").CopyTo(ms);
                    }
                }
                // The key is the lookup value for each type ID. If GetByID gave null, or the same
                // value for two IDs, Dictionary.Add would throw.
                _ImageFiles.Add(color, fileName);
            }

            //map layers
            _PolyLegLayer = new ScratchMapLayer();
            // Each layer is opened, given the viewer's coordinate system by EPSG code and has
            // cached painting turned off before any shapes are added.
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

            //events
            _SmartPropertyGrid.InPlaceCtrlVisible += _SmartPropertyGrid_InPlaceCtrlVisible;
            // These handlers are wired here rather than in the designer. They relabel the grid's
            // in-place buttons and open the intersection and route pickers.
            _SmartPropertyGrid.PropertyButtonClicked += _SmartPropertyGrid_PropertyButtonClicked;

            //check block values
            if (_UserSettings.CDBlock1 == 0 && _UserSettings.CDBlock2 == 0 && _UserSettings.CDBlock3 == 0)
            {
                // The defaults apply only when blocks 1, 2 and 3 are all zero. If any of them is
                // non-zero, every saved block is kept, block 4 included.
                _UserSettings.CDBlock1 = Block1_default;
                _UserSettings.CDBlock2 = Block2_default;
                _UserSettings.CDBlock3 = Block3_default;
                _UserSettings.CDBlock4 = Block4_default;
            }

            //if pr and intersection have been given, have diagram as appropriate
            _CS = 0;
            // PR 0 with an empty name, and CS 0, mean no intersection has been chosen. The grid
            // shows these values until a pick succeeds.
            _PR = new PR(0, "");
            _PRMilepoint = 0;
            if (!pointID.IsNullOrEmpty())
            {
                // For a given point ID, the first FW_Intersection row supplies the PR number, name
                // and milepoint. If there is no row, the PR stays 0.
                string sqlText = "SELECT * FROM FW_Intersection WHERE PtID=@PointID ";
                DataTable dtble = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sqlText, "@PointID", PointID);

                if (dtble.Rows.Count > 0)
                {
                    DataRow dr = dtble.Rows[0];
                    _PR = new PR((int)dr["PRNo"], (string)dr["Name"]);
                    _PRMilepoint = (decimal)dr["MP"];
                }
            }

            //populate map
            PopulateSmartPropGrid(_PR.PRNo, _PRMilepoint, _PR.Name, _CS);
            // _CardinalDirections is still null at this point, because no leg search has run yet,
            // so PopulateZoomMenu returns at once.
            PopulateZoomMenu();

            // A form taller than the working area shrinks to 90% of it; for example, a working
            // area 900 px high sets Height to 810.
            int screenHeight = Screen.GetWorkingArea(this).Height;
            if (Height > screenHeight)
            {
                Height = System.Convert.ToInt32(screenHeight*0.9);
            }
        }

        #endregion

        #region Event Handlers

        #region control events

        private void _AdvancedFilterButton_Click(object sender, EventArgs e)
        {
            // These out values describe the filter from before the builder ran. They become the
            // new restore point only when they name a saved filter other than the one already
            // remembered.
            short originalFilterID;
            BindingList<FilterCriteria> originalFilterBuilderList;
            string originalCriteriaString;
            try
            {
                originalFilterBuilderList = new BindingList<FilterCriteria>();
                // The filter builder edits the module's FilterBuilder directly. Any result other
                // than Cancel refreshes the criteria text and reloads the diagram with the new
                // filter.
                if (FilterBuilderForm.GetUnsavedFilterBuilder(_CrashModuleManager.ViewManager.CurrentView.MapLayers[DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType.Crash] as BuiltinMapLayer, this, out originalFilterID, out originalFilterBuilderList, out originalCriteriaString) != DialogResult.Cancel)
                {                    
                    _CriteriaTextBox.Text = "Filter:\r\n" + _QuickFilterCriteriaString + "\r\n\r\n\r\nAdvanced Filter:\r\n\r\n" + _CrashModuleManager.FilterBuilder.CriteriaString;
                    LoadIntersection();
                }

                if (originalFilterID > 0 && originalFilterID != _OriginalFilterID)
                {
                    _OriginalFilterID = originalFilterID;
                    _OriginalFilterBuilderList = originalFilterBuilderList;
                    _OriginalCriteriaString = originalCriteriaString;
                }

            }
            catch (Exception err)
            {
                CommonUtils.DisplayException(err, this);
            }
        }

        private void _ApplyButton_Click(object sender, EventArgs e)
        {            
            // The reload uses the current grid values; BuildWhereClause reads the dates from the
            // grid during it.
            LoadIntersection();
        }

        /// <summary>
        /// Handles the Click event for the _CancelButton control. Closes the form.
        /// </summary>
        private void _CancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void CollisionDiagramForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Filter changes made from this form are undone by restoring the snapshot taken at
            // open, or the one taken after a different saved filter was picked.
            if (_CrashModuleManager.FilterBuilder.CriteriaString != _OriginalCriteriaString)
            {
                _CrashModuleManager.FilterBuilder.ReplaceCriteriaList(_OriginalFilterBuilderList);
            }

            // A changed radius is written into the settings object. LoadIntersection saved the
            // other settings on each load.
            if (_OriginalRadius != _Radius)
            {
                _UserSettings.RadiusInFeet = _Radius;
            }
        }

        private void CollisionDiagramForm_Shown(object sender, EventArgs e)
        {
            // Layers are added only while the viewer is empty, so showing the form again does not
            // add them twice. They go in this order: road band, counts, symbols, top.
            if (_Viewer.IsEmpty)
            {
                //add map layers
                _PolyLegLayer.AddLayerToViewer(_Viewer);

                _NumberLabelLayer.AddLayerToViewer(_Viewer);

                _MapLayer.AddLayerToViewer(_Viewer);

                _TopLayer.AddLayerToViewer(_Viewer);
            }
            
            // Showing the form forces Select mode and syncs the toolbar's checked states to it.
            _Viewer.FullExtent();
            _Viewer.Mode = DRAROVEL_ViewerMode.Select;
            SetMapModeToolbarButtons();

            // A point ID given to the constructor is loaded here rather than in the constructor,
            // because the layers must already be in the viewer.
            if (!PointID.IsNullOrEmpty())
            {
                LoadIntersection();
            }

            CenterToScreen();
        }

        #endregion

        #region Map
        //basic map functions
        private void MapToolBar_Button_Click(object sender, EventArgs e)
        {
            try
            {
                // One handler serves all the map buttons. Mode buttons change the viewer mode and
                // resync the three checked states; the zoom and toggle buttons act at once and
                // leave the mode unchanged.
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
                else if (sender == _ZoomOutButton)
                {
                    ZoomOut();
                }
                else if (sender == _ZoomToFullExtentButton)
                {
                    ZoomtoFullExtent();
                }
                else if (sender == _ToggleFixedAndSummaryButton)
                {
                    ToogleFixedAndSummaryDiagrams();
                }
                else
                {
                    // The exception is caught below and shown through DisplayException, so it does
                    // not escape the handler.
                    throw new NotImplementedException("Unknown map-mode button has been pressed.");
                }

            }
            catch (Exception err)
            {
                CommonUtils.DisplayException(err, this);
            }
        }


        private void _PrintCurrentViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Label fonts shrink before the image export and are restored after it. The
                // printed image gets the print sizes while the screen keeps the display sizes.
                SetFontSizeForPrinting();

                _ReportEngine.Options = CreateReportDataTableAndOptions();

                string folder = Path.Combine(Path.GetTempPath(), "Roadsoft\\CollisionDiagram\\");
                string file = Path.Combine(folder, "full.png");

                // Only what is on screen is printed: the visible extent becomes a single row with
                // ID -1, which carries the whole-intersection totals.
                DRAROVEL_Extent extent = _Viewer.VisibleExtent;

                // full.png is overwritten on each print; Print All Legs writes to the same name.
                AddImageAndDataRowToDataTable(file, extent, -1);

                ResetFontSizeForDisplay();
                _Viewer.Update();

                // CreateReportDataTableAndOptions made a new table, so it does not belong to any
                // other DataSet when it is added to this fresh one.
                DataSet dSet = new DataSet();
                dSet.Tables.Add(_ReportDataTable);
                _ReportEngine.SetReportData(dSet);
                SetReportEngineFields();
                using (ReportEngineReportViewerForm frm = new ReportEngineReportViewerForm(_ReportEngine, _CrashModuleManager.FilterBuilder))
                    frm.ShowDialog(this);
            }
            catch (Exception err)
            {
                CommonUtils.DisplayException(err, this);
            }

        }


        private void _PrintAllLegsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Builds one full-intersection row followed by one row per leg, each with its own
                // exported image.
                SetFontSizeForPrinting();

                _ReportEngine.Options = CreateReportDataTableAndOptions();

                string folder = Path.Combine(Path.GetTempPath(), "Roadsoft\\CollisionDiagram\\");
                string file = Path.Combine(folder, "full.png");

                // The full image covers every shape on the road-band layer, hidden templates
                // included, found by querying with the layer's own extent.
                List<DRAROVEL_Shape> shapes = _PolyLegLayer.GetShapes(_PolyLegLayer.Extent);
                DRAROVEL_Extent extent = GetLegExtent(shapes);
                AddImageAndDataRowToDataTable(file, extent, -1);

                // Each leg's image is saved as Leg<index>.png, and its row uses the leg index as
                // ID, so the row reads that leg's per-leg arrays.
                foreach (KeyValuePair<int, List<DRAROVEL_Shape>> detail in _LegShapes)
                {
                    file = Path.Combine(folder, "Leg" + detail.Key.ToString() + ".png");
                    shapes = _LegShapes[detail.Key];
                    extent = GetLegExtent(shapes);

                    AddImageAndDataRowToDataTable(file, extent, detail.Key);
                }

                ResetFontSizeForDisplay();
                _Viewer.Update();

                DataSet dSet = new DataSet();
                dSet.Tables.Add(_ReportDataTable);
                _ReportEngine.SetReportData(dSet);
                SetReportEngineFields();
                using (ReportEngineReportViewerForm frm = new ReportEngineReportViewerForm(_ReportEngine, _CrashModuleManager.FilterBuilder))
                    frm.ShowDialog(this);
            }
            catch (Exception err)
            {
                CommonUtils.DisplayException(err, this);
            }
        }


        private void _ReportButton_Click(object sender, EventArgs e)
        {
            // The button only opens the print menu at the mouse position; the two menu items do
            // the printing.
            _PrintDiagramContextMenuStrip.Show(Cursor.Position);
        }

        /// <summary>
        /// Handles the PropertyButtonClicked of the _SmartPropertyGrid control. Calls the select intersection form.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="VisualHint.SmartPropertyGrid.PropertyButtonClickedEventArgs"/> instance containing the event data.</param>
        private void _SmartPropertyGrid_PropertyButtonClicked(object sender,
                                                              VisualHint.SmartPropertyGrid.PropertyButtonClickedEventArgs e)
        {
            try
            {
                // The current PR and CS are read first, so a branch that does not pick a new value
                // keeps the grid's values. A value that fails to parse stays 0.
                int pr = 0;
                int cs = 0;
                decimal mp = 0;
                string name = "";
                int.TryParse(_SmartPropertyGrid.FindProperty((int)PropertyIDs.PR).Property.Value.ToString(), out pr);
                int.TryParse(_SmartPropertyGrid.FindProperty((int)PropertyIDs.CS).Property.Value.ToString(), out cs);

                // The clicked property's tag chooses the lookup. Intersection and CSIntersection
                // search by the typed PR or CS; PR and CS open pickers. Every early return leaves
                // _PR, _PRMilepoint and _CS unchanged.
                if (e.PropertyEnum.Property.Tag.ToString() == "Intersection")
                {
                    int.TryParse(_SmartPropertyGrid.FindProperty((int)PropertyIDs.PR).Property.Value.DisplayString,
                                 out pr);

                    if (!GetIntersection(pr, out mp, out name))
                        return;

                }
                else if (e.PropertyEnum.Property.Tag.ToString() == "PR")
                {
                    // The picker returns, in order, the PR, milepoint, name and point ID. A null
                    // result, a PR of 0 or a milepoint that does not parse ends the handler.
                    object[] result = SelectPrIntersectionForm.GetPrIntersection();
                    if (result == null)
                        return;
                    // The (int) cast uses PR's explicit conversion to its number.
                    pr = (int)(result[0] as PR);
                    if (pr == 0)
                        return;

                    if (!decimal.TryParse(result[1].ToSafeString(), out mp))
                        return;

                    name = result[2].ToSafeString();
                    PointID = result[3].ToSafeString();
                }
                else if (e.PropertyEnum.Property.Tag.ToString() == "CSIntersection")
                {
                    int.TryParse(_SmartPropertyGrid.FindProperty((int)PropertyIDs.CS).Property.Value.DisplayString,
                                 out cs);

                    if (!GetCSIntersection(cs, out mp, out name, out pr))
                        return;
                }
                else if (e.PropertyEnum.Property.Tag.ToString() == "CS")
                {
                    // The CS picker returns 0 when nothing is chosen. Otherwise the intersection
                    // picker for that control section supplies the PR, milepoint, name and point
                    // ID, and a negative milepoint counts as no pick.
                    cs = SelectControlSectionForm.GetControlSection();
                    if (cs == 0)
                        return;

                    SelectPrIntersectionForm.IntersectionSelection result = SelectPrIntersectionForm.GetCSIntersection(cs);
                    if (result == null)
                        return;
                    pr = result.RoadPath.PRNo;
                    if (pr == 0)
                        return;

                    mp = result.MP;
                    if (mp < 0)
                        return;

                    name = result.IntersectionName;
                    PointID = result.PointID;
                }
                else
                {
                    throw new InvalidEnumArgumentException("Tag: " + e.PropertyEnum.Property.Tag.ToSafeString() +
                                                           " is invalid.");
                }

                // All four values change together and the diagram reloads. Whichever branch ran
                // has already set PointID, so the crash query uses the newly chosen intersection.
                _PR = (PR)pr;
                _PR.Name = name;
                _PRMilepoint = mp;
                _CS = cs;

                LoadIntersection();
            }
            catch (Exception err)
            {
                CommonUtils.DisplayException(err, this);
            }
        }

        private void _SmartPropertyGrid_PropertyChanged(object sender, VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
        {
            try
            {
                // Untagged properties, such as the dates, write straight into their bound settings
                // and take effect on the next reload.
                if (e.PropertyEnum.Property.Tag == null)
                {
                    return;
                }
                switch (e.PropertyEnum.Property.Tag.ToString())
                {
                    case "PR":
                        {
                            int pr = 0;
                            decimal mp = 0;
                            string name = "";

                            int.TryParse(_SmartPropertyGrid.FindProperty((int)PropertyIDs.PR).Property.Value.DisplayString,
                                         out pr);
                            // A failed lookup keeps the previous intersection, and the reload
                            // below still runs with it.
                            if (GetIntersection(pr, out mp, out name))
                            {
                                _PR = (PR)pr;
                                _PR.Name = name;
                                _PRMilepoint = mp;
                                _CS = 0;
                            }
                        }
                        LoadIntersection();
                        break;
                    case "Radius":
                        // Only the integer bound changes here. Validators built with the old bound
                        // stay until the next LoadIntersection rebuilds the grid.
                        _RadiusAsInt = (int)_Radius;
                        break;
                    case "CS":
                        {
                            int cs = 0;
                            decimal mp = 0;
                            string name = "";

                            // A CS lookup also yields the PR, and the CS is kept so that the grid
                            // shows it after the reload.
                            int.TryParse(_SmartPropertyGrid.FindProperty((int)PropertyIDs.CS).Property.Value.DisplayString,
                                         out cs);

                            int pr;
                            if (GetCSIntersection(cs, out mp, out name, out pr))
                            {
                                _PR = (PR)pr;
                                _PR.Name = name;
                                _PRMilepoint = mp;
                                _CS = cs;
                            }
                        }
                        LoadIntersection();
                        break;
                    // Changing any of the first three blocks recomputes the farthest block as
                    // whatever remains of the radius.
                    case FIRST:
                    case SECOND:
                    case THIRD:                        
                        CalculateBlock4();
                        break;
                }
            }
            catch (Exception err)
            {
                CommonUtils.DisplayException(err, this);
            }
        }

        /// <summary>
        /// Handles the InPlaceCtrlVisible of the _SmartPropertyGrid control. Changes text in find button to relevant description.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="VisualHint.SmartPropertyGrid.InPlaceCtrlVisibleEventArgs"/> instance containing the event data.</param>
        private void _SmartPropertyGrid_InPlaceCtrlVisible(object sender, VisualHint.SmartPropertyGrid.InPlaceCtrlVisibleEventArgs e)
        {
            try
            {
                // Only in-place buttons are relabelled; the property tag decides between Find PR,
                // Find CS and Find Intersection.
                if (e.InPlaceCtrl is VisualHint.SmartPropertyGrid.PropInPlaceButton)
                {
                    switch (e.PropertyEnum.Property.Tag.ToString())
                    {
                        case "Intersection":
                            (e.InPlaceCtrl as VisualHint.SmartPropertyGrid.PropInPlaceButton).ButtonText = "Find Intersection";
                            break;
                        case "PR":
                            (e.InPlaceCtrl as VisualHint.SmartPropertyGrid.PropInPlaceButton).ButtonText = "Find PR";
                            break;
                        case "CSIntersection":
                            (e.InPlaceCtrl as VisualHint.SmartPropertyGrid.PropInPlaceButton).ButtonText = "Find Intersection";
                            break;
                        case "CS":
                            (e.InPlaceCtrl as VisualHint.SmartPropertyGrid.PropInPlaceButton).ButtonText = "Find CS";
                            break;
                    }
                }
            }
            catch (Exception err)
            {
                CommonUtils.DisplayException(err, this);
            }
        }

        private void _SummarizeAllButton_Click(object sender, EventArgs e)
        {
            // Does nothing before the first successful load or when the query found no crashes.
            if (_CrashDataTable == null || _CrashDataTable.Rows.Count == 0) 
                return;

            try
            {
                // The primary key on ID lets Rows.Contains skip IDs already added, so each crash
                // is listed once.
                DataTable crashdata = new DataTable();
                crashdata.Columns.Add("ID", typeof(int));
                crashdata.PrimaryKey = new[] { crashdata.Columns["ID"] };
                foreach (DataRow dr in _CrashDataTable.Rows)
                {
                    int id = (int)dr["ID"];
                    if (!crashdata.Rows.Contains(id))
                        crashdata.Rows.Add(id);
                }

                ViewCrashes(crashdata, _IntersectionName + " Crash Summary");
            }
            catch (Exception err)
            {
                CommonUtils.DisplayException(err, this);
            }
           
        }


        /// <summary>
        /// Handles the Click event of the _SymbolKeyButton control. Opens a new dialog form with a legend for all symbols.
        /// </summary>
        private void _SymbolKeyButton_Click(object sender, EventArgs e)
        {
            CreateSymbolKey();
        }

        /// <summary>
        /// Handles the Click event of the _UnknownButton control. Shows the crashes that could not be assigned to a group.
        /// </summary>
        private void _UnknownButton_Click(object sender, EventArgs e)
        {

            // All Undefined crashes sit in one CrashPoint, and this handler lists that entry's
            // IDs. A count of zero means no such entry exists.
            if (_CountofUnknown == 0)
                return;

            try
            {
                bool found = false;
                CrashPoint crashpoints = null;
                // The loop keeps the last Undefined entry; PopulateCrashPoints creates at most
                // one.
                foreach (CrashPoint point in _CrashPoints)
                {
                    if (point.CrashGroup == CrashGroup.Undefined)
                    {
                        found = true;
                        crashpoints = point;
                    }
                }

                if (!found || crashpoints == null) 
                    return;

                DataTable crashdata = new DataTable();
                crashdata.Columns.Add("ID", typeof(int));
                crashdata.PrimaryKey = new[] { crashdata.Columns["ID"] };
                foreach (int id in crashpoints.CrashIds)
                {
                    if (!crashdata.Rows.Contains(id))
                        crashdata.Rows.Add(id);
                }

                ViewCrashes(crashdata, "Unknown Location: " + _IntersectionName);

            }
            catch (Exception err)
            {
                CommonUtils.DisplayException(err, this);
            }

        }

        private void _Viewer_MouseDown(object sender, MouseEventArgs e)
        {
            // Crash lists open only on a left click in Select mode, so clicks made while panning
            // or zooming pass through.
            if (_Viewer.Mode != DRAROVEL_ViewerMode.Select) 
                return;

            if (e.Button != MouseButtons.Left) 
                return;

            try
            {
                DRAROVEL_Point point = _Viewer.ScreenToMap(Utils.Point(e.X, e.Y));
                // The search tolerance is 5 divided by the zoom, so it shrinks as the user zooms
                // in: zoom 0.5 gives 10, zoom 2 gives 2.5.
                double dist = 5.0 / _Viewer.Zoom;
                double closetst = 0.0;
                int ptNum = -1;

                DRAROVEL_Point nearestPt = new DRAROVEL_Point(double.NaN, double.NaN);

                // Only _MapLayer is searched, so a hit must be one of the symbol squares or
                // markers.
                DRAROVEL_Shape shp = ((DRAROVEL_LayerVector)_MapLayer.DRAROVELLayer).LocateEx(point, dist, -1, ref closetst, ref ptNum, ref nearestPt);
                if (shp == null) 
                    return;

                // CopyLeg wrote these four fields onto every symbol copy; together they lead back
                // to the matching entry in _CrashPoints.
                int shpType = Convert.ToInt32(shp.GetField("CrashType"));
                int crashGroup = Convert.ToInt32(shp.GetField("CrashGroup"));
                int legIndex = Convert.ToInt32(shp.GetField("LegIndex"));
                IntLegDirection cd = (IntLegDirection)Convert.ToInt32(shp.GetField("Cardinal"));

                bool found = false;
                CrashPoint crashpoints = null;
                // An entry must match all four keys. A symbol with no entry finds nothing, and the
                // handler returns.
                foreach (CrashPoint detail in _CrashPoints)
                {
                    if (detail.CardinalDirection != cd) 
                        continue;

                    if (detail.LegIndex != legIndex) 
                        continue;

                    if (detail.CrashType.ID != shpType) 
                        continue;

                    if ((int)detail.CrashGroup != crashGroup) 
                        continue;

                    found = true;
                    crashpoints = detail;
                }

                if (!found || crashpoints == null) 
                    return;

                DataTable crashdata = new DataTable();
                crashdata.Columns.Add("ID", typeof(int));
                crashdata.PrimaryKey = new[] { crashdata.Columns["ID"] };
                foreach (int id in crashpoints.CrashIds)
                {
                    if (!crashdata.Rows.Contains(id))
                        crashdata.Rows.Add(id);
                }

                // The caption joins the segment name, the group's description and the crash type's
                // description with " : ".
                ViewCrashes(crashdata, crashpoints.FWSegName + " : " + SharedUtils.GetDescription(crashpoints.CrashGroup) + " : " + crashpoints.CrashType.Description);

                _Viewer.Update();
            }
            catch (Exception err)
            {
                CommonUtils.DisplayException(err, this);
            }
        }

        //use this to resize the shapes when the map is zoomed
        private void _Viewer_ZoomChange(object sender, EventArgs e)
        {
            // Marker sizes are tied to the zoom, so every zoom change recomputes them for each
            // leg's symbols.
            ResetImageSize();
        }

        private void _ZoomToLeg(object sender, EventArgs e)
        {
            // Each menu item carries its leg direction in Tag; None stands for the whole
            // intersection.
            var leg = (IntLegDirection)((ClonableToolStripMenuItem)sender).Tag;
            if (leg == IntLegDirection.None)
            {
                _Viewer.VisibleExtent = _Viewer.Extent;
                return;
            }
            // IndexOf gives the first leg with this direction, and the view zooms to that leg's
            // shapes.
            int legIndex = _CardinalDirections.ToList().IndexOf(leg);

            List<DRAROVEL_Shape> shapes = _LegShapes[legIndex];
            DRAROVEL_Extent extent = GetLegExtent(shapes);
            _Viewer.VisibleExtent = extent;
        }

        #endregion

        #endregion

        #region Event Handler Helpers

        private void PopulateZoomMenu()
        {
            // Nothing is built until a leg search has filled _CardinalDirections.
            if (_CardinalDirections == null)
                return;

            ZoomToLegMenuButton.DropDownItems.Clear();
            ZoomToLegMenuButton.DropDownItems.Add(CreateZoomToLegMenuItem(IntLegDirection.None));
            // Directions equal to None are skipped, so only real legs get a menu item.
            var legs = _CardinalDirections.Where(dir => dir != IntLegDirection.None);
            foreach (var leg in legs)
            {
                ZoomToLegMenuButton.DropDownItems.Add(CreateZoomToLegMenuItem(leg));
            }
        }

        private ClonableToolStripMenuItem CreateZoomToLegMenuItem(IntLegDirection leg)
        {
            // The item's Tag holds the leg, and _ZoomToLeg reads it; a leg direction of NE, for
            // example, gives the text "Zoom to NE Leg".
            var mnu = new ClonableToolStripMenuItem {Tag = leg};
            mnu.Text = (leg == IntLegDirection.None) ? "Zoom to Full Intersection" : "Zoom to " + leg + " Leg";
            mnu.Click += _ZoomToLeg;
            return mnu;
        }

        /// <summary>
        /// Exports the map image of the extent and adds it with the crash totals as a row to the report data table.
        /// </summary>
        /// <param name="file">The file.</param>
        /// <param name="extent">The extent.</param>
        /// <param name="id">The id.</param>
        private void AddImageAndDataRowToDataTable(string file, DRAROVEL_Extent extent, int id)
        {
            // The viewer renders the extent to the file first. The whole file is then read back
            // into a byte array for the row.
            _Viewer.ExportToImage(file, extent);
            FileStream ms = new FileStream(file, FileMode.Open);
            BinaryReader br = new BinaryReader(ms);
            Byte[] imageBytes = new Byte[ms.Length+1];
            imageBytes = br.ReadBytes(Convert.ToInt32(ms.Length));

            DataRow dataRow = _ReportDataTable.NewRow();

            string rdname = _IntersectionName;
            string rddir = "";
            string mp = "";
            string cs = "";

            string pdo = "PDO: ";
            string injury = "Injury: ";
            string fatal = "Fatal: ";
            string total = "Total: ";

            // An id above -1 is a leg index and reads that leg's arrays. An id of -1 adds up every
            // leg plus the Undefined counts.
            if (id > -1)
            {
                rdname = _LegNames[id];
                rddir = "Cardinal Direction: " + _CardinalDirections[id];
                cs = "Control Section: " + _ControlSections[id];
                mp = "Milepoint: " + _Milepoints[id];
                pdo += _NumberOfPDOs[id];
                injury += _NumberOfInjuries[id];
                fatal += _NumberOfFatals[id];
                total += _NumberOfCrashes[id];
            }
            else
            {
                // For example, legs with 3 and 5 crashes plus 2 unknown give "Total: 10".
                int c = _NumberOfCrashesUnknownLeg;
                int p = _NumberOfPDOsUnknownLeg;
                int i = _NumberOfInjuriesUnknownLeg;
                int f = _NumberOfFatalsUnknownLeg;

                for (int k = 0; k < _TotalLegs; k++)
                {
                    c += _NumberOfCrashes[k];
                    p += _NumberOfPDOs[k];
                    i += _NumberOfInjuries[k];
                    f += _NumberOfFatals[k];
                }

                pdo += p;
                injury += i;
                fatal += f;
                total += c;
            }

            // ID is the primary key, so each leg index, and -1, can appear only once per report
            // table.
            dataRow["ID"] = id;
            dataRow["LegImage"] = imageBytes;
            dataRow["RdName"] = rdname;
            dataRow["RdDir"] = rddir;
            dataRow["MP"] = mp;
            dataRow["PDO"] = pdo;
            dataRow["Injury"] = injury;
            dataRow["Fatal"] = fatal;
            dataRow["Total"] = total;
            dataRow["CtrlSec"] = cs;
            
            _ReportDataTable.Rows.Add(dataRow);

            br.Close();
            ms.Close();
        }

        private void AddtoCrashTotals(Severity severity, int legIndex)
        {
            // A leg index of -1 counts toward the unknown-leg totals; any other index must fall
            // within the 8-slot arrays.
            if (legIndex > -1)
            {
                switch (severity)
                {
                    // A Severity of 0 matches no category here and is counted only in the crash
                    // total.
                    case 0: { break; }
                    case Severity.Fatal:
                        {
                            _NumberOfFatals[legIndex] = _NumberOfFatals[legIndex] + 1;
                            break;
                        }
                    case Severity.PersonalInj:
                        {
                            _NumberOfInjuries[legIndex] = _NumberOfInjuries[legIndex] + 1;
                            break;
                        }
                    case Severity.PropDamageOnly:
                        {
                            _NumberOfPDOs[legIndex] = _NumberOfPDOs[legIndex] + 1;
                            break;
                        }
                    // Uncoded crashes are counted together with PDOs.
                    case Severity.Uncoded:
                        {
                            _NumberOfPDOs[legIndex] = _NumberOfPDOs[legIndex] + 1;
                            break;
                        }
                }

                // Each call adds one to the total whatever the severity, so a total can exceed PDO
                // plus injury plus fatal.
                _NumberOfCrashes[legIndex] = _NumberOfCrashes[legIndex] + 1;
            }
            else
            {
                switch (severity)
                {
                    case 0: { break; }
                    case Severity.Fatal:
                        {
                            _NumberOfFatalsUnknownLeg = _NumberOfFatalsUnknownLeg + 1;
                            break;
                        }
                    case Severity.PersonalInj:
                        {
                            _NumberOfInjuriesUnknownLeg = _NumberOfInjuriesUnknownLeg + 1;
                            break;
                        }
                    case Severity.PropDamageOnly:
                        {
                            _NumberOfPDOsUnknownLeg = _NumberOfPDOsUnknownLeg + 1;
                            break;
                        }
                    case Severity.Uncoded:
                        {
                            _NumberOfPDOsUnknownLeg = _NumberOfPDOsUnknownLeg + 1;
                            break;
                        }
                }

                _NumberOfCrashesUnknownLeg = _NumberOfCrashesUnknownLeg + 1;
            }
        }

        private void AddBlockLabels()
        {
            // Block lengths become running distances: 40, 40, 40, 38 turns into 0, 40, 80, 120,
            // 158, and label i spans blocks[i-1] to blocks[i].
            List<int> blocks = new List<int>() { 0, _UserSettings.CDBlock1, _UserSettings.CDBlock2, _UserSettings.CDBlock3, _UserSettings.CDBlock4 };
            for (int i = 1; i < 5; i++)
            {
                blocks[i] = blocks[i] + blocks[i - 1];
            }
            for (int i = 1; i < 5; i++)
            {
                DRAROVEL_Shape BlockSizeLine = _TopLayer.DRAROVELLayer.CreateShape(DRAROVEL_ShapeType.Arc);
                FormatBlockLine(BlockSizeLine, blocks, i);
                _Modelshapes.Add(BlockSizeLine);
            }
        }

        private void FormatBlockLine(DRAROVEL_Shape line, List<int> BlockDistances, int index)
        {
            // The BlockSize tag tells CopyLeg to keep this label text and lets ResetBlockLabelSize
            // find the label for resizing.
            line.Tag = (IntPtr)(int)LineField.BlockSize;
            line.Lock(DRAROVEL_Lock.Extent);
            line.AddPart();

            // Each label spans one block height of three symbols (180) and steps 200 per block.
            // Its x lies 31 left of the first column's centre, one unit outside the block's left
            // edge.
            double blockHeight = 3 * _SymbolSize;
            double vertincrement = blockHeight + _SeparatorSize;
            double xCoord = _XStart - _SymbolSize / 2.0 - 1;
            // vertloc is _YStart + 750 for index 4 and _YStart + 150 for index 1. Block 1's line
            // therefore runs from _YStart - 30 to _YStart + 150, matching the IncomingA rows drawn
            // upward from _YStart.
            double vertloc = _YStart + 12 * _SymbolSize + 2 * _SeparatorSize - vertincrement * (4 - index) - 10;

            line.AddPoint(Utils.GisPoint(xCoord, vertloc - (blockHeight)));
            line.AddPoint(Utils.GisPoint(xCoord, vertloc));


            line.Params.Line.Color = Color.Gray;
            line.Params.Line.OutlineWidth = 0;
            line.Params.Line.Width = 0;
            // With the default block lengths, index 2 gives "40 - 80 ft.".
            string numLabel = BlockDistances[index - 1] + " - " + BlockDistances[index] + " ft.";
            line.SetField("label", numLabel);
            line.Params.Labels.Value = numLabel;
            line.Unlock();
        }

        private void AddRoadLabels(int multiplier)
        {
            //create neorth/south label
            DRAROVEL_Shape nsRoadLabel = _PolyLegLayer.DRAROVELLayer.CreateShape(DRAROVEL_ShapeType.Arc);
            // Three label lines go on _PolyLegLayer: two up the sides, both tagged EWRoadName, and
            // one across the top tagged NRoadName. CopyLeg replaces the text set here with each
            // leg's name, and the top line also gets the PR and milepoint.
            nsRoadLabel.Tag = (IntPtr)(int)LineField.EWRoadName;
            nsRoadLabel.Lock(DRAROVEL_Lock.Extent);
            nsRoadLabel.AddPart();
            // The left line sits 1.5 separators plus half a symbol (30 + 30 = 60) left of _XStart.
            // It spans from 6 to 12 symbol heights above _YStart, offset by three separators.
            nsRoadLabel.AddPoint(Utils.GisPoint(_XStart - _SeparatorSize * 1.5 - _SymbolSize / 2, _YStart + 3 * _SeparatorSize + 6 * _SymbolSize));
            nsRoadLabel.AddPoint(Utils.GisPoint(_XStart - _SeparatorSize * 1.5 - _SymbolSize / 2, _YStart + 3 * _SeparatorSize + 12 * _SymbolSize));
            nsRoadLabel.Params.Line.Color = Color.Gray;
            nsRoadLabel.Params.Line.OutlineWidth = 0;
            nsRoadLabel.Params.Line.Width = 0;
            nsRoadLabel.SetField("label", "Something Rd.");
            nsRoadLabel.Params.Labels.Value = "Something Rd.";
            nsRoadLabel.Unlock();
            _Modelshapes.Add(nsRoadLabel);

            //create east/west label
            DRAROVEL_Shape ewRoadLabel = _PolyLegLayer.DRAROVELLayer.CreateShape(DRAROVEL_ShapeType.Arc);
            ewRoadLabel.Tag = (IntPtr)(int)LineField.EWRoadName;
            ewRoadLabel.Lock(DRAROVEL_Lock.Extent);
            ewRoadLabel.AddPart();
            // The right line sits (multiplier + 2) symbols, 2.5 separators and half a symbol right
            // of _XStart. For the summary layout (multiplier 8, _XStart -310) that is -310 + 600 +
            // 50 + 30 = 370. It runs 6 symbols down from the band's top.
            ewRoadLabel.AddPoint(Utils.GisPoint(_XStart + (multiplier + 2) * _SymbolSize + 2.5 * _SeparatorSize + (_SymbolSize / 2), _YStart + 12 * _SymbolSize + 3 * _SeparatorSize));
            ewRoadLabel.AddPoint(Utils.GisPoint(_XStart + (multiplier + 2) * _SymbolSize + 2.5 * _SeparatorSize + (_SymbolSize / 2), _YStart + 12 * _SymbolSize + 3 * _SeparatorSize - (6 * _SymbolSize)));
            ewRoadLabel.Params.Line.Color = Color.Gray;
            ewRoadLabel.Params.Line.OutlineWidth = 0;
            ewRoadLabel.Params.Line.Width = 0;
            ewRoadLabel.SetField("label", "Something Rd.");
            ewRoadLabel.Params.Labels.Value = "Something Rd.";
            ewRoadLabel.Unlock();
            _Modelshapes.Add(ewRoadLabel);


            DRAROVEL_Shape eastwestLine = _PolyLegLayer.DRAROVELLayer.CreateShape(DRAROVEL_ShapeType.Arc);
            eastwestLine.Tag = (IntPtr)(int)LineField.NRoadName;
            eastwestLine.Lock(DRAROVEL_Lock.Extent);
            eastwestLine.AddPart();
            // The top line spans the full band at its top edge, _YStart + 12*60 + 3*20 = _YStart +
            // 780.
            eastwestLine.AddPoint(Utils.GisPoint(_XStart - _SeparatorSize - (_SymbolSize * 2), _YStart + 12 * _SymbolSize + 3 * _SeparatorSize));
            eastwestLine.AddPoint(Utils.GisPoint(_XStart + (multiplier + 2) * _SymbolSize + 2 * _SeparatorSize + (_SymbolSize * 2), _YStart + 12 * _SymbolSize + 3 * _SeparatorSize));
            eastwestLine.Params.Line.Color = Color.Gray;
            eastwestLine.Params.Line.OutlineWidth = 0;
            eastwestLine.Params.Line.Width = 0;
            eastwestLine.SetField("label", "Something Rd.");
            eastwestLine.Params.Labels.Value = "Something Rd.";
            eastwestLine.Unlock();
            _Modelshapes.Add(eastwestLine);

        }

        private void ApplyChanges()
        {
            // A full reload through LoadIntersection.
            LoadIntersection();
        }

        /// <summary>
        /// Builds the criteria string for a where clause in an SQL query based on the properties from the grid.
        /// </summary>
        /// <returns>System.String.</returns>
        string BuildWhereClause()
        {
            // The point ID and radius are bound as parameters in GetCrashDataTable rather than
            // written into the SQL text.
            string where = " WHERE cint.PtID = @PointID and cint.Distance<=@Radius";
            // When animal crashes are not included, crashes flagged Animal and crashes of type 18
            // are left out.
            if (!_CrashModuleManager.AnimalCrashesIncluded)
            {
                where += " AND c.Animal=0 AND c.CrashType!=18";
            }
            _QuickFilterCriteriaString = "";
            var pe = _SmartPropertyGrid.FindProperty((int)PropertyIDs.StartDate);
            // Reading the dates copies the grid values into the settings, and the query binds them
            // as @StartDate and @EndDate. The quick-filter text is rebuilt to match.
            _UserSettings.StartDate = (DateTime)pe.Property.Value.GetValue();
            where = where + " AND C.CrashDate >= @StartDate ";
            _QuickFilterCriteriaString += "\r\nStart Date >= " + _UserSettings.StartDate.ToShortDateString();
            pe = _SmartPropertyGrid.FindProperty((int)PropertyIDs.EndDate);
            _UserSettings.EndDate = (DateTime)pe.Property.Value.GetValue();
            where = where + " AND c.CrashDate <= @EndDate ";
            _QuickFilterCriteriaString += "\r\nEnd Date <= " + _UserSettings.EndDate.ToShortDateString();
            if (_QuickFilterCriteriaString == string.Empty)
                _QuickFilterCriteriaString = "\r\n{None}"; ;
            // The criteria box is refreshed as a side effect, so every load shows the dates it
            // actually used.
            _CriteriaTextBox.Text = "Filter:\r\n" + _QuickFilterCriteriaString + "\r\n\r\n\r\nAdvanced Filter:\r\n\r\n" +
                                    _CrashModuleManager.FilterBuilder.CriteriaString;
            return where;
        }
        
        /// <summary>
        /// Calculates the distance to the 4th block by adding the other 3 blocks distances, subtracting
        /// from the total radius.
        /// </summary>
        private void CalculateBlock4()
        {
            // For example, radius 250 with blocks of 40, 40 and 40 sets block 4 to 250 - 120 =
            // 130. Blocks that add up to more than the radius give a negative block 4.
            int length = 0;
            //add the first three blocks
            length += _UserSettings.CDBlock1;
            length += _UserSettings.CDBlock2;
            length += _UserSettings.CDBlock3;

            //add the radiusLength and set it
            int radiusLength = 0;
            // The radius comes from the read-only Radius (ft.) line of the block section. That
            // line holds _Radius as text from the last grid rebuild, and text that does not parse
            // counts as 0.
            int.TryParse(_SmartPropertyGrid.FindProperty((int)PropertyIDs.BlockTotal).Property.Value.DisplayString, out radiusLength);
            length = radiusLength - length;
            _UserSettings.CDBlock4 = length;
        }

        //copy and rotate all shapes
        private void CopyLeg(IntLegDirection directionLeg, double degrees, int legIndex)
        {
            // Each template shape becomes one rotated copy on the same layer. The copy takes its
            // style from the template or, for crash shapes, from this leg's CrashPoint data.
            int numberOfPoints = 0;
            double a = VELVATEC.Tatuk.Convert.Degrees.ToRadians(degrees);
            List<DRAROVEL_Shape> newlist = new List<DRAROVEL_Shape>();

            // The marker size comes from the current zoom times the negated symbol size;
            // ResetImageSize redoes this after each zoom.
            int stackLayerSize = (int)(_Viewer.Zoom * -_SymbolSize);

            foreach (DRAROVEL_Shape shape in _Modelshapes)
            {
                numberOfPoints = shape.GetNumPoints();
                DRAROVEL_ShapeType shapemodel = shape.ShapeType;
                DRAROVEL_SymbolAbstract model = shape.Params.Marker.Symbol;
                DRAROVEL_LayerVector modellayer = shape.Layer;

                DRAROVEL_Shape s = modellayer.CreateShape(shapemodel);

                s.AddPart();
                for (int j = 0; j < numberOfPoints; j++)
                {
                    DRAROVEL_Point pointInvert = shape.GetPoint(0, j);
                    // Only the first part's points are copied. Each is rotated clockwise about the
                    // origin by the leg angle, with y increasing upward: at 90 degrees, (0, 100)
                    // becomes (100, 0), so a template drawn upward turns to face east.
                    s.AddPoint(Utils.GisPoint((pointInvert.X * System.Math.Cos(a)) + (pointInvert.Y * System.Math.Sin(a)),
                                              (pointInvert.Y * System.Math.Cos(a)) - (pointInvert.X * System.Math.Sin(a))));
                }

                
                // Road-band and top-layer shapes keep their template look. Of these, only the
                // _TopLayer polygons join the leg's list, so leg extents and resizing ignore the
                // road band and the label lines.
                if (modellayer == _PolyLegLayer.DRAROVELLayer || modellayer == _TopLayer.DRAROVELLayer)
                {
                    if (shapemodel == DRAROVEL_ShapeType.Polygon)
                    {
                        s.Params.Area.Color = shape.Params.Area.Color;
                        s.Params.Area.OutlineColor = shape.Params.Area.OutlineColor;
                        s.Params.Area.OutlineWidth = shape.Params.Area.OutlineWidth;
                        if (modellayer == _TopLayer.DRAROVELLayer)
                        {
                            newlist.Add(s);
                        }
                    }
                    else if (shapemodel == DRAROVEL_ShapeType.Arc)
                    {
                        
                        s.Params.Line.Width = shape.Params.Line.Width;
                        s.Params.Line.Color = shape.Params.Line.Color;
                        s.Params.Line.Style = shape.Params.Line.Style;

                        // The cast expects Tag to hold one of the LineField values that the label
                        // builders stored as an IntPtr.
                        LineField quadrant = (LineField)shape.Tag;
                        switch (quadrant)
                        {
                            case LineField.BlockSize:
                                s.SetField("label", shape.GetField("label"));
                                s.Params.Labels.Value = shape.Params.Labels.Value;
                                s.Params.Labels.AssignSizeToFont(7);
                                s.Params.Labels.Color = Color.Black;
                                s.Params.Labels.FontColor = Color.Black;
                                break;
                            case LineField.NRoadName:
                                // A leg named Main St on PR 1234 at MP 2.5, for example, gets the
                                // label "Main St, PR: 1234 MP: 2.5".
                                string label = _LegNames[legIndex] + ", PR: " + _PRNos[legIndex] + " MP: " + _Milepoints[legIndex];
                                s.SetField("label", label);
                                s.Params.Labels.Value = label;
                                s.Params.Labels.AssignSizeToFont(9);
                                break;
                            case LineField.EWRoadName:
                                s.SetField("label", _LegNames[legIndex]);
                                s.Params.Labels.Value = _LegNames[legIndex];
                                s.Params.Labels.AssignSizeToFont(9);
                                break;
                        }


                        s.Tag = shape.Tag;
                        s.Params.Labels.Allocator = true;
                        s.Params.Labels.Visible = true;
                        s.Params.Labels.Alignment = DRAROVEL_LabelAlignment.Follow;
                        _Labelshapes.Add(s);
                    }
                }
                else
                {
                    // Every other shape is a crash shape (count label, square or marker) whose
                    // CrashType and CrashGroup fields were set by DrawBlock.
                    int crashType = Convert.ToInt32(shape.GetField("CrashType"));
                    int crashGroup = Convert.ToInt32(shape.GetField("CrashGroup"));

                    Severity severity = Severity.Uncoded;
                    int count = 0;
                    bool collisionExists = false;
                    // An entry matches on direction, leg, type and group, and its severity and ID
                    // count decide the colour and the label. With no match the count stays 0 and
                    // the severity stays Uncoded.
                    foreach (CrashPoint point in _CrashPoints)
                    {
                        if (point.CardinalDirection != directionLeg) 
                            continue;
                        if (point.LegIndex != legIndex) 
                            continue;
                        if (point.CrashType.ID != crashType) 
                            continue;
                        if ((int)point.CrashGroup != crashGroup) 
                            continue;

                        collisionExists = true;
                        severity = point.Severity;
                        count = point.CrashIds.Count;
                    }
                    // The copy carries the real direction and leg index so that _Viewer_MouseDown
                    // can find the entry again.
                    s.SetField("label", count);
                    s.SetField("CrashType", crashType);
                    s.SetField("Cardinal",  directionLeg);
                    s.SetField("CrashGroup", crashGroup);
                    s.SetField("Severity", severity);
                    s.SetField("LegIndex", legIndex);

                    // Fatal entries are red, injury entries AliceBlue and all others grey; the
                    // symbol key's White and Red rows describe these colours.
                    Color shapeColor = Color.Gray;
                    switch (severity)
                    {
                        case Severity.Fatal:
                            shapeColor = Color.Red;
                            break;
                        case Severity.PersonalInj:
                            shapeColor = Color.AliceBlue;
                            break;
                        case Severity.PropDamageOnly:
                            shapeColor = Color.Gray;
                            break;
                        case Severity.Uncoded:
                            shapeColor = Color.Gray;
                            break;
                    }

                    if (shapemodel == DRAROVEL_ShapeType.Polygon)
                    {
                        s.Params.Area.Color = shapeColor;
                        s.Params.Area.OutlineColor = shape.Params.Area.OutlineColor;
                        s.Params.Area.OutlineWidth = shape.Params.Area.OutlineWidth;
                        s.Params.Labels.Visible = false;
                        newlist.Add(s);
                    }

                    else if (shapemodel == DRAROVEL_ShapeType.Point)
                    {
                        // Count labels show the number of crashes and are hidden at 0, so only
                        // cells that hold crashes show a number.
                        if (modellayer == _NumberLabelLayer.DRAROVELLayer)
                        {
                            s.Params.Labels.Value = count.ToString();
                            s.Params.Labels.Alignment = DRAROVEL_LabelAlignment.Center;
                            s.Params.Labels.Position = DRAROVEL_LabelPosition.MiddleCenter;
                            s.Params.Labels.Allocator = false;
                            s.Params.Marker.Size = 0;
                            if (count > 0)
                            {
                                s.Params.Labels.Visible = true;
                            }
                            else
                            {
                                s.Params.Labels.Visible = false;
                            }
                            _Labelshapes.Add(s);
                        }
                        else
                        {
                            // A marker turns by the template's rotation plus the leg angle, and it
                            // is hidden when the leg has no crash of that type and group.
                            s.Params.Marker.Symbol = model;
                            s.Params.Marker.SymbolRotate = shape.Params.Marker.SymbolRotate +
                                                           VELVATEC.Tatuk.Convert.Degrees.ToRadians(degrees);
                            s.Params.Marker.Size = stackLayerSize;
                            s.Params.Labels.Visible = false;
                            s.IsHidden = !collisionExists;
                            newlist.Add(s);
                        }
                    }
                }
            }

            // Add throws if this leg index already has a list. PopulateMap starts each build with
            // an empty dictionary.
            _LegShapes.Add(legIndex, newlist);
        }

        /// <summary>
        /// Creates the report data table and options.
        /// </summary>
        /// <returns>ReportEngineOptions.</returns>
        private ReportEngineOptions CreateReportDataTableAndOptions()
        {
            // The options carry the intersection name as the subheader and turn on the cover sheet
            // and the filter.
            ReportEngineOptions reportoptions = new ReportEngineOptions { ReportID = "CollisionDiagram", Header = "Collision Diagram Report", IncludeCoverSheet = true, AllowsFilter = true, Subheader = _IntersectionName };

            //autogenerate schema to make sure columns are correct type
            _ReportDataTable = new DataTable();
            // Columns are declared with their types before any rows are added; LegImage holds raw
            // image bytes.
            _ReportDataTable.Columns.Add("ID", typeof(int));
            _ReportDataTable.Columns.Add("LegImage", Type.GetType("System.Byte[]"));

            _ReportDataTable.Columns.Add("RdName", typeof(string));
            _ReportDataTable.Columns.Add("RdDir", typeof(string));
            _ReportDataTable.Columns.Add("MP", typeof(string));
            _ReportDataTable.Columns.Add("PDO", typeof(string));
            _ReportDataTable.Columns.Add("Injury", typeof(string));
            _ReportDataTable.Columns.Add("Fatal", typeof(string));
            _ReportDataTable.Columns.Add("Total", typeof(string));
            _ReportDataTable.Columns.Add("CtrlSec", typeof(string));

            // ID is the key, so each leg index, and -1 for the whole view, can occur once.
            _ReportDataTable.PrimaryKey = new[] { _ReportDataTable.Columns["ID"] };

            // Each temp symbol file is loaded as a Bitmap and registered under "Key" plus its ID,
            // for example Key12.
            foreach (KeyValuePair<CrashTypeLookupValue, string> image in _ImageFiles)
            {
                Bitmap temp = new Bitmap(image.Value);

                reportoptions.AddImage("Key" + image.Key.ID, temp);
            }

            return reportoptions;
        }

        /// <summary>
        /// Reads the whole stream into a byte array and closes it.
        /// </summary>
        /// <param name="stream">The image stream.</param>
        /// <returns>The bytes, or null if the stream could not be read.</returns>
        private byte[] ProcessImageStreamToByteArray(Stream stream)
        {
            // Reads exactly stream.Length bytes and closes the stream. Any failure is traced and
            // gives null, including the null stream returned for a missing resource.
            try
            {
                BinaryReader br = new BinaryReader(stream);
                Byte[] imageBytes = new Byte[stream.Length + 1];
                imageBytes = br.ReadBytes(Convert.ToInt32(stream.Length));

                br.Close();
                stream.Close();
                return imageBytes;
            }
            catch (Exception err)
            {
                Trace.WriteLine("Swallowed exception (" + err.GetType().Name + ") ProcessImageStreamToByteArray: " + err.ToHumanReadableString(), typeof(CollisionDiagramForm).Name);
                return null;
            }
        }

        /// <summary>
        /// Creates the symbol key.
        /// </summary>
        private void CreateSymbolKey()
        {
            // Builds a table of symbol bytes and text, then shows it in a modeless key form owned
            // by this form.
            System.Data.DataTable symbolkey = new System.Data.DataTable();
            symbolkey.Columns.Add("Symbol", Type.GetType("System.Byte[]"));
            symbolkey.Columns.Add("CrashType", typeof(string));

            //add colors for groups
            Bitmap anicon = Properties.Resources.White;

            // The two colour rows are saved as GIF bytes into the Symbol column, ahead of the
            // per-type rows.
            MemoryStream ms = new MemoryStream();
            anicon.Save(ms, System.Drawing.Imaging.ImageFormat.Gif);

            DataRow dr = symbolkey.NewRow();
            dr["Symbol"] = ms.ToArray();
            dr["CrashType"] = "White = Group Contains Injury Crash";

            symbolkey.Rows.Add(dr);

            //red
            anicon = Properties.Resources.Red;

            ms = new MemoryStream();
            anicon.Save(ms, System.Drawing.Imaging.ImageFormat.Gif);

            dr = symbolkey.NewRow();
            dr["Symbol"] = ms.ToArray();
            dr["CrashType"] = "Red = Group Contains Fatal Crash";

            symbolkey.Rows.Add(dr);

            //add icons for crash type
            foreach (CrashTypeLookupValue value in Lookups.CrashType)
            {
                // Every crash type in the lookup gets a row. A type with no embedded PNG leaves
                // Symbol unset but still shows its description.
                System.IO.Stream imageStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("VELVATEC.Roadsoft.Crash.Resources." + value.ID + ".png");
                dr = symbolkey.NewRow();
                byte[] image = ProcessImageStreamToByteArray(imageStream);
                if (image != null)
                {
                    dr["Symbol"] = image;
                }
                dr["CrashType"] = value.Description;
                symbolkey.Rows.Add(dr);
            }

            CollisionDiagramSymbolKeyForm frm = new CollisionDiagramSymbolKeyForm(symbolkey);
            frm.Show(this);

        }

        /// <summary>
        /// Are the directions Equal.
        /// </summary>
        /// <param name="direction1">The direction1.</param>
        /// <param name="direction2">The direction2.</param>
        /// <returns>bool.</returns>
        private bool DirectionsEqual(IntLegDirection direction1, IntLegDirection direction2)
        {
            // Two directions count as equal when the second is the same octant as the first or one
            // 45-degree step to either side, so N matches N, NE and NW. None never matches
            // anything.
            bool directionsEqual = false;
            switch (direction1)
            {
                case IntLegDirection.None:
                    {
                        directionsEqual = false;
                        break;
                    }
                case IntLegDirection.N:
                    {
                        if (direction2 == IntLegDirection.N || direction2 == IntLegDirection.NW ||
                            direction2 == IntLegDirection.NE)
                        {
                            directionsEqual = true;
                        }
                        break;
                    }
                case IntLegDirection.NE:
                    {
                        if (direction2 == IntLegDirection.NE || direction2 == IntLegDirection.N ||
                            direction2 == IntLegDirection.E)
                        {
                            directionsEqual = true;
                        }
                        break;
                    }
                case IntLegDirection.E:
                    {
                        if (direction2 == IntLegDirection.E || direction2 == IntLegDirection.NE ||
                            direction2 == IntLegDirection.SE)
                        {
                            directionsEqual = true;
                        }
                        break;
                    }
                case IntLegDirection.SE:
                    {
                        if (direction2 == IntLegDirection.SE || direction2 == IntLegDirection.E ||
                            direction2 == IntLegDirection.S)
                        {
                            directionsEqual = true;
                        }
                        break;
                    }
                case IntLegDirection.S:
                    {
                        if (direction2 == IntLegDirection.S || direction2 == IntLegDirection.SE ||
                            direction2 == IntLegDirection.SW)
                        {
                            directionsEqual = true;
                        }
                        break;
                    }
                case IntLegDirection.SW:
                    {
                        if (direction2 == IntLegDirection.SW || direction2 == IntLegDirection.S ||
                            direction2 == IntLegDirection.W)
                        {
                            directionsEqual = true;
                        }
                        break;
                    }
                case IntLegDirection.W:
                    {
                        if (direction2 == IntLegDirection.W || direction2 == IntLegDirection.SW ||
                            direction2 == IntLegDirection.NW)
                        {
                            directionsEqual = true;
                        }
                        break;
                    }
                case IntLegDirection.NW:
                    {
                        if (direction2 == IntLegDirection.NW || direction2 == IntLegDirection.W ||
                            direction2 == IntLegDirection.N)
                        {
                            directionsEqual = true;
                        }
                        break;
                    }
            }

            return directionsEqual;
        }

        /// <summary>
        /// Are the directions opposing.
        /// </summary>
        /// <param name="direction1">The direction1.</param>
        /// <param name="direction2">The direction2.</param>
        /// <returns>bool.</returns>
        private bool DirectionsOppose(IntLegDirection direction1, IntLegDirection direction2)
        {
            // Two directions count as opposed when the second is the reverse octant or one step to
            // either side of it, so N opposes SW, S and SE. A right angle, such as N against E, is
            // neither equal nor opposed; PopulateCrashPoints then tries another vehicle's
            // direction.
            bool directionsOppose = false;
            switch (direction1)
            {
                case IntLegDirection.None:
                    {
                        directionsOppose = false;
                        break;
                    }
                case IntLegDirection.N:
                    {
                        if (direction2 == IntLegDirection.SW || direction2 == IntLegDirection.S || direction2 == IntLegDirection.SE)
                        {
                            directionsOppose = true;
                        }
                        break;
                    }
                case IntLegDirection.NE:
                    {
                        if (direction2 == IntLegDirection.SW || direction2 == IntLegDirection.S || direction2 == IntLegDirection.W)
                        {
                            directionsOppose = true;
                        }
                        break;
                    }
                case IntLegDirection.E:
                    {
                        if (direction2 == IntLegDirection.W || direction2 == IntLegDirection.SW || direction2 == IntLegDirection.NW)
                        {
                            directionsOppose = true;
                        }
                        break;
                    }
                case IntLegDirection.SE:
                    {
                        if (direction2 == IntLegDirection.NW || direction2 == IntLegDirection.W || direction2 == IntLegDirection.N)
                        {
                            directionsOppose = true;
                        }
                        break;
                    }
                case IntLegDirection.S:
                    {
                        if (direction2 == IntLegDirection.NW || direction2 == IntLegDirection.N || direction2 == IntLegDirection.NE)
                        {
                            directionsOppose = true;
                        }
                        break;
                    }
                case IntLegDirection.SW:
                    {
                        if (direction2 == IntLegDirection.NE || direction2 == IntLegDirection.N || direction2 == IntLegDirection.E)
                        {
                            directionsOppose = true;
                        }
                        break;
                    }
                case IntLegDirection.W:
                    {
                        if (direction2 == IntLegDirection.E || direction2 == IntLegDirection.NE || direction2 == IntLegDirection.SE)
                        {
                            directionsOppose = true;
                        }
                        break;
                    }
                case IntLegDirection.NW:
                    {
                        if (direction2 == IntLegDirection.SE ||direction2 == IntLegDirection.E || direction2 == IntLegDirection.S)
                        {
                            directionsOppose = true;
                        }
                        break;
                    }
            }

            return directionsOppose;
        }



        /// <summary>
        /// Disables the smart property grid children.
        /// </summary>
        /// <param name="catEnum">The cat enum.</param>
        /// <param name="grid">The grid.</param>
        private void DisableSmartPropertyGridChildren(VisualHint.SmartPropertyGrid.PropertyEnumerator catEnum, VisualHint.SmartPropertyGrid.PropertyGrid grid)
        {
            // Walks every property under the category, limited to that subtree, and disables each
            // one.
            VisualHint.SmartPropertyGrid.PropertyEnumerator pEnum = catEnum.Children;
            pEnum.RestrictedToThisLevelAndUnder = true;
            while (pEnum != pEnum.RightBound)
            {
                grid.EnableProperty(pEnum, false);
                pEnum.MoveNext();
            }
        }

        /// <summary>
        /// Draws a block of crash symbols with appropriate symbols, turned depending on the given direction.
        /// </summary>
        /// <param name="x">The x position of the upper left corner of the block.</param>
        /// <param name="y">The y position of the upper left corner of the block.</param>
        /// <param name="group">The group.</param>
        private void DrawBlock(int x, int y, CrashGroup group)
        {
            // The group sets the grid shape and the symbol turn. Summary blocks A to D, like any
            // group not listed below, lay 8 symbols per row turned 180 degrees, with labels offset
            // down-left. Incoming lays 3 per row turned 180 degrees, and Outgoing 3 per row
            // unturned, both with labels offset up-right.
            int increment = -1;
            int quantity = 7;
            double degrees = 180;
            switch (group)
            {
                case CrashGroup.Outgoing:
                    {
                        quantity = 2;
                        increment = 1;
                        degrees = 0;
                        break;
                    }
                case CrashGroup.Incoming:
                    {
                        quantity = 2;
                        increment = 1;
                        break;
                    }
            }


            DRAROVEL_SymbolList symbols = new DRAROVEL_SymbolList();
            int count = 0;
            int x1 = x;
            // Template markers get the same zoom-based size as the copies, although PopulateMap
            // hides them after copying.
            int stackLayerSize = (int)(_Viewer.Zoom * -_SymbolSize);
            foreach (KeyValuePair<CrashTypeLookupValue, string> image in _ImageFiles)
            {
                int crashType = image.Key.ID;
                // The label offset is a third of a symbol, integer-divided: -60/3 = -20 or +20 on
                // each axis.
                DRAROVEL_Point point = Utils.GisPoint(x + increment * _SymbolSize / 3, y + increment * _SymbolSize / 3);

                // Each crash type gets three shapes that share its CrashType and CrashGroup
                // fields, with -1 for leg, direction and severity until CopyLeg sets them: a count
                // label on _NumberLabelLayer, plus a 60-square polygon and a marker point on
                // _MapLayer.
                DRAROVEL_Shape label = _NumberLabelLayer.DRAROVELLayer.CreateShape(DRAROVEL_ShapeType.Point);
                label.Lock(DRAROVEL_Lock.Extent);
                label.AddPart();
                label.AddPoint(point);
                label.SetField("label", (crashType));
                label.SetField("CrashType", crashType);
                label.SetField("Cardinal", -1);
                label.SetField("CrashGroup", group);
                label.SetField("Severity", -1);
                label.SetField("LegIndex", -1);
                label.Params.Labels.Value = crashType.ToString();
                label.Params.Labels.Alignment = DRAROVEL_LabelAlignment.Center;
                label.Params.Labels.Position = DRAROVEL_LabelPosition.MiddleCenter;
                label.Params.Labels.Allocator = false;
                label.Params.Marker.Size = 0;
                label.Params.Labels.Visible = true;
                label.Unlock();
                _Modelshapes.Add(label);

                DRAROVEL_Shape shape = _MapLayer.DRAROVELLayer.CreateShape(DRAROVEL_ShapeType.Polygon);
                shape.Lock(DRAROVEL_Lock.Extent);
                shape.AddPart();
                shape.AddPoint(Utils.GisPoint(x + _SymbolSize / 2, y + _SymbolSize / 2));
                shape.AddPoint(Utils.GisPoint(x - _SymbolSize / 2, y + _SymbolSize / 2));
                shape.AddPoint(Utils.GisPoint(x - _SymbolSize / 2, y - _SymbolSize / 2));
                shape.AddPoint(Utils.GisPoint(x + _SymbolSize / 2, y - _SymbolSize / 2));
                shape.SetField("label", crashType);
                shape.SetField("CrashType", crashType);
                shape.SetField("Cardinal", -1);
                shape.SetField("CrashGroup", group);
                shape.SetField("Severity", -1);
                shape.SetField("LegIndex", -1);
                shape.Params.Area.Color = Color.Gray;
                shape.Params.Area.OutlineColor = Color.Black;
                shape.Params.Area.OutlineWidth = -1;
                shape.Unlock();
                _Modelshapes.Add(shape);

                shape = _MapLayer.DRAROVELLayer.CreateShape(DRAROVEL_ShapeType.Point);
                shape.Lock(DRAROVEL_Lock.Extent);
                shape.AddPart();
                shape.AddPoint(Utils.GisPoint(x, y));
                shape.SetField("label", crashType);
                shape.SetField("CrashType", crashType);
                shape.SetField("Cardinal", -1);
                shape.SetField("CrashGroup", group);
                shape.SetField("Severity", -1);
                shape.SetField("LegIndex", -1);
                // The marker symbol is prepared from the temp PNG path that the constructor wrote.
                shape.Params.Marker.Symbol = symbols.Prepare(image.Value);
                shape.Params.Marker.SymbolRotate = Tatuk.Convert.Degrees.ToRadians(degrees);
                shape.Params.Marker.Size = stackLayerSize;
                shape.Unlock();
                _Modelshapes.Add(shape);


                // The cursor moves one symbol to the right and wraps to a new row once count
                // exceeds quantity. Quantity 7 wraps after 8 symbols, so the 24 types fill 3 rows;
                // quantity 2 gives 8 rows of 3.
                count++;
                x += _SymbolSize;
                if (count > quantity)
                {
                    count = 0;
                    x = x1;
                    y += _SymbolSize;
                }
            }
        }

        /// <summary>
        /// Fixes the duplicate directions.
        /// </summary>
        /// <param name="directionLeg1">The direction leg1.</param>
        /// <param name="dirIndex1">The dir index1.</param>
        /// <param name="directionLeg2">The direction leg2.</param>
        /// <param name="dirIndex2">The dir index2.</param>
        /// <param name="angle1">The angle1.</param>
        /// <param name="angle2">The angle2.</param>
        /// <param name="quadrant1">The quadrant1.</param>
        /// <param name="quadrant2">The quadrant2.</param>
        private void FixDuplicateDirections(IntLegDirection directionLeg1, int dirIndex1, IntLegDirection directionLeg2, int dirIndex2, double angle1, double angle2, string quadrant1, string quadrant2)
        {
            // When two legs share a cardinal direction, one of them moves to a neighbouring
            // direction. For N and S the leg with the smaller angle moves, and for E and W the one
            // with the larger angle, each toward its quadrant. For a diagonal, the leg farther
            // from 45 moves to E/W if its angle is under 45, otherwise to N/S.
            switch (directionLeg1)
            {
                case IntLegDirection.None:
                    break;
                case IntLegDirection.N:
                    if (angle1 < angle2)
                    {
                        if (quadrant1 == "NE")
                        {
                            _CardinalDirections[dirIndex1] = IntLegDirection.NE;
                        }
                        else
                        {
                            _CardinalDirections[dirIndex1] = IntLegDirection.NW;
                        }
                    }
                    else
                    {
                        if (quadrant2 == "NE")
                        {
                            _CardinalDirections[dirIndex2] = IntLegDirection.NE;
                        }
                        else
                        {
                            _CardinalDirections[dirIndex2] = IntLegDirection.NW;
                        }
                    }
                    break;
                case IntLegDirection.NE:
                    // For example, with NE angles of 30 and 50, 30 lies 15 from 45 and 50 lies 5
                    // from it, so leg 1 moves; being under 45, it becomes E.
                    if (Math.Abs(45 - angle1) > Math.Abs(45 - angle2))
                    {
                        if (angle1 < 45)
                        {
                            _CardinalDirections[dirIndex1] = IntLegDirection.E;
                        }
                        else
                        {
                            _CardinalDirections[dirIndex1] = IntLegDirection.N;
                        }
                    }
                    else
                    {
                        if (angle2 < 45)
                        {
                            _CardinalDirections[dirIndex2] = IntLegDirection.E;
                        }
                        else
                        {
                            _CardinalDirections[dirIndex2] = IntLegDirection.N;
                        }
                    }
                    break;
                case IntLegDirection.E:
                    if (angle1 > angle2)
                    {
                        if (quadrant1 == "NE")
                        {
                            _CardinalDirections[dirIndex1] = IntLegDirection.NE;
                        }
                        else
                        {
                            _CardinalDirections[dirIndex1] = IntLegDirection.SE;
                        }
                    }
                    else
                    {
                        if (quadrant2 == "NE")
                        {
                            _CardinalDirections[dirIndex2] = IntLegDirection.NE;
                        }
                        else
                        {
                            _CardinalDirections[dirIndex2] = IntLegDirection.SE;
                        }
                    }
                    break;
                case IntLegDirection.SE:
                    if (Math.Abs(45 - angle1) > Math.Abs(45 - angle2))
                    {
                        if (angle1 < 45)
                        {
                            _CardinalDirections[dirIndex1] = IntLegDirection.E;
                        }
                        else
                        {
                            _CardinalDirections[dirIndex1] = IntLegDirection.S;
                        }
                    }
                    else
                    {
                        if (angle2 < 45)
                        {
                            _CardinalDirections[dirIndex2] = IntLegDirection.E;
                        }
                        else
                        {
                            _CardinalDirections[dirIndex2] = IntLegDirection.S;
                        }
                    }

                    break;
                case IntLegDirection.S:
                    if (angle1 < angle2)
                    {
                        if (quadrant1 == "SE")
                        {
                            _CardinalDirections[dirIndex1] = IntLegDirection.SE;
                        }
                        else
                        {
                            _CardinalDirections[dirIndex1] = IntLegDirection.SW;
                        }
                    }
                    else
                    {
                        if (quadrant2 == "SE")
                        {
                            _CardinalDirections[dirIndex2] = IntLegDirection.SE;
                        }
                        else
                        {
                            _CardinalDirections[dirIndex2] = IntLegDirection.SW;
                        }
                    }
                    break;
                case IntLegDirection.SW:
                    if (Math.Abs(45 - angle1) > Math.Abs(45 - angle2))
                    {
                        if (angle1 < 45)
                        {
                            _CardinalDirections[dirIndex1] = IntLegDirection.W;
                        }
                        else
                        {
                            _CardinalDirections[dirIndex1] = IntLegDirection.S;
                        }
                    }
                    else
                    {
                        if (angle2 < 45)
                        {
                            _CardinalDirections[dirIndex2] = IntLegDirection.W;
                        }
                        else
                        {
                            _CardinalDirections[dirIndex2] = IntLegDirection.S;
                        }
                    }
                    break;
                case IntLegDirection.W:
                    if (angle1 > angle2)
                    {
                        if (quadrant1 == "NW")
                        {
                            _CardinalDirections[dirIndex1] = IntLegDirection.NW;
                        }
                        else
                        {
                            _CardinalDirections[dirIndex1] = IntLegDirection.SW;
                        }
                    }
                    else
                    {
                        if (quadrant2 == "NW")
                        {
                            _CardinalDirections[dirIndex2] = IntLegDirection.NW;
                        }
                        else
                        {
                            _CardinalDirections[dirIndex2] = IntLegDirection.SW;
                        }
                    }
                    break;
                case IntLegDirection.NW:
                    if (Math.Abs(45 - angle1) > Math.Abs(45 - angle2))
                    {
                        if (angle1 < 45)
                        {
                            _CardinalDirections[dirIndex1] = IntLegDirection.W;
                        }
                        else
                        {
                            _CardinalDirections[dirIndex1] = IntLegDirection.N;
                        }
                    }
                    else
                    {
                        if (angle2 < 45)
                        {
                            _CardinalDirections[dirIndex2] = IntLegDirection.W;
                        }
                        else
                        {
                            _CardinalDirections[dirIndex2] = IntLegDirection.N;
                        }
                    }

                    break;
            }
        }

        /// <summary>
        /// Gets the crash data table.
        /// </summary>
        /// <returns>System.Data.DataTable.</returns>
        private System.Data.DataTable GetCrashDataTable()
        {
            // On error the exception is shown and null is returned in place of a table.
            try
            {
                string where = BuildWhereClause();

                string join = " ";
                string sql = "";
                System.Data.DataTable dtble = new System.Data.DataTable();
                using (SqlConnection cn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETDTCSafeConnectionString))
                {
                    cn.Open();
                    // The filter builder writes the matching crash IDs into the #Filter temp table
                    // on this open connection. SQL Server temp tables are scoped to their
                    // connection, so the join works only on cn.
                    if (_CrashModuleManager.FilterBuilder.HasCriteria)
                    {
                        //Create a 'filter' temp table of matching crashIDs to INNER JOIN later
                        _CrashModuleManager.FilterBuilder.CreateFilterTempTable(cn);
                        join += "  INNER JOIN #Filter f ON c.ID=f.ID ";
                    }

                    using (SqlTransaction tran = cn.BeginTransaction())
                    {
                        // A crash's direction comes from the first violating vehicle whose
                        // direction is known, with 'U' counting as unknown. Failing that, the
                        // first vehicle with a known direction is used, and otherwise 'U'.
                        // UsingVehicleDirection records which vehicle was used, and the rows are
                        // ordered by segment, type, milepoint and direction.
                        sql = @"SELECT DISTINCT c.ID, c.FWSegID, c.CrashType, c.MP, c.CrashSever , c.D1Violator, c.D2Violator,c.D3Violator,
										c.V1Directn, c.V2Directn, c.V3Directn, fw.Dir as 'RoadDir',

										CASE 
											WHEN c.D1Violator = 1 AND c.V1Directn <> 'U' THEN c.V1Directn 
											WHEN c.D2Violator = 1 AND c.V2Directn <> 'U' THEN c.V2Directn
											WHEN c.D3Violator = 1 AND c.V3Directn <> 'U' THEN c.V3Directn
											WHEN c.V1Directn <> 'U' THEN c.V1Directn 
											WHEN c.V2Directn <> 'U' THEN c.V2Directn 
											WHEN c.V3Directn <> 'U' THEN c.V3Directn 
											ELSE 'U'
										END as 'CDirection',

										CASE 
											WHEN c.D1Violator = 1 AND c.V1Directn <> 'U' THEN 'V1' 
											WHEN c.D2Violator = 1 AND c.V2Directn <> 'U' THEN 'V2'
											WHEN c.D3Violator = 1 AND c.V3Directn <> 'U' THEN 'V3'
											WHEN c.V1Directn <> 'U' THEN 'V1' 
											WHEN c.V2Directn <> 'U' THEN 'V2' 
											WHEN c.V3Directn <> 'U' THEN 'V3' 
											ELSE 'None'
										END as 'UsingVehicleDirection',

										fw.BMP, fw.EMP, fw.PRNo, a.FullName as FWSegName

								  FROM CRASH_Intersections cint 
										INNER JOIN dbo.Crash c ON c.ID=cint.CrashID
                              INNER JOIN FW_FWSegMst fw ON c.FWSegID=fw.ID 
										INNER JOIN FW_AliasFWSeg a ON fw.ID=a.FWSegID AND a.fDefault=1
										" + join + where
                              + " ORDER BY c.FWSegID, c.CrashType, c.MP, CDirection ";
                        // The point ID, radius and dates are bound as parameters, and the query
                        // runs inside a transaction on the same connection as the filter table.
                        dtble = DAL.Inline.GetDataTable(tran, sql, 300,
                                                        "@PointID", PointID,
                                                        "@Radius", _Radius,
                                                        "@StartDate", _UserSettings.StartDate,
                                                        "@EndDate", _UserSettings.EndDate);
                        tran.Commit();
                    }
                }
                return dtble;
            }
            catch (Exception err)
            {
                CommonUtils.DisplayException(err, this);
                return null;
            }
        }

        /// <summary>
        /// Input the pr number and get mp, int name and pointID.
        /// </summary>
        /// <param name="pr">The PR.</param>
        /// <param name="mp">The mp.</param>
        /// <param name="IntName">Name of the int.</param>
        /// <returns>bool.</returns>
        private bool GetIntersection(int pr, out decimal mp, out string IntName)
        {
            // The outputs are reset first, so every false return leaves mp at 0 and the name
            // empty.
            mp = 0;
            IntName = "";

            if (pr > 0)
            {
                object[] objArray = SelectPrIntersectionForm.GetPrIntersection((PR)pr);
                if (objArray == null)
                    return false;

                if (!decimal.TryParse(objArray[1].ToSafeString(), out mp))
                    return false;

                IntName = objArray[2].ToSafeString();
                // A successful pick also sets PointID, which loads the intersection name and the
                // window title.
                PointID = objArray[3].ToSafeString();

                return true;
            }
            // A PR of 0 or below shows a prompt instead of opening the picker.
            MessageBox.Show("To find an intersection, you need a PR Number.", "Enter PR Number", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        /// <summary>
        /// Gets the intersection from cs number.
        /// </summary>
        /// <returns>bool.</returns>
        private bool GetCSIntersection(int cs, out decimal mp, out string intName, out int pr)
        {
            mp = 0;
            intName = "";
            pr = 0;

            if (cs > 0)
            {
                SelectPrIntersectionForm.IntersectionSelection result = SelectPrIntersectionForm.GetCSIntersection(cs);
                if (result == null)
                    return false;

                pr = result.RoadPath.PRNo;
                mp = result.MP;
                if (mp < 0)
                    return false;
                
                intName = result.IntersectionName;
                // An empty point ID counts as no pick, even when a milepoint came back.
                if (result.PointID.IsNullOrEmpty())
                    return false;

                PointID = result.PointID;
                return true;
            }

            MessageBox.Show("To find an intersection, you need a CS number.", "Enter CS Number", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        /// <summary>
        /// Populates the legs and their information into the passed out variables.
        /// </summary>
        /// <returns>bool.</returns>
        /// <exception cref="System.Exception">
        /// Error generating legs for selected intersection.
        /// or
        /// </exception>
        private bool GetLegDirectionsAndSegments()
        {
            // Grade-separated intersections (GS not 0) are refused before any state is reset.
            try
            {
                //don't load if there is GS
                string sql = "SELECT * FROM FW_Intersection WHERE PtID=@PointID AND GS <> 0 ";
                if (DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, "@PointID", PointID).Rows.Count > 0)
                {
                    MessageBox.Show("Grade Separation Exists. Collision Diagram not created.", "Grade Separation", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                // Every per-leg array and both lists are replaced here, so nothing from an earlier
                // intersection carries over.
                _FWSegmentIDs = new int[8];
                _CardinalDirections = new IntLegDirection[8];
                _Degrees = new int[8];
                _LegNames = new string[8];
                _NumberOfCrashes = new int[8];
                _NumberOfFatals = new int[8];
                _NumberOfInjuries = new int[8];
                _NumberOfPDOs = new int[8];
                _NumberOfPDOsUnknownLeg = 0;
                _NumberOfInjuriesUnknownLeg = 0;
                _NumberOfFatalsUnknownLeg = 0;
                _NumberOfCrashesUnknownLeg = 0;

                _CrashPoints = new List<CrashPoint>();
                _FWSegments = new List<FWSegment>();

                _PRNos = new int[8];
                _ControlSections = new int[8];
                _Milepoints = new decimal[8];
                _BMPs = new decimal[8];
                _EMPs = new decimal[8];
                int j = 0;
                // CoreUtils fills the arrays by ref and returns the leg count; the radius is
                // passed to it with the point ID.
                _TotalLegs = CoreUtils.GetLegsDirectionsAndSegmentsFromPointID(PointID, _Radius, ref _FWSegmentIDs, ref _CardinalDirections, ref _Degrees, ref _LegNames, ref _PRNos, ref _ControlSections, ref _Milepoints, ref _BMPs, ref _EMPs);

                if (_TotalLegs == 0)
                {
                    MessageBox.Show("Error generating legs for selected intersection.", "Error generating Legs", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                // Only 2 to 8 legs are accepted, and 8 is also the size of every per-leg array.
                if (_TotalLegs == 1 || _TotalLegs > 8)
                {
                    MessageBox.Show(_TotalLegs + " leg(s) found at this intersection. Need 2-8 Legs for a Collision Diagram. Collision Diagram not created.", "Invalid Number of Legs", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                for (j = 0; j < _TotalLegs; j++)
                {
                    int prno = _PRNos[j];
                    bool ascending;
                    decimal startmp;
                    decimal endmp;
                    // A leg whose BMP equals the intersection milepoint starts at the
                    // intersection, so its window is [mp, mp + radius/5280] and ascending is
                    // false. Any other leg searches [mp - radius/5280, mp]. A radius of 264 ft,
                    // for example, gives 0.05 miles.
                    if (_BMPs[j] == _Milepoints[j])
                    {
                        ascending = false;
                        startmp = _Milepoints[j];
                        endmp = _Milepoints[j] + (_Radius / 5280);
                        // The strict EMP > @BMP leaves out a segment whose end only touches the
                        // intersection milepoint, which lies on the other side.
                        sql = "SELECT ID, BMP, EMP, PRNo  FROM FW_FWSegMst WHERE PRNo=@PRNo AND EMP>@BMP AND BMP<=@EMP ";
                    }
                    else
                    {
                        ascending = true;
                        startmp = _Milepoints[j] - (_Radius / 5280);
                        endmp = _Milepoints[j];
                        // The strict BMP < @EMP leaves out a segment that only starts at the
                        // intersection milepoint, which lies on the other side.
                        sql = "SELECT ID, BMP, EMP, PRNo  FROM FW_FWSegMst WHERE PRNo=@PRNo AND EMP>=@BMP AND BMP<@EMP ";
                    }
                    // Each returned row becomes a FWSegment tagged with this leg's index, cardinal
                    // direction and ascending flag. The callback reassigns startmp and endmp to
                    // that row's own range.
                    Action<IDataReader> action = row =>
                    {
                        {
                            startmp = (decimal) row["BMP"];
                            endmp = (decimal) row["EMP"];
                            var segment = new FWSegment((int) row["ID"], startmp, endmp, prno, j, _CardinalDirections[j], ascending);
                            _FWSegments.Add(segment);
                        }
                    };
                    DAL.Inline.ForDataRows(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, action, "@PRNo", prno, "@BMP", startmp, "@EMP", endmp);
                }
                // The zoom menu is rebuilt from the new directions before any crashes are counted.
                PopulateZoomMenu();
            }
            catch (Exception err)
            {
                CommonUtils.DisplayException(err, this);
            }
            return true;
        }

        /// <summary>
        /// Returns the extent of a group of shapes.
        /// </summary>
        /// <param name="shapes">The map shapes.</param>
        /// <returns>DRAROVEL_Extent.</returns>
        private DRAROVEL_Extent GetLegExtent(List<DRAROVEL_Shape> shapes)
        {
            // Needs at least one shape. The extent starts from the first shape's and grows to
            // cover every shape.
            VELVATEC.Tatuk.Extent extent = (VELVATEC.Tatuk.Extent)shapes[0].Extent;
            foreach (DRAROVEL_Shape s in shapes)
            {
                extent = Utils.GisMaxExtent(extent, s.Extent);
            }
            return extent;
        }

        /// <summary>
        /// Sets all the shapes from the given list to "Hidden", i.e. not visible on the map.
        /// </summary>
        /// <param name="shapes"></param>
        private void HideShapes(List<DRAROVEL_Shape> shapes)
        {
            // Hidden shapes stay on their layer but are not drawn.
            foreach (DRAROVEL_Shape xx in shapes)
            {
                xx.IsHidden = true;
            }
        }

        /// <summary>
        /// Loads the intersection.
        /// </summary>
        private void LoadIntersection()
        {
            try
            {
                // The steps run in order and stop at the first failure: legs and segments, crash
                // entries, the map, full extent, grid rebuild and a settings save. The grid has to
                // come after the crash pass because it shows the new totals.
                if ( PointID.IsNullOrEmpty() )
                {
                    MessageBox.Show("Please Choose an Intersection for the Diagram.", "Choose Intersection", MessageBoxButtons.OK);
                    return;
                }
                    
                if ( ! GetLegDirectionsAndSegments())
                {
                    return;
                }

                if ( ! PopulateCrashPoints())
                {
                    return;
                }

                PopulateMap();
                _Viewer.FullExtent();
                PopulateSmartPropGrid(_PR.PRNo, _PRMilepoint, _PR.Name, _CS);

                _UserSettings.Save();
            }
            catch (Exception err)
            {
                CommonUtils.DisplayException(err, this);
            }
        }

        /// <summary>
        /// Populates the crash points.
        /// </summary>
        /// <returns>bool.</returns>
        private bool PopulateCrashPoints()
        {
            try
            {
                // For each crash row this finds the leg through its segment, settles a direction
                // and picks an incoming or outgoing group. It moves outgoing crashes near the
                // centre onto the other leg of the same route, then adds the crash to a matching
                // entry or to a new one.
                _CountofUnknown = 0;
                int counter = 0;
                _CrashDataTable = GetCrashDataTable();
                foreach (DataRow dr in _CrashDataTable.Rows)
                {
                    int fwsegID = (int)dr["FWSegID"];
                    int crashID = (int)dr["ID"];
                    string fwsegName = dr["FWSegName"].ToSafeString();

                    // A crash type that fails to parse gives 0, and a type missing from the lookup
                    // falls back to the lookup value for ID 11.
                    int type = 11;
                    Int32.TryParse(dr["CrashType"].ToSafeString(), out type);
                    int legIndex = -1;

                    var crashType = Lookups.CrashType.GetByID(type);
                    if (crashType == null )
                       crashType = Lookups.CrashType.GetByID(11);

                    IntLegDirection finalCardinalDirection = IntLegDirection.None;

                    Decimal crashMile = (Decimal)dr["MP"];
                    FWSegment fwsegment = null;
                    // The crash's leg comes from the FWSegment with the same segment ID; if there
                    // are duplicates, the last one wins.
                    foreach (FWSegment segment in _FWSegments)
                    {
                        if (fwsegID == segment.ID)
                        {
                            fwsegment = segment;
                            legIndex = segment.LegIndex;
                        }
                    }
                    // A crash on a segment outside every leg's window ends the whole pass with
                    // false, and LoadIntersection then skips rebuilding the map.
                    if (fwsegment == null)
                    {
                        return false;
                    }

                    string violatingVeh1 = dr["V1Directn"].ToSafeString();
                    string violatingVeh2 = dr["V2Directn"].ToSafeString();
                    string violatingVeh3 = dr["V3Directn"].ToSafeString();
                    string crashDirection = dr["CDirection"].ToSafeString();
                    string usingVehicleDirection = dr["UsingVehicleDirection"].ToSafeString();

                    IntLegDirection vehDir = IntLegDirection.None;
                    IntLegDirection crashDir = IntLegDirection.None;
                    Enum.TryParse(crashDirection, out crashDir);
                    CrashGroup group = CrashGroup.Undefined;
                    // CrashSever is unboxed straight to Severity, so the column must hold an int.
                    Severity severity = (Severity)dr["CrashSever"];

                    //get crash direction from the vehicle that contains the hit it
                    if (!DirectionsEqual(crashDir, fwsegment.RoadDir) && !DirectionsOppose(crashDir, fwsegment.RoadDir))
                    {
                        // When the chosen vehicle's direction is neither along nor against the
                        // segment, the other vehicles are tried in order. V1 tries V2 then V3, V2
                        // tries V1 then V3, and V3 tries V1 then V2. The first one along or
                        // against the road supplies the direction; if none does, the original
                        // stays.
                        switch (usingVehicleDirection)
                        {
                            case "V1":
                                {
                                    Enum.TryParse(violatingVeh2, out vehDir);

                                    if (DirectionsEqual(vehDir, fwsegment.RoadDir) || DirectionsOppose(vehDir, fwsegment.RoadDir))
                                        crashDir = vehDir;

                                    else
                                    {
                                        Enum.TryParse(violatingVeh3, out vehDir);
                                        if (DirectionsEqual(vehDir, fwsegment.RoadDir) || DirectionsOppose(vehDir, fwsegment.RoadDir))
                                            crashDir = vehDir;
                                    }
                                }
                                break;
                            case "V2":
                                {
                                    Enum.TryParse(violatingVeh1, out vehDir);
                                    if (DirectionsEqual(vehDir, fwsegment.RoadDir) || DirectionsOppose(vehDir, fwsegment.RoadDir))
                                        crashDir = vehDir;

                                    else
                                    {
                                        Enum.TryParse(violatingVeh3, out vehDir);
                                        if (DirectionsEqual(vehDir, fwsegment.RoadDir) || DirectionsOppose(vehDir, fwsegment.RoadDir))
                                            crashDir = vehDir;
                                    }
                                }
                                break;
                            case "V3":
                                {
                                    Enum.TryParse(violatingVeh1, out vehDir);
                                    if (DirectionsEqual(vehDir, fwsegment.RoadDir) || DirectionsOppose(vehDir, fwsegment.RoadDir))
                                        crashDir = vehDir;
                                    else
                                    {
                                        Enum.TryParse(violatingVeh2, out vehDir);
                                        if (DirectionsEqual(vehDir, fwsegment.RoadDir) || DirectionsOppose(vehDir, fwsegment.RoadDir))
                                            crashDir = vehDir;
                                    }
                                }
                                break;
                        }
                    }

                    if (legIndex > -1)
                    {
                        finalCardinalDirection = _CardinalDirections[legIndex];

                        // The group comes from the travel direction compared with the road
                        // direction and the side of the intersection. On an approaching segment,
                        // travel with the road is incoming and travel against it outgoing; on a
                        // leaving segment this is reversed.
                        if (fwsegment.ApproachingIntersection && DirectionsEqual(crashDir, fwsegment.RoadDir))
                        {
                            group = ProcessIncomingGroup(crashMile, legIndex, fwsegment.ApproachingIntersection);
                        }
                        else if (fwsegment.ApproachingIntersection && DirectionsOppose(crashDir, fwsegment.RoadDir))
                        {
                            group = CrashGroup.Outgoing;
                        }
                        else if (!fwsegment.ApproachingIntersection && DirectionsEqual(crashDir, fwsegment.RoadDir))
                        {
                            group = CrashGroup.Outgoing;
                        }
                        else if (!fwsegment.ApproachingIntersection && DirectionsOppose(crashDir, fwsegment.RoadDir))
                        {
                            group = ProcessIncomingGroup(crashMile, legIndex, fwsegment.ApproachingIntersection);
                        }
                        else if (fwsegment.ApproachingIntersection && DirectionsEqual(crashDir, finalCardinalDirection))
                        {
                            // If the direction fits neither way along the road, it is compared
                            // with the leg's cardinal direction, with the rule reversed. Only when
                            // that also fails does the crash stay Undefined.
                            group = CrashGroup.Outgoing;
                        }
                        else if (fwsegment.ApproachingIntersection && DirectionsOppose(crashDir, finalCardinalDirection))
                        {
                            group = ProcessIncomingGroup(crashMile, legIndex, fwsegment.ApproachingIntersection);
                        }
                        else if (!fwsegment.ApproachingIntersection && DirectionsEqual(crashDir, finalCardinalDirection))
                        {
                            group = CrashGroup.Outgoing;
                        }
                        else if (!fwsegment.ApproachingIntersection && DirectionsOppose(crashDir, finalCardinalDirection))
                        {
                            group = ProcessIncomingGroup(crashMile, legIndex, fwsegment.ApproachingIntersection);
                        }
                        else
                        {
                            group = CrashGroup.Undefined;
                        }
                    }

                    // Group value 0 is Undefined.
                    if (group == 0)
                    {
                        _CountofUnknown++;
                    }
                    int intLegIndex = -1;
                    // The route of the leg the crash was first placed on. Any other leg on the
                    // same PR is the opposite side of that route.
                    int prNumber = _PRNos[legIndex];

                    if (_UserSettings.CDIntersectionBuffer > 0)
                    {
                        // Buffer feet become miles. An outgoing crash within half the buffer of
                        // the leg's milepoint moves to the other leg of its route as incoming. A
                        // 50 ft buffer, for example, reaches 25 ft, about 0.0047 miles, on each
                        // side.
                        decimal buffer = (decimal)_UserSettings.CDIntersectionBuffer / 5280;
                        if (group == CrashGroup.Outgoing)
                        {
                            if (Math.Abs(crashMile - _Milepoints[legIndex]) <= buffer / 2)
                            {
                                //if on intersecting route and in the intersection buffer
                                for (int i = 0; i < _TotalLegs; i++)
                                {
                                    int testPRNumber = _PRNos[i];
                                    if (prNumber == testPRNumber && i != legIndex)
                                    {
                                        // In the summary layout the moved crash goes to IncomingA,
                                        // the block nearest the intersection. If several legs
                                        // match, the last one in index order wins.
                                        group = CrashGroup.Incoming;
                                        if (_DiagramType == DiagramType.IncomingSummary)
                                        {
                                            group = CrashGroup.IncomingA;
                                        }
                                        finalCardinalDirection = _CardinalDirections[i];
                                        intLegIndex = i;
                                    }
                                }
                            }
                            if (intLegIndex > -1)
                            {
                                legIndex = intLegIndex;
                            }
                        }
                    }
                    else if (group == CrashGroup.Outgoing)
                    {
                        // With no buffer, only a crash exactly at the leg's milepoint is moved.
                        if (crashMile == _Milepoints[legIndex])
                        {
                            //if on intersecting route
                            for (int i = 0; i < _TotalLegs; i++)
                            {
                                int testPRNumber = _PRNos[i];
                                if (prNumber == testPRNumber && i != legIndex)
                                {
                                    group = CrashGroup.Incoming;
                                    if (_DiagramType == DiagramType.IncomingSummary)
                                    {
                                        group = CrashGroup.IncomingA;
                                    }
                                    finalCardinalDirection = _CardinalDirections[i];
                                    intLegIndex = i;
                                }
                            }
                        }
                        if (intLegIndex > -1)
                        {
                            legIndex = intLegIndex;
                        }
                    }


                    // Undefined crashes join the one Undefined entry; any other crash needs
                    // direction, leg, type and group all to match.
                    bool checkforcrash = false;
                    foreach (CrashPoint point in _CrashPoints)
                    {
                        if (group == CrashGroup.Undefined)
                        {
                            if (point.CrashGroup == group)
                            {
                                checkforcrash = true;
                                point.AddCrash(crashID, severity);
                                AddtoCrashTotals(severity, -1);
                            }
                        }
                        else
                        {
                            if (point.CardinalDirection == finalCardinalDirection)
                            {
                                if (point.LegIndex == legIndex)
                                {
                                    if (point.CrashType == crashType)
                                    {
                                        if (point.CrashGroup == group)
                                        {
                                            checkforcrash = true;
                                            point.AddCrash(crashID, severity);
                                            AddtoCrashTotals(severity, legIndex);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // With no match, a new entry is created already holding this crash. Either
                    // way, the totals count the crash once.
                    if (!checkforcrash)
                    {
                        CrashPoint crashpoint = new CrashPoint(group, finalCardinalDirection, legIndex, crashType, crashID, severity, fwsegName);
                        _CrashPoints.Add(crashpoint);
                        if (group == CrashGroup.Undefined)
                        {
                            AddtoCrashTotals(severity, -1);
                        }
                        else
                        {
                            AddtoCrashTotals(severity, legIndex);
                        }
                    }

                    counter++;
                }

                // The button caption shows the Undefined count, for example "3 Unknown".
                _UnknownButton.Text = _CountofUnknown + " Unknown";
            }
            catch (Exception err)
            {
                CommonUtils.DisplayException(err, this);
            }
            return true;
        }


        /// <summary>
        /// Processes the incoming group based on the crash MP.
        /// </summary>
        /// <param name="crashMP">The crash M.</param>
        /// <param name="legIndex">Index of the leg.</param>
        /// <param name="approaching">if set to <c>true</c> Crash is below intersection MP.</param>
        /// <returns>CrashGroup.</returns>
        private CrashGroup ProcessIncomingGroup(Decimal crashMP, int legIndex, bool approaching)
        {
            // In the fixed layout every incoming crash goes to the single Incoming block.
            if (_DiagramType == DiagramType.IncomingFixed)
                return CrashGroup.Incoming;

            Decimal mp = _Milepoints[legIndex];
            if (approaching)
            {
                // The block edges step away from the intersection by each block's feet converted
                // to miles. With mp 1.000 and 40 ft blocks the edges are about 0.99242, 0.98485
                // and 0.97727, so 0.995 is IncomingA, 0.99 IncomingB and 0.97 IncomingD.
                decimal firstbmp = mp - ((decimal)_UserSettings.CDBlock1) / 5280;
                decimal secondbmp = firstbmp - ((decimal)_UserSettings.CDBlock2) / 5280;
                decimal thirdbmp = secondbmp - ((decimal)_UserSettings.CDBlock3) / 5280;
                decimal fourthbmp = thirdbmp - ((decimal)_UserSettings.CDBlock4) / 5280;

                // Each block includes its edge nearest the intersection. An approaching-side crash
                // above mp matches no block and falls through to Undefined.
                if (crashMP <= mp && crashMP >= firstbmp)
                {
                    return CrashGroup.IncomingA;
                }

                if (crashMP < firstbmp && crashMP >= secondbmp)
                {
                    return CrashGroup.IncomingB;
                }

                if (crashMP < secondbmp && crashMP >= thirdbmp)
                {
                    return CrashGroup.IncomingC;
                }

                // Anything past the third edge goes to IncomingD.
                if (crashMP < thirdbmp)
                {
                    return CrashGroup.IncomingD;
                }
            }
            else
            {
                // Mirror of the approaching case for a leaving segment: the edges step up in
                // milepoint, and a crash below mp is Undefined.
                decimal firstemp = mp + ((decimal)_UserSettings.CDBlock1) / 5280;
                decimal secondemp = firstemp + ((decimal)_UserSettings.CDBlock2) / 5280;
                decimal thirdemp = secondemp + ((decimal)_UserSettings.CDBlock3) / 5280;
                decimal fourthemp = thirdemp + ((decimal)_UserSettings.CDBlock4) / 5280;

                if (crashMP >= mp && crashMP <= firstemp)
                {
                    return CrashGroup.IncomingA;
                }

                if (crashMP > firstemp && crashMP <= secondemp)
                {
                    return CrashGroup.IncomingB;
                }

                if (crashMP > secondemp && crashMP <= thirdemp)
                {
                    return CrashGroup.IncomingC;
                }

                if (crashMP > thirdemp)
                {
                    return CrashGroup.IncomingD;
                }
            }
            return CrashGroup.Undefined;
        }



        /// <summary>
        /// Populates the intersection radius list by querying the database for legal radius values.
        /// </summary>
        private void PopulateIntersectionRadiusList()
        {
            // The list is rebuilt from scratch on each call. Values that do not parse as decimals
            // are skipped, and repeated values are kept once.
            _IntersectionRadiusList = new List<decimal>();

            using (System.Data.DataTable dtble = DAL.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.CRASH_GetRadiusValues"))
            {

                if (dtble.Rows.Count > 0)
                {
                    foreach (DataRow dr in dtble.Rows)
                    {
                        decimal radius = 0;
                        if (Decimal.TryParse(dr["Radius"].ToSafeString(), out radius))
                        {
                            if (!_IntersectionRadiusList.Contains(radius))
                                _IntersectionRadiusList.Add(radius);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates the collision diagram.
        /// </summary>
        private void PopulateMap()
        {
            // The vertical start depends on the leg angles and the diagram type, so it is reset
            // before any template shape is placed.
            ResetYStart();
            // The multiplier is the incoming column's width in symbols: 3 for fixed (3 per row)
            // and 8 for summary (8 per row). The outgoing column starts to the right of it.
            int multiplier = 10;
            switch (_DiagramType)
            {
                case DiagramType.IncomingFixed:
                    _XStart = -160;
                    multiplier = 3;
                    break;
                case DiagramType.IncomingSummary:
                    _XStart = -310;
                    multiplier = 8;
                    break;
            }
            //clear layer for map and number displays
            _MapLayer.DRAROVELLayer.RevertAll();
            // RevertAll is called on each of the four layers before the new template is built, and
            // the field definitions below are then added.
            _NumberLabelLayer.DRAROVELLayer.RevertAll();
            _PolyLegLayer.DRAROVELLayer.RevertAll();
            _TopLayer.DRAROVELLayer.RevertAll();


            //add labels for crash counts on map
            ((DRAROVEL_LayerVector)_NumberLabelLayer.DRAROVELLayer).AddField("label", DRAROVEL_FieldType.Number, 0, 0);
            ((DRAROVEL_LayerVector)_NumberLabelLayer.DRAROVELLayer).AddField("CrashType", DRAROVEL_FieldType.Number, 0, 0);
            ((DRAROVEL_LayerVector)_NumberLabelLayer.DRAROVELLayer).AddField("Cardinal", DRAROVEL_FieldType.Number, 0, 0);
            ((DRAROVEL_LayerVector)_NumberLabelLayer.DRAROVELLayer).AddField("CrashGroup", DRAROVEL_FieldType.Number, 0, 0);
            ((DRAROVEL_LayerVector)_NumberLabelLayer.DRAROVELLayer).AddField("Severity", DRAROVEL_FieldType.Number, 0, 0);
            ((DRAROVEL_LayerVector)_NumberLabelLayer.DRAROVELLayer).AddField("LegIndex", DRAROVEL_FieldType.Number, 0, 0);
            ((DRAROVEL_LayerVector)_NumberLabelLayer.DRAROVELLayer).Params.Labels.Field = "label";
            ((DRAROVEL_LayerVector)_NumberLabelLayer.DRAROVELLayer).Params.Labels.OutlineWidth = 0;
            ((DRAROVEL_LayerVector)_NumberLabelLayer.DRAROVELLayer).Params.Labels.OutlineStyle = DRAROVEL_PenStyle.Clear;
            ((DRAROVEL_LayerVector)_NumberLabelLayer.DRAROVELLayer).Params.Labels.OutlineColor = Color.Black;;

            ((DRAROVEL_LayerVector)_PolyLegLayer.DRAROVELLayer).AddField("label", DRAROVEL_FieldType.String, 255, 0);
            ((DRAROVEL_LayerVector)_PolyLegLayer.DRAROVELLayer).Params.Labels.Field = "label";
            ((DRAROVEL_LayerVector)_PolyLegLayer.DRAROVELLayer).Params.Labels.Alignment = DRAROVEL_LabelAlignment.Follow;
            ((DRAROVEL_LayerVector)_PolyLegLayer.DRAROVELLayer).Params.Labels.Visible = true;
            
            ((DRAROVEL_LayerVector)_TopLayer.DRAROVELLayer).AddField("label", DRAROVEL_FieldType.String, 255, 0);
            ((DRAROVEL_LayerVector)_TopLayer.DRAROVELLayer).Params.Labels.Field = "label";
            ((DRAROVEL_LayerVector)_TopLayer.DRAROVELLayer).Params.Labels.Alignment = DRAROVEL_LabelAlignment.Follow;
            ((DRAROVEL_LayerVector)_TopLayer.DRAROVELLayer).Params.Labels.Visible = true;

            //add labels for map shapes
            ((DRAROVEL_LayerVector)_MapLayer.DRAROVELLayer).AddField("label", DRAROVEL_FieldType.Number, 0, 0);
            ((DRAROVEL_LayerVector)_MapLayer.DRAROVELLayer).AddField("CrashType", DRAROVEL_FieldType.Number, 0, 0);
            ((DRAROVEL_LayerVector)_MapLayer.DRAROVELLayer).AddField("Cardinal", DRAROVEL_FieldType.Number, 0, 0);
            ((DRAROVEL_LayerVector)_MapLayer.DRAROVELLayer).AddField("CrashGroup", DRAROVEL_FieldType.Number, 0, 0);
            ((DRAROVEL_LayerVector)_MapLayer.DRAROVELLayer).AddField("Severity", DRAROVEL_FieldType.Number, 0, 0);
            ((DRAROVEL_LayerVector)_MapLayer.DRAROVELLayer).AddField("LegIndex", DRAROVEL_FieldType.Number, 0, 0);
            ((DRAROVEL_LayerVector)_MapLayer.DRAROVELLayer).Params.Labels.Field = "label";
            ((DRAROVEL_LayerVector)_MapLayer.DRAROVELLayer).Params.Labels.Visible = true;

            // The shape lists and the leg dictionary are recreated for this build.
            DRAROVEL_SymbolList sl = new DRAROVEL_SymbolList();
            _Labelshapes = new List<DRAROVEL_Shape>();
            _Modelshapes = new List<DRAROVEL_Shape>();
            _3Dshapes = new List<DRAROVEL_Shape>();
            _LegShapes = new Dictionary<int, List<DRAROVEL_Shape>>();

            // The template is built in this order: road labels, block labels (summary only), the
            // grey band, the dashed line, the incoming blocks, the first triangle, the outgoing
            // block and the second triangle. Each leg then gets a copy.
            AddRoadLabels(multiplier);

            
            if (_DiagramType == DiagramType.IncomingSummary)
            {
                AddBlockLabels();
            }

            // The grey band runs from y 0 up to _YStart + 780, and from 50 left of _XStart to
            // beyond the outgoing column.
            DRAROVEL_Shape BaseLineArea = _PolyLegLayer.DRAROVELLayer.CreateShape(DRAROVEL_ShapeType.Polygon);
            BaseLineArea.Lock(DRAROVEL_Lock.Extent);
            BaseLineArea.AddPart();
            BaseLineArea.AddPoint(Utils.GisPoint(_XStart - _SeparatorSize - _SymbolSize / 2, 0));
            BaseLineArea.AddPoint(Utils.GisPoint(_XStart - _SeparatorSize - (_SymbolSize / 2), _YStart + 12 * _SymbolSize + 3 * _SeparatorSize));
            BaseLineArea.AddPoint(Utils.GisPoint(_XStart + (multiplier + 2) * _SymbolSize + 2 * _SeparatorSize + (_SymbolSize / 2), _YStart + 12 * _SymbolSize + 3 * _SeparatorSize));
            BaseLineArea.AddPoint(Utils.GisPoint(_XStart + (multiplier + 2) * _SymbolSize + 2 * _SeparatorSize + (_SymbolSize / 2), 0));
            BaseLineArea.Params.Area.Color = Color.Gray;
            BaseLineArea.Params.Area.OutlineWidth = 0;
            BaseLineArea.Unlock();
            _Modelshapes.Add(BaseLineArea);

            // The dashed line runs from the origin up to 80 plus half a symbol below the first
            // block row.
            DRAROVEL_Shape E_W_Line = _TopLayer.DRAROVELLayer.CreateShape(DRAROVEL_ShapeType.Arc);
            E_W_Line.Lock(DRAROVEL_Lock.Extent);
            E_W_Line.AddPart();
            E_W_Line.AddPoint(Utils.GisPoint(0, 0));
            E_W_Line.AddPoint(Utils.GisPoint(0, _YStart - 80 - (_SymbolSize / 2)));
            E_W_Line.Params.Line.Width = -6;
            E_W_Line.Params.Line.Color = Color.Black;
            E_W_Line.Params.Line.Style = DRAROVEL_PenStyle.Dash;
            E_W_Line.SetField("label", "Something Rd.");
            E_W_Line.Params.Labels.Value = "Something Rd.";
            E_W_Line.Unlock();
            _Modelshapes.Add(E_W_Line);


            // Summary blocks stack upward 200 apart: A at _YStart, B at +200, C at +400 and D at
            // +600.
            int BlockYCoord = _YStart;

            if (_DiagramType == DiagramType.IncomingFixed)
            {
                DrawBlock(_XStart, BlockYCoord, CrashGroup.Incoming);
                BlockYCoord += 3 * _SymbolSize + _SeparatorSize;
            }
            else
            {
                DrawBlock(_XStart, BlockYCoord, CrashGroup.IncomingA);
                BlockYCoord += 3 * _SymbolSize + _SeparatorSize;

                DrawBlock(_XStart, BlockYCoord, CrashGroup.IncomingB);
                BlockYCoord += 3 * _SymbolSize + _SeparatorSize;

                DrawBlock(_XStart, BlockYCoord, CrashGroup.IncomingC);
                BlockYCoord += 3 * _SymbolSize + _SeparatorSize;

                DrawBlock(_XStart, BlockYCoord, CrashGroup.IncomingD);
                BlockYCoord += 3 * _SymbolSize;
            }

            // A triangle whose tip lies 80 plus half a symbol below the first row, centred on the
            // incoming column, with its base along that column's lower edge.
            DRAROVEL_Shape whiteLine = _TopLayer.DRAROVELLayer.CreateShape(DRAROVEL_ShapeType.Polygon);
            whiteLine.Lock(DRAROVEL_Lock.Extent);
            whiteLine.AddPart();
            whiteLine.AddPoint(Utils.GisPoint(_XStart - (_SymbolSize / 2) + (multiplier * _SymbolSize / 2), _YStart - 80 - (_SymbolSize / 2)));
            whiteLine.AddPoint(Utils.GisPoint(_XStart - (_SymbolSize / 2), _YStart - (_SymbolSize / 2)));
            whiteLine.AddPoint(Utils.GisPoint(_XStart + (multiplier * _SymbolSize) - (_SymbolSize / 2), _YStart - (_SymbolSize / 2)));
            whiteLine.Params.Area.Color = Color.Black;
            whiteLine.Unlock();
            _Modelshapes.Add(whiteLine);

            // The outgoing column starts at _YStart + 200, one block height plus a separator up,
            // and one separator right of the incoming column.
            BlockYCoord = _YStart + 3 * _SymbolSize + _SeparatorSize;
            DrawBlock(_XStart + (multiplier * _SymbolSize) + _SeparatorSize, BlockYCoord, CrashGroup.Outgoing);

            // A triangle sitting on the top edge of the outgoing column's eight rows of three,
            // with its tip 90 beyond that edge.
            DRAROVEL_Shape blackLine = _TopLayer.DRAROVELLayer.CreateShape(DRAROVEL_ShapeType.Polygon);
            blackLine.Lock(DRAROVEL_Lock.Extent);
            blackLine.AddPart();
            blackLine.AddPoint(Utils.GisPoint(_XStart + (multiplier * _SymbolSize) + _SeparatorSize - (_SymbolSize / 2), BlockYCoord + (8 * _SymbolSize) - (_SymbolSize / 2)));
            blackLine.AddPoint(Utils.GisPoint(_XStart + 3 * _SymbolSize + _SeparatorSize + multiplier * _SymbolSize - (_SymbolSize / 2), BlockYCoord + (8 * _SymbolSize) - (_SymbolSize / 2)));
            blackLine.AddPoint(Utils.GisPoint(_XStart + (multiplier + 1) * _SymbolSize + _SeparatorSize, BlockYCoord + (9 * _SymbolSize)));
            blackLine.Params.Area.Color = Color.Black;
            blackLine.Unlock();
            _Modelshapes.Add(blackLine);



            // Each leg gets copies rotated by its angle in degrees.
            for (int i = 0; i < _TotalLegs; i++)
            {
                CopyLeg(_CardinalDirections[i], _Degrees[i], i);
            }

            // The templates stay on their layers but are hidden, so only the per-leg copies show.
            foreach (DRAROVEL_Shape s in _Modelshapes)
            {
                s.IsHidden = true;
            }

            _Viewer.ZoomChange += _Viewer_ZoomChange;

            // Count labels get the display font size, then marker sizes are set for the current
            // zoom.
            ResetImageLabelSize(10);
            _Viewer.Update();
            ResetImageSize();


        }

        /// <summary>
        /// Saves the user data.
        /// </summary>
        private void SaveUserData()
        {
            try
            {
                // Errors while saving are shown rather than thrown.
                _UserSettings.Save();
            }
            catch (Exception err)
            {
                CommonUtils.DisplayException(err, this);
            }
        }

        /// <summary>
        /// Sets the map mode toolbar buttons.
        /// </summary>
        private void SetMapModeToolbarButtons()
        {
            // Each mode button is checked exactly when the viewer is in its mode: Select, Drag or
            // Zoom.
            _SelectButton.Checked = (_Viewer.Mode == DRAROVEL_ViewerMode.Select);
            _PanButton.Checked = (_Viewer.Mode == DRAROVEL_ViewerMode.Drag);
            _ZoomButton.Checked = (_Viewer.Mode == DRAROVEL_ViewerMode.Zoom);
        }

        /// <summary>
        /// Zooms the out.
        /// </summary>
        private void ZoomOut()
        {
            if (_Viewer.IsEmpty) 
                return;

            Cursor currentCursor = Cursor;
            try 
            {
                Cursor = Cursors.WaitCursor;
                // Halving Zoom doubles the width of map shown.
                _Viewer.Zoom = _Viewer.Zoom / 2.0;
            }
            finally 
            {
                Cursor = currentCursor;
            }
        }

        /// <summary>
        /// Zooms to full extent.
        /// </summary>
        private void ZoomtoFullExtent()
        {
            if (_Viewer.IsEmpty) return;

            Cursor currentCursor = Cursor;
            try {
                Cursor = Cursors.WaitCursor;
                _Viewer.FullExtent();
            }
            finally {
                Cursor = currentCursor;
            }
        }



        #endregion

        #region Helpers

        //smartPropertyGrid prop methods
        private void PopulateSmartPropGrid(int prno, Decimal mp, string name, int cs)
        {
            // The whole grid is rebuilt each time from the values passed in and the latest totals.
            // Null count arrays are replaced with zeros so that Sum works before any load.
            _SmartPropertyGrid.Clear();

            if (_NumberOfPDOs == null)
            {
                _NumberOfPDOs = new int[8];
            }
            
            if (_NumberOfInjuries == null)
            {
                _NumberOfInjuries = new int[8];
            }
            
            if (_NumberOfFatals == null)
            {
                _NumberOfFatals = new int[8];
            }
            
            if (_NumberOfCrashes == null)
            {
                _NumberOfCrashes = new int[8];
            }

            VisualHint.SmartPropertyGrid.PropertyEnumerator mainCat = this._SmartPropertyGrid.AppendRootCategory(0, "Collision Diagram Input");
            VisualHint.SmartPropertyGrid.PropertyEnumerator cat;

            //date category
            VisualHint.SmartPropertyGrid.PropertyEnumerator dateCat = this._SmartPropertyGrid.AppendSubCategory(mainCat, 0, "Crash Dates");

            // The dates bind to the settings object by property name, so edits go straight into
            // StartDate and EndDate.
            cat = this._SmartPropertyGrid.AppendProperty(dateCat, (int)PropertyIDs.StartDate, "Start Date", _UserSettings, "StartDate", "");
            cat = this._SmartPropertyGrid.AppendProperty(dateCat, (int)PropertyIDs.EndDate, "End Date", _UserSettings, "EndDate", "");
            cat = this._SmartPropertyGrid.AppendManagedProperty(dateCat, (int)PropertyIDs.StartDate, "Animal Crashes",
                                                                typeof (string),
                                                                _CrashModuleManager.AnimalCrashesIncluded
                                                                    ? "Included"
                                                                    : "Excluded",
                                                                "");
            this._SmartPropertyGrid.EnableProperty(cat, false);

            // radius category
            VisualHint.SmartPropertyGrid.PropertyEnumerator radiusCat = this._SmartPropertyGrid.AppendSubCategory(mainCat, 0, "Current Radius");

            // The radius list is fetched again on every rebuild, and its values are the only
            // choices in the Radius (ft.) list.
            PopulateIntersectionRadiusList();
            var intersectionValues = (from decimal i in _IntersectionRadiusList select i as object).ToArray();
            cat = this._SmartPropertyGrid.AppendProperty(radiusCat, (int)PropertyIDs.Radius, "Radius (ft.)", this, "UserIntRadius", string.Empty, new Attribute[] { new VisualHint.SmartPropertyGrid.PropertyValueDisplayedAsAttribute(false, intersectionValues) });
            cat.Property.Feel = this._SmartPropertyGrid.GetRegisteredFeel("list");
            cat.Property.Tag = "Radius";

            // The buffer is capped at the whole-number radius; a 250 ft radius, for example,
            // allows 0 to 250.
            cat = this._SmartPropertyGrid.AppendProperty(radiusCat, (int)PropertyIDs.IntersectionBuffer, "Interior Buffer (ft.)", _UserSettings, "CDIntersectionBuffer", "The interior buffer of intersection which will locate crashes that are inside this buffer into an Incoming block. Basically, making sure crashes inside buffer do not end up in an outgoing block.");
            cat.Property.Value.Validator = new VisualHint.SmartPropertyGrid.PropertyValidatorMinMax(0, _RadiusAsInt);
            cat.Property.Tag = "IntBuffer";

            // current intersection category
            VisualHint.SmartPropertyGrid.PropertyEnumerator IntCat = this._SmartPropertyGrid.AppendSubCategory(mainCat, 0, "Current Intersection");
            VisualHint.SmartPropertyGrid.PropertyEnumerator prop;

            // PR and CS each get an edit-with-button editor and a range of 0 to 99999999. Their
            // child name rows open the intersection search and stay disabled while no name is
            // known.
            cat = prop = this._SmartPropertyGrid.AppendManagedProperty(IntCat, (int)PropertyIDs.PR, "PR Number",
                                                                       typeof (int), prno, "");
            cat.Property.Feel = this._SmartPropertyGrid.GetRegisteredFeel("editbutton");
            cat.Property.Value.Validator = new VisualHint.SmartPropertyGrid.PropertyValidatorMinMax(0, 99999999);
            prop.Property.Tag = "PR";
            
            cat = this._SmartPropertyGrid.AppendManagedProperty(prop, (int)PropertyIDs.IntersectionName,
                                                                "Intersection Name", typeof (string), name, "");
            cat.Property.Feel = this._SmartPropertyGrid.GetRegisteredFeel("editbutton");
            cat.Property.Tag = "Intersection";
            if (name == "")
                this._SmartPropertyGrid.EnableProperty(cat, false);


            cat = this._SmartPropertyGrid.AppendManagedProperty(prop, (int)PropertyIDs.MP, "Int. Milepoint",
                                                                typeof (decimal), mp, "");
            this._SmartPropertyGrid.EnableProperty(cat, false);

            cat = prop = this._SmartPropertyGrid.AppendManagedProperty(IntCat, (int)PropertyIDs.CS, "CS Number",
                                                                       typeof (int), cs, "");
            cat.Property.Feel = this._SmartPropertyGrid.GetRegisteredFeel("editbutton");
            cat.Property.Value.Validator = new VisualHint.SmartPropertyGrid.PropertyValidatorMinMax(0, 99999999);
            cat.Property.Tag = "CS";

            cat = this._SmartPropertyGrid.AppendManagedProperty(prop, (int)PropertyIDs.CSIntersectionName,
                                                                "Intersection Name", typeof (string), name, "");
            cat.Property.Feel = this._SmartPropertyGrid.GetRegisteredFeel("editbutton");
            cat.Property.Tag = "CSIntersection";
            if (name == "")
                this._SmartPropertyGrid.EnableProperty(cat, false);


            cat = this._SmartPropertyGrid.AppendManagedProperty(prop, (int)PropertyIDs.CSMP, "Int. Milepoint",
                                                                typeof (decimal), mp, "");
            this._SmartPropertyGrid.EnableProperty(cat, false);

            //severity statistics category
            VisualHint.SmartPropertyGrid.PropertyEnumerator segmentCat = this._SmartPropertyGrid.AppendSubCategory(IntCat,
                0, "Severity Statistics");
            // Each total adds the per-leg sum to the Undefined count, the same way the
            // whole-intersection report row does.
            cat = this._SmartPropertyGrid.AppendManagedProperty(segmentCat, (int)PropertyIDs.PDOs, "PDOs",
                                                                typeof (int), _NumberOfPDOs.Sum() + _NumberOfPDOsUnknownLeg, "");
            this._SmartPropertyGrid.EnableProperty(cat, false);

            cat = this._SmartPropertyGrid.AppendManagedProperty(segmentCat, (int)PropertyIDs.Injuries,
                                                                "Injuries", typeof (int), _NumberOfInjuries.Sum() + _NumberOfInjuriesUnknownLeg, "");
            this._SmartPropertyGrid.EnableProperty(cat, false);

            cat = this._SmartPropertyGrid.AppendManagedProperty(segmentCat, (int)PropertyIDs.Fatals,
                                                                "Fatals", typeof (int), _NumberOfFatals.Sum() + _NumberOfFatalsUnknownLeg, "");
            this._SmartPropertyGrid.EnableProperty(cat, false);

            cat = this._SmartPropertyGrid.AppendManagedProperty(segmentCat, (int)PropertyIDs.Total,
                                                                "Total Crashes", typeof (int), _NumberOfCrashes.Sum() + _NumberOfCrashesUnknownLeg, "");
            this._SmartPropertyGrid.EnableProperty(cat, false);

            //block category
            VisualHint.SmartPropertyGrid.PropertyEnumerator blockCat = this._SmartPropertyGrid.AppendSubCategory(mainCat,
                (int)PropertyIDs.DistanceSection, "Distances (ft.) of Summarized Incoming Blocks");
            // Blocks 1 to 3 can be edited up to the radius. Block 4 is shown disabled because
            // CalculateBlock4 derives it.
            cat = this._SmartPropertyGrid.AppendProperty(blockCat, (int)PropertyIDs.FirstBlock, FIRST,
                                                         _UserSettings, "CDBlock1", "The Block closest to the intersection.");
            cat.Property.Value.Validator = new VisualHint.SmartPropertyGrid.PropertyValidatorMinMax(0, _RadiusAsInt);
            cat.Property.Tag = FIRST;

            cat = this._SmartPropertyGrid.AppendProperty(blockCat, (int)PropertyIDs.SecondBlock, SECOND,
                                                         _UserSettings, "CDBlock2", "Second closest Block to the intersection.");
            cat.Property.Value.Validator = new VisualHint.SmartPropertyGrid.PropertyValidatorMinMax(0, _RadiusAsInt);
            cat.Property.Tag = SECOND;

            cat = this._SmartPropertyGrid.AppendProperty(blockCat, (int)PropertyIDs.ThirdBlock, THIRD,
                                                         _UserSettings, "CDBlock3", "Third closest Block to the intersection.");
            cat.Property.Value.Validator = new VisualHint.SmartPropertyGrid.PropertyValidatorMinMax(0, _RadiusAsInt);
            cat.Property.Tag = THIRD;

            cat = this._SmartPropertyGrid.AppendProperty(blockCat, (int)PropertyIDs.FourthBlock, FOURTH,
                                                         _UserSettings, "CDBlock4", "Block farthest from the intersection.");
            this._SmartPropertyGrid.EnableProperty(cat, false);

            cat = this._SmartPropertyGrid.AppendManagedProperty(blockCat, (int)PropertyIDs.BlankLine, "          =",
                                                                typeof (string), "-----", "");
            this._SmartPropertyGrid.EnableProperty(cat, false);

            // The radius is shown as text here, and CalculateBlock4 parses it back from this line.
            cat = this._SmartPropertyGrid.AppendManagedProperty(blockCat, (int)PropertyIDs.BlockTotal, "Radius (ft.)",
                                                                typeof (string), _Radius.ToSafeString(), "");
            this._SmartPropertyGrid.EnableProperty(cat, false);


            this._SmartPropertyGrid.AdjustLabelColumn();
            this._SmartPropertyGrid.Refresh();
        }

        private void ResetImageSize()
        {
            // Only leg shapes on _MapLayer are resized; each gets the zoom-based size plus 2.
            int stackLayerSize = (int)(_Viewer.Zoom * -_SymbolSize);
            foreach (KeyValuePair<int, List<DRAROVEL_Shape>> shapes in _LegShapes)
            {
                foreach (DRAROVEL_Shape shape in shapes.Value)
                {
                    if (shape.Layer == _MapLayer.DRAROVELLayer)
                    {
                        shape.Params.Marker.Size = stackLayerSize + 2;
                    }
                }
            }
        }

        private void ResetImageLabelSize(int size)
        {
            // Count labels get bold yellow text of the given size.
            foreach (DRAROVEL_Shape s in _Labelshapes)
            {
                if (s.Layer == _NumberLabelLayer.DRAROVELLayer)
                {
                    s.Params.Labels.AssignSizeToFont(size);
                    s.Params.Labels.Color = Color.Black;
                    s.Params.Labels.FontColor = Color.Yellow;
                    s.Params.Labels.AssignStyleToFont(FontStyle.Bold);
                    s.Params.Labels.OutlineStyle = DRAROVEL_PenStyle.Clear;
                    s.Params.Labels.OutlineColor = Color.Black;
                }
            }
        }

        private void ResetRoadLabelSize(int size)
        {
            // Applies to label copies on _PolyLegLayer.
            foreach (DRAROVEL_Shape s in _Labelshapes)
            {
                if (s.Layer == _PolyLegLayer.DRAROVELLayer)
                {
                    s.Params.Labels.AssignSizeToFont(size);
                }
            }
        }

        private void ResetBlockLabelSize(int size)
        {
            // Picks out block labels by their BlockSize tag, whatever layer they sit on.
            foreach (DRAROVEL_Shape s in _Labelshapes)
            {
                if ((LineField)s.Tag == LineField.BlockSize)
                {
                    s.Params.Labels.AssignSizeToFont(size);
                }
            }
        }

        private void SetFontSizeForPrinting()
        {
            // The print sizes are smaller than the display sizes: 3 for counts and 5 for block and
            // road labels, against 10, 9 and 9 on screen.
            ResetImageLabelSize(3);
            ResetBlockLabelSize(5);
            ResetRoadLabelSize(5);
        }

        /// <summary>
        /// Sets the name of the intersection from the database input.
        /// </summary>
        private void SetIntersectionName()
        {
            // With no matching row the previous name stays, and the title and report subheader
            // keep showing it.
            if (PointID.IsNullOrEmpty())
                return;

            string sqlText = "SELECT * FROM dbo.Intersection WHERE ID=@PointID ";

            DataTable dtble = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sqlText, "@PointID", PointID);

            if (dtble.Rows.Count > 0)
            {
                DataRow dr = dtble.Rows[0];
                _IntersectionName = dr["Name"].ToSafeString();
            }

            Text = "Collision Diagram: " + _IntersectionName;
        }

        private void ResetFontSizeForDisplay()
        {
            ResetImageLabelSize(10);
            ResetBlockLabelSize(9);
            ResetRoadLabelSize(9);
        }

        /// <summary>
        /// Resets the Y start point so it is adjusted for leg degrees.
        /// </summary>
        private void ResetYStart()
        {
            // sector becomes the smallest angle between any two legs, capped at 90. Each
            // difference is also tried with 360 added to cover the wrap, so legs at 350 and 10
            // degrees give 20.
            double sector = 90;

            //find closest angles between legs. This will be the direction the symbols are assigned.
            for (int i = 0; i < _TotalLegs; i++)
            {
                double angle = _Degrees[i];
                for (int j = 0; j < _TotalLegs; j++)
                {
                    if (i != j)
                    {
                        if (Math.Abs(angle - _Degrees[j]) < sector)
                        {
                            sector = Math.Abs(angle - _Degrees[j]);
                        }
                        if (Math.Abs(angle + 360 - _Degrees[j]) < sector)
                        {
                            sector = Math.Abs(angle + 360 - _Degrees[j]);
                        }
                    }
                }
            }
            double max = -68.2121034494;
            double a = 0.0622160396449;
            double b = 8621.03923563;
            double c = -1.35558530634;

            // The result falls as sector grows: it tends toward b for very small angles and toward
            // max for large ones. For sector 90 it comes to about 234, which the fixed layout
            // halves to 117.
            int result = (int)((max * a + b * Math.Pow(sector, c)) / (a + Math.Pow(sector, c)));
            if (_DiagramType == DiagramType.IncomingFixed)
            {
                result = result / 2;
            }
            _YStart = result;
        }

        /// <summary>
        /// Sets the report engine fields to date and radius start at user values.
        /// </summary>
        private void SetReportEngineFields()
        {
            // Copies the dates, intersection name and radius used for this diagram onto the report
            // engine before its viewer opens.
            _ReportEngine.MinUserCrashDate = _UserSettings.StartDate;
            _ReportEngine.MaxUserCrashDate = _UserSettings.EndDate;
            _ReportEngine.UserIntName = _IntersectionName;
            _ReportEngine.UserIntRadius = _Radius;
        }

        /// <summary>
        /// Toggles the fixed and summary diagrams, and sends it to the user settings.
        /// </summary>
        private void ToogleFixedAndSummaryDiagrams()
        {
            // The layout choice is saved in the settings, and the diagram reloads with it when an
            // intersection is set.
            if (_DiagramType == DiagramType.IncomingFixed)
            {
                _DiagramType = DiagramType.IncomingSummary;
                _UserSettings.CDSummaryDiagram = true;
            }
            else
            {
                _DiagramType = DiagramType.IncomingFixed;
                _UserSettings.CDSummaryDiagram = false;
            }
            if (!PointID.IsNullOrEmpty())
            {
                LoadIntersection();
            }
        }

        /// <summary>
        /// Views the crashes related to an intersection by creating a crash data interface form.
        /// </summary>
        private void ViewCrashes(System.Data.DataTable dataTable, string formCaption)
        {
            try
            {
                // The crash list window receives the ID table and its own caption, and opens
                // modeless over this form.
                CrashDataInterfaceForm frm = new CrashDataInterfaceForm(_CrashModuleManager, _UserSettings, dataTable, formCaption);

                frm.StartPosition = FormStartPosition.Manual;
                // Centres the child on this form: with this form at (100, 50) sized 1161 x 1013
                // and a child of 800 x 600, the child goes to (280, 256).
                frm.Location = new Point((Location.X + (Width - frm.Width) / 2), (Location.Y + (Height - frm.Height) / 2));

                frm.Show(this);
            }
            catch (Exception err)
            {
                CommonUtils.DisplayException(err, this);
            }

        }
        #endregion


        /// <summary>
        /// Fixed shows one Incoming block; summary splits incoming crashes into four distance
        /// blocks.
        /// </summary>
        private enum DiagramType
        {
            IncomingFixed = 0,
            IncomingSummary = 1
        }

        /// <summary>
        /// Group values are stored as shape fields and compared as ints, and value 0 is tested
        /// directly as Undefined.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(EnumDescriptionTypeConverter<CrashGroup>))]
        private enum CrashGroup
        {
            Undefined = 0,
            Outgoing = 1,
            Incoming = 2,
            [System.ComponentModel.Description("Incoming 1st Block")]
            IncomingA = 3,
            [System.ComponentModel.Description("Incoming 2nd Block")]
            IncomingB = 4,
            [System.ComponentModel.Description("Incoming 3rd Block")]
            IncomingC = 5,
            [System.ComponentModel.Description("Incoming 4th Block")]
            IncomingD = 6,
        }

        #region property IDs

        /// <summary>
        /// IDs that FindProperty uses to locate each grid row.
        /// </summary>
        private enum PropertyIDs
        {
            StartDate = -1,
            EndDate = -2,
            Radius = -3,
            PR = -4,
            IntersectionName = -5,
            MP = -6,
            IntersectionBuffer = -7,
            DistanceSection = -8,
            FirstBlock = -9,
            SecondBlock = -10,
            ThirdBlock = -11,
            FourthBlock = -12,
            BlankLine = -13,
            BlockTotal = -14,
            PDOs = -15,
            Injuries = -16,
            Fatals = -17,
            Total = -18,
            CS = -19,
            CSIntersectionName = -20,
            CSMP = 21
        }

        /// <summary>
        /// Stored in a shape's Tag as an IntPtr; it tells CopyLeg how to label a line copy.
        /// </summary>
        private enum LineField
        {
            EWRoadName,
            NRoadName,
            BlockSize
        }

        /// <summary>
        /// One entry of crashes sharing group, direction, leg and type. Severity holds the smallest
        /// value seen, and CopyLeg colours the symbol by it.
        /// </summary>
        private class CrashPoint
        {
            private IntLegDirection _CardinalDirection;
            private int _LegIndex;
            private CrashTypeLookupValue _CrashType;
            private CrashGroup _CrashGroup;
            private List<int> _CrashIds;
            private Severity _Severity;
            private string _FWSegName;

            public Severity Severity
            {
                get
                {
                    return _Severity;
                }
                set
                {
                    if (_Severity != value)
                        _Severity = value;
                }
            }

            public List<int> CrashIds
            {
                get
                {
                    return _CrashIds;
                }
                set
                {
                    if (_CrashIds != value)
                        _CrashIds = value;
                }
            }

            public CrashGroup CrashGroup
            {
                get
                {
                    return _CrashGroup;
                }
                set
                {
                    if (_CrashGroup != value)
                        _CrashGroup = value;
                }
            }

            public CrashTypeLookupValue CrashType
            {
                get
                {
                    return _CrashType;
                }
                set
                {
                    if (_CrashType != value)
                        _CrashType = value;
                }
            }

            public int LegIndex
            {
                get
                {
                    return _LegIndex;
                }
                set
                {
                    if (_LegIndex != value)
                        _LegIndex = value;
                }
            }

            public IntLegDirection CardinalDirection
            {
                get
                {
                    return _CardinalDirection;
                }
                set
                {
                    if (_CardinalDirection != value)
                        _CardinalDirection = value;
                }
            }

            public string FWSegName
            {
                get
                {
                    return _FWSegName;
                }
                set
                {
                    if (_FWSegName != value)
                        _FWSegName = value;
                }
            }

            internal CrashPoint(CrashGroup group, IntLegDirection cardinalDirection, int legIndex, CrashTypeLookupValue crashType, int crashID, Severity severity, string fwsegname)
            {
                //actual properties
                _CrashGroup = group;
                _CardinalDirection = cardinalDirection;
                _LegIndex = legIndex;
                _CrashType = crashType;
                _Severity = severity;
                _FWSegName = fwsegname;
                _CrashIds = new List<int>();
                _CrashIds.Add(crashID);
            }

            /// <summary>
            /// Adds a crash to the list if it isn't already added.
            /// </summary>
            /// <param name="crashID">The crash ID.</param>
            /// <param name="severity">The severity.</param>
            public void AddCrash(int crashID, Severity severity)
            {
                // IDs are appended without a duplicate check; the keyed ID tables built later drop
                // any repeats.
                _CrashIds.Add(crashID);
                if (severity < _Severity)
                {
                    _Severity = severity;
                }
            }
        }

        /// <summary>
        /// A road segment inside one leg's search window, holding its milepoint range and the leg's
        /// cardinal direction as its road direction.
        /// </summary>
        private class FWSegment
        {
            private int _ID;
            private int _LegIndex;
            private Decimal _BMP;
            private Decimal _EMP;
            private int _PRNo;
            private IntLegDirection _RoadDir;
            private bool _ApproachingIntersection;

            /// <summary>
            /// True for segments below the intersection milepoint, taken from the ascending flag.
            /// On these segments, travel with the road approaches the intersection.
            /// </summary>
            public bool ApproachingIntersection
            {
                get
                {
                    return _ApproachingIntersection;
                }
                set
                {
                    if (_ApproachingIntersection != value)
                    {
                        _ApproachingIntersection = value;
                    }
                }
            }

            public IntLegDirection RoadDir
            {
                get
                {
                    return _RoadDir;
                }
                set
                {
                    if (_RoadDir != value)
                        _RoadDir = value;
                }
            }

            public int PRNo
            {
                get
                {
                    return _PRNo;
                }
                set
                {
                    if (_PRNo != value)
                        _PRNo = value;
                }
            }

            public Decimal EMP
            {
                get
                {
                    return _EMP;
                }
                set
                {
                    if (_EMP != value)
                        _EMP = value;
                }
            }

            public Decimal BMP
            {
                get
                {
                    return _BMP;
                }
                set
                {
                    if (_BMP != value)
                        _BMP = value;
                }
            }

            public int LegIndex
            {
                get
                {
                    return _LegIndex;
                }
                set
                {
                    if (_LegIndex != value)
                        _LegIndex = value;
                }
            }

            public int ID
            {
                get
                {
                    return _ID;
                }
                set
                {
                    if (_ID != value)
                        _ID = value;
                }
            }

            internal FWSegment(int id, Decimal bmp, Decimal emp, int prno, int legIndex, IntLegDirection roadDir, bool ascending)
            {
                _ID = id;
                _BMP = bmp;
                _EMP = emp;
                _PRNo = prno;
                _LegIndex = legIndex;
                _RoadDir = roadDir;
                _ApproachingIntersection = ascending;
            }
        }
        #endregion
    }
}
