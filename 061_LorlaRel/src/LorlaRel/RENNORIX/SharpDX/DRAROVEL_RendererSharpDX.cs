/*
 * Draws map shapes, labels, markers and editing outlines onto Direct2D render targets, which are
 * backed by Direct3D10 textures or by an existing render target. The selection, chart and label
 * passes each create a separate transparent texture canvas on first use when the view context
 * holds a bitmap for that layer. Otherwise they reuse the main canvas. Each shape drawing method
 * fills a per-call frame struct and points the shared field bitmap at the cached shape while
 * drawing; a finally block resets it to null. The primitive helpers fill with the brush and then
 * stroke with the pen. Map coordinates become pixels as (x + FExtentX) * FZoom, and y is negated
 * first so it grows downward.
 */
namespace LorlaRel.RENNORIX.SharpDX
{
	using System.Linq;
	using System;
	using LorlaRel.RTL;

	using System.Drawing;
	using global::SharpDX;
	using Device                   = global::SharpDX.Direct3D10.Device1;
	using Direct2D1                = global::SharpDX.Direct2D1;
	using Texture2D                = global::SharpDX.Direct3D10.Texture2D;
	using SharpDXDirectWrite       = global::SharpDX.DirectWrite;
	using Bitmap                   = System.Drawing.Bitmap;
	using BitmapBrush              = global::SharpDX.Direct2D1.BitmapBrush;
	using TextFormat               = global::SharpDX.DirectWrite.TextFormat;

	using Internal;

