/*
 * Draws a map legend into a rectangle on a PDF renderer, listing active layers with their
 * captions, symbol icons, renderer zones, chart entries and pixel altitude zones. Draw scales all
 * row, icon and text sizes from the resolution and paints the rectangle white. It then walks the
 * viewer's layers through drawLayer, which recurses into sublayers and hands each visible
 * parameter set to drawVector or drawPixel. These helpers share one TDrawContext passed by
 * reference. Its _order holds the running vertical offset from the rectangle's top, so every row
 * drawn pushes later rows down. Settings come from the attached legend control when there is one,
 * and right-to-left mode mirrors every x position against the rectangle's right edge.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.WinForms
{
	/// <summary>
	/// PDF legend export.
	/// </summary>
	public class DRAROVEL_PrintLegendPdf
	{
			#region Private fields
            /// <summary>
            /// Viewer whose items are listed; Draw returns at once when it is null.
            /// </summary>
            internal IGIS_Viewer   FViewer;
			internal DRAROVEL_ControlLegend FLegend;
			/// <summary>
			/// Created at the start of each Draw and freed in its finally block, so it can only be
			/// used while Draw runs.
			/// </summary>
			internal DRAROVEL_LegendIconFactory FIconFactory;
			internal DRAROVEL_RendererAbstract  FRenderer;
			/// <summary>
			/// Target area; every x and y drawn is an offset from its top-left corner, or from its
			/// right edge in right-to-left mode.
			/// </summary>
			internal Rectangle            FRect;
			/// <summary>
			/// Fallback settings read only when no legend control is attached; the constructor
			/// fills them with defaults.
			/// </summary>
			internal DRAROVEL_ControlLegendMode FMode;
			internal bool                 FReverseOrder;
			internal bool                 FRightToLeft;
			internal Font                 FFont;
			internal Color                FForeColor;
			internal bool                 FCompactView;
			internal DRAROVEL_LegendIconStyle FDrawIconStyle;
			/// <summary>
			/// Sizes from here to FIndent are recomputed by each Draw from the resolution and read
			/// by the drawing helpers.
			/// </summary>
			internal int                  FTextHeight;
			internal int                  FRowHeight;
			internal int                  FIconWidth;
			internal int                  FSquareSize;
			internal int                  FTextOffset;
			internal int                  FShift;
			internal int                  FIndent;
			#endregion

			#region Property internals
			/// <summary>
			/// Each getter reads the legend control when one is attached and the local field
			/// otherwise. Each setter stores into the local field only when no legend is attached,
			/// so while a legend is attached an assigned value is ignored.
			/// </summary>
			internal DRAROVEL_ControlLegendMode fget_Mode(
			) {
				if ( FLegend != null )
					return FLegend.Mode ;
				else
					return FMode ;
			}
			internal void fset_Mode(
				 DRAROVEL_ControlLegendMode _value
			) {
				if ( FLegend == null )
					FMode = _value ;
			}
			internal bool fget_ReverseOrder(
			) {
				if ( FLegend != null )
					return FLegend.ReverseOrder  ;
				else
					return FReverseOrder ;
			}
			internal void fset_ReverseOrder(
				 bool _value
			) {
				if ( FLegend == null )
					FReverseOrder = _value ;
			}
			internal bool fget_RightToLeft(
			) {
				// Only RightToLeft.Yes counts; Inherit and No both read as false.
				if ( FLegend != null )
					return FLegend.RightToLeft == System.Windows.Forms.RightToLeft.Yes ;
				else
					return FRightToLeft ;
			}
			internal void fset_RightToLeft(
				 bool _value
			) {
				if ( FLegend == null )
					FRightToLeft = _value ;
			}
			internal Font fget_Font(
			) {
				if ( FLegend != null )
					return FLegend.Font ;
				else
					return FFont ;
			}
			internal void fset_Font(
				 Font _value
			) {
				// Stores a clone, which Dispose frees, so the caller keeps ownership of the font
				// it passed.
				if ( FLegend == null )
					FFont = _value.Clone() as Font ;
			}
			internal Color fget_ForeColor(
			) {
				if ( FLegend != null )
					return FLegend.ForeColor ;
				else
					return FForeColor ;
			}
			internal void fset_ForeColor(
				 Color _value
			) {
				if ( FLegend == null )
					FForeColor = _value ;
			}
			internal bool fget_CompactView(
			) {
				if ( FLegend != null )
					return FLegend.CompactView ;
				else
					return FCompactView ;
			}
			internal void fset_CompactView(
				 bool _value
			) {
				if ( FLegend != null )
					return ;
				if ( FCompactView != _value )
					FCompactView = _value ;
			}
			internal DRAROVEL_LegendIconStyle fget_DrawIconStyle(
			) {
				if ( FLegend != null )
					return FLegend.DrawIconStyle ;
				else
					return FDrawIconStyle ;
			}
			internal void fset_DrawIconStyle(
				 DRAROVEL_LegendIconStyle _value
			) {
				if ( FLegend != null )
					return ;
				if ( FDrawIconStyle != _value )
					FDrawIconStyle = _value ;
			}
			#endregion

			#region private
        /// <summary>
        /// Drawing state passed by reference among the static helpers. owner gives access to sizes
        /// and the renderer, _order is the running y offset, and _level is the nesting depth. l0 is
        /// the icon x offset set by drawVector, lv is the vector layer used by drawZones, and w is
        /// a scratch text width.
        /// </summary>
        internal struct TDrawContext {

			public DRAROVEL_PrintLegendPdf owner;
			public DRAROVEL_LayerVector lv;
			public int l0;
			public DRAROVEL_Layer _layer;
			public int _level;
			public int _order;
			public string[] LOCAL_ARR_CHART;
			public int w;
        }
		/// <summary>
		/// Places a bitmap at (_x, _y) relative to FRect; in right-to-left mode _x is measured from
		/// the right edge. Example with FRect left 0 and width 200, _x 14 and a 32-pixel-wide
		/// bitmap: left-to-right spans 14 to 46, right-to-left spans 154 to 186.
		/// </summary>
		internal static void drawBitmap(ref TDrawContext ctx, int  _x, int  _y, DRAROVEL_Bitmap _bitmap)
		{
		Rectangle   rect;
			if ( ctx.owner.RightToLeft ) {
			rect = LorlaRel.RTL.__Global.Rect( ctx.owner.FRect.Left + ctx.owner.FRect.Width -   _x - _bitmap.Width,  ctx.owner.FRect.Top +  _y,  ctx.owner.FRect.Left + ctx.owner.FRect.Width - _x,   ctx.owner.FRect.Top + _y + _bitmap.Height );
			}
			else
			rect = LorlaRel.RTL.__Global.Rect( ctx.owner.FRect.Left + _x,  ctx.owner.FRect.Top +  _y,  ctx.owner.FRect.Left +  _x + _bitmap.Width,   ctx.owner.FRect.Top + _y + _bitmap.Height );
			ctx.owner.FRenderer.CanvasDrawBitmap( _bitmap, rect );
		}
		/// <summary>
		/// Draws one row per renderer zone: an icon from the icon factory with its legend text
		/// beside it. _limits selects ZonesEx with negative zone indices, otherwise Zones with
		/// positive ones. The row count is the absolute value, so zero zones draw nothing. _yoffset
		/// grows by FRowHeight per row and is returned through ref, while _rowheight only sets the
		/// text box height.
		/// </summary>
		internal static void drawZones(ref TDrawContext ctx, DRAROVEL_ParamsSectionVector params_local, int  _xoffset, int  _sqsize, ref int  _yoffset, int  _voffset, int  _rowheight, bool  _limits)
		{
		string str   ;
		Rectangle   r;
		int i        ;
		Point p      ;
		int zones    ;
		int sign     ;
		if ( _limits ) {
			zones = params_local.Render.ZonesEx;
			sign  = -1;
		}
		else {
			zones = params_local.Render.Zones;
			sign  = 1;
		}
		int count = LorlaRel.RTL.__Global.Abs( zones );
		for ( i = 1 ; i <= count ; i++ ) {
				// When the factory cannot be set up for zone sign*i, no icon is drawn and
				// placeholder text fills the row.
				if ( ctx.owner.FIconFactory.SetParamsRenderer( ctx.lv,  params_local.InternalIndex,  sign * i ) ) {
					drawBitmap( ref ctx,  _xoffset,  _yoffset + 1,  ctx.owner.FIconFactory.GetBitmap() );
					str = ctx.owner.FIconFactory.Layer.Params.Legend;
				}
				else {
					str = "[ no data ]";
				}
				if ( ctx.owner.RightToLeft ) {
						// The text is measured so its box ends exactly at the mirrored left edge
						// of the icon.
						p = ctx.owner.FRenderer.CanvasTextExtent( str );
						r = LorlaRel.RTL.__Global.Rect( ctx.owner.FRect.Left + ctx.owner.FRect.Width - _xoffset - _sqsize - p.X,  ctx.owner.FRect.Top + _yoffset + _voffset,  ctx.owner.FRect.Left + ctx.owner.FRect.Width - _xoffset - _sqsize,  ctx.owner.FRect.Top + _yoffset + _voffset + _rowheight );
				}
				else {
						r = LorlaRel.RTL.__Global.Rect( ctx.owner.FRect.Left + _xoffset +  _sqsize,  ctx.owner.FRect.Top + _yoffset + _voffset,  ctx.owner.FRect.Left + ctx.owner.FRect.Width,  ctx.owner.FRect.Top + _yoffset + _voffset + _rowheight );
			}
				ctx.owner.FRenderer.CanvasDrawText( r, str );
				_yoffset = _yoffset +  ctx.owner.FRowHeight;
		}
		}
		/// <summary>
		/// Draws both zone sets for one parameter section. The plain Zones come first when MinVal
		/// is below MinValEx or MaxVal is below MaxValEx, and ZonesEx come first otherwise. Icons
		/// start at ctx.l0 and are FIconWidth wide, so drawVector must set l0 before calling here.
		/// </summary>
		internal static void drawRenderer(ref TDrawContext ctx, DRAROVEL_ParamsSectionVector _params, ref int  offset_y)
		{
				if ( (_params.Render.MinVal < _params.Render.MinValEx) || (_params.Render.MaxVal < _params.Render.MaxValEx) )
				{
					drawZones( ref ctx,  _params,  ctx.l0, ctx.owner.FIconWidth, ref offset_y, ctx.owner.FTextOffset, ctx.owner.FTextHeight,  false );
					drawZones( ref ctx,  _params,  ctx.l0, ctx.owner.FIconWidth, ref offset_y, ctx.owner.FTextOffset, ctx.owner.FTextHeight,  true );
				}
				else {
					drawZones( ref ctx,  _params,  ctx.l0, ctx.owner.FIconWidth, ref offset_y, ctx.owner.FTextOffset, ctx.owner.FTextHeight,  true );
					drawZones( ref ctx,  _params,  ctx.l0, ctx.owner.FIconWidth, ref offset_y, ctx.owner.FTextOffset, ctx.owner.FTextHeight,  false );
			}
		}
        /// <summary>
        /// Draws one vector parameter set below ctx._order. It draws optional legend text, then
        /// marker, line, area and label icons or their zone rows, then chart entries, and finally
        /// adds the height used to ctx._order. Items of other data types, or with a negative
        /// RowCount, draw nothing.
        /// </summary>
        internal static void drawVector(ref TDrawContext ctx, DRAROVEL_LegendItemData itemdata)
        {
		int        j         ;
                if ( itemdata.DataType != DRAROVEL_LegendItemType.Params )
                    return ;
                ctx.lv = ctx._layer as DRAROVEL_LayerVector;
                DRAROVEL_ParamsSectionVector p;
                DRAROVEL_LegendIconFactory f ;
			int iconsize;
			int imgt        ;
				iconsize = 0;
				imgt = 0;
				if ( itemdata.RowCount >= 0 ) {
					// drawLayer has already raised _level by one, so icons sit one indent deeper
					// than the layer caption. With FIndent 18 and the caption at level 0 (x 6),
					// _level is 1 here and l0 is 6 + 18 = 24.
					ctx.l0 = 6 + (ctx._level * 2 - 1) * ctx.owner.FIndent;
			int offset_y = ctx._order;
						f = ctx.owner.FIconFactory;
						p = itemdata.Params as DRAROVEL_ParamsSectionVector;
					// imgt keeps the start y, used to measure the height consumed and to place the
					// legend text.
					imgt = offset_y;
					ctx.owner.FRenderer.CanvasBrush.Color = DRAROVEL_Color.White;
					f.SetColor( ctx.owner.FRenderer.CanvasBrush.Color );
					// With a legend text and more than one feature, one text line is reserved
					// above the icons; the text is drawn into it at the end.
					if ( ( p.Legend != null ) && ( p.Legend.Length != 0 ) )
						if ( itemdata.FeatureCount > 1 )
							offset_y = offset_y + ctx.owner.FTextHeight;
					bool displayed = false;
					// For each symbol kind shown in the legend, a rendered kind lists its zones as
					// rows; otherwise one icon is drawn at l0 + iconsize. When the item is
					// rendered, each such icon gets its own row. Otherwise iconsize grows so the
					// icons line up side by side on one row.
					if ( p.Marker.ShowLegend ) {
						f.IconType = DRAROVEL_LegendIconType.Marker;
						if ( itemdata.RenderMarker ) {
							drawRenderer(ref ctx, p, ref offset_y );
						}
						else {
							f.SetParams( p );
							drawBitmap( ref ctx,  ctx.l0 + iconsize, offset_y + 1,  f.GetBitmap() );
							if ( itemdata.Render )
								offset_y = offset_y +  ctx.owner.FRowHeight;
							else
								iconsize = iconsize +  ctx.owner.FIconWidth;
							displayed = true;
						}
					}
					if ( p.Line.ShowLegend ) {
						f.IconType = DRAROVEL_LegendIconType.Line;
						if ( itemdata.RenderLine ) {
							drawRenderer(ref ctx, p, ref offset_y );
						}
						else {
							f.SetParams( p );
							drawBitmap( ref ctx,  ctx.l0 + iconsize, offset_y + 1,  f.GetBitmap() );
							if ( itemdata.Render )
								offset_y = offset_y +  ctx.owner.FRowHeight;
							else
								iconsize = iconsize +  ctx.owner.FIconWidth;
							displayed = true;
						}
					}
					if ( p.Area.ShowLegend ) {
						f.IconType = DRAROVEL_LegendIconType.Area;
						if ( itemdata.RenderArea ) {
							drawRenderer(ref ctx, p, ref offset_y );
						}
						else {
							f.SetParams( p );
							drawBitmap( ref ctx,  ctx.l0 + iconsize, offset_y + 1,  f.GetBitmap() );
							if ( itemdata.Render )
								offset_y = offset_y +  ctx.owner.FRowHeight;
							else
								iconsize = iconsize +  ctx.owner.FIconWidth;
							displayed = true;
						}
					}
					// A label icon neither advances the row nor shifts later icons; the row step
					// that follows covers it.
					if ( p.Labels.ShowLegend ) {
						f.IconType = DRAROVEL_LegendIconType.Label;
						if ( itemdata.RenderLabel ) {
							drawRenderer(ref ctx, p, ref offset_y );
						}
						else {
							f.SetParams( p );
							drawBitmap( ref ctx,  ctx.l0 + iconsize, offset_y + 1,  f.GetBitmap() );
							displayed = true;
						}
					}
					// Closes the row holding the icons drawn above, if any was drawn.
					if ( displayed )
						offset_y = offset_y +  ctx.owner.FRowHeight;
					// Each '1' at position j of ChartMap adds a row with a chart icon and the text
					// ChartLegend[j]. j indexes both LOCAL_ARR_CHART and ChartLegend, so it must
					// lie within both. For the pie style, a suffix is appended to the chart
					// setting.
					if ( (p.Chart.ShowLegend) && ( !string.IsNullOrEmpty( itemdata.ChartMap ) ) )
						{
							f.IconType = DRAROVEL_LegendIconType.Chart;
							f.Layer.Params.Chart.ColorsInternal =  p.Chart.ColorsInternal;
							for ( j = 0 ; j <= itemdata.ChartMap.Length - 1 ; j++ ) {
									f.Layer.Params.Chart.Style =  p.Chart.Style;
									if ( itemdata.ChartMap[j] == '1' ) {
										if ( p.Chart.Style == DRAROVEL_ChartStyle.Pie ) {
											f.Layer.Params.Render.Chart = ctx.LOCAL_ARR_CHART[j] + "3";
										}
										else {
											f.Layer.Params.Render.Chart = ctx.LOCAL_ARR_CHART[j];
										}
									}
									else
										continue ;
									drawBitmap( ref ctx,  ctx.l0, offset_y + 1,  f.GetBitmap() );
									if ( ctx.owner.RightToLeft ) {
									ctx.w = ctx.owner.FRenderer.CanvasTextExtent( itemdata.ChartLegend[j] ).X;
										ctx.owner.FRenderer.CanvasDrawText( LorlaRel.RTL.__Global.Rect( ctx.owner.FRect.Left + ctx.owner.FRect.Width -  ctx.l0 -  ctx.owner.FIconWidth - ctx.w,  ctx.owner.FRect.Top + offset_y +  ctx.owner.FTextOffset,  ctx.owner.FRect.Left + ctx.owner.FRect.Width -  ctx.l0 -  ctx.owner.FIconWidth,  ctx.owner.FRect.Top + offset_y +  ctx.owner.FTextOffset +  ctx.owner.FTextHeight ), itemdata.ChartLegend[j] );
									}
									else {
										ctx.owner.FRenderer.CanvasDrawText( LorlaRel.RTL.__Global.Rect( ctx.owner.FRect.Left +  ctx.l0 +  ctx.owner.FIconWidth,  ctx.owner.FRect.Top + offset_y +  ctx.owner.FTextOffset,  ctx.owner.FRect.Left + ctx.owner.FRect.Width,  ctx.owner.FRect.Top + offset_y +  ctx.owner.FTextOffset +  ctx.owner.FTextHeight ), itemdata.ChartLegend[j] );
								}
									offset_y = offset_y +  ctx.owner.FRowHeight;
							}
						}
					// Adds the total height used since imgt to the shared running offset.
					ctx._order = ctx._order + (offset_y - imgt);
					iconsize =  ctx.owner.FIconWidth;
					// The legend text goes FIconWidth to the right of l0. For a single feature it
					// is lowered by FTextOffset to line up with the icon row; for several it sits
					// on the line reserved at imgt.
					if ( itemdata.FeatureCount == 1 )
						offset_y =  ctx.owner.FTextOffset;
					else
						offset_y = 0;
					if ( !string.IsNullOrEmpty( itemdata.Params.Legend ) ) {
						if ( ctx.owner.RightToLeft ) {
									ctx.w = ctx.owner.FRenderer.CanvasTextExtent( itemdata.Params.Legend ).X;
							ctx.owner.FRenderer.CanvasDrawText( LorlaRel.RTL.__Global.Rect( ctx.owner.FRect.Left + ctx.owner.FRect.Width -  ctx.l0 - iconsize - ctx.w,  ctx.owner.FRect.Top + imgt + offset_y,  ctx.owner.FRect.Left + ctx.owner.FRect.Width -  ctx.l0 - iconsize,  ctx.owner.FRect.Top + imgt + offset_y +  ctx.owner.FTextHeight ), itemdata.Params.Legend );
						}
						else {
							ctx.owner.FRenderer.CanvasDrawText( LorlaRel.RTL.__Global.Rect( ctx.owner.FRect.Left +  ctx.l0 + iconsize,  ctx.owner.FRect.Top + imgt + offset_y,  ctx.owner.FRect.Left + ctx.owner.FRect.Width,  ctx.owner.FRect.Top + imgt + offset_y +  ctx.owner.FTextHeight ), itemdata.Params.Legend );
					}
							}
						}
		}
        /// <summary>
        /// Lists the altitude map zones of a pixel layer as colored squares with labels, one per
        /// row, adding FTextHeight plus FShift to ctx._order per zone drawn. Items that are not
        /// parameters, or whose pixel section hides its legend, draw nothing.
        /// </summary>
        internal static void drawPixel(ref TDrawContext ctx, DRAROVEL_LegendItemData itemdata)
        {
                if ( itemdata.DataType != DRAROVEL_LegendItemType.Params )
                    return ;
                DRAROVEL_ParamsPixel p;
                DRAROVEL_Tokenizer t;
                DRAROVEL_Color     c;
			int idx, SQSIZE, SHIFT;
			// Same indent formula as the vector icons in drawVector.
			int offset_x      = 6 + (ctx._level * 2 - 1) * ctx.owner.FIndent;
				SQSIZE = ctx.owner.FSquareSize;
				SHIFT = ctx.owner.FShift;
					p = (itemdata.Params as DRAROVEL_ParamsSectionPixel).Pixel;
					if ( !p.ShowLegend )
						return ;
					idx = 0;
					t = new DRAROVEL_Tokenizer();
					try{
								for ( int i = 0 ; i <= p.AltitudeMapZones.Count - 1 ; i++ ) {
										// Each zone string is split into tokens and entries with
										// fewer than four are skipped. Token 2 gives the square's
										// color, with DRAROVEL_Color.None as the fallback, and
										// token 3 gives the label text.
										t.ExecuteEx( p.AltitudeMapZones[i] );
										if ( t.Result.Count < 4 )
											continue ;
										c = LorlaRel.RENNORIX.__Global.ParamColor( t.Result[2], DRAROVEL_Color.None );
										ctx.owner.FRenderer.CanvasPen.Color = c;
												ctx.owner.FRenderer.CanvasBrush.Color = c;
											if ( ctx.owner.RightToLeft ) {
												ctx.owner.FRenderer.CanvasDrawRectangle( LorlaRel.RTL.__Global.Rect( ctx.owner.FRect.Left + ctx.owner.FRect.Width - offset_x - SQSIZE,  ctx.owner.FRect.Top + ctx._order,  ctx.owner.FRect.Left + ctx.owner.FRect.Width - offset_x,  ctx.owner.FRect.Top + ctx._order +  ctx.owner.FTextHeight ) );
											}
											else {
												ctx.owner.FRenderer.CanvasDrawRectangle( LorlaRel.RTL.__Global.Rect( ctx.owner.FRect.Left + offset_x,  ctx.owner.FRect.Top + ctx._order,  ctx.owner.FRect.Left + offset_x + SQSIZE,  ctx.owner.FRect.Top + ctx._order +  ctx.owner.FTextHeight ) );
											}
												// Pen and brush are reset so the text and later
												// drawing do not take on the zone color.
												ctx.owner.FRenderer.CanvasPen.Color = DRAROVEL_Color.Black;
												ctx.owner.FRenderer.CanvasBrush.Color = DRAROVEL_Color.White;
										if ( ctx.owner.RightToLeft ) {
											ctx.w = ctx.owner.FRenderer.CanvasTextExtent( t.Result[3] ).X;
											// The label sits FShift beside the square and is
											// lowered by a third of FShift, rounded.
											ctx.owner.FRenderer.CanvasDrawText( LorlaRel.RTL.__Global.Rect( ctx.owner.FRect.Left + ctx.owner.FRect.Width - offset_x - SQSIZE - SHIFT - ctx.w,  (int)(ctx.owner.FRect.Top + ctx._order + LorlaRel.RTL.__Global.RoundS(SHIFT / 3.0)),  ctx.owner.FRect.Left + ctx.owner.FRect.Width - offset_x - SQSIZE - SHIFT,  (int)(ctx.owner.FRect.Top + ctx._order + LorlaRel.RTL.__Global.RoundS(SHIFT / 3.0) +  ctx.owner.FTextHeight) ), t.Result[3] );
										}
										else {
											ctx.owner.FRenderer.CanvasDrawText( LorlaRel.RTL.__Global.Rect( ctx.owner.FRect.Left + offset_x + SQSIZE + SHIFT,  (int)(ctx.owner.FRect.Top + ctx._order + LorlaRel.RTL.__Global.RoundS(SHIFT / 3.0)),  ctx.owner.FRect.Left + ctx.owner.FRect.Width,  (int)(ctx.owner.FRect.Top + ctx._order + LorlaRel.RTL.__Global.RoundS(SHIFT / 3.0) +  ctx.owner.FTextHeight) ), t.Result[3] );
									}
											ctx._order = ctx._order + ( ctx.owner.FTextHeight +  SHIFT);
									idx = idx + 1;
								}
					}
                    finally {
						// The tokenizer is freed even when drawing throws.
						object obj = t;
						LorlaRel.RTL.__Global.FreeObject(ref obj);
						t = obj as DRAROVEL_Tokenizer;
					}
        }
        internal static void drawGroup(IGIS_HierarchyGroup _group)
        {
        }
	#endregion

	#region protected
		/// <summary>
		///   Dispose as much resources as possible.
		/// </summary>
		protected internal void Dispose(
		) {
			// Frees only the font clone held in FFont; the legend control's font is not touched.
			object obj = FFont ;
			LorlaRel.RTL.__Global.FreeObject(ref obj) ;
			FFont = obj as Font ;
		}
	#endregion

		#region public
		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <param name="_legend">ControlLegend</param>
		/// <param name="_renderer">target rendrer</param>
		/// <param name="_rect">target rect</param>
		public DRAROVEL_PrintLegendPdf(
			DRAROVEL_ControlLegend _legend,
			DRAROVEL_RendererPdf   _renderer,
			Rectangle          _rect
		) {
			// _legend must not be null, because its viewer is read at once.
			FLegend = _legend ;
			FViewer = FLegend.GIS_Viewer ;
			FRenderer = _renderer ;
			FRect = _rect ;
			FMode = DRAROVEL_ControlLegendMode.Layers ;
			FReverseOrder = false ;
			FRightToLeft = false ;
			// Cloning keeps the shared system default font out of reach of Dispose.
			FFont = (SystemFonts.DefaultFont as Font ).Clone() as Font ;
			FForeColor = SystemColors.WindowText ;
			FCompactView = false ;
			FDrawIconStyle = DRAROVEL_LegendIconStyle.Default ;
		}

		/// <summary>
		/// Export legend to PDF.
		/// </summary>
		public void Draw(
		)
		{
			// Zero ppi makes Draw use the viewer's PPI.
			Draw(0, 0);
		}

		/// <summary>
		/// Export legend to PDF with defined scale and ppi.
		/// </summary>
		/// <param name="_scale">
		/// scale
		/// </param>
		/// <param name="_ppi">
		/// pixel per inch
		/// </param>
		public void Draw(
			double _scale,
			int    _ppi
		){
			if ( FViewer == null )
				return ;
			int ip;
			int iFontSize ;
			if ( _ppi == 0 )
				ip = FViewer.PPI ;
			else
				ip = _ppi ;
			int fontScale = FViewer.FontScale ;

			// All sizes scale from a 96 ppi base. Example at ppi 192 with font size 9: Mul 2,
			// iFontSize 18, FTextHeight 36, FSquareSize 56, FRowHeight 64 (32 compact), FIconWidth
			// 64, FTextOffset 19 - 6 = 13 (4 compact), FShift 6, FIndent 18.
			double Mul = ip / 96.0 ;

			iFontSize = (int)LorlaRel.RTL.__Global.RoundS(Font.Size*Mul);
			// Text height is twice the scaled font size.
			FTextHeight = (int)(iFontSize+LorlaRel.RTL.__Global.RoundS(Font.Size * Mul));
			FSquareSize = (int)LorlaRel.RTL.__Global.RoundS(28 * Mul);
			if ( CompactView )
				FRowHeight = (int)LorlaRel.RTL.__Global.RoundS(16 * Mul);
			else
				FRowHeight = (int)LorlaRel.RTL.__Global.RoundS(32 * Mul);
			FIconWidth = (int)LorlaRel.RTL.__Global.RoundS(32 * Mul);
			if ( CompactView )
				FTextOffset = (int)LorlaRel.RTL.__Global.RoundS(2 * Mul);
			else
				FTextOffset = (int)(LorlaRel.RTL.__Global.RoundS((FSquareSize - iFontSize) / 2.0) - iFontSize / 3);
			FShift = (int)LorlaRel.RTL.__Global.RoundS(3 * Mul);
			FIndent = (int)LorlaRel.RTL.__Global.RoundS(Font.Size * Mul);
			// The factory draws icons at the square size. It is freed in the finally block, so the
			// helpers reach it only during this call.
			FIconFactory = new DRAROVEL_LegendIconFactory( FSquareSize, CompactView, DrawIconStyle) ;
			try {
			FIconFactory.MinLabelOutlineWidth = 6;
			// drawLayer sets the legend font on the canvas before drawing each caption.
			FRenderer.CanvasFont.Name = "Tahoma";
			FRenderer.CanvasFont.Size = 8;
			// White pen and brush fill the whole target rectangle as background before any row is
			// drawn.
			FRenderer.CanvasPen.Color = DRAROVEL_Color.White;
			FRenderer.CanvasBrush.Color = DRAROVEL_Color.White;
			FRenderer.CanvasDrawRectangle( FRect ) ;
			// Icon bitmaps come from a WinForms renderer at the export ppi and are then placed on
			// the PDF renderer through drawBitmap.
			FIconFactory.Renderer = new DRAROVEL_RendererWinForms();
			FIconFactory.CustomPPI = ip;
			if ( Mode == DRAROVEL_ControlLegendMode.Layers )
				drawLayers() ;
			else
				drawGroups() ;
			}
			finally {
			object obj = FIconFactory;
			LorlaRel.RTL.__Global.FreeObject( ref obj );
			FIconFactory = obj as DRAROVEL_LegendIconFactory;
			}
		}

		#region Properties

		/// <summary>
		///   Legend mode.
		/// </summary>
		public DRAROVEL_ControlLegendMode Mode {
			get {
				return fget_Mode() ;
			}
			set {
				fset_Mode( value );
			}
		}

		/// <summary>
		///   If true, order of layers on legend will be reversed.
		/// </summary>
		public bool ReverseOrder
		{
			get {
				return fget_ReverseOrder() ;
			}
			set {
				fset_ReverseOrder( value );
			}
		}

		/// <summary>
		///   If true natural reading is right to left.
		/// </summary>
		public bool RightToLeft
		{
			get {
				return fget_RightToLeft() ;
			}
			set {
				fset_RightToLeft( value );
			}
		}

		/// <summary>
		///   Font for drawing.
		/// </summary>
		public Font Font
		{
			get {
				return fget_Font() ;
			}
			set {
				fset_Font( value );
			}
		}

		/// <summary>
		///   Font color.
		/// </summary>
		public Color ForeColor
		{
			get {
				return fget_ForeColor() ;
			}
			set {
				fset_ForeColor( value );
			}
		}

		/// <summary>
		///   If true, legend will have reduced height.
		/// </summary>
		public bool CompactView
		{
			get {
				return fget_CompactView() ;
			}
			set {
				fset_CompactView( value );
			}
		}

		/// <summary>
		///   Style of drawed icons.
		/// </summary>
		public DRAROVEL_LegendIconStyle DrawIconStyle
		{
			get {
				return fget_DrawIconStyle() ;
			}
			set {
				fset_DrawIconStyle( value );
			}
		}
		#endregion
		#endregion

		#region internal
		/// <summary>
		/// Draws a layer's caption and its legend entries, and recurses into sublayers when the
		/// legend shows them. _index -1 draws _layer itself; any other value draws its sublayer at
		/// that index. _order and _level are written back in the finally block, so the caller
		/// continues below everything drawn, even after an early return.
		/// </summary>
		internal void drawLayer(
			DRAROVEL_Layer _layer     ,
			int        _index     ,
			ref int    _order     ,
			ref int    _level
		) {
			TDrawContext ctx = new TDrawContext() ;
			DRAROVEL_LegendItemData itemdata;
			int i ;
			ctx.owner  = this ;
			ctx._layer = _layer ;
			ctx._level = _level ;
			ctx._order = _order ;
			try {
				// Chart settings selected by ChartMap position in drawVector.
				ctx.LOCAL_ARR_CHART = new string[]
				{
					"", "", "::5::::::::",   ":::5:::::::",  "::::5::::::",
					":::::5:::::", "::::::5::::", ":::::::5:::",   "::::::::5::",
					":::::::::5:"
				};
				DRAROVEL_Layer sub_layer ;
				if ( _index == -1 )
					sub_layer = ctx._layer ;
				else  {
					sub_layer = ctx._layer.SubLayers[_index] as DRAROVEL_Layer ;
				}
				string cap = sub_layer.Caption ;

				// A layer whose start lies beyond the rectangle's height is not drawn; this check
				// is made only before the caption.
				if ( ctx._order > FRect.Height )
					return ;
				// The caption font follows the legend font, with its size rounded to a whole
				// number.
				FRenderer.CanvasFont.Name  = fget_Font().Name ;
				FRenderer.CanvasFont.Size  = LorlaRel.RTL.__Global.RoundS( fget_Font().Size ) ;
				FRenderer.CanvasFont.Style = LorlaRel.RTL.__Global.GISFontStyle( fget_Font().Style ) ;
				FRenderer.CanvasFont.Color = LorlaRel.RTL.__Global.GISColor( fget_ForeColor() ) ;
				if ( fget_RightToLeft() ) {
					Point p = FRenderer.CanvasTextExtent(cap) ;
					ctx.w = p.X ;
					// The caption is indented 6 plus two indents per level and sits 3 below the
					// running offset.
					FRenderer.CanvasDrawText(
						LorlaRel.RTL.__Global.Rect(
							FRect.Left + FRect.Width - 6 - ctx._level*2*FIndent - ctx.w,
							FRect.Top + ctx._order + 3,
							FRect.Left + FRect.Width - 6 - ctx._level*2*FIndent,
							FRect.Top + ctx._order + 3 + FTextHeight
						), cap
					) ;
				}
				else {
					FRenderer.CanvasDrawText(
						LorlaRel.RTL.__Global.Rect(
							FRect.Left + 6 + ctx._level * 2 * FIndent,
							FRect.Top + ctx._order + 3,
							FRect.Left + FRect.Width,
							FRect.Top + ctx._order + 3 + FTextHeight
						), cap
					) ;
				}
				ctx._order = ctx._order + FTextHeight ;
				// A layer collapsed in the legend control shows only its caption.
				if ( ( FLegend != null )
					&& ( !FLegend.IsExpanded(sub_layer) ) )
						return ;
				if ( ( FLegend != null )
					 && ( (int) FLegend.Options & (int) DRAROVEL_ControlLegendOption.ShowSubLayers ) != 0 ) {

					if ( sub_layer.SubLayers != null ) {
						// Sublayers draw one level deeper and share the running offset through
						// ref.
						ctx._level = ctx._level + 1 ;
						for ( i = 0 ; i <= sub_layer.SubLayers.Count - 1 ; i++ ) {
								drawLayer(
									sub_layer     ,
									i             ,
									ref ctx._order,
									ref ctx._level
								) ;
						}
						ctx._level = ctx._level - 1 ;
					}
				}
				// Parameter entries are drawn one level deeper than the caption, and drawVector
				// and drawPixel derive their indent from this raised level.
				ctx._level = ctx._level + 1 ;
				for ( i = 0 ; i <= sub_layer.ParamsList.Count - 1 ; i++ ) {
						if ( !sub_layer.ParamsList[i].Visible )
							continue ;
						itemdata = new DRAROVEL_LegendItemData( sub_layer.ParamsList[i], FViewer ) ;
						try {
							switch ( itemdata.DataType ) {
								case DRAROVEL_LegendItemType.Params : {
									if ( itemdata.IsVector  ) {
										drawVector(ref ctx, itemdata);
									}
									else {
										drawPixel(ref ctx, itemdata);
									}
									break ;
								}
							}
						}
						finally {
							// The item data is freed after each entry, even when drawing it
							// throws.
							object obj = itemdata;
							LorlaRel.RTL.__Global.FreeObject(ref obj);
							itemdata = obj as DRAROVEL_LegendItemData;
						}
				}
				ctx._level = ctx._level - 1 ;
			}
			finally {
				_level = ctx._level;
				_order = ctx._order;
			}
		}
		/// <summary>
		/// Draws every active layer not hidden from the legend, starting at offset 0 and level 0.
		/// order and level carry across layers, so each layer starts below the previous one. By
		/// default the viewer items are walked from last to first; ReverseOrder walks them from
		/// first to last.
		/// </summary>
		internal void drawLayers(
		)
		{
			int order       ;
			int level       ;
			int i           ;
			order = 0 ;
			level = 0 ;

			if ( fget_ReverseOrder() ) {
				for ( i = 0 ; i <= FViewer.Items.Count - 1 ; i++ ) {
						if ( ( ( FViewer.Items[i] as DRAROVEL_Layer).HideFromLegend == false )
							&& ( FViewer.Items[i] as DRAROVEL_Layer).Active )
						 drawLayer( FViewer.Items[i] as DRAROVEL_Layer, -1, ref order, ref level);
				}
			}
			else {
				for ( i = FViewer.Items.Count - 1 ; i >= 0 ; i-- ) {
						if ( ( ( FViewer.Items[i] as DRAROVEL_Layer).HideFromLegend == false )
							&& ( FViewer.Items[i] as DRAROVEL_Layer).Active )
						 drawLayer( FViewer.Items[i] as DRAROVEL_Layer, -1, ref order, ref level);
				}
			}
		}
		internal void drawGroups(
		)
		{
			int order ;
			int level ;
			int i     ;
			order = 0 ;
			level = 0 ;
			// Passes each hierarchy group of the viewer to drawGroup in index order.
			for (i = 0 ; i <= FViewer.Hierarchy.GroupsCount - 1 ; i ++ )
			{
				drawGroup( FViewer.Hierarchy[ i ] ) ;
			}
		}
		#endregion
	}
}
