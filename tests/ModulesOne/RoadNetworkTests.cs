using System.Collections.Generic;
using System.Data;
using System.Linq;
using VELVATEC.Roadsoft.Road.OM;
using Xunit;
using S = VELVATEC.Roadsoft.Road.OM.Strategy;
using OMSegment = VELVATEC.Roadsoft.Road.OM.Segment;
using OMSurfaceSubtype = VELVATEC.Roadsoft.Road.OM.SurfaceSubtype;
using OMTreatment = VELVATEC.Roadsoft.Road.OM.Treatment;
using StrategyModel = VELVATEC.Roadsoft.Road.OM.Strategy.Strategy;
using StrategySegment = VELVATEC.Roadsoft.Road.OM.Strategy.Segment;
using StrategySubtype = VELVATEC.Roadsoft.Road.OM.Strategy.SurfaceSubtype;
using StrategyTreatment = VELVATEC.Roadsoft.Road.OM.Strategy.Treatment;

namespace Tests.ModulesOne
{
	public class RoadNetworkTests
	{
		/// <summary>The road OM's data layer with one deterioration curve: ratings 10 down to 1, one year each.</summary>
		private class OneCurve : ICurveDAL, IRoadOMDataAccessLayer
		{
			public IOtherRatingDAL OtherRating => null;
			public DALRINOR.Common.DB.PCL.IDBConnectionProvider ConnectionProvider => null;
			public IProjectDAL Project => null;
			public ISegmentDAL Segment => null;
			public ICurveDAL Curve => this;
			public ICurveDetailDAL CurveDetail => null;
			public IAliasDAL Alias => null;
			public IURCISampleDAL URCISample => null;
			public IURCISampleDataDAL URCISampleData => null;
			public IRoutineMaintenanceDAL RoutineMaintenance => null;
			public IIBRDAL IBR => null;
			public IIBRPresetDAL IBRPreset => null;
			public IADTDAL ADT => null;
			public ILDCRatingDAL LDCRating => null;
			public ISurfaceSubtypeDAL SurfaceSubtype => null;
			public ITreatmentDAL Treatment => null;
			public IScheduledMaintenanceDAL ScheduledMaintenance => null;
			public IHistoryDAL History => null;
			public VELVATEC.Roadsoft.Road.OM.Strategy.IStrategyDALs Strategies { get; set; }
			public VELVATEC.Roadsoft.Road.OM.Strategy.IStrategyDALs Strategy => Strategies;
			public VELVATEC.Roadsoft.Road.OM.Curve Load(short curveID)
			{
				var curve = new VELVATEC.Roadsoft.Road.OM.Curve { ID = curveID, CriticalDistressPoint = 4 };
				// BRATETOR 6 at rating 10 down to -3 at rating 1.
				curve.BRATETORRatingMap = Enumerable.Range(1, 10).Select(r => new RatingBRATETORPair(r - 4, (byte)r)).ToList();
				return curve;
			}
			public void Delete(short curveID) { }
			public void Save(VELVATEC.Roadsoft.Road.OM.Curve curve) { }
			public DataTable GetCurveList() => new DataTable();
		}

		private static StrategySegment Road(OMSurfaceSubtype subtype, decimal miles, int rating)
		{
			return new StrategySegment
			{
				RoadOM = new OMSegment { SurfaceSubtype = subtype, BMP = 0, EMP = miles, Lanes = 2, BRATETOR = (short)(rating - 4), CurrentRating = (PavementPaserRatings)rating }
			};
		}

