using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.Chart;

namespace C1.Win.Chart.Interaction
{
    /// <summary>Which lines a line marker shows.</summary>
    public enum LineMarkerLines
    {
        None,
        Vertical,
        Horizontal,
        Both,
    }

    /// <summary>How the user moves a line marker.</summary>
    public enum LineMarkerInteraction
    {
        None,
        Move,
        Drag,
    }

    /// <summary>Where the content of a line marker sits relative to its point.</summary>
    public enum LineMarkerAlignment
    {
        Auto,
        Right,
        Left,
        Bottom,
        Top,
        LeftTop,
        LeftBottom,
    }

    /// <summary>
    /// Shows horizontal and/or vertical lines over a chart's plot, with the data at the marker point. The
    /// lines are drawn by a transparent overlay window over the chart; the point follows the mouse (Move)
    /// or is dragged (Drag).
    /// </summary>
    public class LineMarker : IDisposable
    {
        readonly FlexChart _chart;
        LineMarkerOverlay _overlay;
        internal Point _point;
        internal PointF _position;
        bool _visible;
        int _x, _y;

        /// <summary>
        /// Initializes a new line marker over the given chart.
        /// </summary>
        public LineMarker(FlexChart chart)
        {
            _chart = chart;
            LineWidth = 1;
            LineColor = Color.Black;
            Lines = LineMarkerLines.Both;
            Interaction = LineMarkerInteraction.Move;
            DragThreshold = 3;
            _chart.SetLineMarker(this);
        }

        /// <summary>Gets the chart.</summary>
        public FlexChart Chart { get { return _chart; } }

        /// <summary>Gets or sets the width of the lines.</summary>
        public int LineWidth { get; set; }

        /// <summary>Gets or sets the color of the lines.</summary>
        public Color LineColor { get; set; }

        /// <summary>Gets or sets which lines are shown.</summary>
        public LineMarkerLines Lines { get; set; }

        /// <summary>Gets or sets how the marker is moved.</summary>
        public LineMarkerInteraction Interaction { get; set; }

        /// <summary>Gets or sets where the content sits.</summary>
        public LineMarkerAlignment Alignment { get; set; }

        /// <summary>Gets or sets the content template, e.g. "{x}: {y}".</summary>
        public string Content { get; set; }

        /// <summary>Gets or sets whether the owner paints the content (Paint event) instead of the label.</summary>
        public bool Background { get; set; }

        /// <summary>Gets or sets whether the content can be dragged.</summary>
        public bool DragContent { get; set; }

        /// <summary>Gets or sets whether dragging a line moves only that line.</summary>
        public bool DragLines { get; set; }

        /// <summary>Gets or sets how near to a line (pixels) a drag starts.</summary>
        public int DragThreshold { get; set; }

        /// <summary>Gets the x coordinate of the marker point (chart pixels).</summary>
        public int X { get { return _x; } }

        /// <summary>Gets the y coordinate of the marker point (chart pixels).</summary>
        public int Y { get { return _y; } }

        /// <summary>Gets the marker point in data coordinates.</summary>
        public PointF Position { get { return _position; } }

        /// <summary>
        /// Gets or sets whether the marker is shown.
        /// </summary>
        public bool Visible
        {
            get { return _visible; }
            set
            {
                if (_visible == value)
                {
                    return;
                }
                _visible = value;
                if (_visible)
                {
                    if (_overlay == null)
                    {
                        _overlay = new LineMarkerOverlay(this);
                    }
                    var r = _chart.RectangleToScreen(_chart.ClientRectangle);
                    _overlay.Bounds = r;
                    _overlay.Show(_chart.FindForm());
                    _overlay.ShowOverlay();
                }
                else if (_overlay != null)
                {
                    _overlay.LabelVisible = false;
                }
                _chart.Invalidate();
            }
        }

        /// <summary>Fires when the marker point moves.</summary>
        public event EventHandler<PositionChangedEventArgs> PositionChanged;

        /// <summary>Fires when the overlay paints, for owner-drawn content (Background set).</summary>
        public event PaintEventHandler Paint;

        internal LineMarkerOverlay gDraw { get { return _overlay; } }

        internal void OnPositionChanged(PositionChangedEventArgs e)
        {
            PositionChanged?.Invoke(this, e);
        }

        internal void OnPaint(PaintEventArgs e)
        {
            Paint?.Invoke(this, e);
        }

        /// <summary>
        /// The marker point for a chart point: the point itself, kept within the plot.
        /// </summary>
        internal Point gPoint(Point p)
        {
            var r = _chart.PlotRect;
            return new Point((int)Math.Max(r.Left, Math.Min(r.Right, p.X)), (int)Math.Max(r.Top, Math.Min(r.Bottom, p.Y)));
        }

        /// <summary>
        /// Moves the marker point; keepX (keepY) leaves that coordinate where it is.
        /// </summary>
        internal void UpdatePosition(Point p, bool keepX, bool keepY)
        {
            if (!keepX) _x = p.X;
            if (!keepY) _y = p.Y;
            _point = new Point(_x, _y);
            _overlay?.Invalidate();
        }

        /// <summary>
        /// The data coordinates of a chart point.
        /// </summary>
        internal PointF PointAt(int x, int y)
        {
            return _chart.PointToData(new PointF(x, y));
        }

        /// <summary>
        /// The plot rectangle as a region in the client coordinates of the given control.
        /// </summary>
        internal Region GetPlotRegion(Control c)
        {
            var r = _chart.PlotRect;
            var screen = _chart.PointToScreen(new Point((int)r.Left, (int)r.Top));
            var local = c.PointToClient(screen);
            return new Region(new RectangleF(local.X, local.Y, r.Width, r.Height));
        }

        /// <summary>
        /// Removes the overlay.
        /// </summary>
        public void Dispose()
        {
            if (_overlay != null)
            {
                _overlay.Dispose();
                _overlay = null;
            }
            _visible = false;
            _chart.SetLineMarker(null);
        }
    }
}
