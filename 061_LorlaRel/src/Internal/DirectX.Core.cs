/*
 * Moves 32-bit pixel data between Direct3D 10 textures, Direct2D render targets and bitmaps, GDI+
 * bitmaps and the WIC bitmaps held by DRAROVEL_Bitmap, and builds small cached hatch-pattern
 * bitmaps. GPU data is read through a staging texture or a CPU-readable Direct2D bitmap. That
 * resource is mapped, copied into a managed byte array and unmapped, and the bytes are then
 * written into the destination's locked buffer. When source pitch and destination stride agree the
 * bytes go over in one block, otherwise row by row. Direct2D bitmaps built from byte arrays come
 * from HAYz, and HatchBrushCache keeps one such bitmap per hatch style, rebuilding it when the
 * requested color changes.
 */
using System;
using SharpDX.Mathematics.Interop;
using System.Drawing;
using System.Drawing.Imaging;

using D2D = SharpDX.Direct2D1;
using D3D10 = SharpDX.Direct3D10;
using DXGI = SharpDX.DXGI;
namespace Internal {

  internal static partial class DirectXBitmaps {
    /// <summary>
    /// Returns a new CPU-readable staging texture holding a copy of the source texture, which the
    /// caller then owns and disposes. Size, mip levels, array size and sample description come from
    /// the source, but the format is always B8G8R8A8_UNorm, so the copy relies on the source using
    /// a format that CopyResource accepts with it.
    /// </summary>
    internal static D3D10.Texture2D CreateStagingCopy( D3D10.Texture2D a ) {
      D3D10.Texture2D b ;
      D3D10.Texture2DDescription c ;

      c = new(  ) ;
      c.Usage          = D3D10.ResourceUsage.Staging ;
      c.BindFlags      = D3D10.BindFlags.None ;
      c.CpuAccessFlags = D3D10.CpuAccessFlags.Read ;
      c.Format         = DXGI.Format.B8G8R8A8_UNorm ;
      c.OptionFlags    = D3D10.ResourceOptionFlags.None ;

      c.ArraySize      = a.Description.ArraySize ;
      c.Width          = a.Description.Width ;
      c.Height         = a.Description.Height ;
      c.MipLevels      = a.Description.MipLevels ;
      c.SampleDescription = a.Description.SampleDescription ;

      // The device is needed only to create the staging texture and issue the copy, and the
      // wrapper taken from the Device property is released when the block ends.
      using( var device = a.Device ) {
        b              = new D3D10.Texture2D( device, c ) ;
        device.CopyResource( a, b ) ;
      }

      return b ;
    }
    /// <summary>
    /// Copies a Direct3D 10 texture's pixels into the WIC bitmap behind a DRAROVEL_Bitmap. It makes
    /// a staging copy, maps its DXGI surface for reading and copies Height × Pitch bytes into a
    /// managed buffer. Those bytes are written into the write-locked WIC buffer, and the staging
    /// texture and surface are released at the end.
    /// </summary>
    public static void CopyTextureToGisBitmap( D3D10.Texture2D a, LorlaRel.RENNORIX.DRAROVEL_Bitmap b ) {
      D3D10.Texture2D    renderTarget ;
      DXGI.Surface       backBuffer   ;
      SharpDX.DataRectangle dataRect ;
      SharpDX.WIC.Bitmap wicBitmap ;
      int row ;
      byte[] backBufferByteArray = null ;

      renderTarget = CreateStagingCopy( a ) ;

      backBuffer = renderTarget.AsSurface(  ) ;
      dataRect = backBuffer.Map( DXGI.MapFlags.Read ) ;
      // row is the size of the whole mapped image, not of one row: a height of 256 with a pitch of
      // 1024 gives 262144 bytes.
      row = a.Description.Height * dataRect.Pitch ;
      Array.Resize<byte>( ref backBufferByteArray, row ) ;

      // GetData with the shared SharpDX bitmap factory yields the WIC bitmap object, and the cast
      // gives null if it is of another type.
      wicBitmap = b.GetData( LorlaRel.RENNORIX.SharpDX.__Global.BitmapFactorySharpDX, null ) as SharpDX.WIC.Bitmap ;
      using( var j = wicBitmap.Lock( SharpDX.WIC.BitmapLockFlags.Write ) ) {
        // A null data pointer means there is nowhere to write, so the method returns at once
        // without copying.
        if( j.Data.DataPointer == IntPtr.Zero ) {
          return ;
        }

        System.Runtime.InteropServices.Marshal.Copy( dataRect.DataPointer,
                                                     backBufferByteArray, 0,
                                                     row
                                                   ) ;

        // Equal pitch and stride mean both buffers share one row layout, so a single block copy of
        // Height × Stride bytes is enough.
        if( dataRect.Pitch == j.Stride ) {
          System.Runtime.InteropServices.Marshal.Copy( backBufferByteArray, 0, j.Data.DataPointer,
                                                       j.Size.Height * j.Stride
                                                     ) ;
        } else {
          // Otherwise each row is copied on its own: row r is read at r × Pitch and written at r ×
          // Stride, Stride bytes each. With pitch 1280 and stride 1200, row 2 is read from offset
          // 2560 and written to offset 2400.
          for( int r = 0, rLim = j.Size.Height ; r < rLim ; r++ ) {
            System.Runtime.InteropServices.Marshal.Copy( backBufferByteArray, r * dataRect.Pitch,
                                                         j.Data.DataPointer + r * j.Stride, j.Stride
                                                       ) ;
          }
        }
      }

      // The surface is unmapped before the surface and the staging texture are disposed, since the
      // mapping belongs to them.
      Array.Resize<byte>( ref backBufferByteArray, 0 ) ;
      backBuffer.Unmap(  ) ;
      ( backBuffer as IDisposable )?.Dispose(  ) ;
      backBuffer = null ;
      ( renderTarget as IDisposable )?.Dispose(  ) ;
      renderTarget = null ;
    }
    /// <summary>
    /// Follows the same path as CopyTextureToGisBitmap, but the destination is a GDI+ bitmap locked
    /// write-only as 32bppPArgb over its full size. The texture's BGRA bytes are copied without
    /// conversion, and the row-by-row path takes its row count from the GDI+ bitmap's height.
    /// </summary>
    public static void CopyTextureToBitmap( D3D10.Texture2D a, System.Drawing.Bitmap b ) {
      D3D10.Texture2D    renderTarget ;
      DXGI.Surface       backBuffer ;
      SharpDX.DataRectangle dataRect ;
      int row ;
      byte[] backBufferByteArray = null ;

      renderTarget = CreateStagingCopy( a ) ;

      backBuffer = renderTarget.AsSurface(  ) ;
      dataRect = backBuffer.Map( DXGI.MapFlags.Read ) ;
      row = a.Description.Height * dataRect.Pitch ;

      Array.Resize<byte>( ref backBufferByteArray, row ) ;

      // The 32bppPArgb layout stores each pixel in memory as B, G, R, A, the same order as the
      // staging format.
      var data = b.LockBits( new System.Drawing.Rectangle( 0, 0, b.Width, b.Height ),
                                         ImageLockMode.WriteOnly, PixelFormat.Format32bppPArgb
                           ) ;
      System.Runtime.InteropServices.Marshal.Copy( dataRect.DataPointer,
                                                   backBufferByteArray, 0,
                                                   a.Description.Height * dataRect.Pitch
                                                 ) ;

      if( dataRect.Pitch == data.Stride ) {
        System.Runtime.InteropServices.Marshal.Copy( backBufferByteArray, 0, data.Scan0,
                                                     b.Height * data.Stride
                                                   ) ;
      } else {
        for( int i = 0, iLim = b.Height ; i < iLim ; i++ ) {
          System.Runtime.InteropServices.Marshal.Copy( backBufferByteArray,
                                                       i * dataRect.Pitch,
                                                       data.Scan0 + i * data.Stride,
                                                       data.Stride
                                                     ) ;
        }
      }

      // UnlockBits commits the written bytes to the bitmap and must run before the bitmap is used
      // elsewhere.
      b.UnlockBits( data ) ;

      Array.Resize<byte>( ref backBufferByteArray, 0 ) ;
      backBuffer.Unmap(  ) ;
      ( backBuffer as IDisposable )?.Dispose(  ) ;
      backBuffer = null ;
      ( renderTarget as IDisposable )?.Dispose(  ) ;
      renderTarget = null ;
    }
    /// <summary>
    /// Reads the contents of render target b into the WIC bitmap of c, using a only for its device
    /// context and pixel format. It returns without effect if a or c is null. The copied region is
    /// c's width by c's height.
    /// </summary>
    public static void CopyRenderTargetToGisBitmap( D2D.RenderTarget                   a,
                                                    D2D.RenderTarget                   b,
                                                    LorlaRel.RENNORIX.DRAROVEL_Bitmap           c
                                                  ) {
      D2D.DeviceContext    context ;
      D2D.BitmapProperties1 properties = new(  ) ;
      D2D.Bitmap1          bitmap ;
      SharpDX.DataRectangle sourceRectangle ;
      SharpDX.WIC.Bitmap   wicBitmap ;
      byte[] bitmapSource = null ;

      if( a is null ) {
        return ;
      }
      if( c is null ) {
        return ;
      }

      // Requires a to be backed by a Direct2D device context, and the context is released in the
      // outer finally.
      context = a.QueryInterface<D2D.DeviceContext>(  ) ;
      try {
        // CannotDraw together with CpuRead gives a bitmap that can be mapped for CPU reads but not
        // drawn to; Direct2D requires CannotDraw whenever CpuRead is set.
        properties.BitmapOptions = D2D.BitmapOptions.CannotDraw
                                 | D2D.BitmapOptions.CpuRead ;
        properties.PixelFormat = a.PixelFormat ;
        bitmap = new D2D.Bitmap1( context, new SharpDX.Size2( c.Width, c.Height),
                                  properties
                                ) ;

        // The nested finally blocks unmap, dispose the bitmap and dispose the context in reverse
        // order of acquisition, even if a step throws.
        try {
          bitmap.CopyFromRenderTarget( b ) ;
          sourceRectangle = bitmap.Map( D2D.MapOptions.Read ) ;
          try {
            // Pitch × Height bytes: a pitch of 2048 and a height of 300 give 614400 bytes.
            var size = sourceRectangle.Pitch * c.Height ;
            Array.Resize<byte>( ref bitmapSource, size ) ;
            System.Runtime.InteropServices.Marshal.Copy(
              sourceRectangle.DataPointer, bitmapSource, 0, size
            ) ;
          } finally {
            bitmap.Unmap(  ) ;
          }
        } finally {
          bitmap.Dispose(  ) ;
        }
      } finally {
        context.Dispose(  ) ;
      }

      // After Unmap the mapped pointer is no longer used, and only sourceRectangle.Pitch is still
      // read, to step through bitmapSource.
      wicBitmap = c.GetData( LorlaRel.RENNORIX.SharpDX.__Global.BitmapFactorySharpDX, null ) as SharpDX.WIC.Bitmap ;
      using( var j = wicBitmap.Lock( SharpDX.WIC.BitmapLockFlags.Write ) ) {
        if( j.Data.DataPointer == IntPtr.Zero ) {
          return ;
        }

        // Matching pitch and stride allow one block copy, otherwise the rows are copied one at a
        // time as in CopyTextureToGisBitmap.
        if( sourceRectangle.Pitch == j.Stride ) {
          System.Runtime.InteropServices.Marshal.Copy( bitmapSource, 0,
                                                       j.Data.DataPointer, j.Size.Height * j.Stride
                                                     ) ;
        } else {
          for( int r = 0, rLim = j.Size.Height ; r < rLim ; r++ ) {
            System.Runtime.InteropServices.Marshal.Copy( bitmapSource, r * sourceRectangle.Pitch,
                                                         j.Data.DataPointer + r * j.Stride, j.Stride
                                                       ) ;
          }
        }
      }

      Array.Resize<byte>( ref bitmapSource, 0 ) ;
    }
    /// <summary>
    /// Builds a Direct2D bitmap for render target a from a GDI+ bitmap. The pixels are first
    /// brought to 32bppPArgb, cloning with conversion only when the source uses another format.
    /// They are then copied into a byte array of Height × Stride and handed to HAYz together with
    /// the bitmap's size.
    /// </summary>
    public static D2D.Bitmap CreateBitmapFromGdiBitmap( D2D.RenderTarget  a,
                                                        System.Drawing.Bitmap b
                                                      ) {
      System.Drawing.Bitmap temp ;
      System.Drawing.Imaging.BitmapData data ;
      byte[] bitmapData = null ;

      // A source that is already premultiplied 32-bit is used directly, so no clone is made.
      if( b.PixelFormat == PixelFormat.Format32bppPArgb ) {
        temp = b ;
      } else {
        temp = b.Clone( new Rectangle( 0, 0, b.Width, b.Height ),
                        PixelFormat.Format32bppPArgb
                      ) ;
      }

      data = temp.LockBits( new System.Drawing.Rectangle( 0, 0, temp.Width, temp.Height ),
                                 ImageLockMode.WriteOnly, PixelFormat.Format32bppPArgb
                               ) ;

      var size = temp.Height * data.Stride ;
      Array.Resize<byte>( ref bitmapData, size ) ;

      System.Runtime.InteropServices.Marshal.Copy( data.Scan0, bitmapData, 0,
                                                   temp.Height * data.Stride
                                                 ) ;
      temp.UnlockBits( data ) ;
      // This test repeats the earlier format check, so only the clone made above is freed and the
      // caller's bitmap is left alone.
      if( b.PixelFormat != PixelFormat.Format32bppPArgb ) {
        object o = temp ;
        LorlaRel.RTL.__Global.FreeObject( ref o ) ;
        temp = (System.Drawing.Bitmap)o ;
      }

      // Passes 0 as the fourth argument, unlike CreateBitmapFromTexture, which passes the mapped
      // pitch.
      var bitmap = HAYz( a,
                         LorlaRel.RTL.__Global.Point( b.Width, b.Height ),
                         bitmapData, 0, false
                       ) ;

      Array.Resize<byte>( ref bitmapData, 0 ) ;

      return bitmap ;
    }

