/*
 * Builds the culvert dashboard. For the report the user picks, it rebuilds the options property
 * grid, runs a parameterized SQL query and binds the rows to the FlexGrid with a summing footer.
 * It also draws a bar chart from the same rows. PopulateSummaryDataView picks the builder. Each
 * builder reads the current filter properties and the inherited year and road settings, and
 * replaces SummaryDataView. The filter reports turn an "All" choice into DBNull, so the SQL "@x IS
 * NULL OR" clauses pass every row; the material report turns it into a LIKE wildcard instead. The
 * constructor loads the drop-down choice lists. SetAndDisplayReportData runs a stored procedure
 * behind a progress dialog and opens a report viewer when rows come back.
 */
using C1.Win.C1FlexGrid;
using C1.Win.C1Chart;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.SmartPropertyGrid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Reports;
using VELVATEC.Roadsoft.Culvert.Properties;
using VELVATEC.Roadsoft.Culvert.OM.PCL;
using VisualHint.SmartPropertyGrid;
using BorderStyleEnum = C1.Win.C1ChartBase.BorderStyleEnum;
using Label = C1.Win.C1Chart.Label;

namespace VELVATEC.Roadsoft.Culvert
{
	/// <summary>
	/// Inherits the chart, FlexGrid, options grid, SummaryDataView, the year switches and values,
	/// and the road filter values (MileType, RoadClass, RoadType, RoadOwnership) that the methods
	/// below read but do not declare.
	/// </summary>
	internal class CulvertModuleDashboardInfo : ModuleDashboardInfoBase
	{
		/// <summary>
		/// Root "Options" category of the options grid. It is reassigned each time a report
		/// rebuilds the grid, so it only ever refers to the latest grid contents.
		/// </summary>
		PropertyEnumerator _RootEnum;
		CulvertDefault _CulvertDefault;
		/// <summary>
		/// Engine passed to the constructor, cast with "as", so it is null when another
		/// ReportEngine type is passed. SetAndDisplayReportData fills its data set and options and
		/// then reads its ReportDataTable.
		/// </summary>
		CulvertReportEngine _CulvertReportEngine;
		/// <summary>
		/// Palette indexed by row position in BuildPieChart when the summary view has four rows or
		/// fewer.
		/// </summary>
		private static string[] GoodFairPoorColorValues = new[] { "#979797", "#189F74", "#EEE640", "#8E2E29" };
		/// <summary>
		/// Longer palette BuildPieChart switches to once the summary view has more than four rows;
		/// each row takes the next entry in order.
		/// </summary>
		private static string[] ColorValues2 = new[] { "#979797", "#258282", "#07D4A1", "#99FFFF", "#66CCFF", "#78ADF5", "#6375E6", "#2F5D9B", "#0066CC", "#3038C7", "#282E5B",
												"#b8cdab","#fbf2c4", "#faaa93","#82a1bf","#FF2F80","#D782A0","#3E706D","#EEC194","#809693","#1B4400","#4A3B53","#61615A",
												"#FFAA92", "#FF90C9", "#B903AA", "#D16100", "#7B4F4B", "#A1C299", "#372101", "#FFB500", "#C0B9B2", "#C2FF99", "#001E09", "#6F0062",
												"#EEC3FF", "#456D75", "#B77B68", "#7A87A1", "#788D66"};
		/// <summary>
		/// Choice lists for the options grid. Each holds "All" followed by the Description column
		/// of its lookup table, and each is built once in the constructor.
		/// </summary>
		private BindingList<string> CulvertMaterialTypes;
		private BindingList<string> CulvertShapeTypes;
		private BindingList<string> CityTownshipList;
		private string _CityTwp;
		/// <summary>
		/// Bound to the options grid by the string "CityTwp", so renaming this property breaks the
		/// binding. A value of "All" or null leaves the City/Twp filter off in the reports that
		/// read it.
		/// </summary>
		public string CityTwp
		{
			get { return _CityTwp; }
			set
			{
				// Raises OnPropertyChanged only when the value really changes, so assigning the
				// same value twice notifies once.
				if (_CityTwp != value)
				{
					_CityTwp = value;
					OnPropertyChanged("CityTwp");
				}
			}
		}
		/// <summary>
		/// Null until a work type is picked; the work order query then counts every activity.
		/// </summary>
		private WorkAuthorizationLookupValue _CulvertWorkType;
		/// <summary>
		/// Both start as null. The reports treat null like "All", because null != "All" copies null
		/// into the filter text, which is sent as DBNull.
		/// </summary>
		private string _CulvertMaterial;
		private string _CulvertShape;
		/// <summary>
		/// Fills the inherited shape and county lists from the in-memory lookups, then loads the
		/// three database-backed choice lists. These must exist before any report builder passes
		/// them to the options grid.
		/// </summary>
		internal CulvertModuleDashboardInfo(ViewManager viewManager, VELVATEC.Roadsoft.Core.Reports.ReportEngine reportEngine) : base(viewManager, reportEngine)
		{

			_CulvertReportEngine = reportEngine as CulvertReportEngine;


			// fill collections with values from lookup tables
			foreach (ShapeLookupValue value in Lookups.ShapeLookup)
			{
				// _CulvertShapes and _CulvertCounties are inherited lists; they supply the Shapes
				// and Culvert Ownership choices of the material report.
				this._CulvertShapes.Add(value.Description);
			}

			// fill collections with values from lookup tables
			foreach (TownshipLookupValue value in Lookups.TownShipLookup)
			{
				this._CulvertCounties.Add(value.Description);
			}
			_CulvertDefault = new CulvertDefault();

			// Each of these three loaders replaces SummaryDataView with its lookup rows as a side
			// effect. Every report builder overwrites it again before binding the grid.
			CulvertMaterialTypes = GetAllCulvertMaterialTypes();
			CulvertShapeTypes = GetAllCulvertShapeTypes();
			CityTownshipList = GetAllCityTownships();

		}

		public override System.Drawing.Icon FormIcon
		{
			get { return Resources.Culvert_Icon; }
		}

		/// <summary>
		/// Returns "All" and then every Description of the ownership lookup in the order the
		/// database returns them, since the query has no ORDER BY. An empty table yields a list
		/// holding only "All".
		/// </summary>
		private BindingList<string> GetAllCityTownships()
		{
			BindingList<string> ctList = new BindingList<string>();

			//Query
			string queryString = " SELECT Description FROM dbo.zlkROAD_Ownership;";

			//Add all option to list as first element
			ctList.Add("All");

			//Get database entries
			this.SummaryDataView = new DataView(DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, queryString));

			//Add all options to list
			foreach (var dataRow in SummaryDataView)
			{
				// Enumerating a DataView yields DataRowView items, hence the cast. A DBNull
				// Description becomes an empty string through ToString.
				string ct = ((DataRowView)dataRow)["Description"].ToString();
				ctList.Add(ct);
			}
			return ctList;
		}

		/// <summary>
		/// Same pattern against the material type lookup. "All" is added after the query runs but
		/// before any row, so it still ends up first in the list.
		/// </summary>
		private BindingList<string> GetAllCulvertMaterialTypes()
		{
			BindingList<string> cmList = new BindingList<string>();

			//Query
			string queryString = " SELECT Description FROM dbo.zlkCULV_MaterialType;";

			//Get database entries
			this.SummaryDataView = new DataView(DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, queryString));

			//Add all option to list as first element
			cmList.Add("All");


