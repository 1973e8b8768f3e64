/*
 * Supplies the sidewalk module's dashboard: its icon, title, and a choice of two summaries, one
 * for work orders and one for inspections. PopulateSummaryDataView turns the selected summary's ID
 * into a report enum and dispatches to a per-summary method. That method counts rows per year with
 * a grouped SQL query and stores the result in SummaryDataView. It passes the counts to
 * BuildBarChart and binds the same view to FlexGrid with a sum footer. The options grid binds by
 * name to MileType, RoadClass, RoadType and RoadOwnership, and the params-list builders turn those
 * values into name/value parameter pairs.
 */
using C1.Win.C1Chart;
using C1.Win.C1FlexGrid;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Reports;
using VELVATEC.Roadsoft.Sidewalk.Properties;
using VisualHint.SmartPropertyGrid;
using BorderStyleEnum = C1.Win.C1ChartBase.BorderStyleEnum; // the chart's, as the culvert dashboard names it

namespace VELVATEC.Roadsoft.Sidewalk
{
    internal class SidewalkModuleDashboardInfo : ModuleDashboardInfoBase
    {
        private PropertyEnumerator _RootEnum;
        private SidewalkReportEngine _SidewalkReportEngine;

        //
        // Constructors
        //

        internal SidewalkModuleDashboardInfo(ViewManager viewManager, ReportEngine reportEngine) : base(viewManager, reportEngine)
        {
            // The `as` cast leaves this field null when the engine passed in is not a
            // SidewalkReportEngine; the base class still receives the engine as given.
            _SidewalkReportEngine = reportEngine as SidewalkReportEngine;
        }

        public override Icon FormIcon
        {
            get { return Resources.Sidewalk_icon; }
        }

        public override string FormText
        {
            get { return "Sidewalk Module Dashboard"; }
        }

        /// <summary>
        /// A new dictionary is built on every get; each key's ID is the enum member name as text,
        /// which PopulateSummaryDataView later parses back into a SidewalkReportID.
        /// </summary>
        public override Dictionary<ReportInfo, string> SummaryList
        {
            get
            {
                return new Dictionary<ReportInfo, string>
                {
                    { ReportInfo.GetReportInfo(RoadsoftLayerType.Sidewalk, SidewalkReportEngine.SidewalkReportID.WorkOrder.ToString()), "Work Order" },
                    { ReportInfo.GetReportInfo(RoadsoftLayerType.Sidewalk, SidewalkReportEngine.SidewalkReportID.Inspection.ToString()), "Inspection" }
                };
            }
        }

        public override void FlexGrid_SelChange(object sender, EventArgs e)
        {
            // A Row of -1 means the grid has no selected row, so there is nothing to act on.
            if (FlexGrid.Row == -1)
            {
                return; // No row selected
            }

            if (FlexGrid.Cols.Count < 2)
            {
                return;
            }

            // The parse ignores case; when it fails, reportID keeps the enum's zero value.
            Enum.TryParse(SelectedSummaryItemKey.ID, true, out SidewalkReportEngine.SidewalkReportID reportID);
        }

        //
        // Methods
        //

