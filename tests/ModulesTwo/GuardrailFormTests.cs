using System.Linq;
using DALRINOR.Roadsoft.Shared.PCL;
using Tests.SharedModels;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Guardrail;
using Xunit;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;

namespace Tests.ModulesTwo
{
	public class GuardrailFormTests
	{
		// The block list opens with no guardrail current: its grid holds only the "No Guardrail Selected"
		// category, nothing can be added, and a user without edit rights in the module gets the grid and the
		// lookups button disabled.
		[Fact]
		public void BlockListOpensEmptyWithNoGuardrail()
		{
			CoreProvisions.VELVATECRoadsoftMapAssembly = typeof(VELVATEC.Roadsoft.Map.PluginManager).Assembly;
			SharedDAL.OM = new DALRINOR.Roadsoft.Shared.TSQL.PCL.DAL(new ScriptedProvider(), null);
			CoreUtils.GlobalUserInfo = new RSUserInfo(1, "tester", "", false, "", "", null);
			using (var form = new BlockForm(new GuardrailDataManager(null, null), null))
			{
				form.Show();
				var grid = (PropertyGrid)form.Controls.Find("_SmartPropertyGrid", true)[0];
				Assert.Equal(new[] { "No Guardrail Selected" }, grid.AllProperties().Select(p => p.DisplayName));
				Assert.False(form.Controls.Find("_AddBlockButton", true)[0].Enabled);
				Assert.False(form.Controls.Find("_LookupsButton", true)[0].Enabled);
				Assert.False(grid.Enabled);
				form.Close();
			}
		}
	}
}
