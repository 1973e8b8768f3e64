using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.TalvaDor;
using Xunit;

namespace Tests.ModulesTwo
{
	public class TalvaDorFormTests
	{
		// The built-in layer reload list opens on an empty list of layers: its grid shows just the
		// designer's Reload and Layer columns bound to the list, no rows, and nothing is to reload.
		[Fact]
		public void ReloadListOpensEmptyOnNoLayers()
		{
			using (var form = new ReloadBuiltInLayersForm(new List<RoadsoftLayerType>()))
			{
				form.Show();
				var grid = (DataGridView)form.Controls.Find("_Grid", true)[0];
				Assert.Equal(new[] { "Load", "Layer" }, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.DataPropertyName));
				Assert.Equal(0, grid.Rows.Count);
				Assert.Empty(form.BuiltInLayersToReload);
				form.Close();
			}
		}
	}
}