        public override void PrintButton_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Clears the options grid and rebuilds it under one localized root category. Each of the
        /// four properties is bound by name to a property of this object and offered from its
        /// matching value list, and focus then lands on Mileage Type.
        /// </summary>
        private void PopulateOptionsPropertyGrid()
        {
            OptionsPropertyGrid.Clear();
            _RootEnum = OptionsPropertyGrid.AppendRootCategory(0, ErrorHandling.ErrorDisplay.DisplayMessage(DALRINOR.ExceptionHandling.WinForms.DisplayKey.LabelOptions));

            #region Mileage Type
            PropertyEnumerator mileageTypeEnum = OptionsPropertyGrid.AppendProperty(_RootEnum, 0, "Mileage Type", this, "MileType",
                ErrorHandling.ErrorDisplay.DisplayMessage(DALRINOR.ExceptionHandling.WinForms.DisplayKey.LabelCenterlineOrLaneMileage),
                new PropertyValueDisplayedAsAttribute(MileageTypes));

            // The "list" feel makes the property pick from the values given in
            // PropertyValueDisplayedAsAttribute instead of taking free text.
            mileageTypeEnum.Property.Feel = OptionsPropertyGrid.GetRegisteredFeel("list");
            #endregion

            #region Road Class

            // The enumerator that AppendProperty returns is used inline here to set the same list
            // feel, since no later step needs it.
            OptionsPropertyGrid.AppendProperty(_RootEnum, 0, "Road Class", this, "RoadClass", ErrorHandling.ErrorDisplay.DisplayMessage(DALRINOR.ExceptionHandling.WinForms.DisplayKey.LabelFederalLocalAllRoads),
                new PropertyValueDisplayedAsAttribute(RoadClasses))
                .Property.Feel = OptionsPropertyGrid.GetRegisteredFeel("list");
            #endregion

            #region Road Type

            OptionsPropertyGrid.AppendProperty(_RootEnum, 0, "Road Type", this, "RoadType", ErrorHandling.ErrorDisplay.DisplayMessage(DALRINOR.ExceptionHandling.WinForms.DisplayKey.LabelPavedUnpavedAllRoads),
                new PropertyValueDisplayedAsAttribute(RoadTypes))
                .Property.Feel = OptionsPropertyGrid.GetRegisteredFeel("list");
            #endregion

            #region Road Ownership

            OptionsPropertyGrid.AppendProperty(_RootEnum, 0, "Road Ownership", this, "RoadOwnership", ErrorHandling.ErrorDisplay.DisplayMessage(DALRINOR.ExceptionHandling.WinForms.DisplayKey.LabelCityCountryStateAllRoads),
                new PropertyValueDisplayedAsAttribute(RoadOwnerships))
                .Property.Feel = OptionsPropertyGrid.GetRegisteredFeel("list");
            #endregion
            // Passing the stored mileage enumerator puts the first property in focus after the
            // rebuild.
            OptionsPropertyGrid.SelectAndFocusProperty(mileageTypeEnum, false);
        }

        public override void PopulateSummaryDataView()
        {

            SidewalkReportEngine.SidewalkReportID reportID;
            // If the ID does not parse, reportID holds the enum's zero value, so the switch acts
            // on whichever member has that value.
            Enum.TryParse(SelectedSummaryItemKey.ID, true, out reportID);

            switch (reportID)
            {
                case SidewalkReportEngine.SidewalkReportID.WorkOrder:
                    PopulateSummaryDataView_WorkOrder();
                    break;
                case SidewalkReportEngine.SidewalkReportID.Inspection:
                    PopulateSummaryDataView_Inspection();
                    break;
                // Any other ID leaves the chart and grid showing whatever they held before.
                default:
                    break;
            }
        }

        private void PopulateSummaryDataView_WorkOrder()
        {
            // These summaries take no filter options, so the options grid is emptied rather than
            // rebuilt.
            OptionsPropertyGrid.Clear();

            FlexGrid.Footers.Fixed = false;
            // YEAR of a NULL completion date is NULL, so such rows form their own group, and SQL
            // Server sorts it first; its DBNull year becomes an empty label through ToString
            // below.
            var sqlStmt = "SELECT\r\n" +
                           "YEAR([ComplDate]) AS[Year],\r\n" +
                           "COUNT(*) AS [WorkOrder]\r\n" +
                        "FROM\r\n" +
                          "dbo.Sidewalk_WorkOrder\r\n" +
                        "GROUP BY\r\n" +
                           "YEAR([ComplDate])\r\n" +
                        "ORDER BY\r\n" +
                           "[Year];";
            // The result is stored in the shared SummaryDataView, which feeds both the chart
            // arrays built here and the grid binding below.
            SummaryDataView = new DataView(DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sqlStmt));
            List<string> years = new List<string>();
            List<decimal> counts = new List<decimal>();
            foreach (DataRowView row in SummaryDataView)
            {
                var year = row["Year"].ToString();
                // COUNT(*) comes back as an int and is widened to decimal because BuildBarChart
                // takes a decimal array.
                var count = (decimal)Convert.ToInt32(row["WorkOrder"]);
                years.Add(year);
                counts.Add(count);
            }
            // With no rows, a single zero bar for the current year gives the chart one point to
            // draw; the grid is still bound to the empty view.
            if (SummaryDataView.Count == 0)
            {
                years.Add(DateTime.Now.Year.ToString());
                counts.Add(0);
            }

            var yearLabels = years.ToArray();
            var workOrderCounts = counts.ToArray();

            // The legend text is empty because BuildBarChart hides the legend anyway.
            BuildBarChart("Completed Work Orders", "", "Work Orders", workOrderCounts, "Year", yearLabels);

