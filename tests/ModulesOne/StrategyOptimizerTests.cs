using System.Collections.Generic;
using VELVATEC.Roadsoft.Road.OM.Strategy;
using Xunit;

namespace Tests.ModulesOne
{
	public class StrategyOptimizerTests
	{
		// The overall budget is the constraint of year 0; a strategy without one gets an empty constraint.
		[Fact]
		public void OverallBudgetIsTheYearZeroConstraint()
		{
			var strategy = new Strategy
			{
				Years = 2,
				SubTypes = new List<SurfaceSubtype>(),
				Treatments = new List<Treatment>(),
				ConstraintsSubtypeBudget = new List<OptimizeSubtypeBudget>(),
				ConstraintsTreatmentBudget = new List<OptimizeTreatmentBudget>(),
				ConstraintsOverallBudget = new List<OptimizeOverallBudget>
				{
					new OptimizeOverallBudget { Year = 1, MinBudget = 5, MaxBudget = 50 },
					new OptimizeOverallBudget { Year = 0, MinBudget = 10, MaxBudget = 100 }
				}
			};
			// Year 1 is listed before year 0, so the pick must go by year, not by position.
			strategy.LoadOptimizerConstraints();

			Assert.Equal(100, AltOptimizer.OverallBudget(strategy).MaxBudget);
			// A bare Strategy has no constraints, so its budget has MaxBudget 0.
			Assert.Equal(0, AltOptimizer.OverallBudget(new Strategy()).MaxBudget);
		}
	}
}
