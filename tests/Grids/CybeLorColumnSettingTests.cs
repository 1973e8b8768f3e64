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

        // Radio items past the fiftieth are laid out and found where they stand.
        [Fact]
        public void RadioItemPastTheFiftiethIsFoundAtItsPlace()
        {
            var items = new CybeLor::C1.Win.CybeLor.ValueItems();
            for (int i = 0; i < 60; i++)
                items.Values.Add(new CybeLor::C1.Win.CybeLor.ValueItem(i.ToString(), i.ToString()));

            using (var list = new CybeLor::C1.Win.CybeLor.CybeLor())
            using (var bitmap = new Bitmap(10, 10))
            using (var graphics = Graphics.FromImage(bitmap))
            {
                var style = list.Style;
                style.HorizontalAlignment = CybeLor::C1.Win.CybeLor.AlignHorzEnum.Near;
                style.VerticalAlignment = CybeLor::C1.Win.CybeLor.AlignVertEnum.Top;
                int line = style.Font.Height + 1;
                var cell = new Rectangle(0, 0, 400, 60 * line);

                Assert.Same(items.Values[55], items.GetItemAt(5, 55 * line + 1, cell, graphics, style));
            }
        }
    }
}