		// A two-year strategy on a small network: 030's simplex spends the year's budget on the treatment
		// that gains the most, the plans it makes stay within the budget, and the network state follows them
		// (the treated lane-miles rise to the reset rating, the rest age one rating a year).
		[Fact]
		public void OptimizerPlansWithinTheBudgetAndTheNetworkFollowsThePlans()
		{
			DAL.OMDAL = new OneCurve();
			var subtype = new OMSurfaceSubtype { ID = 1, Description = "Asphalt", CurveID = 5, SurfaceType = "Paved" };
			var overlay = new OMTreatment("Overlay", "Resurface", 3, 5, 10, 0, 0, 0, false, "", "", 0, 0, 0, 0, 0, 0, false) { ID = 7, TypeCode = 1 };
			var strategy = new StrategyModel
			{
				Years = 2,
				BaseYear = 2020,
				SubTypes = new List<StrategySubtype> { new StrategySubtype { RoadOM = subtype, Use = true } },
				Treatments = new List<StrategyTreatment> { new StrategyTreatment { TreatmentOM = overlay, SubTypeID = 1, Use = true, BaseCost = 1000 } },
				// 10 lane-miles at rating 4, 6 at rating 8.
				Segments = new List<StrategySegment> { Road(subtype, 5, 4), Road(subtype, 3, 8) },
				ConstraintsOverallBudget = new List<S.OptimizeOverallBudget> { new S.OptimizeOverallBudget { Year = 0, MinBudget = 0, MaxBudget = 4000 } },
				ConstraintsSubtypeBudget = new List<S.OptimizeSubtypeBudget> { new S.OptimizeSubtypeBudget { Year = 0, SubtypeID = 1, MaxBudget = 100000 } },
				ConstraintsTreatmentBudget = new List<S.OptimizeTreatmentBudget> { new S.OptimizeTreatmentBudget { Year = 0, SubtypeID = 1, TreatmentID = 7, MaxBudget = 100000 } }
			};
			strategy.LoadOptimizerConstraints();
			strategy.YearlyInflation_Build();
			strategy.FilterSummary_Build();
			Assert.Equal(16m, strategy.SubTypes[0].LaneMiles);
			Assert.Equal(new[] { 4, 8 }, strategy.FilterSummary.OrderBy(s => s.Rating).Select(s => s.Rating));

			var optimizer = new S.AltOptimizer(strategy);
			var years = new List<int>();
			bool? finished = null;
			optimizer.Processed += (o, year) => { };
			optimizer.Optimized += (o, year) => years.Add(year);
			optimizer.Finished += (o, ok) => finished = ok;
			optimizer.Run();

			Assert.True(finished);
			Assert.Equal(new[] { 0, 1 }, years);
			Assert.True(strategy.Optimized);
			S.Plan first = Assert.Single(strategy.Plans, p => p.Year == 1);
			Assert.Equal(7, first.TreatmentID);
			// The budget buys 4 of the 10 triggered lane-miles.
			Assert.Equal(4m, decimal.Round(first.LaneMiles, 3));
			Assert.All(strategy.Plans, p => Assert.True(p.LaneMiles * p.CostPerLaneMile <= 4000m * (decimal)strategy.InflationMultiplier[p.Year] + 0.01m));

			List<S.Summary> before = strategy.StateMatrix_preTreatment[2020], after = strategy.StateMatrix[2020];
			Assert.Equal(10m, before.Where(s => s.Rating == 4).Sum(s => s.LaneMiles));
			Assert.Equal(4m, decimal.Round(after.Where(s => s.Rating == 10).Sum(s => s.LaneMiles), 3));
			Assert.Equal(6m, decimal.Round(after.Where(s => s.Rating == 4).Sum(s => s.LaneMiles), 3));
			// A year on, the untreated roads have lost a rating; no lane-mile is lost.
			List<S.Summary> next = strategy.StateMatrix_preTreatment[2021];
			Assert.Equal(6m, decimal.Round(next.Where(s => s.Rating == 3).Sum(s => s.LaneMiles), 3));
			Assert.Equal(6m, next.Where(s => s.Rating == 7).Sum(s => s.LaneMiles));
			Assert.Equal(16m, decimal.Round(next.Sum(s => s.LaneMiles), 3));
		}

