/*
 * Reads and writes strategy data (segments, strategies, surface subtypes and treatments) through
 * SQL Server stored procedures and a few inline queries, and maps the returned DataTable rows into
 * OM.Strategy objects. Most of these objects wrap a road OM object, loaded separately through
 * OM.DAL.OMDAL. StrategyDALs is the entry point: it creates each per-area DAL on first use, and
 * every DAL gets the same connection provider. Saving a wrapped object writes the inner RoadOM
 * object before the strategy row. The filtered segment query needs its filter temp table to be
 * built first, on the same open connection. Strategy loads fall back to a default strategy object
 * when no usable row is returned.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Core.Filter;
using System.Data.SqlClient;
using static VELVATEC.Roadsoft.Road.OM.DAL;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Road.OM.Strategy;

namespace VELVATEC.Roadsoft.Road.Strategies
{
    #region SegmentDAL

    /// <summary>
    /// SegmentDAL Data Access Layer
    /// </summary>
    internal class SegmentDAL : DALBase, ISegmentDAL
    {
        /// <summary>
        /// Hands the provider to DALBase; every procedure call below reaches the database through
        /// the inherited ConnectionProvider.
        /// </summary>
        public SegmentDAL(IDBConnectionProvider connectionProvider) : base(connectionProvider)
        { }

        #region Methods

        /// <summary>
        /// Removes the strategy segment rows that match both the strategy ID and the project ID.
        /// Procs takes its parameters as alternating name and value arguments.
        /// </summary>
        public void Delete(int strategyID, int projectID)
        {
            var strategyIDParam = "@StrategyID";
            var projectIDParam = "@ProjectID";
            Procs.ExecuteNonQuery(ConnectionProvider,                    
                                    "PM_Strategy_Segment_Delete",
                                    strategyIDParam, strategyID,
                                    projectIDParam, projectID);
        }

        /// <summary>
        /// Internal method to take the segment collection table used in the strategy
        /// operations and translate it into a list of Segment objects.
        /// </summary>
        /// <param name="table">Table of SegmentID's from the strategy operations</param>
        /// <returns>List of Segments</returns>
        private List<OM.Segment> GetListOfRoadOMSegments(DataTable table)
        {
            // Casts every row's SegmentID to int, so a DBNull or non-int column throws
            // InvalidCastException. The whole ID list is then handed to the OM segment DAL in one
            // call rather than one load per segment.
            var segments = OM.DAL.OMDAL.Segment.GetSegmentList(table.AsEnumerable()                                
                                                                    .Select(row => (int)row["SegmentID"]).ToList());            
            return segments;
        }

        /// <summary>
        /// Method to return a list of Strategy.Segment objects based upon the FilterID
        /// </summary>
        /// <param name="FilterID">FilterID</param>
        /// <param name="stratID">StrategyID</param>
        /// <returns>List of Strategy.Segment</returns>
        public List<OM.Strategy.Segment> GetList(Int16 FilterID, Int32 stratID)
        {
            // Any failure, from opening the connection to mapping, is shown through
            // DisplayException and turned into a null return. Callers must therefore handle null
            // as well as an empty list.
            try
            {                
                // An explicit connection is opened and kept for the whole method. The filter temp
                // table is created on this connection, and the filtered procedure that reads it
                // runs on the same one.
                using (var conn = new SqlConnection(ConnectionProvider.ADONETConnectionString))
                using (var roadFilterBuilder = new RoadFilterBuilder())
                {
                    // Update the filterTempTable which we are going to use to join to the custom view of road data.
                    conn.Open();
                    // Must run before the procedure below, because that procedure's result depends
                    // on the filter rows built here for FilterID.
                    roadFilterBuilder.CreateFilterTempTable(conn, FilterID);

                    // 1. Get the list of segments using the filter
                    using (var table = Procs.GetDataTable(conn, "PM_Strategy_Segment_GetList_Filter"))
                    {
                        // 2. Convert the returned IDs to a list of OMSegments
                        var segments = OM.DAL.OMDAL.Segment.GetSegmentList(table, true);

                        // 3. Return the list of strategy segments using the list of OM.Segments
                        var processedSegments = new ConcurrentBag<OM.Strategy.Segment>();

                        // Wraps each road segment in a Strategy.Segment tagged with stratID. The
                        // ConcurrentBag accepts adds from the parallel workers without extra
                        // locking.
                        Parallel.ForEach(segments, OMseg =>
                        {
                            var OMseg2 = new OM.Strategy.Segment() { RoadOM = OMseg, StrategyID = stratID };
                            processedSegments.Add(OMseg2);
                        });

                        // ConcurrentBag keeps no insertion order, so the list order need not match
                        // the order of the query or of the segments list.
                        return processedSegments.ToList();
                    }
                }
            }
            catch (Exception ex)
            {
                // Reports the exception; the data source is not consulted again.
                CommonUtils.DisplayException(ex);
                return null;
            }
        }
           
        /// <summary>
        /// Loads the strategy's segment IDs, fetches all the road segments in one batch, then
        /// builds one Strategy.Segment per table row. The result keeps the table's row order.
        /// </summary>
        public List<OM.Strategy.Segment> GetList(int strategyID)
        {
            using (var table = Procs.GetDataTable(ConnectionProvider,
                                                "PM_Strategy_Segment_GetList_Strategy",
                                                "@StrategyID", strategyID))
            {
                // Keying the loaded segments by ID lets each row find its road segment with a
                // dictionary lookup. If the batch returned the same ID twice, ToDictionary would
                // throw ArgumentException.
                var segmentsByID = GetListOfRoadOMSegments(table)
                                        .ToDictionary(seg => seg.ID, seg => seg);
                var list =
                        (from m in table.AsEnumerable()
                         select new OM.Strategy.Segment()
                         {
                             // The indexer throws KeyNotFoundException if a row's SegmentID was
                             // not among the segments the batch load returned.
                             RoadOM = segmentsByID[(int)m["SegmentID"]], 
                             StrategyID = strategyID
                         }).ToList();       
                return list;
            }
        }

        /// <summary>
        /// Load a Strategy.Segment using a given strategy ID and segment ID.
        /// </summary>
        /// <param name="strategyID">StrategyID</param>
        /// <param name="segmentID">SegmentID</param>
        /// <returns>Strategy.Segment or null</returns>
        public OM.Strategy.Segment Load(int strategyID, int segmentID)
        {
            // The row's columns are never read. Only whether a row exists for the strategy and
            // segment pair matters.
            using (var table = Procs.GetDataTable(ConnectionProvider,
                                                    "PM_Strategy_Segment_Load",
                                                    "@StrategyID", strategyID,
                                                    "@SegmentID", segmentID))
            {
                // Return a amnalgamation of the OM.Strategy.Segment and the OM.Segment objects.
                if (table.Rows.Count > 0)
                {
                    // The road segment is built by the OM.Segment constructor from the segmentID
                    // argument, not from data in the returned row.
                    OM.Strategy.Segment stratSeg=new OM.Strategy.Segment()
                                                    {
                                                        RoadOM = new OM.Segment(segmentID),
                                                        StrategyID = strategyID
                                                    };

                    return stratSeg;
                }
                // Returned when no row matches the pair, for example a segment that is not part of
                // this strategy.
                return null;
            }
        }

        /// <summary>
        /// Save a Strategy.Segment object to the database.
        /// </summary>
        /// <param name="seg">The Strategy.Segment to save</param>
        public void Save(OM.Strategy.Segment seg)
        {
            // RoadOM Segment must be saved
            seg.RoadOM.Save();

            // Save the strategy segment object
            Procs.ExecuteNonQuery(ConnectionProvider,
                                    "PM_Strategy_Segment_Save",
                                    "@StrategyID", seg.StrategyID,
                                    "@SubTypeID", seg.SubTypeID,
                                    "@SegmentID", seg.SegmentID,
                                    "@SubTypeName", seg.SubTypeName,
                                    "@PRNo", seg.PRNo,
                                    "@BMP", seg.Bmp,
                                    "@EMP", seg.Emp,
                                    "@Lanes", seg.Lanes,
                                    "@LaneMiles", seg.LaneMiles,
                                    "@Miles", seg.Miles,
                                    "@BRATETOR", seg.Bratetor);
        }

        /// <summary>
        /// Helper function which will take the segments and build a datatable
        /// which will then be sent to the ssql server as a table valued parameter
        /// </summary>
        /// <param name="segs"></param>
        /// <returns></returns>
        private DataTable ListToDataTable(List<OM.Strategy.Segment> segs)
        {
            //Data table to send to stored procedure (with same cols as Strategy_Segments table)
            DataTable segsTable = new DataTable();
            // Rows.Add below fills these columns by position. The order and types must therefore
            // line up with the table type the save-list procedure expects for @Segments, with
            // SubTypeID as short, money and length fields as decimal, and the rest as int or
            // string.
            segsTable.Columns.Add(new DataColumn("SegmentID", typeof(int)));
            segsTable.Columns.Add(new DataColumn("SubTypeID", typeof(short)));
            segsTable.Columns.Add(new DataColumn("SubTypeName", typeof(string)));
            segsTable.Columns.Add(new DataColumn("PRNo", typeof(int)));
            segsTable.Columns.Add(new DataColumn("BMP", typeof(decimal)));
            segsTable.Columns.Add(new DataColumn("EMP", typeof(decimal)));
            segsTable.Columns.Add(new DataColumn("Lanes", typeof(int)));
            segsTable.Columns.Add(new DataColumn("LaneMiles", typeof(decimal)));
            segsTable.Columns.Add(new DataColumn("Miles", typeof(decimal)));
            segsTable.Columns.Add(new DataColumn("BRATETOR", typeof(int)));

            // Add each segment
            foreach (OM.Strategy.Segment seg in segs)
            {
                // Values are given in the same order as the columns. Swapping two would place a
                // value in the wrong column or fail type conversion with ArgumentException.
                segsTable.Rows.Add(
                    seg.SegmentID,
                    seg.SubTypeID,
                    seg.SubTypeName,
                    seg.PRNo,
                    seg.Bmp,
                    seg.Emp,
                    seg.Lanes,
                    seg.LaneMiles,
                    seg.Miles,
                    seg.Bratetor
                    );
            }
            
            // An empty segs list yields a table with all ten columns and zero rows.
            return segsTable;
        }

        /// <summary>
        /// Save a list of strategy segments
        /// </summary>
        /// <param name="segs">List of segments to save</param>
        /// <param name="strategyID">Strategy ID</param>
        public void Save(List<OM.Strategy.Segment> segs, int strategyID)
        {
            //Call stored proc
            Procs.ExecuteNonQuery(ConnectionProvider,
                                                "PM_Strategy_Segment_Save_List",
                                                "@StrategyID", strategyID,
                                                "@Segments", ListToDataTable(segs));
        }

        
        #endregion       
    }

    #endregion

    #region StrategyDAL

    /// <summary>
    /// StrategyDAL Data Access Layer
    /// </summary>
    public class StrategyDAL : DALBase, IStrategyDAL
    {

        /// <summary>
        /// Stores the provider in DALBase for the procedure calls below.
        /// </summary>
        public StrategyDAL(IDBConnectionProvider connectionProvider) : base(connectionProvider)
        { }

        #region Methods

        /// <summary>
        /// Get Strategy By ID
        /// </summary>
        /// <param name="stratID">Strategy ID</param>
        /// <returns></returns>
        public OM.Strategy.Strategy Load(int stratID)
        {
            // The default strategy (NewAndUnsaved true, BaseYear the current year, DateRun now) is
            // returned unchanged in three cases: stratID is zero or negative, no row is found, or
            // the query or mapping throws.
            OM.Strategy.Strategy strategy = null;

            // Default Strategy
            strategy = new OM.Strategy.Strategy()
            {
                StrategyID = OM.Strategy.Strategy.DEFAULT_STRATEGY_ID,
                StrategyName = OM.Strategy.Strategy.DEFAULT_STRATEGY_NAME,          
                FilterID = OM.Strategy.Strategy.DEFAULT_NETWORK_ID,
                FilterName = OM.Strategy.Strategy.DEFAULT_NETWORK_NAME,
                Memo = "",
                Years = 0,
                BaseYear = DateTime.Today.Year,
                Inflation = 0.0,
                DateRun = DateTime.Now,
                Optimized = false,
                Projects = false,
                NewAndUnsaved = true
            };

            // Exceptions are shown and swallowed, so a failed load and a missing strategy both
            // come back as the default object.
            try
            {
                // Non-positive IDs skip the database entirely. Load(0), for example, returns the
                // default without a query.
                if (stratID > 0)
                {
                    // Calls the same procedure name that GetList uses, here with a @stratID
                    // parameter. Only the first returned row is used.
                    using (var table = Procs.GetDataTable(ConnectionProvider,
                                                        "PM_Strategy_GetList",
                                                        "@stratID", stratID))
                    {
                        if (table.Rows.Count > 0)
                        {
                            var row = table.Rows[0];

                            // Field<T> throws InvalidCastException for DBNull in the value-type
                            // columns. Inflation is stored as decimal and converted to double, and
                            // FilterID is read as a 16-bit integer.
                            strategy = new OM.Strategy.Strategy()
                            {
                                StrategyID = row.Field<int>("StrategyID"),
                                StrategyName = row.Field<string>("StrategyName"),
                                FilterID = row.Field<Int16>("FilterID"),
                                FilterName = row.Field<string>("FilterName"), 
                                Memo = row.Field<string>("Memo"),
                                Years = row.Field<int>("Years"),
                                BaseYear = row.Field<int>("BaseYear"),
                                Inflation = (double)row.Field<decimal>("Inflation"),
                                DateRun = row.Field<DateTime>("DateRun"),
                                Optimized = row.Field<bool>("Optimized"),
                                Projects = row.Field<bool>("Projects"),
                                NewAndUnsaved = false
                            };
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // If mapping throws part-way through the initializer, the assignment to strategy
                // never happens, so the default built above is what gets returned.
                CommonUtils.DisplayException(ex);
            }
            return strategy;
        }

        /// <summary>
        /// Get Strategy By Name
        /// </summary>
        /// <param name="name">Strategy Name</param>
        /// <returns></returns>
        public OM.Strategy.Strategy Load(string name)
        {
            // Unlike the ID overload, no default is built up front. If the query or mapping
            // throws, this method returns null.
            OM.Strategy.Strategy strategy = null;

            try
            {                
                // Looks the strategy up by name; any text, including null or an empty name, is
                // passed straight to the procedure.
                using (var table = Procs.GetDataTable(ConnectionProvider,
                                                        "PM_Strategy_GetByName",
                                                        "@StrategyName", name))
                {                    
                    // Only the first row is used if several strategies share the name.
                    if (table.Rows.Count > 0)
                    {
                        var row = table.Rows[0];
                        // Same column mapping as the ID overload, but it also clears Modified so
                        // the loaded object starts unchanged.
                        strategy = new OM.Strategy.Strategy()
                        {
                            StrategyID = row.Field<int>("StrategyID"),
                            StrategyName = row.Field<string>("StrategyName"),
                            FilterID = row.Field<Int16>("FilterID"),
                            FilterName = row.Field<string>("FilterName"),
                            Memo = row.Field<string>("Memo"),
                            Years = row.Field<int>("Years"),
                            BaseYear = row.Field<int>("BaseYear"),
                            Inflation = (double)row.Field<decimal>("Inflation"),
                            DateRun = row.Field<DateTime>("DateRun"),
                            Optimized = row.Field<bool>("Optimized"),
                            Projects = row.Field<bool>("Projects"),
                            NewAndUnsaved = false,
                            Modified = false
                        };
                    }
                    else
                    {
                        // If nothing was found - return default Strat
                        strategy = new OM.Strategy.Strategy()
                        {
                            StrategyID = OM.Strategy.Strategy.DEFAULT_STRATEGY_ID,
                            StrategyName = OM.Strategy.Strategy.DEFAULT_STRATEGY_NAME,
                            FilterID = OM.Strategy.Strategy.DEFAULT_NETWORK_ID,
                            FilterName = OM.Strategy.Strategy.DEFAULT_NETWORK_NAME,
                            Memo = "",
                            Years = 0,
                            BaseYear = DateTime.Today.Year,
                            Inflation = 0.0,
                            DateRun = DateTime.Now,
                            Optimized = false,
                            Projects = false,
                            NewAndUnsaved = true,
                            Modified = false
                        };
                    }
                }
            }
            catch (Exception ex)
            {
                // Reports the error and leaves strategy null, since neither branch's assignment
                // completed.
                CommonUtils.DisplayException(ex);
            }
            // Returns a loaded strategy, the default on no match, or null after an exception.
            return strategy;
        }

        /// <summary>
        /// Get a list of all strategies
        /// </summary>
        /// <returns></returns>
        public List<OM.Strategy.Strategy> GetList()
        {
            // There is no try/catch here, so database or parse errors reach the caller instead of
            // being displayed.
            using (var table = Procs.GetDataTable(ConnectionProvider,
                                                    "PM_Strategy_GetList"))
            {
                // Each value is turned into a string and parsed back. DBNull becomes an empty
                // string, which makes Parse throw FormatException for a null numeric, bool or date
                // column, while a null Memo becomes "". The "dateRun" lookup still finds a DateRun
                // column because DataRow column names fall back to case-insensitive matching.
                var list =
                        (from m in table.AsEnumerable()
                         select new OM.Strategy.Strategy((int)m["StrategyID"], m["StrategyName"].ToString(),
                                                    Int16.Parse(m["FilterID"].ToString()), m["FilterName"].ToString(),
                                                    m["Memo"].ToString(), int.Parse(m["Years"].ToString()),
                                                    int.Parse(m["BaseYear"].ToString()), double.Parse(m["Inflation"].ToString()), 
                                                    DateTime.Parse(m["dateRun"].ToString()), 
                                                    bool.Parse(m["Optimized"].ToString()),
                                                    bool.Parse(m["Projects"].ToString()))).ToList();
                // One Strategy per returned row, in the procedure's order.
                return list;
            }
        }

        /// <summary>
        /// Delete a Strategy
        /// </summary>
        /// <param name="id">Strategy ID</param>
        public void Delete(int id)
        {
            // Deletes the strategy by ID; any cleanup of related rows depends on the procedure.
            Procs.ExecuteNonQuery(ConnectionProvider,
                                    "PM_Strategy_Delete",
                                    "@ID", id);
        }

        /// <summary>
        /// Returns a planner name when a planner references the strategy. The result converts to
        /// the string default when nothing matches.
        /// </summary>
        public string InUse(int id)
        {
            // The query can match several planners, but only a single scalar value is read back,
            // so at most one name is reported.
            var query = @"SELECT p.Name FROM dbo.Planner p INNER JOIN dbo.Planner_Strategy ps ON p.PlannerID=ps.PlannerID WHERE ps.StrategyID=@ID";
            return Inline.GetScalar(ConnectionProvider, query, 
                "@ID", id).ToValueOrDefault<string>();
        }

        /// <summary>
        /// Save a Strategy
        /// </summary>
        /// <param name="strat">Instance of Strategy Object</param>
        public void Save(OM.Strategy.Strategy strat)
        {
            // The procedure's scalar result becomes the strategy's ID, so a new strategy picks up
            // its stored ID here. A null result would make the int cast throw. DateRun is sent
            // with its time part removed.
            strat.StrategyID = (int)Procs.GetScalar(ConnectionProvider,
                                                "PM_Strategy_Save",
                                                  "@ID", strat.StrategyID,
                                                  "@Name", strat.StrategyName,
                                                  "@Memo", strat.Memo,
                                                  "@FilterID", strat.FilterID,
                                                  "@Years", strat.Years,
                                                  "@BaseYear", strat.BaseYear,
                                                  "@Inflation", strat.Inflation,
                                                  "@DateRun", strat.DateRun.Date,
                                                  "@Optimized", strat.Optimized,
                                                  "@Projects", strat.Projects);
                // The flags are cleared only after the save returns; if the call throws, they keep
                // their previous values.
                strat.NewAndUnsaved = false;
                strat.Modified = false;
        }
        #endregion 
    }

    #endregion

    #region StrategyDALs

    /// <summary>
    /// Holds one instance of each strategy-related DAL, created on first property access and reused
    /// afterwards. All of them share this object's ConnectionProvider.
    /// </summary>
    public class StrategyDALs : DALBase, IStrategyDALs
    {
        /// <summary>
        /// Internal, so only code in the same assembly can construct the aggregate.
        /// </summary>
        internal StrategyDALs(IDBConnectionProvider connectionProvider) : base(connectionProvider) {}

        private OptimizeOverallBudgetDAL _OptimizeOverallBudget;
        /// <summary>
        /// The first read creates the DAL; later reads return the cached instance.
        /// </summary>
        public IOptimizeOverallBudgetDAL OptimizeOverallBudget { get { _OptimizeOverallBudget = _OptimizeOverallBudget ?? new OptimizeOverallBudgetDAL(ConnectionProvider); return _OptimizeOverallBudget; } }

        private OptimizeSubtypeBudgetDAL _OptimizeSubtypeBudget;
        public IOptimizeSubtypeBudgetDAL OptimizeSubtypeBudget { get { _OptimizeSubtypeBudget = _OptimizeSubtypeBudget ?? new OptimizeSubtypeBudgetDAL(ConnectionProvider); return _OptimizeSubtypeBudget; } }

        private OptimizeTreatmentBudgetDAL _OptimizeTreatmentBudget;
        public IOptimizeTreatmentBudgetDAL OptimizeTreatmentBudget { get { _OptimizeTreatmentBudget = _OptimizeTreatmentBudget ?? new OptimizeTreatmentBudgetDAL(ConnectionProvider); return _OptimizeTreatmentBudget; } }

        private PlanDAL _Plan;
        public IPlanDAL Plan { get { _Plan = _Plan ?? new PlanDAL(ConnectionProvider); return _Plan; } }

        private PlannerDAL _Planner;
        public IPlannerDAL Planner { get { _Planner = _Planner ?? new PlannerDAL(ConnectionProvider); return _Planner; } }

        private ProjectDAL _Project;
        public IProjectDAL Project { get { _Project = _Project ?? new ProjectDAL(ConnectionProvider); return _Project; } }

        private SegmentDAL _Segment;
        /// <summary>
        /// Exposes the internal SegmentDAL only through its ISegmentDAL interface.
        /// </summary>
        public ISegmentDAL Segment { get { _Segment = _Segment ?? new SegmentDAL(ConnectionProvider); return _Segment; } }

        private StrategyDAL _Strategy;
        public IStrategyDAL Strategy { get { _Strategy = _Strategy ?? new StrategyDAL(ConnectionProvider); return _Strategy; } }

        private SurfaceSubtypeDAL _SurfaceSubtype;
        public ISurfaceSubtypeDAL SurfaceSubtype { get { _SurfaceSubtype = _SurfaceSubtype ?? new SurfaceSubtypeDAL(ConnectionProvider); return _SurfaceSubtype; } }

        private TreatmentDAL _Treatment;
        public ITreatmentDAL Treatment { get { _Treatment = _Treatment ?? new TreatmentDAL(ConnectionProvider); return _Treatment; } }
    }

    #endregion

    #region SurfaceSubtypeDAL

    /// <summary>
    /// SurfaceSubtypeDAL Data Access Layer
    /// </summary>
    internal class SurfaceSubtypeDAL : DALBase, ISurfaceSubtypeDAL
    {
        /// <summary>
        /// Stores the provider in DALBase for the calls below.
        /// </summary>
        public SurfaceSubtypeDAL(IDBConnectionProvider connectionProvider) : base(connectionProvider)
        { }

        #region Methods        
        /// <summary>
        /// Removes one subtype entry from a strategy, matched by strategy ID and subtype ID.
        /// </summary>
        public void Delete(int strategyID, int subtypeID)
        {
            Procs.ExecuteNonQuery(ConnectionProvider,
                                    "PM_Strategy_Subtype_Delete",
                                    "@StrategyID", strategyID,
                                    "@SubtypeID", subtypeID );
        }

        /// <summary>
        /// Get a list of all segment subtypes (road om)
        /// </summary>
        /// <returns>List of OM.Strategy.SurfaceSubtypes</returns>
        public List<OM.Strategy.SurfaceSubtype> GetList()
        {
            // Starts empty, so an empty lookup returns an empty list rather than null.
            List<OM.Strategy.SurfaceSubtype> list = new List<OM.Strategy.SurfaceSubtype>();

            // Constructing the lookup supplies the subtype items whose IDs drive the loads below.
            var subtypes = new OM.SurfaceSubTypeLookup();

            // Generate the list of segment subtypes
            if (subtypes.Count > 0)
            {
                // Each lookup item triggers its own LoadFromID call, so N subtypes cost N loads.
                // StrategyID and Use are not set here.
                list = (from m in subtypes.AsEnumerable()
                        select new OM.Strategy.SurfaceSubtype()
                        {
                            RoadOM = OM.DAL.OMDAL.SurfaceSubtype.LoadFromID(m.ID)
                        }).ToList();
                }
            return list;
        }

        /// <summary>
        /// Get a list of strategy surface subtypes based upon given strategy ID
        /// </summary>
        /// <param name="strategyID">StrategyID</param>
        /// <returns>List of Strategy.SurfaceSubtypes</returns>
        public List<OM.Strategy.SurfaceSubtype> GetListFromStrategy(int strategyID)
        {
            // If default strategy - simply get a list of all surface subtypes that we have defined
            if (strategyID == OM.Strategy.Strategy.DEFAULT_STRATEGY_ID)
            {
                // For the default strategy every known subtype is returned, with no strategy rows
                // consulted.
                return GetList();
            }

            // Rows come from the strategy's stored subtype settings.
            using (var table = Procs.GetDataTable(ConnectionProvider,
                                    "PM_Strategy_Subtype_GetListFromStrategy",
                                    "@StrategyID", strategyID))
            {
                // Build the consolidated list of OM.Strategy.SurfaceSubtypes
                if (table.Rows.Count > 0)
                {
                    var list = new List<OM.Strategy.SurfaceSubtype>();
                    foreach (DataRow row in table.Rows)
                    {

                        // SubTypeID goes through ToString and int.Parse, so any integer column
                        // width is accepted. Use goes through bool.Parse, which throws for DBNull
                        // because it becomes an empty string.
                        var SurfaceSubtype = new OM.Strategy.SurfaceSubtype()
                        {
                            RoadOM = OM.DAL.OMDAL.SurfaceSubtype.LoadFromID(int.Parse(row["SubTypeID"].ToString())),
                            StrategyID = (int)row["StrategyID"],
                            Use = bool.Parse(row["Use"].ToString())
                        };
                        // One entry per row, in row order.
                        list.Add(SurfaceSubtype);
                    }
                    return list;
                }
            }
            // Reached when the strategy has no subtype rows; callers get an empty list, never
            // null.
            return new List<OM.Strategy.SurfaceSubtype>();
        }

        /// <summary>
        /// Load a OM.Strategy.SurfaceSubtype object using a given strategyID and SubtypeID
        /// </summary>
        /// <param name="strategyID">StrategyID</param>
        /// <param name="subtypeID">SubtypeID</param>
        /// <returns>OM.Strategy.SurfaceSubtype</returns>
        public OM.Strategy.SurfaceSubtype Load(int strategyID, int subtypeID)
        {
            // Assigned on every branch below before it is used.
            bool use;

            // Build Query to get the use field (if it exists)
            if (strategyID == OM.Strategy.Strategy.DEFAULT_STRATEGY_ID)
            {
                // The default strategy treats every subtype as in use without a query.
                use = true;
            }
            else
            {
                using (var table = Procs.GetDataTable(ConnectionProvider,
                                                        "PM_Strategy_Subtype_Load",
                                                        "@StrategyID", strategyID,
                                                        "@SubtypeID", subtypeID))
                {                
                    // If the record exists - set the use field otherwise set to false
                    if (table.Rows.Count > 0)
                    {
                        // Reads the stored flag from the first row; bool.Parse accepts the
                        // "True"/"False" text a bool column produces.
                        use = bool.Parse(table.Rows[0]["Use"].ToString());
                    }                   
                    else      
                    {
                       // A missing row means not used. For example, strategy 12 with no row for
                       // subtype 3 returns Use false.
                       use = false;
                    }
                }
            }   
            
            // Return an amalgamation of the OM SurfaceSubtype and OM Strategy Subtype.
            return new OM.Strategy.SurfaceSubtype(){StrategyID = strategyID, 
                                                    RoadOM = OM.DAL.OMDAL.SurfaceSubtype.LoadFromID(subtypeID),
                                                   Use = use};
        }

        /// <summary>
        /// Save a list of surface subtypes to the database.
        /// </summary>
        /// <param name="ssts">List of SurfaceSubtypes</param>
        /// <param name="strategyID">The strategy ID</param>
        public void Save(List<OM.Strategy.SurfaceSubtype> ssts, int strategyID)
        {
            // Each item's StrategyID is overwritten with the argument before saving, changing the
            // caller's objects.
            foreach (OM.Strategy.SurfaceSubtype sst in ssts)
            {
                sst.StrategyID = strategyID;
                // Each save is a separate procedure call, so an exception part-way leaves earlier
                // items already written.
                Save(sst);
            }
        }

        /// <summary>
        /// Save a OM.Strategy.SurfaceSubtype object to the database.
        /// </summary>
        /// <param name="sst">The OM.Strategy.SurfaceSubtype to save</param>
        public void Save(OM.Strategy.SurfaceSubtype sst)
        {
            // Must save the RoadOM SurfaceSubtype first
            sst.RoadOM.Save();

            // Runs after sst.RoadOM.Save(). The subtype ID is sent from sst.ID, and Use records
            // whether the strategy applies this subtype.
            Procs.ExecuteNonQuery(ConnectionProvider,
                                    "PM_Strategy_Subtype_Save",
                                    "@StrategyID", sst.StrategyID,
                                    "@SubTypeID", sst.ID,
                                    "@Use", sst.Use    );       
        }
        #endregion
    }

    #endregion

    #region TreatmentDAL

    /// <summary>
    /// Reads treatments per subtype or per strategy and replaces a strategy's stored treatment set.
    /// </summary>
    public class TreatmentDAL : DALBase, ITreatmentDAL
    {
        /// <summary>
        /// Stores the provider in DALBase for the calls below.
        /// </summary>
        public TreatmentDAL(IDBConnectionProvider connectionProvider) : base(connectionProvider)
        { }

        #region Methods
        /// <summary>
        /// Lists the treatments for a subtype, each loaded through the OM treatment DAL and tagged
        /// with the subtype ID.
        /// </summary>
        public List<OM.Strategy.Treatment> GetSubTypeList(int subTypeID)
        {
            using (var table = Procs.GetDataTable(ConnectionProvider,
                                                    "PM_Strategy_Treatments_GetSubtypeList",
                                                    "@SubTypeID", subTypeID))
            {      
                    var list =
                                (from m in table.AsEnumerable()
                                 select new OM.Strategy.Treatment()
                                 {
                                     // TreatmentID arrives as a boxed Int16. It must be unboxed to
                                     // Int16 before widening, because a direct (int) cast of a
                                     // boxed short throws InvalidCastException.
                                     TreatmentOM = OM.DAL.OMDAL.Treatment.LoadFromID((int)(Int16)m["TreatmentID"]),
                                     SubTypeID = subTypeID
                                 }).ToList();   
                    // One treatment per row; an empty table gives an empty list.
                    return list;
            }
        }

        /// <summary>
        /// Get a list of strategy treatments based upon a strategy ID
        /// </summary>
        /// <param name="strategyID">StrategyID</param>
        /// <returns>List of Strategy Treatments</returns>
        public List<OM.Strategy.Treatment> GetStratList(int strategyID)
        {
            using (var table = Procs.GetDataTable(ConnectionProvider,
                                                    "PM_Strategy_Treatments_GetStratList",
                                                    "@StrategyID", strategyID))
            {
                List<OM.Strategy.Treatment> list = new List<OM.Strategy.Treatment>();
                // Both ID columns need the same Int16 unboxing as above, and BaseCost must be a
                // decimal column. Use is set true for every returned row.
                list =
                        (from m in table.AsEnumerable()
                         select new OM.Strategy.Treatment()
                         {
                             TreatmentOM = OM.DAL.OMDAL.Treatment.LoadFromID((int)(Int16)m["TreatmentID"]),
                             StrategyID = strategyID,
                             SubTypeID = (int)(Int16)m["SubtypeID"],
                             BaseCost = (decimal)m["BaseCost"],
                             Use = true
                         }).ToList();

                    // Each entry also triggers a separate treatment load, one per row.
                    return list;
            }
        }

        /// <summary>
        /// Save a list of Strategy Treatments to the database
        /// </summary>
        /// <param name="treats">List of Strategy.Treatments</param>
        /// <param name="strategyID">StrategyID</param>
        public void Save(List<OM.Strategy.Treatment> treats, int strategyID, bool optimized)
        {
            // Remove all treatment strategies with a given strategy ID
            Inline.ExecuteNonQuery(ConnectionProvider,
                                    @"DELETE FROM [dbo].[Strategy_Treatments] WHERE StrategyID = @StrategyID",
                                    "@StrategyID", strategyID);

            // The delete above always runs. With optimized false the strategy is left with no
            // treatment rows and the list is ignored; Save(five treatments, 7, false), for
            // example, clears strategy 7 and writes nothing.
            if (!optimized) return;

            // Save the list of treatments
            foreach (OM.Strategy.Treatment treat in treats)
            {
                // Every treatment is retagged with the target strategy before saving, changing the
                // caller's objects.
                treat.StrategyID = strategyID;
                // The rows are written one call at a time after the delete. If a save throws, the
                // old rows are already gone and only the earlier treatments exist.
                Save(treat);
            }
        }

        /// <summary>
        /// Save a Strategy.Treatment to the database
        /// </summary>
        /// <param name="treat">Strategy.Treatment</param>
        public void Save(OM.Strategy.Treatment treat)
        {
            // Writes one treatment row; when this is called directly, the caller must already have
            // set treat.StrategyID.
            Procs.ExecuteNonQuery(ConnectionProvider,
                                    "PM_Strategy_Treatments_Save",
                                    "@StrategyID", treat.StrategyID,
                                    "@TreatmentID", treat.TreatmentID,
                                    "@SubtypeID", treat.SubTypeID,
                                    "@BaseCost", treat.BaseCost
                                    );
        }
        #endregion
    }
    #endregion
}
