using System;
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
	}
}
