using System.Drawing;

/// <summary>
/// Für Rectangles. Wandelt automatisch zurück und her
/// </summary>
struct AxisRangePair
{
	public AxisRangePair(double x, double y, double w, double h){
		_x = x;
		_y = y;
		_w = w;
		_h = h;
	}
			
	public AxisRangePair(Rectangle erw){
		_x = erw.X;
		_y = erw.Y;
		_w = erw.Width;
		_h = erw.Height;
	}

	public AxisRangePair(RectangleF erw){
		_x = erw.X;
		_y = erw.Y;
		_w = erw.Width;
		_h = erw.Height;
	}

	public AxisRangePair(AxisRangePair erw){
		_x = erw._x;
		_y = erw._y;
		_w = erw._w;
		_h = erw._h;
	}

	public AxisRangePair(DataPoint orig, DoubleSize size){
		_x = orig.X;
		_y = orig.Y;
		_w = size.X;
		_h = size.Y;
	}

	/// <summary>
	/// Empty is the all-zero rectangle, and IsEmpty tests exactly that, so a zero-size rectangle
	/// elsewhere does not count as empty.
	/// </summary>
	public static AxisRangePair Empty
	{
		get{ return new AxisRangePair(0,0,0,0); }
	}

	private double _x;

	/// <summary>
	/// X-Component of the Vector
	/// </summary>
	public double X{
		get{ return _x; }
		set{ _x = value; }
	}

	private double _y;

	/// <summary>
	/// Y-Component of the Vector
	/// </summary>
	public double Y{
		get{ return _y; }
		set{ _y = value; }
	}

	private double _w;

	public double Width{
		get{ return _w; }
		set{ _w = value; }
	}

	private double _h;

	public double Height{
		get{ return _h; }
		set{ _h = value; }
	}

	// Setting an edge moves only that edge; the opposite edge stays where it is.
	public double Left{
		get{ return _x; }
		set{ _w += _x - value; _x = value; }
	}

	public double Top{
		get{ return _y; }
		set{ _h += _y - value; _y = value; }
	}

	public double Right{
		get{ return _x + _w; }
		set{ _w = value - _x; }
	}

	public double Bottom{
		get{ return _y + _h; }
		set{ _h = value - _y; }
	}

	public bool IsEmpty{
		get{ return _x == 0 && _y == 0 && _w == 0 && _h == 0; }
	}

	public DataPoint Location{
		get{ return new DataPoint(_x, _y); }
	}

	public DoubleSize Size{
		get{ return new DoubleSize(_w, _h); }
	}

	/// <summary>
	/// Each side moves outward by the amount: Inflate(2, 3) on (10, 10, 5, 5) gives (8, 7, 9, 11).
	/// </summary>
	public void Inflate(double dw, double dh){
		_x -= dw;
		_w += dw + dw;
		_y -= dh;
		_h += dh + dh;
	}

	public void InflateBySize(DoubleSize size){
		Inflate (size.X, size.Y);
	}

	public void Translate(double dx, double dy){
		_x += dx;
		_y += dy;
	}

	public void TranslateByPoint(DataPoint offset){
		Translate (offset.X, offset.Y);
	}

	public bool IsEqualTo(AxisRangePair mx){ 
		return (_x == mx._x) && (_y == mx._y) && (_w == mx._w) && (_h == mx._h);
	}

	public override int GetHashCode()
	{
		return base.GetHashCode ();
	}

	public override bool Equals(object obj)
	{
		return (obj is AxisRangePair) && this.IsEqualTo((AxisRangePair)obj);
	}

	public Rectangle ToRectangle(){
		return new Rectangle(Location.ToPoint(), Size.ToSize()); 
	}

	public RectangleF ToRectangleF(){
		return new RectangleF(Location.ToPointF(), Size.ToSizeF()); 
	}

	public bool ContainsCoords(double px, double py){
		// Edges are inclusive, so points on the border count as contained; a negative width or
		// height puts Right before Left or Bottom above Top, and then nothing is contained.
		return (px >= Left && px <= Right) && (py >= Top && py <= Bottom);
	}

	public bool ContainsPoint(DataPoint o){
		return ContainsCoords(o.X, o.Y);
	}

	/// <summary>
	/// see, wether this vector completely contains other vector
	/// </summary>
	/// <param name="o"></param>
	/// <returns></returns>
	public bool ContainsRectangle(AxisRangePair o){
		// All four corners inside is enough, because a rectangle's interior lies between its
		// corners.
		return ContainsCoords(o.Left, o.Top) && ContainsCoords(o.Right, o.Top) &&
			ContainsCoords(o.Left, o.Bottom) && ContainsCoords(o.Right, o.Bottom);
	}

	/// <summary>
	/// see, wether this vector cuts other vector
	/// </summary>
	/// <param name="o"></param>
	/// <returns></returns>
	public bool IntersectsWith(AxisRangePair o){
		// Edges are inclusive; true means the two rectangles overlap or touch on both axes.
		return (o.Left <= Right && o.Right >= Left) && (o.Top <= Bottom && o.Bottom >= Top);
	}

	/// <summary>
	/// intersection cut
	/// </summary>
	/// <param name="o">the other vector</param>
	/// <returns></returns>
	public AxisRangePair Intersect(AxisRangePair o){
		// Starts as the all-zero rectangle, which is what comes back when no branch finds an
		// overlap.
		AxisRangePair r = Empty;
		// Each branch takes the larger Left and larger Top as the origin and then clips at the
		// smaller Right and Bottom. Example: this (0, 0, 10, 10) and o (5, -2, 10, 6) give (5, 0,
		// 5, 4).
		if(o.Left >= Left){
			if(o.Left <= Right){
				if(o.Top >= Top){
					if(o.Top <= Bottom){
						// p1 = o.Left o.Top
						r._x = o.Left;
						r._y = o.Top;
						if(o.Right <= Right){
							r._w = o.Width;
						}
						else{
							r._w = Right - r._x;
						}
						if(o.Bottom <= Bottom){
							r._h = o.Height;
						}
						else{
							r._h = Bottom - r._y;
						}
					}
				}
				else if(o.Bottom >= Top){
					// p1 = o.Left Top
					r._x = o.Left;
					r._y = Top;
					if(o.Right <= Right){
						r._w = o.Width;
					}
					else{
						r._w = Right - r._x;
					}
					// The origin here is already Top, so when o reaches past Bottom the result
					// spans this rectangle's full height.
					if(Bottom <= o.Bottom){
						r._h = Height;
					}
					else{
						r._h = o.Bottom - r._y;
					}
				}
			}
		}
		else if(o.Right >= Left){
			if(o.Top >= Top){
				if(o.Top <= Bottom){
					// p1 = Left o.Top
					r._x = Left;
					r._y = o.Top;
					if(o.Right >= Right){
						r._w = Width;
					}
					else{
						r._w = o.Right - r._x;
					}
					if(o.Bottom <= Bottom){
						r._h = o.Height;
					}
					else{
						r._h = Bottom - r._y;
					}
				}
			}
			else if(o.Bottom >= Top){
				// p1 = Left Top
				r._x = Left;
				r._y = Top;
				if(o.Right >= Right){
					r._w = Width;
				}
				else{
					r._w = o.Right - r._x;
				}
				if(Bottom <= o.Bottom){
					r._h = Height;
				}
				else{
					r._h = o.Bottom - r._y;
				}
			}
		}
		return r;
	}
}
