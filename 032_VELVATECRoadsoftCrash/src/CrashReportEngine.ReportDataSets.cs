/*
 * Builds the data behind each crash report by turning a report ID into a call to one stored
 * procedure, whose result becomes ReportDataSet. GenerateReportDataSet parses the ID, clears
 * QuickFilter and hands the connection to one generator per report, then judges success by whether
 * the first returned table has rows. The generators share state set elsewhere: the user's date
 * range, route or control-section selection, intersection point and radius, animal-crash setting
 * and ranking sort options. The ranking reports resolve display sort names through
 * _SortColumnsByReportID and build a parameter list that grows when a second sort key is chosen. A
 * few generators also set UnlocatedCrashesIncluded from the filter flag.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

using VELVATEC.Common.DB.DALUtils;
using DALRINOR.Common.Extensions.PCL;
using VELVATEC.Roadsoft.Core.Reports;
namespace VELVATEC.Roadsoft.Crash
{
    public partial class CrashReportEngine : ReportEngine
    {
        #region Overrides

        /// <summary>
        /// Entry point the base ReportEngine overrides here. It takes the report ID as text, runs
        /// the matching generator and tells the caller whether the report has anything to show.
        /// isFiltered goes to every generator except SCR_Network, which is given only the
        /// connection.
        /// </summary>
        protected override bool GenerateReportDataSet(string reportID, SqlConnection connection, bool isFiltered)
        {
            CrashReportID reportId;
            // The parse ignores case, so "sevtab" selects SevTab. Text that names no CrashReportID
            // member returns false at once, before QuickFilter or ReportDataSet are touched.
            if (!System.Enum.TryParse<CrashReportID>(reportID, true, out reportId))
            {
                return false;
            }

            // Cleared on every call whose ID parses, so a quick filter left by an earlier report
            // does not carry into this one. No generator in this file sets it again.
            QuickFilter = "";

            // Each case makes exactly one generator call. The generators return nothing and store
            // their result in ReportDataSet, so the outcome is read from that property after the
            // switch.
            switch (reportId)
            {
                case CrashReportID.Alch:
                    GenerateReportDataSet_Alch(connection, isFiltered);
                    break;
                case CrashReportID.AlchCtlSec:
                    GenerateReportDataSet_AlchCtlSec(connection, isFiltered);
                    break;
                case CrashReportID.CurveRank:
                    GenerateReportDataSet_CurveRank(connection, isFiltered);
                    break;
                case CrashReportID.IntRank:
                    GenerateReportDataSet_IntRank(connection, isFiltered);
                    break;
                case CrashReportID.IntchgRank:
                    GenerateReportDataSet_IntchgRank(connection, isFiltered);
                    break;
                case CrashReportID.OneLineListing:
                    GenerateReportDataSet_OneLineListing(connection, isFiltered);
                    break;
                case CrashReportID.SCR_CtlSec:
                    GenerateReportDataSet_SCR_CtlSec(connection, isFiltered);
                    break;
                // Both IDs share one generator. They receive identical data from the same
                // procedure with the same parameters.
                case CrashReportID.SCR_Int:
                case CrashReportID.SCR_IntYr:
                    GenerateReportDataSet_SCR_Int(connection, isFiltered);
                    break;
                case CrashReportID.SCR_Mp:
                    GenerateReportDataSet_SCR_Mp(connection, isFiltered);
                    break;
                case CrashReportID.SCR_Mp_Det:
                    GenerateReportDataSet_SCR_Mp_Det(connection, isFiltered);
                    break;
                case CrashReportID.SCR_MpCtlSec:
                    GenerateReportDataSet_SCR_MpCtlSec(connection, isFiltered);
                    break;
                case CrashReportID.SCR_Mp_DetCtlSec:
                    GenerateReportDataSet_SCR_Mp_DetCtlSec(connection, isFiltered);
                    break;
                // The only branch without isFiltered. The network generator always runs over every
                // crash in the user's date range, as its own comment notes.
                case CrashReportID.SCR_Network:
                    GenerateReportDataSet_SCR_Network(connection);
                    break;
                case CrashReportID.SCR_OneLine:
                    GenerateReportDataSet_SCR_OneLine(connection, isFiltered);
                    break;
                case CrashReportID.SCR_PR:
                    GenerateReportDataSet_SCR_PR(connection, isFiltered);
                    break;
                case CrashReportID.SegRank:
                    GenerateReportDataSet_SegRank(connection, isFiltered);
                    break;
                case CrashReportID.SegRank_PerMile:
                    GenerateReportDataSet_SegRank_PerMile(connection, isFiltered);
                    break;
                case CrashReportID.SevTab:
                    GenerateReportDataSet_SevTab(connection, isFiltered);
                    break;
                case CrashReportID.SumChar:
                    GenerateReportDataSet_SumChar(connection, isFiltered);
                    break;
                case CrashReportID.SumDirYr:
                    GenerateReportDataSet_SumDirYr(connection, isFiltered);
                    break;
                case CrashReportID.SumSt:
                    GenerateReportDataSet_SumSt(connection, isFiltered);
                    break;
                case CrashReportID.SumStCtlSec:
                    GenerateReportDataSet_SumStCtlSec(connection, isFiltered);
                    break;
                case CrashReportID.SumStInt:
                    GenerateReportDataSet_SumStInt(connection, isFiltered);
                    break;
                case CrashReportID.SumStPR:
                    GenerateReportDataSet_SumStPR(connection, isFiltered);
                    break;
                case CrashReportID.Unloc:
                    GenerateReportDataSet_Unloc(connection, isFiltered);
                    break;
            }


            // Returns true only when ReportDataSet exists, holds at least one table and that first
            // table has one or more rows. The && chain stops at the first failed test, so a null
            // ReportDataSet returns false without reading Tables. Example: two tables come back,
            // the first empty and the second with 10 rows; the result is false, because only
            // Tables[0] is checked.
            return ReportDataSet != null && ReportDataSet.Tables.Count > 0 && ReportDataSet.Tables[0].Rows.Count > 0;
        }

        /// <summary>
        /// Alch report. It sends the filter flag, the user's date range and the animal-crash
        /// setting, with the standard DAL.AttemptCount. Every argument after the command timeout is
        /// a parameter name followed immediately by its value. Pairs appear in different orders
        /// across generators (here the dates come before the animal flag), but each name must stay
        /// directly before its own value.
        /// </summary>
        private void GenerateReportDataSet_Alch(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = Procs.GetDataSet(
                                              connection
                                            , "dbo.CRASHRPT_Alch"
                                            , DAL.AttemptCount
                                            , DAL.CommandTimeout
                                            , "@IsFiltered", isFiltered
                                            , "@DateFrom", _MinUserCrashDate
                                            , "@DateTo", _MaxUserCrashDate
                                            , "@IncludeAnimalCrashes", _CrashModuleManager.AnimalCrashesIncluded
                                            );
        }

        /// <summary>
        /// Sends exactly the same parameters as Alch, but to the control-section procedure. The two
        /// reports therefore differ only in which procedure builds them.
        /// </summary>
        private void GenerateReportDataSet_AlchCtlSec(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = Procs.GetDataSet(
                                              connection
                                            , "dbo.CRASHRPT_AlchCtlSec"
                                            , DAL.AttemptCount
                                            , DAL.CommandTimeout
                                            , "@IsFiltered", isFiltered
                                            , "@DateFrom", _MinUserCrashDate
                                            , "@DateTo", _MaxUserCrashDate
                                            , "@IncludeAnimalCrashes", _CrashModuleManager.AnimalCrashesIncluded
                                            );
        }

        /// <summary>
        /// CurveRank report. It resolves up to two sort columns, then sends them with the user's
        /// thresholds, minimum segment length and top-N settings. Unlike the plain generators it is
        /// internal, so other code in the assembly can call it directly as well as through the
        /// switch.
        /// </summary>
        internal void GenerateReportDataSet_CurveRank(SqlConnection connection, bool isFiltered)
        {
            // Both sort keys start as "None". orderBy1 is always sent, so "None" reaches the
            // procedure when the user picked no first column. orderBy2 is only sent when a real
            // second column was chosen.
            string orderBy1 = "None";
            string orderBy2 = "None";

            // Maps a display column name to the key sent to the procedure. When the map exists and
            // the CurveRank entry holds the name, the mapped value is used. Otherwise the name is
            // passed through unchanged. Example: with "Total" mapped to "TotCrashes", orderBy1
            // becomes "TotCrashes"; if "Total" is unmapped, or the map is null, it stays "Total".
            // Unlike the second column, a first column of "None" is not screened out here.
            if (!_CurveRankSortCol1.IsNullOrEmpty())
            {
                if (_SortColumnsByReportID != null)
                {
                    if (_SortColumnsByReportID[CrashReportID.CurveRank.ToString()].ContainsKey(_CurveRankSortCol1))
                    {
                        orderBy1 = _SortColumnsByReportID[CrashReportID.CurveRank.ToString()][_CurveRankSortCol1];
                    }
                    else
                    {
                        orderBy1 = _CurveRankSortCol1;
                    }
                }
                else
                {
                    orderBy1 = _CurveRankSortCol1;
                }
            }

            // A List is used instead of a fixed argument list because the second sort pair is
            // appended only conditionally. Names and values alternate, which ToArray preserves.
            // @OrderBy1Asc is true only for SortOrder.Ascending; any other SortOrder value sends
            // false.
            List<object> procParams = new List<object> { "@IsFiltered"          , isFiltered
                                                        , "@IncludeAnimalCrashes", _CrashModuleManager.AnimalCrashesIncluded
                                                        , "@DateFrom"           , _MinUserCrashDate
                                                        , "@DateTo"             , _MaxUserCrashDate
                                                        , "@MinLen"             , _UserMinSegLength
                                                        , "@tcpdo"              , _UserTCPDO
                                                        , "@tcia"               , _UserTCIA
                                                        , "@tcfa"               , _UserTCFA
                                                        , "@OrderBy1"           , orderBy1
                                                        , "@OrderBy1Asc"        , _CurveRankSortDir1 == SortOrder.Ascending
                                                        };

            // The second key is skipped when it is empty or literally "None". In that case the
            // procedure gets no @OrderBy2 or @OrderBy2Asc pair at all, rather than a "None" value.
            // The lookup follows the same mapped-or-raw rule as the first key.
            if (!_CurveRankSortCol2.IsNullOrEmpty() && _CurveRankSortCol2 != "None")
            {
                if (_SortColumnsByReportID != null)
                {
                    if (_SortColumnsByReportID[CrashReportID.CurveRank.ToString()].ContainsKey(_CurveRankSortCol2))
                    {
                        orderBy2 = _SortColumnsByReportID[CrashReportID.CurveRank.ToString()][_CurveRankSortCol2];
                    }
                    else
                    {
                        orderBy2 = _CurveRankSortCol2;
                    }
                }
                else
                {
                    orderBy2 = _CurveRankSortCol2;
                }

                // Appended as two complete name/value pairs. Adding a name without its value would
                // shift every later pair by one and misalign the top-N settings.
                procParams.Add("@OrderBy2");
                procParams.Add(orderBy2);
                procParams.Add("@OrderBy2Asc");
                procParams.Add(_CurveRankSortDir2 == SortOrder.Ascending);
            }

            // The top-N settings go last, so their position follows the optional second sort pair.
            // The flag after _CurveRankTopN is true only when _CurveRankTopWhat is Percent.
            procParams.Add("@TopN");
            procParams.Add(_CurveRankTopN);
            procParams.Add("TopPct");
            procParams.Add(_CurveRankTopWhat == CurveRankTopWhatUnit.Percent);

            // ToArray flattens the list into the variable arguments GetDataSet takes after the
            // timeout, the same shape the other generators pass inline. The returned DataSet
            // replaces whatever ReportDataSet held.
            ReportDataSet = Procs.GetDataSet(connection, "dbo.CRASH_CurveRank", DAL.AttemptCount, DAL.CommandTimeout, procParams.ToArray());
        }

        /// <summary>
        /// IntRank report. It follows the CurveRank pattern but sends the user's intersection
        /// radius in place of a minimum length, and resolves names under the IntRank entry of the
        /// sort map.
        /// </summary>
        internal void GenerateReportDataSet_IntRank(SqlConnection connection, bool isFiltered)
        {
            string orderBy1 = "None";
            string orderBy2 = "None";

            // Only the IntRank entry of the map is consulted. A name missing from that entry is
            // sent as typed, which also happens when no map exists.
            if (!_IntRankSortCol1.IsNullOrEmpty())
            {
                if (_SortColumnsByReportID != null)
                {
                    if (_SortColumnsByReportID[CrashReportID.IntRank.ToString()].ContainsKey(_IntRankSortCol1))
                    {
                        orderBy1 = _SortColumnsByReportID[CrashReportID.IntRank.ToString()][_IntRankSortCol1];
                    }
                    else
                    {
                        orderBy1 = _IntRankSortCol1;
                    }
                }
                else
                {
                    orderBy1 = _IntRankSortCol1;
                }
            }

            // @Radius carries _UserIntRadius, the same field SCR_Int, SCR_OneLine and SumStInt
            // send alongside an intersection point ID.
            List<object> procParams = new List<object> { "@IsFiltered"          , isFiltered
                                                        , "@IncludeAnimalCrashes", _CrashModuleManager.AnimalCrashesIncluded
                                                        , "@DateFrom"           , _MinUserCrashDate
                                                        , "@DateTo"             , _MaxUserCrashDate
                                                        , "@Radius"             , _UserIntRadius
                                                        , "@tcpdo"              , _UserTCPDO
                                                        , "@tcia"               , _UserTCIA
                                                        , "@tcfa"               , _UserTCFA
                                                        , "@OrderBy1"           , orderBy1
                                                        , "@OrderBy1Asc"        , _IntRankSortDir1 == SortOrder.Ascending
                                                        };

            // Same screening as CurveRank: an empty or "None" second column leaves the second sort
            // pair out of the call entirely.
            if (!_IntRankSortCol2.IsNullOrEmpty() && _IntRankSortCol2 != "None")
            {
                if (_SortColumnsByReportID != null)
                {
                    if (_SortColumnsByReportID[CrashReportID.IntRank.ToString()].ContainsKey(_IntRankSortCol2))
                    {
                        orderBy2 = _SortColumnsByReportID[CrashReportID.IntRank.ToString()][_IntRankSortCol2];
                    }
                    else
                    {
                        orderBy2 = _IntRankSortCol2;
                    }
                }
                else
                {
                    orderBy2 = _IntRankSortCol2;
                }

                procParams.Add("@OrderBy2");
                procParams.Add(orderBy2);
                procParams.Add("@OrderBy2Asc");
                procParams.Add(_IntRankSortDir2 == SortOrder.Ascending);
            }

            // The top-N pair comes after any second sort pair. The percent flag is true only for
            // IntRankTopWhatUnit.Percent.
            procParams.Add("@TopN");
            procParams.Add(_IntRankTopN);
            procParams.Add("@TopPct");
            procParams.Add(_IntRankTopWhat == IntRankTopWhatUnit.Percent);

            // Calls the CRASH_ procedure rather than a CRASHRPT_ one, with the standard attempt
            // count.
            ReportDataSet = Procs.GetDataSet(connection, "dbo.CRASH_IntRank", DAL.AttemptCount, DAL.CommandTimeout, procParams.ToArray());
        }

        /// <summary>
        /// IntchgRank report. It asks the view manager for an interchange load before building
        /// parameters, then ranks using the same sort-resolution scheme keyed on IntchgRank. It
        /// also sends the user's choice on including interchange influence areas.
        /// </summary>
        internal void GenerateReportDataSet_IntchgRank(SqlConnection connection, bool isFiltered)
        {
            // Issued before anything else in this method, so the request is made even when the
            // procedure later returns no rows.
            _CrashModuleManager.ViewManager.RequestInterchangeLoad();

            string orderBy1 = "None";
            string orderBy2 = "None";

            // Resolves the first sort column through the IntchgRank entry of the map, or falls
            // back to the name as typed.
            if (!_IntchgRankSortCol1.IsNullOrEmpty())
            {
                if (_SortColumnsByReportID != null)
                {
                    if (_SortColumnsByReportID[CrashReportID.IntchgRank.ToString()].ContainsKey(_IntchgRankSortCol1))
                    {
                        orderBy1 = _SortColumnsByReportID[CrashReportID.IntchgRank.ToString()][_IntchgRankSortCol1];
                    }
                    else
                    {
                        orderBy1 = _IntchgRankSortCol1;
                    }
                }
                else
                {
                    orderBy1 = _IntchgRankSortCol1;
                }
            }

            // @IncludeInfluenceArea comes from _UserIncludeInterchangeInfluenceAreas, a parameter
            // only this ranking report sends.
            List<object> procParams = new List<object> { "@IsFiltered"            , isFiltered
                                                        , "@IncludeInfluenceArea" , _UserIncludeInterchangeInfluenceAreas
                                                        , "@IncludeAnimalCrashes" , _CrashModuleManager.AnimalCrashesIncluded
                                                        , "@DateFrom"             , _MinUserCrashDate
                                                        , "@DateTo"               , _MaxUserCrashDate
                                                        , "@tcpdo"                , _UserTCPDO
                                                        , "@tcia"                 , _UserTCIA
                                                        , "@tcfa"                 , _UserTCFA
                                                        , "@OrderBy1"             , orderBy1
                                                        , "@OrderBy1Asc"          , _IntchgRankSortDir1 == SortOrder.Ascending
                                                        , "@InterchangeType"      , "'All'" // there was never a dialog implemented to set this value
                                                        };

            // An empty or "None" second column adds no second sort pair, so the list keeps its
            // initial eleven pairs plus the two top-N pairs added below.
            if (!_IntchgRankSortCol2.IsNullOrEmpty() && _IntchgRankSortCol2 != "None")
            {
                if (_SortColumnsByReportID != null)
                {
                    if (_SortColumnsByReportID[CrashReportID.IntchgRank.ToString()].ContainsKey(_IntchgRankSortCol2))
                    {
                        orderBy2 = _SortColumnsByReportID[CrashReportID.IntchgRank.ToString()][_IntchgRankSortCol2];
                    }
                    else
                    {
                        orderBy2 = _IntchgRankSortCol2;
                    }
                }
                else
                {
                    orderBy2 = _IntchgRankSortCol2;
                }

                procParams.Add("@OrderBy2");
                procParams.Add(orderBy2);
                procParams.Add("@OrderBy2Asc");
                procParams.Add(_IntchgRankSortDir2 == SortOrder.Ascending);
            }

            // The top-N settings are appended after the optional sort pair, as in the other
            // ranking generators.
            procParams.Add("@TopN");
            procParams.Add(_IntchgRankTopN);
            procParams.Add("TopPct");
            procParams.Add(_IntchgRankTopWhat == IntchgRankTopWhatUnit.Percent);

            // As with the other ranking reports, the flattened list becomes GetDataSet's trailing
            // arguments.
            ReportDataSet = Procs.GetDataSet(connection, "dbo.CRASH_IntchgRank", DAL.AttemptCount, DAL.CommandTimeout, procParams.ToArray());
        }

        /// <summary>
        /// One-line listing for a stretch of route: _UserPR.PRNo selects the route and _UserBmp to
        /// _UserEmp the milepoint span. _UserPR must be set before this runs, since its PRNo is
        /// read directly.
        /// </summary>
        private void GenerateReportDataSet_OneLineListing(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = Procs.GetDataSet(   
                                              connection
                                            , "dbo.CRASHRPT_OneLineListing"
                                            , DAL.AttemptCount
                                            , DAL.CommandTimeout  
                                            , "@IsFiltered", isFiltered
                                            , "@IncludeAnimalCrashes", _CrashModuleManager.AnimalCrashesIncluded
                                            , "@DateFrom", _MinUserCrashDate
                                            , "@DateTo", _MaxUserCrashDate
                                            , "@PRNo", _UserPR.PRNo
                                            , "@Bmp", _UserBmp
                                            , "@Emp", _UserEmp
                                            );
        }

        /// <summary>
        /// Single-crash report at an intersection, located by point ID and radius. It uses
        /// DAL.ShortAttemptCount rather than the standard attempt count.
        /// </summary>
        private void GenerateReportDataSet_SCR_Int(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = Procs.GetDataSet(   
                                              connection
                                            , "dbo.CRASHRPT_SCR_Int"
                                            , DAL.ShortAttemptCount
                                            , DAL.CommandTimeout  
                                            , "@IsFiltered", isFiltered
                                            , "@IncludeAnimalCrashes", _CrashModuleManager.AnimalCrashesIncluded
                                            , "@DateFrom", _MinUserCrashDate
                                            , "@DateTo", _MaxUserCrashDate
                                            , "@PtID", _UserIntPtID
                                            , "@Radius", _UserIntRadius
                                            );
        }

        /// <summary>
        /// Report on a route milepoint span, built from the same route and milepoint fields as the
        /// one-line listing, with the short attempt count.
        /// </summary>
        private void GenerateReportDataSet_SCR_Mp(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = Procs.GetDataSet(  
                                             connection
                                           , "dbo.CRASHRPT_SCR_Mp"
                                           , DAL.ShortAttemptCount
                                           , DAL.CommandTimeout
                                           , "@IsFiltered", isFiltered
                                           , "@IncludeAnimalCrashes", _CrashModuleManager.AnimalCrashesIncluded
                                           , "@DateFrom", _MinUserCrashDate
                                           , "@DateTo", _MaxUserCrashDate
                                           , "@PRNo", _UserPR.PRNo
                                           , "@Bmp", _UserBmp
                                           , "@Emp", _UserEmp
                                           );
        }

        /// <summary>
        /// Detailed variant of SCR_Mp. Parameters and attempt count are identical; only the
        /// procedure differs.
        /// </summary>
        private void GenerateReportDataSet_SCR_Mp_Det(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = Procs.GetDataSet(
                                              connection
                                            , "dbo.CRASHRPT_SCR_Mp_Det"
                                            , DAL.ShortAttemptCount
                                            , DAL.CommandTimeout
                                            , "@IsFiltered", isFiltered
                                            , "@IncludeAnimalCrashes", _CrashModuleManager.AnimalCrashesIncluded
                                            , "@DateFrom", _MinUserCrashDate
                                            , "@DateTo", _MaxUserCrashDate
                                            , "@PRNo", _UserPR.PRNo
                                            , "@Bmp", _UserBmp
                                            , "@Emp", _UserEmp
                                            );
        }

        private void GenerateReportDataSet_SCR_MpCtlSec(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = Procs.GetDataSet(
                                              connection
                                            , "dbo.CRASHRPT_SCR_MpCtlSec"
                                            , DAL.AttemptCount
                                            , DAL.CommandTimeout
                                            , "@IsFiltered", isFiltered
                                            , "@IncludeAnimalCrashes", _CrashModuleManager.AnimalCrashesIncluded
                                            , "@DateFrom", _MinUserCrashDate
                                            , "@DateTo", _MaxUserCrashDate
                                            , "@CtlSec", _UserCtlSec
                                            , "@CSBmp", _UserBmp
                                            , "@CSEmp", _UserEmp
                                            );
        }

        /// <summary>
        /// Detailed control-section variant. It sends the same parameters as SCR_MpCtlSec to a
        /// different procedure.
        /// </summary>
        private void GenerateReportDataSet_SCR_Mp_DetCtlSec(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = Procs.GetDataSet(
                                              connection
                                            , "dbo.CRASHRPT_SCR_Mp_DetCtlSec"
                                            , DAL.AttemptCount
                                            , DAL.CommandTimeout
                                            , "@IsFiltered", isFiltered
                                            , "@IncludeAnimalCrashes", _CrashModuleManager.AnimalCrashesIncluded
                                            , "@DateFrom", _MinUserCrashDate
                                            , "@DateTo", _MaxUserCrashDate
                                            , "@CtlSec", _UserCtlSec
                                            , "@CSBmp", _UserBmp
                                            , "@CSEmp", _UserEmp
                                            );
        }

        /// <summary>
        /// Network report. It has no filter flag, and only the reference type decides how the
        /// procedure groups results.
        /// </summary>
        private void GenerateReportDataSet_SCR_Network(SqlConnection connection)
        {
            // the report is run with all possible crashes selected;
            // Crash Network selection is limited in CrashReportViewer.GetSelectedCrashEntitiesGroupedByNetwork()

            bool isCtlSecRef = false;

            // An exact, case-sensitive string match. Any other _RefType, including null, leaves
            // isCtlSecRef false, so the procedure is told the reference is not a control section.
            if (_RefType == "Control Section")
            {
                isCtlSecRef = true;
            }

            ReportDataSet = Procs.GetDataSet(
                                              connection
                                            , "dbo.CRASHRPT_SCR_Network"
                                            , DAL.AttemptCount
                                            , DAL.CommandTimeout
                                            , "@DateFrom", _MinUserCrashDate
                                            , "@DateTo", _MaxUserCrashDate
                                            , "@IsCtlSecRef", isCtlSecRef
                                            , "@IncludeAnimalCrashes", _CrashModuleManager.AnimalCrashesIncluded
                                            );
        }

        /// <summary>
        /// Sends the same point ID and radius as SCR_Int, to the one-line procedure.
        /// </summary>
        private void GenerateReportDataSet_SCR_OneLine(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = Procs.GetDataSet(
                                              connection
                                            , "dbo.CRASHRPT_SCR_OneLine"
                                            , DAL.ShortAttemptCount
                                            , DAL.CommandTimeout
                                            , "@IsFiltered", isFiltered
                                            , "@IncludeAnimalCrashes", _CrashModuleManager.AnimalCrashesIncluded
                                            , "@DateFrom", _MinUserCrashDate
                                            , "@DateTo", _MaxUserCrashDate
                                            , "@PtID", _UserIntPtID
                                            , "@Radius", _UserIntRadius
                                            );
        }

        /// <summary>
        /// Covers a whole control section. Only _UserCtlSec locates it, with no milepoint span.
        /// </summary>
        private void GenerateReportDataSet_SCR_CtlSec(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = Procs.GetDataSet(
                                              connection
                                            , "dbo.CRASHRPT_SCR_CtlSec"
                                            , DAL.AttemptCount
                                            , DAL.CommandTimeout
                                            , "@IsFiltered", isFiltered
                                            , "@IncludeAnimalCrashes", _CrashModuleManager.AnimalCrashesIncluded
                                            , "@DateFrom", _MinUserCrashDate
                                            , "@DateTo", _MaxUserCrashDate
                                            , "@CtlSec", _UserCtlSec
                                            );

        }

        /// <summary>
        /// Covers a whole route: only _UserPR.PRNo is sent, with no milepoint span.
        /// </summary>
        private void GenerateReportDataSet_SCR_PR(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = Procs.GetDataSet(
                                              connection
                                            , "dbo.CRASHRPT_SCR_PR"
                                            , DAL.ShortAttemptCount
                                            , DAL.CommandTimeout
                                            , "@IsFiltered", isFiltered
                                            , "@IncludeAnimalCrashes", _CrashModuleManager.AnimalCrashesIncluded
                                            , "@DateFrom", _MinUserCrashDate
                                            , "@DateTo", _MaxUserCrashDate
                                            , "@PRNo", _UserPR.PRNo
                                            );
        }

        internal void GenerateReportDataSet_SegRank(SqlConnection connection, bool isFiltered)
        {
            string orderBy1 = "None";
            string orderBy2 = "None";

            // Resolves the first sort column through the SegRank entry of the map, or keeps the
            // name as typed.
            if (!_SegRankSortCol1.IsNullOrEmpty())
            {
                if (_SortColumnsByReportID != null)
                {
                    if (_SortColumnsByReportID[CrashReportID.SegRank.ToString()].ContainsKey(_SegRankSortCol1))
                    {
                        orderBy1 = _SortColumnsByReportID[CrashReportID.SegRank.ToString()][_SegRankSortCol1];
                    }
                    else
                    {
                        orderBy1 = _SegRankSortCol1;
                    }
                }
                else
                {
                    orderBy1 = _SegRankSortCol1;
                }
            }

            // @MinLen is the literal 0 here, so the user's minimum segment length never reaches
            // this procedure.
            List<object> procParams = new List<object> { "@IsFiltered"          , isFiltered
                                                        , "@IncludeAnimalCrashes", _CrashModuleManager.AnimalCrashesIncluded
                                                        , "@DateFrom"           , _MinUserCrashDate
                                                        , "@DateTo"             , _MaxUserCrashDate
                                                        , "@MinLen"             , 0
                                                        , "@tcpdo"              , _UserTCPDO
                                                        , "@tcia"               , _UserTCIA
                                                        , "@tcfa"               , _UserTCFA
                                                        , "@OrderBy1"           , orderBy1
                                                        , "@OrderBy1Asc"        , _SegRankSortDir1 == SortOrder.Ascending
                                                        };

            // An empty or "None" second column leaves out the second sort pair.
            if (!_SegRankSortCol2.IsNullOrEmpty() && _SegRankSortCol2 != "None")
            {
                if (_SortColumnsByReportID != null)
                {
                    if (_SortColumnsByReportID[CrashReportID.SegRank.ToString()].ContainsKey(_SegRankSortCol2))
                    {
                        orderBy2 = _SortColumnsByReportID[CrashReportID.SegRank.ToString()][_SegRankSortCol2];
                    }
                    else
                    {
                        orderBy2 = _SegRankSortCol2;
                    }
                }
                else
                {
                    orderBy2 = _SegRankSortCol2;
                }

                procParams.Add("@OrderBy2");
                procParams.Add(orderBy2);
                procParams.Add("@OrderBy2Asc");
                procParams.Add(_SegRankSortDir2 == SortOrder.Ascending);
            }

            // The top-N pair follows any second sort pair. The flag is true only for
            // SegRankTopWhatUnit.Percent.
            procParams.Add("@TopN");
            procParams.Add(_SegRankTopN);
            procParams.Add("TopPct");
            procParams.Add(_SegRankTopWhat == SegRankTopWhatUnit.Percent);

            ReportDataSet = Procs.GetDataSet(connection, "dbo.CRASH_SegRank", DAL.AttemptCount, DAL.CommandTimeout, procParams.ToArray());
        }

        /// <summary>
        /// Per-mile segment ranking. Unlike the other ranking generators, it reads sort keys
        /// straight from _SortColumnsByReportID with no null check and no fallback to the raw name.
        /// The map, its SegRank_PerMile entry and the chosen column names must therefore already be
        /// present when this runs.
        /// </summary>
        private void GenerateReportDataSet_SegRank_PerMile(SqlConnection connection, bool isFiltered)
        {
            List<object> procParams = new List<object> { "@IsFiltered"          , isFiltered
                                                        , "@IncludeAnimalCrashes", _CrashModuleManager.AnimalCrashesIncluded
                                                        , "@DateFrom"           , _MinUserCrashDate
                                                        , "@DateTo"             , _MaxUserCrashDate
                                                        , "@MinLen"             , _UserMinSegLength
                                                        , "@tcpdo"              , _UserTCPDO
                                                        , "@tcia"               , _UserTCIA
                                                        , "@tcfa"               , _UserTCFA
                                                        , "@OrderBy1"           , _SortColumnsByReportID[CrashReportID.SegRank_PerMile.ToString()][_SegRank_PerMileSortCol1]
                                                        , "@OrderBy1Asc"        , _SegRank_PerMileSortDir1 == SortOrder.Ascending
                                                        };

            // Only the literal "None" skips the second key here. An empty second column would
            // still be looked up in the map.
            if (_SegRank_PerMileSortCol2 != "None")
            {
                procParams.Add("@OrderBy2");
                procParams.Add(_SortColumnsByReportID[CrashReportID.SegRank_PerMile.ToString()][_SegRank_PerMileSortCol2]);
                procParams.Add("@OrderBy2Asc");
                procParams.Add(_SegRank_PerMileSortDir2 == SortOrder.Ascending);
            }

            procParams.Add("@TopN");
            procParams.Add(_SegRank_PerMileTopN);
            procParams.Add("TopPct");
            procParams.Add(_SegRank_PerMileTopWhat == SegRank_PerMileTopWhatUnit.Percent);
                                                        
            // Uses DAL.ShortAttemptCount and a CRASHRPT_ procedure, where the other ranking
            // generators use the standard attempt count and CRASH_ procedures.
            ReportDataSet = Procs.GetDataSet(   
                                              connection
                                            , "dbo.CRASHRPT_SegRank_PerMile"
                                            , DAL.ShortAttemptCount
                                            , DAL.CommandTimeout
                                            , procParams.ToArray()
                                            );


        }

        /// <summary>
        /// Sets UnlocatedCrashesIncluded to the opposite of the filter flag before fetching: a
        /// filtered run sets it false, an unfiltered run true. In this file only SevTab, SumChar
        /// and SumSt assign it; the other generators leave whatever value it already had.
        /// </summary>
        private void GenerateReportDataSet_SevTab(SqlConnection connection, bool isFiltered)
        {
            UnlocatedCrashesIncluded = !isFiltered;

            ReportDataSet = Procs.GetDataSet(
                                              connection
                                            , "dbo.CRASHRPT_SeverityTabulation"
                                            , DAL.AttemptCount
                                            , DAL.CommandTimeout
                                            , "@IsFiltered", isFiltered
                                            , "@IncludeAnimalCrashes", _CrashModuleManager.AnimalCrashesIncluded
                                            , "@DateFrom", _MinUserCrashDate
                                            , "@DateTo", _MaxUserCrashDate
                                            , "@PRNo", _UserPR.PRNo
                                            , "@Bmp", _UserBmp
                                            , "@Emp", _UserEmp
                                            );
        }

        /// <summary>
        /// Same route, milepoint, date and animal parameters as SevTab, but with
        /// DAL.LongAttemptCount, and the same unlocated-crash rule.
        /// </summary>
        private void GenerateReportDataSet_SumChar(SqlConnection connection, bool isFiltered)
        {
            UnlocatedCrashesIncluded = !isFiltered;

            ReportDataSet = Procs.GetDataSet(
                                              connection
                                            , "dbo.CRASHRPT_SumChar"
                                            , DAL.LongAttemptCount
                                            , DAL.CommandTimeout
                                            , "@IsFiltered", isFiltered
                                            , "@IncludeAnimalCrashes", _CrashModuleManager.AnimalCrashesIncluded
                                            , "@DateFrom", _MinUserCrashDate
                                            , "@DateTo", _MaxUserCrashDate
                                            , "@PRNo", _UserPR.PRNo
                                            , "@Bmp", _UserBmp
                                            , "@Emp", _UserEmp
                                            );
        }

        /// <summary>
        /// Holds the procedure name in a local. It sends the route and milepoint span like SevTab,
        /// with the animal-crash flag as the last pair and the short attempt count.
        /// </summary>
        private void GenerateReportDataSet_SumDirYr(SqlConnection connection, bool isFiltered)
        {
            string methodName = "dbo.CRASHRPT_SumDirYr";

            ReportDataSet = Procs.GetDataSet(
                                              connection
                                            , methodName
                                            , DAL.ShortAttemptCount
                                            , DAL.CommandTimeout
                                            , "@IsFiltered", isFiltered
                                            , "@DateFrom", _MinUserCrashDate
                                            , "@DateTo", _MaxUserCrashDate
                                            , "@PRNo", _UserPR.PRNo
                                            , "@Bmp", _UserBmp
                                            , "@Emp", _UserEmp
                                            , "@IncludeAnimalCrashes", _CrashModuleManager.AnimalCrashesIncluded
                                            );
        }

        /// <summary>
        /// Base summary. It sends only the filter flag, the dates and the animal-crash setting, and
        /// sets UnlocatedCrashesIncluded. The next three generators call this same procedure with
        /// extra location pairs.
        /// </summary>
        private void GenerateReportDataSet_SumSt(SqlConnection connection, bool isFiltered)
        {
            UnlocatedCrashesIncluded = !isFiltered;

            ReportDataSet = Procs.GetDataSet(
                                              connection
                                            , "dbo.CRASHRPT_SumSt"
                                            , DAL.AttemptCount
                                            , DAL.CommandTimeout
                                            , "@IsFiltered", isFiltered
                                            , "@IncludeAnimalCrashes", _CrashModuleManager.AnimalCrashesIncluded
                                            , "@DateFrom", _MinUserCrashDate
                                            , "@DateTo", _MaxUserCrashDate
                                            );
        }

        private void GenerateReportDataSet_SumStCtlSec(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = Procs.GetDataSet(
                                              connection
                                            , "dbo.CRASHRPT_SumSt"
                                            , DAL.ShortAttemptCount
                                            , DAL.CommandTimeout
                                            , "@IsFiltered", isFiltered
                                            , "@IncludeAnimalCrashes", _CrashModuleManager.AnimalCrashesIncluded
                                            , "@DateFrom", _MinUserCrashDate
                                            , "@DateTo", _MaxUserCrashDate
                                            , "@PRNo", null
                                            , "@CtlSec", _UserCtlSec);
        }

        private void GenerateReportDataSet_SumStInt(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = Procs.GetDataSet(
                                              connection
                                            , "dbo.CRASHRPT_SumSt"
                                            , DAL.ShortAttemptCount
                                            , DAL.CommandTimeout
                                            , "@IsFiltered", isFiltered
                                            , "@IncludeAnimalCrashes", _CrashModuleManager.AnimalCrashesIncluded
                                            , "@DateFrom", _MinUserCrashDate
                                            , "@DateTo", _MaxUserCrashDate
                                            , "@PtID", _UserIntPtID
                                            , "@Radius", _UserIntRadius
                                            );
        }

        private void GenerateReportDataSet_SumStPR(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = Procs.GetDataSet(
                                              connection
                                            , "dbo.CRASHRPT_SumSt"
                                            , DAL.AttemptCount
                                            , DAL.CommandTimeout
                                            , "@IsFiltered", isFiltered
                                            , "@IncludeAnimalCrashes", _CrashModuleManager.AnimalCrashesIncluded
                                            , "@DateFrom", _MinUserCrashDate
                                            , "@DateTo", _MaxUserCrashDate
                                            , "@PRNo", _UserPR.PRNo
                                            , "@CtlSec", null
                                            );
        }

        /// <summary>
        /// Unlocated-crash report. It has no filter flag: only the date range and the animal-crash
        /// setting are sent.
        /// </summary>
        private void GenerateReportDataSet_Unloc(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = Procs.GetDataSet(   
                                              connection
                                            , "dbo.CRASHRPT_Unloc"
                                            , DAL.AttemptCount
                                            , DAL.CommandTimeout  
                                            , "@DateFrom", _MinUserCrashDate
                                            , "@DateTo", _MaxUserCrashDate
                                            , "@IncludeAnimalCrashes", _CrashModuleManager.AnimalCrashesIncluded
                                            );
        }

        #endregion Overrides      
    }

}
