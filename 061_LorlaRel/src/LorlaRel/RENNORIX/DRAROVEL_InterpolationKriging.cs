/*
 * Estimates each grid cell by ordinary kriging from vector point values, using the model in
 * Semivariance. buildSystem fills an (n+1)×(n+1) matrix of pairwise semivariances bordered by
 * ones. Generate inverts that matrix and multiplies the inverse into the value vector, and each
 * cell's estimate is the dot product of the result with the cell-to-point semivariances. In global
 * mode one system serves every cell; in windowed mode the list and system are rebuilt only when a
 * cell's nearby points differ from the current list. All helpers share a KrigingContext, so
 * buildSystem must run before the per-cell loop reads vvg and vev.
 */
namespace LorlaRel.RENNORIX;

using System;
using System.Drawing;


using LorlaRel.RTL;

/// <summary>
/// Kriging interpolation of vector point values into a grid layer.
/// </summary>
public class DRAROVEL_InterpolationKriging : DRAROVEL_VectorToGridAbstract
{
	internal bool windowed;
	internal int minPoints;
	internal int maxPoints;
	internal double radius;
	internal DRAROVEL_SemivarianceAbstract semivariance;

	internal int fget_MinPoints()
	{
		return minPoints;
	}

	/// <summary>
	/// Values under 2 are ignored, and MaxPoints is raised to keep MinPoints ≤ MaxPoints; with both
	/// at 4, setting 6 makes both 6.
	/// </summary>
	internal void fset_MinPoints( int _v )
	{
		if ( _v < 2 )
			return;

		minPoints = _v;
		if ( maxPoints < _v )
			maxPoints = _v;
	}

	internal int fget_MaxPoints()
	{
		return maxPoints;
	}

	/// <summary>
	/// Values under 2 are ignored, and MinPoints is lowered when it would exceed the new maximum.
	/// </summary>
	internal void fset_MaxPoints( int _v )
	{
		if ( _v < 2 )
			return;

		maxPoints = _v;
		if ( minPoints > _v )
			minPoints = _v;
	}

	internal double fget_Radius()
	{
		return radius;
	}

	internal void fset_Radius( double _v )
	{
		if ( _v > 0 )
			radius = _v;
	}

	internal DRAROVEL_SemivarianceAbstract fget_Semivariance()
	{
		return semivariance;
	}

	/// <summary>
	/// A null model is ignored; otherwise the current model is freed before the new one is stored,
	/// and doDestroy frees it again.
	/// </summary>
	internal void fset_Semivariance( DRAROVEL_SemivarianceAbstract _v )
	{
		if ( _v != null )
		{
			object t_semivariance = semivariance ; 
			LorlaRel.RTL.__Global.FreeObject( ref t_semivariance ) ; semivariance = (DRAROVEL_SemivarianceAbstract)t_semivariance ;
			semivariance = _v;
		}
	}

	/// <inheritdoc/>
	protected internal override void doDestroy()
	{
		object t_semivariance = semivariance ; 
			LorlaRel.RTL.__Global.FreeObject( ref t_semivariance ) ; semivariance = (DRAROVEL_SemivarianceAbstract)t_semivariance ;
		base.doDestroy();
	}

	/// <summary>
	/// Default constructor for the class.
	/// </summary>
	public DRAROVEL_InterpolationKriging(  )
		: base()
	{
		windowed       = true;
		minPoints      = 4;
		maxPoints      = 4;
		radius   = 1;
		// This is assigned through the property, so the setter's freeing rule applies.
		Semivariance = new DRAROVEL_SemivariancePowerLaw();
	}

