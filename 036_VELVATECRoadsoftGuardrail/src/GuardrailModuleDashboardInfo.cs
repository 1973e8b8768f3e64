/*
 * Builds the guardrail dashboard. For the selected summary report it rebuilds an options property
 * grid bound to this object's filter properties, runs one parameterized SQL aggregate and binds
 * the result to a FlexGrid with sum footers. It also feeds one numeric column to a bar chart.
 * PopulateSummaryDataView is the entry point: it first copies the enabled state of any existing
 * year properties into FromYearEnabled and ToYearEnabled, then dispatches on the selected report
 * ID to one of five populate methods. Each populate method clears and rebuilds the options grid,
 * so filter values are kept in this object's properties, not in the grid. A lookup filter at ID -1
 * ("All") or a disabled year is sent as DBNull, which each query's IS NULL test treats as no
 * filter.
 */
using C1.Win.C1FlexGrid;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Drawing;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DALUtils;
using DAL = DALRINOR.Common.DB.PCL.DALUtils.DAL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL.PropertyControl;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.SmartPropertyGrid.UI.DropDown;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using static VELVATEC.Roadsoft.Core.CoreUtils;
using VELVATEC.Roadsoft.Core.Reports;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Guardrail.OM;
using VELVATEC.Roadsoft.Road.OM;
using VisualHint.SmartPropertyGrid;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Roadsoft.Guardrail.Properties;
using static VELVATEC.Roadsoft.Core.CoreUtils;

namespace VELVATEC.Roadsoft.Guardrail
{
    /// <summary>
    /// Supplies the base dashboard with the guardrail report list, the options for each report and
    /// the data for each report. Every filter property raises OnPropertyChanged only when its value
    /// actually changes.
    /// </summary>
    internal class GuardrailModuleDashboardInfo : ModuleDashboardInfoBase
    {
        /// <summary>
        /// Property IDs for the options grid. PopulateSummaryDataView finds the From Year and To
        /// Year properties by these values. The Color Chart property and the Chart Settings
        /// subcategory use 6 and 7, which are outside this range.
        /// </summary>
        enum ChartOptions
        {
            WorkType = 0,
            FromYear = 1,
            ToYear = 2,
            Purpose = 3,
            LegalSystem = 4,
            LengthSource = 5
        };

        /// <summary>
        /// Choices for the Chart Length dropdown. Their IDs 0 to 3 are compared with ChartLength.ID
        /// to pick the result column that feeds the chart, and each text matches a column alias in
        /// the length query.
        /// </summary>
        public readonly LookupValue UserFeet = new LookupValue(0, "User (Feet)");
        public readonly LookupValue CalcFeet = new LookupValue(1, "Calculated (Feet)");
        public readonly LookupValue UserMiles = new LookupValue(2, "User (Miles)");
        public readonly LookupValue CalcMiles = new LookupValue(3, "Calculated (Miles)");

        /// <summary>
        /// Backing field for ChartLength. It stays null until the first read, when the getter puts
        /// in a new value with ID 0.
        /// </summary>
        private LookupValue _ChartLength = null;
        /// <summary>
        /// Root "Options" category of the options grid. It is replaced on every populate because
        /// OptionsPropertyGrid.Clear discards the previous one.
        /// </summary>
        private PropertyEnumerator _RootEnum;
        /// <summary>
        /// Set with an as cast, so it is null when the engine passed to the constructor is some
        /// other ReportEngine type.
        /// </summary>
        private GuardrailReportEngine _GuardrailReportEngine;

        private static string[] GoodFairPoorColorValues = new string[] { "#979797", "#189F74", "#EEE640", "#8E2E29" };

        private static string[] ColorValues2 = new string[]
            {
                "#979797",
                "#258282",
                "#07D4A1",
                "#99FFFF",
                "#66CCFF",
                "#78ADF5",
                "#6375E6",
                "#2F5D9B",
                "#0066CC",
                "#3038C7",
                "#282E5B",
                "#b8cdab",
                "#fbf2c4",
                "#faaa93",
                "#82a1bf",
                "#FF2F80",
                "#D782A0",
                "#3E706D",
                "#EEC194",
                "#809693",
                "#1B4400",
                "#4A3B53",
                "#61615A",
                "#FFAA92",
                "#FF90C9",
                "#B903AA",
                "#D16100",
                "#7B4F4B",
                "#A1C299",
                "#372101",
                "#FFB500",
                "#C0B9B2",
                "#C2FF99",
                "#001E09",
                "#6F0062",
                "#EEC3FF",
                "#456D75",
                "#B77B68",
                "#7A87A1",
                "#788D66"
            };


        /// <summary>
        /// Starts the three lookup filters at ID -1 "All". The populate methods treat any negative
        /// ID as no filter. The city/township populates read Purpose.ID and LegalSystem.ID without
        /// a null check, so these defaults must be in place before the first populate.
        /// </summary>
        internal GuardrailModuleDashboardInfo(ViewManager viewManager, ReportEngine reportEngine)
            : base(viewManager, reportEngine)
        {
            WorkType = new WorkTypeLookupValue(-1, "All");
            Purpose = new PurposeLookupValue(-1, "All");
            LegalSystem = new LegalSystemLookupValue(-1, "All");
            _GuardrailReportEngine = reportEngine as GuardrailReportEngine;
        }

