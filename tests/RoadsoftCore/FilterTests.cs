using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Core.Filter;
using Xunit;

namespace Tests.RoadsoftCore
{
	public class FilterTests
	{
		/// <summary>
		/// The same list serves as both the values and their displayed text.
		/// </summary>
		static FilterCriteria Criteria(FilterFieldFormat format, params string[] values)
		{
			var field = new FilterField("Name", "dbo.ROAD_Segment", "Name", FilterFieldType.ClassType, format, 1, false, true, "=,<>", "", "", false);
			return new FilterCriteria(field, "IN", new List<string>(values), new List<string>(values), 0);
		}

		[Fact]
		public void CriteriaValuesBecomeAnInListThatKeepsOnlyNumbersAndStripsQuotes()
		{
			// Int format drops values that are not numbers, yet keeps 4.5.
			Assert.Equal("3,4.5", Criteria(FilterFieldFormat.Int, "3", "x; DROP TABLE t", "4.5").ValuesAsString);
			// Quotes inside a text value are removed, then each value is wrapped in single quotes.
			Assert.Equal("'OBrien','Main'", Criteria(FilterFieldFormat.Text, "O'Brien", "Main").ValuesAsString);
			// DateTime format keeps only the date part.
			Assert.Equal("'2024-05-01'", Criteria(FilterFieldFormat.DateTime, "2024-05-01 13:00").ValuesAsString);
		}

		/// <summary>
		/// The smallest FilterBuilder that the criteria tests need; the saved-filter step does
		/// nothing here.
		/// </summary>
		private class RoadFilter : FilterBuilder
		{
			public RoadFilter(List<FilterField> fields) : base(null, fields) { }
			protected override void PopulateTempTable_SavedFilter(SqlConnection connection, bool equals, List<short> filterIDs) { }
			protected override string RetrieveRecords_BuildFromStatement() => " FROM dbo.ROAD_Segment";
			protected override string RetrieveRecords_BuildSelectStatement() => "SELECT dbo.ROAD_Segment.ID";
		}

		[Fact]
		public void ACriterionForAGroupAfterAnEmptyGroupIsKept()
		{
			var name = new FilterField(1, "Name", "dbo.ROAD_Segment", "Name", FilterFieldType.ClassType, FilterFieldFormat.Text, 1, false, true, "=,<>", "", "", false);
			var lanes = new FilterField(2, "Lanes", "dbo.ROAD_Segment", "Lanes", FilterFieldType.ClassType, FilterFieldFormat.Whole, 1, false, true, "=,<>", "", "", false);
			var filter = new RoadFilter(new List<FilterField> { name, lanes });

			filter.CriteriaAdd(name, "=", new List<string> { "Main" }, new List<string> { "Main" }, 1);
			// Group 2 holds nothing, so group 3's criterion has no group to follow.
			filter.CriteriaAdd(lanes, "=", new List<string> { "2" }, new List<string> { "2" }, 3);

			// Group numbers are kept as given: 3 is neither renumbered to 2 nor dropped.
			Assert.Equal(new byte[] { 1, 3 }, filter.CriteriaList.Select(c => c.CriteriaGroup).ToArray());
		}
	}
}
