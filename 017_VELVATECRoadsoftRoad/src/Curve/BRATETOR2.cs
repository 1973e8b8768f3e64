/*
 * Computes a per-segment BRATETOR value, rating-year estimate, confidence and curve-fit score by
 * fitting a nonlinear deterioration curve to each road segment's rating history. The static entry
 * points choose the segments (a saved network filter, an ID list, resets, or a supplied history
 * table) and construct an instance. Each constructor reads settings through PullSettings, prepares
 * the server-side legacy filter when needed, and calls ExecuteBRATETORBuild. That method loads or
 * copies the history, splits it into chunks by segment and runs BuildBRATETOR, which fits every
 * segment group in parallel through CalculateBRATETOR (TimeShift, PinTailOn1, NLCurve). The
 * resulting rows are either bulk-saved to the database or gathered into Output. In single-segment
 * mode (_RoadMod) the history is split into treatment sections, each section is fitted, and
 * MakeSectionChain stitches the section curves together for BuildCurve to return as display data.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using System.Collections;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Road.OM;
using DALRINOR.Common.Extensions.PCL;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Roadsoft.Road.Curve.Forms;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Tatuk;
using Convert = System.Convert;
using LorlaRel.RENNORIX;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Entity.Storage.TSQL;

namespace VELVATEC.Roadsoft.Road.Curve
{
    public partial class BRATETOR
    {
        /// <summary>
        /// Holds the result of LoopBuildBRATETOR: the gathered rows when not saving, or null when
        /// the rows were written to the database. The _RoadMod path never sets it; that path keeps
        /// its results in _updates and _sections.
        /// </summary>
        private DataTable _Output;
        private ViewManager _ViewManager;
        /// <summary>
        /// Is 0 when the InferTreatments setting is "No" and 1 otherwise. It selects
        /// BuildCurveSectionHistory0 or 1, and at 1 CalculateBRATETOR first trims each segment down
        /// to its newest section.
        /// </summary>
        private int _CurveVersion;
        /// <summary>
        /// Name/value pairs for the stored procedures. ExecuteBRATETORBuild indexes items 0 to 3
        /// directly (session and layer), so those two pairs must stay first and in this order.
        /// </summary>
        private object[] _filterParms;
        /// <summary>
        /// Collects one result row per segment group from the latest BuildBRATETOR call; each call
        /// replaces the bag, so a chunk's rows must be used before the next chunk is built.
        /// </summary>
        private ConcurrentBag<DataRow> _updates;
        /// <summary>
        /// Holds one fitted model curve per CurveID found in the current chunk, built once by
        /// MakeModel and shared by every segment that uses that curve.
        /// </summary>
        private Dictionary<short, OM.Curve> _models;
        private bool _RoadMod = false;
        private bool _isPlanner = false;
        /// <summary>
        /// Holds display data per section number, filled only in _RoadMod mode by CalculateBRATETOR
        /// and then rewritten by MakeSectionChain. Its keys are the consecutive section numbers
        /// produced by BuildCurveSectionHistory.
        /// </summary>
        private ConcurrentDictionary<int, CurveDisplayData> _sections;
        /// <summary>
        /// MakeSectionChain stores here, for every section except the last, the part of its
        /// estimated curve beyond the start of the next section, or empty arrays for a single-day
        /// treatment.
        /// </summary>
        private Dictionary<int, Tuple<double[], double[]>> _tailSections;
        /// <summary>
        /// Holds the text label for each section number, filled by whichever
        /// BuildCurveSectionHistory variant runs.
        /// </summary>
        private Dictionary<int, string> _sectionLabels;
        private DataTable _SegmentHistory;
        private int _SubTypeID;
        /// <summary>
        /// Set by BuildCurveSectionHistory1 in _RoadMod mode and read by PinTailOn1.
        /// CalculateBRATETOR overrides it for one segment at a time under _priorHistoryLock,
        /// because segments are processed in parallel.
        /// </summary>
        private bool _PriorHistory = false;
        /// <summary>
        /// Holds each segment's earliest history date. It is used to decide whether a segment with
        /// a single non-treatment rating had earlier history.
        /// </summary>
        private DataTable _HistoryMinDates;
        private BRATETORSettings _Settings;
        private bool _UseRounding;
        private string _RatingYear;
        private DateTime _FiscalEnd;
        private bool _InitialFit;
        /// <summary>
        /// Parsed from the same InferTreatments text as _CurveVersion; a non-numeric value such as
        /// "No" leaves it 0. A rating rise of at least this amount starts a new section in
        /// BuildCurveSectionHistory1.
        /// </summary>
        private int _PaserThreshold;
        private bool _SinglePointMethod;
        /// <summary>
        /// Serialises the save, override and restore of _PriorHistory around PinTailOn1 across
        /// parallel CalculateBRATETOR calls.
        /// </summary>
        private readonly object _priorHistoryLock = new object();

        #region Static Convenience Functions

        /// <summary>
        /// A negative choice rebuilds the whole network (filter id 0, which clears the legacy
        /// filter), a positive one rebuilds that saved filter, and zero does nothing.
        /// </summary>
        public static void RebuildBRATETOR_ChooseNetwork(ViewManager viewmanager)
        {
            var filterSourceID = RebuildBRATETORForm.ChooseNetwork(viewmanager.CurrentView.MapLayers[RoadsoftLayerType.Road].FilterBuilder, viewmanager.HostingForm);
            if (filterSourceID < 0)
            {
                RebuildBRATETOR(viewmanager);
            }
            else if (filterSourceID > 0)
                RebuildBRATETOR_Network(viewmanager, filterSourceID);
        }

        /// <summary>
        /// Passes filter id 0, so SetupFilter clears the legacy filter. Results are saved only when
        /// endDate is null.
        /// </summary>
        public static DataTable RebuildBRATETOR(ViewManager viewmanager, DateTime? endDate = null)
        {
            return RebuildBRATETOR_Network(viewmanager, 0, endDate);
        }

        public static DataTable RebuildBRATETOR(ViewManager viewmanager, bool showmsg)
        {
            return RebuildBRATETOR_Network(viewmanager, 0, showmsg);
        }

        /// <summary>
        /// Returns the history rows the build would read for a saved filter, without fitting
        /// anything. The filter is loaded through a fresh RoadFilterBuilder. The second result
        /// table is kept only on the throwaway instance.
        /// </summary>
        public static DataTable Get_Filter_History_Data(short filterID, DateTime? endDate = null)
        {
            var cutOff = (endDate ?? DateTime.Today).Date;
            // Moving the cut-off to the midnight after the end day places the whole end day before
            // the cut-off. For example, an end date of day D gives a cut-off at the start of day
            // D+1.
            cutOff = cutOff.AddDays(1);
            RoadFilterBuilder currentview = new RoadFilterBuilder();
            currentview.PopulateFilter_LegacySync(filterID);
            BRATETOR bratetor = new BRATETOR();
            bratetor._filterParms = new object[] { "@sessionID", CoreUtils.GlobalUserInfo.SessionID, "@legacyLayerName", RoadsoftLayerType.Road.LegacyName, "@cutOffDate", cutOff};
            using (DataSet ds = DALUtils.Procs.GetDataSet(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.ROAD_GetHistoryForBRATETOR", 2, 120, bratetor._filterParms))
            {
                bratetor._SegmentHistory = ds.Tables[0];
                bratetor._HistoryMinDates = ds.Tables[1];
            }

            return bratetor._SegmentHistory;

        }

        public static DataTable RebuildBRATETOR_Network(ViewManager viewmanager, short id, DateTime? endDate = null)
        {
            return RebuildBRATETOR_Network(viewmanager, id, true, endDate);
        }

        /// <summary>
        /// Runs the build inside a modal LongProcessRunnerForm. A failure is shown to the user and
        /// swallowed, and output then stays a blank table with the update columns. When endDate is
        /// null the build saves to the database and Output is null, so the method returns null.
        /// </summary>
        public static DataTable RebuildBRATETOR_Network(ViewManager viewmanager, short id, bool showmsg, DateTime? endDate = null)
        {
            var allGood = false;
            // The blank table is what the caller receives if the constructor throws.
            var output = BlankUpdateTable();
            using (var runner = new LongProcessRunnerForm(delegate() {
                try
                {
                    BRATETOR bratetor = new BRATETOR(viewmanager, id, endDate);
                    allGood = true;
                    output = bratetor.Output;
                }
                catch (Exception ex)
                {
                    CommonUtils.DisplayException(ex, viewmanager.HostingForm);
                }
            }, "Rebuilding BRATETOR..."))
            { 
                viewmanager.HostingForm.Cursor = Cursors.WaitCursor;
                runner.ShowDialog(viewmanager.HostingForm);
                viewmanager.HostingForm.Cursor = Cursors.Default;
                // The completion message appears only when the build did not throw and showmsg is
                // set.
                if (allGood & showmsg)
                    MessageBox.Show(viewmanager.HostingForm, "Rebuild of BRATETOR is complete.", "Rebuild BRATETOR", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return output;
            }
        }

        /// <summary>
        /// Non-UI variant. Errors are displayed and null is returned. A null endDate means the rows
        /// are saved and the returned Output is null.
        /// </summary>
        public static DataTable RebuildBRATETOR_Network(short id, DateTime? endDate = null, bool isPlanner = false)
        {
            try
            {
                BRATETOR bratetor = new BRATETOR(id, endDate, isPlanner);
                return bratetor.Output;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
            return null;
        }

        /// <summary>
        /// Fits the supplied planner history. Because a date is always passed to
        /// ExecuteBRATETORBuild here, rows are returned with the planner columns and are not saved.
        /// </summary>
        public static DataTable Update_PlannerCurves(DataTable history)
        {
            try
            {
                BRATETOR bratetor = new BRATETOR(history);
                return bratetor.Output;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
            return null;
        }

        public static void RebuildBRATETOR_List(ViewManager viewmanager, List<int> segments)
        {
            RebuildBRATETOR_List(viewmanager, segments, true);
        }

        /// <summary>
        /// Shows a progress dialog while the build runs. Results are saved because no end date is
        /// given.
        /// </summary>
        public static void RebuildBRATETOR_List(ViewManager viewmanager, List<int> segments, bool showmsg)
        {
            var allGood = false;
            using (var runner = new LongProcessRunnerForm(delegate()
            {
                try
                {
                    BRATETOR bratetor = new BRATETOR(viewmanager, segments);
                    allGood = true;
                }
                catch (Exception ex)
                {
                    CommonUtils.DisplayException(ex, viewmanager.HostingForm);
                }
            }, "Rebuilding BRATETOR..."))
            {
                viewmanager.HostingForm.Cursor = Cursors.WaitCursor;
                runner.ShowDialog(viewmanager.HostingForm);
                viewmanager.HostingForm.Cursor = Cursors.Default;
                if (allGood & showmsg)
                    MessageBox.Show(viewmanager.HostingForm, "Rebuild of BRATETOR is complete.", "Rebuild BRATETOR", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Runs synchronously with no dialog and no message, so exceptions reach the caller.
        /// </summary>
        public static void RebuildBRATETOR_List(Guid sessionID, List<int> segments, bool showmsg)
        {
            new BRATETOR(sessionID, segments);
        }

        /// <summary>
        /// Builds one segment with no progress dialog, so exceptions from the build reach the
        /// caller.
        /// </summary>
        public static void RebuildBRATETOR_Segment(ViewManager viewmanager, int segmentID)
        {
            List<int> list = new List<int>();
            list.Add(segmentID);
            new BRATETOR(viewmanager, list);
        }

        public static void RebuildBRATETOR_Resets(ViewManager viewmanager)
        {
            RebuildBRATETOR_Resets(viewmanager, true);
        }

        /// <summary>
        /// Rebuilds the segments selected by FILTER_SyncLegacyFilterFromBRATETORYear and saves
        /// them, with the same dialog and error handling as the list rebuild.
        /// </summary>
        public static void RebuildBRATETOR_Resets(ViewManager viewmanager, bool showmsg)
        {
            var allGood = false;
            using (var runner = new LongProcessRunnerForm(delegate()
            {
                try
                {
                    new BRATETOR(viewmanager, true);
                    allGood = true;
                }
                catch (Exception ex)
                {
                    CommonUtils.DisplayException(ex, viewmanager.HostingForm);
                }
            }, "Rebuilding BRATETOR..."))
            {
                viewmanager.HostingForm.Cursor = Cursors.WaitCursor;
                runner.ShowDialog(viewmanager.HostingForm);
                viewmanager.HostingForm.Cursor = Cursors.Default;
                if (allGood & showmsg)
                    MessageBox.Show(viewmanager.HostingForm, "Rebuild of BRATETOR is complete.", "Rebuild BRATETOR", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Fits one segment's supplied history in _RoadMod mode and returns display data per
        /// section number. The loop runs from the lowest to the highest section number, which works
        /// because section numbers start at 1 and rise by one with no gaps.
        /// </summary>
        public static Dictionary<int, CurveDisplayData> BuildCurve(ViewManager viewmanager, DataTable history, int SubTypeID, bool fromESL = false)
        {
            Dictionary<int, CurveDisplayData> output = new Dictionary<int, CurveDisplayData>();
            BRATETOR bratetor = new BRATETOR(viewmanager, history, SubTypeID, fromESL);

            CurveDisplayData data;
            var min = bratetor._sections.Keys.Min();
            var max = bratetor._sections.Keys.Max();
            
            for (int section = min; section <= max; section++)
            {
                // Result rows carry the section number in ID, because in _RoadMod mode the history
                // is grouped by section number instead of segment.
                var row = bratetor._updates.First(x => x["ID"].ToValueOrDefault<int>() == section);
                SurfaceCondition condition = new SurfaceCondition(row["BRATETOR"].ToValueOrDefault<int>(), row["BRATETORYear"].ToValueOrDefault<int>(), row["Confidence"].ToValueOrDefault<int>(), row["CurveFit"].ToValueOrDefault<int>(), row["CurrRating"].ToValueOrDefault<int>(), bratetor._sectionLabels[section]);
                // These columns exist only when fromESL is set, because BlankUpdateTable adds them
                // only for _isPlanner, which the constructor sets from fromESL.
                if (fromESL){
                    condition.Curve = (OM.Curve)row["Curve"];
                    condition.Default = (OM.Curve)row["Default"];
                    condition.Shift = (Double)row["Shift"];
                    condition.ModelYear = (Double[])row["ModelYear"];
                }
                // The newest section has no tail, because MakeSectionChain adds tails only for
                // sections below the maximum.
                var tailyears = section == max ? new double[0] : bratetor._tailSections[section].Item1;
                var tailratings = section == max ? new double[0] : bratetor._tailSections[section].Item2;
                data = new CurveDisplayData(bratetor._sections[section].Xyears, bratetor._sections[section].Ypoints, bratetor._sections[section].DefaultYears, bratetor._sections[section].DefaultRatings, bratetor._sections[section].EstimatedRatings, tailyears, tailratings, condition, bratetor._sections[section].SingleDayTreatment);
                output.Add(section, data);
            }

            return output;
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Used only by Get_Filter_History_Data as a holder for query results; it reads no
        /// settings.
        /// </summary>
        private BRATETOR()
        { }

        /// <summary>
        /// Shared setup for the ViewManager-based constructors: settings first, then the session
        /// and layer parameters that every filter procedure receives.
        /// </summary>
        private BRATETOR(ViewManager viewmanager)
        {
            _ViewManager = viewmanager;
            PullSettings();
            _filterParms = new object[] { "@sessionID", CoreUtils.GlobalUserInfo.SessionID, "@legacyLayerName", RoadsoftLayerType.Road.LegacyName };
        }

        /// <summary>
        /// Example: InferTreatments "No" gives version 0 and threshold 0, while "2" gives version 1
        /// and threshold 2. RatingYear keeps only the trimmed text before the first colon, so "A :
        /// B" becomes "A".
        /// </summary>
        private void PullSettings()
        {
            BRATETOR.CurveSettingsFromDB(out _Settings);
            _CurveVersion = _Settings.InferTreatments == "No" ? 0 : 1;
            int pasertresh;
            Int32.TryParse(_Settings.InferTreatments, out pasertresh);
            _PaserThreshold = pasertresh;
            _UseRounding = _Settings.UseRounding;
            _RatingYear = _Settings.RatingYear.Split(':').First().Trim();
            _FiscalEnd = _Settings.FiscalEnd;
            _InitialFit = _Settings.InitialAge;
            _SinglePointMethod = _Settings.SinglePointMethod;
        }

        /// <summary>
        /// Builds the saved filter id, or the whole network for id 0, up to today and saves the
        /// results. Nothing is built if the filter cannot be populated.
        /// </summary>
        private BRATETOR(ViewManager viewmanager, short filterID) : this(viewmanager)
        {
            if (SetupFilter(filterID))
            {
                ExecuteBRATETORBuild();
            }
        }

        /// <summary>
        /// Has no view manager, so the filter is loaded through a new RoadFilterBuilder. Saving
        /// depends on whether maxDate is null.
        /// </summary>
        private BRATETOR(short filterID, DateTime? maxDate, bool isPlanner = false)
        {
            PullSettings();
            _filterParms = new object[] { "@sessionID", CoreUtils.GlobalUserInfo.SessionID, "@legacyLayerName", RoadsoftLayerType.Road.LegacyName };
            RoadFilterBuilder currentview = new RoadFilterBuilder();
            currentview.PopulateFilter_LegacySync(filterID);
            _isPlanner = isPlanner;
            ExecuteBRATETORBuild(maxDate);
        }

        /// <summary>
        /// Works on a copy, so the caller's table is left unchanged.
        /// </summary>
        private BRATETOR(DataTable history)
        {
            PullSettings();
            _isPlanner = true;
            _SegmentHistory = history.Copy();
            // The first row's Date becomes the end date. It sets the base year and rating-year
            // checks; this path does not filter rows by date.
            DateTime date = _SegmentHistory.AsEnumerable().Select(x => DateTime.Parse(x["Date"].ToSafeString())).First();
            ExecuteBRATETORBuild(date);
        }

        private BRATETOR(ViewManager viewmanager, List<int> segments) : this(viewmanager)
        {
            if (SetupList(segments))
            {
                ExecuteBRATETORBuild();
            }
        }

        /// <summary>
        /// Same as the filter constructor, but the end date is passed on, so a non-null maxDate
        /// returns rows instead of saving them.
        /// </summary>
        private BRATETOR(ViewManager viewmanager, short filterID, DateTime? maxDate) : this(viewmanager)
        {
            if (SetupFilter(filterID))
            {
                ExecuteBRATETORBuild(maxDate);
            }
        }

        /// <summary>
        /// Uses the given session instead of the logged-in user's for the filter procedures.
        /// </summary>
        private BRATETOR(Guid sessionID, List<int> segments)
        {
            PullSettings();
            _filterParms = new object[] { "@sessionID", sessionID, "@legacyLayerName", RoadsoftLayerType.Road.LegacyName };
            if (SetupList(segments))
            {
                ExecuteBRATETORBuild();
            }
        }

        /// <summary>
        /// The reset flag only selects this overload; its value is not read.
        /// </summary>
        private BRATETOR(ViewManager viewmanager, bool reset) : this(viewmanager)
        {
            if (SetupResets())
            {
                ExecuteBRATETORBuild();
            }
        }

        /// <summary>
        /// Single-segment mode. The history table is not copied, so BuildCurveSectionHistory
        /// changes the caller's RatingDate values in place.
        /// </summary>
        private BRATETOR(ViewManager viewmanager, DataTable history, int SubTypeID, bool fromESL = false) : this(viewmanager)
        {
            _RoadMod = true;
            _SegmentHistory = history;
            _SubTypeID = SubTypeID;
            _isPlanner = fromESL;
            ExecuteBRATETORBuild();
        }
        #endregion

        #region Public Properties

        public DataTable Output
        {
            get
            {
                return _Output;
            }
        }
        #endregion
        #region Private BRATETOR methods

        /// <summary>
        /// Strips the time of day from RatingDate in place. It then sorts newest first, with the
        /// higher rating first on the same day. The variants walk this table from the end, so they
        /// see oldest first and, within a day, the lower rating first. CopyToDataTable needs at
        /// least one row, so history must not be empty.
        /// </summary>
        private DataTable BuildCurveSectionHistory(DataTable history, int subTypeID)
        {
            foreach (DataRow row in history.Rows)
            {
                DateTime dt = new DateTime(row.Field<DateTime>("RatingDate").Year, row.Field<DateTime>("RatingDate").Month, row.Field<DateTime>("RatingDate").Day);
                row["RatingDate"] = dt;
            }
            DataTable sortedtable = history.AsEnumerable().OrderByDescending(row => row["RatingDate"]).ThenByDescending(row => row["Rating"]).CopyToDataTable();

            short curveID = (short)SurfaceSubtype.LoadFromID(subTypeID).CurveID;
            // The highest rating in the curve's rating map; a rating equal to it marks a new
            // section.
            var maxRating = new OM.Curve(curveID).BRATETORRatingMap.Select(pair => pair.Rating).Max();

            DataTable Output = new DataTable();
            switch (_CurveVersion)
            {
                case 0:
                    Output = BuildCurveSectionHistory0(sortedtable, curveID, maxRating);
                    break;
                case 1:
                    Output = BuildCurveSectionHistory1(sortedtable, curveID, maxRating);
                    break;
            }
            return Output;
        }

        /// <summary>
        /// Walks used rows oldest first and starts a new section at a named treatment or a rating
        /// equal to maxRating. Example with no treatments, max 10 and ratings 10,8,6,10,7: 10
        /// labels section 1, 8 and 6 stay in it, the second 10 opens section 2, and 7 joins section
        /// 2. When no row is marked UseInCurve, a column-less table named "empty" is returned.
        /// </summary>
        private DataTable BuildCurveSectionHistory0(DataTable history, short curveID, int maxRating)
        {
            _sectionLabels = new Dictionary<int,string>();
            using (DataTable output = new DataTable())
            {
                output.Columns.Add("SegmentID", typeof(Int32));
                output.Columns.Add("Rating", typeof(Int16));
                output.Columns.Add("Date", typeof(DateTime));
                output.Columns.Add("CurveID", typeof(Int16));
                output.Columns.Add("Use", typeof(bool));

                DataRow ins, seg;
                var currint = 1;
                var started = false;

                for (int i = history.Rows.Count - 1; i >= 0; i--)
                {
                    seg = history.Rows[i];
                    string treatment;
                    if (seg.Field<bool>("UseInCurve"))
                    {
                        treatment = seg["Treatment"].ToString().Trim();
                        bool isValidTreatment = !String.IsNullOrEmpty(treatment) && !treatment.Equals("None");
                        var rating = Int32.Parse(seg["Rating"].ToString());
                        if (isValidTreatment)
                        {
                            if (started)
                                currint++;
                            // The first used row only labels section 1. Later starts advance the
                            // number first, so labels stay unique.
                            _sectionLabels.Add(currint, treatment);
                        }
                        else if (rating == maxRating)
                        {
                            if (started)
                                currint++;
                            _sectionLabels.Add(currint, "Treatment Inferred From Rating");
                        }
                        else if (!started)
                        {
                            // A first row with neither a treatment nor a top rating still labels
                            // section 1, so every section number has a label.
                            _sectionLabels.Add(currint, "Treatment Unknown");
                        }
                        started = true;
                        ins = output.NewRow();
                        ins["SegmentID"] = currint;
                        ins["Rating"] = (short)rating;
                        ins["Date"] = seg["RatingDate"];
                        ins["CurveID"] = curveID;
                        ins["Use"] = seg["UseInCurve"];
                        output.Rows.Add(ins);
                    }
                }
                if (output.Rows.Count > 0)
                    return output;
                using (DataTable dt = new DataTable("empty"))
                {
                    return dt;
                }
            }
        }

        /// <summary>
        /// In _RoadMod mode, walks the used rows oldest first and splits them into numbered
        /// sections. Otherwise it receives one segment's rows as stored, numbers sections the same
        /// way without treatment text, and returns only the newest section under the segment's own
        /// ID.
        /// </summary>
        private DataTable BuildCurveSectionHistory1(DataTable history, short curveID, int maxRating)
        {
            _sectionLabels = new Dictionary<int, string>();
            using (DataTable output = new DataTable())
            {
                DataRow ins, seg;
                var currint = 1;
                var lastrating = 0;

                if (_RoadMod)
                {
                    output.Columns.Add("SegmentID", typeof(Int32));
                    output.Columns.Add("Rating", typeof(Int16));
                    output.Columns.Add("Date", typeof(DateTime));
                    output.Columns.Add("CurveID", typeof(Int16));
                    output.Columns.Add("Use", typeof(bool));
                    bool first = true;
                    for (int i = history.Rows.Count - 1; i >= 0; i--)
                    {
                        seg = history.Rows[i];
                        string treatment;
                        if (seg.Field<bool>("UseInCurve"))
                        {
                            treatment = seg["Treatment"].ToString().Trim();
                            var istment = !String.IsNullOrEmpty(treatment) && !treatment.Equals("None");
                            var rating = Int32.Parse(seg["Rating"].ToString());
                            // The first used row always opens section 1. Whether it carries a
                            // treatment decides the _PriorHistory value that PinTailOn1 later
                            // reads.
                            if (first)
                            {
                                if (istment)
                                {
                                    _sectionLabels.Add(currint, treatment);
                                    _PriorHistory = true;
                                }
                                else
                                {
                                    _sectionLabels.Add(currint, "Treatment Inferred From Rating");
                                    _PriorHistory = false;
                                }
                                first = false;
                            }
                            else
                            {
                                if (istment)
                                {
                                    currint++;
                                    _sectionLabels.Add(currint, treatment);
                                }
                                else if (rating == maxRating)
                                {
                                    currint++;
                                    _sectionLabels.Add(currint, "Treatment Inferred From Rating");
                                }
                                else if (rating - lastrating >= _PaserThreshold)
                                {
                                    // Example with threshold 2: ratings 7,5,8 give 8 - 5 = 3,
                                    // which is at least 2, so 8 opens a new section.
                                    currint++;
                                    _sectionLabels.Add(currint, "Treatment Inferred From Rating");
                                }
                            }
                            ins = output.NewRow();
                            ins["SegmentID"] = currint;
                            ins["Rating"] = (short)rating;
                            ins["Date"] = seg["RatingDate"];
                            ins["CurveID"] = curveID;
                            if (_RoadMod)
                                ins["Use"] = (bool)seg["UseInCurve"];
                            output.Rows.Add(ins);
                            lastrating = rating;
                        }
                    }
                }
                else
                {
                    output.Columns.Add("SegmentID", typeof(Int32));
                    output.Columns.Add("Rating", typeof(Int16));
                    output.Columns.Add("Date", typeof(DateTime));
                    output.Columns.Add("CurveID", typeof(Int16));
                    output.Columns.Add("IsTreatment", typeof(bool));

                    for (int i = 0; i < history.Rows.Count; i++)
                    {
                        seg = history.Rows[i];
                        var rating = Int32.Parse(seg["Rating"].ToString());
                        // lastrating starts at 0, so the first row also counts as a rise; this
                        // only shifts the numbering, because only the highest section number is
                        // kept.
                        if (rating == maxRating)
                        {
                            currint++;
                        }
                        else if (rating - lastrating >= _PaserThreshold)
                        {
                            currint++;
                        }
                        ins = output.NewRow();
                        ins["SegmentID"] = currint;
                        ins["Rating"] = (short)rating;
                        ins["Date"] = seg["Date"];
                        ins["CurveID"] = curveID;
                        ins["IsTreatment"] = seg["IsTreatment"];
                        output.Rows.Add(ins);
                        lastrating = rating;
                    }
                    // Example with threshold 2 and ratings 6,4,9,7: 6 gives section 2, 4 stays, 9
                    // gives section 3, 7 stays. Rows of sections below 3 are deleted, leaving 9
                    // and 7.
                    foreach (DataRow row in output.Select("SegmentID < " + currint))
                    {
                        row.Delete();
                    }
                    output.AcceptChanges();
                    foreach (DataRow row in output.Select())
                    {
                        // Gives the kept rows the segment's real ID, so CalculateBRATETOR can
                        // group them back as one segment.
                        row["SegmentID"] = history.AsEnumerable().First().Field<int>("SegmentID");
                    }
                    output.AcceptChanges();
                }
                return output;
            }
        }

        /// <summary>
        /// Builds the end date's following midnight as the cut-off, then takes one of three paths:
        /// single-segment sections from supplied history, supplied planner history, or history
        /// loaded from the database through the legacy filter.
        /// </summary>
        private void ExecuteBRATETORBuild(DateTime? maxDate = null)
        {
            
            DateTime date = (maxDate ?? DateTime.Today).Date;
            date = date.AddDays(1);
            if (_RoadMod) // one segment only modified, need to calculate from curvesectionhistory passed in
            {
                using (DataTable data = BuildCurveSectionHistory(_SegmentHistory, _SubTypeID))
                {
                    // Drops section rows dated on or after the cut-off, that is, after the end
                    // day.
                    List<DataRow> filterdata = data.AsEnumerable()
                        .Where(x => DateTime.Compare(DateTime.Parse(x["Date"].ToSafeString()), date) >= 0)
                        .ToList();

                    filterdata.ForEach(row => { row.Delete(); });
                    data.AcceptChanges();
                    // When nothing is left, _sections stays unset, and BuildCurve cannot read
                    // sections.
                    if (data.Rows.Count == 0)
                        return;
                    // This overload fits against today's date, not the cut-off computed above.
                    BuildBRATETOR(data);
                    // Must run after BuildBRATETOR, because it reshapes the _sections entries that
                    // BuildBRATETOR filled.
                    MakeSectionChain();
                }
            }
            else
            {
                if (_SegmentHistory != null && _SegmentHistory.Rows.Count > 0)
                {
                    DataTable o = _SegmentHistory.Copy();
                    o.Columns.Remove("Rating");
                    o.Columns.Remove("CurveID");
                    o.Columns.Remove("IsTreatment");
                    o.AcceptChanges();
                    _HistoryMinDates = new DataTable();
                    _HistoryMinDates.Columns.Add("SegmentID", typeof(Int32));
                    _HistoryMinDates.Columns.Add("minDate", typeof(DateTime));
                    // Supplied history has no second result table, so each segment's earliest date
                    // is computed here for the single-rating check in CalculateBRATETOR.
                    foreach (var g in _SegmentHistory.AsEnumerable().GroupBy(x => x.Field<Int32>("SegmentID")))
                        _HistoryMinDates.Rows.Add(g.Key, g.Min(x => Convert.ToDateTime(x["Date"])));
                    // Saving happens only when no end date was given, so historical what-if runs
                    // never write BRATETOR.
                    _Output = LoopBuildBRATETOR(_SegmentHistory, date, !maxDate.HasValue);
                    return;
                }
                // Filter parameters are passed item by item, followed by the cut-off, so the
                // procedure receives session, layer and cut-off.
                using (var ds = DALUtils.Procs.GetDataSet(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.ROAD_GetHistoryForBRATETOR", 2, 120, _filterParms[0], _filterParms[1], _filterParms[2], _filterParms[3], "@cutOffDate", date))
                {
                    DataTable dt = ds.Tables[0];
                    // The second table is expected to hold SegmentID and minDate per segment, the
                    // same shape built for supplied history.
                    _HistoryMinDates = ds.Tables[1];
                    // With no history, _Output remains null.
                    if (dt.Rows.Count == 0)
                        return;

                    _Output = LoopBuildBRATETOR(dt, date, !maxDate.HasValue);

                }
            }
        }

        private DataTable LoopBuildBRATETOR(DataTable history, DateTime maxDate, bool isSaving)
        {
            ConcurrentBag<DataRow> osegs = new ConcurrentBag<DataRow>();
            // Chunks are processed one after another, and each BuildBRATETOR replaces _updates. This
            // means each chunk must be saved or copied before the next one starts.
            foreach (var CurveSection in HistoryChunks(history))
            {
                // isSaving is false for every non-saving call, so each result row carries the
                // SubType column.
                BuildBRATETOR(CurveSection, maxDate, isSaving);

                if (isSaving)
                {
                    // Each chunk is written in its own transaction, so chunks saved earlier stay
                    // written if a later chunk fails.
                    Save_BRATETOR_Rating(_updates);
                }
                else
                {
                    // The rows are copied out before the next chunk replaces _updates.
                    // ConcurrentBag keeps no order, so the row order of the returned table is not
                    // tied to segment order.
                    Parallel.ForEach(_updates.AsEnumerable(), updt =>
                    {
                        osegs.Add(updt);
                    });
                }
            }
            if (isSaving)
            {
                // Runs once after every chunk has been saved.
                DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.ROAD_BRATETOR_Rating_UpdateCleanup", 600, null);
                return null;
            }
            else
                return osegs.CopyToDataTable();
            
        }

        /// <summary>
        /// Defines the result row layout. Column order matters, because Save_BRATETOR_Rating
        /// bulk-copies rows by position into a temp table with columns in the same order. SubType
        /// is added only when not saving, and the four object columns only for planner runs.
        /// </summary>
        private static DataTable BlankUpdateTable(bool isSaving = true, bool isPlanner = false)
        {
            DataTable output = new DataTable();
            output.Columns.Add("ID", typeof(int));
            output.Columns.Add("BRATETOR", typeof(int));
            output.Columns.Add("BRATETORYear", typeof(int));
            output.Columns.Add("Confidence", typeof(int));
            output.Columns.Add("CurveFit", typeof(int));
            output.Columns.Add("CurrRating", typeof(int));
            if (!isSaving)
                output.Columns.Add("SubType", typeof(int));
            if (isPlanner)
            {
                output.Columns.Add("Curve", typeof(OM.Curve));
                output.Columns.Add("Default", typeof(OM.Curve));
                output.Columns.Add("Shift", typeof(Double));
                output.Columns.Add("ModelYear", typeof(Double[]));
            }
            return output;
        }
        /// <summary>
        /// Packs whole segments into chunks, so a segment never spans two chunks. A new chunk
        /// starts once the current one exceeds 50000 rows, so a chunk can go over the limit by one
        /// segment's rows. Example: segments of 30000 and 25000 rows fill the first chunk to 55000
        /// before the next one starts.
        /// </summary>
        private List<DataTable> HistoryChunks(DataTable history)
        {
            var curveGroups = from item in history.AsEnumerable()
                              group item by item.Field<int>("SegmentID");
            const int maxsize = 50000;
            var chunk = 0;
            List<DataTable> chunks = new List<DataTable>();
            // Clone copies the schema without rows, so ImportRow keeps the column types that
            // CalculateBRATETOR reads with Field<T>.
            chunks.Add(history.Clone());
            foreach (var curveSection in curveGroups)
            {
                foreach (DataRow row in curveSection)
                {
                    chunks[chunk].ImportRow(row);
                }
                if (chunks[chunk].Rows.Count > maxsize)
                {
                    chunk++;
                    chunks.Add(history.Clone());
                }
            }
            return chunks;
        }
        /// <summary>
        /// Returns at once on an empty table and leaves _models, _sections and _updates unchanged.
        /// Otherwise it builds one model per CurveID, which must be an Int16 column, then fits each
        /// SegmentID group on all processors.
        /// </summary>
        private void BuildBRATETOR(DataTable history, DateTime cutOff, bool isSaving = true)
        {
            if (history.Rows.Count == 0)
            {
                return;
            }
            var curveGrpups = from item in history.AsEnumerable().AsParallel()
                              group item by item.Field<short>("CurveID");
            // Models are built before the parallel pass, so CalculateBRATETOR only reads this
            // dictionary.
            _models = curveGrpups.Select(curves => curves.Key)
                                                .ToDictionary( curveID => curveID,
                                                               curveID => MakeModel(curveID));
            
            _sections = new ConcurrentDictionary<int,CurveDisplayData>();
            // Fresh collections per call, filled concurrently by the ForAll below.
            _updates = new ConcurrentBag<DataRow>();
            

            (from item in history.AsEnumerable().AsParallel().AsOrdered()
                 .WithDegreeOfParallelism(Environment.ProcessorCount)
             group item by item.Field<Int32>("SegmentID"))
                .ForAll(group =>
                {
                    // CalculateBRATETOR reads each group's First() and Last() rows, so row order
                    // within a group matters; the query is marked AsOrdered.
                    _updates.Add(CalculateBRATETOR(group, cutOff, isSaving));
                });
        }
        private void BuildBRATETOR(DataTable history)
        {
            // Uses today as the end date, which drives the base year and rating-year checks for
            // every section.
            BuildBRATETOR(history, DateTime.Today);
        }
        /// <summary>
        /// Model numbers are 1-based: CurveModel 0 means "use SuggestedModel", and the parameter
        /// set comes from index model - 1. Example: CurveModel 0 with SuggestedModel 2 takes
        /// ModelCurvePopt[1].
        /// </summary>
        private OM.Curve MakeModel(short curveID)
        {
            OM.Curve baseCurve = new OM.Curve(curveID);
            CurveFunctions.BuildFittedCurve(ref baseCurve);
            baseCurve.CurveModel = baseCurve.CurveModel == 0 ? baseCurve.SuggestedModel : baseCurve.CurveModel;
            double[] tempPOPT = baseCurve.ModelCurvePopt[baseCurve.CurveModel - 1];
            baseCurve.Alpha = tempPOPT[0];
            baseCurve.DSL = tempPOPT[1];
            baseCurve.CriticalDistressPointPrime = tempPOPT[2];
            return baseCurve;
        }

        /// <summary>
        /// Fits one group (a segment, or a section in _RoadMod mode) and returns its result row.
        /// The path is: align history to the model curve with TimeShift, pad the points with the
        /// rest of the curve through PinTailOn1, fit NLCurve, then read the current rating, years
        /// to the distress point and two confidence scores from the fitted or default parameters.
        /// </summary>
        private DataRow CalculateBRATETOR(IGrouping<Int32, DataRow> segGroup, DateTime endDate, bool isSaving = true)
        {
            // Replaced below by the group's earliest date outside _RoadMod; the single-rating
            // prior-history check matches rows against it.
            DateTime cutOff = DateTime.Now;
            int baseYear = endDate.Year;
            // The SubType column exists only in non-saving history, so it is read only then.
            var subType = isSaving ? 0 : segGroup.First().Field<Int32>("SubType");
            Int16 currCurveID = segGroup.First().Field<Int16>("CurveID");
            OM.Curve modelCurve = _models[currCurveID];
            // All computed ratings are clamped between the lowest and highest ratings of the
            // curve's rating map.
            Byte minrating = modelCurve.BRATETORRatingMap.Select(pair => pair.Rating).Min();
            Byte maxrating = modelCurve.BRATETORRatingMap.Select(pair => pair.Rating).Max();
            if (!_RoadMod)
            {
                if (_CurveVersion == 0)
                {
                    var temp = segGroup.CopyToDataTable();
                    cutOff = temp.AsEnumerable().Select(item => item.Field<System.DateTime>("Date")).Min();
                }
                else
                {
                    // Trims the segment to its newest section and regroups it. Earlier history
                    // before the last rise or top rating then no longer affects the fit.
                    var temp = BuildCurveSectionHistory1(segGroup.CopyToDataTable(), currCurveID, maxrating);
                    segGroup = temp.AsEnumerable().GroupBy(item => item.Field<int>("SegmentID")).First();
                    cutOff = temp.AsEnumerable().Select(item => item.Field<System.DateTime>("Date")).Min();
                }
            }

            

            NLCurve newcurve = new NLCurve();
            try
            {
                // suggested POPT = "1.2, 30, 8.2" - these are the parameters that affect the curve 
                newcurve.PI = new double[] { modelCurve.Alpha, modelCurve.DSL, modelCurve.CriticalDistressPointPrime }; //what the user can change

                // upper limit for suggested POPT
                newcurve.PU = new double[] { 1.9, 100, 9.9 };

                // lower limit for suggested POPT
                newcurve.PL = new double[] { 0.1, 0, 0 };

                // to determine the number of POPT parameters
                newcurve.N = newcurve.PI.Count();

                //this is proper for the curve used, if is used the 2 lane curve, it will not generate this error
                //if the curve's model is 2 lane model, it does not have this variable
                newcurve.b = maxrating;

                newcurve.mModel = Convert.ToInt32(modelCurve.CurveModel);

                bool nRatingYears = CheckIfRatedThisYear(segGroup, endDate, baseYear);
                // Rating of the group's last row. The computed current rating is never allowed to
                // fall below it.
                int InitialRating = Convert.ToInt32(segGroup.Last().Field<Int16>("Rating"));

                // Both arrays are replaced by LoadHistoryArrays; this sizing only matters until
                // then.
                double[] Rating = new double[segGroup.Count()];
                double[] Year = new double[segGroup.Count()];

                // put individual rows as a collection into array for rating and year
                LoadHistoryArrays(segGroup, ref Rating, ref Year);

                // With the single-point method and exactly one rating, the default model
                // parameters are used for every value below in place of the fitted ones.
                bool usePoint = _SinglePointMethod && Rating.Length == 1;

                // default curve, X-axis            
                var defCurveYear = Enumerable.Range(0, (modelCurve.BRATETORRatingMap.Count())).Select(year => (double)year).ToArray();

                // get the timeshift to move default curve to match the history
                int bestfit;
                // Receives the integer alignment between calendar years and model-curve years.
                // TimeShift also extends defCurveYear by one year per history point.
                double TimeShiftYear;
                if (usePoint)
                {
                    TimeShiftYear = (TimeShift(new double[] { Year[0] }, new double[] { Rating[0] }, ref defCurveYear, newcurve, out bestfit));
                }
                else
                {
                    TimeShiftYear = (TimeShift(Year, Rating, ref defCurveYear, newcurve, out bestfit));
                }
                //applying the timeshift to curve
                Year = TranslateYears(Year, TimeShiftYear);

                //this function works for empty arrays
                //modelCurve.ModelCurves - list of arrays. modelCurve.CurveModel depends in the model the user chooses

                double[] FitCurveValues = new double[defCurveYear.Length];

                //return number of rating scale values
                var nratingscale = modelCurve.ModelCurves[modelCurve.CurveModel - 1].Length;

                //copies the model curve ratings into FitCurveValues                
                Array.Copy(modelCurve.ModelCurves[modelCurve.CurveModel - 1], FitCurveValues, nratingscale);

                // if the size of the default curve is bigger than the scale, fill the gaps where the end result - the "tail"
                double value = 0;
                // The model values fill only the start of the array. When the extended year range
                // is longer, the whole range is re-evaluated from the initial parameters.
                if (nratingscale < defCurveYear.Length)
                {
                    for (var i = 0; i < defCurveYear.Length; i++)
                    {
                        //evaluates the default curve function using the POPT. Found in NLCurve.cs
                        newcurve.USERFUNC(i, defCurveYear, newcurve.PI, ref value); 
                        // USERFUNC returns its result through the ref argument, so each year's
                        // value is copied out here.
                        FitCurveValues[i] = value;
                    }
                }

                // set variables for use in building curveDisplayData entries
                //the defCurveYear is for the X axis points
                double[] defCurveValues = new double[Year.Length]; //for Y axis points
                // Keeps the shifted point years and the ratings before PinTailOn1 pads them, so
                // the display shows only the real history points.
                Year.CopyTo(defCurveValues, 0);
                double[] ptsys = new double[Rating.Length];
                Rating.CopyTo(ptsys, 0);

                //return the youngest segmentid from history table
                var myid = segGroup.Last().Field<Int32>("SegmentID");
                // Null means "keep the current _PriorHistory". In _RoadMod mode every section
                // after section 1 counts as having prior history.
                bool? priorHistory = null;

                if (_RoadMod)
                {
                    if (myid != 1)
                        priorHistory = true;
                }
                else if (Rating.Length == 1)
                {
                    // For a single rating, a treatment on that date counts as prior history.
                    // Single() requires exactly one row dated at the group's earliest date.
                    priorHistory = segGroup.Where(x => x.Field<DateTime>("Date") == cutOff).Select(item => item.Field<bool>("IsTreatment")).Single();
                    if (!priorHistory.Value)
                    {
                        var hmd = _HistoryMinDates.AsEnumerable().Where(x => x.Field<Int32>("SegmentID") == myid).Select(item => item.Field<DateTime>("minDate")).Single();
                        // Without a treatment, the segment still has prior history when its
                        // earliest recorded date is before this rating.
                        priorHistory = hmd < cutOff;
                    }
                }

                //getting it pinned it to 1 in the scale
                lock (_priorHistoryLock)
                {
                    // The field is saved, overridden and restored inside the lock, so parallel
                    // segments never see each other's value.
                    bool sectionPrior = _PriorHistory;
                    _PriorHistory = priorHistory ?? sectionPrior;
                    PinTailOn1(minrating, ref Rating, ref Year, ref bestfit, FitCurveValues);
                    _PriorHistory = sectionPrior;
                }

                //count the number of elements that match a condition, in this case the year values
                newcurve.m = Year.Count();

                //setting curve interpolation to the x-axis (Year)
                newcurve.X = Year;

                //setting curve interpolation to the y-axis (Rating)
                newcurve.Y = Rating;

                //function that makes the curve based on the npc class, which allows non linear curves to be made
                newcurve.FitCurve();

                //optimal variables for the alfa, delta and gama functions given the data points
                //create the magic here
                double[] POPT = newcurve.POPT;
                DataRow aggrutting;
                // Builds display data in calendar years. The default and estimated curves are
                // shifted back by TimeShiftYear and doubled in length, and every value is floored
                // at the lowest rating.
                if (_RoadMod)
                {
                    double[] modelYears = new double[modelCurve.BRATETORRatingMap.Count()];
                    modelYears = TranslateYears(defCurveYear, -TimeShiftYear); //x-axis
                    defCurveValues = TranslateYears(defCurveValues, -TimeShiftYear);
                    // Doubling adds years past the extended range. The loop fills them one year
                    // apart from the previous entry.
                    Array.Resize(ref modelYears, modelYears.Length * 2);
                    double[] est = new double[modelYears.Length];
                    double estimatedvalue;
                    double[] defCurveRatings = new double[modelYears.Length];
                    double defaultValue;
                    double segValue = 0;
                    for (var i = modelYears.GetLowerBound(0); i <= modelYears.GetUpperBound(0); i++)
                    {
                        if (i < defCurveYear.Count())
                        {
                            segValue = defCurveYear[i];
                        }
                        else
                        {
                            // segValue continues in model years from the last defCurveYear value,
                            // so the evaluated curve keeps going past its extended range.
                            segValue++;
                            modelYears[i] = modelYears[i-1] + 1;
                        }
                        defaultValue = newcurve.FUNC(segValue, modelCurve.Alpha, modelCurve.DSL, modelCurve.CriticalDistressPointPrime);
                        defCurveRatings[i] = (defaultValue < minrating) ? minrating : defaultValue;
                        if (usePoint)
                        {
                            est[i] = defCurveRatings[i];
                        }
                        else
                        {
                            estimatedvalue = newcurve.FUNC(segValue, POPT[0], POPT[1], POPT[2]);
                            est[i] = (estimatedvalue < minrating) ? minrating : estimatedvalue;
                        }
                    }
                    CurveDisplayData data = new CurveDisplayData(defCurveValues, ptsys, modelYears, defCurveRatings, est, null, null, null);
                    _sections.TryAdd(segGroup.Key, data);
                }

                double modelValueSegmentStart;
                if (usePoint)
                {
                    // Evaluates the curve at the base year moved into model time, giving the
                    // predicted rating at the end year.
                    modelValueSegmentStart = newcurve.FUNC(baseYear + TimeShiftYear, modelCurve.Alpha, modelCurve.DSL, modelCurve.CriticalDistressPointPrime);
                }
                else
                {
                    modelValueSegmentStart = newcurve.FUNC(baseYear + TimeShiftYear, POPT[0], POPT[1], POPT[2]);
                }

                // If the rounding is enabled we apply a midpoint rule, otherwise we just truncate
                int modelBRATETORSegmentStart;
                if (_UseRounding)
                {
                    decimal temp = (decimal)modelValueSegmentStart;
                    // On a 5-point scale, values are rounded to even numbers. Example: 7.0 becomes
                    // 7/2 = 3.5, rounded away from zero to 4, giving 8. On other scales, 7.5
                    // rounds to 8.
                    modelBRATETORSegmentStart = (modelCurve.RatingScale == 5) ? 2 * Convert.ToInt32(decimal.Round((temp / 2M), MidpointRounding.AwayFromZero)) : Convert.ToInt32(decimal.Round(temp, MidpointRounding.AwayFromZero));
                }
                else
                {
                    // Truncation for comparison: on a 5-point scale, 7.0 becomes 3.5 truncated to
                    // 3, giving 6; on other scales, 7.9 becomes 7.
                    modelBRATETORSegmentStart = (modelCurve.RatingScale == 5) ? 2 * Convert.ToInt32(Math.Truncate(modelValueSegmentStart / 2)) : Convert.ToInt32(Math.Truncate(modelValueSegmentStart));
                }

                // we do this so that if nothing has been done to the segment within the current year, nothing unexpected will happen
                modelBRATETORSegmentStart = (InitialRating > modelBRATETORSegmentStart) ? InitialRating : modelBRATETORSegmentStart;
                
                // A segment rated within the current rating year reports its latest rating
                // unchanged.
                modelBRATETORSegmentStart = (nRatingYears) ? InitialRating : modelBRATETORSegmentStart;

                modelBRATETORSegmentStart = (modelBRATETORSegmentStart < minrating) ? minrating : modelBRATETORSegmentStart;
                modelBRATETORSegmentStart = (modelBRATETORSegmentStart > maxrating) ? maxrating : modelBRATETORSegmentStart;

                // Whole-number curve values at each model year; they are searched below for the
                // distress crossing.
                int[] curveValues = new int[defCurveYear.Length];
                for (var i = curveValues.GetLowerBound(0); i <= curveValues.GetUpperBound(0); i++)
                {
                    if (_UseRounding)
                    {
                        decimal val;
                        if (usePoint)
                        {
                            val = (decimal)newcurve.FUNC(defCurveYear[i], modelCurve.Alpha, modelCurve.DSL, modelCurve.CriticalDistressPointPrime);
                        }
                        else
                        {
                            val = (decimal)newcurve.FUNC(defCurveYear[i], POPT[0], POPT[1], POPT[2]);
                        }
                        curveValues[i] = Convert.ToInt32(decimal.Round(val, MidpointRounding.AwayFromZero));
                    }
                    else
                    {
                        curveValues[i] = Convert.ToInt32(Math.Truncate(usePoint ? newcurve.FUNC(defCurveYear[i], modelCurve.Alpha, modelCurve.DSL, modelCurve.CriticalDistressPointPrime) : newcurve.FUNC(defCurveYear[i], POPT[0], POPT[1], POPT[2])));
                    }
                }

                Int16 numstrips = (modelCurve.RatingScale == (Int16)5) ? (Int16)2 : (Int16)1;
                // Finds the year just before the curve first equals the critical distress point
                // minus numstrips minus one. Example: point 5 on a 10-point scale gives numstrips
                // 1 and target 3; if 3 first appears at index 12, index becomes 11. IndexOf needs
                // an exact match, so a curve that skips the target gives -2.
                int index = Array.IndexOf(curveValues, modelCurve.CriticalDistressPoint - numstrips - 1) - 1;
                int CDP;
                if (index >= 0)
                {
                    // Years between the end year, in model time, and that point on the curve.
                    // Example: defCurveYear[11] = 11 with baseYear + shift = 6 gives 5.
                    CDP = Convert.ToInt32(defCurveYear[index] - (baseYear + TimeShiftYear));
                }
                else
                {
                    // When no crossing is found, the first rating-map BRATETOR value is used,
                    // positive if the current rating is above the threshold and negated otherwise.
                    CDP = (modelBRATETORSegmentStart > modelCurve.CriticalDistressPoint - numstrips) ? Convert.ToInt32(modelCurve.BRATETORRatingMap[0].BRATETOR) : Convert.ToInt32(0 - modelCurve.BRATETORRatingMap[0].BRATETOR);
                }
                double[] topt;
                if (usePoint)
                {
                    topt = new double[] { modelCurve.Alpha, modelCurve.DSL, modelCurve.CriticalDistressPointPrime };
                }
                else
                {
                    topt = new double[] { POPT[0], POPT[1], POPT[2] };
                }
                double conf, conf2;
                // For each point, 100 minus the residual as a percentage of the rating range,
                // taking the worst point and flooring at 0. Example: ratings 1 to 10 give a range
                // of 10, so a residual of 1.5 scores 85. The padded curve points from PinTailOn1
                // are included.
                conf = Year.Select(element => 100 - (Math.Sqrt(Math.Pow((Rating[Array.IndexOf(Year, element)] - newcurve.FUNC(element, topt[0], topt[1], topt[2])) / (maxrating - minrating + 1), 2.0)) * 100)).Min();
                conf = (conf > 0) ? conf : 0;
                // Same measure against the default model parameters; this becomes CurveFit, while
                // the value above becomes Confidence.
                conf2 = Year.Select(element => 100 - (Math.Sqrt(Math.Pow((Rating[Array.IndexOf(Year, element)] - newcurve.FUNC(element, modelCurve.Alpha, modelCurve.DSL, modelCurve.CriticalDistressPointPrime)) / (maxrating - minrating + 1), 2.0)) * 100)).Min();
                conf2 = (conf2 > 0) ? conf2 : 0;

                // The row is created from a temporary table shaped for this run, so it carries
                // exactly the columns that LoopBuildBRATETOR and Save_BRATETOR_Rating expect.
                using (var output = BlankUpdateTable(isSaving, _isPlanner))
                {
                    aggrutting = output.NewRow();
                    aggrutting["ID"] = segGroup.Key;
                    aggrutting["BRATETOR"] = CDP;
                    aggrutting["BRATETORYear"] = baseYear;
                    aggrutting["Confidence"] = Convert.ToInt32(Math.Round(conf, MidpointRounding.AwayFromZero));
                    aggrutting["CurveFit"] = Convert.ToInt32(Math.Round(conf2, MidpointRounding.AwayFromZero));
                    aggrutting["CurrRating"] = modelBRATETORSegmentStart;
                    if (!isSaving)
                        aggrutting["SubType"] = subType;
                    if (_isPlanner)
                    {
                        // The estimated curve always takes the fitted POPT, even when usePoint
                        // used the defaults above. Default holds the shared model object from
                        // _models, the same instance for every segment with this curve ID.
                        OM.Curve est = new OM.Curve();
                        est.ID = modelCurve.ID;
                        est.Description = modelCurve.Description;
                        est.CriticalDistressPoint = modelCurve.CriticalDistressPoint;
                        est.CurveModel = modelCurve.CurveModel;
                        est.RatingScale = modelCurve.RatingScale;
                        est.Alpha = POPT[0];
                        est.DSL = POPT[1];
                        est.CriticalDistressPointPrime = POPT[2];
                        aggrutting["Curve"] = est;
                        aggrutting["Default"] = modelCurve;
                        aggrutting["Shift"] = TimeShiftYear;
                        aggrutting["ModelYear"] = defCurveYear;
                    }
                    return aggrutting;
                }
            }
            finally
            {
                if (newcurve != null)
                    newcurve.Dispose();
            }
        }

        /// <summary>
        /// Returns false when _RatingYear matches none of the three descriptions. The last row of
        /// the group is treated as the latest rating.
        /// </summary>
        private bool CheckIfRatedThisYear(IGrouping<Int32, DataRow> segGroup, DateTime endDate, int baseYear)
        {
            bool ratedThisYear = false;
            if (_RatingYear == SharedUtils.GetDescription(RatingYearSpecification.OneYear))
            {
                // Rolling year: fewer than 365 whole days between the end date and the last
                // rating.
                ratedThisYear = (endDate - segGroup.Last().Field<System.DateTime>("Date")).Days < 365;
            }
            else if (_RatingYear == SharedUtils.GetDescription(RatingYearSpecification.Calendar))
            {
                // Calendar year: the last rating falls in the end date's year.
                ratedThisYear = segGroup.Last().Field<System.DateTime>("Date").Year == baseYear;
            }
            else if (_RatingYear == SharedUtils.GetDescription(RatingYearSpecification.FiscalYear))
            {
                DateTime lastRatedOn = segGroup.Last().Field<System.DateTime>("Date");
                // Fiscal year: takes the fiscal end in the year of the last rating, moved a year
                // later if the rating came after it. Example: a rating in October after a
                // September fiscal end counts until next September.
                DateTime fiscalEndForData = new DateTime(lastRatedOn.Year, _FiscalEnd.Month, _FiscalEnd.Day);
                if (lastRatedOn > fiscalEndForData)
                    fiscalEndForData = fiscalEndForData.AddYears(1);
                ratedThisYear = endDate <= fiscalEndForData;
            }
            return ratedThisYear;
        }

        /// <summary>
        /// Pads Year and Rating with the rest of the model curve after the history's aligned
        /// position, so the fit is pulled down toward the curve's lower end. shiftIndex enters as
        /// TimeShift's best index and leaves as the curve index that the padding follows.
        /// </summary>
        private void PinTailOn1(Byte minrating, ref double[] Rating, ref double[] Year, ref int shiftIndex, double[] defCurve)
        {
            double[] lRating = new double[Rating.Count()];
            Rating.CopyTo(lRating, 0);
            // find the item in LRating that is equal or lower than our points yearly rating
            int actualOffset = Array.FindIndex(defCurve, item => item <= lRating[lRating.GetUpperBound(0)]);
            // actualOffset is the first curve index at or below the last rating; with one rating
            // it is adjusted using rebase, the first index at or below the rating plus one.
            if (Rating.Length == 1)
            {
                int rebase = Array.FindIndex(defCurve, item => item <= (1 + lRating[lRating.GetUpperBound(0)]));
                // Example: curve 10,9,8,7 and rating 7 give offset 3 and rebase 2. With prior
                // history the offset is 3 - 2 - 1 = 0; without it, it is (3 - 2 + 1) / 2 = 1.
                if (_PriorHistory)
                {
                    if (actualOffset != 0 && actualOffset > 0)
                    {
                        if (rebase >= 0)
                            actualOffset = (actualOffset - rebase - 1);
                        else
                            actualOffset = 0;
                    }
                }
                else
                {
                    if (actualOffset != 0 && actualOffset > 0)
                    {
                        if (rebase >= 0)
                            actualOffset = (actualOffset - rebase + 1)/2;
                        else
                            actualOffset = 0;
                    }
                }
            }
            // No curve value reaches the last rating, so only one point at the minimum rating is
            // appended.
            if (actualOffset < 0)
            {
                Array.Resize(ref Year, Year.Length + 1); // extend year by one
                Year[Year.GetUpperBound(0)] = Year[Year.GetUpperBound(0) - 1]++; // set the value of the last entry to the one before it.

                Array.Resize(ref Rating, Rating.Length + 1); // expand ratings by 1 to match year
                Rating[Rating.GetUpperBound(0)] = minrating; // set our ratings last entry (which will be init 0) to our minimum
                return; // exit
            }

            // With several ratings the offset is ignored; only the single-rating case adjusts the
            // alignment.
            if (Rating.Length != 1)
                actualOffset = 0;
            //This is how much the curve is shifted off due to the time shift.
            shiftIndex = shiftIndex - actualOffset + (Int32)Year[Year.GetUpperBound(0)] - (Int32)Year[Year.GetLowerBound(0)];
            // A value of -1 means padding starts at curve index 0.
            shiftIndex = (shiftIndex < -1) ? -1 : shiftIndex;
            // Number of curve values after shiftIndex. Example: bestfit 4, offset 1 and zero year
            // span give shiftIndex 3, so a curve of 20 values leaves 16 values to pad.
            int currentPadding = defCurve.Length - (shiftIndex + 1);
            // The alignment runs past the curve's end, so only a single minimum point is added.
            if (currentPadding < 0)
            {
                Array.Resize(ref Year, Year.Length + 1); // extend year by one
                Year[Year.GetUpperBound(0)] = Year[Year.GetUpperBound(0) - 1]++; // set the value of the last entry to the one before it.

                Array.Resize(ref Rating, Rating.Length + 1); // expand ratings by 1 to match year
                Rating[Rating.GetUpperBound(0)] = minrating; // set our ratings last entry (which will be init 0) to our minimum
                return; // exit
            }

            Array.Resize(ref Year, Year.Length + (currentPadding)); //We need to expand the rating year field to match the number of items in our curve
            // Each padded year is the previous year plus one, truncated, so the padding lands on
            // whole model years.
            for (int i = Year.GetUpperBound(0) - (currentPadding); i < Year.GetUpperBound(0); i++)
                Year[i + 1] = Math.Truncate(Year[i] + 1); // This will set the odd loose years to what they go on our model, based on truncation and time alignment

            Array.Resize(ref Rating, Rating.Length + (currentPadding)); //We need to expand the rating field to match the number of items in our curve
            // Rating takes the curve values that follow shiftIndex, matching the padded years one
            // for one.
            Array.Copy(defCurve, shiftIndex + 1, Rating, Rating.Length - (currentPadding), currentPadding);
        }

        /// <summary>
        /// Writes one chunk's rows in one transaction: create a session temp table, bulk-copy the
        /// rows into it, run the update procedure, then commit. Rows map to the temp table by
        /// column position. SegmentID is the primary key, so a repeated ID fails the whole chunk.
        /// Any exception disposes the transaction uncommitted, which rolls it back.
        /// </summary>
        private void Save_BRATETOR_Rating(ConcurrentBag<DataRow> ratingupdates)
        {
            using (var dbconn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
            {
                dbconn.Open();
                using (SqlTransaction qtrans = dbconn.BeginTransaction())
                {
                    // The temp table lives only on this connection, so it must be created, filled
                    // and consumed before the connection closes.
                    string createstmt = "CREATE TABLE #BRATETOR_Rating_Update (SegmentID INT NOT NULL PRIMARY KEY, BRATETOR int, BRATETORYear int, Confidence int, CurveFit int, CurrRating int, SubType int)";
                    DALUtils.Inline.ExecuteNonQuery(qtrans, createstmt, null);

                    //bulk copy all update rows into temp table and insert into real table                    
                    using (SqlBulkCopy saveresults = new SqlBulkCopy(qtrans.Connection, SqlBulkCopyOptions.TableLock, qtrans) { BatchSize = 500, DestinationTableName = "#BRATETOR_Rating_Update" })
                    {
                        //segment                    
                        saveresults.WriteToServer(ratingupdates.ToArray());
                        // Runs inside the same transaction, so it can see the temp table and is
                        // undone together with the bulk copy on failure.
                        DALUtils.Procs.ExecuteNonQuery(qtrans, "dbo.ROAD_BRATETOR_Rating_Update", 600, null);
                        qtrans.Commit();
                    }
                }
                dbconn.Close();
            }
        }

        private void LoadHistoryArrays(IEnumerable<DataRow> row, ref double[] Rating, ref double[] Year)
        {
            Rating = Array.ConvertAll(row.ToArray(), r1 => Convert.ToDouble(r1["Rating"]));
            DateTime[] Date = Array.ConvertAll(row.ToArray(), r1 => Convert.ToDateTime(r1["Date"]));

            // Fractional year is year plus day-of-year over days in that year. Example: day 73 of
            // a 365-day year gives year + 0.2; 31 December gives year + 1.0.
            Year = Array.ConvertAll(Date, date => Convert.ToDouble(date.Year) + (Convert.ToDouble(date.DayOfYear) / (Convert.ToDouble(new DateTime(date.Year, 12, 31).DayOfYear))));
        }

        /// <summary>
        /// Returns a new array with timeshift added to each entry; the input is left unchanged.
        /// </summary>
        private double[] TranslateYears(double[] bYear, double timeshift)
        {
            double[] curvedYears = new double[bYear.Count()];
            for (var i = bYear.GetLowerBound(0); i <= bYear.GetUpperBound(0); i++)
            {
                curvedYears[i] = bYear[i] + timeshift;
            }
            return curvedYears;
        }

        /// <summary>
        /// Finds the whole-year offset into the model curve at which the initial parameters best
        /// match the history, by least squares. modelYear starts as 0,1,2,..., so the result is the
        /// best index minus minYear. Example: first rating in year Y + 0.4, truncated to Y, with
        /// best index 5 gives a shift of 5 - Y, so the first point maps to model year 5.4.
        /// </summary>
        private double TimeShift(double[] historyYear, double[] historyRating, ref double[] modelYear, NLCurve curve, out int bestfitindex)
        {
            // get the year of the oldest segment history event
            double minYear;
            // historyYear[0] is taken as the earliest point, so history must be ordered oldest
            // first.
            if (_UseRounding)
            {
                minYear = Math.Round(historyYear[0], MidpointRounding.AwayFromZero);
            }
            else
            {
                minYear = Math.Truncate(historyYear[0]);
            }

            int staticModelIndex = modelYear.GetUpperBound(0); //this will be the index of the last value in the modelYear array before it's extended
            int historyMaxIndex = historyYear.GetUpperBound(0);
            // Extends the model years by one per history point, so trial offsets can place the
            // history past the end of the default curve.
            Array.Resize(ref modelYear, ((staticModelIndex + 1) + (historyMaxIndex + 1))); // extend model year by the number of items in the history year
            for (var i = staticModelIndex + 1; i <= staticModelIndex + historyMaxIndex + 1; i++)// go through each new model year and set it equal to the last model year +1
            {
                modelYear[i] = modelYear[i - 1] + 1;
            }

            double[] popt = curve.PI;
            double sumOfSquares;
            double smallestSumOfSquares = double.MaxValue;
            bestfitindex = 0;

            // With InitialAge set, a later offset must beat the best so far by more than 0.1, so
            // near-ties keep the earlier offset.
            var tolerance = _InitialFit ? .1 : 0;

            //calculate for index
            var startidx = modelYear.GetLowerBound(0);
            var historyStartIdx = historyYear.GetLowerBound(0);
            for (int timeindex = startidx; timeindex <= staticModelIndex + historyMaxIndex + 1; timeindex++)
            {
                sumOfSquares = 0;
                for (int history = historyStartIdx; history <= historyMaxIndex; history++)
                {
                    // Each history point is placed relative to the first point's year, then moved
                    // by the trial offset.
                    sumOfSquares += Math.Pow((historyRating[history] - (curve.FUNC(historyYear[history]
                                                                        - minYear + timeindex, popt[0], popt[1], popt[2]))), 2);
                }
                if ((sumOfSquares < smallestSumOfSquares) && ((smallestSumOfSquares - sumOfSquares) > tolerance))
                {
                    bestfitindex = timeindex;
                    smallestSumOfSquares = sumOfSquares;
                }
            }
            // The extended modelYear array is passed back through ref, and CalculateBRATETOR uses
            // it as defCurveYear.
            return (modelYear[bestfitindex] - minYear);
        }

        #endregion
        #region Performance Build Methods

        /// <summary>
        /// A positive id loads that saved filter into the view's filter builder and returns whether
        /// that succeeded; otherwise the legacy filter is cleared and true is returned.
        /// </summary>
        private bool SetupFilter(short id)
        {
            if (id > 0)
            {
                return this._ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Road].FilterBuilder.PopulateFilter_LegacySync(id);
            }
            else
            {
                DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.FILTER_ClearLegacyFilter", _filterParms);
                return true;
            }
        }

        /// <summary>
        /// Sends the IDs as an XML string and returns whether the resulting legacy filter selects
        /// any rows, so an empty list skips the build.
        /// </summary>
        private bool SetupList(List<int> segmentIDs)
        {
            string selectedIDs = SharedUtils.CreateXmlIDString(segmentIDs, "Segments", "SegmentID");
            object[] parms2 = _filterParms.Concat(new object[] { "@selectedIDs", selectedIDs }).ToArray();
            DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.FILTER_SyncLegacyFilterFromList", parms2);
            return FilterDataTableHasData();
        }

        /// <summary>
        /// Lets the server choose the segments for a reset run; the build is skipped when none are
        /// selected.
        /// </summary>
        private bool SetupResets()
        {
            DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.FILTER_SyncLegacyFilterFromBRATETORYear", _filterParms);
            return FilterDataTableHasData();
        }

        /// <summary>
        /// Reads the procedure's return value through a bit return parameter and converts it to a
        /// bool.
        /// </summary>
        private bool FilterDataTableHasData()
        {
            List<IDbDataParameter> outputParameters = new List<IDbDataParameter>();
            SqlParameter outpm = new SqlParameter("@RETURN_VALUE", SqlDbType.Bit);
            outpm.Direction = ParameterDirection.ReturnValue;
            outputParameters.Add(outpm);
            DALUtils.Procs.ExecuteNonQueryWithOutput(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.FILTER_LegacyFilterHasData", outputParameters, _filterParms);
            return Convert.ToBoolean(outpm.Value);
        }

        #endregion
        #region Section Chain Stitching
        /// <summary>
        /// Runs two passes over _sections. The first trims each section's default and estimated
        /// curves to start at its first point. The second joins each section to the next: the
        /// earlier curve ends where the next section begins, the part beyond that is kept as a
        /// tail, and the next curve starts with the junction value. The loop relies on consecutive
        /// section numbers.
        /// </summary>
        private void MakeSectionChain()
        {
            _tailSections = new Dictionary<int, Tuple<double[], double[]>>();

            // first pass extend earliest pavement back onto default
            foreach (var sec in _sections.Keys)
            {
                var pointYears = _sections[sec].Xyears;
                var ptRatings = _sections[sec].Ypoints;
                var curveYears = _sections[sec].DefaultYears;
                var curveRatings = _sections[sec].DefaultRatings;
                var estimatedRatings = _sections[sec].EstimatedRatings;
                // Index of the first curve year at or after the section's first point year.
                int rebase = Array.FindIndex(curveYears, item => item >= pointYears.First());
                // Example: curve years 0,1,2,3,4 with a first point at 3.4 give rebase 4. The
                // arrays keep entries from index 3, and the first entry becomes year 3.4 with a
                // value interpolated between indices 3 and 4.
                if (rebase > 0)
                {
                    var value = Interpolate(curveYears[rebase-1], curveRatings[rebase-1], 
                                            curveYears[rebase], curveRatings[rebase], pointYears.First());
                    
                        // Array.Copy handles overlapping copies within one array, so the kept
                        // values can be shifted to the front in place.
                        Array.Copy(curveRatings, rebase - 1, curveRatings, 0, (curveRatings.Length - rebase + 1));
                        Array.Resize(ref curveRatings, (curveRatings.Length - rebase + 1));
                        curveRatings[0] = value;
                    var estimate = Interpolate(curveYears[rebase - 1], estimatedRatings[rebase - 1],
                                            curveYears[rebase], estimatedRatings[rebase], pointYears.First());
                    Array.Copy(estimatedRatings, rebase - 1, estimatedRatings, 0, (estimatedRatings.Length - rebase + 1));
                    Array.Resize(ref estimatedRatings, (estimatedRatings.Length - rebase + 1));
                    estimatedRatings[0] = estimate;
                    Array.Copy(curveYears, rebase - 1, curveYears, 0, (curveYears.Length - rebase + 1));
                    Array.Resize(ref curveYears, (curveYears.Length - rebase + 1));
                    curveYears[0] = pointYears.First();
                }
                CurveDisplayData newsection = new CurveDisplayData(pointYears, ptRatings, curveYears, curveRatings, estimatedRatings, null, null, null);
                // Replaces the section with its trimmed arrays, because Array.Resize produced new
                // arrays that the old entry does not reference.
                _sections.AddOrUpdate(sec, newsection, (key, oldValue) => newsection);
            }

            // chain earlier sections to later sections. 
            for (int currentIndex = _sections.Keys.Min(); currentIndex < _sections.Keys.Max(); currentIndex++)
            {
                // Reads the current section as updated by the previous iteration, which already
                // prepended the junction point.
                var pointYears = _sections[currentIndex].Xyears;
                var ptRatings = _sections[currentIndex].Ypoints;
                var curveYears = _sections[currentIndex].DefaultYears;
                var curveRatings = _sections[currentIndex].DefaultRatings;
                var estimatedRatings = _sections[currentIndex].EstimatedRatings;
               
                // After the first pass, the next section's first curve year equals its first point
                // year, and it is used as the junction.
                var nextPointYears = _sections[currentIndex + 1].Xyears;
                var nextptRatings = _sections[currentIndex + 1].Ypoints;
                var nextcurveYears = _sections[currentIndex + 1].DefaultYears;
                var nextcurveRatings = _sections[currentIndex + 1].DefaultRatings;
                var nestimatedRatings = _sections[currentIndex + 1].EstimatedRatings;

                double[] tailRatings = null;
                double[] tailYears = null;

                // what if theres not a point on our curves to match to our end segment, we need to extend if we are deteriorating
                int rebase;
                double val1, val2;
                // Set when the next section starts at or before this section's first year, leaving
                // no span on which to end this curve.
                bool singledaytreatment = false;
                rebase = Array.FindIndex(curveYears, item => item >= nextcurveYears.First());
                // The junction lies past the end of this curve, so the last two points are
                // extended linearly and rebase moves one past the end.
                if (rebase < 0)
                {
                    rebase = curveYears.GetUpperBound(0);
                    val1 = Interpolate(curveYears[rebase - 1], curveRatings[rebase - 1], curveYears[rebase], curveRatings[rebase], nextcurveYears.First());
                    val2 = Interpolate(curveYears[rebase - 1], estimatedRatings[rebase - 1], curveYears[rebase], estimatedRatings[rebase], nextcurveYears.First());
                    rebase++;
                }
                else if (rebase == 0)
                {
                    // No earlier point exists to interpolate from, so the values at index 1 are
                    // used directly.
                    rebase++;
                    val1 = curveRatings[rebase];
                    val2 = estimatedRatings[rebase];
                    singledaytreatment = true; // make a note so we can search for it later
                }
                else
                {
                    val1 = Interpolate(curveYears[rebase - 1], curveRatings[rebase - 1], curveYears[rebase], curveRatings[rebase], nextcurveYears.First());
                    val2 = Interpolate(curveYears[rebase - 1], estimatedRatings[rebase - 1], curveYears[rebase], estimatedRatings[rebase], nextcurveYears.First());
                }
                // The current curves keep their points up to rebase and end at the junction value.
                Array.Resize(ref curveRatings, rebase + 1);
                curveRatings[curveRatings.GetUpperBound(0)] = val1;
                // The tail starts at the junction and continues with the estimated values this
                // section would have reached beyond it.
                Array.Resize(ref tailRatings, estimatedRatings.Length - rebase + 1);      // Chain the positive change to the upcoming segment. 
                Array.Copy(estimatedRatings, rebase, tailRatings, 1, (tailRatings.Length - 1));
                Array.Resize(ref estimatedRatings, rebase + 1);
                estimatedRatings[estimatedRatings.GetUpperBound(0)] = val2;
                Array.Resize(ref tailYears, curveYears.Length - rebase + 1);
                Array.Copy(curveYears, rebase, tailYears, 1, (tailYears.Length - 1));
                Array.Resize(ref curveYears, rebase + 1);
                curveYears[curveYears.GetUpperBound(0)] = nextcurveYears.First();
                tailRatings[0] = val2;
                // Years and ratings share length because the curve and estimate arrays match in
                // length, which also keeps the tail arrays matched.
                tailYears[0] = curveYears.Last();

                CurveDisplayData newsection = new CurveDisplayData(pointYears, ptRatings, curveYears, curveRatings, estimatedRatings, null, null, null);
                newsection.SingleDayTreatment = singledaytreatment;
                _sections.AddOrUpdate(currentIndex, newsection, (key, oldValue) => newsection);
                // Single-day sections get empty tails, so BuildCurve still finds an entry for
                // every section below the last.
                if (!singledaytreatment)
                {
                    Tuple<double[], double[]> tailing = Tuple.Create(tailYears, tailRatings);
                    _tailSections.Add(currentIndex, tailing);
                }
                else
                {
                    _tailSections.Add(currentIndex, Tuple.Create(new List<double>().ToArray(), new List<double>().ToArray()));
                }

                // Prepends the junction value to the next section at the same year as its first
                // point, so its curve begins at the earlier curve's value.
                Array.Resize(ref nextcurveRatings, nextcurveRatings.Length + 1);      // Chain the later segment to the earlier
                Array.Copy(nextcurveRatings, 0, nextcurveRatings, 1, nextcurveRatings.Length - 1);
                nextcurveRatings[0] = val1;
                Array.Resize(ref nestimatedRatings, nestimatedRatings.Length + 1);
                Array.Copy(nestimatedRatings, 0, nestimatedRatings, 1, nestimatedRatings.Length - 1);
                nestimatedRatings[0] = val2;
                Array.Resize(ref nextcurveYears, nextcurveYears.Length + 1);
                Array.Copy(nextcurveYears, 0, nextcurveYears, 1, nextcurveYears.Length - 1);
                // The duplicated first year makes the prepended point share its year with the next
                // section's original start.
                nextcurveYears[0] = nextcurveYears[1];

                newsection = new CurveDisplayData(nextPointYears, nextptRatings, nextcurveYears, nextcurveRatings, nestimatedRatings, null, null, null);
                _sections.AddOrUpdate(currentIndex +1, newsection, (key, oldValue) => newsection);
            }
        }

        /// <summary>
        /// Draws a straight line through the two points and evaluates it at x, which also works
        /// beyond them, and floors the result at a minimum rating. x0 must differ from x1. Example:
        /// (0,10) and (1,8) at x = 0.5 give 9.
        /// </summary>
        private double Interpolate(double x0, double y0, double x1, double y1, double x)
        {
            // The floor comes from the model with the smallest CurveID among those built for the
            // current chunk.
            byte minrating = _models[_models.Keys.Min()].BRATETORRatingMap.Select(pair => pair.Rating).Min(); 
            var temp = (y0 * (x - x1) - y1 * (x - x0)) / (x0 - x1);
            return (temp < minrating) ? minrating : temp;
        }
        
        #endregion
    }
}
