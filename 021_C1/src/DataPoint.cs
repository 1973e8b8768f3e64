/*
 * Stores a point as two doubles and converts it to and from System.Drawing Point and PointF. An
 * empty point is marked by NaN in both coordinates for doubles and floats, and by Int32.MinValue
 * in both coordinates for integer points. The constructors, ToPoint and ToPointF translate one
 * marker into the other. The static helpers convert whole arrays and compute bounding boxes.
 */
using System;
using System.Drawing;

/// <summary>
/// point of doubles with automatic conversions to and from
/// integer and float points.
/// </summary>
struct DataPoint
{
	
	#region proprietary Property
	/// <summary>
	/// Returns false only when both coordinates equal Int32.MinValue, the marker used by EmptyPoint
	/// and ToPoint. A point with just one such coordinate still counts as valid.
	/// </summary>
	public static bool IsValidPoint(System.Drawing.Point wert)
	{
		return wert.X != System.Int32.MinValue || wert.Y != System.Int32.MinValue;
	}
	#endregion proprietary Property 

	public static bool IsValidPointF(System.Drawing.PointF wert)
	{
		// The same rule applies here and in IsValid and Valid: only a NaN in both coordinates
		// makes a point invalid.
		return !float.IsNaN(wert.X) || !float.IsNaN(wert.Y);
	}

	public static bool IsValid(DataPoint wert)
	{
		return !double.IsNaN(wert._x) || !double.IsNaN(wert._y);
	}

	private bool Valid
	{
		get{ return !double.IsNaN(_x) || !double.IsNaN(_y); }
	}

	/// <summary>
	/// Empty is (NaN, NaN), not (0,0). Origin supplies the zero point, and IsZero tests for it.
	/// </summary>
	public static DataPoint Empty
	{
		get{ return new DataPoint(double.NaN, double.NaN); }
	}

	public static PointF EmptyPointF
	{
		get{ return new PointF(float.NaN, float.NaN); }
	}

	public static Point EmptyPoint
	{
		get{ return new Point(int.MinValue, int.MinValue); }
	}

	public static DataPoint Origin
	{
		get{ return new DataPoint(0, 0); }
	}

	public DataPoint(int X, int Y){
		_x = X;
		_y = Y;
	}

	public DataPoint(float X, float Y){
		_x = X;
		_y = Y;
	}

	public DataPoint(double X, double Y){
		_x = X;
		_y = Y;
	}

	public DataPoint(DataPoint erw){
		_x = erw._x;
		_y = erw._y;
	}

	/// <summary>
	/// A Point carrying the integer marker becomes (NaN, NaN), so an empty point stays empty after
	/// conversion.
	/// </summary>
	public DataPoint(Point erw){
		if(IsValidPoint(erw)){
			_x = erw.X;
			_y = erw.Y;
		}
		else{
			_x = Double.NaN;
			_y = Double.NaN;
		}
	}

	public DataPoint(PointF erw){
		if(IsValidPointF(erw)){
			_x = erw.X;
			_y = erw.Y;
		}
		else{
			_x = Double.NaN;
			_y = Double.NaN;
		}
	}

	private double _x;

	/// <summary>
	/// X-Component of the Vector
	/// </summary>
	public double X
	{
		get{ return _x; }
		set{ _x = value; }
	}

	private double _y;

	/// <summary>
	/// Y-Component of the Vector
	/// </summary>
	public double Y
	{
		get{ return _y; }
		set{ _y = value; }
	}

	public bool IsZero
	{
		get{ return _x == 0 && _y == 0; }
	}

	public void Offset(double ax, double ay){
		_x += ax;
		_y += ay;
	}

	/// <summary>
	/// Uses ==, so a point holding NaN, such as Empty, is never equal to anything, itself included.
	/// </summary>
	public bool IsEqualTo(DataPoint mx){ return (_x == mx._x) && (_y == mx._y); }

	public override int GetHashCode()
	{
		return base.GetHashCode ();
	}

	public override bool Equals(object obj)
	{
		return (obj is DataPoint) && this.IsEqualTo((DataPoint)obj);
	}

