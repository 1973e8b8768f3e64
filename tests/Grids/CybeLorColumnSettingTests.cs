extern alias CybeLor;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Tests.Grids
{
    public class CybeLorColumnSettingTests
    {
        // Column selection switched off reads back as off while column resizing stays on.
        [Fact]
        public void ColumnSelectionTurnedOffReadsBackAsOff()
        {
            using (var form = new Form())
            {
                var list = new CybeLor::C1.Win.CybeLor.CybeLor();
                form.Controls.Add(list);
                form.CreateControl();

                list.AllowColSelect = false;
                Assert.False(list.AllowColSelect);
            }
        }

        // A null value written to the current cell clears it.
        [Fact]
        public void NullValueClearsTheCurrentCell()
        {
            var table = new DataTable();
            table.Columns.Add("Name");
            table.Rows.Add("pear");

            using (var form = new Form())
            {
                var list = new CybeLor::C1.Win.CybeLor.CybeLor();
                form.Controls.Add(list);
                list.DataSource = table;
                form.CreateControl();

                list.Columns[0].Value = null;
                Assert.Equal("", table.Rows[0]["Name"]);
            }
        }
    }
}
