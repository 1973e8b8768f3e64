using System;
using System.Data;
using System.Linq;
using System.Reflection;
using VELVATEC.Roadsoft.TrafficCount;
using Xunit;

namespace Tests.ModulesOne
{
	public class TrafficCountTests
	{
		[Fact]
		public void NTFARowParsesOnlyWhenEveryValueIsValidAndTheRangeRuns()
		{
			Tuple<int, decimal, decimal, int, short, int> values;

			Assert.True(NTFAImportForm.ParseCSVRow("1201", "0.5", "1.25", "3400", "2019", "7", out values));
			Assert.Equal(Tuple.Create(1201, 0.5m, 1.25m, 3400, (short)2019, 7), values);

			Assert.False(NTFAImportForm.ParseCSVRow("1201", "1.25", "0.5", "3400", "2019", "7", out values));
			Assert.Null(values);
			Assert.False(NTFAImportForm.ParseCSVRow("1201", "0.5", "1.25", "0", "2019", "7", out values));
		}

		// Two spans of one route, year and AADT, where the one ending later starts first, are knitted
		// into one span from the earlier start to the later end.
		[Fact]
		public void NTFAKnitJoinsAnOverlappingSpanThatStartsEarlier()
		{
			DataTable table = NTFAImportForm.BuildEmptyDataTable();
			table.Rows.Add(1201, 1.0m, 2.0m, 3400, (short)2019, 7);
			table.Rows.Add(1201, 0.5m, 3.0m, 3400, (short)2019, 7);
			using (var form = new NTFAImportForm(null))
			{
				var knitted = (DataTable)typeof(NTFAImportForm).GetMethod("KnitData", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { table });
				DataRow span = Assert.Single(knitted.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted));
				Assert.Equal(0.5m, span.Field<decimal>("Bmp"));
				Assert.Equal(3.0m, span.Field<decimal>("Emp"));
			}
		}
	}
}
