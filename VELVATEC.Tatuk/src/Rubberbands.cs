using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;

namespace VELVATEC.Tatuk
{
    /// <summary>
    /// Base of the map rubber bands: follows a mouse drag on a viewer while enabled, draws the outline
    /// reversibly on the screen and raises <see cref="Finished"/> when the button is released.
    /// </summary>
    public abstract class MapRubberbandBase : IDisposable
    {
        private readonly DRAROVEL_ViewerWnd _Viewer;
        private readonly MouseButtons _Button;
        private bool _Dragging;
        private bool _Disposed;

        protected MapRubberbandBase(DRAROVEL_ViewerWnd viewer, MouseButtons button)
        {
            if (viewer == null)
                throw new ArgumentNullException("viewer");
            _Viewer = viewer;
            _Button = button;
            Enabled = true;
            _Viewer.MouseDown += Viewer_MouseDown;
            _Viewer.MouseMove += Viewer_MouseMove;
            _Viewer.MouseUp += Viewer_MouseUp;
        }

        /// <summary>Raised when a drag ends.</summary>
        public event EventHandler Finished;

        /// <summary>Whether drags on the viewer are followed.</summary>
        public bool Enabled { get; set; }

        protected DRAROVEL_ViewerWnd Viewer
        {
            get { return _Viewer; }
        }

        /// <summary>Starts a drag at a point in viewer (client) coordinates.</summary>
        protected abstract void Start(Point point);

        /// <summary>Moves the drag to a point in viewer (client) coordinates.</summary>
        protected abstract void Move(Point point);

        /// <summary>Ends the drag; the result is kept for the Finished handlers.</summary>
        protected abstract void Finish(Point point);

        /// <summary>Draws a closed or open outline reversibly (drawing it twice erases it).</summary>
        protected void DrawReversible(IList<Point> points, bool closed)
        {
            for (int i = 1; i < points.Count; i++)
                ControlPaint.DrawReversibleLine(_Viewer.PointToScreen(points[i - 1]), _Viewer.PointToScreen(points[i]), _Viewer.BackColor);
            if (closed && points.Count > 2)
                ControlPaint.DrawReversibleLine(_Viewer.PointToScreen(points[points.Count - 1]), _Viewer.PointToScreen(points[0]), _Viewer.BackColor);
        }

        /// <summary>A polygon shape of map points, in the viewer's coordinate system.</summary>
        protected DRAROVEL_Shape PolygonFromScreen(IList<Point> points)
        {
            DRAROVEL_ShapePolygon shape = new DRAROVEL_ShapePolygon(DRAROVEL_DimensionType.XY);
            shape.Lock(DRAROVEL_Lock.Extent);
            shape.AddPart();
            foreach (Point point in points)
                shape.AddPoint(_Viewer.ScreenToMap(point));
            shape.Unlock();
            return shape;
        }

        private void Viewer_MouseDown(object sender, MouseEventArgs e)
        {
            if (!Enabled || e.Button != _Button)
                return;
            _Dragging = true;
            Start(e.Location);
        }

        private void Viewer_MouseMove(object sender, MouseEventArgs e)
        {
            if (!_Dragging)
                return;
            Move(e.Location);
        }

        private void Viewer_MouseUp(object sender, MouseEventArgs e)
        {
            if (!_Dragging || e.Button != _Button)
                return;
            _Dragging = false;
            Finish(e.Location);
            EventHandler handler = Finished;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            if (_Disposed)
                return;
            _Disposed = true;
            _Viewer.MouseDown -= Viewer_MouseDown;
            _Viewer.MouseMove -= Viewer_MouseMove;
            _Viewer.MouseUp -= Viewer_MouseUp;
        }
    }

    /// <summary>A rectangle dragged on the map; <see cref="MapRectangle"/> is in viewer (client) pixels.</summary>
    public class MapRectangleRubberband : MapRubberbandBase
    {
        private Point _Start;
        private Rectangle _Current;

        public MapRectangleRubberband(DRAROVEL_ViewerWnd viewer)
            : this(viewer, MouseButtons.Left)
        {
        }