        /// <summary>
        /// Decides whether the From Year bound is applied. PopulateSummaryDataView refreshes it
        /// from the grid property's enabled state before each rebuild, and the work order,
        /// inspection and maintenance populates send FromYear to SQL only while this is true.
        /// </summary>
        public bool FromYearEnabled
        {
            get { return _FromYearEnabled; }
            set
            {
                // The comparison keeps a same-value assignment from raising OnPropertyChanged, so
                // a refresh from the grid that finds no change stays silent.
                if (_FromYearEnabled != value)
                {
                    _FromYearEnabled = value;
                    OnPropertyChanged("FromYearEnabled");
                }
            }
        }

        public bool ToYearEnabled
        {
            get { return _ToYearEnabled; }
            set
            {
                if (_ToYearEnabled != value)
                {
                    _ToYearEnabled = value;
                    OnPropertyChanged("ToYearEnabled");
                }
            }
        }


        /// <summary>
        /// Builds a new map on each read, from report descriptors to the captions shown in the
        /// summary list. Each descriptor is made from a GuardrailReportID name, and
        /// PopulateSummaryDataView parses the selected ID back into that enum to pick a populate
        /// method.
        /// </summary>
        public override Dictionary<ReportInfo, string> SummaryList
        {
            get
            {
                Dictionary<ReportInfo, string> m = new Dictionary<ReportInfo, string>();
                m.Add(ReportInfo.GetReportInfo(RoadsoftLayerType.Guardrail, GuardrailReportEngine.GuardrailReportID.CityTownship.ToString()), "City/Township");
                m.Add(ReportInfo.GetReportInfo(RoadsoftLayerType.Guardrail, GuardrailReportEngine.GuardrailReportID.GuardrailWorkOrder.ToString()), "Work Order");
                m.Add(ReportInfo.GetReportInfo(RoadsoftLayerType.Guardrail, GuardrailReportEngine.GuardrailReportID.Inspection.ToString()), "Inspection");
                m.Add(ReportInfo.GetReportInfo(RoadsoftLayerType.Guardrail, GuardrailReportEngine.GuardrailReportID.MaintHist.ToString()), "Maintenance");
                m.Add(ReportInfo.GetReportInfo(RoadsoftLayerType.Guardrail, GuardrailReportEngine.GuardrailReportID.LenSum.ToString()), "Length by City/Township");
                return m;
            }
        }
        public override void FlexGrid_SelChange(object sender, EventArgs e)
        {
            // Row -1 means there is no current row, and with fewer than two columns no data is
            // bound yet, so the handler stops early in both cases.
            if (FlexGrid.Row == -1)
                return;
            if (FlexGrid.Cols.Count < 2)
                return;

            GuardrailReportEngine.GuardrailReportID report;
            Enum.TryParse(SelectedSummaryItemKey.ID, true, out report);
        }
        /// <summary>
        /// Shows a warning dialog owned by PrintButton instead of printing anything.
        /// </summary>
        public override void PrintButton_Click(object sender, EventArgs e)
        {
            MessageBox.Show(PrintButton, "Printing Not yet available", "Printing for this module is currently unavailable.",
                         MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        /// <summary>
        /// Refreshes the options grid, the data view, the footers and the chart for the selected
        /// summary report.
        /// </summary>
        public override void PopulateSummaryDataView()
        {
            // Reads the enabled state of the existing year properties before the chosen populate
            // method clears the grid. The rebuilt year properties take their state from
            // FromYearEnabled and ToYearEnabled, so without this step a change in the grid would
            // be lost on each rebuild. If the current grid has no such property, as after a
            // city/township report, Property is null and the stored value stays.
            PropertyEnumerator fromYear = OptionsPropertyGrid.FindProperty((int)ChartOptions.FromYear);
            if (fromYear.Property != null)
                FromYearEnabled = fromYear.Property.Enabled;
            PropertyEnumerator toYear = OptionsPropertyGrid.FindProperty((int)ChartOptions.ToYear);
            if (toYear.Property != null)
                ToYearEnabled = toYear.Property.Enabled;


            GuardrailReportEngine.GuardrailReportID report;
            // The parse ignores case and its bool result is not checked. An ID that does not parse
            // leaves report at the enum's default value, and the switch then runs whichever case
            // matches that value, if any.
            Enum.TryParse(SelectedSummaryItemKey.ID, true, out report);
            switch (report)
            {
              
                case GuardrailReportEngine.GuardrailReportID.GuardrailWorkOrder:
                    PopulateSummaryDataView_WorkOrder();
                    break;
                case GuardrailReportEngine.GuardrailReportID.Inspection:
                    PopulateSummaryDataView_Inspection();
                    break;
                case GuardrailReportEngine.GuardrailReportID.MaintHist:
                    PopulateSummaryDataView_Maintenance();
                    break;
                case GuardrailReportEngine.GuardrailReportID.CityTownship:
                    PopulateSummaryDataView_CityTownship();
                    break;
                case GuardrailReportEngine.GuardrailReportID.LenSum:
                    PopulateSummaryDataView_LengthByCityTownship();
                    break;
            }
        }

        /// <summary>
        /// Work order report: counts completed work order rows per completion year, optionally
        /// limited to one work type and an inclusive year range.
        /// </summary>
        private void PopulateSummaryDataView_WorkOrder()
        {
            OptionsPropertyGrid.Clear();
            _RootEnum = OptionsPropertyGrid.AppendRootCategory((int)ChartOptions.WorkType, "Options");

            // Copies the lookup and puts an ID -1 "All" entry first. Choosing that entry makes the
            // setup below send @WorkType as DBNull.
            List<WorkTypeLookupValue> wType = OM.Lookups.WorkTypeLookup.ToList();
            wType.Insert(0, new WorkTypeLookupValue(-1, "All"));

            var prop = OptionsPropertyGrid.AppendProperty(_RootEnum, (int)ChartOptions.WorkType, "Work Type", this, "WorkType", "Work Type Lookup",
                        new PropertyValueDisplayedAsAttribute(false, wType.ToArray()));

            OptionsPropertyGrid.SelectAndFocusProperty(prop, false);

            var fromYearProperty = OptionsPropertyGrid.AppendProperty(_RootEnum, (int)ChartOptions.FromYear, "From Year", this,
                "FromYear", "From Year");
            // The validator accepts only years from 1900 to the current year. The upper limit is
            // fixed when the grid is built, so it moves on only at the next rebuild.
            fromYearProperty.Property.Value.Validator = new PropertyValidatorMinMaxEx(1900, DateTime.Now.Year);
            // Sets the property's manually-disabled flag, then applies the saved enabled state.
            // PopulateSummaryDataView reads that state back before the next rebuild, which carries
            // the year toggles across refreshes.
            OptionsPropertyGrid.SetManuallyDisabled(fromYearProperty, true);
            OptionsPropertyGrid.EnableProperty(fromYearProperty, FromYearEnabled);

            var toYearProperty = OptionsPropertyGrid.AppendProperty(_RootEnum, (int)ChartOptions.ToYear, "To Year", this,
                "ToYear", "To Year");
            toYearProperty.Property.Value.Validator = new PropertyValidatorMinMaxEx(1900, DateTime.Now.Year);
            OptionsPropertyGrid.SetManuallyDisabled(toYearProperty, true);
            OptionsPropertyGrid.EnableProperty(toYearProperty, ToYearEnabled);

            // The subcategory uses ID 7 and the Color Chart property uses ID 6, so neither clashes
            // with the ChartOptions IDs searched in PopulateSummaryDataView.
            OptionsPropertyGrid.AppendSubCategory(_RootEnum, 7, "Chart Settings");

            var colorChartProperty = OptionsPropertyGrid.AppendProperty(_RootEnum, 6, "Color Chart", this,
               "ColorChart_OnOff", "");
            // Shows ColorChart_OnOff as a checkbox, not as an editable text value.
            colorChartProperty.Property.Feel = OptionsPropertyGrid.GetRegisteredFeel("checkbox");
            colorChartProperty.Property.Look = new PropertyCheckboxLook();


            var isLane = MileType == "Lane";

            List<object> param = new List<object>();
            param.Add("@IsLaneMileage");
            param.Add(isLane);
            param.Add("@IsFiltered");
            param.Add(false);

            FlexGrid.Footers.Fixed = false;

            // COUNT(*) counts joined rows, so a work order linked to several GRAIL_WOGrail rows
            // counts once per linked row. Only orders whose status equals 2 are included. Each "@X
            // IS NULL OR" clause turns its filter off when the parameter is DBNull. The year is
            // cast to four-character text so it serves directly as a label.
            string sql = @"SELECT
                           CAST(YEAR(wo.ComplDate) AS VARCHAR(4)) AS [Year],
                           COUNT(*) AS [WorkOrder]
                        FROM
                           dbo.GRAIL_WorkOrder wo 
                           INNER JOIN dbo.GRAIL_WOGrail gwo ON wo.ID = gwo.WOItemID
                         WHERE
                             wo.status = 2
                             AND (@WorkType IS NULL OR gwo.Activity = @WorkType)
                             AND (@FromYear IS NULL OR YEAR(wo.ComplDate) >= @FromYear)
                             AND (@ToYear IS NULL OR YEAR(wo.ComplDate) <= @ToYear)
                        GROUP BY
                           YEAR(wo.ComplDate)
                        ORDER BY
                           [Year];";

            // A null WorkType or a negative ID means "All": lookupID stays null and the query gets
            // no work type condition.
            int? lookupID = null;
            if ((WorkType != null) && (WorkType.ID >= 0))
                lookupID = WorkType.ID;

            // Year bounds are sent only when enabled. For example, FromYear 2018 enabled and
            // ToYear disabled send @FromYear 2018 and @ToYear DBNull, which returns every
            // completion year from 2018 on.
            int? fromVal = null;
            if (FromYearEnabled)
                fromVal = FromYear;
            int? toVal = null;
            if (ToYearEnabled)
                toVal = ToYear;



            // The array alternates parameter names and values. Turning null into DBNull.Value is
            // what makes the SQL's IS NULL tests pass for a filter that is not set.
            object[] paramList = new object[] { "@WorkType", lookupID ?? (object)DBNull.Value,
                                                "@FromYear", fromVal ?? (object)DBNull.Value,
                                                "@ToYear", toVal ?? (object)DBNull.Value
            };

            // Replaces SummaryDataView. The grid binding and the chart arrays below both read from
            // this one view.
            SummaryDataView = new DataView(DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, paramList));

            var xName = new List<string>();
            var LaneMileage = new List<decimal>();

            // Each result row gives one bar: the year text is the label and the count is converted
            // to decimal, the element type passed to BuildBarChart.
            foreach (DataRowView row in SummaryDataView)
            {
                var year = row["Year"].ToString();
                var val = (decimal)Convert.ToInt32(row["WorkOrder"]);

                xName.Add(year);
                LaneMileage.Add(val);
            }

            // When no rows come back, one zero bar labelled 2025 is added so the chart still gets
            // non-empty arrays. The grid itself stays empty.
            if(SummaryDataView.Count == 0)
            {
                xName.Add("2025");
                LaneMileage.Add(0);
            }

            string[] xNameArray = xName.ToArray();
            decimal[] laneMileageArray = LaneMileage.ToArray();

            // The existing footer descriptions are cleared before the new one is added, so
            // repeated populates do not stack footer rows.
            FlexGrid.DataSource = SummaryDataView;
            FlexGrid.Footers.Descriptions.Clear();

            var footer = new FooterDescription();

            BuildBarChart("Bar", "Completed Work Orders",
                "","Work Orders", laneMileageArray, "Year", xNameArray);

            // Sums the WorkOrder column, giving the total count across all listed years.
            CreateFooter(footer, "WorkOrder", "", AggregateEnum.Sum);
            FlexGrid.Footers.Descriptions.Add(footer);

            FlexGrid.Cols[0].Visible = true;

            // Sizes the columns after binding so their widths fit the new data.
            FlexGrid.AutoSizeCols();
            FlexGrid.Refresh();
        }

        /// <summary>
        /// Inspection report: counts GRAIL_Inspection rows per inspection year, with the same
        /// optional inclusive year range. No work type option is offered here.
        /// </summary>
        private void PopulateSummaryDataView_Inspection()
        {
            OptionsPropertyGrid.Clear();
            _RootEnum = OptionsPropertyGrid.AppendRootCategory((int)ChartOptions.WorkType, "Options");

            var fromYearProperty = OptionsPropertyGrid.AppendProperty(_RootEnum, (int)ChartOptions.FromYear, "From Year", this,
                "FromYear", "From Year");
            fromYearProperty.Property.Value.Validator = new PropertyValidatorMinMaxEx(1900, DateTime.Now.Year);
            OptionsPropertyGrid.SetManuallyDisabled(fromYearProperty, true);
            OptionsPropertyGrid.EnableProperty(fromYearProperty, FromYearEnabled);

            var toYearProperty = OptionsPropertyGrid.AppendProperty(_RootEnum, (int)ChartOptions.ToYear, "To Year", this,
                "ToYear", "To Year");
            toYearProperty.Property.Value.Validator = new PropertyValidatorMinMaxEx(1900, DateTime.Now.Year);
            OptionsPropertyGrid.SetManuallyDisabled(toYearProperty, true);
            OptionsPropertyGrid.EnableProperty(toYearProperty, ToYearEnabled);

            OptionsPropertyGrid.AppendSubCategory(_RootEnum, 7, "Chart Settings");

            var colorChartProperty = OptionsPropertyGrid.AppendProperty(_RootEnum, 6, "Color Chart", this,
               "ColorChart_OnOff", "");
            colorChartProperty.Property.Feel = OptionsPropertyGrid.GetRegisteredFeel("checkbox");
            colorChartProperty.Property.Look = new PropertyCheckboxLook();


            FlexGrid.Footers.Fixed = false;

            // There is no join, so each inspection row counts once. Rows with a NULL InspectDate
            // form their own group when both bounds are off, and their Year value becomes an empty
            // label below.
            string sql = @"SELECT
                           CAST(YEAR([InspectDate]) AS VARCHAR(4)) AS[Year],
                           COUNT(*) AS [Inspection]
                        FROM
                           dbo.GRAIL_Inspection
                        WHERE
                           (@FromYear IS NULL OR YEAR([InspectDate]) >= @FromYear)
                           AND (@ToYear IS NULL OR YEAR([InspectDate]) <= @ToYear)
                        GROUP BY
                           YEAR([InspectDate])
                        ORDER BY
                           [Year];";

            // Each bound is sent only while its enabled flag is true; otherwise the query gets
            // DBNull for it.
            int? fromVal = null;
            if (FromYearEnabled)
                fromVal = FromYear;
            int? toVal = null;
            if (ToYearEnabled)
                toVal = ToYear;



            object[] paramList = new object[] { 
                                                "@FromYear", fromVal ?? (object)DBNull.Value,
                                                "@ToYear", toVal ?? (object)DBNull.Value
            };

            SummaryDataView = new DataView(DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, paramList));

            var xName = new List<string>();
            var LaneMileage = new List<decimal>();

            foreach (DataRowView row in SummaryDataView)
            {
                var year = row["Year"].ToString();
                var val = (decimal)Convert.ToInt32(row["Inspection"]);

                xName.Add(year);
                LaneMileage.Add(val);
            }

            // Adds one zero bar labelled 2025 when nothing matches, so the chart is not given
            // empty arrays.
            if (SummaryDataView.Count == 0)
            {
                xName.Add("2025");
                LaneMileage.Add(0);
            }

            string[] xNameArray = xName.ToArray();
            decimal[] laneMileageArray = LaneMileage.ToArray();

            FlexGrid.DataSource = SummaryDataView;
            FlexGrid.Footers.Descriptions.Clear();

            var footer = new FooterDescription();

            BuildBarChart("Bar", "Completed Inspections",
                "", "Inspections", laneMileageArray, "Year", xNameArray);

            // Sums the Inspection column to total the inspections shown.
            CreateFooter(footer, "Inspection", "", AggregateEnum.Sum);
            FlexGrid.Footers.Descriptions.Add(footer);

            FlexGrid.Cols[0].Visible = true;

            FlexGrid.AutoSizeCols();
            FlexGrid.Refresh();
        }

