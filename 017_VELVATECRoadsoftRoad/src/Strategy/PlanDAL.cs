/*
 * Loads and replaces the treatment plan rows of a strategy. GetList builds each Plan around the
 * strategy passed in. It parses Year, LaneMiles, Projects, Optimized and ProjectID from their text
 * form, so a value that does not parse throws. Save with a list deletes all of the strategy's
 * rows, then stores each plan in list order.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DALUtils;

using System.Collections.Generic;
using System.Data;
using System.Linq;
using VELVATEC.Roadsoft.Road.OM.Strategy;

namespace VELVATEC.Roadsoft.Road.Strategies {
    internal class PlanDAL : DALBase, IPlanDAL {

        public PlanDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider) {

        }

        public List<Plan> GetList(VELVATEC.Roadsoft.Road.OM.Strategy.Strategy strategy) {
            using (DataTable dt = Procs.GetDataTable(ConnectionProvider, "PM_Strategy_Plan_GetList", "@stratID", strategy.StrategyID)) {
                // SubTypeID and TreatmentID are read as short, so those columns must hold smallint
                // values or Field throws.
                return dt.AsEnumerable().Select(m => new Plan(strategy) {
                    ID = m.Field<int>("ID"),
                    StrategyID = strategy.StrategyID,
                    SubTypeID = m.Field<short>("SubTypeID"),
                    TreatmentID = m.Field<short>("TreatmentID"),
                    Year = int.Parse(m["Year"].ToString()),
                    LaneMiles = decimal.Parse(m["LaneMiles"].ToString()),
                    Projects = bool.Parse(m["Projects"].ToString()),
                    Optimized = bool.Parse(m["Optimized"].ToString()),
                    ProjectID = int.Parse(m["ProjectID"].ToString())
                }).ToList();
            }
        }
        public void Save(List<Plan> plans, int strategyID) {
            // The delete and the inserts that follow are separate calls, so a failing insert
            // leaves only the plans saved before it.
            Inline.ExecuteNonQuery(ConnectionProvider, "DELETE FROM [dbo].[Strategy_Plan] WHERE StrategyID = @StrategyID", "@StrategyID", strategyID);

            foreach (var plan in plans) {
                // Each plan takes the given strategy ID before saving, so plans can be copied onto
                // another strategy.
                plan.StrategyID = strategyID;
                Save(plan);
            }
        }
        public void Save(Plan plan) {
            // Saves one row through the procedure and stores the ID it returns in the plan, which
            // the list Save relies on.
            plan.ID = (int)Procs.GetScalar(ConnectionProvider, "PM_Strategy_Plan_Save",
                "@ID", plan.ID,
                "@StrategyID", plan.StrategyID,
                "@SubTypeID", plan.SubTypeID,
                "@TreatmentID", plan.TreatmentID,
                "@ProjectID", plan.ProjectID,
                "@Year", plan.Year,
                "@LaneMiles", plan.LaneMiles,
                "@Projects", plan.Projects,
                "@Optimized", plan.Optimized);
        }
    }
}
