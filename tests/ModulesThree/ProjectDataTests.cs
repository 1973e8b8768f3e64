using System;
using System.Data;
using System.Linq;
using System.Reflection;
using VELVATEC.Roadsoft.TalvaDor;
using Xunit;

namespace Tests.ModulesThree
{
	public class ProjectDataTests
	{
		// Adjoining treatments of one project on one PR chain into a single segment; a gap, or
		// another activity, keeps its own row. The distances are taken from the merged ends.
		[Fact]
		public void AdjoiningSegmentsMergeAndDistancesFollow()
		{
			var table = new DataTable();
			table.Columns.Add("PRNo", typeof(int));
			table.Columns.Add("Bmp", typeof(decimal));
			table.Columns.Add("Emp", typeof(decimal));
			table.Columns.Add("ProjDate", typeof(DateTime));
			table.Columns.Add("SubTypeID", typeof(short));
			table.Columns.Add("ActivityID", typeof(short));
			table.Columns.Add("NFC", typeof(string));
			table.Columns.Add("CityTwp", typeof(int));
			table.Columns.Add("RSInternalID", typeof(int));
			table.Columns.Add("ToDesc", typeof(string));
			table.Columns.Add("Distance", typeof(decimal));
			var day = new DateTime(2020, 6, 1);
			// A to C meet end to start at 0.5 and 1.0. D starts at 2.0, after a gap from 1.5. E
			// meets D at 2.4 but has activity 9 instead of 2.
			table.Rows.Add(7, 0.0m, 0.5m, day, (short)1, (short)2, "3", 11, 1, "A", 0m);
			table.Rows.Add(7, 0.5m, 1.0m, day, (short)1, (short)2, "3", 11, 1, "B", 0m);
			table.Rows.Add(7, 1.0m, 1.5m, day, (short)1, (short)2, "3", 11, 1, "C", 0m);
			table.Rows.Add(7, 2.0m, 2.4m, day, (short)1, (short)2, "3", 11, 1, "D", 0m);
			table.Rows.Add(7, 2.4m, 3.0m, day, (short)1, (short)9, "3", 11, 1, "E", 0m);

			// The method is private and static, so it is reached through reflection.
			var aggregate = typeof(RALLANEXProjectDataAggregator).GetMethod("AggregateSequentialSegmentsOnPRNo",
				BindingFlags.Static | BindingFlags.NonPublic);
			var result = RALLANEXProjectDataAggregator.AddDistancesToTable((DataTable)aggregate.Invoke(null, new object[] { table }));

			// Rows folded into another may stay in the table as Deleted. Reading a field of a
			// Deleted row throws, so they are filtered out first.
			var rows = result.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted).ToList();
			// The merged row takes the ToDesc of its last piece, C.
			Assert.Equal(new[] { "C", "D", "E" }, rows.Select(r => (string)r["ToDesc"]));
			// 1.5 − 0.0 = 1.5 for the merged row, 2.4 − 2.0 = 0.4 for D, 3.0 − 2.4 = 0.6 for E.
			Assert.Equal(new[] { 1.5m, 0.4m, 0.6m }, rows.Select(r => (decimal)r["Distance"]));
		}
			// Before an export, a project ID is flagged once when included rows give it differing
		// details; the same details twice, or a row left out of the export, flag nothing.
		[Fact]
		public void ExportFlagsProjectIDsSharedByDifferingProjects()
		{
			var table = new DataTable();
			table.Columns.Add("Include", typeof(bool));
			foreach (var name in new[] { "ProjectID", "RSTreatment", "RALLANEXClass", "RALLANEXTreatment" })
				table.Columns.Add(name, typeof(string));
			table.Columns.Add("ProjDate", typeof(DateTime));
			table.Columns.Add("SubTypeID", typeof(short));
			table.Columns.Add("LifeExpectancy", typeof(byte));
			table.Columns.Add("Cost", typeof(decimal));
			table.Columns.Add("Reactionary", typeof(bool));
			table.Columns.Add("Warranty", typeof(bool));
			var day = new DateTime(2021, 5, 3);
			// P1 comes twice with the same details. P2 differs in cost and in treatment but must
			// be listed once. P3 differs only on a row with Include false.
			table.Rows.Add(true, "P1", "Mill", "C", "T", day, (short)1, (byte)10, 500m, false, false);
			table.Rows.Add(true, "P1", "Mill", "C", "T", day, (short)1, (byte)10, 500m, false, false);
			table.Rows.Add(true, "P2", "Mill", "C", "T", day, (short)1, (byte)10, 500m, false, false);
			table.Rows.Add(true, "P2", "Mill", "C", "T", day, (short)1, (byte)10, 900m, false, false);
			table.Rows.Add(true, "P2", "Seal", "C", "T", day, (short)1, (byte)10, 500m, false, false);
			table.Rows.Add(true, "P3", "Mill", "C", "T", day, (short)1, (byte)10, 500m, false, false);
			table.Rows.Add(false, "P3", "Seal", "C", "T", day, (short)1, (byte)10, 700m, false, false);

			var checks = typeof(RALLANEXProjectDataAggregator).Assembly.GetType("VELVATEC.Roadsoft.TalvaDor.RALLANEXExportChecks");
			// GetMethod with no flags finds only a public method, so the check must stay public
			// and static.
			var duplicates = (System.Collections.Generic.List<string>)checks.GetMethod("CheckProjectIDUnique").Invoke(null, new object[] { table });

			Assert.Equal(new[] { "P2" }, duplicates);
		}
	}
}
