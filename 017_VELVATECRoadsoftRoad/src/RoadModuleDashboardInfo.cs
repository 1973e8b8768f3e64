/*
 * Drives the road module's dashboard: six summaries, each of which fills a grid from a stored
 * procedure, draws a chart and can be printed as a report. Picking a summary calls
 * PopulateSummaryDataView, which rebuilds the options grid, queries the database into
 * SummaryDataView, binds that view to FlexGrid and adds footer totals; the two condition summaries
 * also draw a pie chart from the view. The four by-area summaries draw a bar chart of the selected
 * grid row each time the selection changes. Printing runs the same procedures on a worker thread,
 * stores the dataset and current filters on the road report engine, then opens a viewer. MileType,
 * RoadClass, RoadType and RoadOwnership, bound by name to the options grid, are the state every
 * query and title reads.
 */
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Core;
using C1.Win.C1Chart;
using C1.Win.C1FlexGrid;
using VELVATEC.Roadsoft.Core.Reports;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using VisualHint.SmartPropertyGrid;
namespace VELVATEC.Roadsoft.Road {
	/// <summary>
	/// Supplies the road-specific summaries, queries, charts and report settings for the shared
	/// dashboard behaviour inherited from ModuleDashboardInfoBase.
	/// </summary>
	internal class RoadModuleDashboardInfo : ModuleDashboardInfoBase {
		/// <summary>
		/// Root "Options" category of the options grid; each populate method recreates it after
		/// clearing the grid, and new properties are appended under it.
		/// </summary>
		PropertyEnumerator _RootEnum;
		/// <summary>
		/// The report engine cast to RoadReportEngine, or null if the engine passed in is another
		/// kind; the print path sets filters and reads results through it.
		/// </summary>
		RoadReportEngine _RoadReportEngine;
		/// <summary>
		/// Palette for the condition pie chart, indexed by the integer id in column 0 of each data
		/// row, so ids must fall in 0 to 3 while this palette is used.
		/// </summary>
		static string[] GoodFairPoorColorValues = new[] {
			"#979797",
			"#189F74",
			"#EEE640",
			"#8E2E29"
		};
		/// <summary>
		/// Larger palette that BuildPieChart switches to when the summary has more than four rows;
		/// row ids must then fall in 0 to 39.
		/// </summary>
		static string[] ColorValues2 = new[] {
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
		/// Keeps a typed reference to the engine so the print path can set road filters and read
		/// ReportDataTable without casting each time.
		/// </summary>
		internal RoadModuleDashboardInfo( ViewManager viewManager, VELVATEC.Roadsoft.Core.Reports.ReportEngine reportEngine ) : base( viewManager, reportEngine ) {
			_RoadReportEngine = reportEngine as RoadReportEngine;
		}

		public override Icon FormIcon { get { return Properties.Resources.road_icon; } }

		public override string FormText { get { return "Road Module Dashboard"; } }

		/// <summary>
		/// Builds a new dictionary on every read, pairing each report's ReportInfo with the caption
		/// shown in the summary list; the report IDs here match the cases handled in
		/// PopulateSummaryDataView and SetAndDisplayReportData.
		/// </summary>
		public override Dictionary<ReportInfo, string> SummaryList {
			get {
				return new Dictionary<ReportInfo, string>{
					{ ReportInfo.GetReportInfo(RoadsoftLayerType.Road, RoadReportID.GoodFairPoorSummary.ToString()), "Good/Fair/Poor Summary"},
					{ ReportInfo.GetReportInfo(RoadsoftLayerType.Road, RoadReportID.BRATETORSummary.ToString()), "BRATETOR Summary"},
					{ ReportInfo.GetReportInfo(RoadsoftLayerType.Road, RoadReportID.SurfCounty.ToString()), "Surface Type By County"},
					{ ReportInfo.GetReportInfo(RoadsoftLayerType.Road, RoadReportID.Act51County.ToString()), "Legal System By County"},
					{ ReportInfo.GetReportInfo(RoadsoftLayerType.Road, RoadReportID.Act51Twp.ToString()), "Legal System By City/Township"},
					{ ReportInfo.GetReportInfo(RoadsoftLayerType.Road, RoadReportID.NFCTwp.ToString()), "NFC By City/Township"}							
				};
			}
		}

		/// <summary>
		/// Redraws the bar chart for the newly selected row of a by-area summary; the two condition
		/// summaries have no case here, so their pie chart, drawn when the data was loaded, stays
		/// as it is.
		/// </summary>
		public override void FlexGrid_SelChange( object sender, EventArgs e ) {
			// Row -1 means nothing is selected, and a grid with fewer than two columns has no name
			// column to read, so there is nothing to chart.
			if ( FlexGrid.Row == -1 ) return;
			if ( FlexGrid.Cols.Count < 2 ) return;

			RoadReportID itemKey;
			// The ID is matched case-insensitively; if it fails to parse, itemKey keeps the enum's
			// default value and the switch acts on that value.
			Enum.TryParse( SelectedSummaryItemKey.ID, true, out itemKey );

			switch ( itemKey ) {
				case RoadReportID.Act51County:
					PopulateChart_Act51ByCounty();
					break;
				case RoadReportID.Act51Twp:
					PopulateChart_Act51ByCityTwp();
					break;
				case RoadReportID.NFCTwp:
					PopulateChart_NFCByCityTwp();
					break;
				case RoadReportID.SurfCounty:
					PopulateChart_SurfaceByCounty();
					break;
			}
		}

		/// <summary>
		/// Printing always works on the currently selected summary and the current option values.
		/// </summary>
		public override void PrintButton_Click( object sender, EventArgs e ) {
			SetAndDisplayReportData();
		}

		/// <summary>
		/// Builds the four-option grid used by the condition summaries; each property is bound by
		/// name to a property of this object, so a choice in the grid writes straight into
		/// MileType, RoadClass, RoadType or RoadOwnership.
		/// </summary>
		void PopulateOptionsPropertyGrid() {
			OptionsPropertyGrid.Clear();
			_RootEnum = OptionsPropertyGrid.AppendRootCategory( 0, "Options" );
			var numEnum = OptionsPropertyGrid.AppendProperty( _RootEnum, 0, "Mileage Type", this, "MileType", "Centerline or Lane Mileage", new PropertyValueDisplayedAsAttribute( MileageTypes ) );
			// The "list" feel shows each option as a drop-down of the values given in its
			// PropertyValueDisplayedAsAttribute.
			numEnum.Property.Feel = OptionsPropertyGrid.GetRegisteredFeel( "list" );
			var numEnum2 = OptionsPropertyGrid.AppendProperty( _RootEnum, 0, "Road Class", this, "RoadClass", "Federal Aid, Local, or All Roads", new PropertyValueDisplayedAsAttribute( RoadClasses ) );
			numEnum2.Property.Feel = OptionsPropertyGrid.GetRegisteredFeel( "list" );
			var numEnum3 = OptionsPropertyGrid.AppendProperty( _RootEnum, 0, "Road Type", this, "RoadType", "Paved, Unpaved, or All Roads", new PropertyValueDisplayedAsAttribute( RoadTypes ) );
			numEnum3.Property.Feel = OptionsPropertyGrid.GetRegisteredFeel( "list" );
			var numEnum4 = OptionsPropertyGrid.AppendProperty( _RootEnum, 0, "Road Ownership", this, "RoadOwnership", "City, County, State, or All Roads", new PropertyValueDisplayedAsAttribute( RoadOwnerships ) );
			numEnum4.Property.Feel = OptionsPropertyGrid.GetRegisteredFeel( "list" );
			// Leaves focus on Mileage Type, the first option.
			OptionsPropertyGrid.SelectAndFocusProperty( numEnum, false );
        }

        /// <summary>
        /// Dispatches to the loader for the selected summary; each loader rebuilds the options grid
        /// before querying, so the options shown always match the summary.
        /// </summary>
        public override void PopulateSummaryDataView() {
			RoadReportID itemKey;
			Enum.TryParse( SelectedSummaryItemKey.ID, true, out itemKey );

			switch ( itemKey ) {
				case RoadReportID.GoodFairPoorSummary:
					PopulateSummaryDataView_GoodFairPoorSummary();
					break;
				case RoadReportID.BRATETORSummary:
					PopulateSummaryDataView_BRATETORSummary();
					break;
				case RoadReportID.SurfCounty:
					PopulateSummaryDataView_SurfaceByCounty();
					break;
				case RoadReportID.Act51County:
					PopulateSummaryDataView_Act51ByCounty();
					break;
				case RoadReportID.Act51Twp:
					PopulateSummaryDataView_Act51ByCityTwp();
					break;
				case RoadReportID.NFCTwp:
					PopulateSummaryDataView_NFCByCityTwp();
					break;
			}
		}

		/// <summary>
		/// Loads the Good/Fair/Poor rows with every filter applied, draws the pie chart and sums
		/// mileage in the footer.
		/// </summary>
		private void PopulateSummaryDataView_GoodFairPoorSummary() {
			PopulateOptionsPropertyGrid();

			// Any MileType other than "Lane" is treated as centerline mileage, so only the footer
			// caption changes here; the query gets the flag through GenerateParamsListAll.
			bool isLaneMileage = MileType == "Lane";
			string aggregateLabel = "Total Center:";
			string title = "Good/Fair/Poor Summary";
			if (isLaneMileage) { aggregateLabel = "Total Lane:"; }

			List<object> parmsList = GenerateParamsListAll();
			FlexGrid.Footers.Fixed = false;
			SummaryDataView = new DataView( Procs.GetDataTable( CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.ROAD_GoodFairPoorSummary", parmsList.ToArray() ) );

			// The pie chart reads SummaryDataView directly, so it can be built before the grid is
			// bound.
			BuildPieChart( title, CreateLegendTitle() );
			FlexGrid.DataSource = SummaryDataView;
			FlexGrid.Footers.Descriptions.Clear();
			// The backslash makes the percent sign literal, so a stored 12.5 shows as "12.50%"
			// rather than being multiplied by 100.
			FlexGrid.Cols[3].Format = "0.00\\%"; //  2nd slash is to escape '%'.
			var footerDescription = new FooterDescription();
			// This entry has no aggregate, so the Condition column shows only the caption, such as
			// "Total Lane:", next to the mileage sum.
			footerDescription.Aggregates.Add( new AggregateDefinition { PropertyName = "Condition", Caption = aggregateLabel } );
			footerDescription.Aggregates.Add( new AggregateDefinition { PropertyName = "Mileage", Caption = "{0:N3}", Aggregate = AggregateEnum.Sum } );
			FlexGrid.Footers.Descriptions.Add( footerDescription );
			// Column 0 is hidden; BuildPieChart reads the row id for the colour from column 0 of
			// the data row, not from the grid.
			FlexGrid.Cols[0].Visible = false;
			FlexGrid.AutoSizeCols();
			FlexGrid.Refresh();
		}

		/// <summary>
		/// Same flow as the Good/Fair/Poor loader, against the BRATETOR summary procedure, with the
		/// mileage sum added through CreateFooter.
		/// </summary>
		private void PopulateSummaryDataView_BRATETORSummary() {
			PopulateOptionsPropertyGrid();

			bool isLaneMileage = MileType == "Lane";
			string aggregateLabel = "Total Center:";
			if (isLaneMileage) { aggregateLabel = "Total Lane:"; }

			List<object> parmsList = GenerateParamsListAll();
			FlexGrid.Footers.Fixed = false;
			SummaryDataView = new DataView( Procs.GetDataTable( CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.ROAD_BRATETORSummary", parmsList.ToArray() ) );

			BuildPieChart( "BRATETOR Summary", CreateLegendTitle() );
			FlexGrid.DataSource = SummaryDataView;
			FlexGrid.Footers.Descriptions.Clear();
			FlexGrid.Cols[3].Format = "0.00\\%"; //  2nd slash is to escape '%'.
			var footerDescription = new FooterDescription();
			footerDescription.Aggregates.Add( new AggregateDefinition { PropertyName = "Condition", Caption = aggregateLabel } );
			CreateFooter( footerDescription, "Mileage", "{0:N3}", AggregateEnum.Sum );
			FlexGrid.Footers.Descriptions.Add( footerDescription );
			FlexGrid.Cols[0].Visible = false;
			FlexGrid.AutoSizeCols();
			FlexGrid.Refresh();
		}

		/// <summary>
		/// Loads legal-system mileage by county; only Mileage Type is offered, since this procedure
		/// takes no class, type or ownership filters.
		/// </summary>
		private void PopulateSummaryDataView_Act51ByCounty() {
			OptionsPropertyGrid.Clear();
			_RootEnum = OptionsPropertyGrid.AppendRootCategory( 0, "Options" );
			PropertyEnumerator propEnum = OptionsPropertyGrid.AppendProperty( _RootEnum, 0, "Mileage Type", this, "MileType", "Centerline or Lane Mileage", new PropertyValueDisplayedAsAttribute( MileageTypes ) );
			propEnum.Property.Feel = OptionsPropertyGrid.GetRegisteredFeel( "list" );
			OptionsPropertyGrid.SelectAndFocusProperty( propEnum, false );

			bool isLaneMileage = MileType == "Lane";
			// Parameters are flat name/value pairs; unlike GenerateParamsListMileType, used when
			// printing, this list also passes @ForDashboard as true.
			var parmsList = new List<object> { "@IsLaneMileage", isLaneMileage, "@ForDashboard", true, "@IsFiltered", false };
			// The county list keeps a non-fixed footer, while the city/township lists below set
			// Fixed to true.
			FlexGrid.Footers.Fixed = false;
			SummaryDataView = new DataView( Procs.GetDataTable( CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.ROADRPT_Act51County", parmsList.ToArray() ) );
			FlexGrid.DataSource = SummaryDataView;
			FlexGrid.Footers.Descriptions.Clear();
			var footerDescription = new FooterDescription();
			string format = "{0:N3}";
			// The name column carries the caption "Total" and every mileage column below is summed
			// with three decimals, for example 12.5 and 3.25 show as "15.750" (group separators
			// depend on culture).
			footerDescription.Aggregates.Add( new AggregateDefinition { PropertyName = "County", Caption = "Total" } );
			CreateFooter( footerDescription, "Undefined", format, AggregateEnum.Sum );
			CreateFooter( footerDescription, "State Trunk", format, AggregateEnum.Sum );
			CreateFooter( footerDescription, "County Primary", format, AggregateEnum.Sum );
			CreateFooter( footerDescription, "County Local", format, AggregateEnum.Sum );
			CreateFooter( footerDescription, "City Major", format, AggregateEnum.Sum );
			CreateFooter( footerDescription, "City Minor", format, AggregateEnum.Sum );
			CreateFooter( footerDescription, "Not Certified", format, AggregateEnum.Sum );
			CreateFooter( footerDescription, "Total", format, AggregateEnum.Sum );
			FlexGrid.Footers.Descriptions.Add( footerDescription );
			FlexGrid.Cols[0].Visible = false;
			FlexGrid.AutoSizeCols();
			FlexGrid.Refresh();
		}

		/// <summary>
		/// Draws one bar per category for the selected row: column 1 supplies the name for the
		/// title, header row 0 supplies the bar labels, and the last grid column is left out.
		/// </summary>
		private void PopulateChart_Act51ByCounty() {
			Chart.Visible = true;
			int prevRow = FlexGrid.Row;
			CellRange itemKey = FlexGrid.GetCellRange( prevRow, 1 );
			// Cells run from column 2 to Cols.Count - 2; with ten grid columns that is columns 2
			// to 8, giving seven bars.
			CellRange pieData = FlexGrid.GetCellRange( prevRow, 2, prevRow, FlexGrid.Cols.Count - 2 );
			CellRange chartLabels = FlexGrid.GetCellRange( 0, 2, 0, FlexGrid.Cols.Count - 2 );
			// Clip joins the cells of a range with tabs, so splitting on tab gives one string per
			// column, in the same order as the data cells.
			var colHeaders = chartLabels.Clip.Split( '\t' );
			// Each cell must hold text that decimal.Parse accepts in the current culture; header
			// and data splits must have equal length for the bars to line up.
			var yChartData = Array.ConvertAll( pieData.Clip.Split( '\t' ), s => decimal.Parse( s ) );

			// MileType goes straight into the title, so "Lane" gives a title such as "<name> Legal
			// System Lane Miles".
			BuildBarChart( itemKey.Data.ToString() + " Legal System " + MileType + " Miles", "", MileType + " Miles", yChartData, "Legal System", colHeaders );

        }

		/// <summary>
		/// Same as the county loader, against the city/township procedure, with "City Township" as
		/// the caption column and a fixed footer.
		/// </summary>
		private void PopulateSummaryDataView_Act51ByCityTwp() {
			OptionsPropertyGrid.Clear();
			_RootEnum = OptionsPropertyGrid.AppendRootCategory( 0, "Options" );
			PropertyEnumerator propEnum = OptionsPropertyGrid.AppendProperty( _RootEnum, 0, "Mileage Type", this, "MileType", "Centerline or Lane Mileage", new PropertyValueDisplayedAsAttribute( MileageTypes ) );
			propEnum.Property.Feel = OptionsPropertyGrid.GetRegisteredFeel( "list" );
			OptionsPropertyGrid.SelectAndFocusProperty( propEnum, false );

			bool isLaneMileage = MileType == "Lane";
			var parmsList = new List<object> { "@IsLaneMileage", isLaneMileage, "@ForDashboard", true, "@IsFiltered", false };
			FlexGrid.Footers.Fixed = true;
			SummaryDataView = new DataView( Procs.GetDataTable( CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.ROADRPT_Act51Twp", parmsList.ToArray() ) );
			FlexGrid.DataSource = SummaryDataView;
			FlexGrid.Footers.Descriptions.Clear();
			var footerDescription = new FooterDescription();
			string format = "{0:N3}";
			footerDescription.Aggregates.Add( new AggregateDefinition { PropertyName = "City Township", Caption = "Total" } );
			CreateFooter( footerDescription, "Undefined", format, AggregateEnum.Sum );
			CreateFooter( footerDescription, "State Trunk", format, AggregateEnum.Sum );
			CreateFooter( footerDescription, "County Primary", format, AggregateEnum.Sum );
			CreateFooter( footerDescription, "County Local", format, AggregateEnum.Sum );
			CreateFooter( footerDescription, "City Major", format, AggregateEnum.Sum );
			CreateFooter( footerDescription, "City Minor", format, AggregateEnum.Sum );
			CreateFooter( footerDescription, "Not Certified", format, AggregateEnum.Sum );
			CreateFooter( footerDescription, "Total", format, AggregateEnum.Sum );
			FlexGrid.Footers.Descriptions.Add( footerDescription );
			FlexGrid.Cols[0].Visible = false;
			FlexGrid.AutoSizeCols();
			FlexGrid.Refresh();
		}

		/// <summary>
		/// Same row-to-bar-chart steps as the county version; only the title wording differs in
		/// principle, and here it matches the county one.
		/// </summary>
		private void PopulateChart_Act51ByCityTwp() {
			Chart.Visible = true;
			int prevRow = FlexGrid.Row;
			CellRange itemKey = FlexGrid.GetCellRange( prevRow, 1 );
			CellRange pieData = FlexGrid.GetCellRange( prevRow, 2, prevRow, FlexGrid.Cols.Count - 2 );
			CellRange chartLabels = FlexGrid.GetCellRange( 0, 2, 0, FlexGrid.Cols.Count - 2 );
			var colHeaders = chartLabels.Clip.Split( '\t' );
			var yChartData = Array.ConvertAll( pieData.Clip.Split( '\t' ), s => decimal.Parse( s ) );

			BuildBarChart( itemKey.Data.ToString() + " Legal System " + MileType + " Miles", "", MileType + " Miles", yChartData, "Legal System", colHeaders );
		}

		/// <summary>
		/// Loads National Function Class mileage by city/township; the footer sums each class
		/// column plus Total.
		/// </summary>
		private void PopulateSummaryDataView_NFCByCityTwp() {
			OptionsPropertyGrid.Clear();
			_RootEnum = OptionsPropertyGrid.AppendRootCategory( 0, "Options" );
			PropertyEnumerator propEnum = OptionsPropertyGrid.AppendProperty( _RootEnum, 0, "Mileage Type", this, "MileType", "Centerline or Lane Mileage", new PropertyValueDisplayedAsAttribute( MileageTypes ) );
			propEnum.Property.Feel = OptionsPropertyGrid.GetRegisteredFeel( "list" );
			OptionsPropertyGrid.SelectAndFocusProperty( propEnum, false );

			bool isLaneMileage = MileType == "Lane";
			var parmsList = new List<object> { "@IsLaneMileage", isLaneMileage, "@ForDashboard", true, "@IsFiltered", false };
			FlexGrid.Footers.Fixed = true;
			SummaryDataView = new DataView( Procs.GetDataTable( CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.ROADRPT_NFCTwp", parmsList.ToArray() ) );
			FlexGrid.DataSource = SummaryDataView;
			FlexGrid.Footers.Descriptions.Clear();
			var footerDescription = new FooterDescription();
			string format = "{0:N3}";
			footerDescription.Aggregates.Add( new AggregateDefinition { PropertyName = "City Township", Caption = "Total" } );
			CreateFooter( footerDescription, "Not Certified", format, AggregateEnum.Sum );
			CreateFooter( footerDescription, "Interstate", format, AggregateEnum.Sum );
			CreateFooter( footerDescription, "Other Freeway", format, AggregateEnum.Sum );
			CreateFooter( footerDescription, "Principal Arterial", format, AggregateEnum.Sum );
			CreateFooter( footerDescription, "Minor Arterial", format, AggregateEnum.Sum );
			CreateFooter( footerDescription, "Major Collector", format, AggregateEnum.Sum );
			CreateFooter( footerDescription, "Minor Collector", format, AggregateEnum.Sum );
			CreateFooter( footerDescription, "Local", format, AggregateEnum.Sum );
			CreateFooter( footerDescription, "Total", format, AggregateEnum.Sum );
			FlexGrid.Footers.Descriptions.Add( footerDescription );
			FlexGrid.Cols[0].Visible = false;
			FlexGrid.AutoSizeCols();
			FlexGrid.Refresh();
		}

		/// <summary>
		/// Bar chart of the selected city/township row across the function-class columns, labelled
		/// by the header row.
		/// </summary>
		private void PopulateChart_NFCByCityTwp() {
			Chart.Visible = true;
			int prevRow = FlexGrid.Row;
			CellRange itemKey = FlexGrid.GetCellRange( prevRow, 1 );
			CellRange pieData = FlexGrid.GetCellRange( prevRow, 2, prevRow, FlexGrid.Cols.Count - 2 );
			CellRange chartLabels = FlexGrid.GetCellRange( 0, 2, 0, FlexGrid.Cols.Count - 2 );
			var colHeaders = chartLabels.Clip.Split( '\t' );
			var yChartData = Array.ConvertAll( pieData.Clip.Split( '\t' ), s => decimal.Parse( s ) );

			BuildBarChart( itemKey.Data.ToString() + " NFC " + MileType + " Miles", "", MileType + " Miles", yChartData, "National Function Class", colHeaders );
		}

		private void PopulateSummaryDataView_SurfaceByCounty() {
			OptionsPropertyGrid.Clear();
			_RootEnum = OptionsPropertyGrid.AppendRootCategory( 0, "Options" );
			PropertyEnumerator propEnum = OptionsPropertyGrid.AppendProperty( _RootEnum, 0, "Mileage Type", this, "MileType", "Centerline or Lane Mileage", new PropertyValueDisplayedAsAttribute( MileageTypes ) );
			propEnum.Property.Feel = OptionsPropertyGrid.GetRegisteredFeel( "list" );
			OptionsPropertyGrid.SelectAndFocusProperty( propEnum, false );

			bool isLaneMileage = MileType == "Lane";
			var parmsList = new List<object> { "@IsLaneMileage", isLaneMileage, "@IsFiltered", false };
			FlexGrid.Footers.Fixed = false;
			SummaryDataView = new DataView( Procs.GetDataTable( CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.ROADRPT_SurfCounty", parmsList.ToArray() ) );
			FlexGrid.DataSource = SummaryDataView;
			FlexGrid.Footers.Descriptions.Clear();
			var footerDescription = new FooterDescription();
			string format = "{0:N3}";
			footerDescription.Aggregates.Add( new AggregateDefinition { PropertyName = "County", Caption = "Total" } );
			CreateFooter( footerDescription, "Undefined", format, AggregateEnum.Sum );
			CreateFooter( footerDescription, "Asphalt", format, AggregateEnum.Sum );
			CreateFooter( footerDescription, "Brick", format, AggregateEnum.Sum );
			CreateFooter( footerDescription, "Concrete", format, AggregateEnum.Sum );
			CreateFooter( footerDescription, "Earth", format, AggregateEnum.Sum );
			CreateFooter( footerDescription, "Gravel", format, AggregateEnum.Sum );
			CreateFooter( footerDescription, "SealCoat", format, AggregateEnum.Sum );
			CreateFooter( footerDescription, "Total", format, AggregateEnum.Sum );
			FlexGrid.Footers.Descriptions.Add( footerDescription );
			FlexGrid.Cols[0].Visible = false;
			FlexGrid.AutoSizeCols();
			FlexGrid.Refresh();
		}

		/// <summary>
		/// Bar chart of the selected county row across the surface-type columns.
		/// </summary>
		private void PopulateChart_SurfaceByCounty() {
			Chart.Visible = true;
			int prevRow = FlexGrid.Row;
			CellRange itemKey = FlexGrid.GetCellRange( prevRow, 1 );
			CellRange pieData = FlexGrid.GetCellRange( prevRow, 2, prevRow, FlexGrid.Cols.Count - 2 );
			CellRange chartLabels = FlexGrid.GetCellRange( 0, 2, 0, FlexGrid.Cols.Count - 2 );
			var colHeaders = chartLabels.Clip.Split( '\t' );
			var yChartData = Array.ConvertAll( pieData.Clip.Split( '\t' ), s => decimal.Parse( s ) );

			BuildBarChart( itemKey.Data.ToString() + " Surface Type " + MileType + " Miles", "", MileType + " Miles", yChartData, "Surface Type", colHeaders );
		}

		/// <summary>
		/// Draws one pie slice per row of SummaryDataView, labels each with its share of the total,
		/// and turns on 3D, legend and point tooltips.
		/// </summary>
		private void BuildPieChart( string title, string legend ) {
			// Totals the Mileage column by name, while the loop below reads mileage from position
			// 2; both must be the same column for the percentages to add up to 100.
			decimal aggregateRowCount = SummaryDataView.ToTable().AsEnumerable().Sum( r => decimal.Parse( r[ "Mileage" ].ToSafeString() ) );

			// Clears both chart groups and all labels first so nothing from an earlier bar or pie
			// chart is left behind.
			Chart.ChartArea.Inverted = true;
			Chart.ChartGroups[ 0 ].ChartType = Chart2DTypeEnum.Pie;
			Chart.ChartGroups[ 0 ].ChartData.SeriesList.Clear();
			Chart.ChartGroups[ 1 ].ChartData.SeriesList.Clear();
			Chart.ChartLabels.LabelsCollection.Clear();

			//  Set the chart border.
			Chart.ChartArea.Style.Border.BorderStyle = C1.Win.C1ChartBase.BorderStyleEnum.Dot;

			// Tweak the label style defaults.
			Style tlsDefault = Chart.ChartLabels.DefaultLabelStyle;
			tlsDefault.BackColor = SystemColors.Info;
			tlsDefault.Opaque = true;
			tlsDefault.Border.BorderStyle = C1.Win.C1ChartBase.BorderStyleEnum.Dashed;

			var ColorArr = GoodFairPoorColorValues.ToArray();

			// Four or fewer rows use the four-colour palette; a fifth row switches to the larger
			// one.
			if (SummaryDataView.Count > 4) {
				ColorArr = ColorValues2.ToArray();
			}

			// Add data series: one series per row,
			// with one point in each series.
			int i = 0;
			// Each row becomes its own series with one point, so the label and tooltip of each
			// slice can be set per series.
			foreach ( var row in SummaryDataView ) {
				DataRow dr = ( (DataRowView)row ).Row;
				ChartDataSeries series = Chart.ChartGroups[ 0 ].ChartData.SeriesList.AddNewSeries();
				series.PointData.Length = 1;
				decimal mileage;
				// A value that doesn't parse leaves mileage at 0, giving an empty slice.
				decimal.TryParse( dr[2].ToSafeString(), out mileage );
				// Worked as doubles and formatted with P, which multiplies by 100: 25 of 100 miles
				// gives 0.25, shown as "25.00 %" with culture-dependent spacing; a zero total
				// yields NaN or infinity, not an exception.
				string percent = string.Format( "{0:P}", (double)mileage / (double)aggregateRowCount );
				series.Y[ 0 ] = mileage;
				series.Label = dr[1].ToString() + " (" + percent + ")";

				// Set the individual point colors.
				int id;
				// An id that doesn't parse stays 0 and takes the first palette colour; any id
				// outside the palette bounds throws when indexed.
				int.TryParse( dr[ 0 ].ToSafeString(), out id );
				Color pointColor = ColorTranslator.FromHtml( ColorArr[ id ].ToString() );
				series.LineStyle.Color = pointColor;

				string tooltipText = dr[ 1 ].ToString() + " (" + dr[ 2 ].ToString() + " mi.)";
				series.TooltipText = tooltipText;

				// Add pie chart pointLabels.
				C1.Win.C1Chart.Label labelSetting = Chart.ChartLabels.LabelsCollection.AddNewLabel();
				// DataIndex attaches the label to a point by group, series and point index;
				// SeriesIndex i matches the series added in this pass of the loop.
				labelSetting.AttachMethod = AttachMethodEnum.DataIndex;
				AttachMethodData amd = labelSetting.AttachMethodData;
				amd.GroupIndex = 0;
				amd.PointIndex = 0;
				amd.SeriesIndex = i;
				labelSetting.Text = percent;
				labelSetting.Compass = LabelCompassEnum.NorthEast;
				labelSetting.Connected = true;
				labelSetting.Offset = 25;
				labelSetting.Visible = true;
				labelSetting.TooltipText = tooltipText;
				i++;
			}
			Chart.Header.Text = title; // e.g. "BRATETOR Summary";
			Chart.ChartArea.AxisX.Visible = false;
			Chart.ChartArea.AxisY.Visible = false;
			Chart.Legend.Visible = true;
			Chart.Legend.Text = legend;

			// Make the whole chart 3D.
			Chart.ChartGroups.Group0.Use3D = true;
			// Depth and elevation only apply because Use3D was turned on just above; BuildBarChart
			// turns Use3D back off.
			Chart.ChartArea.PlotArea.View3D.Depth = 10;
			Chart.ChartArea.PlotArea.View3D.Elevation = 45;

			//  Show the tool tip.
			Chart.ToolTip.Enabled = true;

			//  Determine when the tool tip appears.
			Chart.ToolTip.PlotElement = PlotElementEnum.Points;

			Chart.Visible = true;
			Chart.Invalidate();
		}

		/// <summary>
		/// Draws a single bar series whose X values are the category labels and Y values the
		/// mileages; both arrays are copied in as given, so they must be the same length.
		/// </summary>
		private void BuildBarChart( string header, string legend, string YChartLabel, decimal[] YChartData, string XChartLabel, string[] XChartData ) {
			var cg = Chart.ChartGroups.Group0;
			cg.ChartType = Chart2DTypeEnum.Bar;
			// Taken before the clear, which empties this same collection in place, so the new
			// series still lands in group 0.
			ChartDataSeriesCollection seriesCollection = cg.ChartData.SeriesList;
			Chart.ChartGroups[ 0 ].ChartData.SeriesList.Clear();
			Chart.ChartGroups[ 1 ].ChartData.SeriesList.Clear();
			// Turns off the 3D view and removes the slice labels that BuildPieChart may have left.
			Chart.ChartGroups.Group0.Use3D = false;
			Chart.ChartLabels.LabelsCollection.Clear();

			//  Create a new chart data series.
			ChartDataSeries series = seriesCollection.AddNewSeries();
			series.Label = YChartLabel;
			// Assign data values.
			series.X.CopyDataIn( XChartData );
			series.Y.CopyDataIn( YChartData );

			// Set the X and Y axis text.
			Area area = Chart.ChartArea;
			area.AxisX.Text = XChartLabel;
			area.AxisY.Text = YChartLabel;
			Chart.ChartArea.AxisX.Visible = true;
			Chart.ChartArea.AxisY.Visible = true;
			// Pinning the Y minimum at 0 keeps bars starting from zero miles.
			area.AxisY.Min = 0;

			//  Set the chart title.
			Chart.Header.Visible = true;
			Chart.Header.Text = header; // e.g. "XXX Surface Type Mileage";
			// The legend is hidden, so its text is set but not shown.
			Chart.Legend.Visible = false;
			Chart.Legend.Text = legend; // e.g. "Surface Type";
		}

		/// <summary>
		/// Returns four lines joined by CRLF, for example "Mileage Type: Lane", "Road Class: Local
		/// Roads", "Road Type: Paved Roads" and "Road Ownership: City Roads".
		/// </summary>
		private string CreateLegendTitle() {
			var typeText = "Mileage Type: " + MileType;
			var classText = "\r\nRoad Class: " + RoadClass;
			var roadtypeText = "\r\nRoad Type: " + RoadType;
			var ownerText = "\r\nRoad Ownership: " + RoadOwnership;

			var legendTitle = typeText + classText + roadtypeText + ownerText;
			return legendTitle;
		}

		/// <summary>
		/// Adds one footer cell definition; the caption is a format string such as "{0:N3}" applied
		/// to the aggregate.
		/// </summary>
		private void CreateFooter( FooterDescription footerDescription, string propertyName, string caption, AggregateEnum aggregate ) {
			footerDescription.Aggregates.Add( new AggregateDefinition { PropertyName = propertyName, Caption = caption, Aggregate = aggregate } );
		}

		/// <summary>
		/// Fills the report engine on a worker thread behind a progress dialog, then opens the
		/// viewer only if rows came back, or tells the user none were found.
		/// </summary>
		void SetAndDisplayReportData() {
			try {
				// Read before the thread starts, so the worker uses this local copy rather than
				// reading the UI selection itself.
				VELVATEC.Roadsoft.Core.Reports.ReportInfo selectedReportItem = SelectedSummaryItemKey;
				//  Get the report data.
				using ( var runner = new LongProcessRunnerForm( new ThreadStart( () => {
					// Errors in the worker are shown from inside it; the thread ends and the code
					// after ShowDialog then checks what data, if any, was stored.
					try {
						RoadReportID itemKey;
						Enum.TryParse( selectedReportItem.ID, true, out itemKey );

						switch ( itemKey ) {
							case RoadReportID.GoodFairPoorSummary:
								// The two condition summaries take all four filters; the by-area
								// reports take only the mileage type.
								GenerateReportDataSet( "dbo.ROAD_GoodFairPoorSummary", GenerateParamsListAll() );
								break;
							case RoadReportID.BRATETORSummary:
								GenerateReportDataSet( "dbo.ROAD_BRATETORSummary", GenerateParamsListAll() );
								break;
							case RoadReportID.SurfCounty:
								GenerateReportDataSet( "dbo.ROADRPT_SurfCounty", GenerateParamsListMileType() );
								break;
							case RoadReportID.Act51County:
								GenerateReportDataSet( "dbo.ROADRPT_Act51County", GenerateParamsListMileType() );
								break;
							case RoadReportID.Act51Twp:
								GenerateReportDataSet( "dbo.ROADRPT_Act51Twp", GenerateParamsListMileType() );
								break;
							case RoadReportID.NFCTwp:
								GenerateReportDataSet( "dbo.ROADRPT_NFCTwp", GenerateParamsListMileType() );
								break;
						}
						//  Show the report.
						_RoadReportEngine.Options = new ReportEngineOptions( selectedReportItem.ID, selectedReportItem.Title, false, selectedReportItem.OverrideID, true, true ); ;//Options set here so it can be opened from Options Dialog
						_RoadReportEngine.Options.AllowsFilter = selectedReportItem.AllowFilter;
						if ( selectedReportItem.UseDefinedHeadings && selectedReportItem.UserDefinedHeadingsAvailable ) {
							_RoadReportEngine.Options.Header = selectedReportItem.UserHeading;
							_RoadReportEngine.Options.Subheader = selectedReportItem.UserSubHeading;
							_RoadReportEngine.Options.Footer = selectedReportItem.UserFooter;
						}
					} catch ( Exception ex ) {
						ex.DisplayException();
					}
				} ), "Preparing report data..." ) ) {
					runner.ShowDialog();
					// A null table after the dialog closes is treated as a cancel, and the method
					// returns without any message.
					if ( _RoadReportEngine.ReportDataTable == null ) { return; }//  User cancel.
					if ( _RoadReportEngine.ReportDataTable.Rows.Count > 0 ) {
						using ( ReportEngineReportViewerForm viewer = new ReportEngineReportViewerForm( _RoadReportEngine ) ) {
							viewer.ShowDialog();
						}
					}
				}

				// Also reached after the viewer closes; a table with rows skips the message and an
				// empty one shows it.
				if ( _RoadReportEngine.ReportDataTable.Rows.Count == 0 ) {
					MessageBox.Show( "No data found for selected report.", "Report Data Not Found" );
				}
			} catch ( Exception ex ) {
				ex.DisplayException();
			}
		}

		/// <summary>
		/// Copies the four filter values onto the engine and then runs the procedure as a stored
		/// procedure, storing its dataset on the engine for the report viewer.
		/// </summary>
		private void GenerateReportDataSet( string storedProcName, List<object> parmsList ) {
			_RoadReportEngine.RoadClass = RoadClass;
			_RoadReportEngine.RoadType = RoadType;
			_RoadReportEngine.RoadOwnership = RoadOwnership;
			_RoadReportEngine.MileType = MileType;
			_RoadReportEngine.ReportDataSet = Procs.GetDataSet( CoreUtils.GlobalUserInfo.ConnectionInfo, storedProcName, CommandType.StoredProcedure, parmsList.ToArray() );
		}

		private List<object> GenerateParamsListAll() {
			bool isLaneMileage = MileType == "Lane";
			// These procedures take the lane flag as @LaneMiles, while the by-area ones take
			// @IsLaneMileage.
			List<object> parmsList = new List<object> { "@LaneMiles", isLaneMileage, "@IsFiltered", false };
			// For example, Local Roads, Paved Roads and any other ownership give "@LaneMiles",
			// false, "@IsFiltered", false, "@LocalOnly", true, "@PavedOnly", true when MileType
			// isn't "Lane".
			if ( RoadClass == "Federal Aid Roads" ) {
				parmsList.Add( "@FedAidOnly" );
				parmsList.Add( true );
			} else if ( RoadClass == "Local Roads" ) {
				parmsList.Add( "@LocalOnly" );
				parmsList.Add( true );
			}
			if ( RoadType == "Paved Roads" ) {
				parmsList.Add( "@PavedOnly" );
				parmsList.Add( true );
			} else if ( RoadType == "Unpaved Roads" ) {
				parmsList.Add( "@UnpavedOnly" );
				parmsList.Add( true );
			}
			// At most one ownership flag is added, because the branches are exclusive.
			if ( RoadOwnership == "City Roads" ) {
				parmsList.Add( "@CityOnly" );
				parmsList.Add( true );
			} else if ( RoadOwnership == "County Roads" ) {
				parmsList.Add( "@CountyOnly" );
				parmsList.Add( true );
			} else if ( RoadOwnership == "State Roads" ) {
				parmsList.Add( "@StateOnly" );
				parmsList.Add( true );
			}
			return parmsList;
		}

		private List<object> GenerateParamsListMileType() {
			bool isLaneMileage = MileType == "Lane";
			List<object> parmsList = new List<object> { "@IsLaneMileage", isLaneMileage, "@IsFiltered", false };
			return parmsList;
		}
	}
}