    /// <summary>
    /// Builds a Direct2D bitmap from the WIC pixels of a DRAROVEL_Bitmap. It returns null when
    /// IsNilOrEmpty reports the bitmap nil or empty, or when the read lock gives no data pointer.
    /// Height × Stride bytes are copied out inside the lock, and the lock is released before HAYz
    /// is called.
    /// </summary>
    public static D2D.Bitmap CreateBitmapFromGisBitmap( LorlaRel.RENNORIX.DRAROVEL_Bitmap a, D2D.RenderTarget b ) {
      byte[] data = null ;
      D2D.Bitmap result = null ;
      SharpDX.WIC.Bitmap realBitmap ;

      if( LorlaRel.RENNORIX.DRAROVEL_Bitmap.IsNilOrEmpty( a ) ) {
        return result ;
      }

      realBitmap = a.GetData( LorlaRel.RENNORIX.SharpDX.__Global.BitmapFactorySharpDX, null ) as SharpDX.WIC.Bitmap ;

      using( var data2 = realBitmap.Lock( SharpDX.WIC.BitmapLockFlags.Read ) ) {
        if( data2.Data.DataPointer == IntPtr.Zero ) {
          return result ;
        }

        var size = data2.Size.Height * data2.Stride ;
        Array.Resize<byte>( ref data, size ) ;

        System.Runtime.InteropServices.Marshal.Copy( data2.Data.DataPointer, data, 0,
                                                     data2.Size.Height*data2.Stride
                                                   ) ;
      }

      result = HAYz( b,
                     LorlaRel.RTL.__Global.Point( a.Width, a.Height ),
                     data, 0, false
                   ) ;

      return result ;
    }
    /// <summary>
    /// Creates a 32bpp premultiplied BGRA WIC bitmap of a's pixel size and wraps it in a software,
    /// GDI-compatible WIC render target at 96 DPI using a's factory. The target is cleared between
    /// BeginDraw and EndDraw. It returns early if either argument is null, and the using
    /// declaration disposes the WIC bitmap when the method ends.
    /// </summary>
    public static void CopyToGisBitmap( D2D.Bitmap     a,
                                        LorlaRel.RENNORIX.DRAROVEL_Bitmap b
                                      ) {

      if( a is null ) {
        return ;
      }
      if( b is null ) {
        return ;
      }
      using var wicBitmap = new SharpDX.WIC.Bitmap( LorlaRel.RENNORIX.SharpDX.DRAROVEL_BitmapSharpDX.MetaClass.Instance.get__ImagingFactory(),
                                              a.PixelSize.Width, a.PixelSize.Height,
                                              SharpDX.WIC.PixelFormat.Format32bppPBGRA,
                                              SharpDX.WIC.BitmapCreateCacheOption.CacheOnLoad
                                            ) ;
      var sharedTarget = new D2D.RenderTargetProperties( D2D.RenderTargetType.Software,
                                                         new D2D.PixelFormat(
                                                           DXGI.Format.B8G8R8A8_UNorm,
                                                           D2D.AlphaMode.Premultiplied
                                                         ), 96, 96, D2D.RenderTargetUsage.GdiCompatible,
                                                         D2D.FeatureLevel.Level_DEFAULT
                                                       ) ;
      D2D.WicRenderTarget renderTarget = new( a.Factory, wicBitmap, sharedTarget ) ;

      // EndDraw sits in finally so that every BeginDraw is paired with it even if Clear throws,
      // after which the render target is freed through FreeObject.
      renderTarget.BeginDraw(  ) ;
      try {
        RawColor4 fillColor = new(  ) ;
        fillColor.A = 255 ;
        fillColor.R = 255 ;
        fillColor.G = 0 ;
        fillColor.B = 0 ;
        renderTarget.Clear( fillColor ) ;

      } finally {
        renderTarget.EndDraw(  ) ;
        object o = renderTarget ;
        LorlaRel.RTL.__Global.FreeObject( ref o ) ;
        renderTarget = (D2D.WicRenderTarget)o ;
      }
    }

