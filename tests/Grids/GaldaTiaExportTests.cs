using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using C1.Win.GaldaTia;
using Xunit;

namespace Tests.Grids
{
    public class GaldaTiaExportTests
    {
        // The grid hands its rows, in the order it shows them, to the delimited-text exporter; a
        // folder that does not exist ends in the grid's own message.
        [Fact]
        public void GridExportsItsShownRowsAsDelimitedText()
        {
            var table = new DataTable();
            table.Columns.Add("Name");
            table.Columns.Add("Size", typeof(int));
            table.Rows.Add("pear", 3);
            table.Rows.Add("apple", 1);
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");

            using (var form = new Form())
            {
                var grid = new GaldaTia();
                form.Controls.Add(grid);
                grid.DataSource = table;
                form.CreateControl();
                grid.Columns["Size"].SortDirection = SortDirEnum.Ascending;

                grid.ExportToDelimitedFile(path, RowSelectorEnum.AllRows, ";", "", "", true);
                Assert.Equal(new[] { "Name;Size", "apple;1", "pear;3" }, File.ReadAllLines(path));
                File.Delete(path);

                var e = Assert.Throws<Exception>(() => grid.ExportToDelimitedFile(Path.Combine(path, "x.csv"), RowSelectorEnum.AllRows));
                Assert.Equal("File path can not be found.", e.Message);
            }
        }
    }
}
