/*
 * Reads and replaces a strategy's per-year minimum and maximum overall budgets through stored
 * procedures. GetList turns each returned row into an OptimizeOverallBudget and takes StrategyID
 * from the argument. Save first deletes all stored rows for the strategy, then, only when
 * optimized is true, writes each item through the private Save, which stores the returned ID on
 * the item.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;

using VELVATEC.Roadsoft.Road.OM.Strategy;

namespace VELVATEC.Roadsoft.Road.Strategies
{
	internal class OptimizeOverallBudgetDAL : DALBase, IOptimizeOverallBudgetDAL
	{
		#region Constructors
		public OptimizeOverallBudgetDAL(IDBConnectionProvider connectionProvider) : base(connectionProvider)
		{
		}
		#endregion

		#region IOptimizeOverallBudget Members
		public List<OptimizeOverallBudget> GetList(int strategyID)
		{
			// ToList runs inside the using block, so every row is read before the table is
			// disposed.
			using (var table = Procs.GetDataTable(ConnectionProvider, "PM_Strategy_OptimizeOverallBudget_GetList", "@StrategyID", strategyID))
			{
				return table.AsEnumerable().Select(m =>
					new OptimizeOverallBudget
					{
						ID = m.Field<int>("ID"),
						StrategyID = strategyID,
						Year = m.Field<int>("Year"),
						MinBudget = m.Field<long>("MinBudget"),
						MaxBudget = m.Field<long>("MaxBudget")
					}).ToList();
			}
		}
		/// <summary>
		/// The delete runs whether or not optimized is set, so false or an empty list leaves the
		/// strategy with no rows. Each item is stamped with strategyID before it is written.
		/// </summary>
		public void Save(List<OptimizeOverallBudget> opts, int strategyID, bool optimized)
		{
			// Delete existing OptimizeOverall's before saving list
			Inline.ExecuteNonQuery(ConnectionProvider, "DELETE FROM [dbo].[Strategy_OptimizeOverallBudget] WHERE StrategyID = @StrategyID", "@StrategyID", strategyID);

			// No need to save OptimizeOverall's if optimization is disabled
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
		private void Save(OptimizeOverallBudget opt)
		{
			// The procedure's scalar result is unboxed to int and becomes the item's ID, so the
			// caller's objects carry the stored IDs after Save.
			opt.ID = (int)Procs.GetScalar(ConnectionProvider, "PM_Strategy_OptimizeOverallBudget_Save",
				"@ID", opt.ID,
				"@StrategyID", opt.StrategyID,
				"@Year", opt.Year,
				"@MinBudget", opt.MinBudget,
				"@MaxBudget", opt.MaxBudget
			);
		}
		#endregion
	}
}
