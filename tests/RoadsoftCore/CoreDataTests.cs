using System.Data;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using VELVATEC.Roadsoft.Core.DAL;
using VELVATEC.Roadsoft.Core.EntityMirroring;
using Xunit;

namespace Tests.RoadsoftCore
{
	public class CoreDataTests
	{
		[Fact]
		public void ReportFormCustomSettingsComeBackAsTextAfterSaving()
		{
			var settings = new EntityMirrorReportFormSettings();
			// An int setting is read back as the string "3" after the round trip.
			settings.SetCustomSetting("Columns", 3);
			settings.SetCustomSetting("Title", "Culverts");
			// A second set of the same key replaces the first value.
			settings.SetCustomSetting("Title", "Signs");
			settings.AddOrUpdateAggregateReportSettings(new AggregateReportSettings { AggregateEntityKey = "Sign", SummaryField = "Count" });
			// The same AggregateEntityKey replaces the earlier entry, so only "Area" survives.
			settings.AddOrUpdateAggregateReportSettings(new AggregateReportSettings { AggregateEntityKey = "Sign", SummaryField = "Area" });

			EntityMirrorReportFormSettings copy;
			using (var stream = new MemoryStream())
			{
				// A BinaryFormatter round trip stands for saving and loading.
				var formatter = new BinaryFormatter();
				formatter.Serialize(stream, settings);
				stream.Position = 0;
				copy = (EntityMirrorReportFormSettings)formatter.Deserialize(stream);
			}

			Assert.Equal("3", copy.GetCustomSetting<object>("Columns", null));
			Assert.Equal("Signs", copy.GetCustomSetting("Title", ""));
			// A key that was never set returns the default that the caller passes.
			Assert.Equal(7, copy.GetCustomSetting("Rows", 7));
			Assert.True(copy.GetAggregateReportSettings("Sign", out var aggregate));
			Assert.Equal("Area", aggregate.SummaryField);
			// An unknown key returns false, not a default entry.
			Assert.False(copy.GetAggregateReportSettings("Culvert", out _));
		}

		[Fact]
		public void FrameworkSegmentRowsBecomeSegmentsWithTheirPoints()
		{
			var table = new DataTable();
			foreach (var name in new[] { "ID", "PRNo", "UID", "BPRNo", "EPRNo" })
				table.Columns.Add(name, typeof(int));
			foreach (var name in new[] { "BPT", "EPT", "FullName", "BName", "EName" })
				table.Columns.Add(name, typeof(string));
			foreach (var name in new[] { "BMP", "EMP", "BPMP", "EPMP" })
				table.Columns.Add(name, typeof(decimal));
			foreach (var name in new[] { "BPPT", "BGS", "EPPT", "EGS" })
				table.Columns.Add(name, typeof(byte));
			var row = table.NewRow();
			row["ID"] = 12; row["PRNo"] = 400; row["UID"] = 9; row["BPRNo"] = 400; row["EPRNo"] = 400;
			row["BPT"] = "A1"; row["EPT"] = "B2"; row["FullName"] = "Main St"; row["BName"] = "1st Ave"; row["EName"] = "2nd Ave";
			row["BMP"] = 0.5m; row["EMP"] = 1.25m; row["BPMP"] = 0.5m; row["EPMP"] = 1.25m;
			// Byte columns come back as the ints 2 and 1 in PtType and GS.
			row["BPPT"] = (byte)2; row["BGS"] = (byte)0; row["EPPT"] = (byte)3; row["EGS"] = (byte)1;
			table.Rows.Add(row);

			// PopulateList works from the table alone, so the test passes no provider.
			var dal = new FrameworkSegmentDAL(null);
			var segments = dal.PopulateList(table);

			var segment = Assert.Single(segments);
			Assert.Equal(12, segment.FWSegID);
			Assert.Equal("Main St", segment.PRName);
			Assert.Equal(0.5m, segment.BMP);
			Assert.Equal(1.25m, segment.EMP);
			Assert.Equal("A1", segment.BeginPoint.PtID);
			Assert.Equal(2, segment.BeginPoint.PtType);
			Assert.Equal("2nd Ave", segment.EndPoint.Name);
			Assert.Equal(1, segment.EndPoint.GS);
			// Clone copies the columns without rows; an empty table gives an empty list.
			Assert.Empty(dal.PopulateList(table.Clone()));
		}
	}
}
