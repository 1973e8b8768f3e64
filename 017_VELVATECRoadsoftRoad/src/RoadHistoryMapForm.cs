/*
 * Shows the road segments of one filter on a map, colored by PASER rating as of a chosen
 * historical date, and can produce a print-preview report of that state. The Load handler builds
 * the gray road layer and the strategy and planner data managers, then InitializeRoadsWithDate
 * computes a one-year state on a worker thread. PopulateFilterSegments then copies the matching
 * road shapes into a "Filter" scratch layer, colored from _PaserColors. The property grid rebuilds
 * the map when the date changes and recolors it when a legend color changes, saving colors to
 * settings. Printing copies the shapes into a "Condition" layer, exports it to PNG files and fills
 * _ReportDataTable for the report engine. _PaserColors is indexed directly by rating, and
 * _RoadLayer and _PlannerDataManager must exist before any populate method runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using C1.Win.C1Chart;
using C1.Win.C1Command;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.ExceptionHandling.WinForms;
using DALRINOR.MapComponent;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Roadsoft.Core.Reports;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Road.OM.Strategy;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;
using VisualHint.SmartPropertyGrid;
using WeifenLuo.WinFormsUI.Docking;
using Calendar = DALRINOR.Common.DB.PCL.Calendar;
using layout = VELVATEC.Roadsoft.Shared.layout;

namespace VELVATEC.Roadsoft.Road
{
    public partial class RoadHistoryMapForm : RSLDCBaseForm
    {
        /// <summary>
        /// Legend indexed by PASER rating, so entry N colors rating N. Entry 0 is transparent and
        /// no rating from 1 to 10 uses it. Ratings 1–4, 5–7 and 8–10 each share one color, which
        /// gives a three-band legend. The array must keep 11 entries: the grid edits indexes 1–10
        /// and the report writes columns Color1..Color10.
        /// </summary>
        public static Color[] DefaultGFPColors = {Color.Transparent,
                                                  Color.FromArgb(142,46,41),
                                                  Color.FromArgb(142,46,41),
                                                  Color.FromArgb(142,46,41),
                                                  Color.FromArgb(142,46,41),
                                                  Color.FromArgb(238,230,64),
                                                  Color.FromArgb(238,230,64),
                                                  Color.FromArgb(238,230,64),
                                                  Color.FromArgb(24,159,116),
                                                  Color.FromArgb(24,159,116),
                                                  Color.FromArgb(24,159,116)};

        /// <summary>
        /// Alternative legend, also 11 entries indexed by rating, with a separate color for each
        /// rating from 1 to 10. The click handler copies it into _PaserColors instead of using it
        /// directly, so later per-rating edits never change this static array.
        /// </summary>
        public static Color[] PaserBlueGreenColors = {Color.Transparent,
                                                      Color.FromArgb(142,46,41),
                                                      Color.FromArgb(233,34,23),
                                                      Color.FromArgb(214,103,42),
                                                      Color.FromArgb(238,160,144),
                                                      Color.FromArgb(99,117,230),   //- center blue
                                                      Color.FromArgb(120,173,245),
                                                      Color.FromArgb(102,204,255),
                                                      Color.FromArgb(153,255,255),
                                                      Color.FromArgb(7,212,161),
                                                      Color.FromArgb(24,159,116)};

        /// <summary>
        /// Negative ids, in two ranges: names use -1..-8 and colors use -11..-19, so the two sets
        /// of values never overlap.
        /// </summary>
        private enum FieldIDs
        {
            Field0Name = -1, Field1Name = -2, Field2Name = -3, Field3Name = -4, Field4Name = -5, Field5Name = -6, Field6Name = -7, Field7Name = -8,
            Field0Color = -11, Field1Color = -12, Field2Color = -13, Field3Color = -14, Field4Color = -15, Field5Color = -16, Field6Color = -17, Field7Color = -18, FieldOtherColor = -19
        }

        /// <summary>
        /// Grid property ids. Each PaserN id is -N, so Math.Abs of the id is the rating and also
        /// the index into _PaserColors. For example, Paser7 = -7 maps to index 7. The other ids
        /// start at -30, well clear of that range.
        /// </summary>
        private enum PropertyIDs
        {
            Paser1 = -1, Paser2 = -2, Paser3 = -3, Paser4 = -4, Paser5 = -5, Paser6 = -6, Paser7 = -7, Paser8 = -8, Paser9 = -9, Paser10 = -10,
            MapInput = -30, HistoricalDate = -31, ChartValues = -32, LabelFontSize = -33
        }

        /// <summary>
        /// Stored in the Tag of the legend hyperlink rows. The hyperlink click handler compares the
        /// Tag with these strings to decide which legend to apply.
        /// </summary>
        private const string SPG_HYPERLINK_GOODFAIRPOOR = "GoodFairPoor_Legend";
        private const string SPG_HYPERLINK_BLUESHADES = "BlueShades_Legend";

        private RoadModuleManager _RoadModuleManager;
        private short _FilterID;
        private string _FilterName;
        /// <summary>
        /// Starts from the saved settings. The date row of the grid changes it, and
        /// InitializeRoadsWithDate uses its Year as the strategy base year.
        /// </summary>
        private DateTime _HistoricalDate;
        /// <summary>
        /// Color per PASER rating, index 0 unused. The map shapes, the grid rows and the report
        /// color columns all read from this one array.
        /// </summary>
        private Color[] _PaserColors;

        private PlannerDataManager _PlannerDataManager;
        private StrategyDataManager _StrategyDataManager;

        private RoadModuleSettings _Settings;
        private ViewManager _ViewManager;
        private RSMapLayer _RoadLayer;
        /// <summary>
        /// Created on the first call to PopulateFilterSegments. The mouse-move tooltip lookup runs
        /// against this layer.
        /// </summary>
        private ScratchMapLayer _FilterScratchLayer;
        /// <summary>
        /// Created on first use by PopulateConditionSegments. It is visible only while
        /// Make_ConditionImages exports its pictures.
        /// </summary>
        private ScratchMapLayer _ConditionScratchLayer;
        /// <summary>
        /// Keyed by segment id, the same value written into each filter shape's "ID" field, so a
        /// shape found under the mouse maps straight to its text.
        /// </summary>
        private Dictionary<int, string> _ToolTipDictionary;
        /// <summary>
        /// Last text given to the tooltip. It lets repeated mouse moves over the same segment skip
        /// resetting the tooltip.
        /// </summary>
        private string _CurrentTooltip;
        /// <summary>
        /// Filter shapes keyed by segment id, rebuilt from scratch on every PopulateFilterSegments
        /// call.
        /// </summary>
        private Dictionary<int, DRAROVEL_Shape> _FilterShapes;
        private DataTable _ReportDataTable;

        /// <summary>
        /// Line width for shapes in the condition layer. The filter layer uses _StandardWidth
        /// instead.
        /// </summary>
        private int _SelectedWidth = -7;
        private int _StandardWidth = -3;

        internal RoadHistoryMapForm(RoadModuleManager roadModuleManager, RoadModuleSettings settings, short filterID, string filterName)
        {
            this.InitializeComponent();

            this._PanButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.pan_big;
            this._ZoomButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.zoom_fit_big;
            this._ZoomExButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.zoom_extend_big;
            this._ZoomOutButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.zoom_out_big;
            this._ZoomToFullExtentButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.Zoom_to_Full_Extent_Big;
            this._ChangeMapBackgroundColorButton.Image = Road.Properties.Resources.map_refresh;
            this._ZoomInButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.zoom_in_big;

            this._Settings = settings;
            this._FilterID = filterID;
            this._FilterName = filterName;

            this._HistoricalDate = settings.RoadHistoryMapFormSettings.HistoricalDate;

            // Above 96 DPI the toolbar image size comes from a rescaled copy of the pan icon, so
            // every toolbar image is drawn at that scaled size.
            if (DeviceDpi > 96)
            {
                // Increase the imagelist size on high DPI display. Icons were designed for 96 DPI (100% scale factor).
                // RescaleImageForHighDPI returns a new image with DPI equivalent to current DPI or it returns the original image if no rescaling is needed. 
                var scaledImage = Utilities.RescaleImageForHighDPI(this._PanButton.Image, this);
                this._MapToolStrip.ImageScalingSize = scaledImage.Size;
            }

            this._RoadModuleManager = roadModuleManager;

            this._ViewManager = this._RoadModuleManager.ViewManager;
            // Copies the coordinate system of the main module viewer so that road shapes line up
            // the same way in this window.
            this._Viewer.SetCSByWKT(this._ViewManager.Viewer.CS.FullWKT);

            //- initialize PaserColors
            this._PaserColors = new Color[DefaultGFPColors.Length];
            // Defaults are copied first so that _PaserColors is always a separate array, even when
            // saved settings are missing.
            Array.Copy(DefaultGFPColors, this._PaserColors, DefaultGFPColors.Length);
            // With no saved legend, settings are saved and SaveLegendSettings stores the default
            // copy, so the next open finds a saved legend.
            if (settings.RoadHistoryMapFormSettings.PaserColors == null || settings.RoadHistoryMapFormSettings.PaserColors.IsEmpty())
            {
                settings.Save();
                this.SaveLegendSettings();
            }
            else
            {
                this._PaserColors = settings.RoadHistoryMapFormSettings.PaserColors;
            }

            // The map setup waits for Load, when the form and the viewer control exist. Any
            // failure inside it is shown to the user, not thrown.
            this.Load += (o, e) =>
                {
                    try
                    {
                        // Ticks the toolbar button that matches the viewer's starting mode.
                        this.SetMapModeToolbarButtons();

                        this.PopulateSmartPropGrid();

                        this.MouseWheel += this.MapForm_MouseWheel;

                        this._Viewer.AutoCenter = false;
                        this._Viewer.SelectionOutlineOnly = true;
                        this._Viewer.SelectionWidth = -2;
                        this._Viewer.SelectionColor = Color.Yellow;

                        // An empty saved color means none has been chosen yet. In that case Beige
                        // is used and saved, so later opens take the else branch.
                        Color backgroundColor = this._Settings.RoadHistoryMapFormSettings.BackgroundColor;
                        if (this._Settings.RoadHistoryMapFormSettings.BackgroundColor.IsEmpty)
                        {
                            this._Viewer.BackColor = Color.Beige;
                            this._Settings.RoadHistoryMapFormSettings.BackgroundColor = Color.Beige;
                            this._Settings.Save();
                        }
                        else
                        {
                            this._Viewer.BackColor = this._Settings.RoadHistoryMapFormSettings.BackgroundColor;
                        }

                        // The road layer must exist before InitializeRoadsWithDate, because the
                        // populate step it triggers reads shapes from _RoadLayer.
                        this.SetupRoadLayer();

                        this._StrategyDataManager = new StrategyDataManager(this._ViewManager, this._Settings.StrategyModuleSettings);
                        this._PlannerDataManager = new PlannerDataManager(this._RoadModuleManager, this._Settings.StrategyModuleSettings);

                        // Both data managers must be assigned before this call, since the worker
                        // thread and the map fill both use them.
                        this.InitializeRoadsWithDate();
                    }
                    catch (Exception ex)
                    {
                        CommonUtils.DisplayException(ex, this);
                    }
                };

            // Runs after Load has filled the layers, so full extent covers the drawn segments.
            // ZoomtoFullExtent does nothing if the viewer is still empty.
            this.Shown += (o, e) =>
                {
                    this.ZoomtoFullExtent();
                };
        }

        protected PlannerDataManager DataManager
        {
            get { return this._PlannerDataManager; }
            // Assigns only when the new manager is a different instance.
            set
            {
                if (this._PlannerDataManager != value)
                {
                    this._PlannerDataManager = value;
                }
            }
        }

        public DRAROVEL_ViewerWnd Viewer
        {
            get { return this._Viewer; }
        }

        public DataTable ReportDataTable
        {
            get { return this._ReportDataTable; }
        }

        private void _CancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void _PrintButton_Click(object sender, EventArgs e)
        {
            try
            {
                // If no report info is found for "PASERHistoryMap", the click simply does nothing.
                VELVATEC.Roadsoft.Core.Reports.ReportInfo info = ReportInfo.GetReportInfo(RoadsoftLayerType.Unknown, "PASERHistoryMap");
                if (info == null)
                {
                    return;
                }

                // Builds the condition images and the report DataSet on _PlannerDataManager before
                // the report engine reads them.
                this.MakeMapImages(info);

                var _StrategyReportEngine = new StrategyReportEngine(this._PlannerDataManager.UserSettings.ReportFormSettings, this._PlannerDataManager);
                bool hasData = false;
                // Report data is generated on a worker thread behind a progress dialog. An error
                // is passed to the UI thread to be shown, and the dialog still closes.
                using (LongProcessRunnerForm _Form = new LongProcessRunnerForm(new ThreadStart(() =>
                {
                    try
                    {
                        hasData = _StrategyReportEngine.GenerateReportData(info.ID, null);
                    }
                    catch (Exception ex)
                    {
                        this.DoOnUIThread(() => { CommonUtils.DisplayException(ex, this); }, false);
                    }
                }), "Generating report data..."))
                {
                    this.Cursor = Cursors.WaitCursor;
                    _Form.ShowDialog(this);
                    this.Cursor = Cursors.Default;
                }

                // The report title carries the historical date in short format. The options are
                // set after data generation and before the viewer dialog opens.
                _StrategyReportEngine.Options = new ReportEngineOptions(info.ID, "PASER Ratings for " + this._HistoricalDate.ToShortDateString(), true, info.OverrideID, true, true) { AllowsFilter = info.AllowFilter };
                this.Cursor = Cursors.WaitCursor;

                using (var viewer = new ReportEngineReportViewerForm(_StrategyReportEngine))
                {
                    viewer.ShowDialog(this);
                }

                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                // Puts the cursor back even when something in between throws.
                this.Cursor = Cursors.Default;
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _SmartPropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
        {
            try
            {
                if (e.PropertyEnum.Property.Tag.ToSafeString() == SPG_HYPERLINK_GOODFAIRPOOR)
                {
                    if (MessageBox.Show("Set the Paser Colors to the default good fair poor legend?", "Set Legend to Good Fair Poor", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return;
                    }
                    
                    // Copies the defaults instead of pointing at the static array, so later
                    // per-rating edits leave DefaultGFPColors unchanged.
                    this._PaserColors = new Color[DefaultGFPColors.Length];
                    Array.Copy(DefaultGFPColors, this._PaserColors, DefaultGFPColors.Length);
                    // The map is redrawn and the grid rebuilt so both show the new legend, and
                    // only then is it saved.
                    this.PopulateFilterSegmentsOnMap();
                    this.PopulateSmartPropGrid();
                    this.SaveLegendSettings();
                }
                else if (e.PropertyEnum.Property.Tag.ToSafeString() == SPG_HYPERLINK_BLUESHADES)
                {
                    if (MessageBox.Show("Set the Paser Colors to the built-in legend?", "Set Legend to Blue-Green", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return;
                    }
                    
                    this._PaserColors = new Color[PaserBlueGreenColors.Length];
                    Array.Copy(PaserBlueGreenColors, this._PaserColors, PaserBlueGreenColors.Length);
                    this.PopulateFilterSegmentsOnMap();
                    this.PopulateSmartPropGrid();
                    this.SaveLegendSettings();
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        
        #region Map Toolbar
        private void _ChangeMapBackgroundColorButton_Click(object sender, EventArgs e)
        {
            Color defaultColor = Color.Beige;
            Color currentMapBackgroundColor = this._Viewer.BackColor;
            // Colors are compared by ARGB, so a saved color equal to Beige counts as the default
            // even if its name differs. When the color is already Beige, or the user answers No,
            // the color dialog opens instead.
            if (currentMapBackgroundColor.ToArgb() != defaultColor.ToArgb()
                && MessageBox.Show("Would you like to reset the background color to the Default Color (Beige)?", "Reset Background Color", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                this._Viewer.BackColor = Color.Beige;
                this._Settings.RoadHistoryMapFormSettings.BackgroundColor = this._Viewer.BackColor;
                this._Viewer.Update();
                this._Settings.Save();
            }
            else
            {
                Color originalColor = this._Viewer.BackColor; 
                Color newColor = this.GenerateNewColor(originalColor);
                // Settings are updated and saved only when the dialog returns a different color.
                // Cancel returns the original, so nothing is written.
                if (newColor != originalColor)
                {
                    this._Viewer.BackColor = newColor;
                    this._Settings.RoadHistoryMapFormSettings.BackgroundColor = newColor;
                    this._Viewer.Update();
                    this._Settings.Save();
                }
            }
        }

        private void MapToolBar_Button_Click(object sender, EventArgs e)
        {
            try
            {
                // Pan, zoom and drag-zoom change the viewer mode and re-sync the checked buttons.
                // The zoom-in, zoom-out and full-extent buttons act at once and leave the mode
                // unchanged.
                if (sender == this._PanButton)
                {
                    this._Viewer.Mode = DRAROVEL_ViewerMode.Drag;
                    this.SetMapModeToolbarButtons();
                }
                else if (sender == this._ZoomButton)
                {
                    this._Viewer.Mode = DRAROVEL_ViewerMode.Zoom;
                    this.SetMapModeToolbarButtons();
                }
                else if (sender == this._ZoomExButton)
                {
                    this._Viewer.Mode = DRAROVEL_ViewerMode.ZoomEx;
                    this.SetMapModeToolbarButtons();
                }
                else if (sender == this._ZoomOutButton)
                {
                    this.ZoomOut();
                }
                else if (sender == this._ZoomInButton)
                {
                    this.ZoomIn();
                }
                else if (sender == this._ZoomToFullExtentButton)
                {
                    this.ZoomtoFullExtent();
                }
                else
                {
                    // Any other sender throws here. The catch below shows the error to the user.
                    throw new NotImplementedException("Unknown map-mode button has been pressed.");
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        #endregion

        #region Smart Property Grid
        private void _SmartPropertyGrid_PropertyChanged(object sender, VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
        {
            try
            {
                // Looked up by id so the HistoricalDate branch can write the old value back into
                // the grid row.
                PropertyEnumerator pe = this._SmartPropertyGrid.FindProperty(e.PropertyEnum.Property.Id);
                PropertyIDs id = (PropertyIDs)e.PropertyEnum.Property.Id;
                switch (id)
                {
                    case PropertyIDs.HistoricalDate:
                        DateTime date = (DateTime)e.PropertyEnum.Property.Value.GetValue();
                        // Dates are compared as short date strings, so a change only in the time
                        // part does not trigger a rebuild.
                        if (date.ToShortDateString() != this._HistoricalDate.ToShortDateString())
                        {
                            if (MessageBox.Show("Rebuild map with the date of: " + date.ToShortDateString(), "Rebuild History Map", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            {
                                // On No, the grid row is set back to the current date and the map
                                // is left as it is.
                                pe.Property.Value.SetValue(this._HistoricalDate);
                                return;
                            }

                            this._HistoricalDate = date;
                            this.InitializeRoadsWithDate();
                        }
                        break;

                    case PropertyIDs.Paser10:
                    case PropertyIDs.Paser9:
                    case PropertyIDs.Paser8:
                    case PropertyIDs.Paser7:
                    case PropertyIDs.Paser6:
                    case PropertyIDs.Paser5:
                    case PropertyIDs.Paser4:
                    case PropertyIDs.Paser3:
                    case PropertyIDs.Paser2:
                    case PropertyIDs.Paser1:
                        Color newColor = (Color)e.PropertyEnum.Property.Value.GetValue();
                        // Each PaserN id is -N. For example, Paser3 = -3 gives rating 3 and
                        // updates _PaserColors[3].
                        int paserRating = Math.Abs((int)id);
                        this._PaserColors[paserRating] = newColor;
                        this.PopulateFilterSegmentsOnMap();
                        this.SaveLegendSettings();
                        break;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        #endregion

        private void _Viewer_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // The mouse position is turned into map coordinates. The search tolerance is 5
                // divided by the zoom, so at zoom 2 it is 2.5 map units.
                DRAROVEL_Point extentPoint = this._Viewer.ScreenToMap(new Point(e.X, e.Y));
                DRAROVEL_Shape foundShape = ((DRAROVEL_LayerVector)this._FilterScratchLayer.DRAROVELLayer).Locate(extentPoint, 5.0 / this._Viewer.Zoom);
                // When there is no segment under the mouse, the tooltip is cleared and disabled,
                // and the cache is reset so the next hit sets the text again.
                if (foundShape == null)
                {
                    this._MapTooltip.SetToolTip(this._Viewer, string.Empty);
                    this._MapTooltip.Active = false;
                    this._CurrentTooltip = string.Empty;
                    return;
                }

                // The "ID" field holds the segment id, which is also the key of
                // _ToolTipDictionary. A missing key throws, and the catch only writes a trace
                // line.
                int uid = (int)foundShape.GetField("ID");
                string tooltip = this._ToolTipDictionary[uid];
                if (!string.IsNullOrEmpty(tooltip) && this._CurrentTooltip != tooltip)
                {
                    this._MapTooltip.SetToolTip(this._Viewer, tooltip);
                    this._MapTooltip.Active = true;
                    this._CurrentTooltip = tooltip;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Setting Milepoint Tooltip on map: " + ex.ToHumanReadableString(), typeof(PlannerMapForm).Name);
            }
        }

        private void MapForm_MouseWheel(object sender, MouseEventArgs e)
        {
            try
            {
                if (!this._Viewer.IsEmpty)
                {
                    // A negative delta gives 0.8 and any other gives 1.25. Since 0.8 × 1.25 = 1,
                    // one notch in and one notch out return to the same zoom.
                    double factor = e.Delta < 0 ? 0.8 : 1.25;
                    this._Viewer.ZoomBy(factor, e.X, e.Y);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") responding to MouseWheel: " + ex.ToHumanReadableString(), typeof(MapFWEdit).Name);
            }
        }

        public void RoadMapRenderingForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Drops the scratch layer references and unhooks the wheel handler that was added in
            // Load.
            this._FilterScratchLayer = null;
            this._ConditionScratchLayer = null;
            this.MouseWheel -= this.MapForm_MouseWheel;
        }

        #region Open/Save Image Methods
        private Color GenerateNewColor(Color originalColor)
        {
            ColorDialog cd = new ColorDialog();
            cd.Color = originalColor;
            cd.FullOpen = true;
            // Cancel returns the color passed in, and callers treat an unchanged color as "no
            // change".
            if (cd.ShowDialog(this.ParentForm) == DialogResult.Cancel)
                return originalColor;
            else
                return cd.Color;
        }
        #endregion
        #region Map Rendering Methods
        private void Make_ConditionImages(bool isLaneMiles)
        {
            try
            {
                // Starts a fresh report table with the condition columns. AddDataRowsToDataTable
                // and AddImagesToDataTable fill it next.
                this.CreateReportDataTableAndOptions(condition: true);

                // The folder name uses the current year followed by month, day, hour, minute and
                // second. The "0#" format pads each part to two digits, so 5 becomes "05".
                string timestamp = string.Format(@"Condition_{0}_{1}_{2}_{3}_{4}_{5}",
                    DateTime.Now.Year.ToString(), DateTime.Now.Month.ToString("0#"), DateTime.Now.Day.ToString("0#"), DateTime.Now.Hour.ToString("0#"), DateTime.Now.Minute.ToString("0#"), DateTime.Now.Second.ToString("0#"));
                string imagePath = Path.Combine(Path.GetTempPath(), @"Roadsoft\Planner\" + timestamp);

                if (!Directory.Exists(imagePath))
                {
                    Directory.CreateDirectory(imagePath);
                }

                // Cleared first, because RatingMaps.Add would fail on a key already present from
                // an earlier print.
                this._PlannerDataManager.RatingMaps.Clear();
                using (LongProcessRunnerForm _Form = new LongProcessRunnerForm(new ThreadStart(() =>
                        {
                            // The progress dialog runs a worker thread, but the drawing is handed
                            // to the UI thread because it works with the viewer control.
                            this.DoOnUIThread(() =>
                                {
                                    int baseYear = this._PlannerDataManager.Planner.BaseYear;
                                    // Always uses the planner base year. For that year the
                                    // overload below exports both the post- and pre-treatment
                                    // images.
                                    Make_ConditionImages(imagePath, baseYear, isLaneMiles);
                                }, true);
                        }), "Creating map image..."))
                {
                    _Form.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void MakeMapImages(ReportInfo info)
        {
            try
            {
                using (DataSet cds = new DataSet())
                {
                    this.Make_ConditionImages(true);
                    // The table is copied into the planner's ReportDataSet so the report engine
                    // can read it after this local DataSet is disposed.
                    cds.Tables.Add(this.ReportDataTable);
                    this._PlannerDataManager.ReportDataSet = cds.Copy();
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        public void Make_ConditionImages(string imagePath, int calendarYear, bool isLaneMiles)
        {
            try
            {
                // Fills the condition layer for the year and adds one data row per subtype to
                // _ReportDataTable.
                this.PopulateConditionSegments(isLaneMiles, calendarYear);

                //draw the map and take a picture of it
                this._ConditionScratchLayer.Visible = true;
                this._FilterScratchLayer.Visible = false;
                DRAROVEL_LayerVector conditionRoadLayer = (DRAROVEL_LayerVector)this._RoadLayer.DRAROVELLayer;
                // Labels are shrunk to size 4 for the export and set back to 8, the size
                // SetupRoadLayer uses, at the end.
                conditionRoadLayer.Params.Labels.AssignSizeToFont(4);

                string yearStr = calendarYear.ToString();
                // Adds one trailing space, so 2019 becomes "2019 " and the file is named "2019
                // PlanCond.png".
                yearStr = yearStr.PadRight(yearStr.Length + 1);

                //Post Treatment
                string imgFile = string.Empty;
                List<int> conditionGisIds = this._PlannerDataManager.Planner.InitialStateVector.Select(seg => seg.RoadOM.UID).ToList();
                // With no segments in the initial state vector, no image is made, and the table
                // rows keep an empty ConditionMap.
                if (conditionGisIds.Count > 0)
                {
                    // The export extent covers only the planner's segments, not the whole road
                    // layer.
                    Extent extent = TatukUtils.GetExtent(this._RoadLayer, conditionGisIds, 50, false);

                    imgFile = Path.Combine(imagePath, yearStr + "PlanCond.png");
                    this._Viewer.ExportToImage(imgFile, extent);
                    Image conditionImage = Image.FromFile(imgFile);
                    ConditionImageKey conditionKey = new ConditionImageKey() { Year = calendarYear, Phase = Phase.PostTreatment };
            
					// Stored under the year with Phase.PostTreatment. The image is then copied
					// into the report table row for that year.
					this._PlannerDataManager.RatingMaps.Add(conditionKey, conditionImage);
                    this.AddImagesToDataTable(conditionKey);

                    //Pre Treatment
                    if (calendarYear == this._PlannerDataManager.Planner.BaseYear)
                    {
                        // Passing true refills the layer from the pre-treatment state and adds no
                        // table rows. That image goes only into RatingMaps.
                        this.PopulateConditionSegments(isLaneMiles, calendarYear, true);
                        imgFile = Path.Combine(imagePath, yearStr + "InitialCond.png");
                        this._Viewer.ExportToImage(imgFile, extent);
                        Image conditionImage2 = Image.FromFile(imgFile);
                        this._PlannerDataManager.RatingMaps.Add(new ConditionImageKey() { Year = calendarYear, Phase = Phase.PreTreatment }, conditionImage2);
                    }
                }

                // Restores the normal on-screen view after the export.
                this._FilterScratchLayer.Visible = true;
                this._ConditionScratchLayer.Visible = false;
                conditionRoadLayer.Params.Labels.AssignSizeToFont(8);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void AddImagesToDataTable(ConditionImageKey key)
        {
            // Takes the first row for the year. Since one row is added per subtype, only that
            // first row gets the map bytes. First throws if the year has no rows.
            DataRow ymrc = this._ReportDataTable.Select("ProjYear = " + key.Year.ToString()).First();
            ymrc["ConditionMap"] = this._PlannerDataManager.RatingMaps[key].ConvertToByteArray();
            this._ReportDataTable.AcceptChanges();
        }

        private void AddDataRowsToDataTable(bool isLaneMiles, int year, List<Planner.Segment> segments)
        {
            // One report row per distinct subtype, each holding the mileage per PASER rating for
            // that subtype in the year.
            foreach (int subtypeID in segments.Select(seg => seg.SubTypeID).Distinct().ToList())
            {
                List<Planner.Segment> stsegs = segments.Where(seg => seg.SubTypeID == subtypeID)
                                               .ToList();

                DataRow row = this._ReportDataTable.NewRow();
                row["PlanName"] = this._PlannerDataManager.Planner.PlanName;
                row["ProjYear"] = year;
                // Single requires the strategy to list exactly one subtype with this id and throws
                // otherwise.
                row["Description"] = this._PlannerDataManager.Planner.Strategy.SubTypes.Where(s => s.ID == subtypeID).Single().Subtype;
                if (isLaneMiles)
                {
                    row["MileageType"] = "Lane Miles";
                    // Each rating column sums the lane miles of that subtype's segments with that
                    // rating. A rating with no segments sums to 0.
                    row["PASER10"] = stsegs.Where(r => r.Rating == 10).Select(l => l.LaneMiles).Sum();
                    row["PASER9"] = stsegs.Where(r => r.Rating == 9).Select(l => l.LaneMiles).Sum();
                    row["PASER8"] = stsegs.Where(r => r.Rating == 8).Select(l => l.LaneMiles).Sum();
                    row["PASER7"] = stsegs.Where(r => r.Rating == 7).Select(l => l.LaneMiles).Sum();
                    row["PASER6"] = stsegs.Where(r => r.Rating == 6).Select(l => l.LaneMiles).Sum();
                    row["PASER5"] = stsegs.Where(r => r.Rating == 5).Select(l => l.LaneMiles).Sum();
                    row["PASER4"] = stsegs.Where(r => r.Rating == 4).Select(l => l.LaneMiles).Sum();
                    row["PASER3"] = stsegs.Where(r => r.Rating == 3).Select(l => l.LaneMiles).Sum();
                    row["PASER2"] = stsegs.Where(r => r.Rating == 2).Select(l => l.LaneMiles).Sum();
                    row["PASER1"] = stsegs.Where(r => r.Rating == 1).Select(l => l.LaneMiles).Sum();
                }
                else
                {
                    row["MileageType"] = "Centerline Miles";
                    row["PASER10"] = stsegs.Where(r => r.Rating == 10).Select(l => l.Miles).Sum();
                    row["PASER9"] = stsegs.Where(r => r.Rating == 9).Select(l => l.Miles).Sum();
                    row["PASER8"] = stsegs.Where(r => r.Rating == 8).Select(l => l.Miles).Sum();
                    row["PASER7"] = stsegs.Where(r => r.Rating == 7).Select(l => l.Miles).Sum();
                    row["PASER6"] = stsegs.Where(r => r.Rating == 6).Select(l => l.Miles).Sum();
                    row["PASER5"] = stsegs.Where(r => r.Rating == 5).Select(l => l.Miles).Sum();
                    row["PASER4"] = stsegs.Where(r => r.Rating == 4).Select(l => l.Miles).Sum();
                    row["PASER3"] = stsegs.Where(r => r.Rating == 3).Select(l => l.Miles).Sum();
                    row["PASER2"] = stsegs.Where(r => r.Rating == 2).Select(l => l.Miles).Sum();
                    row["PASER1"] = stsegs.Where(r => r.Rating == 1).Select(l => l.Miles).Sum();
                }

                // Writes each legend color as "#RRGGBB" hex. For example,
                // Color.FromArgb(24,159,116) gives "#189F74". Index 0 is skipped, and indexes 1–10
                // fill Color1..Color10, so the array length must be 11.
                for (int i = 1; i < this._PaserColors.Length; i++)
                {
                    Color color = this._PaserColors[i];
                    string colorString = color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2");
                    row["Color" + i.ToString()] = "#" + colorString;
                }

                this._ReportDataTable.Rows.Add(row);
            }
        }

        public ReportEngineOptions CreateReportDataTableAndOptions(bool condition = false)
        {
            // Only the returned options carry report settings. The table itself is stored in
            // _ReportDataTable as a side effect.
            ReportEngineOptions _Options = new ReportEngineOptions
            {
                ReportID = "PASERHistoryMap",
                Header = "PASER History Report",
                IncludeCoverSheet = true,
                AllowsFilter = true
            };

            // The table is always replaced. Without condition it has no columns at all.
            this._ReportDataTable = new DataTable();
            if (condition)
            {
                this._ReportDataTable.Columns.Add("PlanName", typeof(string));
                this._ReportDataTable.Columns.Add("ProjYear", typeof(int));
                this._ReportDataTable.Columns.Add("Description", typeof(string));
                //pavement condition
                this._ReportDataTable.Columns.Add("MileageType", typeof(string));
                this._ReportDataTable.Columns.Add("PASER10", typeof(decimal));
                this._ReportDataTable.Columns.Add("PASER9", typeof(decimal));
                this._ReportDataTable.Columns.Add("PASER8", typeof(decimal));
                this._ReportDataTable.Columns.Add("PASER7", typeof(decimal));
                this._ReportDataTable.Columns.Add("PASER6", typeof(decimal));
                this._ReportDataTable.Columns.Add("PASER5", typeof(decimal));
                this._ReportDataTable.Columns.Add("PASER4", typeof(decimal));
                this._ReportDataTable.Columns.Add("PASER3", typeof(decimal));
                this._ReportDataTable.Columns.Add("PASER2", typeof(decimal));
                this._ReportDataTable.Columns.Add("PASER1", typeof(decimal));

                this._ReportDataTable.Columns.Add("Color1", typeof(string));
                this._ReportDataTable.Columns.Add("Color2", typeof(string));
                this._ReportDataTable.Columns.Add("Color3", typeof(string));
                this._ReportDataTable.Columns.Add("Color4", typeof(string));
                this._ReportDataTable.Columns.Add("Color5", typeof(string));
                this._ReportDataTable.Columns.Add("Color6", typeof(string));
                this._ReportDataTable.Columns.Add("Color7", typeof(string));
                this._ReportDataTable.Columns.Add("Color8", typeof(string));
                this._ReportDataTable.Columns.Add("Color9", typeof(string));
                this._ReportDataTable.Columns.Add("Color10", typeof(string));
                // Receives the PNG bytes that AddImagesToDataTable writes.
                this._ReportDataTable.Columns.Add("ConditionMap", typeof(Byte[]));
            }

            return _Options;
        }

        public void PopulateConditionSegments(bool isLaneMiles, int calendarYear, bool initialCondition = false)
        {
            DRAROVEL_LayerVector conditionLayer = null;
            // The layer is built once, named "Condition" and given its fields. Later calls find it
            // by that name and revert its shapes before refilling it.
            if (this._ConditionScratchLayer == null)
            {
                this._ConditionScratchLayer = new ScratchMapLayer();
                this._ConditionScratchLayer.AddLayerToViewer(this._Viewer);
                conditionLayer = (DRAROVEL_LayerVector)this._ConditionScratchLayer.DRAROVELLayer;
                conditionLayer.Name = "Condition";

                conditionLayer.Params.Line.Width = this._SelectedWidth;
                conditionLayer.Params.Line.OutlineWidth = -1;
                conditionLayer.Params.Line.Color = Color.Black;

                conditionLayer.AddField("ID", DRAROVEL_FieldType.Number, 15, 0);
                conditionLayer.AddField("origUID", DRAROVEL_FieldType.Number, 15, 0);
                conditionLayer.AddField("Rating", DRAROVEL_FieldType.Number, 15, 0);
            }
            else
            {
                conditionLayer = (DRAROVEL_LayerVector)this._Viewer.Get("Condition");
                conditionLayer.RevertShapes();
            }

            DRAROVEL_LayerVector roadLayer = this._RoadLayer.DRAROVELLayer as DRAROVEL_LayerVector;

            List<Planner.Segment> segments = new List<Planner.Segment>();
            if (initialCondition)
            {
                // The pre-treatment state is for the second image only and adds no report rows, so
                // the table holds one set of rows per year.
                segments = this.DataManager.Planner.StateMatrix_preTreatment[calendarYear].ToList();
            }
            else
            {
                segments = this._PlannerDataManager.Planner.StateMatrix[calendarYear].ToList();
                this.AddDataRowsToDataTable(isLaneMiles, calendarYear, segments);
            }

            foreach (var segment in segments)
            {
                int uid = segment.RoadOM.UID;
                // A segment whose road UID has no shape in the road layer is skipped on the map,
                // but its miles still count in the report rows.
                DRAROVEL_Shape shape = roadLayer.GetShape(uid);
                if (shape != null)
                {
                    int segmentID = segment.SegmentID;
                    DRAROVEL_Shape newShape = conditionLayer.AddShape(shape.CreateCopy());
                    newShape.SetField("ID", segmentID);
                    newShape.SetField("origUID", uid);
                    newShape.SetField("Rating", segment.Rating);
                    // The rating is used as an index into _PaserColors, so ratings must fall
                    // within the array, normally 0–10.
                    newShape.Params.Line.Color = this._PaserColors[segment.Rating];
                }
            }
        }

        private void PopulateFilterSegmentsOnMap()
        {
            using (LongProcessRunnerForm _Form = new LongProcessRunnerForm(new ThreadStart(() =>
                    {
                        // The fill runs on the UI thread, since it edits viewer layers. The dialog
                        // only shows progress while it runs.
                        this.DoOnUIThread(() => { this.PopulateFilterSegments(); }, true);
                    }), "Updating Map..."))
            {
                _Form.ShowDialog(this);
            }
        }

        private void PopulateFilterSegments()
        {
            try
            {
                // Locked so all the shape changes draw once. The finally block unlocks and updates
                // even after an error.
                this._Viewer.Lock();

                DRAROVEL_LayerVector filterLayer = null;
                // The layer is built once, named "Filter". Its "ID" field holds the segment id
                // that the mouse-move tooltip lookup reads.
                if (this._FilterScratchLayer == null)
                {
                    this._FilterScratchLayer = new ScratchMapLayer();
                    this._FilterScratchLayer.AddLayerToViewer(this._Viewer);
                    filterLayer = (DRAROVEL_LayerVector)this._FilterScratchLayer.DRAROVELLayer;
                    filterLayer.Name = "Filter";

                    filterLayer.Params.Line.Width = this._StandardWidth;
                    filterLayer.Params.Line.OutlineWidth = -1;

                    filterLayer.AddField("ID", DRAROVEL_FieldType.Number, 15, 0);
                    filterLayer.AddField("origUID", DRAROVEL_FieldType.Number, 15, 0);
                    filterLayer.AddField("Label", DRAROVEL_FieldType.String, 255, 0);
                    filterLayer.AddField("BMP", DRAROVEL_FieldType.String, 50, 0);
                    filterLayer.AddField("EMP", DRAROVEL_FieldType.String, 50, 0);
                }
                else
                {
                    filterLayer = (DRAROVEL_LayerVector)this._Viewer.Get("Filter");
                    filterLayer.RevertShapes();
                }

                DRAROVEL_LayerVector roadLayer = this._RoadLayer.DRAROVELLayer as DRAROVEL_LayerVector;

                // The map shows the pre-treatment state of the base year, which
                // InitializeRoadsWithDate sets to the historical date's year.
                List<Planner.Segment> segments = this._PlannerDataManager.Planner.StateMatrix_preTreatment[this._PlannerDataManager.Planner.BaseYear].ToList();

                this._FilterShapes = new Dictionary<int, DRAROVEL_Shape>();
                foreach (var segment in segments)
                {
                    int uid = segment.RoadOM.UID;
                    DRAROVEL_Shape shape = roadLayer.GetShape(uid);
                    if (shape != null)
                    {
                        int segmentID = segment.SegmentID;
                        DRAROVEL_Shape newShape = filterLayer.AddShape(shape.CreateCopy());
                        newShape.SetField("ID", segmentID);
                        newShape.SetField("origUID", uid);
                        newShape.SetField("Label", "");
                        newShape.SetField("BMP", segment.Bmp.ToString("0.000"));
                        newShape.SetField("EMP", segment.Emp.ToString("0.000"));
                        newShape.Params.Line.Color = this._PaserColors[segment.Rating];
                        // Dictionary.Add throws on a repeated segment id. The catch shows the
                        // error, and the finally still unlocks the viewer.
                        this._FilterShapes.Add(segmentID, newShape);
                    }
                }

                // Tooltips are rebuilt together with the shapes, so the ids in both stay matched.
                this.PopulateToolTipDictionary();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
            finally
            {
                this._Viewer.Unlock();
                this._Viewer.Update();
            }
        }

        private void PopulateToolTipDictionary()
        {
            this._ToolTipDictionary = new Dictionary<int, string>();

            // Covers every base-year segment, including those with no map shape, so any segment id
            // found on the map has an entry.
            List<Planner.Segment> segments = this._PlannerDataManager.Planner.StateMatrix_preTreatment[this._PlannerDataManager.Planner.BaseYear].ToList();
            foreach (var segment in segments)
            {
                int segmentId = segment.SegmentID;
                // Builds multi-line text: the road name with the begin and end milepoints to three
                // decimals, then lanes, lane miles, subtype, rating and the Bratetor value.
                string toolTip = segment.RoadOM.PR.Name + " (" + segment.Bmp.ToString("0.000") + "-" + segment.Emp.ToString("0.000") + ")" +
                                 "\r\nLanes: " + segment.Lanes.ToString() + "\r\nLane Miles: " + segment.LaneMiles.ToString("0.000") +
                                 "\r\nSubtype: " + segment.RoadOM.SurfaceSubtype.Description + "\r\nRating: " + segment.Rating.ToString() +
                                 "\r\nBratetor: " + segment.Bratetor.ToString();

                this._ToolTipDictionary.Add(segmentId, toolTip);
            }
        }
        #endregion

        #region Controller Methods
        private void PopulateSmartPropGrid()
        {
            // The grid is cleared and rebuilt in full each time, so it shows the current
            // _PaserColors and date.
            this._SmartPropertyGrid.Clear();

            PropertyEnumerator mapInput = this._SmartPropertyGrid.AppendRootCategory((int)PropertyIDs.MapInput, "Map Input");
            // The settings object and the property name HistoricalDate are passed in, so this row
            // reads its value from the settings. The change handler picks it up by its id.
            PropertyEnumerator pe = this._SmartPropertyGrid.AppendProperty(mapInput, (int)PropertyIDs.HistoricalDate, "Historical Date", this._Settings.RoadHistoryMapFormSettings, "HistoricalDate", string.Empty);
            pe.Property.Tag = "HistoricalDate";
            pe.Property.Look = new PropertyDateTimeLook(DateTimePickerFormat.Short);
            // Id 0 is used for the filter name and the hyperlink rows, and the PropertyChanged
            // switch has no case for 0.
            pe = this._SmartPropertyGrid.AppendManagedProperty(mapInput, 0, "Filter Name", typeof(string), this._FilterName, string.Empty);
            this._SmartPropertyGrid.EnableProperty(pe, false);
            PropertyEnumerator paserRatings = this._SmartPropertyGrid.AppendSubCategory(mapInput, (int)PropertyIDs.ChartValues, "Paser Ratings");
            pe = this._SmartPropertyGrid.AppendHyperLinkProperty(paserRatings, 0, "Set PASER Legend to Good Fair Poor...", string.Empty);
            pe.Property.Tag = SPG_HYPERLINK_GOODFAIRPOOR;
            pe = this._SmartPropertyGrid.AppendHyperLinkProperty(paserRatings, 0, "Set PASER Legend to Green/Blue/Red Shades...", string.Empty);
            pe.Property.Tag = SPG_HYPERLINK_BLUESHADES;
            bool isOdd = true;
            // Runs from i = 9 down to 0, adding Paser 10 first. Each row's id is -(i+1) and its
            // color is _PaserColors[i+1], so Paser 10 uses id -10 and index 10.
            for (int i = 9; i > -1; i--)
            {
                PropertyEnumerator pe2 = this._SmartPropertyGrid.AppendManagedProperty(paserRatings, (i + 1) * -1, "Paser " + (i + 1).ToString(), typeof(Color), this._PaserColors[i + 1], string.Empty); //colors are Paser + 1
                // Rows alternate between light gray and the grid's normal color, starting with
                // gray on Paser 10.
                if (isOdd)
                {
                    pe2.Property.BackColor = Color.LightGray;
                    pe2.Property.Value.BackColor = Color.LightGray;
                    isOdd = false;
                }
                else
                {
                    pe2.Property.BackColor = this._SmartPropertyGrid.BackColor;
                    pe2.Property.Value.BackColor = this._SmartPropertyGrid.BackColor;
                    isOdd = true;
                }
            }

            this._SmartPropertyGrid.AdjustLabelColumn();
            this._SmartPropertyGrid.Refresh();
        }

        /// <summary>
        /// Builds a one-year strategy based at the historical date's year and rebuilds BRATETOR as of
        /// that base year on a worker thread. The map is redrawn only after the dialog closes.
        /// </summary>
        private void InitializeRoadsWithDate()
        {
            using (LongProcessRunnerForm _Form = new LongProcessRunnerForm(new ThreadStart(() =>
                {
                    // The strategy's years, base year, run date and filter are all set before
                    // Load, so the data is loaded for the historical year and this filter.
                    this._StrategyDataManager.AddNewStrategy();
                    this._StrategyDataManager.Strategy.Years = 1;
                    this._StrategyDataManager.Strategy.BaseYear = this._HistoricalDate.Year;
                    this._StrategyDataManager.Strategy.DateRun = this._HistoricalDate;
                    this._StrategyDataManager.Strategy.FilterID = this._FilterID;
                    this._StrategyDataManager.Strategy.FilterName = this._FilterName;
                    this._StrategyDataManager.Strategy.StrategyID = OM.Strategy.Strategy.DEFAULT_STRATEGY_ID;
                    this._StrategyDataManager.Strategy.Load(OM.Strategy.Strategy.LoadType.Everything);

                    // A new Planner replaces the previous one, so after a date change the map and
                    // tooltips read only the new state.
                    this._PlannerDataManager.Planner = new Planner();
                    this._PlannerDataManager.Planner.Load(this._StrategyDataManager.Strategy, OM.Strategy.Strategy.LoadType.StrategyButNotSubTypesNorDecisionTreeParameters);

                    // The table rebuilt at the base year seeds the planner state matrix that the
                    // populate methods read by year.
                    DataTable planYears = StrategyDataManager.RebuildBRATETORAtBaseYear(this._StrategyDataManager.Strategy, true);
                    this._PlannerDataManager.Planner.InitializeStateMatrix(planYears);
                }), "Calculating for historical date..."))
            {
                this.Cursor = Cursors.WaitCursor;
                _Form.ShowDialog(this);
                this.Cursor = Cursors.Default;
            }

            // Runs after the worker dialog has closed, so the state matrix is complete before
            // shapes are drawn.
            this.PopulateFilterSegmentsOnMap();
        }

        private void SaveLegendSettings()
        {
            // Stores the live array and writes the settings, so legend choices carry over to the
            // next time the form opens.
            this._Settings.RoadHistoryMapFormSettings.PaserColors = this._PaserColors;
            this._Settings.Save();
        }
        #endregion

        private void SetupRoadLayer()
        {
            // The built-in road layer is the source of every shape that the two scratch layers
            // copy by UID.
            this._RoadLayer = BuiltinMapLayer.Load(RoadsoftLayerType.Road);
            this._RoadLayer.AddLayerToViewer(this._Viewer);

            DRAROVEL_LayerVector layer = this._RoadLayer.DRAROVELLayer as DRAROVEL_LayerVector;
            // Size 8 is the label size that Make_ConditionImages restores after its exports.
            layer.Params.Labels.AssignSizeToFont(8);
            layer.Params.Line.Width = -1;
            layer.Params.Line.OutlineWidth = 0;
            layer.Params.Line.Color = Color.Gray;
            layer.Params.Labels.Alignment = DRAROVEL_LabelAlignment.Follow;
            layer.Params.Labels.Allocator = true;
            layer.Params.Labels.Position = DRAROVEL_LabelPosition.Flow;
            layer.Params.Labels.Field = "Label";
            layer.Params.Labels.Color = Color.Black;
            layer.Params.Labels.OutlineColor = Color.Black;
            layer.Params.Labels.FontColor = Color.Black;

            // Every shape in the road layer is made editable, once, when the layer is loaded.
            foreach (DRAROVEL_Shape shape in layer.Loop())
            {
                shape.MakeEditable();
            }
        }

        private void SetMapModeToolbarButtons()
        {
            // At most one of the three mode buttons is checked, the one matching the viewer's
            // current mode.
            this._PanButton.Checked = this._Viewer.Mode == DRAROVEL_ViewerMode.Drag;
            this._ZoomButton.Checked = this._Viewer.Mode == DRAROVEL_ViewerMode.Zoom;
            this._ZoomExButton.Checked = this._Viewer.Mode == DRAROVEL_ViewerMode.ZoomEx;
        }

        private void ZoomOut()
        {
            // The zoom actions do nothing on an empty viewer.
            if (this._Viewer.IsEmpty)
            {
                return;
            }

            Cursor origCursor = this.Cursor;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Halves the zoom, and ZoomIn doubles it, so one of each returns to the same zoom.
                this._Viewer.Zoom = this._Viewer.Zoom / 2.0;
            }
            finally
            {
                this.Cursor = origCursor;
            }
        }

        private void ZoomIn()
        {
            if (this._Viewer.IsEmpty)
            {
                return;
            }

            Cursor origCursor = this.Cursor;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this._Viewer.Zoom = this._Viewer.Zoom * 2.0;
            }
            finally
            {
                this.Cursor = origCursor;
            }
        }

        private void ZoomtoFullExtent()
        {
            if (this._Viewer.IsEmpty)
            {
                return;
            }

            Cursor origCursor = this.Cursor;
            
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Restores the original cursor in finally, even if the full-extent call throws.
                this._Viewer.FullExtent();
            }
            finally
            {
                this.Cursor = origCursor;
            }
        }
    }
}
