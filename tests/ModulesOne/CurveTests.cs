using System.Linq;
using VELVATEC.Roadsoft.Road.Curve;
using VELVATEC.Roadsoft.Road.OM;
using Xunit;

namespace Tests.ModulesOne
{
	public class CurveTests
	{
		// Ratings at or above the critical distress point count up from BRATETOR 1, the ones below
		// count down from 0, and each rating repeats once for every year spent at it.
		[Fact]
		public void BRATETORMapSplitsAtTheCriticalDistressPoint()
		{
			CurveDetail detail = new CurveDetail();
			detail.Rating.AddRange(new byte[] { 7, 5, 3 });
			detail.Years.AddRange(new byte[] { 2, 1, 2 });
			detail.MaintCost.AddRange(new decimal[] { 0, 0, 0 });

			var map = CurveFunctions.BuildBRATETORRatingMap(detail, 5);

			Assert.Equal(new[] { 3, 2, 1, 0, -1 }, map.Select(p => p.BRATETOR));
			Assert.Equal(new byte[] { 7, 7, 5, 3, 3 }, map.Select(p => p.Rating));
		}

		// The history map adds no pair for a rating held zero years; the plain map adds one.
		[Fact]
		public void HistoryMapSkipsRatingsHeldNoYears()
		{
			CurveDetail detail = new CurveDetail();
			detail.Rating.AddRange(new byte[] { 8, 6 });
			detail.Years.AddRange(new byte[] { 0, 3 });

			Assert.Equal(4, CurveFunctions.BuildBRATETORRatingMap(detail, 5).Count);
			Assert.Equal(3, CurveFunctions.BuildBRATETORRatingMapHistory(detail, 5).Count);
		}

		// Both forced models start at the top rating b and, at t = DSL, have dropped by cDP.
		[Theory]
		[InlineData(1)]
		[InlineData(3)]
		public void ForcedModelsStartAtTheTopAndDropByCDPAtDSL(int model)
		{
			Assert.Equal(10.0, CurveFunctions.FitFunction(0, 1.0, 12, 4, 10, model), 6);
			Assert.Equal(6.0, CurveFunctions.FitFunction(12, 1.0, 12, 4, 10, model), 6);
		}
	
		// Fitting tries every model on the user's curve, keeps each model's curve and suggests the
		// one that fits the data best; the suggested curve falls with the data.
		[Fact]
		public void FittingSuggestsTheModelWithTheLeastSquaredError()
		{
			CurveDetail detail = new CurveDetail();
			detail.Rating.AddRange(new byte[] { 10, 9, 8, 7, 6, 5, 4, 3, 2, 1 });
			detail.Years.AddRange(new byte[] { 2, 2, 3, 3, 3, 2, 2, 2, 1, 1 });
			Curve curve = new Curve { CriticalDistressPoint = 4, Alpha = 1, CriticalDistressPointPrime = 4 };
			curve.BRATETORRatingMap = CurveFunctions.BuildBRATETORRatingMap(detail, 4);
			curve.DSL = curve.BRATETORRatingMap[0].BRATETOR;

			CurveFunctions.BuildFittedCurve(ref curve);

			double[] data = curve.BRATETORRatingMap.Select(p => (double)p.Rating).ToArray();
			double[] sse = curve.ModelCurves.Select(y => y.Zip(data, (f, d) => (f - d) * (f - d)).Sum()).ToArray();
			double spread = data.Sum(d => (d - data.Average()) * (d - data.Average()));
			Assert.Equal(5, curve.ModelCurves.Count);
			Assert.Equal(System.Array.IndexOf(sse, sse.Min()) + 1, curve.SuggestedModel);
			Assert.True(sse.Min() < spread / 10);
			double[] best = curve.ModelCurves[curve.SuggestedModel - 1];
			Assert.True(best.First() > best.Last() + 5);
		}

		// Ratings drawn from a model curve are fitted back onto that curve from another start: the sum of
		// squares falls to nothing and alpha is found again (DSL and cDP' trade off against each other).
		[Fact]
		public void FittingRecoversTheModelCurveOfTheRatings()
		{
			double[] years = Enumerable.Range(0, 21).Select(t => (double)t).ToArray();
			using (NLCurve fit = new NLCurve { N = 3, m = years.Length, b = 10, mModel = 1 })
			{
				fit.X = years;
				fit.Y = years.Select(t => CurveFunctions.FitFunction(t, 1.2, 12, 4, 10, 1)).ToArray();
				fit.PI = new double[] { 1.0, 10, 5 };
				fit.PU = new double[] { 1.9, 100, 9.9 };
				fit.PL = new double[] { 0.1, 0, 0 };

				fit.FitCurve();

				Assert.True(fit.leastSquaresFit < 1e-6, "sum of squares " + fit.leastSquaresFit);
				Assert.Equal(1.2, fit.POPT[0], 3);
			}
		}
	}
}