		/// <summary>The strategy DALs with only the planner's: the road module's own, which reads a segment's fitted curve.</summary>
		private class PlannerCurves : S.IStrategyDALs
		{
			public S.IOptimizeOverallBudgetDAL OptimizeOverallBudget => null;
			public S.IOptimizeSubtypeBudgetDAL OptimizeSubtypeBudget => null;
			public S.IOptimizeTreatmentBudgetDAL OptimizeTreatmentBudget => null;
			public S.IPlanDAL Plan => null;
			public S.IPlannerDAL Planner { get; } = (S.IPlannerDAL)System.Activator.CreateInstance(
				typeof(S.Planner).Assembly.GetType("VELVATEC.Roadsoft.Road.Strategies.PlannerDAL"), new object[] { null });
			public S.IProjectDAL Project => null;
			public S.ISegmentDAL Segment => null;
			public S.IStrategyDAL Strategy => null;
			public S.ISurfaceSubtypeDAL SurfaceSubtype => null;
			public S.ITreatmentDAL Treatment => null;
		}

		// The planner takes the base year's segments from the BRATETOR rebuild's rows; a project's stored
		// segments take its treatment's reset rating in its year, and from there every segment follows its
		// fitted curve year by year (the treated one from the top of it).
		[Fact]
		public void PlannerTreatsItsProjectsSegmentsAndAgesTheNetworkAlongTheirCurves()
		{
			var data = new OneCurve { Strategies = new PlannerCurves() };
			DAL.OMDAL = data;
			var subtype = new OMSurfaceSubtype { ID = 1, Description = "Asphalt", CurveID = 5 };
			var overlay = new OMTreatment("Overlay", "Resurface", 3, 6, 10, 0, 0, 0, false, "", "", 0, 0, 0, 0, 0, 0, false) { ID = 7 };
			StrategySegment treated = Road(subtype, 2, 5), untreated = Road(subtype, 3, 5);
			treated.RoadOM.ID = 11;
			treated.RoadOM.PRNo = 100;
			untreated.RoadOM.ID = 12;
			untreated.RoadOM.PRNo = 200;
			var strategy = new StrategyModel
			{
				Years = 3,
				BaseYear = 2020,
				Treatments = new List<StrategyTreatment> { new StrategyTreatment { TreatmentOM = overlay, SubTypeID = 1, Use = true } },
				Segments = new List<StrategySegment> { treated, untreated }
			};
			var planner = new S.Planner { Strategy = strategy };
			planner.Projects.Add(new S.Planner.Project(1, 5, 2020, 1, 7, 0, 0));
			planner.ProjectSegments = new Dictionary<int, List<S.Planner.ProjectSegment>> { { 5, new List<S.Planner.ProjectSegment> { new S.Planner.ProjectSegment(5, 100, 0, 2) } } };

			// Both segments stand ten years down a curve that falls from 10 to 4 in twelve years.
			var fitted = new VELVATEC.Roadsoft.Road.OM.Curve { Alpha = 1, DSL = 12, CriticalDistressPointPrime = 6, CurveModel = 1 };
			var rows = new DataTable();
			rows.Columns.Add("ID", typeof(int));
			rows.Columns.Add("CurrRating", typeof(int));
			rows.Columns.Add("Curve", typeof(VELVATEC.Roadsoft.Road.OM.Curve));
			rows.Columns.Add("Default", typeof(VELVATEC.Roadsoft.Road.OM.Curve));
			rows.Columns.Add("Shift", typeof(double));
			rows.Columns.Add("ModelYear", typeof(double[]));
			foreach (int id in new[] { 11, 12 })
				rows.Rows.Add(id, 5, fitted, data.Load(5), -2010.0, Enumerable.Range(0, 31).Select(y => (double)y).ToArray());
			planner.InitializeStateMatrix(rows);

			System.Func<int, int, int> before = (year, id) => planner.StateMatrix_preTreatment[year].Single(s => s.SegmentID == id).Rating;
			System.Func<int, int, int> after = (year, id) => planner.StateMatrix[year].Single(s => s.SegmentID == id).Rating;
			Assert.Equal(new[] { 2020, 2021, 2022 }, planner.StateMatrix.Keys.OrderBy(y => y));
			Assert.Equal(5, before(2020, 11));
			Assert.Equal(10, after(2020, 11));
			Assert.Equal(5, after(2020, 12));
			Assert.True(before(2021, 11) >= 9);
			Assert.True(before(2022, 12) < 5);
			Assert.Same(planner.InitialStateVector, planner.StateMatrix_preTreatment[2020]);
		}
	}
}
