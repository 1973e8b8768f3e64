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
	}
}
