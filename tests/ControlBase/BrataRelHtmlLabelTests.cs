using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using C1.Framework;
using C1.Win.BrataRel;
using Xunit;

namespace Tests.ControlBase
{
    [Collection("ControlBase WinForms")]
    public class BrataRelHtmlLabelTests
    {
        private static Element LinkText(Element e)
        {
            if (e is TextElement)
                return e;
            foreach (Element child in e.Children)
            {
                Element found = LinkText(child);
                if (found != null)
                    return found;
            }
            return null;
        }

        // A press on a hyperlink of the label raises LinkClicked only, not MouseDown as well.
        [Fact]
        public void PressOnALinkRaisesOnlyLinkClicked()
        {
            using (var form = new Form { ClientSize = new Size(300, 100) })
            using (var panel = new BrataRel { Dock = DockStyle.Fill })
            {
                var label = new InputHtmlLabel { Text = "<a href=\"x\">a link</a>" };
                panel.Items.Add(label);
                form.Controls.Add(panel);
                form.Show();
                panel.PerformElementLayout();

                int downs = 0, links = 0;
                label.MouseDown += delegate { downs++; };
                label.LinkClicked += delegate { links++; };
                Rectangle text = panel.GetBounds(LinkText(label.XInputElement));
                Point p = new Point(text.X + text.Width / 2, text.Y + text.Height / 2);
                Cursor.Position = panel.PointToScreen(p);
                typeof(InputHtmlLabel).GetMethod("RaiseMouseDown", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(label, new object[] { new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0) });

                Assert.Equal(1, links);
                Assert.Equal(0, downs);
            }
        }
    }
}
