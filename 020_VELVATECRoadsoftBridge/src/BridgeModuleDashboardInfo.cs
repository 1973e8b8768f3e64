/*
 * Drives the bridge module's dashboard: it offers four summary reports and, for the one selected,
 * runs an inline SQL query, shows the rows in the grid with footer totals, and draws a matching
 * chart. PopulateSummaryDataView maps the selected report key to one of four populate methods.
 * Each of those rebuilds the options property grid, reads the filter choices back from it, loads
 * the query result into base.SummaryDataView and binds it to FlexGrid. It then hands the data to a
 * chart builder: a pie for Good/Fair/Poor, a plain bar for maintenance, or a stacked bar for
 * condition by material or design. The pie and stacked-bar builders read SummaryDataView directly,
 * so it must be assigned before they are called.
 */
using DALRINOR.Common;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.Extensions.PCL;
using C1.Win.C1Chart;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using DALRINOR.Roadsoft.Shared.PCL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VisualHint.SmartPropertyGrid;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Reports;
using DALRINOR.Entity.Storage.TSQL;

namespace VELVATEC.Roadsoft.Bridge
{
    /// <summary>
    /// Dashboard content for the bridge layer, built on the shared module dashboard base, which
    /// owns the grid, chart, property grid and SummaryDataView used throughout.
    /// </summary>
    internal class BridgeModuleDashboardInfo: ModuleDashboardInfoBase
    {
        /// <summary>
        /// Root "Options" category of the property grid. Each populate method that shows filters
        /// replaces it after clearing the grid, so it only refers to the category of the current
        /// report.
        /// </summary>
        private PropertyEnumerator _RootEnum;

        /// <summary>
        /// Typed view of the report engine passed to the constructor. It holds null when that
        /// engine is not a BridgeReportEngine.
        /// </summary>
        BridgeReportEngine _BridgeReportEngine;
        internal BridgeModuleDashboardInfo(ViewManager viewManager, ReportEngine reportEngine) : base(viewManager, reportEngine)
        {
            // The as-cast yields null instead of throwing when the engine is of another type, so
            // construction still succeeds.
            _BridgeReportEngine = reportEngine as BridgeReportEngine;
        }

        #region IMainContentHandlerMultiContent

        public override Icon FormIcon
        {
            get
            {
                // Converts the bitmap resource to an icon on every read; no icon is cached.
                return Properties.Resources.bridge_report.AsIcon();
            }
        }

        public override string FormText
        {
            get
            {
                return "Bridge Module Dashboard";
            }
        }
        #endregion

        #region Summary Section Content
        /// <summary>
        /// Builds a new summary list each time it is requested.
        /// </summary>
        public override Dictionary<ReportInfo, string> SummaryList
        {
            get
            {
                // Each key is looked up by layer and by the name of a BridgeReportID member.
                // PopulateSummaryDataView later parses that same name back from
                // SelectedSummaryItemKey.ID, so the enum names and these IDs must stay in step.
                Dictionary<ReportInfo, string> summaryList = new Dictionary<ReportInfo, string>
                {
                    {ReportInfo.GetReportInfo(RoadsoftLayerType.Bridge, BridgeReportEngine.BridgeReportID.GoodFairPoorSummary.ToString()), "Good/Fair/Poor Summary"},
                    {ReportInfo.GetReportInfo(RoadsoftLayerType.Bridge, BridgeReportEngine.BridgeReportID.MaintDetails.ToString()), "Yearly Maintenance"},
                    {ReportInfo.GetReportInfo(RoadsoftLayerType.Bridge, BridgeReportEngine.BridgeReportID.ConditionByMaterial.ToString()), "Condition by Material"},
                    {ReportInfo.GetReportInfo(RoadsoftLayerType.Bridge, BridgeReportEngine.BridgeReportID.ConditionByDesign.ToString()), "Condition by Design"}
                };

                return summaryList;
            }
        }

        public override void FlexGrid_SelChange(object sender, System.EventArgs e)
        {
            // A row index of -1 means no row is selected. With fewer than two columns, no summary
            // data is bound yet.
            if (base.FlexGrid.Row == -1) return;
            if (base.FlexGrid.Cols.Count < 2) return;
            
            Enum.TryParse(base.SelectedSummaryItemKey.ID, true, out BridgeReportEngine.BridgeReportID selected);
        }
        
