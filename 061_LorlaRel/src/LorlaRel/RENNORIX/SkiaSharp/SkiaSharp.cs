/*
 * Connects the SkiaSharp renderer to a Windows OpenGL context. DRAROVEL_RendererSkiaSharpCache
 * only adds a bitmap that it frees on destruction. DRAROVEL_OpenGLConnection's constructor gets a
 * device context for a window, sets a pixel format, creates and binds a WGL context, and builds a
 * GRContext on it. CreateCanvas then wraps the window's default framebuffer in a surface held in
 * fields, Flush shows it by swapping buffers, and FreeCanvas releases it. CreateRendererCanvas and
 * RendererFlush instead draw into a separate GPU surface and copy its pixels into a target image.
 */
using System;
using System.Linq;
namespace LorlaRel.RENNORIX.SkiaSharp
{
  using global::SkiaSharp;
  using LorlaRel.RTL;
  #region DRAROVEL_RendererSkiaSharpCache
    /// <summary>
    ///   SkiaSharp renderer cache class.
    /// </summary>
  public class DRAROVEL_RendererSkiaSharpCache : DRAROVEL_RendererAbstractCache
  {
    /// <summary>
    /// Bitmap held by this cache entry. doDestroy frees it before the base class cleanup runs.
    /// </summary>
    internal DRAROVEL_Bitmap   bmp    ;

    /// <inheritdoc/>
    protected internal override void  doDestroy ()
    {
      Object obj = bmp;
      LorlaRel.RTL.__Global.FreeObject( ref obj );
      bmp = (DRAROVEL_Bitmap)obj;
      base.doDestroy();
    }

    /// <inheritdoc/>
    public DRAROVEL_RendererSkiaSharpCache(
       DRAROVEL_Extent        _extent ,
       System.Drawing.Point
                          _size   ,
       int                _serial
    )
      : base( _extent, _size, _serial )
    {
    }
  }
  #endregion

  #region DRAROVEL_OpenGLConnection

  /// <summary>
  ///   OpenGL cache class for special usage.
  /// </summary>
  public class DRAROVEL_OpenGLConnection : DRAROVEL_BaseObjectDisposable
  {
    /// <summary>
    /// Flag values for the Windows pixel format descriptor: double buffered, draw to a window,
    /// support OpenGL, and the RGBA pixel type.
    /// </summary>
    private const int PFD_DOUBLEBUFFER   = 0x00000001;
    private const int PFD_DRAW_TO_WINDOW = 0x00000004;
    private const int PFD_SUPPORT_OPENGL = 0x00000020;
    private const int PFD_TYPE_RGBA      = 0;

    /// <summary>
    /// handle is the window and deviceCtx its device context from GetDC. GLctx is the WGL context,
    /// and doDestroy releases the device context only when GLctx is set.
    /// </summary>
    internal IntPtr      handle       ;
    internal IntPtr      deviceCtx    ;
    internal IntPtr      GLctx         ;
    internal GRGlInterface     glInterface  ;
    internal GRContext         glContext    ;
    /// <summary>
    /// CreateCanvas sets renderTarget and surface, and FreeCanvas releases them. Flush reads
    /// surface, so it belongs between those two calls.
    /// </summary>
    internal GRBackendRenderTarget  renderTarget ;
    internal SKSurface         surface      ;

