// Stand-in for the shape and clip calls of C1.Util.DX's Direct2D wrappers (the vendor's renderer): ellipses, lines and
// axis-aligned clips, drawn with GDI+ on the target bitmap of the device context (see Direct2D.cs and Drawing2D.cs).
using System.Collections.Generic;
using System.Drawing;

namespace C1.Util.DX
{
    public static class Point2FExtensions
    {
        /// <summary>The squared distance between the two points.</summary>
        public static float DistanceSquared(this Point2F a, Point2F b)
        {
            float dx = a.X - b.X;
            float dy = a.Y - b.Y;
            return dx * dx + dy * dy;
        }
    }
}

namespace C1.Util.DX.Direct2D
{
    public enum AntialiasMode
    {
        PerPrimitive,
        Aliased,
    }

    public struct Ellipse
    {
        public Ellipse(Point2F point, float radiusX, float radiusY)
        {
            Point = point;
            RadiusX = radiusX;
            RadiusY = radiusY;
        }

        public Point2F Point;
        public float RadiusX;
        public float RadiusY;
    }

    public partial class DeviceContext
    {
        private readonly Stack<Region> clips = new Stack<Region>();

        public void FillEllipse(Ellipse ellipse, SolidColorBrush brush)
        {
            if (Drawing != null)
            {
                using (var fill = new SolidBrush(ToGdi(brush.Color)))
                {
                    Drawing.FillEllipse(fill, ellipse.Point.X - ellipse.RadiusX, ellipse.Point.Y - ellipse.RadiusY, 2 * ellipse.RadiusX, 2 * ellipse.RadiusY);
                }
            }
        }

        /// <summary>Draws the outline; the stroke style is not kept (solid lines only).</summary>
        public void DrawEllipse(Ellipse ellipse, SolidColorBrush brush, float strokeWidth, object strokeStyle)
        {
            if (Drawing != null)
            {
                using (var pen = new Pen(ToGdi(brush.Color), strokeWidth))
                {
                    Drawing.DrawEllipse(pen, ellipse.Point.X - ellipse.RadiusX, ellipse.Point.Y - ellipse.RadiusY, 2 * ellipse.RadiusX, 2 * ellipse.RadiusY);
                }
            }
        }

        /// <summary>Draws a line; the stroke style is not kept (solid lines only).</summary>
        public override void DrawLine(Point2F point0, Point2F point1, Brush brush, float strokeWidth = 1f, object strokeStyle = null)
        {
            if (Drawing != null)
            {
                using (var pen = new Pen(ToGdi(((SolidColorBrush)brush).Color), strokeWidth))
                {
                    Drawing.DrawLine(pen, point0.X, point0.Y, point1.X, point1.Y);
                }
            }
        }

        /// <summary>Narrows the clip to the rectangle until the matching PopAxisAlignedClip.</summary>
        public void PushAxisAlignedClip(RectF clip, AntialiasMode mode)
        {
            if (Drawing != null)
            {
                clips.Push(Drawing.Clip);
                Drawing.IntersectClip(new RectangleF(clip.Left, clip.Top, clip.Width, clip.Height));
            }
        }

        public void PopAxisAlignedClip()
        {
            if (Drawing != null && clips.Count > 0)
            {
                using (var previous = clips.Pop())
                {
                    Drawing.Clip = previous;
                }
            }
        }
    }
}
