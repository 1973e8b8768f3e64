/*
 * Lists the road segments whose stored curve fit is below a given value and lets the user choose
 * which past ratings feed each segment's deterioration curve. The Load event fills the segment
 * grid, and Shown clears the loading flag and loads the history of the selected segment, so no
 * history or chart work runs before the form appears. Choosing a segment reads its history, shows
 * it and fits and charts a curve. Ticking "Use" redraws at once and copies the new BRATETOR,
 * rating and curve fit into the in-memory segment row. Save sends the choices to the database and
 * rebuilds BRATETOR, and Undo goes back to the copy taken at load or at the last save. The
 * handlers share _SegmentHistory, its copy, _SegmentID and _HistoryGridDirty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

using C1.Win.C1Chart;

using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road.Curve;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Road.Properties;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Road
{
    //***************************************************************
    // PR 7938 - Graphically clean up ratings for all segments 
    // 		whose curve fit is < x, where x comes from Roadsoft Defaults

    public partial class CleanupRatingsForm : RSLDCBaseForm
    {
        #region member variables
        /// <summary>
        /// Set once in the constructor from the module manager and passed to the BRATETOR curve
        /// calls.
        /// </summary>
        private readonly ViewManager _ViewManager;
        private readonly RoadModuleManager _RoadModuleManager;
        // curve model that is actually the segment's curve
        private OM.Curve _Curve;
        // curve model gotten from the SuggestModel property of _Curve
        private Curve.NLCurve.Model _Model;
        // suggested model of the segment's curve
        private Curve.NLCurve.Model _SGModel;
        // curveSections is the dictionary for the deterioration chart
        private Dictionary<int, CurveDisplayData> _curveSections;
        //use in Curve and BRATETOR and Road OM calculations   
        private DataTable _SegmentHistory;
        /// <summary>
        /// Snapshot of _SegmentHistory used by Undo, taken after loading a segment and after each
        /// successful save.
        /// </summary>
        private DataTable _SegmentHistory_Copy;
        /// <summary>
        /// Segment list bound to the top grid; UpdateSegmentInfo edits its rows in memory only.
        /// </summary>
        private DataTable _SegmentInfo;
        private DataTable _Surfaces;
        // used to hold the segment info for this road.
        private int _SegmentID;
        private short _SubTypeID;
        private string _SubTypeDescription;
        private DateTime _TreatDate;
        private double _TreatmentDate;
        private decimal _BMP;
        private decimal _EMP;
        private string _RoadName;
        // curve fit value used to find list of segments
        private int _CompareCurveFitValue;
        private short _FilterID;
        private string _FilterName;
        /// <summary>
        /// Results of the last fitted curve, written into the segment grid row by
        /// UpdateSegmentInfo.
        /// </summary>
        private int _BRATETOR;
        private int _Rating;
        private int _CurveFit;
        private bool _UseInCurveChanged;
        /// <summary>
        /// True from construction until Shown, so selection changes raised while the grid is being
        /// bound do not load history.
        /// </summary>
        private bool _FormLoading;
        /// <summary>
        /// Set when a Use box is ticked and cleared by a save or a change of segment; it is the
        /// only record of unsaved edits, because each edit is followed by AcceptChanges.
        /// </summary>
        private bool _HistoryGridDirty;
        private int _CurrentRowIndex;

        //dictionary of RoadOM.SurfaceSubtype.Description and code
        private Dictionary<int, string> _TreatmentDescriptionList = new Dictionary<int, string>();

        //Chart stuff
        private Image _Chart;
        #endregion

        #region constructor and populate method

        /// <summary>
        /// The filter ID, when above zero, limits the segment list to that filter's records, and
        /// curveFitValue is the strict upper bound on the stored curve fit.
        /// </summary>
        public CleanupRatingsForm(RoadModuleManager roadModuleManager, short filterID, string filterName, int curveFitValue)
        {
            this.InitializeComponent();

            // The chart is created and placed here instead of in InitializeComponent; it spans
            // table columns 4 to 6 and rows 0 to 9, to the right of the grids.
            this._DetCurveChart = new C1.Win.C1Chart.C1Chart();
            ((System.ComponentModel.ISupportInitialize)(this._DetCurveChart)).BeginInit();

            //    LEAVE THE NEXT LINE OF CODE ALONE. I DON'T KNOW WHY IT'S NECESSARY BUT IT IS.
             this._TableLayoutPanel.Controls.Add(this._DetCurveChart, 4, 0);
            this._TableLayoutPanel.SetColumnSpan(this._DetCurveChart, 3);
            this._TableLayoutPanel.SetRowSpan(this._DetCurveChart, 10);
           
            this._DetCurveChart.Dock = DockStyle.Fill;
            this._DetCurveChart.Font = new System.Drawing.Font("Segoe UI", 10F);
            this._DetCurveChart.Location = new Point(3, 1187);
            this._DetCurveChart.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this._DetCurveChart.Name = "DetCurveChart1";
            // The chart's property bag comes from the resources of CurveDisplayForm2, not from
            // this form's resources.
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CurveDisplayForm2));
            this._DetCurveChart.PropBag = resources.GetString("DetCurveChart1.PropBag");
            this._DetCurveChart.Size = new Size(900, 700);			//milepost table and deterioration were the same size in old BRATETOR form
            this._DetCurveChart.TabIndex = 0;

            ((System.ComponentModel.ISupportInitialize)(this._DetCurveChart)).EndInit();

            // Stays true until Form_Shown, which then loads the first selection.
            this._FormLoading = true;
            this._SegmentSave_Button.Image = Shared.Properties.Resources.accept;
            this._SegmentUnDo_Button.Image = Shared.Properties.Resources.undo_green;
            this._PrintChart_Button.Image = Resources.photos_png;
            IncreaseDecreaseDefaultFont = -1;

            // If the form is taller than the screen (when running at 150% scaling), resize the form 
            int workingAreaHeight = Screen.GetWorkingArea(this).Height;
            if (Height > workingAreaHeight)
            {
                // Keeps 98% of the working area, e.g. 1000 pixels high gives a form 980 pixels
                // high.
                Height = Convert.ToInt32(workingAreaHeight * 0.98);
            }

            _RoadModuleManager = roadModuleManager;
            _ViewManager = _RoadModuleManager.ViewManager;
            _FilterID = filterID;
            _FilterName = filterName;
            _CompareCurveFitValue = curveFitValue;
            // Without Road write permission the Save button is disabled from the start.
            _SegmentSave_Button.Enabled = GetWritePermissions(false);

            // Loading runs on Load, not in the constructor, so any error dialog has a created form
            // as its owner.
            Load += (o, e) => PopulateForm();
        }

        private void PopulateForm()
        {
            this.Text = "Cleanup Ratings Form";

            using (new ProgressHelper("Loading Rating Data...", this))
            { 
                // Also run by the Refresh button, which reloads only the segment list.
                LoadSegmentInfo(); 
            }
        }

        /// <summary>
        /// Copies the database history into the grid's column layout, turning each treatment code
        /// into its description and adding the current segment ID to every row.
        /// </summary>
        private DataTable PopulateSurfaceHistoryDataTable(DataTable history)
        {
            var treatment = string.Empty;

            DataTable returnTable = new DataTable();
            returnTable.Columns.Add("HistID", typeof(int));
            returnTable.Columns.Add("RatingDate", typeof(DateTime));
            returnTable.Columns.Add("SurfaceType", typeof(short));
            returnTable.Columns.Add("Treatment", typeof(string));
            returnTable.Columns.Add("Rating", typeof(int));
            returnTable.Columns.Add("UseInCurve", typeof(bool));
            returnTable.Columns.Add("SegmentID", typeof(int));

            int treatCode = 0;

            foreach (DataRow dataRow in history.AsEnumerable())
            {
                // Parsing the text form of the column means any value that is not an integer
                // throws here.
                treatCode = int.Parse(dataRow["Treatment"].ToString());

                // Code 0 means no treatment and becomes an empty description; other codes are
                // looked up once and kept in _TreatmentDescriptionList for later rows and
                // segments.
                if(treatCode == 0)
                    treatment = string.Empty;
                else if(_TreatmentDescriptionList.ContainsKey(treatCode))
                    treatment = _TreatmentDescriptionList[treatCode];
                else
                {
                    using (DataTable descriptionTable = DAL.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.ROAD_GetTreatments", "@TreatmentID", treatCode))
                    {
                        // Expects the procedure to return at least one row for the code.
                        treatment = descriptionTable.Rows[0]["Description"].ToSafeString();
                        _TreatmentDescriptionList.Add(treatCode, treatment);
                    }
                }

                // Column order must match the columns added above: HistID, RatingDate,
                // SurfaceType, Treatment, Rating, UseInCurve, SegmentID.
                returnTable.Rows.Add(dataRow["ID"], dataRow["RSMDate"], dataRow["SurfaceSubType"], treatment, dataRow["Rating"], dataRow["IncludeInCurve"], _SegmentID);
            }

            return returnTable;
        }
        #endregion

        #region Region: draw curve & count characters for XAXis

        private void DrawCurve()
        {
            // With no rating marked Use there is nothing to fit. The chart is cleared, the BRATETOR
            // fields are blanked and the current rating shows 0.
            if (_SegmentHistory.AsEnumerable().Any(row => row.Field<bool>("UseInCurve").Equals(true)))
            {
                // BuildCurve gets only the rows left after the subtype trimming and the
                // future-date removal, and returns the numbered sections that DrawCurve_History
                // plots.
                _curveSections = BRATETOR.BuildCurve(_ViewManager, _SegmentHistory, _SubTypeID, false);
                DrawCurve_History(_curveSections);
            }
            else
            {
                _DetCurveChart.ChartGroups.Group0.ChartData.SeriesList.Clear();
                _DetCurveChart.Refresh();
                _textYearNow.Text = DateTime.Today.Year.ToString();
                _textcDPYear.Text = string.Empty;
                _textBRATETOR.Text = string.Empty;
                _textCurrRating.Text = "0";
                _textConfidence.Text = string.Empty;
            }

        }

        private void DrawCurve_History(Dictionary<int, CurveDisplayData> sections)
        {
            // The curve comes from the segment's surface subtype, so segments with the same
            // subtype share a curve definition.
            short curveId = (short)SurfaceSubtype.LoadFromID(_SubTypeID).CurveID;
            _Curve = new OM.Curve(curveId);

            // CurveModel and SuggestedModel are numbers; Enum.Parse accepts their text and maps
            // them by numeric value.
            _Model = (Curve.NLCurve.Model)Enum.Parse(typeof(Curve.NLCurve.Model), _Curve.CurveModel.ToString());
            _SGModel = (Curve.NLCurve.Model)Enum.Parse(typeof(Curve.NLCurve.Model), _Curve.SuggestedModel.ToString());

            int currYear = DateTime.Now.Year;

            // The loops below read every key from the smallest to the largest, so the section keys
            // must be contiguous.
            int firstSeg = sections.Keys.Min();
            int lastSeg = sections.Keys.Max();

            // Rating points of all sections are joined into one series, in key order.
            double[] xVals = sections[firstSeg].Xyears;
            double[] yVals = sections[firstSeg].Ypoints;

            for (int i = firstSeg + 1; i <= lastSeg; i++)
            {
                xVals = xVals.Concat(sections[i].Xyears).ToArray();
                yVals = yVals.Concat(sections[i].Ypoints).ToArray();
            }

            ChartDataSeries xCoords = new ChartDataSeries();
            xCoords.X.CopyDataIn(xVals);
            xCoords.Y.CopyDataIn(yVals);

            // The default-curve points are joined across sections in the same way, so the default
            // curve is drawn as one dashed line.
            double[] def_xVals = sections[firstSeg].DefaultYears;
            double[] def_yVals = sections[firstSeg].DefaultRatings;

            for (int i = firstSeg + 1; i <= lastSeg; i++)
            {
                def_xVals = def_xVals.Concat(sections[i].DefaultYears).ToArray();
                def_yVals = def_yVals.Concat(sections[i].DefaultRatings).ToArray();
            }

            ChartDataSeries defCurve = new ChartDataSeries();
            defCurve.X.CopyDataIn(def_xVals);
            defCurve.Y.CopyDataIn(def_yVals);

            double[] est_xVals = null;
            double[] est_yVals = null;
            ChartDataSeries[] estCurveSeries = new ChartDataSeries[sections.Count];
            int i2 = 0;

            // Unlike the rating points, the estimated curve gets one series per section, so each
            // section can carry its own legend label.
            for (int i = firstSeg; i <= lastSeg; i++)
            {
                est_xVals = sections[i].DefaultYears;
                est_yVals = sections[i].EstimatedRatings;
                estCurveSeries[i2] = new ChartDataSeries();
                estCurveSeries[i2].X.CopyDataIn(est_xVals);
                estCurveSeries[i2].Y.CopyDataIn(est_yVals);
                i2++;
            }

            double[] tail_xVals = null;
            double[] tail_yVals = null;
            ChartDataSeries[] tailCurveSeries = new ChartDataSeries[sections.Count];
            i2 = 0;

            for (int i = firstSeg; i <= lastSeg; i++)
            {
                tail_xVals = sections[i].TailYears;
                tail_yVals = sections[i].TailRatings;
                tailCurveSeries[i2] = new ChartDataSeries();
                tailCurveSeries[i2].X.CopyDataIn(tail_xVals);
                tailCurveSeries[i2].Y.CopyDataIn(tail_yVals);
                i2++;
            }

            _DetCurveChart.Header.Style.Font = new Font("Segoe UI", 12F, FontStyle.Underline);
            _DetCurveChart.Header.Style.HorizontalAlignment = AlignHorzEnum.Center;
            // When CurveModel is 0 the header names the suggested model; otherwise it names the
            // curve's own model.
            _DetCurveChart.Header.Text = "Deterioration Curve for " + _RoadName + ", Segment: " + _BMP.ToString() + "-" + _EMP.ToString()
                + "\n Surface Subtype: " + _SubTypeDescription + ", Curve Type: " + _Curve.Description
                + "\n Curve Model: " + (_Curve.CurveModel == (short)0 ? _SGModel.GetEnumDescription() : _Model.GetEnumDescription());
            _DetCurveChart.Header.Compass = CompassEnum.North;
            _DetCurveChart.Header.Location = new Point(-1, -1);
            _DetCurveChart.Header.Visible = true;
            _DetCurveChart.Legend.Text = "Legend";
            _DetCurveChart.Legend.Compass = CompassEnum.South;
            _DetCurveChart.Legend.Location = new Point(-1, -1);
            _DetCurveChart.Legend.Visible = true;
            // X runs from one year before the first default-curve year to one after the last,
            // capped at 15 years past now; e.g. defaults 2005–2040 in 2024 give 2004 to min(2041,
            // 2039) = 2039.
            _DetCurveChart.ChartArea.AxisX.SetMinMax(Math.Truncate(defCurve.X[0].ToValueOrDefault<double>() - 1), Math.Truncate(Math.Min(defCurve.X[defCurve.X.Length - 1].ToValueOrDefault<double>() + 1, currYear + 15.0D)));
            _DetCurveChart.ChartArea.AxisX.Text = "Year";
            // Y runs from one below the lowest rating in the curve's BRATETOR map up to the
            // highest, so points at the lowest rating are not drawn on the axis edge.
            _DetCurveChart.ChartArea.AxisY.SetMinMax(
                (int)_Curve.BRATETORRatingMap.Select(pair => pair.Rating).Min() - 1,
                (int)_Curve.BRATETORRatingMap.Select(pair => pair.Rating).Max());
            _DetCurveChart.ChartArea.AxisY.Text = "Rating";

            _DetCurveChart.ChartGroups[0].ChartType = Chart2DTypeEnum.XYPlot;
            _DetCurveChart.ChartGroups[0].ChartData.SeriesList.Clear();
            xCoords.Label = "Rating Points";
            xCoords.SymbolStyle.Shape = SymbolShapeEnum.Dot;
            // Transparent fill with a red outline draws each rating as a hollow red dot, and no
            // line joins the points.
            xCoords.SymbolStyle.Color = Color.Transparent;
            xCoords.SymbolStyle.OutlineColor = Color.Red;
            xCoords.LineStyle.Pattern = LinePatternEnum.None;
            _DetCurveChart.ChartGroups.Group0.ChartData.SeriesList.Add(xCoords);

            defCurve.Label = "Default Curve";
            defCurve.SymbolStyle.Shape = SymbolShapeEnum.None;
            defCurve.LineStyle.Pattern = LinePatternEnum.Dash;
            defCurve.LineStyle.Thickness = 2;
            defCurve.LineStyle.Color = Color.Black;
            _DetCurveChart.ChartGroups.Group0.ChartData.SeriesList.Add(defCurve);

            for (int i = 0; i <= estCurveSeries.GetUpperBound(0); i++)
            {
                // Array slot i is labelled from key i + 1, which lines up with the series built
                // above only when the section keys start at 1.
                SurfaceCondition scLabel = sections[i + 1].RatingStuff;
                estCurveSeries[i].Label = scLabel.Label;
                estCurveSeries[i].SymbolStyle.Shape = SymbolShapeEnum.None;
                estCurveSeries[i].LineStyle.Pattern = LinePatternEnum.Solid;
                estCurveSeries[i].LineStyle.Thickness = 2;
                _DetCurveChart.ChartGroups.Group0.ChartData.SeriesList.Add(estCurveSeries[i]);
            }

            // The last section supplies the figures for the CDP line and for the text boxes below.
            SurfaceCondition sc = sections[lastSeg].RatingStuff;
            ChartDataSeries cdpCurveSeries = new ChartDataSeries();
            cdpCurveSeries.Label = "CDP Year";
            cdpCurveSeries.SymbolStyle.Shape = SymbolShapeEnum.None;
            cdpCurveSeries.LineStyle.Color = Color.Red;
            cdpCurveSeries.LineStyle.Pattern = C1.Win.C1Chart.LinePatternEnum.Dash;
            cdpCurveSeries.LineStyle.Thickness = 2;
            // A vertical line at the year BRATETOR reaches zero, e.g. 2024 plus 6 years of
            // remaining life gives a line at 2030 spanning the full rating range.
            double cdpYear = currYear + sc.RemainingServiceLife;

            double[] cdp_xVals = { cdpYear, cdpYear };
            double[] cdp_yVals = { _Curve.BRATETORRatingMap.Select(pair => pair.Rating).Min(), _Curve.BRATETORRatingMap.Select(pair => pair.Rating).Max() };
            cdpCurveSeries.X.CopyDataIn(cdp_xVals);
            cdpCurveSeries.Y.CopyDataIn(cdp_yVals);
            _DetCurveChart.ChartGroups.Group0.ChartData.SeriesList.Add(cdpCurveSeries);

            ChartDataSeries cdpLine = new ChartDataSeries();
            cdpLine.Label = "CDP Rating";
            cdpLine.SymbolStyle.Shape = SymbolShapeEnum.None;
            cdpLine.LineStyle.Color = Color.Red;
            cdpLine.LineStyle.Pattern = C1.Win.C1Chart.LinePatternEnum.Dash;
            cdpLine.LineStyle.Thickness = 2;

            //	The critical distress point, used to determine BRATETOR is a little above the lowest 
            //	rating for surface types with 2 ratings like gravel and extra soft (which typically 
            //	use ratings 10 and 11, for example (a 1-5 PASER scale, or 75 and 85, a 1-9 scale).
            short threshold = 1;
            if (_Curve.RatingScale == Convert.ToInt16(5))
            {
                threshold++;
            }

            // E.g. a critical distress point of 4 on a 5-point scale gives 4 - 2 = 2, while on any
            // other scale it would give 3.
            double cdpRating = (_Curve.CriticalDistressPoint - threshold);

            // Uses the axis limits set above, so it must run after SetMinMax; the line stops one
            // year inside each end.
            double[] cdp_xxVals = { _DetCurveChart.ChartArea.AxisX.Min + 1, _DetCurveChart.ChartArea.AxisX.Max - 1 };
            double[] cdp_yyVals = { cdpRating, cdpRating };
            cdpLine.X.CopyDataIn(cdp_xxVals);
            cdpLine.Y.CopyDataIn(cdp_yyVals);
            _DetCurveChart.ChartGroups.Group0.ChartData.SeriesList.Add(cdpLine);

            this._DetCurveChart.Refresh();
            // These values are what UpdateSegmentInfo copies into the segment grid.
            this._BRATETOR = sc.RemainingServiceLife;
            this._Rating = sc.CurrRating;
            this._CurveFit = sc.CurveFit;

            _textYearNow.Text = currYear.ToString();
            // Same year as the vertical CDP line drawn above.
            _textcDPYear.Text = (currYear + sc.RemainingServiceLife).ToString();
            _textBRATETOR.Text = sc.RemainingServiceLife.ToString();
            _textCurrRating.Text = sc.CurrRating.ToString();
            _textConfidence.Text = string.Format("{0} / {1}", sc.Confidence, sc.CurveFit);
        }
        #endregion

        #region load data and form methods
        /// <summary>
        /// Shared by Form_Shown, with no row, and by the selection handler, with the chosen row.
        /// Load, show and draw run in this order because showing removes future-dated rows before
        /// the curve is fitted.
        /// </summary>
        private void GetSegmentHistoryFromSelection(DataGridViewRow row = null)
        {
            if(_FormLoading)
                return;

            try
            {
                // With no row given the grid's first selected row is used; if none is selected the
                // indexer throws and the error is shown.
                if (row is null)
                    row = _SegmentInfoGrid.SelectedRows[0];

                LoadSegmentHistoryFromDB(row);
                ShowSegmentHistory();
                DrawCurve();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }
        /// <summary>
        /// Reads the chosen segment's fields and ratings above 0, newest first, then keeps only the
        /// newest run of rows with the segment's current subtype.
        /// </summary>
        private void LoadSegmentHistoryFromDB(DataGridViewRow segRow)
        {
            //don't retrieve again if the same segment is selected
            if (_SegmentID == (int)segRow.Cells["ID"].Value)
                return;

            // _SegmentID doubles as a cache key: Undo and re-selection of the same row reuse the
            // table already held.
            _SegmentID = (int)segRow.Cells["ID"].Value;
            _SubTypeID = (short)segRow.Cells["SurfaceSubType"].Value;
            _BMP = (decimal)segRow.Cells["Bmp"].Value;
            _EMP = (decimal)segRow.Cells["Emp"].Value;
            _RoadName = (string)segRow.Cells["FullName"].Value;
            _SubTypeDescription = (string)segRow.Cells["SubtypeName"].Value;

            string strQuery =
            @"SELECT SegmentID, ID, RSMDate, SurfaceSubType, Rating, Treatment, IncludeInCurve
	                     FROM ROAD_History hist WHERE (SegmentID=@SegmentID AND Rating>0) ORDER BY RSMDate DESC";

            using (DataTable historyDataTable = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, strQuery, 500,
                    "@SegmentID", _SegmentID))
            {
                // The database table is disposed once the grid's copy is built.
                _SegmentHistory = PopulateSurfaceHistoryDataTable(historyDataTable);
                // HistID becomes the key, so it must be unique within the segment's history.
                _SegmentHistory.PrimaryKey = new DataColumn[] { _SegmentHistory.Columns["HistID"] };
                _SegmentHistory.AcceptChanges();
            }

            //remove surface subtype rows not matching selection, these rows are stored so curve is calculated correctly
            foreach (var row in _SegmentHistory.AsEnumerable().TakeWhile(row => row.Field<short>("SurfaceType") != _SubTypeID))
                row.Delete();

            // The first pass deleted the newest rows up to the first one with the current subtype;
            // e.g. subtypes B, A, A, B, A (newest first) with current A leave A, A, B, A.
            _SegmentHistory.AcceptChanges();

            //remove rows manipulated to calculate correct curve for the selected surface subtype
            foreach (var row in _SegmentHistory.AsEnumerable().SkipWhile(row => row.Field<short>("SurfaceType") == _SubTypeID))
                row.Delete();

            // The second pass kept the leading run of the current subtype and deleted everything
            // from the first other subtype on, so A, A, B, A becomes A, A; older rows of the same
            // subtype past a change are dropped too.
            _SegmentHistory.AcceptChanges();

            //make a copy of the original history so changes can be undone
            _SegmentHistory_Copy = _SegmentHistory.Copy();
        }

        /// <summary>
        /// Restores the snapshot, then redraws and updates the segment row. If no row is marked
        /// Use, DrawCurve leaves _BRATETOR, _Rating and _CurveFit as they were, and those values
        /// are what the row receives.
        /// </summary>
        private void Undo_History()
        {
            _SegmentHistory = _SegmentHistory_Copy.Copy();
            ShowSegmentHistory();
            DrawCurve();
            UpdateSegmentInfo();
        }

        /// <summary>
        /// Binds the segment table, hides every column and then shows, orders and labels only the
        /// eight listed ones.
        /// </summary>
        private void ShowSegmentInfo()
        {
            _SegmentInfoGrid.Visible = true;

            try
            {
                _SegmentInfoGrid.DataSource = _SegmentInfo;

                foreach (DataGridViewColumn col in _SegmentInfoGrid.Columns)
                    col.Visible = false;

                _SegmentInfoGrid.Columns["PRNo"].Visible = true;
                _SegmentInfoGrid.Columns["FullName"].Visible = true;
                _SegmentInfoGrid.Columns["SubtypeName"].Visible = true;
                _SegmentInfoGrid.Columns["BMP"].Visible = true;
                _SegmentInfoGrid.Columns["EMP"].Visible = true;
                _SegmentInfoGrid.Columns["BRATETOR"].Visible = true;
                _SegmentInfoGrid.Columns["CurrRating"].Visible = true;
                _SegmentInfoGrid.Columns["CurveFit"].Visible = true;

                _SegmentInfoGrid.Columns["PRNo"].DisplayIndex = 0;
                _SegmentInfoGrid.Columns["PRNo"].HeaderText = "PR Number";
                _SegmentInfoGrid.Columns["PRNo"].Width = 50;
                _SegmentInfoGrid.Columns["FullName"].DisplayIndex = 1;
                _SegmentInfoGrid.Columns["FullName"].HeaderText = "Road Name";
                _SegmentInfoGrid.Columns["FullName"].Width = 100;
                _SegmentInfoGrid.Columns["BMP"].DisplayIndex = 2;
                _SegmentInfoGrid.Columns["BMP"].Width = 40;
                _SegmentInfoGrid.Columns["EMP"].DisplayIndex = 3;
                _SegmentInfoGrid.Columns["EMP"].Width = 40;
                _SegmentInfoGrid.Columns["BRATETOR"].DisplayIndex = 4;
                _SegmentInfoGrid.Columns["BRATETOR"].Width = 40;
                _SegmentInfoGrid.Columns["CurrRating"].DisplayIndex = 5;
                _SegmentInfoGrid.Columns["CurrRating"].Width = 40;
                _SegmentInfoGrid.Columns["CurrRating"].HeaderText = "Curr Rtg";
                _SegmentInfoGrid.Columns["CurveFit"].DisplayIndex = 6;
                _SegmentInfoGrid.Columns["CurveFit"].Width = 40;
                _SegmentInfoGrid.Columns["CurveFit"].HeaderText = "Curve Fit";
                _SegmentInfoGrid.Columns["SubtypeName"].DisplayIndex = 7;
                _SegmentInfoGrid.Columns["SubtypeName"].HeaderText = "Surface Subtype";
                _SegmentInfoGrid.Columns["SubtypeName"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Fetches the segments whose stored curve fit is below the given value, whose current
        /// rating is above 0 and that have a default alias.
        /// </summary>
        private void LoadSegmentInfo()
        {

            try
            {
                // The #Filter temp table lives only in this connection's session, so it is created
                // and queried on the same open connection.
                using (var conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                {
                    conn.Open();

                    string filter = string.Empty;

                    //insert the selected records into the #Filter temp table using the FilterBuilder
                    if (this._FilterID > 0)
                    {
                        _RoadModuleManager.FilterBuilder.CreateFilterTempTable(conn, this._FilterID);
                        // An inner join against #Filter keeps only the filter's segments; with
                        // filter ID 0 or below every segment is considered.
                        filter += "  INNER JOIN #Filter f ON s.ID=f.ID ";
                    }

                    string strQueryString = @"SELECT s.ID, s.SurfaceSubType, sub.Description as SubtypeName, s.PRNo, alias.FullName, s.Bmp, s.Emp, 
                                 s.BRATETOR, s.BRATETORYear, s.CurveFit, s.CurrRating
                              FROM dbo.ROAD_Segment s " + filter + @" 
                                 INNER JOIN dbo.ROAD_Alias alias ON s.ID = alias.SegmentID
                                 INNER JOIN dbo.ROAD_zlk_SurfaceSubType sub ON s.SurfaceSubType=sub.Code
                              WHERE alias.IsDefault = 1 AND s.CurveFit < @CompareCurveFit AND s.CurrRating>0 ";

                    _SegmentInfo = DAL.Inline.GetDataTable(
                    conn,
                    strQueryString,
                    "@CompareCurveFit", _CompareCurveFitValue);
                    conn.Close();
                }

                if (_SegmentInfo.Rows.Count < 1)
                {
                    MessageBox.Show(this, "No segments that match criteria. Form not loaded.",
                             @"No Segments Found", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // With no rows the form closes, but ShowSegmentInfo below still runs and binds
                    // the empty table.
                    Close();
                }
                else
                {
                    _RowCountLabel.Text = _SegmentInfo.Rows.Count.ToString() + @" Segments Found";
                }

                ShowSegmentInfo();
            }
            catch (Exception e)
            {
                e.DisplayException(this);
            }
        }

        /// <summary>
        /// Writes the last fitted values into the in-memory segment row so the grid shows them
        /// before any save. Single throws unless exactly one row has this ID.
        /// </summary>
        private void UpdateSegmentInfo()
        {
            DataRow row = _SegmentInfo.Select("ID = " + _SegmentID.ToString()).Single();
            row["BRATETOR"] = _BRATETOR;
            row["CurrRating"] = _Rating;
            row["CurveFit"] = _CurveFit;
        }

        /// <summary>
        /// Writes the Use choices for the segment, refreshes its BRATETOR, and makes the saved state the
        /// new Undo baseline. On error the baseline and dirty flag stay as they were.
        /// </summary>
        private void SaveHistoryChange()
        {
            try
            {
                // The table is renamed and put in a DataSet named History so GetXml produces
                // History as the root with one Includes element per rating row.
                DataSet dataset = new DataSet("History");
                _SegmentHistory.TableName = "Includes";
                // ShowSegmentHistory hides HistID, which leaves it out of the XML; it is made an
                // element here so each row carries its key to the procedure.
                _SegmentHistory.Columns["HistID"].ColumnMapping = MappingType.Element;
                // A DataTable can belong to only one DataSet, so a table left in an earlier set,
                // for example after a failed save, is taken out first.
                if (_SegmentHistory.DataSet != null)
                    _SegmentHistory.DataSet.Tables.Remove(_SegmentHistory);
                dataset.Tables.Add(_SegmentHistory);
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(_SegmentHistory.DataSet.GetXml());
                string XmlString = xmlDocument.OuterXml;

                // Every column of every remaining row is sent, with a 600-second timeout.
                DAL.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.ROAD_HistorySetInclude", 600, 
                                          "@includes", XmlString);

                // Restores the table to standalone and hides HistID again so the grid keeps it out
                // of view.
                dataset.Tables.Remove(_SegmentHistory);
                _SegmentHistory.Columns["HistID"].ColumnMapping = MappingType.Hidden;

                // A segment with at least one included rating gets its BRATETOR rebuilt. Otherwise the
                // cleanup procedure is run instead.
                if (_SegmentHistory.AsEnumerable().Any(row => row.Field<bool>("UseInCurve").Equals(true)))
                    BRATETOR.RebuildBRATETOR_Segment(_ViewManager, _SegmentID);
                else DAL.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.ROAD_BRATETOR_Rating_UpdateCleanup", 600);

                // The saved state becomes the new Undo baseline and the edit flag is cleared.
                _SegmentHistory_Copy = _SegmentHistory.Copy();
                _HistoryGridDirty = false;
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
                return;
            }
        }

        /// <summary>
        /// Removes ratings dated tomorrow or later, then binds the rest with only Use editable and
        /// sorting turned off, so the rows stay newest first.
        /// </summary>
        private void ShowSegmentHistory()
        {
            DateTime tomorrow = DateTime.Today.AddDays(1);

            // RatingDate is parsed back from its text form before being compared with tomorrow's
            // date.
            _SegmentHistory.AsEnumerable()
                .Where(x => DateTime.Compare(DateTime.Parse(x["RatingDate"].ToSafeString()), tomorrow) >=0)
                .ToList()
                .ForEach(row => row.Delete());

            // Accepting removes the deleted rows for good, so they never reach the curve, the save
            // XML or the Undo snapshot.
            _SegmentHistory.AcceptChanges();

            _SegmentHistoryGrid.Visible = true;
            _SegmentHistory.Columns["HistID"].ColumnMapping = MappingType.Hidden;
 
            _SegmentHistoryGrid.DataSource = _SegmentHistory;

            foreach (DataGridViewColumn col in _SegmentHistoryGrid.Columns)
            {
                col.Visible = false;
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            _SegmentHistoryGrid.Columns["RatingDate"].Visible = true;
            _SegmentHistoryGrid.Columns["RatingDate"].ReadOnly = true;
            _SegmentHistoryGrid.Columns["Treatment"].Visible = true;
            _SegmentHistoryGrid.Columns["Treatment"].ReadOnly = true;
            _SegmentHistoryGrid.Columns["Rating"].Visible = true;
            _SegmentHistoryGrid.Columns["Rating"].ReadOnly = true;
            _SegmentHistoryGrid.Columns["UseInCurve"].Visible = true;

            _SegmentHistoryGrid.Columns["RatingDate"].HeaderText = "Date";
            _SegmentHistoryGrid.Columns["Treatment"].HeaderText = "Treatment";
            _SegmentHistoryGrid.Columns["Rating"].HeaderText = "Rating";
            _SegmentHistoryGrid.Columns["UseInCurve"].HeaderText = " Use ";
            _SegmentHistoryGrid.Columns["UseInCurve"].DisplayIndex = 0;
            _SegmentHistoryGrid.Columns["RatingDate"].DisplayIndex = 1;
            _SegmentHistoryGrid.Columns["Rating"].DisplayIndex = 2;
            _SegmentHistoryGrid.Columns["Treatment"].DisplayIndex = 3;

            _SegmentHistoryGrid.Columns["UseInCurve"].AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            _SegmentHistoryGrid.Columns["Rating"].AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            _SegmentHistoryGrid.Columns["Rating"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            _SegmentHistoryGrid.Columns["RatingDate"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            _SegmentHistoryGrid.Columns["Treatment"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            _SegmentSave_Button.Visible = true;
            _SegmentUnDo_Button.Visible = true;
            _PrintChart_Button.Visible = true;
        }

        /// <summary>
        /// Only the Write level for the Road module passes; with showMessage the user is also told
        /// why.
        /// </summary>
        private bool GetWritePermissions(bool showMessage = false)
        {
            if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.Road] != ModulePermissions.Write)
            {
                if (showMessage)
                    MessageBox.Show("You do not have write permissions for the Road Layer", "Permission Denied.",
                   MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                
                return false;
            }

            return true;
        }
        #endregion

        #region Event Region: Form clean-up and printing
        private void _CancelButton_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Clears the loading flag first so the load of the first selected segment is not skipped.
        /// </summary>
        private void Form_Shown(object sender, EventArgs e)
        {
            try
            {
                _FormLoading = false;
                GetSegmentHistoryFromSelection();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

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

        private void _SegmentSave_Button_Click(object sender, EventArgs e)
        {
            SaveHistoryChange();
        }

        private void _PrintChart_Button_Click(object sender, EventArgs e)
        {
            try
            {
                this._DetCurveChart.PrintChart();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Reacts only when the clicked cell is in the Use column, checked through the grid's
        /// current cell.
        /// </summary>
        private void _SegmentHistoryGrid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                DataGridView pSender = sender as DataGridView;

                if (pSender.CurrentCell.OwningColumn.Name == "UseInCurve")
                {
                    // A check box click does not push its value into the row by itself; committing
                    // here lets the redraw see the new value.
                    pSender.CommitEdit(DataGridViewDataErrorContexts.Commit);

                    // Row states are reset after each edit; _HistoryGridDirty records the unsaved
                    // change instead.
                    _SegmentHistory.AcceptChanges();
                    DrawCurve();
                    UpdateSegmentInfo();
                    _HistoryGridDirty = true;
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Ignored while loading. When a different segment is chosen with unsaved edits, the user
        /// may save them before the new history replaces the old.
        /// </summary>
        private void _SegmentInfoGrid_SelectionChanged(object sender, EventArgs e)
        {
            if(_FormLoading) return;
            try
            {
                DataGridView pSender = sender as DataGridView;
                if (pSender.SelectedRows.Count > 0)
                {
                    DataGridViewRow selectedRow = pSender.SelectedRows[0];

                    if (((int)selectedRow.Cells["ID"].Value != _SegmentID) && this._HistoryGridDirty)
                    {
                        const string message = "Changes to history have not been saved. Would you like to save the changes?";
                        // The write check runs only after a Yes, so a user without Road write
                        // permission sees the denial message and the edits are not saved.
                        if (MessageBox.Show(this, message, "Save Changes?",
                             MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes && GetWritePermissions(true))
                        {
                            SaveHistoryChange();
                        }
                    }

                    GetSegmentHistoryFromSelection(selectedRow);
                }
                // Cleared whatever the answer, since moving to a new segment reloads its history
                // from the database.
                this._HistoryGridDirty = false;
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }
        #endregion

        private void _CurveDisplayFormClosing_Event(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Clears the filter builder used to create the #Filter table.
                _RoadModuleManager.FilterBuilder.Clear();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Reloads only the segment list; the history grid and chart keep the current segment.
        /// </summary>
        private void _RefreshButton_Click(object sender, EventArgs e)
        {
            PopulateForm();
        }
    }
}
