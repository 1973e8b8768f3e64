/*
 * Wraps a Bgra32 WPF WriteableBitmap as the DRAROVEL_BitmapAbstract container for the WPF backend.
 * Pixel access goes through a cached int array: LockPixels copies the image into pixelsCopy, one
 * int per pixel, and hands that array to the caller. When the lock was writable, UnlockPixels
 * repacks the ints into Bgra32 bytes and writes them back into the image, then empties the cache.
 * Edits reach the image only through UnlockPixels, which LockPixels also calls itself before
 * replacing a cache that no longer fits. The nested MetaClass singleton forwards its creation
 * calls to the static methods of the class.
 */
using LorlaRel.RTL;
using System;
using System.Data.Odbc;
using System.IO.Compression;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WPF;
using System.Device.Location;
using System.Windows.Media.Media3D;
using System.Windows;
using System.Windows.Media;
using Point = System.Windows.Point;
using PointD = System.Windows.Point;
using Rectangle = System.Drawing.Rectangle;
using System.Windows.Media.Imaging;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Threading;

namespace LorlaRel.RENNORIX.WPF
{
    /// <summary>
    ///   LorlaRel Developer Kernel bitmap container (non-RTL)
    /// </summary>
    public class DRAROVEL_BitmapWPF : DRAROVEL_BitmapAbstract
    {

        /// <summary>
        /// Null when the container was built without a size or with a zero side. In that case
        /// LockPixels does nothing, and doDestroy releases whatever is held.
        /// </summary>
        internal System.Windows.Media.Imaging.WriteableBitmap image;

        /// <summary>
        /// Cached pixels in the image's byte layout, one Int32 per pixel, top row first. A null or
        /// zero-length array means nothing is locked.
        /// </summary>
        internal int[] pixelsCopy;
        /// <summary>
        /// Mode of the current cache. LockPixels reuses pixelsCopy only when these three and the
        /// length all match the new request.
        /// </summary>
        internal bool pixelsCopyWritable;
        internal DRAROVEL_BitmapFormat pixelsCopyFormat;
        internal DRAROVEL_BitmapLinesOrder pixelsCopyOrder;

        /// <summary>
        /// Rounds the image width, which WPF gives in device-independent units. At the fixed 96 dpi
        /// one unit equals one pixel, so a 640-pixel image reports 640. It needs a non-null image.
        /// </summary>
        protected internal override Int32 fget_Width()
        {
            return (int)(LorlaRel.RTL.__Global.RoundS(image.Width));
        }

        /// <summary>
        /// Same rounding as fget_Width, applied to the image height.
        /// </summary>
        protected internal override Int32 fget_Height()
        {
            return (int)(LorlaRel.RTL.__Global.RoundS(image.Height));
        }

        /// <summary>
        /// Fixed at 96, the value the sized constructor passes for both dpi arguments. fset_PPI
        /// discards any new value, so the resolution never changes.
        /// </summary>
        protected internal override Int32 fget_PPI()
        {
            return 96;
        }

        protected internal override void fset_PPI(Int32 _value)
        {
        }



        /// <summary>
        /// The native data is the WriteableBitmap itself, or null for an empty container.
        /// </summary>
        protected internal override object fget_Data()
        {
            return image; 
        }

        protected internal override void fset_Data(object _value )
        {
        }

        /// <inheritdoc/>
        public override object GetData(Object _target)
        {
            // The target is not consulted; every caller gets the same image object.
            return fget_Data();
        }


        /// <summary>
        /// FreeObject takes a ref object, so the image goes through a local and the result is cast
        /// back into the field. The finally makes sure the base cleanup runs even if freeing
        /// throws.
        /// </summary>
        protected internal override void doDestroy()
        {
            try
            {
            object obj = image;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            image = obj as System.Windows.Media.Imaging.WriteableBitmap;
            }
            finally
            {
                base.doDestroy();
            }
        }        

