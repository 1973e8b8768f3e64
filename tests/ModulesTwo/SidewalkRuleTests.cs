using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Sidewalk;
using Xunit;

namespace Tests.ModulesTwo
{
	public class SidewalkRuleTests
	{
		// A sidewalk's PR/MP range filter ("PRNo~BMP~EMP") keeps sidewalks that begin in the range, its end
		// left out (not the MP BETWEEN of point features); several ranges are ORed.
		[Fact]
		public void PrMpRangesFilterOnTheBeginningMilepoint()
		{
			var culture = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
			try
			{
				var field = new FilterField("PRMP", "Sidewalk", "PR/MP", FilterFieldType.Range, FilterFieldFormat.Decimal, 1, false, true, "=", "", "", false);
				var criteria = new SidewalkFilterCriteria(field, "=", new List<string> { "12~0.5~1.2", "7~0~3" }, new List<string> { "", "" }, 0);
				Assert.Equal("(Sidewalk.PRNo=12 AND Sidewalk.BMP >= 0.5 AND Sidewalk.BMP < 1.2 OR (Sidewalk.PRNo=7 AND Sidewalk.BMP >= 0 AND Sidewalk.BMP < 3))",
					criteria.SqlWhereString);
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}
	}
}
