using System;
using System.Threading.Tasks;
using PrireTec.Libraries.Math.Optimization;
using PrireTec.Libraries.Math.Optimization.MultiDimensional;
using PrireTec.Libraries.Math.Optimization.UniDimensional;
using Xunit;

namespace Tests.Libs
{
	public class DerivativeSearchTests
	{
		private class CoshBowl : Gradient
		{
			public double GetValueAtVector(double[] x) { return Math.Cosh(x[0] - 1) + Math.Cosh(2 * (x[1] + 2)); }
			public double[] GetGradientAtVector(double[] x) { return new double[] { Math.Sinh(x[0] - 1), 2 * Math.Sinh(2 * (x[1] + 2)) }; }
			public int GetNoDimensions() { return 2; }
		}

		private class Valley : Gradient
		{
			public double GetValueAtVector(double[] x) { return (x[0] - 1) * (x[0] - 1) + 10 * (x[1] + 2) * (x[1] + 2); }
			public double[] GetGradientAtVector(double[] x) { return new double[] { 2 * (x[0] - 1), 20 * (x[1] + 2) }; }
			public int GetNoDimensions() { return 2; }
		}

		private class Cliff : UniDimensionalFunction, Derivative
		{
			// Rises with slope 1 and drops by 3 at 2.5.
			public double GetValueAt(double x) { return x < 2.5 ? x : x - 3; }
			public double GetDerivativeAt(double x) { return 1; }
		}

		// A search that never returns would hang the run, so it runs on its own task with a time limit.
		private static T WithinTime<T>(Func<T> search)
		{
			var task = Task.Run(search);
			Assert.True(task.Wait(TimeSpan.FromSeconds(20)), "the search did not stop");
			return task.Result;
		}

		[Fact]
		public void FletcherPowellSearchFindsTheMinimum()
		{
			double[] x = WithinTime(() => new MultiDimensionalSolver(new CoshBowl()).DerivFletcherPowell(ExtremumTypes.MINIMUM,
				new double[] { -3, 0.5 }, new AccelBracketing(), new BrentLocate(), 0.01, 1.618, 1e-10, 1000, 1e-10));
			Assert.Equal(1, x[0], 4);
			Assert.Equal(-2, x[1], 4);
		}

		[Fact]
		public void QuasiNewtonSearchesEndOnAQuadratic()
		{
			// Fletcher-Powell lands on the minimum, where the next direction is zero, and reports that point.
			var ex = WithinTime(() => Record.Exception(() => new MultiDimensionalSolver(new Valley()).DerivFletcherPowell(ExtremumTypes.MINIMUM,
				new double[] { 5, 5 }, new AccelBracketing(), new BrentLocate(), 0.01, 1.618, 1e-10, 1000, 1e-10)));
			double[] x = Assert.IsType<TooManyMultiDimensionalIterationsException>(ex).PartialResultArray;
			Assert.Equal(1, x[0], 6);
			Assert.Equal(-2, x[1], 6);

			ex = WithinTime(() => Record.Exception(() => new MultiDimensionalSolver(new Valley()).DerivBFGS(ExtremumTypes.MINIMUM,
				new double[] { 5, 5 }, new AccelBracketing(), new BrentLocate(), 0.01, 1.618, 1e-10, 100, 1e-10)));
			Assert.IsType<TooManyMultiDimensionalIterationsException>(ex);
		}

		[Fact]
		public void GlobalDerivSearchFindsTheMinimumPastADrop()
		{
			// The drop sends the search into a recursive search that reaches its own iteration limit.
			double x = new UniDimensionalSolver(new Cliff()).GlobalExtremeDeriv(ExtremumTypes.MINIMUM, 0, 3, 5, 1e-6, 1000);
			Assert.Equal(2.5, x, 6);
		}
	}
}
