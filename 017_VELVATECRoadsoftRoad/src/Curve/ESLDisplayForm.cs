using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;
using Microsoft.ExceptionMessageBox;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.Common.Extensions;
using C1.Win.C1Chart;
using VELVATEC.Roadsoft.Road.Properties;
using VELVATEC.Common.DB;

namespace VELVATEC.Roadsoft.Road.Curve
{
    public partial class ESLDisplayForm : RSLDCBaseForm
    {
        #region VARIABLES

        /// <summary>
        /// Passed to BRATETOR.BuildCurve when the curve sections are built and to
        /// BRATETOR.RebuildBRATETOR_Segment when inclusion flags are saved.
        /// </summary>
        private ViewManager                _ViewManager;
        /// <summary>
        /// Supplies every analysis setting this form reads: subtype, treatment, ESL method, pre and
        /// post point counts, road filter, analysis date and saved ESL id and name.
        /// </summary>
        private ESLSettingsForm            _ESLSettingsForm = null;
        /// <summary>
        /// Cached curve for _CurveSubTypeID. DrawCurve_History rebuilds it only when the settings
        /// subtype changes or it is still null.
        /// </summary>
        private OM.Curve                   _Curve;
        /// <summary>
        /// Set in DrawCurve_History by parsing the curve's CurveModel name into the NLCurve.Model
        /// enum.
        /// </summary>
        private NLCurve.Model              _Model;
        /// <summary>
        /// Set in DrawCurve_History by parsing the curve's SuggestedModel name into the
        /// NLCurve.Model enum.
        /// </summary>
        private NLCurve.Model              _SGModel;
        /// <summary>
        /// Curve sections from BRATETOR.BuildCurve, keyed by section number. DrawCurve_History
        /// expects the keys to run without gaps from the lowest to the highest, and its legend loop
        /// expects the lowest key to be 1.
        /// </summary>
        private Dictionary<int, CurveDisplayData> _curveSections;

        /// <summary>
        /// History rows of the segment now being worked on. LoadSegmentHistory and
        /// LoadSegmentHistoryFromDB replace it, and the grid and chart are built from it.
        /// </summary>
        private DataTable _SegmentHistory      = null;
        /// <summary>
        /// Snapshot of _SegmentHistory taken at load and after a save. Undo_History restores from
        /// it.
        /// </summary>
        private DataTable _SegmentHistory_Copy = null;
        /// <summary>
        /// One row per treated segment; bound to _SegmentInfoGrid. ShowSegmentInfo adds the result
        /// columns (ESL, CHART, Delay and so on) that RunESLSegment and UpdateSegmentInfo fill.
        /// </summary>
        private DataTable _SegmentInfo         = null;
        /// <summary>
        /// History rows for all segments, keyed on HistID. Per-segment tables are merged back into
        /// it after edits, and reports are built from it.
        /// </summary>
        private DataTable _History             = null;
        private DataTable _Surfaces            = null;

        /// <summary>
        /// Saved analysis passed to the constructor. When it is not null, its "Segment" and
        /// "History" tables are used instead of querying the database.
        /// </summary>
        private DataSet _ESLDataSet;

        private int _SegmentID;
        private int _CurveSubTypeID;
        private DateTime _TreatDate;
        /// <summary>
        /// Treatment date as a decimal year, year + dayOfYear / daysInYear. For 1 March 2020 that
        /// is 2020 + 61/366 ≈ 2020.1667. DrawCurve_History compares joint positions against this
        /// value.
        /// </summary>
        private double _TreatmentDate;
        private decimal _BMP;
        private decimal _EMP;
        private string _RoadName;
        /// <summary>
        /// Copied from the last curve section's RemainingServiceLife at the end of
        /// DrawCurve_History.
        /// </summary>
        private int _BRATETOR;
        private int _Rating;
        private int _CurveFit;
        private bool _UseInCurveChanged = false;

        /// <summary>
        /// Result of the last DrawCurve_History call that matched a treatment joint: cdpAfterJoint
        /// - intersectJoint, rounded to one decimal.
        /// </summary>
        private double _ESL;

        /// <summary>
        /// True from the constructor until Form_Shown. While it is set, selection events do not
        /// load history, because binding the grid raises SelectionChanged before the tables are
        /// complete.
        /// </summary>
        private bool _FormLoading = false;
        private int _CurrentRowIndex = 0;

        /// <summary>
        /// PNG snapshot of the chart, 640 x 384, taken at the end of each DrawCurve_History call.
        /// It is stored as bytes in the segment's CHART column.
        /// </summary>
        private Image _Chart;
        /// <summary>
        /// -1 for a new analysis; set to the settings form's saved id when a saved DataSet is
        /// shown.
        /// </summary>
        private int _EslID;
        private string _EslName;
        /// <summary>
        /// Date on which the rating crossed the critical distress point before the treatment.
        /// DateTime.MinValue (the default) means no crossing was found, and Delay is then null.
        /// </summary>
        private DateTime _CDPdate;
        /// <summary>
        /// Years from the treatment date to _CDPdate. Negative when the crossing came first, null
        /// when _CDPdate is the default.
        /// </summary>
        private double? _Delay = null;

        /// <summary>
        /// Caches treatment id to description, so each treatment id is looked up through
        /// dbo.ROAD_GetTreatments at most once per form instance.
        /// </summary>
        private Dictionary<int,string> _TreatmentDescriptionList=new Dictionary<int, string>();

        #endregion

        #region FORMS ROUTINES

        /// <summary>
        /// Used for a new analysis: with no saved DataSet, RunAnalysis queries the segments and
        /// histories.
        /// </summary>
        public ESLDisplayForm(ViewManager viewmanager, ESLSettingsForm settingsForm) : this(viewmanager, settingsForm, null)
        {
        }

        public ESLDisplayForm(ViewManager viewmanager, ESLSettingsForm settingsForm, DataSet eslDataSet)
        {
            // Must run first, because every later statement uses controls that InitializeComponent
            // creates.
            InitializeComponent();

            // Manually instantiate and configure the chart control.

            _DetCurveChart = new C1.Win.C1Chart.C1Chart();
            ((System.ComponentModel.ISupportInitialize)(_DetCurveChart)).BeginInit();
            // The chart fills columns 4 to 6 and rows 0 to 11 of the 7 x 13 outer table, to the
            // right of the grids. Row 12 of column 4 holds the button panel.
            this._TableLayoutPanel.Controls.Add(this._DetCurveChart, 4, 0);
            this._TableLayoutPanel.SetColumnSpan(this._DetCurveChart, 3);
            this._TableLayoutPanel.SetRowSpan(this._DetCurveChart, 12);
            this._DetCurveChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this._DetCurveChart.Font = new System.Drawing.Font("Segoe UI", 10F);
            this._DetCurveChart.Location = new System.Drawing.Point(3, 1187);
            this._DetCurveChart.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this._DetCurveChart.Name = "DetCurveChart1";
            // The chart's initial property bag is read from CurveDisplayForm2's resources, not
            // this form's, so its saved styling comes from that resource file.
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(CurveDisplayForm2));
            this._DetCurveChart.PropBag = resources.GetString("DetCurveChart1.PropBag");
            this._DetCurveChart.Size = new System.Drawing.Size(1024, 900);
            this._DetCurveChart.TabIndex = 0;
            ((System.ComponentModel.ISupportInitialize)(_DetCurveChart)).EndInit();

            // Set before the Load handler is attached, so selection changes raised while the grids
            // are bound are ignored until Form_Shown clears it.
            _FormLoading = true;
            _PrintChart_Button.Image = Resources.photos_png;

            _Report_Preview_Button2.Image = Resources.table_multiple;
            _Report_Preview_Button.Image = Resources.table_multiple;

            IncreaseDecreaseDefaultFont = -1;

            // If this form is larger than what is available on the display, make the form height fit on the display.
            int screen_height = Screen.GetWorkingArea(this).Height;
            // Example: a 784-pixel working area with this 885-pixel form gives a new height of
            // Convert.ToInt32(784 * 0.98) = 768.
            if (this.Height > screen_height)
            {
                this.Height = Convert.ToInt32(screen_height * .98);
            }

            _ViewManager     = viewmanager;
            _ESLSettingsForm = settingsForm;
            _ESLDataSet      = eslDataSet;

            // PopulateForm runs on Load, before Shown, so the grids are filled by the time
            // Form_Shown asks for the selected row's history.
            this.Load += (o, e) =>
            {
                PopulateForm();
            };
        }

        /// <summary>
        /// Resets the form, sets the title, and runs the whole analysis inside a progress
        /// indicator.
        /// </summary>
        private void PopulateForm()
        {
            this.Text = @"Extended Service Life (ESL) Calculator";
            _SegmentsWithTreatmentLabel.Text = @"Segments With Treatment: " + _ESLSettingsForm.TreatmentDescription;

            _OperatorComboBox.Text = @"less than";

            _TextAvgESL.Visible = _LabelAvgESL.Visible = true;
            _TextAvgESL.ReadOnly = true;
            _TextAvgESL.BackColor = _TextAvgESL.BackColor;


            // Clear any previous DCChart
            _DetCurveChart.ChartGroups.Group0.ChartData.SeriesList.Clear();
            _DetCurveChart.Refresh();

            // Defaults for a new analysis. Both are replaced below when a saved DataSet was
            // supplied.
            _EslID   = -1;
            _EslName = @"ESL";

            // Clears the tables left by an earlier run without discarding them, and hides the
            // grids and report buttons until the new data is shown.
            ClearSegmentsAndHistory();

            if (_ESLDataSet != null)
            {
                _EslID = _ESLSettingsForm.EslID;
                _EslName = _ESLSettingsForm.EslName;

                this.Text = @"Extended Service Life (ESL) Calculator (" + _EslName + @")";
            }

            // The helper is disposed when RunAnalysis returns, including when it throws.
            using (_ = new ProgressHelper(@"Loading " + _EslName + @" Data...", this))
            {
                RunAnalysis();
            }
        }

