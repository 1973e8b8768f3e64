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
        /// <summary>Moves the children start..start+count-1 together, as one block, to the given vertical alignment in bounds.</summary>
        protected void AlignVertically(Rectangle bounds, Alignment alignment, int start, int count)
        {
            int top = int.MaxValue, bottom = int.MinValue;
            for (int i = start; i < start + count && i < Children.Count; i++)
                if (Children[i].Visible) { top = Math.Min(top, Children[i].Top); bottom = Math.Max(bottom, Children[i].Top + Children[i].Height); }
            if (top > bottom) return;
            int dy = LayoutUtil.Align(bounds, new Size(0, bottom - top), Alignment.Near, alignment).Y - top;
            for (int i = start; i < start + count && i < Children.Count; i++)
                Children[i].Top += dy;
        }

        /// <summary>Moves the children start..start+count-1 together, as one block, to the given horizontal alignment in bounds.</summary>
        protected void AlignHorizontally(Rectangle bounds, Alignment alignment, int start, int count)
        {
            int left = int.MaxValue, right = int.MinValue;
            for (int i = start; i < start + count && i < Children.Count; i++)
                if (Children[i].Visible) { left = Math.Min(left, Children[i].Left); right = Math.Max(right, Children[i].Left + Children[i].Width); }
            if (left > right) return;
            int dx = LayoutUtil.Align(bounds, new Size(right - left, 0), alignment, Alignment.Near).X - left;
            for (int i = start; i < start + count && i < Children.Count; i++)
                Children[i].Left += dx;
        }

        /// <summary>Gives the panel its parent's size (no parent: the size stays).</summary>
        protected void SizeToParent()
        {
            if (Parent != null)
                Size = Parent.Size;
        }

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

        /// <summary>The direction the children flow in before they wrap; this stand-in flows across and wraps down.</summary>
        public Orientation Orientation { get; set; } = Orientation.Horizontal;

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

    /// <summary>A column of a <see cref="GridPanel"/>: a fixed width, or the width of its widest cell.</summary>
    public class GridColumn
    {
        private int _width = -1;

        /// <summary>The width; setting one turns <see cref="AutoWidth"/> off, -1 turns it on.</summary>
        public int Width { get => _width; set { _width = value; AutoWidth = value < 0; } }

        /// <summary>Whether the column is as wide as its widest single-column cell.</summary>
        public bool AutoWidth { get; set; } = true;

        /// <summary>Where the column starts, relative to the panel (set by the layout).</summary>
        public int Left { get; internal set; }
    }

    /// <summary>A row of a <see cref="GridPanel"/>: an element holding the row's cell elements; a fixed height or
    /// the height of its tallest cell.</summary>
    public class GridRow : Element
    {
    }

    /// <summary>One cell of a <see cref="GridPanel"/>: the element it shows and how many rows and columns it covers.</summary>
    public class GridCell
    {
        private readonly GridRow _row;
        private Element _element;

        internal GridCell(GridRow row) { _row = row; }

        public Element Element
        {
            get => _element;
            set
            {
                if (_element == value) return;
                if (_element != null) _row.Children.Remove(_element);
                _element = value;
                if (value != null) _row.Children.Add(value);
                _row.SetDirty();
            }
        }

        public int RowSpan { get; set; } = 1;
        public int ColSpan { get; set; } = 1;
    }

    public class GridColumnCollection : List<GridColumn>
    {
        /// <summary>Adds an automatic column; returns its index.</summary>
        public int Add() { Add(new GridColumn()); return Count - 1; }
    }

    public class GridRowCollection : List<GridRow>
    {
        /// <summary>Adds an automatic row; returns its index.</summary>
        public int Add() { Add(new GridRow()); return Count - 1; }
    }

    /// <summary>Places elements in cells of rows and columns; a cell may span several of each.</summary>
    public class GridPanel : BasePanel
    {
        private readonly Dictionary<GridRow, Dictionary<int, GridCell>> _cells = new Dictionary<GridRow, Dictionary<int, GridCell>>();

        public GridPanel() { }

        /// <summary>A grid of the given number of rows and columns.</summary>
        public GridPanel(int rows, int columns)
        {
            for (int c = 0; c < columns; c++) Columns.Add(new GridColumn());
            for (int r = 0; r < rows; r++) Rows.Add(new GridRow());
        }

        public GridColumnCollection Columns { get; } = new GridColumnCollection();

        /// <summary>The rows; a row is a child element of the panel once the panel is laid out.</summary>
        public GridRowCollection Rows { get; } = new GridRowCollection();

        /// <summary>The rows and columns, as the panels derived from the grid name them.</summary>
        protected GridRowCollection _rows => Rows;
        protected GridColumnCollection _cols => Columns;

        /// <summary>Whether all automatic columns get the width of the widest of them.</summary>
        public bool UniformColumnWidths { get; set; }

        /// <summary>The cell at a row and column (made on first use).</summary>
        public GridCell this[int row, int column]
        {
            get
            {
                GridRow r = Rows[row];
                if (column < 0 || column >= Columns.Count) throw new ArgumentOutOfRangeException(nameof(column));
                Dictionary<int, GridCell> cells;
                if (!_cells.TryGetValue(r, out cells)) _cells[r] = cells = new Dictionary<int, GridCell>();
                GridCell cell;
                if (!cells.TryGetValue(column, out cell)) cells[column] = cell = new GridCell(r);
                return cell;
            }
        }

        private IEnumerable<KeyValuePair<Point, GridCell>> Cells()
        {
            for (int r = 0; r < Rows.Count; r++)
            {
                Dictionary<int, GridCell> cells;
                if (!_cells.TryGetValue(Rows[r], out cells)) continue;
                foreach (KeyValuePair<int, GridCell> kv in cells)
                    if (kv.Key < Columns.Count && kv.Value.Element != null)
                        yield return new KeyValuePair<Point, GridCell>(new Point(kv.Key, r), kv.Value);
            }
        }

        /// <summary>The rows become the panel's children, in order.</summary>
        private void SyncRows()
        {
            if (Children.Count == Rows.Count)
            {
                bool same = true;
                for (int i = 0; i < Rows.Count && same; i++) same = Children[i] == Rows[i];
                if (same) return;
            }
            Children.Clear();
            foreach (GridRow r in Rows) Children.Add(r);
        }

        protected override void LayoutChildren(Graphics g)
        {
            SyncRows();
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
            widths = new int[Columns.Count];
            heights = new int[Rows.Count];
            foreach (KeyValuePair<Point, GridCell> kv in Cells())
            {
                Element e = kv.Value.Element;
                if (!e.Visible) continue;
                if (g != null) e.Layout(g);
                if (kv.Value.ColSpan <= 1) widths[kv.Key.X] = Math.Max(widths[kv.Key.X], e.Width);
                if (kv.Value.RowSpan <= 1) heights[kv.Key.Y] = Math.Max(heights[kv.Key.Y], e.Height);
            }
            int uniform = 0;
            for (int c = 0; c < widths.Length; c++)
                if (Columns[c].AutoWidth) uniform = Math.Max(uniform, widths[c]);
            for (int c = 0; c < widths.Length; c++)
                widths[c] = !Columns[c].AutoWidth ? Math.Max(0, Columns[c].Width) : UniformColumnWidths ? uniform : widths[c];
            for (int r = 0; r < heights.Length; r++)
                if (!Rows[r].AutoHeight) heights[r] = Rows[r].Height;
        }

        protected internal override void AlignChildren(Graphics g)
        {
            SyncRows();
            int[] widths, heights;
            Measure(null, out widths, out heights);
            Rectangle content = ContentBounds;
            int spW = Style.ChildSpacing.Width, spH = Style.ChildSpacing.Height;
            int[] lefts = new int[widths.Length + 1], tops = new int[heights.Length + 1];
            for (int c = 0; c < widths.Length; c++) { Columns[c].Left = content.X + lefts[c]; lefts[c + 1] = lefts[c] + widths[c] + spW; }
            for (int r = 0; r < heights.Length; r++) tops[r + 1] = tops[r] + heights[r] + spH;
            int total = Math.Max(0, lefts[widths.Length] - spW);
            for (int r = 0; r < Rows.Count; r++)
            {
                GridRow row = Rows[r];
                row.SetBounds(content.X, content.Y + tops[r], total, heights[r]);
            }
            foreach (KeyValuePair<Point, GridCell> kv in Cells())
            {
                Point p = kv.Key;
                int c2 = Math.Min(widths.Length, p.X + Math.Max(1, kv.Value.ColSpan)), r2 = Math.Min(heights.Length, p.Y + Math.Max(1, kv.Value.RowSpan));
                Rectangle slot = new Rectangle(lefts[p.X], 0, lefts[c2] - lefts[p.X] - spW, tops[r2] - tops[p.Y] - spH);
                ArrangeChild(kv.Value.Element, slot, Style.HorizontalAlignment, Style.VerticalAlignment);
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
                Point old = _scroll;
                _scroll = new Point(Math.Max(0, Math.Min(value.X, max.Width)), Math.Max(0, Math.Min(value.Y, max.Height)));
                AlignChildren(null);
                Invalidate();
                if (old != _scroll) ScrollPositionChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Occurs when the scroll position changed.</summary>
        public event EventHandler ScrollPositionChanged;

        /// <summary>Whether scrolling glides to the new position; this stand-in moves there at once.</summary>
        public bool SmoothScrolling { get; set; }

        /// <summary>Scrolls so that the given child (at any depth) is inside the visible box.</summary>
        public void ScrollIntoView(Element e)
        {
            ScrollIntoView(e.GetBounds(this));
        }

        /// <summary>Scrolls so that the given box (relative to this panel) is inside the visible box.</summary>
        public void ScrollIntoView(Rectangle r)
        {
            Rectangle c = ContentBounds;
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

    /// <summary>A stack inside a scrolling window, with repeat buttons at both ends that show while the stack
    /// does not fit and scroll it by <see cref="ButtonSize"/> per step.</summary>
    public class ScrollableStackPanel : DockPanel
    {
        private readonly ScrollablePanel _view = new ScrollablePanel();
        private readonly StackPanel _stack = new StackPanel();
        private int _buttonSize = 12;

        public ScrollableStackPanel()
        {
            ButtonPrevious.Click += (s, e) => ScrollBy(-ScrollStep);
            ButtonNext.Click += (s, e) => ScrollBy(ScrollStep);
            Children.Add(ButtonPrevious);
            Children.Add(ButtonNext);
            Children.Add(_view);
            _view.Children.Add(_stack);
            Orientation = Orientation.Vertical;
        }

        public RepeatButtonElement ButtonPrevious { get; } = new RepeatButtonElement();
        public RepeatButtonElement ButtonNext { get; } = new RepeatButtonElement();
        public ScrollablePanel ScrollablePanel => _view;
        public StackPanel Stack => _stack;

        /// <summary>The element scrolled between the buttons (the stack, unless another one is set).</summary>
        public Element ContentElement
        {
            get => _view.Children.Count > 0 ? _view.Children[0] : null;
            set { _view.Children.Clear(); if (value != null) _view.Children.Add(value); }
        }

        public Point ScrollPosition { get => _view.ScrollPosition; set => _view.ScrollPosition = value; }

        /// <summary>How far one step of a scroll button moves the content.</summary>
        public int ScrollStep { get; set; } = 12;

        /// <summary>The wait before a held scroll button repeats, and the time between repeats, in milliseconds.</summary>
        public int ScrollDelay { get => ButtonPrevious.Delay; set => ButtonPrevious.Delay = ButtonNext.Delay = value; }
        public int ScrollInterval { get => ButtonPrevious.Interval; set => ButtonPrevious.Interval = ButtonNext.Interval = value; }

        /// <summary>The wait before hovering a scroll button scrolls; this stand-in scrolls on press only.</summary>
        public int ScrollDelayHover { get; set; }

        /// <summary>Shows the scroll buttons even when the content fits.</summary>
        public bool ForceScrollButtons { get; set; }

        /// <summary>The thickness of the scroll buttons.</summary>
        public int ButtonSize
        {
            get => _buttonSize;
            set { _buttonSize = value; SetDirty(); }
        }

        public Orientation Orientation
        {
            get => _stack.Orientation;
            set
            {
                _stack.Orientation = value;
                bool v = value == Orientation.Vertical;
                SetDock(ButtonPrevious, v ? DockStyle.Top : DockStyle.Left);
                SetDock(ButtonNext, v ? DockStyle.Bottom : DockStyle.Right);
            }
        }

        private bool Vertical => _stack.Orientation == Orientation.Vertical;

        private void ScrollBy(int step)
        {
            Point p = _view.ScrollPosition;
            _view.ScrollPosition = Vertical ? new Point(p.X, p.Y + step) : new Point(p.X + step, p.Y);
        }

        public override void Layout(Graphics g)
        {
            ButtonPrevious.Visible = ButtonNext.Visible = false;
            if (Vertical) { ButtonPrevious.Height = ButtonNext.Height = _buttonSize; }
            else { ButtonPrevious.Width = ButtonNext.Width = _buttonSize; }
            base.Layout(g);
            Size over = _view.ScrollSize;
            if (ForceScrollButtons || (Vertical ? over.Height : over.Width) > 0)
            {
                ButtonPrevious.Visible = ButtonNext.Visible = true;
                SetDirty();
                base.Layout(g);
            }
        }
    }

    /// <summary>A scrolling window with scroll bars at its right and bottom sides.</summary>
    public class ScrollBarPanel : DockPanel
    {
        private readonly ScrollablePanel _view = new ScrollablePanel();
        private readonly ScrollBarElement _bar, _hbar;

        public ScrollBarPanel()
        {
            _bar = new ScrollBarElement(_view);
            _hbar = new ScrollBarElement(_view, Orientation.Horizontal);
            Children.Add(_bar);
            SetDock(_bar, DockStyle.Right);
            Children.Add(_hbar);
            SetDock(_hbar, DockStyle.Bottom);
            Children.Add(_view);
        }

        public ScrollablePanel ScrollablePanel => _view;
        /// <summary>The element scrolled in the window (the first child of the scrolling window).</summary>
        public Element ContentElement
        {
            get => _view.Children.Count > 0 ? _view.Children[0] : null;
            set { _view.Children.Clear(); if (value != null) _view.Children.Add(value); }
        }
        public Element ScrollBar => _bar;
        public ScrollBarElement ScrollBarVertical => _bar;
        public ScrollBarElement ScrollBarHorizontal => _hbar;
        public ElementList Items => _view.Children;

        /// <summary>How far the window is scrolled.</summary>
        public Point ScrollPosition { get => _view.ScrollPosition; set => _view.ScrollPosition = value; }

        /// <summary>Scrolls the window so that the box (relative to this panel) shows.</summary>
        public void ScrollIntoView(Rectangle r)
        {
            Rectangle v = _view.GetBounds(this);
            r.Offset(-v.X, -v.Y);
            _view.ScrollIntoView(r);
        }

        /// <summary>The bars that may show; each shows only while its direction has something to scroll.</summary>
        public ScrollBars ScrollBars { get; set; } = ScrollBars.Vertical;

        /// <summary>Shows the allowed bars even when there is nothing to scroll.</summary>
        public bool ForceScrollBars { get; set; }

        protected internal override void AlignChildren(Graphics g)
        {
            Size scroll = _view.ScrollSize;
            _bar.Visible = (ScrollBars & ScrollBars.Vertical) != 0 && (ForceScrollBars || scroll.Height > 0);
            _hbar.Visible = (ScrollBars & ScrollBars.Horizontal) != 0 && (ForceScrollBars || scroll.Width > 0);
            base.AlignChildren(g);
        }
    }

    /// <summary>A scroll bar drawn for a scrollable panel: line buttons at both ends, a track and a thumb that can be dragged.
    /// The parts are elements the caller may style; the bar places them and paints a plain track and thumb beneath.</summary>
    public class ScrollBarElement : Element
    {
        private readonly ScrollablePanel _view;
        private readonly Orientation _orientation;
        private int _dragOffset = -1;

        public ScrollBarElement(ScrollablePanel view) : this(view, Orientation.Vertical) { }

        public ScrollBarElement(ScrollablePanel view, Orientation orientation)
        {
            _view = view;
            _orientation = orientation;
            HitTestable = true;
            if (orientation == Orientation.Vertical) Width = SystemInformation.VerticalScrollBarWidth;
            else Height = SystemInformation.HorizontalScrollBarHeight;
            foreach (Element e in new Element[] { LineUpButton, LineDownButton, PageUpButton, PageDownButton, Thumb })
                Children.Add(e);
        }

        public ImageElement LineUpButton { get; } = new ImageElement();
        public ImageElement LineDownButton { get; } = new ImageElement();
        public ImageElement PageUpButton { get; } = new ImageElement();
        public ImageElement PageDownButton { get; } = new ImageElement();
        /// <summary>The dragged part of the bar (an image element that callers style).</summary>
        public class ScrollBarThumb : ImageElement
        {
        }

        public ScrollBarThumb Thumb { get; } = new ScrollBarThumb();

        /// <summary>The largest scroll position in the bar's direction.</summary>
        public int Maximum => Vertical ? _view.ScrollSize.Height : _view.ScrollSize.Width;

        /// <summary>Scale of the bar's fixed sizes (line step, smallest thumb).</summary>
        public float ZoomFactor { get; set; } = 1f;

        /// <summary>Whether the thumb length follows the visible part of the content; else it is as long as the bar is thick.</summary>
        public bool ProportionalThumb { get; set; } = true;

        /// <summary>Occurs when the mouse enters or leaves the bar.</summary>
        public event EventHandler HotChanged;

        protected override void OnStateChanged(ElementFlags changed)
        {
            base.OnStateChanged(changed);
            if ((changed & ElementFlags.Hot) != 0) HotChanged?.Invoke(this, EventArgs.Empty);
        }

        private bool Vertical => _orientation == Orientation.Vertical;
        private int Along(Size s) => Vertical ? s.Height : s.Width;
        private int Across => Vertical ? Width : Height;
        private int Length => Vertical ? Height : Width;
        private int Pos => Vertical ? _view.ScrollPosition.Y : _view.ScrollPosition.X;
        private int Total => Along(_view.ContentSize);
        private int Visible => Along(_view.ContentBounds.Size);
        private Rectangle Part(int start, int length) => Vertical ? new Rectangle(0, start, Width, length) : new Rectangle(start, 0, length, Height);

        private void ScrollTo(int pos) => _view.ScrollPosition = Vertical ? new Point(_view.ScrollPosition.X, pos) : new Point(pos, _view.ScrollPosition.Y);

        /// <summary>The thumb's start and length along the track (which lies between the two line buttons).</summary>
        private void ThumbSpan(out int start, out int length)
        {
            int button = Across, track = Math.Max(0, Length - 2 * button), total = Total, visible = Visible;
            if (total <= 0 || visible >= total) { start = button; length = track; return; }
            length = ProportionalThumb ? Math.Max((int)(8 * ZoomFactor), track * visible / total) : Math.Min(track, button);
            start = button + (track - length) * Pos / Math.Max(1, total - visible);
        }

        protected internal override void AlignChildren(Graphics g)
        {
            int button = Across;
            ThumbSpan(out int ts, out int tl);
            LineUpButton.Bounds = Part(0, button);
            LineDownButton.Bounds = Part(Length - button, button);
            PageUpButton.Bounds = Part(button, ts - button);
            PageDownButton.Bounds = Part(ts + tl, Length - button - ts - tl);
            Thumb.Bounds = Part(ts, tl);
        }

        public override void RenderContent(Graphics g, Rectangle bounds)
        {
            g.FillRectangle(SystemBrushes.ScrollBar, bounds);
            AlignChildren(g);
            Rectangle t = Thumb.Bounds;
            t.Offset(bounds.Location);
            if (Vertical) t.Inflate(-2, 0); else t.Inflate(0, -2);
            g.FillRectangle(SystemBrushes.ControlDark, t);
        }

        public override void OnMouseDown(MouseEventArgs e)
        {
            int at = Vertical ? e.Y : e.X, button = Across, line = (int)(16 * ZoomFactor);
            ThumbSpan(out int ts, out int tl);
            if (at < button) ScrollTo(Pos - line);
            else if (at >= Length - button) ScrollTo(Pos + line);
            else if (at >= ts && at < ts + tl) _dragOffset = at - ts;
            else ScrollTo(Pos + (at < ts ? -1 : 1) * Visible);
        }

        public override void OnMouseMove(MouseEventArgs e)
        {
            if (_dragOffset < 0) return;
            ThumbSpan(out int ts, out int tl);
            int range = Length - 2 * Across - tl;
            if (range > 0) ScrollTo(((Vertical ? e.Y : e.X) - Across - _dragOffset) * (Total - Visible) / range);
            Invalidate();
        }

        public override void OnMouseUp(MouseEventArgs e) { _dragOffset = -1; }
    }
}
