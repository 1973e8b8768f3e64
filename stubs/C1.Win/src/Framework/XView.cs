// Stand-in for the vendor's C1.Framework element engine (C1.Win assembly): the control that hosts an element tree.
// It lays the tree out in its client area, paints it, hands mouse and keyboard input to the elements (hover, capture,
// focus) and shows the element tooltips.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1SuperTooltip;

namespace C1.Framework
{
    /// <summary>Which sides of a view's root element follow the view's size (Element: the view takes the element's size).</summary>
    [Flags]
    public enum AutoSizeElement
    {
        None = 0,
        Width = 1,
        Height = 2,
        Both = Width | Height,
        Element = 4,
    }

    public class XView : Control
    {
        private Element _element;
        private Element _hovered, _captured, _focused;
        private Point _scroll;
        private C1SuperTooltipBase _innerTooltip, _superTooltip;
        private bool _layingOut;
        private BorderStyle _borderStyle = BorderStyle.None;

        public XView()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.UserPaint | ControlStyles.Selectable, true);
        }

        /// <summary>The root of the element tree.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Element Element
        {
            get => _element;
            set
            {
                if (_element != null) _element.HostControl = null;
                _element = value;
                if (_element != null) { _element.HostControl = this; _element.SetDirty(); }
                PerformElementLayout();
            }
        }

        [Browsable(false)]
        public Element CapturedElement { get => _captured; set { _captured = value; Capture = value != null; } }
        [Browsable(false)]
        public Element HoveredElement => _hovered;
        [Browsable(false)]
        /// <summary>Focuses the view and makes the given element (or none) its focused element.</summary>
        public bool Focus(Element element)
        {
            if (!Focused && CanFocus) Focus();
            FocusedElement = element;
            return Focused;
        }

        public Element FocusedElement
        {
            get => _focused;
            set
            {
                if (_focused == value) return;
                Element old = _focused;
                if (old != null)
                {
                    var args = new CancelEventArgs();
                    old.OnValidating(args);
                    if (args.Cancel) return;
                    old.OnValidated(EventArgs.Empty);
                }
                _focused = value;
                old?.OnLostFocus(EventArgs.Empty);
                if (value != null && !Focused && CanFocus) Focus();
                value?.OnGotFocus(EventArgs.Empty);
            }
        }

        public bool IsLayingOut => _layingOut;

        private int _updating;

        /// <summary>Stops layout and painting until the matching EndUpdate (calls nest).</summary>
        public void BeginUpdate() { _updating++; }

        /// <summary>Ends a BeginUpdate; the last one lays the tree out and repaints.</summary>
        public void EndUpdate()
        {
            if (_updating > 0 && --_updating == 0) PerformElementLayout();
        }

        /// <summary>Whether layout and painting are held back; a host control also answers true while it initializes.</summary>
        public virtual bool IsUpdating => _updating > 0;

        /// <summary>Which sides of the root element follow the control's client area; the others size to content.</summary>
        public AutoSizeElement AutoSizeElement { get; set; } = AutoSizeElement.Both;

        /// <summary>How the elements draw lines and shapes.</summary>
        public virtual System.Drawing.Drawing2D.SmoothingMode SmoothingMode { get; set; } = System.Drawing.Drawing2D.SmoothingMode.Default;
        public bool ShowToolTips { get; set; } = true;
        public bool HandleElementFocus { get; set; }
        private ScrollBars _scrollBars;
        private Size _scrollSize;

        public virtual ScrollBars ScrollBars { get => _scrollBars; set => _scrollBars = value; }

        /// <summary>Whether the view scrolls while the scroll bar thumb is dragged.</summary>
        public virtual bool ScrollTrack { get; set; } = true;

        public virtual BorderStyle BorderStyle
        {
            get => _borderStyle;
            set { _borderStyle = value; PerformElementLayout(); }
        }

        /// <summary>Colour of the single-line border.</summary>
        public virtual Color BorderColor { get; set; } = SystemColors.ControlDark;

        /// <summary>How the elements draw text.</summary>
        public virtual System.Drawing.Text.TextRenderingHint TextRenderingHint { get; set; } = System.Drawing.Text.TextRenderingHint.SystemDefault;

        /// <summary>Sets the tooltip text shown for a control (the view or a hosted control).</summary>
        public virtual void SetToolTip(Control control, string text) => EffectiveTooltip.SetToolTip(control, text);

        public virtual string GetToolTip(Control control) => EffectiveTooltip.GetToolTip(control);

        /// <summary>Whether a key pressed in a hosted control goes to the elements rather than to the form.</summary>
        public virtual bool IsInputKey(Control ctl, Keys keyData) => IsInputKey(keyData);

        /// <summary>How far the tree is scrolled in the client area.</summary>
        public virtual Point ScrollPosition
        {
            get => _scroll;
            set { _scroll = value; Invalidate(); }
        }

        /// <summary>The size of the scrolled area; by default the size of the laid out tree.</summary>
        public virtual Size ScrollSize
        {
            get => _scrollSize.IsEmpty && _element != null ? _element.Size : _scrollSize;
            set { _scrollSize = value; Invalidate(); }
        }

        /// <summary>The tooltip the view owns.</summary>
        [Browsable(false)]
        public C1SuperTooltipBase InnerTooltip => _innerTooltip ?? (_innerTooltip = new C1SuperTooltipBase());

        /// <summary>A tooltip set from outside, shown instead of the view's own.</summary>
        public C1SuperTooltipBase SuperTooltip
        {
            get => _superTooltip;
            set
            {
                if (_superTooltip == value) return;
                C1SuperTooltipBase old = EffectiveTooltip;
                _superTooltip = value;
                if (old != EffectiveTooltip) ResubscribeTooltip(old, EffectiveTooltip);
            }
        }

        [Browsable(false)]
        public C1SuperTooltipBase EffectiveTooltip => _superTooltip ?? InnerTooltip;

        /// <summary>Moves handlers from the tooltip in use to the one that replaces it.</summary>
        protected virtual void ResubscribeTooltip(C1SuperTooltipBase oldTooltip, C1SuperTooltipBase newTooltip)
        {
        }

        private int BorderWidth => _borderStyle == BorderStyle.None ? 0 : 1;

        /// <summary>The area the tree is laid out in.</summary>
        public Rectangle ElementArea
        {
            get
            {
                Rectangle r = ClientRectangle;
                r.Inflate(-BorderWidth, -BorderWidth);
                r.X += Padding.Left; r.Y += Padding.Top;
                r.Width = Math.Max(0, r.Width - Padding.Horizontal); r.Height = Math.Max(0, r.Height - Padding.Vertical);
                return r;
            }
        }

        /// <summary>Lays the tree out: the root fills the element area on the axes it does not size itself.</summary>
        public void PerformElementLayout()
        {
            if (_element == null || _layingOut || IsDisposed || IsUpdating) return;
            _layingOut = true;
            try
            {
                Rectangle area = ElementArea;
                bool autoW = _element.AutoWidth, autoH = _element.AutoHeight;
                using (Graphics g = CreateGraphics())
                {
                    g.SmoothingMode = SmoothingMode;
                    g.TextRenderingHint = TextRenderingHint;
                    bool fillW = !AutoSize && autoW && (AutoSizeElement & AutoSizeElement.Width) != 0;
                    bool fillH = !AutoSize && autoH && (AutoSizeElement & AutoSizeElement.Height) != 0;
                    if (fillW) _element.SetSize(area.Width, _element.Height);
                    if (fillH) _element.SetSize(_element.Width, area.Height);
                    if (fillW) _element.SetFlags(Element.ElementFlags.AutoWidth, false, false);
                    if (fillH) _element.SetFlags(Element.ElementFlags.AutoHeight, false, false);
                    _element.SetDirty(true, false);
                    _element.Layout(g);
                    _element.SetFlags(Element.ElementFlags.AutoWidth, autoW, false);
                    _element.SetFlags(Element.ElementFlags.AutoHeight, autoH, false);
                    _element.Location = new Point(area.X - _scroll.X, area.Y - _scroll.Y);
                    _element.AlignChildren(g);
                }
                if (AutoSize || (AutoSizeElement & AutoSizeElement.Element) != 0)
                    Size = new Size(_element.Width + 2 * BorderWidth + Padding.Horizontal, _element.Height + 2 * BorderWidth + Padding.Vertical);
            }
            finally
            {
                _layingOut = false;
            }
            Invalidate();
        }

        /// <summary>An element's bounds in this control's client coordinates.</summary>
        public Rectangle GetBounds(Element e) => e == null ? Rectangle.Empty : e.ScreenBounds;

        /// <summary>The element under the mouse pointer.</summary>
        public Element HitTest() => HitTest(PointToClient(MousePosition));

        public Element HitTest(Point p)
        {
            if (_element == null) return null;
            return _element.HitTest(new Point(p.X - _element.Left, p.Y - _element.Top));
        }

        protected virtual bool IsMouseInsideXView() => ClientRectangle.Contains(PointToClient(MousePosition));

        /// <summary>The next (or previous) focusable element in tree order after <paramref name="e"/>.</summary>
        protected virtual Element GetNextElement(Element e, bool forward, bool tabStopOnly, bool nested, bool wrap)
        {
            System.Collections.Generic.List<Element> list = new System.Collections.Generic.List<Element>();
            Collect(_element, list);
            if (list.Count == 0) return null;
            int i = e == null ? (forward ? -1 : list.Count) : list.IndexOf(e);
            i += forward ? 1 : -1;
            if (i < 0 || i >= list.Count)
            {
                if (!wrap) return null;
                i = forward ? 0 : list.Count - 1;
            }
            return list[i];
        }

        private static void Collect(Element e, System.Collections.Generic.List<Element> list)
        {
            if (e == null || !e.Visible) return;
            if (e.Focusable && e.IsEnabled) list.Add(e);
            if (e.HasChildren) foreach (Element c in e.Children) Collect(c, list);
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            PerformElementLayout();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.TextRenderingHint = TextRenderingHint;
            e.Graphics.SmoothingMode = SmoothingMode;
            if (_updating > 0) return;
            if (_element != null)
            {
                if (_element.IsDirty) PerformElementLayout();
                _element.Render(e.Graphics, _element.Bounds);
            }
            if (_borderStyle != BorderStyle.None)
                ControlPaint.DrawBorder(e.Graphics, ClientRectangle, BorderColor, ButtonBorderStyle.Solid);
        }

        private static MouseEventArgs Local(MouseEventArgs e, Element el)
        {
            Rectangle r = el.ScreenBounds;
            return new MouseEventArgs(e.Button, e.Clicks, e.X - r.X, e.Y - r.Y, e.Delta);
        }

        /// <summary>Repaints the box of an element.</summary>
        public void Invalidate(Element element)
        {
            if (element != null) Invalidate(GetBounds(element));
        }

        /// <summary>Hides the tooltip that is showing.</summary>
        public void HideToolTip()
        {
            EffectiveTooltip.SetToolTip(this, string.Empty);
        }

        /// <summary>Updates the hot element for where the mouse is now (after the content moved under it).</summary>
        public void CheckHover()
        {
            Point p = PointToClient(MousePosition);
            SetHovered(ClientRectangle.Contains(p) ? HitTest(p) : null);
        }

        private void SetHovered(Element el)
        {
            if (_hovered == el) return;
            Element old = _hovered;
            _hovered = el;
            old?.OnMouseLeave(EventArgs.Empty);
            if (el != null)
            {
                el.OnMouseEnter(EventArgs.Empty);
                Cursor = el.Style.Cursor ?? Cursors.Default;
                string tip = (el as IToolTipElement)?.ToolTipText ?? el.ToolTip;
                if (string.IsNullOrEmpty(tip)) tip = GetToolTip(this);
                if (ShowToolTips) EffectiveTooltip.SetToolTip(this, tip);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_captured != null) { _captured.OnMouseMove(Local(e, _captured)); return; }
            Element el = HitTest(e.Location);
            SetHovered(el);
            el?.OnMouseMove(Local(e, el));
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (_captured == null) SetHovered(null);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Element el = HitTest(e.Location);
            SetHovered(el);
            if (el == null || !el.IsEnabled) return;
            if (HandleElementFocus && el.Focusable) FocusedElement = el;
            _captured = el;
            el.OnMouseDown(Local(e, el));
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Element el = _captured ?? HitTest(e.Location);
            _captured = null;
            if (el != null && el.IsEnabled) el.OnMouseUp(Local(e, el));
            SetHovered(HitTest(e.Location));
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            Element el = HitTest(e.Location);
            if (el != null && el.IsEnabled) el.OnDoubleClick(e);
        }

        /// <summary>The step the wheel scrolls the view by when no element takes the wheel (empty: no scrolling).</summary>
        public Size SmallChange { get; set; }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            for (Element el = HitTest(e.Location); el != null; el = el.Parent)
                if (el.IsEnabled && el.OnMouseWheel(e)) return;
            int max = ScrollSize.Height - ClientSize.Height;
            if (SmallChange.Height > 0 && max > 0 && e.Delta != 0)
            {
                int y = _scroll.Y - Math.Sign(e.Delta) * SmallChange.Height;
                ScrollPosition = new Point(_scroll.X, Math.Max(0, Math.Min(max, y)));
            }
        }

        protected override void OnMouseCaptureChanged(EventArgs e)
        {
            base.OnMouseCaptureChanged(e);
            if (!Capture && _captured != null)
            {
                Element el = _captured;
                _captured = null;
                el.OnMouseLostCapture(new MouseEventArgs(MouseButtons.None, 0, 0, 0, 0));
            }
        }

        protected override bool IsInputKey(Keys keyData) => (_focused != null && _focused.IsInputKey(keyData)) || base.IsInputKey(keyData);

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled) _focused?.OnKeyDown(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (!e.Handled) _focused?.OnKeyUp(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!e.Handled) _focused?.OnKeyPress(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _element?.Dispose();
                _innerTooltip?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
