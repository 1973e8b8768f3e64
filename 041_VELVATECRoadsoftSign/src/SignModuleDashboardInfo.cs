/*
 * Builds the Sign module dashboard: for the summary report the user picks, it rebuilds the options
 * property grid, runs a parameterized SQL count query, binds the rows to the flex grid with a
 * total footer, and draws them as a chart. PopulateSummaryDataView parses the selected report ID
 * and dispatches to one populator per report. Each populator reads option values bound to this
 * object's properties and turns "All" or unset choices into DBNull, so the query's IS NULL test
 * switches that filter off. SummaryDataView is shared state: every populator replaces it before
 * calling BuildBarChart, whose pie branch reads slices from it.
 */
using C1.Win.C1Chart;
using C1.Win.C1FlexGrid;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.SmartPropertyGrid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Reports;
using VELVATEC.Roadsoft.Core.States;
using VELVATEC.Roadsoft.Sign.PCL.OM;
using System.Windows.Forms;
using VisualHint.SmartPropertyGrid;
using RdSft = DALRINOR.Roadsoft.Shared.PCL;
using RsftLib = VELVATEC.Roadsoft.Sign;
using Sign = VELVATEC.Roadsoft.Sign.PCL.OM;
using RU = DALRINOR.Roadsoft.Shared.PCL.RoadsoftUtils;
using System.Reflection;

namespace VELVATEC.Roadsoft.Sign
{
    /// <summary>
    /// Dashboard info for the Sign module. The flex grid, chart, options grid, SummaryDataView and
    /// the option properties it reads (MileType, WorkType, MUTCDValue, the year settings, chart
    /// types) are not declared here and come from ModuleDashboardInfoBase.
    /// </summary>
    internal class SignModuleDashboardInfo : ModuleDashboardInfoBase
    {
        #region Fields

        /// <summary>
        /// Holds the "Options" root category of the options grid. Every populator clears the grid
        /// and recreates the root, so this reference is valid only for the grid built most
        /// recently.
        /// </summary>
        PropertyEnumerator _RootEnum;

        #endregion Fields

        private SignReportEngine _SignReportEngine;
        internal Sign.PCL.OM.SignCodeDefault _SignCodeDefault;
        private Sign.PCL.OM.SignDetails _SignDetails;
        private ViewManager _ViewManager;
        SignLibraryForm _SignLibraryForm;
        SignModuleManager _SignModuleManager;
        /// <summary>
        /// Filled once in the constructor with "All" followed by every ownership description. It
        /// feeds the City/Twp dropdowns, and the picked text is compared directly with
        /// o.Description in the condition queries, so the list and the filter always use the same
        /// strings.
        /// </summary>
        BindingList<String> CityTownshipList;
        private string _CityTwp;
        private string _funcCat;
        /// <summary>
        /// Bound by name ("CityTwp") from the options grid in the two condition reports. Null and
        /// "All" both mean no City/Township filter when the query parameters are built.
        /// </summary>
        public string CityTwp
        {
            get { return _CityTwp; }
            set
            {
                // Raises the change notification only when the value actually differs, so setting
                // the same selection again does not notify listeners. The string passed to
                // OnPropertyChanged must match both the property name and the name used in
                // AppendProperty.
                if (_CityTwp != value)
                {
                    _CityTwp = value;
                    OnPropertyChanged("CityTwp");
                }
            }
        }
        /// <summary>
        /// Functional category picked in the options grid and bound by the name "funcCat". The
        /// populators treat "All" and null alike: either one becomes DBNull, which disables the
        /// sfc.Description filter.
        /// </summary>
        public string funcCat
        {
            get { return _funcCat; }
            set
            {
                if (_funcCat != value)
                {
                    _funcCat = value;
                    OnPropertyChanged("funcCat");
                }
            }
        }

        #region Constructor

        /// <summary>
        /// Prepares the lookups that the populators need before any report is shown: the MUTCD list
        /// with an "All" entry, the city/township list and the default chart type. It also
        /// initializes the SignModuleManager that serves the "Open Sign Library..." hyperlink.
        /// </summary>
        internal SignModuleDashboardInfo(ViewManager viewManager, ReportEngine reportEngine)
            : base(viewManager, reportEngine)
        {
            this._ViewManager = viewManager;
            // The 'as' cast yields null when the engine passed in is not a SignReportEngine. The
            // base constructor still receives the original engine.
            this._SignReportEngine = reportEngine as SignReportEngine;
            this._SignCodeDefault = new VELVATEC.Roadsoft.Sign.PCL.OM.SignCodeDefault();
            // A synthetic MUTCD whose code is "All". It is inserted at index 0 so it is the first
            // dropdown entry, and the populators recognise it by its code to clear the MUTCD
            // filter.
            VELVATEC.Roadsoft.Sign.PCL.OM.MUTCD all = new MUTCD("All","All");
            this.values = new BindingList<Sign.PCL.OM.MUTCD>(Sign.PCL.OM.MUTCD.GetAllMUTCDs().ToList());
            this.values.Insert(0, all);
            // Runs a database query during construction, so building this object needs a working
            // connection through CoreUtils.GlobalUserInfo.
            CityTownshipList = GetAllCityTownships();
            // Defaults the user chart type to the first entry of _ChartTypes. The two condition
            // reports pass this value to BuildBarChart until the user picks another type.
            this._UserChartType = this._ChartTypes[0];
            this._SignModuleManager = new SignModuleManager();
            // The manager must be initialized with the view manager before the hyperlink handler
            // calls its Show method.
            this._SignModuleManager.Initialize(this._ViewManager);
        }

        /// <summary>
        /// Returns "All" followed by each Description in zlkROAD_Ownership. The query has no ORDER
        /// BY, so after the leading "All" the entries follow whatever order the database returns.
        /// </summary>
        private BindingList<String> GetAllCityTownships()
        {
            BindingList<String> CityTownshipList = new BindingList<String>();
            string strCityTownshipList =
                       $@" SELECT Description FROM dbo.zlkROAD_Ownership;";

            CityTownshipList.Add("All");
            // Side effect: this also replaces SummaryDataView with the ownership table. The first
            // report populator then overwrites it with its own results.
            SummaryDataView = new DataView(
                DAL.Inline.GetDataTable(
                    CoreUtils.GlobalUserInfo.ConnectionInfo,
                    strCityTownshipList
                ));
            foreach (var item in SummaryDataView)
            {
                // Reads the column by name, so the select list must keep the alias "Description".
                string CityTownshipItem = ((DataRowView)item)["Description"].ToString();
                CityTownshipList.Add(CityTownshipItem);
            }
            return CityTownshipList;
        }
        #endregion Constructor

        #region SignModuleDashboard Implementation

        #region ModuleDashboardInfoBase Implementation

        public override Icon FormIcon
        {
            get { return Sign.Properties.Resources.sign_module_icon; }
        }

        public override string FormText
        {
            get { return "Sign Module Dashboard"; }
        }

        /// <summary>
        /// Builds a new dictionary on every read. Each key's ID is the SignReportID enum name as a
        /// string, and PopulateSummaryDataView and FlexGrid_SelChange parse that ID back into the
        /// enum. The value is the caption shown to the user.
        /// </summary>
        public override Dictionary<ReportInfo, string> SummaryList
        {
            get
            {
                return new Dictionary<ReportInfo, string>
                {
                    { ReportInfo.GetReportInfo(RdSft.RoadsoftLayerType.Sign, SignReportEngine.SignReportID.SignByCityTwp.ToString()) ,"Signs By City/Township"  },
                    { ReportInfo.GetReportInfo(RdSft.RoadsoftLayerType.Sign, SignReportEngine.SignReportID.SuppByCityTwp.ToString()) ,"Supports By City/Township"  },
                    { ReportInfo.GetReportInfo(RdSft.RoadsoftLayerType.Sign, SignReportEngine.SignReportID.SignWorkOrder.ToString()) , "Work Orders" },
                    { ReportInfo.GetReportInfo(RdSft.RoadsoftLayerType.Sign, SignReportEngine.SignReportID.SignMaint.ToString()) , "Maintenance" },
                    { ReportInfo.GetReportInfo(RdSft.RoadsoftLayerType.Sign, SignReportEngine.SignReportID.SignInsp.ToString()) , "Inspections" },
                    { ReportInfo.GetReportInfo(RdSft.RoadsoftLayerType.Sign, SignReportEngine.SignReportID.SignCond.ToString()) , "Sign Condition" },
                    { ReportInfo.GetReportInfo(RdSft.RoadsoftLayerType.Sign, SignReportEngine.SignReportID.SuppCond.ToString()) , "Support Condition" }
                    
                };
            }
        }

