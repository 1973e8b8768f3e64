using System.Linq;
using System.Windows.Forms;
using VELVATEC.Roadsoft.PointPMark;
using Xunit;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;

namespace Tests.ModulesTwo
{
	public class PointPMarkFormTests
	{
		// The maintenance list opens with no point marking current: one placeholder row, nothing to
		// add maintenance to, and the lookup editor still offered in Roadsoft.
		[Fact]
		public void MaintenanceListOpensEmptyWithNoPointMark()
		{
			var manager = new PointMarkDataManagerBase(null, PointMarkDataManagerBase.SelectModeEnum.Multiple, PointMarkDataManagerBase.SoftwareProductEnum.Roadsoft);
			using (var form = new MaintenanceForm(manager, "Crew", false))
			{
				form.Show();
				var grid = (PropertyGrid)form.Controls.Find("_SmartPropertyGrid", true)[0];
				Assert.Equal(new[] { "No Point Mark Selected" }, grid.AllProperties().Select(p => p.DisplayName));
				Assert.False(form.Controls.Find("_AddMaintenanceButton", true)[0].Enabled);
				Assert.True(form.Controls.Find("_EditLookupsButton", true)[0].Visible);
				form.Close();
			}
		}
	}
}