        public MapRectangleRubberband(DRAROVEL_ViewerWnd viewer, MouseButtons button)
            : base(viewer, button)
        {
        }

        /// <summary>The last rectangle dragged, in viewer (client) pixels.</summary>
        public Rectangle MapRectangle { get; private set; }

        protected override void Start(Point point)
        {
            _Start = point;
            _Current = new Rectangle(point, Size.Empty);
        }

        protected override void Move(Point point)
        {
            DrawFrame(_Current);
            _Current = Normalized(_Start, point);
            DrawFrame(_Current);
        }

        protected override void Finish(Point point)
        {
            DrawFrame(_Current);
            _Current = Normalized(_Start, point);
            MapRectangle = _Current;
        }

        private void DrawFrame(Rectangle rect)
        {
            if (rect.Width == 0 && rect.Height == 0)
                return;
            ControlPaint.DrawReversibleFrame(Viewer.RectangleToScreen(rect), Viewer.BackColor, FrameStyle.Dashed);
        }

        private static Rectangle Normalized(Point a, Point b)
        {
            return Rectangle.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X), Math.Max(a.Y, b.Y));
        }
    }

    /// <summary>A circle dragged on the map from its centre; <see cref="LastCircle"/> is its polygon.</summary>
    public class CircleRubberband : MapRubberbandBase
    {
        private const int SEGMENTS = 36;
        private Point _Center;
        private List<Point> _Outline = new List<Point>();

        public CircleRubberband(DRAROVEL_ViewerWnd viewer, MapLayer scratchLayer, MouseButtons button)
            : base(viewer, button)
        {
        }

        /// <summary>The last circle dragged, as a polygon in map coordinates.</summary>
        public DRAROVEL_Shape LastCircle { get; private set; }

        protected override void Start(Point point)
        {
            _Center = point;
            _Outline = new List<Point>();
        }

        protected override void Move(Point point)
        {
            DrawReversible(_Outline, true);
            _Outline = Outline(point);
            DrawReversible(_Outline, true);
        }

        protected override void Finish(Point point)
        {
            DrawReversible(_Outline, true);
            _Outline = Outline(point);
            LastCircle = _Outline.Count > 2 ? PolygonFromScreen(_Outline) : null;
        }

        private List<Point> Outline(Point edge)
        {
            double radius = Math.Sqrt(Math.Pow(edge.X - _Center.X, 2) + Math.Pow(edge.Y - _Center.Y, 2));
            List<Point> points = new List<Point>();
            if (radius < 1)
                return points;
            for (int i = 0; i < SEGMENTS; i++)
            {
                double a = 2 * Math.PI * i / SEGMENTS;
                points.Add(new Point(_Center.X + (int)Math.Round(radius * Math.Cos(a)), _Center.Y + (int)Math.Round(radius * Math.Sin(a))));
            }
            return points;
        }
    }

    /// <summary>A free-hand outline dragged on the map; <see cref="LastLasso"/> is its polygon.</summary>
    public class LassoRubberband : MapRubberbandBase
    {
        private List<Point> _Points = new List<Point>();

        public LassoRubberband(DRAROVEL_ViewerWnd viewer, MapLayer scratchLayer, MouseButtons button)
            : base(viewer, button)
        {
        }

        /// <summary>The last outline dragged, as a polygon in map coordinates.</summary>
        public DRAROVEL_Shape LastLasso { get; private set; }

        protected override void Start(Point point)
        {
            _Points = new List<Point> { point };
        }

        protected override void Move(Point point)
        {
            Point last = _Points[_Points.Count - 1];
            ControlPaint.DrawReversibleLine(Viewer.PointToScreen(last), Viewer.PointToScreen(point), Viewer.BackColor);
            _Points.Add(point);
        }

        protected override void Finish(Point point)
        {
            DrawReversible(_Points, false);
            _Points.Add(point);
            LastLasso = _Points.Count > 2 ? PolygonFromScreen(_Points) : null;
        }
    }
}
