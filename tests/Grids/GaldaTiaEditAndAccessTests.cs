using System.Data;
using System.Windows.Forms;
using C1.Win.GaldaTia;
using Xunit;

namespace Tests.Grids
{
    public class GaldaTiaEditAndAccessTests
    {
        // A mask set on a box that already holds text reformats that text.
        [Fact]
        public void MaskKeepsTheTextTheBoxAlreadyHolds()
        {
            using (var box = new MaskedInputBox())
            {
                box.Text = "1234";
                box.Mask = "00-00";
                Assert.Equal("12-34", box.Text);
            }
        }

        // With header and footer shown and no filter bar, the footer is child 1, and moving down
        // from the last data row reaches it.
        [Fact]
        public void FooterIsReachedAsChildAndFromTheLastRow()
        {
            var table = new DataTable();
            table.Columns.Add("Name");
            table.Rows.Add("pear");
            table.Rows.Add("fig");
            using (var form = new Form())
            {
                var grid = new GaldaTia();
                form.Controls.Add(grid);
                grid.DataSource = table;
                grid.ColumnFooters = true;
                form.CreateControl();

                var split = new ViewAccessible(null, grid.Splits[0]);
                Assert.IsType<ColumnFooterRowAccessible>(split.GetChild(1));
                Assert.IsType<ColumnFooterRowAccessible>(new RowAccessible(split, 1).Navigate(AccessibleNavigation.Down));
            }
        }
    }
}
