/*
 * Draws maps and the shape editor with Direct2D onto Direct3D10 textures or onto a Direct2D render
 * target supplied by the context. The constructor creates the factories, a hardware device
 * (falling back to WARP), a texture description and render-target properties. CreateContext sizes
 * that texture, then RestoreContext or RestoreContextEx builds the main canvas wNLg and makes it
 * the current canvas DNLe. Drawing calls switch DNLe to a layer canvas (transparency oNL8, labels
 * iNL3, charts oNL0, editor aNLm) and restore it in finally blocks. AfterDraw ends drawing on each
 * canvas and copies the results into the context's bitmaps.
 */
using System.Drawing.Imaging;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Drawing;
using SharpDX;
using SharpDX.Direct2D1;
using SharpDX.Mathematics.Interop;
using SharpDX.Direct3D10;
using SharpDX.DXGI;
using SharpDX.IO;
using SharpDX.WIC;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.SharpDX {
public partial class DRAROVEL_RendererSharpDX : DRAROVEL_RendererAbstract {

  /// <summary>
  /// Draws a marker for each vertex inside the visible extent and, optionally, its index and Z
  /// value. Markers are thinned: a vertex gets a marker only if its Manhattan pixel distance from
  /// the last drawn marker is at least 2 * markerSize. Labels are thinned again by font size.
  /// Last-drawn positions carry across parts, so a part's first vertex is measured against the
  /// previous part's last marker.
  /// </summary>
  internal void RenderEditorVertices(   DRAROVEL_Shape  shape  ) {
    DRAROVEL_Extent extent ;
    int part ;
    int point ;
    int lastPoint ;
    int lastMarkerX ;
    int lastMarkerY ;
    int lastLabelX ;
    int lastLabelY ;
    DRAROVEL_Point3D point3D ;
    double x = 0;
    double y = 0;
    extent = Viewer.VisibleExtent ;
    int px ;
    int py ;
    // Half the marker side in pixels, from 45 twips. A marker covers px - markerSize + 1 to px +
    // markerSize - 1, so markerSize 3 gives a 5-pixel square.
    int markerSize = TwipsToPixels( 45 ) ;
    eNLH (   ) ;
    // Starting the last positions at -1000 puts them far from normal on-screen points, so the
    // first visible vertex passes both spacing tests.
    lastMarkerX = -1000 ;
    lastMarkerY = -1000 ;
    lastLabelX = -1000 ;
    lastLabelY = -1000 ;
    int textWidth ;
    int lastPart = shape.GetNumParts (   ) - 1;
    part = 0;
    for ( ; (part <= lastPart); part++ ) {
      if ( shape.GetPartSize( part ) <= 0 ) {
        continue;
      }
      // Polygon parts stop one point earlier than other shapes, so the final stored point of each
      // polygon part gets no marker or number.
      if ( shape is DRAROVEL_ShapePolygon ) {
        lastPoint = shape.GetPartSize( part ) - 2 ;
      }
      else {
        lastPoint = shape.GetPartSize( part ) - 1 ;
      }
      for ( point = 0 ; point <= lastPoint ; point++ ) {
        // The 2D coordinates drive clipping and placement. The 3D point is read only for its Z
        // label.
        shape.GetPointEx( part, point, ref x, ref y ) ;
        point3D = shape.GetPoint3D( part, point ) ;
        if ( x < extent.XMin || x > extent.XMax || y < extent.YMin || y > extent.YMax ) {
          continue;
        }
        // Map to pixel with y flipped, because screen y grows downward. Example: x=100,
        // FExtentX=-50, FZoom=2 gives px=100; y=20, FExtentY=70 gives py=(-20+70)*2=100.
        px = (int)(LorlaRel.RTL.__Global.RoundS( ( x + FExtentX ) * FZoom )) ;
        py = (int)(LorlaRel.RTL.__Global.RoundS( ( -y + FExtentY ) * FZoom )) ;
        // The part being edited (Viewer.Editor.Part) gets a different drawing setup from the other
        // parts.
        if ( part == Viewer.Editor.Part ) {
          LNLA (   ) ;
        }
        else {
          tNLL (   ) ;
        }
        // Example with markerSize 3: last marker at (100,100) and a vertex at (103,102) give 3+2=5
        // < 6, so that vertex is skipped entirely. Its label is skipped too, because the label
        // test sits inside this one.
        if ( LorlaRel.RTL.__Global.Abs( lastMarkerX - px ) + LorlaRel.RTL.__Global.Abs( py - lastMarkerY ) >= 2 * markerSize ) {
          lastMarkerX = px ;
          lastMarkerY = py ;
          tNLJ( px - markerSize + 1, py - markerSize + 1, ( px + markerSize ) - 1, ( py + markerSize ) - 1 ) ;
          // The label threshold 2 * |Size / 2| equals |Size|, so labels need at least one font
          // size of Manhattan spacing.
          if ( LorlaRel.RTL.__Global.Abs( lastLabelX - px ) + LorlaRel.RTL.__Global.Abs( py - lastLabelY ) >= 2.0 * LorlaRel.RTL.__Global.Abs( CanvasFont.Size / 2.0 ) ) {
            lastLabelX = px ;
            lastLabelY = py ;
            if ( Viewer.Editor.ShowPointsNumbers ) {
              // The index is the position within its part, starting at 0, drawn at the marker's
              // lower-right corner.
              JNLy( px + markerSize, py + markerSize, LorlaRel.RTL.__Global.IntToStr( point ) ) ;
              if ( Viewer.Editor.ShowPoints3D ) {
                // jNL6 receives whether Z differs from zero by more than 1e-15.
                jNL6( LorlaRel.RTL.__Global.Abs( point3D.Z ) > 1.0e-015 ) ;
                // The width is measured so the Z text can end 2 * markerSize left of the vertex,
                // placed 2 * markerSize above it.
                textWidth = RNLd( LorlaRel.RTL.__Global.Format( "%.2f", new object[]{ point3D.Z } ) ) ;
                JNLy( ( px - markerSize * 2 ) - textWidth, py - markerSize * 2, LorlaRel.RTL.__Global.Format( "%.2f", new object[]{ point3D.Z } ) ) ;
              }
            }
          }
        }
      }
    }
    // After the loop, the editor's current point is drawn again with the ENLu setup. This happens
    // only when PointPos is a valid index into the edited part.
    if ( Viewer.Editor.PointPos >= 0 && Viewer.Editor.PointPos < shape.GetPartSize( Viewer.Editor.Part ) ) {
      ENLu (   ) ;
      shape.GetPointEx( Viewer.Editor.Part, Viewer.Editor.PointPos, ref x, ref y ) ;
      if ( x >= extent.XMin || x <= extent.XMax || y >= extent.YMin || y <= extent.YMax ) {
        px = (int)(LorlaRel.RTL.__Global.RoundS( ( x + FExtentX ) * FZoom )) ;
        py = (int)(LorlaRel.RTL.__Global.RoundS( ( -y + FExtentY ) * FZoom )) ;
        tNLJ( px - markerSize + 1, py - markerSize + 1, ( px + markerSize ) - 1, ( py + markerSize ) - 1 ) ;
      }
    }
  }

  /// <summary>
  /// Labels the distance between successive labelled vertices of each part. Helper state travels in
  /// the xH8 struct passed by ref to JNLY, pNLI, PNLG, VNLW, CNLC, ANLE and cNLf. The struct is
  /// filled before the ShowEdgesLengths check, so that early return does no drawing.
  /// </summary>
  internal void RenderEditorEdgeLengths(   DRAROVEL_Shape  shape  ) {
    DRAROVEL_RendererSharpDX.xH8 state ;
    DRAROVEL_Extent extent ;
    int markerSize ;
    int part ;
    int point ;
    int lastPoint ;
    int lastMarkerX ;
    int lastMarkerY ;
    double x ;
    double y ;
    int px ;
    int py ;
    int halfTextWidth ;
    int lastLabelX ;
    int lastLabelY ;
    DRAROVEL_Point3D current ;
    DRAROVEL_Point3D previous ;
    int midX ;
    int midY ;
    double length ;
    string text ;
    double angle ;
    int count ;
    bool followAngle ;
    state = new DRAROVEL_RendererSharpDX.xH8 () ;
    state.qq=this ;
    state._shp = shape ;
    x = 0 ;
    y = 0 ;
    previous = new DRAROVEL_Point3D () ;
    if ( !Viewer.Editor.ShowEdgesLengths ) {
      return ;
    }
    extent = Viewer.VisibleExtent ;
    markerSize = TwipsToPixels( 45 ) ;
    followAngle = Viewer.Editor.EditingEdgeLengthsStyle.FollowEdgeAngle ;
    JNLY( ref state ) ;
    lastMarkerX = -1000 ;
    lastMarkerY = -1000 ;
    lastLabelX = -1000 ;
    lastLabelY = -1000 ;
    int lastPart = state._shp.GetNumParts (   ) - 1;
    part = 0;
    for ( ; (part <= lastPart); part++ ) {
      if ( state._shp.GetPartSize( part ) <= 0 ) {
        continue;
      }
      // Unlike the vertex pass, every point is visited, with no extent clipping and no polygon
      // exception. The loop exits after the point equal to lastPoint is handled.
      lastPoint = state._shp.GetPartSize( part ) - 1 ;
      count = 0 ;
      point = 0 ;
      while ( true ) {
        state._shp.GetPointEx( part, point, ref x, ref y ) ;
        px = (int)(LorlaRel.RTL.__Global.RoundS( ( x + FExtentX ) * FZoom )) ;
        py = (int)(LorlaRel.RTL.__Global.RoundS( ( -y + FExtentY ) * FZoom )) ;
        // This uses the same marker thinning as the vertex pass, but label spacing is based on
        // aNLm.Font.Size. When vertices are skipped, the next label measures a straight line from
        // the previous labelled point, not the path through the skipped ones.
        if ( LorlaRel.RTL.__Global.Abs( lastMarkerX - px ) + LorlaRel.RTL.__Global.Abs( py - lastMarkerY ) >= 2 * markerSize ) {
          lastMarkerX = px ;
          lastMarkerY = py ;
          if ( LorlaRel.RTL.__Global.Abs( lastLabelX - px ) + LorlaRel.RTL.__Global.Abs( py - lastLabelY ) >= 2 * LorlaRel.RTL.__Global.Abs( aNLm.Font.Size ) ) {
            // The midpoint is taken before lastLabelX/Y move on. Example: last label (100,100) and
            // current (140,120) give a midpoint of (120,110).
            midX = ( lastLabelX + px ) / 2 ;
            midY = ( lastLabelY + py ) / 2 ;
            lastLabelX = px ;
            lastLabelY = py ;
            current = state._shp.GetPoint3D( part, point ) ;
            // No label is drawn for the first labelled point of a part (count 0, nothing before
            // it) or when state.lcs is null. The length comes from pNLI on the 2D forms of both 3D
            // points.
            if ( ( state.lcs != null ) && ( count > 0 ) ) {
              length = pNLI( ref state, LorlaRel.RENNORIX.__Global.GisPoint2DFrom3D( previous ), LorlaRel.RENNORIX.__Global.GisPoint2DFrom3D( current ) ) ;
              text = state.lcs_units.AsLinear( length, true ) ;
              PNLG( ref state ) ;
              halfTextWidth = VNLW( ref state, text ) / 2 ;
              // The direction vector is taken so its x component is never negative, keeping the
              // angle in (-pi/2, pi/2]. Example: point (100,100) and midpoint (120,80) give
              // ArcTan2(-20,20) = -pi/4.
              if ( followAngle ) {
                if ( midX > px ) {
                  angle = LorlaRel.RTL.__Global.ArcTan2( (double)(midY - py), (double)(midX - px) ) ;
                }
                else {
                  angle = LorlaRel.RTL.__Global.ArcTan2( (double)(py - midY), (double)(px - midX) ) ;
                }
                // Between CNLC, which receives the angle and midpoint, and cNLf, the text is drawn
                // at (-halfTextWidth, 0) rather than at absolute coordinates.
                CNLC( ref state, angle, midX, midY ) ;
                ANLE( ref state, -halfTextWidth, 0 , text ) ;
                cNLf( ref state ) ;
              }
              else {
                // Without rotation, the text starts half its width left of the midpoint.
                ANLE( ref state, midX - halfTextWidth, midY, text ) ;
              }
            }
            // Only labelled points advance previous and count, so measured segments always join
            // two labelled points.
            previous = current ;
            ++count ;
          }
        }
        if ( point == lastPoint ) {
          break ;
        }
        ++point ;
      }
    }
  }

  /// <summary>
  /// Draws the edited shape, then its vertex markers and its edge lengths. An empty shape returns
  /// before any state changes. gNLx and ANLl are paired around the work, and the current canvas
  /// DNLe is restored in finally, even if drawing throws.
  /// </summary>
  internal void RenderEditorShape(   object  context ,   DRAROVEL_Shape  shape  ) {
    DRAROVEL_RendererSharpDX.xHE state ;
    T_CanvasEncapsulation savedContext ;
    state = new DRAROVEL_RendererSharpDX.xHE () ;
    state._context = context ;
    state.qr=this ;
    if ( shape.IsEmpty ) {
      return ;
    }
    savedContext = DNLe ;
    gNLx( ref state ) ;
    // While XNLQ is true, RenderShape draws into aNLm and skips its wNLg null check.
    XNLQ = true ;
    try {
      // Only arcs and polygons have their geometry drawn here. Other shape types get just the
      // vertex and edge overlays.
      if ( shape.ShapeType == DRAROVEL_ShapeType.Arc || shape.ShapeType == DRAROVEL_ShapeType.Polygon ) {
        shape.Draw (   ) ;
      }
      RenderEditorVertices( shape ) ;
      RenderEditorEdgeLengths( shape ) ;
    }
    finally {
      XNLQ = false ;
      DNLe = savedContext ;
      ANLl( ref state ) ;
    }
  }

  /// <summary>
  /// FreeObject takes a ref object, so typed fields go through an object local and are assigned
  /// back. The Direct2D factory is disposed only while lN6V is true, because RestoreContextEx can
  /// replace it with the context's factory and clear lN6V.
  /// </summary>
  protected internal override void doDestroy() {
    object obj = hNLB ;
    LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
    hNLB = obj ;
    mN6S.Dispose (   ) ;
    LorlaRel.RTL.__Global.FreeObject( ref bN61 ) ;
    rN6N.Dispose (   ) ;
    if ( lN6V ) {
      BN6q.Dispose (   ) ;
    }
    base.doDestroy() ;
  }

  public DRAROVEL_RendererSharpDX(
  ) {
    avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi (   ) ;
    global::Internal.cc6.VTki (   ) ;
    BN6q = new global::SharpDX.Direct2D1.Factory() ;
    lN6V = true ;
    global::SharpDX.Direct3D10.ResourceOptionFlags optionFlags ;
    global::SharpDX.Direct2D1.RenderTargetUsage targetUsage ;
    try {
      // A hardware device with BGRA support is needed for Direct2D interop. If creation throws, a
      // WARP software device is used instead, and the textures and targets become GDI-compatible
      // rather than shared.
      rN6N = new global::SharpDX.Direct3D10.Device1( global::SharpDX.Direct3D10.DriverType.Hardware,global::SharpDX.Direct3D10.DeviceCreationFlags.BgraSupport ) ;
      optionFlags = global::SharpDX.Direct3D10.ResourceOptionFlags.Shared ;
      targetUsage = global::SharpDX.Direct2D1.RenderTargetUsage.None ;
    }
    catch ( Exception ) {
      rN6N = new global::SharpDX.Direct3D10.Device1( global::SharpDX.Direct3D10.DriverType.Warp,global::SharpDX.Direct3D10.DeviceCreationFlags.BgraSupport ) ;
      optionFlags = global::SharpDX.Direct3D10.ResourceOptionFlags.GdiCompatible ;
      targetUsage = global::SharpDX.Direct2D1.RenderTargetUsage.GdiCompatible ;
    }
    global::SharpDX.Direct3D10.Texture2DDescription textureDesc ;
    textureDesc = new global::SharpDX.Direct3D10.Texture2DDescription () ;
    // EN6T is the template for every offscreen texture: BGRA8, one mip, one sample, usable as
    // render target and shader resource. CreateContext overwrites its 256x256 size with the
    // context size.
    EN6T = textureDesc ;
    EN6T.Usage=global::SharpDX.Direct3D10.ResourceUsage.Default ;
    EN6T.BindFlags=global::SharpDX.Direct3D10.BindFlags.ShaderResource|global::SharpDX.Direct3D10.BindFlags.RenderTarget ;
    EN6T.CpuAccessFlags=global::SharpDX.Direct3D10.CpuAccessFlags.None ;
    EN6T.Format=global::SharpDX.DXGI.Format.B8G8R8A8_UNorm ;
    EN6T.OptionFlags=optionFlags ;
    EN6T.ArraySize=1 ;
    EN6T.Width=256 ;
    EN6T.Height=256 ;
    EN6T.MipLevels=1 ;
    EN6T.SampleDescription=new global::SharpDX.DXGI.SampleDescription( 1, 0 ) ;
    // 96 DPI makes one Direct2D DIP equal one pixel. Premultiplied BGRA matches the texture
    // format.
    tN6c = new global::SharpDX.Direct2D1.RenderTargetProperties( 
      global::SharpDX.Direct2D1.RenderTargetType.Default,
      new global::SharpDX.Direct2D1.PixelFormat( global::SharpDX.DXGI.Format.B8G8R8A8_UNorm,
        global::SharpDX.Direct2D1.AlphaMode.Premultiplied
      ),
      96.0f,96.0f,targetUsage,
      global::SharpDX.Direct2D1.FeatureLevel.Level_DEFAULT
    ) ;
    bN61 = new Internal.iHH() ;
    mN6S = new global::SharpDX.DirectWrite.Factory( global::SharpDX.DirectWrite.FactoryType.Shared ) ;
    hNLB = null ;
    VN65 = false ;
    PN6p = false ;
    LorlaRel.RENNORIX.__Global.SelfRegisterRenderers (   ) ;
  }

  /// <summary>
  /// Each instance builds its own device and factories in the constructor.
  /// </summary>
  public override DRAROVEL_RendererAbstract CreateInstance(
  ) {
    DRAROVEL_RendererAbstract renderer = new DRAROVEL_RendererSharpDX() ;
    return renderer ;
  }

  /// <summary>
  /// The base call sets Width and Height, which must be copied into EN6T before a canvas is built.
  /// A non-null DrawContextFactory means the context supplies Direct2D objects, so RestoreContextEx
  /// is used instead of RestoreContext.
  /// </summary>
  public override void CreateContext(   IGIS_ViewerParent  _parent ,   IGIS_Viewer  _viewer ,   DRAROVEL_RendererContext  _context ,   System.Drawing.Point  _shift ,   int  _width ,   int  _height ,   int  _ppi ,   int  _fontscale  ) {
    base.CreateContext( _parent, _viewer, _context, _shift, _width, _height, _ppi, _fontscale ) ;
    EN6T.Width=Width ;
    EN6T.Height=Height ;
    if ( Context.DrawContextFactory!=null ) {
      RestoreContextEx (   ) ;
    }
    else {
      RestoreContext (   ) ;
    }
  }

  /// <summary>
  /// Same flow as the other overload, with a tile rectangle passed to the base.
  /// </summary>
  override public void CreateContext(   IGIS_ViewerParent  _parent ,   IGIS_Viewer  _viewer ,   DRAROVEL_RendererContext  _context ,   System.Drawing.Point  _shift ,   int  _width ,   int  _height ,   int  _ppi ,   int  _fontscale ,   System.Drawing.Rectangle  _tilerect  ) {
    base.CreateContext( _parent, _viewer, _context, _shift, _width, _height, _ppi, _fontscale, _tilerect ) ;
    EN6T.Width=Width ;
    EN6T.Height=Height ;
    if ( Context.DrawContextFactory!=null ) {
      RestoreContextEx (   ) ;
    }
    else {
      RestoreContext (   ) ;
    }
  }

  /// <summary>
  /// Builds the main texture canvas when the context has no Direct2D factory. If wNLg already
  /// exists, nothing happens. With BaseMapOnDemand, a cleared bitmap of the context size is
  /// assigned first. A System.Drawing or DRAROVEL_Bitmap base map is converted and painted onto the
  /// new canvas, so drawing starts over its current content. For other base-map types wNLg stays
  /// null.
  /// </summary>
  public override void RestoreContext(
  ) {
    if ( wNLg!=null ) {
      return ;
    }
    if ( wNLg != null ) {
      wNLg.Dispose (   ) ;
    }
    if ( !lN6V ) {
      // This recreates the factory if RestoreContextEx freed the one made in the constructor.
      BN6q = new global::SharpDX.Direct2D1.Factory() ;
      lN6V = true ;
    }
    DN6O=null ;
    if ( Context != null ) {
      if ( Context.BaseMapOnDemand ) {
        Context.AssignBaseMap( 
          new DRAROVEL_Bitmap( Width, Height, BitmapFactory ), true
        ) ;
        ( Context.BaseMap as DRAROVEL_Bitmap ).Clear( DRAROVEL_Color.None ) ;
      }
      if ( Context.BaseMap is System.Drawing.Bitmap ) {
        wNLg = new T_CanvasEncapsulation( BN6q,
          new global::SharpDX.Direct3D10.Texture2D( (global::SharpDX.Direct3D10.Device)(rN6N),EN6T ),
          tN6c
        ) ;
        global::SharpDX.Direct2D1.Bitmap bitmap ;
        bitmap = Internal.YH2.xN63( wNLg.Target, (System.Drawing.Bitmap)(Context.BaseMap) ) ;
        try {
          // BeginDraw stays open after this method. EndDraw happens in AfterDraw or Flush.
          wNLg.Target.BeginDraw (   ) ;
          wNLg.Target.DrawBitmap( bitmap, 1, global::SharpDX.Direct2D1.BitmapInterpolationMode.NearestNeighbor ) ;
        }
        finally {
          if ( bitmap != null ) {
            bitmap.Dispose (   ) ;
          }
        }
      }
      else if ( Context.BaseMap is DRAROVEL_Bitmap ) {
        wNLg = new T_CanvasEncapsulation( BN6q,
          new global::SharpDX.Direct3D10.Texture2D( (global::SharpDX.Direct3D10.Device)(rN6N),EN6T ),
          tN6c
        ) ;
        global::SharpDX.Direct2D1.Bitmap bitmap ;
        bitmap = Internal.YH2.mN6m( (DRAROVEL_Bitmap)(Context.BaseMap), wNLg.Target ) ;
        try {
          wNLg.Target.BeginDraw (   ) ;
          wNLg.Target.DrawBitmap( bitmap, 1, global::SharpDX.Direct2D1.BitmapInterpolationMode.NearestNeighbor ) ;
        }
        finally {
          if ( bitmap != null ) {
            bitmap.Dispose (   ) ;
          }
        }
      }
    }
    // The current canvas points at the main one, and the layer canvases and the ENLK/dNLz values
    // are reset for a new drawing pass.
    DNLe = wNLg ;
    aNLm = null ;
    oNL8 = null ;
    tN6b = null ;
    ENLK = 1 ;
    dNLz = 2 ;
  }

  /// <summary>
  /// Uses the context's Direct2D factory, first freeing the renderer's own factory if it created
  /// one. Without a NativeDrawContext, it wraps SourceDrawContext, begins drawing and clears to
  /// transparent. With one, it only attaches that target and does not begin drawing.
  /// </summary>
  public void RestoreContextEx(
  ) {
    if ( wNLg!=null ) {
      return ;
    }
    if ( wNLg != null ) {
      wNLg.Dispose (   ) ;
    }
    if ( lN6V ) {
      object factory = BN6q ;
      LorlaRel.RTL.__Global.FreeObject( ref factory ) ;
      BN6q = (global::SharpDX.Direct2D1.Factory)factory ;
      lN6V = false ;
    }
    BN6q = Context.DrawContextFactory as global::SharpDX.Direct2D1.Factory ;
    if ( Context.NativeDrawContext == null ) {
      DN6O = Context.SourceDrawContext as global::SharpDX.Direct2D1.RenderTarget ;
      if ( Context.BaseMapOnDemand ) {
        Context.AssignBaseMap(
          new DRAROVEL_Bitmap( Width, Height, (DRAROVEL_BitmapFactory)__Global.BitmapFactorySharpDX() ), true
        );
      }
      wNLg = new T_CanvasEncapsulation( DN6O ) ;
      wNLg.Target.BeginDraw (   ) ;
      wNLg.Target.Clear( (RawColor4)new global::SharpDX.Color4( 0f, 0f, 0f, 0f ) ) ;
    }
    else {
      wNLg = new T_CanvasEncapsulation (   ) ;
      wNLg.AssignTarget( Context.NativeDrawContext as global::SharpDX.Direct2D1.RenderTarget ) ;
    }
    DNLe = wNLg ;
    aNLm = null ;
    oNL8 = null ;
    tN6b = null ;
    ENLK = 1 ;
    dNLz = 2 ;
  }

  /// <summary>
  /// Frees the main canvas and clears the current canvas before the base class releases the
  /// context.
  /// </summary>
  public override void ReleaseContext(
  ) {
    object obj ;
    obj = wNLg ;
    LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
    wNLg = (T_CanvasEncapsulation)obj ;
    DNLe = null ;
    base.ReleaseContext() ;
  }

  public override void PrepareHourglassContext(
  ) {
  }

  /// <summary>
  /// For the chart, label and selection layers, drawing is ended and the texture copied into the
  /// matching context bitmap only when both the bitmap and the canvas exist. The canvas is then
  /// freed. Otherwise only the reference is cleared.
  /// </summary>
  public override void AfterDraw(
  ) {
    object obj ;
    if ( ( Context.Charts != null ) && ( oNL0 != null ) ) {
      oNL0.Target.EndDraw (   ) ;
      Internal.YH2.gN6g( oNL0.Texture, Context.Charts as DRAROVEL_Bitmap ) ;
      obj = oNL0 ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      oNL0 = (T_CanvasEncapsulation)obj ;
    }
    else {
      oNL0 = null ;
    }
    if ( ( Context.Labels != null ) && ( iNL3 != null ) ) {
      iNL3.Target.EndDraw (   ) ;
      Internal.YH2.gN6g( iNL3.Texture, Context.Labels as DRAROVEL_Bitmap ) ;
      obj = iNL3 ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      iNL3 = (T_CanvasEncapsulation)obj ;
    }
    else {
      iNL3 = null ;
    }
    if ( ( Context.Selection != null ) && ( xNLU != null ) ) {
      xNLU.Target.EndDraw (   ) ;
      Internal.YH2.gN6g( xNLU.Texture, Context.Selection as DRAROVEL_Bitmap ) ;
      obj = xNLU ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      xNLU = (T_CanvasEncapsulation)obj ;
    }
    else {
      xNLU = null ;
    }
    // A native target belongs to the caller, so it is only detached. An owned target is ended and
    // copied into the base map by type, and an unsupported base-map type throws.
    if ( Context.NativeDrawContext != null ) {
      wNLg.Target = null ;
    }
    else {
      wNLg.Target.EndDraw (   ) ;
      if ( Context.BaseMap != null ) {
        if ( Context.BaseMap is global::SharpDX.Direct2D1.Bitmap ) {
          (((global::SharpDX.Direct2D1.Bitmap)(Context.BaseMap))).CopyFromRenderTarget( wNLg.Target ) ;
        }
        else if ( Context.BaseMap is System.Drawing.Bitmap ) {
          Internal.YH2.kN6U( wNLg.Texture, (System.Drawing.Bitmap)(Context.BaseMap) ) ;
        }
        else if ( Context.BaseMap is DRAROVEL_Bitmap ) {
          Internal.YH2.BN60( wNLg.Target, wNLg.Target, (DRAROVEL_Bitmap)(Context.BaseMap) ) ;
        }
        else {
          throw new Exception( "DX Error" ) ;
        }
      }
    }
  }

  /// <summary>
  /// Starts an offscreen transparency layer, except at 100 where nothing is created. When drawing
  /// straight onto a Direct2D target (DN6O without a base map, or a Direct2D bitmap base map), that
  /// target is wrapped. Otherwise a new texture from EN6T is used. The layer is cleared to
  /// transparent and becomes current, and RenderShape prefers it while it exists.
  /// </summary>
  public override void LockTransparent(
    int  _transparency
  ) {
    if ( _transparency == 100 ) {
      return  ;
    }
    if ( ( Context.BaseMap == null && DN6O != null ) || ( Context.BaseMap is global::SharpDX.Direct2D1.Bitmap ) ) {
      oNL8 = new T_CanvasEncapsulation( DN6O ) ;
    }
    else {
      oNL8 = new T_CanvasEncapsulation( BN6q,
        new global::SharpDX.Direct3D10.Texture2D( (global::SharpDX.Direct3D10.Device)(rN6N),EN6T ),
        tN6c
      ) ;
    }
    oNL8.transparency=_transparency ;
    oNL8.Target.BeginDraw (   ) ;
    oNL8.Target.Clear( (RawColor4)new global::SharpDX.Color4( 0f, 0f, 0f, 0f ) ) ;
    DNLe = oNL8 ;
  }

  /// <summary>
  /// Ends the transparency layer, hands it to kNLk, frees it and makes wNLg current again. It does
  /// not return to the canvas that was current before LockTransparent.
  /// </summary>
  public override void UnlockTransparent(
  ) {
    object obj ;
    if ( oNL8 != null ) {
      oNL8.Target.EndDraw (   ) ;
      kNLk (   ) ;
      obj = oNL8 ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      oNL8 = (T_CanvasEncapsulation)obj ;
      DNLe = wNLg ;
    }
  }

  public override void RenderShape(
    object _shp,
    bool _selectionOnly = false,
    DRAROVEL_RendererMultipassMode _outlineMode = DRAROVEL_RendererMultipassMode.Single
  ) {
    RenderShape( _shp, (object)null, _selectionOnly, _outlineMode );
  }

  /// <summary>
  /// Returns on a null shape, or outside editor mode when there is no main canvas. Canvas priority
  /// is editor (aNLm), then transparency layer (oNL8), then main (wNLg). _source is cast to the
  /// same shape type, so a source of another type arrives as null. Types outside the switch draw
  /// nothing.
  /// </summary>
  public override void RenderShape(
    object _shp,
    object _source,
    bool _selectionOnly = false,
    DRAROVEL_RendererMultipassMode _outlineMode = DRAROVEL_RendererMultipassMode.Single
  ) {
    if ( _shp == null ) {
      return ;
    }
    if ( !XNLQ )if ( wNLg == null ) {
      return ;
    }
    T_CanvasEncapsulation savedContext = DNLe ;
    if ( XNLQ ) {
      DNLe=aNLm ;
    }
    else if ( oNL8 != null ) {
      DNLe=oNL8 ;
    }
    else {
      DNLe=wNLg ;
    }
    try {
      DRAROVEL_ShapeType shapeType = (_shp as DRAROVEL_Shape).ShapeType ;
      switch ( shapeType ) {
        case DRAROVEL_ShapeType.Point : sNA9( _shp as DRAROVEL_ShapePoint, _source as DRAROVEL_ShapePoint , _selectionOnly ) ; break ;
        case DRAROVEL_ShapeType.MultiPoint : oNAj( _shp as DRAROVEL_ShapeMultiPoint, _source as DRAROVEL_ShapeMultiPoint , _selectionOnly ) ; break ;
        case DRAROVEL_ShapeType.Arc : NNAM( _shp as DRAROVEL_ShapeArc, _source as DRAROVEL_ShapeArc , _selectionOnly, _outlineMode ) ; break ;
        case DRAROVEL_ShapeType.Polygon : XNAa( _shp as DRAROVEL_ShapePolygon, _source as DRAROVEL_ShapePolygon , _selectionOnly, -1 ) ; break ;
        case DRAROVEL_ShapeType.MultiPatch : LNA7( _shp as DRAROVEL_ShapeMultiPatch, _source as DRAROVEL_ShapeMultiPatch , _selectionOnly ) ; break ;
        case DRAROVEL_ShapeType.Complex : CNAD( _shp as DRAROVEL_ShapeComplex, _source as DRAROVEL_ShapeComplex , _selectionOnly, _outlineMode ) ; break ;
      }
    }
    finally {
      DNLe=savedContext ;
    }
  }

  /// <summary>
  /// Labels are drawn on the label canvas iNL3 after LNAu. Arcs use hNAF and every other listed
  /// type uses fNA2. This overload passes false and a null points array.
  /// </summary>
  public override void RenderLabel(
    object _shp
  ) {
    T_CanvasEncapsulation savedContext ;
    System.Drawing.Point[] points = null ;
    LNAu (   ) ;
    savedContext = DNLe ;
    try {
      DNLe = iNL3 ;
      DRAROVEL_ShapeType shapeType = (_shp as DRAROVEL_Shape).ShapeType ;
      switch ( shapeType ) {
        case DRAROVEL_ShapeType.Point : fNA2( _shp as DRAROVEL_Shape, false, ref points ) ; break ;
        case DRAROVEL_ShapeType.MultiPoint : fNA2( _shp as DRAROVEL_Shape, false, ref points ) ; break ;
        case DRAROVEL_ShapeType.Arc : hNAF( _shp as DRAROVEL_Shape, false, ref points ) ; break ;
        case DRAROVEL_ShapeType.Polygon : fNA2( _shp as DRAROVEL_Shape, false, ref points ) ; break ;
        case DRAROVEL_ShapeType.MultiPatch : fNA2( _shp as DRAROVEL_Shape, false, ref points ) ; break ;
        case DRAROVEL_ShapeType.Complex : fNA2( _shp as DRAROVEL_Shape, false, ref points ) ; break ;
      }
    }
    finally {
      DNLe=savedContext ;
    }
  }

  public override void RenderLabel(
    object _shp,
    ref System.Drawing.Point[] _points
  ) {
    LNAu (   ) ;
    T_CanvasEncapsulation savedContext = DNLe ;
    try {
      DNLe = iNL3;
      // The caller's array is emptied before the helper receives it by ref with true.
      System.Array.Resize<System.Drawing.Point>(ref _points,0) ;
      DRAROVEL_ShapeType shapeType = (_shp as DRAROVEL_Shape).ShapeType ;
      switch ( shapeType ) {
        case DRAROVEL_ShapeType.Point : fNA2( _shp as DRAROVEL_Shape, true, ref _points ) ; break ;
        case DRAROVEL_ShapeType.MultiPoint : fNA2( _shp as DRAROVEL_Shape, true, ref _points ) ; break ;
        case DRAROVEL_ShapeType.Arc : hNAF( _shp as DRAROVEL_Shape, true, ref _points ) ; break ;
        case DRAROVEL_ShapeType.Polygon : fNA2( _shp as DRAROVEL_Shape, true, ref _points ) ; break ;
        case DRAROVEL_ShapeType.MultiPatch : fNA2( _shp as DRAROVEL_Shape, true, ref _points ) ; break ;
        case DRAROVEL_ShapeType.Complex : fNA2( _shp as DRAROVEL_Shape, true, ref _points ) ; break ;
      }
    }
    finally {
      DNLe=savedContext ;
    }
  }

  /// <summary>
  /// Runs gNA6, then draws the shape's chart on the chart canvas oNL0, restoring the current canvas
  /// afterwards.
  /// </summary>
  public override void RenderChart(
    object _shp
  ) {
    gNA6 (   ) ;
    T_CanvasEncapsulation savedContext = DNLe ;
    try {
      DNLe = oNL0;
      GNAv( _shp as DRAROVEL_Shape ) ;
    }
    finally {
      DNLe=savedContext ;
    }
  }

  /// <summary>
  /// VN65 is set only for the duration of a selection-only RenderShape and is cleared even if
  /// drawing throws.
  /// </summary>
  public override void RenderShapeFlashed(
    object _shp
  ) {
    VN65 = true ;
    try {
      RenderShape( _shp, null, true ) ;
    }
    finally {
      VN65 = false ;
    }
  }

  /// <summary>
  /// No handle is needed, so null is returned.
  /// </summary>
  public override object RenderBitmapBegin(
 ) {
    object handle = null;
    return handle ;
  }

  public override void RenderBitmapEnd(
    object _handle
  ) {
  }

  /// <summary>
  /// A cache is built only when a canvas was current on entry; otherwise null is returned. The
  /// cache holds a Direct2D bitmap created by kN6e from the pixel array on the current canvas's
  /// target. The canvas is restored in finally.
  /// </summary>
  public override DRAROVEL_RendererAbstractCache PrepareBitmapCache(
    int [] _bmp,
    DRAROVEL_Extent _extent,
    System.Drawing.Point _size,
    int _serial,
    DRAROVEL_BitmapFormat _format,
    DRAROVEL_BitmapLinesOrder _order
  ) {
    T_CanvasEncapsulation savedContext ;
    DRAROVEL_RendererAbstractCache cache = null ;
    savedContext = DNLe ;
    if ( DNLe == null ) {
      if ( oNL8 != null ) {
        DNLe = oNL8 ;
      }
      else {
        DNLe = wNLg ;
      }
    }
    if ( savedContext == null ) {
      return cache ;
    }
    try {
      cache = new DRAROVEL_RendererSharpDXCache( _extent, _size, _serial ) ;
      (cache as DRAROVEL_RendererSharpDXCache).TN6X = Internal.YH2.kN6e( DNLe.Target, _size, _bmp, true ) ;
    }
    finally {
      DNLe = savedContext ;
    }
    return cache ;
  }

  /// <summary>
  /// Draws a cached bitmap stretched to _dst with nearest-neighbour sampling and flushes. It does
  /// nothing when no canvas is current on entry.
  /// </summary>
  public override void RenderBitmapCache(
    object _handle,
    DRAROVEL_RendererAbstractCache _cache,
    System.Drawing.Rectangle _dst
  ) {
    T_CanvasEncapsulation savedContext = DNLe ;
    if ( DNLe == null ) {
      if ( oNL8 != null ) {
        DNLe = oNL8 ;
      }
      else {
        DNLe = wNLg ;
      }
    }
    if ( savedContext == null ) {
      return ;
    }
    try {
      DNLe.Target.DrawBitmap( (_cache as DRAROVEL_RendererSharpDXCache).TN6X,
        new global::SharpDX.RectangleF( _dst.X,
          _dst.Y,
          _dst.Width,
          _dst.Height ),
        1,
        global::SharpDX.Direct2D1.BitmapInterpolationMode.NearestNeighbor
    ) ;
      DNLe.Target.Flush (   ) ;
    }
    finally {
      DNLe = savedContext ;
    }
  }

  /// <summary>
  /// Draws only in edit mode with a current shape. The shape's layer is given this renderer before
  /// drawing.
  /// </summary>
  public override void RenderEditor(
    object _context
  ) {
    if ( Viewer != null && Viewer.Editor.InEdit ) {
      if ( Viewer.Editor.CurrentShape != null ) {
        (Viewer.Editor.CurrentShape as DRAROVEL_Shape).Layer.Renderer = this ;
        RenderEditorShape( _context, Viewer.Editor.CurrentShape as DRAROVEL_Shape ) ;
      }
    }
  }

  /// <summary>
  /// PNLn and BNLa bracket the handler. The handler runs only if a current canvas exists after
  /// PNLn, with PN6p true during the call and reset in finally.
  /// </summary>
  public override void PaintExtra(
    object _sender,
    object _context,
    DRAROVEL_RendererEvent _event
  ) {
    DRAROVEL_RendererSharpDX.FHL state ;
    state = new DRAROVEL_RendererSharpDX.FHL() ;
    state.qs=this ;
    state._context = _context ;
    state._sender = _sender ;
    if ( _event != null ) {
      PNLn( ref state ) ;
      try {
        if ( DNLe != null ) {
          PN6p = true ;
          _event( state._sender, new DRAROVEL_RendererEventArgs( this, DRAROVEL_DrawMode.All ) ) ;
        }
      }
      finally {
        PN6p = false ;
        BNLa( ref state ) ;
      }
    }
  }

  /// <summary>
  /// FNL4 and QNL7 bracket the handler. The handler runs only when state.gr is set after FNL4.
  /// </summary>
  public override void PaintExtra(
    object _sender,
    object _context,
    DRAROVEL_PaintEvent _event
  ) {
    DRAROVEL_RendererSharpDX.HH9 state ;
    state = new DRAROVEL_RendererSharpDX.HH9() ;
    state._context = _context ;
    state._sender = _sender ;
    state.qt=this ;
    if ( _event != null ) {
      FNL4( ref state ) ;
      try {
        if ( state.gr != null ) {
          _event( state._sender, new DRAROVEL_PaintEventArgs( state.gr ) ) ;
        }
      }
      finally {
        QNL7( ref state ) ;
      }
    }
  }

  public override void Update(
  ) {
  }

  /// <summary>
  /// Requires an open BeginDraw. Drawing is ended, the target copied into the base map, then
  /// reopened so later drawing calls still work.
  /// </summary>
  public override void Flush(
  ) {
    wNLg.Target.EndDraw (   ) ;
    Internal.YH2.BN60( wNLg.Target, wNLg.Target, Context.BaseMap as DRAROVEL_Bitmap ) ;
    wNLg.Target.BeginDraw (   ) ;
  }

  /// <summary>
  /// Draws the pixel array into the transparency layer if it exists, otherwise into the current
  /// canvas. A temporary bitmap is stretched to _dst and disposed before the flush.
  /// </summary>
  public override void RenderBitmap(
    object _handle,
    int [] _bmp,
    System.Drawing.Point _size,
    System.Drawing.Rectangle _dst,
    DRAROVEL_BitmapFormat _format,
    DRAROVEL_BitmapLinesOrder _order
  ) {
    T_CanvasEncapsulation target ;
    if ( oNL8 != null ) {
      target = oNL8 ;
    }
    else {
      target = DNLe ;
    }
    if ( target == null ) {
      return ;
    }
    global::SharpDX.Direct2D1.Bitmap bitmap = Internal.YH2.kN6e( target.Target, _size, _bmp, true ) ;
    try {
      target.Target.DrawBitmap( bitmap,
        new global::SharpDX.RectangleF( _dst.X,
          _dst.Y,
          _dst.Width,
          _dst.Height ),
        1,
        global::SharpDX.Direct2D1.BitmapInterpolationMode.NearestNeighbor
      ) ;
    }
    finally {
      if ( bitmap != null ) {
        bitmap.Dispose (   ) ;
      }
    }
    target.Target.Flush (   ) ;
  }

  /// <summary>
  /// Locks the bitmap's pixels to get an int array, then draws them like the array overload, sized
  /// from the bitmap's own width and height. It does nothing when no canvas is current on entry.
  /// </summary>
  public override void RenderBitmap(
    object _handle,
    DRAROVEL_Bitmap _bmp,
    System.Drawing.Rectangle _dst,
    bool _antialias
  ) {
    T_CanvasEncapsulation savedContext ;
    int [] pixels = null ;
    savedContext = DNLe ;
    if ( DNLe == null ) {
      if ( oNL8 != null ) {
        DNLe = oNL8 ;
      }
      else {
        DNLe = wNLg ;
      }
    }
    if ( savedContext == null ) {
      return ;
    }
    try {
      _bmp.LockPixels( ref pixels ) ;
      global::SharpDX.Direct2D1.Bitmap bitmap = Internal.YH2.kN6e( DNLe.Target, LorlaRel.RTL.__Global.Point( _bmp.Width, _bmp.Height ), pixels, true ) ;
      try {
        DNLe.Target.DrawBitmap( bitmap,
          new global::SharpDX.RectangleF( _dst.X,
            _dst.Y,
            _dst.Width,
            _dst.Height ),
          1,
          global::SharpDX.Direct2D1.BitmapInterpolationMode.NearestNeighbor
        ) ;
      }
      finally {
        if ( bitmap != null ) {
          bitmap.Dispose (   ) ;
        }
      }
      DNLe.Target.Flush (   ) ;
      _bmp.UnlockPixels() ;
    }
    finally {
      DNLe = savedContext ;
    }
  }

  /// <summary>
  /// Only a Direct2D render target is cleared. Colour channels scale from 0–255 to 0–1, so R=255,
  /// G=128 become 1.0 and about 0.502.
  /// </summary>
  public override void ViewerDrawBackground(
    object _canvas,
    int _width,
    int _height,
    DRAROVEL_Color _color
  ) {
    if ( !( _canvas is global::SharpDX.Direct2D1.RenderTarget ) ) {
      return ;
    }
    ((global::SharpDX.Direct2D1.RenderTarget)(_canvas)).Clear( (RawColor4)new global::SharpDX.Color4( (float)((_color.R / 255.0)),(float)((_color.G / 255.0)),(float)((_color.B / 255.0)),(float)((_color.A / 255.0)) ) ) ;
  }
}
}
