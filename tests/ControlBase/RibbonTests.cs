using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using C1.Framework;
using C1.Win.Ribbon;
using Xunit;

namespace Tests.ControlBase
{
    [Collection("ControlBase WinForms")]
    public class RibbonTests
    {
        private const BindingFlags Inner = BindingFlags.Instance | BindingFlags.NonPublic;

        // The plain bar view of the ribbon's items (the licensed control itself can't be built
        // here), in a view that passes mouse clicks on to it.
        private class Host : XView
        {
            public readonly Element Bar = (Element)Activator.CreateInstance(
                typeof(RibbonTab).Assembly.GetType("C1.Win.Ribbon.RibbonBarElement"), Inner, null, new object[] { null }, null);

            public Host()
            {
                Size = new Size(500, 200);
                AutoSizeElement = AutoSizeElement.Width;
                Element = Bar;
            }

            public RibbonTabCollection Tabs => (RibbonTabCollection)Bar.GetType().GetProperty("Tabs", Inner).GetValue(Bar);
            public RibbonTab SelectedTab => (RibbonTab)Bar.GetType().GetProperty("SelectedTab", Inner).GetValue(Bar);

            public RibbonQat Qat => (RibbonQat)Bar.GetType().GetProperty("Qat", Inner).GetValue(Bar);

            public void ClickOn(RibbonItem item) => ClickOn(View(item));

            public void ClickOn(Element element)
            {
                Rectangle r = GetBounds(element);
                var e = new MouseEventArgs(MouseButtons.Left, 1, r.X + r.Width / 2, r.Y + r.Height / 2, 0);
                OnMouseMove(e);
                OnMouseDown(e);
                OnMouseUp(e);
            }
        }

        private static Element View(RibbonItem item) => (Element)typeof(RibbonItem).GetProperty("BarElement", Inner).GetValue(item);

        private static (Host, RibbonTab, RibbonTab, RibbonGroup, RibbonGroup, RibbonButton) Build()
        {
            var host = new Host();
            var home = new RibbonTab { Text = "Home" };
            var view = new RibbonTab { Text = "View" };
            var clipboard = new RibbonGroup { Text = "Clipboard" };
            var font = new RibbonGroup { Text = "Font" };
            var zoom = new RibbonButton { Text = "Zoom" };
            clipboard.Items.Add(new RibbonButton { Text = "Cut" });
            clipboard.Items.Add(new RibbonButton { Text = "Copy" });
            font.Items.Add(new RibbonButton { Text = "Bold" });
            home.Groups.Add(clipboard);
            home.Groups.Add(font);
            var zoomGroup = new RibbonGroup { Text = "Zoom" };
            zoomGroup.Items.Add(zoom);
            view.Groups.Add(zoomGroup);
            host.Tabs.Add(home);
            host.Tabs.Add(view);
            host.PerformElementLayout();
            return (host, home, view, clipboard, font, zoom);
        }

        // The first tab is selected; its groups stand side by side under the tab row, each with
        // its buttons in a row above its caption; the other tab's groups are not shown.
        [Fact]
        public void TabsGroupsAndButtonsAreLaidOut()
        {
            var (host, home, view, clipboard, font, zoom) = Build();
            using (host)
            {
                Assert.Same(home, host.SelectedTab);
                Rectangle homeTab = host.GetBounds(View(home)), viewTab = host.GetBounds(View(view));
                Rectangle g1 = host.GetBounds(View(clipboard)), g2 = host.GetBounds(View(font));
                Rectangle cut = host.GetBounds(View(clipboard.Items[0])), copy = host.GetBounds(View(clipboard.Items[1]));
                Assert.True(viewTab.Left >= homeTab.Right && viewTab.Top == homeTab.Top);
                Assert.True(g1.Top >= homeTab.Bottom && g2.Top == g1.Top && g2.Left >= g1.Right);
                Assert.True(g1.Contains(cut) && g1.Contains(copy) && copy.Left >= cut.Right && cut.Width > 0);
                Assert.True(g1.Contains(new Point(g1.Left + g1.Width / 2, cut.Bottom + 2)));
                Assert.Equal(500, host.Bar.Width);
                Assert.Equal(2, View(clipboard).Parent.Children.Count);
            }
        }

