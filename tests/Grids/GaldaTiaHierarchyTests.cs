using System.Data;
using System.Windows.Forms;
using C1.Win.GaldaTia;
using Xunit;

namespace Tests.Grids
{
    public class GaldaTiaHierarchyTests
    {
        // Editing a parent key of the second level rebuilds that row's own band of the third
        // level; the open bands of the second level stay as they are.
        [Fact]
        public void ParentKeyEditRebuildsTheBandBelowTheEditedLevel()
        {
            var ds = new DataSet();
            DataTable trees = ds.Tables.Add("Trees");
            trees.Columns.Add("Id", typeof(int));
            DataTable fruits = ds.Tables.Add("Fruits");
            fruits.Columns.Add("FruitId", typeof(int));
            fruits.Columns.Add("TreeId", typeof(int));
            DataTable parts = ds.Tables.Add("Parts");
            parts.Columns.Add("OfFruit", typeof(int));
            parts.Columns.Add("Part");
            // No constraints are created, so changing FruitId neither cascades to Parts nor is
            // refused.
            ds.Relations.Add("Fruits", trees.Columns["Id"], fruits.Columns["TreeId"], false);
            ds.Relations.Add("Parts", fruits.Columns["FruitId"], parts.Columns["OfFruit"], false);
            trees.Rows.Add(1);
            fruits.Rows.Add(10, 1);
            fruits.Rows.Add(11, 1);
            parts.Rows.Add(10, "stem");
            parts.Rows.Add(10, "leaf");
            using (var form = new Form())
            {
                var grid = new GaldaTia();
                form.Controls.Add(grid);
                grid.DataView = DataViewEnum.Hierarchical;
                grid.DataSource = ds;
                grid.DataMember = "Trees";
                form.CreateControl();
                System.Exception raised = null;
                // The handler keeps the exception and marks it handled, so a failure shows up in
                // the assertion below.
                grid.Error += (o, e) => { raised = e.Exception; e.Handled = true; };
                grid.ExpandBand(0);
                grid.ExpandBand(1);
                Assert.Equal(3, grid.Splits[0].Rows.Count);

                // Grid row 0 writes through to the first Fruits row, changing 10 to 12.
                grid[0, "FruitId"] = 12;
                Assert.Null(raised);
                Assert.Equal(12, fruits.Rows[0]["FruitId"]);
                Assert.Equal(3, grid.Splits[0].Rows.Count);
            }
        }

        // A band toggled in one of three splits opens once in each of them.
        [Fact]
        public void BandToggledInOneOfThreeSplitsOpensInEach()
        {
            var ds = new DataSet();
            DataTable trees = ds.Tables.Add("Trees");
            trees.Columns.Add("Id", typeof(int));
            DataTable fruits = ds.Tables.Add("Fruits");
            fruits.Columns.Add("TreeId", typeof(int));
            ds.Relations.Add("Fruits", trees.Columns["Id"], fruits.Columns["TreeId"], false);
            trees.Rows.Add(1);
            fruits.Rows.Add(1);
            fruits.Rows.Add(1);
            using (var form = new Form())
            {
                var grid = new GaldaTia();
                form.Controls.Add(grid);
                grid.DataView = DataViewEnum.Hierarchical;
                grid.DataSource = ds;
                grid.DataMember = "Trees";
                form.CreateControl();
                // Two inserts leave three splits, read as Splits[0] to Splits[2].
                grid.viewManager.InsertSplitColumn(1);
                grid.viewManager.InsertSplitColumn(2);

                ((HierarchicalView)grid.Splits[0]).ToggleExpansion(0, 0, false);
                // The band was toggled in split 0 only, yet all three splits must report 2 rows.
                Assert.Equal(new[] { 2, 2, 2 }, new[] { grid.Splits[0].Rows.Count, grid.Splits[1].Rows.Count, grid.Splits[2].Rows.Count });
            }
        }
    }
}
