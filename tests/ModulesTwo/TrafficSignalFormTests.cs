using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using Tests.SharedModels;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.TrafficSignal;
using VELVATEC.Roadsoft.TrafficSignal.OM;
using Xunit;

namespace Tests.ModulesTwo
{
	public class TrafficSignalFormTests
	{
		// The list of a location's signals to take off their pole opens over an empty data set: it asks for the
		// location's assigned signals, is titled for them, and shows the designer's columns with no rows.
		[Fact]
		public void AssignedSignalsListOpensEmpty()
		{
			CoreProvisions.VELVATECRoadsoftMapAssembly = typeof(VELVATEC.Roadsoft.Map.PluginManager).Assembly;
			var db = new ScriptedProvider();
			SharedDAL.OM = new DALRINOR.Roadsoft.Shared.TSQL.PCL.DAL(db, null);
			CoreUtils.GlobalUserInfo = new RSUserInfo(1, "tester", "", false, "", "", new ScriptedLogin(db));
			using (var form = new AssignHierarchyForm("Pole", "No Pole", new Signal { LocationID = 5 }))
			{
				form.Show();
				Application.DoEvents();
				var query = db.Commands.Single(c => c.CommandText.Contains("SIGNAL_GetNotAssignedList"));
				Assert.Equal(5, query.Parameters["@LocationID"].Value);
				Assert.Equal(true, query.Parameters["@IsNoPoleorNoSpan"].Value);
				Assert.Equal("Assigned Signals", form.Text);
				Assert.Equal("Assign To:  No Pole", form.Controls.Find("AssignToHeading", true)[0].Text);
				var grid = (DataGridView)form.Controls.Find("_DataGridView", true)[0];
				Assert.Equal(0, grid.RowCount);
				Assert.Equal(new[] { "Include", "Signal Type", "Category", "Memo", "Model No", "Manufacturer", "Date Into Operation" },
					grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).Select(c => c.HeaderText));
				form.Close();
			}
		}
	}
}