    /// <inheritdoc/>
    protected internal override void  doDestroy ()
    {
      // The Skia objects are freed first, while the GL context is still current. Then the context
      // is unbound and deleted, and the device context is released. When GLctx is zero, none of
      // this runs.
      if( GLctx != IntPtr.Zero )
      {
        Object obj = glContext;
        LorlaRel.RTL.__Global.FreeObject( ref obj );
        glContext = (GRContext)obj;
        obj = glInterface;
        LorlaRel.RTL.__Global.FreeObject( ref obj );
        glInterface = (GRGlInterface)obj;

        __Global.wglMakeCurrent( IntPtr.Zero, IntPtr.Zero );
        __Global.wglDeleteContext( GLctx );
        GLctx = IntPtr.Zero;
        __Global.ReleaseDC( handle, deviceCtx );
      }
      base.doDestroy();
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage(
      "Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope"
    )]
    /// <summary>
    /// Object instance constructor.
    /// </summary>
    ///  <param name="_handle">
    ///    window handle
    ///  </param>
    public DRAROVEL_OpenGLConnection(
      IntPtr _handle
    )
    {
      handle = _handle;
      // The device context is held for the object's lifetime and released in doDestroy.
      deviceCtx = __Global.GetDC( _handle );
      DRAROVEL_PixelFormatDescriptor pfd = new DRAROVEL_PixelFormatDescriptor();
      pfd.Size           = (ushort)System.Runtime.InteropServices.Marshal.SizeOf(
          typeof( DRAROVEL_PixelFormatDescriptor )
      );
      pfd.Version        = 1;
      pfd.Flags          = PFD_DRAW_TO_WINDOW | PFD_SUPPORT_OPENGL | PFD_DOUBLEBUFFER;
      pfd.iPixelType     = PFD_TYPE_RGBA;
      pfd.iLayerType     = 0;        //  main layer
      pfd.ColorBits      = 32;
      // Per-channel bits and shifts of zero leave the choice to ChoosePixelFormat. It returns the
      // closest supported format to 32-bit color, 32-bit depth and 8-bit stencil.
      pfd.RedBits        = 0;
      pfd.RedShift       = 0;
      pfd.GreenBits      = 0;
      pfd.GreenShift     = 0;
      pfd.BlueBits       = 0;
      pfd.BlueShift      = 0;
      pfd.AlphaBits      = 0;
      pfd.AlphaShift     = 0;
      pfd.AccumBits      = 0;
      pfd.AccumRedBits   = 0;
      pfd.AccumGreenBits = 0;
      pfd.AccumBlueBits  = 0;
      pfd.AccumAlphaBits = 0;
      pfd.DepthBits      = 32;
      pfd.StencilBits    = 8;
      pfd.AuxBuffers     = 0;
      pfd.Reserved       = 0;
      pfd.LayerMask      = 0;
      pfd.OverlayMask    = 0;
      pfd.DamageMask     = 0;
      // Windows lets a window's pixel format be set only once, so a second connection on the same
      // window keeps the first format.
      int idx           = __Global.ChoosePixelFormat( deviceCtx, ref pfd );
      __Global.SetPixelFormat( deviceCtx, idx, ref pfd );
      GLctx = __Global.wglCreateContext( deviceCtx );
      // The context is made current before GRGlInterface.Create, which loads GL functions from the
      // current context.
      __Global.wglMakeCurrent( deviceCtx, GLctx );

      glInterface = GRGlInterface.Create();
      // Construction ends with a plain Exception when the interface does not validate.
      if( !glInterface.Validate() )
        throw new Exception();

      glContext = GRContext.CreateGl( glInterface );
    }

    /// <summary>
    /// Create OpenGL canvas. It is recommended to use one canvas only.
    /// </summary>
    /// <param name="_width">
    /// width of cache canvas
    /// </param>
    /// <param name="_height">
    /// height of cache canvas
    /// </param>
    /// <returns>
    /// Object with OpenGL canvas. If not possible to create, object will be null.
    /// </returns>
    [System.Diagnostics.CodeAnalysis.SuppressMessage(
      "Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope"
    )]
    public Object CreateCanvas(
        int _width ,
        int _height
    )
    {
      Object result = null;
      Object obj;
      // These fields are reset here. Call FreeCanvas on an earlier canvas before creating another.
      renderTarget = null;
      surface = null;
      try
      {
        try
        {
          var imageInfo = new SKImageInfo( _width, _height, SKColorType.Rgba8888, SKAlphaType.Premul );
          GRGlFramebufferInfo glInfo = new GRGlFramebufferInfo();
          // Framebuffer object 0 is the window's default framebuffer, so the surface draws into
          // the back buffer that Flush swaps.
          glInfo.FramebufferObjectId = 0;
          glInfo.Format = 0x8058;
          // The 8 stencil bits match the StencilBits asked for in the constructor.
          renderTarget = new GRBackendRenderTarget(
            _width,                     //  width
            _height,                    //  height
            1,                          //  sample count
            8,                          //  stencil bits 
            glInfo                      //  framebuffer info
          );
          // BottomLeft is used because a GL default framebuffer has its origin at the bottom left.
          surface = SKSurface.Create( glContext, renderTarget, GRSurfaceOrigin.BottomLeft, SKColorType.Rgba8888 );
          result = surface.Canvas;
        }
        finally
        {
          // result stays null if any earlier step failed. The partly built surface and render
          // target are then freed here, before an exception reaches the catch.
          if( result == null )
          {
            obj = surface;
            LorlaRel.RTL.__Global.FreeObject( ref obj );
            surface = (SKSurface)obj;
            obj = renderTarget;
            LorlaRel.RTL.__Global.FreeObject( ref obj );
            renderTarget = (GRBackendRenderTarget)obj;
          }
        }
      }
      catch( Exception )
      {
        // The exception is not rethrown, and null is returned as the failure signal.
        LorlaRel.RTL.__Global.FreeObject( ref result );
        obj = surface;
        LorlaRel.RTL.__Global.FreeObject( ref obj );
        surface = (SKSurface)obj;
        obj = renderTarget;
        LorlaRel.RTL.__Global.FreeObject( ref obj );
        renderTarget = (GRBackendRenderTarget)obj;
      }
      return result;
    }

