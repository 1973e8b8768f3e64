using System.Data;
using System.Windows.Forms;
using C1.Win.GaldaTia;
using Xunit;

namespace Tests.Grids
{
    public class GaldaTiaHiddenColumnNavigationTests
    {
        // Moving left from the third column skips the hidden second column, in the footer, the
        // header, the filter bar and a data row.
        [Fact]
        public void LeftSkipsAHiddenColumn()
        {
            var table = new DataTable();
            table.Columns.Add("A");
            table.Columns.Add("B");
            table.Columns.Add("C");
            table.Rows.Add("1", "2", "3");
            using (var form = new Form())
            {
                var grid = new GaldaTia();
                form.Controls.Add(grid);
                grid.DataSource = table;
                grid.ColumnFooters = true;
                grid.FilterBar = true;
                form.CreateControl();
                grid.Splits[0].DisplayColumns[1].Visible = false;

                var split = new ViewAccessible(null, grid.Splits[0]);
                var cells = new GridRowAccessible[]
                {
                    new GridFooterAccessible(new ColumnFooterRowAccessible(split, -3), -3, 2),
                    new ColumnHeaderCellAccessible(new ColumnHeaderRowAccessible(split, -1), -1, 2),
                    new FilterCellAccessible(new FilterBarRowAccessible(split, -2), -2, 2),
                    new GridRowAccessible(new RowAccessible(split, 0), 0, 2),
                };
                foreach (GridRowAccessible cell in cells)
                    Assert.Equal(0, ((GridRowAccessible)cell.Navigate(AccessibleNavigation.Left)).ColumnIndex);
            }
        }
    }
}
