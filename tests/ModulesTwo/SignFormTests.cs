using System;
using System.Linq;
using System.Windows.Forms;
using Tests.SharedModels;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Sign;
using Xunit;

namespace Tests.ModulesTwo
{
	public class SignFormTests
	{
		// The retroreflectivity product list opens over an empty data set: it reads the products through the
		// module's data access layer (both internal to the module, so made by reflection), shows the designer's
		// columns only (none made from the product's properties) with no rows, and no product is picked.
		[Fact]
		public void RetroProductListOpensEmpty()
		{
			CoreProvisions.VELVATECRoadsoftMapAssembly = typeof(VELVATEC.Roadsoft.Map.PluginManager).Assembly;
			var db = new ScriptedProvider();
			CoreUtils.GlobalUserInfo = new RSUserInfo(1, "tester", "", false, "", "", new ScriptedLogin(db));
			VELVATEC.Roadsoft.Sign.PCL.OM.DAL.OMDAL = (SignSQLServerDataAccessLayer)Activator.CreateInstance(typeof(SignSQLServerDataAccessLayer), true);
			var type = typeof(SignSQLServerDataAccessLayer).Assembly.GetType("VELVATEC.Roadsoft.Sign.RetroProductListForm", true);
			using (var form = (Form)Activator.CreateInstance(type, true))
			{
				form.Show();
				Assert.Contains(db.Commands, c => c.CommandText.Contains("FROM SIGN_RetroProduct"));
				var grid = (DataGridView)form.Controls.Find("_ProductDataGridView", true)[0];
				Assert.Equal(0, grid.RowCount);
				Assert.Equal(new[] { "Manufacturer", "Brand Name", "Series Number", "Warranty", "ASTM Type", "Lot #" },
					grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
				Assert.Null(type.GetProperty("RetroProduct").GetValue(form));
				form.Close();
			}
		}
	}
}