        public override void PrintButton_Click(object sender, EventArgs e)
        {
            // Shows a warning box in place of printing, anchored to the print button.
            MessageBox.Show(this.PrintButton,
                "Printing Not yet available",
                "Printing for this module is currently unavailable.",
                MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public override void PopulateSummaryDataView()
        {
            // The parse is case-insensitive. On failure TryParse leaves the enum's zero value in
            // selected, and that value then goes through the switch like any other.
            Enum.TryParse(base.SelectedSummaryItemKey.ID, true, out BridgeReportEngine.BridgeReportID selected);
            switch (selected)
            {
                case BridgeReportEngine.BridgeReportID.MaintDetails:
                    {
                        PopulateSummaryDataView_MaintDetails();
                        break;
                    }

                case BridgeReportEngine.BridgeReportID.GoodFairPoorSummary:
                    {
                        PopulateSummaryDataView_GFPSummary();
                        break;
                    }

                case BridgeReportEngine.BridgeReportID.ConditionByMaterial:
                    {
                        PopulateSummaryDataView_CondByMaterial();
                        break;
                    }
                case BridgeReportEngine.BridgeReportID.ConditionByDesign:
                    {
                        PopulateSummaryDataView_CondByDesign();
                        break;
                    }

                // Any report ID without a populate method leaves the grid and chart as they were.
                default:
                    {
                        return;
                    }
            }
        }

        /// <summary>
        /// Counts maintenance records per calendar year after 2010 and shows them as a grid and a
        /// single-series bar chart. Unlike the condition reports, it offers no filter options, so
        /// the property grid is only cleared.
        /// </summary>
        private void PopulateSummaryDataView_MaintDetails()
        {
            // Clearing removes the options left by a previously shown report, because this report
            // has none of its own.
            this.OptionsPropertyGrid.Clear();
            base.FlexGrid.Footers.Fixed = false;  // can't have fixed footers and also change the graph's data as we are doing here.

            // Years are grouped and ordered ascending. For example, three records in 2015 and one
            // in 2016 give the rows (2015, 3) and (2016, 1), which become the bars in that order.
            string sql = @"SELECT
                           YEAR([MaintenanceDate]) AS[Year],
                           COUNT(*) AS [Maintenance]
                        FROM
                           dbo.Bridge_Maintenance
                        WHERE 
                           YEAR([MaintenanceDate]) > 2010
                        GROUP BY
                           YEAR([MaintenanceDate])
                        ORDER BY
                           [Year];";

            // The new view replaces the one from any earlier report, and the grid and chart below
            // are both fed from it.
            base.SummaryDataView = new DataView(DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql));

            List<string> xData = new List<string>();
            List<decimal> yData = new List<decimal>();

            // Go through the data and add it to the future data series 
            foreach (DataRowView dataRow in base.SummaryDataView)
            {
                string year = dataRow["Year"].ToString();
                // The count arrives from COUNT(*) and is converted to int, then widened to decimal
                // to fit the chart's Y array.
                decimal numOfMaint = Convert.ToInt32(dataRow["Maintenance"]);

                xData.Add(year);
                yData.Add(numOfMaint);
            }

            // With no rows the chart would get empty arrays. A single placeholder point for the
            // current year with value 0 keeps one bar on the axis.
            if (base.SummaryDataView.Count == 0)
            {
                xData.Add(DateTime.Now.Year.ToString());
                yData.Add(0);
            }

            string[] XChartData = xData.ToArray();
            decimal[] YChartData = yData.ToArray();

            // Binding the view makes the grid columns follow the query's column names, Year and
            // Maintenance.
            this.FlexGrid.DataSource = base.SummaryDataView;
            // Descriptions from the previous report are cleared so footers do not pile up each
            // time a report is shown.
            this.FlexGrid.Footers.Descriptions.Clear();

            //Create a footer description. This is related to the flexgrid object. Used to define what the footer data is.
            FooterDescription footerDesc = new FooterDescription();

            // Chart set values and their axes' rangings
            this.BuildBarChart("Completed Maintenance", "", "Maintenance", YChartData, "Year", XChartData);

            string SumFormat = "{0:N0}";

            //This portion aids in creating each aggregate method for the footers.
            AggregateDefinition AggregateDef = new AggregateDefinition();
            AggregateDef.PropertyName = "County";
            AggregateDef.Caption = "Total";
            footerDesc.Aggregates.Add(AggregateDef);
            // The format string "{0:N0}" is passed in the caption position of CreateFooter. Each
            // call appends one Sum aggregate for the named column to footerDesc.
            this.CreateFooter(footerDesc, "Undefined", SumFormat, AggregateEnum.Sum);
            this.CreateFooter(footerDesc, "Maintenance", SumFormat, AggregateEnum.Sum);

            this.FlexGrid.Footers.Descriptions.Add(footerDesc);

            // Column 0 is forced visible in case an earlier report hid it.
            this.FlexGrid.Cols[0].Visible = true;
            this.FlexGrid.AutoSizeCols();
            this.FlexGrid.Refresh();
        }
        
        /// <summary>
        /// Counts bridges per material in each condition rating, filtered by ownership and design,
        /// and draws a stacked bar per material. The filters are rebuilt in the property grid on
        /// each call, and their current values drive the query.
        /// </summary>
        private void PopulateSummaryDataView_CondByMaterial()
        {
            this.OptionsPropertyGrid.Clear();
            _RootEnum = OptionsPropertyGrid.AppendRootCategory(0, "Options");
            // The property is bound by name to this object's BridgeOwnership member. Its displayed
            // choices come from BridgeOwnerships, so the value read back below is the one
            // currently held on this object.
            var OwnPropEnum = this.OptionsPropertyGrid.AppendProperty(_RootEnum, 0, "Bridge Ownership", this, "BridgeOwnership", "City, County, State or All Bridges",
                    new PropertyValueDisplayedAsAttribute(this.BridgeOwnerships));

            // The registered "list" feel shows the property as a drop-down of the allowed values.
            OwnPropEnum.Property.Feel = this.OptionsPropertyGrid.GetRegisteredFeel("list");

            var DesignPropEnum = this.OptionsPropertyGrid.AppendProperty(_RootEnum, 0, "Bridge Design", this, "BridgeDesign", "Bridge Designs",
                    new PropertyValueDisplayedAsAttribute(this.BridgeDesigns));

            DesignPropEnum.Property.Feel = this.OptionsPropertyGrid.GetRegisteredFeel("list");

            base.FlexGrid.Footers.Fixed = false;  // can't have fixed footers and also change the graph's data as we are doing here.

            // The filters are read straight after the properties are appended, so the query uses
            // whatever values the bound members hold at this moment.
            string sOwner = OwnPropEnum.Property.Value.DisplayString.ToString();
            string sDesign = DesignPropEnum.Property.Value.DisplayString.ToString();

            // "ALL" becomes the LIKE wildcard "%", which matches every owner. Any other choice
            // must match the Owner column exactly, because it contains no wildcard characters of
            // its own.
            if (sOwner.Equals("ALL"))
                sOwner = "%";
            if (sDesign.Equals("ALL"))
                sDesign = "%";

            // Single quotes in the filter values are doubled so they stay inside the SQL string
            // literal. The SUM(CASE ...) columns pivot the rating into four counts per material.
            // For example, two Good and one Poor steel bridges give Steel with Good 2, Fair 0,
            // Poor 1 and Not Rated 0.
            string sql = @"  With BridgeCondMaterial AS   (SELECT StructureNumber, Material, CondBasedPerfMeasure
		                        FROM dbo.Bridge_DataAndLatestInsp_VIEW
		                        WHERE Owner LIKE '" + sOwner.Replace("'", "''") + "' AND Design LIKE '" + sDesign.Replace("'", "''") + @"'
		                       )
	                        SELECT Material,
	                        SUM(CASE CondBasedPerfMeasure WHEN 'Good' THEN 1 ELSE 0 END) AS Good,
		                    SUM(CASE CondBasedPerfMeasure WHEN 'Fair' THEN 1 ELSE 0 END) AS Fair,
		                    SUM(CASE CondBasedPerfMeasure WHEN 'Poor' THEN 1 ELSE 0 END) AS Poor,
		                    SUM(CASE CondBasedPerfMeasure WHEN 'Not Rated' THEN 1 ELSE 0 END) AS [Not Rated]
	                        FROM BridgeCondMaterial
	                        GROUP BY Material
	                        ORDER BY Material;";

            base.SummaryDataView = new DataView(DAL.Inline.GetDataTable(
                CoreUtils.GlobalUserInfo.ConnectionInfo, sql));

            List<string> xData = new List<string>();
            List<decimal> yData = new List<decimal>();

            decimal good = 0;
            decimal fair = 0;
            decimal poor = 0;
            decimal notRated = 0;
            // Go through the data and add it to the future data series 
            foreach (DataRowView dataRow in base.SummaryDataView)
            {
                string material = dataRow["Material"].ToString();
                // These four variables are overwritten on each row, so they hold only the current
                // row's counts.
                good = Convert.ToInt32(dataRow["Good"]);
                fair = Convert.ToInt32(dataRow["Fair"]);
                poor = Convert.ToInt32(dataRow["Poor"]);
                notRated = Convert.ToInt32(dataRow["Not Rated"]);

                xData.Add(material);
                // Each material's Y value is its total number of bridges. With the example above
                // this is 2 + 0 + 1 + 0 = 3.
                yData.Add(good + fair + poor + notRated);
            }

            // When no rows come back, a current-year placeholder at 0 is added to the arrays, the
            // same as in the maintenance report.
            if (base.SummaryDataView.Count == 0)
            {
                xData.Add(DateTime.Now.Year.ToString());
                yData.Add(0);
            }

            // These names must match the pivoted SQL column aliases, because BuildGFPBarChart2
            // reads each series' values with row[Labels[i]].
            string[] Labels = new string[] { "Good", "Fair", "Poor", "Not Rated" };
            string[] XChartData = xData.ToArray();
            decimal[] YChartData = yData.ToArray();

            this.FlexGrid.DataSource = base.SummaryDataView;
            this.FlexGrid.Footers.Descriptions.Clear();

            //Create a footer description. This is related to the flexgrid object. Used to define what the footer data is.
            FooterDescription footerDesc = new FooterDescription();

            // Chart set values and their axes' rangings
            this.BuildGFPBarChart2("Bridge Condition by Material", "", Labels, "# of bridges by Condition", YChartData, "Material", XChartData);

            string SumFormat = "{0:N0}";

            //This portion aids in creating each aggregate method for the footers.
            AggregateDefinition AggregateDef = new AggregateDefinition();
            AggregateDef.PropertyName = "Bridge Condition";
            AggregateDef.Caption = "Material";
            footerDesc.Aggregates.Add(AggregateDef);
            // Sum footers are added for the Good, Poor and Fair columns. The Not Rated column gets
            // no footer here.
            this.CreateFooter(footerDesc, "Good", SumFormat, AggregateEnum.Sum);
            this.CreateFooter(footerDesc, "Poor", SumFormat, AggregateEnum.Sum);
            this.CreateFooter(footerDesc, "Fair", SumFormat, AggregateEnum.Sum);

            this.FlexGrid.Footers.Descriptions.Add(footerDesc);

            this.FlexGrid.Cols[0].Visible = true;
            this.FlexGrid.AutoSizeCols();
            this.FlexGrid.Refresh();
        }

