using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace C1.Util.Core
{
    /// <summary>
    /// Scroll bars that a control draws itself in its non-client area, in the colours of an applied
    /// theme, in place of the native ones. The owner hands its non-client messages in; the bars
    /// keep the scroll positions and set the owner's AutoScrollPosition when the user scrolls.
    /// </summary>
    internal class ThemeScrollBars
    {
        private const int HTHSCROLL = 6;
        private const int HTVSCROLL = 7;

        private readonly Control _owner;
        private readonly bool _nonClient;
        private Size _scrollSize;
        private int _hpos, _vpos;
        private int _htrack, _vtrack;
        // the bar whose thumb is dragged (HTHSCROLL or HTVSCROLL), with the drag's start
        private int _dragBar;
        private int _dragStartMouse, _dragStartPos;
        private int _hotBar;

        private Color _trackColor = SystemColors.ScrollBar;
        private Color _thumbColor = SystemColors.ControlDark;
        private Color _hotThumbColor = SystemColors.ControlDarkDark;
        private Color _arrowColor = SystemColors.ControlText;

        /// <summary>
        /// Initializes the bars of <paramref name="owner"/>; <paramref name="nonClient"/> places them
        /// in the non-client area, outside the client rectangle.
        /// </summary>
        public ThemeScrollBars(Control owner, bool nonClient)
        {
            _owner = owner;
            _nonClient = nonClient;
        }

        /// <summary>Whether the owner routes its messages through these bars.</summary>
        public bool Use { get; set; }

        /// <summary>The bars that are shown.</summary>
        public ScrollBars ScrollBars { get; set; }

        private bool HasH { get { return (ScrollBars & ScrollBars.Horizontal) != 0; } }
        private bool HasV { get { return (ScrollBars & ScrollBars.Vertical) != 0; } }
        private int BarWidth { get { return SystemInformation.VerticalScrollBarWidth; } }
        private int BarHeight { get { return SystemInformation.HorizontalScrollBarHeight; } }

        private int MaxH { get { return Math.Max(0, _scrollSize.Width - _owner.ClientSize.Width); } }
        private int MaxV { get { return Math.Max(0, _scrollSize.Height - _owner.ClientSize.Height); } }

        /// <summary>The horizontal scroll position, kept between 0 and the scrollable width.</summary>
        public int HorizontalPosition
        {
            get { return _hpos; }
            set { _hpos = _htrack = Math.Max(0, Math.Min(MaxH, value)); Redraw(); }
        }

        /// <summary>The vertical scroll position, kept between 0 and the scrollable height.</summary>
        public int VerticalPosition
        {
            get { return _vpos; }
            set { _vpos = _vtrack = Math.Max(0, Math.Min(MaxV, value)); Redraw(); }
        }

        /// <summary>The horizontal position that the dragged thumb points at.</summary>
        public int HorizontalTrackPosition { get { return _htrack; } }

        /// <summary>The vertical position that the dragged thumb points at.</summary>
        public int VerticalTrackPosition { get { return _vtrack; } }

        /// <summary>
        /// Takes the bar colours from the theme's entries under <paramref name="path"/>; entries the
        /// theme lacks keep the system colours.
        /// </summary>
        public void ApplyScrollBarsStyle(object theme, string path)
        {
            if (theme != null)
            {
                var reader = new ThemeValueReader(theme);
                _trackColor = reader.GetColor(path + "\\Background", _trackColor);
                _thumbColor = reader.GetColor(path + "\\Thumb", _thumbColor);
                _hotThumbColor = reader.GetColor(path + "\\HotThumb", _hotThumbColor);
                _arrowColor = reader.GetColor(path + "\\Arrow", _arrowColor);
            }
            Redraw();
        }

        /// <summary>Sets the size of the content that the bars scroll over.</summary>
        public void SetScrollSize(Size size)
        {
            _scrollSize = size;
            HorizontalPosition = _hpos;
            VerticalPosition = _vpos;
        }

        /// <summary>Takes the room of the shown bars off the client rectangle.</summary>
        public void NcCalcSize(ref Message m)
        {
            if (!_nonClient || m.LParam == IntPtr.Zero)
                return;
            var rc = (Win.Win32.RECT)Marshal.PtrToStructure(m.LParam, typeof(Win.Win32.RECT));
            if (HasV) rc.right = Math.Max(rc.left, rc.right - BarWidth);
            if (HasH) rc.bottom = Math.Max(rc.top, rc.bottom - BarHeight);
            Marshal.StructureToPtr(rc, m.LParam, false);
        }

        /// <summary>Answers HTVSCROLL or HTHSCROLL for a point on a bar.</summary>
        public void NcHitTest(ref Message m)
        {
            int bar = HitBar(ScreenToWindow(m.LParam));
            if (bar != 0)
                m.Result = new IntPtr(bar);
        }

        public void NcMouseHover(ref Message m) { SetHot(HitBar(ScreenToWindow(m.LParam))); }

        public void NcMouseMove(ref Message m) { SetHot(HitBar(ScreenToWindow(m.LParam))); }

        public void NcMouseLeave(ref Message m) { SetHot(0); }

        /// <summary>
        /// A press on an arrow scrolls a line, on the track a page, and on the thumb starts a drag.
        /// </summary>
        public void NcLButtonDown(ref Message m)
        {
            Point pt = ScreenToWindow(m.LParam);
            int bar = HitBar(pt);
            if (bar == 0)
                return;
            bool vertical = bar == HTVSCROLL;
            Rectangle barRect = vertical ? VBarRect : HBarRect;
            Rectangle thumb = ThumbRect(vertical);
            int along = vertical ? pt.Y : pt.X;
            int arrow = vertical ? barRect.Width : barRect.Height;
            int line = vertical ? BarHeight : BarWidth;
            int page = vertical ? _owner.ClientSize.Height : _owner.ClientSize.Width;
            int start = vertical ? barRect.Top : barRect.Left;
            int end = vertical ? barRect.Bottom : barRect.Right;
            if (thumb.Contains(pt))
            {
                _dragBar = bar;
                _dragStartMouse = along;
                _dragStartPos = vertical ? _vpos : _hpos;
                _owner.Capture = true;
                return;
            }
            int delta;
            if (along < start + arrow) delta = -line;
            else if (along >= end - arrow) delta = line;
            else delta = along < (vertical ? thumb.Top : thumb.Left) ? -page : page;
            ScrollBy(vertical, delta);
        }

        /// <summary>Moves the dragged thumb with the mouse.</summary>
        public void MouseMove(ref Message m)
        {
            if (_dragBar == 0)
                return;
            bool vertical = _dragBar == HTVSCROLL;
            Point client = _owner.PointToClient(Control.MousePosition);
            Point window = ClientToWindow(client);
            int moved = (vertical ? window.Y : window.X) - _dragStartMouse;
            Rectangle barRect = vertical ? VBarRect : HBarRect;
            Rectangle thumb = ThumbRect(vertical);
            int arrow = vertical ? barRect.Width : barRect.Height;
            int room = (vertical ? barRect.Height - thumb.Height : barRect.Width - thumb.Width) - 2 * arrow;
            int max = vertical ? MaxV : MaxH;
            int pos = room <= 0 ? 0 : _dragStartPos + (int)((long)moved * max / room);
            pos = Math.Max(0, Math.Min(max, pos));
            if (vertical) _vtrack = pos; else _htrack = pos;
            SetPosition(vertical, pos);
        }

        /// <summary>Ends a thumb drag.</summary>
        public void LButtonUp(ref Message m)
        {
            if (_dragBar == 0)
                return;
            _dragBar = 0;
            _owner.Capture = false;
        }

        /// <summary>Draws the shown bars on the window's device context.</summary>
        public void NcPaint(IntPtr hdc)
        {
            if (hdc == IntPtr.Zero)
                return;
            using (Graphics g = Graphics.FromHdc(hdc))
            {
                if (HasV) PaintBar(g, true);
                if (HasH) PaintBar(g, false);
                if (HasV && HasH)
                    using (var b = new SolidBrush(_trackColor))
                        g.FillRectangle(b, new Rectangle(VBarRect.Left, HBarRect.Top, BarWidth, BarHeight));
            }
        }

        private void PaintBar(Graphics g, bool vertical)
        {
            Rectangle r = vertical ? VBarRect : HBarRect;
            using (var track = new SolidBrush(_trackColor))
            using (var thumb = new SolidBrush(_hotBar == (vertical ? HTVSCROLL : HTHSCROLL) ? _hotThumbColor : _thumbColor))
            using (var arrow = new SolidBrush(_arrowColor))
            {
                g.FillRectangle(track, r);
                g.FillRectangle(thumb, ThumbRect(vertical));
                int a = vertical ? r.Width : r.Height;
                Rectangle first = vertical ? new Rectangle(r.Left, r.Top, a, a) : new Rectangle(r.Left, r.Top, a, a);
                Rectangle last = vertical ? new Rectangle(r.Left, r.Bottom - a, a, a) : new Rectangle(r.Right - a, r.Top, a, a);
                g.FillPolygon(arrow, Arrow(first, vertical, false));
                g.FillPolygon(arrow, Arrow(last, vertical, true));
            }
        }

        private static Point[] Arrow(Rectangle r, bool vertical, bool forward)
        {
            int cx = r.Left + r.Width / 2, cy = r.Top + r.Height / 2, d = Math.Max(2, r.Width / 4);
            if (vertical)
                return forward
                    ? new[] { new Point(cx - d, cy - d / 2), new Point(cx + d, cy - d / 2), new Point(cx, cy + d / 2) }
                    : new[] { new Point(cx - d, cy + d / 2), new Point(cx + d, cy + d / 2), new Point(cx, cy - d / 2) };
            return forward
                ? new[] { new Point(cx - d / 2, cy - d), new Point(cx - d / 2, cy + d), new Point(cx + d / 2, cy) }
                : new[] { new Point(cx + d / 2, cy - d), new Point(cx + d / 2, cy + d), new Point(cx - d / 2, cy) };
        }

        // the offset of the client area inside the window (the border)
        private Point ClientOffset
        {
            get
            {
                Point screenClient = _owner.PointToScreen(Point.Empty);
                Rectangle window = _owner.Parent != null ? _owner.Parent.RectangleToScreen(_owner.Bounds) : _owner.Bounds;
                return new Point(screenClient.X - window.X, screenClient.Y - window.Y);
            }
        }

        private Rectangle VBarRect
        {
            get
            {
                Point o = ClientOffset;
                Size c = _owner.ClientSize;
                return new Rectangle(o.X + c.Width, o.Y, BarWidth, c.Height);
            }
        }

        private Rectangle HBarRect
        {
            get
            {
                Point o = ClientOffset;
                Size c = _owner.ClientSize;
                return new Rectangle(o.X, o.Y + c.Height, c.Width, BarHeight);
            }
        }

        private Rectangle ThumbRect(bool vertical)
        {
            Rectangle r = vertical ? VBarRect : HBarRect;
            int arrow = vertical ? r.Width : r.Height;
            int length = (vertical ? r.Height : r.Width) - 2 * arrow;
            int view = vertical ? _owner.ClientSize.Height : _owner.ClientSize.Width;
            int content = Math.Max(view, vertical ? _scrollSize.Height : _scrollSize.Width);
            int max = vertical ? MaxV : MaxH;
            int pos = vertical ? _vtrack : _htrack;
            if (length <= 0 || content <= 0)
                return Rectangle.Empty;
            int thumb = Math.Max(arrow / 2, (int)((long)length * view / content));
            int offset = max == 0 ? 0 : (int)((long)(length - thumb) * pos / max);
            return vertical
                ? new Rectangle(r.Left, r.Top + arrow + offset, r.Width, thumb)
                : new Rectangle(r.Left + arrow + offset, r.Top, thumb, r.Height);
        }

        private int HitBar(Point windowPoint)
        {
            if (HasV && VBarRect.Contains(windowPoint)) return HTVSCROLL;
            if (HasH && HBarRect.Contains(windowPoint)) return HTHSCROLL;
            return 0;
        }

        private Point ScreenToWindow(IntPtr lParam)
        {
            long v = lParam.ToInt64();
            var screen = new Point((short)(v & 0xFFFF), (short)((v >> 16) & 0xFFFF));
            return ClientToWindow(_owner.PointToClient(screen));
        }

        private Point ClientToWindow(Point client)
        {
            Point o = ClientOffset;
            return new Point(client.X + o.X, client.Y + o.Y);
        }

        private void ScrollBy(bool vertical, int delta)
        {
            SetPosition(vertical, (vertical ? _vpos : _hpos) + delta);
        }

        private void SetPosition(bool vertical, int pos)
        {
            if (vertical) VerticalPosition = pos; else HorizontalPosition = pos;
            var scrollable = _owner as ScrollableControl;
            if (scrollable != null)
                scrollable.AutoScrollPosition = new Point(_hpos, _vpos);
        }

        private void SetHot(int bar)
        {
            if (_hotBar == bar)
                return;
            _hotBar = bar;
            Redraw();
        }

        // asks the owner to repaint its frame, where the bars are
        private void Redraw()
        {
            if (_owner.IsHandleCreated && Use)
                _owner.Invalidate();
        }
    }
}
