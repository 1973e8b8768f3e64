using System;
#region Imports

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
#endregion

#region Marker

internal class Marker
{
	#region fields

	private Matrix _matrix;

	private Color _fillColor;
	private int _size;
	private int _bbox;
	private SymbolShape _shape;
	private Brush _faceBrush;
	private Pen _edgePen;
	private Pen _outlinePen;
	private Point[] _path;

	private const float SQRT2 = 1.4142135f;
	private const float SQRT2_2 = 0.70710677f;
	private const float SQRT3 = 1.7320508f;
	private const float SQRT3_2 = 0.57735026f;
	private const float SQRT3_3 = 0.33333334f;

	private Color _lineColor = Color.Empty;
	private int _lineWidth = 1;

	#endregion
	// helper function (for initialization)
	private void Init(SymbolShape shape, Color fillColor, int size, Matrix matrix)
	{
		_shape = shape;
		_fillColor = fillColor;
		_size = size;
		_bbox = size;

		if (matrix != null)
			_matrix = ((Matrix)(matrix.Clone()));
		else
			_matrix = null;
	}

	public void Release()
	{
		if (_matrix != null)
		{
			_matrix.Dispose();
			_matrix = null;
		}
		if (_faceBrush != null)
		{
			_faceBrush.Dispose();
			_faceBrush = null;
		}
		if (_edgePen != null)
		{
			_edgePen.Dispose();
			_edgePen = null;
		}
		if( _outlinePen != null)
		{
			_outlinePen.Dispose();
			_outlinePen = null;
		}
	}

	// constructors
	public Marker()
	{
		this.Init(SymbolShape.None, Color.Black, 0, null);
	}
	public Marker(SymbolShape shape, Color fillColor, int size)
	{
		this.Init(shape, fillColor, size, null);
	}
	public Marker(SymbolShape shape, Color fillColor, int size, Matrix matrix)
	{
		this.Init(shape, fillColor, size, matrix);
	}
	
	internal int ToPixels(float x)
	{
		return NumericHelpers.FloatToInt(x);
	}
	internal int ToPixelsFromDouble(double x)
	{
		return NumericHelpers.DoubleToInt(x);
	}

	public Color FillColor
	{
		get { return _fillColor; }
		set 
		{ 
			if (!_fillColor.Equals(value))
			{
				if(_faceBrush != null){
					_faceBrush.Dispose();
					_faceBrush = null;
				}
				if(_edgePen != null){
					_edgePen.Dispose();
					_edgePen = null;
				}
			}
			_fillColor = value; 
		}
	}

	public Color OutlineColor
	{
		get { return _lineColor; }
		set
		{
			if (!_lineColor.Equals(value) && _outlinePen != null)
			{
					_outlinePen.Dispose();
					_outlinePen = null;
			}
			_lineColor = value;
		}
	}
	public int OutlineWidth
	{
		get { return _lineWidth; }
		set
		{
			if (_lineWidth != value && _outlinePen != null)
			{
				_outlinePen.Width = value;
			}
			_lineWidth = value;
		}
	}

	public int Size
	{
		get { return _size; }
		set 
		{
			if (_size != value)
			{
				_path = null;

				if (_edgePen != null)
				{
					_edgePen.Dispose();
					_edgePen = null;
				}
			}
			_size = value; 
			_bbox = _size; 
		}
	}

	public SymbolShape Shape
	{
		get { return _shape; }
		set 
		{ 
			if (_shape != value)
			{
				_path = null;
			}
			_shape = value; 
		}
	}

	public Matrix Transform
	{
		get { return _matrix; }
		set 
		{ 
			if (value == null)
			{
				_matrix = null;
			}
			else
			{
				_matrix = (Matrix)value.Clone();
			}
			_path = null;
		}
	}

	// ensures pens and brush are initialized and transforms the point, returns false if no
	// shape needs to be drawn (size==0 or shape==None)
	private bool PrepareDrawing(ref PointF p)
	{
		if (_shape == SymbolShape.None || _size == 0)
			return false;
		if (_edgePen == null)
		{
			int val = 1;
			if (_size >= 10)
			{
				val = _size / 10;
			}
			_edgePen = new Pen(_fillColor, val);
		}
		if (_faceBrush == null)
		{
			_faceBrush = new SolidBrush(_fillColor);
			
		}
		if (!_lineColor.IsEmpty &&  _outlinePen == null)
		{
			_outlinePen = new Pen(_lineColor, this._lineWidth);
		}

		if (_matrix != null)
		{
			PointF[] ptf = { p };
			_matrix.TransformPoints(ptf);
			p = ptf[0];
		}
		return true;
	}