	/// <inheritdoc/>
	public override void Generate( DRAROVEL_LayerVector          _src,
									DRAROVEL_Extent               _srcext,
									string                  _srcfld,
									DRAROVEL_LayerPixel           _dst,
									DRAROVEL_Extent               _dstext
								)
	{
		DRAROVEL_InterpolationKriging __old6 = this;
		KrigingContext locals = new KrigingContext();
		DRAROVEL_Extent srcext;
		DRAROVEL_LayerPixelLock gridp;
		global::Internal.ShapePointListStub srclst;
		bool b;
		float val, minval, maxval;
		int j, i, n;
		long m1;
		bool needstop;

		locals.fg = this;
		locals._dst = _dst;
		base.Generate(_src, _srcext, _srcfld, locals._dst, _dstext);
		minval = 3.4e+38f;
		maxval = -3.4e+38f;
		gridp = locals._dst.LockPixels(_dstext, locals._dst.CS, true);
		locals.lst = new global::Internal.ShapePointListStub(__old6.Coordinate, _srcfld);
		// The cell count sizes the progress event.
		m1 = (long)(((gridp.Bounds.Bottom - gridp.Bounds.Top + 1) * (gridp.Bounds.Right - gridp.Bounds.Left + 1)));

		busyEventManager.StartEvent( LorlaRel.RENNORIX.__Global._rsrc( __Global.GIS_RS_BUSY_INTERPOLATION_KRIGING ),
						m1,
						null
		              );
		try
		{
			// Global mode fits the model to all points, then builds and inverts the system once.
			// Any failure returns with the grid unwritten.
			if ( ! __old6.Windowed )
			{
				locals.lst.Populate(_src, locals._dst, _dstext);
				if ( locals.lst.Count == 0 )
					return;

				if ( ! __old6.Semivariance.Prepare( locals.lst ) )
					return;

 			    buildSystem( ref locals );

				if ( ! locals.mvg.Invert() )
					return;

				// vev now holds the inverse times the values, Lagrange slot included, so each cell
				// needs only a dot product.
				locals.vev = locals.mvg.Multiply( locals.vev );
			}
			else
				locals.mvg = null;

			for ( j = gridp.Bounds.Top; j <= gridp.Bounds.Bottom; j++ )
			{
				for ( i = gridp.Bounds.Left; i <= gridp.Bounds.Right; i++ )
				{
					needstop = busyEventManager.PushEvent();
					if ( needstop )
						return;

					locals.pt = gridp.RasterToMap( LorlaRel.RTL.__Global.Point( i, j ),
						locals._dst.CS
                                                );

					if ( __old6.Windowed )
					{
						srcext = __Global.GisExtent( locals.pt.X - __old6.Radius,
												   locals.pt.Y - __old6.Radius,
												   locals.pt.X + __old6.Radius,
												   locals.pt.Y + __old6.Radius
												 );
						// The candidate list is capped at MaxPoints through Threshold, then
						// trimmed by Limit to points within Radius of the cell.
						srclst = new global::Internal.ShapePointListStub(__old6.Coordinate, _srcfld);
						srclst.Threshold = __old6.MaxPoints;
						srclst.Populate(_src, locals._dst, srcext);
						srclst.Limit(locals.pt, __old6.Radius);

						// When the nearby points match the current list, the inverted system is
						// reused and the new list freed; otherwise the new list replaces the old
						// one.
						b = locals.lst.IsSameAs(srclst);
						if ( b )
						{
							object t_srclst = srclst ;
							LorlaRel.RTL.__Global.FreeObject( ref t_srclst ) ; srclst = (global::Internal.ShapePointListStub)t_srclst ;
						}
						else
						{
							object t_locals_lst = locals.lst ;
							LorlaRel.RTL.__Global.FreeObject( ref t_locals_lst ) ; locals.lst = (global::Internal.ShapePointListStub)t_locals_lst ;
							locals.lst = srclst;
						}

						// With too few points the cell gets the empty value; the replaced list is
						// kept for the next cell's comparison.
						if ( locals.lst.Count < __old6.MinPoints )
						{
							gridp.Grid[j][i] = emptyValue( ref locals ) ;
							continue;
						}

						// The old matrix is freed before buildSystem allocates a new one.
						if ( ! b )
						{
							object t_locals_mvg = locals.mvg ;
							LorlaRel.RTL.__Global.FreeObject( ref t_locals_mvg ) ; locals.mvg = (DRAROVEL_SquareMatrix)t_locals_mvg ;
						}

						if ( ! b )
						{
							if ( ! __old6.Semivariance.Prepare( locals.lst ) )
							{
								gridp.Grid[j][i] = emptyValue( ref locals ) ;
								continue;
							}
							buildSystem( ref locals );

							if ( ! locals.mvg.Invert() )
							{
								gridp.Grid[j][i] = emptyValue( ref locals ) ;
								continue;
							}
							locals.vev = locals.mvg.Multiply( locals.vev );
						}
					}

					// vvg has Count+1 slots: slot k < Count holds the semivariance between the
					// cell point (index −1) and point k, and slot Count is 1 from variogram's
					// extra row.
					n = locals.lst.Count;
					for ( int __l = 0 ; __l <= n ; __l++ )
					{
						locals.vvg[__l] = variogram( ref locals,
						 					 -1 , __l
			                ) ;
					}
					val = (float)__Global.GisDotProduct( locals.vvg, locals.vev );

					gridp.Grid[j][i] = val;
					minval = LorlaRel.RTL.__Global.Min( minval, val );
					maxval = LorlaRel.RTL.__Global.Max( maxval, val );
				}
			}
		}
		finally
		{
			// This runs on every exit, including early returns and stop requests, and releases the
			// matrix and list before unlocking the grid.
			locals._dst.MinHeight = minval;
			locals._dst.MaxHeight = maxval;
			busyEventManager.EndEvent();

			object t_locals_mvg = locals.mvg ;
			LorlaRel.RTL.__Global.FreeObject(ref t_locals_mvg) ; locals.mvg = (DRAROVEL_SquareMatrix)t_locals_mvg ;

			object t_locals_lst = locals.lst ;
			LorlaRel.RTL.__Global.FreeObject(ref t_locals_lst) ; locals.lst = (global::Internal.ShapePointListStub)t_locals_lst;

			locals._dst.UnlockPixels(ref gridp);
		}
	}

