using System.Collections.Generic;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.EntityMirroring;
using Xunit;

namespace Tests.RoadsoftCore
{
	public class CoreTests
	{
		/// <summary>
		/// A minimal model; the grid lookup compares only ID.
		/// </summary>
		class Entity : IEntityModel
		{
			public int ID { get; set; }
			public bool IsDatabaseStateInitialized => true;
			public void DatabaseStateInitialized() { }
		}

		[Fact]
		public void ReportIdOverrideFallsBackToTheReportIdWhenEmpty()
		{
			var options = new ReportEngineOptions("RPT1", overrideReportID: "RPT1-CUSTOM");
			Assert.Equal("RPT1-CUSTOM", options.OverrideReportID);
			// An empty override reads back as the report ID itself.
			options.OverrideReportID = "";
			Assert.Equal("RPT1", options.OverrideReportID);
		}

		[Fact]
		public void GridSelectsTheRowOfTheEntityWithTheSameId()
		{
			using (var form = new Form())
			using (var grid = new DataGridView { AutoGenerateColumns = true })
			{
				form.Controls.Add(grid);
				grid.DataSource = new List<Entity> { new Entity { ID = 4 }, new Entity { ID = 7 }, new Entity { ID = 9 } };
				// The form is shown so the grid builds its rows and can select one.
				form.Show();

				grid.SelectEntityRowInGrid(new Entity { ID = 7 });

				Assert.Equal(1, grid.CurrentCell.RowIndex);
				Assert.True(grid.Rows[1].Selected);
				Assert.False(grid.Rows[0].Selected);
				// An ID that no row holds throws NullReferenceException instead of leaving the
				// selection alone.
				Assert.Throws<System.NullReferenceException>(() => grid.SelectEntityRowInGrid(new Entity { ID = 5 }));
			}
		}
	}
}
