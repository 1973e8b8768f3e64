// Stand-in for the vendor's C1.Framework element engine (C1.Win assembly): panels that place their children.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Framework
{
    /// <summary>A container element: sizes itself around its children and places them.</summary>
    public class BasePanel : Element
    {
        public BasePanel() { }
        public BasePanel(Style style) : base(style) { }
    }

    /// <summary>Places its children in a row or a column, <see cref="Style.ChildSpacing"/> apart.</summary>
    public class StackPanel : BasePanel
    {
        private Orientation _orientation = Orientation.Vertical;

        public StackPanel() { }
        public StackPanel(Style style) : base(style) { }
        public StackPanel(Style style, bool horizontal) : base(style) { _orientation = horizontal ? Orientation.Horizontal : Orientation.Vertical; }

        public Orientation Orientation
        {
            get => _orientation;
            set { if (_orientation != value) { _orientation = value; SetDirty(); } }
        }

        protected override void LayoutChildren(Graphics g)
        {
            bool horz = _orientation == Orientation.Horizontal;
            int spacing = horz ? Style.ChildSpacing.Width : Style.ChildSpacing.Height, main = 0, cross = 0, n = 0;
            foreach (Element c in Children)
            {
                if (!c.Visible) continue;
                c.Layout(g);
                Size s = c.Size;
                main += (n++ > 0 ? spacing : 0) + (horz ? s.Width : s.Height);
                cross = Math.Max(cross, horz ? s.Height : s.Width);
            }
            ApplyAutoSize(Style.Inflate(horz ? new Size(main, cross) : new Size(cross, main)));
            AlignChildren(g);
        }

        /// <summary>Places the children one after the other; the alignment along the stack places the whole run,
        /// Spread shares the free space among automatic children.</summary>
        protected internal override void AlignChildren(Graphics g)
        {
            bool horz = _orientation == Orientation.Horizontal;
            Rectangle content = ContentBounds;
            List<Element> visible = new List<Element>();
            foreach (Element c in Children) if (c.Visible) visible.Add(c);
            if (visible.Count == 0) return;
            int spacing = horz ? Style.ChildSpacing.Width : Style.ChildSpacing.Height, used = spacing * (visible.Count - 1), autos = 0;
            foreach (Element c in visible) { used += horz ? c.Width : c.Height; if (horz ? c.AutoWidth : c.AutoHeight) autos++; }
            int avail = horz ? content.Width : content.Height;
            Alignment along = horz ? Style.HorizontalAlignment : Style.VerticalAlignment;
            Alignment across = horz ? Style.VerticalAlignment : Style.HorizontalAlignment;
            bool rtl = Style.RightToLeft || RightToLeft;
            if (rtl && horz) along = along == Alignment.Near ? Alignment.Far : along == Alignment.Far ? Alignment.Near : along;
            int free = avail - used, extra = 0, pos = 0;
            if (along == Alignment.Spread && autos > 0 && free > 0) extra = free / autos;
            else if (along == Alignment.Center) pos = free / 2;
            else if (along == Alignment.Far) pos = free;
            bool reverse = horz && rtl;
            for (int k = 0; k < visible.Count; k++)
            {
                Element c = visible[reverse ? visible.Count - 1 - k : k];
                int len = (horz ? c.Width : c.Height) + ((horz ? c.AutoWidth : c.AutoHeight) ? extra : 0);
                Rectangle slot = horz ? new Rectangle(content.X + pos, content.Y, len, content.Height)
                                      : new Rectangle(content.X, content.Y + pos, content.Width, len);
                Size keep = c.Size;
                if (horz) keep.Width = len; else keep.Height = len;
                c.SetSize(keep);
                ArrangeChild(c, slot, horz ? Alignment.Stretch : across, horz ? across : Alignment.Stretch);
                pos += len + spacing;
            }
        }
    }

    /// <summary>A horizontal stack.</summary>
    public class RowPanel : StackPanel
    {
        public RowPanel() { Orientation = Orientation.Horizontal; }
        public RowPanel(Style style) : base(style, true) { }
    }

    /// <summary>A vertical stack.</summary>
    public class ColumnPanel : StackPanel
    {
        public ColumnPanel() { Orientation = Orientation.Vertical; }
        public ColumnPanel(Style style) : base(style, false) { }
    }

    /// <summary>Docks its children to its sides in order; a child docked Fill (or the last one without a dock) takes
    /// what is left.</summary>
    public class DockPanel : BasePanel
    {
        private readonly Dictionary<Element, DockStyle> _docks = new Dictionary<Element, DockStyle>();

        public DockPanel() { }
        public DockPanel(Style style) : base(style) { }

        public void SetDock(Element e, DockStyle dock) { _docks[e] = dock; SetDirty(); }

        /// <summary>Adds a child docked to a side (or filling the rest).</summary>
        public void AddChild(Element e, DockStyle dock)
        {
            Children.Add(e);
            SetDock(e, dock);
        }

        public DockStyle GetDock(Element e)
        {
            DockStyle d;
            return _docks.TryGetValue(e, out d) ? d : DockStyle.None;
        }

        protected override void LayoutChildren(Graphics g)
        {
            int w = 0, h = 0, fillW = 0, fillH = 0;
            // the docked children add up along their dock side, in reverse order, around the filled one
            List<Element> list = new List<Element>();
            foreach (Element c in Children) if (c.Visible) { c.Layout(g); list.Add(c); }
            for (int i = list.Count - 1; i >= 0; i--)
            {
                Element c = list[i];
                switch (GetDock(c))
                {
                    case DockStyle.Left: case DockStyle.Right: w += c.Width; h = Math.Max(h, c.Height); break;
                    case DockStyle.Top: case DockStyle.Bottom: h += c.Height; w = Math.Max(w, c.Width); break;
                    default: fillW = Math.Max(fillW, c.Width); fillH = Math.Max(fillH, c.Height); break;
                }
            }
            ApplyAutoSize(Style.Inflate(new Size(w + fillW, Math.Max(h, fillH) + (h > 0 && fillH > 0 ? 0 : 0))));
            if (AutoHeight)
            {
                int across = 0, tb = 0;
                foreach (Element c in list)
                {
                    DockStyle d = GetDock(c);
                    if (d == DockStyle.Top || d == DockStyle.Bottom) tb += c.Height; else across = Math.Max(across, c.Height);
                }
                SetSize(Width, Style.InflateHeight(tb + across));
            }
            AlignChildren(g);
        }

        protected internal override void AlignChildren(Graphics g)
        {
            Rectangle rest = ContentBounds;
            foreach (Element c in Children)
            {
                if (!c.Visible) continue;
                switch (GetDock(c))
                {
                    case DockStyle.Left:
                        c.SetBounds(rest.X, rest.Y, c.Width, rest.Height);
                        rest.X += c.Width; rest.Width -= c.Width; break;
                    case DockStyle.Right:
                        c.SetBounds(rest.Right - c.Width, rest.Y, c.Width, rest.Height);
                        rest.Width -= c.Width; break;
                    case DockStyle.Top:
                        c.SetBounds(rest.X, rest.Y, rest.Width, c.Height);
                        rest.Y += c.Height; rest.Height -= c.Height; break;
                    case DockStyle.Bottom:
                        c.SetBounds(rest.X, rest.Bottom - c.Height, rest.Width, c.Height);
                        rest.Height -= c.Height; break;
                    default:
                        ArrangeChild(c, rest, Style.HorizontalAlignment == Alignment.Near && c.AutoWidth ? Alignment.Stretch : Style.HorizontalAlignment,
                            Style.VerticalAlignment == Alignment.Near && c.AutoHeight ? Alignment.Stretch : Style.VerticalAlignment);
                        continue;
                }
                if (c.HasChildren) c.AlignChildren(g);
            }
        }
    }

    /// <summary>Places its children left to right, wrapping to a new line where the width runs out.</summary>
    public class FlowPanel : BasePanel
    {
        public FlowPanel() { }

        protected override void LayoutChildren(Graphics g)
        {
            foreach (Element c in Children) if (c.Visible) c.Layout(g);
            int limit = AutoWidth ? int.MaxValue : Style.DeflateWidth(Width);
            Size s = Flow(limit, false);
            ApplyAutoSize(Style.Inflate(s));
            Flow(Style.DeflateWidth(Width), true);
        }

        protected internal override void AlignChildren(Graphics g) => Flow(Style.DeflateWidth(Width), true);

        private Size Flow(int limit, bool place)
        {
            Rectangle content = ContentBounds;
            int spacing = Style.ChildSpacing.Width, lineSpacing = Style.ChildSpacing.Height, x = 0, y = 0, line = 0, maxW = 0;
            foreach (Element c in Children)
            {
                if (!c.Visible) continue;
                if (x > 0 && x + c.Width > limit) { y += line + lineSpacing; x = 0; line = 0; }
                if (place) c.Location = new Point(content.X + x, content.Y + y);
                x += c.Width + spacing;
                line = Math.Max(line, c.Height);
                maxW = Math.Max(maxW, x - spacing);
            }
            return new Size(maxW, y + line);
        }
    }

    /// <summary>Places its children in cells of rows and columns (a child's cell is set by SetCell).</summary>
    public class GridPanel : BasePanel
    {
        private readonly Dictionary<Element, Point> _cells = new Dictionary<Element, Point>();

        public GridPanel() { }

        public int Columns { get; set; } = 1;

        public void SetCell(Element e, int row, int column) { _cells[e] = new Point(column, row); SetDirty(); }

        private Point CellOf(Element e, int index)
        {
            Point p;
            return _cells.TryGetValue(e, out p) ? p : new Point(index % Math.Max(1, Columns), index / Math.Max(1, Columns));
        }

        protected override void LayoutChildren(Graphics g)
        {
            int[] widths, heights;
            Measure(g, out widths, out heights);
            int spW = Style.ChildSpacing.Width, spH = Style.ChildSpacing.Height, w = 0, h = 0;
            foreach (int x in widths) w += x + spW;
            foreach (int y in heights) h += y + spH;
            ApplyAutoSize(Style.Inflate(new Size(Math.Max(0, w - spW), Math.Max(0, h - spH))));
            AlignChildren(g);
        }

        private void Measure(Graphics g, out int[] widths, out int[] heights)
        {
            int cols = 0, rows = 0, i = 0;
            foreach (Element c in Children) { Point p = CellOf(c, i++); cols = Math.Max(cols, p.X + 1); rows = Math.Max(rows, p.Y + 1); }
            widths = new int[cols]; heights = new int[rows];
            i = 0;
            foreach (Element c in Children)
            {
                Point p = CellOf(c, i++);
                if (!c.Visible) continue;
                if (g != null) c.Layout(g);
                widths[p.X] = Math.Max(widths[p.X], c.Width);
                heights[p.Y] = Math.Max(heights[p.Y], c.Height);
            }
        }

        protected internal override void AlignChildren(Graphics g)
        {
            int[] widths, heights;
            Measure(null, out widths, out heights);
            Rectangle content = ContentBounds;
            int spW = Style.ChildSpacing.Width, spH = Style.ChildSpacing.Height, i = 0;
            foreach (Element c in Children)
            {
                Point p = CellOf(c, i++);
                int x = content.X, y = content.Y;
                for (int k = 0; k < p.X; k++) x += widths[k] + spW;
                for (int k = 0; k < p.Y; k++) y += heights[k] + spH;
                ArrangeChild(c, new Rectangle(x, y, widths[p.X], heights[p.Y]), Style.HorizontalAlignment, Style.VerticalAlignment);
            }
        }
    }

    /// <summary>Shows one child (its content) through a window that scrolls.</summary>
    public class ScrollablePanel : BasePanel
    {
        private Point _scroll;

        public ScrollablePanel() { }

        /// <summary>How far the content is scrolled (positive values move it up and left).</summary>
        public Point ScrollPosition
        {
            get => _scroll;
            set
            {
                Size max = ScrollSize;
                _scroll = new Point(Math.Max(0, Math.Min(value.X, max.Width)), Math.Max(0, Math.Min(value.Y, max.Height)));
                AlignChildren(null);
                Invalidate();
            }
        }

        /// <summary>Scrolls so that the given child (at any depth) is inside the visible box.</summary>
        public void ScrollIntoView(Element e)
        {
            Rectangle r = e.GetBounds(this), c = ContentBounds;
            Point p = _scroll;
            if (r.Bottom > c.Bottom) p.Y += r.Bottom - c.Bottom;
            if (r.Top < c.Top) p.Y -= c.Top - r.Top;
            if (r.Right > c.Right) p.X += r.Right - c.Right;
            if (r.Left < c.Left) p.X -= c.Left - r.Left;
            if (p != _scroll) ScrollPosition = p;
        }

        /// <summary>The largest scroll position: content size less the visible size.</summary>
        public Size ScrollSize
        {
            get
            {
                Rectangle c = ContentBounds;
                Size s = ContentSize;
                return new Size(Math.Max(0, s.Width - c.Width), Math.Max(0, s.Height - c.Height));
            }
        }

        public Size ContentSize
        {
            get
            {
                int w = 0, h = 0;
                foreach (Element c in Children) if (c.Visible) { w = Math.Max(w, c.Width); h = Math.Max(h, c.Height); }
                return new Size(w, h);
            }
        }

        protected internal override void AlignChildren(Graphics g)
        {
            Rectangle content = ContentBounds;
            foreach (Element c in Children)
                c.Location = new Point(content.X - _scroll.X, content.Y - _scroll.Y);
        }

        public override void RenderChildren(Graphics g, Rectangle bounds)
        {
            Region clip = g.Clip;
            Rectangle content = ContentBounds;
            content.Offset(bounds.Location);
            g.SetClip(content, System.Drawing.Drawing2D.CombineMode.Intersect);
            base.RenderChildren(g, bounds);
            g.Clip = clip;
        }

        public override bool OnMouseWheel(MouseEventArgs e)
        {
            if (ScrollSize.Height <= 0) return false;
            ScrollPosition = new Point(_scroll.X, _scroll.Y - e.Delta / 120 * SystemInformation.MouseWheelScrollLines * 8);
            return true;
        }
    }

    /// <summary>A stack inside a scrolling window.</summary>
    public class ScrollableStackPanel : ScrollablePanel
    {
        private readonly StackPanel _stack = new StackPanel();

        public ScrollableStackPanel() { Children.Add(_stack); }

        public StackPanel Stack => _stack;
        public Orientation Orientation { get => _stack.Orientation; set => _stack.Orientation = value; }
    }

    /// <summary>A scrolling window with a vertical scroll bar at its right side.</summary>
    public class ScrollBarPanel : DockPanel
    {
        private readonly ScrollablePanel _view = new ScrollablePanel();
        private readonly ScrollBarElement _bar;

        public ScrollBarPanel()
        {
            _bar = new ScrollBarElement(_view);
            Children.Add(_bar);
            SetDock(_bar, DockStyle.Right);
            Children.Add(_view);
        }

        public ScrollablePanel ScrollablePanel => _view;
        public Element ScrollBar => _bar;
        public ElementList Items => _view.Children;

        protected internal override void AlignChildren(Graphics g)
        {
            base.AlignChildren(g);
            _bar.Visible = _view.ScrollSize.Height > 0;
        }
    }

    /// <summary>A plain vertical scroll bar drawn for a scrollable panel: a track and a thumb that can be dragged.</summary>
    public class ScrollBarElement : Element
    {
        private readonly ScrollablePanel _view;
        private int _dragOffset = -1;

        public ScrollBarElement(ScrollablePanel view)
        {
            _view = view;
            HitTestable = true;
            Width = SystemInformation.VerticalScrollBarWidth;
        }

        private Rectangle Thumb
        {
            get
            {
                int total = _view.ContentSize.Height, visible = _view.ContentBounds.Height;
                if (total <= 0 || visible >= total) return new Rectangle(0, 0, Width, Height);
                int h = Math.Max(8, Height * visible / total);
                int y = (Height - h) * _view.ScrollPosition.Y / Math.Max(1, total - visible);
                return new Rectangle(0, y, Width, h);
            }
        }

        public override void RenderContent(Graphics g, Rectangle bounds)
        {
            g.FillRectangle(SystemBrushes.ScrollBar, bounds);
            Rectangle t = Thumb;
            t.Offset(bounds.Location);
            t.Inflate(-2, 0);
            g.FillRectangle(SystemBrushes.ControlDark, t);
        }

        public override void OnMouseDown(MouseEventArgs e)
        {
            Rectangle t = Thumb;
            if (t.Contains(e.Location)) _dragOffset = e.Y - t.Y;
            else _view.ScrollPosition = new Point(0, _view.ScrollPosition.Y + (e.Y < t.Y ? -1 : 1) * _view.ContentBounds.Height);
        }

        public override void OnMouseMove(MouseEventArgs e)
        {
            if (_dragOffset < 0) return;
            int total = _view.ContentSize.Height, visible = _view.ContentBounds.Height;
            int range = Height - Thumb.Height;
            if (range > 0) _view.ScrollPosition = new Point(0, (e.Y - _dragOffset) * (total - visible) / range);
            Invalidate();
        }

        public override void OnMouseUp(MouseEventArgs e) { _dragOffset = -1; }
    }
}