    /// <summary>
    /// Creates a Direct2D bitmap of b.X by b.Y pixels in B8G8R8A8_UNorm with premultiplied alpha
    /// and no initial pixel data; CreateClearBitmap and CopyBitmap fill it afterwards.
    /// </summary>
    public static D2D.Bitmap CreateEmptyBitmap( D2D.RenderTarget a, System.Drawing.Point b ) {
      D2D.BitmapProperties e ;
      e = new D2D.BitmapProperties(
        new D2D.PixelFormat( DXGI.Format.B8G8R8A8_UNorm,
                             D2D.AlphaMode.Premultiplied
                           )
      ) ;
      var result = new D2D.Bitmap( a,
                          new SharpDX.Size2( System.Convert.ToInt32( b.X ),
                                             System.Convert.ToInt32( b.Y )
                                           ), e
                        ) ;
      return result ;
    }
    /// <summary>
    /// Reads a Direct3D 10 texture through a staging copy into a byte array of Height × Pitch and
    /// builds a Direct2D bitmap from it with HAYz. The using blocks dispose both the staging
    /// texture and the surface, and the surface is unmapped inside them first.
    /// </summary>
    public static D2D.Bitmap CreateBitmapFromTexture( D2D.RenderTarget a, D3D10.Texture2D b ) {
      int j ;
      byte[] data = null ;
      D2D.Bitmap result = null ;
      D3D10.Texture2D e ;
      DXGI.Surface f ;
      SharpDX.DataRectangle g ;

      using( e = CreateStagingCopy( b ) ) {
        using( f = e.AsSurface(  ) ) {
          g = f.Map( DXGI.MapFlags.Read ) ;
          j = g.Pitch ;

          var c = b.Description.Height * j ;

          Array.Resize<byte>( ref data, c ) ;
          System.Runtime.InteropServices.Marshal.Copy( g.DataPointer, data, 0,
                                                       b.Description.Height * j
                                                     ) ;
          f.Unmap(  ) ;
        }
      }

      // Here the mapped pitch j is passed as the fourth argument where the other callers pass 0.
      // It was read before the surface was unmapped, so the number is still usable.
      result = HAYz( a,
                     LorlaRel.RTL.__Global.Point( b.Description.Width, b.Description.Height ),
                     data, j, false
                   ) ;

      return result ;
    }
    /// <summary>
    /// Returns a new bitmap of c.X by c.Y pixels holding b, drawn onto a compatible render target
    /// of that size with nearest-neighbor sampling at full opacity. If the sizes differ, b is
    /// stretched or shrunk to fill the area.
    /// </summary>
    public static D2D.Bitmap CopyBitmap( D2D.RenderTarget a, D2D.Bitmap b,
                                         System.Drawing.Point c
                                       ) {
      D2D.Bitmap result;
      D2D.BitmapRenderTarget e ;

      e = new D2D.BitmapRenderTarget( a, D2D.CompatibleRenderTargetOptions.None,
                                      new SharpDX.Size2F( c.X, c.Y )
                                    ) ;

      try {
        e.BeginDraw(  ) ;
        e.DrawBitmap( b,
                      new RawRectangleF( 0, 0, c.X, c.Y ), 1.0f,
                      D2D.BitmapInterpolationMode.NearestNeighbor
                    ) ;
        // EndDraw must finish before the target's bitmap is read, so the copy includes the
        // drawing.
        e.EndDraw(  ) ;

        // Copying into a fresh bitmap keeps the result apart from e's own bitmap, which is freed
        // with e in the finally block.
        result = CreateEmptyBitmap( a, c ) ;
        result.CopyFromBitmap( e.Bitmap, new SharpDX.Point( 0, 0 ),
                                  new SharpDX.Rectangle( 0, 0, c.X, c.Y )
                                ) ;
      }
      finally {
        object o = e ;
        LorlaRel.RTL.__Global.FreeObject( ref o ) ;
        e = (D2D.BitmapRenderTarget)o ;
      }

      return result ;
    }
    /// <summary>
    /// Creates a bitmap of b.X by b.Y pixels in which every byte is zero, which is transparent
    /// black in premultiplied BGRA. The new byte array is zero-filled: b = (10, 5) gives 200 bytes
    /// copied with a pitch of 40.
    /// </summary>
    public static D2D.Bitmap CreateClearBitmap( D2D.RenderTarget a, System.Drawing.Point b ) {
      byte[] data = null ;
      D2D.Bitmap result = CreateEmptyBitmap( a, b ) ;

      var size = 4 * b.X * b.Y ;
      Array.Resize<byte>( ref data, size ) ;

      try {
        result.CopyFromMemory( data, 4 * b.X ) ;
      } finally {
        Array.Resize<byte>( ref data, 0 ) ;
      }

      return result ;
    }
  }