			foreach (var dataRow in SummaryDataView)
			{
				string cm = ((DataRowView)dataRow)["Description"].ToString();
				cmList.Add(cm);
			}
			return cmList;
		}

		/// <summary>
		/// Same pattern against the shape type lookup. These descriptions are later compared with
		/// st.Description or zShape.Description in the SQL filters, so the text must match the
		/// lookup exactly.
		/// </summary>
		private BindingList<string> GetAllCulvertShapeTypes()
		{
			BindingList<string> cmList = new BindingList<string>();

			//Query
			string queryString = " SELECT Description FROM dbo.zlkCULV_ShapeType;";

			//Get database entries
			this.SummaryDataView = new DataView(DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, queryString));

			//Add all option to list as first element
			cmList.Add("All");


			foreach (var dataRow in SummaryDataView)
			{
				string cm = ((DataRowView)dataRow)["Description"].ToString();
				cmList.Add(cm);
			}
			return cmList;
		}


		public override String FormText
		{
			get
			{
				return "Culvert Module Dashboard";
			}
		}


		/// <summary>
		/// Bound by the string "CulvertWorkType" to the Work Type option, whose choices are the
		/// WorkAuthorizationLookup entries.
		/// </summary>
		public WorkAuthorizationLookupValue CulvertWorkType
		{
			get
			{ return _CulvertWorkType; }
			set
			{
				if (_CulvertWorkType != value)
				{
					_CulvertWorkType = value;
					OnPropertyChanged("CulvertWorkType");
				}
			}
		}

		/// <summary>
		/// Bound by name to the Material option in the City/Township, condition and
		/// latest-inspection reports.
		/// </summary>
		public string CulvertMaterial
		{
			get
			{ return _CulvertMaterial; }
			set
			{
				if (_CulvertMaterial != value)
				{
					_CulvertMaterial = value;
					OnPropertyChanged("CulvertMaterial");
				}
			}
		}
		/// <summary>
		/// Bound by name to the Shape option in the same three reports as CulvertMaterial.
		/// </summary>
		public string CulvertShape
		{
			get
			{ return _CulvertShape; }
			set
			{
				if (_CulvertShape != value)
				{
					_CulvertShape = value;
					OnPropertyChanged("CulvertShape");
				}
			}
		}

		/// <summary>
		/// Maps each report entry to the caption shown in the dashboard list, building a new
		/// dictionary on each read. The ID string is the enum member name, which the other methods
		/// parse back with Enum.TryParse, so the names must stay in step with CulvertReportID.
		/// </summary>
		public override Dictionary<ReportInfo, string> SummaryList
		{
			get
			{
				return new Dictionary<ReportInfo, string>()
				{
					{ ReportInfo.GetReportInfo(RoadsoftLayerType.Culvert, CulvertReportEngine.CulvertReportID.CondTwp.ToString()), "Culverts by City/Township"},
					{ ReportInfo.GetReportInfo(RoadsoftLayerType.Culvert, CulvertReportEngine.CulvertReportID.CondType.ToString()), "Culvert Condition"},
					{ ReportInfo.GetReportInfo(RoadsoftLayerType.Culvert, CulvertReportEngine.CulvertReportID.InspMaterial.ToString()), "Culvert Material"},
					{ ReportInfo.GetReportInfo(RoadsoftLayerType.Culvert, CulvertReportEngine.CulvertReportID.InspHist.ToString()), "Inspections"},
					{ ReportInfo.GetReportInfo(RoadsoftLayerType.Culvert, CulvertReportEngine.CulvertReportID.InspLast.ToString()), "Latest Year Inspections"},
					{ ReportInfo.GetReportInfo(RoadsoftLayerType.Culvert, CulvertReportEngine.CulvertReportID.CulvertWorkOrder.ToString()), "Work Order"}
				};
			}
		}



		/// <summary>
		/// Returns early when no row is selected (Row is -1) or the grid has fewer than two
		/// columns. Otherwise it parses the selected report ID the same way PopulateSummaryDataView
		/// does.
		/// </summary>
		public override void FlexGrid_SelChange(object sender, EventArgs e)
		{
			if (this.FlexGrid.Row == -1)
				return;
			if (FlexGrid.Cols.Count < 2)
				return;
			CulvertReportEngine.CulvertReportID eReportID;
			// TryParse ignores case. When it fails, eReportID holds the enum's default value.
			Enum.TryParse<CulvertReportEngine.CulvertReportID>(this.SelectedSummaryItemKey.ID, true, out eReportID);
		}


		public override void PrintButton_Click(object sender, EventArgs e)
		{
		}



		/// <summary>
		/// Rebuilds the options grid with the four road filters: mileage type, road class, road
		/// type and ownership. Each is bound by property name to this object and shown with the
		/// "list" feel, and focus goes to Mileage Type.
		/// </summary>
		private void PopulateOptionsPropertyGrid()
		{
			this.OptionsPropertyGrid.Clear();
			this._RootEnum = this.OptionsPropertyGrid.AppendRootCategory(0, "Options");

			// Mileage Type
			PropertyEnumerator _IncludeLanePE = OptionsPropertyGrid.AppendProperty(_RootEnum, 0, "Mileage Type", this,
					"MileType", "Centerline or Lane Mileage", new PropertyValueDisplayedAsAttribute(MileageTypes));
			_IncludeLanePE.Property.Feel = OptionsPropertyGrid.GetRegisteredFeel("list");

			// RoadClasses
			OptionsPropertyGrid.AppendProperty(_RootEnum, 0, "Road Class", this, "RoadClass",
				"Federal Aid, Local, or All Roads", new PropertyValueDisplayedAsAttribute(RoadClasses)).Property.Feel =
				OptionsPropertyGrid.GetRegisteredFeel("list");

			// RoadType
			OptionsPropertyGrid.AppendProperty(_RootEnum, 0, "Road Type", this, "RoadType",
				"Paved, Unpaved, or All Roads", new PropertyValueDisplayedAsAttribute(RoadTypes)).Property.Feel =
				OptionsPropertyGrid.GetRegisteredFeel("list");

			// Ownership
			OptionsPropertyGrid.AppendProperty(_RootEnum, 0, "Road Ownership", this, "RoadOwnership",
				"City, County, State, or All Roads", new PropertyValueDisplayedAsAttribute(RoadOwnerships)).Property.
				Feel = OptionsPropertyGrid.GetRegisteredFeel("list");

			OptionsPropertyGrid.SelectAndFocusProperty(_IncludeLanePE, false);


		}



		/// <summary>
		/// Refreshes the selected report. It resets the X-axis label rotation, parses the report ID
		/// and calls the matching builder. Reports with long category or year labels set the
		/// rotation to 55 degrees after the reset. The year-filtered reports call the inherited
		/// UpdateYearTo_From before their builders read Search_StartYearFrom and
		/// Search_StartYearTo.
		/// </summary>
		public override void PopulateSummaryDataView()
		{
			Chart.ChartArea.AxisX.AnnotationRotation = 0;
			CulvertReportEngine.CulvertReportID eReportID;
			// An unparsable ID leaves the default enum value, and the switch then runs whichever
			// case that value matches, if any.
			Enum.TryParse<CulvertReportEngine.CulvertReportID>(this.SelectedSummaryItemKey.ID, true, out eReportID);


			switch (eReportID)
			{
				case CulvertReportEngine.CulvertReportID.CulvertWorkOrder:
					this.UpdateYearTo_From();
					this.PopulateSummaryDataView_WorkOrders();
					break;
				case CulvertReportEngine.CulvertReportID.InspHist:
					this.Chart.ChartArea.AxisX.AnnotationRotation = 55;
					this.UpdateYearTo_From();
					this.PopulateSummaryDataView_InspHist();
					break;
				case CulvertReportEngine.CulvertReportID.InspMaterial:
					this.Chart.ChartArea.AxisX.AnnotationRotation = 55;
					this.PopulateSummaryDataView_CulvertMaterial();
					break;
				case CulvertReportEngine.CulvertReportID.CondTwp:
					this.Chart.ChartArea.AxisX.AnnotationRotation = 55;
					this.PopulateSummaryDataView_CulvertsByCityTwp();
					break;
				case CulvertReportEngine.CulvertReportID.CondType:
					this.PopulateSummaryDataView_CulvertCondition();
					break;
				case CulvertReportEngine.CulvertReportID.InspLast:
					this.Chart.ChartArea.AxisX.AnnotationRotation = 55;
					this.UpdateYearTo_From();
					this.PopulateSummaryDataView_LastInspectionYear();
					break;
				// These IDs only get the rotation reset; the options grid, chart and FlexGrid keep
				// what the previous report left.
				case CulvertReportEngine.CulvertReportID.SimpleRating:
				case CulvertReportEngine.CulvertReportID.InspTwp:
				case CulvertReportEngine.CulvertReportID.InspWater:
					break;


			}
		}

		#region culvert


		/// <summary>
		/// Counts completed work-order/culvert links per completion year, limited to rows with
		/// status 2 and optionally by work type and a year range. Every joined CULV_WOCulv row is
		/// counted, so a work order that lists three culverts adds 3 to its year.
		/// </summary>
		private void PopulateSummaryDataView_WorkOrders()
		{
			this.OptionsPropertyGrid.Clear();
			this._RootEnum = this.OptionsPropertyGrid.AppendRootCategory(0, "Options");
			// Work Type
			PropertyEnumerator _CulvertWorkTypePE = OptionsPropertyGrid.AppendProperty(_RootEnum, 0, "Work Type", this, "CulvertWorkType", "Work Type Lookup",
				new PropertyValueDisplayedAsAttribute(Lookups.WorkAuthorizationLookup.ToArray()));
			// The year options are managed properties seeded from the inherited
			// Search_StartYearFrom and Search_StartYearTo values. The validator limits them to
			// 1900 through the current year.
			PropertyEnumerator _StartYearCategory = base.OptionsPropertyGrid.AppendSubCategory(this._RootEnum, 1, "Project Start Year");
			PropertyEnumerator _FromYearPE = base.OptionsPropertyGrid.AppendManagedProperty(_StartYearCategory, 2, "From Year", typeof(int), base.Search_StartYearFrom, "");
			_FromYearPE.Property.Value.Validator = new PropertyValidatorMinMaxEx(1900, DateTime.Now.Year);
			// The on/off state set here from the inherited *_OnOff flag is what
			// GetManuallyDisabledVariable reads back below to decide whether the bound enters the
			// query.
			base.OptionsPropertyGrid.SetManuallyDisabled(_FromYearPE, true);
			base.OptionsPropertyGrid.EnableProperty(_FromYearPE, base.Search_StartYearFrom_OnOff);


			PropertyEnumerator _ToYearPE = base.OptionsPropertyGrid.AppendManagedProperty(_StartYearCategory, 3, "To Year", typeof(int), base.Search_StartYearTo, "");
			_ToYearPE.Property.Value.Validator = new PropertyValidatorMinMaxEx(1900, DateTime.Now.Year);
			base.OptionsPropertyGrid.SetManuallyDisabled(_ToYearPE, true);
			base.OptionsPropertyGrid.EnableProperty(_ToYearPE, base.Search_StartYearTo_OnOff);


			////////////////////////////////////////////////////////////////////////////////////////////
			// is mileage lane or not?
			bool IsLane = MileType == "Lane";



			List<object> parameters = new List<object>();
			parameters.Add("@IsLaneMileage");
			parameters.Add(IsLane);
			parameters.Add("@IsFiltered");
			parameters.Add(false);


			// trying to clear last row, or footer row hold on to old data issue
			this.FlexGrid.Footers.Fixed = false;


			//if filter by start year is checked
			string whereYearStr = "";
			string fromYearValue = null;
			string toYearValue = null;
			// A bound enters the SQL only when its switch is on and it has a value, and the year
			// is taken as the displayed text. Example: From 2015 and To 2020 both on give "AND
			// YEAR(cwo.ComplDate) >= @FromYear  AND YEAR(cwo.ComplDate) <= @ToYear ", appended
			// after the fixed WHERE conditions, which is why both fragments start with AND.
			if (_FromYearPE.Property.GetManuallyDisabledVariable())
			{
				if (_FromYearPE.Property.Value != null)
				{
					fromYearValue = _FromYearPE.Property.Value.DisplayString;
					whereYearStr += "AND YEAR(cwo.ComplDate) >= @FromYear ";
				}
			}

			if (_ToYearPE.Property.GetManuallyDisabledVariable())
			{
				if (_ToYearPE.Property.Value != null)
				{
					toYearValue = _ToYearPE.Property.Value.DisplayString;
					whereYearStr += " AND YEAR(cwo.ComplDate) <= @ToYear ";
				}
			}

			////////////////////////////////////////////////////////////////////////////////////////////
			string totalWorkOrdersByComplYear = @"SELECT
                    YEAR(cwo.ComplDate) AS[Year],
                    COUNT(*) AS [Work Orders]
                 FROM
                    dbo.CULV_WorkOrder cwo
                    INNER JOIN dbo.CULV_WOCulv cwc ON cwo.ID = cwc.WOItemID
                 WHERE 
                    cwo.status = 2
                    AND (@WorkType IS NULL OR cwc.Activity = @WorkType)
                    " + whereYearStr + @"
                 GROUP BY
                    YEAR(cwo.ComplDate)
                 ORDER BY
                    [Year];";

			// casting
			int? WorkType_Val = null;
			// A null work type stays null and is sent as DBNull, so "@WorkType IS NULL" lets every
			// activity through. Otherwise the lookup's ID is compared with cwc.Activity.
			if (this.CulvertWorkType != null)
			{
				WorkType_Val = CulvertWorkType.ID;
			}

			// query parameters
			Object[] param2 =
					{
						"@WorkType", (Object)WorkType_Val ?? DBNull.Value,
						"@FromYear", (Object)fromYearValue ?? DBNull.Value,
						"@ToYear", (Object)toYearValue ?? DBNull.Value
					};

			// get data
			this.SummaryDataView = new DataView(DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, totalWorkOrdersByComplYear, param2));

			// The label and value lists are filled together from each row, so index i of one
			// matches index i of the other in the chart.
			List<string> years = new List<string>();
			List<decimal> workOrders = new List<decimal>();

			foreach (DataRowView row in this.SummaryDataView)
			{
				string year = row["Year"].ToString();
				// The count goes through Int32 and is then widened to decimal, because
				// BuildBarChart takes decimal values.
				decimal funcStatus = Convert.ToInt32(row["Work Orders"]);

				years.Add(year);
				workOrders.Add(funcStatus);
			}
			// With no rows, the chart still gets one bar: the current year with a value of 0. The
			// grid shows the empty view.
			if (this.SummaryDataView.Count == 0)
			{
				years.Add(DateTime.Now.Year.ToString());
				workOrders.Add(0);
			}

			string[] xAxis = years.ToArray();
			decimal[] yAxis = workOrders.ToArray();

			//now just show for culvert and roadway tables
			this.FlexGrid.DataSource = this.SummaryDataView;

			//Clear all existing footer descriptions so that other report footers don't mix in with this one.
			this.FlexGrid.Footers.Descriptions.Clear();

			//Create HUGE Footer to price types
			FooterDescription funcStatusFooterDescription = new FooterDescription();


			// The chart is drawn from the arrays, not from the view, so it does not depend on the
			// grid binding that follows.
			BuildBarChart("Completed Work Orders", "", "Work Orders", yAxis, "Year", xAxis);

			//Create footers
			string funcStatusFooterDisplayFormat = "{0:N0}";

			//Create Total Box
			AggregateDefinition ad = new AggregateDefinition();
			ad.PropertyName = "County";
			ad.Caption = "Total";
			funcStatusFooterDescription.Aggregates.Add(ad);

			//function status box
			CreateFooter(funcStatusFooterDescription, "Undefined", funcStatusFooterDisplayFormat, AggregateEnum.Sum);
			// The Sum over "Work Orders" supplies the grid total. For example, yearly counts of 4,
			// 7 and 2 total 13.
			CreateFooter(funcStatusFooterDescription, "Work Orders", funcStatusFooterDisplayFormat, AggregateEnum.Sum);


			//Add the footer
			this.FlexGrid.Footers.Descriptions.Add(funcStatusFooterDescription);


			// Show 
			this.FlexGrid.Cols[0].Visible = true;

			// Sizes the columns to the newly bound column set, then repaints with the new footer.
			this.FlexGrid.AutoSizeCols();
			this.FlexGrid.Refresh();
		}

		/// <summary>
		/// Counts culverts per city/township of the road segment each culvert lies on, optionally
		/// filtered by material and shape. A culvert matches a segment on the same PRNo when Bmp
		/// &lt;= MP &lt; Emp; an MP equal to Emp matches only the route's last segment. Example:
		/// with segments 0–1.5 and 1.5–3.0, MP 1.5 lands only in the second, and MP 3.0 lands in
		/// the second through the max(Emp) clause.
		/// </summary>
		private void PopulateSummaryDataView_CulvertsByCityTwp()
		{

			// options grid
			this.OptionsPropertyGrid.Clear();
			this._RootEnum = this.OptionsPropertyGrid.AppendRootCategory(0, "Options");
			// culvert material
			PropertyEnumerator _CulvertMaterialPE = OptionsPropertyGrid.AppendProperty(_RootEnum, 0, "Material", this,
				"CulvertMaterial", "Material Lookup", new PropertyValueDisplayedAsAttribute(CulvertMaterialTypes.ToArray()));
			// culvert shape
			OptionsPropertyGrid.AppendProperty(_RootEnum, 0, "Shape", this,
				"CulvertShape", "Shape Lookup", new PropertyValueDisplayedAsAttribute(CulvertShapeTypes.ToArray()));

			// make sure focus starts on Material option
			OptionsPropertyGrid.SelectAndFocusProperty(_CulvertMaterialPE, false);

			// trying to clear last row, or footer row hold on to old data issue
			this.FlexGrid.Footers.Fixed = false;
			string materialText = null;
			// Only the literal "All" clears a filter; null also ends up null. Example:
			// CulvertMaterial "All" gives materialText null, sent as DBNull, so "@Material_Value
			// IS NULL" passes every material.
			if (this.CulvertMaterial != "All")
			{
				materialText = this.CulvertMaterial;
			}
			string shapeText = null;
			if (this.CulvertShape != "All")
			{
				shapeText = this.CulvertShape;
			}

			////////////////////////////////////////////////////////////////////////////////////////////
			// query
			string culvertsByCityTownshipQuery = @" 
                      SELECT  o.Description as 'City/Township', COUNT(c.ID) as 'Number of Culverts'
                         FROM dbo.CULVERT c    
                         INNER JOIN dbo.ROAD_segment seg on seg.prno=c.prno and
                               ((seg.Bmp <= c.MP and c.MP < seg.Emp) or (c.MP = seg.Emp and seg.Emp = (Select max(r.Emp) from dbo.Road_Segment r where r.PRNo=seg.prno)))
                         INNER JOIN dbo.zlkROAD_Ownership o ON seg.CityTwp=o.Code
                         INNER JOIN dbo.zlkCULV_MaterialType mt ON c.MaterialType=mt.Code
                         INNER JOIN dbo.zlkCULV_ShapeType st ON c.ShapeType=st.Code
                         WHERE
                            (@Material_Value IS NULL OR mt.Description = @Material_Value)
                            AND (@Shape_Value IS NULL OR st.Description = @Shape_Value)
                         GROUP BY o.Description
                         ORDER BY o.Description;";
			// Names and values alternate in the array. Each name must match an @ placeholder in
			// the SQL text, and each null becomes DBNull.
			Object[] culvByCityTwpParameters =
			{
				"@Material_Value",
				materialText ?? (Object)DBNull.Value,

				"@Shape_Value",
				shapeText ?? (Object)DBNull.Value
			};
			////////////////////////////////////////////////////////////////////////////////////////////


			// get data
			this.SummaryDataView = new DataView(DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, culvertsByCityTownshipQuery, culvByCityTwpParameters));



			// The label list holds City/Township names here, and the value list holds culvert
			// counts.
			List<string> years = new List<string>();
			List<decimal> workOrders = new List<decimal>();

			foreach (DataRowView row in this.SummaryDataView)
			{
				string year = row["City/Township"].ToString();
				decimal funcStatus = Convert.ToInt32(row["Number of Culverts"]);

				years.Add(year);
				workOrders.Add(funcStatus);
			}
			if (this.SummaryDataView.Count == 0)
			{
				// With no rows, a single zero bar labelled with the current year is charted.
				years.Add(DateTime.Now.Year.ToString());
				workOrders.Add(0);
			}

			string[] xAxis = years.ToArray();
			decimal[] yAxis = workOrders.ToArray();


			BuildBarChart("Culverts By City/Township", "", "Number of Culverts", yAxis, "Culverts by City/Twp", xAxis);


			//now just show for culvert and roadway tables
			this.FlexGrid.DataSource = this.SummaryDataView;

			//Clear all existing footer descriptions so that other report footers don't mix in with this one.
			this.FlexGrid.Footers.Descriptions.Clear();

			//Create HUGE Footer to price types
			FooterDescription totalInspectionsFooterView = new FooterDescription();

			//Create footers
			string totalInspectionsFooterDisplayFormat = "{0:N0}";

			//Create Total Box
			AggregateDefinition ad = new AggregateDefinition();
			ad.PropertyName = "Number of Culverts";
			ad.Caption = "Total";

			totalInspectionsFooterView.Aggregates.Add(ad);

			//QTY box
			CreateFooter(totalInspectionsFooterView, "Total", totalInspectionsFooterDisplayFormat, AggregateEnum.Sum);
			// Sums the culvert counts for the footer. For example, townships with 12, 30 and 8
			// culverts total 50.
			CreateFooter(totalInspectionsFooterView, "Number of Culverts", totalInspectionsFooterDisplayFormat, AggregateEnum.Sum);


			//Add the footer
			this.FlexGrid.Footers.Descriptions.Add(totalInspectionsFooterView);


			// Show 
			this.FlexGrid.Cols[0].Visible = true;

			this.FlexGrid.AutoSizeCols();
			this.FlexGrid.Refresh();
		}
		/// <summary>
		/// Counts culverts by the CulvertBarrelDesc of their row in CulvertInspectionLatest_VIEW,
		/// filtered by material, shape and City/Twp. The inner joins leave out culverts without a
		/// row in that view or in CULVERT_ROAD_Join_VIEW. The ORDER BY maps 'Good' to 'aaa', so
		/// Good sorts first and the other ratings follow alphabetically.
		/// </summary>
		private void PopulateSummaryDataView_CulvertCondition()
		{
			// options grid
			this.OptionsPropertyGrid.Clear();
			this._RootEnum = this.OptionsPropertyGrid.AppendRootCategory(0, "Options");
			// culvert material
			PropertyEnumerator _CulvertMaterialPE = OptionsPropertyGrid.AppendProperty(_RootEnum, 0, "Material", this,
				"CulvertMaterial", "Material Lookup", new PropertyValueDisplayedAsAttribute(CulvertMaterialTypes.ToArray()));
			// culvert shape
			OptionsPropertyGrid.AppendProperty(_RootEnum, 0, "Shape", this,
				"CulvertShape", "Shape Lookup", new PropertyValueDisplayedAsAttribute(CulvertShapeTypes.ToArray()));
			// city township
			OptionsPropertyGrid.AppendProperty(_RootEnum, 0, "City/Twp", this,
				"CityTwp", "City/Twp Lookup", new PropertyValueDisplayedAsAttribute(CityTownshipList.ToArray()));

			// make sure focus starts on Material option
			OptionsPropertyGrid.SelectAndFocusProperty(_CulvertMaterialPE, false);

			// trying to clear last row, or footer row hold on to old data issue
			this.FlexGrid.Footers.Fixed = false;

			// handle optional parameters
			string materialText = null;
			// Applies the same "All"-to-null mapping to three filters. Example: Material "All",
			// Shape set to a specific description and City/Twp "All" send DBNull, that description
			// and DBNull.
			if (this.CulvertMaterial != "All")
			{
				materialText = this.CulvertMaterial;
			}
			string shapeText = null;
			if (this.CulvertShape != "All")
			{
				shapeText = this.CulvertShape;
			}
			string cityTwpText = null;
			if (this.CityTwp != "All")
			{
				cityTwpText = this.CityTwp;
			}

			////////////////////////////////////////////////////////////////////////////////////////////
			// query
			string culvertsByCityTownshipQuery = @"
SELECT insp.CulvertBarrelDesc, COUNT(*) AS NumberOfCulverts
FROM dbo.CulvertInspectionLatest_VIEW insp INNER JOIN dbo.CULVERT c ON insp.CulvertID=c.ID
	INNER JOIN dbo.CULVERT_ROAD_Join_VIEW cRoad ON c.ID=cRoad.CulvertID
    INNER JOIN dbo.zlkCULV_MaterialType mt ON c.MaterialType=mt.Code
    INNER JOIN dbo.zlkCULV_ShapeType st ON c.ShapeType=st.Code
WHERE
   (@Material_Value IS NULL OR mt.Description = @Material_Value)
   AND (@Shape_Value IS NULL OR st.Description = @Shape_Value)
   AND (@cityTwp_Value IS NULL OR cRoad.CityTwp = @cityTwp_Value)
GROUP BY insp.CulvertBarrelDesc
ORDER BY CASE insp.CulvertBarrelDesc WHEN 'Good' THEN 'aaa' ELSE insp.CulvertBarrelDesc END";

			Object[] culvByCityTwpParameters =
			{
				"@Material_Value",
				materialText ?? (Object)DBNull.Value,

				"@Shape_Value",
				shapeText ?? (Object)DBNull.Value,

				"@cityTwp_Value",
				cityTwpText ?? (Object)DBNull.Value
			};
			////////////////////////////////////////////////////////////////////////////////////////////


			// get data
			this.SummaryDataView = new DataView(DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, culvertsByCityTownshipQuery, culvByCityTwpParameters));


			List<string> years = new List<string>();
			List<decimal> workOrders = new List<decimal>();

			foreach (DataRowView row in this.SummaryDataView)
			{
				// These column names are the SQL aliases, so changing an alias in the query means
				// changing these lookups too.
				string year = row["CulvertBarrelDesc"].ToString();
				decimal funcStatus = Convert.ToInt32(row["NumberOfCulverts"]);

				years.Add(year);
				workOrders.Add(funcStatus);
			}
			if (this.SummaryDataView.Count == 0)
			{
				years.Add(DateTime.Now.Year.ToString());
				workOrders.Add(0);
			}

			string[] xAxis = years.ToArray();
			decimal[] yAxis = workOrders.ToArray();


			// The rating texts become the X-axis labels in the order the query sorted them.
			BuildBarChart("Culvert Inspection Summary", "", "Number of Culverts", yAxis, "Rating", xAxis);


			//now just show for culvert and roadway tables
			this.FlexGrid.DataSource = this.SummaryDataView;

			//Clear all existing footer descriptions so that other report footers don't mix in with this one.
			this.FlexGrid.Footers.Descriptions.Clear();

			//Create HUGE Footer to price types
			FooterDescription totalInspectionsFooterView = new FooterDescription();

			//Create footers
			string totalInspectionsFooterDisplayFormat = "{0:N0}";

			//Create Total Box
			AggregateDefinition ad = new AggregateDefinition();
			ad.PropertyName = "Number of Culverts";
			ad.Caption = "Total";

			totalInspectionsFooterView.Aggregates.Add(ad);

			//QTY box
			CreateFooter(totalInspectionsFooterView, "Total", totalInspectionsFooterDisplayFormat, AggregateEnum.Sum);
			CreateFooter(totalInspectionsFooterView, "Number of Culverts", totalInspectionsFooterDisplayFormat, AggregateEnum.Sum);


			//Add the footer
			this.FlexGrid.Footers.Descriptions.Add(totalInspectionsFooterView);


			// Show 
			this.FlexGrid.Cols[0].Visible = true;

			this.FlexGrid.AutoSizeCols();
			this.FlexGrid.Refresh();
		}

		/// <summary>
		/// Counts distinct culverts per inspection year, with optional year range, material, shape
		/// and City/Twp filters. The CTE takes every CULV_Inspection row plus one row dated
		/// 1900-01-01 with ratings of 0 for each culvert that has no inspection. COUNT(DISTINCT
		/// CulvertID) counts a culvert once per year, so two inspections in 2018 count once, while
		/// inspections in 2018 and 2020 count in both years.
		/// </summary>
		private void PopulateSummaryDataView_LastInspectionYear()
		{
			//set options
			this.OptionsPropertyGrid.Clear();
			this._RootEnum = this.OptionsPropertyGrid.AppendRootCategory(0, "Options");

			// now for start year category
			PropertyEnumerator _StartYearCategory = base.OptionsPropertyGrid.AppendSubCategory(this._RootEnum, 1, "Project Start Year");
			// The year options are seeded from the inherited search values and limited to 1900
			// through the current year.
			PropertyEnumerator _FromYearPE = base.OptionsPropertyGrid.AppendManagedProperty(_StartYearCategory, 2, "From Year", typeof(int), base.Search_StartYearFrom, "");
			_FromYearPE.Property.Value.Validator = new PropertyValidatorMinMaxEx(1900, DateTime.Now.Year);
			// Only From Year gets the unit look and the "editunit" feel; To Year keeps the default
			// editor.
			_FromYearPE.Property.Look = new PropertyUnitLook();
			_FromYearPE.Property.Feel = OptionsPropertyGrid.GetRegisteredFeel("editunit");
			base.OptionsPropertyGrid.SetManuallyDisabled(_FromYearPE, true);
			base.OptionsPropertyGrid.EnableProperty(_FromYearPE, base.Search_StartYearFrom_OnOff);

			PropertyEnumerator _ToYearPE = base.OptionsPropertyGrid.AppendManagedProperty(_StartYearCategory, 3, "To Year", typeof(int), base.Search_StartYearTo, "");
			_ToYearPE.Property.Value.Validator = new PropertyValidatorMinMaxEx(1900, DateTime.Now.Year);
			base.OptionsPropertyGrid.SetManuallyDisabled(_ToYearPE, true);
			base.OptionsPropertyGrid.EnableProperty(_ToYearPE, base.Search_StartYearTo_OnOff);





			// ...................................................................................
			// now for culvert options
			// culvert material
			PropertyEnumerator _CulvertMaterialPE = OptionsPropertyGrid.AppendProperty(_RootEnum, 0, "Material", this,
				"CulvertMaterial", "Material Lookup", new PropertyValueDisplayedAsAttribute(CulvertMaterialTypes.ToArray()));
			// culvert shape
			OptionsPropertyGrid.AppendProperty(_RootEnum, 0, "Shape", this,
				"CulvertShape", "Shape Lookup", new PropertyValueDisplayedAsAttribute(CulvertShapeTypes.ToArray()));
			// city township
			OptionsPropertyGrid.AppendProperty(_RootEnum, 0, "City/Twp", this,
				"CityTwp", "City/Twp Lookup", new PropertyValueDisplayedAsAttribute(CityTownshipList.ToArray()));

			// make sure focus starts on From Year option
			OptionsPropertyGrid.SelectAndFocusProperty(_FromYearPE, false);

			// trying to clear last row, or footer row hold on to old data issue
			this.FlexGrid.Footers.Fixed = false;

			/////////////////////////////////////////////////////////////////////////////////////////
			string countByYear = @" with cte AS (
			SELECT CulvertID, InspectionDate, Inspector, Memo AS InspectionMemo, CulvertBarrel, VicinityAndAppurtenantStructures 
			FROM dbo.CULV_Inspection
			UNION SELECT c.ID AS CulvertID, '1900-01-01' AS InspectionDate, '' AS Inspector, '' AS InspectionMemo, 0 AS CulvertBarrel, 0 AS VicinityAndAppurtenantStructures FROM dbo.CULVERT c LEFT JOIN dbo.CULV_Inspection ci ON c.ID=ci.CulvertID WHERE ci.CulvertID IS NULL)
		SELECT YEAR(cte.InspectionDate) AS [Year], COUNT(DISTINCT CulvertID) as 'Number of Inspections' 
		FROM dbo.CULVERT c INNER JOIN cte ON c.ID=cte.CulvertID
			INNER JOIN dbo.zlkCULV_InspectionRating zInspCB ON cte.CulvertBarrel=zInspCB.Code
			INNER JOIN dbo.zlkCULV_InspectionRating zInspVAS ON cte.VicinityAndAppurtenantStructures=zInspVAS.Code
			INNER JOIN dbo.FW_FWSegMst fwSeg ON c.FWSegID=fwSeg.ID
			INNER JOIN dbo.ROAD_AliasPR alias ON c.PRNo=alias.PRNo
			INNER JOIN dbo.ROAD_segment seg on seg.prno=c.prno and
                ((seg.Bmp <= c.MP and c.MP < seg.Emp) or (c.MP = seg.Emp and seg.Emp = (Select max(r.Emp) from dbo.Road_Segment r where r.PRNo=seg.prno)))
            INNER JOIN dbo.zlkROAD_Ownership o ON seg.CityTwp=o.Code
			INNER JOIN dbo.zlkCULV_ShapeType zShape ON c.ShapeType=zShape.Code
			INNER JOIN dbo.zlkCULV_MaterialType zMatl ON c.MaterialType=zMatl.Code
			INNER JOIN dbo.zlkCULV_MaterialSubType zMatSub ON c.MaterialSubType=zMatSub.Code
			INNER JOIN dbo.zlkCULV_EndStructure zEnStr ON c.EntrStruct = zEnStr.Code 
			INNER JOIN dbo.zlkCULV_EndStructure zExStr ON c.ExitStruct = zExStr.Code 
			INNER JOIN dbo.CULV_Water cw ON c.Waterway = cw.ID
			INNER JOIN dbo.zlkCULV_Unit zLenU ON c.LengthUnit = zLenU.Code
			INNER JOIN dbo.zlkCULV_Unit zRiseU ON c.RiseUnit = zRiseU.Code
			INNER JOIN dbo.zlkCULV_Unit zWidthU ON c.WidthUnit = zWidthU.Code
			INNER JOIN dbo.zlkCULV_Unit zSpanU ON c.SpanUnit = zSpanU.Code 
			INNER JOIN dbo.zlkCULV_Unit zCovrU ON c.CovrUnit = zCovrU.Code
            WHERE
                (@YearFrom_Value IS NULL OR YEAR(cte.InspectionDate) >= @YearFrom_Value)
                AND (@YearTo_Value IS NULL OR YEAR(cte.InspectionDate) <= @YearTo_Value)
                AND (@Material_Value IS NULL OR zMatl.Description = @Material_Value)
	            AND (@Shape_Value IS NULL OR zShape.Description = @Shape_Value)
	            AND (@cityTwp_Value IS NULL OR o.Description = @cityTwp_Value)
			GROUP BY
		        YEAR(cte.InspectionDate)
		        ORDER BY [Year];";


			////////////////////////////////////////////////////////////////////////////////////////////
			// query logic
			// gather optional parameters

			string fromYear = null;
			// The query's inner joins drop any culvert whose lookup codes, waterway, FW segment,
			// alias or segment have no match. For uninspected culverts to show under 1900, rating
			// code 0 must exist in zlkCULV_InspectionRating. Year bounds come from the inherited
			// values, not from the displayed text.
			if (!_FromYearPE.Property.GetManuallyDisabledVariable())
			{
				// With the switch off, the lower bound is sent as DBNull and no minimum year
				// applies.
				fromYear = null;
			}
			else if (this.Search_StartYearFrom == 0)
			{
				// An unset From year (0) becomes 1900, which keeps the 1900-dated rows of
				// uninspected culverts. A set year such as 2015 is sent as "2015".
				fromYear = "1900";
			}
			else
			{
				fromYear = this.Search_StartYearFrom.ToString();
			}
			string toYear = null;
			// A To year of 0 means unset and becomes the current year, so the upper bound is
			// supplied as a value whenever the To option is on.
			if (!_ToYearPE.Property.GetManuallyDisabledVariable())
			{
				toYear = null;
			}
			else if (this.Search_StartYearTo == 0)
			{
				toYear = DateTime.Now.ToString("yyyy");
			}
			else
			{
				toYear = this.Search_StartYearTo.ToString();
			}
			// Same "All"-to-null mapping as the condition report, with City/Twp compared to the
			// ownership description o.Description.
			string materialText = null;
			if (this.CulvertMaterial != "All")
			{
				materialText = this.CulvertMaterial;
			}
			string shapeText = null;
			if (this.CulvertShape != "All")
			{
				shapeText = this.CulvertShape;
			}
			string cityTwpText = null;
			if (this.CityTwp != "All")
			{
				cityTwpText = this.CityTwp;
			}

			// Culvert Inspection query arguments
			Object[] culvInspParameters =
			{
				"@YearFrom_Value",
				fromYear ?? (Object)DBNull.Value,

				"@YearTo_Value",
				toYear ?? (Object)DBNull.Value,

				"@Material_Value",
				materialText ?? (Object)DBNull.Value,

				"@Shape_Value",
				shapeText ?? (Object)DBNull.Value,

				"@cityTwp_Value",
				cityTwpText ?? (Object)DBNull.Value
			};
			////////////////////////////////////////////////////////////////////////////////////////////

			// get data
			// use countByYear query here
			this.SummaryDataView = new DataView(DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, countByYear, culvInspParameters));

			List<string> years = new List<string>();
			List<decimal> inspections = new List<decimal>();

			foreach (DataRowView row in this.SummaryDataView)
			{
				// Convert.ToString turns a DBNull year into an empty string instead of throwing.
				string year = Convert.ToString(row["Year"]);
				years.Add(year);

				// The count of distinct culverts is widened to decimal for the chart.
				decimal funcStatus = Convert.ToInt32(row["Number of Inspections"]);
				inspections.Add(funcStatus);

			}
			if (this.SummaryDataView.Count == 0)
			{
				years.Add(DateTime.Now.Year.ToString());
				inspections.Add(0);
			}

			string[] xAxis = years.ToArray();
			decimal[] yAxis = inspections.ToArray();

			// Each year in the result, including 1900 when present, becomes one bar.
			BuildBarChart("Latest Inspection Year", "", "Number of Inspections", yAxis, "Year", xAxis);


			//now just show for culvert and roadway tables
			this.FlexGrid.DataSource = this.SummaryDataView;

			//Clear all existing footer descriptions so that other report footers don't mix in with this one.
			this.FlexGrid.Footers.Descriptions.Clear();

			//Create HUGE Footer to price types
			FooterDescription annualValueFooterDescription = new FooterDescription();

			//Create footers
			string annualValueFooterDisplayFormat = "{0:N0}";

			//Create Total Box
			AggregateDefinition ad = new AggregateDefinition();
			ad.PropertyName = "Number of Inspections";
			ad.Caption = "Total";

			annualValueFooterDescription.Aggregates.Add(ad);

			//function status box
			CreateFooter(annualValueFooterDescription, "Total", annualValueFooterDisplayFormat, AggregateEnum.Sum);
			// Sums the yearly counts for the footer. A culvert inspected in several selected years
			// is counted once per year, so this total can exceed the number of culverts.
			CreateFooter(annualValueFooterDescription, "Number of Inspections", annualValueFooterDisplayFormat, AggregateEnum.Sum);


			//Add the footer
			this.FlexGrid.Footers.Descriptions.Add(annualValueFooterDescription);


			// Show 
			this.FlexGrid.Cols[0].Visible = true;

			this.FlexGrid.AutoSizeCols();
			this.FlexGrid.Refresh();
		}
		/// <summary>
		/// Counts every CULV_Inspection row per inspection year, optionally bounded by the From/To
		/// switches. It has no material, shape or place filters, and counts each inspection, so a
		/// culvert inspected twice in one year adds 2.
		/// </summary>
		private void PopulateSummaryDataView_InspHist()
		{
			// Caption of the first footer aggregate below.
			string CONDITION_COL_NAME = "Total Center:";

			this.OptionsPropertyGrid.Clear();
			this._RootEnum = this.OptionsPropertyGrid.AppendRootCategory(0, "Options");
			PropertyEnumerator _StartYearCategory = base.OptionsPropertyGrid.AppendSubCategory(this._RootEnum, 1, "Project Start Year");
			PropertyEnumerator _FromYearPE = base.OptionsPropertyGrid.AppendManagedProperty(_StartYearCategory, 2, "From Year", typeof(int), base.Search_StartYearFrom, "");
			_FromYearPE.Property.Value.Validator = new PropertyValidatorMinMaxEx(1900, DateTime.Now.Year);
			base.OptionsPropertyGrid.SetManuallyDisabled(_FromYearPE, true);
			base.OptionsPropertyGrid.EnableProperty(_FromYearPE, base.Search_StartYearFrom_OnOff);

			PropertyEnumerator _ToYearPE = base.OptionsPropertyGrid.AppendManagedProperty(_StartYearCategory, 3, "To Year", typeof(int), base.Search_StartYearTo, "");
			_ToYearPE.Property.Value.Validator = new PropertyValidatorMinMaxEx(1900, DateTime.Now.Year);
			base.OptionsPropertyGrid.SetManuallyDisabled(_ToYearPE, true);
			base.OptionsPropertyGrid.EnableProperty(_ToYearPE, base.Search_StartYearTo_OnOff);



			////////////////////////////////////////////////////////////////////////////////////////////
			// is mileage lane or not?
			bool IsLane = MileType == "Lane";



			List<object> parameters = new List<object>();
			parameters.Add("@IsLaneMileage");
			parameters.Add(IsLane);
			parameters.Add("@IsFiltered");
			parameters.Add(false);



			// trying to clear last row, or footer row hold on to old data issue
			this.FlexGrid.Footers.Fixed = false;


			//if filter by start year is checked
			string fromFilterSubQuery = "";
			string toFilterSubQuery = "";
			string fromYearValue = null;
			string toYearValue = null;
			// The fragment prefixes depend on which bounds are on. From only gives "WHERE ... >=
			// @FromYear". To only gives "WHERE ... <= @ToYear". Both give "WHERE ... >= @FromYear"
			// followed by "AND ... <= @ToYear". The fragments are placed one after the other right
			// after FROM dbo.CULV_Inspection.
			if (_FromYearPE.Property.GetManuallyDisabledVariable())
			{
				if (_FromYearPE.Property.Value != null)
				{
					fromYearValue = _FromYearPE.Property.Value.DisplayString;
					fromFilterSubQuery = "WHERE YEAR([InspectionDate]) >= @FromYear ";
				}
			}

			if (_ToYearPE.Property.GetManuallyDisabledVariable())
			{
				if (_ToYearPE.Property.Value != null)
				{
					// When the From switch is off, the To bound has to open the WHERE clause
					// itself.
					if (!_FromYearPE.Property.GetManuallyDisabledVariable() && _ToYearPE.Property.Value != null)
					{
						// only the to year
						toYearValue = _ToYearPE.Property.Value.DisplayString;
						toFilterSubQuery = "WHERE YEAR([InspectionDate]) <= @ToYear ";
					}
					else if (_FromYearPE.Property.GetManuallyDisabledVariable() && _ToYearPE.Property.Value != null)
					{
						//both
						if (_ToYearPE.Property.GetManuallyDisabledVariable())
						{
							// When From is also on, the To fragment is joined with AND to the
							// WHERE already written.
							toYearValue = _ToYearPE.Property.Value.DisplayString;
							toFilterSubQuery = "AND YEAR([InspectionDate]) <= @ToYear ";
						}
					}
				}
			}

			// trying to clear last row, or footer row hold on to old data issue
			this.FlexGrid.Footers.Fixed = false;

			////////////////////////////////////////////////////////////////////////////////////////////
			// filtering now in this subquery
			string numOfRoadwayInspByYearQuery = $@"SELECT
                   YEAR([InspectionDate]) AS[Year],
                   COUNT(*) AS [Inspections]
                FROM
                   dbo.CULV_Inspection
                  {fromFilterSubQuery}
                  {toFilterSubQuery}
                GROUP BY
                   YEAR([InspectionDate])
                ORDER BY
                   [Year];";

			// Both names are always passed, and a bound left unset goes as DBNull.
			Object[] yearParameters =
			{
				"@FromYear", (Object)fromYearValue ?? DBNull.Value,
				"@ToYear", (Object)toYearValue ?? DBNull.Value
			};

			////////////////////////////////////////////////////////////////////////////////////////////


			// get data
			this.SummaryDataView = new DataView(DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, numOfRoadwayInspByYearQuery, yearParameters));


			List<string> years = new List<string>();
			List<decimal> inspections = new List<decimal>();

			foreach (DataRowView row in this.SummaryDataView)
			{
				string year = row["Year"].ToString();

				// The COUNT(*) value is widened to decimal for the chart.
				decimal count = Convert.ToInt32(row["Inspections"]);

				years.Add(year);
				inspections.Add(count);

			}
			if (this.SummaryDataView.Count == 0)
			{
				years.Add(DateTime.Now.Year.ToString());
				inspections.Add(0);
			}

			string[] xAxis = years.ToArray();
			decimal[] yAxis = inspections.ToArray();

			// Each inspection year becomes one bar, in ascending order from the ORDER BY.
			BuildBarChart("Completed Inspections", "", "Inspections", yAxis, "Year", xAxis);


			//now just show for roadway inspection
			this.FlexGrid.DataSource = this.SummaryDataView;

			//Clear all existing footer descriptions so that other report footers don't mix in with this one.
			this.FlexGrid.Footers.Descriptions.Clear();

			//Create HUGE Footer to price types
			FooterDescription totalInspectionsFooterView = new FooterDescription();

			//Create Total Box
			AggregateDefinition ad = new AggregateDefinition();
			ad.PropertyName = "Condition";
			ad.Caption = CONDITION_COL_NAME;


			//Create footers
			string totalInspectionsFooterDisplayFormat = "{0:N0}";


			totalInspectionsFooterView.Aggregates.Add(ad);


			//QTY box
			CreateFooter(totalInspectionsFooterView, "Total", totalInspectionsFooterDisplayFormat, AggregateEnum.Sum);
			// Sums the yearly inspection counts for the footer. For example, 3 inspections in one
			// year and 5 in another total 8.
			CreateFooter(totalInspectionsFooterView, "Inspections", totalInspectionsFooterDisplayFormat, AggregateEnum.Sum);


			//Add the footer
			this.FlexGrid.Footers.Descriptions.Add(totalInspectionsFooterView);


			// Show 
			this.FlexGrid.Cols[0].Visible = true;

			this.FlexGrid.AutoSizeCols();
			this.FlexGrid.Refresh();
		}
		/// <summary>
		/// Counts culverts per material description, filtered by shape and by the custodian's
		/// Jurisdiction in FW_CountyCityList_VIEW. The filter values are the display strings of the
		/// Shapes and Culvert Ownership options. They are read right after the grid is rebuilt, so
		/// they reflect the inherited CulvertMaterialShape and CulvertCounty values.
		/// </summary>
		private void PopulateSummaryDataView_CulvertMaterial()
		{
			//set options
			this.OptionsPropertyGrid.Clear();
			this._RootEnum = this.OptionsPropertyGrid.AppendRootCategory(0, "Options");
			//Shape
			PropertyEnumerator _CulvertMaterialPE = OptionsPropertyGrid.AppendProperty(_RootEnum, 0, "Shapes", this,
			  "CulvertMaterialShape", "Shapes of Material", new PropertyValueDisplayedAsAttribute(_CulvertShapes.ToArray()));
			// The "list" feel makes both options drop-down lists of the inherited choice arrays.
			_CulvertMaterialPE.Property.Feel = OptionsPropertyGrid.GetRegisteredFeel("list");


			//Ownership
			PropertyEnumerator _Owner = OptionsPropertyGrid.AppendProperty(_RootEnum, 0, "Culvert Ownership", this,
			  "CulvertCounty", "City, County, State, or All Roads", new PropertyValueDisplayedAsAttribute(_CulvertCounties.ToArray()));
			_Owner.Property.Feel = OptionsPropertyGrid.GetRegisteredFeel("list");

			// trying to clear last row, or footer row hold on to old data issue
			this.FlexGrid.Footers.Fixed = false;
			// "All Shapes" and "All City/Twp" become "%", which LIKE matches against any non-null
			// text. A chosen value acts as an equality test unless it contains LIKE wildcard
			// characters.
			string distr_value = _CulvertMaterialPE.Property.Value.DisplayString.ToString();
			string cityOwner_value = _Owner.Property.Value.DisplayString.ToString();

			if(distr_value.Equals("All Shapes"))
			{
				distr_value = "%";
			}

			if(cityOwner_value.Equals("All City/Twp"))
			{
				cityOwner_value = "%";
			}

			string culvMateQueryStr = @"SELECT Material.[Description] AS Material, COUNT(Material.[Description]) AS [Material Count]
                            FROM dbo.CULVERT Culvert 
	                            INNER JOIN [dbo].[FW_CountyCityList_VIEW] CityTwp on culvert.CustodianCode=CityTwp.Code
	                            INNER JOIN dbo.[zlkCULV_MaterialType] Material on Culvert.MaterialType = Material.Code 
	                            INNER JOIN dbo.[zlkCULV_Shape] Shape on Culvert.Shape = Shape.Code
							WHERE CityTwp.Jurisdiction LIKE @CityOwner_Value AND Shape.[Description] LIKE @Shape_Value
                            GROUP BY
	                            Material.[Description];";

			Object[] culvMateParams =
			{
				"@CityOwner_Value",
				cityOwner_value ?? (Object)DBNull.Value,

				"@Shape_Value",
				distr_value ?? (Object)DBNull.Value
			};

			// get data
			this.SummaryDataView = new DataView(DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, culvMateQueryStr, culvMateParams));

			// GROUP BY Material.[Description] returns each description once, so Add meets no
			// duplicate key from the query. Keys and Values enumerate in matching order, so bar
			// labels and heights pair up.
			Dictionary<string, decimal> dict = new Dictionary<string, decimal>();

			//start adding into dictionary
			foreach (DataRowView row in this.SummaryDataView)
			{
				string funcClass = row["Material"].ToString();
				decimal length =  Convert.ToInt32(row["Material Count"]);

				dict.Add(funcClass, length);
			}
			if (this.SummaryDataView.Count == 0)
			{
				// With no rows, one zero bar keyed by the current year is charted.
				dict.Add(DateTime.Now.Year.ToString(), 0);
			}

			// Material descriptions become the X-axis labels and their counts the bar heights.
			BuildBarChart("Culverts by Material", "", "Material Count", dict.Values.ToArray(), "Material", dict.Keys.ToArray());

			//now just show for roadway and roadway read
			this.FlexGrid.DataSource = this.SummaryDataView;

			//Clear all existing footer descriptions so that other report footers don't mix in with this one.
			this.FlexGrid.Footers.Descriptions.Clear();

			//Create HUGE Footer to price types
			FooterDescription annualValueFooterDescription = new FooterDescription();

			//Create footers
			string annualValueFooterDisplayFormat = "{0:N0}";

			//Create Total Box
			AggregateDefinition ad = new AggregateDefinition();
			ad.PropertyName = "Material Count";
			ad.Caption = "Total";

			annualValueFooterDescription.Aggregates.Add(ad);

			//Material count box
			CreateFooter(annualValueFooterDescription, "Total", annualValueFooterDisplayFormat, AggregateEnum.Sum);
			// Sums the per-material counts for the footer. For example, 40, 25 and 5 total 70.
			CreateFooter(annualValueFooterDescription, "Material Count", annualValueFooterDisplayFormat, AggregateEnum.Sum);


			//Add the footer
			this.FlexGrid.Footers.Descriptions.Add(annualValueFooterDescription);


			// Show 
			this.FlexGrid.Cols[0].Visible = true;

			this.FlexGrid.AutoSizeCols();
			this.FlexGrid.Refresh();
		}

		#endregion culvert



		/// <summary>
		/// Draws one single-point series per SummaryDataView row on an inverted XY plot with 3D on,
		/// colouring each series by row position and labelling it with its share of the total. The
		/// view needs a total_work_orders column, the count in column 1 and the category in column
		/// 0. Example: counts 3, 5 and 4 with a total of 12 give labels of 25%, about 41.67% and
		/// about 33.33%, in the current culture's percent format.
		/// </summary>
		private void BuildPieChart(string title, string legend)
		{
			// get total number of work orders
			decimal completedWorkOrders_total = this.SummaryDataView.ToTable().AsEnumerable().Sum(r => decimal.Parse(r["total_work_orders"].ToSafeString()));

			//INVERT
			this.Chart.ChartArea.Inverted = true;

			//set chart type
			this.Chart.ChartGroups[0].ChartType = Chart2DTypeEnum.XYPlot;

			//Clear all one time.
			this.Chart.ChartGroups[0].ChartData.SeriesList.Clear();
			// Both chart groups and all labels are cleared, so series or labels from the previous
			// chart do not remain.
			this.Chart.ChartGroups[1].ChartData.SeriesList.Clear();
			this.Chart.ChartLabels.LabelsCollection.Clear();

			this.Chart.ChartArea.Style.Border.BorderStyle = BorderStyleEnum.Solid;
			var style = this.Chart.ChartLabels.DefaultLabelStyle;
			style.BackColor = SystemColors.Info;
			style.Opaque = true;
			style.Border.BorderStyle = BorderStyleEnum.Dot;

			//add data points into group 1
			ChartDataSeries s;
			string[] colorValues = GoodFairPoorColorValues;
			// Up to four rows use GoodFairPoorColorValues; five or more switch to ColorValues2.
			if (this.SummaryDataView.Count > 4)
			{
				colorValues = ColorValues2;
			}
			int colorIndex = 0;
			foreach (var row in this.SummaryDataView)
			{
				// create data series
				DataRow dataRow = ((DataRowView)row).Row;
				s = this.Chart.ChartGroups[0].ChartData.SeriesList.AddNewSeries();
				s.PointData.Length = 1;

				// add data points into the data series
				decimal count;
				// TryParse leaves count at 0 when column 1 does not parse as a number.
				decimal.TryParse(dataRow[1].ToSafeString(), out count);
				var percentage = string.Format("{0:P}", (double)(double)count / (double)(double)completedWorkOrders_total);
				s.Y[0] = count;

				int iCategoryID;
				int.TryParse(dataRow[0].ToSafeString(), out iCategoryID);

				// one color per series
				var myColor = ColorTranslator.FromHtml(colorValues[colorIndex].ToString());
				s.LineStyle.Color = myColor;
				var tooltip = dataRow[1].ToString();
				s.TooltipText = tooltip;


				// single label for data point (category or year)
				Label lbl = this.Chart.ChartLabels.LabelsCollection.AddNewLabel();
				// Each label is attached by data index to point 0 of the series whose index equals
				// colorIndex, so the label order follows the series order.
				lbl.AttachMethod = AttachMethodEnum.DataIndex;
				var ttt = lbl.AttachMethodData;
				AttachMethodData amd = lbl.AttachMethodData;
				amd.GroupIndex = 0;
				amd.PointIndex = 0;
				amd.SeriesIndex = colorIndex;
				lbl.Text = percentage;
				lbl.Compass = LabelCompassEnum.Center;
				lbl.Connected = true;
				lbl.Offset = 25;
				lbl.Visible = true;
				lbl.TooltipText = tooltip;


				colorIndex++;
			}

			//set main properties
			this.Chart.Header.Text = title;
			this.Chart.ChartArea.AxisX.Visible = false;
			this.Chart.ChartArea.AxisY.Visible = false;
			this.Chart.Legend.Visible = true;
			this.Chart.Legend.Text = legend;

			// 3D depth and elevation take effect on group 0 once Use3D is on.
			this.Chart.ChartGroups.Group0.Use3D = true;

			// 3D
			this.Chart.ChartArea.PlotArea.View3D.Depth = 10;
			this.Chart.ChartArea.PlotArea.View3D.Elevation = 45;

			// turn on tooltips
			this.Chart.ToolTip.Enabled = true;
			// Tooltips show over label text, and each label carries its row's count as its
			// tooltip.
			this.Chart.ToolTip.PlotElement = PlotElementEnum.LabelText;


			//turn on
			this.Chart.Visible = true;
			// Invalidate makes the chart repaint with the new series.
			this.Chart.Invalidate();
		}

		/// <summary>
		/// Replaces the chart with a single 2D bar series of YChartData against the XChartData
		/// labels. The arrays are meant to be the same length, which each caller here meets by
		/// filling them together.
		/// </summary>
		private void BuildBarChart(string header, string legend, string YChartLabel, decimal[] YChartData, string XChartLabel, string[] XChartData)
		{
			ChartGroup group = this.Chart.ChartGroups.Group0;
			group.ChartType = Chart2DTypeEnum.Bar;
			ChartDataSeriesCollection dataSeries = group.ChartData.SeriesList;
			// Group 1 and all labels are cleared as well, so a previous pie chart's labels do not
			// linger over the bars.
			this.Chart.ChartGroups[0].ChartData.SeriesList.Clear();
			this.Chart.ChartGroups[1].ChartData.SeriesList.Clear();

			// Turns off the 3D view that BuildPieChart switches on.
			this.Chart.ChartGroups.Group0.Use3D = false;
			Chart.ChartLabels.LabelsCollection.Clear();

			ChartDataSeries dataSery = dataSeries.AddNewSeries();

			dataSery.Label = YChartLabel;
			// X gets the category or year strings and Y the matching decimal values, index for
			// index.
			dataSery.X.CopyDataIn(XChartData);
			dataSery.Y.CopyDataIn(YChartData);

			Area area = this.Chart.ChartArea;
			area.AxisX.Text = XChartLabel;
			area.AxisY.Text = YChartLabel;
			Chart.ChartArea.AxisX.Visible = true;
			Chart.ChartArea.AxisY.Visible = true;
			// A Y minimum of 0 makes the bars start at zero even when every value is large.
			area.AxisY.Min = 0;

			this.Chart.Header.Visible = true;
			this.Chart.Header.Text = header;
			// The legend stays hidden for the single series, though its text is still set.
			this.Chart.Legend.Visible = false;
			this.Chart.Legend.Text = legend;
		}

		/// <summary>
		/// Appends one aggregate definition built from the arguments. The third argument is stored
		/// as the caption, and each caller in this class passes "{0:N0}" there.
		/// </summary>
		private void CreateFooter(FooterDescription footerDescription, String propertyName, String caption, AggregateEnum aggregate)
		{
			AggregateDefinition ad = new AggregateDefinition();
			ad.PropertyName = propertyName;
			ad.Caption = caption;
			ad.Aggregate = aggregate;
			footerDescription.Aggregates.Add(ad);
		}

		/// <summary>
		/// Loads data for the selected report through a stored procedure inside a
		/// LongProcessRunnerForm dialog and sets the culvert report engine's options from the
		/// ReportInfo. It opens a ReportEngineReportViewerForm when the engine's ReportDataTable
		/// has rows. Errors inside the worker are shown with CommonUtils.DisplayException and do
		/// not stop the dialog; errors outside are caught by the outer handler.
		/// </summary>
		private void SetAndDisplayReportData()
		{
			ReportInfo info;
			try
			{
				// The selection is captured before the worker runs, so the delegate uses the
				// report selected at that moment.
				info = this.SelectedSummaryItemKey;

				//display info
				using (LongProcessRunnerForm work = new LongProcessRunnerForm(delegate
				{
					try
					{
						CulvertReportEngine.CulvertReportID eReportID;
						Enum.TryParse<CulvertReportEngine.CulvertReportID>(info.ID, true, out eReportID);
						// IDs without a case, and InspWater, fetch nothing, so ReportDataSet keeps
						// whatever it held before.
						switch (eReportID)
						{
							case CulvertReportEngine.CulvertReportID.InspTwp:
								// GenerateParamsListAll adds the road class, type and ownership
								// flags; the other cases send only the mileage and filter flags.
								GenerateReportDataSet("dbo.ROAD_GoodFairPoorSummary", this.GenerateParamsListAll());
								break;
							case CulvertReportEngine.CulvertReportID.InspLast:
								GenerateReportDataSet("dbo.ROAD_BRATETORSummary", this.GenerateParamsListAll());
								break;
							case CulvertReportEngine.CulvertReportID.InspHist:
								GenerateReportDataSet("dbo.ROADRPT_SurfCounty", this.GenerateParamsListMileType());
								break;
							case CulvertReportEngine.CulvertReportID.SimpleRating:
								GenerateReportDataSet("dbo.ROADRPT_Act51County", this.GenerateParamsListMileType());
								break;
							case CulvertReportEngine.CulvertReportID.SchedMaint:
								GenerateReportDataSet("dbo.ROADRPT_Act51Twp", this.GenerateParamsListMileType());
								break;
							case CulvertReportEngine.CulvertReportID.InspMaterial:
								GenerateReportDataSet("dbo.ROADRPT_NFCTwp", this.GenerateParamsListMileType());
								break;
							case CulvertReportEngine.CulvertReportID.InspWater:
								break;
						}

						//set up report engine
						_CulvertReportEngine.Options = new ReportEngineOptions(info.ID, info.Title, false, info.OverrideID, true, true);
						_CulvertReportEngine.Options.AllowsFilter = info.AllowFilter;
						if (info.UseDefinedHeadings && info.UserDefinedHeadingsAvailable)
						{
							_CulvertReportEngine.Options.Header = info.UserHeading;
							_CulvertReportEngine.Options.Subheader = info.UserSubHeading;
							_CulvertReportEngine.Options.Footer = info.UserFooter;
						}
					}
					catch (Exception ex)
					{
						CommonUtils.DisplayException(ex);
					}
					return;
				}, "Preparing report data..."))
				{
					work.ShowDialog();

					//Abort report if cancelled
					if (_CulvertReportEngine.ReportDataTable == null)
					{
						return;
					}

					// If the result set is not empty, show the report
					if (_CulvertReportEngine.ReportDataTable.Rows.Count > 0)
					{
						// The viewer is modal and is disposed by the using block after it closes.
						using (ReportEngineReportViewerForm reportDlg = new ReportEngineReportViewerForm(_CulvertReportEngine))
						{
							reportDlg.ShowDialog();
						}
					}
				}

				//Complain if the report has no data.
				if (_CulvertReportEngine.ReportDataTable.Rows.Count == 0)
				{
					// This check runs after the dialog block, so the message appears for a
					// non-null table with zero rows.
					MessageBox.Show("No data found for selected report.", "Report Data Not Found");
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex);
			}
		}

		/// <summary>
		/// Passes the name/value list to DAL.Procs.GetDataSet as an array and stores the returned
		/// DataSet on the report engine.
		/// </summary>
		private void GenerateReportDataSet(string storedProcName, List<object> parmsList)
		{
			_CulvertReportEngine.ReportDataSet = DAL.Procs.GetDataSet(CoreUtils.GlobalUserInfo.ConnectionInfo, storedProcName, 1, parmsList.ToArray());
		}
		private List<object> GenerateParamsListAll()
		{
			bool IsLane = MileType == "Lane";
			// Pass all parameters in here
			List<object> parameters = new List<object>() { "@LaneMiles", IsLane, "@IsFiltered", false };

			// RoadClasses
			if (RoadClass == "Federal Aid Roads")
			{
				parameters.Add("@FedAidOnly"); parameters.Add(true);
			}
			else if (RoadClass == "Local Roads")
			{
				parameters.Add("@LocalOnly"); parameters.Add(true);
			}

			// RoadTypes
			if (RoadType == "Paved Roads")
			{
				parameters.Add("@PavedOnly"); parameters.Add(true);
			}
			else if (RoadType == "Unpaved Roads")
			{
				parameters.Add("@UnpavedOnly"); parameters.Add(true);
			}

			// Ownerships
			if (RoadOwnership == "City Roads")
			{
				parameters.Add("@CityOnly"); parameters.Add(true);
			}
			else if (RoadOwnership == "County Roads")
			{
				parameters.Add("@CountyOnly"); parameters.Add(true);
			}
			else if (RoadOwnership == "State Roads")
			{
				parameters.Add("@StateOnly"); parameters.Add(true);
			}
			return parameters;
		}
		private List<object> GenerateParamsListMileType()
		{
			// Only the exact text "Lane" sets the lane flag; any other MileType value sends false.
			bool IsLane = MileType == "Lane";
			// Pass all parameters in here
			return new List<object>() { "@IsLaneMileage", IsLane, "@IsFiltered", false };
		}
	}
}