        /// <summary>
        /// Same flow as the material report with the roles swapped: it groups by design and filters
        /// by ownership and material, then draws a stacked bar per design through
        /// BuildGFPBarChart3.
        /// </summary>
        private void PopulateSummaryDataView_CondByDesign()
        {
            this.OptionsPropertyGrid.Clear();
            _RootEnum = OptionsPropertyGrid.AppendRootCategory(0, "Options");
            var OwnPropEnum = this.OptionsPropertyGrid.AppendProperty(_RootEnum, 0, "Bridge Ownership", this, "BridgeOwnership", "City, County, State or All Bridges",
                    new PropertyValueDisplayedAsAttribute(this.BridgeOwnerships));

            OwnPropEnum.Property.Feel = this.OptionsPropertyGrid.GetRegisteredFeel("list");

            var MatPropEnum = this.OptionsPropertyGrid.AppendProperty(_RootEnum, 0, "Bridge Material", this, "BridgeMaterial", "Bridge Materials",
                    new PropertyValueDisplayedAsAttribute(this.BridgeMaterials));

            MatPropEnum.Property.Feel = this.OptionsPropertyGrid.GetRegisteredFeel("list");

            base.FlexGrid.Footers.Fixed = false;  // can't have fixed footers and also change the graph's data as we are doing here.

            // As in the material report, the filter values are read from the freshly appended
            // properties, so they reflect the current values of the bound members.
            string sOwner = OwnPropEnum.Property.Value.DisplayString.ToString();
            string sMat = MatPropEnum.Property.Value.DisplayString.ToString();

            // "ALL" is turned into "%" so that LIKE accepts every value for that filter.
            if (sOwner.Equals("ALL"))
                sOwner = "%";
            if (sMat.Equals("ALL"))
                sMat = "%";

            // The query pivots the condition rating into four count columns per design, and quotes
            // in the filter values are doubled before being spliced into the SQL text.
            string sql = @"  With BridgeCondDesign AS   (SELECT StructureNumber, Design, CondBasedPerfMeasure
		                        FROM dbo.Bridge_DataAndLatestInsp_VIEW
		                        WHERE Owner LIKE '" + sOwner.Replace("'", "''") + "' AND Material LIKE '" + sMat.Replace("'", "''") + @"'
		                       )
	                        SELECT Design,
	                        SUM(CASE CondBasedPerfMeasure WHEN 'Good' THEN 1 ELSE 0 END) AS Good,
		                    SUM(CASE CondBasedPerfMeasure WHEN 'Fair' THEN 1 ELSE 0 END) AS Fair,
		                    SUM(CASE CondBasedPerfMeasure WHEN 'Poor' THEN 1 ELSE 0 END) AS Poor,
		                    SUM(CASE CondBasedPerfMeasure WHEN 'Not Rated' THEN 1 ELSE 0 END) AS [Not Rated]
	                        FROM BridgeCondDesign
	                        GROUP BY Design
	                        ORDER BY Design;";

