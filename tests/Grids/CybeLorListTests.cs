extern alias CybeLor;
using System.Data;
using System.Windows.Forms;
using Xunit;

namespace Tests.Grids
{
    public class CybeLorListTests
    {
        [Fact]
        public void ListBoundToATableSelectsAnItemByItsText()
        {
            var table = new DataTable();
            table.Columns.Add("Name");
            table.Rows.Add("pear");
            table.Rows.Add("apple");
            table.Rows.Add("fig");

            using (var form = new Form())
            {
                var list = new CybeLor::C1.Win.CybeLor.CybeLor();
                form.Controls.Add(list);
                list.DataSource = table;
                list.DisplayMember = "Name";
                form.CreateControl();

                Assert.Equal(2, list.FindStringExact("fig"));
                Assert.Equal(1, list.FindString("app"));
                Assert.Equal(-1, list.FindStringExact("plum"));

                list.SelectedIndex = list.FindStringExact("fig");
                Assert.Equal("fig", list.SelectedText);
            }
        }

        [Fact]
        public void ComboFilledItemByItemSelectsByTextAndShowsTheSelectedItem()
        {
            using (var form = new Form())
            {
                var combo = new CybeLor::C1.Win.CybeLor.C1Combo();
                form.Controls.Add(combo);
                combo.DataMode = CybeLor::C1.Win.CybeLor.DataModeEnum.AddItem;
                combo.AddItem("pear");
                combo.AddItem("apple");
                combo.AddItem("fig");
                form.Show();

                Assert.Equal(3, combo.ListCount);
                combo.Text = "apple";
                Assert.Equal(1, combo.SelectedIndex);
                combo.Text = "plum";
                Assert.Equal(-1, combo.SelectedIndex);
                combo.SelectedIndex = 2;
                Assert.Equal("fig", combo.Text);

                combo.ClearItems();
                Assert.Equal(0, combo.ListCount);
            }
        }
    }
}
