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
	}
}