            base.SummaryDataView = new DataView(DAL.Inline.GetDataTable(
                CoreUtils.GlobalUserInfo.ConnectionInfo, sql));

            List<string> xData = new List<string>();
            List<decimal> yData = new List<decimal>();

            decimal good = 0;
            decimal fair = 0;
            decimal poor = 0;
            decimal notRated = 0;
            // Go through the data and add it to the future data series 
            foreach (DataRowView dataRow in base.SummaryDataView)
            {
                string design = dataRow["Design"].ToString();
                good = Convert.ToInt32(dataRow["Good"]);
                fair = Convert.ToInt32(dataRow["Fair"]);
                poor = Convert.ToInt32(dataRow["Poor"]);
                notRated = Convert.ToInt32(dataRow["Not Rated"]);

                xData.Add(design);
                // Good, Fair, Poor and Not Rated are summed into one total bar height for each
                // design.
                yData.Add(good + fair + poor + notRated);
            }

            // A current-year zero point stands in when the query returns no designs.
            if (base.SummaryDataView.Count == 0)
            {
                xData.Add(DateTime.Now.Year.ToString());
                yData.Add(0);
            }

            // The label text doubles as the column name read for each stacked series, so it must
            // match the SQL aliases exactly.
            string[] Labels = new string[] { "Good", "Fair", "Poor", "Not Rated" };
            string[] XChartData = xData.ToArray();
            decimal[] YChartData = yData.ToArray();

