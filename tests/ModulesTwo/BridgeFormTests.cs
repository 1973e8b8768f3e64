using System.Linq;
using VELVATEC.Roadsoft.Bridge;
using Xunit;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;

namespace Tests.ModulesTwo
{
	public class BridgeFormTests
	{
		// The maintenance list opens with no bridge current: its grid holds the one placeholder
		// category and no maintenance rows.
		[Fact]
		public void MaintenanceListOpensEmptyWithNoBridge()
		{
			using (var form = new BridgeMaintenanceListForm(new BridgeDataManager(null, null)))
			{
				form.Show();
				var grid = (PropertyGrid)form.Controls.Find("_PropertyGrid", true)[0];
				Assert.Equal(new[] { "No Bridge Selected" }, grid.AllProperties().Select(p => p.DisplayName));
				form.Close();
			}
		}
	}
}