        /// <summary>
        /// Maintenance report: counts GRAIL_Maintenance rows per work year within the optional
        /// inclusive year range.
        /// </summary>
        private void PopulateSummaryDataView_Maintenance()
        {
            OptionsPropertyGrid.Clear();
            _RootEnum = OptionsPropertyGrid.AppendRootCategory((int)ChartOptions.WorkType, "Options");

            var fromYearProperty = OptionsPropertyGrid.AppendProperty(_RootEnum, (int)ChartOptions.FromYear, "From Year", this,
                "FromYear", "From Year");
            fromYearProperty.Property.Value.Validator = new PropertyValidatorMinMaxEx(1900, DateTime.Now.Year);
            OptionsPropertyGrid.SetManuallyDisabled(fromYearProperty, true);
            OptionsPropertyGrid.EnableProperty(fromYearProperty, FromYearEnabled);
            // The From Year property also gets the maskededit feel here, set after its enabled
            // state is applied. To Year keeps its default feel.
            fromYearProperty.Property.Feel = OptionsPropertyGrid.GetRegisteredFeel("maskededit");

            var toYearProperty = OptionsPropertyGrid.AppendProperty(_RootEnum, (int)ChartOptions.ToYear, "To Year", this,
                "ToYear", "To Year");
            toYearProperty.Property.Value.Validator = new PropertyValidatorMinMaxEx(1900, DateTime.Now.Year);
            OptionsPropertyGrid.SetManuallyDisabled(toYearProperty, true);
            OptionsPropertyGrid.EnableProperty(toYearProperty, ToYearEnabled);

            OptionsPropertyGrid.AppendSubCategory(_RootEnum, 7, "Chart Settings");

            var colorChartProperty = OptionsPropertyGrid.AppendProperty(_RootEnum, 6, "Color Chart", this,
               "ColorChart_OnOff", "");
            colorChartProperty.Property.Feel = OptionsPropertyGrid.GetRegisteredFeel("checkbox");
            colorChartProperty.Property.Look = new PropertyCheckboxLook();

            FlexGrid.Footers.Fixed = false;

            // Has the same shape as the inspection query but groups and filters on WorkDate. Each
            // maintenance row counts once.
            string sql = @" SELECT
                           CAST(YEAR([WorkDate]) AS VARCHAR(4)) AS[Year],
                           COUNT(*) AS [Maintenance]
                        FROM
                           dbo.GRAIL_Maintenance
                        WHERE
                           (@FromYear IS NULL OR YEAR([WorkDate]) >= @FromYear)
                           AND (@ToYear IS NULL OR YEAR([WorkDate]) <= @ToYear)
                        GROUP BY
                           YEAR([WorkDate])
                        ORDER BY
                           [Year];";

            int? fromVal = null;
            if (FromYearEnabled)
                fromVal = FromYear;
            int? toVal = null;
            if (ToYearEnabled)
                toVal = ToYear;



            object[] paramList = new object[] {
                                                "@FromYear", fromVal ?? (object)DBNull.Value,
                                                "@ToYear", toVal ?? (object)DBNull.Value
            };

            SummaryDataView = new DataView(DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, paramList));

