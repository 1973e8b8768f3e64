using System.Collections.Generic;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Core.Filter;
using Xunit;

namespace Tests.RoadsoftCore
{
	public class FilterTests
	{
		static FilterCriteria Criteria(FilterFieldFormat format, params string[] values)
		{
			var field = new FilterField("Name", "dbo.ROAD_Segment", "Name", FilterFieldType.ClassType, format, 1, false, true, "=,<>", "", "", false);
			return new FilterCriteria(field, "IN", new List<string>(values), new List<string>(values), 0);
		}

		[Fact]
		public void CriteriaValuesBecomeAnInListThatKeepsOnlyNumbersAndStripsQuotes()
		{
			Assert.Equal("3,4.5", Criteria(FilterFieldFormat.Int, "3", "x; DROP TABLE t", "4.5").ValuesAsString);
			Assert.Equal("'OBrien','Main'", Criteria(FilterFieldFormat.Text, "O'Brien", "Main").ValuesAsString);
			Assert.Equal("'2024-05-01'", Criteria(FilterFieldFormat.DateTime, "2024-05-01 13:00").ValuesAsString);
		}
	}
}