        /// <summary>
        ///   Create an instance of basic bitmap container.   
        /// </summary>
        public DRAROVEL_BitmapWPF( )
        {
            image = null;
        }

        /// <summary>
        ///   Create an instance of a bitmap container with a valid image resource.   
        /// </summary>
        /// <param name="_width">
        ///   cache width
        /// </param>
        /// <param name="_height">
        ///   cache height
        /// </param>
        public DRAROVEL_BitmapWPF(Int32 _width, Int32 _height)
        {
            image = null;

            // With either side zero the image stays null; for example, 0 x 5 gives an empty
            // container rather than a zero-pixel bitmap.
            if ( ( _width == 0 ) || ( _height == 0 ) )
                return;

            // Bgra32 stores each pixel as the bytes B, G, R, A. Read into an Int32 on a
            // little-endian machine, that is 0xAARRGGBB, the layout LockPixels hands out and
            // UnlockPixels expects back.
            image = new System.Windows.Media.Imaging.WriteableBitmap(_width, _height, PPI, PPI,
				System.Windows.Media.PixelFormats.Bgra32,
				null);
        }

        #region bitmap methods

        /// <inheritdoc/>
        public static new DRAROVEL_BitmapAbstract FromBitmap(object _bmp)
        {
            // The static shortcuts pass the class singleton, so they and the MetaClass overrides
            // end up in the same overload.
            return FromBitmap(MetaClass.Instance, _bmp);
        }
        public static new DRAROVEL_BitmapAbstract FromBitmap(DRAROVEL_BitmapAbstract.MetaClass mc, object _bmp)
        {
            return null;
		}

        /// <inheritdoc/>
        public static new DRAROVEL_BitmapAbstract FromFile(String _path)
		{ 
            return FromFile(MetaClass.Instance, _path);
		}
        public static new DRAROVEL_BitmapAbstract FromFile(DRAROVEL_BitmapAbstract.MetaClass mc, string _path)
        {
            return null;
        }

        /// <inheritdoc/>
        public static new DRAROVEL_BitmapAbstract FromStream(object _stream)
		{
            return FromStream(MetaClass.Instance, _stream);
		}

        public static new DRAROVEL_BitmapAbstract FromStream(DRAROVEL_BitmapAbstract.MetaClass mc, object _stream)
        {
            return null;
			
        }

        /// <inheritdoc/>
        public override void ToFile(string _path)
        {
        }

        /// <inheritdoc/>
        public override void ToFile(string _path, DRAROVEL_PixelFormat _format, DRAROVEL_PixelSubFormat _subformat, int _compression)
        {
        }

        /// <inheritdoc/>
        public override void ToStream(object _stream)
        {
        }

        /// <inheritdoc/>
        public override void ToStream(object _stream, DRAROVEL_PixelFormat _format, DRAROVEL_PixelSubFormat _subformat, int _compression)
        {
        }

        /// <inheritdoc/>
        public override void MakeTransparent()
        {
        }

        /// <inheritdoc/>
        public override void Clear(DRAROVEL_Color _color)
        {

        }

        /// <inheritdoc/>
        public override void LockPixels(ref Int32[] _pixels, bool _writable, DRAROVEL_BitmapFormat _format, DRAROVEL_BitmapLinesOrder _order)
        {
            // Without an image, the caller's array is left as it was passed in.
            if ( image == null )
                return;

            int copyLength = ( pixelsCopy != null ) ? pixelsCopy.Length : 0;

            // A cache from an earlier lock is handed back unchanged only when it still holds
            // Width*Height ints and was made with the same writable flag, format and order. After
            // a resize, or a switch from read-only to writable, a new copy is taken.
            if ( ( copyLength != Width * Height ) || ( _writable != pixelsCopyWritable )
                || ( _format != pixelsCopyFormat ) || ( _order != pixelsCopyOrder ) )
            {
                // Flushes a pending writable cache into the image before the cache is replaced, so
                // edits made under the previous lock are kept.
                UnlockPixels();

                {
                    Int32 w = Width;
                    Int32 h = Height;
                    // A new array holds one int per pixel, filled from the image. For example, 4 x 3
                    // pixels gives 12 ints.
                    pixelsCopy = new Int32[w * h];
                    // A stride of 4 bytes times the width makes CopyPixels fill rows back to back
                    // with no padding, starting at offset 0.
                    image.CopyPixels(pixelsCopy, 4 * w, 0);
                }

                // Records the mode so the next call can tell whether this cache still fits.
                pixelsCopyWritable = _writable;
                pixelsCopyFormat = _format;
                pixelsCopyOrder = _order;
            }

            // The caller gets the cached array itself, not a copy, so its writes land directly in
            // pixelsCopy.
            _pixels = pixelsCopy;
        }

