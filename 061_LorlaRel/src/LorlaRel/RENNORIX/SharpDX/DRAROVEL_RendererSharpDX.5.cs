/*
 * Draws line and polygon shapes with Direct2D through SharpDX. For each shape, LNL5 or QNLN first
 * builds a PathGeometry from the shape's parts, dropping vertices that lie closer together than a
 * pixel resolution. It then paints that geometry with pens, brushes or a prepared symbol and
 * flushes the DNLe target. When the shape is selected, or only selection is drawn, it strokes or
 * fills the same geometry again on xNLU with colour lNLi. Symbol and hatch fills render into an
 * offscreen bitmap while DNLe is temporarily swapped, then fill the geometry with a bitmap brush
 * translated to the shape origin.
 */
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Windows.Forms;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WPF;
using LorlaRel.RENNORIX.WinForms;
using Internal;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.SharpDX
{
	/// <summary>
	///   Class responsible for GIS rendering in WPF SharpDX.DirectX11. 
	///   Rendering functions to drawing all objects included in every layer.
	/// </summary>
	public partial class DRAROVEL_RendererSharpDX : DRAROVEL_RendererAbstract
	{
		#region Lines

		/// <summary>
		/// Reads the vertex at index `part` of part 0 (the other lNAy calls pass part first, then
		/// vertex). It shifts that vertex by b.offset and truncates the result into the integer
		/// pair pt_x/pt_y.
		/// </summary>
		internal static void XNLb( ref pP5 a, ref iPw b, int part )
		{
			b.vpoint = a.ql.lNAy( a._shp, 0, part );
			b.vpoint.X = b.vpoint.X + b.offset.X;
			b.vpoint.Y = b.vpoint.Y + b.offset.Y;
			b.pt_x = ( int )LorlaRel.RTL.__Global.TruncS( b.vpoint.X );
			b.pt_y = ( int )LorlaRel.RTL.__Global.TruncS( b.vpoint.Y );
		}

		internal static void LNL5( ref sPz a )
		{
			// b carries the offset and the geometry between the helpers below; VNLV and WNLq
			// receive it by ref.
			NHJ b = new NHJ();
			int i;

			// here we works only with polylines
			a.qm.DNLe.usePen = true;
			a.qm.DNLe.useBrush = true;
			var origin = a.qm.zNAd();
			b.offset = a.qm.getOffsetPoint( a.params_line );

			// The geometry is built once and reused for the outline, line and selection strokes,
			// so the path is only computed once per shape; the finally block disposes it even when
			// a draw throws.
			b.geo = new global::SharpDX.Direct2D1.PathGeometry( a.qm.BN6q );
			try
			{
				// The geometry must be filled before any branch below runs, since both the normal
				// passes and the selection pass stroke b.geo.
				VNLV( ref a, ref b, a.qm.ENLK );

				if( !a._selectionOnly )
				{
					if( a.params_line.Symbol != null )
					{
						WNLq( ref a, ref b );
					}
					else
					{
						// The outline pass runs before the line pass, so in a combined
						// Outline|Line mode the line is stroked over the wider outline and the
						// outline shows only as a border on each side.
						if( ( a._outlineMode & DRAROVEL_RendererMultipassMode.Outline ) != 0 )
						{
							if( ( a.params_line.OutlineStyle != DRAROVEL_PenStyle.Clear ) &&
								( a.params_line.OutlineWidth != 0 ) )
							{
								// here we must conserve Round Joins always to make stemmed nodes
								// separation fit joined lines (modernized 2013.07.29)
								if( ( a._outlineMode & DRAROVEL_RendererMultipassMode.Line ) == 0 )
								{
									// With only the Outline pass requested the cap is Round; when
									// the Line pass also runs it is Flat. The width covers the
									// line plus an outline on both sides, e.g. Width 3 px and
									// OutlineWidth 1 px give a 5 px pen.
									a.qm.YNAE( a.qm.DNLe,
											a.params_line.OutlineColor, a.params_line.OutlineStyle,
											a.params_line.OutlineBitmap, a.params_line.OutlinePattern,
											origin, DRAROVEL_LineCap.Round, DRAROVEL_LineJoin.Round,
											a.qm.TwipsToPixels( a.params_line.Width ) + 2 * a.qm.TwipsToPixels( a.params_line.OutlineWidth ) );
								}
								else
								{
									a.qm.YNAE( a.qm.DNLe,
										a.params_line.OutlineColor, a.params_line.OutlineStyle,
										a.params_line.OutlineBitmap, a.params_line.OutlinePattern,
										origin, DRAROVEL_LineCap.Flat, DRAROVEL_LineJoin.Round,
										a.qm.TwipsToPixels( a.params_line.Width ) + 2 * a.qm.TwipsToPixels( a.params_line.OutlineWidth ) );

								}

								a.qm.ONAw( b.geo );
							}
						}

						if( ( a._outlineMode & DRAROVEL_RendererMultipassMode.Line ) != 0 )
						{
							// Line pass: the pen is exactly the line width in pixels, with round
							// caps and joins.
							a.qm.YNAE( a.qm.DNLe,
									   a.params_line.Color, a.params_line.Style,
									   a.params_line.Bitmap, a.params_line.Pattern,
									   origin, DRAROVEL_LineCap.Round, DRAROVEL_LineJoin.Round,
									   a.qm.TwipsToPixels( a.params_line.Width ) );
							a.qm.ONAw( b.geo );
						}
					}

					long hres1;
					long hres2;
					// Flushes the pending Direct2D commands on the main target; the two result
					// codes are not inspected.
					a.qm.DNLe.Target.Flush( out hres1, out hres2 );
				}

				// Unselected shapes stop here unless only selection is being drawn; in
				// selection-only mode the normal passes above were skipped and only the highlight
				// follows.
				if( !a._shp.IsSelected && !a._selectionOnly )
					return;

				// When the layer uses CachedPaint or VN65 is set, PN6p is passed as both
				// arguments; otherwise the first argument is true.
				a.qm.MNAL( ( ( a._shp.Layer.CachedPaint ) || ( a.qm.VN65 ) ) ? a.qm.PN6p : true, a.qm.PN6p, a._shp );

				i = a.qm.TwipsToPixels( a._shp.Layer.SelectionWidth );
				if( ( a.params_line.Width != -268435455 ) &&
					( a.params_line.OutlineWidth != -268435455 ) )
					i = i + a.qm.TwipsToPixels( a.params_line.Width ) + 2 * a.qm.TwipsToPixels( a.params_line.OutlineWidth );

				a.qm.YNAE( a.qm.xNLU,
					a.qm.lNLi, DRAROVEL_PenStyle.Solid,
					null, DRAROVEL_BrushStyle.Solid,
					new System.Drawing.Point( 0, 0 ), DRAROVEL_LineCap.Round,
					DRAROVEL_LineJoin.Round, i );
				// The highlight is stroked on xNLU, not DNLe, with the round-capped solid pen set
				// just above.
				a.qm.uNAn( b.geo, a.qm.xNLU );

				long hres3;
				long hres4;
				a.qm.xNLU.Target.Flush( out hres3, out hres4 );
			}
			finally
			{
				b.geo.Dispose();
			}
		}

		// create arr[] according to the source data and return its size;
		// arr[] should contain at least one point for each resolution unit
		internal static int NNLp( ref sPz a, ref NHJ b, int xres, int part )
		{
			// Thinning rule for line symbols: the first and last vertex of the part are always
			// kept, and a middle vertex is kept only when its rounded Manhattan distance from the
			// last kept vertex exceeds xres.
			int i, j, k, l;
			global::SharpDX.Vector2 pt, pt_prim;
			float dist;

			pt_prim = new global::SharpDX.Vector2();
			k = part;

			i = a._shp.GetPartSize( part );
			// An empty part yields 0, and the caller skips drawing it.
			if( i <= 0 )
			{
				return 0;
			}

			// Sized for the worst case, where every vertex is kept, then trimmed to l at the end.
			// Example with xres 1 and vertices (0,0),(1,0),(3,0),(4,0): (1,0) is at distance 1 and
			// is dropped, (3,0) is kept, and the last vertex is always kept, so 3 points remain.
			Array.Resize( ref b.arr, i );
			l = 0;

			for( j = 0; j <= i - 1; j++ )
			{
				pt = a.qm.lNAy( a._shp, k, j );
				pt.X = pt.X + b.offset.X;
				pt.Y = pt.Y + b.offset.Y;
				// A single-vertex part takes this branch and returns one point, because the
				// last-vertex branch is never reached.
				if( j == 0 )
				{
					b.arr[ l ] = LorlaRel.RTL.__Global.PointF( pt.X, pt.Y );
					pt_prim = pt;
					l++;
				}
				else
					if( j < ( i - 1 ) )
				{
					dist = LorlaRel.RTL.__Global.RoundS( LorlaRel.RTL.__Global.Abs( pt.X - pt_prim.X ) +
													   LorlaRel.RTL.__Global.Abs( pt.Y - pt_prim.Y ) );
					if( ( int )dist > xres )
					{
						b.arr[ l ] = LorlaRel.RTL.__Global.PointF( pt.X, pt.Y );
						pt_prim = pt;
						l++;
					}
				}
				else
				{
					b.arr[ l ] = LorlaRel.RTL.__Global.PointF( pt.X, pt.Y );
					l++;
				}
			}

			Array.Resize( ref b.arr, l );
			return l;
		}

		// path geometry detection for multi-point shapes
		internal static void VNLV( ref sPz a, ref NHJ b, int xres )
		{
			// Unlike NNLp, this loop leaves vertex 0 out of arrv, because BeginFigure supplies it
			// as the start point. AddLines then continues from there with the vertices kept by the
			// same strictly-greater-than-xres distance test.
			int i, j, k, l;
			global::SharpDX.Vector2 pt, pt_prim;
			float dist;
			pt = new global::SharpDX.Vector2();
			pt_prim = new global::SharpDX.Vector2();

			var sink = b.geo.Open();
			try
			{
				// Forced round joins and winding fill apply to every figure added to this sink.
				sink.SetSegmentFlags( global::SharpDX.Direct2D1.PathSegment.ForceRoundLineJoin );
				sink.SetFillMode( global::SharpDX.Direct2D1.FillMode.Winding );

				for( j = 0; j <= a._shp.GetNumParts() - 1; j++ )
				{
					i = a._shp.GetPartSize( j );
					l = 0;

					// arrv holds at most i-1 vertices, since vertex 0 is never stored.
					// Array.Resize is called once per part, so the array is reallocated part by
					// part.
					if( i > 0 )
					{
						Array.Resize( ref b.arrv, i - 1 );
						for( k = 0; k <= i - 1; k++ )
						{
							pt = a.qm.lNAy( a._shp, j, k );
							pt.X = pt.X + b.offset.X;
							pt.Y = pt.Y + b.offset.Y;
							if( k == 0 )
							{
								pt_prim = pt; // fill values for breaking detection algorithm
							}
							else
							if( k < ( i - 1 ) )
							{
								dist = LorlaRel.RTL.__Global.RoundS( LorlaRel.RTL.__Global.Abs( pt.X - pt_prim.X ) +
																   LorlaRel.RTL.__Global.Abs( pt.Y - pt_prim.Y ) );
								if( ( int )dist > xres )
								{
									b.arrv[ l ] = pt;
									pt_prim = pt;
									l++;
								}
							}
							else
							{
								b.arrv[ l ] = pt;
								l++;
							}
						}
					}

					if( ( l == 0 ) && ( i > 4 ) )
					{
						// this block makes single pixels on the outside edge
						// of the layer view extent visible
						b.arrv[ l + 0 ].X = pt.X;
						b.arrv[ l + 0 ].Y = pt.Y;
						b.arrv[ l + 1 ].X = pt.X + 0;
						b.arrv[ l + 1 ].Y = pt.Y + 1;
						b.arrv[ l + 2 ].X = pt.X + 1;
						b.arrv[ l + 2 ].Y = pt.Y + 1;
						b.arrv[ l + 3 ].X = pt.X + 1;
						b.arrv[ l + 3 ].Y = pt.Y + 0;
						b.arrv[ l + 4 ].X = pt.X;
						b.arrv[ l + 4 ].Y = pt.Y;
						l += 5;
					}
					// A part with no kept vertex, such as a single-vertex part, adds no figure.
					if( l == 0 )
						continue;

					Array.Resize( ref b.arrv, l ); // no extra removal of identical
					pt = a.qm.lNAy( a._shp, j, 0 );
					pt.X = pt.X + b.offset.X;
					pt.Y = pt.Y + b.offset.Y;
					// Lines are hollow, open figures, so the path is only stroked and never closed
					// back to the start.
					sink.BeginFigure( pt, global::SharpDX.Direct2D1.FigureBegin.Hollow );

					sink.AddLines( b.arrv );
					sink.EndFigure( global::SharpDX.Direct2D1.FigureEnd.Open );
				}
				// Close must run before the geometry is drawn; the sink is disposed in finally
				// whether or not Close is reached.
				sink.Close();
			}
			finally
			{
				(sink as IDisposable)?.Dispose();
			}
		}

		// draws a whole line shape with Lines symbol
		// 1 symbol is required for whole shape, no need to redraw
		internal static void WNLq( ref sPz a, ref NHJ b )
		{
			// prepare the symbol
			a.params_line.Symbol.Prepare( a.qm.Viewer,
												a.params_line.Width,
												a.params_line.Color,
												a.params_line.OutlineColor,
												a.params_line.SymbolRotate,
												a.params_line.SymbolGap,
												DRAROVEL_LabelPosition.MiddleCenter,
												false,
												a.qm );

			// and draw it

			for( b.part_no = 0; b.part_no <= a._shp.GetNumParts() - 1; b.part_no++ )
			{
				// NNLp refills b.arr for each part with the resolution ENLK; DrawLine is called
				// once per non-empty part.
				if( NNLp( ref a, ref b, a.qm.ENLK, b.part_no ) > 0 )
					DRAROVEL_SymbolLineHelper.DrawLine( a.qm.Viewer, b.arr, a.params_line.Symbol, b.arr.Length );
			}

			// Unprepare runs only when no part throws, since it is not in a finally block.
			a.params_line.Symbol.Unprepare();
		}
		#endregion /* Lines */

		#region Areas

		/// <summary>
		/// Area counterpart of LNL5. It draws the fill first, then the outline on DNLe, then the
		/// selection highlight on xNLU, all from one geometry built by lNLT.
		/// </summary>
		internal static void QNLN( ref mHN a )
		{
			XHZ b = new XHZ();

			// here we works only with polygons

			a.qn.DNLe.usePen = true;
			a.qn.DNLe.useBrush = true;
			b.origin = a.qn.zNAd();
			b.offset = a.qn.getOffsetPoint( a.params_area );
			b.geo = new global::SharpDX.Direct2D1.PathGeometry( a.qn.BN6q );
			try
			{
				var numPoints = lNLT( ref a, ref b, a.qn.ENLK );
				// lNLT counts every kept vertex across the processed parts, so any kept vertex
				// lets the shape be drawn. When none is kept, the method returns before any flush,
				// and the finally block still disposes the geometry.
				if( numPoints < 1 )
				{
					// do not draw polygons without points
					return;
				}

				if( !a._selectionOnly )
				{
					if( a.params_area.Symbol != null )
					{
						// Hatch symbols are drawn once over the shape's bounds (YNLS); every other
						// symbol is tiled (MNL1).
						if( a.params_area.Symbol is DRAROVEL_SymbolHatch )
							YNLS( ref a, ref b );
						else
							MNL1( ref a, ref b );
					}
					else
					{
						// The pen is disabled so dNAZ only fills; the finally block restores it
						// even if the fill throws.
						a.qn.DNLe.usePen = false;
						try
						{
							// The fill bitmap is used only when it is non-empty, the layer is set
							// and its 3D mode is not Dem; otherwise the fill uses the colour and
							// pattern with no bitmap.
							if( !DRAROVEL_Bitmap.IsNilOrEmpty( a.params_area.Bitmap ) && a._shp.Layer != null && a._shp.Layer.View3D.Mode != DRAROVEL_3DLayerType.Dem )
								a.qn.zNAI( a.qn.DNLe, a.params_area.Color, a.params_area.Bitmap,
									a.params_area.Pattern, b.origin );
							else
								a.qn.zNAI( a.qn.DNLe, a.params_area.Color, null, a.params_area.Pattern, b.origin );
							a.qn.dNAZ( b.geo );
						}
						finally
						{
							a.qn.DNLe.usePen = true;
						}
					}

					long hres1;
					long hres2;
					a.qn.DNLe.Target.Flush( out hres1, out hres2 );
					if( a.params_area.OutlineSymbol != null )
					{
						ONLO( ref a, ref b );
					}
					else
					{
						// The brush is disabled so the following dNAZ calls only stroke the
						// boundary; it is restored in finally.
						a.qn.DNLe.useBrush = false;
						try
						{
							// A plain opaque solid fill with no visible outline gets a thin stroke
							// in the fill colour itself. A fill whose alpha is below 255 gets no
							// stroke at all.
							if( ( a.params_area.OutlineWidth == 0 || a.params_area.OutlineStyle == DRAROVEL_PenStyle.Clear ) &&
								a.params_area.Symbol == null && a.params_area.Bitmap == null &&
								a.params_area.Pattern == DRAROVEL_BrushStyle.Solid )
							{
								// solid fill without outline, fill with active color
								if( a.params_area.Color.A == 255 )
								{
									a.qn.YNAE( a.qn.DNLe, a.params_area.Color,
										DRAROVEL_PenStyle.Solid, null, DRAROVEL_BrushStyle.Solid,
										b.origin, DRAROVEL_LineCap.Flat, DRAROVEL_LineJoin.Round, a.qn.TwipsToPixels( 1 ) );

									a.qn.dNAZ( b.geo );
								}
							}
							else if( a.params_area.OutlineWidth != 0 && a.params_area.OutlineStyle != DRAROVEL_PenStyle.Clear )
							{
								// draw area outline
								a.qn.YNAE( a.qn.DNLe, a.params_area.OutlineColor,
									a.params_area.OutlineStyle, a.params_area.OutlineBitmap,
									a.params_area.OutlinePattern,
									b.origin, DRAROVEL_LineCap.Flat, DRAROVEL_LineJoin.Round,
									a.qn.TwipsToPixels( a.params_area.OutlineWidth ) );

								a.qn.dNAZ( b.geo );
							}
						}
						finally
						{
							a.qn.DNLe.useBrush = true;
						}
					}
				}

				long hres3;
				long hres4;
				a.qn.DNLe.Target.Flush( out hres3, out hres4 );

				if( !a._shp.IsSelected && !a._selectionOnly )
					return;

				a.qn.MNAL( ( ( a._shp.Layer.CachedPaint ) || ( a.qn.VN65 ) ) ? a.qn.PN6p : true,
									a.qn.PN6p, a._shp );

				// draw outline for selected items
				int lineWidth = a.qn.TwipsToPixels( a._shp.Layer.SelectionWidth );
				// Unlike lines, only one outline width is added here. Example: selection 2 px and
				// outline 1 px give a 3 px highlight pen.
				if( a.params_area.OutlineWidth != -268435455 )
					lineWidth += a.qn.TwipsToPixels( a.params_area.OutlineWidth );

				// fill the selected area unless only its outline is wanted
				if( a._shp.Layer.SelectionOutlineOnly )
					a.qn.zNAI( a.qn.xNLU, a.qn.lNLi, null, DRAROVEL_BrushStyle.Clear, new System.Drawing.Point( 0, 0 ) );
				else
					a.qn.zNAI( a.qn.xNLU, a.qn.lNLi, null, DRAROVEL_BrushStyle.Solid, new System.Drawing.Point( 0, 0 ) );

				a.qn.YNAE( a.qn.xNLU, a.qn.lNLi, DRAROVEL_PenStyle.Solid, null, DRAROVEL_BrushStyle.Solid,
					new System.Drawing.Point( 0, 0 ), DRAROVEL_LineCap.Round, DRAROVEL_LineJoin.Round, lineWidth );
				// ANAh receives both the geometry and the xNLU canvas after its brush and pen are
				// set; the canvas is flushed right after.
				a.qn.ANAh( b.geo, a.qn.xNLU );

				long hres5;
				long hres6;
				a.qn.xNLU.Target.Flush( out hres5, out hres6 );
			}
			finally
			{
				b.geo.Dispose();
			}
		}

		// generates geometry for Area;
		// to use all parts, set _part = -1
		internal static int lNLT( ref mHN a, ref XHZ b, int xres )
		{
			// result counts vertices kept over the processed parts, including those of parts later
			// skipped for having fewer than two kept vertices.
			int result = 0;

			global::SharpDX.Vector2 pt, pt_prim;
			global::SharpDX.Mathematics.Interop.RawVector2 [] l = null;
			int i, j;
			float dist;
			int strt, stp;

			var sink = b.geo.Open();
			try
			{
				sink.SetSegmentFlags( global::SharpDX.Direct2D1.PathSegment.ForceRoundLineJoin );
				sink.SetFillMode( global::SharpDX.Direct2D1.FillMode.Winding );

				// _part == -1 selects every part; any other value processes that single part.
				if( a._part == -1 )
				{
					strt = 0;
					stp = a._shp.GetNumParts() - 1;
				}
				else
				{
					strt = a._part;
					stp = a._part;
				}

				for( j = strt; j <= stp; j++ )
				{
					if( a._shp.GetPartSize( j ) <= 0 )
						continue;

					// Vertex 0 is not stored because it becomes the figure start, so size-1 slots
					// are enough.
					Array.Resize( ref l, a._shp.GetPartSize( j ) - 1 );

					i = 0;

					pt = a.qn.lNAy( a._shp, j, 0 );
					pt.X = pt.X + b.offset.X;
					pt.Y = pt.Y + b.offset.Y;

					// A vertex is kept when its Manhattan distance from the last kept vertex is at
					// least xres. Example with xres 2 and vertices (0,0),(1,0),(2,0),(2,3): (1,0)
					// is skipped, (2,0) and (2,3) are kept, giving the closed figure
					// (0,0),(2,0),(2,3). With xres 0 every vertex is kept.
					for( int k = 1; k <= a._shp.GetPartSize( j ) - 1; k++ )
					{
						pt_prim = a.qn.lNAy( a._shp, j, k );
						pt_prim.X = pt_prim.X + b.offset.X;
						pt_prim.Y = pt_prim.Y + b.offset.Y;

						dist = ( float )( LorlaRel.RTL.__Global.Abs( pt_prim.X - pt.X ) + LorlaRel.RTL.__Global.Abs( pt_prim.Y - pt.Y ) );
						if( dist < xres )
							continue;

						l[ i ] = pt_prim;
						pt = pt_prim; // for next point
						i += 1;
						result += 1;
					}

					if( i < 2 )
						continue; // area can't have just 1 point

					Array.Resize( ref l, i ); // do not remove identical with last point

					pt = a.qn.lNAy( a._shp, j, 0 );
					pt.X = pt.X + b.offset.X;
					pt.Y = pt.Y + b.offset.Y;
					// Area figures are filled and closed, so Direct2D joins the last kept vertex
					// back to vertex 0.
					sink.BeginFigure( pt, global::SharpDX.Direct2D1.FigureBegin.Filled );
					sink.AddLines( l );
					sink.EndFigure( global::SharpDX.Direct2D1.FigureEnd.Closed );
				}
				sink.Close();
			}
			finally
			{
				(sink as IDisposable)?.Dispose();
			}

			return result;
		}

		// create arr[] according to the source data and return its size;
		// arr[] should contain at least one point for each resolution unit
		internal static int pNLc( ref mHN a, ref XHZ b, int xres, int part )
		{
			// Builds a point list in which each stored point is the anchor left behind when a
			// later vertex lies at least xres away. The final anchor is appended after the loop.
			global::SharpDX.Vector2 pt, pt_prim;
			int i, j, k;
			int ii = a._shp.GetPartSize( part );
			float dist;

			if( ii <= 0 )
			{
				return 0;
			}

			Array.Resize( ref b.arr, ii );
			pt = a.qn.lNAy( a._shp, part, 0 );
			pt.X = pt.X + b.offset.X;
			pt.Y = pt.Y + b.offset.Y;
			i = 0;

			for( j = 1; j <= ii - 1; j++ )
			{
				pt_prim = a.qn.lNAy( a._shp, part, j );
				pt_prim.X = pt_prim.X + b.offset.X;
				pt_prim.Y = pt_prim.Y + b.offset.Y;

				dist = ( float )( LorlaRel.RTL.__Global.Abs( pt_prim.X - pt.X ) + LorlaRel.RTL.__Global.Abs( pt_prim.Y - pt.Y ) );
				if( dist < xres )
				{
					continue;
				}

				// The previous anchor is stored, not the new vertex; the new vertex becomes the
				// anchor to compare against next.
				b.arr[ i ] = LorlaRel.RTL.__Global.PointF( pt.X, pt.Y );
				pt = pt_prim; // for next point
				i++;
			}

			// Example with xres 2 and vertices (0,0),(1,0),(3,0): only (3,0) passes, storing
			// (0,0); the trailing anchor (3,0) is appended, so arr has 2 points and the method
			// returns 1. The return value is always one less than arr.Length when points exist.
			if( i > 0 )
			{
				b.arr[ i ] = LorlaRel.RTL.__Global.PointF( pt.X, pt.Y );
				k = i + 1;
				Array.Resize( ref b.arr, k );
			}
			else
			{
				Array.Resize( ref b.arr, 0 );
				i = 0;
			}

			return i;
		}

		// draws a whole polygon shape
		// limited shape size
		internal static void MNL1( ref mHN a, ref XHZ b )
		{
			// The gap is passed as 0 to Prepare, because the spacing comes from the tile size
			// computed below instead.
			a.params_area.Symbol.Prepare( a.qn.Viewer, a.params_area.SymbolSize,
												a.params_area.Color, a.params_area.Color, a.params_area.SymbolRotate,
												0, DRAROVEL_LabelPosition.MiddleCenter, false, a.qn );
			try
			{
				int SGX = a.qn.TwipsToPixels( a.params_area.SymbolGap );
				int SGY = a.qn.TwipsToPixels( a.params_area.SymbolGap );

				// Each tile is the symbol plus the gap in pixels. Example: a 10x8 symbol with a 2
				// px gap gives a 12x10 tile, with the symbol drawn centred at (5,4).
				int offsetX = a.params_area.Symbol.Width + SGX;
				int offsetY = a.params_area.Symbol.Height + SGY;

				// With a Direct2D bitmap base map or none, the tile is a T_CanvasEncapsulation
				// whose own target is a BitmapRenderTarget. Otherwise the tile canvas comes from
				// fNAJ, and the result is copied into a separate bitmap made by YH2.eN6B.
				if( ( a.qn.Context.BaseMap is global::SharpDX.Direct2D1.Bitmap ) || ( a.qn.Context.BaseMap == null ) )
				{
					var tempBaseMap = new T_CanvasEncapsulation( a.qn.DNLe.Target, new global::SharpDX.Size2F( offsetX, offsetY ) );
					tempBaseMap.Pen.Assign( a.qn.DNLe.Pen );
					tempBaseMap.Brush.Assign( a.qn.DNLe.Brush );
					tempBaseMap.Font.Assign( a.qn.DNLe.Font );
					try
					{
						var plocManager = a.qn.DNLe;
						// Symbol.Draw takes no target, so DNLe is swapped for the tile canvas to
						// make the symbol render into the tile. The finally block restores DNLe so
						// later drawing goes back to the main target.
						a.qn.DNLe = tempBaseMap;
						try
						{
							a.qn.DNLe.Target.BeginDraw();
							a.params_area.Symbol.Draw( a.params_area.Symbol.Width / 2, a.params_area.Symbol.Height / 2 );
							a.qn.DNLe.Target.EndDraw();
						}
						finally
						{
							a.qn.DNLe = plocManager;
						}
						var tempSrc = ( tempBaseMap.Target as global::SharpDX.Direct2D1.BitmapRenderTarget ).Bitmap;
						try
						{
							using( var tpen = new Internal.uHY( a.qn.DNLe.Target, tempSrc ) )
							{
								// Translating the bitmap brush to b.origin anchors the tile grid
								// to the origin rather than to the geometry's corner.
								tpen.pNuL.Transform = global::SharpDX.Matrix3x2.Translation( new global::SharpDX.Vector2( ( float )b.origin.X, ( float )b.origin.Y ) );
								a.qn.DNLe.Target.FillGeometry( b.geo, tpen.pNuL );
							}
						}
						finally
						{
							( tempSrc as IDisposable )?.Dispose();
						}
					}
					finally
					{
						object tempObj = tempBaseMap;
						// The tile canvas is released in finally even if drawing or filling fails.
						LorlaRel.RTL.__Global.FreeObject( ref tempObj );
					}
				}
				else
				{
					var tempBaseMap = a.qn.fNAJ( offsetX, offsetY );
					tempBaseMap.Pen.Assign( a.qn.DNLe.Pen );
					tempBaseMap.Brush.Assign( a.qn.DNLe.Brush );
					tempBaseMap.Font.Assign( a.qn.DNLe.Font );
					try
					{
						var tempSrc = Internal.YH2.eN6B( a.qn.DNLe.Target, LorlaRel.RTL.__Global.Point( offsetX, offsetY ) );
						try
						{
							var plocManager = a.qn.DNLe;
							a.qn.DNLe = tempBaseMap;
							try
							{
								a.qn.DNLe.Target.BeginDraw();
								// This tile canvas is cleared to transparent so the gaps between
								// symbols let the underlying map show. After EndDraw its content
								// is copied into tempSrc, which is the bitmap that actually feeds
								// the brush.
								a.qn.DNLe.Target.Clear( new global::SharpDX.Color4( 0f, 0f, 0f, 0f ) );
								a.params_area.Symbol.Draw( a.params_area.Symbol.Width / 2, a.params_area.Symbol.Height / 2 );
								a.qn.DNLe.Target.EndDraw();
								tempSrc.CopyFromRenderTarget( a.qn.DNLe.Target );
							}
							finally
							{
								a.qn.DNLe = plocManager;
							}
							using( var tpen = new Internal.uHY( a.qn.DNLe.Target, tempSrc ) )
							{
								tpen.pNuL.Transform = global::SharpDX.Matrix3x2.Translation( new global::SharpDX.Vector2( ( float )b.origin.X, ( float )b.origin.Y ) );
								a.qn.DNLe.Target.FillGeometry( b.geo, tpen.pNuL );
							}
						}
						finally
						{
							( tempSrc as IDisposable )?.Dispose();
						}
					}
					finally
					{
						object tempObj = tempBaseMap;
						LorlaRel.RTL.__Global.FreeObject( ref tempObj );
					}
				}
			}
			finally
			{
				// Unprepare is in a finally block, so the symbol is released whatever branch
				// fails.
				a.params_area.Symbol.Unprepare();
			}
		}

		// draws Hatched pattern;
		// directly the whole shape, no pattern repetition
		internal static void YNLS( ref mHN a, ref XHZ b )
		{
			DRAROVEL_Extent wext;
			double ptx, pty;
			System.Drawing.Point origin = new System.Drawing.Point();
			double xmin, ymin, xmax, ymax;
			Rectangle ClipRect, boundsf;
			int xmint, ymint, xmaxt, ymaxt;

			// Converts the projected extent to pixels with Y flipped: the top edge uses -YMax and
			// the bottom edge uses -YMin. Example: XMin 10, FExtentX -5 and FZoom 2 give ptx 10.
			wext = a._shp.ProjectedExtent;
			ptx = ( wext.XMin + a.qn.FExtentX ) * a.qn.FZoom;
			pty = ( -wext.YMax + a.qn.FExtentY ) * a.qn.FZoom;
			origin.X = ( int )LorlaRel.RTL.__Global.TruncS( ptx );
			origin.Y = ( int )LorlaRel.RTL.__Global.TruncS( pty );

			// make preprocessing - clipping
			xmin = ( wext.XMin + a.qn.FExtentX ) * a.qn.FZoom;
			ymin = ( -wext.YMax + a.qn.FExtentY ) * a.qn.FZoom;
			xmax = ( wext.XMax + a.qn.FExtentX ) * a.qn.FZoom;
			ymax = ( -wext.YMin + a.qn.FExtentY ) * a.qn.FZoom;

			ClipRect = a.qn.ViewRect;

			// When the left or top edge is negative, the truncated origin coordinate is used
			// instead of the rounded one.
			if( xmin < 0 )
			{
				// for this type of patterns we can shrink the rendering extent;
				// but only, if we have negative XMin (shape passes the rendering edge);
				// this situation appears rarely, but if appears - can save up to 30%
				// rendering time;
				// for all other types of patterns shrinking not possible;
				xmint = origin.X;
			}
			else
				xmint = ( int )LorlaRel.RTL.__Global.RoundS( xmin );
			// The right and bottom edges are clamped to the view rectangle. Example: xmax 900
			// against ClipRect.Right 800 gives 800, so the offscreen bitmap never extends past the
			// view.
			if( xmax > ClipRect.Right )
			{
				xmaxt = ClipRect.Right;
			}
			else
				xmaxt = ( int )LorlaRel.RTL.__Global.RoundS( xmax );
			if( ymin < 0 )
			{
				ymint = origin.Y;
			}
			else
				ymint = ( int )LorlaRel.RTL.__Global.RoundS( ymin );
			if( ymax > ClipRect.Bottom )
			{
				ymaxt = ClipRect.Bottom;
			}
			else
				ymaxt = ( int )LorlaRel.RTL.__Global.RoundS( ymax );

			// boundsf sizes both the offscreen bitmap and the area passed to Symbol.Draw.
			boundsf = LorlaRel.RTL.__Global.Rect( xmint, ymint, xmaxt, ymaxt );

			// prepare the symbol
			a.params_area.Symbol.Prepare( a.qn.Viewer, a.params_area.SymbolSize,
												a.params_area.Color, a.params_area.Color,
												a.params_area.SymbolRotate,
												a.params_area.SymbolGap,
												DRAROVEL_LabelPosition.MiddleCenter, false, a.qn );

			if( ( a.qn.Context.BaseMap is global::SharpDX.Direct2D1.Bitmap ) || ( a.qn.Context.BaseMap == null ) )
			{
				var tempBaseMap = new T_CanvasEncapsulation( a.qn.DNLe.Target, new global::SharpDX.Size2F( boundsf.Width, boundsf.Height ) );
				tempBaseMap.Pen.Assign( a.qn.DNLe.Pen );
				tempBaseMap.Brush.Assign( a.qn.DNLe.Brush );
				tempBaseMap.Font.Assign( a.qn.DNLe.Font );
				try
				{
					var plocManager = a.qn.DNLe;
					a.qn.DNLe = tempBaseMap;
					try
					{
						a.qn.DNLe.Target.BeginDraw();
						// The hatch receives the bounds' width and height and covers the whole
						// bitmap in one call.
						a.params_area.Symbol.Draw( boundsf.Width, boundsf.Height );
						a.qn.DNLe.Target.EndDraw();
					}
					finally
					{
						a.qn.DNLe = plocManager;
					}
					var tempSrc = ( tempBaseMap.Target as global::SharpDX.Direct2D1.BitmapRenderTarget ).Bitmap;
					try
					{
						using( var tpen = new Internal.uHY( a.qn.DNLe.Target, tempSrc ) )
						{
							// The brush is translated to b.origin, the point MNL1 also uses; the
							// local origin computed above only feeds the bounds.
							tpen.pNuL.Transform = global::SharpDX.Matrix3x2.Translation( new global::SharpDX.Vector2( ( float )b.origin.X, ( float )b.origin.Y ) );
							a.qn.DNLe.Target.FillGeometry( b.geo, tpen.pNuL );
						}
					}
					finally
					{
						( tempSrc as IDisposable )?.Dispose();
					}
				}
				finally
				{
					object tempObj = tempBaseMap;
					LorlaRel.RTL.__Global.FreeObject( ref tempObj );
				}
			}
			else
			{
				var tempBaseMap = a.qn.fNAJ( boundsf.Width, boundsf.Height );
				tempBaseMap.Pen.Assign( a.qn.DNLe.Pen );
				tempBaseMap.Brush.Assign( a.qn.DNLe.Brush );
				tempBaseMap.Font.Assign( a.qn.DNLe.Font );
				try
				{
					var tempSrc = Internal.YH2.eN6B( a.qn.DNLe.Target, LorlaRel.RTL.__Global.Point( boundsf.Width, boundsf.Height ) );
					try
					{
						var plocManager = a.qn.DNLe;
						a.qn.DNLe = tempBaseMap;
						try
						{
							a.qn.DNLe.Target.BeginDraw();
							// In this branch the bitmap is not cleared before drawing; the result
							// is copied into tempSrc, which feeds the brush.
							a.params_area.Symbol.Draw( boundsf.Width, boundsf.Height );
							a.qn.DNLe.Target.EndDraw();
							tempSrc.CopyFromRenderTarget( a.qn.DNLe.Target );
						}
						finally
						{
							a.qn.DNLe = plocManager;
						}
						using( var tpen = new Internal.uHY( a.qn.DNLe.Target, tempSrc ) )
						{
							tpen.pNuL.Transform = global::SharpDX.Matrix3x2.Translation( new global::SharpDX.Vector2( ( float )b.origin.X, ( float )b.origin.Y ) );
							a.qn.DNLe.Target.FillGeometry( b.geo, tpen.pNuL );
						}
					}
					finally
					{
						( tempSrc as IDisposable )?.Dispose();
					}
				}
				finally
				{
					object tempObj = tempBaseMap;
					LorlaRel.RTL.__Global.FreeObject( ref tempObj );
				}
			}

			// Unprepare is not in a finally block here, so it is skipped if any step above throws.
			a.params_area.Symbol.Unprepare();
		}
		#endregion /* Areas */

	}
}