    /// <summary>
    /// Create OpenGL canvas for normal SKSurface
    /// </summary>
    /// <param name="_width">width of canvas</param>
    /// <param name="_height">height of canvas</param>
    /// <param name="_surface">created surface; null on failure</param>
    /// <param name="_canvas">created canvas; null on failure</param>
    [System.Diagnostics.CodeAnalysis.SuppressMessage(
      "Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope"
    )]
    public void CreateRendererCanvas(
        int _width,
        int _height,
        ref SKSurface _surface,
        ref SKCanvas _canvas
    )
    {
      _canvas = null;
      _surface = null;
      Object obj;

      try
      {
        try
        {
          // Unlike CreateCanvas, this makes a budgeted offscreen GPU surface in BGRA. It is handed
          // to the caller through the ref parameters and is not stored in the fields.
          var imageInfo = new SKImageInfo( _width, _height, SKColorType.Bgra8888, SKAlphaType.Premul );
          _surface = SKSurface.Create( glContext, true, imageInfo );
          _canvas = _surface.Canvas;
        }
        finally
        {
          // If no canvas was obtained, the surface is freed, so the caller sees both outputs null
          // on failure.
          if( _canvas == null )
          {
            obj = _surface;
            LorlaRel.RTL.__Global.FreeObject( ref obj );
            _surface = (SKSurface)obj;
          }
        }
      }
      catch( Exception )
      {
        // The exception is not rethrown. Any canvas and surface are freed, so the caller checks
        // for null.
        obj = _canvas;
        LorlaRel.RTL.__Global.FreeObject( ref obj );
        _canvas = (SKCanvas)obj;
        obj = _surface;
        LorlaRel.RTL.__Global.FreeObject( ref obj );
        _surface = (SKSurface)obj;
      }
    }

    /// <summary>
    ///  Free canvas
    /// </summary>
    /// <param name="_canvas">
    /// Canvas object.
    /// </param>
    public void FreeCanvas( ref Object _canvas )
    {
      // An object that is not an SKCanvas, including null, leaves everything untouched. Otherwise
      // the canvas is freed, then the stored surface and render target, and the caller's reference
      // is cleared.
      if( !( _canvas is SKCanvas ) )
        return;

      SKCanvas canvas = _canvas as SKCanvas;
      Object obj = canvas;
      LorlaRel.RTL.__Global.FreeObject( ref obj );
      canvas = (SKCanvas)obj;
      _canvas = null;
      obj = surface;
      LorlaRel.RTL.__Global.FreeObject( ref obj );
      surface = (SKSurface)obj;
      obj = renderTarget;
      LorlaRel.RTL.__Global.FreeObject( ref obj );
      renderTarget = (GRBackendRenderTarget)obj;
    }

    /// <summary>
    /// Flush frame to target canvas. 
    /// </summary>
    public void Flush(
    )
    {
      // The steps run in order: Skia work on the surface is flushed, the GRContext submits it to
      // GL, and only then are the buffers swapped to show the frame. surface is null unless
      // CreateCanvas succeeded.
      surface.Flush();
      glContext.Flush();
      __Global.SwapBuffers( deviceCtx );
    }

    /// <summary>
    ///  Copy frame from rendering surface to OpenGL viewport
    /// </summary>
    /// <param name="_surface"> renderer surface </param>
    /// <param name="_canvas" > renderer canvas </param>
    /// <param name="_image"> target image </param>
    public void RendererFlush(
      SKSurface  _surface,
      SKCanvas   _canvas,
      SKImage    _image
    )
    {
      byte[] arr = null;
      // The caller's canvas is disposed here and must not be used after this call. The surface is
      // flushed but not disposed.
      _canvas.Dispose();
      _surface.Flush();
      SKImage gpuSnapshot = _surface.Snapshot();
      // ToRasterImage reads the GPU image into CPU memory. When it returns the same object, the
      // snapshot was already raster, so gpuSnapshot is disposed only when the two differ.
      SKImage snapshot = gpuSnapshot.ToRasterImage();
      if( !Object.ReferenceEquals( gpuSnapshot, snapshot ) )
        gpuSnapshot.Dispose();
      try
      {
        // Images of a different pixel size are skipped. The finally block still frees the snapshot
        // and flushes the GL context.
        if( ( snapshot.Width != _image.Width ) ||
            ( snapshot.Height != _image.Height )
          )
        {
          return;
        }
        var rendererPixels = snapshot.PeekPixels();
        var oglPixels = _image.PeekPixels();
        // If either image cannot expose its pixels, nothing is copied.
        if( ( rendererPixels != null ) && ( oglPixels != null ) )
        {
          var rendererBuffer = rendererPixels.GetPixels();
          var oglBuffer = oglPixels.GetPixels();
          // The source's BytesSize is written into the target, so the two must share color type
          // and row layout, not only width and height. The bytes pass through a managed array
          // because Marshal.Copy has no pointer-to-pointer overload.
          int size = rendererPixels.BytesSize;
          Array.Resize( ref arr, size );
          System.Runtime.InteropServices.Marshal.Copy( rendererBuffer, arr, 0, rendererPixels.BytesSize );
          System.Runtime.InteropServices.Marshal.Copy( arr, 0, oglBuffer, rendererPixels.BytesSize );
        }
      }
      finally
      {
        Object obj = snapshot;
        LorlaRel.RTL.__Global.FreeObject( ref obj );
        snapshot = (SKImage)obj;
        glContext.Flush();
      }
    }
  }

  #endregion
}
