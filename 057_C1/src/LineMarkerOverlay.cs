/*
 * Draws a line marker's crosshair on a borderless top-level form laid over a chart, and shows its
 * content text in a second, owned form placed next to the marker point. Both forms use Salmon as
 * the transparency key, so only the painted lines and the label box are seen. The overlay answers
 * hit tests with HTTRANSPARENT, so mouse input reaches the chart underneath, and it listens to the
 * chart's mouse events. In Move mode the marker follows the pointer, clamped to the plot area; in
 * Drag mode a press near a line starts a drag that lasts until mouse up. Each update goes through
 * the owning LineMarker's UpdatePosition, refreshes its _position via PointAt and raises
 * OnPositionChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using C1.Chart;
using C1.Win.Chart.Interaction;


internal class LineMarkerOverlay : Form
{
    private const double OPACITY_CONTENT = 0.7;
    private const int WM_NCHITTEST = 0x84;
    private const int HTTRANSPARENT = (-1);
    private const int DRAG_AREA_SIZE = 10;

    private Rectangle hLineRect;
    private Rectangle vLineRect;
    private bool vDrag;      //For vertical line dragging
    private bool hDrag;      //For horizontal line dragging
    private LineMarker _parent;

    internal SolidBrush lineBrush;
    internal LineMarkerLabel labelForm;

    protected override void WndProc(ref Message m)
    {
        // Answering HTTRANSPARENT to WM_NCHITTEST makes Windows pass mouse input through the
        // overlay to the window beneath it, which is why most input arrives through the chart's
        // own mouse events.
        if (m.Msg == WM_NCHITTEST)
        {
            m.Result = (IntPtr)(HTTRANSPARENT);
        }
        else base.WndProc(ref m);
    }

    public override Font Font
    {
        get
        {
            return base.Font;
        }
        set
        {
            base.Font = value;
            // The label form draws its own text, so the font is copied to it and it repaints.
            labelForm.Font = value;
            labelForm.Invalidate();
        }
    }
    public bool LabelVisible
    {
        get { return Visible; }
        set
        {
            // Both forms change together, and only when the state actually changes, so repeated
            // sets do not re-show the label.
            if (value != this.Visible)
            {
                labelForm.Visible = value;
                this.Visible = value;
            }
        }
    }

    public LineMarkerOverlay(LineMarker iParent)
    {
        // Starts fully transparent; ShowOverlay later raises Opacity to 1.
        Opacity = 0;
        StartPosition = FormStartPosition.Manual;
        FormBorderStyle = FormBorderStyle.None;
        _parent = iParent;
        // These handlers are removed in LineMarkerOverlay_Disposed. Each removal builds a new
        // delegate for the same method and target, which compares equal and removes the original.
        _parent.Chart.MouseMove += new MouseEventHandler(chart_MouseMove);
        _parent.Chart.MouseDown += new MouseEventHandler(chart_MouseDown);
        _parent.Chart.MouseUp += new MouseEventHandler(chart_MouseUp);
        // These are only initial sizes; DrawHorizontalLine and DrawVerticalLine recompute both
        // rectangles from the plot area on each paint.
        hLineRect = new Rectangle(0, 0, Width, _parent.LineWidth);
        vLineRect = new Rectangle(0, 0, _parent.LineWidth, Height);
        //set up gdi
        lineBrush = new SolidBrush(_parent.LineColor);
        this.BackColor = Color.Salmon;
        // Areas still painted in the Salmon back color are shown as holes, so only what OnPaint
        // draws is visible over the chart.
        TransparencyKey = Color.Salmon;
        this.DoubleBuffered = true;
        this.Disposed += LineMarkerOverlay_Disposed;
        //settings
        FormBorderStyle = FormBorderStyle.None;
        WindowState = FormWindowState.Normal;
        ShowInTaskbar = false;
        labelForm = new LineMarkerLabel(iParent);
        // Pointer movement over the label is forwarded, so the marker keeps following the mouse
        // when the label lies under the pointer.
        labelForm.MouseMove += content_MouseMove;
    }

    void content_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        if (this.Enabled && _parent.Interaction == LineMarkerInteraction.Move)
        {
            // Converts a label-local point to chart client coordinates by way of screen
            // coordinates, the space chart_MouseMove works in.
            Point newPoint = _parent.Chart.PointToClient(labelForm.PointToScreen(e.Location));
            MouseEventArgs newMouseEvent = new MouseEventArgs(e.Button, e.Clicks, newPoint.X, newPoint.Y, e.Delta);
            chart_MouseMove(this, newMouseEvent);
        }
    }

    protected override void OnShown(EventArgs e)
    {
        // The starting point is pushed one pixel inside the plot area's left and top edges when it
        // lies beyond them; points past the right or bottom edge are left as they are.
        Point p = _parent.gPoint(new Point(_parent.X, _parent.Y));
        RectangleF r = _parent.Chart.PlotRect;
        if (p.X < r.Left) p.X = (int)r.X + 1;
        if (p.Y < r.Y) p.Y = (int)r.Y + 1;
        _parent.UpdatePosition(p, false, false);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        using (Region clip = _parent.GetPlotRegion(this))
        {
            // A null region means no clipping. A non-null but empty region means no part of the
            // plot is visible, so nothing is painted and the label is not touched.
            if (clip == null || !clip.IsEmpty(e.Graphics))
            {
                if(clip != null) e.Graphics.SetClip(clip, CombineMode.Replace);
                OnPaintDx(e);
            }
        }

    }

    private void OnPaintDx(PaintEventArgs e)
    {
        DrawHorizontalLine(e.Graphics);
        DrawVerticalLine(e.Graphics);

        if (_parent.Background)
        {
            // In Background mode the parent paints the content onto the overlay itself, so the
            // separate label form is hidden.
            if (labelForm.Visible) labelForm.Hide();
            _parent.OnPaint(e);
            return;
        }

        if (string.IsNullOrEmpty(_parent.Content))
        {
            if (labelForm.Visible) labelForm.Hide();
            return;
        }

        labelForm.Invalidate();
        // Show(this) makes the overlay the label's owner, which keeps the label above it.
        if (!labelForm.Visible) labelForm.Show(this);
    }

    private void DrawHorizontalLine(Graphics g)
    {
        if (_parent.Lines == LineMarkerLines.Horizontal
            || _parent.Lines == LineMarkerLines.Both)
        {
            // ToClientPoint maps the plot's chart coordinates into overlay client coordinates, so
            // the strip spans exactly the plot width.
            hLineRect.X = ToClientPoint(new Point((int)_parent.Chart.PlotRect.Left, (int)_parent.Chart.PlotRect.Top)).X;
            hLineRect.Width = (int)_parent.Chart.PlotRect.Width;

            // Centres the strip on the marker. Integer division gives LineWidth 3 an offset of 1,
            // so a marker at y=100 fills rows 99 to 101.
            hLineRect.Y = ToClientPoint(_parent._point).Y - _parent.LineWidth / 2;
            hLineRect.Height = _parent.LineWidth;

            g.FillRectangle(lineBrush, hLineRect);
        }
    }

    private void DrawVerticalLine(Graphics g)
    {

        if (_parent.Lines == LineMarkerLines.Vertical || _parent.Lines == LineMarkerLines.Both)
        {
            vLineRect.Y = ToClientPoint(new Point((int)_parent.Chart.PlotRect.Left, (int)_parent.Chart.PlotRect.Top)).Y;
            vLineRect.Height = (int)_parent.Chart.PlotRect.Height;

            vLineRect.Width = _parent.LineWidth;
            vLineRect.X = ToClientPoint(_parent._point).X - _parent.LineWidth / 2;

            g.FillRectangle(lineBrush, vLineRect);
        }
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        if (this.Enabled)
        {
            base.OnMouseDown(e);
            chart_MouseDown(this, e);
        }
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
        if (this.Enabled)
        {
            base.OnMouseMove(e);
            chart_MouseMove(this, e);
        }
    }
    private void chart_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        if (!this.Enabled) return;
        RectangleF r = _parent.Chart.PlotRect;
        if (r.IsEmpty) return;

        Point pt = e.Location;
        // Clamps the point into the plot area, rounding inward. With r.Left 40.3, a pointer at
        // x=30 becomes 41; with r.Right 500.7, a pointer at x=520 becomes 500.
        if (pt.X < r.Left) pt.X = (int)Math.Ceiling(r.Left);
        if (pt.X > r.Right) pt.X = (int)Math.Floor(r.Right);
        if (pt.Y < r.Top) pt.Y = (int)Math.Ceiling(r.Top);
        if (pt.Y > r.Bottom) pt.Y = (int)Math.Floor(r.Bottom);

        if (_parent.Interaction == LineMarkerInteraction.Move)
        {

            Point pt2 = pt;

            _parent.UpdatePosition(pt2, false, false);

            // _position is refreshed after UpdatePosition, so it reflects the new X and Y before
            // listeners are notified.
            _parent._position = _parent.PointAt(_parent.X, _parent.Y);

         
            // The event carries the clamped point, not the raw pointer location.
            _parent.OnPositionChanged(new PositionChangedEventArgs(pt.X, pt.Y));
        }
        else if (_parent.Interaction == LineMarkerInteraction.Drag)
        {

            Rectangle hTrack = hLineRect;
            // The hover zone widens each line strip by DragThreshold on both sides. It only
            // changes the cursor and does not start a drag.
            hTrack.Y -= _parent.DragThreshold;
            hTrack.Height += _parent.DragThreshold * 2;
            Rectangle vTrack = vLineRect;
            vTrack.X -= _parent.DragThreshold;
            vTrack.Width += _parent.DragThreshold * 2;
            if ((hTrack.Contains(pt) && (_parent.Lines == LineMarkerLines.Both || _parent.Lines == LineMarkerLines.Horizontal))
                || (vTrack.Contains(pt) && (_parent.Lines == LineMarkerLines.Both || _parent.Lines == LineMarkerLines.Vertical)))
                Cursor.Current = Cursors.Cross;

            // Positions outside the overlay's client rectangle do not move a dragged line.
            if (!this.ClientRectangle.Contains(pt)) return;

            Point pt2 = pt;

            // hDrag and vDrag call UpdatePosition with different flags. When both are set, as
            // after a press with DragLines, both calls run for the same point.
            if (hDrag)
            {
                _parent.UpdatePosition(pt2, true, false);
            }
            if (vDrag)
            {
                _parent.UpdatePosition(pt2, false, true);
            }
            if (hDrag || vDrag)
            {
                _parent._position = _parent.PointAt(_parent.X, _parent.Y);


                _parent.OnPositionChanged(new PositionChangedEventArgs(pt.X, pt.Y));
                // The overlay is repainted only when a drag actually moved a line.
                this.Invalidate();
            }
        }
    }

    internal Point ToClientPoint(Point point)
    {
        // Maps a chart client point to screen, then subtracts the overlay's screen position. A
        // chart at screen (100, 50) with the overlay at (90, 40) maps chart point (10, 10) to (20,
        // 20).
        return new Point(_parent.Chart.PointToScreen(point).X - this.Left,
                _parent.Chart.PointToScreen(point).Y - this.Top);
    }

    internal Point ToFormPoint(Point point)
    {
        // Adds the offset between the overlay's screen position and the chart's screen origin to
        // the point.
        return new Point(this.Left - _parent.Chart.PointToScreen(new Point(0, 0)).X + point.X,
              this.Top - _parent.Chart.PointToScreen(new Point(0, 0)).Y + point.Y);
    }

    private void chart_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        if (!this.Enabled) return;

        Point p = e.Location;
        // Presses raised by the chart arrive in chart coordinates and are converted; presses on
        // the overlay itself are already in overlay client coordinates.
        if (sender == _parent.Chart) p = ToClientPoint(new Point(e.Location.X, e.Location.Y));
        if (e.Button == MouseButtons.Left && _parent.Interaction == LineMarkerInteraction.Drag)
        {
            // Grab zones run across the whole overlay and are LineWidth plus twice DragThreshold
            // thick around the marker. With LineWidth 2, DragThreshold 3 and the marker at y=100,
            // the horizontal zone covers rows 96 to 103.
            Rectangle hTrack = new Rectangle(0, ToClientPoint(_parent._point).Y - _parent.LineWidth / 2 - _parent.DragThreshold, Width, _parent.LineWidth + _parent.DragThreshold * 2);
            Rectangle vTrack = new Rectangle(ToClientPoint(_parent._point).X - _parent.LineWidth / 2 - _parent.DragThreshold, 0, _parent.LineWidth + _parent.DragThreshold * 2, Height);
            if ((_parent.Lines == LineMarkerLines.Horizontal || _parent.Lines == LineMarkerLines.Both))
            {
                // A flag is rewritten only when its line is shown, so a hidden line's flag keeps
                // its previous value until ResetDrag clears it.
                hDrag = hTrack.Contains(p);
            }
            if (_parent.Lines == LineMarkerLines.Vertical || _parent.Lines == LineMarkerLines.Both)
            {
                vDrag = vTrack.Contains(p);
            }


            if (_parent.DragLines)
            {

                if (hDrag || vDrag)
                {
                    // With DragLines, grabbing either line drags both lines together.
                    hDrag = vDrag = true;
                }
            }//end if draglines
        }
    }

    private void chart_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        ResetDrag();
    }

    public void ResetDrag()
    {
        if (this.Enabled)
        {
            // Flags are cleared only while the overlay is enabled.
            hDrag = vDrag = false;
        }
    }
    protected override void OnMouseUp(MouseEventArgs e)
    {
        if (this.Enabled)
        {
            base.OnMouseUp(e);
            chart_MouseUp(this, e);
        }
    }

    void LineMarkerOverlay_Disposed(object sender, EventArgs e)
    {
        // Frees the line brush and removes every handler attached in the constructor, so the chart
        // and the label no longer call into the disposed overlay.
        lineBrush.Dispose();
        _parent.Chart.MouseMove -= new MouseEventHandler(chart_MouseMove);
        _parent.Chart.MouseDown -= new MouseEventHandler(chart_MouseDown);
        _parent.Chart.MouseUp -= new MouseEventHandler(chart_MouseUp);
        labelForm.MouseMove -= content_MouseMove;
    }

    internal void HideLabel()
    {
        // Hidden by opacity rather than by Visible, so the label form keeps its window and
        // position.
        if (labelForm.Opacity != 0) labelForm.Opacity = 0;
    }

    internal void ShowOverlay()
    {
        Opacity = 1;
        // The overlay becomes opaque while the label stays partly transparent at OPACITY_CONTENT.
        if (labelForm.Opacity != OPACITY_CONTENT) labelForm.Opacity = OPACITY_CONTENT;
    }

    protected override bool ShowWithoutActivation
    {
        // Showing the overlay does not take activation away from the window that has focus.
        get
        {
            return true;
        }
    }


    internal class LineMarkerLabel : Form
    {
        public LineMarkerLabel(LineMarker parent)
        {
            Opacity = 0;
            StartPosition = FormStartPosition.Manual;
            // Created off-screen and hidden; DrawContentExceptionDx moves it next to the marker
            // when it paints.
            this.Location = new Point(-2000, -2000);
            this.Visible = false;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopLevel = true;
            _parent = parent;
            BackColor = Color.Salmon;
            TransparencyKey = Color.Salmon;
            this.DoubleBuffered = true;
            // Overrides the 0 set above, so the label starts at OPACITY_CONTENT.
            Opacity = LineMarkerOverlay.OPACITY_CONTENT;
        }

        private LineMarker _parent;

        Color fillColor = Color.White;
        public Color BackgroundColor
        {
            get
            {
                return fillColor;
            }
            set
            {
                // Repaints only when the color actually changes.
                if (fillColor != value)
                {
                    fillColor = value;
                    Invalidate();
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Records where in the label the press happened; later moves are measured from this
            // grab point.
            if (_parent.DragContent && _parent.Interaction == LineMarkerInteraction.Drag)
            {
                _drag = true;
                _location = e.Location;
            }
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_drag && _parent.Interaction == LineMarkerInteraction.Drag && _parent.DragContent)
            {
                // The new marker position is the current one shifted by the mouse's travel from
                // the grab point. Marker X 200, grabbed at x=15, mouse now at x=25 gives x=210.
                int x = _parent.X + e.X - _location.X;
                int y = _parent.Y + e.Y - _location.Y;

                // Moves that would leave the plot area are dropped rather than clamped.
                if (!_parent.Chart.PlotRect.Contains(x, y)) return;

                _parent.UpdatePosition(new Point(x, y), false, false);
                _parent._position = _parent.PointAt(_parent.X, _parent.Y);
                _parent.gDraw.Invalidate();
                _parent.OnPositionChanged(new PositionChangedEventArgs(_parent.X, _parent.Y));
            }//end if draggable
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _drag = false;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                // Any exception from hit testing, formatting or drawing is caught, and its message
                // is drawn in the label in place of the content.
                base.OnPaint(e);
                DrawContentDx(e.Graphics);
            }
            catch (Exception ex)
            {
                DrawContentExceptionDx(e.Graphics, ex.Message, Color.Red);
            }
        }

        private void DrawContentDx(Graphics g)
        {
            Point p = _parent._point;
            if (p.X == 1 && p.Y == 1)
            {
                return;
            }
            HitTestInfo info;
            // Rotated charts hit-test with MeasureOption.Y and others with MeasureOption.X, so the
            // measured direction follows the chart's orientation.
            if (((IChart)_parent.Chart).IsRotated())
                info = _parent.Chart.HitTest(p, MeasureOption.Y, -1);
            else
                info = _parent.Chart.HitTest(p, MeasureOption.X, -1);
            // With no hit-test result the label is neither repainted nor moved.
            if (info == null) return;
            // HitTestInfo.Format fills the parent's Content string from the hit-test result.
            string data = info.Format(_parent.Content);
            DrawContentExceptionDx(g, data, this.ForeColor);
        }

        private void DrawContentExceptionDx(Graphics g, string text, Color color)
        {
            Size size = TextRenderer.MeasureText(g, text, this.Font);
            // Adds 10 pixels of padding on each side, matching the text origin at (10, 10). Text
            // measured at 80x15 gives a 100x35 label.
            Rectangle rect = new Rectangle(0, 0, size.Width + 20, size.Height + 20);
            // The form is resized and moved from inside its own paint.
            this.Width = rect.Width; this.Height = rect.Height;
            SetLocation(ref rect);
            // SetLocation works in gDraw client coordinates, so the result is converted to screen
            // coordinates for this top-level form.
            this.Location = _parent.gDraw.PointToScreen(rect.Location);
            using (Region clip = _parent.GetPlotRegion(this))
            {
                if (clip == null || !clip.IsEmpty(g))
                {
                    if (clip != null) g.SetClip(clip, CombineMode.Replace);

                    using (SolidBrush b1 = new SolidBrush(BackgroundColor))
                    {
                        g.FillRectangle(b1, ClientRectangle);
                    }

                    using (SolidBrush b2 = new SolidBrush(ForeColor))
                    {
                        g.DrawString(text, this.Font, b2, new Point(10, 10));
                    }
                }
            }
        }

        private void SetLocation(ref Rectangle rect)
        {
            // Half the line width plus a 10-pixel gap keeps the label clear of the lines.
            int offset = _parent.LineWidth / 2;
            Point p = _parent.gDraw.ToClientPoint(_parent._point);
            switch (_parent.Alignment)
            {
                case LineMarkerAlignment.Auto:
                    // Auto puts the label right of the point when there is room to the right, else
                    // left; and above the point when there is room above, else below. While the
                    // label is dragged it always goes right and above. With width 500, p.X 450, a
                    // 100-wide label and offset 1, 50 is not above 111, so X = 450 - 100 - 1 - 10
                    // = 339.
                    if (_drag || _parent.gDraw.Width - p.X > rect.Width + offset + 10)
                        rect.X = p.X + offset + 10;
                    else
                        rect.X = p.X - rect.Width - offset - 10;

                    if (_drag || p.Y > rect.Height + offset + 10)
                        rect.Y = p.Y - rect.Height - offset - 10;
                    else
                        rect.Y = p.Y + offset + 10;
                    break;
                // Bottom and Top pick the horizontal side the same way as Auto, but always place
                // the label below or above the point.
                case LineMarkerAlignment.Bottom:
                    if (_drag || _parent.gDraw.Width - p.X > rect.Width + offset + 10)
                        rect.X = p.X + offset + 10;
                    else
                        rect.X = p.X - rect.Width - offset - 10;

                    rect.Y = p.Y + offset + 10;
                    break;
                case LineMarkerAlignment.Top:
                    if (_drag || _parent.gDraw.Width - p.X > rect.Width + offset + 10)
                        rect.X = p.X + offset + 10;
                    else
                        rect.X = p.X - rect.Width - offset - 10;

                    rect.Y = p.Y - rect.Height - offset - 10;
                    break;
                // Right and Left fix the horizontal side and choose above or below from a test on
                // the marker's vertical position.
                case LineMarkerAlignment.Right:
                    rect.X = p.X + offset + 10;
                    if (_drag || _parent.Y > rect.Height + offset + 10)
                        rect.Y = p.Y - rect.Height - offset - 10;
                    else
                        rect.Y = p.Y + offset + 10;
                    break;
                case LineMarkerAlignment.Left:
                    rect.X = p.X - rect.Width - offset - 10;
                    if (_drag || p.Y > rect.Height - offset + 10)
                        rect.Y = p.Y - rect.Height - offset - 10;
                    else
                        rect.Y = p.Y + offset + 10;
                    break;
                // LeftTop and LeftBottom place the label at a fixed corner with no room checks.
                case LineMarkerAlignment.LeftTop:
                    rect.X = p.X - rect.Width - offset - 10;
                    rect.Y = p.Y - rect.Height - offset - 10;
                    break;
                case LineMarkerAlignment.LeftBottom:
                    rect.X = p.X - rect.Width - offset - 10;
                    rect.Y = p.Y + offset + 10;
                    break;
            }
        }

        bool _drag;
        Point _location;
        protected override bool ShowWithoutActivation
        {
            get
            {
                return true;
            }
        }

        protected override void WndProc(ref Message m)
        {
            // Refusing activation on click keeps focus in the application's active window while
            // the label is clicked or dragged.
            if (m.Msg == WM_MOUSEACTIVATE)
            {
                m.Result = (IntPtr)MA_NOACTIVATE;
                return;
            }
            base.WndProc(ref m);
        }


        const int WM_MOUSEACTIVATE = 0x21;
        const int MA_NOACTIVATE = 3;
    }
}
