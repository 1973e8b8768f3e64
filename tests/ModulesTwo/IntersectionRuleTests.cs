using System.Collections.Generic;
using DALRINOR.Roadsoft.Shared.PCL;
using Tests.SharedModels;
using VELVATEC.Roadsoft.Intersection;
using Xunit;

namespace Tests.ModulesTwo
{
	public class IntersectionRuleTests
	{
		private class JoinsOf : IntersectionFilterBuilder
		{
			public string Joins => RetrieveRecords_BuildJoinClause();
		}

		// Criteria on road traffic and on the city/township table reach both through the intersection's
		// road segment: the intersection-to-segment joins come once, then the traffic (left) and FIPS joins.
		[Fact]
		public void RoadCriteriaJoinTheSegmentOnce()
		{
			SharedDAL.OM = new DALRINOR.Roadsoft.Shared.TSQL.PCL.DAL(new ScriptedProvider(), null);
			// The layer types are read from the database once per process: the intersection's row as its table holds it.
			if (RoadsoftLayerType.Modules.GetByID(10) == null)
				RoadsoftLayerType.Modules.Add(new RoadsoftLayerType { ID = 10, Name = "Intersection" });
			using (var builder = new JoinsOf())
			{
				builder.CriteriaAdd(new FilterField(1, "AADT", "ROAD_Traffic", "AADT", FilterFieldType.Value, FilterFieldFormat.Integer, 1, false, true, ">", "", "", false),
					">", new List<string> { "1000" }, new List<string> { "1000" }, 1);
				builder.CriteriaAdd(new FilterField(2, "FIPSName", "zlkFW_FIPS", "City", FilterFieldType.Value, FilterFieldFormat.Text, 1, false, true, "=", "", "", false),
					"=", new List<string> { "Lansing" }, new List<string> { "Lansing" }, 1);
				Assert.Equal(
					" INNER JOIN dbo.FW_Intersection WITH (NOLOCK) ON dbo.Intersection.ID=dbo.FW_Intersection.ID " +
					" INNER JOIN dbo.ROAD_Segment WITH (NOLOCK) ON dbo.FW_Intersection.PRNo=dbo.ROAD_Segment.PRNo AND dbo.FW_Intersection.MP>=dbo.ROAD_Segment.BMP AND dbo.FW_Intersection.MP<=dbo.ROAD_Segment.EMP " +
					" LEFT JOIN dbo.ROAD_Traffic WITH (NOLOCK) ON dbo.ROAD_Segment.ID=dbo.ROAD_Traffic.SegmentID " +
					" INNER JOIN zlkFW_FIPS WITH (NOLOCK) ON ROAD_Segment.CityTwp=zlkFW_FIPS.FIPSCODE ",
					builder.Joins);
			}
		}
	}
}