            // Binding the same view keeps the grid rows in step with the bars, one row per year.
            FlexGrid.DataSource = SummaryDataView;

            // Old footer descriptions are cleared first, so switching between summaries does not
            // stack footers.
            FlexGrid.Footers.Descriptions.Clear();
            var footerDescription1 = new FooterDescription();
            const string fmtString = "{0:N0}";

            // This definition has no Aggregate, so the Year column footer shows only the "Total"
            // caption.
            footerDescription1.Aggregates.Add(new AggregateDefinition
            {
                PropertyName = "Year",
                Caption = "Total"
            });
            CreateFooter(footerDescription1, "Total", fmtString, AggregateEnum.Sum);
            // The format string goes in as the caption of the WorkOrder sum; for example, yearly
            // counts of 1200 and 34 sum to 1234.
            CreateFooter(footerDescription1, "WorkOrder", fmtString, AggregateEnum.Sum);

            FlexGrid.Footers.Descriptions.Add(footerDescription1);
            FlexGrid.Cols[0].Visible = true;
            // Columns are sized after binding so the widths fit the new data and footer.
            FlexGrid.AutoSizeCols();
            FlexGrid.Refresh();
        }

        private void PopulateSummaryDataView_Inspection()
        {
            OptionsPropertyGrid.Clear();

            FlexGrid.Footers.Fixed = false;
            // Same query shape as the work order summary, grouping inspections by the year of
            // InspectDate; NULL dates again form one group with an empty label.
            var sqlStmt = "SELECT\r\n" +
                           "YEAR([InspectDate]) AS[Year],\r\n" +
                           "COUNT(*) AS [Inspection]\r\n" +
                        "FROM\r\n" +
                           "dbo.Sidewalk_Inspection\r\n" +
                        "GROUP BY\r\n" +
                           "YEAR([InspectDate])\r\n" +
                        "ORDER BY\r\n" +
                           "[Year];";
            SummaryDataView = new DataView(DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sqlStmt));
            List<string> years = new List<string>();
            List<decimal> counts = new List<decimal>();
            foreach (DataRowView row in SummaryDataView)
            {
                var year = row["Year"].ToString();
                var count = (decimal)Convert.ToInt32(row["Inspection"]);
                years.Add(year);
                counts.Add(count);
            }
            // An empty result still gives the chart one zero bar for the current year.
            if (SummaryDataView.Count == 0)
            {
                years.Add(DateTime.Now.Year.ToString());
                counts.Add(0);
            }

            var yearLabels = years.ToArray();
            var inspectionCounts = counts.ToArray();

            BuildBarChart("Completed Inspections", "", "Inspections", inspectionCounts, "Year", yearLabels);

            FlexGrid.DataSource = SummaryDataView;

            FlexGrid.Footers.Descriptions.Clear();
            var footerDescription1 = new FooterDescription();
            const string fmtString = "{0:N0}";

            footerDescription1.Aggregates.Add(new AggregateDefinition
            {
                PropertyName = "Year",
                Caption = "Total"
            });
            CreateFooter(footerDescription1, "Total", fmtString, AggregateEnum.Sum);
            // Adds the Inspection column's sum with the same caption format as the work order
            // footer.
            CreateFooter(footerDescription1, "Inspection", fmtString, AggregateEnum.Sum);