            var xName = new List<string>();
            var LaneMileage = new List<decimal>();

            foreach (DataRowView row in SummaryDataView)
            {
                var year = row["Year"].ToString();
                var val = (decimal)Convert.ToInt32(row["Maintenance"]);

                xName.Add(year);
                LaneMileage.Add(val);
            }

            // With no matching rows, one zero bar labelled 2025 keeps the chart arrays non-empty.
            if (SummaryDataView.Count == 0)
            {
                xName.Add("2025");
                LaneMileage.Add(0);
            }

            string[] xNameArray = xName.ToArray();
            decimal[] laneMileageArray = LaneMileage.ToArray();

            FlexGrid.DataSource = SummaryDataView;
            FlexGrid.Footers.Descriptions.Clear();

            var footer = new FooterDescription();

            BuildBarChart("Bar", "Completed Maintenance",
                "", "Inspections", laneMileageArray, "Year", xNameArray);

            // Sums the Maintenance column for the footer total.
            CreateFooter(footer, "Maintenance", "", AggregateEnum.Sum);
            FlexGrid.Footers.Descriptions.Add(footer);

            FlexGrid.Cols[0].Visible = true;

            FlexGrid.AutoSizeCols();
            FlexGrid.Refresh();
        }

        /// <summary>
        /// City/township report: counts guardrails per city/township description, filtered by
        /// purpose and legal system. This report has no year options, so PopulateSummaryDataView
        /// keeps its earlier year flags while it is shown.
        /// </summary>
        private void PopulateSummaryDataView_CityTownship()
        {
            OptionsPropertyGrid.Clear();
            _RootEnum = OptionsPropertyGrid.AppendRootCategory((int)ChartOptions.WorkType, "Options");


            // Puts an ID -1 "All" entry first so the purpose filter can be turned off from the
            // dropdown.
            List<PurposeLookupValue> pType = OM.Lookups.PurposeLookup.ToList();
            pType.Insert(0, new PurposeLookupValue(-1, "All"));

            OptionsPropertyGrid.AppendProperty(_RootEnum,(int)ChartOptions.Purpose, "Purpose", this, "Purpose", "Purpose",
                        new PropertyValueDisplayedAsAttribute(false, pType.ToArray()));

            // Takes the legal system choices from the Road lookups. The query compares them with
            // the segment's FW_Act51 code.
            List<LegalSystemLookupValue> lType = Road.OM.Lookups.LegalSystemLookup.ToList();
            lType.Insert(0, new LegalSystemLookupValue(-1, "All"));

            OptionsPropertyGrid.AppendProperty(_RootEnum, (int)ChartOptions.LegalSystem, "Legal System", this, "LegalSystem", "Legal System",
                        new PropertyValueDisplayedAsAttribute(false, lType.ToArray()));

            OptionsPropertyGrid.AppendSubCategory(_RootEnum, 7, "Chart Settings");

            var colorChartProperty = OptionsPropertyGrid.AppendProperty(_RootEnum, 6, "Color Chart", this,
               "ColorChart_OnOff", "");
            colorChartProperty.Property.Feel = OptionsPropertyGrid.GetRegisteredFeel("checkbox");
            colorChartProperty.Property.Look = new PropertyCheckboxLook();

            FlexGrid.Footers.Fixed = false;

            // The inner joins drop any guardrail whose segment, FIPS city code, purpose code or
            // Act51 code has no matching lookup row. The purpose and act joins only filter and add
            // no columns. Rows are grouped by description, so codes that share one description
            // merge into one row.
            string sql = @" SELECT
                           fips.[Description] AS [City/Township],
                           COUNT(*) AS [Guardrails]
                        FROM
                           [dbo].[GRAIL] grail
                        INNER JOIN [dbo].[FW_FWSegMst] fwSeg
                           ON grail.[FWSegID] = fwSeg.[ID]
                        INNER JOIN [dbo].[zlkFW_FIPS] fips
                           ON fwSeg.[CityTwpL] = fips.[FIPSCODE]
                        INNER JOIN [dbo].[zlkGRAIL_Purpose] purpose
                           ON grail.[Purpose] = purpose.[Code]
                        INNER JOIN [dbo].[zlkROAD_Act51] act
                           ON fwSeg.[FW_Act51] = act.[Code]
                        WHERE
                           (@Purpose IS NULL OR grail.[Purpose] = @Purpose)
                           AND (@LegalSystem IS NULL OR fwSeg.[FW_Act51] = @LegalSystem)
                        GROUP BY
                           fips.[Description]
                        ORDER BY
                           [City/Township];";

            PurposeLookupValue purpVal = null;
            // Purpose.ID is read directly, which relies on the constructor's -1 default. With
            // "All" chosen, purpVal stays null and @Purpose is sent as DBNull.
            if (Purpose.ID >= 0)
                purpVal = Purpose;

            LegalSystemLookupValue legalVal = null;
            if (LegalSystem.ID >= 0)
                legalVal = LegalSystem;

            // Only the lookup's ID goes to the database, since the query compares it with the
            // stored codes.
            object[] paramList = new object[] { "@Purpose", purpVal == null ? (object)DBNull.Value : (object)purpVal.ID,
                                                "@LegalSystem", legalVal == null ? (object)DBNull.Value : (object)legalVal.ID
            };

            SummaryDataView = new DataView(DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, paramList));

