using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using C1.Win.BrataRel;
using Xunit;

namespace Tests.ControlBase
{
    [Collection("ControlBase WinForms")]
    public class BrataRelBindingTests
    {
        private static int Pump(Form form, ref int paints)
        {
            // Bounded: a paint that starts another would keep DoEvents busy, so a timer closes the
            // form after 200 paints and DoEvents returns.
            int seen = 0;
            using (var guard = new System.Windows.Forms.Timer { Interval = 50 })
            {
                int[] count = { 0 };
                guard.Tick += (o, e) => { if (count[0]++ > 40) form.Close(); };
                guard.Start();
                for (int i = 0; i < 10 && !form.IsDisposed; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
                seen = paints;
            }
            return seen;
        }

        // The panel builds a labelled editor for each column of the bound table, the check box
        // among them, and shows the current row; typed text goes back to the row when the focus
        // moves on. Painting settles (a hosted text box keeps its own height).
        [Fact]
        public void PanelBoundToATableShowsTheRowAndWritesTypedTextBack()
        {
            var table = new DataTable("Fruit");
            table.Columns.Add("Name");
            table.Columns.Add("Size", typeof(int));
            table.Columns.Add("Ripe", typeof(bool));
            table.Rows.Add("pear", 3, true);
            using (var form = new Form { ClientSize = new Size(300, 200) })
            {
                var panel = new BrataRel { Dock = DockStyle.Fill };
                int paints = 0;
                panel.Paint += (o, e) => paints++;
                form.Controls.Add(panel);
                panel.DataSource = table;
                form.Show();
                form.Activate();
                Assert.True(Pump(form, ref paints) < 50, paints + " paints");

                var name = panel.Items.OfType<InputTextBox>().First(b => !(b is InputNumericBox));
                Assert.Equal("pear", name.Text);
                Assert.Equal(3m, panel.Items.OfType<InputNumericBox>().Single().Value);
                Assert.True(panel.Items.OfType<InputCheckBox>().Single().Checked);

                name.TextBox.Focus();
                Pump(form, ref paints);
                name.TextBox.SelectAll();
                name.TextBox.SelectedText = "quince";
                panel.Items.OfType<InputNumericBox>().Single().TextBox.Focus();
                Pump(form, ref paints);
                Assert.Equal("quince", table.Rows[0]["Name"]);
            }
        }
    }
}