	public Point ToPoint(){
		if(Valid){
			// Adding 0.5 and truncating toward zero rounds half up for non-negative values but not
			// for negative ones: 2.5 gives 3, while -2.7 gives (int)(-2.2) = -2.
			return new Point((int)(_x + 0.5), (int)(_y + 0.5)); 
		}
		else{
			return new Point(int.MinValue, int.MinValue);
		}				
	}

	public PointF ToPointF(){
		if(Valid){
			return new PointF((float)_x, (float)_y); 
		}
		else{
			return new PointF(float.NaN, float.NaN);
		}			
	}

	/// <summary>
	/// Length or Distance
	/// </summary>
	public double DistanceTo(DataPoint end){
		double dx = end._x -_x;
		double dy = end._y -_y;
		return System.Math.Sqrt(dx * dx + dy * dy);
	}
			
	public void Add(DataPoint rh){
		_x += rh._x;
		_y += rh._y;
	}

	public void AddPointF(PointF rh){
		_x += rh.X;
		_y += rh.Y;
	}		
	
	public void AddPoint(Point rh){
		_x += rh.X;
		_y += rh.Y;
	}
	
	public void AddSizeD(DoubleSize rh){
		_x += rh.X;
		_y += rh.Y;
	}

	public void AddSizeF(SizeF rh){
		_x += rh.Width;
		_y += rh.Height;
	}

	public void AddSize(Size rh){
		_x += rh.Width;
		_y += rh.Height;
	}
	
	/// <summary>
	/// An empty input array yields null, not an empty array. A null input throws when Length is
	/// read.
	/// </summary>
	public static PointF[] ToPointFArray(DataPoint[] vectors)
	{
		PointF[] points = null;
		int iCount = vectors.Length;
		if(iCount > 0)
		{			
			points = (PointF[])Array.CreateInstance(typeof(PointF), 
				iCount);
			for (int i = 0; i < iCount; i++)
			{
				points [i] = vectors[i].ToPointF();			
			}			
		}
		return points;
	}

	public static DataPoint[] FromPointFArray(PointF[] points)
	{
		DataPoint[] vectors = null;
		int iCount = points.Length;
		if(iCount > 0)
		{			
			vectors = (DataPoint[])Array.CreateInstance(typeof(DataPoint), 
				iCount);
			for (int i = 0; i < iCount; i++)
			{
				// Each element goes through the PointF constructor, so NaN-marked points become
				// (NaN, NaN).
				vectors [i] = new DataPoint(points[i]);			
			}			
		}
		return vectors;
	}

	/// <summary>
	/// calculates the smallest rectangle covering all points
	/// </summary>
	public static RectangleF GetBounds( PointF[] points )
	{
		// Minima start at the largest float and maxima at the smallest, so the first point
		// replaces all four. With an empty array they stay unchanged and the rectangle gets a
		// negative width and height. Comparisons with NaN are false, so NaN coordinates never
		// affect the bounds.
		float minx = Single.MaxValue;
		float maxx = Single.MinValue;
		float miny = Single.MaxValue;
		float maxy = Single.MinValue;

		foreach(PointF p in points)
		{
			if(p.X < minx)
			{
				minx = p.X;
			}
			if(p.Y < miny)
			{
				miny = p.Y;
			}
			if(p.X > maxx)
			{
				maxx = p.X;
			}
			if(p.Y > maxy)
			{
				maxy = p.Y;
			}
		}
		return new RectangleF(minx, miny, maxx-minx, maxy-miny);
	}
	
	/// <summary>
	/// Works like GetBounds, but with doubles. Example: (1,5) and (4,2) give left 1, top 2, width 3
	/// and height 3.
	/// </summary>
	public static AxisRangePair GetBoundsD( DataPoint[] vectors )
	{
		double minx = Double.MaxValue;
		double maxx = Double.MinValue;
		double miny = Double.MaxValue;
		double maxy = Double.MinValue;

		foreach(DataPoint p in vectors)
		{
			if(p.X < minx)
			{
				minx = p.X;
			}
			if(p.Y < miny)
			{
				miny = p.Y;
			}
			if(p.X > maxx)
			{
				maxx = p.X;
			}
			if(p.Y > maxy)
			{
				maxy = p.Y;
			}
		}
		return new AxisRangePair(minx, miny, maxx-minx, maxy-miny);
	}
}
