// Stand-in for the vendor's C1.Framework element engine (C1.Win assembly): the element tree.
// An element is a light-weight box drawn by its host control: it measures itself (Layout), is placed by its
// parent panel, paints its background, border and content with GDI+, and gets the mouse and keyboard from the
// host (XView). Bounds are relative to the parent element's top left corner.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace C1.Framework
{
    public partial class Element : IDisposable
    {
        /// <summary>The text colour of an element's current style (grey text for a cue banner).</summary>
        protected static Color GetForeColor(Element e, bool cueBanner) => cueBanner ? SystemColors.GrayText : e.RenderStyle.ForeColor;

        /// <summary>The plain back colour of an element's current style, else the window colour.</summary>
        protected static Color GetBackColor(Element e)
        {
            Color c = e.RenderStyle.BackBrushProvider?.GetBrushColor() ?? Color.Empty;
            return c.IsEmpty ? SystemColors.Window : c;
        }

        /// <summary>The font of an element's current style.</summary>
        protected static Font GetFont(Element e) => e.RenderStyle.Font;

        /// <summary>State bits of an element.</summary>
        [Flags]
        public enum ElementFlags
        {
            None = 0,
            Hot = 0x1,
            Pressed = 0x2,
            Focused = 0x4,
            Disabled = 0x8,
            Hidden = 0x10,
            LayoutDirty = 0x20,
            AutoWidth = 0x40,
            AutoHeight = 0x80,
            HitTestable = 0x100,
            Focusable = 0x200,
            Popup = 0x400,
            MouseDown = 0x800,
            NoDockAutoHeightUsed = 0x1000,
            DPTabStop = 0x2000,
            DPEnabled = 0x4000,
            InvalidPerformLayout = 0x8000,
            LeaveContentAlone = 0x10000,
            DisableConversion = 0x20000,
            ShowFocusRectangle = 0x40000,
            /// <summary>The style is rebuilt for the element's state through UpdateStyle (on unless cleared).</summary>
            DynamicStyle = 0x80000,
            /// <summary>Marks a style taken from the parent's styling rather than set on the element.</summary>
            StyleInherited = 0x100000,
            Size = AutoWidth | AutoHeight,
            TabStop = DPTabStop,
            IsHot = Hot,
            MouseHot = Hot,
            IsMouseOver = Hot,
            IsPressed = Pressed,
            HotMask = Hot | Pressed,
            Mouse = Hot | Pressed | MouseDown,
            NotEnabled = Disabled,
            Visible = Hidden,
            IsDirty = LayoutDirty,
            Dirty = LayoutDirty,
        }

        private Element _parent;
        private ElementList _children;
        private Style _style;
        private ElementFlags _flags = ElementFlags.LayoutDirty | ElementFlags.AutoWidth | ElementFlags.AutoHeight | ElementFlags.DynamicStyle;
        private Point _location;
        private Size _size;
        private Control _hostControl;

        public Element()
        {
        }

        public Element(Style style)
        {
            _style = style;
        }

        /// <summary>Called by elements that build their children; the element engine itself never calls it.</summary>
        protected virtual void Initialize()
        {
        }

        #region tree
        public Element Parent => _parent;
        internal void SetParent(Element parent) { _parent = parent; }

        public ElementList Children => _children ?? (_children = new ElementList(this));
        public bool HasChildren => _children != null && _children.Count > 0;

        /// <summary>The control that hosts the tree (set on the root by the XView).</summary>
        /// <summary>The view that hosts the tree, or null when the host is no view.</summary>
        public XView HostView => HostControl as XView;

        public Control HostControl
        {
            get
            {
                for (Element e = this; e != null; e = e._parent)
                    if (e._hostControl != null) return e._hostControl;
                return null;
            }
            set { _hostControl = value; }
        }

        public Element Root { get { Element e = this; while (e._parent != null) e = e._parent; return e; } }

        public Element GetParentOfType(Type type)
        {
            for (Element e = _parent; e != null; e = e._parent)
                if (type.IsInstanceOfType(e)) return e;
            return null;
        }

        public bool IsAncestorOf(Element e)
        {
            for (; e != null; e = e._parent) if (e == this) return true;
            return false;
        }

        public virtual void Dispose()
        {
            FinalizeUI();
            if (_children != null)
                foreach (Element c in _children.ToArray()) c.Dispose();
        }

        /// <summary>Lets the element take down the parts it built (its children, handlers) as it is disposed.</summary>
        protected virtual void FinalizeUI()
        {
        }
        #endregion

        #region flags and state
        public ElementFlags Flags => _flags;
        public bool GetFlags(ElementFlags f) => (_flags & f) != 0;

        /// <summary>Sets or clears state bits; true when a bit changed.</summary>
        public bool SetFlags(ElementFlags f, bool value) => SetFlags(f, value, true);

        public bool SetFlags(ElementFlags f, bool value, bool notify)
        {
            ElementFlags old = _flags;
            _flags = value ? _flags | f : _flags & ~f;
            if (old != _flags && notify) OnStateChanged(old ^ _flags);
            return old != _flags;
        }

        /// <summary>Called when state bits change; <paramref name="changed"/> holds the bits that changed.</summary>
        protected virtual void OnStateChanged(ElementFlags changed)
        {
            if ((changed & (ElementFlags.Hot | ElementFlags.Pressed | ElementFlags.Focused | ElementFlags.Disabled)) != 0)
                Invalidate();
        }

        public bool IsHot { get => GetFlags(ElementFlags.Hot); set => SetFlags(ElementFlags.Hot, value); }
        public bool IsPressed { get => GetFlags(ElementFlags.Pressed); set => SetFlags(ElementFlags.Pressed, value); }
        public bool IsFocused => GetFlags(ElementFlags.Focused);
        public bool Focused => IsFocused;
        public bool HitTestable { get => GetFlags(ElementFlags.HitTestable); set => SetFlags(ElementFlags.HitTestable, value, false); }
        public bool Focusable { get => GetFlags(ElementFlags.Focusable); set => SetFlags(ElementFlags.Focusable, value, false); }
        public bool ShowFocusRectangle { get => GetFlags(ElementFlags.ShowFocusRectangle); set => SetFlags(ElementFlags.ShowFocusRectangle, value, false); }

        public bool Enabled
        {
            get => !GetFlags(ElementFlags.Disabled);
            set { if (Enabled != value) { SetFlags(ElementFlags.Disabled, !value); OnEnabledChanged(EventArgs.Empty); } }
        }

        /// <summary>Enabled and every parent enabled.</summary>
        public virtual bool IsEnabled
        {
            get
            {
                for (Element e = this; e != null; e = e._parent) if (!e.Enabled) return false;
                Control c = HostControl;
                return c == null || c.Enabled;
            }
        }

        protected virtual void OnEnabledChanged(EventArgs e) { Invalidate(); }

        public bool Visible
        {
            get => !GetFlags(ElementFlags.Hidden);
            set { if (Visible != value) { SetFlags(ElementFlags.Hidden, !value); OnVisibleChanged(EventArgs.Empty); SetDirty(); } }
        }

        /// <summary>Visible and every parent visible.</summary>
        public bool IsVisible
        {
            get { for (Element e = this; e != null; e = e._parent) if (!e.Visible) return false; return true; }
        }

        protected virtual void OnVisibleChanged(EventArgs e) { }

        public bool IsDirty => GetFlags(ElementFlags.LayoutDirty);

        private bool _rightToLeft;

        /// <summary>Whether the element lays out and draws from right to left.</summary>
        public bool RightToLeft
        {
            get => _rightToLeft;
            set { if (_rightToLeft != value) { _rightToLeft = value; SetDirty(); OnRightToLeftChanged(); } }
        }

        /// <summary>Called when <see cref="RightToLeft"/> changed.</summary>
        protected virtual void OnRightToLeftChanged() { }

        /// <summary>Marks this element and its parents for layout again.</summary>
        public void SetDirty() => SetDirty(true, true);
        public void SetDirty(bool dirty) => SetDirty(dirty, dirty);

        public void SetDirty(bool dirty, bool parents)
        {
            SetFlags(ElementFlags.LayoutDirty, dirty, false);
            if (dirty && parents)
            {
                for (Element e = _parent; e != null; e = e._parent) e.SetFlags(ElementFlags.LayoutDirty, true, false);
                Invalidate();
            }
        }

        /// <summary>Lays out the whole tree again and repaints it.</summary>
        public void RefreshLayout()
        {
            SetDirty();
            (HostControl as XView)?.PerformElementLayout();
        }
        #endregion

        #region style
        public Style Style
        {
            get => _style ?? (_style = new Style());
            set { _style = value; RaiseStyleChanged(); }
        }

        /// <summary>The style the element paints with: its style, the frozen dynamic layer, and what the element or
        /// its ancestors change in UpdateStyle for the current state.</summary>
        public virtual Style RenderStyle
        {
            get
            {
                DynamicStyle ds = new DynamicStyle(Style, IsEnabled, IsHot, IsPressed);
                // Only a style that a style sheet owns is updated for the element's state (the sheets' handlers read it back).
                if (GetFlags(ElementFlags.DynamicStyle) && ds.Owner != null)
                    for (Element e = this; e != null; e = e._parent)
                        if (e.UpdateStyle(ds, this)) break;
                return ds;
            }
        }

        /// <summary>Changes the dynamic style of <paramref name="element"/> (this element or a child) for its state;
        /// returns true when no ancestor should be asked.</summary>
        protected virtual bool UpdateStyle(DynamicStyle style, Element element) => false;

        public void RaiseStyleChanged()
        {
            SetDirty();
        }
        #endregion

        #region geometry
        public Point Location { get => _location; set { _location = value; } }
        public int Left { get => _location.X; set => _location.X = value; }
        public int Top { get => _location.Y; set => _location.Y = value; }
        public Size Size { get => _size; set { Width = value.Width; Height = value.Height; } }

        /// <summary>Width; set -1 for automatic width.</summary>
        public int Width
        {
            get => _size.Width;
            set { SetFlags(ElementFlags.AutoWidth, value < 0, false); if (value >= 0) _size.Width = value; SetDirty(); }
        }

        /// <summary>Height; set -1 for automatic height.</summary>
        public int Height
        {
            get => _size.Height;
            set { SetFlags(ElementFlags.AutoHeight, value < 0, false); if (value >= 0) _size.Height = value; SetDirty(); }
        }

        public bool AutoWidth { get => GetFlags(ElementFlags.AutoWidth); set { SetFlags(ElementFlags.AutoWidth, value, false); SetDirty(); } }
        public bool AutoHeight { get => GetFlags(ElementFlags.AutoHeight); set { SetFlags(ElementFlags.AutoHeight, value, false); SetDirty(); } }
        public bool AutoSize { get => AutoWidth && AutoHeight; set { AutoWidth = value; AutoHeight = value; } }

        /// <summary>Sets the size worked out by layout without turning automatic sizing off.</summary>
        public void SetSize(Size size) { _size = size; }
        public void SetSize(int width, int height) { _size = new Size(width, height); }
        public void SetBounds(Rectangle r) { _location = r.Location; _size = r.Size; }

        /// <summary>Places the element at <paramref name="r"/> and places its children again inside it.</summary>
        public virtual void SetBounds(Graphics g, Rectangle r)
        {
            SetBounds(r);
            AlignChildren(g);
        }
        public void SetBounds(int x, int y, int w, int h) { SetBounds(new Rectangle(x, y, w, h)); }

        /// <summary>Position and size in the parent's coordinates.</summary>
        public virtual Rectangle Bounds
        {
            get => new Rectangle(_location, _size);
            set { _location = value.Location; _size = value.Size; }
        }

        /// <summary>The box inside margins, border and padding, in this element's coordinates.</summary>
        public Rectangle ContentBounds => Style.Deflate(new Rectangle(Point.Empty, _size));
        public Rectangle ContentArea => ContentBounds;
        public Rectangle ClientRectangle => new Rectangle(Point.Empty, _size);

        /// <summary>Bounds in the host control's coordinates.</summary>
        public Rectangle ScreenBounds
        {
            get
            {
                Rectangle r = Bounds;
                for (Element p = _parent; p != null; p = p._parent) r.Offset(p._location);
                return r;
            }
        }

        /// <summary>Bounds in the coordinates of the given ancestor, or of the host control when it is null.</summary>
        public Rectangle GetBounds(Element relativeTo)
        {
            Rectangle r = ScreenBounds;
            if (relativeTo != null) { Rectangle a = relativeTo.ScreenBounds; r.Offset(-a.X, -a.Y); }
            return r;
        }

        /// <summary>Whether this element or one of its children has the focus of the host.</summary>
        public bool ContainsFocus
        {
            get
            {
                for (Element e = (HostControl as XView)?.FocusedElement; e != null; e = e._parent)
                    if (e == this) return true;
                return false;
            }
        }

        /// <summary>A length in device units for the host's screen resolution (96 dpi is one to one).</summary>
        protected int ScaleToDeviceDPI(int value)
        {
            Control host = HostControl;
            if (host == null || !host.IsHandleCreated) return value;
            using (Graphics g = host.CreateGraphics()) return (int)Math.Round(value * g.DpiX / 96f);
        }

        /// <summary>Ends the element's focus without the OnLostFocus override (elements call it from their override).</summary>
        protected void RaiseLostFocus(EventArgs e)
        {
            SetFlags(ElementFlags.Focused, false);
        }

        public Point PointToElement(Point hostPoint)
        {
            Rectangle r = ScreenBounds;
            return new Point(hostPoint.X - r.X, hostPoint.Y - r.Y);
        }

        public static Size MakeSize(int width, int height) => new Size(width, height);

        /// <summary>The size of a text drawn in a style, wrapped at <paramref name="width"/> (-1: no wrapping).</summary>
        public Size Measure(Style style, Graphics g, string text, int width)
        {
            if (string.IsNullOrEmpty(text)) text = " ";
            using (StringFormat sf = style.CreateStringFormat())
            {
                SizeF s = g == null ? TextRenderer.MeasureText(text, style.Font)
                    : g.MeasureString(text, style.Font, width < 0 ? int.MaxValue : Math.Max(1, width), sf);
                return new Size((int)Math.Ceiling(s.Width), (int)Math.Ceiling(s.Height));
            }
        }
        #endregion

        #region layout
        /// <summary>Works out the element's size (and places its children) when it is dirty.</summary>
        public virtual void Layout(Graphics g)
        {
            if (!IsDirty) return;
            LayoutChildren(g);
            SetDirty(false);
        }

        /// <summary>Lays the element out with a measuring surface of its own (the host control's, else a bitmap's).</summary>
        public void Layout()
        {
            Control host = HostControl;
            if (host != null && host.IsHandleCreated)
            {
                using (Graphics g = host.CreateGraphics()) Layout(g);
                return;
            }
            using (Bitmap b = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(b))
                Layout(g);
        }

        /// <summary>Lays out each child and sizes this element around them (content sizing: the largest child).</summary>
        protected virtual void LayoutChildren(Graphics g)
        {
            Size content = Size.Empty;
            if (_children != null)
            {
                foreach (Element c in _children)
                {
                    if (!c.Visible) continue;
                    c.Layout(g);
                    content.Width = Math.Max(content.Width, c.Width);
                    content.Height = Math.Max(content.Height, c.Height);
                }
            }
            Size content2 = MeasureContent(g);
            content.Width = Math.Max(content.Width, content2.Width);
            content.Height = Math.Max(content.Height, content2.Height);
            ApplyAutoSize(Style.Inflate(content));
            AlignChildren(g);
        }

        /// <summary>Sizes an automatic element around its children as they are placed now.</summary>
        protected virtual void SizeToContent(Graphics g, bool force)
        {
            Size s = Size.Empty;
            Rectangle content = ContentBounds;
            if (_children != null)
                foreach (Element c in _children)
                    if (c.Visible)
                    {
                        s.Width = Math.Max(s.Width, c.Bounds.Right - content.X);
                        s.Height = Math.Max(s.Height, c.Bounds.Bottom - content.Y);
                    }
            SizeToContent(g, force, s);
        }

        /// <summary>Takes a content size (plus padding, border and margins) on each automatic axis, or on both when forced.</summary>
        protected void SizeToContent(Graphics g, bool force, Size contentSize)
        {
            Size outer = Style.Inflate(contentSize);
            if (force || AutoWidth) _size.Width = outer.Width;
            if (force || AutoHeight) _size.Height = outer.Height;
        }

        /// <summary>The size of what the element draws itself (text, image); none by default.</summary>
        protected virtual Size MeasureContent(Graphics g) => Size.Empty;

        /// <summary>Takes the given outer size on each automatic axis.</summary>
        protected void ApplyAutoSize(Size outer)
        {
            if (AutoWidth) _size.Width = outer.Width;
            if (AutoHeight) _size.Height = outer.Height;
        }

        /// <summary>Places the children inside the content box by the style's alignment.</summary>
        protected internal virtual void AlignChildren(Graphics g)
        {
            if (_children == null) return;
            Rectangle content = ContentBounds;
            foreach (Element c in _children)
            {
                if (!c.Visible) continue;
                ArrangeChild(c, content, Style.HorizontalAlignment, Style.VerticalAlignment);
            }
        }

        /// <summary>Places one child in a slot; a stretched axis makes an automatic child fill the slot.</summary>
        protected static void ArrangeChild(Element c, Rectangle slot, Alignment h, Alignment v)
        {
            Size s = c.Size;
            bool stretchW = (h == Alignment.Stretch || h == Alignment.Spread) && c.AutoWidth;
            bool stretchH = (v == Alignment.Stretch || v == Alignment.Spread) && c.AutoHeight;
            Rectangle r = LayoutUtil.Align(slot, s, stretchW ? Alignment.Stretch : h == Alignment.Stretch || h == Alignment.Spread ? Alignment.Near : h,
                stretchH ? Alignment.Stretch : v == Alignment.Stretch || v == Alignment.Spread ? Alignment.Near : v);
            bool resized = r.Size != s;
            c._location = r.Location;
            c._size = r.Size;
            if (resized && c.HasChildren) c.AlignChildren(null);
        }
        #endregion

        #region painting
        public void Invalidate() => Invalidate(false);

        /// <summary>Repaints the parent (the whole area around this element), or this element at the root.</summary>
        public void InvalidateParent()
        {
            if (_parent != null) _parent.Invalidate(); else Invalidate();
        }

        public void Invalidate(bool children)
        {
            Control c = HostControl;
            if (c != null && !c.IsDisposed) c.Invalidate(ScreenBounds);
        }

        public void Invalidate(Rectangle r)
        {
            Control c = HostControl;
            if (c == null || c.IsDisposed) return;
            Rectangle s = ScreenBounds;
            r.Offset(s.Location);
            c.Invalidate(r);
        }

        /// <summary>Paints the element at <paramref name="bounds"/> (host coordinates): background, border,
        /// content, then the children.</summary>
        public virtual void Render(Graphics g, Rectangle bounds)
        {
            if (!Visible) return;
            Style style = RenderStyle;
            Rectangle box = new Rectangle(bounds.X + style.Margins.Left, bounds.Y + style.Margins.Top,
                Math.Max(0, bounds.Width - style.Margins.Horizontal), Math.Max(0, bounds.Height - style.Margins.Vertical));
            RenderBackground(g, box, style);
            RenderBorder(g, box, style);
            Rectangle content = new Rectangle(box.X + style.Border.Left + style.Padding.Left, box.Y + style.Border.Top + style.Padding.Top,
                Math.Max(0, box.Width - style.Border.Horizontal - style.Padding.Horizontal), Math.Max(0, box.Height - style.Border.Vertical - style.Padding.Vertical));
            RenderContent(g, content);
            RenderChildren(g, bounds);
            if (Focused && ShowFocusRectangle) ControlPaint.DrawFocusRectangle(g, box);
        }

        protected virtual void RenderBackground(Graphics g, Rectangle box, Style style)
        {
            IBrushProvider bp = style.BackBrushProvider;
            if (bp != null && box.Width > 0 && box.Height > 0)
            {
                Brush b = bp.GetBrush(box);
                if (b != null) FillShape(g, b, box, style.Corners);
                if (b != null && bp.DisposeBrushAfterUse) b.Dispose();
            }
            Image img = style.BackImage;
            if (img != null)
            {
                Rectangle ib = style.BackImagePadding.Deflate(box);
                if (style.BackImageScaling == ImageScaling.Tile)
                    using (TextureBrush tb = new TextureBrush(img)) g.FillRectangle(tb, ib);
                else
                    g.DrawImage(img, LayoutUtil.PlaceImage(ib, img.Size, style.BackImageAlignment, style.BackImageScaling));
            }
        }

        protected virtual void RenderBorder(Graphics g, Rectangle box, Style style)
        {
            Thickness t = style.Border;
            if (t.IsEmpty) return;
            Brush b;
            if ((b = style.BorderTop) != null) g.FillRectangle(b, box.X, box.Y, box.Width, t.Top);
            if ((b = style.BorderBottom) != null) g.FillRectangle(b, box.X, box.Bottom - t.Bottom, box.Width, t.Bottom);
            if ((b = style.BorderLeft) != null) g.FillRectangle(b, box.X, box.Y, t.Left, box.Height);
            if ((b = style.BorderRight) != null) g.FillRectangle(b, box.Right - t.Right, box.Y, t.Right, box.Height);
        }

        /// <summary>Fills a box, with rounded corners where the corners say so.</summary>
        protected static void FillShape(Graphics g, Brush b, Rectangle r, Corners corners)
        {
            if (corners.IsEmpty) { g.FillRectangle(b, r); return; }
            using (GraphicsPath p = RoundedPath(r, corners)) g.FillPath(b, p);
        }

        public static GraphicsPath RoundedPath(Rectangle r, Corners c)
        {
            GraphicsPath p = new GraphicsPath();
            AddCorner(p, r.X, r.Y, c.LeftTop, 180);
            AddCorner(p, r.Right - 2 * c.RightTop, r.Y, c.RightTop, 270);
            AddCorner(p, r.Right - 2 * c.RightBottom, r.Bottom - 2 * c.RightBottom, c.RightBottom, 0);
            AddCorner(p, r.X, r.Bottom - 2 * c.LeftBottom, c.LeftBottom, 90);
            p.CloseFigure();
            return p;
        }

        private static void AddCorner(GraphicsPath p, int x, int y, int radius, int angle)
        {
            if (radius <= 0)
            {
                int px = angle == 180 || angle == 90 ? x : x; int py = y;
                p.AddLine(px, py, px, py);
                return;
            }
            p.AddArc(x, y, 2 * radius, 2 * radius, angle, 90);
        }

        /// <summary>Draws a text in a style's font, colour, alignment and wrapping inside a rectangle.</summary>
        public void RenderContent(Style style, Graphics g, string text, Rectangle bounds)
        {
            if (string.IsNullOrEmpty(text)) return;
            using (StringFormat sf = style.CreateStringFormat())
            using (Brush b = new SolidBrush(style.ForeColor))
                g.DrawString(text, style.Font, style.ForeBrush ?? b, bounds, sf);
        }

        /// <summary>Draws what the element shows itself inside its content box; nothing by default.</summary>
        public virtual void RenderContent(Graphics g, Rectangle bounds)
        {
        }

        /// <summary>Paints the visible children, each at its own bounds offset by this element's position.</summary>
        public virtual void RenderChildren(Graphics g, Rectangle bounds)
        {
            if (_children == null) return;
            foreach (Element c in _children.ToArray())
            {
                if (!c.Visible) continue;
                Rectangle r = c.Bounds;
                r.Offset(bounds.Location);
                if (g.IsVisible(r)) c.Render(g, r);
            }
        }
        #endregion

        #region input
        /// <summary>The deepest visible element under a point in this element's coordinates (null if outside).</summary>
        public virtual Element HitTest(Point pt)
        {
            if (!Visible || !new Rectangle(Point.Empty, _size).Contains(pt)) return null;
            if (_children != null)
            {
                for (int i = _children.Count - 1; i >= 0; i--)
                {
                    Element c = _children[i];
                    Element hit = c.HitTest(new Point(pt.X - c.Left, pt.Y - c.Top));
                    if (hit != null) return hit;
                }
            }
            return HitTestable ? this : null;
        }

        public virtual Cursor GetHitTest(Point p) => null;

        /// <summary>The tooltip text shown while the mouse rests on the element.</summary>
        public virtual string ToolTip { get; set; }

        public virtual void OnMouseEnter(EventArgs e) { }
        public virtual void OnMouseLeave(EventArgs e) { IsHot = false; IsPressed = false; }
        public virtual void OnMouseEnterHover(EventArgs e) { }
        public virtual void OnMouseLeaveHover(EventArgs e) { }
        public virtual void OnMouseDown(MouseEventArgs e) { if (e.Button == MouseButtons.Left) IsPressed = true; }
        public virtual void OnMouseMove(MouseEventArgs e) { }

        public virtual void OnMouseUp(MouseEventArgs e)
        {
            bool click = IsPressed && e.Button == MouseButtons.Left && new Rectangle(Point.Empty, _size).Contains(e.Location);
            IsPressed = false;
            if (click) OnClick(EventArgs.Empty);
        }

        public virtual void OnMouseLostCapture(MouseEventArgs e) { IsPressed = false; }
        public virtual bool OnMouseWheel(MouseEventArgs e) => false;
        public virtual void OnClick(EventArgs e) { Click?.Invoke(this, e); }
        public virtual void OnDoubleClick(EventArgs e) { DoubleClick?.Invoke(this, e); }
        public virtual bool IsInputKey(Keys keyData) => false;
        public virtual void OnKeyDown(KeyEventArgs e) { }
        public virtual void OnKeyUp(KeyEventArgs e) { }
        public virtual void OnKeyPress(KeyPressEventArgs e) { }
        /// <summary>Called when the focus leaves the element; set Cancel to keep it.</summary>
        public virtual void OnValidating(System.ComponentModel.CancelEventArgs e) { }
        public virtual void OnValidated(EventArgs e) { }
        public virtual void OnGotFocus(EventArgs e) { SetFlags(ElementFlags.Focused, true); }
        public virtual void OnLostFocus(EventArgs e) { SetFlags(ElementFlags.Focused, false); }

        /// <summary>Gives this element the keyboard focus of its host.</summary>
        public bool Focus()
        {
            XView v = HostControl as XView;
            if (v == null || !Focusable) return false;
            v.FocusedElement = this;
            return true;
        }

        public event EventHandler Click;
        public event EventHandler DoubleClick;
        #endregion
    }

    /// <summary>The children of an element; adding sets the child's parent.</summary>
    public partial class ElementList : IList<Element>, IList
    {
        private readonly List<Element> _items = new List<Element>();
        private readonly Element _owner;

        public ElementList(Element owner) { _owner = owner; }

        public Element Owner => _owner;
        public int Count => _items.Count;
        public bool IsReadOnly => false;
        public Element this[int index] { get => _items[index]; set { Detach(_items[index]); _items[index] = value; Attach(value); } }

        private void Attach(Element e)
        {
            if (e == null) return;
            e.Parent?.Children.Remove(e);
            e.SetParent(_owner);
            _owner?.SetDirty();
        }

        private void Detach(Element e)
        {
            if (e != null && e.Parent == _owner) e.SetParent(null);
            _owner?.SetDirty();
        }

        public void Add(Element e) { Attach(e); _items.Add(e); }
        public void AddRange(IEnumerable<Element> items) { foreach (Element e in items) Add(e); }
        public void Insert(int index, Element e) { Attach(e); _items.Insert(Math.Min(index, _items.Count), e); }
        public bool Remove(Element e) { bool r = _items.Remove(e); if (r) Detach(e); return r; }
        public void RemoveAt(int index) { Element e = _items[index]; _items.RemoveAt(index); Detach(e); }
        public void Clear() { foreach (Element e in _items.ToArray()) Remove(e); }
        public bool Contains(Element e) => _items.Contains(e);
        public int IndexOf(Element e) => _items.IndexOf(e);
        public void CopyTo(Element[] array, int index) => _items.CopyTo(array, index);
        public Element[] ToArray() => _items.ToArray();
        public IEnumerator<Element> GetEnumerator() => _items.GetEnumerator();
        /// <summary>A live list view of the children, the way callers that take them as an ArrayList use them.</summary>
        public static explicit operator ArrayList(ElementList list) => list == null ? null : ArrayList.Adapter(list);
        IEnumerator IEnumerable.GetEnumerator() => _items.GetEnumerator();

        object IList.this[int index] { get => this[index]; set => this[index] = (Element)value; }
        bool IList.IsFixedSize => false;
        int IList.Add(object value) { Add((Element)value); return _items.Count - 1; }
        bool IList.Contains(object value) => Contains(value as Element);
        int IList.IndexOf(object value) => IndexOf(value as Element);
        void IList.Insert(int index, object value) => Insert(index, (Element)value);
        void IList.Remove(object value) => Remove(value as Element);
        bool ICollection.IsSynchronized => false;
        object ICollection.SyncRoot => _items;
        void ICollection.CopyTo(Array array, int index) => ((ICollection)_items).CopyTo(array, index);
    }
}
