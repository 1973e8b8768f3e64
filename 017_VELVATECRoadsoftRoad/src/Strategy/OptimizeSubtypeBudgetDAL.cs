/*
 * Reads and replaces a strategy's per-year, per-subtype minimum and maximum budgets through stored
 * procedures. GetList turns each returned row into an OptimizeSubtypeBudget, takes StrategyID from
 * the argument and widens the short SubtypeID column to int. Save first deletes all stored rows
 * for the strategy, then, only when optimized is true, writes each item through the private Save,
 * which stores the returned ID on the item.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;

using VELVATEC.Roadsoft.Road.OM.Strategy;

namespace VELVATEC.Roadsoft.Road.Strategies
{
	internal class OptimizeSubtypeBudgetDAL : DALBase, IOptimizeSubtypeBudgetDAL
	{
		#region Constructors
		public OptimizeSubtypeBudgetDAL(IDBConnectionProvider connectionProvider) : base(connectionProvider)
		{
		}
		#endregion

		#region IOptimizeSubtypeBudget Members
		public List<OptimizeSubtypeBudget> GetList(int strategyID)
		{
			using (var table = Procs.GetDataTable(ConnectionProvider, "PM_Strategy_OptimizeSubtypeBudget_GetList", "@StrategyID", strategyID))
			{
				// ToList runs inside the using block, so every row is read before the table is
				// disposed. SubtypeID is fetched as short to match the column type and then
				// converted.
				return table.AsEnumerable().Select(m =>
					new OptimizeSubtypeBudget
					{
						ID = m.Field<int>("ID"),
						StrategyID = strategyID,
						Year = m.Field<int>("Year"),
						MinBudget = m.Field<long>("MinBudget"),
						MaxBudget = m.Field<long>("MaxBudget"),
						SubtypeID = System.Convert.ToInt32(m.Field<short>("SubtypeID"))
					}).ToList();
			}
		}
		/// <summary>
		/// The delete runs whether or not optimized is set, so false or an empty list leaves the
		/// strategy with no subtype rows. Each item is stamped with strategyID before it is
		/// written.
		/// </summary>
		public void Save(List<OptimizeSubtypeBudget> opts, int strategyID, bool optimized)
		{
			// Delete existing OptimizeSubtypes before saving list
			Inline.ExecuteNonQuery(ConnectionProvider, "DELETE FROM [dbo].[Strategy_OptimizeSubtypeBudget] WHERE StrategyID = @StrategyID", "@StrategyID", strategyID);

			// No need to save OptimizeSubtypes if optimization is disabled
			if (!optimized)
			{
				return;
			}

			foreach (var opt in opts)
			{
				opt.StrategyID = strategyID;

				Save(opt);
			}
		}
		#endregion
		#region Methods
		private void Save(OptimizeSubtypeBudget opt)
		{
			// The procedure's scalar result is unboxed to int and becomes the item's ID, so the
			// caller's objects carry the stored IDs after Save.
			opt.ID = (int)Procs.GetScalar(ConnectionProvider, "PM_Strategy_OptimizeSubtypeBudget_Save",
				"@ID", opt.ID,
				"@StrategyID", opt.StrategyID,
				"@Year", opt.Year,
				"@MinBudget", opt.MinBudget,
				"@MaxBudget", opt.MaxBudget,
				"@SubtypeID", opt.SubtypeID
			);
		}
		#endregion
	}
}
