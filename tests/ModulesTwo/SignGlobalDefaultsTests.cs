using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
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
			// The module's lists keep the connection they were first read through: the sign tests share one database.
			var db = SignLookupTests.Connect();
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