        public override void FlexGrid_SelChange(object sender, EventArgs e)
        {
            // Returns early when no grid row is selected (Row is -1) or when the grid has fewer
            // than two columns, for example while it is still empty or being rebound.
            if (FlexGrid.Row == -1)
            {
                return;
            }
            if (FlexGrid.Cols.Count < 2)
            {
                return;
            }
            SignReportEngine.SignReportID reportId;
            Enum.TryParse(SelectedSummaryItemKey.ID, true,  out reportId);
        }

        public override void PrintButton_Click(object sender, EventArgs e)
        {
            // The second string is the message body and the third is the title-bar caption,
            // following MessageBox.Show(owner, text, caption, buttons, icon). The dialog is owned
            // by the print button.
            MessageBox.Show(
                PrintButton,
                "Printing Not yet available",
                "Printing for this module is currently unavailable.",
                MessageBoxButtons.OK,
                MessageBoxIcon.Exclamation);
        }

        private void PopulateOptionsPropertyGrid()
        {
            OptionsPropertyGrid.Clear();

            //Create the Root Category "Options"
            _RootEnum = OptionsPropertyGrid.AppendRootCategory(0, "Options");

            PropertyEnumerator property = OptionsPropertyGrid.AppendProperty(_RootEnum, 0, "Mileage Type", this, "MileType",
                "Centerline or Lane Mileage",
                new PropertyValueDisplayedAsAttribute(MileageTypes));
            property.Property.Feel = OptionsPropertyGrid.GetRegisteredFeel("list");

            OptionsPropertyGrid.AppendProperty(_RootEnum, 0, "Road Class", this, "RoadClass",
                "Federal Aid, Local, or All Roads",
                  new PropertyValueDisplayedAsAttribute(RoadClasses)).Property.Feel = OptionsPropertyGrid.GetRegisteredFeel("list");

            OptionsPropertyGrid.AppendProperty(_RootEnum, 0, "Road Type", this, "RoadType",
                "Paved, Unpaved, or All Roads",
                  new PropertyValueDisplayedAsAttribute(RoadTypes)).Property.Feel = OptionsPropertyGrid.GetRegisteredFeel("list");

            OptionsPropertyGrid.AppendProperty(_RootEnum, 0, "Road Ownership", this, "RoadOwnership",
                "City, County, State, or All Roads",
                  new PropertyValueDisplayedAsAttribute(RoadOwnerships)).Property.Feel = OptionsPropertyGrid.GetRegisteredFeel("list");

            OptionsPropertyGrid.SelectAndFocusProperty(property, false);
        }

        /// <summary>
        /// Rebuilds the options grid, query, grid binding and chart for whichever summary item is
        /// selected. Each populator redraws everything from scratch, so calling this again after an
        /// option changes refreshes the whole view.
        /// </summary>
        public override void PopulateSummaryDataView()
        {
            SignReportEngine.SignReportID reportID;
            // The parse ignores case. If it fails, reportID keeps the enum's default value, and
            // only a matching case below runs.
            Enum.TryParse(SelectedSummaryItemKey.ID, true, out reportID);
            switch (reportID)
            {
                case SignReportEngine.SignReportID.SignWorkOrder:
                    // UpdateYearTo_From is called only for the three year-filtered reports (work
                    // orders, maintenance, inspections), just before their populators read the
                    // Search_StartYear settings.
                    UpdateYearTo_From();
                    this.PopulateSummaryDataView_WorkOrder();
                    break;

                case SignReportEngine.SignReportID.SignMaint:
                    UpdateYearTo_From();
                    this.PopulateSummaryDataView_Maintenance();
                    break;

                case SignReportEngine.SignReportID.SignInsp:
                    UpdateYearTo_From();
                    this.PopulateSummaryDataView_Inspection();
                    break;

                // The city/township and condition reports take no year range, so they skip the
                // year update.
                case SignReportEngine.SignReportID.SignByCityTwp:
                    PopulateSummaryDataView_SignsByCityTwp();
                    break;

                case SignReportEngine.SignReportID.SuppByCityTwp:
                    PopulateSummaryDataView_SupportByCityTwp();
                    break;

                case SignReportEngine.SignReportID.SuppCond:
                    PopulateSummaryDataView_SupportCondition();
                    break;

                case SignReportEngine.SignReportID.SignCond:
                    PopulateSummaryDataView_SignCondition();
                    break;
            }
        }




        /// <summary>
        /// Handles the "Open Sign Library..." hyperlink. The current MUTCD selection goes to the
        /// module manager, and whatever Show returns becomes the new selection. Exceptions are
        /// shown to the user instead of escaping from the grid's event.
        /// </summary>
        void _SmartPropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs args)
        {
            try
            {
                this._MUTCDValue = _SignModuleManager.Show(_MUTCDValue, args);
            }
            catch (Exception ex)
            {
                // Display any error.
                CommonUtils.DisplayException(ex);
            }
        }

