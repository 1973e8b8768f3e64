extern alias CybeLor;
using System.Data;
using System.Windows.Forms;
using Xunit;

namespace Tests.Grids
{
    public class CybeLorListTests
    {
        private static DataTable Fruits()
        {
            var table = new DataTable();
            table.Columns.Add("Name");
            table.Rows.Add("pear");
            table.Rows.Add("apple");
            table.Rows.Add("fig");
            return table;
        }

        [Fact]
        public void ListBoundToATableSelectsAnItemByItsText()
        {
            using (var form = new Form())
            {
                var list = new CybeLor::C1.Win.CybeLor.CybeLor();
                form.Controls.Add(list);
                list.DataSource = Fruits();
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
        public void ComboTextSelectsTheMatchingItem()
        {
            using (var form = new Form())
            {
                var combo = new CybeLor::C1.Win.CybeLor.C1Combo();
                form.Controls.Add(combo);
                combo.DataSource = Fruits();
                combo.DisplayMember = "Name";
                form.CreateControl();

                combo.Text = "fig";
                Assert.Equal(2, combo.SelectedIndex);
                combo.Text = "plum";
                Assert.Equal(-1, combo.SelectedIndex);
                combo.SelectedIndex = 1;
                Assert.Equal("apple", combo.Text);
            }
        }
    }
}
