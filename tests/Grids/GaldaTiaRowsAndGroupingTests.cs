using System.Data;
using System.Windows.Forms;
using C1.Win.GaldaTia;
using Xunit;

namespace Tests.Grids
{
    public class GaldaTiaRowsAndGroupingTests
    {
        /// <summary>
        /// Names cycle pear, apple, fig, and Size counts down from count to 1, so Fruits(3) gives
        /// pear 3, apple 2, fig 1.
        /// </summary>
        private static DataTable Fruits(int count)
        {
            var table = new DataTable();
            table.Columns.Add("Name");
            table.Columns.Add("Size", typeof(int));
            string[] names = { "pear", "apple", "fig" };
            for (int i = 0; i < count; i++)
                table.Rows.Add(names[i % 3], count - i);
            return table;
        }

        [Fact]
        public void RowErrorOfASortedGridGoesToTheRowShown()
        {
            DataTable table = Fruits(3);
            using (var form = new Form())
            {
                var grid = new GaldaTia();
                form.Controls.Add(grid);
                grid.DataSource = table;
                form.CreateControl();
                grid.Columns["Size"].SortDirection = SortDirEnum.Ascending;

                // Sorted by Size, shown row 0 is fig, which is table row 2, so the error must land
                // there and not on table row 0.
                grid.Splits[0].Rows[0].RowError = "bad";

                Assert.Equal("fig", grid[0, "Name"]);
                Assert.Equal("bad", table.Rows[2].RowError);
                Assert.Equal("", table.Rows[0].RowError);
            }
        }

        [Fact]
        public void ScrollToRowWithARowCountOfZeroDoesNotThrow()
        {
            using (var form = new Form())
            {
                var grid = new GaldaTia();
                form.Controls.Add(grid);
                grid.DataSource = Fruits(3);
                form.CreateControl();

                // The second argument is a row count of zero, and the test passes as long as the
                // call does not throw.
                grid.ScrollToRow(1, 0);
            }
        }

        [Fact]
        public void GroupingAnEmptyTableShowsNoGroupRow()
        {
            using (var form = new Form())
            {
                var grid = new GaldaTia();
                form.Controls.Add(grid);
                grid.DataSource = Fruits(0);
                form.CreateControl();
                grid.DataView = DataViewEnum.GroupBy;
                grid.GroupedColumns.Add(grid.Columns["Name"]);

                // With no rows there is nothing to group, so not even a group header row appears.
                Assert.Equal(0, grid.Splits[0].Rows.Count);
            }
        }

        [Fact]
        public void SettingDataChangedToTrueKeepsThePendingEdit()
        {
            using (var form = new Form())
            {
                var grid = new GaldaTia();
                form.Controls.Add(grid);
                grid.DataSource = Fruits(3);
                form.CreateControl();
                grid.Columns["Name"].Value = "kiwi";

                // Name still holds the pending edit, and raising the flag must leave that value in
                // place.
                grid.DataChanged = true;

                Assert.True(grid.DataChanged);
                Assert.Equal("kiwi", grid.Columns["Name"].Value);
            }
        }
    }
}