  /// <summary>
  /// Holds a DRAROVEL_Color with its byte channels and the same channels scaled to 0..1 floats; a
  /// channel of 128 becomes 128 / 255 ≈ 0.502. The pattern builders below use the byte channels.
  /// </summary>
  internal struct DirectXColor {
    public LorlaRel.RENNORIX.DRAROVEL_Color Color ;
    public byte R ;
    public byte G ;
    public byte B ;
    public byte A ;
    public SharpDX.Color4 ColorF ;
    public DirectXColor( LorlaRel.RENNORIX.DRAROVEL_Color a ) {
      Color = a ;
      R = a.R ;
      G = a.G ;
      B = a.B ;
      A = a.A ;
      ColorF = new( (float)( R / 255d ),
                    (float)( G / 255d ),
                    (float)( B / 255d ),
                    (float)( A / 255d )
                  ) ;
    }
  }

  /// <summary>
  /// Caches one Direct2D hatch bitmap per brush style, in six slots indexed by PatternIndex. A slot
  /// is rebuilt when it is empty or when the requested color's ARGB differs from the color it was
  /// built with. Destruction disposes every cached bitmap.
  /// </summary>
  internal class HatchBrushCache : LorlaRel.RTL.DRAROVEL_ObjectDisposable {
    /// <summary>
    /// Slot i keeps its bitmap in CA1V and the color it was built with in gA1Q.
    /// </summary>
    private pN8[] brushes ;
    /// <summary>
    /// Walks slots 0 to 5, one per PatternIndex value, and disposes each bitmap that was created.
    /// </summary>
    protected internal override void doDestroy() {
      int i ;
      i = 0 ;
      while (i <= 5) {
        if (brushes[i].CA1V != null)
          brushes[i].CA1V.Dispose ();
        i++ ;
      }
    }

