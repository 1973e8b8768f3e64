using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using VELVATEC.Roadsoft.TalvaDor;
using Xunit;

namespace Tests.ModulesThree
{
	public class TalvaDorAggregatorAndAttributeFormTests
	{
		// Adjoining pieces of one project stored out of milepost order still merge into one.
		[Fact]
		public void AdjoiningSegmentsStoredOutOfOrderMerge()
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
			var day = new DateTime(2020, 6, 1);
			table.Rows.Add(7, 1.0m, 1.5m, day, (short)1, (short)2, "3", 11, 1, "C");
			table.Rows.Add(7, 0.0m, 0.5m, day, (short)1, (short)2, "3", 11, 1, "A");
			// C is stored first. Sorted by Bmp, the ends meet at 0.5 and 1.0.
			table.Rows.Add(7, 0.5m, 1.0m, day, (short)1, (short)2, "3", 11, 1, "B");

			var aggregate = typeof(RALLANEXProjectDataAggregator).GetMethod("AggregateSequentialSegmentsOnPRNo",
				BindingFlags.Static | BindingFlags.NonPublic);
			var result = (DataTable)aggregate.Invoke(null, new object[] { table });

			// Merged-away rows may stay as Deleted. Exactly one live row must remain.
			var row = Assert.Single(result.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted));
			// Bmp 0.0 comes from A, the lowest start. Emp 1.5 and ToDesc C come from C, the
			// highest end.
			Assert.Equal(new object[] { 0.0m, 1.5m, "C" }, new[] { row["Bmp"], row["Emp"], row["ToDesc"] });
		}

		// Saving the attribute dialog closes it with OK, so its caller can tell a save from a cancel.
		[Fact]
		public void SavingTheAttributeDialogReturnsOK()
		{
			using (var form = new SetAttributeForm(SetAttributeFormLoad.SetProjectID))
			using (var timer = new Timer { Interval = 100 })
			{
				var save = (Button)typeof(SetAttributeForm).GetField("_Save", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
				// ShowDialog blocks, but this timer ticks on the dialog's message loop. It stops
				// before clicking, so Save is clicked only once.
				timer.Tick += (s, e) => { timer.Stop(); save.PerformClick(); };
				timer.Start();
				Assert.Equal(DialogResult.OK, form.ShowDialog());
			}
		}
	}
}
