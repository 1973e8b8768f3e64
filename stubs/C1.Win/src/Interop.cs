// Stand-in for C1.Win.Interop of the vendor's C1.Win assembly: device-independent geometry in doubles.
using System;

namespace C1.Win.Interop
{
    public struct Point
    {
        public Point(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }

        public double Y { get; set; }

        public System.Drawing.PointF ToPointF()
        {
            return new System.Drawing.PointF((float)X, (float)Y);
        }
    }

    public struct Size
    {
        public Size(double width, double height)
        {
            Width = width;
            Height = height;
        }

        public double Width { get; set; }

        public double Height { get; set; }

        public bool IsEmpty
        {
            get { return Width == 0 && Height == 0; }
        }

        public static readonly Size Empty = new Size();

        public static explicit operator Size(System.Drawing.SizeF size)
        {
            return new Size(size.Width, size.Height);
        }

        public static explicit operator Size(System.Drawing.Size size)
        {
            return new Size(size.Width, size.Height);
        }
    }

    public struct Rect
    {
        public Rect(double x, double y, double width, double height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public Rect(Point location, Size size)
            : this(location.X, location.Y, size.Width, size.Height)
        {
        }

        public double X { get; set; }

        public double Y { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        public double Left
        {
            get { return X; }
        }

        public double Top
        {
            get { return Y; }
        }

        public double Right
        {
            get { return X + Width; }
        }

        public double Bottom
        {
            get { return Y + Height; }
        }

        public Point Location
        {
            get { return new Point(X, Y); }
        }

        public Point TopLeft
        {
            get { return Location; }
        }

        public Size Size
        {
            get { return new Size(Width, Height); }
        }

        public bool IsEmpty
        {
            get { return Width <= 0 || Height <= 0; }
        }

        public static readonly Rect Empty = new Rect();

        public static bool operator ==(Rect a, Rect b) => a.X == b.X && a.Y == b.Y && a.Width == b.Width && a.Height == b.Height;
        public static bool operator !=(Rect a, Rect b) => !(a == b);
        public override bool Equals(object obj) => obj is Rect r && this == r;
        public override int GetHashCode() => X.GetHashCode() ^ Y.GetHashCode() * 3 ^ Width.GetHashCode() * 7 ^ Height.GetHashCode() * 11;
    }
}
