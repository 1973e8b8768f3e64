/*
 * Draws a chart of a road segment's URCI inspection samples against time, with treatment dates as
 * vertical lines and shaded rating bands, and lets the user narrow the years shown by dragging two
 * pointers on a linear gauge. On load, SetYearRange derives a padded year window from the samples'
 * inspection years and pushes it into the gauge; PopulateChart then draws everything inside that
 * window. _MinYear and _MaxYear are the shared state: the drag handler rewrites one of them and
 * rebuilds the whole chart. SetYearRange must run before PopulateChart, because the filter and the
 * X axis read those fields.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.Road
{
    /// <summary>
    /// Dialog that keeps the segment, its samples and its history exactly as the caller passed them
    /// in.
    /// </summary>
    public class URCIChartForm : RSLDCBaseForm
    {
        #region — Private Members —

        private ViewManager _ViewManager;
        private Segment _Segment;
        private BindingList<History> _HistoryList;
        private BindingList<URCISample> _URCISampleList;
        /// <summary>
        /// Both start at 0, which SetYearRange reads as "not set yet"; afterwards they hold the
        /// visible year window and pointer drags change them.
        /// </summary>
        private int _MinYear;
        private int _MaxYear;

        private C1.Win.C1Chart.C1Chart _URCIChart;
        private C1.Win.C1Gauge.C1Gauge _GaugeYear;
        private C1.Win.C1Gauge.C1LinearGauge _LinearGauge;
        private TableLayoutPanel _RooTableLayoutPanel;
        private System.ComponentModel.IContainer components;

        #endregion

        #region — Constructors —

        /// <summary>
        /// Only stores references; nothing is read until the Load handler, so the lists must be
        /// filled before the form is shown.
        /// </summary>
        public URCIChartForm(ViewManager viewManager, Segment segment, BindingList<URCISample> urciSampleList, BindingList<History> historyList)
        {
            InitializeComponent();
            _ViewManager = viewManager;
            _Segment = segment;
            _HistoryList = historyList;
            _URCISampleList = urciSampleList;
        }

        #endregion

        #region — Event Handlers —

        private void _CancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void _SaveButton_Click(object sender, EventArgs e)
        {

        }

        private void URCIChartForm_Load(object sender, EventArgs e)
        {
            // Runs first because the chart header, the axes and PopulateChart all depend on the
            // year window it sets.
            SetYearRange();

            _URCIChart.ToolTip.Enabled = true;
            _URCIChart.ToolTip.PlotElement = C1.Win.C1Chart.PlotElementEnum.Points;

            _URCIChart.Header.Text = "URCI Samples for " + _Segment.PR.Name + " - From " + _Segment.FromDescription + " To " + _Segment.ToDescription;
            _URCIChart.Header.Compass = C1.Win.C1Chart.CompassEnum.North;
            _URCIChart.Header.Visible = true;

            _URCIChart.Legend.Visible = true;

            _URCIChart.ChartArea.AxisX.Text = "Year";

            // Fixed at 0 to 100 so the rating bands, drawn from 100 down to 10, and the treatment
            // lines (1 to 99) fit the axis.
            _URCIChart.ChartArea.AxisY.SetMinMax(0, 100);
            _URCIChart.ChartArea.AxisY.Text = "URCI Rating";

            _URCIChart.ChartArea.AxisY2.SetMinMax(0, 100);
            _URCIChart.ChartArea.AxisY2.Text = "URCI Rating";

            // Group 0 holds the sample points and treatment lines as XY series; group 1 holds the
            // rating bands as area series.
            _URCIChart.ChartGroups[0].ChartType = C1.Win.C1Chart.Chart2DTypeEnum.XYPlot;
            _URCIChart.ChartGroups[1].ChartType = C1.Win.C1Chart.Chart2DTypeEnum.Area;

            PopulateChart();

        }

        #endregion

        #region — Private Methods —

        /// <summary>
        /// Puts one series of in-window samples and one two-point vertical series per in-window
        /// treatment into group 0, and seven band series, each with a rating label, into group 1.
        /// </summary>
        private void PopulateChart()
        {
            // Both groups are rebuilt on every call, and every pointer drag calls this, so old
            // series and labels must go first.
            _URCIChart.ChartGroups.Group0.ChartData.SeriesList.Clear();
            _URCIChart.ChartGroups.Group1.ChartData.SeriesList.Clear();
            _URCIChart.ChartLabels.LabelsCollection.Clear();

            //Create an array list of x/y values to plot on URCI line chart
            double[] urciYears = new double[_URCISampleList.Count];
            // Sized for every sample, then trimmed after the year filter to the number actually
            // kept.
            int[] urciValues = new int[_URCISampleList.Count];
            int urciCount = 0;

            foreach (URCISample urciSample in _URCISampleList)
            {
                int inspYear = urciSample.InspectionDate.Year;
                // Inclusive on both ends, so samples from _MinYear and _MaxYear are both plotted.
                if (inspYear >= _MinYear && inspYear <= _MaxYear)
                {
                    DateTime startOfYear = new DateTime(inspYear, 1, 1);
                    double totalDays = (urciSample.InspectionDate - startOfYear).TotalDays;
                    // Turns the date into a fractional year; for example, 2 July 2012 is 183 days
                    // after 1 January, 183 / 365 ≈ 0.501, giving x ≈ 2012.50.
                    double yearDecimal = totalDays / 365;
                    double plotValue = inspYear + yearDecimal;

                    urciYears[urciCount] = plotValue;
                    urciValues[urciCount] = urciSample.URCI;
                    urciCount++;
                }
            }

            // Drops the unused tail so no stray (0, 0) points are plotted; if no sample matched,
            // both arrays become empty.
            Array.Resize(ref urciYears, urciCount);
            Array.Resize(ref urciValues, urciCount);

            // The axis runs to _MaxYear + 1 so points dated late in the last year, such as 2014.9,
            // still fall inside it.
            _URCIChart.ChartArea.AxisX.SetMinMax(_MinYear, _MaxYear + 1);

            C1.Win.C1Chart.ChartDataSeries urciSeries = new C1.Win.C1Chart.ChartDataSeries();
            urciSeries.X.CopyDataIn(urciYears);
            urciSeries.Y.CopyDataIn(urciValues);

            //Create vertical lines for samples with treatments
            int lineCount = 0;
            foreach (History h in _HistoryList)
            {
                // Only history entries with a positive treatment ID become lines.
                if (h.Treatment.ID > 0)
                {
                    int year = h.Date.Year;
                    if (year >= _MinYear && year <= _MaxYear)
                    {
                        DateTime startOfYear = new DateTime(year, 1, 1);
                        double totalDays = (h.Date - startOfYear).TotalDays;
                        double yearDecimal = totalDays / 365;
                        double xValue = year + yearDecimal;

                        double[] xValues = { xValue, xValue };
                        // With the Y axis at 0 to 100, this draws the line from 1 to 99, just
                        // inside the plot edges.
                        double[] yValues = { _URCIChart.ChartArea.AxisY.Min + 1, _URCIChart.ChartArea.AxisY.Max - 1 };

                        C1.Win.C1Chart.ChartDataSeries lineSeries = new C1.Win.C1Chart.ChartDataSeries();
                        lineSeries.X.CopyDataIn(xValues);
                        lineSeries.Y.CopyDataIn(yValues);

                        lineSeries.SymbolStyle.Shape = C1.Win.C1Chart.SymbolShapeEnum.None;
                        lineSeries.LineStyle.Pattern = C1.Win.C1Chart.LinePatternEnum.Solid;
                        lineSeries.LineStyle.Thickness = 4;
                        lineSeries.TooltipText = h.Date.ToShortDateString() + ": " + h.Treatment.Name;

                        lineSeries.LegendEntry = true;
                        // Each treatment line gets its own legend entry showing the date and the
                        // treatment name.
                        lineSeries.Label = h.Date.ToShortDateString() + ": " + h.Treatment.Name;

                        _URCIChart.ChartGroups.Group0.ChartData.SeriesList.Add(lineSeries);
                        lineCount++;
                    }
                }
            }

            urciSeries.Label = "URCI Samples";
            urciSeries.SymbolStyle.Shape = C1.Win.C1Chart.SymbolShapeEnum.Box;
            urciSeries.SymbolStyle.Color = Color.Red;
            urciSeries.SymbolStyle.Size = 10;
            urciSeries.SymbolStyle.OutlineColor = Color.Black;
            urciSeries.LineStyle.Pattern = C1.Win.C1Chart.LinePatternEnum.Solid;
            urciSeries.LineStyle.Thickness = 3;

            // Added after the treatment lines, so the sample series is the last series in group 0.
            _URCIChart.ChartGroups.Group0.ChartData.SeriesList.Add(urciSeries);


            // The three arrays pair up by index and must keep the same length and order; for
            // example, index 2 draws a band at 70 with "Good" placed at y 63.
            int[] threshHolds = { 100, 85, 70, 55, 40, 25, 10 };

            int[] textYValues = { 93, 78, 63, 48, 33, 18, 5 };
            string[] ratingValues = { "Excellent", "Very Good", "Good", "Fair", "Poor", "Very Poor", "Failed" };

            //Create an array list with the minimum and maximum year values
            double[] minMaxYears = { _URCIChart.ChartArea.AxisX.Min, _URCIChart.ChartArea.AxisX.Max };

            // Alternates the band fill colours, starting with WhiteSmoke for the 100 band.
            Boolean alternateColour = true;
            for (int i = 0; i < threshHolds.Length; i++)
            {
                double[] scores = { threshHolds[i], threshHolds[i] };

                C1.Win.C1Chart.ChartDataSeries threshHoldSeries = new C1.Win.C1Chart.ChartDataSeries();
                threshHoldSeries.X.CopyDataIn(minMaxYears);
                threshHoldSeries.Y.CopyDataIn(scores);

                if (alternateColour)
                {
                    threshHoldSeries.FillStyle.Color1 = Color.WhiteSmoke;
                    alternateColour = false;
                }
                else
                {
                    threshHoldSeries.FillStyle.Color1 = Color.AntiqueWhite;
                    alternateColour = true;
                }

                _URCIChart.ChartGroups.Group1.ChartData.SeriesList.Add(threshHoldSeries);

                threshHoldSeries.LegendEntry = false;

                C1.Win.C1Chart.Label yRatingLabel = _URCIChart.ChartLabels.LabelsCollection.AddNewLabel();

                // Attaches the label to point 0 of band series i in group 1, with Y overridden to
                // the text height. This works because group 1 was cleared first and band i is the
                // i-th series added.
                yRatingLabel.AttachMethod = C1.Win.C1Chart.AttachMethodEnum.DataIndexY;
                yRatingLabel.AttachMethodData.GroupIndex = 1;
                yRatingLabel.AttachMethodData.PointIndex = 0;
                yRatingLabel.AttachMethodData.SeriesIndex = i;
                yRatingLabel.AttachMethodData.Y = textYValues[i];
                yRatingLabel.Text = ratingValues[i];
                yRatingLabel.Compass = C1.Win.C1Chart.LabelCompassEnum.South;
                yRatingLabel.Visible = true;

            }

        }

        /// <summary>
        /// Finds the earliest and latest inspection years, then pads the window by one year before
        /// and two after; samples from 2008 to 2012 give 2007 to 2014. With no samples, both fields
        /// stay 0 and end up as -1 and 2. The method assumes both fields are still 0 when it
        /// starts.
        /// </summary>
        private void SetYearRange()
        {
            foreach (URCISample urciSample in _URCISampleList)
            {
                int inspectionYear = urciSample.InspectionDate.Year;

                if (_MinYear == 0 || _MinYear > inspectionYear)
                {
                    _MinYear = inspectionYear;
                }

                if (_MaxYear == 0 || _MaxYear < inspectionYear)
                {
                    _MaxYear = inspectionYear;
                }
            }

            _MinYear--;
            _MaxYear += 2;

            // Replaces the designer defaults of 2010 to 2014 with the padded window for the scale,
            // both named pointers and the red range.
            _LinearGauge.Minimum = _MinYear;
            _LinearGauge.Maximum = _MaxYear;
            _LinearGauge.MorePointers["min"].Value = _MinYear;
            _LinearGauge.MorePointers["max"].Value = _MaxYear;

            C1.Win.C1Gauge.C1GaugeRange multiDeco = (C1.Win.C1Gauge.C1GaugeRange)(_LinearGauge.Decorators["red"]);
            multiDeco.From = _MinYear;
            multiDeco.To = _MaxYear;

        }

        #endregion

        #region — Gauge Handlers —

        /// <summary>
        /// Keeps the max pointer at least one year above _MinYear, and the min pointer at least one
        /// year below _MaxYear, so the window never collapses. For example, dragging max to 2007
        /// while min is 2007 puts it at 2008. The handler then moves the red range and redraws the
        /// chart.
        /// </summary>
        private void _LinearGauge_PointerDragMove(object sender, C1.Win.C1Gauge.PointerDragEventArgs e)
        {
            e.Pointer.UpdateValue(e.NewValue, 1);

            if (e.Pointer.Name == "max")
            {
                if (e.Pointer.Value <= _MinYear)
                {
                    e.Pointer.Value = _MinYear + 1;
                }

                // The cast drops any fraction of the pointer value, so only whole years are
                // stored.
                _MaxYear = (int)e.Pointer.Value;
            }
            else
            {
                if (e.Pointer.Name == "min")
                {
                    if (e.Pointer.Value >= _MaxYear)
                    {
                        e.Pointer.Value = _MaxYear - 1;
                    }

                    _MinYear = (int)e.Pointer.Value;
                }
            }

            C1.Win.C1Gauge.C1GaugeRange multiDeco = (C1.Win.C1Gauge.C1GaugeRange)(_LinearGauge.Decorators["red"]);
            multiDeco.From = _MinYear;
            multiDeco.To = _MaxYear;

            PopulateChart();
        }


        #endregion

        #region — Component Designer Generated Code —

        /// <summary>
        /// Disposes the designer's component container, if one exists, before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The pointer names "max" and "min" and the range name "red" set here are the keys
        /// SetYearRange and the drag handler look up, so renaming any of them breaks those lookups.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(URCIChartForm));
            C1.Win.C1Gauge.C1GaugeLabels c1GaugeLabels2 = new C1.Win.C1Gauge.C1GaugeLabels();
            C1.Win.C1Gauge.C1GaugeMarks c1GaugeMarks12 = new C1.Win.C1Gauge.C1GaugeMarks();
            C1.Win.C1Gauge.C1GaugeRange c1GaugeRange2 = new C1.Win.C1Gauge.C1GaugeRange();
            C1.Win.C1Gauge.C1GaugeRange c1GaugeRange4 = new C1.Win.C1Gauge.C1GaugeRange();
            C1.Win.C1Gauge.C1GaugeRectangle c1GaugeRectangle1 = new C1.Win.C1Gauge.C1GaugeRectangle();
            C1.Win.C1Gauge.C1GaugeCaption c1GaugeCaption1 = new C1.Win.C1Gauge.C1GaugeCaption();
            C1.Win.C1Gauge.C1GaugePointer c1GaugePointer1 = new C1.Win.C1Gauge.C1GaugePointer();
            C1.Win.C1Gauge.C1GaugePointer c1GaugePointer2 = new C1.Win.C1Gauge.C1GaugePointer();
            this._RooTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._URCIChart = new C1.Win.C1Chart.C1Chart();
            this._GaugeYear = new C1.Win.C1Gauge.C1Gauge();
            this._LinearGauge = new C1.Win.C1Gauge.C1LinearGauge();
            this._RooTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._URCIChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._GaugeYear)).BeginInit();
            this.SuspendLayout();
            // 
            // _RooTableLayoutPanel
            // 
            this._RooTableLayoutPanel.ColumnCount = 1;
            this._RooTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._RooTableLayoutPanel.Controls.Add(this._URCIChart, 0, 0);
            this._RooTableLayoutPanel.Controls.Add(this._GaugeYear, 0, 1);
            this._RooTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._RooTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._RooTableLayoutPanel.Name = "_RooTableLayoutPanel";
            this._RooTableLayoutPanel.RowCount = 2;
            this._RooTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._RooTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this._RooTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._RooTableLayoutPanel.Size = new System.Drawing.Size(752, 692);
            this._RooTableLayoutPanel.TabIndex = 9;
            // 
            // _URCIChart
            // 
            this._URCIChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this._URCIChart.Location = new System.Drawing.Point(3, 3);
            this._URCIChart.Name = "_URCIChart";
            this._URCIChart.PropBag = resources.GetString("_URCIChart.PropBag");
            this._URCIChart.Size = new System.Drawing.Size(746, 536);
            this._URCIChart.TabIndex = 9;
            this._URCIChart.ToolTip.Enabled = true;
            this._URCIChart.ToolTip.PlotElement = C1.Win.C1Chart.PlotElementEnum.Points;
            // 
            // _GaugeYear
            // 
            this._GaugeYear.Dock = System.Windows.Forms.DockStyle.Fill;
            this._GaugeYear.Gauges.AddRange(new C1.Win.C1Gauge.C1GaugeBase[] {
            this._LinearGauge});
            this._GaugeYear.Location = new System.Drawing.Point(3, 545);
            this._GaugeYear.Name = "_GaugeYear";
            this._GaugeYear.Size = new System.Drawing.Size(746, 144);
            this._GaugeYear.TabIndex = 10;
            this._GaugeYear.ViewTag = 704216427325316859L;
            // 
            // _LinearGauge
            // 
            this._LinearGauge.AxisLength = 0.84D;
            this._LinearGauge.AxisStart = 0.08D;
            c1GaugeLabels2.Color = System.Drawing.Color.Black;
            c1GaugeLabels2.FontSize = 12D;
            c1GaugeLabels2.Interval = 1D;
            c1GaugeLabels2.IntervalWidth = 1D;
            c1GaugeLabels2.ViewTag = 688832955907896122L;
            c1GaugeMarks12.Border.LineStyle = C1.Win.C1Gauge.C1GaugeBorderStyle.None;
            c1GaugeMarks12.Filling.Color = System.Drawing.Color.Black;
            c1GaugeMarks12.Interval = 1D;
            c1GaugeMarks12.Length = 20D;
            c1GaugeMarks12.Location = 45D;
            c1GaugeMarks12.ViewTag = 689395905861317434L;
            c1GaugeMarks12.Width = 1.5D;
            c1GaugeRange2.Border.LineStyle = C1.Win.C1Gauge.C1GaugeBorderStyle.None;
            c1GaugeRange2.Filling.Color = System.Drawing.Color.Black;
            c1GaugeRange2.Name = "black";
            c1GaugeRange2.ViewTag = 851147059196935195L;
            c1GaugeRange2.Width = 2D;
            c1GaugeRange4.Filling.Color = System.Drawing.Color.Red;
            c1GaugeRange4.Name = "red";
            c1GaugeRange4.ViewTag = 845517491059282075L;
            this._LinearGauge.Decorators.AddRange(new C1.Win.C1Gauge.C1GaugeDecorator[] {
            c1GaugeLabels2,
            c1GaugeMarks12,
            c1GaugeRange2,
            c1GaugeRange4});
            c1GaugeRectangle1.Border.Color = System.Drawing.Color.Black;
            c1GaugeRectangle1.Border.Thickness = 1D;
            c1GaugeRectangle1.CornerRadius = 5D;
            c1GaugeRectangle1.Filling.BrushType = C1.Win.C1Gauge.C1GaugeBrushType.LinearGradient;
            c1GaugeRectangle1.Filling.Color = System.Drawing.Color.Khaki;
            c1GaugeRectangle1.Filling.Color2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            c1GaugeRectangle1.Filling.HatchStyle = C1.Win.C1Gauge.C1GaugeHatchStyle.DarkVertical;
            c1GaugeRectangle1.Height = -0.5D;
            c1GaugeRectangle1.HitTestable = false;
            c1GaugeRectangle1.Width = -1.1D;
            c1GaugeCaption1.CenterPointY = 0.88D;
            c1GaugeCaption1.Font = new System.Drawing.Font("Segoe UI", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
            c1GaugeCaption1.FontSize = 12D;
            c1GaugeCaption1.Text = "Years";
            this._LinearGauge.FaceShapes.AddRange(new C1.Win.C1Gauge.C1GaugeBaseShape[] {
            c1GaugeRectangle1,
            c1GaugeCaption1});
            this._LinearGauge.Maximum = 2014D;
            this._LinearGauge.Minimum = 2010D;
            c1GaugePointer1.Filling.BrushType = C1.Win.C1Gauge.C1GaugeBrushType.LinearGradient;
            c1GaugePointer1.Filling.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            c1GaugePointer1.Filling.Color2 = System.Drawing.Color.White;
            c1GaugePointer1.Length = 36D;
            c1GaugePointer1.Name = "max";
            c1GaugePointer1.Offset = -3D;
            c1GaugePointer1.Value = 2014D;
            c1GaugePointer1.ViewTag = 845798993260822731L;
            c1GaugePointer1.Width = 11D;
            c1GaugePointer2.Filling.BrushType = C1.Win.C1Gauge.C1GaugeBrushType.LinearGradient;
            c1GaugePointer2.Filling.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            c1GaugePointer2.Filling.Color2 = System.Drawing.Color.White;
            c1GaugePointer2.Length = 36D;
            c1GaugePointer2.Name = "min";
            c1GaugePointer2.Offset = -3D;
            c1GaugePointer2.ViewTag = 846361946165684043L;
            c1GaugePointer2.Width = 11D;
            this._LinearGauge.MorePointers.AddRange(new C1.Win.C1Gauge.C1GaugePointer[] {
            c1GaugePointer1,
            c1GaugePointer2});
            this._LinearGauge.Name = "_LinearGauge";
            this._LinearGauge.Pointer.Border.Color = System.Drawing.Color.Black;
            this._LinearGauge.Pointer.Filling.BrushType = C1.Win.C1Gauge.C1GaugeBrushType.LinearGradient;
            this._LinearGauge.Pointer.Filling.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this._LinearGauge.Pointer.Filling.Color2 = System.Drawing.Color.White;
            this._LinearGauge.Pointer.Length = 36D;
            this._LinearGauge.Pointer.Offset = -6D;
            this._LinearGauge.Pointer.SweepTime = 5D;
            this._LinearGauge.Pointer.Value = 10D;
            this._LinearGauge.Pointer.Visible = false;
            this._LinearGauge.Pointer.Width = 11D;
            this._LinearGauge.Viewport.AspectRatio = 5D;
            this._LinearGauge.ViewTag = 688270005954464810L;
            this._LinearGauge.PointerDragMove += new C1.Win.C1Gauge.PointerDragEventHandler(this._LinearGauge_PointerDragMove);
            // 
            // URCIChartForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(752, 692);
            this.Controls.Add(this._RooTableLayoutPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "URCIChartForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "URCI Samples Chart";
            this.Load += new System.EventHandler(this.URCIChartForm_Load);
            this._RooTableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._URCIChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._GaugeYear)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
