/*
 * Draws pies, arcs and polygons with Direct2D path geometries, renders marker pins and symbols for
 * point shapes, and manages canvas transforms and custom font lookup. Each shape method builds a
 * PathGeometry from BN6q, fills it with a brush made from DNLe.Brush and then strokes it with a
 * pen made from DNLe.Pen, skipping either step when its style is Clear. Each brush or pen wrapper
 * is freed right after use and the geometry is disposed at the end of the method. The pin and
 * marker painters first draw the normal symbol or pin on DNLe.Target and then, for selected
 * shapes, draw a selection outline on xNLU.Target, flushing each target after its pass.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using SharpDX.Mathematics.Interop;
using SharpDX.Direct2D1;
using SharpDX.DirectWrite;
using D2Point = System.Drawing.Point;
using D2PointF = System.Drawing.PointF;
using D2Size = System.Drawing.Size;
using D2SizeF = System.Drawing.SizeF;
using D2Rectangle = System.Drawing.Rectangle;
using D2RectangleF = System.Drawing.RectangleF;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
namespace LorlaRel.RENNORIX.SharpDX
{
	using D2Point = System.Drawing.Point;
	using D2PointF = System.Drawing.PointF;
	using D2Size = System.Drawing.Size;
	using D2SizeF = System.Drawing.SizeF;
	using D2Rectangle = System.Drawing.Rectangle;
	using D2RectangleF = System.Drawing.RectangleF;
	using Bitmap = System.Drawing.Bitmap;

	#region Extern

	#region Renderer
	
	/// <summary>
	/// Class for rendering vectors.
	/// </summary>
	public partial class DRAROVEL_RendererSharpDX
		: DRAROVEL_RendererAbstract
	{
		#region Body
		#region virtual methods

		#region Shapes

		/// <inheritdoc/>
		public override void CanvasDrawPie( double _angle_0,
									   double _angle_1, 
									   int    _radius,
									   int    _origin_x,
									   int    _origin_y        )
		{
			RawVector2[] points_pie = null;
			PathGeometry geometry;
			Internal.T_SharpDXBrush renderer_brush ;
			Internal.T_SharpDXPen   renderer_pen ;
			object       o ;
			int          steps;
			int          radiusOfCurve;
			double       cx;
			double       cy;
			double       step;
			double       angle;
			int          i;

			// Convert.ToInt32 rounds half to even, so _radius 5 gives 2.5 and a curve radius of 2,
			// and _radius 7 gives 4; _radius is treated as a diameter.
			radiusOfCurve = Convert.ToInt32( ( _radius / 2.0 ) );
			angle = ( _angle_1 - _angle_0 );
			// A sweep of a full turn or more is drawn as an ellipse whose bounding box is centred
			// on the origin, with width and height _radius.
			if( angle >= ( 2 * Math.PI ) )
			{
				CanvasDrawEllipse( _origin_x - radiusOfCurve,
								   _origin_y - radiusOfCurve,
								   _radius, _radius );
				return ;
			}

			// crate simple circle
			steps = Convert.ToInt32(
						_angle_1 / 0.17453292519943295
					) + 2 ;
			// The point count comes from _angle_1 alone, rounded, plus 2: _angle_1 = 1.0 gives 1.0
			// / 0.17453292519943295 ≈ 5.73, rounded to 6, so 8 points. It is raised to at least 4
			// so even a tiny sweep gets a few arc points.
			steps = Math.Max( 4, steps );
			Array.Resize( ref points_pie, steps ) ;

			// Dividing by steps - 1 makes the first point sit at _angle_0 and the last at
			// _angle_1.
			step = angle / ( steps - 1 ) ;

			// Sine drives x and minus cosine drives y, so angle 0 points straight up from the
			// origin and larger angles move clockwise on a y-down screen.
			for( i = 0; i <= steps - 1; i++ )
			{
				cx = _origin_x + radiusOfCurve * Math.Sin( _angle_0 + ( i * step ) );
				cy = _origin_y - radiusOfCurve * Math.Cos( _angle_0 + ( i * step ) );
				points_pie[i] = new global::SharpDX.Vector2( ( float )cx, ( float )cy ) ;
			}

			// The figure starts at the origin, runs along the arc points and closes back to the
			// origin, which gives the wedge shape.
			geometry = new global::SharpDX.Direct2D1.PathGeometry( BN6q ) ;
			using( global::SharpDX.Direct2D1.GeometrySink sink = geometry.Open() )
			{
				sink.SetSegmentFlags( PathSegment.ForceRoundLineJoin ) ;
				sink.SetFillMode( FillMode.Winding ) ;
				sink.BeginFigure( new global::SharpDX.Vector2( ( float )_origin_x, ( float )_origin_y ),
								  FigureBegin.Filled ) ;
				sink.AddLines( points_pie ) ;
				sink.EndFigure( FigureEnd.Closed ) ;
				sink.Close();
			}

			// The fill is done before the stroke so that the outline is painted on top of the
			// interior.
			if( DNLe.Brush.Style != DRAROVEL_BrushStyle.Clear )
			{
				renderer_brush = new Internal.T_SharpDXBrush( DNLe.Target,
				                                              bN61 as Internal.T_SharpDXContext,
				                                              DNLe.Brush
				                                            ) ;
				DNLe.Target.FillGeometry( geometry, renderer_brush.Brush ) ;
				o = renderer_brush ;
				LorlaRel.RTL.__Global.FreeObject( ref o ) ;
			}

			// A pen of width 0 is skipped as well as a Clear pen.
			if( DNLe.Pen.Style != DRAROVEL_PenStyle.Clear && DNLe.Pen.Width != 0 )
			{
				renderer_pen = new Internal.T_SharpDXPen( DNLe.Target,
				                                          bN61 as Internal.T_SharpDXContext,
				                                          DNLe.Pen
				                                        ) ;
				DNLe.Target.DrawGeometry( geometry,
				                          renderer_pen.Brush,
				                          renderer_pen.LineWidth,
				                          renderer_pen.Style
				                        ) ;
				o = renderer_pen ;
				LorlaRel.RTL.__Global.FreeObject( ref o ) ;
			}

            // The geometry is created fresh on each call, so it is released here once both passes
            // are done.
            geometry.Dispose() ;
        }

		/// <inheritdoc/>
		public override void CanvasDrawArc  ( int _x,
										      int _y,
										      int _width,
										      int _height,
										      int _startX,
											  int _startY,
											  int _endX,
											  int _endY )
		{
			RawVector2 center    ;
			RawVector2 pstart    ;
			RawVector2 pend      ;

			PathGeometry geometry;
			Internal.T_SharpDXPen renderer_pen ;
			object o ;

			// PushpinServices_ArcSegment turns the bounding rectangle and the two direction points
			// into an arc segment plus its start, end and centre; only the start point is used
			// here.
			ArcSegment arc = PushpinServices_ArcSegment(
							 _x, _y, _x + _width, _y + _height, _startX, _startY, _endX, _endY, out pend, out pstart, out center ) ;

			geometry = new global::SharpDX.Direct2D1.PathGeometry( BN6q ) ;
			using ( global::SharpDX.Direct2D1.GeometrySink sink = geometry.Open() )
			{
				sink.SetSegmentFlags( PathSegment.ForceRoundLineJoin ) ;
				sink.SetFillMode( FillMode.Winding ) ;

				// The figure is left open and only stroked, so the arc is drawn as a curve with no
				// chord and no fill.
				sink.BeginFigure( pstart, FigureBegin.Filled ) ;
				sink.AddArc( arc ) ;
				sink.EndFigure( FigureEnd.Open ) ;
				sink.Close() ;
			}

			// No brush is ever applied to the arc, whatever DNLe.Brush holds.
			if( DNLe.Pen.Style != DRAROVEL_PenStyle.Clear && DNLe.Pen.Width != 0 )
			{
				renderer_pen = new Internal.T_SharpDXPen( DNLe.Target,
														  bN61 as Internal.T_SharpDXContext,
														  DNLe.Pen
														) ;
				DNLe.Target.DrawGeometry( geometry,
										  renderer_pen.Brush,
										  renderer_pen.LineWidth,
										  renderer_pen.Style ) ;
				o = renderer_pen ;
				LorlaRel.RTL.__Global.FreeObject( ref o ) ;
			}

			geometry.Dispose() ;
		}

		/// <inheritdoc/>
		public override  void CanvasDrawArc  ( int _x,
										      int _y,
										      int _radius,
										      float _startAngle,
											  float _sweepAngle )
		{
			global::SharpDX.Vector2 start        ;
			global::SharpDX.Vector2 end          ;
			PathGeometry geometry;
			ArcSegment arc       ;
			Internal.T_SharpDXPen renderer_pen ;
			object o ;

			float sin = 0 ;
			float cos = 0 ;

			// Both radii are equal, so the segment is a circular arc; with a circle the rotation
			// angle set below does not change its shape.
			arc.Size = new global::SharpDX.Size2F( _radius, _radius ) ;
			arc.RotationAngle = _sweepAngle ;
			// Sweeps larger than 180 degrees in magnitude need the large arc flag, because the
			// start and end points alone fit both a small and a large arc.
			if( LorlaRel.RTL.__Global.Abs( _sweepAngle ) > 180 )
				arc.ArcSize = global::SharpDX.Direct2D1.ArcSize.Large ;
			else
				arc.ArcSize = global::SharpDX.Direct2D1.ArcSize.Small ;

			// Angles are given in degrees and converted to radians here; y is subtracted so that
			// positive angles go counterclockwise on a y-down screen. For example, centre
			// (100,100), radius 10, start 0 and sweep 90 give start (110,100) and end (100,90).
			LorlaRel.RTL.__Global.SinCos( ( float )( _startAngle * Math.PI / 180.0 ), ref sin, ref cos ) ;
			start = new RawVector2( ( float )( cos * _radius + _x ),
									( float )( _y - ( sin * _radius ) ) ) ;
			LorlaRel.RTL.__Global.SinCos( ( float )( ( _startAngle + _sweepAngle ) * Math.PI / 180.0 ), ref sin, ref cos ) ;
			end = new RawVector2( ( float )( cos * _radius + _x ),
								  ( float )( _y - ( sin * _radius ) ) ) ;
			arc.Point = end ;

			// The sweep direction follows the sign of _sweepAngle, matching the counterclockwise
			// screen angles used for the end points; a zero sweep falls into the clockwise case.
			if( _sweepAngle > 0 )
				arc.SweepDirection = global::SharpDX.Direct2D1.SweepDirection.CounterClockwise ;
			else
				arc.SweepDirection = global::SharpDX.Direct2D1.SweepDirection.Clockwise ;

			geometry = new global::SharpDX.Direct2D1.PathGeometry( BN6q ) ;
			using ( global::SharpDX.Direct2D1.GeometrySink sink = geometry.Open() )
			{
				sink.SetSegmentFlags( PathSegment.ForceRoundLineJoin ) ;
				sink.SetFillMode( FillMode.Winding ) ;

				sink.BeginFigure( start, FigureBegin.Filled ) ;
				sink.AddArc( arc ) ;
				sink.EndFigure( FigureEnd.Open ) ;
				sink.Close() ;
			}

			if( DNLe.Pen.Style != DRAROVEL_PenStyle.Clear && DNLe.Pen.Width != 0 )
			{
				renderer_pen = new Internal.T_SharpDXPen( DNLe.Target,
														  bN61 as Internal.T_SharpDXContext,
														  DNLe.Pen
														) ;
				DNLe.Target.DrawGeometry( geometry,
										  renderer_pen.Brush,
										  renderer_pen.LineWidth,
										  renderer_pen.Style ) ;
				o = renderer_pen ;
				LorlaRel.RTL.__Global.FreeObject( ref o ) ;
			}

			geometry.Dispose() ;
		}

		/// <inheritdoc/>
		public override void CanvasDrawPolygon( D2Point[] _points )
		{
			// The whole array is drawn as a single part; a null array gives one part of 0 points,
			// which adds no figure.
			CanvasDrawPolygon( _points, new int[] { (_points == null ? 0 : _points.Length ) } ) ;
		}

		/// <inheritdoc/>
		public override void CanvasDrawPolygon( D2PointF[] _points )
		{
			CanvasDrawPolygon( _points, new int[] { (_points == null ? 0 : _points.Length) } ) ;
		}

		/// <inheritdoc/>
		public override void CanvasDrawPolygon( D2Point[] _points, int _count )
		{
			// _count is used as the size of the single part, so only the first _count points are
			// read.
			CanvasDrawPolygon( _points, new int[]{ _count } ) ;
		}

		/// <inheritdoc/>
		public override void CanvasDrawPolygon( D2PointF[] _points, int _count )
		{
			CanvasDrawPolygon( _points, new int[]{ _count } ) ;
		}

		/// <inheritdoc/>
		public override void CanvasDrawPolygon( D2Point[] _points, int[] _parts )
		{
			// Each entry of _parts is the number of points in one ring, taken from _points in
			// order; each ring becomes one closed figure in a shared geometry, so all rings are
			// filled and stroked together.
			sPolygonParts rengering ;
			RawVector2[] p_line = null ;
			Internal.T_SharpDXBrush renderer_brush ;
			Internal.T_SharpDXPen   renderer_pen ;
			object o ;
			int i ;
			int ii ;

			rengering = default( sPolygonParts ) ;
			rengering._parts = _parts ;

			PathGeometry geometry;
			geometry = new global::SharpDX.Direct2D1.PathGeometry( BN6q ) ;
			using ( global::SharpDX.Direct2D1.GeometrySink sink = geometry.Open() )
			{
				sink.SetSegmentFlags( PathSegment.ForceRoundLineJoin ) ;
				// With winding fill, an inner ring only cuts a hole when it runs in the opposite
				// direction to the ring around it.
				sink.SetFillMode( FillMode.Winding ) ;

				// A null _parts array makes the loop run zero times, so the geometry has no
				// figures.
				for( rengering.i = 0; rengering.i <= ( rengering._parts == null ? 0 : rengering._parts.Length ) - 1; rengering.i++ )
				{
					// The buffer is sized for the whole part because at most count - 1 points can
					// be kept after the first one.
					Array.Resize( ref p_line, rengering._parts[rengering.i] ) ;

					ii = 0 ;
					// polygon_part_offset is expected to set rengering.idx for the current part;
					// the loop reads it as the index of that part's first point.
					polygon_part_offset( ref rengering ) ;

					for( i = rengering.idx + 1; i <= rengering.idx + rengering._parts[rengering.i] - 1; i++ )
					{
						// A point equal to the one before it is dropped. For a part A, B, B, C
						// this keeps B and C, and the figure becomes A, B, C.
						if( ( _points[i].X == _points[i - 1].X )
						    && ( _points[i].Y == _points[i - 1].Y ) )
							continue ;
						p_line[ii] = new global::SharpDX.Vector2( _points[i].X, _points[i].Y ) ;
						ii = ii + 1 ;
					}

					// Fewer than two kept points after the start cannot enclose an area, so parts
					// with two points or with all points equal are left out.
					if( ii < 2 )
						continue ;
					// Trimming to the kept count stops AddLines from adding the unused zero
					// vectors left at the end of the buffer.
					Array.Resize( ref p_line, ii ) ;

					// The part's first point starts the figure and closing the figure joins the
					// last kept point back to it, so rings need not repeat their first point.
					sink.BeginFigure( new global::SharpDX.Vector2( _points[rengering.idx].X,
					                                               _points[rengering.idx].Y ),
					                  FigureBegin.Filled ) ;
					sink.AddLines( p_line ) ;
					sink.EndFigure( FigureEnd.Closed ) ;
				}

				sink.Close() ;
			}

			if( DNLe.Brush.Style != DRAROVEL_BrushStyle.Clear )
			{
				renderer_brush = new Internal.T_SharpDXBrush( DNLe.Target,
				                                              bN61 as Internal.T_SharpDXContext,
				                                              DNLe.Brush
				                                            ) ;
				DNLe.Target.FillGeometry( geometry, renderer_brush.Brush ) ;
				o = renderer_brush ;
				LorlaRel.RTL.__Global.FreeObject( ref o ) ;
			}

			if( DNLe.Pen.Style != DRAROVEL_PenStyle.Clear && DNLe.Pen.Width != 0 )
			{
				renderer_pen = new Internal.T_SharpDXPen( DNLe.Target,
				                                          bN61 as Internal.T_SharpDXContext,
				                                          DNLe.Pen
				                                        ) ;
				DNLe.Target.DrawGeometry( geometry,
				                          renderer_pen.Brush,
				                          renderer_pen.LineWidth,
				                          renderer_pen.Style
				                        ) ;
				o = renderer_pen ;
				LorlaRel.RTL.__Global.FreeObject( ref o ) ;
			}

            geometry.Dispose() ;
		}

		/// <inheritdoc/>
		public override void CanvasDrawPolygon( D2PointF[] _points, int[] _parts )
		{
			// Same ring building as the integer overload, using sPolygonPartsF and
			// polygon_part_offsetF for float points.
			sPolygonPartsF rengering ;
            RawVector2[] p_line = null;
			Internal.T_SharpDXBrush renderer_brush ;
			Internal.T_SharpDXPen   renderer_pen ;
			object o ;
			int i ;
			int ii ;

			rengering = default( sPolygonPartsF ) ;
			rengering._parts = _parts ;

			PathGeometry geometry;
			geometry = new global::SharpDX.Direct2D1.PathGeometry( BN6q ) ;
			using ( global::SharpDX.Direct2D1.GeometrySink sink = geometry.Open() )
			{
				sink.SetSegmentFlags( PathSegment.ForceRoundLineJoin ) ;
				sink.SetFillMode( FillMode.Winding ) ;

				for( rengering.i = 0; rengering.i <= ( rengering._parts == null ? 0 : rengering._parts.Length ) - 1; rengering.i++ )
				{
					Array.Resize( ref p_line, rengering._parts[rengering.i] ) ;

					ii = 0 ;
					polygon_part_offsetF( ref rengering ) ;

					// idx + 1 through idx + count - 1 covers the part's remaining points, since
					// the first one is the figure start.
					for( i = rengering.idx + 1; i <= rengering.idx + rengering._parts[rengering.i] - 1; i++ )
					{
						if( ( _points[i].X == _points[i - 1].X )
						    && ( _points[i].Y == _points[i - 1].Y ) )
							continue ;
						p_line[ii] = new global::SharpDX.Vector2( _points[i].X, _points[i].Y ) ;
						ii = ii + 1 ;
					}

					if( ii < 2 )
						continue ;
					Array.Resize( ref p_line, ii ) ;

					sink.BeginFigure( new global::SharpDX.Vector2( _points[rengering.idx].X,
					                                               _points[rengering.idx].Y ),
					                  FigureBegin.Filled ) ;
					sink.AddLines( p_line ) ;
					sink.EndFigure( FigureEnd.Closed ) ;
				}

				sink.Close() ;
			}

			if( DNLe.Brush.Style != DRAROVEL_BrushStyle.Clear )
			{
				renderer_brush = new Internal.T_SharpDXBrush( DNLe.Target,
				                                              bN61 as Internal.T_SharpDXContext,
				                                              DNLe.Brush
				                                            ) ;
				DNLe.Target.FillGeometry( geometry, renderer_brush.Brush ) ;
				o = renderer_brush ;
				LorlaRel.RTL.__Global.FreeObject( ref o ) ;
			}

			if( DNLe.Pen.Style != DRAROVEL_PenStyle.Clear && DNLe.Pen.Width != 0 )
			{
				renderer_pen = new Internal.T_SharpDXPen( DNLe.Target,
				                                          bN61 as Internal.T_SharpDXContext,
				                                          DNLe.Pen
				                                        ) ;
				DNLe.Target.DrawGeometry( geometry,
				                          renderer_pen.Brush,
				                          renderer_pen.LineWidth,
				                          renderer_pen.Style
				                        ) ;
				o = renderer_pen ;
				LorlaRel.RTL.__Global.FreeObject( ref o ) ;
			}

            geometry.Dispose() ;
		}

		/// <inheritdoc/>
		public override void CanvasDrawBitmap( int[]                 _bmp,
											   D2Point                _size,
											   D2Rectangle            _dst,
											   DRAROVEL_BitmapFormat     _format,
											   DRAROVEL_BitmapLinesOrder _order
											  )
		{
			// Raw pixel data is handed to RenderBitmap with a null first argument along with the
			// size, format and line order.
			RenderBitmap( null, _bmp, _size, _dst, _format, _order ) ;
		}

		/// <inheritdoc/>
		public override void CanvasDrawBitmap( DRAROVEL_Bitmap  _bmp,
											   D2Rectangle _dst    )
		{
			// The bitmap object path also goes through RenderBitmap, with a null first argument
			// and true as the last.
			RenderBitmap( null, _bmp, _dst, true ) ;
		}

		/// <inheritdoc/>
		public override void CanvasSetTransformation( double _angle,
											   	      int    _origin_x,
											   	      int    _origin_y )
		{
			global::SharpDX.Matrix3x2 _matrix ;
			// SharpDX builds the rotation in radians around (0,0); the translation is then
			// overwritten so that point (0,0) of later drawing lands at the given origin.
			global::SharpDX.Matrix3x2.Rotation( ( float )_angle, out _matrix ) ;
			_matrix.M31 = _origin_x ;
			_matrix.M32 = _origin_y ;
			// This replaces any transform set before rather than combining with it.
			DNLe.Target.Transform = _matrix ;
		}

		/// <inheritdoc/>
		public override void CanvasClearTransformation()
		{
			// Resetting to identity undoes rotation and translation for all drawing that follows.
			DNLe.Target.Transform = global::SharpDX.Matrix3x2.Identity ;
		}
		#endregion
		#region Class management

		/// <inheritdoc/>
		public override DRAROVEL_RendererAbstract.MetaClass GetMetaClass()
		{
			// Every instance reports the same shared MetaClass.Instance.
			return DRAROVEL_RendererSharpDX.MetaClass.Instance ;
		}
		#endregion
		#endregion
		#region private functions
		/// <summary>
		/// Reports whether name is a family in the custom font collection, creating the custom font
		/// loader on first use.
		/// </summary>
		internal bool QPutFont( string name )
		{
            int count = 0;
            bool result = false;
            // The loader is built only while hNLB is still null and a custom font list exists; if
            // its constructor throws, hNLB stays null and a later call tries again.
            if ((hNLB == null) && (LorlaRel.RENNORIX.__Global.CustomFontList != null))
            {
                try
                {
                    hNLB = new Internal.T_CustomFontLoader( mN6S, LorlaRel.RENNORIX.__Global.CustomFontList );
                }
                catch( Exception )
                {
                    hNLB = null;
                }
            }
            // The out value from FindFamilyName is not used; only the found flag decides the
            // result, and a missing collection gives false.
            if ((hNLB != null) && ((hNLB as Internal.T_CustomFontLoader).GetFontCollection() != null) && (hNLB as Internal.T_CustomFontLoader).GetFontCollection().FindFamilyName( name, out count ))
            {
                result = true;
            }

			return result ;
		}

		/// <summary>
		/// Builds a closed, filled figure from _data._points, starting at the first point and
		/// joining the rest in order; the geometry is stored in _data.geo and is not drawn or
		/// disposed here.
		/// </summary>
		internal static void PushpinServices_PointInCircle( ref sPinPolygonData _data )
		{
			int n ;
			RawVector2[] pin_user_points = null;

			n = _data._points.Length ;
			// At least one point is required: with an empty array this resize is asked for length
			// -1 and throws before anything is built.
			Array.Resize( ref pin_user_points, ( n - 1 ) ) ;

			for( int i = 0; i <= n - 2; i++ )
			{
				pin_user_points[i] = _data._points[i + 1] ;
			}
			_data.geo = new global::SharpDX.Direct2D1.PathGeometry( _data.this_ext_ref.BN6q ) ;
			using ( global::SharpDX.Direct2D1.GeometrySink sink = _data.geo.Open() )
			{
				// Unlike the shape builders above, no fill mode is set, so the sink keeps its
				// default.
				sink.SetSegmentFlags( PathSegment.ForceRoundLineJoin ) ;

				sink.BeginFigure( _data._points[0], FigureBegin.Filled ) ;

				sink.AddLines( pin_user_points ) ;

				sink.EndFigure( FigureEnd.Closed ) ;
				sink.Close() ;
			}

		}

		/// <summary>
		/// Offsets are in 128ths of isize from _vec, so i = -64 moves left by half the size: isize
		/// 20 and i -64 give _vec.X - 10.
		/// </summary>
		internal static float PushpinServices_nX( ref sMultipointData _data, int i )
		{
			float pin_x ;
			if( i != 0 )
				pin_x = (float)( _data._vec.X + ( _data.isize * i / 128.0 ) ) ;
			else
				pin_x = _data._vec.X ;
			return pin_x ;
		}

		/// <summary>
		/// Same scaling as PushpinServices_nX but on Y; positive i moves down the screen here.
		/// </summary>
		internal static float PushpinServices_nY( ref sMultipointData _data, int i )
		{
			float pin_y ;
			if( i != 0 )
				pin_y = (float)( _data._vec.Y + ( _data.isize * i / 128.0 ) ) ;
			else
				pin_y = _data._vec.Y ;
			return pin_y ;
		}

		/// <summary>
		/// X grows with i while Y shrinks with j, so positive j points up the screen in the marker
		/// outlines below.
		/// </summary>
		internal static global::SharpDX.Vector2 PushpinServices_nP( ref sMultipointData _data, int i, int j )
		{
			float pin_x ;
			float pin_y ;
			if( i != 0 )
				pin_x = (float)( _data._vec.X + ( _data.isize * i / 128.0 ) ) ;
			else
				pin_x = _data._vec.X ;

			if( j != 0 )
				pin_y = (float)( _data._vec.Y - ( _data.isize * j / 128.0 ) ) ;
			else
				pin_y = _data._vec.Y ;

			var converting_o = new global::SharpDX.Vector2( pin_x , pin_y );
			return converting_o;
		}

		/// <summary>
		/// Marker outlines are written on a grid from -64 to 64, which spans isize in each
		/// direction and is centred on _vec; styles not listed draw nothing.
		/// </summary>
		internal static void PushpinServices_paint_pin( ref sMultipointData _data )
		{
			switch( _data._style )
			{
				case DRAROVEL_MarkerStyle.Circle:
					// The circle's box starts half the size up and left of _vec, so the ellipse is
					// centred on it.
					_data.this_ext_ref.Canvas_DrawEllipse( PushpinServices_nX( ref _data, -64 ), PushpinServices_nY( ref _data, -64 ), _data.isize, _data.isize ) ;
					break ;
				case DRAROVEL_MarkerStyle.Box:
					// The box starts at _vec itself, so it extends right and down from the point
					// rather than around it.
					_data.this_ext_ref.Canvas_FillRectangle( _data._vec.X, _data._vec.Y, _data.isize, _data.isize ) ;
					break ;
				case DRAROVEL_MarkerStyle.Cross:
					// Twelve vertices trace a plus sign whose arms run from -16 to 16, a quarter
					// of isize wide, and reach out to ±64.
					_data.this_ext_ref.Canvas_FillPolygon( new global::SharpDX.Vector2[] { PushpinServices_nP( ref _data, -16, 64 ), PushpinServices_nP( ref _data, 16, 64 ), PushpinServices_nP( ref _data, 16, 16 ), PushpinServices_nP( ref _data, 64, 16 ), PushpinServices_nP( ref _data, 64, -16 ), PushpinServices_nP( ref _data, 16, -16 ), PushpinServices_nP( ref _data, 16, -64 ), PushpinServices_nP( ref _data, -16, -64 ), PushpinServices_nP( ref _data, -16, -16 ), PushpinServices_nP( ref _data, -64, -16 ), PushpinServices_nP( ref _data, -64, 16 ), PushpinServices_nP( ref _data, -16, 16 ) } ) ;
					break ;
				case DRAROVEL_MarkerStyle.DiagCross:
					// Twelve vertices trace an X shape with arms running diagonally to the corners
					// of the grid.
					_data.this_ext_ref.Canvas_FillPolygon( new global::SharpDX.Vector2[] { PushpinServices_nP( ref _data, -56, 34 ), PushpinServices_nP( ref _data, -34, 56 ), PushpinServices_nP( ref _data, 0, 22 ), PushpinServices_nP( ref _data, 34, 56 ), PushpinServices_nP( ref _data, 56, 34 ), PushpinServices_nP( ref _data, 22, 0 ), PushpinServices_nP( ref _data, 56, -34 ), PushpinServices_nP( ref _data, 34, -56 ), PushpinServices_nP( ref _data, 0, -22 ), PushpinServices_nP( ref _data, -34, -56 ), PushpinServices_nP( ref _data, -56, -34 ), PushpinServices_nP( ref _data, -22, 0 ) } ) ;
					break ;
				case DRAROVEL_MarkerStyle.TriangleUp:
					// Triangles use the grid corners and edge midpoints; with y up, TriangleUp has
					// its apex at (0,64) and base at -64.
					_data.this_ext_ref.Canvas_FillPolygon( new global::SharpDX.Vector2[] { PushpinServices_nP( ref _data, -64, -64 ), PushpinServices_nP( ref _data, 0, 64 ), PushpinServices_nP( ref _data, 64, -64 ) } ) ;
					break ;
				case DRAROVEL_MarkerStyle.TriangleDown:
					_data.this_ext_ref.Canvas_FillPolygon( new global::SharpDX.Vector2[] { PushpinServices_nP( ref _data, 0, -64 ), PushpinServices_nP( ref _data, -64, 64 ), PushpinServices_nP( ref _data, 64, 64 ) } ) ;
					break ;
				case DRAROVEL_MarkerStyle.TriangleLeft:
					_data.this_ext_ref.Canvas_FillPolygon( new global::SharpDX.Vector2[] { PushpinServices_nP( ref _data, -64, 0 ), PushpinServices_nP( ref _data, 64, 64 ), PushpinServices_nP( ref _data, 64, -64 ) } ) ;
					break ;
				case DRAROVEL_MarkerStyle.TriangleRight:
					_data.this_ext_ref.Canvas_FillPolygon( new global::SharpDX.Vector2[] { PushpinServices_nP( ref _data, -64, 64 ), PushpinServices_nP( ref _data, 64, 0 ), PushpinServices_nP( ref _data, -64, -64 ) } ) ;
					break ;
			}
		}

		/// <summary>
		/// Paints one marker at a point shape's first point: the normal pass on DNLe and, when the
		/// shape is selected or only selection is wanted, a second pass on xNLU.
		/// </summary>
		internal static void shape_paint_pin( ref sMultipoint _ref )
		{
			D2Point ptp ;
			int size ;
			long dummy1;
			long dummy2;
			InternalDeclareParam_symbol_data DeclareParamDataTC ;

			DeclareParamDataTC = default( InternalDeclareParam_symbol_data ) ;
			// Both pen and brush are turned on for DNLe before any pass, so pins are filled and
			// outlined.
			_ref.this_ext_ref.DNLe.usePen = true ;
			_ref.this_ext_ref.DNLe.useBrush = true ;

			ptp = _ref.this_ext_ref.GetHotPoint() ;
			// The marker offset from getOffsetPoint is stored before symbol_get_bounds, which adds
			// it to the projected point.
			DeclareParamDataTC.offset = _ref.this_ext_ref.getOffsetPoint( _ref.params_marker ) ;

			try
			{
				symbol_get_bounds( ref _ref, ref DeclareParamDataTC ) ;
				// Unless Size holds the value -268435455, the marker size is converted with
				// TwipsToPixels; otherwise the layer's SelectionWidth is used instead.
				if( _ref.params_marker.Size != -268435455 )
					size = _ref.this_ext_ref.TwipsToPixels( _ref.params_marker.Size ) ;
				else
					size = _ref.this_ext_ref.TwipsToPixels( _ref._shp.Layer.SelectionWidth ) ;

				// paint a symbol
				if ( !_ref._selectionOnly )
				{
					if( _ref.params_marker.Symbol != null )
					{
						_ref.angle = _ref.params_marker.SymbolRotate;
						// Modes 1 and 2 add the viewer rotation only under their conditions, mode
						// 3 always adds it, and any other mode keeps SymbolRotate alone.
						switch( _ref._shp.Layer.SymbolingMode )
						{
							case 1:
								if( _ref.params_marker.SymbolRotateIndirect )
									_ref.angle = _ref.angle + _ref.this_ext_ref.Viewer.RotationAngle ;
								break ;
							case 2:
								if( ( _ref.params_marker.SymbolRotateIndirect )
									|| ( _ref.angle != 0.0 ) )
									_ref.angle = _ref.angle + _ref.this_ext_ref.Viewer.RotationAngle ;
								break ;
							case 3:
								_ref.angle = _ref.angle + _ref.this_ext_ref.Viewer.RotationAngle ;
								break ;
						}
						// Prepare must come before Draw and Unprepare after it; the symbol is
						// drawn at the truncated integer point while pins use the float point.
						_ref.params_marker.Symbol.Prepare( _ref.this_ext_ref.Viewer,
													  	   _ref.params_marker.Size,
													  	   _ref.params_marker.Color,
													  	   _ref.params_marker.OutlineColor,
														   _ref.angle,
														   0,
														   DRAROVEL_LabelPosition.MiddleCenter,
														   true,
														   _ref.this_ext_ref
														 ) ;
						_ref.params_marker.Symbol.Draw( DeclareParamDataTC.pt_x,
													    DeclareParamDataTC.pt_y
													  ) ;
						_ref.params_marker.Symbol.Unprepare() ;
					}
					else
					{
						// Without a symbol, DNLe gets a brush and pen from the marker's own
						// colours, patterns and outline width, anchored at the hot point.
						_ref.this_ext_ref.InternalSetLightBrush( _ref.this_ext_ref.DNLe,
																 _ref.params_marker.Color,
																 _ref.params_marker.Bitmap,
																 _ref.params_marker.Pattern,
																 ptp
															   );
						_ref.this_ext_ref.InternalSetLightPen( _ref.this_ext_ref.DNLe,
															   _ref.params_marker.OutlineColor,
															   _ref.params_marker.OutlineStyle,
															   _ref.params_marker.OutlineBitmap,
															   _ref.params_marker.OutlinePattern,
															   ptp,
															   DRAROVEL_LineCap.Square,
															   DRAROVEL_LineJoin.Miter,
															   _ref.this_ext_ref.TwipsToPixels( _ref.params_marker.OutlineWidth ) );
						_ref.this_ext_ref.PushpinServices_draw_pin(
							DeclareParamDataTC.vpoint, _ref.params_marker.Style, size, false ) ;
					}
					dummy1 = 0;
					dummy2 = 0;
					// The flag values returned by Flush are not used.
					_ref.this_ext_ref.DNLe.Target.Flush( out dummy1, out dummy2 ) ;
				}

				if( _ref._shp.IsSelected || _ref._selectionOnly )
				{
					// When the layer uses cached paint or VN65 is set, PN6p is passed as the first
					// argument; otherwise true is passed.
					_ref.this_ext_ref.Canvas_SetNewPen( _ref._shp.Layer.CachedPaint || _ref.this_ext_ref.VN65 ? _ref.this_ext_ref.PN6p : true, _ref.this_ext_ref.PN6p, _ref._shp ) ;

					// The selection pen and brush go on xNLU using lNLi as the colour, with the
					// layer's selection width converted by TwipsToPixels.
					_ref.this_ext_ref.InternalSetLightPen( _ref.this_ext_ref.xNLU,
														   _ref.this_ext_ref.lNLi,
														   DRAROVEL_PenStyle.Solid,
														   null,
														   DRAROVEL_BrushStyle.Solid,
														   new D2Point( 0, 0 ),
														   DRAROVEL_LineCap.Square,
														   DRAROVEL_LineJoin.Miter,
														   _ref.this_ext_ref.TwipsToPixels( _ref._shp.Layer.SelectionWidth ) ) ;
					// SelectionOutlineOnly clears the selection brush so only the outline of the
					// pin is drawn.
					if( _ref._shp.Layer.SelectionOutlineOnly )
						_ref.this_ext_ref.InternalSetLightBrush( _ref.this_ext_ref.xNLU,
																 _ref.this_ext_ref.lNLi,
																 null,
																 DRAROVEL_BrushStyle.Clear,
																 new System.Drawing.Point( 0, 0 )
															   ) ;
					else
						_ref.this_ext_ref.InternalSetLightBrush( _ref.this_ext_ref.xNLU,
																 _ref.this_ext_ref.lNLi,
																 null,
																 DRAROVEL_BrushStyle.Solid,
																 new System.Drawing.Point( 0, 0 )
															   ) ;

					// The same pin is drawn again with true as the last argument, over the normal
					// marker, then xNLU.Target is flushed.
					_ref.this_ext_ref.PushpinServices_draw_pin( DeclareParamDataTC.vpoint, _ref.params_marker.Style, size, true ) ;
					dummy1 = 0;
					dummy2 = 0;
					_ref.this_ext_ref.xNLU.Target.Flush( out dummy1, out dummy2 ) ;
				}
			}
			finally
			{
			}
		}

		/// <summary>
		/// Projects the shape's point with arguments 0 and 0 to pixels, adds the marker offset, and
		/// keeps both the float point and its truncated integer coordinates.
		/// </summary>
		internal static void symbol_get_bounds( ref sMultipoint _ref, ref InternalDeclareParam_symbol_data _data )
		{
			_data.vpoint = _ref.this_ext_ref.GisPointToPixelPointF( _ref._shp, 0, 0 ) ;
			_data.vpoint.X = _data.vpoint.X + _data.offset.X ;
			_data.vpoint.Y = _data.vpoint.Y + _data.offset.Y ;
			// TruncS drops the fraction, so a point at 10.7 gives pt_x 10.
			_data.pt_x = ( int )( LorlaRel.RTL.__Global.TruncS( _data.vpoint.X ) ) ;
			_data.pt_y = ( int )( LorlaRel.RTL.__Global.TruncS( _data.vpoint.Y ) ) ;
		}

		/// <summary>
		/// Paints a marker at every point of a multipoint shape, using the same two passes, size
		/// rule and rotation rule as shape_paint_pin.
		/// </summary>
		internal static void shape_paint_marker( ref sMultipoint2 _ref )
		{
			InternalDeclareParam_shape_data DeclareParamDataTC ;
			int i;
			int size ;
			long dummy1;
			long dummy2;
			D2Point ptp ;

			DeclareParamDataTC = default( InternalDeclareParam_shape_data ) ;
			_ref.this_ext_ref.DNLe.usePen = true ;
			_ref.this_ext_ref.DNLe.useBrush = true ;

			ptp = _ref.this_ext_ref.GetHotPoint() ;
			DeclareParamDataTC.offset = _ref.this_ext_ref.getOffsetPoint( _ref.params_marker ) ;
			try
			{
				if( _ref.params_marker.Size != -268435455 )
					size = _ref.this_ext_ref.TwipsToPixels( _ref.params_marker.Size ) ;
				else
					size = _ref.this_ext_ref.TwipsToPixels( _ref._shp.Layer.SelectionWidth ) ;

				// paint a symbol
				if( !_ref._selectionOnly )
				{
					if( _ref.params_marker.Symbol != null )
					{
						_ref.angle = _ref.params_marker.SymbolRotate ;
						switch( _ref._shp.Layer.SymbolingMode )
						{
							case 1:
								if( _ref.params_marker.SymbolRotateIndirect )
									_ref.angle = _ref.angle + _ref.this_ext_ref.Viewer.RotationAngle ;
								break ;
							case 2:
								if( ( _ref.params_marker.SymbolRotateIndirect ) || ( _ref.angle != 0.0 ) )
									_ref.angle = _ref.angle + _ref.this_ext_ref.Viewer.RotationAngle ;
								break ;
							case 3:
								_ref.angle = _ref.angle + _ref.this_ext_ref.Viewer.RotationAngle ;
								break ;
						}

						_ref.params_marker.Symbol.Prepare( _ref.this_ext_ref.Viewer,
														   _ref.params_marker.Size,
														   _ref.params_marker.Color,
														   _ref.params_marker.OutlineColor,
														   _ref.angle, 0,
														   DRAROVEL_LabelPosition.MiddleCenter,
														   true, _ref.this_ext_ref ) ;

						// Prepare and Unprepare wrap the whole loop, so the symbol is set up once
						// and drawn at each point.
						for( i = 0; i <= _ref._shp.GetNumPoints() - 1; ++i )
						{
							shape_get_bounds( ref _ref, ref DeclareParamDataTC, i ) ;
							_ref.params_marker.Symbol.Draw( DeclareParamDataTC.pt_x, DeclareParamDataTC.pt_y ) ;
						}

						_ref.params_marker.Symbol.Unprepare() ;
					}
					else
					{
						_ref.this_ext_ref.InternalSetLightBrush( _ref.this_ext_ref.DNLe,
							_ref.params_marker.Color,
							_ref.params_marker.Bitmap,
							_ref.params_marker.Pattern,
							ptp
						);
						// Unlike the single pin, the marker outline uses round caps and joins.
						_ref.this_ext_ref.InternalSetLightPen( _ref.this_ext_ref.DNLe,
							_ref.params_marker.OutlineColor,
							_ref.params_marker.OutlineStyle,
							_ref.params_marker.OutlineBitmap,
							_ref.params_marker.OutlinePattern,
							ptp,
							DRAROVEL_LineCap.Round,
							DRAROVEL_LineJoin.Round,
							_ref.this_ext_ref.TwipsToPixels( _ref.params_marker.OutlineWidth ) );

						// shape_get_bounds fills vpoint for point i before each pin is drawn.
						for( i = 0; i <= _ref._shp.GetNumPoints() - 1; ++i )
						{
							shape_get_bounds( ref _ref, ref DeclareParamDataTC, i ) ;
							_ref.this_ext_ref.PushpinServices_draw_pin( DeclareParamDataTC.vpoint, _ref.params_marker.Style, size, false ) ;
						}
					}
					dummy1 = 0;
					dummy2 = 0;
					// One flush follows the whole normal pass rather than each point.
					_ref.this_ext_ref.DNLe.Target.Flush( out dummy1, out dummy2 ) ;
				}

				// paint a selection
				if( _ref._shp.IsSelected || _ref._selectionOnly )
				{
					_ref.this_ext_ref.Canvas_SetNewPen( _ref._shp.Layer.CachedPaint || _ref.this_ext_ref.VN65 ? _ref.this_ext_ref.PN6p : true, _ref.this_ext_ref.PN6p, _ref._shp ) ;

					_ref.this_ext_ref.InternalSetLightPen( _ref.this_ext_ref.xNLU,
						_ref.this_ext_ref.lNLi,
						DRAROVEL_PenStyle.Solid,
						null,
						DRAROVEL_BrushStyle.Solid,
						new D2Point( 0, 0 ),
						DRAROVEL_LineCap.Round,
						DRAROVEL_LineJoin.Round,
						_ref.this_ext_ref.TwipsToPixels( _ref._shp.Layer.SelectionWidth ) ) ;

					if( _ref._shp.Layer.SelectionOutlineOnly )
						_ref.this_ext_ref.InternalSetLightBrush( _ref.this_ext_ref.xNLU,
							_ref.this_ext_ref.lNLi,
							null,
							DRAROVEL_BrushStyle.Clear,
							new D2Point( 0, 0 )
						) ;
					else
						_ref.this_ext_ref.InternalSetLightBrush( _ref.this_ext_ref.xNLU,
							_ref.this_ext_ref.lNLi,
							null,
							DRAROVEL_BrushStyle.Solid,
							new D2Point( 0, 0 )
						) ;

					// The selection pass computes each point inline, adding the same offset to the
					// pixel point projected with arguments 0 and i.
					for( i = 0; i <= _ref._shp.GetNumPoints() - 1; ++i )
					{
						DeclareParamDataTC.vpoint = _ref.this_ext_ref.GisPointToPixelPointF( _ref._shp, 0, i ) ;
						DeclareParamDataTC.vpoint.X = DeclareParamDataTC.vpoint.X + DeclareParamDataTC.offset.X ;
						DeclareParamDataTC.vpoint.Y = DeclareParamDataTC.vpoint.Y + DeclareParamDataTC.offset.Y ;

						_ref.this_ext_ref.PushpinServices_draw_pin( DeclareParamDataTC.vpoint, _ref.params_marker.Style, size, true ) ;
					}

					dummy1 = 0;
					dummy2 = 0;
					_ref.this_ext_ref.xNLU.Target.Flush( out dummy1, out dummy2 ) ;
				}
			}
			finally
			{
			}
		}
		#endregion
		#endregion

    }
	#endregion

	#endregion
}
