using System.Linq;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Intersection;
using Xunit;

namespace Tests.ModulesTwo
{
	public class IntersectionFormTests
	{
		// The legs list opens with no intersection current: its grid is bound to the leg table with its
		// columns and no rows.
		[Fact]
		public void LegsListOpensEmptyWithNoIntersection()
		{
			CoreProvisions.VELVATECRoadsoftMapAssembly = typeof(VELVATEC.Roadsoft.Map.PluginManager).Assembly;
			using (var form = new IntersectionLegsForm(new IntersectionDataManager(null, null), null))
			{
				form.Show();
				Application.DoEvents();
				var grid = (DataGridView)form.Controls.Find("_IntersectionDataGridView", true)[0];
				Assert.Equal(0, grid.RowCount);
				Assert.Equal(new[] { "Dir", "PRNo", "Bmp", "Emp", "Name", "CtrlSec", "CSBmp", "CSEmp", "FWSegID" },
					grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
				Assert.Same(form.IntersectionLegTable, grid.DataSource);
				Assert.Equal("Intersection Legs", form.Text);
				form.Close();
			}
		}
	}
}