        // A click on a tab header shows that tab's groups; a click on a button raises its Click,
        // unless the button is disabled.
        [Fact]
        public void ClickingATabShowsItsGroupsAndClickingAButtonRaisesClick()
        {
            var (host, home, view, clipboard, font, zoom) = Build();
            using (host)
            {
                int clicks = 0;
                zoom.Click += (o, e) => clicks++;
                host.ClickOn(view);
                Assert.Same(view, host.SelectedTab);
                Assert.Null(View(clipboard).Parent);
                host.ClickOn(zoom);
                Assert.Equal(1, clicks);
                zoom.Enabled = false;
                host.ClickOn(zoom);
                Assert.Equal(1, clicks);
            }
        }

        // An item linked into the quick access toolbar stays in its group; the toolbar shows above
        // the tabs (or below the groups), a click on the link clicks the item, and the link
        // follows the item's state.
        [Fact]
        public void QuickAccessToolbarLinksClickTheirItems()
        {
            var (host, home, view, clipboard, font, zoom) = Build();
            using (host)
            {
                RibbonItem cut = clipboard.Items[0];
                int clicks = 0;
                cut.Click += (o, e) => clicks++;
                host.Qat.Items.Add(cut);
                host.PerformElementLayout();
                Element link = View(host.Qat).Children[0];
                Assert.Same(clipboard, ((IRibbonItem)cut).Owner);
                Assert.True(host.GetBounds(link).Bottom <= host.GetBounds(View(home)).Top);
                host.ClickOn(link);
                Assert.Equal(1, clicks);
                cut.Enabled = false;
                Assert.False(link.Enabled);
                host.Qat.BelowRibbon = true;
                Assert.True(host.GetBounds(View(host.Qat)).Top >= host.GetBounds(View(clipboard)).Bottom);
            }
        }

        // Taking an item off the quick access toolbar removes only its link: the item stays in
        // its group, shown there, and a click on it still raises its Click.
        [Fact]
        public void RemovingAnItemFromTheQuickAccessToolbarLeavesItInItsGroup()
        {
            var (host, home, view, clipboard, font, zoom) = Build();
            using (host)
            {
                RibbonItem cut = clipboard.Items[0];
                int clicks = 0;
                cut.Click += (o, e) => clicks++;
                host.Qat.Items.Add(cut);
                host.PerformElementLayout();
                typeof(RibbonTab).Assembly.GetType("C1.Win.Ribbon.RibbonUtil")
                    .GetMethod("DetachItemFromQat", BindingFlags.Static | BindingFlags.NonPublic)
                    .Invoke(null, new object[] { host.Qat, cut });
                host.PerformElementLayout();
                Assert.Empty(host.Qat.Items);
                Assert.Same(cut, clipboard.Items[0]);
                host.ClickOn(cut);
                Assert.Equal(1, clicks);
            }
        }

        // Radio buttons of one group (same toggle group name, or one toggle group): pressing one
        // releases the others; toggle buttons with another name keep their state.
        [Fact]
        public void PressingARadioButtonReleasesTheOthersOfItsGroup()
        {
            var group = new RibbonGroup();
            var a = new RibbonRadioButton();
            var b = new RibbonRadioButton();
            var other = new RibbonToggleButton { ToggleGroupName = "x" };
            group.Items.Add(a);
            group.Items.Add(b);
            group.Items.Add(other);
            a.Pressed = true;
            other.Pressed = true;
            b.Pressed = true;
            Assert.False(a.Pressed);
            Assert.True(other.Pressed);
            var toggles = new RibbonToggleGroup();
            var c = new RibbonToggleButton();
            var d = new RibbonToggleButton();
            toggles.Items.Add(c);
            toggles.Items.Add(d);
            c.Pressed = true;
            d.Pressed = true;
            Assert.False(c.Pressed);
        }

        // Without a licence key the ribbon is not built: the licence manager shows its message
        // (dismissed here as a user would) and the constructor throws.
        [Fact]
        public void RibbonIsNotBuiltWithoutALicence()
        {
            string shown = null;
            using (var dismiss = new Timer { Interval = 100 })
            {
                dismiss.Tick += (o, e) =>
                {
                    foreach (Form f in new System.Collections.ArrayList(Application.OpenForms))
                        if (f.Modal)
                        {
                            shown = f.GetType().Name;
                            f.Close();
                        }
                };
                dismiss.Start();
                Assert.Throws<System.ComponentModel.LicenseException>(() => new MellaRa());
            }
            Assert.StartsWith("LicenseDialog", shown);
        }
    }
}
