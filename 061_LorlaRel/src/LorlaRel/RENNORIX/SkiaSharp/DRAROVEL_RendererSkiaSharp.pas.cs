/*
 * Bridges the app's colors and GDI+ bitmaps to SkiaSharp, and declares the Win32 and OpenGL calls
 * for giving a window device context an OpenGL context. The color helper repacks a color as one
 * ARGB integer. The image helpers lock the GDI+ bitmap, bulk-copy raw 32-bit pixels to or from a
 * raster Skia pixmap through a managed byte array, and unlock in a finally block. Two static
 * fields hold shared state: a handle-to-shaper map and a Skia bitmap factory that is created on
 * first use.
 */
using System;

namespace LorlaRel.RENNORIX.SkiaSharp
{
public static class __Global
{
  public const string GIS_RENDERER_SKIASHARP_CLASSNAME = "DRAROVEL_RendererSkiaSharp";
  public const int GDI_MAXPOINT_COUNT = 20000000;
  /// <summary>
  /// Flag values for the PIXELFORMATDESCRIPTOR passed to ChoosePixelFormat and SetPixelFormat: a
  /// window target, OpenGL support, double buffering and an RGBA pixel type.
  /// </summary>
  public const int PFD_DRAW_TO_WINDOW = 0x00000004;
  public const int PFD_SUPPORT_OPENGL = 0x00000020;
  public const int PFD_DOUBLEBUFFER = 0x00000001;
  public const int PFD_TYPE_RGBA = 0;
  public const int PFD_MAIN_PLANE = 0;
  public const int GL_RGBA8 = 0x8058;
  /// <summary>
  /// Maps a native handle to a HarfBuzz shaper; it starts null and nothing in this class fills it.
  /// </summary>
  internal static LorlaRel.RTL.TDictionary<IntPtr, global::SkiaSharp.HarfBuzz.SKShaper> oDictionary = null;
  /// <summary>
  /// Created on first use by BitmapFactorySkia when the global native factory is not a Skia
  /// factory, then reused by every later call.
  /// </summary>
  internal static DRAROVEL_BitmapFactorySkia oBitmapFactorySkia = null;
  /// <summary>
  /// The handle returned must be given back through ReleaseDC with the same window handle.
  /// </summary>
  [System.Runtime.InteropServices.DllImport( "user32.dll",
        CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall,
        CharSet = System.Runtime.InteropServices.CharSet.Ansi,
        SetLastError = true  )]
  [System.Security.SuppressUnmanagedCodeSecurity]
  internal static extern IntPtr GetDC(
   IntPtr _hwnd
  )
  ;
  [System.Runtime.InteropServices.DllImport( "user32.dll",
        CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall,
        CharSet = System.Runtime.InteropServices.CharSet.Ansi,
        SetLastError = true  )]
  [System.Security.SuppressUnmanagedCodeSecurity]
  internal static extern bool ReleaseDC(
   IntPtr _hwnd,
   IntPtr _dc
  )
  ;
  [System.Runtime.InteropServices.DllImport( "gdi32.dll",
        CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall,
        CharSet = System.Runtime.InteropServices.CharSet.Ansi,
        SetLastError = true  )]
  [System.Security.SuppressUnmanagedCodeSecurity]
  internal static extern int ChoosePixelFormat(
   IntPtr _dc,
   ref DRAROVEL_PixelFormatDescriptor _pfd
  )
  ;
  [System.Runtime.InteropServices.DllImport( "gdi32.dll",
        CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall,
        CharSet = System.Runtime.InteropServices.CharSet.Ansi,
        SetLastError = true  )]
  [System.Security.SuppressUnmanagedCodeSecurity]
  internal static extern bool SetPixelFormat(
   IntPtr _dc,
   int _fmt,
   ref DRAROVEL_PixelFormatDescriptor _pfd
  )
  ;
  [System.Runtime.InteropServices.DllImport( "gdi32.dll",
        CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall,
        CharSet = System.Runtime.InteropServices.CharSet.Ansi,
        SetLastError = true  )]
  [System.Security.SuppressUnmanagedCodeSecurity]
  internal static extern void SwapBuffers(
   IntPtr _hdc
  )
  ;
  /// <summary>
  /// wglCreateContext works only after SetPixelFormat has set a format on the DC, and drawing needs
  /// wglMakeCurrent first. Teardown unbinds with wglMakeCurrent(dc, IntPtr.Zero), then calls
  /// wglDeleteContext and ReleaseDC.
  /// </summary>
  [System.Runtime.InteropServices.DllImport( "opengl32.dll",
        CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall,
        CharSet = System.Runtime.InteropServices.CharSet.Ansi,
        SetLastError = true  )]
  [System.Security.SuppressUnmanagedCodeSecurity]
  internal static extern IntPtr wglCreateContext(
   IntPtr _dc
  )
  ;
  [System.Runtime.InteropServices.DllImport( "opengl32.dll",
        CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall,
        CharSet = System.Runtime.InteropServices.CharSet.Ansi,
        SetLastError = true  )]
  [System.Security.SuppressUnmanagedCodeSecurity]
  internal static extern bool wglMakeCurrent(
   IntPtr _dc,
   IntPtr _rc
  )
  ;
  [System.Runtime.InteropServices.DllImport( "opengl32.dll",
        CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall,
        CharSet = System.Runtime.InteropServices.CharSet.Ansi,
        SetLastError = true  )]
  [System.Security.SuppressUnmanagedCodeSecurity]
  internal static extern bool wglDeleteContext(
   IntPtr _rc
  )
  ;
  public static global::SkiaSharp.SKColor SkiaColor(
    global::LorlaRel.RENNORIX.DRAROVEL_Color _color
  )
  {
    global::SkiaSharp.SKColor Result;

    // The explicit uint cast reads the value as 0xAARRGGBB, so opaque red packed as 0xFFFF0000
    // gives alpha 255, red 255, green 0 and blue 0.
    Result = (global::SkiaSharp.SKColor)( _color.ToARGB() )
             ;
    return Result;
  }
  public static global::SkiaSharp.SKImage CopySKImage(
    global::SkiaSharp.SKImage _skimg
  )
  {
    global::SkiaSharp.SKPixmap src;
    global::SkiaSharp.SKImage Result = null;
    // PeekPixels gives null when the pixels are not in CPU memory, as with a GPU-backed image, and
    // the method then returns null. Otherwise FromPixelCopy returns an image with its own copy of
    // the pixels.
    src = _skimg.PeekPixels();
    if( src == null )
      return Result;
    Result =
      global::SkiaSharp.SKImage.FromPixelCopy(src)
      ;
    return Result;
  }
  public static global::SkiaSharp.SKImage BitmapToSKImage(
    System.Drawing.Bitmap _bmp
  )
  {
    global::SkiaSharp.SKImage Result;
    System.Drawing.Imaging.BitmapData data;
    global::SkiaSharp.SKPixmap skBuf;
    System.IntPtr pSrc;
    byte[] skBytes = null;
    int SrcLen;
    // Bgra8888 puts bytes in memory as B, G, R, A, the same order GDI+ uses for Format32bppArgb on
    // little-endian machines, so no channel swap is needed.
    Result = global::SkiaSharp.SKImage.Create(new global::SkiaSharp.SKImageInfo(
        _bmp.Width,
        _bmp.Height,
        global::SkiaSharp.SKColorType.Bgra8888,
        global::SkiaSharp.SKAlphaType.Unpremul
    ));
    // The bitmap is locked as 32-bit unpremultiplied ARGB, so GDI+ converts any other pixel
    // format, and then copied byte for byte into the 32-bit BGRA buffer with the same row stride.
    data = _bmp.LockBits(
                            new System.Drawing.Rectangle( 0, 0, _bmp.Width, _bmp.Height ),
                            System.Drawing.Imaging.ImageLockMode.ReadOnly,
                            System.Drawing.Imaging.PixelFormat.Format32bppArgb
                          );
    // Pixels are written straight into the new image's own storage through this pixmap; if
    // PeekPixels returns null, the image is returned unfilled.
    skBuf = Result.PeekPixels();
    try
    {
      if( skBuf != null )
      {
        pSrc = skBuf.GetPixels();
        SrcLen = skBuf.BytesSize;
        Array.Resize( ref skBytes, SrcLen );
        // Each buffer holds Width*4 bytes per row with no padding, so one copy of BytesSize fills
        // all rows. For example, a 3x2 bitmap has 12-byte rows and 24 bytes in total. Marshal.Copy
        // has no pointer-to-pointer overload, so the bytes go through the managed array.
        System.Runtime.InteropServices.Marshal.Copy(
            data.Scan0, skBytes, 0, skBuf.BytesSize
        );
        System.Runtime.InteropServices.Marshal.Copy(
            skBytes, 0, pSrc, skBuf.BytesSize
        );
      }
    }
    finally
    {
      // Unlocking in finally means the bitmap is not left locked if a copy throws.
      _bmp.UnlockBits( data );
    }
    return Result;
  }
  public static System.Drawing.Bitmap SKImageToBitmap(
    global::SkiaSharp.SKImage _skimg
  )
  {
    System.Drawing.Bitmap Result = new System.Drawing.Bitmap(
                             _skimg.Width,
                             _skimg.Height,
                             System.Drawing.Imaging.PixelFormat.Format32bppArgb
                           );
    // The new bitmap has the image's size and 32-bit ARGB format, which meets the byte-layout
    // needs of the overload below.
    SKImageToBitmap( _skimg, Result );
    return Result;
  }
  /// <summary>
  /// Returns without any change for a null or non-raster image. The bitmap is locked in its own
  /// pixel format and filled with BytesSize bytes, so the caller must pass a 32-bit ARGB bitmap of
  /// the image's size holding a BGRA image, or the rows and channels will not line up.
  /// </summary>
  public static void SKImageToBitmap(
    global::SkiaSharp.SKImage _skimg,
    System.Drawing.Bitmap _bmp
  )
  {
    global::SkiaSharp.SKPixmap skBuf;
    System.Drawing.Imaging.BitmapData data;
    System.IntPtr pSrc;
    byte[] skBytes = null;
    int SrcLen;

    if( _skimg == null )
      return;
    skBuf = _skimg.PeekPixels();
    if( skBuf == null )
      return;
    data = _bmp.LockBits( new System.Drawing.Rectangle( 0, 0, _bmp.Width, _bmp.Height ) ,
                            System.Drawing.Imaging.ImageLockMode.WriteOnly,
                            _bmp.PixelFormat );
    try
    {
      pSrc =  skBuf.GetPixels();
      SrcLen = skBuf.BytesSize;
      Array.Resize( ref skBytes, SrcLen );
      System.Runtime.InteropServices.Marshal.Copy(
          pSrc,
          skBytes,
          0,
          skBuf.BytesSize
      );
      System.Runtime.InteropServices.Marshal.Copy( skBytes, 0,data.Scan0, skBuf.BytesSize );
    }
    finally
    {
      _bmp.UnlockBits( data);
    }
  }
  internal static DRAROVEL_BitmapFactorySkia BitmapFactorySkia()
  {
    DRAROVEL_BitmapFactorySkia Result;

    // The object cast lets the type test run whatever the field's declared type, so an installed
    // Skia factory is returned as is.
    if( (object)global::LorlaRel.RENNORIX.__Global.NativeBitmapFactory is DRAROVEL_BitmapFactorySkia )
      Result = (DRAROVEL_BitmapFactorySkia)(object)global::LorlaRel.RENNORIX.__Global.NativeBitmapFactory;
    else
    {
      if( oBitmapFactorySkia == null )
        oBitmapFactorySkia = new DRAROVEL_BitmapFactorySkia();
      Result = oBitmapFactorySkia;
    }
    return Result;
  }
}
}
