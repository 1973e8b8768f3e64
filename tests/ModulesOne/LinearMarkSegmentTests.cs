using System.Data;
using System.Linq;
using VELVATEC.Roadsoft.PavementMark.Linear;
using VELVATEC.Roadsoft.PavementMark.OM.Linear;
using VELVATEC.Roadsoft.Shared;
using Xunit;

namespace Tests.ModulesOne
{
	public class LinearMarkSegmentTests
	{
		/// <summary>
		/// Every column is text except the two unit columns, which are ints.
		/// </summary>
		private static DataTable SegmentTable()
		{
			var table = new DataTable();
			foreach (string name in new[] { "ID", "FWSegID", "PRNo", "FromDesc", "ToDesc", "Archived", "BGPSX", "BGPSY", "EGPSX", "EGPSY", "BMP", "EMP", "UID", "CalculatedLength", "UserLength", "MarkingStatus" })
				table.Columns.Add(name, typeof(string));
			table.Columns.Add("CalculatedLengthUnit", typeof(int));
			table.Columns.Add("UserLengthUnit", typeof(int));
			return table;
		}

		/// <summary>
		/// Every other column gets a fixed value, and only the to-description and the two units
		/// vary.
		/// </summary>
		private static void AddRow(DataTable table, string toDesc, int calculatedUnit, int userUnit)
		{
			DataRow row = table.NewRow();
			row["ID"] = "1"; row["FWSegID"] = "2"; row["PRNo"] = "3"; row["FromDesc"] = "A - B"; row["ToDesc"] = toDesc;
			row["Archived"] = "False"; row["BGPSX"] = "0"; row["BGPSY"] = "0"; row["EGPSX"] = "1"; row["EGPSY"] = "1";
			row["BMP"] = "1"; row["EMP"] = "2"; row["UID"] = "9"; row["CalculatedLength"] = "1"; row["UserLength"] = "1"; row["MarkingStatus"] = "0";
			row["CalculatedLengthUnit"] = calculatedUnit; row["UserLengthUnit"] = userUnit;
			table.Rows.Add(row);
		}

		[Fact]
		public void RowsAreReadWithTheirDirectionAndUnitRules()
		{
			DataTable table = SegmentTable();
			// ToDesc "-1" reads as Reverse, and a unit of 0 reads as Decimeters.
			AddRow(table, "-1", 0, (int)SegmentLengthUnit.Miles);
			// ToDesc "7" is no known direction, so it reads as Invalid.
			AddRow(table, "7", (int)SegmentLengthUnit.Miles, 0);

			// The layer is built with null, so PopulateList has to work from the table alone.
			Segment[] segments = new SegmentDAL(null).PopulateList(table).ToArray();

			Assert.Equal(DirectionOfTravel.Reverse, segments[0].DirectionOfTravel);
			Assert.Equal(SegmentLengthUnit.Decimeters, segments[0].CalculatedLengthUnit);
			Assert.Equal(SegmentLengthUnit.Miles, segments[0].UserLengthUnit);
			Assert.Equal(DirectionOfTravel.Invalid, segments[1].DirectionOfTravel);
			Assert.Equal(SegmentLengthUnit.Decimeters, segments[1].UserLengthUnit);
		}
	}
}
