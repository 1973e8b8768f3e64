/*
 * Reads and rewrites the yearly minimum and maximum treatment budgets stored for a strategy.
 * GetList maps the stored-procedure rows into objects and widens the short subtype and treatment
 * columns to int. Save with a list first deletes every existing row for the strategy. Only when
 * optimized is true does it then store each item through the private Save.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DALUtils;

using System.Collections.Generic;
using System.Data;
using System.Linq;
using VELVATEC.Roadsoft.Road.OM.Strategy;

namespace VELVATEC.Roadsoft.Road.Strategies {
    internal class OptimizeTreatmentBudgetDAL : DALBase, IOptimizeTreatmentBudgetDAL {

        public OptimizeTreatmentBudgetDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider) {

        }

        public List<OptimizeTreatmentBudget> GetList(int strategyID) {
            using (DataTable dt = Procs.GetDataTable(ConnectionProvider, "PM_Strategy_OptimizeTreatmentBudget_GetList", "@StrategyID", strategyID)) {
                return dt.AsEnumerable().Select(m => new OptimizeTreatmentBudget {
                    ID = m.Field<int>("ID"),
                    StrategyID = strategyID,
                    Year = m.Field<int>("Year"),
                    MinBudget = m.Field<long>("MinBudget"),
                    MaxBudget = m.Field<long>("MaxBudget"),
                    SubtypeID = System.Convert.ToInt32(m.Field<short>("SubtypeID")),
                    TreatmentID = System.Convert.ToInt32(m.Field<short>("TreatmentID")),

                }).ToList();
            }
        }


        public void Save(List<OptimizeTreatmentBudget> opts, int strategyID, bool optimized) {
            Inline.ExecuteNonQuery(ConnectionProvider, "DELETE FROM [dbo].[Strategy_OptimizeTreatmentBudget] WHERE StrategyID = @StrategyID", "@StrategyID", strategyID);

            // With optimized false the strategy ends up with no budget rows at all, because the
            // delete above has already run.
            if (!optimized)
                return;

            foreach (var opt in opts) {
                // Stamp the target strategy so every stored row belongs to it, whatever ID the
                // item carried before.
                opt.StrategyID = strategyID;
                Save(opt);
            }
        }

        private void Save(OptimizeTreatmentBudget opt) {
            // The procedure returns the row's ID, which is written back so callers holding the
            // object see the stored ID.
            opt.ID = (int)Procs.GetScalar(ConnectionProvider, "PM_Strategy_OptimizeTreatmentBudget_Save",
                "@ID", opt.ID,
                "@StrategyID", opt.StrategyID,
                "@Year", opt.Year,
                "@MinBudget", opt.MinBudget,
                "@MaxBudget", opt.MaxBudget,
                "@SubtypeID", opt.SubtypeID,
                "@TreatmentID", opt.TreatmentID);
        }
    }
}
