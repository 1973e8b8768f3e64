/*
 * Fills each cell of a locked pixel grid with an inverse-distance weighted average of point values
 * taken from a vector layer. Generate walks the grid row by row and maps each cell to map
 * coordinates. It then sums weight times value over the point list, using distance and weight,
 * which read the shared IdwContext whose pt and dist Generate sets before each call. In global
 * mode the list is filled once for the whole extent, and in windowed mode it is refilled for each
 * cell from a square of side 2·Radius. Cells with no usable weight get emptyValue, and the range
 * of written values becomes the layer's MinHeight and MaxHeight.
 */
namespace LorlaRel.RENNORIX;

using System;
using System.Drawing;

using LorlaRel.RTL;

/// <summary>
/// Inverse distance weighted interpolation of vector point values into a grid layer.
/// </summary>
public class DRAROVEL_InterpolationIDW : DRAROVEL_VectorToGridAbstract
{
	internal bool windowed;
	internal double radius;
	internal double exponent;

	internal double fget_Radius()
	{
		return radius;
	}

	/// <summary>
	/// Non-positive radii are ignored, so the radius stays above zero.
	/// </summary>
	internal void fset_Radius( double _v )
	{
		if ( _v > 0 )
			radius = _v;
	}

	internal double fget_Exponent()
	{
		return exponent;
	}

	/// <summary>
	/// A non-positive exponent falls back to 2 rather than being rejected.
	/// </summary>
	internal void fset_Exponent( double _v )
	{
		if ( _v > 0 )
			exponent = _v;
		else
			exponent = 2;
	}

	/// <summary>
	/// Default constructor for the class.
	/// </summary>
	public DRAROVEL_InterpolationIDW( )
		: base( )
	{
		windowed  = false;
		radius   = 1;
		exponent = 2;
	}

