/*
 * Draws DRAROVEL_Bitmap images onto a WPF System.Windows.Media.DrawingContext for the viewer. Each
 * Viewer* drawing method takes untyped arguments and checks that the target is a DrawingContext
 * and the source a non-empty DRAROVEL_Bitmap. If either check fails it returns without drawing.
 * Otherwise it asks the bitmap for its native data through the WPF bitmap factory and draws that
 * WriteableBitmap into a rectangle, in some methods under pushed opacity. DRAROVEL_BitmapConvert
 * builds a separate WriteableBitmap from a DRAROVEL_Bitmap by locking its pixels and repacking
 * them as Bgra32 bytes. Context creation and release are passed to the base class.
 */
using System.Linq;
using LorlaRel.RTL;
using System;
using System.Data;
using System.Data.Odbc;
using System.Windows.Media.Media3D;
using System.IO.Compression;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WPF;
using System.Xml.Serialization;
using System.Device.Location;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Point = System.Windows.Point;
using PointD = System.Windows.Point;
using Rectangle = System.Drawing.Rectangle;
using System.Windows.Threading;

namespace LorlaRel.RENNORIX.WPF
{
    /// <summary>
    ///   LorlaRel Viewer renderer (base class helper).
    /// </summary>
    public class DRAROVEL_RendererWPF
        : DRAROVEL_RendererAbstract
    {

        /// <summary>
        /// The drawing methods below pass this factory to GetData, so each bitmap hands back its
        /// WPF-side data, which they cast to WriteableBitmap.
        /// </summary>
        protected internal override DRAROVEL_BitmapFactory fget_BitmapFactory()
        {
            return __Global.BitmapFactoryWPF();
        }


        #region Properties

        protected internal override DRAROVEL_Pen fget_CanvasPen()
        { 
            return null;
        }

        protected internal override void fset_CanvasPen(DRAROVEL_Pen _value)
        { 
        }

        protected internal override DRAROVEL_Brush fget_CanvasBrush()
        {
            return null;
        }

        protected internal override void fset_CanvasBrush(DRAROVEL_Brush _value)
        { 
        }

        protected internal override DRAROVEL_Font fget_CanvasFont()
        { 
            return null;
        }
        protected internal override void fset_CanvasFont(DRAROVEL_Font _value)
        { 
        }


        /// <summary>
        /// Fixed text, independent of any context or state of the instance.
        /// </summary>
        protected internal override String fget_Info()
        {
            return "[DRAROVEL_RendererWPF:nil]";
        }


#endregion //Properties

        #region Functions

        /// <summary>
        /// Copies a DRAROVEL_Bitmap into a new WriteableBitmap of the same pixel size, in Bgra32,
        /// using the renderer's PPI for both dpi values. It relies on LockPixels filling data with
        /// at least Width*Height ints, one per pixel, rows back to back.
        /// </summary>
        internal System.Windows.Media.Imaging.WriteableBitmap DRAROVEL_BitmapConvert( DRAROVEL_Bitmap _image)
		{
			int[] data = null;
			Byte[] buf = null;
			int widthStep;

			int px;
			int py;
			int cpx;
			int cpy;
			int max_width;

			var bitmap = new System.Windows.Media.Imaging.WriteableBitmap( _image.Width, _image.Height, PPI, PPI,
				System.Windows.Media.PixelFormats.Bgra32,
				null);

            // Four bytes per pixel, so a 2 x 2 image needs 16 bytes. Array.Resize on the null buf
            // simply allocates the array.
            int needed = 4 * _image.Width * _image.Height;
            Array.Resize<Byte>(ref buf, needed);

			// Takes a read-only lock in the native factory's format and order, so unlocking writes
			// nothing back. The loop below treats the top byte of each int as alpha and the low
			// byte as blue.
			_image.LockPixels(ref data, false, LorlaRel.RENNORIX.__Global.NativeBitmapFactory.NativeFormat(), LorlaRel.RENNORIX.__Global.NativeBitmapFactory.NativeLineOrder());

			cpy = 0;
			cpx = 0;
			// max_width holds Height - 1, so the outer loop walks rows, while max_width1 bounds
			// the columns of each row.
			max_width = _image.Height - 1;
			for ( py = 0; py <= max_width; py++ )
			{
				// Byte offset of the current row. In a 2 x 2 image, pixel cpx 3 is in row 1 at
				// offset 8 + 4 = 12 and fills bytes 12 to 15.
				widthStep = cpy * _image.Width * 4;
				cpy += 1;
				int max_width1 = _image.Width - 1;
				for ( px = 0; px <= max_width1; px++ )
				{
					// Same split as DRAROVEL_BitmapWPF.UnlockPixels: 0xAARRGGBB becomes the bytes
					// B, G, R, A at slots 0 to 3.
					buf[widthStep + px * 4 + 3] = (byte)((data[cpx] >> 24) & 0xff);
					buf[widthStep + px * 4 + 2] = (byte)((data[cpx] >> 16) & 0xff);
					buf[widthStep + px * 4 + 1] = (byte)((data[cpx] >> 8) & 0xff);
					buf[widthStep + px * 4 + 0] = (byte)(data[cpx] & 0xff);

					cpx += 1;
				}
			}

			// The lock can end before WritePixels because buf already holds every pixel.
			_image.UnlockPixels(); 

			// A stride of 4 * Width matches the packed rows in buf, which have no padding.
			bitmap.WritePixels(new System.Windows.Int32Rect( 0, 0, _image.Width, _image.Height), buf, 4 * _image.Width, 0);

			return bitmap;
		}

        /// <summary>
        /// Nothing of its own to free; the finally still guarantees that base cleanup runs.
        /// </summary>
        protected internal override void doDestroy()
        {
            try
            {
            }
            finally
            {
                base.doDestroy();
            }
        }

        #endregion //Functions

        #region Constructors

        /// <summary>
        ///   Create an instance of shared LorlaRel WPF Viewer render.
        /// </summary>
        public DRAROVEL_RendererWPF()
            : base()
        {
        }

        #endregion //Constructors


        #region framework override methods

        /// <inheritdoc/>
        public override DRAROVEL_RendererAbstract CreateInstance()
		{
			// Each call gives a separate renderer built with the parameterless constructor;
			// nothing from this instance is handed to it.
			return new DRAROVEL_RendererWPF();
		}

        /// <inheritdoc/>
        public override void CreateContext(   IGIS_ViewerParent _parent
                                            , IGIS_Viewer _viewer
                                            , DRAROVEL_RendererContext _context
                                            , System.Drawing.Point _shift
                                            , int _width
                                            , int _height
                                            , int _ppi
                                            , int _fontscale )
        {
            // All arguments pass unchanged to the base class; this class adds no setup of its own.
            base.CreateContext( _parent,
                                _viewer,
                                _context,
                                _shift,
                                _width,
                                _height,
                                _ppi,
                                _fontscale);
        }

        /// <inheritdoc/>
        public override void ReleaseContext()
        {
            // Release is likewise left entirely to the base class.
            base.ReleaseContext();
        }

        /// <inheritdoc/>
        public override void PrepareHourglassContext()
        {
		}

        /// <inheritdoc/>
        public override void AfterDraw()
        {
        }

        /// <inheritdoc/>
        public override void LockTransparent(int     _transparency)
		{
		}
        
        /// <inheritdoc/>
        public override void UnlockTransparent()
        {
        }

        /// <inheritdoc/>
        public override void RenderShape(object _shp,
                                         bool _selectionOnly = false,
                                         DRAROVEL_RendererMultipassMode _outlineMode =
                                             DRAROVEL_RendererMultipassMode.Single)
        {
        }

        /// <inheritdoc/>
        public override void RenderShape(object _shp,
                                         object _source,
                                         bool _selectionOnly = false,
                                         DRAROVEL_RendererMultipassMode _outlineMode =
                                             DRAROVEL_RendererMultipassMode.Single)
        {
        }

        /// <inheritdoc/>
        public override void RenderLabel(object _shp)
        {
        }

        /// <inheritdoc/>
        public override void RenderLabel(object _shp, ref System.Drawing.Point[] _points)
        {
        }

        /// <inheritdoc/>
        public override void RenderChart( object _shp)
        {
        }

        /// <inheritdoc/>
        public override void RenderShapeFlashed(object _shp)
        {
        }

        /// <inheritdoc/>
        public override object RenderBitmapBegin()
        {
            return null;
        }

        /// <inheritdoc/>
        public override void RenderBitmapEnd(object _handle)
        {
        }

        /// <inheritdoc/>
        public override void RenderBitmap( object _handle
                                         , int[] _bmp
                                         , System.Drawing.Point _size
                                         , System.Drawing.Rectangle _dst
                                         , DRAROVEL_BitmapFormat _format
                                         , DRAROVEL_BitmapLinesOrder _order)
        {
        }

        /// <inheritdoc/>
        public override void RenderBitmap(object _handle, DRAROVEL_Bitmap _bmp, Rectangle _dst, bool _antialias)
        {
		}

        /// <inheritdoc/>
        public override DRAROVEL_RendererAbstractCache PrepareBitmapCache(int[] _bmp,
                                                        DRAROVEL_Extent _extent,
                                                        System.Drawing.Point _size,
												 int _serial,
                                                        DRAROVEL_BitmapFormat _format,
                                                        DRAROVEL_BitmapLinesOrder _order)
        {
            return null;
        }

        /// <inheritdoc/>
        public override void RenderBitmapCache(object _handle,
                                               DRAROVEL_RendererAbstractCache _cache,
                                               Rectangle _dst)
        {
        }

        /// <inheritdoc/>
        public override void RenderEditor(object _context)
        {
        }

        /// <inheritdoc/>
        public override void PaintExtra(object _sender, object _context, DRAROVEL_RendererEvent _event)
        {
        }

        /// <inheritdoc/>
        public override void PaintExtra(object _sender, object _context, DRAROVEL_PaintEvent _event)
        {
        }

        /// <inheritdoc/>
        public override void Update ()
        {
        }

        /// <inheritdoc/>
        public override void Flush()
        {
        }

        #endregion // framework override methods

        #region viewer methods

        /// <inheritdoc/>
        public override void ViewerDrawBackground(Object _canvas, int _width, int _height, DRAROVEL_Color _color)
		{
			// The canvas must be a DrawingContext. Anything else, null included, makes the call
			// return without drawing.
			Object _canvas_obj = _canvas as object;

			if ( !( _canvas_obj is System.Windows.Media.DrawingContext ) )
				return;
			
				// Fills from 0,0 to _width by _height with a solid brush built from the color's A,
				// R, G and B, with no pen, so no outline is drawn. For example, 800 and 600 cover
				// an 800 x 600 area.
				System.Windows.Media.Brush bg = new System.Windows.Media.SolidColorBrush( System.Windows.Media.Color.FromArgb(
                                                                                                                        _color.A,
                                                                                                                        _color.R,
                                                                                                                        _color.G,
                                                                                                                        _color.B ) );
				( _canvas_obj as System.Windows.Media.DrawingContext ).DrawRectangle( bg, null, new System.Windows.Rect (0, 0, _width, _height) );
		}

        /// <inheritdoc/>
        public override void ViewerFlushTemporaryPaint(Object _canvas,
                                         int _width,
                                         int _height,
                                         Object _paint,
                                         System.Drawing.Rectangle _rect)
        {
			// The temporary paint is drawn only when the canvas is a DrawingContext and the paint
			// is a non-empty DRAROVEL_Bitmap; otherwise nothing happens.
			Object _canvas_obj = _canvas as object;
			// When both checks pass, the bitmap is scaled to fill _rect, whose X, Y, Width and
			// Height map one to one onto the WPF Rect.
			Object _paint_obj = _paint as object;

			if ( !( _canvas_obj is System.Windows.Media.DrawingContext ) )
				return;

			if ( !( _paint_obj is LorlaRel.RENNORIX.DRAROVEL_Bitmap ) )
				return;

			if ( DRAROVEL_Bitmap.IsNilOrEmpty(_paint_obj as DRAROVEL_Bitmap) )
				return;
				
			(_canvas_obj as System.Windows.Media.DrawingContext).DrawImage( (_paint_obj as DRAROVEL_Bitmap).GetData(BitmapFactory, null) as System.Windows.Media.Imaging.WriteableBitmap, 
				 new System.Windows.Rect(_rect.X, _rect.Y, _rect.Width, _rect.Height) );
		}

        /// <inheritdoc/>
        public override void ViewerFlushTemporaryPaint(Object _canvas,
                                         int _width,
                                         int _height,
                                         Object _paint,
                                         Object _fullcache,
                                         System.Drawing.Rectangle _rect)
        {
			// This overload draws the full cache bitmap into _rect. It applies the same three
			// checks: DrawingContext canvas, DRAROVEL_Bitmap source, and a source that is not nil
			// or empty.
			Object _canvas_obj = _canvas as object;
			Object _bitmap_obj = _fullcache as object;

			if ( !( _canvas_obj is System.Windows.Media.DrawingContext ) )
				return;

			if ( !( _bitmap_obj is DRAROVEL_Bitmap ) )
				return;

			if ( DRAROVEL_Bitmap.IsNilOrEmpty(_bitmap_obj as DRAROVEL_Bitmap) )
				return;

			(_canvas_obj as System.Windows.Media.DrawingContext).DrawImage( (_bitmap_obj as DRAROVEL_Bitmap).GetData(BitmapFactory, null) as System.Windows.Media.Imaging.WriteableBitmap, 
				 new System.Windows.Rect(_rect.X, _rect.Y, _rect.Width, _rect.Height) );
        }

        /// <inheritdoc/>
        public override void ViewerStretchBitmapFast( object _bitmap,
                                                object _paint,
                                                 System.Drawing.Rectangle _rect )
        {
			// Argument roles differ from the flush methods: _paint is the target DrawingContext
			// and _bitmap the source. The source checks run first, and the bitmap is stretched
			// into _rect.
			Object _normal_obj = _bitmap as object;
			Object _paint_obj = _paint as object;

			if ( !( _normal_obj is DRAROVEL_Bitmap ) )
				return;

			if ( DRAROVEL_Bitmap.IsNilOrEmpty(_normal_obj as DRAROVEL_Bitmap) )
				return;

			if ( !( _paint_obj is System.Windows.Media.DrawingContext ) )
				return;
				
			(_paint_obj as System.Windows.Media.DrawingContext).DrawImage( (_normal_obj as DRAROVEL_Bitmap).GetData(BitmapFactory, null) as System.Windows.Media.Imaging.WriteableBitmap, 
				 new System.Windows.Rect(_rect.X, _rect.Y, _rect.Width, _rect.Height) );
        }

        /// <inheritdoc/>
        public override void ViewerBlendBitmaps(
                                                object _bitmap,
                                                object _paint,
                                                int _transparency,
                                                bool _merge_alpha)
        {
			// Blends the whole bitmap at its own size from the origin; no target rectangle is
			// involved.
			Object _normal_obj = _bitmap as object;
			Object _paint_obj = _paint as object;

			if ( !( _normal_obj is DRAROVEL_Bitmap ) )
				return;

			if ( DRAROVEL_Bitmap.IsNilOrEmpty(_normal_obj as DRAROVEL_Bitmap) )
				return;

			if ( !( _paint_obj is System.Windows.Media.DrawingContext ) )
				return;

			// Transparency of 0 or below draws nothing. The value is a percentage, so 40 pushes an
			// opacity of 0.4.
			if ( !( _transparency > 0 ) )
				return;
				
				(_paint_obj as System.Windows.Media.DrawingContext).PushOpacity ( _transparency / 100.0 );

				// Pop in finally keeps the opacity push balanced even if DrawImage throws, so
				// later drawing on the same context is not dimmed.
				try
                    {
					(_paint_obj as System.Windows.Media.DrawingContext).DrawImage( (_normal_obj as DRAROVEL_Bitmap).GetData(BitmapFactory, null) as System.Windows.Media.Imaging.WriteableBitmap, 
						 new System.Windows.Rect(0, 0, (_normal_obj as DRAROVEL_Bitmap).Width, (_normal_obj as DRAROVEL_Bitmap).Height) );
                    }
				finally
				{
					(_paint_obj as System.Windows.Media.DrawingContext).Pop();
				}
            }

        /// <inheritdoc/>
        public override void ViewerStretchBitmapFastEx(	object _bitmap,
                                                object _paint,
                                                System.Drawing.Rectangle _rect )

        {
			// Draws exactly as ViewerStretchBitmapFast, with the same argument roles.
			ViewerStretchBitmapFast(_bitmap, _paint, _rect);
        }

        /// <inheritdoc/>
        public override void ViewerDrawCacheEx(object _cache,
                                     object _paint,
                                      System.Drawing.Rectangle _rect)
        {
			// Draws the cache stretched into _rect at full opacity, after the same
			// source-then-target checks.
			Object _bitmap_obj = _cache as object;
			Object _paint_obj = _paint as object;

			if ( !( _bitmap_obj is DRAROVEL_Bitmap ) )
				return;

			if ( DRAROVEL_Bitmap.IsNilOrEmpty(_bitmap_obj as DRAROVEL_Bitmap) )
				return;

			if ( !( _paint_obj is System.Windows.Media.DrawingContext ) )
				return;

			(_paint_obj as System.Windows.Media.DrawingContext).DrawImage( (_bitmap_obj as DRAROVEL_Bitmap).GetData(BitmapFactory, null) as System.Windows.Media.Imaging.WriteableBitmap, 
				 new System.Windows.Rect(_rect.X, _rect.Y, _rect.Width, _rect.Height) ); 
        }

        /// <inheritdoc/>
        public override void ViewerDrawCacheEx(object _cache,
                                     object _paint,
                                      System.Drawing.Rectangle _rect,
                                      int _transparency)
        {
			// Unlike ViewerBlendBitmaps, this overload does not check _transparency. A value of 0
			// pushes opacity 0.0, and 75 pushes 0.75.
			Object _bitmap_obj = _cache as object;
			Object _paint_obj = _paint as object;

			if ( !( _bitmap_obj is DRAROVEL_Bitmap ) )
				return;

			if ( DRAROVEL_Bitmap.IsNilOrEmpty(_bitmap_obj as DRAROVEL_Bitmap) )
				return;

			if ( !( _paint_obj is System.Windows.Media.DrawingContext ) )
				return;
				
				(_paint_obj as System.Windows.Media.DrawingContext).PushOpacity ( _transparency / 100.0 );

				// Pop in finally pairs with the PushOpacity above, even when drawing throws.
				try
				{					
				(_paint_obj as System.Windows.Media.DrawingContext).DrawImage( (_bitmap_obj as DRAROVEL_Bitmap).GetData(BitmapFactory, null) as System.Windows.Media.Imaging.WriteableBitmap, 
				 new System.Windows.Rect(_rect.X, _rect.Y, _rect.Width, _rect.Height) ); 
                }
				finally
				{
					(_paint_obj as System.Windows.Media.DrawingContext).Pop();
				}
                }

        /// <inheritdoc/>
        public override void ViewerDrawProgressBitmapEx(
                                           object _bitmap,
                                           object _paint,
                                           System.Drawing.Rectangle _rect)
        {
			// Same checks and stretched draw into _rect as ViewerStretchBitmapFast.
			Object _normal_obj = _bitmap as object;
			Object _paint_obj = _paint as object;

			if ( !( _normal_obj is DRAROVEL_Bitmap ) )
				return;

			if ( DRAROVEL_Bitmap.IsNilOrEmpty(_normal_obj as DRAROVEL_Bitmap) )
				return;

			if ( !( _paint_obj is System.Windows.Media.DrawingContext ) )
				return;

			(_paint_obj as System.Windows.Media.DrawingContext).DrawImage( (_normal_obj as DRAROVEL_Bitmap).GetData(BitmapFactory, null) as System.Windows.Media.Imaging.WriteableBitmap, 
				 new System.Windows.Rect(_rect.X, _rect.Y, _rect.Width, _rect.Height) );
        }

        /// <inheritdoc/>
        public override string FriendlyName()
        {
            // Short label that identifies this renderer.
            return "WPF";
        }

        /// <inheritdoc/>
        public override object CanvasNative()
        {
            return null;
        }

        /// <inheritdoc/>
        public override void CanvasFontMetrics(
                                               ref char _break_char,
                                               ref int _height,
                                               ref int _ascent,
                                               ref bool _true_type)
        {
        }

        /// <inheritdoc/>
        public override float CanvasTextBaseline(String _text)
        {
            return -1;
        }

        /// <inheritdoc/>
        public override System.Drawing.Point CanvasTextExtent(String _text)
        {
			System.Drawing.Point point = new System.Drawing.Point ();
			
			point.X = 0;
			point.Y = 0;

			return point;


        }

        /// <inheritdoc/>
        public override void CanvasDrawText(System.Drawing.Rectangle _rect, String _text)
        {
        }

        /// <inheritdoc/>
        public override void CanvasDrawLine(int _x1, int _y1, int _x2, int _y2)
        {
        }

        /// <inheritdoc/>
        public override void CanvasDrawPolyLine(System.Drawing.Point[] _points)
        {
        }

        /// <inheritdoc/>
        public override void CanvasDrawPolyLine(System.Drawing.PointF[] _points)
        {
        }

        /// <inheritdoc/>
        public override void CanvasDrawPolyLine(System.Drawing.Point[] _points, int _count)
        {
        }

        /// <inheritdoc/>
        public override void CanvasDrawPolyLine(System.Drawing.PointF[] _points, int _count)
        {
        }

        /// <inheritdoc/>
        public override void CanvasDrawPolyLine(System.Drawing.Point[] _points,
                                      int[] _parts)
        {
        }

        /// <inheritdoc/>
        public override void CanvasDrawPolyLine(System.Drawing.PointF[] _points,
                                      int[] _parts)
        {
        }

        /// <inheritdoc/>
        public override void CanvasDrawRectangle(System.Drawing.Rectangle _rect)
        {
        }

        /// <inheritdoc/>
        public override void CanvasDrawEllipse(int _x, int _y, int _width, int _height)
        {
        }

        /// <inheritdoc/>
        public override void CanvasDrawPie(double _angle_0,
                                 double _angle_1,
                                 int _radius,
                                 int _origin_x,
                                 int _origin_y)
        {
        }

        /// <inheritdoc/>
        public override void CanvasDrawArc(int _x, int _y, int _width, int _height,
                                 int _startX, int _startY, int _endX, int _endY)
        {
        } 
        
        /// <inheritdoc/>
        public override void CanvasDrawArc(int _x, int _y, int _radius, float _startAngle, float _sweepAngle)
        {
        } 

        /// <inheritdoc/>
        public override void CanvasDrawPolygon(System.Drawing.Point[] _points)
        {
        }

        /// <inheritdoc/>
        public override void CanvasDrawPolygon(System.Drawing.PointF[] _points)
        {
        }

        /// <inheritdoc/>
        public override void CanvasDrawPolygon(System.Drawing.Point[] _points, int _count)
        {
        }

        /// <inheritdoc/>
        public override void CanvasDrawPolygon(System.Drawing.PointF[] _points, int _count)
        {
        }

        /// <inheritdoc/>
        public override void CanvasDrawPolygon(System.Drawing.Point[] _points,
                                     int[] _parts)
        {
        }

        /// <inheritdoc/>
        public override void CanvasDrawPolygon(System.Drawing.PointF[] _points,
                                     int[] _parts)
        {
        }

        /// <inheritdoc/>
        public override void CanvasDrawBitmap(int[] _bmp,
                                    System.Drawing.Point _size, 
                                    Rectangle _dst,
                                    DRAROVEL_BitmapFormat _format,
                                    DRAROVEL_BitmapLinesOrder _order)
        {
        }

        /// <inheritdoc/>
        public override void CanvasDrawBitmap(DRAROVEL_Bitmap _bmp, Rectangle _dst)
        {
        }

        /// <inheritdoc/>
        public override void CanvasSetTransformation(double _angle, int _origin_x, int _origin_y)
        {
        }

        /// <inheritdoc/>
        public override void CanvasClearTransformation()
        {
        }

#endregion // Viewer methods

        #region MetaClass

        /// <summary>
        /// Returns the shared singleton rather than a new MetaClass.
        /// </summary>
        public override DRAROVEL_RendererAbstract.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        /// <summary>
        /// new hides the base nested type, giving this renderer its own MetaClass type and
        /// Instance.
        /// </summary>
        new public  class MetaClass : LorlaRel.RENNORIX.DRAROVEL_RendererAbstract.MetaClass
        {
            /// <summary>
            /// Reports the renderer class this meta class creates.
            /// </summary>
            public override System.Type ActualType() { return typeof(DRAROVEL_RendererWPF); }

            /// <summary>
            ///   Create an instance of shared LorlaRel WPF Viewer render.
            /// </summary>
            public object @new()
            {
                // Gives a fresh renderer on each call, with no context yet.
                return new DRAROVEL_RendererWPF() ;
            }

			static MetaClass()
			{
			}

            /// <summary>
            ///   Create an instance of the WPF renderer meta class.
            /// </summary>
            protected internal MetaClass() : base()
            {
            }

            /// <summary>
            /// Created once by the static initializer and returned by GetMetaClass on every
            /// renderer.
            /// </summary>
            public static readonly MetaClass Instance = new MetaClass() ;
        } // endclass MetaClass

#endregion //MetaClass

    } // endclass DRAROVEL_RendererWPF

} // namespace LorlaRel.RENNORIX.WPF

//==================================END=====================================
