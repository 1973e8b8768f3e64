using System.Linq;
using DALRINOR.Roadsoft.Shared.PCL;
using Tests.SharedModels;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Driveway;
using Xunit;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;

namespace Tests.ModulesTwo
{
	public class DrivewayFormTests
	{
		// The custom fields panel opens with no driveway current: its grid stays empty, and is
		// closed to a user without write rights in the module.
		[Fact]
		public void CustomFieldsOpenEmptyWithNoDriveway()
		{
			CoreProvisions.VELVATECRoadsoftMapAssembly = typeof(VELVATEC.Roadsoft.Map.PluginManager).Assembly;
			SharedDAL.OM = new DALRINOR.Roadsoft.Shared.TSQL.PCL.DAL(new ScriptedProvider(), null);
			CoreUtils.GlobalUserInfo = new RSUserInfo(1, "tester", "", false, "", "", null);
			using (var form = new CustomFieldsForm(new DrivewayDataManager(null, null)))
			{
				form.Show();
				var grid = (PropertyGrid)form.Controls.Find("_SmartPropertyGrid", true)[0];
				Assert.Empty(grid.AllProperties());
				Assert.False(grid.Enabled);
				form.Close();
			}
		}
	}
}
