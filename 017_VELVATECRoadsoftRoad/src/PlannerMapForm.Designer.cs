using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.IO;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;
using System.Windows.Forms;

using DALRINOR.Common;
using DALRINOR.Common.DB;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Entity.Core;
using DALRINOR.Entity.Core.Entities;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.Extensions;
using DALRINOR.WinForms.Controls;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Layers;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Reports;
using VELVATEC.Roadsoft.Report.Dashboard;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Road.OM.Data;
using static VELVATEC.Roadsoft.Road.OM.Strategy.Planner;
using Segment = VELVATEC.Roadsoft.Road.OM.Strategy.Planner.Segment;
using VELVATEC.Roadsoft.Road.Properties;
using VELVATEC.Roadsoft.Shared.DS.Logic;
using VELVATEC.Tatuk;

namespace VELVATEC.Roadsoft.Road
{
    public class PlannerMapForm : RSLDCBaseDockableForm
    {
        protected PlannerDataManager _DataManager;

        protected ViewManager _ViewManager;
        protected RSMapLayer _RoadLayer;
        private ScratchMapLayer _FilterScratchLayer;
        private ScratchMapLayer _ConditionScratchLayer;
        private ScratchMapLayer _IntersectionScratchLayer;
        private ScratchMapLayer _SelectedScratchLayer;
        private Dictionary<int, string> _ToolTipDictionary;
        private MapRectangleRubberband _RectangleRubberband;

        protected Color _SelectedColor = Color.Yellow;
        protected Color _CandidateColor;
        protected Color _SamePavementColor;
        private string _CurrentTooltip;
        private Int32 _SelectedWidth = -7;
        private Int32 _StandardWidth = -5;

        private Dictionary<int, DRAROVEL_Shape> _FilterShapes;
        private List<int> _SelectedSegmentIDs;
        private bool[] _RatingsVisible;
        private System.Data.DataTable _ReportDataTable;

        private VELVATEC.Roadsoft.Road.OM.Strategy.Planner.Project _RightClickProject;

        /// <summary>
        /// Constructor
        /// </summary>
        public PlannerMapForm(ViewManager viewManager, PlannerDataManager dataManager)
        {
            InitializeComponent();

            // We're allowing the code to select the images for our buttons instead
            // of designer.
            _SelectButton.Image = Roadsoft.Shared.Properties.Resources.cursor;
            _PanButton.Image = Roadsoft.Shared.Properties.Resources.pan_big;
            _ZoomButton.Image = Roadsoft.Shared.Properties.Resources.zoom_fit_big;
            _ZoomExButton.Image = Roadsoft.Shared.Properties.Resources.zoom_extend_big;
            _ZoomOutButton.Image = Roadsoft.Shared.Properties.Resources.zoom_out_big;
            _ZoomToFullExtentButton.Image = Roadsoft.Shared.Properties.Resources.Zoom_to_Full_Extent_Big;
            _ZoomToSelectionButton.Image = Roadsoft.Shared.Properties.Resources.zoom_gps_big;
            _ChangeMapBackgroundColorButton.Image = VELVATEC.Roadsoft.Road.Properties.Resources.map_refresh;
            _ZoomInButton.Image = Roadsoft.Shared.Properties.Resources.zoom_in_big;

			// Rescale toolstrip icons if system is using high DPI.
			if (DeviceDpi > 96)
			{
				var zoomExButtonImage = _SelectButton.Image.RescaleImageForHighDPI(this);
				// The new image will be the size we need to set the toolstrip item image size to.
				_MapToolStrip.ImageScalingSize = zoomExButtonImage.Size;
			}

			_RectangleRubberband = new MapRectangleRubberband(_Viewer);
            _RectangleRubberband.Finished += _Rubberband_Finished;
            _ViewManager = viewManager;
            _Viewer.SetCSByWKT(_ViewManager.Viewer.CS.FullWKT);

            _DataManager = dataManager;
            _DataManager.CandidatesChanged += _DataManager_CandidatesChanged;
            _DataManager.CurrentSubtypeChanged += _DataManager_CurrentSubtypeChanged;
            _DataManager.CurrentColorChanged += _DataManager_CurrentColorChanged;
            _DataManager.SelectionChanged += _DataManager_SelectionChanged;
            _DataManager.FlashShapes += _DataManager_FlashShape;
            _DataManager.CurrentProjectChanged += _DataManager_CurrentProjectChanged;
            _DataManager.ZoomRequest += _DataManager_ZoomRequest;
            _DataManager.PrintProjectRequest += _DataManager_PrintProjectRequest;
            _DataManager.PrintPlanRequest += _DataManager_PrintPlanRequest;

            Load += delegate
            {
                try
                {
                    SetMapModeToolbarButtons();

                    MouseWheel += MapForm_MouseWheel;
                    _Viewer.AutoCenter = false;
                    _Viewer.SelectionOutlineOnly = true;
                    _Viewer.SelectionWidth = -2;
                    _Viewer.SelectionColor = Color.Yellow;
                    _Viewer.BackColor = Color.FromArgb(_DataManager.UserSettings.PlannerViewerBackColor);

                    using (var hush = new HushHelper(_RatingContextMenu))
                    {
                        _OnlyDisplayCandidatesToolStripMenuItem.Checked = _DataManager.UserSettings.PlannerOnlyDisplayCandidates;
                    }

					_RatingsVisible = new bool[11];

					// Set the Ratings to visible initially
					for (int i = 0; i < 11; ++i)
					{
						_RatingsVisible[i] = true;
					}

					if (_DataManager.UserSettings.PlannerOnlyDisplayCandidates)
					{
						PopulateLegendWithOnlyCandidates();
					}

					SetupRoadLayer();
                    // Populate the segments for the initial state vector.
                    PopulateFilterSegments(true);
                }
                catch (Exception ex)
                {
                    ex.DisplayException(this);
                }
            };
            Shown += delegate
            {
                if (_DataManager.CurrentProject.Segments.Count == 0)
                {
                    ZoomtoFullExtent();
                }
            };
        }

        #region Properties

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

        public DRAROVEL_ViewerWnd Viewer
        {
            get { return _Viewer; }
        }

        public DataTable ReportDataTable
        {
            get { return _ReportDataTable; }
        }

		public TableLayoutPanel LegendTableLayoutPanel
		{
			get { return _LegendTableLayoutPanel; }
        }

        #endregion

        #region Event Handlers

        private void _CandidatesButton_Click(object sender, EventArgs e)
        {
        }

