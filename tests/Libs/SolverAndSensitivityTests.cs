using System;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using PrireTec.Libraries.Math.Optimization;
using PrireTec.Libraries.Math.Optimization.MultiDimensional;
using PrireTec.Libraries.Math.Optimization.SensitivityAnalysis;
using PrireTec.Libraries.Math.Optimization.UniDimensional;
using Xunit;

namespace Tests.Libs
{
	public class SolverAndSensitivityTests
	{
		/// <summary>
		/// The value is constant and the slope is zero, so no step ever finds a better point.
		/// </summary>
		private class Flat : UniDimensionalFunction, Derivative
		{
			public double GetValueAt(double x) { return 7; }
			public double GetDerivativeAt(double x) { return 0; }
		}

		private class Rising : UniDimensionalFunction
		{
			public double GetValueAt(double x) { return x; }
		}

		private class Parabola : UniDimensionalFunction
		{
			/// <summary>
			/// The minimum lies at 1e6, far from the start of 1e6 - 1 only in relative terms.
			/// </summary>
			public double GetValueAt(double x) { return (x - 1e6) * (x - 1e6); }
		}

		/// <summary>
		/// The peak is the value 1 at x = 2, where the derivative -2(x - 2) is zero.
		/// </summary>
		private class Hill : UniDimensionalFunction, Derivative
		{
			public double GetValueAt(double x) { return 1 - (x - 2) * (x - 2); }
			public double GetDerivativeAt(double x) { return -2 * (x - 2); }
		}

		private class Bowl : MultiDimensionalFunction
		{
			/// <summary>
			/// The lowest value is 3 at (1, -2). At (5, 5) the value is 16 + 49 + 3 = 68.
			/// </summary>
			public double GetValueAtVector(double[] x) { return (x[0] - 1) * (x[0] - 1) + (x[1] + 2) * (x[1] + 2) + 3; }
			public int GetNoDimensions() { return 2; }
		}

		private class Sum : SensitivityAnalysisFunction
		{
			/// <summary>
			/// The value is a plain sum, so every grid cell can be checked by hand.
			/// </summary>
			public int NVariables { get { return 3; } }
			public double GetValueAtVector(double[] x) { return x[0] + x[1] + x[2]; }
			public void GetObjectData(SerializationInfo info, StreamingContext context) { }
		}

		private class Failing : SensitivityAnalysisFunction
		{
			public int NVariables { get { return 2; } }
			public double GetValueAtVector(double[] x) { throw new ArithmeticException("undefined"); }
			public void GetObjectData(SerializationInfo info, StreamingContext context) { }
		}

		// A search that never returns would hang the run, so each runs on its own task with a time limit.
		private static double SeekLeftward(UniDimensionalFunction f, BracketingAlgorithm bracketing)
		{
			var search = Task.Run(() => new UniDimensionalSolver(f).SeekExtremeValueUnidir(1, bracketing, new LinearLocate(), -0.5, 2, 1e-8, 100));
			Assert.True(search.Wait(TimeSpan.FromSeconds(20)), bracketing.GetType().Name + " did not stop");
			return search.Result;
		}

		[Fact]
		public void BracketingTowardMinusInfinityEndsWithNoBracket()
		{
			// A flat function walked with a negative step: the step grows to minus infinity.
			Assert.Equal(double.PositiveInfinity, SeekLeftward(new Flat(), new ParabolicBracketing()));
			Assert.Equal(double.PositiveInfinity, SeekLeftward(new Flat(), new AccelDerivBracketing()));
			Assert.Equal(double.PositiveInfinity, SeekLeftward(new Flat(), new AccelBracketing()));
			// f(x) = x keeps falling to the left, so the expansion runs to minus infinity.
			Assert.Equal(double.PositiveInfinity, SeekLeftward(new Rising(), new AccelBracketing()));
		}

		[Fact]
		public void GoldenSectionReturnsTheBestPointOfANarrowBracket()
		{
			// The bracket around 1e6 is already narrower than the tolerance of 10.
			double x = new UniDimensionalSolver(new Parabola()).SeekExtremeValueUnidir(1e6 - 1, new AccelBracketing(), new LinearLocate(), 0.5, 2, 10, 100);
			Assert.Equal(1e6, x, 6);
		}

		[Fact]
		public void BrentWithDerivativeLocatesAMaximum()
		{
			// Hill has a maximum and no minimum, and the derivative-based search must climb to x =
			// 2.
			double x = new UniDimensionalSolver(new Hill()).SeekExtremeValueUnidir(0, new AccelBracketing(), new BrentDerivLocate(), 0.1, 2, 1e-10, 1000);
			Assert.Equal(2, x, 6);
		}

		[Fact]
		public void GlobalSolveWithoutGradientUsesPlainAnnealing()
		{
			var solver = new EasySolver();
			solver.SetFunction(new Bowl());
			solver.SetGlobal(true);
			solver.SetExtremumType(ExtremumTypes.MINIMUM);
			solver.SetInitialPoint(new double[] { 5, 5 });
			solver.SetTolerance(1e-6);

			solver.Solve();

			// Bowl gives no derivative, so the global solve reports plain annealing by this exact
			// name.
			Assert.Equal("MultiDimensional.GlobalAnnealing", solver.GetMethodUsed());
			// The start (5, 5) has the value 68.
			Assert.True(solver.GetValueAtExtremum() < 68);
		}

		[Fact]
		public void SensitivityGridKeepsTheOtherVariablesAndPassesOnErrors()
		{
			// Variables 0 and 1 move by 10 percent; variable 2 stays at its base value 30.
			double[][] grid = new SensitivityAnalysis().EvaluateGrid(new Sum(), 3, 3, 1, 1, 0, 1, 10, 10, new double[] { 10, 20, 30 });
			// The centre cell is the base point, 10 + 20 + 30 = 60. The corner has both moved
			// variables down 10 percent, 9 + 18 + 30 = 57.
			Assert.Equal(60, grid[1][1], 9);
			Assert.Equal(57, grid[0][0], 9);

			// Assert.Throws wants the exact type, so the function's exception must reach the
			// caller unwrapped, from both entry points.
			Assert.Throws<ArithmeticException>(() => new SensitivityAnalysis().EvaluateGrid(new Failing(), 3, 3, 1, 1, 0, 1, 10, 10, new double[] { 1, 2 }));
			Assert.Throws<ArithmeticException>(() => new SensitivityAnalysis().ScenarioAnalysis(new Failing(), new double[] { 5, 5 }, new double[] { 1, 2 }));
		}
	}
}