        /// <summary>
        /// Empties the tables rather than replacing them, so any grid bound to them stays bound.
        /// Also hides the output controls and blanks the chart.
        /// </summary>
        private void ClearSegmentsAndHistory()
        {
            if (_SegmentInfo != null)
            {
                _SegmentInfo.Clear();
                _SegmentInfoGrid.Visible = false;
            }

            if (_History != null)
            {
                _History.Clear();
            }

            if (_SegmentHistory != null)
            {
                _SegmentHistory.Clear();
                _SegmentHistoryGrid.Visible = false;
            }

            _PrintChart_Button.Visible = false;
            _Report_Preview_Button.Visible = false;
            _Report_Preview_Button2.Visible = false;

            _TextAvgESL.Text = string.Empty;

            _DetCurveChart.Header.Text = string.Empty;
            _DetCurveChart.ChartGroups.Group0.ChartData.SeriesList.Clear();
            _DetCurveChart.Refresh();
        }

        /// <summary>
        /// An ID of 0 means no road filter is chosen, and the session's legacy filter is cleared.
        /// Otherwise the builder syncs its filter. dbo.ROAD_ESL_GetSegsBySubtype receives the same
        /// session id and layer name, so this runs before the segment query.
        /// </summary>
        private void SetupFilter()
        {
            // Update _ESLSettingsForm filter when the underlying property changes.
            // That can happen when a ROAD filter is selected from ESLSettings
            // using cursor inside the filter text box.
            if (_ESLSettingsForm.RoadFilterBuilder.ID.Equals((short)0))
            {
                // Clear any filters currently set (This also forces the setup of default filter
                // (the most recently opened map layer data window)
                DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.FILTER_ClearLegacyFilter",
                    new object[] { "@sessionID", CoreUtils.GlobalUserInfo.SessionID, "@legacyLayerName", RoadsoftLayerType.Road.LegacyName });
            }
            else
            {
                _ESLSettingsForm.RoadFilterBuilder.PopulateFilter_LegacySync();
            }
        }

        /// <summary>
        /// Redraws the chart for _SegmentHistory. Curve sections are built only when at least one
        /// rating is marked UseInCurve; otherwise the chart is emptied.
        /// </summary>
        private void DrawCurve()
        {
            if (_SegmentHistory.AsEnumerable().Any(row => row.Field<bool>("UseInCurve").Equals(true)))
            {
                _curveSections = BRATETOR.BuildCurve(_ViewManager, _SegmentHistory, _ESLSettingsForm.SubTypeID, true);
                DrawCurve_History(_curveSections);
            }
            else
            {
                _DetCurveChart.ChartGroups.Group0.ChartData.SeriesList.Clear();
                _DetCurveChart.Refresh();
            }
        }

        /// <summary>
        /// Draws the deterioration curve for one segment and, at the joint where the chosen
        /// treatment begins, computes _ESL, _CDPdate and the section BRATETOR values. It reads
        /// _TreatmentDate, _RoadName, _BMP and _EMP, so LoadSegmentHistory must run first. It
        /// leaves _Chart, _BRATETOR, _Rating and _CurveFit set for the caller.
        /// </summary>
        private void DrawCurve_History(Dictionary<int,CurveDisplayData> sections)
        {
            // The OM.Curve is rebuilt only when the subtype changes, so consecutive segments of
            // one subtype reuse it.
            if (_ESLSettingsForm.SubTypeID != _CurveSubTypeID || _Curve == null)
            {
                _Curve = new OM.Curve((short)SurfaceSubtype.LoadFromID(_ESLSettingsForm.SubTypeID).CurveID);
                _CurveSubTypeID = _ESLSettingsForm.SubTypeID;
            }

            // Enum.Parse works only while the curve's model names match NLCurve.Model member
            // names, and throws otherwise.
            _Model = (NLCurve.Model)Enum.Parse(typeof(NLCurve.Model), _Curve.CurveModel.ToString());
            _SGModel = (NLCurve.Model)Enum.Parse(typeof(NLCurve.Model), _Curve.SuggestedModel.ToString());

            int currentYear = DateTime.Now.Year;

            // Loops below step one key at a time from min to max, so a gap in the section keys
            // would throw KeyNotFoundException.
            int firstSection = sections.Keys.Min();
            int lastSection  = sections.Keys.Max();

            double[] xDates = sections[firstSection].Xyears;
            double[] yPoints = sections[firstSection].Ypoints;

            // If multiple curve sections, merge them.
            for (int section = firstSection + 1; section <= lastSection; section++)
            {
                // Observed points from all sections go into one red-dot series, in section order.
                xDates = xDates.Concat(sections[section].Xyears).ToArray();
                yPoints = yPoints.Concat(sections[section].Ypoints).ToArray();
            }

            var chartSurfacePoints = new ChartDataSeries();
            chartSurfacePoints.X.CopyDataIn(xDates);
            chartSurfacePoints.Y.CopyDataIn(yPoints);

            double[] defaultYears = sections[firstSection].DefaultYears;
            double[] defaultRatings = sections[firstSection].DefaultRatings;

            for (int section = firstSection + 1; section <= lastSection; section++)
            {
                defaultYears = defaultYears.Concat(sections[section].DefaultYears).ToArray();
                defaultRatings = defaultRatings.Concat(sections[section].DefaultRatings).ToArray();
            }

            // chartLine is never added to the chart. Only its first and last X values are used, to
            // set the X axis range.
            var chartLine = new ChartDataSeries();
            chartLine.X.CopyDataIn(defaultYears);
            chartLine.Y.CopyDataIn(defaultRatings);


            double[] years   = null;
            double[] ratings = null;

            // One solid-line series per section, pairing the section's DefaultYears with its
            // EstimatedRatings.
            var chartDefaultCurveModelSections = new ChartDataSeries[sections.Count];
            int i = 0;

            for (int section = firstSection; section <= lastSection; section++)
            {
                years   = sections[section].DefaultYears;
                ratings = sections[section].EstimatedRatings;

                chartDefaultCurveModelSections[i] = new ChartDataSeries();
                chartDefaultCurveModelSections[i].X.CopyDataIn(years);
                chartDefaultCurveModelSections[i].Y.CopyDataIn(ratings);
                i++;
            }


            years   = null;
            ratings = null;

            // One dashed tail series per section, drawn from TailYears and TailRatings.
            var chartTailCurveModelSections = new ChartDataSeries[sections.Count];
            i = 0;

            for (int section = firstSection; section <= lastSection; section++)
            {
                years   = sections[section].TailYears;
                ratings = sections[section].TailRatings;

                chartTailCurveModelSections[i] = new ChartDataSeries();
                chartTailCurveModelSections[i].X.CopyDataIn(years);
                chartTailCurveModelSections[i].Y.CopyDataIn(ratings);
                i++;
            }

            _DetCurveChart.Header.Style.Font = new Font("Segoe UI", 12, FontStyle.Underline);
            _DetCurveChart.Header.Style.HorizontalAlignment = AlignHorzEnum.Center;

            _DetCurveChart.Header.Text = "Deterioration Curve for " + _RoadName +
                                         ", Segment: " + _BMP + "-" + _EMP +
                                         "\n Surface Subtype: " + _ESLSettingsForm.SubTypeDescription +
                                         ", Treatment: " + _ESLSettingsForm.TreatmentDescription +
                                         "\n ESL Method: " + _ESLSettingsForm.Method.GetEnumDescription();
            _DetCurveChart.Header.Compass = CompassEnum.North;
            _DetCurveChart.Header.Location = new Point(-1, -1);
            _DetCurveChart.Header.Visible = true;

            _DetCurveChart.Legend.Text = @"Legend";
            _DetCurveChart.Legend.Compass = CompassEnum.East;
            _DetCurveChart.Legend.Location = new Point(-1, -1);
            _DetCurveChart.Legend.Visible = true;

            // X axis runs from one year before the first default year to one year after the last,
            // capped at 15 years past the current year. Example: default years 2005 to 2030 with a
            // current year of 2024 give Min 2004 and Max Min(2031, 2039) = 2031.
            _DetCurveChart.ChartArea.AxisX.SetMinMax(Math.Truncate(chartLine.X[0].ToValueOrDefault<double>() - 1), 
                                                     Math.Truncate(Math.Min(chartLine.X[chartLine.X.Length - 1].ToValueOrDefault<double>() + 1, currentYear + 15)));
            _DetCurveChart.ChartArea.AxisX.Text = "Year";

            // Y axis spans the curve's BRATETOR rating map, starting one below the lowest rating
            // so the lowest points are not drawn on the axis line.
            _DetCurveChart.ChartArea.AxisY.SetMinMax(_Curve.BRATETORRatingMap.Select(pair => pair.Rating).Min() - 1,
                                                     _Curve.BRATETORRatingMap.Select(pair => pair.Rating).Max());
            _DetCurveChart.ChartArea.AxisY.Text = "Rating";

            _DetCurveChart.ChartGroups[0].ChartType = Chart2DTypeEnum.XYPlot;
            _DetCurveChart.ChartGroups.Group0.ChartData.SeriesList.Clear();

            chartSurfacePoints.Label = @"Rating Points";
            chartSurfacePoints.SymbolStyle.Shape = SymbolShapeEnum.Dot;
            chartSurfacePoints.SymbolStyle.Color = Color.Transparent;
            chartSurfacePoints.SymbolStyle.OutlineColor = Color.Red;
            chartSurfacePoints.LineStyle.Pattern = LinePatternEnum.None;
            _DetCurveChart.ChartGroups.Group0.ChartData.SeriesList.Add(chartSurfacePoints);

            // j is a zero-based array index while the section keys start at 1, so sections[j + 1]
            // is the section that filled series j.
            for (int j = chartDefaultCurveModelSections.GetLowerBound(0); j <= chartDefaultCurveModelSections.GetUpperBound(0); j++)
            {
                var stuff = sections[j + 1].RatingStuff;
                chartDefaultCurveModelSections[j].Label = stuff.Label;
                chartDefaultCurveModelSections[j].SymbolStyle.Shape = SymbolShapeEnum.None;
                chartDefaultCurveModelSections[j].LineStyle.Pattern = LinePatternEnum.Solid;
                chartDefaultCurveModelSections[j].LineStyle.Thickness = 2;
                _DetCurveChart.ChartGroups.Group0.ChartData.SeriesList.Add(chartDefaultCurveModelSections[j]);
            }

            for (int j = chartDefaultCurveModelSections.GetLowerBound(0); j <= chartDefaultCurveModelSections.GetUpperBound(0); j++)
            {
                // Tail lines reuse the colour of the matching solid line so each dashed tail reads
                // as the continuation of its section, and they are kept out of the legend.
                chartTailCurveModelSections[j].LegendEntry = false;
                chartTailCurveModelSections[j].SymbolStyle.Shape = SymbolShapeEnum.None;
                chartTailCurveModelSections[j].LineStyle.Pattern = LinePatternEnum.Dash;
                chartTailCurveModelSections[j].LineStyle.Thickness = 2;
                chartTailCurveModelSections[j].LineStyle.Color = chartDefaultCurveModelSections[j].LineStyle.Color;
                _DetCurveChart.ChartGroups.Group0.ChartData.SeriesList.Add(chartTailCurveModelSections[j]);
            }

            // The last section is the current surface; its rating object supplies _BRATETOR,
            // _Rating and _CurveFit at the end of this method.
            var stuff_last = sections[lastSection].RatingStuff;

            // PASER rating has 1 less distress vs PCR
            short adjustForScale = 1;
            // adjustForScale is 2 for a 5-point rating scale and 1 otherwise. With a critical
            // distress point of 5, the CDP line is drawn at 3 on the 5-point scale and at 4 on any
            // other scale.
            if (_Curve.RatingScale == Convert.ToInt16(5)) adjustForScale++;

            var chartCDPSeries           = new ChartDataSeries();
            chartCDPSeries.Label         = @"CDP Rating";
            chartCDPSeries.SymbolStyle.Shape = SymbolShapeEnum.None;
            chartCDPSeries.LineStyle.Color   = Color.Red;
            chartCDPSeries.LineStyle.Pattern = LinePatternEnum.Dash;
            chartCDPSeries.LineStyle.Thickness = 2;

            double CDPpoint0 = _Curve.CriticalDistressPoint - adjustForScale;
            // The horizontal CDP line stops one year inside each end of the X axis.
            var CDPx = new double[] { _DetCurveChart.ChartArea.AxisX.Min + 1, _DetCurveChart.ChartArea.AxisX.Max - 1 };
            var CDPy = new double[] { CDPpoint0, CDPpoint0 };

            chartCDPSeries.X.CopyDataIn(CDPx);
            chartCDPSeries.Y.CopyDataIn(CDPy);

            _DetCurveChart.ChartGroups.Group0.ChartData.SeriesList.Add(chartCDPSeries);
            // _CDPdate is reset to DateTime.MinValue for every segment. Segments without a
            // treatment joint keep this default, and RunESLSegment stores no Delay for them.
            _CDPdate = new DateTime();

            // Each pass examines the joint between section j and section j + 1.
            for (var j = firstSection; j < lastSection; j++)
            {
                var next_stuff = sections[j + 1].RatingStuff;

                // Convert surface date to decimal
                if (next_stuff.Label.Trim() == _ESLSettingsForm.TreatmentDescription.Trim() && !sections[j].SingleDayTreatment)
                {
                    var beginJoint = sections[j + 1].Xyears[0];
                    // One day as a fraction of the joint's year. For a 365-day year it is 1/365 ≈
                    // 0.00274.
                    double dayOfYearDecimal = 1.0 / (Convert.ToDouble(new DateTime((Convert.ToInt32(Math.Floor(beginJoint))), 12, 31).DayOfYear));
                    
                    // The joint matches when its distance from the treatment date, less one day,
                    // is under 0.003 years. With 365 days, any gap below about 0.0057 years
                    // (roughly two days) passes.
                    if (Math.Abs(beginJoint - _TreatmentDate) - dayOfYearDecimal < 0.003)
                    {
                        var cdpBeforeJoint = 0.0;
                        var cdpAfterJoint = 0.0;
                        var intersectJoint = 0.0;

                        switch (_ESLSettingsForm.Method)
                        {
                            case ESLSettingsForm.ESLMethod.CDP:
                            {
                                // CDP method: fit section j's curve model and find when its rating
                                // reaches cdpTargetYear, which holds a rating,
                                // CriticalDistressPoint - adjustForScale - 1.
                                var prev_stuff = sections[j].RatingStuff;
                                var prev_maxrating = prev_stuff.Default.BRATETORRatingMap.Select(pair => pair.Rating).Max();
                                var alpha = prev_stuff.Curve.Alpha;
                                var DSL = prev_stuff.Curve.DSL;
                                var cdpPrime = prev_stuff.Curve.CriticalDistressPointPrime;
                                double maxRtg = prev_maxrating;
                                var pred_model = prev_stuff.Curve.CurveModel;

                                var cdpTargetYear = Convert.ToDouble(prev_stuff.Default.CriticalDistressPoint - adjustForScale - 1);
                                // yearsMaxRating and yearsMinRating hold the highest and lowest
                                // fitted ratings over the section's model years. The loops below
                                // widen the year range until the target rating lies between them.
                                var yearsMaxRating = prev_stuff.ModelYear.Select(yr => CurveFunctions.FitFunction(yr, alpha, DSL, cdpPrime, maxRtg, pred_model)).Max();
                                var yearsMinRating = prev_stuff.ModelYear.Select(yr => CurveFunctions.FitFunction(yr, alpha, DSL, cdpPrime, maxRtg, pred_model)).Min();
                                double[] modelYears = new double[prev_stuff.ModelYear.Length];
                                Array.Copy(prev_stuff.ModelYear, modelYears, prev_stuff.ModelYear.Length);

                                int loopCounter = 0;
                                // While the target rating is above every fitted rating, one
                                // earlier year is added at the front, at most 51 times.
                                // Array.Resize adds a slot and the overlapping Array.Copy shifts
                                // the years right by one.
                                while (cdpTargetYear > yearsMaxRating && loopCounter <= 50)
                                {
                                    loopCounter++;
                                    Array.Resize(ref modelYears, modelYears.Length + 1);
                                    Array.Copy(modelYears,0,modelYears,1,modelYears.Length - 1);
                                    modelYears[0] = modelYears[1] - 1;
                                    yearsMaxRating = modelYears.Select(yr => CurveFunctions.FitFunction(yr, alpha, DSL, cdpPrime, maxRtg, pred_model)).Max();
                                }

                                loopCounter = 0;
                                // While the target rating is below every fitted rating, one later
                                // year is added at the end, at most 51 times.
                                while (cdpTargetYear < yearsMinRating && loopCounter <= 50)
                                {
                                    loopCounter++;
                                    Array.Resize(ref modelYears, modelYears.Length + 1);
                                    modelYears[modelYears.Length - 1] = modelYears[modelYears.Length - 2] + 1;
                                    yearsMinRating = modelYears.Select(yr => CurveFunctions.FitFunction(yr, alpha, DSL, cdpPrime, maxRtg, pred_model)).Min();
                                }

                                // The year before the first model year whose truncated fitted
                                // rating equals the target. The day scan below starts from that
                                // year.
                                var cdpYear = modelYears.FirstOrDefault(yr => Math.Truncate(CurveFunctions.FitFunction(yr, alpha, DSL, cdpPrime, maxRtg, pred_model)) == (prev_stuff.Default.CriticalDistressPoint - adjustForScale - 1)) - 1;
                                var daysInYear = (new DateTime(Convert.ToInt32(cdpYear - prev_stuff.Shift), 12, 31)).DayOfYear;
                                // Scans the mid-points of each day of cdpYear, (day - 0.5) /
                                // daysInYear + cdpYear, for the first one whose truncated fitted
                                // rating equals the target. Subtracting currentYear + Shift gives
                                // years remaining. Day 1 of a 365-day year sits at cdpYear +
                                // 0.00137.
                                var bratetor = (Enumerable.Range(1,daysInYear).ToArray().Select(day => ((Convert.ToDouble(day) - 0.5) / Convert.ToDouble(daysInYear)) + cdpYear).ToArray()).FirstOrDefault( dy => Math.Truncate(
                                    CurveFunctions.FitFunction(dy, alpha, DSL, cdpPrime, maxRtg, pred_model)) == (prev_stuff.Default.CriticalDistressPoint - adjustForScale - 1)) - (currentYear + prev_stuff.Shift);
                                // The BRATETOR is stored on the section's rating object and rounded to
                                // whole years by Convert.ToInt32. The last section's value later
                                // feeds _BRATETOR.
                                prev_stuff.RemainingServiceLife = Convert.ToInt32(bratetor);

                                // The same search for section j + 1, the treated surface, using
                                // its own map, coefficients and model. The result goes to
                                // next_stuff.RemainingServiceLife.
                                byte maxrating = next_stuff.Default.BRATETORRatingMap.Select(pair => pair.Rating).Max();
                                alpha = next_stuff.Curve.Alpha;
                                DSL = next_stuff.Curve.DSL;
                                cdpPrime = next_stuff.Curve.CriticalDistressPointPrime;
                                maxRtg = maxrating;
                                pred_model = next_stuff.Curve.CurveModel;

                                cdpTargetYear = Convert.ToDouble(next_stuff.Default.CriticalDistressPoint - adjustForScale - 1);
                                yearsMaxRating = next_stuff.ModelYear.Select(yr => CurveFunctions.FitFunction(yr, alpha, DSL, cdpPrime, maxRtg, pred_model)).Max();
                                yearsMinRating = next_stuff.ModelYear.Select(yr => CurveFunctions.FitFunction(yr, alpha, DSL, cdpPrime, maxRtg, pred_model)).Min();
                                modelYears = new double[next_stuff.ModelYear.Length];
                                Array.Copy(next_stuff.ModelYear, modelYears, next_stuff.ModelYear.Length);

                                loopCounter = 0;
                                while (cdpTargetYear > yearsMaxRating && loopCounter <= 50)
                                {
                                    loopCounter++;
                                    Array.Resize(ref modelYears, modelYears.Length + 1);
                                    Array.Copy(modelYears, 0, modelYears, 1, modelYears.Length - 1);
                                    modelYears[0] = modelYears[1] - 1;
                                    yearsMaxRating = modelYears.Select(yr => CurveFunctions.FitFunction(yr, alpha, DSL, cdpPrime, maxRtg, pred_model)).Max();
                                }

                                loopCounter = 0;
                                while (cdpTargetYear < yearsMinRating && loopCounter <= 50)
                                {
                                    loopCounter++;
                                    Array.Resize(ref modelYears, modelYears.Length + 1);
                                    modelYears[modelYears.Length - 1] = modelYears[modelYears.Length - 2] + 1;
                                    yearsMinRating = modelYears.Select(yr => CurveFunctions.FitFunction(yr, alpha, DSL, cdpPrime, maxRtg, pred_model)).Min();
                                }

                                // Math.Floor is used here in place of Math.Truncate. The two
                                // differ only for negative fitted ratings.
                                cdpYear = modelYears.FirstOrDefault(yr => Math.Floor(CurveFunctions.FitFunction(yr, alpha, DSL, cdpPrime, maxRtg, pred_model)) == (next_stuff.Default.CriticalDistressPoint - adjustForScale - 1)) - 1;
                                daysInYear = (new DateTime(Convert.ToInt32(cdpYear - next_stuff.Shift), 12, 31)).DayOfYear;
                                var nextYears = (Enumerable.Range(1, daysInYear).ToArray().Select(day => ((Convert.ToDouble(day) - 0.5) / Convert.ToDouble(daysInYear)) + cdpYear).ToArray()).FirstOrDefault(dy => Math.Floor(
                                    CurveFunctions.FitFunction(dy, alpha, DSL, cdpPrime, maxRtg, pred_model)) == (next_stuff.Default.CriticalDistressPoint - adjustForScale - 1)) - (currentYear + next_stuff.Shift);
                                // Convert.ToInt32 rounds halves to the even integer, so 2.5 stores
                                // 2 and 3.5 stores 4.
                                next_stuff.RemainingServiceLife = Convert.ToInt32(nextYears);

                                // The last observed rating point before the joint with a rating
                                // within 0.5 of 4 becomes the measured CDP crossing. If there is
                                // no such point, the modelled crossing bratetor + currentYear is used
                                // instead.
                                var cdpIndex = Array.FindLastIndex(sections[j].Ypoints, pt => Math.Abs(pt - 4) < 0.5);

                                if (cdpIndex >= 0)
                                {
                                    cdpBeforeJoint = sections[j].Xyears[cdpIndex];
                                }
                                else
                                {
                                    cdpBeforeJoint = bratetor + currentYear;
                                }

                                // Converts the decimal year to a date. Example: 2015.5 in a
                                // 365-day year gives 182.5 days, which Convert.ToInt32 rounds to
                                // 182, so the date is 1 January plus 182 days, 2 July 2015.
                                cdpYear = Math.Floor(cdpBeforeJoint);
                                daysInYear = (new DateTime(Convert.ToInt32(cdpYear), 12, 31)).DayOfYear;

                                _CDPdate = (new DateTime(Convert.ToInt32(cdpYear), 1, 1)).AddDays(Convert.ToInt32(((cdpBeforeJoint - cdpYear) * daysInYear)));

                                // ESL is measured from whichever comes later, the treatment joint
                                // or the CDP crossing before it.
                                intersectJoint = (beginJoint < cdpBeforeJoint ? cdpBeforeJoint : beginJoint);

                                // After the joint, the first observed point within 0.5 of 4 marks
                                // the end. Without one, the modelled crossing of the next section
                                // is used.
                                cdpIndex = Array.FindIndex(sections[j + 1].Ypoints, pt => Math.Abs(pt - 4) < 0.5);

                                if (cdpIndex >= 0)
                                {
                                    cdpAfterJoint = sections[j + 1].Xyears[cdpIndex];
                                }
                                else
                                {
                                    cdpAfterJoint = nextYears + currentYear;
                                }
                                break;
                            }
                            // Rating method: ESL runs from the last default year of section j to
                            // the point where the treated section falls back to the rating section
                            // j had reached at that year.
                            case ESLSettingsForm.ESLMethod.Rating:
                            {
                                intersectJoint = sections[j].DefaultYears.Last();

                                var firstIndex = sections[j].DefaultYears.Length - 1;
                                var target = sections[j].EstimatedRatings[firstIndex];
                                // Skip(1) drops the treated section's first rating, so index + 1
                                // points back into the full array. Example: target 3.2 with
                                // ratings {9, 8, 6, 4, 3.1} finds 3.1 at skipped index 3, which is
                                // DefaultYears[4]. Below 2, the target becomes
                                // Math.Truncate(target + 1).
                                var index = target >= 2 ? Array.FindIndex(sections[j + 1].EstimatedRatings.Skip(1).ToArray(), item => item <= target) : Array.FindIndex(sections[j + 1].EstimatedRatings.Skip(1).ToArray(), item => item <= Math.Truncate(target + 1));

                                if (index >= 0)
                                {
                                    cdpAfterJoint = sections[j + 1].DefaultYears[index + 1];
                                }
                                else
                                {
                                    // When the modelled ratings never drop to the target, the
                                    // dashed tail arrays are searched the same way.
                                    index = target >= 2 ? Array.FindIndex(sections[j + 1].TailRatings.Skip(1).ToArray(), item => item <= target) : Array.FindIndex(sections[j + 1].TailRatings.Skip(1).ToArray(), item => item <= Math.Truncate(target + 1));
                                    cdpAfterJoint = sections[j + 1].TailYears[index + 1];
                                }

                                if (target < 2)
                                {
                                    // For targets below 2, the fractional part of the joint's year
                                    // is added to the end year.
                                    cdpAfterJoint += (beginJoint - Math.Truncate(beginJoint));
                                }
                                break;
                            }
                        }

                        // Example: cdpAfterJoint 2030.42 and intersectJoint 2018.3 give 12.12,
                        // which rounds to an ESL of 12.1.
                        _ESL = cdpAfterJoint - intersectJoint;
                        _ESL = Math.Round(_ESL, 1);

                        var chartESLstart = new ChartDataSeries();
                        chartESLstart.Label = @"ESL Start";
                        chartESLstart.SymbolStyle.Shape = SymbolShapeEnum.None;
                        chartESLstart.LineStyle.Color = Color.LimeGreen;
                        chartESLstart.LineStyle.Pattern = LinePatternEnum.Dot;
                        chartESLstart.LineStyle.Thickness = 4;

                        var chartESLend = new ChartDataSeries();
                        chartESLend.Label = @"ESL End";
                        chartESLend.SymbolStyle.Shape = SymbolShapeEnum.None;
                        chartESLend.LineStyle.Color = Color.Orange;
                        chartESLend.LineStyle.Pattern = LinePatternEnum.Dot;
                        chartESLend.LineStyle.Thickness = 4;

                        // The vertical marker lines run across the full rating range of the
                        // curve's BRATETOR map, so they cross the whole plot height.
                        var y = new double[] { _Curve.BRATETORRatingMap.Select(pair => pair.Rating).Min(), _Curve.BRATETORRatingMap.Select(pair => pair.Rating).Max() };
                        // The ESL start line is drawn at intersectJoint and the ESL end line at
                        // cdpAfterJoint.
                        var x1 = new double[] { intersectJoint, intersectJoint };
                        var x2 = new double[] { cdpAfterJoint, cdpAfterJoint };

                        chartESLstart.X.CopyDataIn(x1);
                        chartESLstart.Y.CopyDataIn(y);

                        _DetCurveChart.ChartGroups.Group0.ChartData.SeriesList.Add(chartESLstart);

                        chartESLend.X.CopyDataIn(x2);
                        chartESLend.Y.CopyDataIn(y);
                        _DetCurveChart.ChartGroups.Group0.ChartData.SeriesList.Add(chartESLend);

                        if (_ESLSettingsForm.Method == ESLSettingsForm.ESLMethod.CDP)
                        {
                            // A separate CDP Date line appears only when the crossing came before
                            // the joint. Otherwise intersectJoint equals the joint, and only a
                            // label is added to the start line.
                            if (beginJoint > cdpBeforeJoint)
                            {
                                var chartCDPdate = new ChartDataSeries();
                                chartCDPdate.Label = @"CDP Date";
                                chartCDPdate.SymbolStyle.Shape = SymbolShapeEnum.None;
                                chartCDPdate.LineStyle.Color = Color.Red;
                                chartCDPdate.LineStyle.Pattern = LinePatternEnum.Dot;
                                chartCDPdate.LineStyle.Thickness = 4;

                                var xx1 = new double[] { cdpBeforeJoint, cdpBeforeJoint };

                                chartCDPdate.X.CopyDataIn(xx1);
                                chartCDPdate.Y.CopyDataIn(y);

                                _DetCurveChart.ChartGroups.Group0.ChartData.SeriesList.Add(chartCDPdate);
                            }
                            else
                            {
                                chartESLstart.Label += @"(CDP Date)";
                            }
                        }
                    }

                }
            }

            // The image is captured before Refresh, in a fixed 640 x 384 size so that stored
            // charts share one size.
            _Chart = _DetCurveChart.GetImage(System.Drawing.Imaging.ImageFormat.Png, new Size(640, 384));
            // BRATETOR, current rating and curve fit always come from the last section, which is the
            // surface as it stands now.
            _BRATETOR = stuff_last.RemainingServiceLife;
            _Rating = stuff_last.CurrRating;
            _CurveFit = stuff_last.CurveFit;
            _DetCurveChart.Refresh();
        }


        #endregion

        #region READ / WRITE DATA


        /// <summary>
        /// Loads a saved analysis and names its three tables for later lookup. On failure the
        /// exception is shown, and the returned DataSet may be empty or only partly named.
        /// </summary>
        private DataSet GetAnalysis(int EslID)
        {
            DataSet ds = new DataSet();
            try
            {
                ds = DALUtils.Procs.GetDataSet(CoreUtils.GlobalUserInfo.ConnectionInfo, true, "dbo.ROAD_ESL_Load", 3, new object[] { "@EslID", EslID });
                ds.Tables[0].TableName = "Analysis";
                ds.Tables[1].TableName = "Segment";
                ds.Tables[2].TableName = "History";
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }

            return ds;
        }

        /// <summary>
        /// Serialises the current segment and history tables to XML and passes them, together with
        /// the settings, to dbo.ROAD_ESL_Update under the given id and name.
        /// </summary>
        private void SaveAnalysis(int id, string name)
        {
            try
            {
                // Set up a temporary data set to use as an xml holder for the segment & history tables
                DataSet ds = new DataSet("ESL");

                // Create independent copy of _SegmentInfo
                DataTable seginfo_copy = _SegmentInfo.Copy();
                DataTable history_copy = _History.Copy();

                // Update SegInfo Table
                seginfo_copy.TableName = @"SegInfo";
                // Hidden columns are left out of GetXml, so the chart bytes and the columns that
                // ShowSegmentInfo adds, ESL, Treatment and AnalysisDate, are not written into the
                // segment XML.
                seginfo_copy.Columns[@"ESL"].ColumnMapping = MappingType.Hidden;
                seginfo_copy.Columns[@"CHART"].ColumnMapping = MappingType.Hidden;
                seginfo_copy.Columns[@"Treatment"].ColumnMapping = MappingType.Hidden;
                seginfo_copy.Columns[@"AnalysisDate"].ColumnMapping = MappingType.Hidden;

                ds.Tables.Add(seginfo_copy);

                XmlDocument xml = new XmlDocument();
                // Loading into an XmlDocument and reading OuterXml checks that the text is
                // well-formed and normalises it before it is sent.
                xml.LoadXml(seginfo_copy.DataSet.GetXml());
                var seginfoXML = xml.OuterXml;

                // Update History Table
                history_copy.TableName = @"History";
                ds.Tables.Add(history_copy);

                xml = new XmlDocument();
                // By this point ds holds both tables, so this XML contains the SegInfo rows as
                // well as the History rows.
                xml.LoadXml(history_copy.DataSet.GetXml());
                var HistoryXML = xml.OuterXml;

                // AnalysisDate is today's date, and Memo is always saved empty at the analysis
                // level; per-segment memos travel inside the segment XML.
                var parameters = new object[]
                {
                    "@EslID", id,
                    "@AnalysisDate", DateTime.Today,
                    "@Name", name,
                    "@PreTreatmentPoints", _ESLSettingsForm.PrePoints,
                    "@PostTreatmentPoints", _ESLSettingsForm.PostPoints,
                    "@Network", _ESLSettingsForm.RoadFilterBuilder.ID,
                    "@ESLMethod", (int)_ESLSettingsForm.Method,
                    "@SubTypeID", _ESLSettingsForm.SubTypeID,
                    "@SubTypeDescription", _ESLSettingsForm.SubTypeDescription,
                    "@TreatmentID", _ESLSettingsForm.TreatmentID,
                    "@TreatmentDescription", _ESLSettingsForm.TreatmentDescription,
                    "@Memo", string.Empty,
                    "@seginfo", seginfoXML,
                    "@history", HistoryXML
                };

                Cursor.Current = Cursors.WaitCursor;
                DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.ROAD_ESL_Update", 600, parameters);
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Removes a saved analysis by id through dbo.ROAD_ESL_Delete. Errors are displayed rather
        /// than thrown.
        /// </summary>
        private void DeleteAnalysis(int id)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.ROAD_ESL_Delete", 600, new object[] { "@EslID", id });

                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Refreshes the history grid, chart and result boxes for one segment row: the row passed
        /// in, or else the first selected row. Does nothing while the form is loading or when no
        /// row is selected.
        /// </summary>
        private void GetSegmentHistoryFromSelection(DataGridViewRow row = null)
        {
            if (_FormLoading == true)
            {
                return;
            }

            try
            {
                if (row == null)
                {
                    if (_SegmentInfoGrid.SelectedRows.Count == 0)
                        return;

                    row = _SegmentInfoGrid.SelectedRows[0];
                }

                // LoadSegmentHistory must come first, because it sets the segment fields that
                // ShowSegmentHistory, DrawCurve and the result boxes read.
                LoadSegmentHistory(row, _History);
                ShowSegmentHistory();
                DrawCurve();
                UpdateSegmentDisplayControls();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Pulls one segment's rows out of the already-loaded history table, so no database call is
        /// made. Used both for the whole-run loop and for grid selection.
        /// </summary>
        private void LoadSegmentHistory(DataGridViewRow segRow, DataTable history)
        {
            _TreatDate = (DateTime)segRow.Cells[@"TreatDate"].Value;
            // Same decimal-year form as elsewhere. For 1 March 2020 it is 2020 + 61/366 ≈
            // 2020.1667.
            _TreatmentDate = Convert.ToDouble(_TreatDate.Year) + Convert.ToDouble(_TreatDate.DayOfYear) / Convert.ToDouble(new DateTime(_TreatDate.Year, 12, 31).DayOfYear);

            _SegmentID = (int)segRow.Cells[@"ID"].Value;
            _BMP = (decimal)segRow.Cells[@"Bmp"].Value;
            _EMP = (decimal)segRow.Cells[@"Emp"].Value;
            _RoadName = (string)segRow.Cells[@"FullName"].Value;

            // CopyToDataTable throws InvalidOperationException when the segment has no rows in the
            // history table.
            _SegmentHistory = history.Select(@"SegmentID = '" + _SegmentID + @"'").CopyToDataTable();
            _SegmentHistory.PrimaryKey = new[] { _SegmentHistory.Columns[@"HistID"] };
            // The snapshot lets Undo_History return the segment to the state it had when it was
            // loaded.
            _SegmentHistory_Copy = _SegmentHistory.Copy();
        }

        /// <summary>
        /// Reads one segment's ratings of the chosen subtype from ROAD_History, newest first and
        /// only rows with a rating above 0, then reshapes them into the history schema.
        /// </summary>
        private void LoadSegmentHistoryFromDB(DataGridViewRow segRow)
        {
            _TreatDate = (DateTime)segRow.Cells[@"TreatDate"].Value;
            _TreatmentDate = Convert.ToDouble(_TreatDate.Year) + Convert.ToDouble(_TreatDate.DayOfYear) / Convert.ToDouble(new DateTime(_TreatDate.Year, 12, 31).DayOfYear);

            _SegmentID = (int)segRow.Cells[@"ID"].Value;
            _BMP = (decimal)segRow.Cells[@"Bmp"].Value;
            _EMP = (decimal)segRow.Cells[@"Emp"].Value;
            _RoadName = (string)segRow.Cells[@"FullName"].Value;
            var query =
                @"SELECT SegmentID, ID, RSMDate, SurfaceSubType, Rating, Treatment, EditedBy, IncludeInCurve
	                     FROM ROAD_History hist WHERE (SurfaceSubType=@SubTypeID AND SegmentID=@SegmentID AND Rating>0) ORDER BY RSMDate DESC";

            using (var table = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, query, 500, new object[] { "@SegmentID", _SegmentID, "@SubTypeID", _ESLSettingsForm.SubTypeID }))
            {
                _SegmentHistory = PopulateSurfaceHistoryDataTableForESL(table);
                _SegmentHistory.PrimaryKey = new[] { _SegmentHistory.Columns[@"HistID"] };
                // Accepting changes leaves all rows Unchanged before they are merged into
                // _History.
                _SegmentHistory.AcceptChanges();
            }

            _SegmentHistory_Copy = _SegmentHistory.Copy();
        }

        /// <summary>
        /// Restores the segment's history from the snapshot, redraws it, merges it back into
        /// _History by HistID, and rewrites the segment's result row.
        /// </summary>
        private void Undo_History()
        {
            _SegmentHistory = _SegmentHistory_Copy.Copy();

            ShowSegmentHistory();

            DrawCurve();

            _History.Merge(_SegmentHistory);
            _History.AcceptChanges();

            UpdateSegmentInfo();
        }

        #endregion

        #region ANALYSIS

        /// <summary>
        /// Two load paths share the same ESL pass. A saved DataSet supplies both tables; otherwise
        /// segments come from a stored procedure and each history from the database.
        /// </summary>
        private void RunAnalysis()
        {
            if (_ESLDataSet != null)
            {
                Cursor.Current = Cursors.WaitCursor;

                LoadSegmentInfo(_ESLDataSet.Tables["Segment"]);
                LoadHistory(_ESLDataSet.Tables["History"]);
                RunESL();

                Cursor.Current = Cursors.Default;
                return;
            }

            Cursor.Current = Cursors.WaitCursor;

            LoadSegmentInfo();
            LoadHistory();
            RunESL();

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Adds the result columns to _SegmentInfo, binds the grid, hides every column, then shows
        /// and orders the ones the user needs. Only USE and Memo can be edited.
        /// </summary>
        private void ShowSegmentInfo()
        {
            _SegmentInfoGrid.Visible = true;
            _Report_Preview_Button.Visible = true;
            _Report_Preview_Button2.Visible = true;

            try
            {
                // Columns.Add throws if the column already exists; the catch below then shows the
                // error.
                _SegmentInfo.Columns.Add(@"ESL", typeof(double));
                _SegmentInfo.Columns.Add(@"CHART", typeof(byte[]));
                _SegmentInfo.Columns.Add(@"Treatment", typeof(string));
                _SegmentInfo.Columns.Add(@"AnalysisDate", typeof(DateTime));
                _SegmentInfo.Columns.Add(@"Delay", typeof(double));
                _SegmentInfo.Columns.Add(@"ESLCalculated", typeof(string));

                _SegmentInfo.Columns[@"USE"].ReadOnly = false;
                _SegmentInfo.Columns[@"Memo"].ReadOnly = false;

                _SegmentInfoGrid.DataSource = _SegmentInfo;

                foreach (DataGridViewColumn col in _SegmentInfoGrid.Columns)
                {
                    col.Visible = false;
                    col.ReadOnly = true;
                }

                var use = _SegmentInfoGrid.Columns[@"USE"];
                use.Visible = true;
                use.HeaderText = @"Use    ";
                use.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;

                _SegmentInfoGrid.Columns[@"TreatDate"].Visible = true;
                _SegmentInfoGrid.Columns[@"FullName"].Visible = true;
                _SegmentInfoGrid.Columns[@"BMP"].Visible = true;
                _SegmentInfoGrid.Columns[@"EMP"].Visible = true;
                _SegmentInfoGrid.Columns[@"ESL"].Visible = true;
                // Delay is meaningful only for the CDP method, so the column is shown only then.
                _SegmentInfoGrid.Columns[@"Delay"].Visible = _ESLSettingsForm.Method == ESLSettingsForm.ESLMethod.CDP;
                _SegmentInfoGrid.Columns[@"CDPdate"].Visible = false;
                _SegmentInfoGrid.Columns[@"Memo"].Visible = true;

                _SegmentInfoGrid.Columns[@"Use"].DisplayIndex = 0;
                _SegmentInfoGrid.Columns[@"Use"].ReadOnly = false;

                _SegmentInfoGrid.Columns[@"TreatDate"].DisplayIndex = 1;
                _SegmentInfoGrid.Columns[@"TreatDate"].HeaderText = @"Treatment Date";
                _SegmentInfoGrid.Columns[@"TreatDate"].Width = 70;

                _SegmentInfoGrid.Columns[@"FullName"].DisplayIndex = 2;
                _SegmentInfoGrid.Columns[@"FullName"].HeaderText = @"Road Name";
                _SegmentInfoGrid.Columns[@"FullName"].Width = 100;

                _SegmentInfoGrid.Columns[@"BMP"].DisplayIndex = 3;
                _SegmentInfoGrid.Columns[@"BMP"].Width = 40;

                _SegmentInfoGrid.Columns[@"EMP"].DisplayIndex = 4;
                _SegmentInfoGrid.Columns[@"EMP"].Width = 40;

                _SegmentInfoGrid.Columns[@"ESL"].DisplayIndex = 5;
                _SegmentInfoGrid.Columns[@"ESL"].Width = 40;

                _SegmentInfoGrid.Columns[@"Delay"].DisplayIndex = 6;
                _SegmentInfoGrid.Columns[@"Delay"].HeaderText = @"Treatment Date BRATETOR";
                _SegmentInfoGrid.Columns[@"Delay"].Width = 65;

                _SegmentInfoGrid.Columns[@"Memo"].DisplayIndex = 7;
                _SegmentInfoGrid.Columns[@"Memo"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                _SegmentInfoGrid.Columns[@"Memo"].ReadOnly = false;
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Returns a copy in which TreatDate holds only the date. Assigning the short date string
        /// back into the DateTime column converts it to that date at midnight, using the current
        /// culture's date format.
        /// </summary>
        private DataTable MuteTime(DataTable SegmentInfo)
        {
            var seg = SegmentInfo.Copy();

            seg.AsEnumerable().ToList().ForEach(row => row["TreatDate"] = ((DateTime)row["TreatDate"]).ToShortDateString());
            seg.AcceptChanges();

            return seg;
        }

        /// <summary>
        /// Loads segment rows from a saved analysis. SetupFilter still runs, so the session filter
        /// matches the current settings.
        /// </summary>
        private void LoadSegmentInfo(DataTable seg)
        {
            try
            {
                SetupFilter();

                _SegmentInfo = MuteTime(seg);
                _SegmentInfo.AcceptChanges();

                ShowSegmentInfo();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Queries the treated segments for the chosen subtype and treatment, restricted to the
        /// session's road layer filter.
        /// </summary>
        private void LoadSegmentInfo()
        {
            try
            {
                SetupFilter();

                var parameters = new object[]
                {
                    "@subtypeID", _ESLSettingsForm.SubTypeID,
                    "@TreatmentID", _ESLSettingsForm.TreatmentID,
                    "@PrePoints", _ESLSettingsForm.PrePoints,
                    "@PostPoints", _ESLSettingsForm.PostPoints,
                    "@sessionID", CoreUtils.GlobalUserInfo.SessionID,
                    "@legacyLayerName", RoadsoftLayerType.Road.LegacyName
                };

                _SegmentInfo = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.ROAD_ESL_GetSegsBySubtype", parameters);
                // CDPdate and Memo are added here because ShowSegmentInfo and the result code
                // expect them. Saved data already carries them.
                _SegmentInfo.Columns.Add(@"CDPdate", typeof(DateTime));
                _SegmentInfo.Columns.Add(@"Memo", typeof(string));

                _SegmentInfo = MuteTime(_SegmentInfo);
                _SegmentInfo.AcceptChanges();

                ShowSegmentInfo();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Uses the saved history table itself, not a copy, keyed on HistID so that later merges
        /// replace rows by id.
        /// </summary>
        private void LoadHistory(DataTable hist)
        {
            try
            {
                _History = hist;
                _History.PrimaryKey = new[] { _History.Columns[@"HistID"] };
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Builds _History with the same columns as PopulateSurfaceHistoryDataTableForESL, then
        /// loads and merges every segment's history from the database.
        /// </summary>
        private void LoadHistory()
        {
            try
            {
                _History = new DataTable();
                _History.Columns.Add(@"HistID", typeof(int));
                _History.Columns.Add(@"RatingDate", typeof(DateTime));
                _History.Columns.Add(@"SurfaceType", typeof(string));
                _History.Columns.Add(@"Treatment", typeof(string));
                _History.Columns.Add(@"Rating", typeof(int));
                _History.Columns.Add(@"UseInCurve", typeof(bool));
                _History.Columns.Add(@"SegmentID", typeof(int));

                _History.PrimaryKey = new[] { _History.Columns[@"HistID"] };

                for (int i = 0; i < _SegmentInfo.Rows.Count; i++)
                {
                    // Grid row i is assumed to be _SegmentInfo row i, which holds while the grid
                    // is in its unsorted, bound order.
                    var row = _SegmentInfoGrid.Rows[i];

                    LoadSegmentHistoryFromDB(row);

                    _History.Merge(_SegmentHistory);

                }

                _SegmentInfo.AcceptChanges();
                _History.AcceptChanges();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Computes ESL for every segment and then the averages. With no segments it clears the
        /// form and tells the user.
        /// </summary>
        private void RunESL()
        {
            try
            {
                if (_SegmentInfo.Rows.Count > 0)
                {
                    for (int i = 0; i < _SegmentInfo.Rows.Count; i++)
                    {
                        RunESLSegment(i);
                    }

                    AvgESL();
                }
                else
                {
                    ClearSegmentsAndHistory();
                    MessageBox.Show(this, @"No segments found that match criteria.", @"Choose Subtype/Treatment",
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Shows two averages over rows with USE checked: a plain mean of ESL, and a mean weighted
        /// by segment length, EMP - BMP. Example: ESL 10 on 2 miles and ESL 4 on 1 mile give a mean
        /// of 7 and a weighted value of 24 / 3 = 8.
        /// </summary>
        private void AvgESL()
        {
            double remainder;

            double mileWeightSum = _SegmentInfo.AsEnumerable().Where(summary => summary.Field<bool>("USE").Equals(true)).Sum(summary => (summary.Field<double>("ESL")) * (double)(summary.Field<decimal>("EMP") - summary.Field<decimal>("BMP")));
            double mileSum = _SegmentInfo.AsEnumerable().Where(summary => summary.Field<bool>("USE").Equals(true)).Sum(summary => (double)(summary.Field<decimal>("EMP") - summary.Field<decimal>("BMP")));

            // With no checked mileage, the weighted value is shown as 0 rather than dividing by
            // zero.
            if (mileSum == 0)
                remainder = 0;
            else
                remainder = mileWeightSum / mileSum;

            // DefaultIfEmpty makes the plain mean 0 when no rows are checked, instead of Average
            // throwing.
            var avg = _SegmentInfo.AsEnumerable().Where(o => o.Field<bool>("USE")).Select(o => o.Field<double>("ESL")).DefaultIfEmpty().ToList().Average();

            _TextAvgESL.Text = Math.Round(avg, 1).ToSafeString() + @" (" + Math.Round(remainder, 1).ToSafeString() + @" mileage weighted) ";
        }

        /// <summary>
        /// Computes one segment's results and writes them into its _SegmentInfo row. Segments with
        /// no rating marked UseInCurve keep empty result columns and get no ESLCalculated flag.
        /// </summary>
        private void RunESLSegment(int index)
        {
            var row = _SegmentInfoGrid.Rows[index];
            LoadSegmentHistory(row, _History);

            if (_SegmentHistory.AsEnumerable().Any(obj => obj.Field<bool>("UseInCurve").Equals(true)))
            {
                _curveSections = BRATETOR.BuildCurve(_ViewManager, _SegmentHistory, _ESLSettingsForm.SubTypeID, true);
                DrawCurve_History(_curveSections);

                _SegmentInfo.Rows[index]["CDPdate"] = _CDPdate;

                // Example: a CDP date of 2 July 2016 (day 184 of 366, 2016.5027) and a treatment
                // date of 1 March 2018 (day 60 of 365, 2018.1644) give a Delay of -1.66, stored as
                // -1.7.
                var cdp = Convert.ToDouble(_CDPdate.Year) + Convert.ToDouble(_CDPdate.DayOfYear) / Convert.ToDouble(new DateTime(_CDPdate.Year, 12, 31).DayOfYear);
                var beginJoint = Convert.ToDouble(_TreatDate.Year) + Convert.ToDouble(_TreatDate.DayOfYear) / Convert.ToDouble(new DateTime(_TreatDate.Year, 12, 31).DayOfYear);
                _Delay = _CDPdate == default(DateTime) ? (double?)null : cdp - beginJoint;

                _SegmentInfo.Rows[index]["Delay"] = _Delay.HasValue ? (object)Math.Round((double)_Delay, 1) : DBNull.Value;
                _SegmentInfo.Rows[index]["ESL"] = _ESL;
                _SegmentInfo.Rows[index]["CHART"] = _Chart.ConvertToByteArray();
                _SegmentInfo.Rows[index]["Treatment"] = _ESLSettingsForm.TreatmentDescription;
                _SegmentInfo.Rows[index]["AnalysisDate"] = _ESLSettingsForm.AnalysisDate;
                // "1" marks rows whose ESL was computed in this run.
                _SegmentInfo.Rows[index]["ESLCalculated"] = @"1";

                _SegmentInfo.AcceptChanges();
            }
        }

        /// <summary>
        /// Writes the current segment's fresh results into its _SegmentInfo row and recomputes the
        /// averages. The row is found by ID and treatment date, and Single() throws unless exactly
        /// one row matches.
        /// </summary>
        private void UpdateSegmentInfo()
        {
            var dr = _SegmentInfo.Select(@"ID = " + _SegmentID + @" AND TreatDate = #" + _TreatDate + @"#").Single();

            dr[@"BRATETOR"] = _BRATETOR;
            dr[@"CurrRating"] = _Rating;
            dr[@"ESL"] = _ESL;
            dr[@"CDPdate"] = _CDPdate;
            dr[@"CHART"] = _Chart.ConvertToByteArray();

            // This call recomputes _Delay, rounded to one decimal, so Delay must be written after
            // it.
            UpdateSegmentDisplayControls();
            dr[@"Delay"] = (object)_Delay ?? DBNull.Value;

            _SegmentInfo.AcceptChanges();

            AvgESL();
        }

        /// <summary>
        /// Recomputes _Delay from _CDPdate and _TreatDate, then copies the current results into the
        /// read-only text boxes. A null Delay shows as an empty box.
        /// </summary>
        private void UpdateSegmentDisplayControls()
        {
            var cdp = Convert.ToDouble(_CDPdate.Year) + Convert.ToDouble(_CDPdate.DayOfYear) / Convert.ToDouble(new DateTime(_CDPdate.Year, 12, 31).DayOfYear);
            var beginJoint = Convert.ToDouble(_TreatDate.Year) + Convert.ToDouble(_TreatDate.DayOfYear) / Convert.ToDouble(new DateTime(_TreatDate.Year, 12, 31).DayOfYear);

            _Delay = _CDPdate == default(DateTime) ? (double?)null : Math.Round((double)(cdp - beginJoint), 1);

            _ESLTextbox.Text = _ESL.ToString();
            _CDPDateDifferenceTextbox.Text = _Delay.ToString();
            _BRATETORTextbox.Text = _BRATETOR.ToString();
            _CurrentRatingTextbox.Text = _Rating.ToString();
            _CurveFitTextbox.Text = _CurveFit.ToString();
        }

        /// <summary>
        /// Drops rating rows dated on or after the day after MaxDate (today when none is given),
        /// binds the history grid, and sets which columns show and can be edited. Only UseInCurve
        /// can be edited.
        /// </summary>
        private void ShowSegmentHistory(DateTime? MaxDate = null)
        {
            DateTime date;

            if (MaxDate != null)
                date = ((DateTime)MaxDate).AddDays(1);
            else
                date = DateTime.Today.AddDays(1);

            // Each date is turned into a string and parsed back before comparing. Rows dated today
            // are kept, while rows dated tomorrow or later are deleted and then removed by
            // AcceptChanges.
            _SegmentHistory.AsEnumerable().Where(x => DateTime.Compare(DateTime.Parse(x[@"RatingDate"].ToSafeString()), date) >= 0).ToList().ForEach(row => row.Delete());
            _SegmentHistory.AcceptChanges();

            _SegmentHistoryGrid.Visible = true;

            _SegmentHistory.Columns[@"HistID"].ColumnMapping = MappingType.Hidden;
            _SegmentHistoryGrid.DataSource = _SegmentHistory;

            foreach (DataGridViewColumn col in _SegmentHistoryGrid.Columns)
            {
                col.Visible = false;
                col.ReadOnly = true;
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            _SegmentHistoryGrid.Columns[@"RatingDate"].Visible = true;
            _SegmentHistoryGrid.Columns[@"RatingDate"].ReadOnly = true;

            _SegmentHistoryGrid.Columns[@"Treatment"].Visible = true;
            _SegmentHistoryGrid.Columns[@"Treatment"].ReadOnly = true;

            _SegmentHistoryGrid.Columns[@"Rating"].Visible = true;
            _SegmentHistoryGrid.Columns[@"Rating"].ReadOnly = true;

            _SegmentHistoryGrid.Columns[@"UseInCurve"].Visible = true;

            _SegmentHistoryGrid.Columns[@"RatingDate"].HeaderText = @"Date";
            _SegmentHistoryGrid.Columns[@"Treatment"].HeaderText = @"Treatment";
            _SegmentHistoryGrid.Columns[@"Rating"].HeaderText = @"Rating";
            _SegmentHistoryGrid.Columns[@"UseInCurve"].HeaderText = @" Use ";

            _SegmentHistoryGrid.Columns[@"UseInCurve"].DisplayIndex = 0;
            _SegmentHistoryGrid.Columns[@"RatingDate"].DisplayIndex = 1;
            _SegmentHistoryGrid.Columns[@"Rating"].DisplayIndex = 2;
            _SegmentHistoryGrid.Columns[@"Treatment"].DisplayIndex = 3;

            _SegmentHistoryGrid.Columns[@"UseInCurve"].AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            _SegmentHistoryGrid.Columns[@"UseInCurve"].ReadOnly = false;

            _SegmentHistoryGrid.Columns[@"Rating"].AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            _SegmentHistoryGrid.Columns[@"Rating"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            _SegmentHistoryGrid.Columns[@"RatingDate"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            _SegmentHistoryGrid.Columns[@"Treatment"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            _PrintChart_Button.Visible = true;
        }

        /// <summary>
        /// Maps database history rows onto the form's history schema: ID becomes HistID, RSMDate
        /// becomes RatingDate, IncludeInCurve becomes UseInCurve, and the treatment id becomes its
        /// description. Every row gets the current _SegmentID.
        /// </summary>
        private DataTable PopulateSurfaceHistoryDataTableForESL(DataTable history)
        {
            var Treatment = string.Empty;
            using (var histTable = new DataTable())
            {
                histTable.Columns.Add(@"HistID", typeof(int));
                histTable.Columns.Add(@"RatingDate", typeof(DateTime));
                histTable.Columns.Add(@"SurfaceType", typeof(string));
                histTable.Columns.Add(@"Treatment", typeof(string));
                histTable.Columns.Add(@"Rating", typeof(int));
                histTable.Columns.Add(@"UseInCurve", typeof(bool));
                histTable.Columns.Add(@"SegmentID", typeof(int));

                int treatmentID = 0;

                foreach (var row in history.AsEnumerable())
                {
                    treatmentID = int.Parse(row[@"Treatment"].ToString());

                    // Treatment id 0 gives an empty description. Other ids come from the cache or,
                    // on first sight, from the first row that dbo.ROAD_GetTreatments returns.
                    if (treatmentID == 0)
                    {
                        Treatment = string.Empty;
                    }
                    else if (_TreatmentDescriptionList.ContainsKey(treatmentID))
                    {
                        Treatment = _TreatmentDescriptionList[treatmentID];
                    }
                    else
                    {
                        using (var tt = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.ROAD_GetTreatments",
                                   new object[] { "@TreatmentID", treatmentID }))
                        {
                            Treatment = tt.Rows[0][@"Description"].ToSafeString();
                            _TreatmentDescriptionList.Add(treatmentID, Treatment);
                        }
                    }
                    histTable.Rows.Add(row[@"ID"], row[@"RSMDate"], row[@"SurfaceSubType"], Treatment, row[@"Rating"], row[@"IncludeInCurve"], _SegmentID);
                }

                return histTable;
            }
            
        }


        /// <summary>
        /// True only when the user has Write permission on the Road module. When asked to, it tells
        /// the user why they cannot save.
        /// </summary>
        private bool GetWritePermissions(bool showMessage = false)
        {
            if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.Road] != ModulePermissions.Write)
            {
                if (showMessage == true)
                {
                    MessageBox.Show(@"You do not have write permissions for the Road Layer",
                        @"Permission Denied.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return false;
            }

            return true;
        }
        #endregion

        #region EVENT HANDLERS

        private void _CancelButton_Click(object sender, EventArgs e)
        {
            // Closing reports Cancel to the caller.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void _CheckAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Every segment row is marked in use before the averages are recomputed.
                foreach (DataGridViewRow row in _SegmentInfoGrid.Rows)
                {
                    row.Cells[@"USE"].Value = true;
                }

                _SegmentInfo.AcceptChanges();

                AvgESL();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }

        }

        private void Form_Shown(object sender, EventArgs e)
        {
            try
            {
                // Loading is over, so selection events may now load history. The first selected
                // row's history and chart are then shown.
                _FormLoading = false;
                GetSegmentHistoryFromSelection();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Restores the current segment's history to its last loaded or saved snapshot.
        /// </summary>
        private void _SegmentUnDo_Button_Click(object sender, EventArgs e)
        {
            try
            {
                Undo_History();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Saves the current segment's UseInCurve flags to the database and then refreshes its
        /// BRATETOR data there.
        /// </summary>
        private void _SegmentSave_Button_Click(object sender, EventArgs e)
        {
            try
            {
                // Create an independent dataset
                DataSet ds = new DataSet("History");

                // Name the history table for the xml export
                _SegmentHistory.TableName = @"Includes";
                // HistID is normally Hidden for XML. It is written as an element here so the
                // stored procedure can tell which history rows the flags belong to.
                _SegmentHistory.Columns[@"HistID"].ColumnMapping = MappingType.Element;

                // The table is added to a temporary DataSet only to get XML from it, and is
                // removed again below. A DataTable can belong to one DataSet at a time, so leaving
                // it attached would make the next save throw.
                ds.Tables.Add(_SegmentHistory);

                XmlDocument xml = new XmlDocument();
                xml.LoadXml(_SegmentHistory.DataSet.GetXml());
                var XML = xml.OuterXml;


                DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.ROAD_HistorySetInclude", 600, new object[] { "@includes", XML });

                ds.Tables.Remove(_SegmentHistory);
                _SegmentHistory.Columns[@"HistID"].ColumnMapping = MappingType.Hidden;

                // BRATETOR is rebuilt only when some rating is still included. Otherwise the cleanup
                // procedure runs instead.
                if (_SegmentHistory.AsEnumerable().Any(row => row.Field<bool>("UseInCurve").Equals(true)))
                {
                    BRATETOR.RebuildBRATETOR_Segment(_ViewManager, _SegmentID);
                }
                else
                {
                    DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, @"dbo.ROAD_BRATETOR_Rating_UpdateCleanup", 600, null);
                }

                // After a save, Undo goes back to the saved state rather than the loaded one.
                _SegmentHistory_Copy = _SegmentHistory.Copy();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Does nothing until both tables exist. The save dialog supplies the id and name under
        /// which the analysis is stored.
        /// </summary>
        private void _SaveAnalysisButton_Click(object sender, EventArgs e)
        {
            if (_SegmentInfo == null || _SegmentHistory == null)
                return;

            using (var saveForm = new SavedESLForm(SavedESLForm.SavedFormMode.Save))
            {
                saveForm.ShowDialog();
                if (saveForm.DialogResult.Equals(DialogResult.OK))
                {
                    SaveAnalysis(saveForm.ID, saveForm.Name);
                }
            }
        }

        private void _PrintChart_Button_Click(object sender, EventArgs e)
        {
            try
            {
                _DetCurveChart.PrintChart();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Generates a Preview Report for the segments in use.
        /// </summary>
        private void _Report_Preview_Button_Click(object sender, EventArgs e)
        {
            try
            {
                // Both report buttons share this handler; the button's text tells the detail
                // report from the summary report.
                var btn = sender as Button;
                var rptPath = Path.Combine(CoreUtils.ReportsPath, "Extended Service Life Reports.flxr");
                var dataSource = "ESL Main Report 3";
                string[] subReports = null;

                // Resets the current segment's history to its snapshot and writes it back, so the
                // report reflects that state.
                Undo_History();

                // The detail report uses data source "ESL Main Report 4" with two subreports. The
                // summary keeps "ESL Main Report 3" and no subreports.
                if (btn.Text.Equals(_Report_Preview_Button.Text))
                {
                    subReports = new[] { "ESL Main Report 4", "ESLHistory" };
                    dataSource = "ESL Main Report 4";
                }

                using (var ds = new DataSet())
                {
                    if (_SegmentInfo.Select("Use = true").Length == 0)
                    {
                        MessageBox.Show(this, @"No records are in use for report.", @"No Records In Use",
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                        return;
                    }

                    using (var seg = _SegmentInfo.Select("Use = true").CopyToDataTable())
                    using (var hist = _History.Copy())
                    {
                        foreach (DataRow row in hist.Rows)
                        {
                            // Rating dates lose their time of day in the report copy only;
                            // _History keeps the full values.
                            row["RatingDate"] = ((DateTime)row["RatingDate"]).Date;
                        }

                        hist.AcceptChanges();

                        ds.Tables.Add(seg);
                        ds.Tables.Add(hist);

                        using (var reportPreview = new ReportPreviewForm(rptPath, dataSource, ds, null, subReports))
                        {
                            reportPreview.ShowDialog(this);
                        }

                        // The tables are detached before the using blocks dispose them and the
                        // DataSet.
                        ds.Tables.Remove(seg);
                        ds.Tables.Remove(hist);
                    }
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }


        #endregion

        #region GRID EVENT HANDLERS

        /// <summary>
        /// A click on a UseInCurve checkbox commits the change at once, redraws the curve, merges
        /// the segment into _History and rewrites the segment's results. The grid's scroll position
        /// is restored afterwards.
        /// </summary>
        private void _SegmentHistoryGrid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                var dgv = sender as DataGridView;

                if (dgv.CurrentCell.OwningColumn.Name == @"UseInCurve")
                {
                    var current = dgv.FirstDisplayedScrollingRowIndex;

                    // This allows cell value to become immediately available for event and clicked into the grid cell
                    dgv.CommitEdit(DataGridViewDataErrorContexts.Commit);
                    _SegmentHistory.AcceptChanges();


                    DrawCurve();

                    _History.Merge(_SegmentHistory);
                    UpdateSegmentInfo();

                    dgv.FirstDisplayedScrollingRowIndex = current;
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Ending an edit in the Memo column commits it to _SegmentInfo.
        /// </summary>
        private void _SegmentInfoGrid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                var dgv = sender as DataGridView;

                if (dgv.CurrentCell.OwningColumn.Name == @"Memo")
                {
                    dgv.CommitEdit(DataGridViewDataErrorContexts.Commit);
                    _SegmentInfo.AcceptChanges();
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// A click on a Use checkbox commits it and recomputes the averages without rerunning any
        /// ESL, then restores the scroll position.
        /// </summary>
        private void _SegmentInfoGrid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                var dgv = sender as DataGridView;

                if (dgv.CurrentCell.OwningColumn.Name == @"Use")
                {
                    // This allows cell value to become immediately available for event and clicked into the grid cell
                    dgv.CommitEdit(DataGridViewDataErrorContexts.Commit);
                    var current = _SegmentInfoGrid.FirstDisplayedScrollingRowIndex;

                    _SegmentInfo.AcceptChanges();
                    AvgESL();

                    _SegmentInfoGrid.FirstDisplayedScrollingRowIndex = current;
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Provide context menu on right-mouse-click.
        /// </summary>
        private void _SegmentInfoGrid_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Only the right button opens the check and uncheck menu, at the cursor position.
                if (e.Button != MouseButtons.Right)
                    return;

                _CheckContextMenuStrip.Show(Cursor.Position);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }


        private void _SegmentInfoGrid_SelectionChanged(object sender, EventArgs e)
        {
            // Ignored while loading. Otherwise the first selected row's history, chart and result
            // boxes are reloaded.
            if (_FormLoading == true)
            {
                return;
            }

            try
            {
                var dgv = sender as DataGridView;

                if (dgv.SelectedRows.Count > 0)
                {
                    var row = dgv.SelectedRows[0];
                    GetSegmentHistoryFromSelection(row);
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        #endregion

        #region CHECK ALL STUFF


        /// <summary>
        /// This event handler unchecks all rows in the displayed results grid and calculate the average ESL
        /// </summary>
        private void _UnCheckAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Sets USE to false on every row, then commits and recomputes the averages.
                foreach (DataGridViewRow row in _SegmentInfoGrid.Rows)
                {
                    row.Cells[@"USE"].Value = false;
                }

                _SegmentInfo.AcceptChanges();

                AvgESL();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Event handler to process what should happen when this form is closing.
        /// </summary>
        private void _CurveDisplayFormClosing_Event(object sender, FormClosingEventArgs e)
        {
        }
        #endregion

        #region LIMITS


        /// <summary>
        /// Sets USE to checkButtonCalled on each row whose ESL, rounded to one decimal, is strictly
        /// less than (or, for "greater than", strictly greater than) the spin-box value. Other rows
        /// keep their state. Example: with "less than" and 5.0, an ESL of 4.96 rounds to 5.0 and is
        /// left unchanged.
        /// </summary>
        private void ProcessQuickFilter(bool checkButtonCalled)
        {
            try
            {
                bool lessThan = false;
                if (_OperatorComboBox.Text == @"less than")
                {
                    lessThan = true;
                }

                foreach (DataGridViewRow row in _SegmentInfoGrid.Rows)
                {
                    var value = (decimal)Math.Round((double)row.Cells[@"ESL"].Value, 1);

                    if (lessThan)
                    {
                        if (value < _ESLNumericUpDown.Value)
                        {
                            row.Cells[@"USE"].Value = checkButtonCalled;
                        }
                    }
                    else
                    {
                        if (value > _ESLNumericUpDown.Value)
                        {
                            row.Cells[@"USE"].Value = checkButtonCalled;
                        }
                    }
                }

                _SegmentInfo.AcceptChanges();
                AvgESL();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }

        }

        private void _CheckButton_Click(object sender, EventArgs e)
        {
            // Check marks the matching rows as in use.
            ProcessQuickFilter(true);
        }

        private void _UnCheckButton_Click(object sender, EventArgs e)
        {
            // Uncheck marks the matching rows as not in use.
            ProcessQuickFilter(false);
        }

        #endregion

    }
}