        private void _CheckAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var hush = new HushHelper(_RatingContextMenu))
            {
                _OnlyDisplayCandidatesToolStripMenuItem.Checked = false;
                _DataManager.UserSettings.PlannerOnlyDisplayCandidates = false;
                _DataManager.UserSettings.Save();
                UpdateAllCheckboxes(true);
            }
        }

        private void _ChangeMapBackgroundColorButton_Click(object sender, EventArgs e)
        {
            Color color = Color.Beige;

            if (_Viewer.BackColor.ToArgb() != color.ToArgb() &&
                MessageBox.Show("Would you like to reset the background color to the Default Color (Beige)?",
                    "Reset Background Color",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                _Viewer.BackColor = System.Drawing.Color.Beige;
                _Viewer.Update();
                _DataManager.UserSettings.PlannerViewerBackColor = System.Drawing.Color.Beige.ToArgb();
                _DataManager.UserSettings.Save();
                return;
            }

            var originalColor = _Viewer.BackColor;
            var color2 = GenerateNewColor(originalColor);
            if (color2 != originalColor)
            {
                _Viewer.BackColor = color2;
                _Viewer.Update();
                _DataManager.UserSettings.PlannerViewerBackColor = color2.ToArgb();
                _DataManager.UserSettings.Save();
            }
        }

        private void _UncheckAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var hush = new HushHelper(_RatingContextMenu))
            {
                _OnlyDisplayCandidatesToolStripMenuItem.Checked = false;
                _DataManager.UserSettings.PlannerOnlyDisplayCandidates = false;
                _DataManager.UserSettings.Save();
                UpdateAllCheckboxes(false);
            }
        }

        private void _CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (HushHelper.IsKeyHushed(_RatingContextMenu))
            {
                return;
            }

            var checkBox = (CheckBox)sender;
            int rating = int.Parse(checkBox.Tag.ToString());

            if (checkBox.Checked)
            {
                _RatingsVisible[rating] = true;
            }
            else
            {
                _RatingsVisible[rating] = false;
            }
            UpdateFilterShapeColors();
        }

        private void _OnlyDisplayCandidatesToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            if (HushHelper.IsKeyHushed(_RatingContextMenu))
            {
                return;
            }

            var check = (ToolStripMenuItem)sender;
            _DataManager.UserSettings.PlannerOnlyDisplayCandidates = check.Checked;
            _DataManager.UserSettings.Save();

            if (check.Checked)
            {
                UpdateFilterShapeColors();
            }
            else
            {
                UpdateAllCheckboxes(true);
            }
        }

        private void _OptionsButton_Click(object sender, EventArgs e)
        {
            _RatingContextMenu.Show(_OptionsButton, new Point(0, -_RatingContextMenu.Height));
        }
        private void _DataManager_CandidatesChanged(object sender, EventArgs e)
        {
            if (HushHelper.IsKeyHushed(MapLayer.UpdateHushSync))
            {
                return;
            }

            if (HushHelper.IsKeyHushed(this))
            {
                // Populate Filter Shapes
                UpdateFilterShapeColors();

                // Populate Selected Shapes
                PopulateSelectedSegments();

            }
            else
            {
                using (var dialog = new DALRINOR.Common.WinForms.LongProcessRunnerForm(delegate ()
                {
                    // Populate Filter Shapes
                    UpdateFilterShapeColors();

                    // Populate Selected Shapes
                    PopulateSelectedSegments();

                }, "Updating planner map..."))
                {
                    Cursor = Cursors.WaitCursor;
                    dialog.ShowDialog(this);
                    Cursor = Cursors.Default;
                }
            }
        }

        private void _DataManager_CurrentColorChanged(object sender, EventArgs e)
        {
            UpdateSelectedColorForCurrentProject();
        }

        private void _DataManager_CurrentProjectChanged(object sender, EventArgs e)
        {
            try
            {
                ZoomToProject();
                return;
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
                return;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void _DataManager_CurrentSubtypeChanged(object sender, EventArgs e)
        {
            PopulateFilterSegments();
        }

        private void _DataManager_FlashShape(object sender, EventArgs e)
        {
            _RoadLayer.FlashShapes(_DataManager.FlashUIDs);
        }

        private void _DataManager_PrintProjectRequest(object sender, EventArgs e)
        {
            PrintProjectMaps();
        }

        private void _DataManager_PrintPlanRequest(object sender, EventArgs e)
        {
            PrintProjectMaps(true);
        }

        private void _DataManager_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                foreach (var s in _DataManager.CurrentProject.Segments)
                {
                    var shp = (DRAROVEL_ShapeArc)((DRAROVEL_LayerVector)_SelectedScratchLayer.DRAROVELLayer).FindFirst(
                        _SelectedScratchLayer.DRAROVELLayer.Extent, "origUID=" + s.RoadOM.UID.ToString());
                    if (shp == null)
                    {
                        shp = (DRAROVEL_ShapeArc)((DRAROVEL_LayerVector)_RoadLayer.DRAROVELLayer).GetShape(s.RoadOM.UID);
                        if (shp != null)
                        {
                            int id = s.SegmentID;
                            if (!_SelectedSegmentIDs.Contains(id))
                            {
                                _SelectedSegmentIDs.Add(id);
                            }
                            var shp2 = (DRAROVEL_ShapeArc)((DRAROVEL_LayerVector)_SelectedScratchLayer.DRAROVELLayer).AddShape(shp.CreateCopy());
                            shp2.SetField("ID", id);
                            shp2.SetField("origUID", s.RoadOM.UID);
                            shp2.SetField("Label", "");
                            shp2.Params.Line.Color = Color.FromArgb(_DataManager.CurrentProject.Color);
                        }
                    }
                }
                for (int i = _SelectedSegmentIDs.Count - 1; i >= 0; --i)
                {
                    int id = _SelectedSegmentIDs[i];
                    bool foundit = false;
                    foreach (var p in _DataManager.CurrentProjects)
                    {
                        if (p.Segments.FirstOrDefault(x => x.RoadOM.ID == id) != null)
                        {
                            foundit = true;
                            break;
                        }
                    }
                    if (!foundit)
                    {
                        var shp = (DRAROVEL_ShapeArc)((DRAROVEL_LayerVector)_SelectedScratchLayer.DRAROVELLayer).FindFirst(
                            _SelectedScratchLayer.DRAROVELLayer.Extent, "ID=" + id.ToString());
                        if (shp != null)
                        {
                            shp.Delete();
                            _SelectedSegmentIDs.RemoveAt(i);
                        }
                    }
                }
                _Viewer.Update();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _DataManager_ZoomRequest(object sender, EventArgs e)
        {
            try
            {
                var ext = _RoadLayer.GetExtent(_DataManager.ZoomExtentUIDs);
                _Viewer.VisibleExtent = ext;
                _RoadLayer.FlashShapes(_DataManager.ZoomExtentUIDs);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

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
                else if (sender == _ZoomInButton)
                {
                    ZoomIn();
                }
                else if (sender == _ZoomToFullExtentButton)
                {
                    ZoomtoFullExtent();
                }
                else if (sender == _ZoomToSelectionButton)
                {
                    ZoomToProject();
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

        private void _Rubberband_Finished(object sender, EventArgs e)
        {
            try
            {
                bool hasAltKey = ((Control.ModifierKeys & Keys.Alt) == Keys.Alt);

                var selectionMode = MapSelectionMode.Select;
                if (hasAltKey)
                {
                    selectionMode = MapSelectionMode.Remove;
                }

                var ext = Extent.Create(_Viewer.ScreenToMapRect(_RectangleRubberband.MapRectangle));
                UpdateMapSelection(ext, selectionMode);
                _Viewer.Update();
                _RectangleRubberband.Enabled = false;
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _SamePavementButton_Click(object sender, EventArgs e)
        {
        }

        private void _Viewer_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    // Evaluate the tooltip.
                    var p = _Viewer.ScreenToMap(new Point(e.X, e.Y));
                    var shp = (DRAROVEL_ShapeArc)((DRAROVEL_LayerVector)_FilterScratchLayer.DRAROVELLayer).Locate(p, 5 / _Viewer.Zoom);
                    if (shp != null)
                    {
                        int id = (int)shp.GetField("ID");
                        if (_SelectedSegmentIDs.Contains(id))
                        {
                            _RightClickProject = null;
                            foreach (var project in _DataManager.CurrentProjects)
                            {
                                if (project.Segments.FirstOrDefault(s => s.SegmentID == id) != null)
                                {
                                    _RightClickProject = project;
                                    break;
                                }
                            }
                            _RightClickContextMenu.Show(Cursor.Position);
                        }
                    }
                    return;
                }

                if (_Viewer.Mode == DRAROVEL_ViewerMode.Select)
                {
                    _RectangleRubberband.Enabled = true;
                }
                else
                {
                    _RectangleRubberband.Enabled = false;
                }
                return;
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
                return;
            }
        }

        private void _Viewer_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // Evaluate the tooltip.
                var p = _Viewer.ScreenToMap(new Point(e.X, e.Y));
                var shp = (DRAROVEL_ShapeArc)((DRAROVEL_LayerVector)_FilterScratchLayer.DRAROVELLayer).Locate(p, 5 / _Viewer.Zoom);
                if (shp == null)
                {
                    _MapTooltip.SetToolTip(_Viewer, String.Empty);
                    _MapTooltip.Active = false;
                    _CurrentTooltip = string.Empty;
                    return;
                }
                else
                {
                    int id = (int)shp.GetField("ID");
                    string newToolTip = _ToolTipDictionary[id];
                    if (!string.IsNullOrEmpty(newToolTip) && _CurrentTooltip != newToolTip)
                    {
                        _MapTooltip.SetToolTip(_Viewer, newToolTip);
                        _MapTooltip.Active = true;
                        _CurrentTooltip = newToolTip;
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("Swallowed exception ({0}) Setting Milepoint Tooltip on map: {1}",
                    ex.GetType().Name, ex.ToHumanReadableString()), typeof(PlannerMapForm).Name);
            }
        }

        private void MapForm_MouseWheel(object sender, MouseEventArgs e)
        {
            try
            {
                if (!_Viewer.IsEmpty)
                {
                    double zoomfactor = e.Delta < 0 ? 0.8 : 1.25;
                    _Viewer.ZoomBy(zoomfactor, e.X, e.Y);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("Swallowed exception ({0}) responding to MouseWheel: {1}",
                    ex.GetType().Name, ex.ToHumanReadableString()), typeof(MapFWEdit).Name);
            }
        }

        /// <summary>
        /// PlannerMapForm Closing
        /// </summary>
        public void PlannerMapForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            _FilterScratchLayer = null;
            _IntersectionScratchLayer = null;
            _SelectedScratchLayer = null;
            _ConditionScratchLayer = null;
            MouseWheel -= MapForm_MouseWheel;
        }

        private void _SetProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_RightClickProject == null)
            {
                return;
            }
            _DataManager.CurrentProject = _RightClickProject;
            _RightClickProject = null;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// GenerateNewColor
        /// </summary>
        private Color GenerateNewColor(Color originalColor)
        {
            using (var dlg = new ColorDialog())
            {
                dlg.Color = originalColor;
                dlg.FullOpen = true;
                if (dlg.ShowDialog(this.ParentForm) == DialogResult.Cancel)
                    return originalColor;
                return dlg.Color;
            }
        }
		
        private void PrintProjectMaps(bool planRequest = false)
        {
            _DataManager.ProjectMaps.Clear();
            string imageFile = "Project_" + DateTime.Now.Year.ToString() + "_" +
                DateTime.Now.Month.ToString("0#") + "_" +
                DateTime.Now.Day.ToString("0#") + "_" +
                DateTime.Now.Hour.ToString("0#") + "_" +
                DateTime.Now.Minute.ToString("0#") + "_" +
                DateTime.Now.Second.ToString("0#")
                ;
            string imagePath = Path.Combine(Path.GetTempPath(), "Roadsoft\\Planner\\" + imageFile);

            if (!Directory.Exists(imagePath))
            {
                Directory.CreateDirectory(imagePath);
            }

            var reportEngine = new StrategyReportEngine(_DataManager.UserSettings.ReportFormSettings,
                _DataManager);
            reportEngine.Options = Make_ProjectImage(imagePath, planRequest);

            if (reportEngine.Options == null)
            {
                return;
            }

            var ds = new DataSet();
            ds.Tables.Add(_ReportDataTable);
            reportEngine.SetReportData(ds);

            using (var frm = new ReportEngineReportViewerForm(reportEngine))
            {
                frm.ShowDialog(this);
            }
        }

        public ReportEngineOptions Make_ProjectImage(string imagePath, bool entirePlan = false, bool planner = false)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                _FilterScratchLayer.Visible = false;
                DRAROVEL_LayerVector roadLayer = (DRAROVEL_LayerVector)_RoadLayer.DRAROVELLayer;
                roadLayer.Params.Labels.AssignSizeToFont(4);

                int year = _DataManager.Planner.BaseYear + _DataManager.CurrentPlan.Year - 1;
                string sYear = year.ToString();

                string subtype = _DataManager.CurrentPlan.Subtype.Subtype.Trim();
                string subtypeId = _DataManager.CurrentPlan.Subtype.ID.ToString();
                string treatment = _DataManager.CurrentPlan.Treatment.Name.Trim();
                string treatmentId = _DataManager.CurrentPlan.Treatment.TreatmentID.ToString();
                string baseFileName = sYear.PadRight(sYear.Length + 1) + subtypeId.PadRight(subtypeId.Length + 1) + treatmentId;

                ReportEngineOptions reportEngineOptions = null;
                var projects = _DataManager.CurrentProjects;
                if (planner)
                {
                    entirePlan = true;
                }
                else
                {
                    reportEngineOptions = CreateReportDataTableAndOptions();
                }

                if (!entirePlan)
                {
                    projects = new List<VELVATEC.Roadsoft.Road.OM.Strategy.Planner.Project>();
                    projects.Add(_DataManager.CurrentProject);
                }

                var plannerUIDs = new List<int>();
                foreach (var project in projects)
                {
                    var uids = new List<int>();
                    foreach (var segment in project.Segments)
                    {
                        uids.Add(segment.RoadOM.UID);
                        plannerUIDs.Add(segment.RoadOM.UID);
                    }
                    AddDataRowsToDataTable(project);
                    if (uids.Count > 0)
                    {
                        var ext = _RoadLayer.GetExtent(uids);
                        var imageFileName = Path.Combine(imagePath, baseFileName + "-" + project.SortOrder.ToString() + ".png");
                        _Viewer.ExportToImage(imageFileName, ext);
                        var image = Image.FromFile(imageFileName);
                        _DataManager.ProjectMaps.Add(new ProjectImageKey
                        {
                            Year = year,
                            SubType = subtype,
                            Treatment = treatment,
                            SortOrder = project.SortOrder
                        }, image);
                    };
                }

                if (planner && plannerUIDs.Count > 0)
                {
                    var ext = _RoadLayer.GetExtent(plannerUIDs);
                    var imageFileName = Path.Combine(imagePath, baseFileName + "-" + "All" + ".png");
                    _Viewer.ExportToImage(imageFileName, ext);
                    var image = Image.FromFile(imageFileName);
                    _DataManager.ProjectMaps.Add(new ProjectImageKey
                    {
                        Year = year,
                        SubType = subtype,
                        Treatment = treatment,
                        SortOrder = 0
                    }, image);
                }
                AddImagesToDataTable(planner);
                _FilterScratchLayer.Visible = true;

                roadLayer.Params.Labels.AssignSizeToFont(8);

                Cursor.Current = Cursors.Default;

                if (_ReportDataTable.Rows.Count == 0)
                {
                    MessageBox.Show(this, "The plan does not contain any projects with selected segments.",
                        "Plan Data Not Found", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return null;
                }
                return reportEngineOptions;
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
                return null;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        public void Make_ConditionImages(string imagePath, int calendarYear, bool isLaneMiles)
        {
            try
            {
                PopulateConditionSegments(isLaneMiles, calendarYear);
                _ConditionScratchLayer.Visible = true;
                _FilterScratchLayer.Visible = false;
                _SelectedScratchLayer.Visible = false;
                DRAROVEL_LayerVector roadLayer = (DRAROVEL_LayerVector)_RoadLayer.DRAROVELLayer;
                roadLayer.Params.Labels.AssignSizeToFont(4);

                string sYear = calendarYear.ToString();
                sYear = sYear.PadRight(sYear.Length + 1);

                string imageFileName = string.Empty;
                var uids = _DataManager.Planner.InitialStateVector.Select(seg => seg.RoadOM.UID).ToList();
                if (uids.Count > 0)
                {
                    var ext = _RoadLayer.GetExtent(uids);
                    imageFileName = Path.Combine(imagePath, sYear + "PlanCond.png");
                    _Viewer.ExportToImage(imageFileName, ext);
                    var image = Image.FromFile(imageFileName);

                    ConditionImageKey key = new ConditionImageKey { Year = calendarYear, Phase = Phase.PostTreatment };
                    _DataManager.RatingMaps.Add(key, image);
                    AddImagesToDataTable(key);
                    if (calendarYear == _DataManager.Planner.BaseYear)
                    {
                        PopulateConditionSegments(isLaneMiles, calendarYear, true);
                        imageFileName = Path.Combine(imagePath, sYear + "InitialCond.png");
                        _Viewer.ExportToImage(imageFileName, ext);
                        image = Image.FromFile(imageFileName);
                        _DataManager.RatingMaps.Add(new ConditionImageKey { Year = calendarYear, Phase = Phase.PreTreatment }, image);
                    }
                }

                _FilterScratchLayer.Visible = true;
                _SelectedScratchLayer.Visible = true;
                _ConditionScratchLayer.Visible = false;
                roadLayer.Params.Labels.AssignSizeToFont(8);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void AddImagesToDataTable(ConditionImageKey key)
        {
            var dr = _ReportDataTable.Select("ProjYear = " + key.Year.ToString()).First();
            dr["ConditionMap"] = _DataManager.RatingMaps[key].ConvertToByteArray();
            _ReportDataTable.AcceptChanges();
        }

        private void AddImagesToDataTable(bool planner = false)
        {
            Tuple<string, string, string> currentData = Tuple.Create(string.Empty, string.Empty, string.Empty);
            int currentSortOrder = 0;
            for (int i = 0; i < _ReportDataTable.Rows.Count; ++i)
            {
                if (planner)
                {
                    ProjectImageKey pKey = new ProjectImageKey
                    {
                        Year = (int)_ReportDataTable.Rows[i]["ProjYear"],
                        SubType = ((string)_ReportDataTable.Rows[i]["SubTypeName"]).Trim(),
                        Treatment = ((string)_ReportDataTable.Rows[i]["Treatment"]).Trim(),
                        SortOrder = 0
                    };

                    if (!Tuple.Create(pKey.SubType, pKey.Treatment, pKey.Year.ToString()).Equals(currentData))
                    {
                        currentSortOrder = 0;
                        _ReportDataTable.Rows[i]["ProjectMap"] = _DataManager.ProjectMaps[pKey].ConvertToByteArray();
                        currentData = Tuple.Create(pKey.SubType, pKey.Treatment, pKey.Year.ToString());
                    }
                }
                else
                {
                    ProjectImageKey pKey = new ProjectImageKey
                    {
                        Year = (int)_ReportDataTable.Rows[i]["ProjYear"],
                        SubType = ((string)_ReportDataTable.Rows[i]["SubTypeName"]).Trim(),
                        Treatment = ((string)_ReportDataTable.Rows[i]["Treatment"]).Trim(),
                        SortOrder = (int)_ReportDataTable.Rows[i]["SortOrder"]
                    };

                    if (currentSortOrder != (int)_ReportDataTable.Rows[i]["SortOrder"])
                    {
                        currentSortOrder = (int)_ReportDataTable.Rows[i]["SortOrder"];
                        _ReportDataTable.Rows[i]["ProjectMap"] = _DataManager.ProjectMaps[pKey].ConvertToByteArray();
                    }
                }
            }
        }

        private void AddDataRowsToDataTable(bool isLaneMiles, int year, List<Segment> segments)
        {
            var subtypes = segments.Select(seg => seg.SubTypeID).Distinct().ToList();
            foreach (var subtypeID in subtypes)
            {
                var segment = segments.Where(seg => seg.SubTypeID == subtypeID).ToList();
                DataRow NewRow = _ReportDataTable.NewRow();
                NewRow["PlanName"] = _DataManager.Planner.PlanName;
                NewRow["ProjYear"] = year;
                NewRow["Description"] = _DataManager.Planner.Strategy.SubTypes.Where(s => s.ID == subtypeID).Single().Subtype;
                if (isLaneMiles)
                {
                    NewRow["MileageType"] = "Lane Miles";
                    NewRow["PASER10"] = segment.Where(r => r.Rating == 10).Sum(l => l.LaneMiles);
                    NewRow["PASER9"] = segment.Where(r => r.Rating == 9).Sum(l => l.LaneMiles);
                    NewRow["PASER8"] = segment.Where(r => r.Rating == 8).Sum(l => l.LaneMiles);
                    NewRow["PASER7"] = segment.Where(r => r.Rating == 7).Sum(l => l.LaneMiles);
                    NewRow["PASER6"] = segment.Where(r => r.Rating == 6).Sum(l => l.LaneMiles);
                    NewRow["PASER5"] = segment.Where(r => r.Rating == 5).Sum(l => l.LaneMiles);
                    NewRow["PASER4"] = segment.Where(r => r.Rating == 4).Sum(l => l.LaneMiles);
                    NewRow["PASER3"] = segment.Where(r => r.Rating == 3).Sum(l => l.LaneMiles);
                    NewRow["PASER2"] = segment.Where(r => r.Rating == 2).Sum(l => l.LaneMiles);
                    NewRow["PASER1"] = segment.Where(r => r.Rating == 1).Sum(l => l.LaneMiles);
                }
                else
                {
                    NewRow["MileageType"] = "Centerline Miles";
                    NewRow["PASER10"] = segment.Where(r => r.Rating == 10).Sum(l => l.Miles);
                    NewRow["PASER9"] = segment.Where(r => r.Rating == 9).Sum(l => l.Miles);
                    NewRow["PASER8"] = segment.Where(r => r.Rating == 8).Sum(l => l.Miles);
                    NewRow["PASER7"] = segment.Where(r => r.Rating == 7).Sum(l => l.Miles);
                    NewRow["PASER6"] = segment.Where(r => r.Rating == 6).Sum(l => l.Miles);
                    NewRow["PASER5"] = segment.Where(r => r.Rating == 5).Sum(l => l.Miles);
                    NewRow["PASER4"] = segment.Where(r => r.Rating == 4).Sum(l => l.Miles);
                    NewRow["PASER3"] = segment.Where(r => r.Rating == 3).Sum(l => l.Miles);
                    NewRow["PASER2"] = segment.Where(r => r.Rating == 2).Sum(l => l.Miles);
                    NewRow["PASER1"] = segment.Where(r => r.Rating == 1).Sum(l => l.Miles);
                }
                for (int i = 1; i < PlannerDataManager.PaserColors.Length; ++i)
                {
                    Color color = PlannerDataManager.PaserColors[i];
                    string hexColor = color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2");
                    NewRow["Color" + i.ToString()] = "#" + hexColor;
                }
                _ReportDataTable.Rows.Add(NewRow);
            }
        }

        private void AddDataRowsToDataTable(VELVATEC.Roadsoft.Road.OM.Strategy.Planner.Project project)
        {
            foreach (var segment in project.Segments.OrderBy(x => x.PRNo).ThenBy(x => x.Bmp))
            {
                DataRow NewRow = _ReportDataTable.NewRow();
                NewRow["SegmentID"] = segment.SegmentID;
                NewRow["SortOrder"] = project.SortOrder;
                NewRow["PlanName"] = _DataManager.Planner.PlanName;
                NewRow["ProjectOrd"] = "Project - " + project.SortOrder.ToString();
                NewRow["ProjYear"] = project.Year;
                NewRow["ProjectID"] = project.ProjectID;
                NewRow["SubTypeName"] = _DataManager.CurrentPlan.Subtype.Subtype;
                NewRow["Treatment"] = _DataManager.CurrentPlan.Treatment.Name;
                NewRow["FullName"] = segment.RoadOM.PR.Name;
                NewRow["FromDesc"] = segment.RoadOM.FromDescription;
                NewRow["ToDesc"] = segment.RoadOM.ToDescription;
                NewRow["PRNo"] = segment.RoadOM.PR.PRNo;
                NewRow["Bmp"] = segment.Bmp;
                NewRow["Emp"] = segment.Emp;
                NewRow["CtrLength"] = segment.Miles;
                NewRow["Lanes"] = segment.Lanes;
                NewRow["LaneLength"] = segment.LaneMiles;
                NewRow["Width"] = segment.RoadOM.Width;
                NewRow["SurfaceCost"] = _DataManager.CurrentPlan.CostPerLaneMile * segment.LaneMiles;
                NewRow["R"] = Color.FromArgb(project.Color).R;
                NewRow["G"] = Color.FromArgb(project.Color).G;
                NewRow["B"] = Color.FromArgb(project.Color).B;
                _ReportDataTable.Rows.Add(NewRow);
            }
        }

        public ReportEngineOptions CreateReportDataTableAndOptions(bool condition = false)
        {
            var options = new ReportEngineOptions
            {
                ReportID = "PlannerProject",
                Header = "Planner Project Report",
                IncludeCoverSheet = true,
                AllowsFilter = true
            };

            _ReportDataTable = new DataTable();
            if (condition)
            {
                _ReportDataTable.Columns.Add("PlanName", typeof(string));
                _ReportDataTable.Columns.Add("ProjYear", typeof(int));
                _ReportDataTable.Columns.Add("Description", typeof(string));
                _ReportDataTable.Columns.Add("MileageType", typeof(string));
                _ReportDataTable.Columns.Add("PASER10", typeof(decimal));
                _ReportDataTable.Columns.Add("PASER9", typeof(decimal));
                _ReportDataTable.Columns.Add("PASER8", typeof(decimal));
                _ReportDataTable.Columns.Add("PASER7", typeof(decimal));
                _ReportDataTable.Columns.Add("PASER6", typeof(decimal));
                _ReportDataTable.Columns.Add("PASER5", typeof(decimal));
                _ReportDataTable.Columns.Add("PASER4", typeof(decimal));
                _ReportDataTable.Columns.Add("PASER3", typeof(decimal));
                _ReportDataTable.Columns.Add("PASER2", typeof(decimal));
                _ReportDataTable.Columns.Add("PASER1", typeof(decimal));
                _ReportDataTable.Columns.Add("Color1", typeof(string));
                _ReportDataTable.Columns.Add("Color2", typeof(string));
                _ReportDataTable.Columns.Add("Color3", typeof(string));
                _ReportDataTable.Columns.Add("Color4", typeof(string));
                _ReportDataTable.Columns.Add("Color5", typeof(string));
                _ReportDataTable.Columns.Add("Color6", typeof(string));
                _ReportDataTable.Columns.Add("Color7", typeof(string));
                _ReportDataTable.Columns.Add("Color8", typeof(string));
                _ReportDataTable.Columns.Add("Color9", typeof(string));
                _ReportDataTable.Columns.Add("Color10", typeof(string));
                _ReportDataTable.Columns.Add("ConditionMap", typeof(byte[]));
                return options;
            }

            _ReportDataTable.Columns.Add("SegmentID", typeof(int));
            _ReportDataTable.Columns.Add("SortOrder", typeof(int));
            _ReportDataTable.Columns.Add("PlanName", typeof(string));
            _ReportDataTable.Columns.Add("ProjectOrd", typeof(string));
            _ReportDataTable.Columns.Add("ProjYear", typeof(int));
            _ReportDataTable.Columns.Add("ProjectID", typeof(int));
            _ReportDataTable.Columns.Add("SubTypeName", typeof(string));
            _ReportDataTable.Columns.Add("Treatment", typeof(string));
            _ReportDataTable.Columns.Add("FullName", typeof(string));
            _ReportDataTable.Columns.Add("FromDesc", typeof(string));
            _ReportDataTable.Columns.Add("ToDesc", typeof(string));
            _ReportDataTable.Columns.Add("PRNo", typeof(int));
            _ReportDataTable.Columns.Add("Bmp", typeof(decimal));
            _ReportDataTable.Columns.Add("Emp", typeof(decimal));
            _ReportDataTable.Columns.Add("CtrLength", typeof(decimal));
            _ReportDataTable.Columns.Add("Lanes", typeof(int));
            _ReportDataTable.Columns.Add("LaneLength", typeof(decimal));
            _ReportDataTable.Columns.Add("Width", typeof(decimal));
            _ReportDataTable.Columns.Add("SurfaceCost", typeof(decimal));
            _ReportDataTable.Columns.Add("R", typeof(byte));
            _ReportDataTable.Columns.Add("G", typeof(byte));
            _ReportDataTable.Columns.Add("B", typeof(byte));
            _ReportDataTable.Columns.Add("BC", typeof(string));
            _ReportDataTable.Columns.Add("ProjectMap", typeof(byte[]));
            return options;
        }

        public void Show_Condition(int calendarYear)
        {
            try
            {
                PopulateConditionSegments(true, calendarYear);
                _ConditionScratchLayer.Visible = true;
                _FilterScratchLayer.Visible = false;
                _SelectedScratchLayer.Visible = false;
                var uids = _DataManager.Planner.InitialStateVector.Select(seg => seg.RoadOM.UID).ToList();
                if (uids.Count > 0)
                {
                    var ext = _RoadLayer.GetExtent(uids);
                    _Viewer.Update();
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        public void PopulateConditionSegments(bool isLaneMiles, int calendarYear, bool initialCondition = false)
        {
            DRAROVEL_LayerVector segmentLayer = null;
            if (_ConditionScratchLayer == null)
            {
                _ConditionScratchLayer = new ScratchMapLayer();
                _ConditionScratchLayer.AddLayerToViewer(_Viewer);
                segmentLayer = (DRAROVEL_LayerVector)_ConditionScratchLayer.DRAROVELLayer;
                segmentLayer.Name = "Condition";
                segmentLayer.Params.Line.Width = _SelectedWidth;
                segmentLayer.Params.Line.OutlineWidth = -1;
                segmentLayer.Params.Line.Color = Color.Black;
                segmentLayer.AddField("ID", DRAROVEL_FieldType.Number, 15, 0);
                segmentLayer.AddField("origUID", DRAROVEL_FieldType.Number, 15, 0);
                segmentLayer.AddField("Rating", DRAROVEL_FieldType.Number, 15, 0);
            }
            else
            {
                segmentLayer = (DRAROVEL_LayerVector)_Viewer.Get("Condition");
                segmentLayer.RevertShapes();
            }

            DRAROVEL_LayerVector roadLayer = _RoadLayer.DRAROVELLayer as DRAROVEL_LayerVector;

            List<Segment> segments = new List<Segment>();
            if (initialCondition)
            {
                segments = DataManager.Planner.StateMatrix_preTreatment[calendarYear].ToList();
            }
            else
            {
                segments = _DataManager.Planner.StateMatrix[calendarYear].ToList();
                AddDataRowsToDataTable(isLaneMiles, calendarYear, segments);
            }

            foreach (var segment in segments)
            {
                int uid = segment.RoadOM.UID;
                var shp = roadLayer.GetShape(uid);
                if (shp != null)
                {
                    int id = segment.SegmentID;
                    var shp2 = segmentLayer.AddShape(shp.CreateCopy());
                    shp2.SetField("ID", id);
                    shp2.SetField("origUID", uid);
                    shp2.SetField("Rating", segment.Rating);
                    shp2.Params.Line.Color = PlannerDataManager.PaserColors[segment.Rating];
                }
            }
        }

        private void PopulateFilterSegments()
        {
            if (HushHelper.IsKeyHushed(this))
            {
                PopulateFilterSegments(true);
            }
            else
            {
                using (var dialog = new LongProcessRunnerForm(delegate ()
                {
                    PopulateFilterSegments(true);
                }, "Populating planner map..."))
                {
                    Cursor = Cursors.WaitCursor;
                    dialog.ShowDialog(this);
                    Cursor = Cursors.Default;
                }
            }
        }

        private void PopulateFilterSegments(bool go)
        {
            try
            {
                _Viewer.Lock();

                DRAROVEL_LayerVector segmentLayer = null;
                if (_FilterScratchLayer == null)
                {
                    _FilterScratchLayer = new ScratchMapLayer();
                    _FilterScratchLayer.AddLayerToViewer(_Viewer);
                    segmentLayer = (DRAROVEL_LayerVector)_FilterScratchLayer.DRAROVELLayer;
                    segmentLayer.Name = "Filter";
                    segmentLayer.Params.Line.Width = _StandardWidth;
                    segmentLayer.Params.Line.OutlineWidth = -1;
                    segmentLayer.Params.Line.Color = _SamePavementColor;
                    segmentLayer.AddField("ID", DRAROVEL_FieldType.Number, 15, 0);
                    segmentLayer.AddField("origUID", DRAROVEL_FieldType.Number, 15, 0);
                    segmentLayer.AddField("Label", DRAROVEL_FieldType.String, 255, 0);

                    // Depending on the desktop version the DBF file may not reflect the exact same amount
                    // of decimal places as defined by PlannerPlanData.cs.  In testing this in a virtual machine
                    // it was seen the BMP would be 9.009999 and actually 9.009999618530273.  However with R7
                    // the VM did the same.  So in vertifying the data a tolerance will be needed but with R7 and
                    // the mp printed as a .3 -or- format, consistency will hopefully be maintained.
                    segmentLayer.AddField("BMP", DRAROVEL_FieldType.String, 50, 0);
                    segmentLayer.AddField("EMP", DRAROVEL_FieldType.String, 50, 0);
                }
                else
                {
                    segmentLayer = (DRAROVEL_LayerVector)_Viewer.Get("Filter");
                    segmentLayer.RevertShapes();
                }

                DRAROVEL_LayerVector roadLayer = _RoadLayer.DRAROVELLayer as DRAROVEL_LayerVector;
                DRAROVEL_LayerVector interSectionLayer = null;
                if (_IntersectionScratchLayer == null)
                {
                    _IntersectionScratchLayer = new ScratchMapLayer();
                    _IntersectionScratchLayer.AddLayerToViewer(_Viewer);
                    interSectionLayer = (DRAROVEL_LayerVector)_IntersectionScratchLayer.DRAROVELLayer;
                    interSectionLayer.Name = "Intersections";
                    interSectionLayer.Params.Marker.Size = -5;
                    interSectionLayer.Params.Marker.Color = Color.White;
                    interSectionLayer.Params.Line.Width = -3;
                    interSectionLayer.Params.Line.Color = Color.White;
                    interSectionLayer.Params.Line.OutlineWidth = -1;
                    interSectionLayer.Params.Line.OutlineColor = Color.Gray;
                    interSectionLayer.Params.Line.Style = DRAROVEL_PenStyle.Dot;
                    interSectionLayer.Params.Marker.OutlineWidth = -1;
                    interSectionLayer.AddField("MP", DRAROVEL_FieldType.String, 50, 0);
                }
                else
                {
                    interSectionLayer = (DRAROVEL_LayerVector)_Viewer.Get("Intersections");
                    interSectionLayer.RevertShapes();
                }

                if (!_DataManager.CurrentProject.Initialized)
                {
                    // We need to ensure we populate this prior to I create segments
                    _DataManager.CurrentProject.InitializeSegments(_DataManager.Planner.ProjectSegments, _DataManager.Planner.StateMatrix);
                }

                // Populate segment layer
                var segments = _DataManager.Planner.StateMatrix_preTreatment[_DataManager.CurrentProject.Year]
                    .Where(seg => seg.SubTypeID == _DataManager.CurrentProject.SubTypeID).ToList();
                _FilterShapes = new Dictionary<int, DRAROVEL_Shape>();
                var segmentsAdded = new List<string>();

                foreach (var segment in segments)
                {
                    int uid = segment.RoadOM.UID;
                    DRAROVEL_ShapeArc shp = (DRAROVEL_ShapeArc)roadLayer.GetShape(uid);
                    if (shp != null)
                    {
                        int id = segment.SegmentID;
                        var shp2 = (DRAROVEL_ShapeArc)segmentLayer.AddShape(shp.CreateCopy());
                        shp2.SetField("ID", id);
                        shp2.SetField("origUID", uid);
                        shp2.SetField("Label", "");
                        shp2.SetField("BMP", segment.Bmp.ToString("0.000"));
                        shp2.SetField("EMP", segment.Emp.ToString("0.000"));
                        shp2.Params.Line.Color = PlannerDataManager.PaserColors[segment.Rating];
                        _FilterShapes.Add(id, shp2);

                        if (!segmentsAdded.Contains(segment.PRNo.ToString() + segment.Bmp.ToString()))
                        {
                            segmentsAdded.Add(segment.PRNo.ToString() + segment.Bmp.ToString());
                            if (shp2 != null)
                            {
                                var newShape = (DRAROVEL_ShapeArc)interSectionLayer.CreateShape(DRAROVEL_ShapeType.Arc);
                                newShape.AddPart();
                                DRAROVEL_Point pt1 = shp2.GetPointOnLine(0, 1);
                                DRAROVEL_Point pt2 = shp2.GetPointOnLine(0, -1);
                                newShape.AddPoint(pt1);
                                newShape.AddPoint(pt2);
                                newShape.SetField("MP", segment.Bmp);
                            }
                        }

                        if (!segmentsAdded.Contains(segment.PRNo.ToString() + segment.Emp.ToString()))
                        {
                            segmentsAdded.Add(segment.PRNo.ToString() + segment.Emp.ToString());
                            if (shp2 != null)
                            {
                                var newShape = (DRAROVEL_ShapeArc)interSectionLayer.CreateShape(DRAROVEL_ShapeType.Arc);
                                newShape.AddPart();
                                DRAROVEL_Point pt1 = shp2.GetPointOnLine(shp2.Length(), 1);
                                DRAROVEL_Point pt2 = shp2.GetPointOnLine(shp2.Length(), -1);
                                newShape.AddPoint(pt1);
                                newShape.AddPoint(pt2);
                                newShape.SetField("MP", segment.Emp);
                            }
                        }
                    }
                }

                UpdateFilterShapeColors();
                PopulateSelectedSegments();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
            finally
            {
                _Viewer.Unlock();
                _Viewer.Update();
            }
        }

        private void PopulateToolTipDictionary()
        {
            _ToolTipDictionary = new Dictionary<int, string>();
            var segments = _DataManager.Planner.StateMatrix_preTreatment[_DataManager.CurrentProject.Year]
                .Where(seg => seg.SubTypeID == _DataManager.CurrentProject.SubTypeID).ToList();
            foreach (var segment in segments)
            {
                int id = segment.SegmentID;
                // List the projects of other treatments in the current year that already contain
                // this segment.
                string conflictTextAddition = string.Empty;
                foreach (var conflictProject in _DataManager.Planner.Projects.Where(p 
                    => p.Year == _DataManager.CurrentProject.Year && p.TreatmentID != _DataManager.CurrentPlan.TreatmentID 
                        && p.SubTypeID == _DataManager.CurrentPlan.SubTypeID).ToList())
                {
                    if (conflictProject.Segments.Count > 0)
                    {
                        if (conflictProject.Segments.Where(s => s.SegmentID == id).FirstOrDefault() != null)
                        {
                            var plan = _DataManager.Planner.Strategy.Plans.Where(p => p.TreatmentID == conflictProject.TreatmentID).FirstOrDefault();
                            conflictTextAddition += "\r\n*** Project: " + conflictProject.Year.ToString() + " " + plan.Treatment.Name + " ***";
                        }
                    }
                }

                string newString = segment.RoadOM.PR.Name + " (" + segment.Bmp.ToString("0.000") +
                    "-" + segment.Emp.ToString("0.000") + ")" +
                    "\r\nLanes: " + segment.Lanes.ToString() +
                    "\r\nArea/Lane Miles: " + segment.LaneMiles.ToString("0.000") +
                    "\r\nWidth: " + segment.Width.ToString("0.0") +
                    "\r\nSubtype: " + segment.RoadOM.SurfaceSubtype.Description +
                    "\r\nRating: " + segment.Rating.ToString() +
                    "\r\nBratetor: " + segment.Bratetor.ToString()  +
                    conflictTextAddition;
                _ToolTipDictionary.Add(id, newString);
            }
        }

        private void PopulateSelectedSegments()
        {
            DRAROVEL_LayerVector segmentLayer = null;
            if (_SelectedScratchLayer == null)
            {
                _SelectedScratchLayer = new ScratchMapLayer();
                _SelectedScratchLayer.AddLayerToViewer(_Viewer);
                segmentLayer = (DRAROVEL_LayerVector)_SelectedScratchLayer.DRAROVELLayer;
                segmentLayer.Name = "Select";
                segmentLayer.Params.Line.Width = _SelectedWidth;
                segmentLayer.Params.Line.OutlineWidth = -1;
                segmentLayer.Params.Line.Color = _SelectedColor;
                segmentLayer.AddField("ID", DRAROVEL_FieldType.Number, 15, 0);
                segmentLayer.AddField("origUID", DRAROVEL_FieldType.Number, 15, 0);
                segmentLayer.AddField("Label", DRAROVEL_FieldType.String, 255, 0);

                // Depending on the desktop version the DBF file may not reflect the exact same amount
                // of decimal places as defined by PlannerPlanData.cs.  In testing this in a virtual machine
                // it was seen the BMP would be 9.009999 and actually 9.009999618530273.  However with R7
                // the VM did the same.  So in vertifying the data a tolerance will be needed but with R7 and
                // the mp printed as a .3 -or- format, consistency will hopefully be maintained.
                segmentLayer.AddField("BMP", DRAROVEL_FieldType.String, 50, 0);
                segmentLayer.AddField("EMP", DRAROVEL_FieldType.String, 50, 0);
            }
            else
            {
                segmentLayer = (DRAROVEL_LayerVector)_Viewer.Get("Select");
                segmentLayer.RevertShapes();
            }
            DRAROVEL_LayerVector roadLayer = _RoadLayer.DRAROVELLayer as DRAROVEL_LayerVector;

            _SelectedSegmentIDs = new List<int>();
            foreach (var project in _DataManager.CurrentProjects)
            {
                foreach (var segment in project.Segments)
                {
                    int uid = segment.RoadOM.UID;
                    DRAROVEL_ShapeArc shp = (DRAROVEL_ShapeArc)roadLayer.GetShape(uid);
                    if (shp != null)
                    {
                        int id = segment.SegmentID;
                        _SelectedSegmentIDs.Add(id);
                        string toolTip = segment.RoadOM.PR.Name + " (" + segment.Bmp.ToString("0.000") +
                            "-" + segment.Emp.ToString("0.000") + ")" +
                            "\r\nLanes: " + segment.Lanes.ToString() +
                            "\r\nArea/Lane Miles: " + segment.LaneMiles.ToString("0.000") +
                            "\r\nWidth: " + segment.Width.ToString("0.0") +
                            "\r\nSubtype: " + segment.RoadOM.SurfaceSubtype.Description +
                            "\r\nRating: " + segment.Rating.ToString() +
                            "\r\nBratetor: " + segment.Bratetor.ToString();
                        DRAROVEL_ShapeArc shp2 = (DRAROVEL_ShapeArc)segmentLayer.AddShape(shp.CreateCopy());
                        shp2.SetField("ID", id);
                        shp2.SetField("origUID", uid);
                        shp2.SetField("Label", toolTip);
                        shp2.Params.Line.Color = Color.FromArgb(project.Color);
                    }
                }
            }
            ZoomToProject();
            _Viewer.Update();
            PopulateToolTipDictionary();
        }

        private void UpdateMapSelection(Extent extent, MapSelectionMode selectionMode)
        {
            try
            {
                if (extent.IsEmpty())
                {
                    extent.Buffer(_Viewer, 6);
                }

                using (var hush = new HushHelper(VELVATEC.Tatuk.MapLayer.UpdateHushSync))
                {
                    var shapes = new List<DRAROVEL_Shape>();
                    foreach (DRAROVEL_ShapeArc shp in _FilterScratchLayer.DRAROVELLayer.Loop(extent))
                    {
                        if (shp.IsInsideExtent(extent, DRAROVEL_InsideType.Touches))
                        {
                            shapes.Add(shp.CreateCopy());
                        }
                    }

                    if (shapes.Count == 0)
                    {
                        return;
                    }

                    bool moddified = false;
                    bool alreadyExists = false;
                    if (_DataManager.CurrentProject.RoadProjectID > 0 && !_DataManager.CurrentProject.SegmentsModified)
                    {
                        if (MessageBox.Show("The current plan is linked with an existing Road Project and segments will be affected.\r\n\r\n" +
                            "Are you sure you want to continue?", "Existing Road Project ",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                        {
                            return;
                        }
                        else
                        {
                            _DataManager.CurrentProject.SegmentsModified = true;
                        }
                    }

                    if (selectionMode == MapSelectionMode.Select)
                    {
                        // Select segments. Add them to the project plan and remove them from the candidates.
                        // Note: Selected segments have already been removed from candidates list.

                        // First remove any shapes that are already currently in the project.
                        for (int i = shapes.Count - 1; i >= 0; --i)
                        {
                            var shp = shapes[i];
                            int selectedID = (int)shp.GetField("ID");
                            if (_SelectedSegmentIDs.Contains(selectedID))
                            {
                                shapes.RemoveAt(i);
                                continue;
                            }
                        }

                        // If all of the shaped have been removed return.
                        if (shapes.IsEmpty())
                        {
                            return;
                        }

                        var segs = new List<Segment>();
                        for (int i = shapes.Count - 1; i >= 0; --i)
                        {
                            var shp = shapes[i];
                            int selectedID = (int)shp.GetField("ID");
                            bool foundit = true;
                            foreach (var project in _DataManager.Planner.Projects.Where(p => p.Year == _DataManager.CurrentProject.Year
                                && p.TreatmentID != _DataManager.CurrentPlan.TreatmentID && p.SubTypeID == _DataManager.CurrentPlan.SubTypeID).ToList())
                            {
                                if (project.Segments.Count > 0)
                                {
                                    if (project.Segments.Where(s => s.SegmentID == selectedID).FirstOrDefault() != null)
                                    {
                                        alreadyExists = true;
                                        foundit = false;
                                    }
                                }
                            }
                            if (foundit)
                            {
                                var seg = _DataManager.Planner.StateMatrix_preTreatment[_DataManager.CurrentProject.Year].Where(s => s.RoadOM.ID == selectedID).FirstOrDefault();
                                if (seg != null)
                                {
                                    segs.Add(seg);
                                    _SelectedSegmentIDs.Add(selectedID);
                                    moddified = true;
                                }
                            }
                        }
                        if (moddified)
                        {
                            _DataManager.AddCurrentCandidates(segs);
                        }
                    }
                    else if (selectionMode == MapSelectionMode.Remove)
                    {
                        for (int i = shapes.Count - 1; i >= 0; --i)
                        {
                            var shp = shapes[i];
                            int selectedID = (int)shp.GetField("ID");
                            var segment = _DataManager.CurrentProject.Segments.FirstOrDefault(s => s.RoadOM.ID == selectedID);
                            if (segment != null)
                            {
                                _DataManager.CurrentProject.Segments.Remove(segment);
                                moddified = true;
                            }
                        }
                        if (moddified)
                        {
                            _DataManager.RefreshCurrentProject();
                        }
                    }

                    // Tell users if the project has a segment that exists in another treatment.
                    if (alreadyExists)
                    {
                        MessageBox.Show("Selection contains one or more segments that are already selected for a different treatment in the current year.\r\n\r\n" +
                            "Those segments are not added to the current project.", "Segment(s) Exist in Different Treatment", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    if (moddified && _DataManager.CurrentProject.SegmentsModified)
                    {
                        _DataManager.Planner.Save();
                        _DataManager.ResegmentLinkedProject();
                    }
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void SetupRoadLayer()
        {
            _RoadLayer = BuiltinMapLayer.Load(RoadsoftLayerType.Road);
            _RoadLayer.AddLayerToViewer(_Viewer);
            DRAROVEL_LayerVector roadLayer = (DRAROVEL_LayerVector)_RoadLayer.DRAROVELLayer;
            roadLayer.Params.Labels.AssignSizeToFont(8);
            roadLayer.Params.Line.Width = -1;
            roadLayer.Params.Line.OutlineWidth = 0;
            roadLayer.Params.Line.Color = Color.Gray;
            roadLayer.Params.Labels.Alignment = DRAROVEL_LabelAlignment.Follow;
            roadLayer.Params.Labels.Allocator = true;
            roadLayer.Params.Labels.Position = DRAROVEL_LabelPosition.Flow;
            roadLayer.Params.Labels.Field = "Label";
            roadLayer.Params.Labels.Color = Color.Black;
            roadLayer.Params.Labels.OutlineColor = Color.Black;
            roadLayer.Params.Labels.FontColor = Color.Black;
            foreach (DRAROVEL_Shape shp in roadLayer.Loop())
            {
                shp.MakeEditable();
            }
        }

        private void PopulateLegendWithOnlyCandidates()
		{
			using (var hush = new HushHelper(_RatingContextMenu))
			{
				foreach (Control control in _LegendTableLayoutPanel.Controls)
				{
					if (control is CheckBox)
					{
                        int Rating = int.Parse(control.Tag.ToString());

                        if (Rating >= _DataManager.CurrentPlan.Treatment.MinTrig && Rating <= _DataManager.CurrentPlan.Treatment.MaxTrig)
						{
							((CheckBox)control).Checked = true;
							_RatingsVisible[Rating] = true;
						}
						else
						{
							((CheckBox)control).Checked = false;
							_RatingsVisible[Rating] = false;
						}
					}
				}
			}
		}

		private void SetMapModeToolbarButtons()
        {
            _SelectButton.Checked = _Viewer.Mode == DRAROVEL_ViewerMode.Select;
            _PanButton.Checked = _Viewer.Mode == DRAROVEL_ViewerMode.Drag;
            _ZoomButton.Checked = _Viewer.Mode == DRAROVEL_ViewerMode.Zoom;
            _ZoomExButton.Checked = _Viewer.Mode == DRAROVEL_ViewerMode.ZoomEx;
        }

        private void UpdateAllCheckboxes(bool checkIt)
        {
            using (var hush = new HushHelper(_RatingContextMenu))
            {
                foreach (Control control in _LegendTableLayoutPanel.Controls)
                {
                    if (control is CheckBox)
                    {
                        int Rating = int.Parse(control.Tag.ToString());
                        ((CheckBox)control).Checked = checkIt;
                        _RatingsVisible[Rating] = checkIt;
                    }
                }
                UpdateFilterShapeColors();
            }
        }

        private void UpdateFilterShapeColors()
        {
            if (_DataManager.UserSettings.PlannerOnlyDisplayCandidates)
            {
                PopulateLegendWithOnlyCandidates();
            }
            UpdateLegend();
			int curWidth = -1;
            var curColor = Color.Black;
            var segments = _DataManager.Planner.StateMatrix_preTreatment[_DataManager.CurrentProject.Year]
                .Where(seg => seg.SubTypeID == _DataManager.CurrentProject.SubTypeID).ToList();
			foreach (var segment in segments)
            {
                int id = segment.SegmentID;
                DRAROVEL_Shape filterShape;
                _FilterShapes.TryGetValue(id, out filterShape);
                DRAROVEL_ShapeArc shp = (DRAROVEL_ShapeArc)filterShape;
                if (shp != null)
                {
                    var candidate = _DataManager.CurrentCandidates.FirstOrDefault(s => s.RoadOM.ID == id);
                    if (candidate != null &&
                        candidate.Rating >= _DataManager.CurrentPlan.Treatment.MinTrig &&
                        candidate.Rating <= _DataManager.CurrentPlan.Treatment.MaxTrig)
                    {
                        int colorIndex = segment.Rating - _DataManager.CurrentPlan.Treatment.MinTrig;
						if (colorIndex < 0)
						{
							colorIndex = 0;
						}
						if (colorIndex > 4)
						{
							colorIndex = 4;
						}
						if (_RatingsVisible[segment.Rating])
						{
							curColor = PlannerDataManager.CandidateColors[colorIndex];
							curWidth = _StandardWidth;
						}
					}
					else if (_RatingsVisible[segment.Rating])
					{
						curColor = PlannerDataManager.PaserColors[segment.Rating];
						curWidth = _StandardWidth;
					}

					shp.Params.Line.Color = curColor;
					shp.Params.Line.Width = curWidth;
					curWidth = -1;
					curColor = Color.Black;
				}
			}
			_Viewer.Update();
		}

        private void UpdateLegend()
        {
            foreach (var control in _LegendTableLayoutPanel.Controls)
            {
                if (control is CheckBox)
                {
                    int Rating = int.Parse(((Control)control).Tag.ToString());
                    if (Rating >= _DataManager.CurrentPlan.Treatment.MinTrig && Rating <= _DataManager.CurrentPlan.Treatment.MaxTrig)
                    {
                        int colorIndex = Rating - _DataManager.CurrentPlan.Treatment.MinTrig;
                        if (colorIndex > 4)
                        {
                            colorIndex = 4;
                        }
                        ((CheckBox)control).BackColor = PlannerDataManager.CandidateColors[colorIndex];
                    }
                    else
                    {
                        ((CheckBox)control).BackColor = PlannerDataManager.PaserColors[Rating];
                    }
                    ((CheckBox)control).ForeColor = PlannerDataManager.PerceivedBrightness(((CheckBox)control).BackColor) > 130 ? Color.Black : Color.White;
                }
            }
        }

        private void UpdateSelectedColorForCurrentProject()
        {
            foreach (var segment in _DataManager.CurrentProject.Segments)
            {
                var shp = (DRAROVEL_ShapeArc)((DRAROVEL_LayerVector)_SelectedScratchLayer.DRAROVELLayer).FindFirst(
                    _SelectedScratchLayer.DRAROVELLayer.Extent, "origUID=" + segment.RoadOM.UID.ToString());
                if (shp != null)
                {
                    shp.Params.Line.Color = Color.FromArgb(_DataManager.CurrentProject.Color);
                }
            }
            _Viewer.Update();
        }

        private void ZoomToProject()
        {
            if (HushHelper.IsKeyHushed(MapLayer.UpdateHushSync))
            {
                return;
            }

            try
            {
                var uids = new List<int>();
                foreach (var segment in _DataManager.CurrentProject.Segments)
                {
                    uids.Add(segment.RoadOM.UID);
                }
                var ext = _RoadLayer.GetExtent(uids);
                _Viewer.VisibleExtent = ext;
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void ZoomOut()
        {
            if (_Viewer.IsEmpty)
            {
                return;
            }
            var lastCursor = Cursor;
            try
            {
                Cursor = Cursors.WaitCursor;
                _Viewer.Zoom = _Viewer.Zoom / 2;
            }
            finally
            {
                Cursor = lastCursor;
            }
        }

        private void ZoomIn()
        {
            if (_Viewer.IsEmpty)
            {
                return;
            }
            var lastCursor = Cursor;
            try
            {
                Cursor = Cursors.WaitCursor;
                _Viewer.Zoom = _Viewer.Zoom * 2;
            }
            finally
            {
                Cursor = lastCursor;
            }
        }

        private void ZoomtoFullExtent()
        {
            if (_Viewer.IsEmpty)
            {
                return;
            }
            var lastCursor = Cursor;
            try
            {
                Cursor = Cursors.WaitCursor;
                _Viewer.FullExtent();
            }
            finally
            {
                Cursor = lastCursor;
            }
        }

        #endregion

        #region Designer Code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            LorlaRel.RENNORIX.DRAROVEL_CSUnknownCoordinateSystem _LorlaRel_RENNORIX_DRAROVEL_CSUnknownCoordinateSystem1 = new LorlaRel.RENNORIX.DRAROVEL_CSUnknownCoordinateSystem();
            System.ComponentModel.ComponentResourceManager _Resource = new System.ComponentModel.ComponentResourceManager(typeof(PlannerMapForm));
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
            this._ChangeMapBackgroundColorButton = new System.Windows.Forms.ToolStripButton();
            this._Viewer = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd();
            this._LegendTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._OptionsButton = new System.Windows.Forms.Button();
            this._CheckBox8 = new System.Windows.Forms.CheckBox();
            this._CheckBox7 = new System.Windows.Forms.CheckBox();
            this._CheckBox6 = new System.Windows.Forms.CheckBox();
            this._CheckBox5 = new System.Windows.Forms.CheckBox();
            this._CheckBox4 = new System.Windows.Forms.CheckBox();
            this._CheckBox3 = new System.Windows.Forms.CheckBox();
            this._CheckBox2 = new System.Windows.Forms.CheckBox();
            this._CheckBox9 = new System.Windows.Forms.CheckBox();
            this._CheckBox10 = new System.Windows.Forms.CheckBox();
            this._CheckBox1 = new System.Windows.Forms.CheckBox();
            this._MapTooltip = new System.Windows.Forms.ToolTip(this.components);
            this._RatingContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._CheckAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._UncheckAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this._OnlyDisplayCandidatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._RightClickContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._SetProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._TableLayoutPanel.SuspendLayout();
            this._MapToolStrip.SuspendLayout();
            this._LegendTableLayoutPanel.SuspendLayout();
            this._RatingContextMenu.SuspendLayout();
            this._RightClickContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.ColumnCount = 1;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.Controls.Add(this._MapToolStrip, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._Viewer, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._LegendTableLayoutPanel, 0, 2);
            this._TableLayoutPanel.Dock = DockStyle.Fill;
            this._TableLayoutPanel.Location = new Point(0, 0);
            this._TableLayoutPanel.Margin = new Padding(3, 4, 3, 4);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 3;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 59F));
            this._TableLayoutPanel.Size = new Size(645, 599);
            this._TableLayoutPanel.TabIndex = 7;
            // 
            // _MapToolStrip
            // 
            this._MapToolStrip.Dock = DockStyle.None;
            this._MapToolStrip.ImageScalingSize = new Size(32, 32);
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
            this._ChangeMapBackgroundColorButton});
            this._MapToolStrip.Location = new Point(0, 0);
            this._MapToolStrip.Name = "_MapToolStrip";
            this._MapToolStrip.Padding = new Padding(1, 1, 1, 1);
            this._MapToolStrip.Size = new Size(304, 25);
            this._MapToolStrip.Stretch = true;
            this._MapToolStrip.TabIndex = 9;
            this._MapToolStrip.TextDirection = ToolStripTextDirection.Vertical270;
            // 
            // _SelectButton
            // 
            this._SelectButton.Checked = true;
            this._SelectButton.CheckState = CheckState.Checked;
            this._SelectButton.ImageTransparentColor = Color.Magenta;
            this._SelectButton.Margin = new Padding(4, 4, 4, 4);
            this._SelectButton.Name = "_SelectButton";
            this._SelectButton.Size = new Size(23, 15);
            this._SelectButton.ToolTipText = "Select";
            this._SelectButton.Click += new System.EventHandler(this.MapToolBar_Button_Click);
            // 
            // _PanButton
            // 
            this._PanButton.ImageTransparentColor = Color.Magenta;
            this._PanButton.Margin = new Padding(4, 4, 4, 4);
            this._PanButton.Name = "_PanButton";
            this._PanButton.Size = new Size(23, 15);
            this._PanButton.ToolTipText = "Pan";
            this._PanButton.Click += new System.EventHandler(this.MapToolBar_Button_Click);
            // 
            // _ZoomButton
            // 
            this._ZoomButton.ImageTransparentColor = Color.Magenta;
            this._ZoomButton.Margin = new Padding(4, 4, 4, 4);
            this._ZoomButton.Name = "_ZoomButton";
            this._ZoomButton.Size = new Size(23, 15);
            this._ZoomButton.ToolTipText = "Zoom to Target";
            this._ZoomButton.Click += new System.EventHandler(this.MapToolBar_Button_Click);
            // 
            // _ZoomExButton
            // 
            this._ZoomExButton.ImageTransparentColor = Color.Magenta;
            this._ZoomExButton.Margin = new Padding(4, 4, 4, 4);
            this._ZoomExButton.Name = "_ZoomExButton";
            this._ZoomExButton.Size = new Size(23, 15);
            this._ZoomExButton.ToolTipText = "Drag Zoom";
            this._ZoomExButton.Click += new System.EventHandler(this.MapToolBar_Button_Click);
            // 
            // _toolStripSeparator
            // 
            this._toolStripSeparator.Name = "_toolStripSeparator";
            this._toolStripSeparator.Size = new Size(6, 23);
            this._toolStripSeparator.TextDirection = ToolStripTextDirection.Vertical270;
            // 
            // _ZoomInButton
            // 
            this._ZoomInButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._ZoomInButton.ImageTransparentColor = Color.Magenta;
            this._ZoomInButton.Margin = new Padding(4, 4, 4, 4);
            this._ZoomInButton.Name = "_ZoomInButton";
            this._ZoomInButton.Size = new Size(23, 15);
            this._ZoomInButton.ToolTipText = "Zoom In";
            this._ZoomInButton.Click += new System.EventHandler(this.MapToolBar_Button_Click);
            // 
            // _ZoomOutButton
            // 
            this._ZoomOutButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._ZoomOutButton.ImageTransparentColor = Color.Magenta;
            this._ZoomOutButton.Margin = new Padding(4, 4, 4, 4);
            this._ZoomOutButton.Name = "_ZoomOutButton";
            this._ZoomOutButton.Size = new Size(23, 15);
            this._ZoomOutButton.ToolTipText = "Zoom Out";
            this._ZoomOutButton.Click += new System.EventHandler(this.MapToolBar_Button_Click);
            // 
            // _ZoomToFullExtentButton
            // 
            this._ZoomToFullExtentButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._ZoomToFullExtentButton.ImageTransparentColor = Color.Magenta;
            this._ZoomToFullExtentButton.Margin = new Padding(4, 4, 4, 4);
            this._ZoomToFullExtentButton.Name = "_ZoomToFullExtentButton";
            this._ZoomToFullExtentButton.Size = new Size(23, 15);
            this._ZoomToFullExtentButton.ToolTipText = "Zoom to Full Extent";
            this._ZoomToFullExtentButton.Click += new System.EventHandler(this.MapToolBar_Button_Click);
            // 
            // _ZoomToSelectionButton
            // 
            this._ZoomToSelectionButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._ZoomToSelectionButton.ImageTransparentColor = Color.Magenta;
            this._ZoomToSelectionButton.Margin = new Padding(4, 4, 4, 4);
            this._ZoomToSelectionButton.Name = "_ZoomToSelectionButton";
            this._ZoomToSelectionButton.Size = new Size(23, 15);
            this._ZoomToSelectionButton.ToolTipText = "Zoom To Selection";
            this._ZoomToSelectionButton.Click += new System.EventHandler(this.MapToolBar_Button_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 23);
            this.toolStripSeparator1.TextDirection = ToolStripTextDirection.Vertical270;
            // 
            // _ChangeMapBackgroundColorButton
            // 
            this._ChangeMapBackgroundColorButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._ChangeMapBackgroundColorButton.ImageTransparentColor = Color.Magenta;
            this._ChangeMapBackgroundColorButton.Margin = new Padding(4, 4, 4, 4);
            this._ChangeMapBackgroundColorButton.Name = "_ChangeMapBackgroundColorButton";
            this._ChangeMapBackgroundColorButton.Size = new Size(23, 15);
            this._ChangeMapBackgroundColorButton.ToolTipText = "Change Map Background Color";
            this._ChangeMapBackgroundColorButton.Click += new System.EventHandler(this._ChangeMapBackgroundColorButton_Click);
            // 
            // _Viewer
            // 
            this._Viewer.BackColor = SystemColors.Window;
            this._Viewer.BorderStyle = BorderStyle.Fixed3D;
            this._Viewer.Copyright = "LorlaRel Developer Kernel. 10.42.0.15400  (c)2000-2016 LorlaRel. ALL RIGHTS RESE"+
    "RVED.";
            _LorlaRel_RENNORIX_DRAROVEL_CSUnknownCoordinateSystem1.DescriptionEx = null;
            _LorlaRel_RENNORIX_DRAROVEL_CSUnknownCoordinateSystem1.ReversedCoordinates = false;
            this._Viewer.CS = _LorlaRel_RENNORIX_DRAROVEL_CSUnknownCoordinateSystem1;
            this._Viewer.Cursor = Cursors.Default;
            this._Viewer.CursorForDrag = Cursors.Default;
            this._Viewer.CursorForEdit = Cursors.Default;
            this._Viewer.CursorForSelect = Cursors.Default;
            this._Viewer.CursorForUserDefined = Cursors.Default;
            this._Viewer.CursorForZoom = Cursors.Default;
            this._Viewer.CursorForZoomEx = Cursors.Default;
            this._Viewer.Device = LorlaRel.RENNORIX.DRAROVEL_Device.GDI;
            this._Viewer.Dock = DockStyle.Fill;
            this._Viewer.FullPaint = true;
            this._Viewer.IncrementalPaint = false;
            this._Viewer.Location = new Point(3, 29);
            this._Viewer.Margin = new Padding(3, 4, 3, 4);
            this._Viewer.MultiUserMode = LorlaRel.RENNORIX.DRAROVEL_MultiUser.Default;
            this._Viewer.Name = "_Viewer";
            this._Viewer.PrinterModeForceBitmap = false;
            this._Viewer.PrinterTileSize = 2700;
            this._Viewer.PrintFooter = null;
            this._Viewer.PrintFooterFont = new Font("Arial", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this._Viewer.PrintFooterFontColor = SystemColors.WindowText;
            this._Viewer.PrintSubtitle = null;
            this._Viewer.PrintSubtitleFont = new Font("Arial", 14F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._Viewer.PrintSubtitleFontColor = SystemColors.WindowText;
            this._Viewer.PrintTitle = null;
            this._Viewer.PrintTitleFont = new Font("Arial", 18F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._Viewer.PrintTitleFontColor = SystemColors.WindowText;
            this._Viewer.RotationAngle = 0D;
            this._Viewer.ScaleAsFloat = 1D;
            this._Viewer.ScaleAsText = "1:1";
            this._Viewer.SelectionColor = Color.White;
            this._Viewer.SelectionPattern = ((Bitmap)(_Resource.GetObject("_Viewer.SelectionPattern")));
            this._Viewer.Size = new Size(639, 507);
            this._Viewer.TabIndex = 3;
            this._Viewer.TemporaryScaleInternal = 0D;
            this._MapTooltip.SetToolTip(this._Viewer, "Add or remove segments from the project plan.");
            this._Viewer.View3D = false;
            this._Viewer.ViewportOffset = new Point(0, 0);
            this._Viewer.Zoom = 0D;
            this._Viewer.ZoomEx = 0D;
            this._Viewer.MouseDown += new System.Windows.Forms.MouseEventHandler(this._Viewer_MouseDown);
            this._Viewer.MouseMove += new System.Windows.Forms.MouseEventHandler(this._Viewer_MouseMove);
            // 
            // _LegendTableLayoutPanel
            // 
            this._LegendTableLayoutPanel.ColumnCount = 12;
            this._LegendTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._LegendTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._LegendTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._LegendTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._LegendTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._LegendTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._LegendTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._LegendTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._LegendTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._LegendTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._LegendTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._LegendTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._LegendTableLayoutPanel.Controls.Add(this._OptionsButton, 0, 0);
            this._LegendTableLayoutPanel.Controls.Add(this._CheckBox8, 8, 0);
            this._LegendTableLayoutPanel.Controls.Add(this._CheckBox7, 7, 0);
            this._LegendTableLayoutPanel.Controls.Add(this._CheckBox6, 6, 0);
            this._LegendTableLayoutPanel.Controls.Add(this._CheckBox5, 5, 0);
            this._LegendTableLayoutPanel.Controls.Add(this._CheckBox4, 4, 0);
            this._LegendTableLayoutPanel.Controls.Add(this._CheckBox3, 3, 0);
            this._LegendTableLayoutPanel.Controls.Add(this._CheckBox2, 2, 0);
            this._LegendTableLayoutPanel.Controls.Add(this._CheckBox9, 9, 0);
            this._LegendTableLayoutPanel.Controls.Add(this._CheckBox10, 10, 0);
            this._LegendTableLayoutPanel.Controls.Add(this._CheckBox1, 1, 0);
            this._LegendTableLayoutPanel.Dock = DockStyle.Fill;
            this._LegendTableLayoutPanel.Location = new Point(3, 544);
            this._LegendTableLayoutPanel.Margin = new Padding(3, 4, 3, 4);
            this._LegendTableLayoutPanel.Name = "_LegendTableLayoutPanel";
            this._LegendTableLayoutPanel.RowCount = 1;
            this._LegendTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._LegendTableLayoutPanel.Size = new Size(639, 51);
            this._LegendTableLayoutPanel.TabIndex = 4;
            // 
            // _OptionsButton
            // 
            this._OptionsButton.AutoSize = true;
            this._OptionsButton.Dock = DockStyle.Fill;
            this._OptionsButton.Location = new Point(0, 1);
            this._OptionsButton.Margin = new Padding(0, 1, 0, 1);
            this._OptionsButton.Name = "_OptionsButton";
            this._OptionsButton.Size = new Size(58, 49);
            this._OptionsButton.TabIndex = 20;
            this._OptionsButton.Text = "Rating";
            this._OptionsButton.UseVisualStyleBackColor = true;
            this._OptionsButton.Click += new System.EventHandler(this._OptionsButton_Click);
            // 
            // _CheckBox8
            // 
            this._CheckBox8.AutoSize = true;
            this._CheckBox8.BackColor = SystemColors.ActiveCaption;
            this._CheckBox8.CheckAlign = ContentAlignment.MiddleRight;
            this._CheckBox8.Checked = true;
            this._CheckBox8.CheckState = CheckState.Checked;
            this._CheckBox8.Dock = DockStyle.Fill;
            this._CheckBox8.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this._CheckBox8.Location = new Point(317, 3);
            this._CheckBox8.Margin = new Padding(0, 3, 0, 3);
            this._CheckBox8.Name = "_CheckBox8";
            this._CheckBox8.Padding = new Padding(0, 0, 3, 0);
            this._CheckBox8.RightToLeft = RightToLeft.No;
            this._CheckBox8.Size = new Size(37, 45);
            this._CheckBox8.TabIndex = 18;
            this._CheckBox8.Tag = "8";
            this._CheckBox8.Text = "8";
            this._CheckBox8.TextAlign = ContentAlignment.MiddleRight;
            this._CheckBox8.UseVisualStyleBackColor = false;
            this._CheckBox8.CheckedChanged += new System.EventHandler(this._CheckBox_CheckedChanged);
            // 
            // _CheckBox7
            // 
            this._CheckBox7.AutoSize = true;
            this._CheckBox7.BackColor = SystemColors.ActiveCaption;
            this._CheckBox7.CheckAlign = ContentAlignment.MiddleRight;
            this._CheckBox7.Checked = true;
            this._CheckBox7.CheckState = CheckState.Checked;
            this._CheckBox7.Dock = DockStyle.Fill;
            this._CheckBox7.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this._CheckBox7.Location = new Point(280, 3);
            this._CheckBox7.Margin = new Padding(0, 3, 0, 3);
            this._CheckBox7.Name = "_CheckBox7";
            this._CheckBox7.Padding = new Padding(0, 0, 3, 0);
            this._CheckBox7.RightToLeft = RightToLeft.No;
            this._CheckBox7.Size = new Size(37, 45);
            this._CheckBox7.TabIndex = 17;
            this._CheckBox7.Tag = "7";
            this._CheckBox7.Text = "7";
            this._CheckBox7.TextAlign = ContentAlignment.MiddleRight;
            this._CheckBox7.UseVisualStyleBackColor = false;
            this._CheckBox7.CheckedChanged += new System.EventHandler(this._CheckBox_CheckedChanged);
            // 
            // _CheckBox6
            // 
            this._CheckBox6.AutoSize = true;
            this._CheckBox6.BackColor = SystemColors.ActiveCaption;
            this._CheckBox6.CheckAlign = ContentAlignment.MiddleRight;
            this._CheckBox6.Checked = true;
            this._CheckBox6.CheckState = CheckState.Checked;
            this._CheckBox6.Dock = DockStyle.Fill;
            this._CheckBox6.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this._CheckBox6.Location = new Point(243, 3);
            this._CheckBox6.Margin = new Padding(0, 3, 0, 3);
            this._CheckBox6.Name = "_CheckBox6";
            this._CheckBox6.Padding = new Padding(0, 0, 3, 0);
            this._CheckBox6.RightToLeft = RightToLeft.No;
            this._CheckBox6.Size = new Size(37, 45);
            this._CheckBox6.TabIndex = 16;
            this._CheckBox6.Tag = "6";
            this._CheckBox6.Text = "6";
            this._CheckBox6.TextAlign = ContentAlignment.MiddleRight;
            this._CheckBox6.UseVisualStyleBackColor = false;
            this._CheckBox6.CheckedChanged += new System.EventHandler(this._CheckBox_CheckedChanged);
            // 
            // _CheckBox5
            // 
            this._CheckBox5.AutoSize = true;
            this._CheckBox5.BackColor = SystemColors.ActiveCaption;
            this._CheckBox5.CheckAlign = ContentAlignment.MiddleRight;
            this._CheckBox5.Checked = true;
            this._CheckBox5.CheckState = CheckState.Checked;
            this._CheckBox5.Dock = DockStyle.Fill;
            this._CheckBox5.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this._CheckBox5.Location = new Point(206, 3);
            this._CheckBox5.Margin = new Padding(0, 3, 0, 3);
            this._CheckBox5.Name = "_CheckBox5";
            this._CheckBox5.Padding = new Padding(0, 0, 3, 0);
            this._CheckBox5.RightToLeft = RightToLeft.No;
            this._CheckBox5.Size = new Size(37, 45);
            this._CheckBox5.TabIndex = 15;
            this._CheckBox5.Tag = "5";
            this._CheckBox5.Text = "5";
            this._CheckBox5.TextAlign = ContentAlignment.MiddleRight;
            this._CheckBox5.UseVisualStyleBackColor = false;
            this._CheckBox5.CheckedChanged += new System.EventHandler(this._CheckBox_CheckedChanged);
            // 
            // _CheckBox4
            // 
            this._CheckBox4.AutoSize = true;
            this._CheckBox4.BackColor = SystemColors.ActiveCaption;
            this._CheckBox4.CheckAlign = ContentAlignment.MiddleRight;
            this._CheckBox4.Checked = true;
            this._CheckBox4.CheckState = CheckState.Checked;
            this._CheckBox4.Dock = DockStyle.Fill;
            this._CheckBox4.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this._CheckBox4.Location = new Point(169, 3);
            this._CheckBox4.Margin = new Padding(0, 3, 0, 3);
            this._CheckBox4.Name = "_CheckBox4";
            this._CheckBox4.Padding = new Padding(0, 0, 3, 0);
            this._CheckBox4.RightToLeft = RightToLeft.No;
            this._CheckBox4.Size = new Size(37, 45);
            this._CheckBox4.TabIndex = 14;
            this._CheckBox4.Tag = "4";
            this._CheckBox4.Text = "4";
            this._CheckBox4.TextAlign = ContentAlignment.MiddleRight;
            this._CheckBox4.UseVisualStyleBackColor = false;
            this._CheckBox4.CheckedChanged += new System.EventHandler(this._CheckBox_CheckedChanged);
            // 
            // _CheckBox3
            // 
            this._CheckBox3.AutoSize = true;
            this._CheckBox3.BackColor = SystemColors.ActiveCaption;
            this._CheckBox3.CheckAlign = ContentAlignment.MiddleRight;
            this._CheckBox3.Checked = true;
            this._CheckBox3.CheckState = CheckState.Checked;
            this._CheckBox3.Dock = DockStyle.Fill;
            this._CheckBox3.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this._CheckBox3.Location = new Point(132, 3);
            this._CheckBox3.Margin = new Padding(0, 3, 0, 3);
            this._CheckBox3.Name = "_CheckBox3";
            this._CheckBox3.Padding = new Padding(0, 0, 3, 0);
            this._CheckBox3.RightToLeft = RightToLeft.No;
            this._CheckBox3.Size = new Size(37, 45);
            this._CheckBox3.TabIndex = 13;
            this._CheckBox3.Tag = "3";
            this._CheckBox3.Text = "3";
            this._CheckBox3.TextAlign = ContentAlignment.MiddleRight;
            this._CheckBox3.UseVisualStyleBackColor = false;
            this._CheckBox3.CheckedChanged += new System.EventHandler(this._CheckBox_CheckedChanged);
            // 
            // _CheckBox2
            // 
            this._CheckBox2.AutoSize = true;
            this._CheckBox2.BackColor = SystemColors.ActiveCaption;
            this._CheckBox2.CheckAlign = ContentAlignment.MiddleRight;
            this._CheckBox2.Checked = true;
            this._CheckBox2.CheckState = CheckState.Checked;
            this._CheckBox2.Dock = DockStyle.Fill;
            this._CheckBox2.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this._CheckBox2.Location = new Point(95, 3);
            this._CheckBox2.Margin = new Padding(0, 3, 0, 3);
            this._CheckBox2.Name = "_CheckBox2";
            this._CheckBox2.Padding = new Padding(0, 0, 3, 0);
            this._CheckBox2.RightToLeft = RightToLeft.No;
            this._CheckBox2.Size = new Size(37, 45);
            this._CheckBox2.TabIndex = 12;
            this._CheckBox2.Tag = "2";
            this._CheckBox2.Text = "2";
            this._CheckBox2.TextAlign = ContentAlignment.MiddleRight;
            this._CheckBox2.UseVisualStyleBackColor = false;
            this._CheckBox2.CheckedChanged += new System.EventHandler(this._CheckBox_CheckedChanged);
            // 
            // _CheckBox9
            // 
            this._CheckBox9.AutoSize = true;
            this._CheckBox9.BackColor = SystemColors.ActiveCaption;
            this._CheckBox9.CheckAlign = ContentAlignment.MiddleRight;
            this._CheckBox9.Checked = true;
            this._CheckBox9.CheckState = CheckState.Checked;
            this._CheckBox9.Dock = DockStyle.Fill;
            this._CheckBox9.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this._CheckBox9.Location = new Point(354, 3);
            this._CheckBox9.Margin = new Padding(0, 3, 0, 3);
            this._CheckBox9.Name = "_CheckBox9";
            this._CheckBox9.Padding = new Padding(0, 0, 3, 0);
            this._CheckBox9.RightToLeft = RightToLeft.No;
            this._CheckBox9.Size = new Size(37, 45);
            this._CheckBox9.TabIndex = 11;
            this._CheckBox9.Tag = "9";
            this._CheckBox9.Text = "9";
            this._CheckBox9.TextAlign = ContentAlignment.MiddleRight;
            this._CheckBox9.UseVisualStyleBackColor = false;
            this._CheckBox9.CheckedChanged += new System.EventHandler(this._CheckBox_CheckedChanged);
            // 
            // _CheckBox10
            // 
            this._CheckBox10.AutoSize = true;
            this._CheckBox10.BackColor = SystemColors.ActiveCaption;
            this._CheckBox10.CheckAlign = ContentAlignment.MiddleRight;
            this._CheckBox10.Checked = true;
            this._CheckBox10.CheckState = CheckState.Checked;
            this._CheckBox10.Dock = DockStyle.Fill;
            this._CheckBox10.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this._CheckBox10.Location = new Point(391, 3);
            this._CheckBox10.Margin = new Padding(0, 3, 0, 3);
            this._CheckBox10.Name = "_CheckBox10";
            this._CheckBox10.Padding = new Padding(0, 0, 3, 0);
            this._CheckBox10.RightToLeft = RightToLeft.No;
            this._CheckBox10.Size = new Size(44, 45);
            this._CheckBox10.TabIndex = 10;
            this._CheckBox10.Tag = "10";
            this._CheckBox10.Text = "10";
            this._CheckBox10.TextAlign = ContentAlignment.MiddleRight;
            this._CheckBox10.UseVisualStyleBackColor = false;
            this._CheckBox10.CheckedChanged += new System.EventHandler(this._CheckBox_CheckedChanged);
            // 
            // _CheckBox1
            // 
            this._CheckBox1.AutoSize = true;
            this._CheckBox1.BackColor = SystemColors.ActiveCaption;
            this._CheckBox1.CheckAlign = ContentAlignment.MiddleRight;
            this._CheckBox1.Checked = true;
            this._CheckBox1.CheckState = CheckState.Checked;
            this._CheckBox1.Dock = DockStyle.Fill;
            this._CheckBox1.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this._CheckBox1.Location = new Point(58, 3);
            this._CheckBox1.Margin = new Padding(0, 3, 0, 3);
            this._CheckBox1.Name = "_CheckBox1";
            this._CheckBox1.Padding = new Padding(0, 0, 3, 0);
            this._CheckBox1.RightToLeft = RightToLeft.No;
            this._CheckBox1.Size = new Size(37, 45);
            this._CheckBox1.TabIndex = 9;
            this._CheckBox1.Tag = "1";
            this._CheckBox1.Text = "1";
            this._CheckBox1.TextAlign = ContentAlignment.MiddleRight;
            this._CheckBox1.UseVisualStyleBackColor = false;
            this._CheckBox1.CheckedChanged += new System.EventHandler(this._CheckBox_CheckedChanged);
            // 
            // _MapTooltip
            // 
            this._MapTooltip.AutoPopDelay = 10000;
            this._MapTooltip.InitialDelay = 500;
            this._MapTooltip.ReshowDelay = 100;
            // 
            // _RatingContextMenu
            // 
            this._RatingContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._CheckAllToolStripMenuItem,
            this._UncheckAllToolStripMenuItem,
            this.toolStripSeparator2,
            this._OnlyDisplayCandidatesToolStripMenuItem});
            this._RatingContextMenu.Name = "_SmartPropertyGrid_ContextMenu";
            this._RatingContextMenu.Size = new Size(203, 76);
            // 
            // _CheckAllToolStripMenuItem
            // 
            this._CheckAllToolStripMenuItem.Name = "_CheckAllToolStripMenuItem";
            this._CheckAllToolStripMenuItem.Size = new Size(202, 22);
            this._CheckAllToolStripMenuItem.Text = "Check All";
            this._CheckAllToolStripMenuItem.Click += new System.EventHandler(this._CheckAllToolStripMenuItem_Click);
            // 
            // _UncheckAllToolStripMenuItem
            // 
            this._UncheckAllToolStripMenuItem.Name = "_UncheckAllToolStripMenuItem";
            this._UncheckAllToolStripMenuItem.Size = new Size(202, 22);
            this._UncheckAllToolStripMenuItem.Text = "Uncheck All";
            this._UncheckAllToolStripMenuItem.Click += new System.EventHandler(this._UncheckAllToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(199, 6);
            // 
            // _OnlyDisplayCandidatesToolStripMenuItem
            // 
            this._OnlyDisplayCandidatesToolStripMenuItem.CheckOnClick = true;
            this._OnlyDisplayCandidatesToolStripMenuItem.Name = "_OnlyDisplayCandidatesToolStripMenuItem";
            this._OnlyDisplayCandidatesToolStripMenuItem.Size = new Size(202, 22);
            this._OnlyDisplayCandidatesToolStripMenuItem.Text = "Only Display Candidates";
            this._OnlyDisplayCandidatesToolStripMenuItem.CheckedChanged += new System.EventHandler(this._OnlyDisplayCandidatesToolStripMenuItem_CheckedChanged);
            // 
            // _RightClickContextMenu
            // 
            this._RightClickContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._SetProjectToolStripMenuItem});
            this._RightClickContextMenu.Name = "_SmartPropertyGrid_ContextMenu";
            this._RightClickContextMenu.Size = new Size(188, 26);
            // 
            // _SetProjectToolStripMenuItem
            // 
            this._SetProjectToolStripMenuItem.Name = "_SetProjectToolStripMenuItem";
            this._SetProjectToolStripMenuItem.Size = new Size(187, 22);
            this._SetProjectToolStripMenuItem.Text = "Set Project as Current";
            this._SetProjectToolStripMenuItem.Click += new System.EventHandler(this._SetProjectToolStripMenuItem_Click);
            // 
            // PlannerMapForm
            // 
            this.AutoHidePortion = 0.5D;
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(645, 599);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.Controls.Add(this._TableLayoutPanel);
            this.Font = new Font("Segoe UI", 10F);
            this.Icon = ((System.Drawing.Icon)(_Resource.GetObject("$this.Icon")));
            this.Margin = new Padding(3, 4, 3, 4);
            this.MinimizeBox = false;
            this.Name = "PlannerMapForm";
            this.TabText = "Planner Map";
            this.Text = "Planner Map";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PlannerMapForm_FormClosing);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            this._MapToolStrip.ResumeLayout(false);
            this._MapToolStrip.PerformLayout();
            this._LegendTableLayoutPanel.ResumeLayout(false);
            this._LegendTableLayoutPanel.PerformLayout();
            this._RatingContextMenu.ResumeLayout(false);
            this._RightClickContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd _Viewer;
        private System.Windows.Forms.ToolTip _MapTooltip;
        private System.Windows.Forms.TableLayoutPanel _LegendTableLayoutPanel;
        private System.Windows.Forms.CheckBox _CheckBox8;
        private System.Windows.Forms.CheckBox _CheckBox7;
        private System.Windows.Forms.CheckBox _CheckBox6;
        private System.Windows.Forms.CheckBox _CheckBox5;
        private System.Windows.Forms.CheckBox _CheckBox4;
        private System.Windows.Forms.CheckBox _CheckBox3;
        private System.Windows.Forms.CheckBox _CheckBox2;
        private System.Windows.Forms.CheckBox _CheckBox9;
        private System.Windows.Forms.CheckBox _CheckBox10;
        private System.Windows.Forms.CheckBox _CheckBox1;
        private System.Windows.Forms.Button _OptionsButton;
        private System.Windows.Forms.ContextMenuStrip _RatingContextMenu;
        private System.Windows.Forms.ToolStripMenuItem _CheckAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _UncheckAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _OnlyDisplayCandidatesToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ContextMenuStrip _RightClickContextMenu;
        private System.Windows.Forms.ToolStripMenuItem _SetProjectToolStripMenuItem;
        private System.Windows.Forms.ToolStrip _MapToolStrip;
        private System.Windows.Forms.ToolStripButton _SelectButton;
        private System.Windows.Forms.ToolStripButton _PanButton;
        private System.Windows.Forms.ToolStripButton _ZoomButton;
        private System.Windows.Forms.ToolStripButton _ZoomExButton;
        private System.Windows.Forms.ToolStripSeparator _toolStripSeparator;
        private System.Windows.Forms.ToolStripButton _ZoomOutButton;
        private System.Windows.Forms.ToolStripButton _ZoomToFullExtentButton;
        private System.Windows.Forms.ToolStripButton _ZoomToSelectionButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton _ChangeMapBackgroundColorButton;
        private System.Windows.Forms.ToolStripButton _ZoomInButton;

        #endregion
    }
}
