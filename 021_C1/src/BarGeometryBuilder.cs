/*
 * Holds a two-dimensional affine transform as six coefficients and applies it to points and
 * rectangles. Every transform method goes through Mx and My, which compute x' = xx·x + yx·y + bx
 * and y' = xy·x + yy·y + by, so the result depends only on the six fields. Those fields are set by
 * a constructor or by SetIdentity. Array methods either overwrite the caller's array in place or
 * build a new one. TransformRectangle reuses the in-place DataPoint path on its own two-element
 * array.
 */
using System;
using System.Drawing;

class BarGeometryBuilder
{
	/// <summary>
	/// The parameterless constructor keeps these defaults, which form the identity: xx and yy are 1
	/// and the other four fields default to 0.
	/// </summary>
	private double _xx = 1; // Skalierung x-x
	private double _xy;  // Scherung x-y
	private double _yx;  // Scherung y-x
	private double _yy = 1; // Skalierung y-y
	private double _bx;  // Translation x-w
	private double _by;  // Translation y-w

	public BarGeometryBuilder(){}

	/// <summary>
	/// Arguments come in the same order that Elements returns them.
	/// </summary>
	public BarGeometryBuilder(double xx, double xy, double yx, double yy, double bx, double by){
		_xx = xx;
		_xy = xy;
		_yx = yx;
		_yy = yy;
		_bx = bx;
		_by = by;
	}

	public double[] Elements{
		// A new array is built on each call, so writing into it does not change the transform.
		get{ return new double[]{_xx,_xy,_yx,_yy,_bx,_by};}
	}
	
	public double TranslationX{
		get{ return _bx; }
	}
	
	public double TranslationY{
		get{ return _by; }
	}

	public bool IsEqualTo(BarGeometryBuilder mx){
		if( _xx == mx._xx && _xy == mx._xy && _yx == mx._yx &&
			_yy == mx._yy && _bx == mx._bx && _by == mx._by ){
			return true;
		}
		else{
			return false;
		}
	}
	
	public bool IsIdentity{
		get{
			if(_xx == 1 && _xy == 0 && _yx == 0 &&
				_yy == 1 && _bx == 0 && _by == 0){
				return true;
			}
			else{
				return false;
			}
		}
	}
	
	public void SetIdentity(){
		_xx = 1;
		_xy = 0;
		_yx = 0;
		_yy = 1;
		_bx = 0;
		_by = 0;
	}

	public void Reset(){
	}

	/// <summary>
	/// Example: with xx=2, yx=0.5 and bx=10, the point (3,4) maps to 2·3 + 0.5·4 + 10 = 18.
	/// </summary>
	private double Mx(double x, double y){
		return _xx * x + _yx * y + _bx;
	}
	
	private double My(double x, double y){
		return _xy * x + _yy * y + _by;
	}

	/// <summary>
	/// Transforms in place and throws on null. Both new coordinates are computed from the original
	/// values before either is written back.
	/// </summary>
	public void TransformPoints(Point[] points){
		if(points == null){
			throw new System.ArgumentNullException();
		}
		for(int i = 0; i < points.Length; i++){
			double x = Mx(points[i].X, points[i].Y);
			double y = My(points[i].X, points[i].Y);
			// Math.Round uses its default to-even rule at midpoints, so 2.5 becomes 2 and 3.5
			// becomes 4 before the cast to int.
			points[i].X = (int)System.Math.Round(x);
			points[i].Y = (int)System.Math.Round(y);
		}
	}

	public void TransformPointFs(PointF[] points){
		if(points == null){
			throw new System.ArgumentNullException();
		}
		for(int i = 0; i < points.Length; i++){
			float x = (float)Mx(points[i].X, points[i].Y);
			float y = (float)My(points[i].X, points[i].Y);
			points[i].X = x;
			points[i].Y = y;
		}
	}
	
	public void TransformPointDs(DataPoint[] points){
		if(points == null){
			throw new System.ArgumentNullException();
		}
		for(int i = 0; i < points.Length; i++){
			double x = Mx(points[i].X, points[i].Y);
			double y = My(points[i].X, points[i].Y);
			points[i].X = x;
			points[i].Y = y;
		}
	}
	
	/// <summary>
	/// Unlike the in-place methods, this returns null for a null input instead of throwing, and it
	/// leaves the input array unchanged.
	/// </summary>
	public PointF[] TransformToPointFs(DataPoint[] points){
		if(points == null){
			return null;
		}
		PointF[] pfs = (PointF[])Array.CreateInstance(typeof(PointF), 
			points.Length);
		for(int i = 0; i < points.Length; i++){
			pfs[i].X = (float)Mx(points[i].X, points[i].Y);
			pfs[i].Y = (float)My(points[i].X, points[i].Y);				
		}
		return pfs;
	}		
	
	public DataPoint[] TransformToPointDs(DataPoint[] points){
		if(points == null){
			return null;
		}
		DataPoint[] pfs = (DataPoint[])Array.CreateInstance(typeof(DataPoint), 
			points.Length);
		for(int i = 0; i < points.Length; i++){
			pfs[i].X = Mx(points[i].X, points[i].Y);
			pfs[i].Y = My(points[i].X, points[i].Y);				
		}
		return pfs;
	}
	
	/// <summary>
	/// Only the top-left and bottom-right corners are mapped. Min and Abs then rebuild a box with
	/// non-negative size even when a negative scale swaps the corners. Example: with xx=-1 and the
	/// rest identity, (1,0,2,3) maps its corners to (-1,0) and (-3,3), which gives left -3 and
	/// width 2.
	/// </summary>
	public AxisRangePair TransformRectangle(AxisRangePair rect){
		DataPoint[] points = new DataPoint[2];
		points[0] = rect.Location;
		points[1] = new DataPoint(rect.Right, rect.Bottom);
		TransformPointDs(points);
		
		double left = System.Math.Min(points[0].X, points[1].X);
		double top = System.Math.Min(points[0].Y, points[1].Y);
		double width = System.Math.Abs(points[0].X - points[1].X);
		double height = System.Math.Abs(points[0].Y - points[1].Y);

		return new AxisRangePair(left, top, width, height);
	}
	
	public PointF TransformToPointF(DataPoint point){
		float x = (float)Mx(point.X, point.Y);
		float y = (float)My(point.X, point.Y);
		return new PointF(x, y);
	}
}
