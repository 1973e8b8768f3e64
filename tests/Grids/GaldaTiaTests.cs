using System.Data;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using C1.Win.GaldaTia;
using C1.Win.GaldaTia.Util;
using Xunit;

namespace Tests.Grids
{
    public class GaldaTiaTests
    {
        [Fact]
        public void GridBoundToATableShowsItsRowsAndSortsByAColumn()
        {
            var table = new DataTable();
            table.Columns.Add("Name");
            table.Columns.Add("Size", typeof(int));
            table.Rows.Add("pear", 3);
            table.Rows.Add("apple", 1);
            table.Rows.Add("fig", 2);

            using (var form = new Form())
            {
                var grid = new GaldaTia();
                form.Controls.Add(grid);
                grid.DataSource = table;
                form.CreateControl();

                Assert.Equal(3, grid.RowCount);
                Assert.Equal(2, grid.Columns.Count);
                // Before any sort, rows come in table order.
                Assert.Equal("pear", grid[0, "Name"]);

                grid.Columns["Size"].SortDirection = SortDirEnum.Ascending;

                // Ascending by Size the order becomes apple 1, fig 2, pear 3.
                Assert.Equal("apple", grid[0, "Name"]);
                Assert.Equal("pear", grid[2, "Name"]);
            }
        }

        [Fact]
        public void NamedNumberFormatsFormatCellValuesByTheirKind()
        {
            CultureInfo saved = Thread.CurrentThread.CurrentCulture;
            // With the culture fixed, the expected text does not depend on the machine's settings.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                // A named pair maps a value's truth to a word, so 1 gives Yes, false gives Off and
                // 0 gives False. DBNull gives empty text, even under Currency.
                Assert.Equal("Yes", NumberFormat.FormatValue(1, "Yes/No", null));
                Assert.Equal("Off", NumberFormat.FormatValue(false, "On/Off", null));
                Assert.Equal("False", NumberFormat.FormatValue(0, "True/False", null));
                Assert.Equal("", NumberFormat.FormatValue(System.DBNull.Value, "Currency", null));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = saved;
            }
        }
    }
}