            FlexGrid.Footers.Descriptions.Add(footerDescription1);
            FlexGrid.Cols[0].Visible = true;
            FlexGrid.AutoSizeCols();
            FlexGrid.Refresh();
        }

        /// <summary>
        /// Expects SummaryDataView rows with a category in column 0 and a count in column 1, plus a
        /// CountPerCategory column. Each slice's percentage is its count over the CountPerCategory
        /// total; counts 30 and 10 give 75.00 % and 25.00 % with the default culture.
        /// </summary>
        private void BuildPieChart(string title, string legend)
        {
            var total = SummaryDataView.ToTable().AsEnumerable().Sum(r => decimal.Parse(r["CountPerCategory"].ToSafeString()));
            Chart.ChartArea.Inverted = true;
            Chart.ChartGroups[0].ChartType = Chart2DTypeEnum.Pie;
            // Clear all, then build up again
            Chart.ChartGroups[0].ChartData.SeriesList.Clear();
            // Both chart groups and all labels are emptied, so series left by an earlier bar chart
            // do not remain on the pie.
            Chart.ChartGroups[1].ChartData.SeriesList.Clear();
            Chart.ChartLabels.LabelsCollection.Clear();

            Chart.ChartArea.Style.Border.BorderStyle = BorderStyleEnum.Solid;
            var labelStyle = Chart.ChartLabels.DefaultLabelStyle;
            labelStyle.BackColor = SystemColors.Info;
            labelStyle.Opaque = true;
            labelStyle.Border.BorderStyle = BorderStyleEnum.Dot;

            var colorValues = GoodFairPoorColorValues.ToArray();
            // Views with more than four rows switch to the longer palette; rows take colors in
            // order from index 0.
            if (SummaryDataView.Count > 4)
            {
                colorValues = ColorValues2.ToArray();
            }
            int i = 0;
            foreach (DataRowView dvrow in SummaryDataView)
            {
                DataRow row = dvrow.Row;
                // Each row gets its own series with a single point, so each slice carries its own
                // color, label and tooltip.
                var c1Series = Chart.ChartGroups[0].ChartData.SeriesList.AddNewSeries();
                c1Series.PointData.Length = 1;
                // A count that does not parse leaves count at 0, which gives a zero-size slice.
                var parsed = decimal.TryParse(row[1].ToSafeString(), out var count);
                var pct = string.Format("{0:P}", (double)count / (double)total);

                c1Series.Y[0] = count;
                c1Series.Label = row[0] + " (" + pct + ")";
                var parsedCatId = int.TryParse(row[0].ToSafeString(), out var catId);

                // The i++ here advances the palette index once per row, and the label below relies
                // on that.
                Color c = System.Drawing.ColorTranslator.FromHtml((colorValues[i++]).ToString());

                c1Series.LineStyle.Color = c;

                var category = row[0].ToString();
                c1Series.TooltipText = category;

                Label label = Chart.ChartLabels.LabelsCollection.AddNewLabel();
                label.AttachMethod = AttachMethodEnum.DataIndex;
                var attachMethodData = label.AttachMethodData;
                attachMethodData.GroupIndex = 0;
                attachMethodData.PointIndex = 0;
                // i was already incremented when the color was picked, so i - 1 is the index of
                // the series just added.
                attachMethodData.SeriesIndex = i - 1;
                label.Text = pct;
                label.Compass = LabelCompassEnum.Radial;
                label.Connected = true;
                // Radial, connected labels sit 25 units outside each slice, with a line back to
                // it.
                label.Offset = 25;
                label.Visible = true;
                label.TooltipText = category;
            }
            Chart.Header.Text = title;
            Chart.ChartArea.AxisX.Visible = false;
            Chart.ChartArea.AxisY.Visible = false;
            Chart.Legend.Visible = true;
            Chart.Legend.Text = legend;
            // The pie is drawn in 3D; BuildBarChart turns Use3D off again so bar charts are flat.
            Chart.ChartGroups.Group0.Use3D = true;
            Chart.ChartArea.PlotArea.View3D.Depth = 10;
            Chart.ChartArea.PlotArea.View3D.Elevation = 45;
            Chart.ToolTip.Enabled = true;
            Chart.ToolTip.PlotElement = PlotElementEnum.Axis;
            Chart.Visible = true;
            Chart.Invalidate();
        }

        /// <summary>
        /// Draws one bar series whose X labels and Y values pair up by index, so both arrays must
        /// have the same length and order.
        /// </summary>
        private void BuildBarChart(string header, string legend, string YChartLabel, decimal[] YChartData, string XChartLabel, string[] XChartData)
        {
            var g = Chart.ChartGroups.Group0;
            g.ChartType = Chart2DTypeEnum.Bar;
            ChartDataSeriesCollection c1ChartData = g.ChartData.SeriesList;

            // Clear all, then build up again
            Chart.ChartGroups[0].ChartData.SeriesList.Clear();
            Chart.ChartGroups[1].ChartData.SeriesList.Clear();
            // Resets the 3D setting that BuildPieChart turns on.
            Chart.ChartGroups.Group0.Use3D = false;
            Chart.ChartLabels.LabelsCollection.Clear();

            var c1Series = c1ChartData.AddNewSeries();

            c1Series.Label = YChartLabel;
            c1Series.X.CopyDataIn(XChartData);
            c1Series.Y.CopyDataIn(YChartData);

            var area = Chart.ChartArea;
            area.AxisX.Text = XChartLabel;
            area.AxisY.Text = YChartLabel;
            Chart.ChartArea.AxisX.Visible = true;
            Chart.ChartArea.AxisY.Visible = true;
            // Pinning the Y axis at zero keeps bar heights proportional; counts of 40 and 50 show
            // as 4:5 instead of an auto-scaled axis starting near 40.
            area.AxisY.Min = 0d;

            Chart.Header.Visible = true;
            Chart.Header.Text = header;
            // The single series is named by the Y axis title, so the legend stays hidden.
            Chart.Legend.Visible = false;
            Chart.Legend.Text = legend;
        }

        private string CreateLegendTitle()
        {
            var legendTitleBuilder = string.Empty;
            legendTitleBuilder += "Mileage Type: " + MileType;
            legendTitleBuilder += "\r\nRoad Class: " + RoadClass;
            legendTitleBuilder += "\r\nRoad Type: " + RoadType;
            legendTitleBuilder += "\r\nRoad Ownership: " + RoadOwnership;
            return "";
        }

        /// <summary>
        /// Adds one aggregate definition to the description; the caller adds the finished
        /// description to FlexGrid.Footers.
        /// </summary>
        private void CreateFooter(FooterDescription footerDescription, string propertyName, string caption, AggregateEnum aggregate)
        {
            var ad = new AggregateDefinition
            {
                PropertyName = propertyName,
                Caption = caption,
                Aggregate = aggregate
            };

            footerDescription.Aggregates.Add(ad);
        }

        private void GenerateReportDataSet(string storedProcName, List<object> parmsList)
        {

        }

        private List<Object> GenerateParamsListAll()
        {
            // The comparison is exact and case-sensitive; any other mileage value yields false.
            var laneMileageBool = MileType == "Lane";
            var paramsList = new List<Object>
            {
                 "@LaneMiles", laneMileageBool,
                 "@IsFiltered", false,
            };

            // The else-if chains add at most one flag per option group, and values outside the
            // listed strings add none.
            if (RoadClass == "Federal Aid Roads")
            {
                paramsList.Add("@FedAidOnly");
                paramsList.Add(true);
            }
            else if (RoadClass == "Local Roads")
            {
                paramsList.Add("@LocalOnly");
                paramsList.Add(true);
            }

            if (RoadType == "Paved Roads")
            {
                paramsList.Add("@PavedOnly");
                paramsList.Add(true);
            }
            else if (RoadType == "Unpaved Roads")
            {
                paramsList.Add("@UnpavedOnly");
                paramsList.Add(true);
            }

            if (RoadOwnership == "City Roads")
            {
                paramsList.Add("@CityOnly");
                paramsList.Add(true);
            }
            else if (RoadOwnership == "County Roads")
            {
                paramsList.Add("@CountyOnly");
                paramsList.Add(true);
            }
            else if (RoadOwnership == "State Roads")
            {
                paramsList.Add("@StateOnly");
                paramsList.Add(true);
            }

            return paramsList;
        }

        private List<Object> GenerateParamsListMileType()
        {
            // Carries only the mileage choice, under the name @IsLaneMileage rather than
            // @LaneMiles, together with the same @IsFiltered false pair.
            var laneMileageBool = MileType == "Lane" ? true : false;
            var paramsList = new List<Object> {
                "@IsLaneMileage", laneMileageBool ,
                 "@IsFiltered", false,
            };
            return paramsList;
        }


        /// <summary>
        /// Four-entry palette that BuildPieChart uses when the view has four rows or fewer.
        /// </summary>
        private static string[] GoodFairPoorColorValues = new string[] {
            "#979797", "#189F74", "#EEE640", "#8E2E29" };

        /// <summary>
        /// Longer palette that BuildPieChart switches to when the view has more than four rows.
        /// </summary>
        private static string[] ColorValues2 = new string[] { "#979797",
        "#258282", "#07D4A1", "#99FFFF", "#66CCFF", "#78ADF5", "#6375E6", "#2F5D9B", "#0066CC", "#3038C7", "#282E5B",
         "#b8cdab", "#fbf2c4", "#faaa93", "#82a1bf", "#FF2F80", "#D782A0", "#3E706D", "#EEC194", "#809693", "#1B4400", "#4A3B53", "#61615A", "#FFAA92", "#FF90C9",
        "#B903AA", "#D16100", "#7B4F4B", "#A1C299", "#372101", "#FFB500", "#C0B9B2", "#C2FF99", "#001E09", "#6F0062", "#EEC3FF", "#456D75", "#B77B68", "#7A87A1", "#788D66"};



    }

}