	public bool Windowed
	{
		get { return windowed; }
		set { windowed = value; }
	}

	public int MinPoints
	{
		get { return fget_MinPoints(); }
		set { fset_MinPoints( value ); }
	}

	public int MaxPoints
	{
		get { return fget_MaxPoints(); }
		set { fset_MaxPoints( value ); }
	}

	public double Radius
	{
		get { return fget_Radius(); }
		set { fset_Radius( value ); }
	}

	public DRAROVEL_SemivarianceAbstract Semivariance
	{
		get { return fget_Semivariance(); }
		set { fset_Semivariance( value ); }
	}

	#region private
	/// <summary>
	/// Index −1 means the cell point and index Count the extra row and column: pairs with Count
	/// give 1, and the corner and every diagonal give 0. Other pairs use the model at their
	/// distance.
	/// </summary>
	internal static double variogram( ref DRAROVEL_InterpolationKriging.KrigingContext a, int _i1, int _i2 )
	{
		DRAROVEL_Point pt1;
		DRAROVEL_Point pt2;
		double dist;
		double result = 0 ;
		if ( ( _i1 == a.lst.Count ) || ( _i2 == a.lst.Count ) )
		{
			if ( _i1 == _i2 )
				result = 0;
			else
				result = 1;
		}
		else if ( _i1 == _i2 )
			result = 0;
		else
		{
			if ( _i1 == -1 )
				pt1 = a.pt;
			else
				pt1 = a.lst[_i1];

			if ( _i2 == -1 )
				pt2 = a.pt;
			else
				pt2 = a.lst[_i2];

			dist = __Global.GisPoint2Point( pt1, pt2) ;
			result = a.fg.Semivariance.Calculate( dist );
		}
		return result ;
	}

	/// <summary>
	/// Returns DefaultValue when UseDefaultValue is set, else the layer's NoDataValue.
	/// </summary>
	internal static float emptyValue( ref DRAROVEL_InterpolationKriging.KrigingContext a )
	{
		float result;
		if ( a.fg.UseDefaultValue )
			result = a.fg.DefaultValue;
		else
			result = a._dst.NoDataValue;
		return result ;
	}

	/// <summary>
	/// Builds the symmetric system by computing the upper triangle and mirroring it; for two points
	/// it is [[0,γ,1],[γ,0,1],[1,1,0]], with γ the model value at their distance. vvg and vev are
	/// resized here to Count+1, matching the current list.
	/// </summary>
	internal static void buildSystem( ref DRAROVEL_InterpolationKriging.KrigingContext a )
	{
		int i1, i2;
		System.Array.Resize<double>( ref a.vvg, a.lst.Count + 1 );
		System.Array.Resize<double>( ref a.vev, a.lst.Count + 1 );

		a.mvg = new LorlaRel.RENNORIX.DRAROVEL_SquareMatrix(a.lst.Count + 1) ;
		for ( int __l = 0 ; __l <= a.lst.Count ; __l++ )
		{
			i1 = __l;
			for ( int __l2 = i1 ; __l2 <= a.lst.Count ; __l2++ )
			{
				i2 = __l2;
				a.mvg[i1, i2] = variogram( ref a,
										 i1, i2
										 );

				if ( i2 != i1 )
					a.mvg[i2, i1] = a.mvg[i1, i2];
			}
			// vev receives the right-hand side, which Generate then replaces with the inverse
			// times this vector.
			a.vev[i1] = a.lst.get_Value( i1 );
		}
	}
	#endregion

	#region structures
	/// <summary>
	/// mvg and vev persist across cells, which lets a windowed run reuse them.
	/// </summary>
	internal struct KrigingContext
	{
		public global::Internal.ShapePointListStub lst;
		public DRAROVEL_Point pt;
		public DRAROVEL_InterpolationKriging fg;
		public DRAROVEL_LayerPixel _dst;
		public double[] vvg;
		public double[] vev;
		public DRAROVEL_SquareMatrix mvg;
	}
	#endregion
}
