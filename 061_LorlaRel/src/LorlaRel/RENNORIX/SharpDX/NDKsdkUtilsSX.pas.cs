using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using RectangleF = System.Drawing.RectangleF;
using Point     = System.Drawing.Point;
using SYR    = System.Runtime.InteropServices;
using SD1    = SharpDX.Direct2D1;
using SD2    = SharpDX.DirectWrite;
using SD3    = SharpDX.Direct3D;
using SD1_10 = SharpDX.Direct3D10;
using SD11   = SharpDX.Direct3D11;
using SDX    = SharpDX;
using SDXM   = SharpDX.Mathematics.Interop;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.SharpDX
{
    static partial class T_dxUtilities
    {
        /// <summary>
        ///   Make a texture2D copy.
        /// </summary>
        /// <param name="_texture">
        ///   texture context
        /// </param>
        /// <returns>
        ///   copy of texture context image
        /// </returns>
        internal static SD1_10.Texture2D texture2DCopy( SD1_10.Texture2D _texture )
        {
            SD1_10.Texture2D sdTexture = null;
            SD1_10.Device    sdDev = _texture.Device;
            try {
                // A staging texture with CPU read access is the only kind that can be mapped for
                // reading. CopyResource needs matching size, array size, mip levels and sample
                // layout, so these come from the source. The source must be in a format compatible
                // with B8G8R8A8_UNorm.
                var description = new SD1_10.Texture2DDescription
                {
                    Usage = SD1_10.ResourceUsage.Staging,
                    BindFlags = SD1_10.BindFlags.None,
                    CpuAccessFlags = SD1_10.CpuAccessFlags.Read,
                    Format = SDX.DXGI.Format.B8G8R8A8_UNorm,
                    OptionFlags = SD1_10.ResourceOptionFlags.None,
                    ArraySize = _texture.Description.ArraySize,
                    Width = _texture.Description.Width,
                    Height = _texture.Description.Height,
                    MipLevels = _texture.Description.MipLevels,
                    SampleDescription = _texture.Description.SampleDescription
                };

                sdTexture = new SD1_10.Texture2D( sdDev, description );
                // The copy runs on the device. The CPU sees the pixels only after the staging
                // texture is mapped.
                sdDev.CopyResource( _texture, sdTexture );
            }
            finally {
                (sdDev as IDisposable)?.Dispose();
            }
            // The caller owns the returned staging texture and must dispose it.
            return sdTexture;
        }

        /// <summary>
        ///   Convert tecture to bitmap.
        /// </summary>
        /// <param name="_texture">
        ///   texture context
        /// </param>
        /// <param name="_bmp">
        ///   destination bitmap
        /// </param>
        public static void Texture2DAsBitmap( SD1_10.Texture2D _texture, System.Drawing.Bitmap _bmp )
        {
            SD1_10.Texture2D sdTexture = null ;
            SDX.DXGI.Surface       sdSurface = null ;
            SDX.DataRectangle      sdReq = new SDX.DataRectangle();
            int         i ;
            BitmapData  luData ;
            byte[]      BtData = null ;

            sdTexture = texture2DCopy( _texture ) ;
            sdSurface = sdTexture.AsSurface();

            sdReq = sdSurface.Map( SDX.DXGI.MapFlags.Read );

            int ls_dwAddress ;
            int ls_dwAddressSize ;

            ls_dwAddress = _texture.Description.Height ;
            // GPU rows can be padded, so the buffer holds Height rows of Pitch bytes each, not
            // Width * 4. For example, 256 rows with a 1024-byte pitch take 262144 bytes.
            ls_dwAddressSize = ls_dwAddress * sdReq.Pitch ;
            System.Array.Resize<byte>( ref BtData, ls_dwAddressSize );

            // The bitmap should be no taller than the texture, and its stride no wider than the
            // mapped pitch. Otherwise the copies below read past the end of BtData.
            luData = _bmp.LockBits( new System.Drawing.Rectangle( 0, 0, _bmp.Width, _bmp.Height ), ImageLockMode.WriteOnly, PixelFormat.Format32bppPArgb );

            // DataPointer is valid only while the surface is mapped, so this copy must come before
            // Unmap.
            SYR.Marshal.Copy( sdReq.DataPointer, BtData, 0, ls_dwAddress * sdReq.Pitch  ) ;

            // When the GPU pitch matches the GDI+ stride, the rows line up and one block copy is
            // enough.
            if (sdReq.Pitch == luData.Stride) {
                SYR.Marshal.Copy( BtData, 0, luData.Scan0, _bmp.Height * luData.Stride );
            }
            else {
                i = 0 ;
                while ( i < _bmp.Height ) {
                    // Row i starts at i * Pitch in the source and at i * Stride in the bitmap. For
                    // example, a 100-pixel-wide bitmap has a 400-byte stride, while a padded pitch
                    // of 512 skips 112 bytes per row.
                    SYR.Marshal.Copy( BtData, i * sdReq.Pitch, luData.Scan0 + i * luData.Stride, luData.Stride ) ;
                    i += 1 ;
                }
            }

            _bmp.UnlockBits( luData );
            System.Array.Resize<byte>( ref BtData, 0 );

            // Unmap must come before the surface and texture are disposed.
            sdSurface.Unmap();

            (sdSurface as IDisposable)?.Dispose();
            sdSurface = null;

            (sdTexture as IDisposable)?.Dispose();
            sdTexture = null;
        }


        /// <summary>
        ///   Convert bitmap to bitmap used in rendering.
        /// </summary>
        /// <param name="_target">
        ///   render context target
        /// </param>
        /// <param name="_bmp">
        ///   source bitmap
        /// </param>
        /// <returns>
        ///   bitmap used in rendering
        /// </returns>
        public static SD1.Bitmap BitmapToBitmap(
            SD1.RenderTarget _target,
            System.Drawing.Bitmap _bmp
        )
        {
            System.Drawing.Bitmap luBitmap ;
            byte[] BtParam = null ;

            // A bitmap already in 32bppPArgb is used directly. Any other format is cloned into it,
            // so the bytes match the premultiplied B8G8R8A8 layout used by CreateBitmap.
            if ( _bmp.PixelFormat == PixelFormat.Format32bppPArgb )
                luBitmap = _bmp ;
            else
                luBitmap = _bmp.Clone( new System.Drawing.Rectangle( 0, 0, _bmp.Width, _bmp.Height ), System.Drawing.Imaging.PixelFormat.Format32bppPArgb );

            // Four bytes per pixel. For example, a 100 x 50 bitmap needs 20000 bytes. That equals
            // Height * Stride, because a 32bpp stride is Width * 4.
            int ls_dwBitmapSize = 4 * luBitmap.Width * _bmp.Height;
            System.Array.Resize<byte>( ref BtParam, ls_dwBitmapSize );

            BitmapData data = luBitmap.LockBits (
                                 new System.Drawing.Rectangle( 0, 0, luBitmap.Width, luBitmap.Height ),
                                 ImageLockMode.ReadOnly,
                                 PixelFormat.Format32bppPArgb
                              );
            SYR.Marshal.Copy( data.Scan0, BtParam, 0, luBitmap.Height * data.Stride );
            luBitmap.UnlockBits( data );

            // Only the temporary clone is freed. The caller's bitmap is never released here.
            if ( _bmp.PixelFormat != PixelFormat.Format32bppPArgb ) {
                object luObj = luBitmap ;
                LorlaRel.RTL.__Global.FreeObject( ref luObj );
                luBitmap = (System.Drawing.Bitmap)luObj ;
            }
            SD1.Bitmap Layout = CreateBitmap(
                                   _target,
                                   new Point( _bmp.Width, _bmp.Height ),
                                   BtParam,
                                   0,
                                   false
                                 );

            System.Array.Resize<byte>( ref BtParam, 0 );

            return Layout;
        }

        /// <summary>
        ///   Create a bitmap of size.
        /// </summary>
        /// <param name="_target">
        ///   render context target
        /// </param>
        /// <param name="_size">
        ///   resulting bitmap size
        /// </param>
        /// <returns>
        ///   new bitmap of size
        /// </returns>
        public static SD1.Bitmap CreateBitmap(
            SD1.RenderTarget _target,
            System.Drawing.Point  _size
        )
        {
            // Premultiplied alpha matches GDI+ 32bppPArgb, which stores each pixel in memory as B,
            // G, R, A.
            SD1.BitmapProperties Props = new SD1.BitmapProperties( new SD1.PixelFormat( SDX.DXGI.Format.B8G8R8A8_UNorm,
                                                                                        SD1.AlphaMode.Premultiplied ) );

            SD1.Bitmap Bitmap = new SD1.Bitmap( _target,
                                                new SDX.Size2( Convert.ToInt32( _size.X ),
                                                               Convert.ToInt32( _size.Y ) ),
                                                Props );

            return Bitmap;
        }

        /// <summary>
        ///   Create a bitmap of size from premultiplied B8G8R8A8 bytes.
        /// </summary>
        /// <param name="_target">
        ///   render context target
        /// </param>
        /// <param name="_size">
        ///   resulting bitmap size
        /// </param>
        /// <param name="_data">
        ///   pixel bytes, rows _pitch bytes apart
        /// </param>
        /// <param name="_pitch">
        ///   bytes per row; 0 for four bytes per pixel
        /// </param>
        /// <param name="_opaque">
        ///   if true, the alpha bytes are ignored and the bitmap is opaque
        /// </param>
        /// <returns>
        ///   new bitmap holding the bytes
        /// </returns>
        public static SD1.Bitmap CreateBitmap(
            SD1.RenderTarget _target,
            System.Drawing.Point  _size,
            byte[] _data,
            int _pitch,
            bool _opaque
        )
        {
            SD1.BitmapProperties Props = new SD1.BitmapProperties( new SD1.PixelFormat( SDX.DXGI.Format.B8G8R8A8_UNorm,
                                                                                        _opaque ? SD1.AlphaMode.Ignore : SD1.AlphaMode.Premultiplied ) );
            int pitch = _pitch != 0 ? _pitch : 4 * _size.X;
            SD1.Bitmap Bitmap = new SD1.Bitmap( _target,
                                                new SDX.Size2( _size.X, _size.Y ),
                                                Props );
            Bitmap.CopyFromMemory( _data, pitch );

            return Bitmap;
        }

        /// <summary>
        ///   Create a bitmap from texture.
        /// </summary>
        /// <param name="_target">
        ///   render context target
        /// </param>
        /// <param name="_texture">
        ///   texture source
        /// </param>
        /// <returns>
        ///   new bitmap of size
        /// </returns>
        public static SD1.Bitmap CreateBitmap(
            SD1.RenderTarget _target,
            SD1_10.Texture2D _texture
        )
        {
            int     iPitch ;
            byte[]  BtParam = null ;
            int     ls_dwAddressSize ;

            SD1_10.Texture2D sdTexture = texture2DCopy( _texture );
            SDX.DXGI.Surface       sdSurface = sdTexture.AsSurface() ;

            SDX.DataRectangle sdReq = sdSurface.Map( SDX.DXGI.MapFlags.Read ) ;
            // The pitch is kept before Unmap. Rows in BtParam are iPitch bytes apart, not Width *
            // 4.
            iPitch =  sdReq.Pitch;

            ls_dwAddressSize  = _texture.Description.Height * sdReq.Pitch ;
            System.Array.Resize<byte>( ref BtParam, ls_dwAddressSize );

            // The copy happens while the surface is mapped. After Unmap the pointer must not be
            // used.
            SYR.Marshal.Copy( sdReq.DataPointer, BtParam, 0, _texture.Description.Height * sdReq.Pitch );

            sdSurface.Unmap() ;
            (sdSurface as IDisposable)?.Dispose();
            sdSurface = null;

            (sdTexture as IDisposable)?.Dispose();
            sdTexture = null;

            SD1.Bitmap Bitmap = CreateBitmap(
                                   _target,
                                   new Point(
                                       _texture.Description.Width,
                                       _texture.Description.Height
                                   ),
                                   BtParam,
                                   iPitch,
                                   false
                                 );

            return Bitmap;
        }

        /// <summary>
        ///   Scalle a bitmap.
        /// </summary>
        /// <param name="_target">
        ///   render context target
        /// </param>
        /// <param name="_bmp">
        ///   source bitmap
        /// </param>
        /// <param name="_size">
        ///   new size
        /// </param>
        /// <returns>
        ///   new scalled bitmap
        /// </returns>
        public static SD1.Bitmap CreateScaledBitmap(
            SD1.RenderTarget _target,
            SD1.Bitmap _bmp,
            System.Drawing.Point _size
        )
        {
            // The intermediate render target is sized to the requested output, so DrawBitmap
            // stretches the source to fill it.
            SD1.BitmapRenderTarget luRT = new SD1.BitmapRenderTarget(
                              _target,
                              SD1.CompatibleRenderTargetOptions.None,
                              new SDX.Size2F( _size.X, _size.Y )
                           );

            try {
                luRT.BeginDraw() ;
                // Nearest-neighbor scaling repeats source pixels instead of blending neighbors,
                // which keeps hard edges.
                luRT.DrawBitmap( _bmp,
                                 new SDX.RectangleF( 0, 0, _size.X, _size.Y ),
                                 1.0f,
                                 SD1.BitmapInterpolationMode.NearestNeighbor ) ;
                // Drawing must end before the target's bitmap is read by CopyFromBitmap.
                luRT.EndDraw();

                // The result is copied into a separate bitmap because luRT, and the bitmap it
                // owns, are released in the finally block.
                SD1.Bitmap ls_Bitmap = CreateBitmap(
                                     _target,
                                     _size
                                 );

                ls_Bitmap.CopyFromBitmap(
                                       luRT.Bitmap,
                                       new SDX.Point( 0, 0 ),
                                       new SDX.Rectangle( 0, 0, _size.X, _size.Y )
                           );
                return ls_Bitmap ;
            }
            finally {
                object luObj = luRT ;
                LorlaRel.RTL.__Global.FreeObject( ref luObj );
                luRT = (SD1.BitmapRenderTarget)luObj ;
            }
        }

        /// <summary>
        ///   Create a blank bitmap.
        /// </summary>
        /// <param name="_target">
        ///   render context target
        /// </param>
        /// <param name="_size">
        ///   size of bitmap to be create
        /// </param>
        /// <returns>
        ///   blank bitmap
        /// </returns>
        public static SD1.Bitmap CreateTransparentBitmap(
            SD1.RenderTarget _target,
            System.Drawing.Point _size
        )
        {
            byte[] BtParam = null;
            SD1.Bitmap Bitmap = CreateBitmap( _target,
                                              _size);
            // A new byte array is zero-filled. Every pixel is therefore 0,0,0,0, which is fully
            // transparent in premultiplied alpha.
            int ls_dwBitmapSize = 4 * _size.X * _size.Y;
            System.Array.Resize<byte>( ref BtParam, ls_dwBitmapSize );

            try
            {
                // The pitch is four bytes per pixel. For example, a width of 64 gives 256 bytes
                // per row.
                Bitmap.CopyFromMemory( BtParam, 4 * _size.X );
            }
            finally {
                System.Array.Resize<byte>( ref BtParam, 0 );
            }

            return Bitmap;
        }
    }

    /// <summary>
    ///   GIS color to DirectX color wrapper.
    /// </summary>
    internal struct T_dxColor
    {
        /// <summary>
        ///   GIS color.
        /// </summary>
        public DRAROVEL_Color GISColor ;

        /// <summary>
        ///   DX color.
        /// </summary>
        public SDX.Color4  DXColor4 ;

        /// <summary>
        ///   Red channel.
        /// </summary>
        public byte R ;

        /// <summary>
        ///   Green channel.
        /// </summary>
        public byte G ;

        /// <summary>
        ///   Blue channel.
        /// </summary>
        public byte B ;

        /// <summary>
        ///   Alpha channel.
        /// </summary>
        public byte A ;

        /// <summary>
        ///   Make a new color.
        /// </summary>
        /// <param name="_clr">
        ///   color
        /// </param>
        public T_dxColor( // wrapper
            DRAROVEL_Color _clr
        )
        {

            GISColor = _clr ;
            R = _clr.R ;
            G = _clr.G ;
            B = _clr.B ;
            A = _clr.A ;

            // Channels are scaled from 0..255 to the 0..1 range that Color4 uses. For example, 128
            // becomes about 0.502. The values are not premultiplied.
            DXColor4  = new SDX.Color4( (float)( R / 255d ),
                                        (float)( G / 255d ),
                                        (float)( B / 255d ),
                                        (float)( A / 255d )
                                      );
        }
    }

    /// <summary>
    ///   DirectX data structure to keep cached brush.
    /// </summary>
    internal struct T_dxBrushCacheBitmap
    {
        /// <summary>
        ///   Bitmap resource.
        /// </summary>
        public SD1.Bitmap DXBitmap;

        /// <summary>
        ///   GIS color.
        /// </summary>
        public DRAROVEL_Color GISColor ;
    }
}
