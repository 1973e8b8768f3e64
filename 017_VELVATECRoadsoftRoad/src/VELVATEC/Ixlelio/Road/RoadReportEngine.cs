/*
 * Supplies the data, option rows and label text for the road reports. A report ID string is
 * parsed, ignoring case, into RoadReportID and routed by switch statements. SetupReportOptions
 * restores any saved parameters of a user report into private fields and adds matching rows to a
 * property grid, whose edits come back through the public properties. GenerateReportDataSet then
 * passes those fields to a stored procedure and keeps the result in ReportDataSet. Date and year
 * bounds for the editors come from aggregate queries that run once until ClearLookupCache empties
 * _LookupCache. ReportFieldTextValues, ReportFieldVisibility, SubreportDataSourceIndexes and
 * UserReportParameterValueList read the same fields to fill labels, bind subreports and save the
 * options.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using DALRINOR.Common.Extensions.PCL;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Reports;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Common.DB;
using VELVATEC.Common.DB.DALUtils;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Road
{
    public class RoadReportEngine : ReportEngine
    {
        /// <summary>
        /// Tag given to the "Change Date Ranges..." hyperlink row in the rating comparison options.
        /// PropertyGrid_HyperLinkPropertyClicked compares a clicked row's tag with this value to
        /// decide whether to open the date range dialog, so both places must use this constant.
        /// </summary>
        private const string RTG_HIST_COMPARE_DATES = "RtgHistCompare_DateRange";

        /// <summary>
        /// Records which one-time lookups have already run. Repeated setups and builds then reuse
        /// the stored bounds instead of querying again, and they do not overwrite defaults the user
        /// changed after the first lookup. The date and year lookups mark their entry even when the
        /// query returned no row. The custom field list is marked only when rows came back.
        /// ClearLookupCache replaces the list with an empty one.
        /// </summary>
        private List<LookupCacheItem> _LookupCache;

        /// <summary>
        /// Earliest and latest years of history rows with a rating, filled by GetMinMaxRatingYear.
        /// They are the limits of the rating year editors, and the maximum becomes the default
        /// rating year.
        /// </summary>
        private short _MinRatingYear;
        private short _MaxRatingYear;

        /// <summary>
        /// Treatment year bounds filled by PopulateMinMaxTreatmentYear. They limit both Annual
        /// Project year rows and, on the first lookup, become that report's default from and to
        /// years.
        /// </summary>
        private short _MinTreatmentYear;
        private short _MaxTreatmentYear;

        /// <summary>
        /// Number of years the rating range summary covers, ending at _RtgSumYear. The grid limits
        /// it to 1 through 25, and the build raises zero or less to 1 before computing the start
        /// year.
        /// </summary>
        private short _RtgYearRange;

        /// <summary>
        /// Date bounds found by the traffic count, station count and rating history lookups. Each
        /// pair seeds the from/to fields of the reports that use it and limits their date rows.
        /// </summary>
        private DateTime _MinTrafficCountDate;
        private DateTime _MaxTrafficCountDate;
        private DateTime _MinStationCountDate;
        private DateTime _MaxStationCountDate;
        private DateTime _MinRatingDate;
        private DateTime _MaxRatingDate;

        /// <summary>
        /// These fields are also the storage behind SMFromYear and SMToYear. The first scheduled
        /// maintenance lookup fills them with the earliest and latest scheduled years, and later
        /// grid edits overwrite them directly.
        /// </summary>
        private short _MinSMYear;
        private short _MaxSMYear;

        /// <summary>
        /// Maps each group-by label shown to the user to the code sent to procedures, appended to
        /// procedure names or added to report ID overrides. The first key the dictionary yields is
        /// the default for every group-by option.
        /// </summary>
        private readonly Dictionary<string, string> _ReportGrouping;
        
        private readonly Dictionary<string, byte> _JurisdictionType;

        private Dictionary<string, string> _UserDefined;

        /// <summary>
        /// Choice labels for the road class, type and ownership options. The summary builders
        /// compare the selected text with these exactly, with case mattering. A value that matches
        /// none of them adds no filter flag, which leaves the procedure unfiltered on that point.
        /// </summary>
        private const string ALLROADS = "All Roads";
        private const string LOCALROADS = "Local Roads";
        private const string FEDAIDROADS = "Federal Aid Roads";
        private const string PAVEDROADS = "Paved Roads";
        private const string UNPAVEDROADS = "Unpaved Roads";
        private const string CITYROADS = "City Roads";
        private const string COUNTYROADS = "County Roads";
        private const string STATEROADS = "State Roads";

        /// <summary>
        /// One member for each lookup whose completion _LookupCache can record.
        /// </summary>
        private enum LookupCacheItem
        {
            MinMaxTreatementYear, 
            MinMaxRatingHistDate,
            MinMaxRatingYear, 
            MinMaxTrafficCountDate, 
            MinMaxStationCountDate,
            RtgHistCompareDates,
            MinMaxSMYear,
            CustomFieldList
        }

        /// <summary>
        /// Header texts handed in by SetImprovedNoTreatmentData. Only the
        /// ImprovedNoTreatmentFromForm case of ReportFieldTextValues prints them.
        /// </summary>
        private string _ImprovedNoTreatmentOwner;
        private string _ImprovedNoTreatmentJurisdiction;

        private string _ImprovedNoTreatmentRatingIncrease;

        public override string ReportFilenameWithoutExtension
        {
            get { return "Road"; }
        }

        private bool _ExtendSegments;
        
        /// <summary>
        /// Holds "Centerline" or "Lane" once a mileage option has been set up. Every builder sends
        /// its lane switch as true only when this equals "Lane" exactly, so null or any other text
        /// gives centerline totals.
        /// </summary>
        private string _MileType;

        private short _AnnualProjectYearFrom;
        private short _AnnualProjectYearTo;
        private bool _AnnualProjectIncludeOnlySI;

        /// <summary>
        /// Selected group-by labels, each meant to be a key of _ReportGrouping. The builders
        /// substitute the first key when one is still empty, because a report can be built before
        /// any option setup has run.
        /// </summary>
        private string _CurSurfDetGroupBy;
        private string _CurSurfSumGroupBy;
        private bool _DRSIncludeMemo;
        private string _DRSReportDataType;
        /// <summary>
        /// Built on first read by _DRSReportDataTypes. Kept as a field so the dictionary is created
        /// only once.
        /// </summary>
        private Dictionary<string, string> _DRSReportDataTypesData;
        private bool _DRSCustomIncludeMemo;
        /// <summary>
        /// Maps custom field display names to column names. It is filled by
        /// SetupReportOptions_DRSCustom and indexed by the custom DRS build with the chosen display
        /// name.
        /// </summary>
        private Dictionary<string, string> _DRSCustomFieldNames;
        private string _DRSReportCustomField;
        private string _LatestIBRSumGroupBy;
        private string _LatestSurfSumGroupBy;
        private string _RoadClass;
        private string _RoadOwnership;
        private string _RoadType;

        /// <summary>
        /// From/to dates sent to the rating history report. The rating history lookup seeds them
        /// the first time it runs, and the option setup seeds them again each time it runs.
        /// </summary>
        private DateTime _MaxRtgHistDate;
        private DateTime _MinRtgHistDate;

        /// <summary>
        /// Settings of the rating comparison report: two date ranges, A and B, and two exclusion
        /// flags. All six values go to its procedure as they stand.
        /// </summary>
        private bool _RtgHistCompareExcludeEqual;
        private bool _RtgHistCompareExcludeOneRating;
        private DateTime _RtgHistCompareDateFromA;
        private DateTime _RtgHistCompareDateToA;
        private DateTime _RtgHistCompareDateFromB;
        private DateTime _RtgHistCompareDateToB;
        private string _RtgLastGroupBy;
        private string _RtgSumGroupBy;
        private short _RtgSumYear;

        /// <summary>
        /// From/to dates of the traffic and station count reports. Each build treats a to date on
        /// or before a fixed early check date, which includes the unset DateTime default, as not
        /// chosen yet. In that case it seeds both ends from the matching count date bounds.
        /// </summary>
        private DateTime _MaxTCHistDate;
        private DateTime _MinTCHistDate;
        private DateTime _MaxTCHourlyCountDate;
        private DateTime _MinTCHourlyCountDate;
        private DateTime _MaxTCStnCntHistDate;
        private DateTime _MinTCStnCntHistDate;
        private DateTime _MaxTCLastDate;
        private DateTime _MinTCLastDate;
        /// <summary>
        /// Selected user defined label, which must be a key of _UserDefined to resolve to a generic
        /// number.
        /// </summary>
        private string _UserDefSelection;

        /// <summary>
        /// All grouping labels except "Road Name". With the three entries the constructor adds,
        /// this is Legal System, City/Twp and County. The current surface summary and rating
        /// summary options offer this list.
        /// </summary>
        private List<string> ReportGroupingWithCounty
        {
            get { return _ReportGrouping.Keys.Where(val => val != "Road Name").ToList(); }
        }

        /// <summary>
        /// Grouping labels without "Road Name" and "County", which leaves Legal System and
        /// City/Twp. The latest IBR and surface summaries offer this list, which matches their
        /// build checks that refuse the County code.
        /// </summary>
        private List<string> ReportGroupingWithCityTwp
        {
            get { return _ReportGrouping.Keys.Where(val => val != "Road Name" && val != "County").ToList(); }
        }

        /// <summary>
        /// Grouping labels without "City/Twp" and "County", which leaves only Legal System. The
        /// current surface detail and last rating options offer this single choice.
        /// </summary>
        private List<string> ReportGroupingWithRoadName
        {
            get { return _ReportGrouping.Keys.Where(val => val != "City/Twp" && val != "County").ToList(); }
        }

        /// <summary>
        /// Mileage choices for the mileage type option. The first one, "Centerline", is the
        /// default.
        /// </summary>
        private List<string> MileageTypes { get; }

        /// <summary>
        /// The road reports of the report list. Grouping labels and their procedure codes are those the
        /// AM plan template engine shows for the same procedures, and County; the labels of the NFC,
        /// SurfType and SurfSubType codes and the code of "Road Name" stand in no file, so those groupings
        /// are not offered. The user defined choices are the four labels of ROAD_GenericRef, each
        /// standing for its generic number (1 to 4).
        /// </summary>
        public RoadReportEngine(ReportEngineSettings reportFormSettings)
            : base(DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType.Road, reportFormSettings)
        {
            // Starts with no lookups recorded, so each bound is queried the first time an option
            // row or a report build needs it.
            _LookupCache = new List<LookupCacheItem>();
            // The First() defaults throughout this class take the first key the dictionary yields.
            // For this freshly filled dictionary that is "Legal System", so adding an entry ahead
            // of it would change every default grouping.
            _ReportGrouping = new Dictionary<string, string>
            {
                { "Legal System", "Act51" },
                { "City/Twp", "CityTwp" },
                { "County", "County" }
            };
            _JurisdictionType = new Dictionary<string, byte>();
            MileageTypes = new List<string> { "Centerline", "Lane" };

            _UserDefined = new Dictionary<string, string>();
            // Reads the four generic labels from the first row of ROAD_GenericRef. With no row,
            // _UserDefined stays empty, and the user defined option and build have no label to
            // fall back to.
            using (var dataTable = Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo,
                "SELECT InvLblGen1, InvLblGen2, InvLblGen3, InvLblGen4 from ROAD_GenericRef ", null))
            {
                if (dataTable.Rows.Count > 0)
                {
                    // Loops over generic numbers 1 through 4 so that each column name and each
                    // stored number come from the same counter.
                    for (var i = 1; i <= 4; i++)
                    {
                        // A NULL cell yields DBNull, whose ToString is an empty string. An unset
                        // label therefore becomes the key "" and can be offered as a choice.
                        var label = dataTable.Rows[0]["InvLblGen" + i].ToString();
                        // Duplicate labels keep the first generic number. For example, labels A,
                        // B, A, C give A to "1", B to "2" and C to "4", and generic 3 cannot be
                        // chosen.
                        if (!_UserDefined.ContainsKey(label))
                        {
                            _UserDefined.Add(label, i.ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Forgets every recorded lookup. The next setup or build then queries its bounds again and
        /// resets the defaults derived from them: the Annual Project years, the rating year and the
        /// comparison ranges. The bound fields keep their old values until those queries run.
        /// </summary>
        public override void ClearLookupCache()
        {
            _LookupCache = new List<LookupCacheItem>();

        }

        /// <summary>
        /// Routes the report ID to its builder, and each builder replaces ReportDataSet with its
        /// procedure's result. Success is reported only when the first table holds a row. IDs with
        /// no case, such as PrintSegment, run nothing, so the final check tests whatever
        /// ReportDataSet already holds, for example data supplied through SetPrintScreenData.
        /// </summary>
        protected override bool GenerateReportDataSet(string reportID, SqlConnection connection, bool isFiltered)
        {
            RoadReportID enumReportID;
            // Case is ignored. An ID that matches no member does not throw; it leaves enumReportID
            // at the enum's zero value, and the switch then runs whatever case matches that value.
            Enum.TryParse(reportID, true, out enumReportID);

            switch (enumReportID)
            {
                // The _SUM and _AMP variants share their base report's builder, so all forms of
                // one report receive the same data set.
                case RoadReportID.Act51County:
                case RoadReportID.Act51County_SUM:
                    GenerateReportDataSet_Act51County(connection, isFiltered);
                    break;
                case RoadReportID.Act51Twp:
                case RoadReportID.Act51Twp_AMP:
                case RoadReportID.Act51Twp_SUM:
                    GenerateReportDataSet_Act51Twp(connection, isFiltered);
                    break;
                case RoadReportID.AnnualProject:
                    GenerateReportDataSet_AnnualProject(connection, isFiltered);
                    break;
                case RoadReportID.Boundary:
                    GenerateReportDataSet_Boundary(connection, isFiltered);
                    break;
                case RoadReportID.CurbGtr:
                    GenerateReportDataSet_CurbGtr(connection, isFiltered);
                    break;
                case RoadReportID.CurSurfDet:
                    GenerateReportDataSet_CurSurfDet(connection, isFiltered);
                    break;
                case RoadReportID.CurSurfSum:
                case RoadReportID.CurSurfSum_SUM:
                    GenerateReportDataSet_CurSurfSum(connection, isFiltered);
                    break;
                case RoadReportID.DRS:
                    GenerateReportDataSet_DRS(connection, isFiltered);
                    break;
                case RoadReportID.DRS_Custom:
                    GenerateReportDataSet_DRSCustom(connection, isFiltered);
                    break;
                case RoadReportID.GoodFairPoorSummary:
                case RoadReportID.GoodFairPoorSummary_SUM:
                    GenerateReportDataSet_GoodFairPoorSummary(connection, isFiltered);
                    break;
                case RoadReportID.ImprovedNoTreatment:
                case RoadReportID.ImprovedNoTreatmentFromForm:
                    GenerateReportDataSet_ImprovedNoTreatment(connection, isFiltered);
                    break;
                case RoadReportID.LatestIBRSum:
                case RoadReportID.LatestIBRSum_SUM:
                case RoadReportID.LatestIBRSum_AMP:
                    GenerateReportDataSet_LatestIBRSum(connection, isFiltered);
                    break;
                case RoadReportID.LatestSurfSum:
                case RoadReportID.LatestSurfSum_SUM:
                case RoadReportID.LatestSurfSum_AMP:
                    GenerateReportDataSet_LatestSurfSum(connection, isFiltered);
                    break;
                case RoadReportID.MilesRatedCounty:
                case RoadReportID.MilesRatedCounty_SUM:
                    GenerateReportDataSet_MilesRatedCounty(connection, isFiltered);
                    break;
                case RoadReportID.MilesRatedTwp:
                case RoadReportID.MilesRatedTwp_SUM:
                    GenerateReportDataSet_MilesRatedTwp(connection, isFiltered);
                    break;
                case RoadReportID.MultiProject:
                    GenerateReportDataSet_MultiProject(connection, isFiltered);
                    break;
                case RoadReportID.NFCTwp:
                case RoadReportID.NFCTwp_SUM:
                    GenerateReportDataSet_NFCTwp(connection, isFiltered);
                    break;
                case RoadReportID.Ownership:
                    GenerateReportDataSet_Ownership(connection, isFiltered);
                    break;
                case RoadReportID.PaserRatingSummary:
                case RoadReportID.PaserRatingSummary_SUM:
                    GenerateReportDataSet_PaserRatingSummary(connection, isFiltered);
                    break;
                case RoadReportID.PaveDsgn:
                    GenerateReportDataSet_PaveDsgn(connection, isFiltered);
                    break;
                case RoadReportID.PRAlias:
                case RoadReportID.PRAlias_SUM:
                    // PRAlias, PRIdx and SurfDef builders receive no isFiltered argument, so their
                    // procedures are called without @IsFiltered.
                    GenerateReportDataSet_PRAlias(connection);
                    break;
                case RoadReportID.PRIdx:
                case RoadReportID.PRIdx_SUM:
                    GenerateReportDataSet_PRIdx(connection);
                    break;
                case RoadReportID.BRATETORSummary:
                case RoadReportID.BRATETORSummary_SUM:
                    GenerateReportDataSet_BRATETORSummary(connection, isFiltered);
                    break;
                case RoadReportID.RtgHist:
                    GenerateReportDataSet_RtgHist(connection, isFiltered);
                    break;
                case RoadReportID.RtgHist_IBR:
                case RoadReportID.RtgHist_IBR_AMP:
                    GenerateReportDataSet_RtgHistIBR(connection, isFiltered);
                    break;
                case RoadReportID.RtgHistCompare:
                    GenerateReportDataSet_RtgHistCompare(connection, isFiltered);  
                    break;
                case RoadReportID.RtgLast:
                    GenerateReportDataSet_RtgLast(connection, isFiltered);
                    break;
                case RoadReportID.RtgSum:
                case RoadReportID.RtgSum_SUM:
                    GenerateReportDataSet_RtgSum(connection, isFiltered);
                    break;
                case RoadReportID.RtgSumRange:
                case RoadReportID.RtgSumRange_AMP:
                case RoadReportID.RtgSumRange_SUM:
                    GenerateReportDataSet_RtgSumRange(connection, isFiltered);
                    break;
                case RoadReportID.SchedMnt:
                    GenerateReportDataSet_SchedMnt(connection, isFiltered);
                    break;
                case RoadReportID.SchedMnt_TreatmentType:
                    GenerateReportDataSet_SchedMnt_TreatmentType(connection, isFiltered);
                    break;
                case RoadReportID.SurfCounty:
                case RoadReportID.SurfCounty_SUM:
                    GenerateReportDataSet_SurfCounty(connection, isFiltered);
                    break;
                case RoadReportID.SurfDef:
                    GenerateReportDataSet_SurfDef(connection);
                    break;
                case RoadReportID.SurfTwp:
                case RoadReportID.SurfTwp_AMP:
                case RoadReportID.SurfTwp_SUM:
                    GenerateReportDataSet_SurfTwp(connection, isFiltered);
                    break;
                case RoadReportID.TCADTList:
                    GenerateReportDataSet_TCADTList(connection, isFiltered);
                    break;
                case RoadReportID.TCHist:
                    GenerateReportDataSet_TCHist(connection, isFiltered);
                    break;
                case RoadReportID.TCHourlyCount:
                    GenerateReportDataSet_TCHourlyCount(connection, isFiltered);
                    break;
                case RoadReportID.TCLast:
                    GenerateReportDataSet_TCLast(connection, isFiltered);
                    break;
                case RoadReportID.TCRtgADT:
                    GenerateReportDataSet_TCRtgADT(connection, isFiltered);
                    break;
                case RoadReportID.TCStnCntHist:
                    GenerateReportDataSet_TCStnCntHist(connection, isFiltered);
                    break;
                case RoadReportID.UserDefined:
                    GenerateReportDataSet_UserDefined(connection, isFiltered);
                    break;
                case RoadReportID.MIREPavedFedAid:
                    GenerateReportDataSet_MIREPavedFedAid(connection, isFiltered);
                    break;
                case RoadReportID.MIREUnpavedFedAid:
                    GenerateReportDataSet_MIREUnpavedFedAid(connection, isFiltered);
                    break;
                case RoadReportID.MIREPavedLocal:
                    GenerateReportDataSet_MIREPavedLocal(connection, isFiltered);
                    break;
                default:
                    break;
            }

            // A null data set, a set with no tables, or an empty first table all count as no data.
            return ReportDataSet != null && ReportDataSet.Tables.Count > 0 && ReportDataSet.Tables[0].Rows.Count > 0;
        }

        /// <summary>
        /// Runs the procedure under ReadUncommitted isolation, so the report can include rows from
        /// transactions not yet committed. Parameters are passed as alternating name and value
        /// arguments, the pattern every builder below follows.
        /// </summary>
        private void GenerateReportDataSet_Act51County(SqlConnection connection, bool isFiltered)
        {
            // Exact, case-sensitive comparison: only "Lane" turns the switch on, and a MileType
            // still null because no option setup ran counts as centerline.
            var isLaneMileage = _MileType == "Lane";
            ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_Act51County", IsolationLevel.ReadUncommitted, "@IsFiltered", isFiltered, "@IsLaneMileage", isLaneMileage);
        }

        private void GenerateReportDataSet_Act51Twp(SqlConnection connection, bool isFiltered)
        {
            var isLaneMileage = _MileType == "Lane";
            ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_Act51Twp", IsolationLevel.ReadUncommitted, "@IsFiltered", isFiltered, "@IsLaneMileage", isLaneMileage);
        }

        /// <summary>
        /// Runs the treatment year lookup first. On the first call per cache cycle, this also sets
        /// the default from and to years, so a build without prior option setup still sends the
        /// full treatment range. Once the lookup is cached, the years already chosen are sent
        /// unchanged.
        /// </summary>
        private void GenerateReportDataSet_AnnualProject(SqlConnection connection, bool isFiltered)
        {
            PopulateMinMaxTreatmentYear();

            var isLaneMileage = _MileType == "Lane";
            ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_AnnualProject", IsolationLevel.ReadUncommitted,
                "@YearFrom", AnnualProjectYearFrom, "@YearTo", AnnualProjectYearTo, "@StructImprovOnly", AnnualProjectIncludeOnlySI, "@IsFiltered", isFiltered,
                "@IsLaneMileage", isLaneMileage);
        }

        /// <summary>
        /// Sends only the filter flag and the lane switch. A MileType that was never set up counts
        /// as centerline.
        /// </summary>
        private void GenerateReportDataSet_Boundary(SqlConnection connection, bool isFiltered)
        {
            var isLaneMileage = _MileType == "Lane";

            ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_Boundary", IsolationLevel.ReadUncommitted, 
                "@IsFiltered", isFiltered, "@IsLaneMileage", isLaneMileage);
        }

        /// <summary>
        /// This report has no mileage option, so its procedure gets only the filter flag.
        /// </summary>
        private void GenerateReportDataSet_CurbGtr(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_CurbGtr", IsolationLevel.ReadUncommitted,
                "@IsFiltered", isFiltered);
        }

        private void GenerateReportDataSet_CurSurfDet(SqlConnection connection, bool isFiltered)
        {
            if (_CurSurfDetGroupBy.IsNullOrEmpty())
            {
                _CurSurfDetGroupBy = _ReportGrouping.First().Key;
            }
            // The dictionary indexer throws KeyNotFoundException for a label that is not a
            // grouping key, so the group-by fields must only ever hold keys.
            var sortGroup = _ReportGrouping[_CurSurfDetGroupBy];
            var isLaneMileage = _MileType == "Lane";
            ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_CurSurfDet", IsolationLevel.ReadUncommitted,
                "@IsFiltered", isFiltered, "@SortGroup", sortGroup, "@IsLaneMileage", isLaneMileage);
            Options.OverrideReportID = "CurSurfDet_" + sortGroup;
        }

        /// <summary>
        /// Chooses among several procedures by appending the grouping code to the name. For
        /// example, County gives dbo.ROADRPT_CurSurfSum_County, and City/Twp gives
        /// dbo.ROADRPT_CurSurfSum_CityTwp.
        /// </summary>
        private void GenerateReportDataSet_CurSurfSum(SqlConnection connection, bool isFiltered)
        {
            if (_CurSurfSumGroupBy.IsNullOrEmpty())
            {
                _CurSurfSumGroupBy = _ReportGrouping.First().Key;
            }
            var sortGroup = _ReportGrouping[_CurSurfSumGroupBy];
            // Only codes in this list may be joined into the procedure name. Any other code throws
            // ArgumentOutOfRangeException before the database is touched. All three codes held by
            // _ReportGrouping pass this check.
            if (sortGroup != "Act51" && sortGroup != "NFC" && sortGroup != "SurfType" && sortGroup != "SurfSubType" && sortGroup != "CityTwp" && sortGroup != "County")
            {
                throw new ArgumentOutOfRangeException("Invalid Grouping value: " + _CurSurfSumGroupBy);
            }
            var isLaneMileage = _MileType == "Lane";
            ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_CurSurfSum_" + sortGroup, IsolationLevel.ReadUncommitted,
                "@IsFiltered", isFiltered, "@IsLaneMileage", isLaneMileage);
        }

        /// <summary>
        /// Runs one procedure for every data type; only the layout changes. The override appends
        /// the mapped suffix, so "Curb &amp; Gutter" gives "DRS_Curb". An unset type reads as the
        /// first entry through the DRSReportDataType getter.
        /// </summary>
        private void GenerateReportDataSet_DRS(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_DRS", IsolationLevel.ReadUncommitted, 120,
                "@IsFiltered", isFiltered);
            
            Options.OverrideReportID = "DRS_" + _DRSReportDataTypes[DRSReportDataType];
        }

        /// <summary>
        /// Sends the column name for the chosen display name together with the display name itself.
        /// RequiredReportOptionsSet rejects this report while no field is chosen. A chosen name
        /// missing from the list loaded by SetupReportOptions_DRSCustom makes the indexer throw
        /// KeyNotFoundException.
        /// </summary>
        private void GenerateReportDataSet_DRSCustom(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_DRSCustom", IsolationLevel.ReadUncommitted, 120,
                "@IsFiltered", isFiltered,
                "@CustomFieldName", _DRSCustomFieldNames[DRSReportCustomField],
                "@CustomFieldDisplay", DRSReportCustomField);
        }

        private void GenerateReportDataSet_GoodFairPoorSummary(SqlConnection connection, bool isFiltered)
        {
            var isLaneMileage = _MileType == "Lane";

            // This procedure takes its lane switch as @LaneMiles, not @IsLaneMileage as the other
            // reports do. The name has to match the procedure, not the rest of this class.
            var procArgs = new List<object> { "@LaneMiles", isLaneMileage, "@IsFiltered", isFiltered };

            // Class, type and ownership are tested separately, so up to three flags can be added.
            // Within each group the else-if chain allows at most one.
            if (RoadClass == FEDAIDROADS)
            {
                procArgs.Add("@FedAidOnly");
                procArgs.Add(true);
            }
            else if (RoadClass == LOCALROADS)
            {
                procArgs.Add("@LocalOnly");
                procArgs.Add(true);
            }

            if (RoadType == PAVEDROADS)
            {
                procArgs.Add("@PavedOnly");
                procArgs.Add(true);
            }
            else if (RoadType == UNPAVEDROADS)
            {
                procArgs.Add("@UnpavedOnly");
                procArgs.Add(true);
            }

            if (RoadOwnership == CITYROADS)
            {
                procArgs.Add("@CityOnly");
                procArgs.Add(true);
            }
            else if (RoadOwnership == COUNTYROADS)
            {
                procArgs.Add("@CountyOnly");
                procArgs.Add(true);
            }
            else if (RoadOwnership == STATEROADS)
            {
                procArgs.Add("@StateOnly");
                procArgs.Add(true);
            }

            // ToArray turns the list into the params array of name/value pairs, with no paired
            // value left unfilled.
            ReportDataSet = Procs.GetDataSet(connection, "dbo.ROAD_GoodFairPoorSummary", IsolationLevel.ReadUncommitted,
                procArgs.ToArray());
        }

        /// <summary>
        /// Both the standard report and the form variant of this report reach this builder, which
        /// sends only the filter flag.
        /// </summary>
        private void GenerateReportDataSet_ImprovedNoTreatment(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = Procs.GetDataSet(connection, "dbo.ROAD_ImprovedRatingNoTreatment", IsolationLevel.ReadUncommitted,
                120, "@IsFiltered", isFiltered);
        }

        /// <summary>
        /// Uses the same pattern as the current surface summary, but the check below has no County.
        /// A saved or typed County grouping throws ArgumentOutOfRangeException, while the option
        /// list offers only Legal System and City/Twp.
        /// </summary>
        private void GenerateReportDataSet_LatestIBRSum(SqlConnection connection, bool isFiltered)
        {
            if (_LatestIBRSumGroupBy.IsNullOrEmpty())
            {
                _LatestIBRSumGroupBy = _ReportGrouping.First().Key;
            }
            var sortGroup = _ReportGrouping[_LatestIBRSumGroupBy];
            if (sortGroup != "Act51" && sortGroup != "NFC" && sortGroup != "SurfType" && sortGroup != "SurfSubType" && sortGroup != "CityTwp")
            {
                throw new ArgumentOutOfRangeException("Invalid Grouping value: " + _LatestIBRSumGroupBy);
            }
            var isLaneMileage = _MileType == "Lane";
            // For example, City/Twp gives dbo.ROADRPT_LatestIBRSum_CityTwp.
            ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_LatestIBRSum_" + sortGroup, IsolationLevel.ReadUncommitted,
                "@IsFiltered", isFiltered, "@IsLaneMileage", isLaneMileage);
        }

        /// <summary>
        /// Mirrors the latest IBR summary: the grouping code is appended to the procedure name,
        /// with County refused. For example, Legal System gives dbo.ROADRPT_LatestSurfSum_Act51.
        /// </summary>
        private void GenerateReportDataSet_LatestSurfSum(SqlConnection connection, bool isFiltered)
        {
            if (_LatestSurfSumGroupBy.IsNullOrEmpty())
            {
                _LatestSurfSumGroupBy = _ReportGrouping.First().Key;
            }
            var sortGroup = _ReportGrouping[_LatestSurfSumGroupBy];
            if (sortGroup != "Act51" && sortGroup != "NFC" && sortGroup != "SurfType" && sortGroup != "SurfSubType" && sortGroup != "CityTwp")
            {
                throw new ArgumentOutOfRangeException("Invalid Grouping value: " + _LatestSurfSumGroupBy);
            }
            var isLaneMileage = _MileType == "Lane";
            ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_LatestSurfSum_" + sortGroup, IsolationLevel.ReadUncommitted,
                "@IsFiltered", isFiltered, "@IsLaneMileage", isLaneMileage);
        }

        /// <summary>
        /// The lane switch comes from the mileage option, the only option this report's setup adds.
        /// </summary>
        private void GenerateReportDataSet_MilesRatedCounty(SqlConnection connection, bool isFiltered)
        {
            var isLaneMileage = _MileType == "Lane";
            ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_MilesRatedCounty", IsolationLevel.ReadUncommitted,
                "@IsFiltered", isFiltered, "@IsLaneMileage", isLaneMileage);
        }

        /// <summary>
        /// The township form of the miles rated report takes the same two inputs as the county
        /// form.
        /// </summary>
        private void GenerateReportDataSet_MilesRatedTwp(SqlConnection connection, bool isFiltered)
        {
            var isLaneMileage = _MileType == "Lane";
            ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_MilesRatedTwp", IsolationLevel.ReadUncommitted,
                "@IsFiltered", isFiltered, "@IsLaneMileage", isLaneMileage);
        }

        /// <summary>
        /// The three MIRE reports take only the filter flag, and SetupReportOptions adds no option
        /// rows for them.
        /// </summary>
        private void GenerateReportDataSet_MIREPavedFedAid(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_MIREPavedFedAid", IsolationLevel.ReadUncommitted,
                "@IsFiltered", isFiltered);
        }

        private void GenerateReportDataSet_MIREPavedLocal(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_MIREPavedLocal", IsolationLevel.ReadUncommitted,
                "@IsFiltered", isFiltered);
        }

        private void GenerateReportDataSet_MIREUnpavedFedAid(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_MIREUnpavedFedAid", IsolationLevel.ReadUncommitted,
                "@IsFiltered", isFiltered);
        }

        /// <summary>
        /// Only the filter flag is sent; this report has no option rows.
        /// </summary>
        private void GenerateReportDataSet_MultiProject(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_MultiProject", IsolationLevel.ReadUncommitted,
                "@IsFiltered", isFiltered);
        }

        /// <summary>
        /// The lane switch and the filter flag are the only inputs; the mileage option is set up
        /// for both NFCTwp IDs.
        /// </summary>
        private void GenerateReportDataSet_NFCTwp(SqlConnection connection, bool isFiltered)
        {
            var isLaneMileage = _MileType == "Lane";
            ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_NFCTwp", IsolationLevel.ReadUncommitted,
                "@IsFiltered", isFiltered, "@IsLaneMileage", isLaneMileage);
        }

        /// <summary>
        /// Only the filter flag is sent.
        /// </summary>
        private void GenerateReportDataSet_Ownership(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_Ownership", IsolationLevel.ReadUncommitted,
                "@IsFiltered", isFiltered);
        }

        /// <summary>
        /// Uses the same flag building as the good/fair/poor summary but without the paved/unpaved
        /// choice, which this report's option setup does not add either.
        /// </summary>
        private void GenerateReportDataSet_PaserRatingSummary(SqlConnection connection, bool isFiltered)
        {
            var isLaneMileage = _MileType == "Lane";

            var procArgs = new List<object> { "@LaneMiles", isLaneMileage, "@IsFiltered", isFiltered };

            if (RoadClass == FEDAIDROADS)
            {
                procArgs.Add("@FedAidOnly");
                procArgs.Add(true);
            }
            else if (RoadClass == LOCALROADS)
            {
                procArgs.Add("@LocalOnly");
                procArgs.Add(true);
            }

            if (RoadOwnership == CITYROADS)
            {
                procArgs.Add("@CityOnly");
                procArgs.Add(true);
            }
            else if (RoadOwnership == COUNTYROADS)
            {
                procArgs.Add("@CountyOnly");
                procArgs.Add(true);
            }
            else if (RoadOwnership == STATEROADS)
            {
                procArgs.Add("@StateOnly");
                procArgs.Add(true);
            }

            ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_PaserRatingSummary", IsolationLevel.ReadUncommitted,
                procArgs.ToArray());
        }

        /// <summary>
        /// Only the filter flag is sent.
        /// </summary>
        private void GenerateReportDataSet_PaveDsgn(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_PaveDsgn", IsolationLevel.ReadUncommitted,
                "@IsFiltered", isFiltered);
        }

        /// <summary>
        /// Called with no parameters at all.
        /// </summary>
        private void GenerateReportDataSet_PRAlias(SqlConnection connection)
        {
            ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_PRAlias", IsolationLevel.ReadUncommitted);
        }

        private void GenerateReportDataSet_PRIdx(SqlConnection connection)
        {
            ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_PRIdx", IsolationLevel.ReadUncommitted);
        }

        /// <summary>
        /// Builds the same flag list as GenerateReportDataSet_GoodFairPoorSummary, including the
        /// paved/unpaved choice, but sends it to a different procedure.
        /// </summary>
        private void GenerateReportDataSet_BRATETORSummary(SqlConnection connection, bool isFiltered)
        {
            var isLaneMileage = _MileType == "Lane";

            var procArgs = new List<object> { "@LaneMiles", isLaneMileage, "@IsFiltered", isFiltered };

            if (RoadClass == FEDAIDROADS)
            {
                procArgs.Add("@FedAidOnly");
                procArgs.Add(true);
            }
            else if (RoadClass == LOCALROADS)
            {
                procArgs.Add("@LocalOnly");
                procArgs.Add(true);
            }

            if (RoadType == PAVEDROADS)
            {
                procArgs.Add("@PavedOnly");
                procArgs.Add(true);
            }
            else if (RoadType == UNPAVEDROADS)
            {
                procArgs.Add("@UnpavedOnly");
                procArgs.Add(true);
            }
            
            if (RoadOwnership == CITYROADS)
            {
                procArgs.Add("@CityOnly");
                procArgs.Add(true);
            }
            else if (RoadOwnership == COUNTYROADS)
            {
                procArgs.Add("@CountyOnly");
                procArgs.Add(true);
            }
            else if (RoadOwnership == STATEROADS)
            {
                procArgs.Add("@StateOnly");
                procArgs.Add(true);
            }

            ReportDataSet = Procs.GetDataSet(connection, "dbo.ROAD_BRATETORSummary", IsolationLevel.ReadUncommitted,
                procArgs.ToArray());
        }

        /// <summary>
        /// On the first use of the rating history lookup, the report dates are seeded from the
        /// queried bounds. After that, the dates chosen in the grid are kept, because the cache
        /// entry stays set until ClearLookupCache.
        /// </summary>
        private void GenerateReportDataSet_RtgHist(SqlConnection connection, bool isFiltered)
        {
            if (! _LookupCache.Contains(LookupCacheItem.MinMaxRatingHistDate))
            {
                GetMinMaxRatingHistDates();
                _MinRtgHistDate = _MinRatingDate;
                _MaxRtgHistDate = _MaxRatingDate;
            }

            ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_RtgHist", IsolationLevel.ReadUncommitted,
                "@IsFiltered", isFiltered, "@DateFrom", _MinRtgHistDate, "@DateTo", _MaxRtgHistDate);
        }

        /// <summary>
        /// The IBR form of rating history sends only the filter flag; no date range applies.
        /// </summary>
        private void GenerateReportDataSet_RtgHistIBR(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_RtgHistIBR", IsolationLevel.ReadUncommitted, 
                "@IsFiltered", isFiltered);
        }

        /// <summary>
        /// If no option setup has computed them already, the first build computes default ranges A
        /// and B from the latest rating date. Later builds send the ranges as last edited.
        /// </summary>
        private void GenerateReportDataSet_RtgHistCompare(SqlConnection connection, bool isFiltered)
        {
            if (!_LookupCache.Contains(LookupCacheItem.RtgHistCompareDates))
            {
                PopulateHistoryDates();
            }

            ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_RtgHistCompare", IsolationLevel.ReadUncommitted,
                "@IsFiltered", isFiltered, "@DateFromA", _RtgHistCompareDateFromA, "@DateToA", _RtgHistCompareDateToA,
                "@DateFromB", _RtgHistCompareDateFromB, "@DateToB", _RtgHistCompareDateToB,
                "@ExcludeEqual", _RtgHistCompareExcludeEqual, "@ExcludeOneRating", _RtgHistCompareExcludeOneRating);
        }

        private void GenerateReportDataSet_RtgLast(SqlConnection connection, bool isFiltered)
        {
            var isLaneMileage = _MileType == "Lane";
            if (_RtgLastGroupBy.IsNullOrEmpty())
            {
                _RtgLastGroupBy = _ReportGrouping.First().Key;
            }
            var sortGroup = _ReportGrouping[_RtgLastGroupBy];
            ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_RtgLast", IsolationLevel.ReadUncommitted,
                "@IsFiltered", isFiltered, "@SortGroup", sortGroup, "@IsLaneMileage", isLaneMileage);
            Options.OverrideReportID = "RtgLast_" + sortGroup;
        }

        private void GenerateReportDataSet_RtgSum(SqlConnection connection, bool isFiltered)
        {
            GetMinMaxRatingYear();
            
            if (_RtgSumGroupBy.IsNullOrEmpty())
            {
                _RtgSumGroupBy = _ReportGrouping.First().Key;
            }
            var sortGroup = _ReportGrouping[_RtgSumGroupBy];
            if (sortGroup != "Act51" && sortGroup != "NFC" && sortGroup != "SurfType" && sortGroup != "SurfSubType" && sortGroup != "CityTwp" && sortGroup != "County")
            {
                throw new ArgumentOutOfRangeException("Invalid Grouping value: " + _RtgSumGroupBy);
            }
            var isLaneMileage = _MileType == "Lane";
            ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_RtgSum_" + sortGroup, IsolationLevel.ReadUncommitted,
                "@IsFiltered", isFiltered, "@IsLaneMileage", isLaneMileage, "@RSMYear", _RtgSumYear);
        }

        /// <summary>
        /// Sends a start and an end year covering RtgYearRange years that end at the rating year.
        /// Year Y with range 5 gives start Y-4 and end Y. A range of 0 is first raised to 1, which
        /// makes the start equal the end.
        /// </summary>
        private void GenerateReportDataSet_RtgSumRange(SqlConnection connection, bool isFiltered)
        {
            GetMinMaxRatingYear();

            if (_RtgSumGroupBy.IsNullOrEmpty())
            {
                _RtgSumGroupBy = _ReportGrouping.First().Key;
            }
            var sortGroup = _ReportGrouping[_RtgSumGroupBy];
            if (sortGroup != "Act51" && sortGroup != "NFC" && sortGroup != "SurfType" && sortGroup != "SurfSubType" && sortGroup != "CityTwp" && sortGroup != "County")
            {
                throw new ArgumentOutOfRangeException("Invalid Grouping value: " + _RtgSumGroupBy);
            }

            var isLaneMileage = _MileType == "Lane";

            // Assigning through the property raises a change notice, so the grid shows the
            // corrected value of 1.
            if (RtgYearRange <= 0)
            {
                RtgYearRange = 1;
            }

            ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_RtgSumRange_" + sortGroup, IsolationLevel.ReadUncommitted,
                "@IsFiltered", isFiltered, "@IsLaneMileage", isLaneMileage, "@RSMStartYear",
                _RtgSumYear - _RtgYearRange + 1, "@RSMEndYear", _RtgSumYear);
        }

        /// <summary>
        /// Only the filter flag is sent.
        /// </summary>
        private void GenerateReportDataSet_SchedMnt(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_SchedMnt", IsolationLevel.ReadUncommitted,
                "@IsFiltered", isFiltered);
        }

        /// <summary>
        /// Sends SMFromYear and SMToYear. They start as the earliest and latest scheduled years
        /// found by GetMinMaxSchedMaintYears when the option rows were set up.
        /// </summary>
        private void GenerateReportDataSet_SchedMnt_TreatmentType(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_SchedMnt_TreatmentType", IsolationLevel.ReadUncommitted,
                "@IsFiltered", isFiltered, "@FromYear", SMFromYear, "@ToYear", SMToYear);
        }

        /// <summary>
        /// The lane switch and filter flag are the only inputs to the county surface report.
        /// </summary>
        private void GenerateReportDataSet_SurfCounty(SqlConnection connection, bool isFiltered)
        {
            var isLaneMileage = _MileType == "Lane";
            ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_SurfCounty", IsolationLevel.ReadUncommitted,
                "@IsFiltered", isFiltered, "@IsLaneMileage", isLaneMileage);
        }

        /// <summary>
        /// Called with no parameters.
        /// </summary>
        private void GenerateReportDataSet_SurfDef(SqlConnection connection)
        {
            ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_SurfDef", IsolationLevel.ReadUncommitted);
        }

        /// <summary>
        /// Every SurfTwp variant, _AMP and _SUM included, comes here with the same two inputs.
        /// </summary>
        private void GenerateReportDataSet_SurfTwp(SqlConnection connection, bool isFiltered)
        {
            var isLaneMileage = _MileType == "Lane";
            ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_SurfTwp", IsolationLevel.ReadUncommitted,
                "@IsFiltered", isFiltered, "@IsLaneMileage", isLaneMileage);
        }

        private void GenerateReportDataSet_RALLANEXDef(SqlConnection connection)
        {
            ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_RALLANEXDef", IsolationLevel.ReadUncommitted);
        }

        /// <summary>
        /// Only the filter flag is sent.
        /// </summary>
        private void GenerateReportDataSet_TCADTList(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_TCADTList", IsolationLevel.ReadUncommitted,
                "@IsFiltered", isFiltered);
        }

        /// <summary>
        /// A to date on or before the check date, as for the unset DateTime default, means no dates
        /// have been chosen yet. Both ends are then seeded from the traffic count bounds; otherwise
        /// the chosen dates are sent unchanged.
        /// </summary>
        private void GenerateReportDataSet_TCHist(SqlConnection connection, bool isFiltered)
        {
            if (_MaxTCHistDate <= new DateTime(1900, 1, 1))
            {
                GetMinMaxTrafficCountDates();
                _MinTCHistDate = _MinTrafficCountDate;
                _MaxTCHistDate = _MaxTrafficCountDate;
            }

            ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_TCHist", IsolationLevel.ReadUncommitted,
                "@IsFiltered", isFiltered, "@DateFrom", _MinTCHistDate, "@DateTo", _MaxTCHistDate);
        }

        /// <summary>
        /// Follows the same seeding rule as the traffic count history, but from the station count
        /// start times.
        /// </summary>
        private void GenerateReportDataSet_TCHourlyCount(SqlConnection connection, bool isFiltered)
        {
            if (_MaxTCHourlyCountDate <= new DateTime(1900, 1, 1))
            {
                GetMinMaxStationCountDates();
                _MinTCHourlyCountDate = _MinStationCountDate;
                _MaxTCHourlyCountDate = _MaxStationCountDate;
            }

            ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_TCHourlyCount", IsolationLevel.ReadUncommitted,
                "@IsFiltered", isFiltered, "@DateFrom", _MinTCHourlyCountDate, "@DateTo", _MaxTCHourlyCountDate);
        }

        /// <summary>
        /// Follows the same seeding rule, using the traffic count bounds and this report's own pair
        /// of fields.
        /// </summary>
        private void GenerateReportDataSet_TCLast(SqlConnection connection, bool isFiltered)
        {
            if (_MaxTCLastDate <= new DateTime(1900, 1, 1))
            {
                GetMinMaxTrafficCountDates();
                _MinTCLastDate = _MinTrafficCountDate;
                _MaxTCLastDate = _MaxTrafficCountDate;
            }

            ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_TCLast", IsolationLevel.ReadUncommitted,
                "@IsFiltered", isFiltered, "@DateFrom", _MinTCLastDate, "@DateTo", _MaxTCLastDate);
        }

        /// <summary>
        /// Only the filter flag is sent.
        /// </summary>
        private void GenerateReportDataSet_TCRtgADT(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_TCRtgADT", IsolationLevel.ReadUncommitted,
                "@IsFiltered", isFiltered);
        }

        /// <summary>
        /// Seeds from the station count bounds like the hourly count report. The procedure is named
        /// dbo.ROADRPT_StationCountHistory, unlike the report ID.
        /// </summary>
        private void GenerateReportDataSet_TCStnCntHist(SqlConnection connection, bool isFiltered)
        {
            if (_MaxTCStnCntHistDate <= new DateTime(1900, 1, 1))
            {
                GetMinMaxStationCountDates();
                _MinTCStnCntHistDate = _MinStationCountDate;
                _MaxTCStnCntHistDate = _MaxStationCountDate;
            }

            ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_StationCountHistory", IsolationLevel.ReadUncommitted,
                "@IsFiltered", isFiltered, "@DateFrom", _MinTCStnCntHistDate, "@DateTo", _MaxTCStnCntHistDate);
        }

        private void GenerateReportDataSet_UserDefined(SqlConnection connection, bool isFiltered)
        {
            if (_UserDefSelection.IsNullOrEmpty())
            {
                // First() throws InvalidOperationException when _UserDefined is empty, as happens
                // when ROAD_GenericRef has no row.
                _UserDefSelection = _UserDefined.First().Key;
            }
            _UserDefined.TryGetValue(_UserDefSelection, out var whichGeneric);
            if (int.TryParse(whichGeneric, out var wg))
            {
                if (wg < 1 || wg > 4)
                {
                    wg = 1;
                }
            }
            else
            {
                wg = 1;
            }
            ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_UserDefined", IsolationLevel.ReadUncommitted,
                "@IsFiltered", isFiltered, "@Which_Generic", wg);
        }

        /// <summary>
        /// Queries the earliest and latest RSMDate of all history rows, drops the time part, and
        /// adjusts _MinRatingDate and _MaxRatingDate. NULL aggregates from an empty table give
        /// empty text, which is replaced by a fixed fallback date before parsing. The cache entry
        /// is added whether or not a row came back.
        /// </summary>
        private void GetMinMaxRatingHistDates()
        {
            if (!_LookupCache.Contains(LookupCacheItem.MinMaxRatingHistDate))
            {
                using (var dataTable = Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT MIN(RSMDate), MAX(RSMDate) FROM dbo.ROAD_History", null))
                {
                    if (dataTable.Rows.Count > 0)
                    {
                        var row = dataTable.Rows[0];
                        
                        DateTime dateValue;

                        var minDateString = row[0].ToSafeString();
                        if (minDateString.IsNullOrEmpty())
                        {
                            minDateString = "1900-01-01";
                        }
                        // If parsing fails, dateValue is DateTime.MinValue, which cannot pass the
                        // later-than test below.
                        DateTime.TryParse(minDateString, out dateValue);

                        // Only a later date replaces the stored minimum. With the field still at
                        // its default, the first lookup takes the queried date.
                        if (dateValue.Date > _MinRatingDate)
                        {
                            _MinRatingDate = dateValue.Date;
                        }
                        
                        var maxDateString = row[1].ToSafeString();
                        if (maxDateString.IsNullOrEmpty())
                        {
                            maxDateString = "1900-01-01";
                        }
                        DateTime.TryParse(maxDateString, out dateValue);

                        // Only an earlier date replaces the stored maximum.
                        if (dateValue.Date < _MaxRatingDate)
                        {
                            _MaxRatingDate = dateValue.Date;
                        }
                    }
                }
                _LookupCache.Add(LookupCacheItem.MinMaxRatingHistDate);
            }
        }

        /// <summary>
        /// Reads the earliest and latest StartTime of station counts. Unlike the other date
        /// lookups, it assigns both bounds outright instead of comparing them with the stored
        /// values.
        /// </summary>
        private void GetMinMaxStationCountDates()
        {
            if (!_LookupCache.Contains(LookupCacheItem.MinMaxStationCountDate))
            {
                using (var dataTable = Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT MIN(StartTime), MAX(StartTime) FROM dbo.TCOUNT_StationCount", null))
                {
                    if (dataTable.Rows.Count > 0)
                    {
                        var row = dataTable.Rows[0];

                        DateTime dateValue;

                        // A NULL minimum means there are no station counts. The fallback text
                        // still gives the fields a parsed date.
                        var minDateString = row[0].ToSafeString();
                        if (minDateString.IsNullOrEmpty())
                        {
                            minDateString = "1900-01-01";
                        }
                        DateTime.TryParse(minDateString, out dateValue);

                        // It can be odd numbers of hours, minutes, or seconds in the time for a single day.
                        _MinStationCountDate = dateValue.Date;
                        
                        var maxDateString = row[1].ToSafeString();
                        if (maxDateString.IsNullOrEmpty())
                        {
                            maxDateString = "1900-01-01";
                        }
                        DateTime.TryParse(maxDateString, out dateValue);

                        // It can be odd numbers of hours, minutes, or seconds in the time for a single day.
                        _MaxStationCountDate = dateValue.Date;
                    }
                }
                _LookupCache.Add(LookupCacheItem.MinMaxStationCountDate);
            }
        }

        /// <summary>
        /// Has the same shape as the rating history lookup, over ADT_Date in ROAD_ADT. Its results
        /// seed and limit the traffic count history and last-count reports.
        /// </summary>
        private void GetMinMaxTrafficCountDates()
        {
            if (!_LookupCache.Contains(LookupCacheItem.MinMaxTrafficCountDate))
            {
                using (var dataTable = Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT MIN(ADT_Date), MAX(ADT_Date) FROM dbo.ROAD_ADT", null))
                {
                    if (dataTable.Rows.Count > 0)
                    {
                        var row = dataTable.Rows[0];
                        
                        DateTime dateValue;

                        var minDateString = row[0].ToSafeString();
                        if (minDateString.IsNullOrEmpty())
                        {
                            minDateString = "1900-01-01";
                        }
                        DateTime.TryParse(minDateString, out dateValue);

                        // Only a later date replaces the stored minimum.
                        if (dateValue.Date > _MinTrafficCountDate)
                        {
                            _MinTrafficCountDate = dateValue.Date;
                        }
                        
                        var maxDateString = row[1].ToSafeString();
                        if (maxDateString.IsNullOrEmpty())
                        {
                            maxDateString = "1900-01-01";
                        }
                        DateTime.TryParse(maxDateString, out dateValue);

                        // Only an earlier date replaces the stored maximum.
                        if (dateValue.Date < _MaxTrafficCountDate)
                        {
                            _MaxTrafficCountDate = dateValue.Date;
                        }
                    }
                }

                _LookupCache.Add(LookupCacheItem.MinMaxTrafficCountDate);
            }
        }

        /// <summary>
        /// Saves the current options of the given report as alternating names and values separated
        /// by tabs, for example "CurSurfDetGroupBy\tCity/Twp". The names match those the option
        /// setups read back with GetParameterValue. Reports without a case get an empty string.
        /// </summary>
        protected override string UserReportParameterValueList(string reportID)
        {
            RoadReportID enumReportID;
            Enum.TryParse(reportID, true, out enumReportID);

            var reportParameters = string.Empty;

            switch (enumReportID)
            {
                case RoadReportID.AnnualProject:
                    // Bools are written as "True" or "False", which bool.TryParse in the setup
                    // accepts.
                    reportParameters = "AnnualProjectYearFrom\t" + _AnnualProjectYearFrom + "\tAnnualProjectYearTo\t" + _AnnualProjectYearTo + "\tAnnualProjectIncludeOnlySI\t" + _AnnualProjectIncludeOnlySI;
                    break;
                case RoadReportID.CurSurfDet:
                    reportParameters = "CurSurfDetGroupBy\t" + _CurSurfDetGroupBy;
                    break;
                case RoadReportID.CurSurfSum:
                case RoadReportID.CurSurfSum_SUM:
                    reportParameters = "CurSurfSumGroupBy\t" + _CurSurfSumGroupBy;
                    break;
                case RoadReportID.LatestIBRSum:
                case RoadReportID.LatestIBRSum_SUM:
                case RoadReportID.LatestIBRSum_AMP:
                    reportParameters = "LatestIBRSumGroupBy\t" + _LatestIBRSumGroupBy;
                    break;
                case RoadReportID.LatestSurfSum:
                case RoadReportID.LatestSurfSum_SUM:
                case RoadReportID.LatestSurfSum_AMP:
                    reportParameters = "LatestSurfSumGroupBy\t" + _LatestSurfSumGroupBy;
                    break;
                case RoadReportID.RtgHist:
                    // Dates are written with DateTime's default text, including the time, in the
                    // current culture. DateTime.TryParse in the setup reads them back under the
                    // same culture.
                    reportParameters = "MinRtgHistDate\t" + _MinRtgHistDate + "\tMaxRtgHistDate\t" + _MaxRtgHistDate;
                    break;
                case RoadReportID.RtgHistCompare:
                    reportParameters = "RtgHistCompareExcludeEqual\t" + _RtgHistCompareExcludeEqual +
                                       "\tRtgHistCompareExcludeOneRating\t" + _RtgHistCompareExcludeOneRating +
                                       "\tRtgHistCompareDateFromA\t" + _RtgHistCompareDateFromA +
                                       "\tRtgHistCompareDateToA\t" + _RtgHistCompareDateToA +
                                       "\tRtgHistCompareDateFromB\t" + _RtgHistCompareDateFromB +
                                       "\tRtgHistCompareDateToB\t" + _RtgHistCompareDateToB;
                    break;
                case RoadReportID.RtgLast:
                    reportParameters = "RtgLastGroupBy\t" + _RtgLastGroupBy;
                    break;
                case RoadReportID.RtgSum:
                case RoadReportID.RtgSum_SUM:
                    // The year is saved beside the grouping. The rating summary setup reads
                    // RtgSumYear back under the same name.
                    reportParameters = "RtgSumGroupBy\t" + _RtgSumGroupBy + "\tRtgSumYear\t" + _RtgSumYear;
                    break;
                case RoadReportID.TCHist:
                    reportParameters = "MinTCHistDate\t" + _MinTCHistDate + "\tMaxTCHistDate\t" + _MaxTCHistDate;
                    break;
                case RoadReportID.TCHourlyCount:
                    reportParameters = "MinTCHourlyCountDate\t" + _MinTCHourlyCountDate + "\tMaxTCHourlyCountDate\t" + _MaxTCHourlyCountDate;
                    break;
                case RoadReportID.TCLast:
                    reportParameters = "MinTCLastDate\t" + _MinTCLastDate + "\tMaxTCLastDate\t" + _MaxTCLastDate;
                    break;
                default:
                    break;
            }

            return reportParameters;
        }

        /// <summary>
        /// Opens the date range dialog for the comparison report. The array holds the four range
        /// dates followed by the lowest and highest rating dates. After any close other than
        /// Cancel, the first four entries are read back from the same array, so the dialog's edits
        /// reach the fields only through that array.
        /// </summary>
        public override void PropertyGrid_HyperLinkPropertyClicked(PropertyGrid propertyGrid, string propertyTag)
        {
            if (propertyTag == RTG_HIST_COMPARE_DATES)
            {
                var dates = new[] { _RtgHistCompareDateFromA, _RtgHistCompareDateToA, _RtgHistCompareDateFromB, _RtgHistCompareDateToB, _MinRatingDate, _MaxRatingDate };
                using (var form = new RtgHistoryComparisonDateRangesForm(dates))
                {
                    if (form.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                    {
                        return;
                    }
                    // Assigning through the private properties raises change notices, so the range
                    // rows in the grid can refresh.
                    RtgHistCompareDateFromA = dates[0];
                    RtgHistCompareDateToA = dates[1];
                    RtgHistCompareDateFromB = dates[2];
                    RtgHistCompareDateToB = dates[3];
                }
            }
        }

        /// <summary>
        /// Builds label text keyed by report field name for the current Options.ReportID. The unit
        /// word comes from the metric flag and the mileage word from _MileType. For example, lane
        /// mileage without metric gives "Total Lane Mileage" plus the zero-lane note, while
        /// centerline leaves the note empty.
        /// </summary>
        public override Dictionary<string, string> ReportFieldTextValues
        {
            get
            {
                var fieldTextValues = new Dictionary<string, string>();

                // Under metric the text reads, for example, "Total Centerline Kilometers".
                var unit = CoreDBUtils.CurrentFWVersionInfo.IsMetric ? "Kilometers" : "Mileage";

                var zeroLaneMessage = _MileType == "Lane" ? "zero lanes are calculated as two" : string.Empty;

                RoadReportID enumReportID;
                Enum.TryParse(Options.ReportID, true, out enumReportID);

                switch (enumReportID)
                {
                    case RoadReportID.Act51County:
                    case RoadReportID.Act51County_SUM:
                    case RoadReportID.Act51Twp:
                    case RoadReportID.Act51Twp_AMP:
                    case RoadReportID.Act51Twp_SUM:
                        fieldTextValues.Add("FtrTotal", "Legal System Total " + _MileType + " " + unit + ":");
                        fieldTextValues.Add("sTotDistance", "Total " + _MileType + " " + unit);
                        fieldTextValues.Add("ZeroLanesMsg", zeroLaneMessage);
                        break;
                    case RoadReportID.AnnualProject:
                        fieldTextValues.Add("dtDates", string.Format("{0} - {1}", AnnualProjectYearFrom, AnnualProjectYearTo));
                        fieldTextValues.Add("FtrTotal", "Total " + _MileType + " " + unit);
                        fieldTextValues.Add("ZeroLanesMsg", zeroLaneMessage);
                        break;
                    case RoadReportID.Boundary:
                        fieldTextValues.Add("FtrTotal", "Total " + _MileType + " " + unit);
                        fieldTextValues.Add("ZeroLanesMsg", zeroLaneMessage);
                        break;
                    case RoadReportID.CurbGtr:
                    case RoadReportID.SchedMnt:
                        fieldTextValues.Add("AllRdTot", "Total " + _MileType + " " + unit + " for all Roads:");
                        break;
                    case RoadReportID.CurSurfDet:
                        fieldTextValues.Add("AllRdTot", "Total " + _MileType + " " + unit + " for all Roads:");
                        fieldTextValues.Add("ZeroLanesMsg", zeroLaneMessage);
                        break;
                    case RoadReportID.CurSurfSum:
                    case RoadReportID.CurSurfSum_SUM:
                    case RoadReportID.LatestIBRSum:
                    case RoadReportID.LatestIBRSum_SUM:
                    case RoadReportID.LatestIBRSum_AMP:
                    case RoadReportID.LatestSurfSum:
                    case RoadReportID.LatestSurfSum_SUM:
                    case RoadReportID.LatestSurfSum_AMP:
                        fieldTextValues.Add("FtrTotal", "Total " + _MileType + " " + unit);
                        fieldTextValues.Add("sTotDistance", "Total " + _MileType + " " + unit);
                        fieldTextValues.Add("ZeroLanesMsg", zeroLaneMessage);
                        // These eight IDs share the total labels; only the source of the group
                        // label differs between the three report families.
                        if (enumReportID == RoadReportID.CurSurfSum || enumReportID == RoadReportID.CurSurfSum_SUM)
                        {
                            fieldTextValues.Add("lblGroup", CurSurfSumGroupBy);
                            fieldTextValues.Add("lblGroupCover", CurSurfSumGroupBy);
                        }
                        else if (enumReportID == RoadReportID.LatestIBRSum || 
                            enumReportID == RoadReportID.LatestIBRSum_AMP || 
                            enumReportID == RoadReportID.LatestIBRSum_SUM)
                        {
                            fieldTextValues.Add("lblGroup", LatestIBRSumGroupBy);
                            fieldTextValues.Add("lblGroupCover", LatestIBRSumGroupBy);
                        }
                        else if (enumReportID == RoadReportID.LatestSurfSum || 
                            enumReportID == RoadReportID.LatestSurfSum_AMP ||
                            enumReportID == RoadReportID.LatestSurfSum_SUM)
                        {
                            fieldTextValues.Add("lblGroup", LatestSurfSumGroupBy);
                            fieldTextValues.Add("lblGroupCover", LatestSurfSumGroupBy);
                        }
                        break;
                    case RoadReportID.DRS:
                    case RoadReportID.ImprovedNoTreatment:
                    case RoadReportID.PaveDsgn:
                        fieldTextValues.Add("FtrTotal", "Total " + unit + " for Road:");
                        fieldTextValues.Add("AllRdTot", "Total " + unit + " for all Roads:");
                        break;
                    case RoadReportID.ImprovedNoTreatmentFromForm:
                        fieldTextValues.Add("FtrTotal", "Total " + unit + " for Road:");
                        fieldTextValues.Add("AllRdTot", "Total " + unit + " for all Roads:");
                        fieldTextValues.Add("txtOwnerType", _ImprovedNoTreatmentOwner);
                        fieldTextValues.Add("txtJurisdictionFilter", _ImprovedNoTreatmentJurisdiction);
                        fieldTextValues.Add("txtRatingIncrease", _ImprovedNoTreatmentRatingIncrease);
                        break;
                    case RoadReportID.DRS_Custom:
                        fieldTextValues.Add("FtrTotal", "Total " + unit + " for Road:");
                        fieldTextValues.Add("AllRdTot", "Total " + unit + " for all Roads:");
                        fieldTextValues.Add("lblCustomField", DRSReportCustomField);
                        break;
                    case RoadReportID.GoodFairPoorSummary:
                    case RoadReportID.GoodFairPoorSummary_SUM:
                    case RoadReportID.PaserRatingSummary:
                    case RoadReportID.PaserRatingSummary_SUM:
                    case RoadReportID.BRATETORSummary:
                    case RoadReportID.BRATETORSummary_SUM:
                        // The summary reports print the options they were built with, so the label
                        // text always matches the flags sent by their builders.
                        fieldTextValues.Add("MileageTypeTextBox", MileType + " miles");
                        fieldTextValues.Add("MileageTypeTextBox1", MileType + " miles");
                        fieldTextValues.Add("RoadClassTextBox", RoadClass);
                        fieldTextValues.Add("RoadClassTextBox1", RoadClass);
                        fieldTextValues.Add("RoadTypeTextBox", RoadType);
                        fieldTextValues.Add("RoadTypeTextBox1", RoadType);
                        fieldTextValues.Add("MileTypeTextBox", MileType + " Miles");
                        fieldTextValues.Add("RoadOwnershipTextBox", RoadOwnership);
                        fieldTextValues.Add("RoadOwnershipTextBox1", RoadOwnership);
                        break;
                    case RoadReportID.MilesRatedCounty:
                    case RoadReportID.MilesRatedCounty_SUM:
                    case RoadReportID.MilesRatedTwp:
                    case RoadReportID.MilesRatedTwp_SUM:
                        fieldTextValues.Add("sTotDistance", "Total " + _MileType + " " + unit);
                        fieldTextValues.Add("ZeroLanesMsg", zeroLaneMessage);
                        break;
                    case RoadReportID.NFCTwp:
                    case RoadReportID.NFCTwp_SUM:
                        fieldTextValues.Add("FtrTotal", "NFC Total " + _MileType + " " + unit);
                        fieldTextValues.Add("sTotDistance", "Total " + _MileType + " " + unit);
                        fieldTextValues.Add("ZeroLanesMsg", zeroLaneMessage);
                        break;
                    case RoadReportID.PRIdx:
                    case RoadReportID.PRIdx_SUM:
                        // Under metric, replacing the "Mile" prefix gives "Kilometerpoint".
                        var milePoint = "Milepoint";
                        if (CoreDBUtils.CurrentFWVersionInfo.IsMetric)
                        {
                            milePoint = milePoint.Replace("Mile", "Kilometer");
                        }
                        fieldTextValues.Add("sMilePt", milePoint);
                        break;
                    case RoadReportID.RtgHist:
                        // ToShortDateString follows the current culture, unlike DateRangeA and
                        // DateRangeB, which fix month/day/year order.
                        fieldTextValues.Add("dtDates", _MinRtgHistDate.ToShortDateString() + " to " + _MaxRtgHistDate.ToShortDateString());
                        break;
                    case RoadReportID.RtgHistCompare:
                        fieldTextValues.Add("dtDateRangeA", _RtgHistCompareDateFromA.ToShortDateString() + " to " + _RtgHistCompareDateToA.ToShortDateString());
                        fieldTextValues.Add("dtDateRangeB", _RtgHistCompareDateFromB.ToShortDateString() + " to " + _RtgHistCompareDateToB.ToShortDateString());
                        break;
                    case RoadReportID.RtgLast:
                        fieldTextValues.Add("FtrTotal", "Total " + _MileType + " " + unit + " for ");
                        fieldTextValues.Add("AllRdTot", "Total " + _MileType + " " + unit + " for all Roads");
                        fieldTextValues.Add("ZeroLanesMsg", zeroLaneMessage);
                        break;
                    case RoadReportID.RtgSum:
                    case RoadReportID.RtgSum_SUM:
                        fieldTextValues.Add("FtrTotal", "Total " + _MileType + " " + unit);
                        fieldTextValues.Add("sTotDistance", "Total " + _MileType + " " + unit);
                        fieldTextValues.Add("lblGroup", RtgSumGroupBy);
                        fieldTextValues.Add("lblGroupCover", RtgSumGroupBy);
                        fieldTextValues.Add("lblYear", RtgSumYear.ToString());
                        fieldTextValues.Add("PASERRatingLabel", string.Format("{0} PASER Rating", RtgSumYear));
                        fieldTextValues.Add("ZeroLanesMsg", zeroLaneMessage);
                        break;
                    case RoadReportID.RtgSumRange:
                    case RoadReportID.RtgSumRange_AMP:
                    case RoadReportID.RtgSumRange_SUM:
                        fieldTextValues.Add("FtrTotal", "Total " + _MileType + " " + unit);
                        fieldTextValues.Add("sTotDistance", "Total " + _MileType + " " + unit);
                        fieldTextValues.Add("lblGroup", RtgSumGroupBy);
                        fieldTextValues.Add("lblGroupCover", RtgSumGroupBy);
                        // The start year matches the build's @RSMStartYear computation: year Y
                        // with range 3 prints Y-2 to Y.
                        fieldTextValues.Add("lblYear", string.Format("{0}", RtgSumYear - _RtgYearRange + 1));
                        fieldTextValues.Add("lblYearEnd", RtgSumYear.ToString());
                        fieldTextValues.Add("ZeroLanesMsg", zeroLaneMessage);
                        break;
                    case RoadReportID.SchedMnt_TreatmentType:
                        fieldTextValues.Add("YearFrom", SMFromYear.ToString());
                        fieldTextValues.Add("YearTo", SMToYear.ToString());
                        fieldTextValues.Add("ZeroLanesMsg", zeroLaneMessage);
                        break;
                    case RoadReportID.SurfCounty:
                    case RoadReportID.SurfCounty_SUM:
                    case RoadReportID.SurfTwp:
                    case RoadReportID.SurfTwp_AMP:
                    case RoadReportID.SurfTwp_SUM:
                        fieldTextValues.Add("FtrTotal", "Total " + _MileType + " " + unit + ":");
                        fieldTextValues.Add("sTotDistance", "Total " + _MileType + " " + unit);
                        fieldTextValues.Add("ZeroLanesMsg", zeroLaneMessage);
                        break;
                    case RoadReportID.TCHist:
                        fieldTextValues.Add("dtDates", _MinTCHistDate.ToShortDateString() + " to " + _MaxTCHistDate.ToShortDateString());
                        break;
                    case RoadReportID.TCHourlyCount:
                        fieldTextValues.Add("dtDates", _MinTCHourlyCountDate.ToShortDateString() + " to " + _MaxTCHourlyCountDate.ToShortDateString());
                        break;
                    case RoadReportID.TCLast:
                        fieldTextValues.Add("dtDates", _MinTCLastDate.ToShortDateString() + " to " + _MaxTCLastDate.ToShortDateString());
                        break;
                    case RoadReportID.TCStnCntHist:
                        fieldTextValues.Add("dtDates", _MinTCStnCntHistDate.ToShortDateString() + " to " + _MaxTCStnCntHistDate.ToShortDateString());
                        break;
                    default:
                        break;
                }

                return fieldTextValues;
            }
        }

        /// <summary>
        /// Show/hide flags keyed by report field for the current Options.ReportID. Bool options are
        /// passed through as they are, so the memo fields appear only when the memo option is on.
        /// The form variant of the improved-without-treatment report turns on its six header
        /// fields.
        /// </summary>
        public override Dictionary<string, bool> ReportFieldVisibility
        {
            get
            {
                var fieldVisibility = new Dictionary<string, bool>();

                RoadReportID enumReportID;
                Enum.TryParse(Options.ReportID, true, out enumReportID);

                switch (enumReportID)
                {
                    case RoadReportID.AnnualProject:
                        fieldVisibility.Add("StructuralImprovementOnly", _AnnualProjectIncludeOnlySI);
                        break;
                    case RoadReportID.DRS:
                        fieldVisibility.Add("MemoField", _DRSIncludeMemo);
                        break;
                    case RoadReportID.DRS_Custom:
                        fieldVisibility.Add("MemoField", _DRSCustomIncludeMemo);
                        break;
                    case RoadReportID.RtgHistCompare:
                        fieldVisibility.Add("EqualRating", _RtgHistCompareExcludeEqual);
                        fieldVisibility.Add("OneRating", _RtgHistCompareExcludeOneRating);
                        break;
                    case RoadReportID.ImprovedNoTreatmentFromForm:
                        fieldVisibility.Add("lblOwnerType", true);
                        fieldVisibility.Add("lblJurisdiction", true);
                        fieldVisibility.Add("lblRatingIncrease", true);
                        fieldVisibility.Add("txtOwnerType", true);
                        fieldVisibility.Add("txtJurisdictionFilter", true);
                        fieldVisibility.Add("txtRatingIncrease", true);
                        break;
                    default:
                        break;
                }

                return fieldVisibility;
            }
        }

        /// <summary>
        /// Only the custom-field DRS report has a required option; every other report passes with
        /// an empty message. The check reads _DRSReportCustomField directly, which stays empty
        /// until a field is chosen in the grid or restored from saved parameters.
        /// </summary>
        public override bool RequiredReportOptionsSet(string reportID, bool isFiltered, out string message)
        {
            message = string.Empty;

            RoadReportID enumReportID;
            Enum.TryParse(reportID, true, out enumReportID);

            if (enumReportID == RoadReportID.DRS_Custom && _DRSReportCustomField.IsNullOrEmpty())
            {
                message = "A Custom Field must be selected for this report.";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Maps subreport names to the index of the data set table each one binds to, for the
        /// current report. Reports without a case get an empty map.
        /// </summary>
        public override Dictionary<string, byte> SubreportDataSourceIndexes
        {
            get
            {
                var subreportDataSourceIndex = new Dictionary<string, byte>();

                RoadReportID enumReportID;
                Enum.TryParse(Options.ReportID, true, out enumReportID);

                switch (enumReportID)
                {
                    // The Good Fair Poor subreport uses data from the first data table in the data set
                    // which is different than all other reports use
                    case RoadReportID.GoodFairPoorSummary:
                    case RoadReportID.GoodFairPoorSummary_SUM:
                    case RoadReportID.PaserRatingSummary:
                    case RoadReportID.PaserRatingSummary_SUM:
                    case RoadReportID.BRATETORSummary:
                    case RoadReportID.BRATETORSummary_SUM:
                        subreportDataSourceIndex.Add("Chart", 0);
                        break;
                    // Segment printouts bind four subreports to tables 1 through 4 of the data set
                    // supplied by SetPrintScreenData.
                    case RoadReportID.PrintSegment:
                        subreportDataSourceIndex.Add("SubRoadTrafficCount", 1);
                        subreportDataSourceIndex.Add("SubRoadSchedMaint", 2);
                        subreportDataSourceIndex.Add("SubRoadSurfaceHistory", 3);
                        subreportDataSourceIndex.Add("SubRoadOtherRatings", 4);
                        break;
                    default:
                        break;
                }

                return subreportDataSourceIndex;
            }
        }

        /// <summary>
        /// Accepts a data set prepared elsewhere, together with the three header texts that
        /// ReportFieldTextValues prints for the form variant.
        /// </summary>
        public void SetImprovedNoTreatmentData(DataSet dataSet, string owner, string jurisdiction,
            string ratingIncrease)
        {
            ReportDataSet = dataSet;
            _ImprovedNoTreatmentOwner = owner;
            _ImprovedNoTreatmentJurisdiction = jurisdiction;
            _ImprovedNoTreatmentRatingIncrease = ratingIncrease;
        }

        /// <summary>
        /// Replaces the data set directly; no procedure runs, and GenerateReportDataSet has no case
        /// that overwrites it for PrintSegment.
        /// </summary>
        public void SetPrintScreenData(DataSet segmentDataSet)
        {
            ReportDataSet = segmentDataSet;
        }

        /// <summary>
        /// Replaces the data set directly with rows prepared by the caller.
        /// </summary>
        public void SetProjectSearchFormReportData(DataSet dataSet)
        {
            ReportDataSet = dataSet;
        }

        /// <summary>
        /// Adds the option rows for one report to the grid, first restoring any saved choices. An
        /// ID that does not parse adds nothing. The reportInfo as UserReportInfo cast gives null
        /// for reports that are not user reports, so each helper skips saved parameters and keeps
        /// current or default values.
        /// </summary>
        public override void SetupReportOptions(ReportInfo reportInfo, PropertyGrid propertyGrid, PropertyEnumerator rootEnum)
        {
            RoadReportID enumReportID;

            if (!Enum.TryParse(reportInfo.ID, true, out enumReportID))
            {
                return;
            }

            switch (enumReportID)
            {
                case RoadReportID.AnnualProject:
                    SetupReportOptions_AnnualProject(propertyGrid, rootEnum, reportInfo as UserReportInfo);
                    SetupReportOptions_MileageType(propertyGrid, rootEnum, reportInfo as UserReportInfo);
                    break;
                case RoadReportID.CurSurfDet:
                    SetupReportOptions_CurSurfDet(propertyGrid, rootEnum, reportInfo as UserReportInfo);
                    SetupReportOptions_MileageType(propertyGrid, rootEnum, reportInfo as UserReportInfo);
                    break;
                case RoadReportID.CurSurfSum:
                case RoadReportID.CurSurfSum_SUM:
                    SetupReportOptions_CurSurfSum(propertyGrid, rootEnum, reportInfo as UserReportInfo);
                    SetupReportOptions_MileageType(propertyGrid, rootEnum, reportInfo as UserReportInfo);
                    break;
                case RoadReportID.DRS:
                    SetupReportOptions_DRS(propertyGrid, rootEnum, reportInfo as UserReportInfo);
                    break;
                case RoadReportID.DRS_Custom:
                    SetupReportOptions_DRSCustom(propertyGrid, rootEnum, reportInfo as UserReportInfo);
                    break;
                case RoadReportID.GoodFairPoorSummary:
                case RoadReportID.GoodFairPoorSummary_SUM:
                case RoadReportID.BRATETORSummary:
                case RoadReportID.BRATETORSummary_SUM:
                    SetupReportOptions_MileageType(propertyGrid, rootEnum, reportInfo as UserReportInfo);
                    SetupReportOptions_RoadClass(propertyGrid, rootEnum, reportInfo as UserReportInfo);
                    SetupReportOptions_RoadType(propertyGrid, rootEnum, reportInfo as UserReportInfo);
                    SetupReportOptions_RoadOwnership(propertyGrid, rootEnum, reportInfo as UserReportInfo);
                    break;
                case RoadReportID.PaserRatingSummary:
                case RoadReportID.PaserRatingSummary_SUM:
                    SetupReportOptions_MileageType(propertyGrid, rootEnum, reportInfo as UserReportInfo);
                    SetupReportOptions_RoadClass(propertyGrid, rootEnum, reportInfo as UserReportInfo);
                    SetupReportOptions_RoadOwnership(propertyGrid, rootEnum, reportInfo as UserReportInfo);
                    break;
                case RoadReportID.LatestIBRSum:
                case RoadReportID.LatestIBRSum_SUM:
                case RoadReportID.LatestIBRSum_AMP:
                    // The _AMP variant is set to City/Twp before setup, but a valid saved
                    // LatestIBRSumGroupBy still replaces it, because the helper reads saved values
                    // afterwards. The field is shared, so a later plain LatestIBRSum setup also
                    // starts from City/Twp.
                    if (enumReportID == RoadReportID.LatestIBRSum_AMP)
                    {
                        _LatestIBRSumGroupBy = "City/Twp";
                    }
                    SetupReportOptions_LatestIBRSum(propertyGrid, rootEnum, reportInfo as UserReportInfo);
                    SetupReportOptions_MileageType(propertyGrid, rootEnum, reportInfo as UserReportInfo);
                    break;
                case RoadReportID.LatestSurfSum:
                case RoadReportID.LatestSurfSum_SUM:
                case RoadReportID.LatestSurfSum_AMP:
                    // Works the same way as the IBR case above, on the separate latest surface
                    // grouping field.
                    if (enumReportID == RoadReportID.LatestSurfSum_AMP)
                    {
                        _LatestSurfSumGroupBy = "City/Twp";
                    }
                    SetupReportOptions_LatestSurfSum(propertyGrid, rootEnum, reportInfo as UserReportInfo);
                    SetupReportOptions_MileageType(propertyGrid, rootEnum, reportInfo as UserReportInfo);
                    break;
                case RoadReportID.RtgHist:
                    SetupReportOptions_RtgHist(propertyGrid, rootEnum, reportInfo as UserReportInfo);
                    break;
                case RoadReportID.RtgHistCompare:
                    SetupReportOptions_RtgHistCompare(propertyGrid, rootEnum, reportInfo as UserReportInfo); 
                    break;
                case RoadReportID.RtgLast:
                    SetupReportOptions_RtgLast(propertyGrid, rootEnum, reportInfo as UserReportInfo);
                    SetupReportOptions_MileageType(propertyGrid, rootEnum, reportInfo as UserReportInfo);
                    break;
                case RoadReportID.RtgSum:
                case RoadReportID.RtgSum_SUM:
                    SetupReportOptions_RtgSum(propertyGrid, rootEnum, reportInfo as UserReportInfo);
                    SetupReportOptions_MileageType(propertyGrid, rootEnum, reportInfo as UserReportInfo);
                    break;
                case RoadReportID.RtgSumRange:
                case RoadReportID.RtgSumRange_AMP:
                case RoadReportID.RtgSumRange_SUM:
                    SetupReportOptions_RtgSumRange(propertyGrid, rootEnum, reportInfo as UserReportInfo);
                    SetupReportOptions_MileageType(propertyGrid, rootEnum, reportInfo as UserReportInfo);
                    break;
                case RoadReportID.SchedMnt_TreatmentType:
                    SetupReportOptions_SchedMntYears(propertyGrid, rootEnum, reportInfo as UserReportInfo);
                    break;
                case RoadReportID.TCHist:
                    SetupReportOptions_TCHist(propertyGrid, rootEnum, reportInfo as UserReportInfo);
                    break;
                case RoadReportID.TCHourlyCount:
                    SetupReportOptions_TCHourlyCount(propertyGrid, rootEnum, reportInfo as UserReportInfo);
                    break;
                case RoadReportID.TCStnCntHist:
                    SetupReportOptions_TCStnCntHist(propertyGrid, rootEnum, reportInfo as UserReportInfo);
                    break;
                case RoadReportID.TCLast:
                    SetupReportOptions_TCLast(propertyGrid, rootEnum, reportInfo as UserReportInfo);
                    break;
                case RoadReportID.UserDefined:
                    SetupReportOptions_UserDefined(propertyGrid, rootEnum, reportInfo as UserReportInfo);
                    break;
                // For these reports the mileage type is the only option.
                case RoadReportID.Act51County:
                case RoadReportID.Act51County_SUM:
                case RoadReportID.Act51Twp:
                case RoadReportID.Act51Twp_AMP:
                case RoadReportID.Act51Twp_SUM:
                case RoadReportID.Boundary:
                case RoadReportID.CurbGtr:
                case RoadReportID.MilesRatedCounty:
                case RoadReportID.MilesRatedCounty_SUM:
                case RoadReportID.MilesRatedTwp:
                case RoadReportID.MilesRatedTwp_SUM:
                case RoadReportID.NFCTwp:
                case RoadReportID.NFCTwp_SUM:
                case RoadReportID.SurfCounty:
                case RoadReportID.SurfCounty_SUM:
                case RoadReportID.SurfTwp:
                case RoadReportID.SurfTwp_AMP:
                case RoadReportID.SurfTwp_SUM:
                    SetupReportOptions_MileageType(propertyGrid, rootEnum, reportInfo as UserReportInfo);
                    break;
                default:
                    break;
            }
        }

        private void SetupReportOptions_ExtendSegments(PropertyGrid propertyGrid, PropertyEnumerator rootEnum,
            UserReportInfo reportInfo)
        {
            if (reportInfo != null)
            {
                var extendValue = reportInfo.GetParameterValue("ExtendSegments");
                bool extendSegments;
                if (!extendValue.IsNullOrEmpty() && bool.TryParse(extendValue, out extendSegments))
                {
                    _ExtendSegments = extendSegments;
                }
            }
            var enumerator = propertyGrid.AppendProperty(rootEnum, 0, "Extend Segments", this, "ExtendSegments", string.Empty);

            enumerator.Property.Value.ResetDisplayedValues(new[] { "Yes", "No" });
        }

        public bool ExtendSegments
        {
            get { return _ExtendSegments; }
            set
            {
                if (_ExtendSegments != value)
                {
                    _ExtendSegments = value;
                    OnPropertyChanged("ExtendSegments");
                }
            }
        }

        /// <summary>
        /// Restores a saved MileType only if it is one of the listed types, defaults to Centerline,
        /// and adds a list row bound to MileType. _MileType is one field for all reports, so a
        /// value chosen for one report carries over to the next report that shows this option.
        /// </summary>
        private void SetupReportOptions_MileageType(PropertyGrid propertyGrid, PropertyEnumerator rootEnum,
            UserReportInfo reportInfo)
        {
            if (reportInfo != null)
            {
                var mileType = reportInfo.GetParameterValue("MileType");
                if (!mileType.IsNullOrEmpty() && MileageTypes.Contains(mileType))
                {
                    _MileType = mileType;
                }
            }
            if (_MileType.IsNullOrEmpty())
            {
                _MileType = MileageTypes.First();
            }
            // The grid receives the property name as a string, so renaming MileType requires
            // changing this argument too. The attribute supplies the displayed choices.
            var enumerator = propertyGrid.AppendProperty(rootEnum, 0, "Mileage Type", this, "MileType", string.Empty, 
                new PropertyValueDisplayedAsAttribute(MileageTypes));

            enumerator.Property.Feel = propertyGrid.GetRegisteredFeel("list");
        }

        /// <summary>
        /// Bound by name from the grid. A change notice is raised only when the text actually
        /// changes.
        /// </summary>
        public string MileType
        {
            get { return _MileType; }
            set
            {
                if (_MileType != value)
                {
                    _MileType = value;
                    OnPropertyChanged("MileType");
                }
            }
        }

        /// <summary>
        /// Looks up the treatment year bounds first, which on the first call also resets the
        /// from/to years to the full range. Saved years and the SI flag then replace them. A saved
        /// year that fails to parse leaves 0, because short.TryParse always writes its out
        /// argument.
        /// </summary>
        private void SetupReportOptions_AnnualProject(PropertyGrid propertyGrid, PropertyEnumerator rootEnum,
            UserReportInfo reportInfo)
        {
            PopulateMinMaxTreatmentYear();

            if (reportInfo != null)
            {
                var propValue = reportInfo.GetParameterValue("AnnualProjectYearFrom");
                if (!propValue.IsNullOrEmpty())
                {
                    short.TryParse(propValue, out _AnnualProjectYearFrom);
                }

                propValue = reportInfo.GetParameterValue("AnnualProjectYearTo");
                if (!propValue.IsNullOrEmpty())
                {
                    short.TryParse(propValue, out _AnnualProjectYearTo);
                }

                propValue = reportInfo.GetParameterValue("AnnualProjectIncludeOnlySI");
                bool includeOnlySI = false;
                if (!propValue.IsNullOrEmpty() && bool.TryParse(propValue, out includeOnlySI))
                {
                    _AnnualProjectIncludeOnlySI = includeOnlySI;
                }
            }
            var enumerator = propertyGrid.AppendProperty(rootEnum, 0, "Treatment Year From", this, "AnnualProjectYearFrom", string.Empty);
            enumerator.Property.Feel = propertyGrid.GetRegisteredFeel("editupdown");
            // Both year rows use the queried treatment year bounds as validator limits, captured
            // as values when the rows are built.
            enumerator.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx(_MinTreatmentYear,
                _MaxTreatmentYear);
            
            enumerator = propertyGrid.AppendProperty(rootEnum, 0, "Treatment Year To", this, "AnnualProjectYearTo", string.Empty);
            enumerator.Property.Feel = propertyGrid.GetRegisteredFeel("editupdown");
            enumerator.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx(_MinTreatmentYear,
                _MaxTreatmentYear);

            enumerator = propertyGrid.AppendProperty(rootEnum, 0, "Include Only Structural Improvements", this, "AnnualProjectIncludeOnlySI", string.Empty);
            enumerator.Property.Value.ResetDisplayedValues(new[] { "Yes", "No" });
        }

        public short AnnualProjectYearFrom
        {
            get { return _AnnualProjectYearFrom; }
            set
            {
                if (_AnnualProjectYearFrom != value)
                {
                    _AnnualProjectYearFrom = value;
                    OnPropertyChanged("AnnualProjectYearFrom");
                }
            }
        }

        public short AnnualProjectYearTo
        {
            get { return _AnnualProjectYearTo; }
            set
            {
                if (_AnnualProjectYearTo != value)
                {
                    _AnnualProjectYearTo = value;
                    OnPropertyChanged("AnnualProjectYearTo");
                }
            }
        }

        public bool AnnualProjectIncludeOnlySI
        {
            get { return _AnnualProjectIncludeOnlySI; }
            set
            {
                if (_AnnualProjectIncludeOnlySI != value)
                {
                    _AnnualProjectIncludeOnlySI = value;
                    OnPropertyChanged("AnnualProjectIncludeOnlySI");
                }
            }
        }

        /// <summary>
        /// Reads the earliest and latest years of history rows with Treatment&gt;0. The minimum
        /// moves only later and the maximum only earlier. Only the first call per cache cycle
        /// copies the bounds into the Annual Project from/to years, so a later call leaves chosen
        /// years untouched.
        /// </summary>
        private void PopulateMinMaxTreatmentYear()
        {
            if (! _LookupCache.Contains(LookupCacheItem.MinMaxTreatementYear))
            {
                using (var dataTable = Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT MIN(YEAR(RSMDate)), MAX(YEAR(RSMDate)) FROM dbo.ROAD_History WHERE Treatment>0", null))
                {
                    if (dataTable.Rows.Count > 0)
                    {
                        var row = dataTable.Rows[0];
                        short yearValue = 0;

                        var yearString = row[0].ToSafeString();
                        // A NULL or unparsable year leaves yearValue at 0, because TryParse writes
                        // 0 on failure.
                        short.TryParse(yearString, out yearValue);

                        if (yearValue > _MinTreatmentYear)
                        {
                            _MinTreatmentYear = yearValue;
                        }
                        
                        yearString = row[1].ToSafeString();
                        short.TryParse(yearString, out yearValue);

                        if (yearValue < _MaxTreatmentYear)
                        {
                            _MaxTreatmentYear = yearValue;
                        }
                    }
                }

                _LookupCache.Add(LookupCacheItem.MinMaxTreatementYear);

                _AnnualProjectYearFrom = _MinTreatmentYear;
                _AnnualProjectYearTo = _MaxTreatmentYear;
            }
        }

        /// <summary>
        /// Offers only ReportGroupingWithRoadName, which is Legal System alone, and accepts a saved
        /// grouping only if it is in that list. Otherwise, the value left in the field by earlier
        /// use is kept.
        /// </summary>
        private void SetupReportOptions_CurSurfDet(PropertyGrid propertyGrid, PropertyEnumerator rootEnum,
            UserReportInfo reportInfo)
        {
            if (reportInfo != null)
            {
                var groupBy = reportInfo.GetParameterValue("CurSurfDetGroupBy");
                if (!groupBy.IsNullOrEmpty() && ReportGroupingWithRoadName.Contains(groupBy))
                {
                    _CurSurfDetGroupBy = groupBy;
                }
            }
            if (_CurSurfDetGroupBy.IsNullOrEmpty())
            {
                _CurSurfDetGroupBy = _ReportGrouping.First().Key;
            }
            var enumerator = propertyGrid.AppendProperty(rootEnum, 0, "Group By", this, "CurSurfDetGroupBy", string.Empty, 
                new PropertyValueDisplayedAsAttribute(ReportGroupingWithRoadName));
            enumerator.Property.Feel = propertyGrid.GetRegisteredFeel("list");
        }

        public string CurSurfDetGroupBy
        {
            get { return _CurSurfDetGroupBy; }
            set
            {
                if (_CurSurfDetGroupBy != value)
                {
                    _CurSurfDetGroupBy = value;
                    OnPropertyChanged("CurSurfDetGroupBy");
                }
            }
        }

        /// <summary>
        /// Offers and accepts all three groupings. Each one produces a procedure name that the
        /// current surface summary build accepts.
        /// </summary>
        private void SetupReportOptions_CurSurfSum(PropertyGrid propertyGrid, PropertyEnumerator rootEnum,
            UserReportInfo reportInfo)
        {
            if (reportInfo != null)
            {
                var groupBy = reportInfo.GetParameterValue("CurSurfSumGroupBy");
                if (!groupBy.IsNullOrEmpty() && ReportGroupingWithCounty.Contains(groupBy))
                {
                    _CurSurfSumGroupBy = groupBy;
                }
            }
            if (_CurSurfSumGroupBy.IsNullOrEmpty())
            {
                _CurSurfSumGroupBy = _ReportGrouping.First().Key;
            }
            var enumerator = propertyGrid.AppendProperty(rootEnum, 0, "Group By", this, "CurSurfSumGroupBy", string.Empty, 
                new PropertyValueDisplayedAsAttribute(ReportGroupingWithCounty));
            enumerator.Property.Feel = propertyGrid.GetRegisteredFeel("list");
        }

        public string CurSurfSumGroupBy
        {
            get { return _CurSurfSumGroupBy; }
            set
            {
                if (_CurSurfSumGroupBy != value)
                {
                    _CurSurfSumGroupBy = value;
                    OnPropertyChanged("CurSurfSumGroupBy");
                }
            }
        }

        /// <summary>
        /// Restores a saved data type only if it is a key of _DRSReportDataTypes, and the memo flag
        /// only if it parses as a bool. The memo row shows Yes and No for its bool value.
        /// </summary>
        private void SetupReportOptions_DRS(PropertyGrid propertyGrid, PropertyEnumerator rootEnum,
            UserReportInfo reportInfo)
        {
            if (reportInfo != null)
            {
                var reportDataType = reportInfo.GetParameterValue("DRSReportDataType");
                if (!reportDataType.IsNullOrEmpty() && _DRSReportDataTypes.Keys.Contains(reportDataType))
                {
                    _DRSReportDataType = reportDataType;
                }

                var includeMemo = reportInfo.GetParameterValue("DRSIncludeMemo");
                if (!includeMemo.IsNullOrEmpty())
                {
                    bool includeMemoValue = false;
                    if (bool.TryParse(includeMemo, out includeMemoValue))
                    {
                        _DRSIncludeMemo = includeMemoValue;
                    }
                }
            }
            var defaultReportInfo = ReportInfoList.First(i => i.ID == "DRS");
            var enumerator = propertyGrid.AppendProperty(rootEnum, 0, "Included Report Data", this, "DRSReportDataType", string.Empty, 
                new PropertyValueDisplayedAsAttribute(_DRSReportDataTypes.Keys));
            enumerator.Property.Feel = propertyGrid.GetRegisteredFeel("list");

            enumerator = propertyGrid.AppendProperty(rootEnum, 0, "Include Memo", this, "DRSIncludeMemo", string.Empty);
            enumerator.Property.Value.ResetDisplayedValues(new[] { "Yes", "No"});
        }

        public bool DRSIncludeMemo
        {
            get { return _DRSIncludeMemo; }
            set
            {
                if (_DRSIncludeMemo != value)
                {
                    _DRSIncludeMemo = value;
                    OnPropertyChanged("DRSIncludeMemo");
                }
            }
        }

        /// <summary>
        /// The getter stores the first data type in the field when the selection is empty. Reading
        /// the property therefore fills the field, and every reader, including the DRS build, sees
        /// a valid key.
        /// </summary>
        public string DRSReportDataType
        {
            get
            {
                if (_DRSReportDataType.IsNullOrEmpty())
                {
                    _DRSReportDataType = _DRSReportDataTypes.Keys.First();
                }
                return _DRSReportDataType;
            }
            set
            {
                if (_DRSReportDataType != value)
                {
                    _DRSReportDataType = value;
                    OnPropertyChanged("DRSReportDataType");
                }
            }
        }

        /// <summary>
        /// Built on first read and then reused. Keys are the labels offered in the grid; values are
        /// the suffixes joined to "DRS_" for the layout override.
        /// </summary>
        private Dictionary<string, string> _DRSReportDataTypes
        {
            get
            {
                if (_DRSReportDataTypesData == null)
                {
                    _DRSReportDataTypesData = new Dictionary<string, string>()
                                {
                                    {"Shoulder", "Shoulder"},
                                    {"Curb & Gutter", "Curb"},
                                    {"Right of Way", "RightOfWay"},
                                    {"MIRE", "MIRE"}
                                };
                }
                return _DRSReportDataTypesData;
            }
        }

        /// <summary>
        /// Loads the active custom fields of ROAD_SegmentCustomFields as display name to column
        /// name, sorted by display name. The list is marked cached only when it is not empty, so an
        /// empty result is queried again next time. Two active fields with the same display name
        /// make Add throw ArgumentException.
        /// </summary>
        private void SetupReportOptions_DRSCustom(PropertyGrid propertyGrid, PropertyEnumerator rootEnum,
            UserReportInfo reportInfo)
        {
            if (! _LookupCache.Contains(LookupCacheItem.CustomFieldList))
            {
                // A new dictionary is created before the query, so a re-query after
                // ClearLookupCache drops fields that are no longer active.
                _DRSCustomFieldNames = new Dictionary<string, string>();
                using (var dataTable = Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT Name, DisplayName FROM [CustomFields].[CustomColumn] WHERE [Table]='ROAD_SegmentCustomFields' AND IsActive=1 ORDER BY DisplayName", null))
                {
                    if (dataTable.Rows.Count > 0)
                    {
                        foreach (DataRow dataRow in dataTable.Rows)
                        {
                            _DRSCustomFieldNames.Add(dataRow["DisplayName"].ToString(), dataRow["Name"].ToString());
                        }

                        _LookupCache.Add(LookupCacheItem.CustomFieldList);
                    }
                }
            }

            if (reportInfo != null)
            {
                var customFieldName = reportInfo.GetParameterValue("DRSReportCustomField");
                // A saved field that is no longer active, or has been renamed, is ignored and the
                // previous choice is kept. If that choice is empty, RequiredReportOptionsSet stops
                // the report.
                if (!customFieldName.IsNullOrEmpty() && _DRSCustomFieldNames.Keys.Contains(customFieldName))
                {
                    _DRSReportCustomField = customFieldName;
                }

                var includeMemo = reportInfo.GetParameterValue("DRSCustomIncludeMemo");
                if (!includeMemo.IsNullOrEmpty())
                {
                    bool includeMemoValue = false;
                    if (bool.TryParse(includeMemo, out includeMemoValue))
                    {
                        _DRSCustomIncludeMemo = includeMemoValue;
                    }
                }
            }
            var defaultReportInfo = ReportInfoList.First(i => i.ID == "DRS");
            var enumerator = propertyGrid.AppendProperty(rootEnum, 0, "Included Custom Field", this, "DRSReportCustomField", string.Empty,
                new PropertyValueDisplayedAsAttribute(_DRSCustomFieldNames.Keys));
            enumerator.Property.Feel = propertyGrid.GetRegisteredFeel("list");

            enumerator = propertyGrid.AppendProperty(rootEnum, 0, "Include Memo", this, "DRSCustomIncludeMemo", string.Empty);
            enumerator.Property.Value.ResetDisplayedValues(new[] { "Yes", "No" });
        }

        public bool DRSCustomIncludeMemo
        {
            get { return _DRSCustomIncludeMemo; }
            set
            {
                if (_DRSCustomIncludeMemo != value)
                {
                    _DRSCustomIncludeMemo = value;
                    OnPropertyChanged("DRSCustomIncludeMemo");
                }
            }
        }

        public string DRSReportCustomField
        {
            get { return _DRSReportCustomField; }
            set
            {
                if (_DRSReportCustomField != value)
                {
                    _DRSReportCustomField = value;
                    OnPropertyChanged("DRSReportCustomField");
                }
            }
        }

        /// <summary>
        /// Accepts and offers only Legal System and City/Twp, so the County code that the build
        /// rejects cannot be chosen here.
        /// </summary>
        private void SetupReportOptions_LatestIBRSum(PropertyGrid propertyGrid, PropertyEnumerator rootEnum,
            UserReportInfo reportInfo)
        {
            if (reportInfo != null)
            {
                var groupBy = reportInfo.GetParameterValue("LatestIBRSumGroupBy");
                if (!groupBy.IsNullOrEmpty() && ReportGroupingWithCityTwp.Contains(groupBy))
                {
                    _LatestIBRSumGroupBy = groupBy;
                }
            }
            if (_LatestIBRSumGroupBy.IsNullOrEmpty())
            {
                _LatestIBRSumGroupBy = _ReportGrouping.First().Key;
            }
            var enumerator = propertyGrid.AppendProperty(rootEnum, 0, "Group By", this, "LatestIBRSumGroupBy", string.Empty, 
                new PropertyValueDisplayedAsAttribute(ReportGroupingWithCityTwp));
            enumerator.Property.Feel = propertyGrid.GetRegisteredFeel("list");
        }

        public string LatestIBRSumGroupBy
        {
            get { return _LatestIBRSumGroupBy; }
            set
            {
                if (_LatestIBRSumGroupBy != value)
                {
                    _LatestIBRSumGroupBy = value;
                    OnPropertyChanged("LatestIBRSumGroupBy");
                }
            }
        }

        /// <summary>
        /// Offers the same two groupings as the latest IBR summary, matching the codes its build
        /// accepts.
        /// </summary>
        private void SetupReportOptions_LatestSurfSum(PropertyGrid propertyGrid, PropertyEnumerator rootEnum,
            UserReportInfo reportInfo)
        {
            if (reportInfo != null)
            {
                var groupBy = reportInfo.GetParameterValue("LatestSurfSumGroupBy");
                if (!groupBy.IsNullOrEmpty() && ReportGroupingWithCityTwp.Contains(groupBy))
                {
                    _LatestSurfSumGroupBy = groupBy;
                }
            }
            if (_LatestSurfSumGroupBy.IsNullOrEmpty())
            {
                _LatestSurfSumGroupBy = _ReportGrouping.First().Key;
            }
            var enumerator = propertyGrid.AppendProperty(rootEnum, 0, "Group By", this, "LatestSurfSumGroupBy", string.Empty, 
                new PropertyValueDisplayedAsAttribute(ReportGroupingWithCityTwp));
            enumerator.Property.Feel = propertyGrid.GetRegisteredFeel("list");
        }

        public string LatestSurfSumGroupBy
        {
            get { return _LatestSurfSumGroupBy; }
            set
            {
                if (_LatestSurfSumGroupBy != value)
                {
                    _LatestSurfSumGroupBy = value;
                    OnPropertyChanged("LatestSurfSumGroupBy");
                }
            }
        }

        /// <summary>
        /// Unlike the group-by setups, a saved road class is taken without checking it against
        /// RoadClasses. Text that matches none of the class constants adds no class flag in the
        /// summary builds.
        /// </summary>
        private void SetupReportOptions_RoadClass(PropertyGrid propertyGrid, PropertyEnumerator rootEnum,
            UserReportInfo reportInfo)
        {
            if (reportInfo != null)
            {
                var roadClass = reportInfo.GetParameterValue("RoadClass");
                if (!roadClass.IsNullOrEmpty())
                {
                    _RoadClass = roadClass;
                }
            }
            if (_RoadClass.IsNullOrEmpty())
            {
                _RoadClass = RoadClasses.First();
            }
            var enumerator = propertyGrid.AppendProperty(rootEnum, 0, "Road Class", this, "RoadClass", string.Empty, 
                new PropertyValueDisplayedAsAttribute(RoadClasses));
            enumerator.Property.Feel = propertyGrid.GetRegisteredFeel("list");
        }

        public string RoadClass
        {
            get { return _RoadClass; }
            set
            {
                if (_RoadClass != value)
                {
                    _RoadClass = value;
                    OnPropertyChanged("RoadClass");
                }
            }
        }

        private List<string> RoadClasses { get; }

        /// <summary>
        /// Follows the same restore-then-default steps as the road class. The summary builds later
        /// compare the choice with CITYROADS, COUNTYROADS and STATEROADS.
        /// </summary>
        private void SetupReportOptions_RoadOwnership(PropertyGrid propertyGrid, PropertyEnumerator rootEnum,
            UserReportInfo reportInfo)
        {
            if (reportInfo != null)
            {
                var roadOwnership = reportInfo.GetParameterValue("RoadOwnership");
                if (!roadOwnership.IsNullOrEmpty())
                {
                    _RoadOwnership = roadOwnership;
                }
            }
            if (_RoadOwnership.IsNullOrEmpty())
            {
                _RoadOwnership = RoadOwnerships.First();
            }
            var enumerator = propertyGrid.AppendProperty(rootEnum, 0, "Road Ownership", this, "RoadOwnership", string.Empty, 
                new PropertyValueDisplayedAsAttribute(RoadOwnerships));
            enumerator.Property.Feel = propertyGrid.GetRegisteredFeel("list");
        }

        public string RoadOwnership
        {
            get { return _RoadOwnership; }
            set
            {
                if (_RoadOwnership != value)
                {
                    _RoadOwnership = value;
                    OnPropertyChanged("RoadOwnership");
                }
            }
        }

        private List<string> RoadOwnerships { get; }

        /// <summary>
        /// Follows the same restore-then-default steps. The builds compare the choice with
        /// PAVEDROADS and UNPAVEDROADS.
        /// </summary>
        private void SetupReportOptions_RoadType(PropertyGrid propertyGrid, PropertyEnumerator rootEnum,
            UserReportInfo reportInfo)
        {
            if (reportInfo != null)
            {
                var roadType = reportInfo.GetParameterValue("RoadType");
                if (!roadType.IsNullOrEmpty())
                {
                    _RoadType = roadType;
                }
            }
            if (_RoadType.IsNullOrEmpty())
            {
                _RoadType = RoadTypes.First();
            }
            var enumerator = propertyGrid.AppendProperty(rootEnum, 0, "Road Type", this, "RoadType", string.Empty, 
                new PropertyValueDisplayedAsAttribute(RoadTypes));
            enumerator.Property.Feel = propertyGrid.GetRegisteredFeel("list");
        }

        public string RoadType
        {
            get { return _RoadType; }
            set
            {
                if (_RoadType != value)
                {
                    _RoadType = value;
                    OnPropertyChanged("RoadType");
                }
            }
        }

        private List<string> RoadTypes { get; }

        /// <summary>
        /// Seeds the report dates from the rating history bounds on every setup, then lets saved
        /// dates replace them. The From row is limited to the queried bounds. The To row accepts
        /// dates up to tomorrow: with today T, any date through T+1.
        /// </summary>
        private void SetupReportOptions_RtgHist(PropertyGrid propertyGrid, PropertyEnumerator rootEnum,
            UserReportInfo reportInfo)
        {
            GetMinMaxRatingHistDates();
            _MinRtgHistDate = _MinRatingDate;
            _MaxRtgHistDate = _MaxRatingDate;

            var maxDate = DateTime.Now.Date.AddDays(1);

            if (reportInfo != null)
            {
                var date = reportInfo.GetParameterValue("MinRtgHistDate");
                if (!date.IsNullOrEmpty())
                {
                    DateTime.TryParse(date, out _MinRtgHistDate);
                }
                date = reportInfo.GetParameterValue("MaxRtgHistDate");
                if (!date.IsNullOrEmpty())
                {
                    DateTime.TryParse(date, out _MaxRtgHistDate);
                }
            }
            // The row binds to the string wrapper, which parses typed text and ignores text that
            // is not a date.
            var enumerator = propertyGrid.AppendProperty(rootEnum, 0, "Include Rating History From", this, "MinRtgHistDateString", string.Empty);
            enumerator.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx(_MinRatingDate, _MaxRatingDate);

            enumerator = propertyGrid.AppendProperty(rootEnum, 0, "Include Rating History To", this, "MaxRtgHistDateString", string.Empty);
            enumerator.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx(_MinRatingDate, maxDate);
        }

        /// <summary>
        /// Set from the grid through MaxRtgHistDateString. The label text and the saved parameters
        /// read the backing field.
        /// </summary>
        public DateTime MaxRtgHistDate
        {
            get { return _MaxRtgHistDate; }
            set
            {
                if (_MaxRtgHistDate != value)
                {
                    _MaxRtgHistDate = value;
                    OnPropertyChanged("MaxRtgHistDate");
                }
            }
        }
        
        /// <summary>
        /// Shown in the current culture's short date form. Text that does not parse leaves the date
        /// unchanged and raises no notice.
        /// </summary>
        public string MaxRtgHistDateString
        {
            get { return MaxRtgHistDate.ToShortDateString(); }
            set
            {
                DateTime dateValue;
                
                if (! DateTime.TryParse(value, out dateValue))
                {
                    return;
                }

                MaxRtgHistDate = dateValue;
            }
        }

        public DateTime MinRtgHistDate
        {
            get { return _MinRtgHistDate; }
            set
            {
                if (_MinRtgHistDate != value)
                {
                    _MinRtgHistDate = value;
                    OnPropertyChanged("MinRtgHistDate");
                }
            }
        }

        public string MinRtgHistDateString
        {
            get { return MinRtgHistDate.ToShortDateString(); }
            set
            {
                DateTime dateValue;
                
                if (! DateTime.TryParse(value, out dateValue))
                {
                    return;
                }

                MinRtgHistDate = dateValue;
            }
        }

        /// <summary>
        /// Computes the default ranges once per cache cycle, then restores saved flags and dates.
        /// The two range rows bind to the read-only DateRangeA and DateRangeB strings. Dates change
        /// only through the hyperlink row, whose tag sends the click to the dialog.
        /// </summary>
        private void SetupReportOptions_RtgHistCompare(PropertyGrid propertyGrid, PropertyEnumerator rootEnum,
            UserReportInfo reportInfo)
        {
            if (!_LookupCache.Contains(LookupCacheItem.RtgHistCompareDates))
            {
                PopulateHistoryDates();
            }

            if (reportInfo != null)
            {
                var propValue = reportInfo.GetParameterValue("RtgHistCompareExcludeEqual");
                if (!propValue.IsNullOrEmpty())
                {
                    bool excludeEqual = false;
                    if (bool.TryParse(propValue, out excludeEqual))
                    {
                        _RtgHistCompareExcludeEqual = excludeEqual;
                    }
                }

                propValue = reportInfo.GetParameterValue("RtgHistCompareExcludeOneRating");
                if (!propValue.IsNullOrEmpty())
                {
                    bool excludeOneRating = false;
                    if (bool.TryParse(propValue, out excludeOneRating))
                    {
                        _RtgHistCompareExcludeOneRating = excludeOneRating;
                    }
                }

                propValue = reportInfo.GetParameterValue("RtgHistCompareDateFromA");
                if (!propValue.IsNullOrEmpty())
                {
                    DateTime.TryParse(propValue, out _RtgHistCompareDateFromA);
                }

                propValue = reportInfo.GetParameterValue("RtgHistCompareDateToA");
                if (!propValue.IsNullOrEmpty())
                {
                    DateTime.TryParse(propValue, out _RtgHistCompareDateToA);
                }
                
                propValue = reportInfo.GetParameterValue("RtgHistCompareDateFromB");
                if (!propValue.IsNullOrEmpty())
                {
                    DateTime.TryParse(propValue, out _RtgHistCompareDateFromB);
                }

                propValue = reportInfo.GetParameterValue("RtgHistCompareDateToB");
                if (!propValue.IsNullOrEmpty())
                {
                    DateTime.TryParse(propValue, out _RtgHistCompareDateToB);
                }
            }
            var enumerator = propertyGrid.AppendProperty(rootEnum, 0, "Exclude Roads when Ratings are Equal", this, "RtgHistCompareExcludeEqual", string.Empty);
            enumerator.Property.Value.ResetDisplayedValues(new[] { "Yes", "No" });

            enumerator = propertyGrid.AppendProperty(rootEnum, 0, "Exclude Roads with Only 1 Rating", this, "RtgHistCompareExcludeOneRating", string.Empty);
            enumerator.Property.Value.ResetDisplayedValues(new[] { "Yes", "No" });

            propertyGrid.AppendProperty(rootEnum, 0, "Date Range A", this, "DateRangeA", string.Empty);
            propertyGrid.AppendProperty(rootEnum, 0, "Date Range B", this, "DateRangeB", string.Empty);
            enumerator = propertyGrid.AppendHyperLinkProperty(rootEnum, 0, "Change Date Ranges...", "");
            enumerator.Property.Tag = RTG_HIST_COMPARE_DATES;
        }

        /// <summary>
        /// Takes the earliest and latest RSMDate among rated rows and adjusts _MinRatingDate and
        /// _MaxRatingDate with the same later-only and earlier-only rule. It then derives default
        /// ranges from the maximum: with latest date D, range A runs from D-380 to D-350 days and
        /// range B from D-31 to D. Both callers check the cache before calling it.
        /// </summary>
        private void PopulateHistoryDates()
        {
            using (var dataTable = Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT MIN(RSMDate), MAX(RSMDate) FROM dbo.ROAD_History WHERE Rating>0", null))
            {
                if (dataTable.Rows.Count > 0)
                {
                    var row = dataTable.Rows[0];

                    DateTime dateValue;

                    var minDateString = row[0].ToSafeString();
                    if (minDateString.IsNullOrEmpty())
                    {
                        minDateString = "1900-01-01";
                    }
                    DateTime.TryParse(minDateString, out dateValue);

                    if (dateValue.Date > _MinRatingDate)
                    {
                        _MinRatingDate = dateValue.Date;
                    }
                    
                    var maxDateString = row[1].ToSafeString();
                    if (maxDateString.IsNullOrEmpty())
                    {
                        maxDateString = "1901-01-01";
                    }
                    DateTime.TryParse(maxDateString, out dateValue);

                    if (dateValue.Date < _MaxRatingDate)
                    {
                        _MaxRatingDate = dateValue.Date;
                    }
                }
            }

            _LookupCache.Add(LookupCacheItem.RtgHistCompareDates);

            // These four assignments run on every call, so each call replaces any ranges chosen
            // since the last one.
            _RtgHistCompareDateFromA = _MaxRatingDate.AddDays(-380);
            _RtgHistCompareDateToA = _MaxRatingDate.AddDays(-350);
            _RtgHistCompareDateFromB = _MaxRatingDate.AddDays(-31);
            _RtgHistCompareDateToB = _MaxRatingDate;
        }

        public bool RtgHistCompareExcludeEqual
        {
            get { return _RtgHistCompareExcludeEqual; }
            set
            {
                if (_RtgHistCompareExcludeEqual != value)
                {
                    _RtgHistCompareExcludeEqual = value;
                    OnPropertyChanged("RtgHistCompareExcludeEqual");
                }
            }
        }

        public bool RtgHistCompareExcludeOneRating
        {
            get { return _RtgHistCompareExcludeOneRating; }
            set
            {
                if (_RtgHistCompareExcludeOneRating != value)
                {
                    _RtgHistCompareExcludeOneRating = value;
                    OnPropertyChanged("RtgHistCompareExcludeOneRating");
                }
            }
        }

        /// <summary>
        /// Changing either end of range A raises "DateRangeA", the property the grid row binds to,
        /// so the displayed text can refresh.
        /// </summary>
        private DateTime RtgHistCompareDateFromA
        {
            get { return _RtgHistCompareDateFromA; }
            set
            {
                if (_RtgHistCompareDateFromA != value)
                {
                    _RtgHistCompareDateFromA = value;
                    OnPropertyChanged("DateRangeA");
                }
            }
        }

        private DateTime RtgHistCompareDateToA
        {
            get { return _RtgHistCompareDateToA; }
            set
            {
                if (_RtgHistCompareDateToA != value)
                {
                    _RtgHistCompareDateToA = value;
                    OnPropertyChanged("DateRangeA");
                }
            }
        }

        private DateTime RtgHistCompareDateFromB
        {
            get { return _RtgHistCompareDateFromB; }
            set
            {
                if (_RtgHistCompareDateFromB != value)
                {
                    _RtgHistCompareDateFromB = value;
                    OnPropertyChanged("RtgHistCompareDateFromB");
                }
            }
        }
        private DateTime RtgHistCompareDateToB
        {
            get { return _RtgHistCompareDateToB; }
            set
            {
                if (_RtgHistCompareDateToB != value)
                {
                    _RtgHistCompareDateToB = value;
                    OnPropertyChanged("RtgHistCompareDateToB");
                }
            }
        }

        /// <summary>
        /// The custom format fixes month/day/year order, but each slash is still replaced by the
        /// culture's date separator.
        /// </summary>
        public string DateRangeA {
            get {
                return string.Format("From {0} to {1}", _RtgHistCompareDateFromA.ToString("MM/dd/yyyy"), _RtgHistCompareDateToA.ToString("MM/dd/yyyy"));
            }
        }

        public string DateRangeB {
            get 
            {
                return string.Format("From {0} to {1}", _RtgHistCompareDateFromB.ToString("MM/dd/yyyy"), _RtgHistCompareDateToB.ToString("MM/dd/yyyy"));
            }
        }

        /// <summary>
        /// Offers only Legal System, as the current surface detail setup does. The chosen code
        /// selects the RtgLast_ layout at build time.
        /// </summary>
        private void SetupReportOptions_RtgLast(PropertyGrid propertyGrid, PropertyEnumerator rootEnum,
            UserReportInfo reportInfo)
        {
            if (reportInfo != null)
            {
                var groupBy = reportInfo.GetParameterValue("RtgLastGroupBy");
                if (!groupBy.IsNullOrEmpty() && ReportGroupingWithRoadName.Contains(groupBy))
                {
                    _RtgLastGroupBy = groupBy;
                }
            }
            if (_RtgLastGroupBy.IsNullOrEmpty())
            {
                _RtgLastGroupBy = _ReportGrouping.First().Key;
            }
            var enumerator = propertyGrid.AppendProperty(rootEnum, 0, "Group By", this, "RtgLastGroupBy", string.Empty, 
                new PropertyValueDisplayedAsAttribute(ReportGroupingWithRoadName));
            enumerator.Property.Feel = propertyGrid.GetRegisteredFeel("list");
        }

        public string RtgLastGroupBy
        {
            get { return _RtgLastGroupBy; }
            set
            {
                if (_RtgLastGroupBy != value)
                {
                    _RtgLastGroupBy = value;
                    OnPropertyChanged("RtgLastGroupBy");
                }
            }
        }

        /// <summary>
        /// Runs the rating year lookup, which the first time sets the rating year to the latest
        /// rated year. A valid saved grouping then replaces the current one. The Rating Year row is
        /// limited to the queried year bounds.
        /// </summary>
        private void SetupReportOptions_RtgSum(PropertyGrid propertyGrid, PropertyEnumerator rootEnum,
            UserReportInfo reportInfo)
        {
            GetMinMaxRatingYear();
            
            if (reportInfo != null)
            {
                var groupBy = reportInfo.GetParameterValue("RtgSumGroupBy");
                if (!groupBy.IsNullOrEmpty() && ReportGroupingWithCounty.Contains(groupBy))
                {
                    _RtgSumGroupBy = groupBy;
                }

                var inputValue = reportInfo.GetParameterValue("RtgSumYear");
                short.TryParse(inputValue, out _RtgSumYear);
            }
            if (_RtgSumGroupBy.IsNullOrEmpty())
            {
                _RtgSumGroupBy = _ReportGrouping.First().Key;
            }
            var enumerator = propertyGrid.AppendProperty(rootEnum, 0, "Group By", this, "RtgSumGroupBy", string.Empty, 
                new PropertyValueDisplayedAsAttribute(ReportGroupingWithCounty));
            enumerator.Property.Feel = propertyGrid.GetRegisteredFeel("list");

            enumerator = propertyGrid.AppendProperty(rootEnum, 0, "Rating Year", this, "RtgSumYear", string.Empty);
            enumerator.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx(_MinRatingYear,
                _MaxRatingYear);
            enumerator.Property.Feel = propertyGrid.GetRegisteredFeel("editupdown");
        }

        /// <summary>
        /// Adds the same grouping and year rows as the rating summary, with the year labelled as
        /// the end year, plus a year count limited to 1 through 25.
        /// </summary>
        private void SetupReportOptions_RtgSumRange(PropertyGrid propertyGrid, PropertyEnumerator rootEnum,
            UserReportInfo reportInfo)
        {
            GetMinMaxRatingYear();
            
            if (reportInfo != null)
            {
                var groupBy = reportInfo.GetParameterValue("RtgSumGroupBy");
                if (!groupBy.IsNullOrEmpty() && ReportGroupingWithCounty.Contains(groupBy))
                {
                    _RtgSumGroupBy = groupBy;
                }
            }

            if (_RtgSumGroupBy.IsNullOrEmpty())
            {
                _RtgSumGroupBy = _ReportGrouping.First().Key;
            }
            var enumerator = propertyGrid.AppendProperty(rootEnum, 0, "Group By", this, "RtgSumGroupBy", string.Empty, 
                new PropertyValueDisplayedAsAttribute(ReportGroupingWithCounty));
            enumerator.Property.Feel = propertyGrid.GetRegisteredFeel("list");

            enumerator = propertyGrid.AppendProperty(rootEnum, 0, "Rating End Year", this, "RtgSumYear", string.Empty);
            enumerator.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx(_MinRatingYear,
                _MaxRatingYear);
            enumerator.Property.Feel = propertyGrid.GetRegisteredFeel("editupdown");

            enumerator = propertyGrid.AppendProperty(rootEnum, 0, "# of Years", this, "RtgYearRange", string.Empty);
            enumerator.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx((short)1, (short)25);
            enumerator.Property.Feel = propertyGrid.GetRegisteredFeel("editupdown");
        }

        /// <summary>
        /// Reads the year bounds of rated history rows (Rating&gt;0). The first lookup per cache
        /// cycle also sets the rating year to _MaxRatingYear, and the cache then stops later setups
        /// and builds from resetting a chosen year. A NULL or unparsable year gives 0 from
        /// TryParse.
        /// </summary>
        private void GetMinMaxRatingYear()
        {
            if (!_LookupCache.Contains(LookupCacheItem.MinMaxRatingYear))
            {
                using (var dataTable = Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT MIN(YEAR(RSMDate)), MAX(YEAR(RSMDate)) FROM dbo.ROAD_History WHERE Rating>0", null))
                {
                    if (dataTable.Rows.Count > 0)
                    {
                        var row = dataTable.Rows[0];

                        short yearValue = 0;

                        var yearString = row[0].ToSafeString();
                        short.TryParse(yearString, out yearValue);

                        if (yearValue > _MinRatingYear)
                        {
                            _MinRatingYear = yearValue;
                        }
                        
                        yearString = row[1].ToSafeString();
                        short.TryParse(yearString, out yearValue);

                        if (yearValue < _MaxRatingYear)
                        {
                            _MaxRatingYear = yearValue;
                        }
                    }
                }

                _LookupCache.Add(LookupCacheItem.MinMaxRatingYear);

                _RtgSumYear = _MaxRatingYear;
            }
        }

        public string RtgSumGroupBy
        {
            get { return _RtgSumGroupBy; }
            set
            {
                if (_RtgSumGroupBy != value)
                {
                    _RtgSumGroupBy = value;
                    OnPropertyChanged("RtgSumGroupBy");
                }
            }
        }

        public short RtgSumYear
        {
            get { return _RtgSumYear; }
            set
            {
                if (_RtgSumYear != value)
                {
                    _RtgSumYear = value;
                    OnPropertyChanged("RtgSumYear");
                }
            }
        }

        /// <summary>
        /// The range build reads this as the number of years. The grid limits it to 1 through 25,
        /// and the build also raises values below 1.
        /// </summary>
        public short RtgYearRange
        {
            get { return _RtgYearRange; }
            set
            {
                if (_RtgYearRange != value)
                {
                    _RtgYearRange = value;
                    OnPropertyChanged("RtgYearRange");
                }
            }
        }

        /// <summary>
        /// Backed by _MinSMYear, the same field the maintenance lookup fills, so the user's pick
        /// and the lookup's lower bound share storage. The validator holds its own copy of the
        /// bounds, because shorts are passed by value when the row is built.
        /// </summary>
        public short SMFromYear
        {
            get { return _MinSMYear; }
            set
            {
                if (_MinSMYear != value)
                {
                    _MinSMYear = value;
                    OnPropertyChanged("SMFromYear");
                }
            }
        }

        public short SMToYear
        {
            get { return _MaxSMYear; }
            set
            {
                if (_MaxSMYear != value)
                {
                    _MaxSMYear = value;
                    OnPropertyChanged("SMToYear");
                }
            }
        }

        /// <summary>
        /// Runs the year lookup, whose first call fills the from/to years with the earliest and
        /// latest scheduled years. It then adds two year rows limited to those years.
        /// </summary>
        private void SetupReportOptions_SchedMntYears(PropertyGrid propertyGrid, PropertyEnumerator rootEnum,
            UserReportInfo reportInfo)
        {
            GetMinMaxSchedMaintYears();

            var enumerator = propertyGrid.AppendProperty(rootEnum, 0, "From Year", this, "SMFromYear", string.Empty);
            enumerator.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx(_MinSMYear, _MaxSMYear);
            enumerator.Property.Feel = propertyGrid.GetRegisteredFeel("editupdown");

            enumerator = propertyGrid.AppendProperty(rootEnum, 0, "To Year", this, "SMToYear", string.Empty);
            enumerator.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx(_MinSMYear, _MaxSMYear);
            enumerator.Property.Feel = propertyGrid.GetRegisteredFeel("editupdown");
        }

        /// <summary>
        /// Assigns both years outright from the ScheduledDate aggregates. An empty table gives NULL
        /// aggregates, which parse to 0.
        /// </summary>
        private void GetMinMaxSchedMaintYears()
        {
            if (!_LookupCache.Contains(LookupCacheItem.MinMaxSMYear))
            {
                using (var dataTable = Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT MIN(YEAR(ScheduledDate)), MAX(YEAR(ScheduledDate)) FROM dbo.ROAD_ScheduledMaintenance", null))
                {
                    if (dataTable.Rows.Count > 0)
                    {
                        var row = dataTable.Rows[0];
                        short yearValue = 0;

                        var tempYearValue = row[0].ToSafeString();
                        short.TryParse(tempYearValue, out yearValue);
                        _MinSMYear = yearValue;

                        tempYearValue = row[1].ToSafeString();
                        short.TryParse(tempYearValue, out yearValue);
                        _MaxSMYear = yearValue;
                    }
                }

                _LookupCache.Add(LookupCacheItem.MinMaxSMYear);
            }
        }

        /// <summary>
        /// Seeds the from/to dates from the traffic count bounds on each setup, then applies saved
        /// dates. From is limited to the count bounds; To runs from the earliest count through
        /// tomorrow. Because the to date is then past the check date, the build keeps these values
        /// instead of seeding again.
        /// </summary>
        private void SetupReportOptions_TCHist(PropertyGrid propertyGrid, PropertyEnumerator rootEnum,
            UserReportInfo reportInfo)
        {
            GetMinMaxTrafficCountDates();
            _MinTCHistDate = _MinTrafficCountDate;
            _MaxTCHistDate = _MaxTrafficCountDate;

            var maxDate = DateTime.Now.Date.AddDays(1);

            if (reportInfo != null)
            {
                var date = reportInfo.GetParameterValue("MinTCHistDate");
                if (!date.IsNullOrEmpty())
                {
                    DateTime.TryParse(date, out _MinTCHistDate);
                }
                date = reportInfo.GetParameterValue("MaxTCHistDate");
                if (!date.IsNullOrEmpty())
                {
                    DateTime.TryParse(date, out _MaxTCHistDate);
                }
            }
            var enumerator = propertyGrid.AppendProperty(rootEnum, 0, "Include Traffic Counts From", this, "MinTCHistDateString", string.Empty);
            enumerator.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx(_MinTrafficCountDate, _MaxTrafficCountDate);

            enumerator = propertyGrid.AppendProperty(rootEnum, 0, "Include Traffic Counts To", this, "MaxTCHistDateString", string.Empty);
            enumerator.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx(_MinTrafficCountDate, maxDate);
        }

        public DateTime MaxTCHistDate
        {
            get { return _MaxTCHistDate; }
            set
            {
                if (_MaxTCHistDate != value)
                {
                    _MaxTCHistDate = value;
                    OnPropertyChanged("MaxTCHistDate");
                }
            }
        }

        /// <summary>
        /// The grid edits go through these string wrappers, and an unparsable entry is dropped
        /// without a notice.
        /// </summary>
        public string MaxTCHistDateString
        {
            get { return MaxTCHistDate.ToShortDateString(); }
            set
            {
                DateTime dateValue;
                
                if (! DateTime.TryParse(value, out dateValue))
                {
                    return;
                }
                MaxTCHistDate = dateValue;
            }
        }

        public DateTime MinTCHistDate
        {
            get { return _MinTCHistDate; }
            set
            {
                if (_MinTCHistDate != value)
                {
                    _MinTCHistDate = value;
                    OnPropertyChanged("MinTCHistDate");
                }
            }
        }

        public string MinTCHistDateString
        {
            get { return MinTCHistDate.ToShortDateString(); }
            set
            {
                DateTime dateValue;
                
                if (! DateTime.TryParse(value, out dateValue))
                {
                    return;
                }
                MinTCHistDate = dateValue;
            }
        }

        /// <summary>
        /// Works like the traffic count history setup, but is seeded and limited by the station
        /// count dates.
        /// </summary>
        private void SetupReportOptions_TCHourlyCount(PropertyGrid propertyGrid, PropertyEnumerator rootEnum,
            UserReportInfo reportInfo)
        {
            GetMinMaxStationCountDates();
            _MinTCHourlyCountDate = _MinStationCountDate;
            _MaxTCHourlyCountDate = _MaxStationCountDate;

            var maxDate = DateTime.Now.Date.AddDays(1);

            if (reportInfo != null)
            {
                var date = reportInfo.GetParameterValue("MinTCHourlyCountDate");
                if (!date.IsNullOrEmpty())
                {
                    DateTime.TryParse(date, out _MinTCHourlyCountDate);
                }
                date = reportInfo.GetParameterValue("MaxTCHourlyCountDate");
                if (!date.IsNullOrEmpty())
                {
                    DateTime.TryParse(date, out _MaxTCHourlyCountDate);
                }
            }
            var enumerator = propertyGrid.AppendProperty(rootEnum, 0, "Include Traffic Counts From", this, "MinTCHourlyCountDateString", string.Empty);
            enumerator.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx(_MinStationCountDate, _MaxStationCountDate);

            enumerator = propertyGrid.AppendProperty(rootEnum, 0, "Include Traffic Counts To", this, "MaxTCHourlyCountDateString", string.Empty);
            enumerator.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx(_MinStationCountDate, maxDate);
        }

        public DateTime MaxTCHourlyCountDate
        {
            get { return _MaxTCHourlyCountDate; }
            set
            {
                if (_MaxTCHourlyCountDate != value)
                {
                    _MaxTCHourlyCountDate = value;
                    OnPropertyChanged("MaxTCHourlyCountDate");
                }
            }
        }

        public string MaxTCHourlyCountDateString
        {
            get { return MaxTCHourlyCountDate.ToShortDateString(); }
            set
            {
                DateTime dateValue;
                
                if (! DateTime.TryParse(value, out dateValue))
                {
                    return;
                }
                MaxTCHourlyCountDate = dateValue;
            }
        }

        public DateTime MinTCHourlyCountDate
        {
            get { return _MinTCHourlyCountDate; }
            set
            {
                if (_MinTCHourlyCountDate != value)
                {
                    _MinTCHourlyCountDate = value;
                    OnPropertyChanged("MinTCHourlyCountDate");
                }
            }
        }

        public string MinTCHourlyCountDateString
        {
            get { return MinTCHourlyCountDate.ToShortDateString(); }
            set
            {
                DateTime dateValue;
                
                if (! DateTime.TryParse(value, out dateValue))
                {
                    return;
                }
                MinTCHourlyCountDate = dateValue;
            }
        }

        /// <summary>
        /// Uses the station count bounds like the hourly count setup. It has its own pair of
        /// fields, so the two reports keep separate ranges.
        /// </summary>
        private void SetupReportOptions_TCStnCntHist(PropertyGrid propertyGrid, PropertyEnumerator rootEnum,
            UserReportInfo reportInfo)
        {
            GetMinMaxStationCountDates();
            _MinTCStnCntHistDate = _MinStationCountDate;
            _MaxTCStnCntHistDate = _MaxStationCountDate;

            var maxDate = DateTime.Now.Date.AddDays(1);

            if (reportInfo != null)
            {
                var date = reportInfo.GetParameterValue("MinTCStnCntHistDate");
                if (!date.IsNullOrEmpty())
                {
                    DateTime.TryParse(date, out _MinTCStnCntHistDate);
                }
                date = reportInfo.GetParameterValue("MaxTCStnCntHistDate");
                if (!date.IsNullOrEmpty())
                {
                    DateTime.TryParse(date, out _MaxTCStnCntHistDate);
                }
            }
            var enumerator = propertyGrid.AppendProperty(rootEnum, 0, "Include Traffic Counts From", this, "MinTCStnCntHistDateString", string.Empty);
            enumerator.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx(_MinStationCountDate, _MaxStationCountDate);

            enumerator = propertyGrid.AppendProperty(rootEnum, 0, "Include Traffic Counts To", this, "MaxTCStnCntHistDateString", string.Empty);
            enumerator.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx(_MinStationCountDate, maxDate);
        }

        public DateTime MaxTCStnCntHistDate
        {
            get { return _MaxTCStnCntHistDate; }
            set
            {
                if (_MaxTCStnCntHistDate != value)
                {
                    _MaxTCStnCntHistDate = value;
                    OnPropertyChanged("MaxTCStnCntHistDate");
                }
            }
        }

        public string MaxTCStnCntHistDateString
        {
            get { return MaxTCStnCntHistDate.ToShortDateString(); }
            set
            {
                DateTime dateValue;
                
                if (! DateTime.TryParse(value, out dateValue))
                {
                    return;
                }
                MaxTCStnCntHistDate = dateValue;
            }
        }

        public DateTime MinTCStnCntHistDate
        {
            get { return _MinTCStnCntHistDate; }
            set
            {
                if (_MinTCStnCntHistDate != value)
                {
                    _MinTCStnCntHistDate = value;
                    OnPropertyChanged("MinTCStnCntHistDate");
                }
            }
        }

        public string MinTCStnCntHistDateString
        {
            get { return MinTCStnCntHistDate.ToShortDateString(); }
            set
            {
                DateTime dateValue;
                
                if (! DateTime.TryParse(value, out dateValue))
                {
                    return;
                }
                MinTCStnCntHistDate = dateValue;
            }
        }

        /// <summary>
        /// Uses the traffic count bounds with fields separate from the history report's fields, so
        /// each report keeps its own range.
        /// </summary>
        private void SetupReportOptions_TCLast(PropertyGrid propertyGrid, PropertyEnumerator rootEnum,
            UserReportInfo reportInfo)
        {
            GetMinMaxTrafficCountDates();
            _MinTCLastDate = _MinTrafficCountDate;
            _MaxTCLastDate = _MaxTrafficCountDate;

            var maxDate = DateTime.Now.Date.AddDays(1);

            if (reportInfo != null)
            {
                var date = reportInfo.GetParameterValue("MinTCLastDate");
                if (!date.IsNullOrEmpty())
                {
                    DateTime.TryParse(date, out _MinTCLastDate);
                }
                date = reportInfo.GetParameterValue("MaxTCLastDate");
                if (!date.IsNullOrEmpty())
                {
                    DateTime.TryParse(date, out _MaxTCLastDate);
                }
            }
            var enumerator = propertyGrid.AppendProperty(rootEnum, 0, "Include Traffic Counts From", this, "MinTCLastDateString", string.Empty);
            enumerator.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx(_MinTrafficCountDate, _MaxTrafficCountDate);

            enumerator = propertyGrid.AppendProperty(rootEnum, 0, "Include Traffic Counts To", this, "MaxTCLastDateString", string.Empty);
            enumerator.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx(_MinTrafficCountDate, maxDate);
        }

        public DateTime MaxTCLastDate
        {
            get { return _MaxTCLastDate; }
            set
            {
                if (_MaxTCLastDate != value)
                {
                    _MaxTCLastDate = value;
                    OnPropertyChanged("MaxTCLastDate");
                }
            }
        }

        public string MaxTCLastDateString
        {
            get { return MaxTCLastDate.ToShortDateString(); }
            set
            {
                DateTime dateValue;
                
                if (! DateTime.TryParse(value, out dateValue))
                {
                    return;
                }
                MaxTCLastDate = dateValue;
            }
        }

        public DateTime MinTCLastDate
        {
            get { return _MinTCLastDate; }
            set
            {
                if (_MinTCLastDate != value)
                {
                    _MinTCLastDate = value;
                    OnPropertyChanged("MinTCLastDate");
                }
            }
        }

        public string MinTCLastDateString
        {
            get { return MinTCLastDate.ToShortDateString(); }
            set
            {
                DateTime dateValue;
                
                if (! DateTime.TryParse(value, out dateValue))
                {
                    return;
                }
                MinTCLastDate = dateValue;
            }
        }

        /// <summary>
        /// Accepts a saved label only if it is a current key, defaults to the first label, and
        /// offers every label. The label, not its number, is what gets stored, so if a generic's
        /// label changes, a saved choice is ignored and the default is used.
        /// </summary>
        private void SetupReportOptions_UserDefined(PropertyGrid propertyGrid, PropertyEnumerator rootEnum,
            UserReportInfo reportInfo)
        {
            if (reportInfo != null)
            {
                var userDef = reportInfo.GetParameterValue("UserDefSelection");
                if (!userDef.IsNullOrEmpty() && _UserDefined.ContainsKey(userDef))
                {
                    _UserDefSelection = userDef;
                }
            }

            if (_UserDefSelection.IsNullOrEmpty())
            {
                _UserDefSelection = _UserDefined.First().Key;
            }

            var enumerator = propertyGrid.AppendProperty(rootEnum, 0,
                "Select user defined type to report on", this, "UserDefSelection", string.Empty, new PropertyValueDisplayedAsAttribute(_UserDefined.Keys));
            enumerator.Property.Feel = propertyGrid.GetRegisteredFeel("list");
        }

        /// <summary>
        /// Holds a label; GenerateReportDataSet_UserDefined turns it into the generic number sent
        /// to the procedure.
        /// </summary>
        public string UserDefSelection
        {
            get { return _UserDefSelection; }
            set
            {
                if (_UserDefSelection != value)
                {
                    _UserDefSelection = value;
                    OnPropertyChanged("UserDefSelection");
                }
            }
        }
    }
}