            var xName = new List<string>();
            var LaneMileage = new List<decimal>();

            foreach (DataRowView row in SummaryDataView)
            {
                var cityTwp = row["City/Township"].ToString();
                var val = Convert.ToInt32(row["Guardrails"]);
                xName.Add(cityTwp);
                LaneMileage.Add((decimal)val);
            }

            // When nothing matches, an unlabelled zero bar is added so the chart still has one
            // point.
            if (SummaryDataView.Count == 0)
            {
                xName.Add("");
                LaneMileage.Add(0);
            }

            string[] xNameArray = xName.ToArray();
            decimal[] laneMileageArray = LaneMileage.ToArray();

            FlexGrid.DataSource = SummaryDataView;
            FlexGrid.Footers.Descriptions.Clear();

            var footer = new FooterDescription();

            BuildBarChart("Bar", "Guardrails",
                            "", "Guardrails", laneMileageArray, "City/Township", xNameArray);

            // Sums the Guardrails column, giving the total count over all listed cities and
            // townships.
            CreateFooter(footer, "Guardrails", "", AggregateEnum.Sum);
            FlexGrid.Footers.Descriptions.Add(footer);

            FlexGrid.Cols[0].Visible = true;

            FlexGrid.AutoSizeCols();
            FlexGrid.Refresh();
        }

        /// <summary>
        /// Length report: sums guardrail length per ownership description in four columns, user and
        /// calculated, in feet and in miles. The chart shows the one column chosen by ChartLength.
        /// </summary>
        private void PopulateSummaryDataView_LengthByCityTownship()
        {
            OptionsPropertyGrid.Clear();
            _RootEnum = OptionsPropertyGrid.AppendRootCategory((int)ChartOptions.WorkType, "Options");

            // Chart Length
            var isLengthUser = new List<LookupValue>();
            // Each insert at index 0 pushes the earlier ones down, so the dropdown order ends as
            // User (Feet), Calculated (Feet), User (Miles), Calculated (Miles).
            isLengthUser.Insert(0, CalcMiles);
            isLengthUser.Insert(0, UserMiles);
            isLengthUser.Insert(0, CalcFeet);
            isLengthUser.Insert(0, UserFeet);

            OptionsPropertyGrid.AppendProperty(_RootEnum, (int)ChartOptions.LengthSource, "Chart Length", this, "ChartLength", "Chart Length",
                        new PropertyValueDisplayedAsAttribute(false, isLengthUser.ToArray()));

            // Purpose
            List<PurposeLookupValue> pType = OM.Lookups.PurposeLookup.ToList();
            pType.Insert(0, new PurposeLookupValue(-1, "All"));

            OptionsPropertyGrid.AppendProperty(_RootEnum, (int)ChartOptions.Purpose, "Purpose", this, "Purpose", "Purpose",
                        new PropertyValueDisplayedAsAttribute(false, pType.ToArray()));

            // Legal System
            List<LegalSystemLookupValue> lType = Road.OM.Lookups.LegalSystemLookup.ToList();
            lType.Insert(0, new LegalSystemLookupValue(-1, "All"));

            OptionsPropertyGrid.AppendProperty(_RootEnum, (int)ChartOptions.LegalSystem, "Legal System", this, "LegalSystem", "Legal System",
                        new PropertyValueDisplayedAsAttribute(false, lType.ToArray()));

            OptionsPropertyGrid.AppendSubCategory(_RootEnum, 7, "Chart Settings");

            var colorChartProperty = OptionsPropertyGrid.AppendProperty(_RootEnum, 6, "Color Chart", this,
               "ColorChart_OnOff", "");
            colorChartProperty.Property.Feel = OptionsPropertyGrid.GetRegisteredFeel("checkbox");
            colorChartProperty.Property.Look = new PropertyCheckboxLook();

            FlexGrid.Footers.Fixed = false;

            // UserLength is scaled by a fixed factor per LengthUnit code, with 5280 between feet
            // and miles. For example, UserLength 2 with code 4 adds 10560 feet and 2 miles. A code
            // outside the four listed gives NULL, which SUM skips. A group with no matching codes
            // returns NULL. CalcLength is summed as miles, and that sum times 5280 gives feet.
            // Each guardrail is credited to every ROAD_Segment on its FWSegID whose Bmp to Emp
            // range contains its RefEndMP.
            string sql = @" SELECT
                              [zlkROAD_Ownership].[Description] AS [City/Township],
                              CAST(ROUND(SUM(
	                              CASE LengthUnit
		                              WHEN 2 THEN GRAIL.UserLength
		                              WHEN 4 THEN GRAIL.UserLength*5280
		                              WHEN 7 THEN GRAIL.UserLength*3.28084
		                              WHEN 8 THEN GRAIL.UserLength*3280.84
	                              END),5) AS DECIMAL(12,3)) as [User (Feet)], 
	                           ROUND(SUM(GRAIL.CalcLength)*5280,0) as [Calculated (Feet)],
	                           CAST(ROUND(SUM(CASE LengthUnit
		                           WHEN 2 THEN GRAIL.UserLength/5280
		                           WHEN 4 THEN GRAIL.UserLength
		                           WHEN 7 THEN GRAIL.UserLength*(3.2808/5280)
		                           WHEN 8 THEN GRAIL.UserLength*(3280.8/5280)
	                           END),5) AS DECIMAL(12,3)) as [User (Miles)], 
                              SUM(GRAIL.CalcLength) as [Calculated (Miles)]
                           FROM
                              [dbo].[GRAIL] grail
                           INNER JOIN [dbo].[FW_FWSegMst] fwSeg
                              ON grail.[FWSegID] = fwSeg.[ID]
                           INNER JOIN [dbo].[zlkGRAIL_Purpose] purpose
                              ON grail.[Purpose] = purpose.[Code]
                           INNER JOIN [dbo].[zlkROAD_Act51] act
                              ON fwSeg.[FW_Act51] = act.[Code]
                           INNER JOIN ROAD_Segment 
                              ON GRAIL.FWSegID=ROAD_Segment.FWSegID 
                                 AND GRAIL.RefEndMP >= ROAD_Segment.Bmp 
                                 AND GRAIL.RefEndMP <= ROAD_Segment.Emp 
                           INNER JOIN zlkROAD_Ownership 
                              ON ROAD_Segment.CityTwp = zlkROAD_Ownership.Code
                           WHERE
                              (@Purpose IS NULL OR grail.[Purpose] = @Purpose)
                              AND (@LegalSystem IS NULL OR fwSeg.[FW_Act51] = @LegalSystem)
                           GROUP BY
                              [zlkROAD_Ownership].[Description]
                           ORDER BY
                              [City/Township];";

            // Same filter handling as the count report: an ID below 0 sends DBNull, and the query
            // then skips that condition.
            PurposeLookupValue purpVal = null;
            if (Purpose.ID >= 0)
                purpVal = Purpose;

            LegalSystemLookupValue legalVal = null;
            if (LegalSystem.ID >= 0)
                legalVal = LegalSystem;

            object[] paramList = new object[] { "@Purpose", purpVal == null ? (object)DBNull.Value : (object)purpVal.ID,
                                                "@LegalSystem", legalVal == null ? (object)DBNull.Value : (object)legalVal.ID
            };

            SummaryDataView = new DataView(DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, paramList));

            var xName = new List<string>();
            var LaneMileage = new List<decimal>();

            // Each row adds one label and one value, so the two chart arrays stay the same length.
            foreach (DataRowView row in SummaryDataView)
            {
                var cityTwp = row["City/Township"].ToString();
                xName.Add(cityTwp);
                decimal val = 0;

                // IDs are compared rather than instances, so the getter's lazily created ID 0
                // value selects User (Feet) just as UserFeet would. User columns can be NULL from
                // the query, so they are charted as 0. A ChartLength ID outside 0 to 3 leaves val
                // at 0.
                if (ChartLength.ID == UserFeet.ID)
                {
                    val = row["User (Feet)"] == DBNull.Value ? 0 : Convert.ToDecimal(row["User (Feet)"]);
                }
                else if (ChartLength.ID == CalcFeet.ID)
                {
                    val = Convert.ToDecimal(row["Calculated (Feet)"]);
                }
                else if (ChartLength.ID == UserMiles.ID)
                {
                    val = row["User (Miles)"] == DBNull.Value ? 0 : Convert.ToDecimal(row["User (Miles)"]);
                }
                else if (ChartLength.ID == CalcMiles.ID)
                {
                    val = Convert.ToDecimal(row["Calculated (Miles)"]);
                }
                LaneMileage.Add(val);
            }

            // An empty result gets one unlabelled zero bar so the chart arrays are not empty.
            if(SummaryDataView.Count == 0)
            {
                xName.Add("");
                LaneMileage.Add(0);
            }

            string[] xNameArray = xName.ToArray();
            decimal[] laneMileageArray = LaneMileage.ToArray();

            FlexGrid.DataSource = SummaryDataView;
            FlexGrid.Footers.Descriptions.Clear();

            var footer = new FooterDescription();

            // The axis title is Feet for IDs 0 and 1 and Miles otherwise, following the column
            // chosen above.
            BuildBarChart("Bar", "Guardrails",
                            "", ChartLength.ID == UserFeet.ID || ChartLength.ID == CalcFeet.ID ? "Feet" : "Miles", laneMileageArray, "City/Township", xNameArray);


            // All four length columns are summed in one footer description, whichever column is
            // charted.
            CreateFooter(footer, "User (Feet)", "", AggregateEnum.Sum);
            CreateFooter(footer, "Calculated (Feet)", "", AggregateEnum.Sum);
            CreateFooter(footer, "User (Miles)", "", AggregateEnum.Sum);
            CreateFooter(footer, "Calculated (Miles)", "", AggregateEnum.Sum);
            FlexGrid.Footers.Descriptions.Add(footer);

            FlexGrid.Cols[0].Visible = true;

            FlexGrid.AutoSizeCols();
            FlexGrid.Refresh();
        }


        /// <summary>
        /// Adds one aggregate to the given footer description. propertyName names the result column
        /// to total, and every call here passes an empty caption.
        /// </summary>
        private void CreateFooter(FooterDescription footerDescription, string propertyName, string caption, AggregateEnum aggregate)
        {
            var laneMiles = new AggregateDefinition();
            laneMiles.PropertyName = propertyName;
            laneMiles.Caption = caption;
            laneMiles.Aggregate = aggregate;
            footerDescription.Aggregates.Add(laneMiles);
        }



        /// <summary>
        /// Never returns null: the first read stores a new ID 0 "User (Feet)" value, which is a
        /// separate instance from UserFeet.
        /// </summary>
        public LookupValue ChartLength
        {
            get 
            {
                if (_ChartLength == null)
                    _ChartLength = new LookupValue(0, "User (Feet)");
                return _ChartLength; 
            }
            set
            {
                if (_ChartLength != value)
                {
                    _ChartLength = value;
                    OnPropertyChanged("ChartLength");
                }
            }
        }


        /// <summary>
        /// FromYear is 0 until it is set, but that value reaches SQL only when FromYearEnabled is
        /// true.
        /// </summary>
        private int _FromYear;
        private bool _FromYearEnabled;

        public int FromYear
        {
            get { return _FromYear; }
            set
            {
                if (_FromYear != value)
                {
                    _FromYear = value;
                    OnPropertyChanged("FromYear");
                }
            }
        }

        private int _ToYear;
        private bool _ToYearEnabled;

        private LegalSystemLookupValue _LegalSystem;
        private PurposeLookupValue _Purpose;

        /// <summary>
        /// Holds the purpose filter, where ID -1 means all purposes. It must not be null when a
        /// city/township report is populated, because its ID is read without a check.
        /// </summary>
        public PurposeLookupValue Purpose
        {
            get { return _Purpose; }
            set
            {
                if (_Purpose != value)
                {
                    _Purpose = value;
                    OnPropertyChanged("Purpose");
                }
            }
        }

        /// <summary>
        /// Holds the legal system filter, where ID -1 means all systems. The same non-null rule
        /// applies as for Purpose.
        /// </summary>
        public LegalSystemLookupValue LegalSystem
        {
            get { return _LegalSystem; }
            set
            {
                if (_LegalSystem != value)
                {
                    _LegalSystem = value;
                    OnPropertyChanged("LegalSystem");
                }
            }
        }


        /// <summary>
        /// Upper year bound for the count reports. It is 0 until set and is sent only when
        /// ToYearEnabled is true.
        /// </summary>
        public int ToYear
        {
            get
            {
                return _ToYear;
            }
            set
            {
                if (_ToYear != value)
                {
                    _ToYear = value;
                    OnPropertyChanged("ToYear");
                }
            }
        }

        /// <summary>
        /// Holds the work type filter for the work order report. A null value or a negative ID both
        /// mean no work type condition.
        /// </summary>
        private WorkTypeLookupValue _WorkType;
        public WorkTypeLookupValue WorkType
        {
            get { return _WorkType; }
            set
            {
                if (_WorkType != value)
                {
                    _WorkType = value;
                    OnPropertyChanged("WorkType");
                }
            }
        }

        /// <summary>
        /// Returns the guardrail icon from this module's resources.
        /// </summary>
        public override Icon FormIcon
        {
            get
            {
                return Resources.guardrail_icon;
            }
        }

        public override string FormText => "Guardrail Module Dashboard";
    }
}
