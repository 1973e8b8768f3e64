using System.Drawing;
using System.Windows.Forms;
using C1.Win.BrataRel;
using Xunit;

namespace Tests.ControlBase
{
    [Collection("ControlBase WinForms")]
    public class BrataRelLayoutTests
    {
        // Without a key the panel runs in evaluation: a label and a text box sit on one row in order,
        // and typing into the box changes its text.
        [Fact]
        public void PanelLaysOutLabelAndTextBoxOnOneRowAndTakesTyping()
        {
            using (var form = new Form { ClientSize = new Size(300, 100) })
            using (var panel = new BrataRel { Dock = DockStyle.Fill })
            {
                var label = new InputLabel { Text = "Name" };
                var box = new InputTextBox();
                panel.Items.Add(label);
                panel.Items.Add(box);
                form.Controls.Add(panel);
                form.Show();
                panel.PerformElementLayout();

                Rectangle l = panel.GetBounds(label.XInputElement), b = panel.GetBounds(box.XInputElement);
                Assert.True(l.Width > 0 && b.Width > 0);
                Assert.True(l.Top >= b.Top && l.Bottom <= b.Bottom && b.Left >= l.Right);

                box.TextBox.Focus();
                box.TextBox.SelectedText = "abc";
                Assert.Equal("abc", box.Text);
            }
        }
    }
}
