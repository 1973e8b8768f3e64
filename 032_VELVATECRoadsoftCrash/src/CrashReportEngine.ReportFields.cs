/*
 * Supplies, for each crash report, the text to put into report labels, which labels to show or
 * hide, and which subreports take which index. Each of the three override properties parses
 * Options.ReportID into CrashReportID without regard to case and switches on it. Every read builds
 * a fresh dictionary from the engine's user selections, such as _UserPR, _UserIntRadius and the
 * ranking sort and top-N fields. Reading the visibility map also turns the cover sheet on for the
 * SumSt reports. The public enums give the units and sort directions that ranking choices are read
 * in, and their extra names alias the same values.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.ExceptionHandling.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.TasksUI;
using DALRINOR.WinForms.Controls;
using DALRINOR.WinForms.DataEntry;
using DALRINOR.WinForms.Extensions;
using VELVATEC.Roadsoft.Core;
using static VELVATEC.Roadsoft.Core.CoreUtils;
using VELVATEC.Roadsoft.Core.Reports;
using VELVATEC.Roadsoft.Shared.OM;
using VELVATEC.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Shared.Utils;

namespace VELVATEC.Roadsoft.Crash
{
    public partial class CrashReportEngine : ReportEngine
    {
        /// <summary>
        /// Report IDs as parsed from Options.ReportID, matched by member name. Values come from
        /// member order, so reordering changes what a numeric ReportID maps to: today "6" parses to
        /// OneLineListing.
        /// </summary>
        private enum CrashReportID
        {
            Alch,
            AlchCtlSec,
            CurveRank,
            CollisionDiagram,
            IntRank,
            IntchgRank,
            OneLineListing,
            PrintScreen,
            SCR_CtlSec,
            SCR_Int,
            SCR_IntYr,
            SCR_Mp,
            SCR_MpCtlSec,
            SCR_Mp_Det,
            SCR_Mp_DetCtlSec,
            SCR_Network,
            SCR_OneLine,
            SCR_PR,
            SegRank,
            SegRank_PerMile,
            SevTab,
            SumChar,
            SumDirYr,
            SumSt,
            SumStCtlSec,
            SumStInt,
            SumStPR,
            Unloc
        }

        /// <summary>
        /// Only MinMaxCrashDates has a fixed value. IntRadius and SortColumns take 1 and 2 from
        /// their order, so inserting a member before them renumbers them.
        /// </summary>
        private enum LookupCacheItem
        {
            MinMaxCrashDates = 0,
            IntRadius,
            SortColumns
        }

        /// <summary>
        /// Every value is set explicitly, so reordering these members does not change them.
        /// </summary>
        private enum PropertyGridFields
        {
            Radius = -1000,
            AfterRadius = -1001,
            Intersection_Report_RoadName_PR = -1002,
            Intersection_Report_RoadName_CS = -1003
        }

        /// <summary>
        /// Unit that the top-N count is read in; the name is printed after the number, e.g. "10
        /// Percent".
        /// </summary>
        // AllCrashes: the name the cap of TopN at 100 reads; it caps a percent, so it stands for Percent (chosen).
        public enum CurveRankTopWhatUnit { Percent = 0, Segments = 1, AllCrashes = Percent, rankCurveByPercent = Percent, rankCurveByTopN = Segments }

        // AllCrashes: as in CurveRankTopWhatUnit (chosen).
        public enum IntRankTopWhatUnit { Percent = 0, Intersections = 1, AllCrashes = Percent }

        /// <summary>
        /// rankIntchgByPercent and rankIntchgByTopN alias Percent (0) and Interchanges (1), so
        /// either naming parses to the same value.
        /// </summary>
        public enum IntchgRankTopWhatUnit { Percent = 0, Interchanges = 1, rankIntchgByPercent = Percent, rankIntchgByTopN = Interchanges }

        /// <summary>
        /// rankSegByPercent and rankSegByTopN alias Percent and Segments in the same way.
        /// </summary>
        public enum SegRankTopWhatUnit { Percent = 0, Segments = 1, rankSegByPercent = Percent, rankSegByTopN = Segments }

        // Row: the name the cap of TopN at 100 reads; it caps a percent, so it stands for Percent (chosen).
        public enum SegRank_PerMileTopWhatUnit { Percent = 0, Segments = 1, Row = Percent }

        // The ranking form (SegCurveInterchgRankingForm) names the units rankXByPercent and rankXByTopN.

        // The ranking forms name the two directions Asc/Desc and SortAscending/SortDescending.
        public enum SortOrder { Descending = 0, Ascending = 1, Desc = Descending, Asc = Ascending, SortDescending = Descending, SortAscending = Ascending }

        /// <summary>
        /// Builds a new map of label name to text on each read. lblAnimal (except for PrintScreen)
        /// and dtDates come first, then the fields for the current report. Keys never repeat within
        /// one report, which matters because Dictionary.Add throws on a duplicate key.
        /// </summary>
        public override Dictionary<string, string> ReportFieldTextValues
        {
            get
            {
                var fields = new Dictionary<string, string>();

                // If ReportID does not parse, reportID is left at its default, Alch (0). Alch has
                // no case below, so only lblAnimal and dtDates are filled.
                Enum.TryParse(this.Options.ReportID, true, out CrashReportID reportID);
                // PrintScreen is the only report without lblAnimal. Every other ID, including one
                // that did not parse, gets "Included" or "Excluded" from
                // _CrashModuleManager.AnimalCrashesIncluded.
                if (reportID != CrashReportID.PrintScreen)
                {
                    // Animal Crashes
                    fields.Add("lblAnimal", _CrashModuleManager.AnimalCrashesIncluded
                        ? "Included"
                        : "Excluded");
                }

                // The same date text goes to dtDates for every report, and the SumSt reports also
                // put it in dtDates1 below.
                string datesStr = GetDateString();
                fields.Add("dtDates", datesStr);

                // Stays empty unless a ranking case builds it from its two sort columns.
                string sortStr = string.Empty;

                switch (reportID)
                {
                    case CrashReportID.CurveRank:
                        // Three decimals: a minimum of 0.1 miles prints as "0.100 miles".
                        fields.Add("lblMinSeg", this._UserMinSegLength.ToString("0.000") + " miles");
                        sortStr = _CurveRankSortCol1;
                        // The second column is added only when it is set and not "None": "Crashes"
                        // with "None" gives "Crashes", while "Crashes" with "Length" gives
                        // "Crashes, Length".
                        if (!_CurveRankSortCol2.IsNullOrEmpty() && _CurveRankSortCol2 != "None")
                        {
                            sortStr += ", " + _CurveRankSortCol2;
                        }
                        fields.Add("lblSort", sortStr);
                        fields.Add("lblTopNumber", this._CurveRankTopN + " " + this._CurveRankTopWhat);
                        break;
                    case CrashReportID.CollisionDiagram:
                    case CrashReportID.SCR_Int:
                    case CrashReportID.SCR_IntYr:
                    case CrashReportID.SCR_OneLine:
                        fields.Add("lblIntersection", this._UserIntName);
                        // Format "0" rounds to whole feet, e.g. 250.6 prints as "251 feet".
                        fields.Add("lblRadius", this._UserIntRadius.ToString("0") + " feet");
                        break;
                    case CrashReportID.IntRank:
                        fields.Add("lblRadius", this._UserIntRadius.ToString("0") + " feet");
                        sortStr = _IntRankSortCol1;
                        if (_IntRankSortCol2 != "None")
                        {
                            sortStr += ", " + _IntRankSortCol2;
                        }
                        fields.Add("lblSort", sortStr);
                        fields.Add("lblTopNumber", this._IntRankTopN + " " + this._IntRankTopWhat);
                        // Format "C" uses the current culture's currency symbol and decimal
                        // places, so these three labels change with the machine's regional
                        // settings.
                        fields.Add("lblTCPDO", this.UserTCPDO.ToString("C"));
                        fields.Add("lblTCIA", this.UserTCIA.ToString("C"));
                        fields.Add("lblTCFA", this.UserTCFA.ToString("C"));
                        break;
                    case CrashReportID.IntchgRank:
                        fields.Add("lblRadius", this._UserIntRadius.ToString("0") + " feet");
                        sortStr = _IntchgRankSortCol1;
                        if (this._IntchgRankSortCol2 != "None")
                        {
                            sortStr += ", " + this._IntchgRankSortCol2;
                        }
                        fields.Add("lblSort", sortStr);
                        fields.Add("lblTopNumber", this._IntchgRankTopN + " " + this._IntchgRankTopWhat);
                        fields.Add("lblInfluence", this._UserIncludeInterchangeInfluenceAreas
                            ? "Included"
                            : "Excluded");
                        fields.Add("lblTCPDO", this.UserTCPDO.ToString("C"));
                        fields.Add("lblTCIA", this.UserTCIA.ToString("C"));
                        fields.Add("lblTCFA", this.UserTCFA.ToString("C"));
                        break;
                    case CrashReportID.OneLineListing:
                        // When _UserEmp and _UserBmp are both -1, the header shows the quick
                        // filter text. Any other pair shows the PR number and the UserMPRange text
                        // instead.
                        if (this._UserEmp == -1 && this._UserBmp == -1)
                        {
                            fields.Add("lblQuickFilter", _QuickFilter);
                        }
                        else
                        {
                            fields.Add("lblPR", this._UserPR.ToString());
                            fields.Add("lblMP", this.UserMPRange);
                        }
                        break;
                    case CrashReportID.SCR_CtlSec:
                        fields.Add("lblCtlSec", this._UserCtlSec.ToString());
                        break;
                    case CrashReportID.SCR_Mp:
                    case CrashReportID.SCR_Mp_Det:
                        fields.Add("lblPR", this._UserPR.ToString());
                        fields.Add("lblMP", this.UserMPRange);
                        break;
                    case CrashReportID.SCR_MpCtlSec:
                    case CrashReportID.SCR_Mp_DetCtlSec:
                        fields.Add("lblCtlSec", this._UserCtlSec.ToString());
                        fields.Add("lblMP", this.UserMPRange);
                        break;
                    case CrashReportID.SCR_PR:
                        fields.Add("lblPR", this._UserPR.ToString());
                        break;
                    case CrashReportID.SegRank:
                        sortStr = _SegRankSortCol1;
                        if (this._SegRankSortCol2 != "None")
                        {
                            sortStr += ", " + this._SegRankSortCol2;
                        }
                        fields.Add("lblSort", sortStr);
                        fields.Add("lblTopNumber", this._SegRankTopN + " " + this._SegRankTopWhat);
                        break;
                    case CrashReportID.SegRank_PerMile:
                        sortStr = _SegRankSortCol1;
                        if (this._SegRankSortCol2 != "None")
                        {
                            sortStr += ", " + this._SegRankSortCol2;
                        }
                        fields.Add("lblSort", sortStr);
                        fields.Add("lblTopNumber", this._SegRankTopN + " " + this._SegRankTopWhat);
                        fields.Add("lblMinSeg", this._UserMinSegLength.ToString("0.000") + " miles");
                        break;
                    case CrashReportID.SevTab:
                    case CrashReportID.SumChar:
                    case CrashReportID.SumDirYr:
                        if (_UserEmp == -1 && _UserBmp == -1)
                        {
                            fields.Add("lblQuickFilter", _QuickFilter);
                        }
                        else
                        {
                            fields.Add("lblPR", this._UserPR.ToString());
                            fields.Add("lblMP", this.UserMPRange);
                        }
                        break;
                    case CrashReportID.SumSt:
                        // SumSt and the other SumSt variants fill dtDates1 with the same text as
                        // dtDates.
                        fields.Add("dtDates1", datesStr);
                        // lblQuickFilter is added only when a quick filter is set. The SumSt
                        // visibility case below turns QuickFilterLabel on under the same test.
                        if (!string.IsNullOrEmpty(_QuickFilter))
                        {
                            fields.Add("lblQuickFilter", _QuickFilter);
                        }
                        break;
                    case CrashReportID.SumStCtlSec:
                        fields.Add("dtDates1", datesStr);
                        fields.Add("lblCtlSec", this._UserCtlSec.ToString());
                        // lblCtlSec and lblCtlSec1 get the same value, as do the paired lblInt,
                        // lblPRNo and lblPR_hdg keys below.
                        fields.Add("lblCtlSec1", this._UserCtlSec.ToString());
                        break;
                    case CrashReportID.SumStInt:
                        fields.Add("dtDates1", datesStr);
                        fields.Add("lblInt", this._UserIntName);
                        fields.Add("lblInt1", this._UserIntName);
                        fields.Add("lblRadius", this._UserIntRadius.ToString("0") + " feet");
                        break;
                    case CrashReportID.SumStPR:
                        fields.Add("dtDates1", datesStr);
                        fields.Add("lblPRNo", this._UserPR.ToString());
                        fields.Add("lblPRNo1", this._UserPR.ToString());
                        fields.Add("lblPR_hdg", "PR/RoadName:");
                        fields.Add("lblPR_hdg1", "PR/RoadName:");
                        break;
                }

                return fields;
            }
        }

        /// <summary>
        /// Builds a map of label name to visible flag on each read, using the same ReportID parse.
        /// Only fields named in a case get an entry, so reports with no case return an empty map.
        /// </summary>
        public override Dictionary<string, bool> ReportFieldVisibility
        {
            get
            {
                var fields = new Dictionary<string, bool>();
                Enum.TryParse(this.Options.ReportID, true, out CrashReportID reportID);
                switch (reportID)
                {
                    case CrashReportID.OneLineListing:
                        // Mirrors the text branch in ReportFieldTextValues. With both values at
                        // -1, the PR, MP and date headers and labels are hidden and
                        // QuickFilterLabel is shown. Otherwise only the four header fields are set
                        // visible.
                        if (_UserEmp == -1 && _UserBmp == -1)
                        {
                            fields.Add("hdrPRNolabel", false);
                            fields.Add("hdrPRNo", false);
                            fields.Add("hdrMPRange", false);
                            fields.Add("hdrDateRange", false);
                            fields.Add("LabelPR", false);
                            fields.Add("LabelMP", false);
                            fields.Add("QuickFilterLabel", true);
                            fields.Add("lblPR", false);
                            fields.Add("lblMP", false);
                        }
                        else
                        {
                            fields.Add("hdrDateRange", true);
                            fields.Add("hdrMPRange", true);
                            fields.Add("hdrPRNo", true);
                            fields.Add("hdrPRNolabel", true);
                        }
                        break;
                    case CrashReportID.SevTab:
                        // For SevTab, SumChar and SumSt, the unlocated-crash field and LabelUN
                        // follow UnlocatedCrashesIncluded.
                        fields.Add("unlocatedCrash", this.UnlocatedCrashesIncluded);
                        fields.Add("LabelUN", this.UnlocatedCrashesIncluded);
                        if (_UserEmp == -1 && _UserBmp == -1)
                        {
                            fields.Add("hdrMPRange", false);
                            fields.Add("hdrDateRange", false);
                            fields.Add("LabelPR", false);
                            fields.Add("LabelMP", false);
                            fields.Add("QuickFilterLabel", true);
                            fields.Add("lblPR", false);
                            fields.Add("lblMP", false);
                            fields.Add("LabelTime", false);
                            fields.Add("LabelLocation", false);
                        }
                        break;
                    case CrashReportID.SumChar:
                        fields.Add("unlocatedCrash", this.UnlocatedCrashesIncluded);
                        fields.Add("LabelUN", this.UnlocatedCrashesIncluded);
                        if (_UserEmp == -1 && _UserBmp == -1)
                        {
                            fields.Add("hdrMPRange", false);
                            fields.Add("hdrDateRange", false);
                            fields.Add("LabelPR", false);
                            fields.Add("LabelMP", false);
                            fields.Add("QuickFilterLabel", true);
                            fields.Add("lblPR", false);
                            fields.Add("lblMP", false);
                        }
                        else
                        {
                            fields.Add("hdrMPRange", true);
                            fields.Add("hdrDateRange", true);
                        }
                        break;
                    case CrashReportID.SumDirYr:
                        if (_UserEmp == -1 && _UserBmp == -1)
                        {
                            fields.Add("LabelPR", false);
                            fields.Add("LabelMP", false);
                            fields.Add("QuickFilterLabel", true);
                            fields.Add("lblPR", false);
                            fields.Add("lblMP", false);
                        }
                        break;
                    case CrashReportID.SumSt:
                        if (!string.IsNullOrEmpty(_QuickFilter))
                        {
                            fields.Add("QuickFilterLabel", true);
                        }
                        fields.Add("unlocatedCrash", this.UnlocatedCrashesIncluded);
                        fields.Add("LabelUN", this.UnlocatedCrashesIncluded);
                        // Reading this map for SumSt, SumStCtlSec, SumStInt or SumStPR sets
                        // Options.IncludeCoverSheet to true. No path here sets it back to false.
                        this.Options.IncludeCoverSheet = true;
                        break;
                    case CrashReportID.SumStCtlSec:
                    case CrashReportID.SumStInt:
                    case CrashReportID.SumStPR:
                        this.Options.IncludeCoverSheet = true;
                        break;
                }

                return fields;
            }
        }

        /// <summary>
        /// Maps each subreport name to a byte index, and reports outside the listed cases get an
        /// empty map. Single-subreport reports and SegRank_PerMile's Stats use index 1, SumChar
        /// numbers its four subreports 0 to 3, and SumDirYr numbers its two 0 and 1.
        /// </summary>
        public override Dictionary<string, byte> SubreportDataSourceIndexes
        {
            get
            {
                var subreports = new Dictionary<string, byte>();
                Enum.TryParse(Options.ReportID, true, out CrashReportID reportID);
                switch (reportID)
                {
                    case CrashReportID.SCR_Int:
                    case CrashReportID.SCR_IntYr:
                    case CrashReportID.SCR_Mp:
                    case CrashReportID.SCR_Mp_Det:
                    case CrashReportID.SCR_OneLine:
                    case CrashReportID.SCR_PR:
                    case CrashReportID.SumStCtlSec:
                    case CrashReportID.SumStInt:
                        subreports.Add("Subreport", 1);
                        break;
                    case CrashReportID.SegRank_PerMile:
                        subreports.Add("Stats", 1);
                        break;
                    case CrashReportID.SumChar:
                        subreports.Add("Subreport_CrashType", 0);
                        subreports.Add("Subreport_Condition", 1);
                        subreports.Add("Subreport_Lighting", 2);
                        subreports.Add("Subreport_Severity", 3);
                        break;
                    case CrashReportID.SumDirYr:
                        subreports.Add("Subreport_SumDirYr_Dir", 0);
                        subreports.Add("SubReport_SumDirYr_Yr", 1);
                        break;
                }

                return subreports;
            }
        }
    }
}
