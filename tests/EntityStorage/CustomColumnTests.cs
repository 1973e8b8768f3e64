using DALRINOR.Entity.Storage;
using Xunit;

namespace Tests.EntityStorage
{
	public class CustomColumnTests
	{
		// A new field's identifier is its label's safe name plus the tick count; with a label of up to 50
		// characters it still fits the 50-character Name column.
		[Fact]
		public void NewFieldIdentifierFitsTheNameColumnForALongLabel()
		{
			var column = new CustomColumn(true) { DisplayName = "Date of the last inspection of the rail ends" };

			Assert.True(column.Name.Length <= 50, column.Name);
			Assert.StartsWith("Dateofthelastinspectionoftherail", column.Name);
		}

		// A cleared text field is written as NULL rather than failing the save.
		[Fact]
		public void ClearedTextFieldIsStoredAsNull()
		{
			var strategy = new CustomTypeStrategyString();

			Assert.Null(strategy.ImitationTypeToDBColumnValue(null));
			Assert.Equal("12", strategy.ImitationTypeToDBColumnValue(12));
		}
	}
}
