using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Roadsoft.Shared.PCL;
using Tests.SharedModels;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Sign;
using Xunit;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;

namespace Tests.ModulesTwo
{
	public class SignGlobalDefaultsTests
	{
		// The global defaults pane opens on the stored global defaults, read with neither a sign type nor a code
		// (both null), so that its Save writes them back rather than blanks.
		[Fact]
		public void GlobalSignDefaultsOpenOnTheStoredValues()
		{
			var db = new ScriptedProvider();
			CoreProvisions.VELVATECRoadsoftMapAssembly = typeof(VELVATEC.Roadsoft.Map.PluginManager).Assembly;
			SharedDAL.OM = new DALRINOR.Roadsoft.Shared.TSQL.PCL.DAL(db, null);
			CoreUtils.GlobalUserInfo = new RSUserInfo(1, "tester", "", false, "", "", new ScriptedLogin(db));
			VELVATEC.Roadsoft.Sign.PCL.OM.DAL.OMDAL = (SignSQLServerDataAccessLayer)Activator.CreateInstance(typeof(SignSQLServerDataAccessLayer), true);
			var defaults = new DataTable();
			defaults.Columns.Add("InventoryNumber");
			defaults.Columns.Add("Description");
			defaults.Rows.Add("INV-7", "County default");
			db.AnswerFor = sql => sql == "SIGN_GetSignDefaults" ? defaults : null;

			var type = typeof(SignSQLServerDataAccessLayer).Assembly.GetType("VELVATEC.Roadsoft.Sign.SignGlobalDefaultsForm", true);
			using (var form = (Form)Activator.CreateInstance(type, true))
			{
				var grid = (PropertyGrid)form.Controls.Find("_SignDefaultSmartPropertyGrid", true)[0];
				Assert.Equal("INV-7", grid.AllProperties().Single(p => p.DisplayName == "Inventory Number").Value.DisplayString);
				Assert.Equal("County default", grid.AllProperties().Single(p => p.DisplayName == "User Description").Value.DisplayString);
			}
			var read = db.Commands.Single(c => c.CommandText == "SIGN_GetSignDefaults");
			Assert.Equal(DBNull.Value, read.Parameters["@SignType"].Value);
			Assert.Equal(DBNull.Value, read.Parameters["@MUTCD"].Value);
		}
	}
}
