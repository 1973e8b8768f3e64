using System;

namespace C1.Chart
{
	/// <summary>A point of the chart's drawing surface, in double coordinates.</summary>
	public struct _Point
	{
		public double X;
		public double Y;

		public _Point(double x, double y)
		{
			X = x;
			Y = y;
		}

		public _Point Clone()
		{
			return new _Point(X, Y);
		}

		public static bool operator ==(_Point a, _Point b)
		{
			return a.X == b.X && a.Y == b.Y;
		}

		public static bool operator !=(_Point a, _Point b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return obj is _Point && (_Point)obj == this;
		}

		public override int GetHashCode()
		{
			return X.GetHashCode() ^ Y.GetHashCode();
		}
	}

	/// <summary>A size of the chart's drawing surface, in double units.</summary>
	public struct _Size
	{
		public double Width;
		public double Height;

		public _Size(double width, double height)
		{
			Width = width;
			Height = height;
		}
	}

	/// <summary>A rectangle of the chart's drawing surface: left, top, width and height.</summary>
	public struct _Rect
	{
		public double X;
		public double Y;
		public double Width;
		public double Height;

		public _Rect(double x, double y, double width, double height)
		{
			X = x;
			Y = y;
			Width = width;
			Height = height;
		}

		public double Left
		{
			get { return X; }
			set { X = value; }
		}

		public double Top
		{
			get { return Y; }
			set { Y = value; }
		}

		public double Right
		{
			get { return X + Width; }
		}

		public double Bottom
		{
			get { return Y + Height; }
		}

		/// <summary>The empty rectangle: no position and no size.</summary>
		public static readonly _Rect Empty = new _Rect();

		/// <summary>Grows the rectangle by dx on the left and right and by dy on the top and bottom (negative shrinks it).</summary>
		public void Inflate(double dx, double dy)
		{
			X -= dx;
			Y -= dy;
			Width += 2 * dx;
			Height += 2 * dy;
		}

		/// <summary>True when the point lies inside or on the edge of the rectangle.</summary>
		public bool Contains(double x, double y)
		{
			return x >= X && x <= X + Width && y >= Y && y <= Y + Height;
		}

		/// <summary>The overlap of two rectangles, or Empty when they do not overlap.</summary>
		public _Point Center
		{
			get { return new _Point(X + 0.5 * Width, Y + 0.5 * Height); }
		}

		/// <summary>
		/// Whether this rectangle and the other one overlap (touching edges don't count).
		/// </summary>
		public bool Intersect(_Rect other)
		{
			return other.Left < Right && Left < other.Right && other.Top < Bottom && Top < other.Bottom;
		}

		public static _Rect Intersect(_Rect a, _Rect b)
		{
			double left = Math.Max(a.Left, b.Left), top = Math.Max(a.Top, b.Top);
			double right = Math.Min(a.Right, b.Right), bottom = Math.Min(a.Bottom, b.Bottom);
			if (right < left || bottom < top)
			{
				return Empty;
			}
			return new _Rect(left, top, right - left, bottom - top);
		}

		public static bool operator ==(_Rect a, _Rect b)
		{
			return a.X == b.X && a.Y == b.Y && a.Width == b.Width && a.Height == b.Height;
		}

		public static bool operator !=(_Rect a, _Rect b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return obj is _Rect && (_Rect)obj == this;
		}

		public override int GetHashCode()
		{
			return X.GetHashCode() ^ Y.GetHashCode() ^ Width.GetHashCode() ^ Height.GetHashCode();
		}
	}
}