        void _SignLibraryForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Detaches this handler and clears the field, so the form reference is not kept after
            // the form has closed.
            this._SignLibraryForm.FormClosed -= _SignLibraryForm_FormClosed;
            this._SignLibraryForm = null;
        }

        #endregion ModuleDashboardInfoBase Implementation
        #endregion SignModuleDashboard Implementation

        /// <summary>
        /// Work order report: counts completed work order rows per completion year, optionally
        /// filtered by work type and by a from/to year range. Both year bounds have checkboxes in
        /// the options grid, and a bound is applied only when its checkbox is on and it has a
        /// value.
        /// </summary>
        private void PopulateSummaryDataView_WorkOrder()
        {
            OptionsPropertyGrid.Clear();
            _RootEnum = OptionsPropertyGrid.AppendRootCategory(0, "Options");
            // Bound by name to the inherited WorkType property. The dropdown lists the work type
            // lookup entries.
            PropertyEnumerator property = OptionsPropertyGrid.AppendProperty(_RootEnum, 0, "Work Type", this, "WorkType", "Work Type Lookup",
                new PropertyValueDisplayedAsAttribute(Sign.PCL.OM.Lookups.WorkTypeLookup.ToArray()));
            PropertyEnumerator subCatEnum = OptionsPropertyGrid.AppendSubCategory(_RootEnum, 1, "Project Start Year");
            // The year property is backed by Search_StartYearFrom, and the validator limits input
            // to 1900 through the current calendar year.
            property = OptionsPropertyGrid.AppendManagedProperty(subCatEnum, 2, "From Year", typeof(Int32), Search_StartYearFrom, "");
            property.Property.Value.Validator = new PropertyValidatorMinMaxEx(1900, DateTime.Now.Year);
            // SetManuallyDisabled adds the checkbox that turns the bound on or off, and
            // EnableProperty restores its state from Search_StartYearFrom_OnOff. The next line
            // reads that checkbox state back to decide whether the bound goes into the SQL.
            OptionsPropertyGrid.SetManuallyDisabled(property, true);
            OptionsPropertyGrid.EnableProperty(property, Search_StartYearFrom_OnOff);
            Boolean fromChecked = property.Property.GetManuallyDisabledVariable();
            String whereClause = string.Empty;
            string fromYear = null;
            string toYear = null;
            if (fromChecked && property.Property.Value != null)
            {
                // Starts with AND because the query already has a WHERE clause (wo.status = 2).
                // The year value is sent as a parameter and is never concatenated into the SQL
                // text.
                whereClause += "AND YEAR(wo.ComplDate) >= @FromYear ";
                // The year travels as the property's display string, for example "2015". SQL
                // Server converts it when comparing with YEAR(wo.ComplDate).
                fromYear = property.Property.Value.DisplayString;
            }
            property = OptionsPropertyGrid.AppendManagedProperty(subCatEnum, 3, "To Year", typeof(Int32), Search_StartYearTo, "");
            property.Property.Value.Validator = new PropertyValidatorMinMaxEx(1900, DateTime.Now.Year);
            OptionsPropertyGrid.SetManuallyDisabled(property, true);
            OptionsPropertyGrid.EnableProperty(property, Search_StartYearTo_OnOff);

            Boolean isLaneMileage = MileType == "Lane" ? true : false;
            List<object> key = new List<object>
            {
                "@IsLaneMileage", isLaneMileage,
                "@IsFiltered", false
            };

            FlexGrid.Footers.Fixed = false;
            // 'property' now refers to the To Year entry, so this checks the upper bound's
            // checkbox and value. With both bounds on, for example 2015 and 2020, the clause
            // becomes "AND YEAR(wo.ComplDate) >= @FromYear  AND YEAR(wo.ComplDate) <= @ToYear ".
            if (property.Property.GetManuallyDisabledVariable() && property.Property.Value != null)
            {
                whereClause += " AND YEAR(wo.ComplDate) <= @ToYear ";
                toYear = property.Property.Value.DisplayString;
            }
            // Only work orders with status 2 are counted. The inner join to SIGN_WOSuppSign makes
            // COUNT(*) count joined item rows, so a work order with three matching items adds 3 to
            // its year. @WorkType IS NULL turns the work type filter off.
            string WorkOrderQuery =
            @"
                         SELECT
                             YEAR(wo.ComplDate) AS [Year],
                             COUNT(*) AS [WorkOrder]
                         FROM
                             dbo.SIGN_WorkOrder wo
                             INNER JOIN dbo.SIGN_WOSuppSign su ON wo.ID = su.WOItemID
                         WHERE
                             wo.status = 2
                             AND (@WorkType IS NULL OR su.WorkType = @WorkType)
                             " + whereClause + @"
                         GROUP BY
                             YEAR(wo.ComplDate)
                         ORDER BY
                             [Year];";

            int? WorkTypeValue = null;
            // No work type selected leaves WorkTypeValue null. It is sent as DBNull, so the query
            // counts every work type.
            if (WorkType != null)
            {
                WorkTypeValue = WorkType.ID;
            }
            // DAL.Inline.GetDataTable takes parameters as a flat list of name/value pairs. Null
            // values become DBNull so that the IS NULL tests in the query work, and an unused
            // bound is sent as DBNull.
            var values = new object[]
            {
                 "@WorkType", (object)WorkTypeValue ?? DBNull.Value,
                 "@FromYear", (object)fromYear ?? DBNull.Value,
                 "@ToYear", (object)toYear ?? DBNull.Value
            };

            //run the query and load the results into the data view
            SummaryDataView = new DataView(
                DAL.Inline.GetDataTable(
                    CoreUtils.GlobalUserInfo.ConnectionInfo,
                     WorkOrderQuery, values
                ));
            //get the all values of the column for the chart    
            List<String> ChartLabelsX = new List<string>();
            List<Decimal> ChartValuesX = new List<decimal>();

            //populate the chart list with all values from the result
            foreach (DataRowView item in SummaryDataView)
            {
                string year_CreateDate = item["Year"].ToString();
                // The count is converted through Int32 and then widened to decimal, because the
                // chart data array is decimal.
                decimal count_WorkOrder_YearCreateDate = Convert.ToInt32(item["WorkOrder"]);

                ChartLabelsX.Add(year_CreateDate);
                ChartValuesX.Add(count_WorkOrder_YearCreateDate);
            }
            // With no rows, the chart still gets one bar: the current year with a value of 0, so
            // the chart is never built from empty arrays. The grid itself stays empty.
            if (SummaryDataView.Count == 0)
            {
                ChartLabelsX.Add(DateTime.Now.Year.ToString());
                ChartValuesX.Add(0);
            }
            //parse the list into arrays bc chart wants arrays
            String[] XDataArray = ChartLabelsX.ToArray();
            Decimal[] YDataArray = ChartValuesX.ToArray();
            //call the to build the barchart
            BuildBarChart("Bar", "Completed Work Orders", "", "WorkOrder", YDataArray, "Year", XDataArray);

            // The grid is bound to the same view the chart was built from, so the grid rows and
            // the bars always match.
            FlexGrid.DataSource = SummaryDataView;
            FlexGrid.Footers.Descriptions.Clear();
            // Builds the footer. One aggregate labelled "Total" is added directly for the
            // WorkOrder column, then CreateFooter adds Sum aggregates for "Total" and "WorkOrder"
            // whose caption is the "{0:N0}" format, which prints whole numbers with group
            // separators.
            FooterDescription fd = new FooterDescription();
            string format = @"{0:N0}";
            fd.Aggregates.Add(new AggregateDefinition()
            {
                PropertyName = "WorkOrder",
                Caption = "Total",
            }
            );
            CreateFooter(fd, "Total", format, AggregateEnum.Sum);
            CreateFooter(fd, "WorkOrder", format, AggregateEnum.Sum);
            FlexGrid.Footers.Descriptions.Add(fd);
            FlexGrid.Cols[0].Visible = true;
            FlexGrid.AutoSizeCols();
            FlexGrid.Refresh();
        }
        /// <summary>
        /// Inspection report: counts SIGN_Inspection rows per inspection year. The optional from/to
        /// year range works as in the work order report, except that this query has no WHERE of its
        /// own, so the first bound applied must open the clause.
        /// </summary>
        private void PopulateSummaryDataView_Inspection()
        {
            OptionsPropertyGrid.Clear();
            _RootEnum = OptionsPropertyGrid.AppendRootCategory(0, "Options");

            PropertyEnumerator subCatEnum = OptionsPropertyGrid.AppendSubCategory(_RootEnum, 1, "Project Start Year");
            PropertyEnumerator property = OptionsPropertyGrid.AppendManagedProperty(subCatEnum, 2, "From Year", typeof(Int32), Search_StartYearFrom, "");
            property.Property.Value.Validator = new PropertyValidatorMinMaxEx(1900, DateTime.Now.Year);
            OptionsPropertyGrid.SetManuallyDisabled(property, true);
            OptionsPropertyGrid.EnableProperty(property, Search_StartYearFrom_OnOff);

            Boolean fromChecked = property.Property.GetManuallyDisabledVariable();
            String whereClause = string.Empty;
            string fromYear = null;
            string toYear = null;
            if (fromChecked && property.Property.Value != null)
            {
                // The From bound, when it is on, opens the WHERE clause. A To bound added later
                // must then use AND.
                whereClause += "WHERE YEAR([InspecDate]) >= @FromYear ";
                fromYear = property.Property.Value.DisplayString;
            }

            property = OptionsPropertyGrid.AppendManagedProperty(subCatEnum, 3, "To Year", typeof(Int32), Search_StartYearTo, "");
            property.Property.Value.Validator = new PropertyValidatorMinMaxEx(1900, DateTime.Now.Year);
            OptionsPropertyGrid.SetManuallyDisabled(property, true);
            OptionsPropertyGrid.EnableProperty(property, Search_StartYearTo_OnOff);
            // toChecked is read here so the next branch can tell which keyword the To bound needs.
            Boolean toChecked = property.Property.GetManuallyDisabledVariable();

            Boolean isLaneMileage = MileType == "Lane" ? true : false;
            List<object> key = new List<object>
            {
                "@IsLaneMileage", isLaneMileage,
                "@IsFiltered", false
            };

            FlexGrid.Footers.Fixed = false;
            // Cases: only To is on, so it opens with "WHERE ... <= @ToYear". Both are on, so it
            // appends "AND ... <= @ToYear" after the From clause. Neither is on, so no WHERE is
            // added and every year is counted. For example, From 2015 and To 2020 give "WHERE
            // YEAR([InspecDate]) >= @FromYear AND YEAR([InspecDate]) <= @ToYear ".
            if (!fromChecked && toChecked && property.Property.Value != null)
            {
                whereClause += "WHERE YEAR([InspecDate]) <= @ToYear ";
                toYear = property.Property.Value.DisplayString;
            }
            else if (fromChecked && toChecked)
            {
                if (toChecked && property.Property.Value != null)
                {
                    whereClause += "AND YEAR([InspecDate]) <= @ToYear ";
                    toYear = property.Property.Value.DisplayString;
                }
            }

            FlexGrid.Footers.Fixed = false;


            // Groups by the calendar year of InspecDate and orders ascending. The aliases "Year"
            // and "Inspection" are read by name below and by the footer, so they must not change.
            string InspectionQuery =
            @"SELECT
                           YEAR([InspecDate]) AS[Year],
                           COUNT(*) AS [Inspection]
                        FROM
                           dbo.SIGN_Inspection
                        " + whereClause + @"
                            GROUP BY
                           YEAR([InspecDate])
                        ORDER BY
                           [Year];";

            // Both parameters are always supplied, even when whereClause does not reference them.
            // An unused one is sent as DBNull.
            object[] parameters = new object[]
            {
                "@FromYear", (object)fromYear ?? DBNull.Value,
                "@ToYear", (object)toYear ?? DBNull.Value
            };

            //run the query and load the results into the data view
            SummaryDataView = new DataView(
                DAL.Inline.GetDataTable(
                    CoreUtils.GlobalUserInfo.ConnectionInfo,
                    InspectionQuery,
                    parameters
                ));
            //get the all values of the column for the chart    
            List<String> ChartLabelsX = new List<string>();
            List<Decimal> ChartValuesX = new List<decimal>();

            //populate the chart list with all values from the result
            foreach (DataRowView item in SummaryDataView)
            {
                string year_CreateDate = item["Year"].ToString();
                decimal count_WorkOrder_YearCreateDate = Convert.ToInt32(item["Inspection"]);

                ChartLabelsX.Add(year_CreateDate);
                ChartValuesX.Add(count_WorkOrder_YearCreateDate);
            }
            // An empty result still draws one zero bar labelled with the current year.
            if (SummaryDataView.Count == 0)
            {
                ChartLabelsX.Add(DateTime.Now.Year.ToString());
                ChartValuesX.Add(0);
            }
            //parse the list into arrays bc chart wants arrays
            String[] XDataArray = ChartLabelsX.ToArray();
            Decimal[] YDataArray = ChartValuesX.ToArray();
            //call the to build the barchart
            BuildBarChart("Bar", "Completed Inspections", "", "Inspection", YDataArray, "Year", XDataArray);

            FlexGrid.DataSource = SummaryDataView;
            FlexGrid.Footers.Descriptions.Clear();
            FooterDescription fd = new FooterDescription();
            string format = @"{0:N0}";
            fd.Aggregates.Add(new AggregateDefinition()
            {
                PropertyName = "Inspection",
                Caption = "Total",
            }
            );
            CreateFooter(fd, "Total", format, AggregateEnum.Sum);
            CreateFooter(fd, "Inspection", format, AggregateEnum.Sum);
            FlexGrid.Footers.Descriptions.Add(fd);
            FlexGrid.Cols[0].Visible = true;
            FlexGrid.AutoSizeCols();
            FlexGrid.Refresh();
        }
        /// <summary>
        /// Maintenance report: counts SIGN_Maint rows per WorkDate year. The year bound logic is
        /// the same as in the inspection report: the first active bound opens WHERE, and the To
        /// bound uses AND when From is also on.
        /// </summary>
        private void PopulateSummaryDataView_Maintenance()
        {
            OptionsPropertyGrid.Clear();
            _RootEnum = OptionsPropertyGrid.AppendRootCategory(0, "Options");

            PropertyEnumerator subCatEnum = OptionsPropertyGrid.AppendSubCategory(_RootEnum, 1, "Project Start Year");
            PropertyEnumerator property = OptionsPropertyGrid.AppendManagedProperty(subCatEnum, 2, "From Year", typeof(Int32), Search_StartYearFrom, "");
            property.Property.Value.Validator = new PropertyValidatorMinMaxEx(1900, DateTime.Now.Year);
            OptionsPropertyGrid.SetManuallyDisabled(property, true);
            OptionsPropertyGrid.EnableProperty(property, Search_StartYearFrom_OnOff);
            Boolean fromChecked = property.Property.GetManuallyDisabledVariable();
            String whereClause = string.Empty;
            string fromYear = null;
            string toYear = null;
            if (fromChecked && property.Property.Value != null)
            {
                // From bound on: this opens the WHERE clause on WorkDate.
                whereClause += "WHERE YEAR([WorkDate]) >= @FromYear ";
                fromYear = property.Property.Value.DisplayString;

            }
            property = OptionsPropertyGrid.AppendManagedProperty(subCatEnum, 3, "To Year", typeof(Int32), Search_StartYearTo, "");
            property.Property.Value.Validator = new PropertyValidatorMinMaxEx(1900, DateTime.Now.Year);
            OptionsPropertyGrid.SetManuallyDisabled(property, true);
            OptionsPropertyGrid.EnableProperty(property, Search_StartYearTo_OnOff);
            Boolean toChecked = property.Property.GetManuallyDisabledVariable();

            Boolean isLaneMileage = MileType == "Lane" ? true : false;
            List<object> key = new List<object>
            {
                "@IsLaneMileage", isLaneMileage,
                "@IsFiltered", false
            };

            FlexGrid.Footers.Fixed = false;
            // Only To is on, so it opens WHERE. When both are on, the AND form follows the From
            // clause. For example, To 2018 alone gives "WHERE YEAR([WorkDate]) <= @ToYear ".
            if (!fromChecked && toChecked && property.Property.Value != null)
            {

                whereClause += "WHERE YEAR([WorkDate]) <= @ToYear ";
                toYear = property.Property.Value.DisplayString;
            }
            else if (fromChecked && toChecked)
            {
                if (toChecked && property.Property.Value != null)
                {
                    whereClause += "AND YEAR([WorkDate]) <= @ToYear ";
                    toYear = property.Property.Value.DisplayString;
                    
                }
            }

            FlexGrid.Footers.Fixed = false;


            // The output columns are aliased "Year" and "Maintenance". The chart loop and the
            // footer look them up by these names.
            string MaintenanceQuery =
            @" SELECT
                           YEAR([WorkDate]) AS[Year],
                           COUNT(*) AS [Maintenance]
                        FROM
                           dbo.SIGN_Maint
                        " + whereClause + @"
                        GROUP BY
                           YEAR([WorkDate])
                        ORDER BY
                           [Year];";

            object[] parameters = new object[]
            {
                "@FromYear", (object)fromYear ?? DBNull.Value,
                "@ToYear", (object)toYear ?? DBNull.Value
            };

            //run the query and load the results into the data view
            SummaryDataView = new DataView(
                DAL.Inline.GetDataTable(
                    CoreUtils.GlobalUserInfo.ConnectionInfo,
                    MaintenanceQuery,
                    parameters
                ));
            //get the all values of the column for the chart    
            List<String> ChartLabelsX = new List<string>();
            List<Decimal> ChartValuesX = new List<decimal>();

            //populate the chart list with all values from the result
            foreach (DataRowView item in SummaryDataView)
            {
                string year_CreateDate = item["Year"].ToString();
                decimal count_WorkOrder_YearCreateDate = Convert.ToInt32(item["Maintenance"]);
                ChartLabelsX.Add(year_CreateDate);
                ChartValuesX.Add(count_WorkOrder_YearCreateDate);
            }
            // An empty result is charted as one zero bar for the current year.
            if (SummaryDataView.Count == 0)
            {
                ChartLabelsX.Add(DateTime.Now.Year.ToString());
                ChartValuesX.Add(0);
            }
            //parse the list into arrays bc chart wants arrays
            String[] XDataArray = ChartLabelsX.ToArray();
            Decimal[] YDataArray = ChartValuesX.ToArray();
            //call the to build the barchart
            BuildBarChart("Bar", "Completed Maintenance", "", "Maintenance", YDataArray, "Year", XDataArray);

            FlexGrid.DataSource = SummaryDataView;
            FlexGrid.Footers.Descriptions.Clear();
            FooterDescription fd = new FooterDescription();
            string format = @"{0:N0}";
            fd.Aggregates.Add(new AggregateDefinition()
            {
                PropertyName = "Maintenance",
                Caption = "Total",
            }
            );
            CreateFooter(fd, "Total", format, AggregateEnum.Sum);
            CreateFooter(fd, "Maintenance", format, AggregateEnum.Sum);
            FlexGrid.Footers.Descriptions.Add(fd);
            FlexGrid.Cols[0].Visible = true;
            FlexGrid.AutoSizeCols();
            FlexGrid.Refresh();
        }
        /// <summary>
        /// Counts signs per city/township, optionally filtered by MUTCD code and by functional
        /// category. The options grid gets a hyperlink for opening the sign library plus the MUTCD
        /// and functional category dropdowns.
        /// </summary>
        private void PopulateSummaryDataView_SignsByCityTwp()
        {
            OptionsPropertyGrid.Clear();
            _RootEnum = OptionsPropertyGrid.AppendRootCategory(0, "Options");
            OptionsPropertyGrid.AppendHyperLinkProperty(_RootEnum, 5, "Open Sign Library...", "");
            // Removing the handler before adding it keeps exactly one subscription. This method
            // runs each time the report is shown, and without the removal each click would call
            // the handler once per earlier visit.
            OptionsPropertyGrid.HyperLinkPropertyClicked -= _SmartPropertyGrid_HyperLinkPropertyClicked;
            OptionsPropertyGrid.HyperLinkPropertyClicked += _SmartPropertyGrid_HyperLinkPropertyClicked;

            // Bound to MUTCDValue. The dropdown starts with the synthetic "All" entry that the
            // constructor inserted at index 0.
            PropertyEnumerator property = OptionsPropertyGrid.AppendProperty(_RootEnum, 0, "MUTCD", this, "MUTCDValue",
               "MUTCD Lookup",
               new PropertyValueDisplayedAsAttribute(values.ToArray()));
            // Fixed category list. "All" is the sentinel that clears the filter, and the other
            // entries are compared with zlkSIGN_FuncCat.Description in the query.
            BindingList<string> FuncCategoryValues = new BindingList<string>() { "All", "Undefined", "Guide", "Street", "Warning", "Regulatory", "School", "Immediate" };
            OptionsPropertyGrid.AppendProperty(_RootEnum, 0, "Functional Category", this, "funcCat",
                "Functional Category Lookup",
                new PropertyValueDisplayedAsAttribute(FuncCategoryValues.ToArray()));

            // Selects and focuses the MUTCD entry, the last property assigned to 'property'.
            OptionsPropertyGrid.SelectAndFocusProperty(property, false);
            FlexGrid.Footers.Fixed = false;

            // The segment join matches a support to the segment on its PRNo whose half-open range
            // [Bmp, Emp) contains the support's MP. The extra clause also matches MP equal to the
            // route's highest Emp. For example, with segments 0-1.5 and 1.5-3.0, MP 1.5 matches
            // only the second segment and MP 3.0 matches it through the end clause. Each sign
            // therefore falls in one segment's city/township when segments don't overlap.
            string SignsByCityTwpQuery =
       $@" 
                      SELECT o.Description as'City/Township', COUNT(s.ID) as 'Number of Signs'
                         FROM dbo.SIGN s
                         INNER JOIN dbo.SIGN_Support sup ON s.SupportID=sup.ID    
                         INNER JOIN dbo.ROAD_segment seg on seg.prno=sup.prno and
                               ((seg.Bmp <= sup.MP and sup.MP < seg.Emp) or (sup.MP = seg.Emp and seg.Emp = (Select max(r.Emp) from dbo.Road_Segment r where r.PRNo=seg.prno)))
                         INNER JOIN dbo.zlkROAD_Ownership o ON seg.CityTwp=o.Code
                         INNER JOIN dbo.SIGN_MUTCD as mut on s.MMUTCD = mut.Code
                         INNER JOIN dbo.zlkSIGN_FuncCat as sfc on mut.FuncCat = sfc.Code
                         WHERE
                            (@MUTCD_Value IS NULL OR s.MMUTCD = @MUTCD_Value)
                            AND (@funcCat_Value IS NULL OR sfc.Description = @funcCat_Value)
                         GROUP BY o.Description
                         ORDER BY o.Description;";

            string MUTCD_Value = null;
            // A null MUTCD selection and the "All" entry both leave MUTCD_Value null, which
            // becomes DBNull and turns off the s.MMUTCD filter.
            if (MUTCDValue != null)
            {
                // The "All" entry is compared here as "All", so the filter is cleared only when
                // the code matches that exact case.
                if (MUTCDValue.Code != "All")
                {
                   
                    MUTCD_Value = MUTCDValue.Code.ToString();
                }
            }
            string funcCat_Value = null;
            // funcCat being null also passes this test, but it yields a null value and therefore
            // no filter, the same as "All".
            if (funcCat != "All")
            {
                funcCat_Value = funcCat;
            }


            // Parameter names must match the @ names in the SQL text exactly. DBNull satisfies the
            // IS NULL tests.
            object[] Values = new object[]
            {
                 "@MUTCD_Value", (object)MUTCD_Value ?? (object)DBNull.Value,
                "@funcCat_Value", (object)funcCat_Value ?? (object)DBNull.Value,
            };

            //prepare the results so they can be formatted and displayed in the data grid
            SummaryDataView = new DataView(
                DAL.Inline.GetDataTable(
                    CoreUtils.GlobalUserInfo.ConnectionInfo,
                    SignsByCityTwpQuery,
                    Values
                ));
            //get the all values of the column for the chart    
            List<String> ChartLabelsX = new List<string>();
            List<Decimal> ChartValuesX = new List<decimal>();

            //populate the chart list with all values from the result
            foreach (DataRowView item in SummaryDataView)
            {
                // Column names are read with the spaces and slash of the SQL aliases, for example
                // "City/Township".
                string funcType = item["City/Township"].ToString();
                decimal funcCount = Convert.ToInt32(item["Number of Signs"]);

                ChartLabelsX.Add(funcType);
                ChartValuesX.Add(funcCount);
            }
            // An empty result is charted as one zero bar whose label is the current year.
            if (SummaryDataView.Count == 0)
            {
                ChartLabelsX.Add(DateTime.Now.Year.ToString());
                ChartValuesX.Add(0);
            }
            //parse the list into arrays bc chart wants arrays
            String[] XDataArray = ChartLabelsX.ToArray();
            Decimal[] YDataArray = ChartValuesX.ToArray();
            //call the to build the barchart
            BuildBarChart("Bar", "Signs By City/Township", "", "Number of Signs", YDataArray, "Year", XDataArray);
            FlexGrid.DataSource = SummaryDataView;
            FlexGrid.Footers.Descriptions.Clear();
            FooterDescription fd = new FooterDescription();
            string format = @"{0:N0}";
            fd.Aggregates.Add(new AggregateDefinition()
            {
                PropertyName = "Number of Signs",
                Caption = "Total",
            }
            );
            CreateFooter(fd, "Total", format, AggregateEnum.Sum);
            CreateFooter(fd, "Number of Signs", format, AggregateEnum.Sum);
            FlexGrid.Footers.Descriptions.Add(fd);
            FlexGrid.Cols[0].Visible = true;
            FlexGrid.AutoSizeCols();
            FlexGrid.Refresh();
        }
        /// <summary>
        /// Counts all sign supports per city/township through the same segment join. This report
        /// has no filters, so the options grid holds only the empty root category and the query
        /// takes no parameters.
        /// </summary>
        private void PopulateSummaryDataView_SupportByCityTwp()
        {
            OptionsPropertyGrid.Clear();
            _RootEnum = OptionsPropertyGrid.AppendRootCategory(0, "Options");
            FlexGrid.Footers.Fixed = false;

            // Counts sup.ID per ownership description. A support whose PRNo and MP match no
            // segment drops out of the inner join and is not counted.
            string SupportsByCityTwpQuery =
       $@" 
                        SELECT o.Description as'City/Township',  COUNT(sup.ID) as 'Number of Supports'
                        FROM dbo.SIGN_Support sup
                        INNER JOIN dbo.ROAD_segment seg on seg.prno=sup.prno and
                              ((seg.Bmp <= sup.MP and sup.MP < seg.Emp) or (sup.MP = seg.Emp and seg.Emp = (Select max(r.Emp) from dbo.Road_Segment r where r.PRNo=seg.prno)))
                        INNER JOIN dbo.zlkROAD_Ownership o ON seg.CityTwp=o.Code
                        GROUP BY o.Description
                        ORDER BY o.Description;";

            //prepare the results so they can be formatted and displayed in the data grid
            SummaryDataView = new DataView(
                DAL.Inline.GetDataTable(
                    CoreUtils.GlobalUserInfo.ConnectionInfo,
                    SupportsByCityTwpQuery
                ));
            //get the all values of the column for the chart    
            List<String> ChartLabelsX = new List<string>();
            List<Decimal> ChartValuesX = new List<decimal>();

            //populate the chart list with all values from the result
            foreach (DataRowView item in SummaryDataView)
            {
                string funcType = item["City/Township"].ToString();
                decimal funcCount = Convert.ToInt32(item["Number of Supports"]);
                ChartLabelsX.Add(funcType);
                ChartValuesX.Add(funcCount);
            }
            // No rows: a single zero bar labelled with the current year is charted.
            if (SummaryDataView.Count == 0)
            {
                ChartLabelsX.Add(DateTime.Now.Year.ToString());
                ChartValuesX.Add(0);
            }
            //parse the list into arrays bc chart wants arrays
            String[] XDataArray = ChartLabelsX.ToArray();
            Decimal[] YDataArray = ChartValuesX.ToArray();
            //call the to build the barchart
            BuildBarChart("Bar", "Signs By City/Township", "", "Number of Supports", YDataArray, "Year", XDataArray);

            FlexGrid.DataSource = SummaryDataView;
            FlexGrid.Footers.Descriptions.Clear();
            FooterDescription fd = new FooterDescription();
            string format = @"{0:N0}";
            fd.Aggregates.Add(new AggregateDefinition()
            {
                PropertyName = "Number of Supports",
                Caption = "Total",
            }
            );
            CreateFooter(fd, "Total", format, AggregateEnum.Sum);
            CreateFooter(fd, "Number of Supports", format, AggregateEnum.Sum);
            FlexGrid.Footers.Descriptions.Add(fd);
            FlexGrid.Cols[0].Visible = true;
            FlexGrid.AutoSizeCols();
            FlexGrid.Refresh();
        }
        /// <summary>
        /// Counts signs per sign condition, with optional MUTCD, functional category and
        /// city/township filters. The chart type comes from the user's Chart Type choice, so this
        /// report can be drawn as a bar or a pie.
        /// </summary>
        private void PopulateSummaryDataView_SignCondition()
        {
            OptionsPropertyGrid.Clear();
            _RootEnum = OptionsPropertyGrid.AppendRootCategory(0, "Options");
            OptionsPropertyGrid.AppendHyperLinkProperty(_RootEnum, 5, "Open Sign Library...", "");
            OptionsPropertyGrid.HyperLinkPropertyClicked -= _SmartPropertyGrid_HyperLinkPropertyClicked;
            OptionsPropertyGrid.HyperLinkPropertyClicked += _SmartPropertyGrid_HyperLinkPropertyClicked;


            PropertyEnumerator property = OptionsPropertyGrid.AppendProperty(_RootEnum, 0, "MUTCD", this, "MUTCDValue",
               "MUTCD Lookup",
               new PropertyValueDisplayedAsAttribute(values.ToArray()));

            // Reassigning 'property' means the Chart Type entry, not MUTCD, receives focus further
            // down.
            property = OptionsPropertyGrid.AppendProperty(_RootEnum, 0, "Chart Type", this, "ChartTypeSelection", "Types of charts available.",
                 new PropertyValueDisplayedAsAttribute(_ChartTypes.ToArray()));

            BindingList<string> FuncCategoryValues = new BindingList<string>() { "All", "Undefined", "Guide", "Street", "Warning", "Regulatory", "School", "Immediate" };
         OptionsPropertyGrid.AppendProperty(_RootEnum, 0, "Functional Category", this, "funcCat",
                "Functional Category Lookup",
                new PropertyValueDisplayedAsAttribute(FuncCategoryValues.ToArray()));

            // The City/Twp dropdown lists the strings that the constructor loaded from
            // zlkROAD_Ownership, and the query compares the chosen string with o.Description.
            OptionsPropertyGrid.AppendProperty(_RootEnum, 0, "City/Twp", this, "CityTwp",
               "City/Twp Lookup",
               new PropertyValueDisplayedAsAttribute(CityTownshipList.ToArray()));


            OptionsPropertyGrid.SelectAndFocusProperty(property, false);
            FlexGrid.Footers.Fixed = false;

            // Archived signs (ArchiveInd not 0) are excluded. COUNT(DISTINCT s.ID) counts a sign
            // once per condition group even when it has several condition rows of that condition.
            // A sign with rows in different conditions appears in each of those groups, so the
            // footer total can exceed the number of signs. Rows are ordered by condition code.
            string SignConditionQuery =
            $@" 
                        SELECT
                             signCondition.[Description] AS 'Condition',
                             COUNT(DISTINCT s.ID) AS 'Number of Signs'
                         FROM
	                        dbo.SIGN s
	                        INNER JOIN dbo.SIGN_Support signsupp on s.SupportID = signsupp.ID AND s.ArchiveInd = 0
	                        INNER JOIN [dbo].[SIGN_SignCond] signCon ON s.ID=signCon.SignID AND s.SupportID=signCon.SupportID AND s.ArchiveInd = 0
	                        INNER JOIN dbo.SIGN_CondWt signCondition ON signCon.SignCond = signCondition.Code
	                        INNER JOIN dbo.SIGN_Support sup ON s.SupportID=sup.ID    
	                        INNER JOIN dbo.ROAD_segment seg on seg.prno=sup.prno and
	                        ((seg.Bmp <= sup.MP and sup.MP < seg.Emp) or (sup.MP = seg.Emp and seg.Emp = (Select max(r.Emp) from dbo.Road_Segment r where r.PRNo=seg.prno)))
	                        INNER JOIN dbo.zlkROAD_Ownership o ON seg.CityTwp=o.Code
	                        INNER JOIN dbo.SIGN_MUTCD as mut on s.MMUTCD = mut.Code
	                        INNER JOIN dbo.zlkSIGN_FuncCat as sfc on mut.FuncCat = sfc.Code
                        WHERE
                           (@MUTCD_Value IS NULL OR s.MMUTCD = @MUTCD_Value)
                            AND (@funcCat_Value IS NULL OR sfc.Description = @funcCat_Value)
                            AND (@cityTwp_Value IS NULL OR o.Description = @cityTwp_Value)
                         GROUP BY
                             signCondition.[Code], signCondition.[Description]
                        ORDER BY
	                        signCondition.[Code] asc
                        ;";

            string MUTCD_Value = null;
            // The same MUTCD rule as the city/township report: null or the "All" code means no
            // MUTCD filter.
            if (MUTCDValue != null)
            {
                if (MUTCDValue.Code != "All")
                {

                    MUTCD_Value = MUTCDValue.Code.ToString();
                }
            }
            string funcCat_Value = null;
            if (funcCat != "All")
            {
                funcCat_Value = funcCat;
            }
            string CityTwp_value = null;
            // Null and "All" both leave the city/township parameter as DBNull, which turns that
            // filter off.
            if(CityTwp != null && !CityTwp.Equals("All") )
            {
                CityTwp_value = CityTwp;
            }
            object[] parameters = new object[]
            {
                "@MUTCD_Value", (object)MUTCD_Value ?? (object)DBNull.Value,
                "@funcCat_Value", (object)funcCat_Value ?? (object)DBNull.Value,
                "@cityTwp_Value", (object)CityTwp_value ?? (object)DBNull.Value
            };
            //prepare the results so they can be formatted and displayed in the data grid
            SummaryDataView = new DataView(
                DAL.Inline.GetDataTable(
                    CoreUtils.GlobalUserInfo.ConnectionInfo,
                    SignConditionQuery,
                    parameters
                ));
            //get the all values of the column for the chart    
            List<String> ChartLabelsX = new List<string>();
            List<Decimal> ChartValuesX = new List<decimal>();

            //populate the chart list with all values from the result
            foreach (DataRowView item in SummaryDataView)
            {
                string signCond = item["Condition"].ToString();
                decimal signCount = Convert.ToInt32(item["Number of Signs"]);
                ChartLabelsX.Add(signCond);
                ChartValuesX.Add(signCount);
            }
            // With no rows, one zero value labelled "0" is charted. In pie mode the chart reads
            // SummaryDataView instead, so an empty view draws no slices.
            if (SummaryDataView.Count == 0)
            {
                ChartLabelsX.Add("0");
                ChartValuesX.Add(0);
            }
            //parse the list into arrays bc chart wants arrays
            String[] XDataArray = ChartLabelsX.ToArray();
            Decimal[] YDataArray = ChartValuesX.ToArray();

            //call the to build the barchart
            BuildBarChart(this._UserChartType, "Sign Condition", "", "Number of Signs", YDataArray, "Sign Condition", XDataArray);

            // Binding happens after BuildBarChart here, but SummaryDataView was already assigned,
            // which is what the pie branch depends on.
            FlexGrid.DataSource = SummaryDataView;
            FlexGrid.Footers.Descriptions.Clear();
            FooterDescription fd = new FooterDescription();
            string format = @"{0:N0}";
            fd.Aggregates.Add(new AggregateDefinition()
            {
                PropertyName = "Number of Signs",
                Caption = "Total",
            }
            );
            CreateFooter(fd, "Total", format, AggregateEnum.Sum);
            CreateFooter(fd, "Number of Signs", format, AggregateEnum.Sum);
            FlexGrid.Footers.Descriptions.Add(fd);
            FlexGrid.Cols[0].Visible = true;
            FlexGrid.AutoSizeCols();
            FlexGrid.Refresh();
        }

        /// <summary>
        /// Counts supports per support condition recorded on their inspections, optionally for one
        /// city/township. The chart type is the user's choice, as in the sign condition report.
        /// </summary>
        private void PopulateSummaryDataView_SupportCondition()
        {
            OptionsPropertyGrid.Clear();
            _RootEnum = OptionsPropertyGrid.AppendRootCategory(0, "Options");
            PropertyEnumerator property = OptionsPropertyGrid.AppendProperty(_RootEnum, 0, "Chart Type", this, "ChartTypeSelection", "Types of charts available.",
                new PropertyValueDisplayedAsAttribute(_ChartTypes.ToArray()));

             // The result of this AppendProperty is not kept, so 'property' still points to Chart
             // Type, which is the entry focused below.
             OptionsPropertyGrid.AppendProperty(_RootEnum, 0, "City/Twp", this, "CityTwp",
               "City/Twp Lookup",
               new PropertyValueDisplayedAsAttribute(CityTownshipList.ToArray()));

            OptionsPropertyGrid.SelectAndFocusProperty(property, false);

            FlexGrid.Footers.Fixed = false;
            // A support with several inspections of the same condition counts once in that group
            // because of COUNT(DISTINCT s.ID). Supports with inspections in different conditions
            // appear in each group. The inner joins drop supports that have no inspection or no
            // matching segment.
            string SupportConditionQuery =
           $@" 
                         SELECT
						     signCondition.[Description] AS 'Condition',
                             COUNT(DISTINCT s.ID) AS 'Number of Supports'
                         FROM
                             dbo.SIGN_Support s
                            INNER JOIN dbo.SIGN_Inspection i ON s.ID=i.SupportID    
							INNER JOIN dbo.SIGN_CondWt signCondition ON i.SuppCond = signCondition.Code
                            INNER JOIN dbo.ROAD_segment seg on seg.prno=s.prno and
                                 ((seg.Bmp <= s.MP and s.MP < seg.Emp) or (s.MP = seg.Emp and seg.Emp = (Select max(r.Emp) from dbo.Road_Segment r where r.PRNo=seg.prno)))
                            INNER JOIN dbo.zlkROAD_Ownership o ON seg.CityTwp=o.Code
                         WHERE
                           (@cityTwp_Value IS NULL OR o.Description = @cityTwp_Value)
                         GROUP BY
                             i.SuppCond, signCondition.[Description]
                         ORDER BY
                              i.SuppCond asc;";       
            string CityTwp_value = null;
            // Null and "All" leave the filter off. Any other text must equal an o.Description
            // exactly to match.
            if(CityTwp != null && !CityTwp.Equals("All"))
            {
                CityTwp_value = CityTwp;
            }
            object[] parameters = new object[]
            {
                  "@cityTwp_Value", (object)CityTwp_value ?? (object)DBNull.Value
            };
            //prepare the results so they can be formatted and displayed in the data grid
            SummaryDataView = new DataView(
                DAL.Inline.GetDataTable(
                    CoreUtils.GlobalUserInfo.ConnectionInfo,
                     SupportConditionQuery,
                     parameters

                ));
            //get the all values of the column for the chart    
            List<String> ChartLabelsX = new List<string>();
            List<Decimal> ChartValuesX = new List<decimal>();

            //populate the chart list with all values from the result
            foreach (DataRowView item in SummaryDataView)
            {
                string supportCondition = item["Condition"].ToString();
                decimal supportCount = Convert.ToInt32(item["Number of Supports"]);
                ChartLabelsX.Add(supportCondition);
                ChartValuesX.Add(supportCount);
            }
            // An empty result gives one zero bar labelled "0" in bar mode. In pie mode no slices
            // are drawn.
            if (SummaryDataView.Count == 0)
            {
                ChartLabelsX.Add("0");
                ChartValuesX.Add(0);
            }
            //parse the list into arrays bc chart wants arrays
            String[] XDataArray = ChartLabelsX.ToArray();
            Decimal[] YDataArray = ChartValuesX.ToArray();



            FlexGrid.DataSource = SummaryDataView;
            FlexGrid.Footers.Descriptions.Clear();
            FooterDescription fd = new FooterDescription();

            //call the to build the barchart
            BuildBarChart(this._UserChartType, "Support Condition", "", "Number of Supports", YDataArray, "Support Condition", XDataArray);
            // The footer is assembled after the chart is drawn, but it still follows the same
            // aggregate layout as the other reports.
            string format = @"{0:N0}";
            fd.Aggregates.Add(new AggregateDefinition()
            {
                PropertyName = "Number of Supports",
                Caption = "Total",
            }
            );
            CreateFooter(fd, "Total", format, AggregateEnum.Sum);
            CreateFooter(fd, "Number of Supports", format, AggregateEnum.Sum);
            FlexGrid.Footers.Descriptions.Add(fd);
            FlexGrid.Cols[0].Visible = true;
            FlexGrid.AutoSizeCols();
            FlexGrid.Refresh();
        }

        //Built the chart to configure settings for the chart
        private void BuildBarChart(string userChartType, string header, string legend, string YChartLabel, decimal[] YChartData, string XChartLabel, string[] XChartData)
        {
            // Draws the chart in one of two modes chosen by userChartType: "Bar" plots the label
            // and value arrays, and "Pie" builds one series per row of SummaryDataView. Any other
            // string leaves the chart as it was. Each mode resets the settings the other mode
            // changes (inversion, 3D, axes, legend, labels, tooltips), so switching back and forth
            // does not leave leftovers.
            ChartGroup group = Chart.ChartGroups.Group0;

            //Bar chart setting
            if (userChartType.Equals("Bar"))
            {
                // The pie branch sets Inverted to true, so the bar branch must set it back to
                // false or the bars would be drawn with the axes swapped.
                Chart.ChartArea.Inverted = false;

                group.ChartType = Chart2DTypeEnum.Bar;
                ChartDataSeriesCollection seriesList = group.ChartData.SeriesList;

                // Clears the series of both chart groups and all chart labels, so series and
                // radial labels left by an earlier pie are removed before the single bar series is
                // added.
                Chart.ChartGroups[0].ChartData.SeriesList.Clear();
                Chart.ChartGroups[1].ChartData.SeriesList.Clear();
                Chart.ChartGroups.Group0.Use3D = false;
                //used to clear the labels from the chart
                Chart.ChartLabels.LabelsCollection.Clear();

                Chart.ChartArea.Style.Border.BorderStyle = C1.Win.C1ChartBase.BorderStyleEnum.Thick;
                //gets the series data for the chart graph
                ChartDataSeries series = seriesList.AddNewSeries();
                // One series holds every bar. XChartData supplies the category labels and
                // YChartData the heights, and both arrays have the same length because the
                // populators fill them together.
                series.Label = YChartLabel;
                //used for setting what values would be assigned to what col
                series.X.CopyDataIn(XChartData);
                //used for setting what values would be assigned to what col
                series.Y.CopyDataIn(YChartData);


                Area area = Chart.ChartArea;
                //used to set the value of the axisX/ axisY txt
                area.AxisX.Text = XChartLabel;
                area.AxisY.Text = YChartLabel;
                //show the x and y axis to s findings
                Chart.ChartArea.AxisX.Visible = true;
                Chart.ChartArea.AxisY.Visible = true;
                // The Y axis starts at 0, so small counts are not exaggerated by an automatically
                // raised minimum.
                area.AxisY.Min = 0;

                Chart.Header.Visible = true;
                Chart.Header.Text = header;
                // The legend is hidden in bar mode. Its text is still set, so it appears if the
                // pie mode shows the legend later.
                Chart.Legend.Visible = false;
                Chart.Legend.Text = legend;

                // Turns off the 3D depth and elevation that the pie mode sets to 10 and 45.
                Chart.ChartGroups.Group0.Use3D = false;
                Chart.ChartArea.PlotArea.View3D.Depth = 0;
                Chart.ChartArea.PlotArea.View3D.Elevation = 0;

                Chart.ToolTip.Enabled = false;
                Chart.Invalidate();
            }
            else if (userChartType.Equals("Pie"))
            {
                // Sum of all values, used as the denominator for every slice percentage. Each
                // decimal is converted to a string and parsed back, which gives the same total.
                Decimal ChartDataValues = YChartData.AsEnumerable()
                    .Sum(r => Decimal.Parse(r.ToSafeString()));

                // Sets Inverted to true for the pie. The bar branch resets it to false.
                Chart.ChartArea.Inverted = true;
               
                Chart.ChartGroups[0].ChartType = Chart2DTypeEnum.Pie;
                Chart.ChartGroups[0].ChartData.SeriesList.Clear();
                Chart.ChartGroups[1].ChartData.SeriesList.Clear();
                Chart.ChartLabels.LabelsCollection.Clear();
                Chart.ChartArea.Style.Border.BorderStyle = C1.Win.C1ChartBase.BorderStyleEnum.Rounded;

                //creating the labels for the slices
                Style labelStyle = Chart.ChartLabels.DefaultLabelStyle;
                //label styling
                labelStyle.BackColor = SystemColors.Info;
                labelStyle.Opaque = true;
                labelStyle.Border.BorderStyle = C1.Win.C1ChartBase.BorderStyleEnum.Thick;

                // With four rows or fewer, the good/fair/poor palette replaces ColorValues2. Each
                // slice's color is taken by its row index, so each row i needs an entry at
                // colors[i].
                string[] colors = ColorValues2.ToArray();
                if (SummaryDataView.Count <= 4)
                {
                    colors = GoodFairPoorColorValues.ToArray();
                }

                //loop to create the slices in the pie
                Int32 i = 0;
                // One series per SummaryDataView row. Column 0 holds the condition name and column
                // 1 the count, the column order of both condition queries. The label and value
                // arrays passed in are not used in this branch.
                foreach (var item in SummaryDataView)
                {

                    DataRow item_rows = ((DataRowView)item).Row;
                    //adding series data for the chart
                    ChartDataSeries series = Chart.ChartGroups[0].ChartData.SeriesList.AddNewSeries();
                    // Each series holds a single point, so every row becomes exactly one pie
                    // slice.
                    series.PointData.Length = 1;
                    decimal result;
                    // If column 1 cannot be parsed as a decimal, TryParse leaves result at 0 and
                    // the slice has no size.
                    decimal.TryParse(item_rows[1].ToSafeString(), out result);

                    // Share of the total formatted with "{0:P}". For example, counts of 30 and 10
                    // give a total of 40, so the shares are 0.75 and 0.25, shown as 75.00 % and
                    // 25.00 % (the exact layout depends on the current culture).
                    string percentValue = string.Format("{0:P}", (double)result / (double)ChartDataValues);
                    
                    series.Y[0] = result;
                    // The legend entry shows the raw count followed by the percentage, for example
                    // "30 (75.00 %)".
                    series.Label = item_rows[1].ToString() + " (" + percentValue + ")";
                 
                    string strColor = colors[i].ToString();
                    // Rows named "Satisfactory" or "Good" always get the fixed green "#189F74",
                    // whatever their palette position. Every other row uses colors[i].
                    if (item_rows[0].ToSafeString().Equals("Satisfactory") || item_rows[0].ToSafeString().Equals("Good"))
                    {
                        strColor = "#189F74";
                    }
                    else
                    {
                        strColor = colors[i].ToString();
                    }
                    int pointer;
                    int.TryParse(item_rows[0].ToSafeString(), out pointer);
                 
                    // The palette entries are HTML color strings, which ColorTranslator.FromHtml
                    // converts into Colors.
                    Color cellColor = ColorTranslator.FromHtml(strColor);
                    series.LineStyle.Color = cellColor;

                    //sets the list for the tooltip
                    string toolTypRowItem = item_rows[1].ToString();
                    series.TooltipText = toolTypRowItem;
                    //used to bring back labels
                    C1.Win.C1Chart.Label label = Chart.ChartLabels.LabelsCollection.AddNewLabel();
                    // Attaches the label to data point 0 of series i in group 0. This pairs each
                    // percentage label with its own slice, because series were added in the same
                    // order as i.
                    label.AttachMethod = AttachMethodEnum.DataIndex;
                    AttachMethodData label_attachMethodData = label.AttachMethodData;
                    label_attachMethodData.GroupIndex = 0;
                    label_attachMethodData.PointIndex = 0;
                    label_attachMethodData.SeriesIndex = i;
                    //gets value that is used in label
                    label.Text = percentValue;
                    //used for attaching the values on the pie to a label; it will also get the values but the values must be assigned correcty for it to have the label
                    label.Compass = LabelCompassEnum.Radial;
                    // Radial placement with a connector line and a 25-pixel offset draws each
                    // label outside its slice, linked to it by a line.
                    label.Connected = true;
                    label.Offset = 25;
                    label.Visible = true;
                    label.TooltipText = toolTypRowItem;
                    // i counts rows, and it indexes the palette, the label's series and the slices
                    // in step.
                    i = i +1;
                }
                Chart.Header.Text = header;
                Chart.ChartArea.AxisX.Visible = false;
                Chart.ChartArea.AxisY.Visible = false;
                Chart.Legend.Visible = true;
                Chart.Legend.Text = legend;
                // Pie mode turns on 3D with depth 10 and elevation 45, plus per-point tooltips.
                // The bar branch resets all of these.
                Chart.ChartGroups.Group0.Use3D = true;
                Chart.ChartArea.PlotArea.View3D.Depth = 10;
                Chart.ChartArea.PlotArea.View3D.Elevation = 45;
                Chart.ToolTip.Enabled = true;
                Chart.ToolTip.PlotElement = PlotElementEnum.DataPoint;
                Chart.Visible = true;
                Chart.Invalidate();
            }
        }

        /// <summary>
        /// Adds one aggregate to the footer description. The populators pass the "{0:N0}" format
        /// string as the caption, and the aggregate's PropertyName names the column whose values
        /// are combined with the given aggregate, Sum in every call here.
        /// </summary>
        private void CreateFooter(FooterDescription footerDescription, string propertyName, string caption, AggregateEnum aggregate)
        {
            AggregateDefinition ad = new AggregateDefinition();
            ad.PropertyName = propertyName;
            ad.Caption = caption;
            ad.Aggregate = aggregate;
            footerDescription.Aggregates.Add(ad);
        }

        private List<object> GenerateParamsListAll()
        {
            Boolean isLaneMileage = MileType == "Lane" ? true : false;
            List<object> key = new List<object>
            {
                "@LaneMiles", isLaneMileage,
                "@IsFiltered", false
            };
            if (RoadClass == "Federal Aid Roads")
            {
                key.Add("@FedAidOnly");
                key.Add(true);
            }
            else if (RoadClass == "Local Roads")
            {
                key.Add("@LocalOnly");
                key.Add(true);
            }

            if (RoadType == "Paved Roads")
            {
                key.Add("@PavedOnly");
                key.Add(true);
            }
            else if (RoadType == "Unpaved Roads")
            {
                key.Add("@UnpavedOnly");
                key.Add(true);
            }
            if (RoadOwnership == "City Roads")
            {
                key.Add("@CityOnly");
                key.Add(true);
            }
            else if (RoadOwnership == "County Roads")
            {
                key.Add("@CountyOnly");
                key.Add(true);
            }
            else if (RoadOwnership == "State Roads")
            {
                key.Add("@StateOnly");
                key.Add(true);
            }
            return key;
        }

        private List<object> GenerateParamsListMileType()
        {
            Boolean isLaneMileage = MileType == "Lane" ? true : false;
            List<object> key = new List<object>
            {
                "@IsLaneMileage", isLaneMileage,
                "@IsFiltered", false
            };
            return key;
        }
    }
}
