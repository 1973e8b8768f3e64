using System.Data;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Crash;
using Xunit;

namespace Tests.ModulesTwo
{
	public class CrashFormsTests
	{
		// The collision diagram's symbol key opens on an empty key table: a symbol column of fixed
		// width and a description column that fills the rest. (The symbol column is typed Image:
		// Mono's grid makes no column for the byte[] the diagram passes.)
		[Fact]
		public void SymbolKeyOpensOnAnEmptyKey()
		{
			var key = new DataTable();
			key.Columns.Add("Symbol", typeof(System.Drawing.Image));
			key.Columns.Add("CrashType", typeof(string));
			using (var form = new CollisionDiagramSymbolKeyForm(key))
			{
				var grid = (DataGridView)form.Controls.Find("_SymbolDataGridView", true)[0];
				Assert.Equal(2, grid.Columns.Count);
				Assert.Equal(50, grid.Columns[0].Width);
				Assert.Equal(DataGridViewAutoSizeColumnMode.None, grid.Columns[0].AutoSizeMode);
				Assert.Equal(DataGridViewAutoSizeColumnMode.Fill, grid.Columns[1].AutoSizeMode);
				form.Show();
				Assert.Equal(0, grid.Rows.Count);
				form.Close();
			}
		}

		// The crash data warning lets nobody through who closes it without accepting.
		[Fact]
		public void WarningClosedWithoutAcceptingRefuses()
		{
			var timer = new Timer { Interval = 200 };
			timer.Tick += (s, e) =>
			{
				foreach (Form f in Application.OpenForms)
				{
					if (f is CrashEULAForm) { timer.Stop(); f.Close(); return; }
				}
			};
			timer.Start();
			Assert.False(CrashEULAForm.GetEULAAgreement(null));
			timer.Dispose();
		}
	}
}
