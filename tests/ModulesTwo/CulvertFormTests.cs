using System;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Roadsoft.Shared.PCL;
using Tests.SharedModels;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Culvert;
using Xunit;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;

namespace Tests.ModulesTwo
{
	public class CulvertFormTests
	{
		// The inspection list (internal to the module, so made by reflection) opens with no culvert current:
		// only the "No Culvert Selected" category, and no inspection can be added even by a user with write
		// rights in the module, whose grid stays enabled.
		[Fact]
		public void InspectionListOpensEmptyWithNoCulvert()
		{
			CoreProvisions.VELVATECRoadsoftMapAssembly = typeof(VELVATEC.Roadsoft.Map.PluginManager).Assembly;
			var db = new ScriptedProvider();
			SharedDAL.OM = new DALRINOR.Roadsoft.Shared.TSQL.PCL.DAL(db, null);
			CoreUtils.GlobalUserInfo = new RSUserInfo(1, "tester", "", false, "", "", new ScriptedLogin(db));
			CoreUtils.GlobalUserInfo[RoadsoftModuleType.Culvert] = ModulePermissions.ReadWrite;
			var type = typeof(CulvertDataManager).Assembly.GetType("VELVATEC.Roadsoft.Culvert.InspectionListForm", true);
			using (var form = (Form)Activator.CreateInstance(type, new CulvertDataManager(null, null)))
			{
				form.Show();
				var grid = (PropertyGrid)form.Controls.Find("_SmartPropertyGrid", true)[0];
				Assert.Equal(new[] { "No Culvert Selected" }, grid.AllProperties().Select(p => p.DisplayName));
				Assert.False(form.Controls.Find("_AddInspectionButton", true)[0].Enabled);
				Assert.True(grid.Enabled);
				form.Close();
			}
		}
	}
}