        /// <inheritdoc/>
        public override void UnlockPixels()
        {
            int copyLength = ( pixelsCopy != null ) ? pixelsCopy.Length : 0;

            // Nothing is locked, or the cache was already emptied, so the method returns. Calling
            // UnlockPixels twice is therefore harmless.
            if ( copyLength == 0 )
                return;

            // Read-only locks skip the write-back, and only the cache is dropped.
            if (pixelsCopyWritable)
            {
				Byte[] buf; 
				 int px;
				 int py;
				 int cpx;
				 int cpy;
			 int widthStep;


			Int32 w = Width;
			Int32 h = Height;
			// Four bytes per pixel: a 4 x 3 image needs 48 bytes.
			buf = new byte[w * 4 * h];

			cpy = 0;
			cpx = 0;
			for ( py = 0; py <= h - 1; py++ )
			{
                // widthStep is the byte offset of the current row; for a 4-wide image, row 1
                // starts at 16. cpx keeps counting across rows because the ints are packed back to
                // back.
                widthStep = cpy * w * 4;
				cpy += 1;
				for ( px = 0; px <= w - 1; px++ )
				{
					int value = this.pixelsCopy[cpx];
					// Splits the int from high byte to low into slots 3 to 0. For example,
					// 0x80FF0000 becomes the bytes 00 00 FF 80, which is B, G, R, A order.
					buf[widthStep + px * 4 + 3] = (byte)((value >> 24) & 0xff);
					buf[widthStep + px * 4 + 2] = (byte)((value >> 16) & 0xff);
					buf[widthStep + px * 4 + 1] = (byte)((value >> 8) & 0xff);
					buf[widthStep + px * 4 + 0] = (byte)(value & 0xff);

					cpx += 1;
				}
			}


			// Writes the whole image in one call, with the same 4*w stride used when copying out.
			image.WritePixels(new System.Windows.Int32Rect( 0, 0, w, h), buf, 4 * w, 0);
			Array.Resize<Byte>( ref  buf, 0 ) ;
            }

            // Array.Resize to 0 stores a new empty array in the field. An array a caller still
            // holds from LockPixels stays intact but no longer reaches the image. The next
            // LockPixels sees length 0 and takes a fresh copy.
            Array.Resize<Int32>(ref pixelsCopy, 0);
        }

        /// <inheritdoc/>
        public override void DrawShape( object _shape,
                                        bool _outline,
                                        ref double _scale,
                                        ref System.Drawing.Point _offset)

        {
            // Forwards with ppi 0. That overload in turn supplies LightGray for the area and
            // DimGray for the line.
            DrawShape(
                      _shape,
                     0,
                     _outline,
                     ref _scale,
                     ref _offset
                     );
        }

        /// <inheritdoc/>
        public override void DrawShape( object _shape,
                                        int _ppi,
                                        bool _outline,
                                        ref double _scale,
                                        ref System.Drawing.Point _offset)

        {
            // Fills in the default area and line colors for the full overload.
            DrawShape(
                     _shape,
                     _ppi,
                     _outline,
                     DRAROVEL_Color.LightGray,
                     DRAROVEL_Color.DimGray,
                     ref _scale,
                     ref _offset
                     );
        }

