using System.Drawing;
using System.Windows.Forms;
using C1.Framework;
using C1.Win.BrataRel;
using Xunit;

namespace Tests.ControlBase
{
    [Collection("ControlBase WinForms")]
    public class BrataRelTests
    {
        [Fact]
        public void PanelBaseIgnoresScrollPositionAndKeepsItsElementsInPlace()
        {
            using (var form = new Form { ClientSize = new Size(200, 100) })
            using (var panel = new BrataRelBase { Dock = DockStyle.Fill })
            {
                var row = new RowPanel();
                var text = new TextElement { Text = "Name" };
                row.Children.Add(text);
                panel.Element = row;
                form.Controls.Add(panel);
                form.Show();

                // A non-zero scroll position, a layout and a full paint must all leave the
                // position, and the element, at the origin.
                panel.ScrollPosition = new Point(30, 40);
                panel.PerformElementLayout();
                // Drawing forces a paint pass, so a position applied while painting is covered as
                // well.
                using (var bmp = new Bitmap(200, 100))
                    panel.DrawToBitmap(bmp, new Rectangle(0, 0, 200, 100));

                Assert.Equal(Point.Empty, panel.ScrollPosition);
                Assert.Equal(Point.Empty, panel.GetBounds(text).Location);
            }
        }
    }
}
