// Stand-in for the vendor's C1.Win.C1Command assembly: commands and their menus on ContextMenuStrip, the tool bar
// on ToolStrip, docking tabs on TabControl, an outlook bar and a topic bar on plain panels. Only the members that
// the parts call; written from those callers.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace C1.Win.C1Command
{
    public enum VisualStyle { Custom, System, Office2007Blue, Office2007Black, Office2007Silver, Office2010Blue, Office2010Black, Office2010Silver, Classic, OfficeXP, Office2003, WindowsXP, VS2005 }
    public enum TabStyleEnum { Default, Classic, Sloping, Rounded, Office2003, WindowsXP, VS2005, Office2007, Office2010, OneNote }
    public enum TabTextDirectionEnum { Auto, Horizontal, VerticalLeft, VerticalRight }
    [Flags] public enum ButtonLookFlags { Default = 0, Text = 1, Image = 2, TextAndImage = 3 }
    public enum ButtonLayoutEnum { Default, FixRows, FixColumns }

    public class ClickEventArgs : EventArgs
    {
        public ClickEventArgs(C1Command command) { Command = command; }
        public C1Command Command { get; }
    }
    public delegate void ClickEventHandler(object sender, ClickEventArgs e);

    /// <summary>An action with a text, image and check state, shown by the menus and bars that link to it.</summary>
    public class C1Command : Component
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public string ToolTipText { get; set; }
        public Image Image { get; set; }
        public bool Checked { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public Shortcut Shortcut { get; set; }
        public object UserData { get; set; }
        public event ClickEventHandler Click;
        /// <summary>Raises Click when the command is enabled.</summary>
        public void Invoke()
        {
            if (Enabled) Click?.Invoke(this, new ClickEventArgs(this));
        }
    }

    /// <summary>A command's place in a menu or bar.</summary>
    public class C1CommandLink : Component
    {
        public C1CommandLink() { }
        public C1CommandLink(C1Command command) { Command = command; }
        public C1Command Command { get; set; }
        public string Text { get; set; }
        public bool Delimiter { get; set; }
        public int SortOrder { get; set; }
    }

    /// <summary>A command that opens a list of linked commands.</summary>
    public class C1CommandMenu : C1Command
    {
        public Collection<C1CommandLink> CommandLinks { get; } = new Collection<C1CommandLink>();

        internal ContextMenuStrip BuildStrip()
        {
            var strip = new ContextMenuStrip();
            foreach (var link in CommandLinks.Where(l => l.Command != null && l.Command.Visible))
            {
                if (link.Delimiter && strip.Items.Count > 0) strip.Items.Add(new ToolStripSeparator());
                var cmd = link.Command;
                var item = new ToolStripMenuItem(link.Text ?? cmd.Text, cmd.Image) { Checked = cmd.Checked, Enabled = cmd.Enabled, ToolTipText = cmd.ToolTipText };
                if (cmd is C1CommandMenu sub)
                {
                    var subStrip = sub.BuildStrip();
                    while (subStrip.Items.Count > 0) item.DropDownItems.Add(subStrip.Items[0]);
                }
                else item.Click += (s, e) => cmd.Invoke();
                strip.Items.Add(item);
            }
            return strip;
        }
    }

    /// <summary>A menu of commands shown at a point of a control.</summary>
    public class C1ContextMenu : C1CommandMenu
    {
        public void ShowContextMenu(Control control, Point pos)
        {
            var strip = BuildStrip();
            strip.Closed += (s, e) => strip.BeginInvoke((Action)strip.Dispose);
            strip.Show(control, pos);
        }
    }

    /// <summary>The owner of a form's commands.</summary>
    public class C1CommandHolder : Component, ISupportInitialize
    {
        public C1CommandHolder() { }
        public C1CommandHolder(IContainer container) { container?.Add(this); }
        public Control Owner { get; set; }
        public Collection<C1Command> Commands { get; } = new Collection<C1Command>();
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A bar of command buttons.</summary>
    public class C1ToolBar : ToolStrip
    {
        readonly ObservableCollection<C1CommandLink> _links = new ObservableCollection<C1CommandLink>();
        public C1ToolBar() { _links.CollectionChanged += (s, e) => Rebuild(); }
        public C1CommandHolder CommandHolder { get; set; }
        public Collection<C1CommandLink> CommandLinks => _links;
        public ButtonLookFlags ButtonLookHorz { get; set; } = ButtonLookFlags.Image;
        /// <summary>
        /// Kept but never applied in this stub; in the library the visual style changes how the bar
        /// looks.
        /// </summary>
        public VisualStyle VisualStyle { get; set; }
        public VisualStyle VisualStyleBase { get; set; }

        void Rebuild()
        {
            Items.Clear();
            foreach (var link in _links.Where(l => l.Command != null))
            {
                if (link.Delimiter) Items.Add(new ToolStripSeparator());
                var cmd = link.Command;
                var b = new ToolStripButton(link.Text ?? cmd.Text, cmd.Image) { Enabled = cmd.Enabled, Checked = cmd.Checked, ToolTipText = cmd.ToolTipText };
                b.DisplayStyle = ButtonLookHorz == ButtonLookFlags.Text ? ToolStripItemDisplayStyle.Text
                    : ButtonLookHorz == ButtonLookFlags.TextAndImage ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Image;
                if (cmd is C1CommandMenu menu) b.Click += (s, e) => menu.BuildStrip().Show(this, b.Bounds.Left, b.Bounds.Bottom);
                else b.Click += (s, e) => cmd.Invoke();
                Items.Add(b);
            }
        }
    }

    /// <summary>A page of an outlook bar.</summary>
    public class C1OutPage : Panel
    {
        public override string Text { get => base.Text; set => base.Text = value; }
    }

    /// <summary>A stack of pages of which one shows; the others show as header buttons.</summary>
    public class C1OutBar : Control
    {
        int _selected = -1;
        public C1OutBar() { ControlAdded += (s, e) => { if (_selected < 0) SelectedIndex = 0; else Arrange(); }; }
        public IList<C1OutPage> Pages => Controls.OfType<C1OutPage>().ToList();
        public event EventHandler SelectedIndexChanged;
        public int SelectedIndex
        {
            get => _selected;
            set
            {
                var pages = Pages;
                if (value < -1 || value >= pages.Count) throw new ArgumentOutOfRangeException(nameof(value));
                if (_selected == value) return;
                _selected = value;
                Arrange();
                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        public C1OutPage SelectedPage { get => _selected < 0 ? null : Pages[_selected]; set => SelectedIndex = Pages.IndexOf(value); }

        const int HeaderHeight = 24;
        void Arrange()
        {
            var pages = Pages;
            for (int i = 0; i < pages.Count; i++)
            {
                pages[i].Visible = i == _selected;
                if (i == _selected)
                    pages[i].Bounds = new Rectangle(0, (i + 1) * HeaderHeight, Width, Math.Max(0, Height - pages.Count * HeaderHeight));
            }
            Invalidate();
        }
        protected override void OnResize(EventArgs e) { base.OnResize(e); Arrange(); }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var pages = Pages;
            for (int i = 0; i < pages.Count; i++)
            {
                int y = i <= _selected ? i * HeaderHeight : Height - (pages.Count - i) * HeaderHeight;
                var r = new Rectangle(0, y, Width, HeaderHeight);
                ButtonRenderer.DrawButton(e.Graphics, r, pages[i].Text, Font, false, System.Windows.Forms.VisualStyles.PushButtonState.Normal);
            }
        }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            var pages = Pages;
            for (int i = 0; i < pages.Count; i++)
            {
                int y = i <= _selected ? i * HeaderHeight : Height - (pages.Count - i) * HeaderHeight;
                if (e.Y >= y && e.Y < y + HeaderHeight) { SelectedIndex = i; return; }
            }
        }
    }

    /// <summary>A tab control with the docking tab's settings; the look settings are kept and the tabs drawn by WinForms.</summary>
    public class C1DockingTab : TabControl
    {
        public BorderStyle BorderStyle { get; set; }
        public bool CanMoveTabs { get; set; }
        public bool SelectedTabBold { get; set; }
        public int SplitterWidth { get; set; }
        public bool TabAreaBorder { get; set; }
        public int TabAreaSpacing { get; set; }
        public ButtonLayoutEnum TabLayout { get; set; }
        public ButtonLookFlags TabLook { get; set; }
        public int TabsSpacing { get; set; }
        public TabStyleEnum TabStyle { get; set; }
        public StringAlignment TabTextAlignment { get; set; }
        public TabTextDirectionEnum TextDirection { get; set; }
        public VisualStyle VisualStyle { get; set; }
        public VisualStyle VisualStyleBase { get; set; }

        /// <summary>Pages' images go to the tab control's image list.</summary>
        internal void SetPageImage(C1DockingTabPage page, Image image)
        {
            if (image == null) { page.ImageIndex = -1; return; }
            if (ImageList == null) ImageList = new ImageList { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(16, 16) };
            ImageList.Images.Add(image);
            page.ImageIndex = ImageList.Images.Count - 1;
        }
    }

    public class C1DockingTabPage : TabPage
    {
        Image _image;
        public Image Image
        {
            get => _image;
            set { _image = value; (Parent as C1DockingTab)?.SetPageImage(this, value); }
        }
        public string CaptionText { get => Text; set => Text = value; }
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (_image != null) (Parent as C1DockingTab)?.SetPageImage(this, _image);
        }
    }

    /// <summary>A link in a topic bar page.</summary>
    public class C1TopicLink
    {
        public C1TopicLink(string text, string toolTipText, int imageIndex, object tag)
        {
            Text = text; ToolTipText = toolTipText; ImageIndex = imageIndex; Tag = tag;
        }
        public string Text { get; set; }
        public string ToolTipText { get; set; }
        public int ImageIndex { get; set; }
        public object Tag { get; set; }
    }

    /// <summary>A titled group of links in a topic bar.</summary>
    public class C1TopicPage
    {
        public C1TopicPage(string text, string toolTipText, int imageIndex, object tag)
        {
            Text = text; ToolTipText = toolTipText; ImageIndex = imageIndex; Tag = tag;
        }
        public string Text { get; set; }
        public string ToolTipText { get; set; }
        public int ImageIndex { get; set; }
        public object Tag { get; set; }
        public Collection<C1TopicLink> Links { get; } = new Collection<C1TopicLink>();
    }

    public class C1TopicBarClickEventArgs : EventArgs
    {
        public C1TopicBarClickEventArgs(C1TopicLink link) { Link = link; }
        public C1TopicLink Link { get; }
    }
    public delegate void C1TopicBarClickEventHandler(object sender, C1TopicBarClickEventArgs e);

    /// <summary>Pages of links, top to bottom; clicking a link raises LinkClick.</summary>
    public class C1TopicBar : FlowLayoutPanel, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
        readonly ObservableCollection<C1TopicPage> _pages = new ObservableCollection<C1TopicPage>();
        public C1TopicBar()
        {
            FlowDirection = FlowDirection.TopDown; WrapContents = false; AutoScroll = true;
            _pages.CollectionChanged += (s, e) => Rebuild();
        }
        public Collection<C1TopicPage> Pages => _pages;
        public ImageList ImageList { get; set; }
        public Padding PagePadding { get; set; }
        public event C1TopicBarClickEventHandler LinkClick;

        void Rebuild()
        {
            Controls.Clear();
            foreach (var page in _pages)
            {
                Controls.Add(new Label { Text = page.Text, AutoSize = true, Font = new Font(Font, FontStyle.Bold), Margin = new Padding(PagePadding.Left, PagePadding.Top, 0, 2) });
                foreach (var link in page.Links)
                {
                    var l = new LinkLabel { Text = link.Text, AutoSize = true, Margin = new Padding(PagePadding.Left + 8, 1, 0, 1) };
                    if (ImageList != null && link.ImageIndex >= 0 && link.ImageIndex < ImageList.Images.Count)
                    {
                        l.ImageList = ImageList; l.ImageIndex = link.ImageIndex; l.ImageAlign = ContentAlignment.MiddleLeft; l.Padding = new Padding(ImageList.ImageSize.Width + 2, 0, 0, 0);
                    }
                    var target = link;
                    l.LinkClicked += (s, e) => LinkClick?.Invoke(this, new C1TopicBarClickEventArgs(target));
                    Controls.Add(l);
                }
            }
        }
    }
}