	// returns a copy of the cached path moved to the given point
	private Point[] Point3DToPoint(PointF p)
	{
		Point[] path = (Point[])_path.Clone();
		for (int i = 0; i < path.Length; i++)
		{
			path[i].X += (int)global::System.Math.Round(p.X);
			path[i].Y += (int)global::System.Math.Round(p.Y);
		}
		return path;
	}
	internal void DrawCircle(Graphics g, PointF ptf, bool doFill)
	{
		if (!PrepareDrawing(ref ptf))
			return;
		if (_path == null)
		{
			int a = _size + 1 >> 1;
			_path = new Point[] { new Point(-a, -a), new Point(a + a, a + a) };
			_bbox = 2 * a + this.ToPixels(_edgePen.Width / 2.0f);
		}

		int x = (int)global::System.Math.Round(ptf.X);
		int y = (int)global::System.Math.Round(ptf.Y);

		if (_outlinePen == null)
		{
			g.DrawEllipse(_edgePen, _path[0].X + x, _path[0].Y + y, _path[1].X, _path[1].Y);
		}

		if (doFill)
			g.FillEllipse(_faceBrush, _path[0].X + x, _path[0].Y + y, _path[1].X, _path[1].Y);

		if (_outlinePen != null)
		{
			_outlinePen.Alignment = PenAlignment.Outset;
			g.DrawEllipse(_outlinePen, _path[0].X + x, _path[0].Y + y, _path[1].X, _path[1].Y);
			_outlinePen.Alignment = PenAlignment.Center;
		}
	}
	internal void DrawSquare(Graphics g, PointF ptf, bool doFill)
	{
		if (!PrepareDrawing(ref ptf))
			return;
		if (_path == null)
		{
			int a = _size + 1 >> 1;
			_path = new Point[] { new Point(-a, -a), new Point(a + a, a + a) };
			_bbox = 2 * a + this.ToPixels(_edgePen.Width / 2.0f);
		}

		int x = (int)global::System.Math.Round(ptf.X);
		int y = (int)global::System.Math.Round(ptf.Y);

		if (_outlinePen == null)
		{
			g.DrawRectangle(_edgePen, _path[0].X + x, _path[0].Y + y, _path[1].X, _path[1].Y);
		}
		if (doFill)
			g.FillRectangle(_faceBrush, _path[0].X + x, _path[0].Y + y, _path[1].X, _path[1].Y);
		if (_outlinePen != null)
		{
			_outlinePen.Alignment = PenAlignment.Outset;
			g.DrawRectangle(_outlinePen, _path[0].X + x, _path[0].Y + y, _path[1].X, _path[1].Y);
			_outlinePen.Alignment = PenAlignment.Center;
		}
	}
	internal void DrawDiamond(Graphics g, PointF ptf, bool doFill)
	{
		if (!PrepareDrawing(ref ptf))
			return;

		if (_path == null)
		{
			int a = _size + 1 >> 1;
			_path = new Point[]{	new Point(0, -a),
								   new Point(a, 0), 
								   new Point(0, a),
								   new Point(-a, 0) };
			_bbox = 2 * a + this.ToPixels(_edgePen.Width/2.0f);
		}
		Point[] path = this.Point3DToPoint(ptf);
		if (_outlinePen == null)
		{
			g.DrawPolygon(_edgePen, path);
		}
		if (doFill)
			g.FillPolygon(_faceBrush, path);
		if (_outlinePen != null)
		{
			_outlinePen.Alignment = PenAlignment.Outset;
			g.DrawPolygon(_outlinePen, path);
			_outlinePen.Alignment = PenAlignment.Center;
		}
	}
	internal void DrawVerticalLine(Graphics g, PointF ptf)
	{
		if (!PrepareDrawing(ref ptf))
			return;
		if (_path == null)
		{
			int a = _size + 1 >> 1;
			_path = new Point[] {	new Point(0, -a),
								   new Point(0, a) };
			_bbox = 2 * a + this.ToPixels(_edgePen.Width/2.0f);
		}
		Point[] path = this.Point3DToPoint(ptf);
		if (_outlinePen != null)
		{
			// path must has 2 points (impl above).
			DrawOutline(g, path);
			this.DrawSegments(g, path);
		}
		else
			g.DrawLines(_edgePen, path);
	}
	internal void DrawHorizontalLine(Graphics g, PointF ptf)
	{
		if (!PrepareDrawing(ref ptf))
			return;
		if (_path == null)
		{
			int a = _size + 1 >> 1;
			_path = new Point[] {	new Point(-a, 0),
								   new Point(a, 0) };
			_bbox = 2 * a + this.ToPixels(_edgePen.Width / 2.0f);
		}
		Point[] path = this.Point3DToPoint(ptf);
		// path must has 2 points (impl above).
		if (_outlinePen != null)
		{
			this.DrawOutline(g, path);
			this.DrawSegments(g, path);
		}
		else
			g.DrawLines(_edgePen, path);
	}
	internal void DrawPlus(Graphics g, PointF ptf)
	{
		if (!PrepareDrawing(ref ptf))
			return;
		if (_path == null)
		{
			int a = _size + 1 >> 1;
			_path = new Point[] {	new Point(-a, 0),
								   new Point(a, 0),
								   new Point(0, -a),
								   new Point(0, a)				};
			_bbox = 2 * a + this.ToPixels(_edgePen.Width/2.0f);
		}
		Point[] path = this.Point3DToPoint(ptf);
		if (_outlinePen != null)
		{
			DrawOutlineSegment(g, path[0], path[1]);
			DrawOutlineSegment(g, path[2], path[3]);

			this._edgePen.StartCap = LineCap.Square;
			this._edgePen.EndCap = LineCap.Square;

			g.DrawLine(this._edgePen, path[0], path[1]);
			g.DrawLine(this._edgePen, path[2], path[3]);

			this._edgePen.StartCap = LineCap.Flat;		// reset LineCap.
			this._edgePen.EndCap = LineCap.Flat;
		}
		else
		{
			g.DrawLine(_edgePen, path[0], path[1]);
			g.DrawLine(_edgePen, path[2], path[3]);
		}
	}
	internal void DrawCross(Graphics g, PointF ptf)
	{
		if (!PrepareDrawing(ref ptf))
			return;
		if (_path == null)
		{
			const float f45 = 0.70710677f; // SQRT2_2

			int c = (int)((_size + 1 >> 1) * f45);
			_path = new Point[] {	new Point(-c, -c),
								   new Point(c, c),
								   new Point(-c, c),
								   new Point(c, -c)				};
			_bbox = 2 * c + this.ToPixels(_edgePen.Width / 2.0f);
		}
		Point[] path = this.Point3DToPoint(ptf);
		if (_outlinePen != null)
		{
			DrawOutlineSegment(g, path[0], path[1]);
			DrawOutlineSegment(g, path[2], path[3]);

			this._edgePen.StartCap = LineCap.Square;
			this._edgePen.EndCap = LineCap.Square;

			g.DrawLine(this._edgePen, path[0], path[1]);
			g.DrawLine(this._edgePen, path[2], path[3]);

			this._edgePen.StartCap = LineCap.Flat;		// reset LineCap.
			this._edgePen.EndCap = LineCap.Flat;
		}
		else
		{
			g.DrawLine(this._edgePen, path[0], path[1]);
			g.DrawLine(this._edgePen, path[2], path[3]);
		}
	}
	internal void DrawAsterisk(Graphics g, PointF ptf)
	{
		if (!PrepareDrawing(ref ptf))
			return;
		if (_path == null)
		{
			int a = _size + 1 >> 1;
			int b = this.ToPixels(a * SQRT2_2); // -----SQRT2_2 = 1/sqrt(2) = cos(45)

			_path = new Point[] {	new Point(    -a,      0),
								       new Point(     a,      0),
								       new Point(     0,     -a),
								       new Point(     0,      a),
								       new Point(    -b,     -b),
								       new Point(     b,      b),
								       new Point(-b, b),
								       new Point( b, -b) 			};
			_bbox = 2 * a + this.ToPixels(_edgePen.Width / 2.0f);
		}
		Point[] path = this.Point3DToPoint(ptf);
		if (_outlinePen != null)
		{
			DrawOutlineSegment(g, path[0], path[1]);
			DrawOutlineSegment(g, path[2], path[3]);
			DrawOutlineSegment(g, path[4], path[5]);
			DrawOutlineSegment(g, path[6], path[7]);
			
			this._edgePen.StartCap = LineCap.Square;
			this._edgePen.EndCap = LineCap.Square;

			g.DrawLine(this._edgePen, path[0], path[1]);
			g.DrawLine(this._edgePen, path[2], path[3]);
			g.DrawLine(this._edgePen, path[4], path[5]);
			g.DrawLine(this._edgePen, path[6], path[7]);

			this._edgePen.StartCap = LineCap.Flat;		// reset LineCap.
			this._edgePen.EndCap = LineCap.Flat;
		}
		else
		{
			g.DrawLine(this._edgePen, path[0], path[1]);
			g.DrawLine(this._edgePen, path[2], path[3]);
			g.DrawLine(this._edgePen, path[4], path[5]);
			g.DrawLine(this._edgePen, path[6], path[7]);
		}
	}

