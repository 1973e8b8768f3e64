using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DALRINOR.Roadsoft.Shared.PCL;
using Tests.SharedModels;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.TrafficCount;
using Xunit;

namespace Tests.ModulesTwo
{
	public class TrafficCountFormTests
	{
		// The AADT list opens with no station current: its grid holds only the designer's check
		// column and no rows, and a user without write rights in the module gets every button off.
		[Fact]
		public void AADTListOpensEmptyWithNoStation()
		{
			CoreProvisions.VELVATECRoadsoftMapAssembly = typeof(VELVATEC.Roadsoft.Map.PluginManager).Assembly;
			SharedDAL.OM = new DALRINOR.Roadsoft.Shared.TSQL.PCL.DAL(new ScriptedProvider(), null);
			CoreUtils.GlobalUserInfo = new RSUserInfo(1, "tester", "", false, "", "", null);
			var manager = new StationDataManager(null, null);
			var form = (AADTForm)Activator.CreateInstance(typeof(AADTForm), BindingFlags.Instance | BindingFlags.NonPublic, null,
				new object[] { null, manager }, null);
			using (form)
			{
				form.Show();
				var grid = (DataGridView)form.Controls.Find("_AADTGridView", true)[0];
				Assert.Null(grid.DataSource);
				Assert.Equal("checkColumn", Assert.Single(grid.Columns.Cast<DataGridViewColumn>()).Name);
				Assert.Equal(0, grid.Rows.Count);
				Assert.All(new[] { "_Add", "_Edit", "_Delete", "_Calc" }, name => Assert.False(form.Controls.Find(name, true)[0].Enabled));
				form.Close();
			}
		}
	}
}