            this.FlexGrid.DataSource = base.SummaryDataView;
            this.FlexGrid.Footers.Descriptions.Clear();

            //Create a footer description. This is related to the flexgrid object. Used to define what the footer data is.
            FooterDescription footerDesc = new FooterDescription();

            // Chart set values and their axes' rangings
            this.BuildGFPBarChart3("Bridge Condition by Design", "", Labels, "# of bridges by Condition", YChartData, "Design", XChartData);

            string SumFormat = "{0:N0}";

            //This portion aids in creating each aggregate method for the footers.
            AggregateDefinition AggregateDef = new AggregateDefinition();
            AggregateDef.PropertyName = "Bridge Condition";
            AggregateDef.Caption = "Design";
            footerDesc.Aggregates.Add(AggregateDef);
            // Sum footers are added for Good, Poor and Fair only.
            this.CreateFooter(footerDesc, "Good", SumFormat, AggregateEnum.Sum);
            this.CreateFooter(footerDesc, "Poor", SumFormat, AggregateEnum.Sum);
            this.CreateFooter(footerDesc, "Fair", SumFormat, AggregateEnum.Sum);

            this.FlexGrid.Footers.Descriptions.Add(footerDesc);

            this.FlexGrid.Cols[0].Visible = true;
            this.FlexGrid.AutoSizeCols();
            this.FlexGrid.Refresh();
        }

        /// <summary>
        /// Counts bridges per condition rating, filtered by ownership, design and material, and
        /// shows a pie with one slice per rating. This is the only report that offers all three
        /// filters.
        /// </summary>
        private void PopulateSummaryDataView_GFPSummary()
        {
            this.OptionsPropertyGrid.Clear();
            _RootEnum = OptionsPropertyGrid.AppendRootCategory(0, "Options");
            
            var OwnPropEnum = this.OptionsPropertyGrid.AppendProperty(_RootEnum, 0, "Bridge Ownership", this, "BridgeOwnership", "City, County, State or All Bridges", new PropertyValueDisplayedAsAttribute(this.BridgeOwnerships));

            OwnPropEnum.Property.Feel = this.OptionsPropertyGrid.GetRegisteredFeel("list");

            var DesignPropEnum = this.OptionsPropertyGrid.AppendProperty(_RootEnum, 0, "Bridge Design", this, "BridgeDesign", "Bridge Designs",
                    new PropertyValueDisplayedAsAttribute(this.BridgeDesigns));

            DesignPropEnum.Property.Feel = this.OptionsPropertyGrid.GetRegisteredFeel("list");

            var MatPropEnum = this.OptionsPropertyGrid.AppendProperty(_RootEnum, 0, "Bridge Material", this, "BridgeMaterial", "Bridge Materials",
                    new PropertyValueDisplayedAsAttribute(this.BridgeMaterials));

            MatPropEnum.Property.Feel = this.OptionsPropertyGrid.GetRegisteredFeel("list");

            // All three filter values are read back from the properties just appended to the grid.
            string sOwner = OwnPropEnum.Property.Value.DisplayString.ToString();
            string sDesign = DesignPropEnum.Property.Value.DisplayString.ToString();
            string sMat = MatPropEnum.Property.Value.DisplayString.ToString();

            // "ALL" maps to "%" for each filter independently, so any mix of specific and
            // all-inclusive filters can be used.
            if (sOwner.Equals("ALL"))
                sOwner = "%";
            if (sDesign.Equals("ALL"))
                sDesign = "%";
            if (sMat.Equals("ALL"))
                sMat = "%";

            // Footers are unfixed here as in the other reports, because the chart's data is
            // replaced in place.
            base.FlexGrid.Footers.Fixed = false;  // can't have fixed footers and also change the graph's data as we are doing here.

            // SELECT * returns [Count Per Category] first and [Rating Category] second.
            // BuildPieChart relies on this order through row[0] and row[1]. The ORDER BY puts
            // Good, Fair and Poor first, and all other ratings after them with no set order among
            // themselves.
            string sql = @"  WITH RatingCounts AS (
                            SELECT COUNT(StructureID) AS [Count Per Category], CondBasedPerfMeasure AS [Rating Category]
                            FROM dbo.Bridge_DataAndLatestInsp_VIEW
                            WHERE Owner LIKE '" + sOwner.Replace("'", "''") + "' AND Design LIKE '" + sDesign.Replace("'", "''") + "' AND Material LIKE '" + sMat.Replace("'", "''") + @"'
                            GROUP BY CondBasedPerfMeasure
                        )
                        SELECT *
                        FROM RatingCounts
                        ORDER BY
                            CASE [Rating Category]
                                WHEN 'Good' THEN 1
                                WHEN 'Fair' THEN 2
                                WHEN 'Poor' THEN 3
                                ELSE 4
                            END;";

            // The pie builder reads this view, so the view must be assigned before the call below.
            base.SummaryDataView = new DataView(DAL.Inline.GetDataTable(
                CoreUtils.GlobalUserInfo.ConnectionInfo, sql));