	/// <inheritdoc/>
	public override void Generate( DRAROVEL_LayerVector          _src,
									DRAROVEL_Extent               _srcext,
									string                  _srcfld,
									DRAROVEL_LayerPixel           _dst,
									DRAROVEL_Extent               _dstext
								)
	{
		DRAROVEL_InterpolationIDW __old6 = this;
		IdwContext locals = new IdwContext();
		DRAROVEL_Extent srcext;
		DRAROVEL_LayerPixelLock gridp;
		float z, vmin, vmax;
		int j, i, n;
		double v, w, wv;
		long m1;
		bool needstop;

		locals.fh = this;
		locals._dst = _dst;
		base.Generate( _src, _srcext, _srcfld, locals._dst, _dstext );
		// The bounds start inverted so the first written value replaces both; if no cell is
		// written they keep these extremes.
		vmin = Single.MaxValue;
		vmax = Single.MinValue;
		gridp = locals._dst.LockPixels(_dstext, locals._dst.CS, true);
		locals.lst = new global::Internal.ShapePointListStub(__old6.Coordinate, _srcfld);
		try
		{
			m1 = (long)(((gridp.Bounds.Height + 1) * (gridp.Bounds.Width + 1)));

			busyEventManager.StartEvent( LorlaRel.RENNORIX.__Global._rsrc( __Global.GIS_RS_BUSY_INTERPOLATION_IDW ),
							m1,
							null
			              );
			try
			{
				// Global mode fills the list once over the destination extent; an empty list
				// returns with the grid unwritten, though both finally blocks still run.
				if ( ! __old6.Windowed )
				{
					locals.lst.Populate(_src, locals._dst, _dstext);
					if ( locals.lst.Count == 0 )
						return;
				}

				for ( j = gridp.Bounds.Top; j <= gridp.Bounds.Bottom; j++ )
				{
					for ( i = gridp.Bounds.Left; i <= gridp.Bounds.Right; i++ )
					{
						// PushEvent reports progress and returns true when the run should stop.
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
							locals.lst.Populate(_src, locals._dst, srcext);
							if ( locals.lst.Count == 0 )
							{
								gridp.Grid[j][i] = emptyValue( ref locals );
								continue;
							}
						}

						wv = 0;
						w = 0;
						n = locals.lst.Count - 1;
						for ( int __l = 0 ; __l <= n ; __l++ )
						{
							locals.dist = distance( ref locals, __l);
							// A point nearer than 1e-12 (squared distance raised to Exponent/2
							// unless windowed) gives the cell its value outright with weight 1 and
							// ends the sum.
							if ( locals.dist < 1e-12 )
							{
								wv = locals.lst.get_Value(__l);
								w = 1;
								break;
							}
							else
							{
								v = weight( ref locals );

								wv += v * locals.lst.get_Value(__l);
								w += v;
							}
						}

						// w stays 0 in windowed mode when every listed point lies at or beyond
						// Radius, because weight then returns 0.
						if ( w == 0 )
							gridp.Grid[j][i] = emptyValue( ref locals ) ;
						else
						{
							if ( w == 1 )
								z = (float)wv;
							else
								z = (float)( wv / w );
							gridp.Grid[j][i] = z;
							vmin = LorlaRel.RTL.__Global.Min( vmin, z );
							vmax = LorlaRel.RTL.__Global.Max( vmax, z );
						}
					}
				}
			}
			finally
			{
				// This runs after a stop request too, so the height range covers only the cells
				// written so far.
				locals._dst.MinHeight = vmin;
				locals._dst.MaxHeight = vmax;
				busyEventManager.EndEvent();
			}
		}
		finally
		{
			object t_locals_lst = locals.lst ;
			LorlaRel.RTL.__Global.FreeObject( ref t_locals_lst ) ; locals.lst = (global::Internal.ShapePointListStub)t_locals_lst ;
			locals._dst.UnlockPixels( ref gridp ) ;
		}
	}

	public bool Windowed
	{
		get { return windowed; }
		set { windowed = value; }
	}

	public double Radius
	{
		get { return fget_Radius(); }
		set { fset_Radius( value ); }
	}

	public double Exponent
	{
		get { return fget_Exponent(); }
		set { fset_Exponent( value ); }
	}

	#region private

	/// <summary>
	/// In global mode this returns the squared distance raised to Exponent/2, so weight's 1/dist is
	/// 1/d^Exponent; a point 3 and 4 units off with Exponent 2 gives 25 and weight 0.04. In
	/// windowed mode it returns the plain distance.
	/// </summary>
	internal static double distance( ref DRAROVEL_InterpolationIDW.IdwContext a, int _i )
	{
		DRAROVEL_Point pt1 = a.lst[_i];
		double result = ( a.pt.X - pt1.X ) * ( a.pt.X - pt1.X ) +
									( a.pt.Y - pt1.Y ) * ( a.pt.Y - pt1.Y );
		if ( a.fh.Windowed )
			result = LorlaRel.RTL.__Global.Sqrt( result );
		else if ( a.fh.Exponent != 2 )
			result = LorlaRel.RTL.__Global.Power( result, a.fh.Exponent / 2 );
		return result;
	}

	/// <summary>
	/// The windowed weight ((Radius−d)/(Radius·d))^Exponent drops to 0 at and beyond Radius; with
	/// Radius 2, d 1 and Exponent 2 it is 0.25.
	/// </summary>
	internal static double weight( ref DRAROVEL_InterpolationIDW.IdwContext a )
	{
		double result;
		if ( a.fh.Windowed )
			result = LorlaRel.RTL.__Global.Power( LorlaRel.RTL.__Global.Max( 0.0, a.fh.Radius - a.dist ) / ( a.fh.Radius * a.dist ),
							  a.fh.Exponent
							);
		else
			result = 1 / a.dist;

		return result;
	}

	/// <summary>
	/// This is the fill for cells without an estimate: DefaultValue when UseDefaultValue is set,
	/// else the layer's NoDataValue.
	/// </summary>
	internal static float emptyValue( ref DRAROVEL_InterpolationIDW.IdwContext a )
	{
		float result ;
		if ( a.fh.UseDefaultValue )
			result = a.fh.DefaultValue;
		else
			result = a._dst.NoDataValue;
		return result ;
	}
	#endregion

	/// <summary>
	/// Per-run state is passed by reference to the static helpers; pt and dist change for each cell
	/// and point.
	/// </summary>
	internal struct IdwContext
	{
		public global::Internal.ShapePointListStub lst;
		public DRAROVEL_Point pt;
		public DRAROVEL_InterpolationIDW fh;
		public double dist;
		public DRAROVEL_LayerPixel _dst;
	}
	}