    /// <summary>
    /// Six slots, matching the six PatternIndex values, which is the count the doDestroy loop
    /// assumes.
    /// </summary>
    public HatchBrushCache(  ) {
      Array.Resize<pN8>( ref brushes, 6 ) ;
    }
    /// <summary>
    /// Returns the cached bitmap for style c in color b, building it with HAYz for render target a
    /// on a miss. The cache keeps ownership, and the next call for the same style with a different
    /// color disposes and replaces it, so callers must not dispose it or hold it across such calls.
    /// </summary>
    public D2D.Bitmap GetBrushBitmap( D2D.RenderTarget a,
                                      DirectXColor     b,
                                      LorlaRel.RENNORIX.DRAROVEL_BrushStyle c
                                    ) {
      HatchBrushCache.PatternData data = new(  ) ;
      int i = 0 ;

      // A style not listed here leaves i at 0, so it shares the BDiagonal slot and gets that
      // pattern.
      switch( c ) {
        case LorlaRel.RENNORIX.DRAROVEL_BrushStyle.BDiagonal : i = (int)HatchBrushCache.PatternIndex.BDiagonal ; break ;
        case LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Cross : i = (int)HatchBrushCache.PatternIndex.Cross ; break ;
        case LorlaRel.RENNORIX.DRAROVEL_BrushStyle.DiagCross : i = (int)HatchBrushCache.PatternIndex.DiagCross ; break ;
        case LorlaRel.RENNORIX.DRAROVEL_BrushStyle.FDiagonal : i = (int)HatchBrushCache.PatternIndex.FDiagonal ; break ;
        case LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Horizontal: i = (int)HatchBrushCache.PatternIndex.Horizontal; break;
        case LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Vertical: i = (int)HatchBrushCache.PatternIndex.Vertical ; break ;
      }
      data.clr = b ;
      // The cache key is the style and the ARGB value only; render target a takes no part in it.
      if( ( brushes[i].CA1V is null ) || ( data.clr.Color.ARGB != brushes[i].gA1Q.ARGB ) ) {
        brushes[i].gA1Q = data.clr.Color ;

        switch( i ) {
          case (int)HatchBrushCache.PatternIndex.BDiagonal : BuildBDiagonal( ref data ) ; break ;
          case (int)HatchBrushCache.PatternIndex.Cross : BuildCross( ref data ) ; break ;
          case (int)HatchBrushCache.PatternIndex.DiagCross : BuildDiagCross( ref data ) ; break ;
          case (int)HatchBrushCache.PatternIndex.FDiagonal : BuildFDiagonal( ref data ) ; break ;
          case (int)HatchBrushCache.PatternIndex.Horizontal: BuildHorizontal( ref data ) ; break;
          case (int)HatchBrushCache.PatternIndex.Vertical: BuildVertical( ref data ) ; break;
        }

        // The old bitmap is disposed only after the new pattern bytes are built, just before the
        // slot receives the new bitmap.
        brushes[i].CA1V?.Dispose(  ) ;
        brushes[i].CA1V = DirectXBitmaps.HAYz( a, LorlaRel.RTL.__Global.Point( data.dim, data.dim ), data.arr, 0, false ) ;
      }

      return brushes[i].CA1V ;
    }
    /// <summary>
    /// Fills an 8 × 8 tile in which pixel (row i, column k) is colored when i + k = 7, a line from
    /// top right to bottom left, and every other pixel is zero. Each pixel's bytes are B, G, R, A
    /// at offset 4 × (i × dim + k), so row 2, column 5 starts at 4 × 21 = 84.
    /// </summary>
    internal static void BuildBDiagonal( ref PatternData a ) {
      a.dim = 8 ;
      a.arr = new Byte[4 * a.dim * a.dim];
      for (a.i = 0 ; a.i <= a.dim - 1 ; a.i++) {
        for (a.k = 0 ; a.k <= a.dim - 1 ; a.k++) {
          if( (a.i + a.k) == (a.dim - 1) ) {
            a.arr[4 * (a.i * a.dim + a.k)] = a.clr.B ;
            a.arr[4 * (a.i * a.dim + a.k) + 1] = a.clr.G ;
            a.arr[4 * (a.i * a.dim + a.k) + 2] = a.clr.R ;
            a.arr[4 * (a.i * a.dim + a.k) + 3] = a.clr.A ;
          } else {
            a.arr[4 * (a.i * a.dim + a.k)] = 0 ;
            a.arr[4 * (a.i * a.dim + a.k) + 1] = 0 ;
            a.arr[4 * (a.i * a.dim + a.k) + 2] = 0 ;
            a.arr[4 * (a.i * a.dim + a.k) + 3] = 0 ;
          }
        }
      }
    }
    /// <summary>
    /// Fills a 6 × 6 tile with row 3 and column 3 colored (dim / 2 = 3), making a plus shape in
    /// which 11 of the 36 pixels are set.
    /// </summary>
    internal static void BuildCross( ref PatternData a ) {
      a.dim = 6 ;
      a.arr = new Byte[4 * a.dim * a.dim];
      for (a.i = 0 ; a.i <= a.dim - 1 ; a.i++) {
        for (a.k = 0 ; a.k <= a.dim - 1 ; a.k++) {
          if( ( a.i == a.dim / 2 ) || ( a.k == a.dim / 2 ) ) {
            a.arr[4 * (a.i * a.dim + a.k)] = a.clr.B ;
            a.arr[4 * (a.i * a.dim + a.k) + 1] = a.clr.G ;
            a.arr[4 * (a.i * a.dim + a.k) + 2] = a.clr.R ;
            a.arr[4 * (a.i * a.dim + a.k) + 3] = a.clr.A ;
          } else {
            a.arr[4 * (a.i * a.dim + a.k)] = 0 ;
            a.arr[4 * (a.i * a.dim + a.k) + 1] = 0 ;
            a.arr[4 * (a.i * a.dim + a.k) + 2] = 0 ;
            a.arr[4 * (a.i * a.dim + a.k) + 3] = 0 ;
          }
        }
      }
    }
    /// <summary>
    /// Fills an 8 × 8 tile colored on the main diagonal (i = k) and wherever i + k = 8. That second
    /// line runs from (1, 7) to (7, 1), since (0, 8) lies outside the tile, and it crosses the
    /// first line at (4, 4).
    /// </summary>
    internal static void BuildDiagCross( ref PatternData a ) {
      a.dim = 8 ;
      a.arr = new Byte[4 * a.dim * a.dim];

      for (a.i = 0 ; a.i <= a.dim - 1 ; a.i++) {
        for (a.k = 0 ; a.k <= a.dim - 1 ; a.k++) {
          if( ( a.i == a.k ) || ( ( a.i + a.k ) == a.dim ) ) {
            a.arr[4 * (a.i * a.dim + a.k)] = a.clr.B ;
            a.arr[4 * (a.i * a.dim + a.k) + 1] = a.clr.G ;
            a.arr[4 * (a.i * a.dim + a.k) + 2] = a.clr.R ;
            a.arr[4 * (a.i * a.dim + a.k) + 3] = a.clr.A ;
          } else {
            a.arr[4 * (a.i * a.dim + a.k)] = 0 ;
            a.arr[4 * (a.i * a.dim + a.k) + 1] = 0 ;
            a.arr[4 * (a.i * a.dim + a.k) + 2] = 0 ;
            a.arr[4 * (a.i * a.dim + a.k) + 3] = 0 ;
          }
        }
      }
    }
    /// <summary>
    /// Fills an 8 × 8 tile colored only on the main diagonal i = k, from top left to bottom right.
    /// </summary>
    internal static void BuildFDiagonal( ref PatternData a ) {
      a.dim = 8 ;
      a.arr = new Byte[4 * a.dim * a.dim];
      for (a.i = 0 ; a.i <= a.dim - 1 ; a.i++) {
        for (a.k = 0 ; a.k <= a.dim - 1 ; a.k++) {
          if (a.i == a.k) {
            a.arr[4 * (a.i * a.dim + a.k)] = a.clr.B ;
            a.arr[4 * (a.i * a.dim + a.k) + 1] = a.clr.G ;
            a.arr[4 * (a.i * a.dim + a.k) + 2] = a.clr.R ;
            a.arr[4 * (a.i * a.dim + a.k) + 3] = a.clr.A ;
          } else {
            a.arr[4 * (a.i * a.dim + a.k)] = 0 ;
            a.arr[4 * (a.i * a.dim + a.k) + 1] = 0 ;
            a.arr[4 * (a.i * a.dim + a.k) + 2] = 0 ;
            a.arr[4 * (a.i * a.dim + a.k) + 3] = 0 ;
          }
        }
      }
    }
    /// <summary>
    /// Fills a 6 × 6 tile with only row 3 colored.
    /// </summary>
    internal static void BuildHorizontal( ref PatternData a ) {
      a.dim = 6 ;
      a.arr = new Byte[4 * a.dim * a.dim];
      for (a.i = 0 ; a.i <= a.dim - 1 ; a.i++) {
        for (a.k = 0 ; a.k <= a.dim - 1 ; a.k++) {
          if (a.i == a.dim / 2) {
            a.arr[4 * (a.i * a.dim + a.k)] = a.clr.B ;
            a.arr[4 * (a.i * a.dim + a.k) + 1] = a.clr.G ;
            a.arr[4 * (a.i * a.dim + a.k) + 2] = a.clr.R ;
            a.arr[4 * (a.i * a.dim + a.k) + 3] = a.clr.A ;
          } else {
            a.arr[4 * (a.i * a.dim + a.k)] = 0 ;
            a.arr[4 * (a.i * a.dim + a.k) + 1] = 0 ;
            a.arr[4 * (a.i * a.dim + a.k) + 2] = 0 ;
            a.arr[4 * (a.i * a.dim + a.k) + 3] = 0 ;
          }
        }
      }
    }
    /// <summary>
    /// Fills a 6 × 6 tile with only column 3 colored.
    /// </summary>
    internal static void BuildVertical( ref PatternData a ) {
      a.dim = 6 ;
      a.arr = new Byte[4 * a.dim * a.dim];
      for (a.i = 0 ; a.i <= a.dim - 1 ; a.i++) {
        for (a.k = 0 ; a.k <= a.dim - 1 ; a.k++) {
          if (a.k == a.dim / 2) {
            a.arr[4 * (a.i * a.dim + a.k)] = a.clr.B ;
            a.arr[4 * (a.i * a.dim + a.k) + 1] = a.clr.G ;
            a.arr[4 * (a.i * a.dim + a.k) + 2] = a.clr.R ;
            a.arr[4 * (a.i * a.dim + a.k) + 3] = a.clr.A ;
          } else {
            a.arr[4 * (a.i * a.dim + a.k)] = 0 ;
            a.arr[4 * (a.i * a.dim + a.k) + 1] = 0 ;
            a.arr[4 * (a.i * a.dim + a.k) + 2] = 0 ;
            a.arr[4 * (a.i * a.dim + a.k) + 3] = 0 ;
          }
        }
      }
    }

    /// <summary>
    /// Working state passed by ref to the builders: dim is the tile side, arr holds the BGRA bytes
    /// (4 × dim × dim), i and k are the row and column loop counters, and clr is the color drawn.
    /// </summary>
    internal struct PatternData {
      public int dim;
      public byte[] arr;
      public int i;
      public int k;
      public DirectXColor clr;
    }

    /// <summary>
    /// Slot numbers into brushes; the values 0 to 5 must stay in step with the array size set in
    /// the constructor and with the doDestroy loop.
    /// </summary>
    private enum PatternIndex {
      BDiagonal = 0,
      Cross = 1,
      DiagCross = 2,
      FDiagonal = 3,
      Horizontal = 4,
      Vertical = 5
    }
  }
}
