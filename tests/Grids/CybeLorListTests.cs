extern alias CybeLor;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

// libgdiplus measures text through pango, which is not safe across threads: this area's WinForms
// tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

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

                // Indices follow table order: pear 0, apple 1, fig 2. FindString matches the
                // prefix app, and no match gives -1.
                Assert.Equal(2, list.FindStringExact("fig"));
                Assert.Equal(1, list.FindString("app"));
                Assert.Equal(-1, list.FindStringExact("plum"));

                list.SelectedIndex = list.FindStringExact("fig");
                Assert.Equal("fig", list.SelectedText);
            }
        }

        [Fact]
        public void ComboFilledItemByItemSelectsByTextShowsTheSelectedItemAndDropsDown()
        {
            using (var form = new Form())
            {
                var combo = new CybeLor::C1.Win.CybeLor.C1Combo();
                form.Controls.Add(combo);
                // AddItem mode fills the list directly instead of from a data source.
                combo.DataMode = CybeLor::C1.Win.CybeLor.DataModeEnum.AddItem;
                combo.AddItem("pear");
                combo.AddItem("apple");
                combo.AddItem("fig");
                form.Show();

                Assert.Equal(3, combo.ListCount);
                combo.Text = "apple";
                Assert.Equal(1, combo.SelectedIndex);
                // Text that matches no item clears the selection to -1.
                combo.Text = "plum";
                Assert.Equal(-1, combo.SelectedIndex);
                combo.SelectedIndex = 2;
                Assert.Equal("fig", combo.Text);
                combo.DroppedDown = true;
                Assert.True(combo.DroppedDown);
                combo.DroppedDown = false;

                combo.ClearItems();
                Assert.Equal(0, combo.ListCount);
            }
        }

        [Fact]
        public void SavedLayoutRestoresCaptionsAndSplitStylesInAnotherList()
        {
            var table = new DataTable();
            table.Columns.Add("Name");
            table.Columns.Add("Size", typeof(int));
            table.Rows.Add("pear", 3);

            using (var form = new Form())
            {
                var list = new CybeLor::C1.Win.CybeLor.CybeLor();
                form.Controls.Add(list);
                list.DataSource = table;
                list.Caption = "Fruits";
                list.Columns[1].Caption = "Weight";
                list.Splits[0].Style.BackColor = Color.Red;
                var layout = new MemoryStream();
                list.SaveLayout(layout);
                // SaveLayout leaves the stream at its end. Without rewinding, LoadLayout would
                // start reading there.
                layout.Position = 0;

                // The second list is bound to the same table inside BeginInit/EndInit before the
                // layout is loaded onto it.
                var other = new CybeLor::C1.Win.CybeLor.CybeLor();
                ((ISupportInitialize)other).BeginInit();
                form.Controls.Add(other);
                other.DataSource = table;
                ((ISupportInitialize)other).EndInit();
                other.LoadLayout(layout);

                Assert.Equal("Fruits", other.Caption);
                // The column caption is reached through the split's display column.
                Assert.Equal("Weight", other.Splits[0].DisplayColumns[1].DataColumn.Caption);
                Assert.Equal(Color.Red, other.Splits[0].Style.BackColor);
                Assert.Equal("pear", other.GetItemText(0, 0));
            }
        }

        [Fact]
        public void ListExportsAllOrSelectedRowsAsDelimitedText()
        {
            var table = new DataTable();
            table.Columns.Add("Name");
            table.Columns.Add("Size", typeof(int));
            table.Rows.Add("pear", 3);
            table.Rows.Add("fig", 2);
            string file = Path.GetTempFileName();

            using (var form = new Form())
            {
                var list = new CybeLor::C1.Win.CybeLor.CybeLor();
                form.Controls.Add(list);
                list.DataSource = table;
                form.CreateControl();
                // Index 1 is fig, the only row the SelectedRows export writes.
                list.SelectedIndex = 1;

                // The last flag writes the header line. Prefix and suffix wrap every field, as the
                // quotes in the second export show.
                list.ExportToDelimitedFile(file, CybeLor::C1.Win.CybeLor.RowSelectorEnum.AllRows, ";", "", "", true);
                Assert.Equal(new[] { "Name;Size", "pear;3", "fig;2" }, File.ReadAllLines(file));
                list.ExportToDelimitedFile(file, CybeLor::C1.Win.CybeLor.RowSelectorEnum.SelectedRows, ",", "'", "'", false);
                Assert.Equal(new[] { "'fig','2'" }, File.ReadAllLines(file));
            }
            File.Delete(file);
        }

        /// <summary>
        /// Exposes the protected OnKeyPress so keys can be fed in one at a time.
        /// </summary>
        private class TypedList : CybeLor::C1.Win.CybeLor.CybeLor
        {
            public void Type(string keys)
            {
                foreach (char c in keys)
                    OnKeyPress(new KeyPressEventArgs(c));
            }
        }

        [Fact]
        public void TypedKeysSelectTheNextItemByFirstLetterOrByPrefix()
        {
            var table = new DataTable();
            table.Columns.Add("Name");
            foreach (string name in new[] { "pear", "apple", "fig", "apricot" })
                table.Rows.Add(name);

            using (var form = new Form())
            {
                var list = new TypedList();
                form.Controls.Add(list);
                list.DataSource = table;
                form.Show();

                // In Standard mode each key jumps to the next item starting with that letter and
                // wraps: f goes to fig (2), a to apricot (3), and a again to apple (1).
                list.MatchEntry = CybeLor::C1.Win.CybeLor.MatchEntryEnum.Standard;
                list.Type("f");
                Assert.Equal(2, list.SelectedIndex);
                list.Type("a");
                Assert.Equal(3, list.SelectedIndex);
                list.Type("a");
                Assert.Equal(1, list.SelectedIndex);

                // In Extended mode the typed keys build a prefix, so apr picks apricot.
                list.MatchEntry = CybeLor::C1.Win.CybeLor.MatchEntryEnum.Extended;
                list.Type("apr");
                Assert.Equal(3, list.SelectedIndex);
            }
        }

        [Fact]
        public void SpringModeWidensTheColumnsInProportionWhenTheListGrows()
        {
            var table = new DataTable();
            table.Columns.Add("Name");
            table.Columns.Add("Kind");
            table.Rows.Add("pear", "fruit");

            using (var form = new Form())
            {
                var list = new CybeLor::C1.Win.CybeLor.CybeLor();
                ((ISupportInitialize)list).BeginInit();
                list.Size = new Size(300, 200);
                form.Controls.Add(list);
                list.DataSource = table;
                list.SpringMode = true;
                ((ISupportInitialize)list).EndInit();
                form.Show();
                var columns = list.Splits[0].DisplayColumns;
                int before = columns[0].Width;

                list.Width = 600;

                Assert.Equal(columns[0].Width, columns[1].Width);
                // Width goes from 300 to 600. Each column must grow past 1.9 times its old width,
                // computed as before * 19 / 10 in integer math.
                Assert.True(columns[0].Width > before * 19 / 10, before + " -> " + columns[0].Width);
            }
        }

        private class ClickedList : CybeLor::C1.Win.CybeLor.CybeLor
        {
            public void ClickRow(int row)
            {
                // The click lands 3 pixels below the row's top at x 40, so the point falls inside
                // that row.
                var p = new Point(40, RowTop(row) + 3);
                // The cursor is moved to the same point so its position agrees with the event
                // coordinates.
                Cursor.Position = PointToScreen(p);
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
                OnClick(System.EventArgs.Empty);
            }
        }

        [Fact]
        public void ClicksSelectOneRowOrToggleRowsInMultiSimpleMode()
        {
            var table = new DataTable();
            table.Columns.Add("Name");
            foreach (string name in new[] { "pear", "apple", "fig" })
                table.Rows.Add(name);

            using (var form = new Form())
            {
                var list = new ClickedList();
                list.Size = new Size(200, 150);
                form.Controls.Add(list);
                list.DataSource = table;
                form.Show();

                list.ClickRow(2);
                Assert.Equal(2, list.SelectedIndex);

                list.SelectionMode = CybeLor::C1.Win.CybeLor.SelectionModeEnum.MultiSimple;
                list.ClickRow(0);
                list.ClickRow(1);
                // Row 2 stays selected from the first click, and rows 0 and 1 are added. Clicking
                // 0 again removes it.
                Assert.Equal(3, list.SelectedIndices.Count);
                list.ClickRow(0);
                Assert.Equal(2, list.SelectedIndices.Count);
                Assert.False(list.GetSelected(0));
            }
        }
    }
}
