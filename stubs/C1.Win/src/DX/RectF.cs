// Stand-in for C1.Util.DX.RectF of the vendor's DirectX wrappers: a rectangle in floats, kept as its four edges
// (left, top, right, bottom) the way Direct2D keeps it; the constructor takes left, top, width and height.
namespace C1.Util.DX
{
    public struct RectF
    {
        public static readonly RectF Empty = new RectF();

        public RectF(float left, float top, float width, float height)
        {
            Left = left;
            Top = top;
            Right = left + width;
            Bottom = top + height;
        }

        public RectF(float width, float height)
            : this(0, 0, width, height)
        {
        }

        public float Left { get; set; }

        public float Top { get; set; }

        public float Right { get; set; }

        public float Bottom { get; set; }

        /// <summary>The left edge; moving it keeps the width.</summary>
        public float X
        {
            get { return Left; }
            set { Right += value - Left; Left = value; }
        }

        /// <summary>The top edge; moving it keeps the height.</summary>
        public float Y
        {
            get { return Top; }
            set { Bottom += value - Top; Top = value; }
        }

        public float Width
        {
            get { return Right - Left; }
            set { Right = Left + value; }
        }

        public float Height
        {
            get { return Bottom - Top; }
            set { Bottom = Top + value; }
        }

        /// <summary>
        /// Gets whether the rectangle covers some area.
        /// </summary>
        public bool HasSpace
        {
            get { return Width > 0 && Height > 0; }
        }

        public Point2F Center
        {
            get { return new Point2F((Left + Right) / 2f, (Top + Bottom) / 2f); }
        }

        /// <summary>Widens each side by dx and dy (narrows it when they are negative).</summary>
        public void Inflate(float dx, float dy)
        {
            Left -= dx;
            Right += dx;
            Top -= dy;
            Bottom += dy;
        }

        public C1.Win.Interop.Rect ToRect()
        {
            return new C1.Win.Interop.Rect(Left, Top, Width, Height);
        }

        /// <summary>A copy of the rectangle moved by dx and dy.</summary>
        public static RectF Offset(RectF rect, float dx, float dy)
        {
            rect.Offset(dx, dy);
            return rect;
        }

        public void Offset(float dx, float dy)
        {
            Left += dx;
            Right += dx;
            Top += dy;
            Bottom += dy;
        }

        public void Scale(float factor)
        {
            Left *= factor;
            Top *= factor;
            Right *= factor;
            Bottom *= factor;
        }

        /// <summary>Cuts the rectangle to the other one (with no check for an empty result).</summary>
        public void IntersectFast(ref RectF other)
        {
            if (other.Left > Left) Left = other.Left;
            if (other.Top > Top) Top = other.Top;
            if (other.Right < Right) Right = other.Right;
            if (other.Bottom < Bottom) Bottom = other.Bottom;
        }

        public bool Contains(float x, float y)
        {
            return x >= Left && x < Right && y >= Top && y < Bottom;
        }
    }
}
