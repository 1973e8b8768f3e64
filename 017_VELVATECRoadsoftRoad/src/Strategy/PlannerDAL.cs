/*
 * Reads and writes planner records and their parts: filter settings, generated projects, project
 * segments, road-project links and surface subtype preferences. It uses stored procedures and
 * inline SQL on the connection provider held by the base class. Load and GetList turn rows into
 * Planner objects, and FilterStrategy, LoadPlannerProjects, LoadProjectSegments and SyncSubtypes
 * rebuild a planner's parts from the same tables the Save methods write. Those four part readers
 * catch exceptions, display them and return what they had built, while the Load, Save and Delete
 * methods let exceptions reach the caller. BaseRating and CurveRating do no database work: they
 * evaluate a segment's fitted curve to get a rating and the years until critical distress.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DALRINOR.Common.Utils;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Road.OM.Strategy;
using Segment = VELVATEC.Roadsoft.Road.OM.Strategy.Planner.Segment;
using SurfaceSubtype = VELVATEC.Roadsoft.Road.OM.Strategy.SurfaceSubtype;
using VELVATEC.Roadsoft.Road.Curve;
using DALRINOR.Common.DB.PCL.DAL;

namespace VELVATEC.Roadsoft.Road.Strategies
{
    /// <summary>
    /// The class keeps no fields of its own, so every method depends only on its arguments and the
    /// inherited ConnectionProvider.
    /// </summary>
    internal class PlannerDAL : DALRINOR.Common.DB.PCL.DALBase, IPlannerDAL
    {
        public PlannerDAL(DALRINOR.Common.DB.PCL.IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        {

        }

        /// <summary>
        /// Hands the history table straight to BRATETOR.Update_PlannerCurves and returns its result
        /// unchanged; no database call is made here.
        /// </summary>
        public DataTable UpdateBaseCurves(DataTable history)
        {
            return BRATETOR.Update_PlannerCurves(history);
        }

        /// <summary>
        /// Returns the segment's curve rating at the given year, paired with the whole number of
        /// years until the curve reaches the rating one below its critical distress point.
        /// </summary>
        public RatingBRATETORPair BaseRating(double year, Segment segment)
        {
            RatingContext context;
            context.segment = segment;
            // Every field of a local struct must be assigned before the struct can be passed by
            // ref, so rating is set to 0 here even though the next line overwrites it.
            context.rating = 0;
            context.rating = CurveRating(ref year, ref context);

            // One rating per model year, in the same order as segment.ModelYear, so an index found
            // in Rating maps straight back to a year.
            int[] Rating = new int[(segment.ModelYear.Length)];
            for (int i = Rating.GetLowerBound(0); i <= Rating.GetUpperBound(0); i++)
            {
                // ModelYear[i] is passed by ref only because CurveRating takes a ref parameter;
                // CurveRating reads the value without changing it.
                Rating[i] = CurveRating(ref context.segment.ModelYear[i], ref context);
            }

            // Array.IndexOf returns the first matching index in array order, or -1 when no model
            // year's rating lands exactly on CriticalDistressPoint - 1.
            int nextIndexCD = Array.IndexOf(Rating, segment.defCurve.CriticalDistressPoint - 1);
            int yearstoCD;                  // years until the rating drops below critical distress
            if (nextIndexCD >= 0)
            {
                // Convert.ToInt32 rounds to the nearest integer rather than truncating: with year
                // 2020.0, a model year of 2027.4 gives 7 and 2027.6 gives 8.
                yearstoCD = Convert.ToInt32(segment.ModelYear[nextIndexCD] - year);
            }
            else
            {
                // With no exact match, the first BRATETOR in the map is used. It is positive when the
                // segment's stored rating is above the distress threshold and negated otherwise.
                // This uses segment.Rating, not the curve rating computed above.
                yearstoCD = segment.Rating > (segment.defCurve.CriticalDistressPoint - 1) ? Convert.ToInt32(segment.defCurve.BRATETORRatingMap[0].BRATETOR) : Convert.ToInt32(-segment.defCurve.BRATETORRatingMap[0].BRATETOR);
            }

            // The constructor takes years-to-critical-distress first and the rating at the given
            // year second.
            return new RatingBRATETORPair(yearstoCD, context.rating);
        }

        /// <summary>
        /// load planner by key
        /// </summary>
        /// <param name="planID"></param>
        /// <returns></returns>
        public Planner Load(int planID)
        {
            using (var results = Procs.GetDataTable(base.ConnectionProvider, "Planner_Load",
                "@planID", planID))
            {
                // LastModified is turned into text and parsed back with DateTime.Parse, so the
                // stored value must have a string form the current culture can parse.
                var plan = from planner in results.AsEnumerable()
                           select new Planner(
                                    (int)planner["PlannerID"],
                                    planner["PlannerName"].ToString(),
                                    planner["Memo"].ToString(),
                                    (int)planner["StrategyID"],
                                    planner["StrategyName"].ToString(),
                                    DateTime.Parse(planner["LastModified"].ToString()));

                // Single throws InvalidOperationException when the procedure returns no row or
                // more than one. Load(string), by contrast, returns null in those cases.
                return plan.Single();
            }
        }

        /// <summary>
        /// load planner by name
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public Planner Load(string name)
        {
            using (var results = Procs.GetDataTable(base.ConnectionProvider, "Planner_Load",
                "@name", name))
            {
                // Any row count other than exactly one, including a name that matches nothing,
                // returns null instead of throwing.
                if (results.Rows.Count == 1)
                {
                    var plan = from planner in results.AsEnumerable()
                               select new Planner(
                                        (int)planner["PlannerID"],
                                        planner["PlannerName"].ToString(),
                                        planner["Memo"].ToString(),
                                        (int)planner["StrategyID"],
                                        planner["StrategyName"].ToString(),
                                        DateTime.Parse(planner["LastModified"].ToString()));

                    return plan.Single();
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// get planner list
        /// </summary>
        /// <returns></returns>
        public List<Planner> GetList()
        {
            // Called with no parameters, Planner_Load supplies the rows for the list, and each row
            // becomes one Planner with the same column mapping as the Load overloads.
            using (var results = Procs.GetDataTable(base.ConnectionProvider, "Planner_Load"))
            {
                // ToList runs the query inside the using block, before the table is disposed.
                var plan = (from planner in results.AsEnumerable()
                            select new Planner(
                                    (int)planner["PlannerID"],
                                    planner["PlannerName"].ToString(),
                                    planner["Memo"].ToString(),
                                    (int)planner["StrategyID"],
                                    planner["StrategyName"].ToString(),
                                    DateTime.Parse(planner["LastModified"].ToString()))).ToList();

                return plan;
            }
        }

        /// <summary>
        /// load filter settings
        /// </summary>
        /// <param name="planID"></param>
        /// <returns></returns>
        public OM.Strategy.Strategy FilterStrategy(int planID)
        {
            // Stays null if the query throws, so the caller receives null after the exception has
            // been displayed.
            OM.Strategy.Strategy strat = null;
            // BaseYear is taken from the year of the stored EvalDate, so it always agrees with
            // DateRun.
            string sql =
                @"Select pf.FilterID, f.Name, pf.Years, pf.Inflation, f.Description as Memo , pf.EvalDate, Year(pf.EvalDate) as BaseYear
                        From dbo.Planner_Filter pf
                        Join dbo.Filter f on pf.FilterID = f.ID
                        Where pf.PlannerID = @PlannerID";

            try
            {
                using (var fil = Inline.GetDataTable(base.ConnectionProvider, sql, "@PlannerID", planID))
                {
                    // When a planner has several filter rows, only the first row is used.
                    if (fil.Rows.Count > 0)
                    {
                        DataRow row = fil.Rows[0];
                        // A strategy built from a saved filter keeps the default strategy ID but
                        // is named "Filter: " followed by the filter name. The decimal Inflation
                        // column is converted to double.
                        strat = new OM.Strategy.Strategy
                        {
                            StrategyID = OM.Strategy.Strategy.DEFAULT_STRATEGY_ID,    //construct a default strategy object
                            StrategyName = "Filter: " + row.Field<string>("Name"),
                            FilterID = row.Field<Int16>("FilterID"),
                            FilterName = row.Field<string>("Name"),
                            Memo = row.Field<string>("Memo"),
                            Years = row.Field<Int32>("Years"),
                            BaseYear = row.Field<Int32>("BaseYear"),
                            Inflation = (double)row.Field<decimal>("Inflation"),
                            DateRun = row.Field<System.DateTime>("EvalDate"),
                            Optimized = false,     //nothing has been optimized
                            Projects = false,      //no projects Null values not allowed in generic datatype
                            NewAndUnsaved = true
                        };
                    }
                    else
                    {
                        // With no saved filter row, the default network is used with zero years
                        // and zero inflation, and the current year and time become the evaluation
                        // point.
                        strat = new OM.Strategy.Strategy
                        {
                            StrategyID = OM.Strategy.Strategy.DEFAULT_STRATEGY_ID,    //construct a default strategy object
                            StrategyName = OM.Strategy.Strategy.DEFAULT_STRATEGY_NAME,
                            FilterID = OM.Strategy.Strategy.DEFAULT_NETWORK_ID,
                            FilterName = OM.Strategy.Strategy.DEFAULT_NETWORK_NAME,
                            Memo = "",
                            Years = 0,
                            BaseYear = DateTime.Today.Year,
                            Inflation = 0.0,
                            DateRun = DateTime.Now,
                            Optimized = false,     //nothing has been optimized
                            Projects = false,      //no projects Null values not allowed in generic datatype
                            NewAndUnsaved = true
                        };
                    }
                }
            }
            catch (Exception ex)
            {
                // After the exception is displayed, execution falls through and returns whatever
                // strat holds.
                CommonUtils.DisplayException(ex);
            }

            return strat;
        }

        /// <summary>
        /// load planner generated projects to projects list if they exist
        /// </summary>
        /// <param name="planID"></param>
        public List<Planner.Project> LoadPlannerProjects(int planID)
        {
            // Starts empty so that a failed query returns an empty list rather than null.
            var planProjs = Enumerable.Empty<Planner.Project>().ToList();

            // The left join keeps projects that have no road-project link. Coalesce turns their
            // missing RoadProjectID into 0, the value Save_PlannerProject treats as having no
            // link.
            string sql =
                @"Select p.ProjectID, p.Year, p.SubTypeID, p.TreatmentID,  Coalesce(l.RoadProjectID, 0) As RoadProjectID, p.Color
                        From [dbo].[Planner_Project] p
                        Left Join [dbo].[Planner_Project_Link] l
                        On p.ProjectID = l.ProjectID
                        Where PlannerID = @PlannerID";

            try
            {
                using (var table = Inline.GetDataTable(base.ConnectionProvider, sql, "@PlannerID", planID))
                {
                    // SubTypeID and TreatmentID are read as 16-bit values and widened to int for
                    // the Project constructor.
                    planProjs = table.AsEnumerable().Select(plan => new Planner.Project(
                            planID,
                            plan.Field<int>("ProjectID"),
                            plan.Field<int>("Year"),
                            (int)plan.Field<Int16>("SubTypeID"),
                            (int)plan.Field<Int16>("TreatmentID"),
                            plan.Field<int>("RoadProjectID"),
                            plan.Field<int>("Color")
                        )).ToList();
                }
            }
            catch( Exception ex )
            {
                CommonUtils.DisplayException( ex );
            }

            return planProjs;
        }

        /// <summary>
        /// load any related project segments
        /// </summary>
        /// <param name="planID"></param>
        public Dictionary<int, List<Planner.ProjectSegment>> LoadProjectSegments(int planID)
        {
            string sql =
                @"Select p.ProjectID, s.PRNo, s.BMP, s.EMP
                        From [dbo].[Planner_Segment] s
                        Join [dbo].[Planner_Project] p 
                        On s.ProjectID = p.ProjectID
                        Where p.PlannerID = @PlannerID";

            // Starts as an empty dictionary so that a failed query returns no segments instead of
            // null.
            var segments = Enumerable.Empty<KeyValuePair<int, List<Planner.ProjectSegment>>>()
                                .ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
            try
            {
                using (var results = Inline.GetDataTable(base.ConnectionProvider, sql, "@PlannerID", planID))
                {
                    // Rows are grouped by ProjectID into one list per project: rows for projects
                    // 5, 5 and 8 give key 5 with two segments and key 8 with one. A project with
                    // no segment rows gets no key, so looking it up with the indexer throws
                    // KeyNotFoundException.
                    segments = results.AsEnumerable().Select(plan => new
                    {
                        projID = plan.Field<int>("ProjectID"),
                        row = plan
                    }).GroupBy(g => g.projID).ToDictionary(group => group.Key, group => group.Select(seg => new Planner.ProjectSegment(
                               seg.row.Field<int>("ProjectID"),
                               seg.row.Field<int>("PRNo"),
                               seg.row.Field<decimal>("BMP"),
                               seg.row.Field<decimal>("EMP"))).ToList());
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }

            return segments;
        }

        /// <summary>
        /// load filter surface subtype preferences
        /// </summary>
        /// <param name="plan"></param>
        public void SyncSubtypes(Planner plan)
        {
            // Changes are made in place on the planner's existing Strategy.SubTypes objects, and
            // nothing is returned.
            OM.Strategy.Strategy strat = plan.Strategy;
            string sql =
                @"Select SubTypeID, [Use]
                        From [dbo].[Planner_SubTypes]
                        Where PlannerID = @PlannerID";

            try
            {
                using (var sti = Inline.GetDataTable(base.ConnectionProvider, sql, "@PlannerID", plan.PlanID))
                {
                    // With no stored rows, the strategy's current Use flags are left as they are.
                    // With any stored rows, subtypes missing from the table end up with Use false.
                    if (sti.Rows.Count > 0)
                    {
                        strat.SubTypes.ForEach(x => x.Use = false);                            //Default settings all false

                        foreach (SurfaceSubtype st in strat.SubTypes.Where(subtype => sti.AsEnumerable()
                            .Any(wh => wh.Field<Int16>("SubTypeID") == subtype.ID)))
                        {
                            // FirstOrDefault cannot return null here, because the Where above only
                            // yields subtypes that have a matching row.
                            st.Use = sti.AsEnumerable().FirstOrDefault(wh => wh.Field<Int16>("SubTypeID") == st.ID).Field<bool>("Use");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }

        /// <summary>
        /// delete planner by key
        /// </summary>
        /// <param name="id"></param>
        public void Delete(int id)
        {
            // Only the ID is passed; which rows Planner_Delete removes is decided by the
            // procedure.
            Procs.ExecuteNonQuery(base.ConnectionProvider, "Planner_Delete", "@ID", id);
        }

        /// <summary>
        /// save planner
        /// </summary>
        /// <param name="plan"></param>
        public void Save(Planner plan)
        {
            // UsesStrategy is recomputed on every save: a positive StrategyID gives true, and zero
            // or a negative value gives false.
            if (plan.StrategyID > 0)
                plan.UsesStrategy = true;
            else
                plan.UsesStrategy = false;

            // The procedure's scalar result is written back to PlanID, so a new planner carries
            // its stored ID for later saves of its parts, such as Save_PlannerFilter and
            // Save_PlannerSubtypes.
            plan.PlanID = (int)Procs.GetScalar(base.ConnectionProvider, "Planner_Save",
                "@ID", plan.PlanID,
                "@UsesStrategy", plan.UsesStrategy,
                "@Name", plan.PlanName,
                "@Memo", plan.Memo,
                "@LastModified", plan.LastModified);
        }

        /// <summary>
        /// save planner-strategy link
        /// </summary>
        /// <param name="plannerID"></param>
        /// <param name="strategyID"></param>
        public void Save_PlannerStrategy(int plannerID, int strategyID)
        {
            // Passes the two IDs straight to Planner_Strategy_Save.
            Procs.ExecuteNonQuery(base.ConnectionProvider, "Planner_Strategy_Save", "@PlannerID", plannerID, "@StrategyID", strategyID);
        }

        /// <summary>
        /// save new and unsaved planner projects to projects table
        /// </summary>
        /// <param name="projList"></param>
        /// <param name="planID"></param>
        /// <param name="newUnsaved"></param>
        public void Save_PlannerProject(List<Planner.Project> projList, int planID, bool newUnsaved)
        {
            foreach (Planner.Project proj in projList)
            {
                // A project with at least one segment is saved; a project with none is removed
                // from the database.
                if (proj.Segments.Count > 0)
                {
                    int newPID = (int)Procs.GetScalar(base.ConnectionProvider, "Planner_Project_Save",
                    "@ProjectID", proj.ProjectID,
                    "@PlannerID", planID,
                    "@Year", proj.Year,
                    "@SubTypeID", proj.SubTypeID,
                    "@TreatmentID", proj.TreatmentID,
                    "@Color", proj.Color,
                    "@newUnsaved", newUnsaved);

                    // The returned ID replaces proj.ProjectID before the segment delete and the
                    // link calls below, all of which key on proj.ProjectID.
                    proj.ProjectID = newPID;

                    //save project segments
                    Inline.ExecuteNonQuery(base.ConnectionProvider, "DELETE dbo.Planner_Segment WHERE ProjectID = @ProjectID", "@ProjectID", proj.ProjectID);
                    // The project's old segment rows were deleted just above, so the stored
                    // segments end up matching proj.Segments, with no duplicates left from earlier
                    // saves.
                    foreach (Segment seg in proj.Segments)
                    {
                        Procs.ExecuteNonQuery(base.ConnectionProvider, "Planner_Segment_Save",
                            "@ProjectID", newPID,
                            "@PRNo", seg.PRNo,
                            "@Bmp", seg.Bmp,
                            "@Emp", seg.Emp);
                    }

                    // RoadProjectID 0 means no linked road project, the same value
                    // LoadPlannerProjects produces for unlinked projects.
                    if (proj.RoadProjectID == 0) Delete_PlannerProjectLink(proj);
                    else Save_PlannerProjectLink(proj);
                }
                else
                {
                    // The link and segments are removed before the project row so that nothing is
                    // left pointing at a deleted project.
                    Delete_PlannerProjectLink(proj);
                    Inline.ExecuteNonQuery(base.ConnectionProvider, "DELETE dbo.Planner_Segment WHERE ProjectID = @ProjectID", "@ProjectID", proj.ProjectID);
                    Inline.ExecuteNonQuery(base.ConnectionProvider, "DELETE dbo.Planner_Project WHERE ProjectID = @ProjectID", "@ProjectID", proj.ProjectID);
                    // -1 marks the in-memory project as no longer stored.
                    proj.ProjectID = -1;
                }
            }
        }

        /// <summary>
        /// save planner project link
        /// </summary>
        /// <param name="proj"></param>
        public void Save_PlannerProjectLink(Planner.Project proj)
        {
            // MERGE keeps one link row per ProjectID: an existing row has its RoadProjectID
            // updated, and otherwise a new row is inserted.
            string sql = @"MERGE dbo.Planner_Project_Link AS [Target] 
                        USING (SELECT @ProjectID AS ProjectID, @RoadProjectID AS RoadProjectID) AS [Source] 
                        ON [Target].ProjectID = [Source].ProjectID 
                        WHEN MATCHED THEN UPDATE SET [Target].RoadProjectID = [Source].RoadProjectID
                        WHEN NOT MATCHED THEN INSERT (ProjectID, RoadProjectID) VALUES ([Source].ProjectID, [Source].RoadProjectID);";

            Inline.ExecuteNonQuery(base.ConnectionProvider, sql, "@ProjectID", proj.ProjectID, "@RoadProjectID", proj.RoadProjectID);
        }

        /// <summary>
        /// Removes the project's link row if there is one; when none exists, the DELETE affects no
        /// rows.
        /// </summary>
        public void Delete_PlannerProjectLink(Planner.Project proj)
        {
            string sql = @"DELETE From [dbo].[Planner_Project_Link]
                        WHERE ProjectID = @ProjectID";

            Inline.ExecuteNonQuery(base.ConnectionProvider, sql, "@ProjectID", proj.ProjectID);
        }

        /// <summary>
        /// delete planner project by key
        /// </summary>
        /// <param name="proj"></param>
        public void Delete_PlannerProject(Planner.Project proj)
        {
            // Link and segment rows are deleted before the project row, the same order
            // Save_PlannerProject uses for projects without segments.
            Delete_PlannerProjectLink(proj);
            Inline.ExecuteNonQuery(base.ConnectionProvider, "DELETE dbo.Planner_Segment WHERE ProjectID = @ProjectID", "@ProjectID", proj.ProjectID);
            Inline.ExecuteNonQuery(base.ConnectionProvider, "DELETE dbo.Planner_Project WHERE ProjectID = @ProjectID", "@ProjectID", proj.ProjectID);
        }

        /// <summary>
        /// save planner filter parameters
        /// </summary>
        /// <param name="plan"></param>
        public void Save_PlannerFilter(Planner plan)
        {
            // Writes the values FilterStrategy reads back. BaseYear is not stored, because
            // FilterStrategy derives it from EvalDate.
            Procs.ExecuteNonQuery(base.ConnectionProvider, "Planner_Filter_Save"
                , "@PlannerID", plan.PlanID, "@FilterID", plan.Strategy.FilterID, "@Years", plan.Strategy.Years, "@Inflation", plan.Strategy.Inflation, "@EvalDate", plan.Strategy.DateRun
            );
        }

        /// <summary>
        /// save planner surface desirability preferences
        /// </summary>
        /// <param name="plan"></param>
        public void Save_PlannerSubtypes(Planner plan)
        {
            // Deleting and then inserting replaces the planner's whole set, so subtypes dropped
            // from the list are not left behind. Every subtype is written, including those with
            // Use false, and SyncSubtypes reads these back as explicit settings.
            Inline.ExecuteNonQuery(base.ConnectionProvider, "DELETE dbo.Planner_SubTypes WHERE PlannerID = @PlannerID", "@PlannerID", plan.PlanID);
            for (int i = 0; i < plan.Strategy.SubTypes.Count; i++)
            {
                Procs.ExecuteNonQuery(base.ConnectionProvider, "Planner_Subtypes_Insert", "@PlannerID", plan.PlanID, "@SubTypeID", plan.Strategy.SubTypes[i].ID, "@Use", plan.Strategy.SubTypes[i].Use);
            }
        }

        /// <summary>
        /// Evaluates the segment's base curve at year yr and returns a whole rating within the
        /// range of defCurve's map. MinRating and MaxRating are recomputed from the map on every
        /// call, and BaseRating calls this once per model year plus once for the given year.
        /// </summary>
        private static byte CurveRating(ref double yr, ref RatingContext context)
        {
            byte MinRating = context.segment.defCurve.BRATETORRatingMap.Select(pair => pair.Rating).Min();
            byte MaxRating = context.segment.defCurve.BRATETORRatingMap.Select(pair => pair.Rating).Max();

            // The curve's shape comes from baseCurve, while the rating bounds come from defCurve;
            // MaxRating is also passed to the fit function as a double.
            double Alpha = context.segment.baseCurve.Alpha;
            double DSL = context.segment.baseCurve.DSL;
            double CriticalDistressPointP = context.segment.baseCurve.CriticalDistressPointPrime;
            double MaxRatingD = (double)MaxRating;
            int CurveModel = context.segment.baseCurve.CurveModel;

            // Truncate before converting so a fitted value such as 6.9 becomes 6 rather than 7.
            // The next two lines clamp the result to the rating range found in BRATETORRatingMap.
            int fra = Convert.ToInt32(Math.Truncate(CurveFunctions.FitFunction(yr, Alpha, DSL, CriticalDistressPointP, MaxRatingD, CurveModel)));

            // Min and Max throw if BRATETORRatingMap is empty, so the curve must define at least one
            // rating pair.
            fra = (fra < MinRating) ? MinRating : fra;
            // With map ratings 1 to 10, a fitted 12.3 truncates to 12 and is clamped to 10, and a
            // fitted -0.5 truncates to 0 and is raised to 1.
            fra = (fra > MaxRating) ? MaxRating : fra;
            // The cast cannot lose data, because fra now lies between two byte values.
            return (byte)fra;
        }

        /// <summary>
        /// Bundles a segment with its latest rating for CurveRating. Because it is a struct passed
        /// by ref, CurveRating works on the caller's variable directly rather than on a copy.
        /// </summary>
        private struct RatingContext
        {
            public Segment segment;
            public byte rating;
        }
    }
}