	/// <summary>
	/// Proxy class interfaces Direct2D1 rendering canvas
	/// (do not use fallback to WIC, Gdi+).
	/// </summary>
	public partial class DRAROVEL_RendererSharpDX
		: DRAROVEL_RendererAbstract
	{
		internal T_CanvasEncapsulation     canvasMain  ;
		/// <summary>
		/// Stays null until setRenderingMode runs. It is then either its own transparent texture
		/// canvas or the same object as canvasMain, so code must not assume it is a separate
		/// target.
		/// </summary>
		internal T_CanvasEncapsulation     canvasSel   ;
		internal T_CanvasEncapsulation     canvasDisp  ;
		/// <summary>
		/// Assigned on first use by getChartCanvas. It is either a dedicated texture canvas or an
		/// alias of canvasMain.
		/// </summary>
		internal T_CanvasEncapsulation     canvasChrt  ;
		/// <summary>
		/// Assigned on first use by getLabelCanvas. It is either a dedicated texture canvas or an
		/// alias of canvasMain.
		/// </summary>
		internal T_CanvasEncapsulation     canvasLbl   ;
		internal T_CanvasEncapsulation     canvasHot   ;
		/// <summary>
		/// Holds the cached shape passed to the drawShape* methods only while that shape is drawn,
		/// and null otherwise. getViewportOrg reads it as a DRAROVEL_Shape.
		/// </summary>
		internal object                    bitmap      ;
		internal DRAROVEL_Color                selColor    ;
		/// <summary>
		/// The current canvas. The CanvasPen, CanvasBrush and CanvasFont accessors and every
		/// drawing overload without a canvas argument act on it, so it must be assigned before any
		/// of them is called.
		/// </summary>
		internal T_CanvasEncapsulation     canvasEnc   ;
		internal bool                      renderBounds;
		internal int                       dpiXMain    ;
		internal int                       dpiYMain    ;
		/// <summary>
		/// Passed as a T_RenderSource to the pen and brush getCanvas calls when they build Direct2D
		/// brush resources.
		/// </summary>
		internal object                    obj_inv_rend;
		internal bool                      DirectRender;
		internal bool                      DisableHandles;
		internal bool                      DisableEditLines;

		internal global::SharpDX.Direct2D1.Factory factory      ;
		internal Device                             device2D    ;
		/// <summary>
		/// Template for every offscreen texture canvas. prep_inv_ren copies it and overrides only
		/// the width and height.
		/// </summary>
		internal global::SharpDX.Direct3D10.Texture2DDescription texture_desc;
		internal Direct2D1.RenderTargetProperties   rt_props    ;
		internal object                             gShading    ;
		internal SharpDXDirectWrite.Factory         directWrite_factory;
		internal Direct2D1.RenderTarget             renderTarget; // may be nil

		//----------------------------private routines-----------------------------


		internal void setRenderingMode( bool _out, bool _cache,
									  DRAROVEL_Shape _shape )
		{
			// Picks the selection color and its alpha factor, then makes sure canvasSel exists.
			// With a Viewer, the layer's selection color is used at SelectionTransparency percent
			// when _out is set, else at 100 percent. Without one, red at 60 percent is used.
			// Example: alpha 255 at factor 60 gives 255 * 60 / 100 = 153.
			int factor;
			if ( Viewer is not null)
			{
				selColor     = _shape.Layer.SelectionGisColor;
				if ( _out )
					factor = Viewer.SelectionTransparency;
				else
					factor = 100;
			}
			else
			{
				selColor     =  DRAROVEL_Color.Red;
				factor       =  60;
			}

			// Once a selection canvas exists it is reused, not rebuilt. Only the alpha is scaled
			// here, and only when caching or when the context has no selection object.
			if(canvasSel is not null)
			{
				if ( _cache || ( Context.Selection is null ) )
					selColor = DRAROVEL_Color.FromARGB( (byte)( selColor.A * factor / 100 ), selColor.R, selColor.G, selColor.B ) ;
				return;
			}


			// On-demand selection creates a fresh transparent bitmap the size of the viewport
			// before the decision below, so the "is DRAROVEL_Bitmap" test then picks a separate
			// canvas.
			if (!_cache && Context.SelectionOnDemand)
			{
				Context.AssignSelection( new DRAROVEL_Bitmap( Width, Height, BitmapFactory ), true ) ;
				( Context.Selection as DRAROVEL_Bitmap ).Clear( DRAROVEL_Color.None );
			}

			// A dedicated selection texture opens a BeginDraw and is cleared to fully transparent,
			// so only the selected shapes end up on it. The selection color keeps its unscaled
			// alpha on this path.
			if ( !_cache && ( Context.Selection is DRAROVEL_Bitmap ))
			{
				canvasSel = new T_CanvasEncapsulation(factory, new Texture2D( device2D, texture_desc ), rt_props );
				canvasSel.Target.BeginDraw();
				canvasSel.Target.Clear( new Color4( 0, 0, 0, 0 ) );
			}
			else
			{
				// Without a separate selection bitmap, selection is drawn straight onto the main
				// canvas, so the alpha factor is applied to the color here instead.
				canvasSel = canvasMain;
				selColor = DRAROVEL_Color.FromARGB( (byte)( selColor.A * factor / 100 ), selColor.R, selColor.G, selColor.B );
			}
		}

		/// <summary>
		/// Follows the same pattern as the selection canvas but with no color handling. A bitmap in
		/// Context.Charts gets its own transparent texture canvas with an open BeginDraw; otherwise
		/// charts draw on canvasMain.
		/// </summary>
		internal void getChartCanvas()
		{
			// Makes repeated calls cheap: the first call fixes the chart canvas for the rest of
			// the pass.
			if ( canvasChrt is not null )
				return;

			if ( Context.ChartsOnDemand )
			{
				// On-demand charts assign a bitmap through AssignCharts and clear Context.Charts,
				// which the following test then checks.
				Context.AssignCharts( new DRAROVEL_Bitmap( Width, Height, BitmapFactory ), true ) ;
				( Context.Charts as DRAROVEL_Bitmap ).Clear( DRAROVEL_Color.None );
			}

			if (Context.Charts is DRAROVEL_Bitmap)
			{
				canvasChrt = new T_CanvasEncapsulation(factory, new Texture2D( device2D, texture_desc ), rt_props ); ;
				canvasChrt.Target.BeginDraw();
				canvasChrt.Target.Clear( new Color4( 0, 0, 0, 0 ) );
			}
			else
				canvasChrt = canvasMain;
		}

		/// <summary>
		/// Same decision for labels. When Context.Labels is a bitmap, labels get a dedicated
		/// transparent texture canvas with an open BeginDraw; otherwise they share canvasMain.
		/// </summary>
		internal void getLabelCanvas()
		{
			if ( canvasLbl is not null )
				return;

			if ( Context.LabelsOnDemand )
			{
				Context.AssignLabels( new DRAROVEL_Bitmap( Width, Height, BitmapFactory ), true ) ;
				( Context.Labels as DRAROVEL_Bitmap ).Clear( DRAROVEL_Color.None );
			}

			if (Context.Labels is DRAROVEL_Bitmap)
			{
				canvasLbl = new T_CanvasEncapsulation(factory, new Texture2D( device2D, texture_desc ), rt_props ); ;
				canvasLbl.Target.BeginDraw();
				canvasLbl.Target.Clear( new Color4( 0, 0, 0, 0 ) );
			}
			else
				canvasLbl = canvasMain;
		}

		//--------------------------public routines-----------------------------

		/// <summary>
		/// <para>
		/// Bitmap factory.
		/// </para>
		/// <para>
		/// Returns system dependent class that defined delegates to a bitmap
		/// object created by external graphics tookit
		/// </para>
		/// </summary>
		protected internal override DRAROVEL_BitmapFactory fget_BitmapFactory()
		{
			
 
			 var _result = __Global.BitmapFactorySharpDX(  );
			return _result;
		}
 


		/// <summary>
		/// These pen, brush and font accessors all forward to canvasEnc, so switching canvasEnc
		/// changes which canvas's drawing state they read and write.
		/// </summary>
		protected internal override DRAROVEL_Pen fget_CanvasPen()
		{
			
 
			 var _result = canvasEnc.Pen;
			return _result;
		}


		protected internal override void fset_CanvasPen( DRAROVEL_Pen _value )
		{
			
 
			 canvasEnc.Pen = _value ;
		}
 


		protected internal override DRAROVEL_Brush fget_CanvasBrush()
		{
			
 
			 var _result = canvasEnc.Brush;
			return _result;
		}


		protected internal override void fset_CanvasBrush( DRAROVEL_Brush _value )
		{
			
 
			 canvasEnc.Brush = _value ;
		}
 


		protected internal override DRAROVEL_Font fget_CanvasFont()
		{
			
 
			 var _result = canvasEnc.Font;
			return _result;
		}


		protected internal override void fset_CanvasFont( DRAROVEL_Font _value )
		{
			
 
			 canvasEnc.Font = _value ;
		}
 


		protected internal override string fget_Info()
		{
			
 
			 var _result = "[DRAROVEL_RendererSharpDX:Direct2D1.RenderTarget]";
			return _result;
		}
 

		/// <summary>
		/// Builds an extra canvas of the given pixel size. When a render target already exists, the
		/// canvas wraps canvasEnc's target with that logical size. Otherwise a new texture is
		/// created from a copy of texture_desc.
		/// </summary>
		internal T_CanvasEncapsulation prep_inv_ren(int _width, int _height)
		{
			global::SharpDX.Direct3D10.Texture2DDescription desc;
			T_CanvasEncapsulation _result;

			if (renderTarget is not null)
				_result = new T_CanvasEncapsulation(canvasEnc.Target, new global::SharpDX.Size2F(_width, _height)) ;
			else
			{
				// Texture2DDescription is a struct, so changing the copy leaves the shared
				// template texture_desc untouched.
				desc = texture_desc;
				desc.Width  = _width;
				desc.Height = _height;
				_result = new T_CanvasEncapsulation(factory, new Texture2D( device2D, desc ), rt_props );
			}

			return _result;
		}

		internal System.Drawing.Point getViewportOrg()
		{
			// Lower clamp of -2^30 keeps both coordinates inside int range before the cast, even
			// for extents far left of or above the view.
			const double clp_mx = -1073741824.0;
			System.Drawing.Point _result;
			DRAROVEL_Extent e;
			double dx, dy;
			int v1;
			int v2;

			
            // Outside a drawShape* call bitmap is null, so the origin falls back to (0, 0).
            if ( bitmap is null ) return new System.Drawing.Point( 0, 0 );

            e  = ( bitmap as DRAROVEL_Shape ).ProjectedExtent;

			
            // Screen position of the top-left corner of the cached shape's projected extent.
            // Example: XMin 10, FExtentX -5, FZoom 2 gives dx = 10. YMax 8, FExtentY 20, FZoom 2
            // gives dy = (-8 + 20) * 2 = 24.
            dx = (                 ( e.XMin + FExtentX ) * FZoom );
            dy = ( ( -( e.YMax ) + FExtentY ) * FZoom );
            if ( ( dx > clp_mx ) && ( dy > clp_mx ) )
			{
				v1 = (int)LorlaRel.RTL.__Global.RoundS ( dx ) ;
				v2 = (int)LorlaRel.RTL.__Global.RoundS ( dy ) ;
			}
			else
			{
				// Only values below the clamp are raised to it. Max leaves a value that is already
				// larger unchanged.
				v1 = (int)LorlaRel.RTL.__Global.RoundS ( LorlaRel.RTL.__Global.Max ( dx , clp_mx ) ) ;
				v2 = (int)LorlaRel.RTL.__Global.RoundS ( LorlaRel.RTL.__Global.Max ( dy , clp_mx ) ) ;
			}
			
			_result = new System.Drawing.Point( v1, v2 );
		
			return _result;
		}

		internal global::SharpDX.Vector2 getPointOnShape(DRAROVEL_Shape _shape, int _part, int _point)
		{
			double x, y;

			x = 0;
			y = 0;
			// Both indexes must be negative to select the centroid. If only one is negative, the
			// pair still goes to GetPointEx.
			if ( ( _part < 0 ) && ( _point < 0 ) )
			{
				x = _shape.Centroid().X;
				y = _shape.Centroid().Y;
			}
			else
			{
				_shape.GetPointEx( _part,_point, ref  x, ref  y );
			}
			// Same map-to-screen transform as everywhere in this class, with y flipped. Example:
			// point (3, 2), FExtentX 1, FExtentY 5, FZoom 10 gives (40, 30).
			y = ( -y + FExtentY ) * FZoom ;
			x = ( x + FExtentX ) * FZoom ;

			var _result = new global::SharpDX.Vector2( (float)x, (float)y );
			
			return _result;
		}

		internal global::SharpDX.DirectWrite.TextFormat font2TextFormat(object _font)
		{
			T_FontSharpDX font = _font as T_FontSharpDX;
			global::SharpDX.DirectWrite.TextFormat _result;

		   // Fonts that hasSVGFont recognizes are looked up in the custom collection from
		   // gShading, which must then be a T_FontProvider. Other names use the system font
		   // collection with normal stretch.
		   if ( hasSVGFont( font.Name ) )
			   _result =  new global::SharpDX.DirectWrite.TextFormat( directWrite_factory, font.Name,
				   ( gShading as T_FontProvider ).getFontsColl(),
				   font.Weight, font.Style, global::SharpDX.DirectWrite.FontStretch.Normal,
				   font.Size ) ;
		   else
			   _result =  new global::SharpDX.DirectWrite.TextFormat( directWrite_factory, font.Name, font.Weight,
				   font.Style, font.Size );
		   return _result;
		}

		internal global::SharpDX.DirectWrite.TextLayout getTextLayout(string _text, TextFormat _format, float _width, float _height)
		{

			// The layout takes its maximum size from _width and _height. The caller owns the
			// returned layout.
			global::SharpDX.DirectWrite.TextLayout _result = new global::SharpDX.DirectWrite.TextLayout(directWrite_factory, _text, _format, _width, _height);

			try
			{

			// The metrics value is thrown away, and any exception from reading it is swallowed, so
			// the caller receives the layout either way.
			var metrics = _result.Metrics;
			}
			catch (System.Exception)
			{
			}

			return _result;
		}

		internal void setBrushAndPen(T_CanvasEncapsulation _encapsulation, DRAROVEL_Color _color,
								 DRAROVEL_PenStyle _penstyle, DRAROVEL_Bitmap _penbitmap, DRAROVEL_BrushStyle _brstyle,
								 System.Drawing.Point _origin, DRAROVEL_LineCap _capstyle, DRAROVEL_LineJoin _joinstyle, int _width)
		{
			
 
			 // Forwards to the full overload with no dash array.
			 setBrushAndPen( _encapsulation, _color, _penstyle, _penbitmap, _brstyle,
							 _origin, _capstyle, _joinstyle,
							 (float[])null,/*{* dash array         *}*/
							 (int)_width/*{* line width          *}*/ ) ;
		}
  

		internal void setBrushAndPen(T_CanvasEncapsulation _encapsulation, DRAROVEL_Color _color,
								 DRAROVEL_PenStyle _penstyle, DRAROVEL_Bitmap _penbitmap, DRAROVEL_BrushStyle _brstyle,
								 System.Drawing.Point _origin, DRAROVEL_LineCap _capstyle, DRAROVEL_LineJoin _joinstyle,
								 float[] _dasharray, int _width)
		{
			// Zero width sets the Clear pen style instead of drawing a zero-width stroke. Any
			// other width keeps the requested style.
			if ( _width == 0 )
				(( _encapsulation.DxPen ) as T_PenSharpDX ).Style =DRAROVEL_PenStyle.Clear ;
			else
				(( _encapsulation.DxPen ) as T_PenSharpDX ).Style = _penstyle ;
			// A non-empty pen bitmap takes precedence, and the brush style is then left as it was.
			// Otherwise the bitmap is cleared and the brush style is applied.
			if (!DRAROVEL_Bitmap.IsNilOrEmpty(_penbitmap))
				(( _encapsulation.DxPen ) as T_PenSharpDX ).Bitmap =  _penbitmap;
			else
			{
				(( _encapsulation.DxPen ) as T_PenSharpDX ).Bitmap = null;
				(( _encapsulation.DxPen ) as T_PenSharpDX ).setBrush( _brstyle ) ;
			}
			(( _encapsulation.DxPen ) as T_PenSharpDX ).Width = _width ;
			// RenderColor is a marker value and is never painted. It becomes None, and any other
			// color passes through unchanged.
			if ( _color.ARGB == DRAROVEL_Color.RenderColor.ARGB )
				(( _encapsulation.DxPen ) as T_PenSharpDX ).Color = DRAROVEL_Color.None;
			else
				(( _encapsulation.DxPen ) as T_PenSharpDX ).Color =  _color ;
			(( _encapsulation.DxPen ) as T_PenSharpDX ).setCaps( _capstyle ) ;
			(( _encapsulation.DxPen ) as T_PenSharpDX ).setJoints( _joinstyle ) ;
			(( _encapsulation.DxPen ) as T_PenSharpDX ).setDash( _dasharray ) ;
			(( _encapsulation.DxPen ) as T_PenSharpDX ).setOrigin( _origin ) ;
			(( _encapsulation.DxPen ) as T_PenSharpDX ).PPI = PPI ;
		}

		/// <summary>
		/// Brush counterpart of the pen setup. A non-empty pattern bitmap forces the Solid style so
		/// the pattern itself is painted, and brstyle then applies only when there is no pattern.
		/// </summary>
		internal void setBrushAndPen(T_CanvasEncapsulation _encapsulation, DRAROVEL_Color _color,
								 DRAROVEL_Bitmap _pattern, DRAROVEL_BrushStyle brstyle,
								 System.Drawing.Point _origin)
		{
			
			if (!DRAROVEL_Bitmap.IsNilOrEmpty(_pattern))
			{
				(( _encapsulation.DxBrush ) as T_BrushSharpDX).Bitmap = _pattern ;
				(( _encapsulation.DxBrush ) as T_BrushSharpDX).Style = DRAROVEL_BrushStyle.Solid ;
			}
			else
			{
				(( _encapsulation.DxBrush ) as T_BrushSharpDX).Bitmap = null ;
				(( _encapsulation.DxBrush ) as T_BrushSharpDX).Style = brstyle ;
			}
			if ( _color.ARGB == DRAROVEL_Color.RenderColor.ARGB )
				(( _encapsulation.DxBrush ) as T_BrushSharpDX).Color =DRAROVEL_Color.None;
			else
				(( _encapsulation.DxBrush ) as T_BrushSharpDX).Color =  _color ;
			(( _encapsulation.DxBrush ) as T_BrushSharpDX).setOrigin( _origin ) ;
			(( _encapsulation.DxBrush ) as T_BrushSharpDX).PPI = PPI ;
		}


		internal void rectangle(float x, float y, float w, float h)
		{
			
 
			 rectangle( x,  y,  w,  h, canvasEnc ) ;
		}


		/// <summary>
		/// Fill comes before outline so the stroke stays on top. Each step runs only when its flag
		/// is set and getCanvas returns a resource, so a failed brush still lets the pen draw.
		/// </summary>
		internal void rectangle(float x, float y, float w, float h, T_CanvasEncapsulation encapsulation)
		{
			T_BrushResource brush;
			T_PenResource pen;

			
            if ( encapsulation.useBrush )
            {
                brush = ( encapsulation.DxBrush as T_BrushSharpDX ).getCanvas( encapsulation, obj_inv_rend as T_RenderSource ) ;
                if ( brush is not null ) encapsulation.Target.FillRectangle( new global::SharpDX.RectangleF( x,  y,  w,  h ), brush.Brush);
            }
            if ( encapsulation.usePen )
            {
                pen = ( encapsulation.DxPen as T_PenSharpDX ).getCanvas( encapsulation, obj_inv_rend as T_RenderSource ) ;
                if ( pen is not null ) encapsulation.Target.DrawRectangle( new global::SharpDX.RectangleF( x,  y,  w,  h ), pen.Brush, pen.Width, pen.StrokeStyle);
            }
		}

		internal void ellipse(float x, float y, float w, float h)
		{
			
 
			 ellipse( x,  y,  w,  h, canvasEnc ) ;
		}


		/// <summary>
		/// Unlike rectangle, x and y are the ellipse centre here, and w and h are full diameters
		/// halved into radii. Example: w 10, h 4 gives radii 5 and 2.
		/// </summary>
		internal void ellipse(float x, float y, float w, float h, T_CanvasEncapsulation encapsulation)
		{
			T_BrushResource brush;
			T_PenResource pen;

			
            if ( encapsulation.useBrush )
            {
                brush = ( encapsulation.DxBrush as T_BrushSharpDX ).getCanvas( encapsulation, obj_inv_rend as T_RenderSource ) ;
                if ( brush is not null ) encapsulation.Target.FillEllipse( new Direct2D1.Ellipse( new global::SharpDX.Vector2( x,  y ), w/2f, h/2f ), brush.Brush);
            }
            if ( encapsulation.usePen )
            {
                pen = ( encapsulation.DxPen as T_PenSharpDX ).getCanvas( encapsulation, obj_inv_rend as T_RenderSource ) ;
				if ( pen is not null ) encapsulation.Target.DrawEllipse( new Direct2D1.Ellipse( new global::SharpDX.Vector2( x,  y ),  w/2f, h/2f ), pen.Brush, pen.Width, pen.StrokeStyle);
            }
		}

		internal void polyline(global::SharpDX.Vector2[] pnt)
		{
			T_PolylineFrame r;
			T_BrushResource  br;
			T_PenResource p;
			T_PolylineFrame rnoref = default( T_PolylineFrame );

			r = rnoref;
			
 
			 r._points    = pnt;
			 r.owner = this;

			// Fewer than two points returns before any geometry is built, so nothing needs
			// disposing on that path.
			if ( r._points.Length < 2 )
				return;
			// Builds r.geo from r._points. The geometry is local to this call and is disposed at
			// the end.
			mkSharpPathGeometry( ref r );

            if ( canvasEnc.useBrush )
            {
                br = ( canvasEnc.DxBrush as T_BrushSharpDX ).getCanvas( canvasEnc, obj_inv_rend as T_RenderSource ) ;
                if ( br is not null )
				{
					// When filling, the brush also draws the outline at default width, so the fill
					// edge is covered even with no pen.
					canvasEnc.Target.FillGeometry( r.geo, br.Brush );
					canvasEnc.Target.DrawGeometry( r.geo, br.Brush );
				}
			}
			if ( canvasEnc.usePen )
            {
                p = ( canvasEnc.DxPen as T_PenSharpDX ).getCanvas( canvasEnc, obj_inv_rend as T_RenderSource ) ;
                if ( p is not null ) canvasEnc.Target.DrawGeometry( r.geo, p.Brush, p.Width, p.StrokeStyle);
            }
			r.geo.Dispose();
		}


		internal void pathGeometry(global::SharpDX.Direct2D1.PathGeometry _path)
		{
            pathGeometry( _path, canvasEnc ) ;
		}


		internal void pathGeometry(global::SharpDX.Direct2D1.PathGeometry _path, T_CanvasEncapsulation encapsulation)
		{
            T_BrushResource br;
            T_PenResource  p;

            if ( encapsulation.useBrush )
            {
                br = ( encapsulation.DxBrush as T_BrushSharpDX ).getCanvas( encapsulation, obj_inv_rend as T_RenderSource ) ;
                if ( br is not null ) encapsulation.Target.FillGeometry( _path, br.Brush);
            }
            if ( encapsulation.usePen )
            {
                p = ( encapsulation.DxPen as T_PenSharpDX ).getCanvas( encapsulation, obj_inv_rend as T_RenderSource ) ;
                if ( p is not null ) encapsulation.Target.DrawGeometry( _path, p.Brush, p.Width, p.StrokeStyle);
            }
		}

		internal void lineGeometry(global::SharpDX.Direct2D1.PathGeometry _path)
		{
			
            lineGeometry( _path, canvasEnc ) ;
		}


		/// <summary>
		/// Stroke only, with no fill, even when useBrush is set. It suits open paths such as lines.
		/// </summary>
		internal void lineGeometry(global::SharpDX.Direct2D1.PathGeometry _path, T_CanvasEncapsulation encapsulation)
		{
			T_PenResource  p;

			


            if ( encapsulation.usePen )
            {
                p = ( encapsulation.DxPen as T_PenSharpDX ).getCanvas( encapsulation, obj_inv_rend as T_RenderSource ) ;
                if ( p is not null ) encapsulation.Target.DrawGeometry( _path, p.Brush, p.Width, p.StrokeStyle);
            }
		}


		internal void xMarker(global::SharpDX.Vector2 pt, DRAROVEL_MarkerStyle style, int size, bool draw)
		{
			T_MarkerFrame p;
			float x, y, w, h;
			T_MarkerFrame pnoref = default( T_MarkerFrame );

			p = pnoref;
			
          
			 p._vec  = pt;
			 p._style= style;
			 p.owner = this;
			// Size 0 draws nothing.
			if ( size == 0 )
				return;
			p.isize = size;
			// draw false draws the marker itself through draw1SharpMarker. draw true instead
			// outlines the marker's box on the selection canvas.
			if ( !draw )
				draw1SharpMarker( ref p );
			if ( draw )
			{
				// The box spans marker coordinates -64 to 64 on each axis. A zero width or height
				// is raised to 1 pixel so the rectangle still shows.
				x = markerCoordX( ref p, -64 );
				y = markerCoordY( ref p, -64 );
				w = markerCoordX( ref p, 64 ) - x;
				if ( w == 0 )
					w = 1;
				h = markerCoordY( ref p, 64 ) - y;
				if ( h == 0 )
					h = 1;
                rectangle( x, y, w, h, canvasSel);
            }
		}


		internal void drawShapePoint(DRAROVEL_ShapePoint _shape, DRAROVEL_ShapePoint _cchp, bool _selectionOnly)
		{
		    T_PointFrame p;
			T_PointFrame pnoref = default( T_PointFrame );

			p = pnoref;
			 p.owner = this;
			
			
			 p._shp  = _shape;
			 p._selectionOnly  = _selectionOnly;
			
			// A non-positive zoom would break every coordinate transform, so the whole operation
			// is aborted.
			if ( FZoom <= 0 )
				LorlaRel.RTL.__Global.Abort();
			p.params_marker = p._shp.Params.Marker;
			if ( p.params_marker.Size == 0 )
				return;
			// Exposes the cached shape to getViewportOrg while drawing. The finally block resets
			// it, and drawing exceptions are swallowed, so a faulty shape does not stop the rest
			// of the pass.
			bitmap = _cchp;
			try
			{
				prepare_points( ref p );
			}
			catch (System.Exception)
			{
			}
			finally
			{
				bitmap = null;
			}
		}


		internal void drawShapeMultiPoint(DRAROVEL_ShapeMultiPoint _shape, DRAROVEL_ShapeMultiPoint _cchp, bool _selectionOnly)
		{
		    T_MultiPointFrame p;
			T_MultiPointFrame pnoref = default( T_MultiPointFrame );

			p = pnoref;
			 p.owner = this;
			
			
			 p._shp  = _shape;
			 p._selectionOnly  = _selectionOnly;
			
			if ( FZoom <= 0 )
				LorlaRel.RTL.__Global.Abort();
			// A zero marker size skips the shape before bitmap is touched.
			p.params_marker = p._shp.Params.Marker;
			if ( p.params_marker.Size == 0 )
				return;
			bitmap = _cchp;
			try
			{
				draw_multipoint( ref p );
			}
			catch (System.Exception)
			{
			}
			finally
			{
				bitmap = null;
			}
		}


		internal void drawShapeArc(DRAROVEL_ShapeArc _shape, DRAROVEL_ShapeArc _cchp, bool _selectionOnly,
									   DRAROVEL_RendererMultipassMode _outlineMode)
		{
            
			if ( FZoom <= 0 )
				LorlaRel.RTL.__Global.Abort();

			// With edit lines disabled, only the editing outline is drawn, and both the selection
			// flag and the cached shape are ignored.
			if ( DisableEditLines )
			{
				// exit imediatelly if handle layer to avoid ugly display
				drawEditableSelected( _shape );
				return;
			}

            T_ArcFrame p;
			T_ArcFrame pnoref = default( T_ArcFrame );

			p = pnoref;
			 p.owner = this;
			
			
			 p._shp = _shape;
			 p._selectionOnly = _selectionOnly;
			 p._outlineMode = _outlineMode;
			
            // Line parameters are copied into the frame before bitmap is set. renderLineEx works
            // from the frame and honours _outlineMode.
            p.params_line = p._shp.Params.Line;
            bitmap = _cchp;
            try
            {
                renderLineEx( ref p );
            }
            catch (System.Exception)
            {
            }
            finally
            {
                bitmap = null;
            }
		}


		internal void drawShapePolygon(DRAROVEL_ShapePolygon _shape, DRAROVEL_ShapePolygon _cchp, bool _selectionOnly,
									   int _part)
		{
            
			if ( FZoom <= 0 )
				LorlaRel.RTL.__Global.Abort();

			if ( DisableEditLines )
			{
				// exit imediatelly if handle layer to avoid ugly display
				drawEditableSelected( _shape );
				return;
			}

            T_PolygonFrame p;
			T_PolygonFrame pnoref = default( T_PolygonFrame );

			p = pnoref;
			
			
			 // _part selects one part for the multipatch caller. renderAreaEx reads it from the
			 // frame.
			 p._part = _part;
			 p._shp = _shape;
			 p.owner = this;
			 p._selectionOnly = _selectionOnly;
			
            p.params_area = p._shp.Params.Area;
            bitmap = _cchp;
            try
            {
                renderAreaEx( ref p );
            }
            catch (System.Exception)
            {
            }
			finally
			{
				bitmap = null;;
			}
		}


		internal void drawShapeMultiPatch(DRAROVEL_ShapePolygon _shape, DRAROVEL_ShapePolygon _cchp, bool _selectionOnly)
		{
			int i;

			// Draws every part as its own polygon pass. _shape must actually be a
			// DRAROVEL_ShapeMultiPatch. Zero parts draw nothing.
			int stop_1 = ((object)_shape as DRAROVEL_ShapeMultiPatch).GetNumParts() - 1;
			i = 0;
			// Bumping stop_1 before the do-while makes the loop run for i = 0 up to part count
			// minus 1, the same as a for loop.
			if (i <=stop_1) {
			stop_1++;
			do
			{

				drawShapePolygon( ( _shape as DRAROVEL_ShapeMultiPatch ), ( _cchp as DRAROVEL_ShapeMultiPatch ), _selectionOnly, i);
				i++;
			} while (i != stop_1);
			}
		}


		internal void drawShapeComplex(DRAROVEL_ShapeComplex _shape, DRAROVEL_ShapeComplex _cchp, bool _selectionOnly,
									   DRAROVEL_RendererMultipassMode _outlineMode)
		{
			int i;

			int stop_1 = _shape.ShapesCount - 1;
			i = 0;
			if (i <= stop_1) {
			stop_1++;
			do
			{
				// Each sub-shape goes through the generic RenderShape dispatch, but every one is
				// paired with the whole complex _cchp rather than a cached sub-shape. A count of
				// zero draws nothing.
				RenderShape( _shape.GetShape( i ), _cchp, _selectionOnly, _outlineMode );
				i++;
			} while (i != stop_1);
			}
		}


		internal void renderLabel(DRAROVEL_Shape _shape, bool _saveOnly, ref System.Drawing.Point[] _points)
		{
            T_LabelFrame p;
			T_LabelFrame pnoref = default( T_LabelFrame );

			p = pnoref;
			
			 // The frame carries _points in and out. The outer finally copies it back to the
			 // caller on every exit, including the early returns.
			 p.owner = this;
			
			 p._shp = _shape;
			 p._savePoints = _saveOnly;
			 p._points = _points;
			try
			{

				int v4;
				DRAROVEL_Point p1;
				DRAROVEL_LabelPosition lbl_pos;
				DRAROVEL_LabelPosition positions;
				DRAROVEL_ParamsMarker marker;
				System.Drawing.Point np;
				System.Drawing.Point extent;
				System.Drawing.Point offset_pt;

				np = default( System.Drawing.Point );


				p.params_label = p._shp.Params.Labels;
				if ( !p.params_label.Visible )
					return;
				p.txt = p._shp.GetLabel();
				if (LorlaRel.RTL.__Global.IsStringEmpty(p.txt))
					return;
				if ( ( !FTiled ) && ( !p.params_label.Duplicates ) )
				{
					// Outside tiled mode, text already registered in Viewer.LabelsReg is skipped
					// unless the label allows duplicates.
					if (Viewer.LabelsReg.IsDuplicated(p.txt))
						return;
				}

				marker = p._shp.Params.Marker;
				p.label_color = p.params_label.Color;
				p.label_alignment = p.params_label.Alignment;
				positions = p.params_label.Position;
				// The label box starts at the configured maximum size in pixels. A box with no
				// width or no height cancels the label.
				p.rct        = LorlaRel.RTL.__Global.Rect( 0,0, TwipsToPixels(p.params_label.Width, 0), TwipsToPixels(p.params_label.Height, 0) );
				if ( ( p.rct.Right - p.rct.Left <= 0 ) || (  p.rct.Bottom - p.rct.Top <= 0 ) )
					return;

				p1 = p._shp.PointOnShape(  ) ;
				offset_pt = getOffsetPoint(p.params_label);
				// Anchor is the shape's PointOnShape moved to screen space, then shifted by the
				// configured offset in pixels.
				p.pt_origin_x = (int)( LorlaRel.RTL.__Global.RoundS( ( p1.X + FExtentX ) * FZoom ) + offset_pt.X );
				p.pt_origin_y = (int)( LorlaRel.RTL.__Global.RoundS( ( -p1.Y + FExtentY ) * FZoom ) + offset_pt.Y );

				CanvasFont.Name = p.params_label.FontName;
				CanvasFont.Size = TwipsToPoints(p.params_label.FontSize);
				CanvasFont.Style = p.params_label.FontStyle;
				// A font color equal to RenderColor is mapped to None, matching the pen and brush
				// handling.
				if (p.params_label.FontColor.ARGB == DRAROVEL_Color.RenderColor.ARGB)
					CanvasFont.Color = DRAROVEL_Color.None;
				else
					CanvasFont.Color = p.params_label.FontColor;

				if ( CanvasFont.Size < 1 )
					return;
				p.angle = p.params_label.Rotate;
				// Horizontal adds the view rotation only when RotateIndirect is set. Perpendicular
				// adds it when RotateIndirect is set or the rotation is nonzero. Normal always
				// adds it. Any other mode keeps the label's own rotation.
				switch (p._shp.Layer.LabelingMode) {

					case DRAROVEL_LabelingMode.Horizontal:
					{
						if (p.params_label.RotateIndirect)
							p.angle = p.params_label.Rotate + Viewer.RotationAngle;
					}break;
					case DRAROVEL_LabelingMode.Perpendicular:
					{
						if (p.params_label.RotateIndirect || (p.angle != 0))
							p.angle = p.params_label.Rotate + Viewer.RotationAngle;
					}break;
					case DRAROVEL_LabelingMode.Normal:
					{
						p.angle = p.params_label.Rotate + Viewer.RotationAngle;
					}break;	// Normal
				} // switch
				if (p.angle != 0)
				{
					// The canvas is rotated around the label anchor, and the inner finally clears
					// the transformation on every exit. The sine and cosine are kept for
					// placement.
					CanvasSetTransformation( p.angle, p.pt_origin_x, p.pt_origin_y );
					p.ssin = LorlaRel.RTL.__Global.Sin(p.angle);
					p.scos = LorlaRel.RTL.__Global.Cos(p.angle);
				}
				try
				{
					np.X = p.rct.Right;
					np.Y = p.rct.Bottom;
					// measureLabel starts from the maximum box and returns the needed size. The
					// rectangle is then rebuilt one pixel smaller on each axis.
					np = measureLabel(ref p, p.txt, np, p.label_alignment);
					p.rct = new System.Drawing.Rectangle( 0, 0, np.X-1, np.Y-1 );
					if ( ( p.rct.Right - p.rct.Left <= 0 ) || ( p.rct.Bottom - p.rct.Top <= 0 ) )
						return;
					extent = CanvasTextExtent(p.txt);
					// The size passed on to placement is capped at the configured maximum width
					// and height.
					if ( p.rct.Right > TwipsToPixels(p.params_label.Width, 0) )
						np.X = TwipsToPixels(p.params_label.Width, 0);
					if ( p.rct.Bottom > TwipsToPixels(p.params_label.Height, 0) )
						np.Y = TwipsToPixels(p.params_label.Height, 0);

					switch (p._shp.ShapeType) {

						case DRAROVEL_ShapeType.Point :
						case DRAROVEL_ShapeType.MultiPoint:
						{
							// The gap keeps the label clear of the symbol. Example: marker 10 px
							// and outline 1 px give 6. A chart 20 px wide raises it to 10. A label
							// outline of 2 px then makes 12.
							p.gap = (TwipsToPixels(marker.Size) / 2);
							p.gap = p.gap + TwipsToPixels(marker.OutlineWidth);
						}break;

						default:
						{
							p.gap = 0;
						}break;
					} // switch
					if ( ( p._shp.Params.Chart.Size != 0 ) && ( !LorlaRel.RTL.__Global.IsStringEmpty(p._shp.Params.Chart.Values) ) )
					{
						v4 = ( TwipsToPixels(p._shp.Params.Chart.Size) / 2 );
						if ( v4 > p.gap )
							p.gap = v4;
					}
			    	p.gap = p.gap + TwipsToPixels(p.params_label.OutlineWidth);

					// Candidate positions are tried in a fixed order: middle centre, middle right,
					// middle left, up centre, down centre, up right, up left, down right, down
					// left. Only positions enabled in the flags are tried, and the first one for
					// which renderLabelPositions returns true ends the search.
					lbl_pos = DRAROVEL_LabelPosition.MiddleCenter;
					if ( ( lbl_pos & positions ) != 0 )
					{
						if (renderLabelPositions(ref p, lbl_pos)) return;
					}

					lbl_pos = DRAROVEL_LabelPosition.MiddleRight;
					if ( ( lbl_pos & positions ) != 0 )
					{
						if (renderLabelPositions(ref p, lbl_pos)) return;
					}

					lbl_pos = DRAROVEL_LabelPosition.MiddleLeft;
					if ( ( lbl_pos & positions ) != 0 )
					{
						if (renderLabelPositions(ref p, lbl_pos)) return;
					}
					lbl_pos = DRAROVEL_LabelPosition.UpCenter;
					if ( ( lbl_pos & positions ) != 0 )
					{
						if (renderLabelPositions(ref p, lbl_pos)) return;
					}

					lbl_pos = DRAROVEL_LabelPosition.DownCenter;
					if ( ( lbl_pos & positions ) != 0 )
					{
						if (renderLabelPositions(ref p, lbl_pos)) return;
					}

					lbl_pos = DRAROVEL_LabelPosition.UpRight;
					if ( ( lbl_pos & positions ) != 0 )
					{
						if (renderLabelPositions(ref p, lbl_pos)) return;
					}
					lbl_pos = DRAROVEL_LabelPosition.UpLeft;
					if ( ( lbl_pos & positions ) != 0 )
					{
						if (renderLabelPositions(ref p, lbl_pos)) return;
					}

					lbl_pos = DRAROVEL_LabelPosition.DownRight;
					if ( ( lbl_pos & positions ) != 0 )
					{
						if (renderLabelPositions(ref p, lbl_pos)) return;
					}

					lbl_pos = DRAROVEL_LabelPosition.DownLeft;
					if ( ( lbl_pos & positions ) != 0 )
					{
						if (renderLabelPositions(ref p, lbl_pos)) return;
					}
				}
				finally
				{
					if (p.angle != 0)
						CanvasClearTransformation();
				}
			}
			finally
			{
				_points = p._points;
			}
		}

		internal void renderLabelEx(DRAROVEL_Shape _shape, bool _saveOnly, ref System.Drawing.Point[] _points)
		{
			// Follow alignment draws the text along each part separately through GisDrawArcLabel.
			// A shape with no parts gets no label on that path.
			if (_shape.Params.Labels.Alignment == DRAROVEL_LabelAlignment.Follow)
			{
				string txt = _shape.GetLabel();
				for (int i = 0; i<=_shape.GetNumParts() - 1; i++)
					LorlaRel.RENNORIX.__Global.GisDrawArcLabel( _shape, _shape, i, txt, FTiled, _saveOnly, ref  _points );
			}
			else
				renderLabel(_shape, _saveOnly, ref  _points );
		}

		internal void drawEditableSelected(DRAROVEL_Shape _shape)
		{
            T_EditFrame p;
			T_EditFrame pnoref = default( T_EditFrame );

			p = pnoref;
			 p.owner = this;

            p.shp = _shape;
            // A null shape draws nothing.
            if (p.shp is null) return;
            
			// fillParts must build the frame's geometry before prepare_poly draws it. The editor's
			// line style is set on the current canvas in between, and the geometry is disposed
			// afterwards.
			fillParts(ref p);
			

			CanvasBrush.Color = Viewer.Editor.EditingLinesStyle.BrushColor;
			CanvasBrush.Style = Viewer.Editor.EditingLinesStyle.BrushStyle;
			CanvasPen.Color   = Viewer.Editor.EditingLinesStyle.PenColor;
			CanvasPen.Style   = Viewer.Editor.EditingLinesStyle.PenStyle;
			CanvasPen.Width   = Viewer.Editor.EditingLinesStyle.PenWidth;
			prepare_poly(ref p);

			p.geo.Dispose();
		}
	}
}