            // Chart set values and their axes' rangings'
            this.BuildPieChart("Good/Fair/Poor Summary", CreateLegendTitle());

            this.FlexGrid.DataSource = base.SummaryDataView;
            this.FlexGrid.Footers.Descriptions.Clear();

            //Create a footer description. This is related to the flexgrid object. Used to define what the footer data is.
            FooterDescription footerDesc = new FooterDescription();
            // The grid footer carries one Sum over the counts, giving the total number of bridges
            // matching the filters.
            footerDesc.Aggregates.Add(new AggregateDefinition { PropertyName = "Condition", Caption = "miles" });
            footerDesc.Aggregates.Add(new AggregateDefinition { PropertyName = "Count Per Category", Caption = "", Aggregate = AggregateEnum.Sum });
            this.FlexGrid.Footers.Descriptions.Add(footerDesc);

            this.FlexGrid.Cols[0].Visible = true;
            this.FlexGrid.AutoSizeCols();
            this.FlexGrid.Refresh();
        }

        /// <summary>
        /// Draws a 3D pie in which each row of SummaryDataView is its own series with a single
        /// point. This lets each slice have its own color, label and tooltip. Slice sizes come from
        /// row[0], names from row[1], and percentages from each count divided by the sum of all
        /// counts.
        /// </summary>
        private void BuildPieChart(string title, string legend)
        {
            // The total feeds the percentage of each slice. It is computed before the loop, and
            // division happens only inside the loop, which runs only when rows exist.
            decimal total = base.SummaryDataView.ToTable().AsEnumerable().Sum(r => decimal.Parse(r["Count Per Category"].ToSafeString()));
            this.Chart.ChartArea.Inverted = true;
            this.Chart.ChartGroups[0].ChartType = Chart2DTypeEnum.Pie;
            this.Chart.ChartGroups[0].ChartData.SeriesList.Clear();
            // Group 1 is cleared as well so that series left by an earlier chart do not draw over
            // the pie.
            this.Chart.ChartGroups[1].ChartData.SeriesList.Clear();
            this.Chart.ChartLabels.LabelsCollection.Clear();

            this.Chart.ChartArea.Style.Border.BorderStyle = C1.Win.C1ChartBase.BorderStyleEnum.Solid;

            // Set up the default label style
            Style style = this.Chart.ChartLabels.DefaultLabelStyle;
            style.BackColor = SystemColors.Info;
            style.Opaque = true;
            style.Border.BorderStyle = C1.Win.C1ChartBase.BorderStyleEnum.Dot;

            // The Good/Fair/Poor palette covers up to four slices. More than four rows switch to
            // the second palette, and the colors are taken in row order by seriesCount.
            string[] colorValues = ModuleDashboardInfoBase.GoodFairPoorColorValues.ToArray();
            if (base.SummaryDataView.Count > 4)
                colorValues = ModuleDashboardInfoBase.ColorValues2.ToArray();

            int seriesCount = 0;
            foreach (DataRowView dRowView in base.SummaryDataView)
            {
                DataRow row = dRowView.Row;
                ChartDataSeries series1 = this.Chart.ChartGroups[0].ChartData.SeriesList.AddNewSeries();

                series1.PointData.Length = 1;
                decimal countPerCategory;
                decimal.TryParse(row[0].ToSafeString(), out countPerCategory);
                // For example, counts 30, 50 and 20 give a total of 100, so the first slice is 0.3
                // and is shown by the "P" format as about 30.00 %, with culture-dependent
                // formatting.
                string countPerCategoryPercentage = string.Format("{0:P}", (double)countPerCategory / (double)total);
                series1.Y[0] = countPerCategory;
                series1.Label = row[1].ToString() + " (" + countPerCategoryPercentage + ")";

                string hexColor = "";
                // A Good or Satisfactory slice always gets a fixed hex color regardless of its
                // position. Other slices take the palette color at their row index.
                if (row[1].ToSafeString().Equals("Satisfactory") || row[1].ToSafeString().Equals("Good"))
                    hexColor = "#189F74";
                else
                    hexColor = colorValues[seriesCount].ToString();

                int count;
                int.TryParse(row[0].ToSafeString(), out count);
                Color color = ColorTranslator.FromHtml(hexColor);
                series1.LineStyle.Color = color;
                string tooltipText = row[1].ToString();
                series1.TooltipText = tooltipText;

                // Each label is attached by data index to point 0 of the series just added.
                // Because every slice is a one-point series, this places one percentage label on
                // each slice.
                C1.Win.C1Chart.Label label = this.Chart.ChartLabels.LabelsCollection.AddNewLabel();
                label.AttachMethod = AttachMethodEnum.DataIndex;
                AttachMethodData amd = label.AttachMethodData;
                amd.GroupIndex = 0;
                amd.PointIndex = 0;
                amd.SeriesIndex = (int)seriesCount;
                label.Text = countPerCategoryPercentage;
                label.Compass = LabelCompassEnum.Center;
                label.Connected = true;
                // Connected with an offset of 25, each label sits outside its slice and is joined
                // to it by a line.
                label.Offset = 25;
                label.Visible = true;
                label.TooltipText = tooltipText;
                seriesCount++;
            }

            this.Chart.Header.Text = title;
            // Axes are hidden because a pie has no meaningful X or Y scale. The bar builders turn
            // them back on.
            this.Chart.ChartArea.AxisX.Visible = false;
            this.Chart.ChartArea.AxisY.Visible = false;
            this.Chart.Legend.Visible = true;
            this.Chart.Legend.Text = legend;

            // 3D is enabled here for the pie. The bar builders switch it off again when another
            // report is shown.
            this.Chart.ChartGroups.Group0.Use3D = true;
            this.Chart.ChartArea.PlotArea.View3D.Depth = 10;
            this.Chart.ChartArea.PlotArea.View3D.Elevation = 45;
            this.Chart.ToolTip.Enabled = true;
            this.Chart.ToolTip.PlotElement = PlotElementEnum.Text;
            this.Chart.Visible = true;
            this.Chart.Invalidate();
        }

        /// <summary>
        /// Draws a single, non-stacked bar series from the supplied arrays, using X as category
        /// labels and Y as heights. It also resets what the pie builder left behind: 3D, labels and
        /// the series of both groups.
        /// </summary>
        private void BuildBarChart(string header, string legend, string YChartLabel, decimal[] YChartData, string XChartLabel, string[] XChartData)
        {
            // Set up chart to have bar Graph
            ChartGroup chartGroup1 = this.Chart.ChartGroups.Group0;
            chartGroup1.ChartType = Chart2DTypeEnum.Bar;
            // The reference is taken before the clear below. Clear empties the same list, so the
            // series added afterwards still goes into group 0.
            ChartDataSeriesCollection seriesCollection = chartGroup1.ChartData.SeriesList;
            this.Chart.ChartGroups[0].ChartData.SeriesList.Clear();
            this.Chart.ChartGroups[1].ChartData.SeriesList.Clear();
            base.Chart.ChartGroups.Group0.Use3D = false;
            this.Chart.ChartLabels.LabelsCollection.Clear();

            ChartDataSeries series1 = seriesCollection.AddNewSeries();
            series1.Label = YChartLabel;

            // String X values are copied in as category labels, such as years, one per bar. They
            // are paired with Y by position, so both arrays must have the same length.
            series1.X.CopyDataIn(XChartData);
            series1.Y.CopyDataIn(YChartData);

            Area chartArea1 = this.Chart.ChartArea;
            chartArea1.AxisX.Text = XChartLabel;
            chartArea1.AxisY.Text = YChartLabel;
            this.Chart.ChartArea.AxisX.Visible = true;
            this.Chart.ChartArea.AxisY.Visible = true;
            // The Y axis is anchored at 0 so that the bar heights stay proportional to the counts.
            chartArea1.AxisY.Min = 0;

            this.Chart.Header.Visible = true;
            this.Chart.Header.Text = header;
            // The legend is hidden because the single series is already named on the Y axis.
            this.Chart.Legend.Visible = false;
            this.Chart.Legend.Text = legend;

        }

        /// <summary>
        /// Builds a stacked bar chart with one series per entry in Labels and one bar per material.
        /// Each series takes X from the Material column and Y from the column named by its label,
        /// so every bar's segments add up to that material's total bridge count.
        /// </summary>
        private void BuildGFPBarChart2(string header, string legend, string[] Labels, string YChartLabel, decimal[] YChartData, string XChartLabel, string[] XChartData)
        {
            DataTable dataTable = base.SummaryDataView.ToTable();
            // The colors are indexed by label position, so the Good/Fair/Poor palette needs at
            // least as many entries as Labels.
            string[] colorValues = ModuleDashboardInfoBase.GoodFairPoorColorValues.ToArray();

            // Set up chart to have bar Graph
            ChartGroup chartGroup1 = this.Chart.ChartGroups.Group0;
            chartGroup1.ChartType = Chart2DTypeEnum.Bar;
            chartGroup1.ChartData.SeriesList.Clear();
            // Stacking places each label's series on top of the previous one instead of side by
            // side.
            chartGroup1.Stacked = true;

            var Csearies = this.Chart.ChartGroups[0].ChartData.SeriesList.AddNewSeries();
            // This clear empties group 0 again, so only the series added in the loop below remain.
            this.Chart.ChartGroups[0].ChartData.SeriesList.Clear();
            this.Chart.ChartGroups[1].ChartData.SeriesList.Clear();
            base.Chart.ChartGroups.Group0.Use3D = false;
            this.Chart.ChartLabels.LabelsCollection.Clear();

            // The row-count test skips every series when the query returned nothing, leaving the
            // chart empty.
            for (int i = 0; i < Labels.Length && dataTable.Rows.Count > 0; i++)
            {
                var series1 = this.Chart.ChartGroups[0].ChartData.SeriesList.AddNewSeries();
                series1.Label = Labels[i];
                Color color = ColorTranslator.FromHtml(colorValues[i].ToString());

                series1.LineStyle.Color = color;
                // The material list is rebuilt on each pass, giving every series the same X
                // categories in the same row order, which stacking needs to line the segments up.
                string[] mat = dataTable.AsEnumerable().Select(row => row.Field<string>("Material")).ToArray();
                // The lambda captures i, and ToArray runs it right away, so each series reads its
                // own column before i changes.
                decimal[] conditionValues = dataTable.AsEnumerable().Select(row => Convert.ToDecimal(row[Labels[i]])).ToArray();
                series1.X.CopyDataIn(mat);
                series1.Y.CopyDataIn(conditionValues);
            }

            this.Chart.Invalidate();

            Area chartArea1 = this.Chart.ChartArea;
            chartArea1.AxisX.Text = XChartLabel;
            chartArea1.AxisY.Text = YChartLabel;
            this.Chart.ChartArea.AxisX.Visible = true;
            this.Chart.ChartArea.AxisY.Visible = true;
            chartArea1.AxisY.Min = 0;

            this.Chart.Header.Visible = true;
            this.Chart.Header.Text = header;
            // The legend is shown here, unlike in the plain bar chart, so that the stacked
            // condition colors can be told apart.
            this.Chart.Legend.Visible = true;
            this.Chart.Legend.Text = legend;

        }

        /// <summary>
        /// Works the same way as BuildGFPBarChart2, with the X categories read from the Design
        /// column instead of Material.
        /// </summary>
        private void BuildGFPBarChart3(string header, string legend, string[] Labels, string YChartLabel, decimal[] YChartData, string XChartLabel, string[] XChartData)
        {
            DataTable dataTable = base.SummaryDataView.ToTable();
            string[] colorValues = ModuleDashboardInfoBase.GoodFairPoorColorValues.ToArray();

            // Set up chart to have bar Graph
            ChartGroup chartGroup1 = this.Chart.ChartGroups.Group0;
            chartGroup1.ChartType = Chart2DTypeEnum.Bar;
            chartGroup1.ChartData.SeriesList.Clear();
            chartGroup1.Stacked = true;

            var Csearies = this.Chart.ChartGroups[0].ChartData.SeriesList.AddNewSeries();
            this.Chart.ChartGroups[0].ChartData.SeriesList.Clear();
            this.Chart.ChartGroups[1].ChartData.SeriesList.Clear();
            base.Chart.ChartGroups.Group0.Use3D = false;
            this.Chart.ChartLabels.LabelsCollection.Clear();

            for (int i = 0; i < Labels.Length && dataTable.Rows.Count > 0; i++)
            {
                var series1 = this.Chart.ChartGroups[0].ChartData.SeriesList.AddNewSeries();
                series1.Label = Labels[i];
                Color color = ColorTranslator.FromHtml(colorValues[i].ToString());

                series1.LineStyle.Color = color;
                // Design names are read in row order so that every stacked series shares the same
                // categories.
                string[] design = dataTable.AsEnumerable().Select(row => row.Field<string>("Design")).ToArray();
                // Each series takes its values from the column named by its label, such as Good or
                // Poor, and converts them to decimal.
                decimal[] conditionValues = dataTable.AsEnumerable().Select(row => Convert.ToDecimal(row[Labels[i]])).ToArray();
                series1.X.CopyDataIn(design);
                series1.Y.CopyDataIn(conditionValues);
            }

            // Invalidate asks the chart to repaint with the new series.
            this.Chart.Invalidate();

            Area chartArea1 = this.Chart.ChartArea;
            chartArea1.AxisX.Text = XChartLabel;
            chartArea1.AxisY.Text = YChartLabel;
            this.Chart.ChartArea.AxisX.Visible = true;
            this.Chart.ChartArea.AxisY.Visible = true;
            chartArea1.AxisY.Min = 0;

            this.Chart.Header.Visible = true;
            this.Chart.Header.Text = header;
            this.Chart.Legend.Visible = true;
            this.Chart.Legend.Text = legend;

        }

        private string CreateLegendTitle()
        {
            string mileageType = "Mileage Type: " + base.MileType;
            string roadClass = "\r\nRoad Class: " + base.RoadClass;
            string roadType = "\r\nRoad Type: " + base.RoadType;
            string roadOwnership = "\r\nRoad Ownership: " + base.RoadOwnership;
            string legendTitle = "";

            return legendTitle;
        }

        /// <summary>
        /// Appends one aggregate definition to the given footer description, with the column name,
        /// caption and aggregate type supplied by the caller.
        /// </summary>
        private void CreateFooter(FooterDescription footerDescription, string propertyName, string caption, AggregateEnum aggregate)
        {
            AggregateDefinition aggDef = new AggregateDefinition();
            aggDef.PropertyName = propertyName;
            aggDef.Caption = caption;
            aggDef.Aggregate = aggregate;
            footerDescription.Aggregates.Add(aggDef);
        }

        private void GenerateReportDataSet(string storedProcName, List<object> parmsList)
        {
        }
        #endregion

    }
}
