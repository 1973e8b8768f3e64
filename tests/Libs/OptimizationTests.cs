using PrireTec.Libraries.Math.Optimization;
using PrireTec.Libraries.Math.Optimization.LinearProgramming;
using PrireTec.Libraries.Math.Optimization.UniDimensional;
using Xunit;

namespace Tests.Libs
{
	public class OptimizationTests
	{
		[Fact]
		public void SimplexSolvesASmallLinearProgram()
		{
			// max 3x + 2y with x + y <= 4, x + 3y <= 6, x <= 3 and x + y >= 1; rows read c·x + c[N] >= 0.
			double[][] ineq = { new double[] { -1, -1, 4 }, new double[] { -1, -3, 6 }, new double[] { -1, 0, 3 }, new double[] { 1, 1, -1 } };
			// The optimum is the corner (3, 1), where x <= 3, x + y <= 4 and x + 3y <= 6 all bind.
			// Its value is 3·3 + 2·1 = 11.
			var x = new LinearProgramming().MultiLinearSimplex(ExtremumTypes.MAXIMUM, new double[] { 3, 2 }, ineq, null);
			Assert.Equal(3, x[0], 6);
			Assert.Equal(1, x[1], 6);
		}

		[Fact]
		public void InfeasibleProgramIsRejected()
		{
			// x <= 1 and x >= 2 cannot both hold.
			double[][] ineq = { new double[] { -1, 1 }, new double[] { 1, -2 } };
			Assert.Throws<LinearProgrammingException>(() => new LinearProgramming().MultiLinearSimplex(ExtremumTypes.MINIMUM, new double[] { 1 }, ineq, null));
		}

		private class Parabola : UniDimensionalFunction
		{
			public double GetValueAt(double x) { return (x - 2) * (x - 2) + 1; }
		}

		[Fact]
		public void FindsAOneDimensionalMinimum()
		{
			// (x - 2)² + 1 has one minimum, the value 1 at x = 2.
			double x = new UniDimensionalSolver(new Parabola()).SeekNextExtreme(ExtremumTypes.MINIMUM, -3, 1e-8, 1000);
			Assert.Equal(2, x, 4);
		}
	}
}