	internal void DrawTriangle(Graphics g, PointF ptf, bool doFill, bool inverted)
	{
		if (!PrepareDrawing(ref ptf))
			return;
		if (_path == null)
		{
			int htm = this.ToPixelsFromDouble(_size*SQRT3_3 + .5);
			int w2 = this.ToPixelsFromDouble(_size*SQRT3_2 + .5);

			if (inverted)
				htm = -htm;

			_path = new Point[]{	new Point(0, -(htm + htm)),
								   new Point(w2, htm),
								   new Point(-w2, htm)	};

			_bbox = 3 * global::System.Math.Abs(htm) + this.ToPixels(_edgePen.Width / 2.0f);
		}
		Point[] path = this.Point3DToPoint(ptf);
		if (_outlinePen == null)
		{
			g.DrawPolygon(_edgePen, path);
		}
		if (doFill)
			g.FillPolygon(_faceBrush, path);
		if (_outlinePen != null)
		{
			_outlinePen.Alignment = PenAlignment.Outset;
			g.DrawPolygon(_outlinePen, path);
			_outlinePen.Alignment = PenAlignment.Center;
		}
	}

	internal int Extent
	{
		get { return _bbox; }
	}

	/// <summary>
	/// Draws the shape described by this object at the specified data point.
	/// </summary>
	/// <param name="g">The <see cref="Graphics"/> object where the data point is drawn.</param>
	/// <param name="pt">The location where the data point is drawn, specified as
	/// floating point coordinates.</param>
	public void Draw(Graphics g, PointF pt)
	{
		// check for good width
		if (_lineWidth > _size)
			_lineWidth = _size;

		// delegate each shape to separate method
		switch (_shape)
		{
			case SymbolShape.FilledBox:
				DrawSquare(g, pt, true);
				break;
			case SymbolShape.FilledCircle:
				DrawCircle(g, pt, true);
				break;
			case SymbolShape.OpenCircle:
				DrawCircle(g, pt, false);
				break;
			case SymbolShape.FilledTriangle:
				DrawTriangle(g, pt, true, false);				// filled(true), upright(false)
				break;
			case SymbolShape.FilledInvertedTriangle:
				DrawTriangle(g, pt, true, true);				// filled(true), inverted(true)
				break;
			case SymbolShape.OpenTriangle:
				DrawTriangle(g, pt, false, false);				// open(false), upright(false)
				break;
			case SymbolShape.OpenInvertedTriangle:
				DrawTriangle(g, pt, false, true);				// open(false), inverted(true)
				break;
			case SymbolShape.OpenBox:
				DrawSquare(g, pt, false);						// open(false)
				break;
			case SymbolShape.Star:
				DrawAsterisk(g, pt);
				break;
			case SymbolShape.OpenDiamond:
				DrawDiamond(g, pt, false);
				break;
			case SymbolShape.FilledDiamond:
				DrawDiamond(g, pt, true);
				break;
			case SymbolShape.VerticalLine:
				DrawVerticalLine(g, pt);
				break;
			case SymbolShape.HorizontalLine:
				DrawHorizontalLine(g, pt);
				break;
			case SymbolShape.Plus:
				DrawPlus(g, pt);
				break;
			case SymbolShape.Cross:
				DrawCross(g, pt);
				break;
		};
	}
	public void Draw(Graphics g, Point pt)
	{
		PointF ptf = new PointF(pt.X, pt.Y);
		Draw(g, ptf);
	}

	internal void DrawOutline(Graphics g, Point[] p)
	{
		float w2 = _outlinePen.Width;
		_outlinePen.StartCap = LineCap.Square;
		_outlinePen.EndCap = LineCap.Square;
		_outlinePen.Width = w2*2 + _edgePen.Width;
		g.DrawLines(_outlinePen, p);
		_outlinePen.Width = w2;
		_outlinePen.StartCap = LineCap.Flat;
		_outlinePen.EndCap = LineCap.Flat;
	}

	internal void DrawOutlineSegment(Graphics g, Point a, Point b)
	{
		this.DrawOutline(g, new Point[] { a, b });
	}

	internal void DrawSegments(Graphics g, Point[] p)
	{
		_edgePen.StartCap = LineCap.Square;
		_edgePen.EndCap = LineCap.Square;
		g.DrawLines(this._edgePen, p);
		_edgePen.StartCap = LineCap.Flat;
		_edgePen.EndCap = LineCap.Flat;
	}
	internal void DrawSegment(Graphics g, Point a, Point b)
	{

		DrawSegments(g, new Point[] { a, b });
	}
}
#endregion