        /// <inheritdoc/>
        public override void DrawShape( object _shape,
                                        int _ppi,
                                        bool _outline,
                                        DRAROVEL_Color _areacolor,
                                        DRAROVEL_Color _linecolor,
                                        ref double _scale,
                                        ref System.Drawing.Point _offset)

        {
        }

        /// <inheritdoc/>
        public override void DrawSymbol(string _name)
        {
             // Forwards with ppi 0 to the next overload.
             DrawSymbol(
                     _name,
                     0
                   );
        }

        /// <inheritdoc/>
       public override void DrawSymbol(string _name,
                                   int    _ppi)
        {
             // Uses RenderColor for both the area color and the line color.
             DrawSymbol(
                     _name,
                     _ppi,
                     DRAROVEL_Color.RenderColor,
                     DRAROVEL_Color.RenderColor
                   );
        }

        /// <inheritdoc/>
        public override void DrawSymbol(string _name,
                        int    _ppi,
                        DRAROVEL_Color _areacolor,
                        DRAROVEL_Color _linecolor)
        {
        }

        /// <inheritdoc/>
        public override void DrawGlyph(object _symbol,
                                      Int32 _ppi,
                                      DRAROVEL_Color _color,
                                      bool _enabled
                                    )
        {
        }

        /// <inheritdoc/>
        public override LorlaRel.RTL.IInterface CreateViewer()
        {
            return null;
        }

        #endregion //bitmap methods

        #region MetaClass

        /// <summary>
        /// Returns the shared singleton rather than a new MetaClass.
        /// </summary>
        public override DRAROVEL_BitmapAbstract.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        /// <summary>
        /// new hides the base nested type, so this class has its own MetaClass type with its own
        /// Instance.
        /// </summary>
        new public  class MetaClass : LorlaRel.RENNORIX.DRAROVEL_BitmapAbstract.MetaClass
        {
            public override System.Type ActualType() { return typeof(DRAROVEL_BitmapWPF); }

            /// <summary>
            ///   Create an instance of basic bitmap container.   
            /// </summary>
            public object @new()
            {
                // Mirrors the parameterless constructor, so the result has a null image.
                return new DRAROVEL_BitmapWPF() ;
            }

            /// <summary>
            ///   Create an instance of a bitmap container with a valid image resource.   
            /// </summary>
            /// <param name="_width">
            ///   cache width
            /// </param>
            /// <param name="_height">
            ///   cache height
            /// </param>
            public object @new(Int32 _width, Int32 _height)
            {
                // Mirrors the sized constructor, including the empty result when a side is zero.
                return new DRAROVEL_BitmapWPF(_width, _height);
            }

            #region bitmap methods

            /// <inheritdoc/>
            public override DRAROVEL_BitmapAbstract FromBitmap(object _bmp)
            {
                // Passes this MetaClass as mc to the static overload of the class; FromFile and
                // FromStream below do the same.
                return DRAROVEL_BitmapWPF.FromBitmap(this, _bmp);
            }

            /// <inheritdoc/>
            public override DRAROVEL_BitmapAbstract FromFile(String _path)
            {
                return DRAROVEL_BitmapWPF.FromFile(this, _path);
            }

            /// <inheritdoc/>
            public override DRAROVEL_BitmapAbstract FromStream(object _stream)
            {
                return DRAROVEL_BitmapWPF.FromStream(this, _stream);
            }
#endregion //bitmap methods

            static MetaClass()
            {
            }

            protected internal MetaClass()
            {
            }

            /// <summary>
            /// Created once by the static initializer and returned by GetMetaClass for every
            /// container.
            /// </summary>
            public static readonly MetaClass Instance = new MetaClass() ;
        } // endclass MetaClass

#endregion //MetaClass

    } // endclass DRAROVEL_BitmapWPF

} // namespace LorlaRel.RENNORIX.WPF

//==================================END=====================================
