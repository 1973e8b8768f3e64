/*
 * Base class for renderers. It stores the drawing-area geometry given by Setup, CreateContext or
 * CreatePrinterContext, and PrepareDraw refreshes the viewer-extent snapshot from the current
 * viewer. Concrete renderers implement the abstract canvas primitives. The shared helpers turn
 * twip-style sizes into pixels and points, scale sizes by font em, and draw label shields into
 * bitmaps through a second renderer instance created by name. A shield is built either with
 * MeasureShieldTexture followed by the layout overload of RenderShieldTexture, or in one step with
 * the ref-size overload. Most viewer hooks at the end are virtual no-ops that return null or
 * false.
 */
using System;

//!!--Delphi-Only--
using System.ComponentModel ;
//!!--End-Delphi-Only--

using LorlaRel.RTL ;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// Derived renderers fill the geometry fields through the setup methods below. The shield
	/// fields are created lazily by MeasureShieldTexture and freed by ReleaseContext, which
	/// doDestroy calls.
	/// </summary>
	public abstract class DRAROVEL_RendererAbstract : DRAROVEL_BaseObjectDisposable
	{
		/// <summary>
		/// Pixels per inch. TwipsToPixels, TwipsToPoints, PixelsToTwips and CanvasTextEm all use it
		/// as a factor or a divisor, so it must be set and nonzero before those conversions run.
		/// </summary>
		internal int FPPI ;
		/// <summary>
		/// Percentage factor: CanvasTextEm multiplies by it and divides by 100, so 100 leaves em
		/// sizes unscaled.
		/// </summary>
		internal int FFontScale ;
		/// <summary>
		/// Top-left corner of ViewRect, in viewer pixels.
		/// </summary>
		internal System.Drawing.Point FShift ;
		internal int FWidth ;
		internal int FHeight ;
		/// <summary>
		/// Assigned only by PrepareDraw, from the viewer's temporary or regular visible extent.
		/// </summary>
		internal DRAROVEL_Extent FCanvasExtent ;
		/// <summary>
		/// Setup and the first CreateContext overload reset this to (0, 0, FWidth, FHeight). The
		/// second overload takes the caller's rectangle. CreatePrinterContext leaves it unchanged.
		/// </summary>
		internal System.Drawing.Rectangle FTileRect ;
		/// <summary>
		/// The bitmap, renderer and context below form one measuring kit. It is created together on
		/// the first MeasureShieldTexture call with a 1x1 bitmap, reused on later calls, and freed
		/// together in ReleaseContext.
		/// </summary>
		internal DRAROVEL_Bitmap FShieldBitmap ;
		internal DRAROVEL_RendererAbstract FShieldRenderer ;
		internal DRAROVEL_RendererContext FShieldContext ;
		/// <summary>
		/// Snapshot taken in PrepareDraw: the negated extent XMin minus the viewport X offset.
		/// </summary>
		protected internal double FExtentX ;
		/// <summary>
		/// Snapshot taken in PrepareDraw: extent YMax minus the viewport Y offset.
		/// </summary>
		protected internal double FExtentY ;
		protected internal double FZoom ;
		/// <summary>
		/// True when PrepareDraw finds a temporary visible extent that is not the no-world extent.
		/// In that case the temporary extent becomes CanvasExtent.
		/// </summary>
		protected internal bool FTiled ;
		public  IGIS_ViewerParent Parent ;
		/// <summary>
		/// Read by PrepareDraw and by the banded branches of the twip conversions.
		/// CreatePrinterContext sets it to null.
		/// </summary>
		public  IGIS_Viewer Viewer ;
		public  DRAROVEL_RendererContext Context ;
		/// <summary>
		/// Each of the three canvas properties forwards to a pair of abstract accessors, so storage
		/// lives in the derived renderer.
		/// </summary>
		public DRAROVEL_Font CanvasFont
		{
			get { return fget_CanvasFont();}
			set { fset_CanvasFont(value);}
		}
		public DRAROVEL_Pen CanvasPen
		{
			get { return fget_CanvasPen();}
			set { fset_CanvasPen(value);}
		}
		public DRAROVEL_Brush CanvasBrush
		{
			get { return fget_CanvasBrush();}
			set { fset_CanvasBrush(value);}
		}

		//! <summary>
		//! Maps viewer pixel resolution expressed in PPI.
		//! </summary>
		public int PPI
		{
			get { return this.FPPI;}
		}

		//! <summary>
		//! Maps font scale of a canvas.
		//! </summary>
		public int FontScale
		{
			get { return this.FFontScale;}
		}

		//! <summary>
		//! Maps rendering window shift from viewer source. Same as TileRect if rendering
		//! to full bitmap.
		//! </summary>
		public System.Drawing.Point Shift
		{
			get { return  FShift;}
		}

		//! <summary>
		//! Pixel drawing area width. Same as TileRect.Right if rendering
		//! to full bitmap.
		//! </summary>
		public int Width
		{
			get { return  FWidth;}
		}

		//! <summary>
		//! Pixel drawing area height. Same as TileRect.Bottom if rendering
		//! to full bitmap.
		//! </summary>
		public int Height
		{
			get { return FHeight;}
		}

		//! <summary>
		//! Area to draw - a rectangle. Last availble in setup procedure.
		//! </summary>
		public System.Drawing.Rectangle ViewRect
		{
			get {
				// Computed on each read from shift and size, so it follows any later Setup or
				// CreateContext.
				return  fget_ViewRect();
			}
		}
		//'-----------      interface part   ---------------

		//! <summary>
		//! Description of a renderer including name, version and copyright.
		//! </summary>
		public string Info
		{
			get { return fget_Info();}
		}

		//! <summary>
		//! Maps viewer canvas extent from viewer source. Same as ViewerExtent
		//! if rendering to full bitmap.
		//! </summary>
		public DRAROVEL_Extent CanvasExtent
		{
			get { return FCanvasExtent;}
		}

		//! <summary>
		//! Maps viewer canvas drawing rect. Last availble in setup procedure.
		//! </summary>
		public System.Drawing.Rectangle TileRect
		{
			get { return FTileRect;}
		}

		//! <summary>
		//! Bitmap Factory
		//! </summary>
		public DRAROVEL_BitmapFactory BitmapFactory
		{
			get
			{
				return  fget_BitmapFactory();
			}
		}

		//! <summary>
		//! Create new instance of renderer - same as Clone but without copying
		//! properties.
		//! </summary>
		//! <returns >
		//! New instance of a renderer.
		//! </returns>
		public abstract DRAROVEL_RendererAbstract CreateInstance() ;

		public abstract void PrepareHourglassContext() ;

		//! <summary>
		//! Refresh context. Must be called on changing context properties.
		//! </summary>
		public abstract void Update() ;

		//! <summary>
		//! Render a shape
		//! </summary>
		//! <param name="_shp">shape to render</param>
		//! <param name="_selectionOnly">if False draw all shapes
		//! </param>
		//! <param name="_outlineMode">render outlines in two passes for a better look</param>
		//! <remarks>
		//! If False draw only shapes marked as selected
		//! </remarks>
		public abstract void RenderShape( object _shp, bool _selectionOnly = false, DRAROVEL_RendererMultipassMode _outlineMode = DRAROVEL_RendererMultipassMode.Single) ;

		//! <summary>
		//! Render a shape
		//! </summary>
		//! <param name="_shp">shape to render</param>
		//! <param name="_source">shapes with geometry source</param>
		//! <param name="_selectionOnly">if False draw all shapes
		//! </param>
		//! <param name="_outlineMode">render outlines in two passes for a better look</param>
		//! <remarks>
		//! If False draw only shapes marked as selected
		//! </remarks>
		public abstract void RenderShape( object _shp, object _source, bool _selectionOnly = false, DRAROVEL_RendererMultipassMode _outlineMode = DRAROVEL_RendererMultipassMode.Single) ;

		//! <summary>
		//! Render a shape label.
		//! </summary>
		//! <param name="_shp">shape to render</param>
		public abstract void RenderLabel( object _shp) ;

		//! <summary>
		//! Render a shape label.
		//! </summary>
		//! <param name="_shp">shape to render</param>
		//! <param name="_points">[OUT]label location</param>
		public abstract void RenderLabel( object _shp, ref System.Drawing.Point[] _points) ;

		//! <summary>
		//! Render a shape pie or bar chart.
		//! </summary>
		//! <param name="_shp">shape to render</param>
		public abstract void RenderChart( object _shp) ;

		//! <summary>
		//! Render a shape flashed.
		//! </summary>
		//! <param name="_shp">shape to render</param>
		public abstract void RenderShapeFlashed( object _shp) ;

		/// <summary>
		/// The returned object is the handle that the RenderBitmap overloads and RenderBitmapEnd
		/// take as _handle.
		/// </summary>
		public abstract object RenderBitmapBegin() ;

		public abstract void RenderBitmapEnd( object _handle) ;

		public abstract void RenderBitmap( object _handle, int[] _bmp, System.Drawing.Point _size, System.Drawing.Rectangle _dst, DRAROVEL_BitmapFormat _format, DRAROVEL_BitmapLinesOrder _order) ;

		public abstract void RenderBitmap( object _handle, DRAROVEL_Bitmap _bmp, System.Drawing.Rectangle _dst, bool _antialias) ;

		//! <summary>
		//! Render a shape editor vertices.
		//! </summary>
		//! <param name="_context">context</param>
		public abstract void RenderEditor( object _context) ;

		//! <summary>
		//! Inform about end of draw pass.
		//! </summary>
		public abstract void AfterDraw() ;

		//! <summary>
		//! Render extra feature on the canvas.
		//! </summary>
		//! <param name="_sender">object throwing an event
		//! </param>
		//! <param name="_context">context of the event
		//! </param>
		//! <param name="_event">extra-feature to render
		//! </param>
		public abstract void PaintExtra( object _sender, object _context, DRAROVEL_RendererEvent _event) ;

		//! <summary>
		//! Render extra feature on the canvas.
		//! </summary>
		//! <param name="_sender">object throwing an event
		//! </param>
		//! <param name="_context">context of the event
		//! </param>
		//! <param name="_event">extra-feature to render
		//! </param>
		public abstract void PaintExtra( object _sender, object _context, DRAROVEL_PaintEvent _event) ;

		public abstract void LockTransparent( int _transparency) ;

		public abstract void UnlockTransparent() ;

		//! <summary>
		//! Render the remaining data from a internal buffers.
		//! </summary>
		public abstract void Flush() ;

		public abstract string FriendlyName() ;

		public abstract object CanvasNative() ;

		public abstract void CanvasFontMetrics( ref char _break_char, ref int _height, ref int _ascent, ref bool _true_type) ;

		/// <summary>
		/// Sizes in pixels relative to the current font: em times PPI/72, times FontScale/100,
		/// times font size/6, then rounded. With em 2, PPI 96, scale 100 and size 12: 2*96/72 =
		/// 2.667, then *12/6 = 5.33, which rounds to 5. The value depends on CanvasFont, so set the
		/// font first, as the shield code does.
		/// </summary>
		public virtual int CanvasTextEm( double _em)
		{
			DRAROVEL_RendererAbstract rndr	= this;
			return (int)(RTL.__Global.RoundS( _em * rndr.PPI / 72 * rndr.FontScale / 100 * rndr.CanvasFont.Size / 6 ) ) ;
		}

		public abstract float CanvasTextBaseline( string _text) ;

		public abstract System.Drawing.Point CanvasTextExtent( string _text) ;

		public abstract void CanvasDrawText( System.Drawing.Rectangle _rect, string _text) ;

		public abstract void CanvasDrawLine( int _x1, int _y1, int _x2, int _y2) ;
		public abstract void CanvasDrawPolyLine( System.Drawing.Point[] _points) ;
		public abstract void CanvasDrawPolyLine( System.Drawing.PointF[] _points) ;
		public abstract void CanvasDrawPolyLine( System.Drawing.Point[] _points, int _count) ;
		public abstract void CanvasDrawPolyLine( System.Drawing.PointF[] _points, int _count) ;
		public abstract void CanvasDrawPolyLine( System.Drawing.Point[] _points, int[] _parts) ;
		public abstract void CanvasDrawPolyLine( System.Drawing.PointF[] _points, int[] _parts) ;

		public abstract void CanvasDrawRectangle( System.Drawing.Rectangle _rect) ;

		public abstract void CanvasDrawEllipse( int _x, int _y, int _width, int _height) ;

		public abstract void CanvasDrawPie( double _angle_0, double _angle_1, int _radius, int _origin_x, int _origin_y) ;

		public abstract void CanvasDrawArc( int _x, int _y, int _width, int _height, int _startX, int _startY,
											int _endX, int _endY) ;

		public abstract void CanvasDrawArc( int _x, int _y, int _radius,
											float _startAngle,      // starting angle of the sweep, in degrees measured counterclockwise from the x-axis
											float _sweepAngle       // start angle plus size of the arc
										  );
		public abstract void CanvasDrawPolygon( System.Drawing.Point[] _points) ;
		public abstract void CanvasDrawPolygon( System.Drawing.PointF[] _points) ;
		public abstract void CanvasDrawPolygon( System.Drawing.Point[] _points, int _count) ;
		public abstract void CanvasDrawPolygon( System.Drawing.PointF[] _points, int _count) ;
		public abstract void CanvasDrawPolygon( System.Drawing.Point[] _points, int[] _parts) ;
		public abstract void CanvasDrawPolygon( System.Drawing.PointF[] _points, int[] _parts) ;

		public abstract void CanvasDrawBitmap( int[] _bmp, System.Drawing.Point _size, System.Drawing.Rectangle _dst, DRAROVEL_BitmapFormat _format, DRAROVEL_BitmapLinesOrder _order) ;
		public abstract void CanvasDrawBitmap( DRAROVEL_Bitmap _bmp, System.Drawing.Rectangle _dst) ;

		public abstract void CanvasSetTransformation( double _angle, int _origin_x, int _origin_y) ;

		public abstract void CanvasClearTransformation() ;

		protected internal System.Drawing.Rectangle fget_ViewRect()
		{
			// Right and bottom are the last pixel column and row. Shift (10,20) with size 100x50
			// gives (10,20)-(109,69).
			System.Drawing.Rectangle result = RTL.__Global.Rect( FShift.X, FShift.Y,
																FShift.X + FWidth - 1,
																FShift.Y + FHeight - 1
															  ) ;
			return result ;
		}

		protected internal abstract DRAROVEL_BitmapFactory fget_BitmapFactory() ;

		protected internal abstract DRAROVEL_Font fget_CanvasFont() ;

		protected internal abstract void fset_CanvasFont( DRAROVEL_Font _value) ;

		protected internal abstract DRAROVEL_Pen fget_CanvasPen() ;

		protected internal abstract void fset_CanvasPen( DRAROVEL_Pen _value) ;

		protected internal abstract DRAROVEL_Brush fget_CanvasBrush() ;

		protected internal abstract void fset_CanvasBrush( DRAROVEL_Brush _value) ;

		protected internal abstract string fget_Info() ;

		protected internal override void doDestroy()
		{
			// Frees the shield measuring kit before the base destruction runs.
			ReleaseContext() ;
			base.doDestroy() ;
		}

		//!------------ C# adhoc; Delphi names are not compatible
		protected internal System.Drawing.Point getOffsetPoint( object _params)
		{
			DRAROVEL_RendererAbstract r_abs	= this;
			// Casts without a check, so _params must be a DRAROVEL_ParamsFeature. Offsets pass
			// through TwipsToPixels with its default cap.
			DRAROVEL_ParamsFeature p = (DRAROVEL_ParamsFeature)_params;
			int px = r_abs.TwipsToPixels( p.OffsetX ) ;
			int py = r_abs.TwipsToPixels( p.OffsetY ) ;
			if (( px != -268435455 ) && ( py != -268435455 ))
			{
				// OffsetPosition 0 negates both axes, 1 negates Y only, 2 negates X only, and 3
				// keeps both. Any other value falls through unchanged.
				switch ((int)p.OffsetPosition){
					case 0  :
							px = -px ; py = -py ;
						break  ;
					case 1  :
							py = -py ;
						break  ;
					case 2  :
							px = -px ;
						break  ;
					case 3  :
						break  ;
				}
			}
			System.Drawing.Point result = RTL.__Global.Point( px, py ) ;
			return result ;
		}

		public DRAROVEL_RendererAbstract()
		{
		}

		/// <summary>
		/// Stores the geometry but not Context, which only the CreateContext overloads assign. The
		/// tile rectangle is reset to cover the whole width and height.
		/// </summary>
		public virtual void Setup( IGIS_ViewerParent _parent, IGIS_Viewer _viewer, System.Drawing.Point _shift, int _width, int _height, int _ppi, int _fontscale)
		{
			Parent  = _parent ;
			Viewer  = _viewer ;
			FShift   = _shift ;
			FWidth  = _width ;
			FHeight = _height ;
			FPPI  = _ppi ;
			FFontScale  = _fontscale ;
			FTileRect   = RTL.__Global.Rect( 0, 0, FWidth, FHeight ) ;
		}

		public int TwipsToPixels( int _size)
		{
			// The default cap grows with resolution: 4096 pixels at PPI 96, and 8192 at PPI 192.
			return this.TwipsToPixels( _size, (int)RTL.__Global.RoundS( 4096 * FPPI / 96.0 ) );
		}

		/// <summary>
		/// Converts an encoded size to pixels. The special value -268435455 returns 1 and zero
		/// returns 0, and neither is capped. The two high bands, from 1000000000 and 2000000000 in
		/// magnitude, keep only the remainder below the band and scale it by the viewer's Zoom or
		/// ScaleAsFloat. These bands read Viewer, so they need a viewer set by Setup or
		/// CreateContext.
		/// </summary>
		public int TwipsToPixels( int _size, int _maxValue)
		{
			DRAROVEL_RendererAbstract rndr	= this;
			double tmp ;
			int result ;

			if ( _size == -268435455 ) {
				result = 1 ;
			}
			else
			if ( _size < 0 ) {
				// Negative sizes from -2000000000 down use the remainder times Zoom divided by
				// 100. Sizes from -1000000000 down apply ScaleAsFloat, PPI and the constants
				// shown. Any other negative value is already a pixel count, so -5 gives 5.
				if (_size <= -2000000000)
				{
					tmp = 1.0 * ( (-_size) % 2000000000 ) * Viewer.Zoom ;
					result = (int)RTL.__Global.RoundS( tmp / 100.0 ) ;
				}
				else if (_size <= -1000000000)
				{
					tmp = 1.0 * ( (-_size) % 1000000000 ) * Viewer.ScaleAsFloat * rndr.PPI ;
					result = (int)RTL.__Global.RoundS( tmp / 1440.0 * 56.692913386 ) ;
				}
				else
				{
					result = (-_size) ;
				}
				// A positive _maxValue caps the result. With the default cap at PPI 96, -5000
				// becomes 4096. A _maxValue of zero or below disables the cap.
				if ((_maxValue > 0) && (result > _maxValue))
				{
					result = _maxValue ;
				}
			}
			else if ( _size > 0 ) {
				if ( _size >= 2000000000 ) {
					tmp = 1.0 * ( _size % 2000000000 ) * Viewer.ScaleAsFloat ;
					result = (int)RTL.__Global.RoundS( tmp / 100.0 ) ;
				}
				else if ( _size >= 1000000000 ) {
					tmp = 1.0 * ( _size % 1000000000 ) * Viewer.ScaleAsFloat * rndr.PPI ;
					result = (int)RTL.__Global.RoundS( tmp / 1440.0 ) ;
				}
				else {
					// Plain positive sizes scale by PPI/1440. At PPI 96, 300 gives 28800/1440 = 20
					// pixels. Products of 1440 or less give 1, so a small positive size never
					// vanishes: 10 at PPI 96 gives 1.
					tmp = 1.0 * (_size) * (rndr.PPI) ;
					if ( tmp > 1440 ) {
						result = (int)RTL.__Global.RoundS( tmp / 1440.0 ) ;
					}
					else {
						result = 1 ;
					}
				}

				if ((_maxValue > 0) && (result > _maxValue))
				{
					result = _maxValue ;
				}
			}
			else {
				result = 0 ;
			}
			return result ;
		}

		/// <summary>
		/// Follows the same banding as TwipsToPixels but yields font points. The special value
		/// gives 8 and zero gives 0. Every nonzero band is capped at 2048 rather than by a caller
		/// limit.
		/// </summary>
		public int TwipsToPoints( int _size)
		{
			DRAROVEL_RendererAbstract rndr	= this;
			double tmp ;
			int result ;

			if ( _size == -268435455 ) {
				result = 8 ;
			}
			else
			if ( _size < 0 ) {
				if (_size <= -2000000000)
				{
					tmp = 1.0 * ( (-_size) % 2000000000 ) * Viewer.Zoom ;
					result = (int)RTL.__Global.RoundS( tmp / 100.0 * (72.0 / rndr.PPI) ) ;
				}
				else if (_size <= -1000000000)
				{
					tmp = 1.0 * ( (-_size) % 1000000000 ) * Viewer.ScaleAsFloat ;
					result = (int)RTL.__Global.RoundS( tmp * 2.834645669291 ) ;
				}
				else
				{
					// Plain negative sizes are pixels turned into points by 72/PPI, so -16 at PPI
					// 96 gives 12.
					result = (int)RTL.__Global.RoundS( (-_size) * (72.0 / rndr.PPI) ) ;
				}
				if ( result > 2048 )
				{
					result = 2048 ;
				}
			}
			else if ( _size > 0 )
			{
				if ( _size >= 2000000000 )
				{
					tmp = 1.0 * ( _size % 2000000000 ) * Viewer.ScaleAsFloat ;
					result = (int)RTL.__Global.RoundS( tmp / 20.0 ) ;
				}
				else if ( _size >= 1000000000 )
				{
					tmp = 1.0 * ( _size % 1000000000 ) * Viewer.ScaleAsFloat ;
					result = (int)RTL.__Global.RoundS( tmp / 20.0 ) ;
				}
				else
				{
					// Plain positive sizes are divided by 20, so 240 gives 12 points.
					tmp = 1.0 * ( _size ) ;
					result = (int)RTL.__Global.RoundS( tmp / 20.0 ) ;
				}

				if ( result > 2048 )
				{
					result = 2048 ;
				}
			}
			else
			{
				result = 0 ;
			}
			return result ;
		}

		public int PixelsToTwips( int _size)
		{
		   DRAROVEL_RendererAbstract rndr	= this;
		   // The sign is dropped, so -20 and 20 both give 300 at PPI 96.
		   int result = (int)RTL.__Global.RoundS( 1.0 * RTL.__Global.Abs( _size ) * 1440.0 / rndr.PPI ) ;
		   return result ;
		}

		/// <summary>
		/// Same as Setup, but also binds the rendering context. The shield code calls this on a
		/// fresh renderer sized to its target bitmap.
		/// </summary>
		public virtual void CreateContext( IGIS_ViewerParent _parent, IGIS_Viewer _viewer, DRAROVEL_RendererContext _context, System.Drawing.Point _shift,
											int _width, int _height, int _ppi, int _fontscale
										  )
		{
			Parent       = _parent ;
			Viewer   = _viewer ;
			Context = _context ;
			FShift    = _shift ;
			FWidth   = _width ;
			FHeight  = _height ;
			FPPI   = _ppi ;
			FFontScale   = _fontscale ;
			FTileRect    = RTL.__Global.Rect( 0, 0, FWidth, FHeight ) ;
		}

		/// <summary>
		/// Variant for tiled drawing: the caller's tile rectangle is stored as given instead of the
		/// full area.
		/// </summary>
		public virtual void CreateContext( IGIS_ViewerParent _parent, IGIS_Viewer _viewer, DRAROVEL_RendererContext _context, System.Drawing.Point _shift,
											int _width, int _height, int _ppi, int _fontscale, System.Drawing.Rectangle _tilerect
										  )
		{
			Parent       = _parent ;
			Viewer   = _viewer ;
			Context = _context ;
			FShift    = _shift ;
			FWidth   = _width ;
			FHeight  = _height ;
			FPPI   = _ppi ;
			FFontScale   = _fontscale ;
			FTileRect    = _tilerect ;
		}

		/// <summary>
		/// Unbinds parent, viewer and context. Shift and tile rectangle keep their earlier values.
		/// With Viewer null, PrepareDraw leaves the extent snapshot untouched.
		/// </summary>
		public virtual void CreatePrinterContext( object _canvas, int _width, int _height, int _ppi, int _fontscale)
		{
			Parent      = null ;
			Viewer      = null ;
			Context     = null ;
			FWidth  = _width ;
			FHeight = _height ;
			FPPI  = _ppi ;
			FFontScale  = _fontscale ;
		}

		public virtual void RestoreContext()
		{
		}

		/// <summary>
		/// Each field goes through an object local because FreeObject takes a ref object. The field
		/// is then reassigned from that local.
		/// </summary>
		public virtual void ReleaseContext()
		{
			object obj ;
			obj = this.FShieldBitmap ;
			RTL.__Global.FreeObject( ref obj ) ;
			this.FShieldBitmap = (DRAROVEL_Bitmap)obj ;
			obj = this.FShieldRenderer ;
			RTL.__Global.FreeObject( ref obj ) ;
			this.FShieldRenderer = (DRAROVEL_RendererAbstract)obj ;
			obj = this.FShieldContext ;
			RTL.__Global.FreeObject( ref obj ) ;
			this.FShieldContext = (DRAROVEL_RendererContext)obj ;
		}

		/// <summary>
		/// Measures the shield for a shape's label and returns the laid-out DRAROVEL_HtmlLabel to pass
		/// on to the layout overload of RenderShieldTexture. It returns null and a zero size when
		/// the label is hidden, too small, empty, or a rejected duplicate.
		/// </summary>
		public virtual object MeasureShieldTexture( object _shp, ref System.Drawing.Point _size)
		{
			IGIS_Viewer v ;
			DRAROVEL_Shape l ;
			System.Drawing.Point p ;
			DRAROVEL_ParamsLabel prmsL ;
			string lbl ;
			int outw, w, h ;
			DRAROVEL_HtmlLabel html ;
			object res = null ;

			// The size is zeroed first, so every early return reports (0,0) alongside the null
			// result.
			_size.X = 0 ;
			_size.Y = 0 ;

			// Conversions here use the shape's layer viewer, not this renderer's Viewer field.
			v     = (_shp as DRAROVEL_Shape).Layer.Viewer.Ref ;
			l     = (_shp as DRAROVEL_Shape) ;
			prmsL = l.Params.Labels ;

			if ( !prmsL.Visible )
			{
				return res ;
			}

			// Converts the label box to pixels. A box of 2 pixels or less in either direction is
			// treated as too small and gives no shield.
			p   = RTL.__Global.Point( v.TwipsToPixels( prmsL.Width ),
									v.TwipsToPixels( prmsL.Height )
								  );
			if ( p.X <= 2 )
			{
				return res ;
			}
			if ( p.Y <= 2 )
			{
				return res ;
			}

			lbl = l.GetLabel() ;
			if ( RTL.__Global.IsStringEmpty( lbl ) )
			{
				return res ;
			}

			if ( !prmsL.Duplicates &&
				 v.LabelsReg.IsDuplicated( lbl )
				)
			{
				return res ;
			}

			// The measuring kit is only for text layout. Its 1x1 bitmap is never meant to hold the
			// drawn shield.
			if ( this.FShieldBitmap == null )
			{
				this.FShieldBitmap = new DRAROVEL_Bitmap( 1, 1 ) ;
				this.FShieldRenderer = (DRAROVEL_RendererAbstract)__Global.RendererManager().CreateInstance( "DRAROVEL_RendererWinForms" ) ;
				this.FShieldContext = new DRAROVEL_RendererContext() ;
				this.FShieldContext.AssignBaseMap( this.FShieldBitmap, false ) ;
				this.FShieldRenderer.CreateContext( null, v, this.FShieldContext, RTL.__Global.Point( 0, 0 ),
										this.FShieldBitmap.Width, this.FShieldBitmap.Height,
										v.PPI, v.FontScale
									   ) ;
			}

			// Font settings are rewritten on every call because the cached renderer is shared by
			// all measured shapes.
			this.FShieldRenderer.CanvasFont.Name     = prmsL.FontName ;
			this.FShieldRenderer.CanvasFont.Size     = v.TwipsToPoints( prmsL.FontSize ) ;
			this.FShieldRenderer.CanvasFont.Style    = prmsL.FontStyle ;

			DRAROVEL_Color color = prmsL.FontColor ;
			// A font color equal to RenderColor is replaced by None. The two RenderShieldTexture
			// overloads apply the same rule.
			if ( (int)color.ARGB == (int)DRAROVEL_Color.RenderColor.ARGB )
			{
				this.FShieldRenderer.CanvasFont.Color = (LorlaRel.RENNORIX.DRAROVEL_Color)DRAROVEL_Color.None ;
			}
			else
			{
				this.FShieldRenderer.CanvasFont.Color = (LorlaRel.RENNORIX.DRAROVEL_Color)prmsL.FontColor ;
			}

			html = new DRAROVEL_HtmlLabel(
										this.FShieldRenderer,
										lbl, prmsL.Alignment,
										p.X, p.Y
									 ) ;

			// Bounding-box coordinates are inclusive, hence +1: left 0 and right 49 give a width
			// of 50.
			_size.X = html.BoundingBox.Right - html.BoundingBox.Left + 1 ;
			_size.Y = html.BoundingBox.Bottom - html.BoundingBox.Top + 1 ;

			// The measured text never exceeds the label box.
			if (_size.X > (v.TwipsToPixels( prmsL.Width )))
			{
				_size.X = (v.TwipsToPixels( prmsL.Width )) ;
			}
			if (_size.Y > (v.TwipsToPixels( prmsL.Height )))
			{
				_size.Y = (v.TwipsToPixels( prmsL.Height )) ;
			}

			// A clear outline style or zero outline width means no outline. Otherwise the width is
			// at least one pixel, even if the conversion rounds smaller.
			if ((prmsL.OutlineStyle == DRAROVEL_PenStyle.Clear) ||
				(prmsL.OutlineWidth == 0)
			  )
			{
				outw = 0 ;
			}
			else
			{
				outw = RTL.__Global.Max( 1, v.TwipsToPixels( prmsL.OutlineWidth ) ) ;
			}
			// A visible outline or fill pattern adds padding on each side of 1 pixel, plus the
			// outline width, plus an em margin: two ems horizontally and one vertically. With text
			// 50x14, outline 1, w 5 and h 3, the result is 64x24.
			if ((prmsL.OutlineStyle != DRAROVEL_PenStyle.Clear) ||
				(prmsL.Pattern != DRAROVEL_BrushStyle.Clear)
			   )
			{
				w = this.FShieldRenderer.CanvasTextEm( 2 ) ;
				h = this.FShieldRenderer.CanvasTextEm( 1 ) ;
				_size = RTL.__Global.Point( _size.X + 2*(1+outw+w),
										  _size.Y + 2*(1+outw+h)
										) ;
			}

			// The caller takes ownership of the layout object. The layout overload of
			// RenderShieldTexture frees it.
			res = html ;
			return res ;
		}

		/// <summary>
		/// Draws into a new bitmap sized from _size, normally the value MeasureShieldTexture
		/// returned. Beyond the null check, _layout is only freed here, so the caller must not
		/// touch it afterwards. The returned bitmap belongs to the caller.
		/// </summary>
		public virtual DRAROVEL_Bitmap RenderShieldTexture( object _shp, bool _force_pow2, System.Drawing.Point _size, object _layout)
		{
			DRAROVEL_RendererAbstract rndr	= this;
			var locals = new TShieldLayoutLocals(){
				_force_pow2 = _force_pow2
			};
	    
			DRAROVEL_Bitmap res = null ;

			// A null layout means measuring rejected the label, so nothing is drawn.
			if ( _layout == null )
			{
				return res ;
			}

			IGIS_Viewer v = (_shp as DRAROVEL_Shape).Layer.Viewer.Ref ;
			DRAROVEL_Shape shp     = (_shp as DRAROVEL_Shape);
			DRAROVEL_ParamsLabel prmsL = shp.Params.Labels ;

			DRAROVEL_RendererContext ctx = new DRAROVEL_RendererContext() ;
			DRAROVEL_RendererAbstract bmprndr = null ;
			DRAROVEL_Bitmap bmp  = null ;
			DRAROVEL_HtmlLabel html = null ;

			try
			{
				// A fresh renderer and context are made for each texture and freed in the outer
				// finally block. Only the bitmap survives the call.
				bmprndr = (DRAROVEL_RendererAbstract)__Global.RendererManager().CreateInstance( "DRAROVEL_RendererWinForms" ) ;
				// With _force_pow2 each side is rounded up to a power of two: a 64x24 shield gets
				// a 64x32 bitmap. The bitmap may then be larger than _size.
				bmp     = new DRAROVEL_Bitmap( layoutTextureSize( ref locals, _size.X ),
										   layoutTextureSize( ref locals, _size.Y ) );
				ctx.AssignBaseMap( bmp, false ) ;
				bmprndr.CreateContext( null, v, ctx, RTL.__Global.Point( 0, 0 ),
									   bmp.Width, bmp.Height, v.PPI, v.FontScale
									 ) ;
				// PrepareDraw runs before any drawing, and the inner finally always pairs it with
				// AfterDraw.
				bmprndr.PrepareDraw() ;
				try
				{
					// some additional work
					bmprndr.CanvasFont.Name     = prmsL.FontName;
					bmprndr.CanvasFont.Size     = v.TwipsToPoints( prmsL.FontSize ) ;
					bmprndr.CanvasFont.Style    = prmsL.FontStyle;

					if ( (int)prmsL.FontColor.ARGB != (int)DRAROVEL_Color.RenderColor.ARGB )
					{
						bmprndr.CanvasFont.Color = (LorlaRel.RENNORIX.DRAROVEL_Color)prmsL.FontColor ;
					}
					else
					{
						bmprndr.CanvasFont.Color = (LorlaRel.RENNORIX.DRAROVEL_Color)DRAROVEL_Color.None ;
					}

					int extw, exth ;
					int outw ;
					if ((prmsL.OutlineStyle == DRAROVEL_PenStyle.Clear) ||
						(prmsL.OutlineWidth == 0)
					)
					{
						outw = 0 ;
					}
					else
					{
						outw = RTL.__Global.Max( 1, v.TwipsToPixels( prmsL.OutlineWidth ) ) ;
					}

					System.Drawing.Rectangle rct ;
					// With a frame, the text rectangle is inset by the same padding
					// MeasureShieldTexture added. Without one, it spans the whole _size.
					if ((prmsL.OutlineStyle != DRAROVEL_PenStyle.Clear) ||
						(prmsL.Pattern != DRAROVEL_BrushStyle.Clear)
					)
					{
						extw = bmprndr.CanvasTextEm( 2 ) ;
						exth = bmprndr.CanvasTextEm( 1 ) ;
						rct = RTL.__Global.Rect( 1+outw+extw, 1+outw+exth, _size.X-(1+outw+extw), _size.Y-(1+outw+exth) ) ;
					}
					else
					{
						rct = RTL.__Global.Rect( 0, 0, _size.X-1, _size.Y-1 ) ;
					}

					// The frame is inset by 1 plus half the outline width, using integer halving:
					// an outline of 3 gives an inset of 2.
					System.Drawing.Rectangle rct2 = RTL.__Global.Rect( 1 + outw/2, 1 + outw/2,
																	 _size.X-(1 + outw/2), _size.Y-(1 + outw/2)
																   ) ;
					bmprndr.CanvasBrush.Color = (LorlaRel.RENNORIX.DRAROVEL_Color)prmsL.Color;
					bmprndr.CanvasBrush.Style = prmsL.Pattern;
					bmprndr.CanvasPen.Color   = (LorlaRel.RENNORIX.DRAROVEL_Color)prmsL.OutlineColor;
					bmprndr.CanvasPen.Style   = prmsL.OutlineStyle;
					bmprndr.CanvasPen.Width   = outw;
					bmprndr.CanvasDrawRectangle( rct2 ) ;

					// The label is laid out again on the bitmap renderer at the full shield size,
					// not at the measured text size.
					html = new  DRAROVEL_HtmlLabel(
												bmprndr,
												shp.GetLabel(), prmsL.Alignment,
												_size.X, _size.Y
											  ) ;

					// The fourth Draw argument is Max(1, PPI/96) only when there is no fill
					// pattern, no bitmap, and a fill color different from the font color.
					// Otherwise it is 0. At PPI 192 it is 2, and at PPI 72 it is 1.
					if ((int)prmsL.Pattern == (int)DRAROVEL_BrushStyle.Clear &&
						DRAROVEL_Bitmap.IsNilOrEmpty( prmsL.Bitmap ) &&
						(int)prmsL.Color.ARGB != (int)prmsL.FontColor.ARGB
					   )
					{
						html.Draw( rct, 0, RTL.__Global.Point(0, 0), RTL.__Global.Max(1, rndr.PPI / 96), prmsL.Color ); // draw without background
					}
					else
					{
						html.Draw( rct, 0, RTL.__Global.Point(0, 0), 0, prmsL.Color ); // draw without background
					}

				}
				finally
				{
					bmprndr.AfterDraw() ;
				}
			}
			finally
			{
				// Frees the passed layout together with the local label, renderer and context,
				// even when drawing throws.
				RTL.__Global.FreeObjectNotNil( _layout ) ; // free when finished
				object obj ;
				obj = html ;
				RTL.__Global.FreeObject( ref obj ) ;
				html = (DRAROVEL_HtmlLabel)obj ;
				obj = bmprndr ;
				RTL.__Global.FreeObject( ref obj ) ;
				bmprndr = (DRAROVEL_RendererAbstract)obj ;
				obj = ctx ;
				RTL.__Global.FreeObject( ref obj ) ;
				ctx = (DRAROVEL_RendererContext)obj ;
			}

			res = bmp ;
			return res ;
		}

		/// <summary>
		/// Measures and draws in one pass on the texture's own renderer. On success _size receives
		/// the shield size. On any early rejection it stays (0,0) and the result is null.
		/// </summary>
		public virtual DRAROVEL_Bitmap RenderShieldTexture( object _shp, bool _force_pow2, ref System.Drawing.Point _size)
		{
			DRAROVEL_RendererAbstract rndr	= this;
			var locals = new TShieldLabelLocals(){
				_force_pow2 = _force_pow2
			};
			
			_size.X = 0 ;
			_size.Y = 0 ;
			System.Drawing.Point fsize = RTL.__Global.Point(0, 0) ;
			DRAROVEL_Bitmap res = null ;
			DRAROVEL_Bitmap bmp = null ;

			IGIS_Viewer v = (_shp as DRAROVEL_Shape).Layer.Viewer.Ref ;
			DRAROVEL_Shape shp     = (_shp as DRAROVEL_Shape);
			DRAROVEL_ParamsLabel prmsL = shp.Params.Labels ;

			if ( !prmsL.Visible )
			{
				return res ;
			}

			// Rejection order matches MeasureShieldTexture: hidden, box of 2 pixels or less, empty
			// text, then a disallowed duplicate.
			System.Drawing.Point p   = RTL.__Global.Point(  v.TwipsToPixels( prmsL.Width ),
												v.TwipsToPixels( prmsL.Height )
											  );
			if ( p.X <= 2 )
			{
				return res ;
			}
			if ( p.Y <= 2 )
			{
				return res ;
			}

			string lbl = shp.GetLabel() ;
			if ( RTL.__Global.IsStringEmpty( lbl ) )
			{
				return res ;
			}

			if ( !prmsL.Duplicates &&
				 v.LabelsReg.IsDuplicated( lbl )
				)
			{
				return res ;
			}

			DRAROVEL_HtmlLabel html = null ;
			DRAROVEL_RendererAbstract bmprndr = null ;
			DRAROVEL_RendererContext ctx  = null ;

			ctx = new DRAROVEL_RendererContext() ;
			try
			{
				bmprndr = (DRAROVEL_RendererAbstract)__Global.RendererManager().CreateInstance( "DRAROVEL_RendererWinForms" ) ;
				// The bitmap is sized from the label box, rounded to a power of two when
				// requested, and not from the measured text. The drawn shield may therefore cover
				// only part of it.
				bmp     = new DRAROVEL_Bitmap( labelTextureSize( ref locals, p.X ),
										   labelTextureSize( ref locals, p.Y ) );
				ctx.AssignBaseMap( bmp, false ) ;
				bmprndr.CreateContext( null, v, ctx, RTL.__Global.Point( 0, 0 ),
									   bmp.Width, bmp.Height, v.PPI, v.FontScale
									 ) ;
				bmprndr.PrepareDraw() ;
				try
				{
					// some additional work
					bmprndr.CanvasFont.Name     = prmsL.FontName ;
					bmprndr.CanvasFont.Size     = v.TwipsToPoints( prmsL.FontSize ) ;
					bmprndr.CanvasFont.Style    = prmsL.FontStyle ;

					if ( (int)prmsL.FontColor.ARGB != (int)DRAROVEL_Color.RenderColor.ARGB )
					{
						bmprndr.CanvasFont.Color = (LorlaRel.RENNORIX.DRAROVEL_Color)prmsL.FontColor ;
					}
					else
					{
						bmprndr.CanvasFont.Color = (LorlaRel.RENNORIX.DRAROVEL_Color)DRAROVEL_Color.None ;
					}

					html = new DRAROVEL_HtmlLabel(
												bmprndr,
												lbl, prmsL.Alignment,
												p.X, p.Y
											) ;
					// Measured text size, clamped to the label box as in MeasureShieldTexture.
					fsize.X = html.BoundingBox.Right  - html.BoundingBox.Left + 1 ;
					fsize.Y = html.BoundingBox.Bottom - html.BoundingBox.Top  + 1 ;

					if (fsize.X > (v.TwipsToPixels( prmsL.Width )))
					{
						fsize.X = (v.TwipsToPixels( prmsL.Width )) ;
					}
					if (fsize.Y > (v.TwipsToPixels( prmsL.Height )))
					{
						fsize.Y = (v.TwipsToPixels( prmsL.Height )) ;
					}

					int outw ;
					if ((prmsL.OutlineStyle == DRAROVEL_PenStyle.Clear) || (prmsL.OutlineWidth == 0))
					{
						outw = 0 ;
					}
					else
					{
						outw = RTL.__Global.Max(1, v.TwipsToPixels( prmsL.OutlineWidth ));
					}
					int extw, exth ;
					System.Drawing.Rectangle rct ;

					if ((prmsL.OutlineStyle != DRAROVEL_PenStyle.Clear) ||
						(prmsL.Pattern != DRAROVEL_BrushStyle.Clear)
					   )
					{
						extw = bmprndr.CanvasTextEm( 2 ) ;
						exth = bmprndr.CanvasTextEm( 1 ) ;
						// The padded size is reported back through _size. The text rectangle
						// starts after the padding and ends at the text size plus that padding.
						_size = RTL.__Global.Point( fsize.X + 2 * (1 + outw + extw),
													fsize.Y + 2 * (1 + outw + exth)
												) ;
						rct   = RTL.__Global.Rect( 1 + outw + extw, 1 + outw + exth,
												fsize.X+1+outw+extw, fsize.Y+1+outw+exth
											  ) ;
					}
					else {
						// Without outline or pattern the shield is exactly the text size, drawn
						// from the origin.
						_size = RTL.__Global.Point(fsize.X, fsize.Y);
						rct = RTL.__Global.Rect(0, 0, fsize.X - 1, fsize.Y - 1);
					}

					// The frame uses the same integer half-outline inset as the layout overload.
					System.Drawing.Rectangle  rct2 = RTL.__Global.Rect(1 + outw / 2, 1 + outw / 2, _size.X - (1 + outw / 2),
											_size.Y - (1 + outw / 2)
										  ) ;
					bmprndr.CanvasBrush.Color  = (LorlaRel.RENNORIX.DRAROVEL_Color)prmsL.Color ;
					bmprndr.CanvasBrush.Style  = prmsL.Pattern ;
					bmprndr.CanvasPen.Color    = (LorlaRel.RENNORIX.DRAROVEL_Color)prmsL.OutlineColor ;
					bmprndr.CanvasPen.Style    = prmsL.OutlineStyle ;
					bmprndr.CanvasPen.Width    = outw ;
					bmprndr.CanvasDrawRectangle( rct2 ) ;

					if ((int)prmsL.Pattern == (int)DRAROVEL_BrushStyle.Clear &&
						DRAROVEL_Bitmap.IsNilOrEmpty( prmsL.Bitmap ) &&
						(int)prmsL.Color.ARGB != (int)prmsL.FontColor.ARGB
					)
					{
						html.Draw( rct, 0, RTL.__Global.Point(0, 0), RTL.__Global.Max(1, rndr.PPI / 96), prmsL.Color ); // draw without background
					}
					else
					{
						html.Draw( rct, 0, RTL.__Global.Point(0, 0), 0, prmsL.Color ); // draw without background
					}

				}
				finally
				{
					bmprndr.AfterDraw() ;
				}
			}
			finally
			{
				// The bitmap is not freed here. It is returned and owned by the caller.
				object obj ;
				obj = html ;
				RTL.__Global.FreeObject( ref obj ) ;
				html = (DRAROVEL_HtmlLabel)obj ;
				obj = bmprndr ;
				RTL.__Global.FreeObject( ref obj ) ;
				bmprndr = (DRAROVEL_RendererAbstract)obj ;
				obj = ctx ;
				RTL.__Global.FreeObject( ref obj ) ;
				ctx = (DRAROVEL_RendererContext)obj ;
			}

			res = bmp ;
			return res ;
		}

		//! <summary>prepared bitmap</summary>
		//! <param name="_bmp">bitmap</param>
		//! <param name="_extent">extent</param>
		//! <param name="_size">area size</param>
		//! <returns>instance or null</returns>
		public virtual DRAROVEL_RendererAbstractCache PrepareBitmapCache( int[] _bmp, DRAROVEL_Extent _extent,
																	  System.Drawing.Point _size, int _serial,
																	  DRAROVEL_BitmapFormat _format,
																	  DRAROVEL_BitmapLinesOrder _order
																	)
		{
			// The base renderer offers no bitmap cache and returns null, so callers must handle a
			// missing cache.
			DRAROVEL_RendererAbstractCache res = null ;
			return res ;
		}

		/// <summary>
		/// No-op in the base, consistent with PrepareBitmapCache never returning a cache.
		/// </summary>
		public virtual void RenderBitmapCache( object _handle, DRAROVEL_RendererAbstractCache _cache,
											   System.Drawing.Rectangle _dst
											 )
		{
		}

		public virtual void PrepareDraw()
		{
			// Without a viewer, for example after CreatePrinterContext, all snapshot fields keep
			// their previous values.
			if (Viewer != null)
			{
				// Example: an extent XMin of -100 and a viewport X of 20 give FExtentX = 80.
				this.FExtentX = (-Viewer.Extent.XMin - Viewer.Viewport.X) ;
				this.FExtentY = (Viewer.Extent.YMax - Viewer.Viewport.Y) ;
				this.FZoom = Viewer.Zoom ;

				this.FTiled = !__Global.GisIsNoWorld(Viewer.TemporaryVisibleExtent) ;
				if ( FTiled )
				{
					FCanvasExtent = Viewer.TemporaryVisibleExtent ;
				}
				else
				{
					FCanvasExtent = Viewer.VisibleExtent ;
				}
			}
		}

		/// <summary>
		/// Kept only as a forwarder to PrepareDraw.
		/// </summary>
		[Obsolete]
		public virtual void BeforeDraw()
		{
			PrepareDraw() ;
		}

		public virtual void OptimizeBitmapCache()
		{
		}

		/// <summary>
		/// The paint-framework hooks below do nothing in the base class. They return null or false
		/// so that renderers without such support need no override.
		/// </summary>
		public virtual object OnPaintFrameworkBitmapToBitmap( object _bitmap)
		{
			object result = null;
			return result;
		}

		public virtual void OnPaintFrameworkBitmapToBitmap( object _srcBitmap, object _dstBitmap)
		{
		}

		/// <summary>
		/// Reports false in the base, so code gated on it stays inactive unless a subclass
		/// overrides it.
		/// </summary>
		public virtual bool OnPaintIsActive()
		{
			bool result = false;
			return result;
		}

		public virtual void OnPaintDrawTransparentControl( object _context, object _bitmap, int _x, int _y)
		{
		}

		public virtual object OnPaintBitmapToFrameworkBitmap( object _bitmap)
		{
			object result = null;
			return result;
		}

		/// <summary>
		/// The viewer-facing paint and cache hooks from here on are empty in the base. Methods with
		/// a result return null, and the ref-paint releases leave the reference untouched.
		/// </summary>
		public virtual object ViewerCreateWndPaint( int _width, int _height, object _canvas)
		{
			object result = null;
			return result;
		}

		public virtual void ViewerDrawBackground( object _canvas, int _width, int _height, DRAROVEL_Color _color)
		{
		}

		public virtual void ViewerClearBitmap( DRAROVEL_Bitmap _bitmap)
		{
		}

		public virtual DRAROVEL_Bitmap ViewerPrepareCache( DRAROVEL_Bitmap _bitmap)
		{
			DRAROVEL_Bitmap result = null;
			return result;
		}

		public virtual object ViewerCreateTemporaryPaint( int _width, int _height, object _context)
		{
			object result = null;
			return result;
		}

		public virtual object ViewerCreateTemporaryPaint( DRAROVEL_Bitmap _context)
		{
			object result = null;
			return result;
		}

		public virtual void ViewerFreeTemporaryPaint( ref object _paint)
		{
		}

		public virtual void ViewerFreeTemporaryPaint( ref object _paint, DRAROVEL_Bitmap _bitmap)
		{
		}

		public virtual void ViewerFlushTemporaryPaint( object _canvas, int _width, int _height, object _paint, System.Drawing.Rectangle _rect)
		{
		}

		public virtual void ViewerFlushTemporaryPaint( object _canvas, int _width, int _height, object _paint, object _fullcache, System.Drawing.Rectangle _rect)
		{
		}

		public virtual void ViewerBeginDrawOnTemporaryPaint( object _paint, DRAROVEL_Color _color)
		{
		}

		public virtual void ViewerEndDrawOnTemporaryPaint( object _paint)
		{
		}

		public virtual void ViewerStretchBitmapFast( object _bitmap, object _paint, System.Drawing.Rectangle _rect)
		{
		}

		public virtual void ViewerStretchBitmapFast( object _bitmap, object _paint, System.Drawing.Rectangle _rect, int _transparency)
		{
		}

		public virtual void ViewerBlendBitmaps( object _bitmap, object _paint, int _transparency, bool _merge_alpha)
		{
		}

		public virtual void ViewerBlendLabelBitmaps( object _bitmap, object _paint, bool _merge_alpha)
		{
		}

		/// <summary>
		/// Returns null in the base, so a viewer calling it gets no full cache unless a subclass
		/// supplies one.
		/// </summary>
		public virtual object ViewerCreateFullCache( int _width, int _height, object _paint, object _addObj)
		{
			object result = null;
			return result;
		}

		public virtual void ViewerFlushToFullCache( ref object _paint, DRAROVEL_Bitmap _fullcache)
		{
		}

		public virtual object ViewerCreateTemporaryPaintEx( int _width, int _height, object _context)
		{
			object result = null;
			return result;
		}

		public virtual void ViewerFreeTemporaryPaintEx( ref object _paint)
		{
		}

		public virtual void ViewerClearTemporaryPaintEx( object _paint)
		{
		}

		public virtual void ViewerFlushTemporaryPaintEx( object _canvas, int _width, int _height, object _paint, System.Drawing.Rectangle _rect)
		{
		}

		public virtual void ViewerStretchBitmapFastEx( object _bitmap, object _paint, System.Drawing.Rectangle _rect)
		{
		}

		public virtual void ViewerDrawCacheEx( object _cache, object _paint, System.Drawing.Rectangle _rect)
		{
		}

		public virtual void ViewerDrawCacheEx( object _cache, object _paint, System.Drawing.Rectangle _rect, int _transparency)
		{
		}

		public virtual void ViewerDrawProgressBitmapEx( object _bitmap, object _paint, System.Drawing.Rectangle _rect)
		{
		}

		public virtual void ViewerFlush( object _localCanvas, object _canvas)
		{
		}

		public virtual void ViewerDrawZoomingRect( object _canvas, int _x, int _y, int _width, int _height, DRAROVEL_Color _color)
		{
		}

		public virtual void ViewerDrawDraggingTrack( object _canvas, int _x1, int _y1, int _x2, int _y2, DRAROVEL_Color _color)
		{
		}

		/// <summary>
		/// Both control-drawing hooks are empty here and rely on overrides.
		/// </summary>
		public virtual void ControlDrawNonTransparent( object _context, object _bitmap, int _x, int _y)
		{
		}

		public virtual void ControlDrawTransparent( object _context, object _bitmap, int _x, int _y)
		{
		}
		/// <summary>
		/// Returns the shared MetaClass instance, whose ActualType is this abstract type.
		/// </summary>
		public virtual MetaClass GetMetaClass()
		{
			return MetaClass.Instance ;
		}

		/// <summary>
		/// Rounds a shield texture side up to a power of two between 8 and 2048 when _force_pow2 is
		/// set. Otherwise the value passes through. For example, 300 gives 512, 9 gives 16, and 0
		/// or a negative value gives 8. Values above 2048 still give 2048.
		/// </summary>
		internal static int layoutTextureSize( ref TShieldLayoutLocals _locals, int _value)
		{
			int result ;
			if ( !_locals._force_pow2 )
			{
				result = _value ;
			}
			else if ( _value > 1024 ) { result = 2048 ; }
			else if ( _value >  512 ) { result = 1024 ; }
			else if ( _value >  256 ) { result =  512 ; }
			else if ( _value >  128 ) { result =  256 ; }
			else if ( _value >   64 ) { result =  128 ; }
			else if ( _value >   32 ) { result =   64 ; }
			else if ( _value >   16 ) { result =   32 ; }
			else if ( _value >    8 ) { result =   16 ; }
			else                      { result =    8 ; }
			return result ;
		}

		/// <summary>
		/// Same rounding as layoutTextureSize, used by the ref-size RenderShieldTexture overload:
		/// 64 stays 64 and 65 becomes 128.
		/// </summary>
		internal static int labelTextureSize( ref TShieldLabelLocals _locals, int _value)
		{
			int result ;
			if ( !_locals._force_pow2 )
			{
				result = _value ;
			}
			else if ( _value > 1024 ) { result = 2048 ; }
			else if ( _value >  512 ) { result = 1024 ; }
			else if ( _value >  256 ) { result =  512 ; }
			else if ( _value >  128 ) { result =  256 ; }
			else if ( _value >   64 ) { result =  128 ; }
			else if ( _value >   32 ) { result =   64 ; }
			else if ( _value >   16 ) { result =   32 ; }
			else if ( _value >    8 ) { result =   16 ; }
			else                      { result =    8 ; }
			return result ;
		}

		#region __MetaClass__
		/// <summary>
		/// Gives a type handle for the renderer class that converts implicitly to System.Type.
		/// </summary>
		public class MetaClass
		{
			/// <summary>
			/// Single shared instance returned by GetMetaClass.
			/// </summary>
			public static readonly MetaClass Instance = new MetaClass();

			protected internal MetaClass() : base() {}

			public virtual System.Type ActualType()
			{
				return typeof(DRAROVEL_RendererAbstract);
			}

			/// <summary>
			/// Lets a MetaClass be used wherever a System.Type is expected, through ActualType.
			/// </summary>
			public static implicit operator System.Type(MetaClass aInst)
			{
				return aInst.ActualType();
			}

			/// <summary>
			/// Always throws here because the described type is abstract and cannot be created.
			/// </summary>
			public virtual object @new()
			{
				throw new System.Exception("abstract method");
			}
		}
		#endregion __MetaClass__

		#region __Inner_types__
		/// <summary>
		/// Carries the power-of-two flag into the static layoutTextureSize by reference.
		/// </summary>
		internal struct TShieldLayoutLocals
		{
			public bool _force_pow2 ;
		}

		/// <summary>
		/// Carries the power-of-two flag into the static labelTextureSize by reference.
		/// </summary>
		internal struct TShieldLabelLocals
		{
			public bool _force_pow2 ;
		}
		#endregion __Inner_types__
	}
//##ns-ignore
}
//##ns-ignore
