/*
 * Registers a SharpDX renderer by name and creates the shared cache and lock objects, then wraps
 * the Direct2D drawing state of one canvas. T_CanvasEncapsulation holds a render target together
 * with pen, brush and font settings and their SharpDX counterparts. Its constructors either build
 * a target on a texture's surface, create an offscreen bitmap target compatible with a parent
 * target, or leave the target empty for AssignTarget. doDestroy frees the drawing objects and
 * disposes the target only when the canvas owns it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using SharpDX.Direct2D1;
using SharpDX.Direct3D10;
using SharpDX.DXGI;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.SharpDX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.SharpDX
{
  /// <summary>
  ///   SharpDX implementation of renderer.
  /// </summary>
  public class Unit_GisRendererSharpDX
  {
    #region SelfRegisterRenderer
    /// <summary>
    ///   Register DRAROVEL_Renderer.
    /// </summary>
    public static void SelfRegisterRenderer()
    {
      LorlaRel.RENNORIX.__Global.RegisterRenderer( "DRAROVEL_RendererSharpDX", DRAROVEL_RendererSharpDX.MetaClass.Instance );

      // Plain assignment, so calling SelfRegisterRenderer again replaces the existing cache and
      // lock instances with new ones.
      __Global.oCache = new Internal.NHD() ;
      __Global.wicLock = new TCriticalSection();
    }
    #endregion
  }
}
//##############################################################################

namespace LorlaRel.RENNORIX.SharpDX
{
  /// <summary>
  ///   Canvas encapsulation for SharpDX rendering.
  /// </summary>
  public class T_CanvasEncapsulation : DRAROVEL_ObjectDisposable
  {
    #region Properties
    public global::SharpDX.Direct3D10.Texture2D Texture ;
    public global::SharpDX.Direct2D1.RenderTarget Target ;
    public global::SharpDX.DXGI.Surface Surface ;
    public DRAROVEL_Pen Pen;
    public DRAROVEL_Brush Brush;
    public DRAROVEL_Font Font ;
    /// <summary>
    /// Typed as object so doDestroy can release them through the generic FreeObject; DxFont starts
    /// null in every constructor.
    /// </summary>
    public object DxPen;
    public object DxBrush;
    public object DxFont;
    /// <summary>
    /// Every constructor sets this to 100.
    /// </summary>
    public int transparency;
    public bool usePen;
    public bool useBrush;
    /// <summary>
    /// When true, doDestroy disposes Target; AssignTarget sets it false.
    /// </summary>
    public bool OwnTarget;
    #endregion

    #region private

    /// <inheritdoc/>
    protected internal override void doDestroy()
    {
      { // free an object
        // FreeObject takes a ref object, so each field is copied to a temporary, freed, and
        // whatever FreeObject leaves is cast back into the field.
        object lcObj__ = DxFont; LorlaRel.RTL.__Global.FreeObject(ref lcObj__); DxFont = (object)lcObj__;   
        lcObj__ = DxBrush; LorlaRel.RTL.__Global.FreeObject(ref lcObj__); DxBrush = (object)lcObj__;   
        lcObj__ = DxPen; LorlaRel.RTL.__Global.FreeObject(ref lcObj__); DxPen = (object)lcObj__;   
        lcObj__ = Font; LorlaRel.RTL.__Global.FreeObject(ref lcObj__); Font = (DRAROVEL_Font)lcObj__;   
        lcObj__ = Brush; LorlaRel.RTL.__Global.FreeObject(ref lcObj__); Brush = (DRAROVEL_Brush)lcObj__;   
        lcObj__ = Pen; LorlaRel.RTL.__Global.FreeObject(ref lcObj__); Pen = (DRAROVEL_Pen)lcObj__; }
      // A target handed in through AssignTarget belongs to the caller, so it is neither disposed
      // nor cleared here.
      if (OwnTarget)
      {
        if (Target is System.IDisposable) ((System.IDisposable) Target).Dispose() ; 

        Target    = null;
      }

      // Surface and Texture are disposed whatever OwnTarget says, so a texture passed to the first
      // constructor is owned by the canvas; both are null for the other constructors and the
      // checks skip them.
      if (Surface is System.IDisposable) ((System.IDisposable) Surface).Dispose() ;
      if (Texture is System.IDisposable) ((System.IDisposable) Texture).Dispose() ;

      Surface   = null;
      Texture   = null;

      // The base cleanup runs last, after this class has released its own resources.
      base.doDestroy();
    }
    #endregion

    #region Constructors
    /// <summary>
    ///   Constructor.
    /// </summary>
    /// <param name="_factory">
    ///   SharpDX Factory object to be used to get RenderTarget
    /// </param>
    /// <param name="_texture">
    ///   SharpDX Texture object
    /// </param>
    /// <param name="_properties">
    ///   SharpDX RenderTargetProperties to be used to get RenderTarget
    /// </param>
    public T_CanvasEncapsulation(
                                  global::SharpDX.Direct2D1.Factory _factory ,
                                  global::SharpDX.Direct3D10.Texture2D _texture ,
                                  global::SharpDX.Direct2D1.RenderTargetProperties _properties
                                )
    {

      Texture  = _texture ;
      // Target needs this DXGI surface, so it must be obtained from the texture before the render
      // target is created.
      Surface  = Texture.AsSurface();
      Target   = new global::SharpDX.Direct2D1.RenderTarget( _factory, Surface, _properties );
      Pen       = new DRAROVEL_Pen() ;
      Brush     = new DRAROVEL_Brush() ;
      Font      = new DRAROVEL_Font() ;
      DxPen     = new T_PenEx() ;
      DxBrush   = new T_BrushEx() ;
      DxFont    = null;
      transparency = 100;
      usePen    = true;
      useBrush  = true;
      OwnTarget = true;
    }

    /// <summary>
    ///   Constructor.
    /// </summary>
    /// <param name="_target">
    ///   parent RenderTarget to be used
    /// </param>
    /// <param name="_size">
    ///   size of BitmapRenderTarget
    /// </param>
    public T_CanvasEncapsulation( global::SharpDX.Direct2D1.RenderTarget _target ,
                                global::SharpDX.Size2F _size)
    {
      Texture = null;
      Surface = null;
      // An offscreen bitmap of _size, compatible with the parent target; Texture and Surface stay
      // null because no DXGI surface is involved.
      Target = new BitmapRenderTarget(_target, CompatibleRenderTargetOptions.None, _size);
      Pen       = new DRAROVEL_Pen() ;
      Brush     = new DRAROVEL_Brush() ;
      Font      = new DRAROVEL_Font() ;
      DxPen     = new T_PenEx() ;
      DxBrush   = new T_BrushEx() ;
      DxFont    = null;
      transparency = 100;
      usePen    = true;
      useBrush  = true;
      OwnTarget = true;
    }

    /// <summary>
    ///   Constructor.
    /// </summary>
    public T_CanvasEncapsulation()
    {
      Texture = null;
      Surface = null;
      // No target yet; AssignTarget is the shown way to attach one.
      Target    = null;
      Pen       = new DRAROVEL_Pen() ;
      Brush     = new DRAROVEL_Brush() ;
      Font      = new DRAROVEL_Font() ;
      DxPen     = new T_PenEx() ;
      DxBrush   = new T_BrushEx() ;
      DxFont    = null;
      transparency = 100;
      usePen    = true;
      useBrush  = true;
      OwnTarget = true;
    }
    #endregion
    /// <summary>
    /// Attaches a caller-owned target; clearing OwnTarget keeps doDestroy from disposing it.
    /// </summary>
    public void AssignTarget(global::SharpDX.Direct2D1.RenderTarget _target)
    {
      Target = _target;
      OwnTarget = false;
    }
  }
}
//##############################################################################
