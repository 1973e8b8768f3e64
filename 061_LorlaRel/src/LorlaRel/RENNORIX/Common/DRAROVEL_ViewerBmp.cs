using System;
using System.Collections.Generic;
using System.Security;
using System.Security.Permissions;

using System.Drawing;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX.Common
{
  /// <summary>
  /// Class making a Bitmap image with DRAROVEL_Viewer object and DRAROVEL_Layer
  /// objects displayed inside.
  /// Useful for people that want use event-paint mode or
  /// offscreen paint. Can be also used from within scripts directly
  /// controlling DRAROVEL_Viewer object.
  /// </summary>
  public partial class DRAROVEL_ViewerBmp :
    DRAROVEL_BaseObjectDisposable,
    IGIS_Viewer,
    IGIS_ViewerParent,
    IGIS_ViewerBmp
  {
    #region  consts

      private const int defaultWidth  = 320;
      private const int defaultHeight = 200;
    #endregion

    #region internal fields
    internal DRAROVEL_Viewer     viewer ;
    internal DRAROVEL_RendererAbstract renderer ;
    internal DRAROVEL_Bitmap    bitmap  ;
    internal Object         dbmp  ;
    internal DRAROVEL_Bitmap    cbmp  ;
    internal Rectangle      tileRect;
    internal DRAROVEL_RendererContext context;
    internal bool keepContext;
    internal bool isExternal;
    internal bool isInit;
    internal DRAROVEL_PaintEvent        BeforePaint  ;
    internal DRAROVEL_RendererEvent BeforePaintRenderer ;
    internal DRAROVEL_RendererEvent PaintRenderer ;
    internal DRAROVEL_PaintEvent        AfterPaint  ;
    internal DRAROVEL_RendererEvent AfterPaintRenderer ;
    internal DRAROVEL_RendererEvent PaintExtraRenderer ;
    internal bool drawBasemapOnly;
    #endregion

    #region constructor
    /// <summary>
    /// Basic layer-related bitmap class.
    /// </summary>
    public DRAROVEL_ViewerBmp()
        : this( defaultWidth, 240 )
    {
      // This constructor uses a height of 240, not the 200 of defaultHeight.
      keepContext = false;
    }

    /// <summary>
    /// Class constructor.
    /// </summary>
    /// <param name="_width">
    /// width of control
    /// </param>
    /// <param name="_height">
    /// hight of control
    /// </param>
    public DRAROVEL_ViewerBmp(
      int _width,
     int _height
    )
    {
      dbmp = null ;
      cbmp = null ;
      doInitRenderer(
       _width, _height, null, null
      );
    }

    /// <summary>
    /// Class constructor.
    /// </summary>
    /// <param name="_width">
    /// width of control
    /// </param>
    /// <param name="_height">
    /// hight of control
    /// </param>
    /// <param name="_renderer">
    /// initial renderer; can be null
    /// </param>
    public DRAROVEL_ViewerBmp(
      int _width,
     int _height,
     DRAROVEL_RendererAbstract _renderer
    )
    {
      dbmp = null ;
      cbmp = null ;
      doInitRenderer(
       _width, _height, _renderer, null
      );
    }

    /// <summary>
    /// Class constructor. Constructor used for image export.
    /// </summary>
    /// <param name="_bitmap">
    /// native bitmap class
    /// </param>
    /// <param name="_renderer">
    /// initial renderer; can be null
    /// </param>
    [Obsolete]
    public DRAROVEL_ViewerBmp(
      System.Drawing.Bitmap _bitmap,
      DRAROVEL_RendererAbstract _renderer )
    {
        // The obsolete overload wraps the caller's GDI+ bitmap in cbmp. Rendering goes into that
        // wrapper, and Draw copies it back onto dbmp.
        DRAROVEL_Bitmap native = null;
        dbmp = null;
        cbmp = null;
        if (_bitmap != null)
        {
            dbmp = _bitmap;
            cbmp = new DRAROVEL_Bitmap();
            cbmp.NativeBitmap = dbmp;
            native = cbmp;
        }
        doInitRenderer(defaultWidth, defaultHeight, _renderer, native);
    }

    /// <summary>
    /// Class constructor. Constructor used for image export.
    /// </summary>
    /// <param name="_bitmap">
    /// native bitmap class
    /// </param>
    /// <param name="_renderer">
    /// initial renderer; can be null
    /// </param>
    public DRAROVEL_ViewerBmp(
      DRAROVEL_Bitmap _bitmap,
      DRAROVEL_RendererAbstract _renderer
    )
    {
      dbmp = null;
      cbmp = null;
      doInitRenderer(defaultWidth, defaultHeight, _renderer, _bitmap);
    }

    #endregion

    #region common

    /// <summary>
    /// For internal use only.
    /// </summary>
    internal void doInitRenderer(
            int _width,
            int _height,
            DRAROVEL_RendererAbstract _renderer,
            DRAROVEL_Bitmap _bitmap
        )
    {
      // Process-wide factories are installed only when missing, so an earlier instance or the
      // host's own choice is kept.
      if( LorlaRel.RENNORIX.__Global.NativeBitmapFactory == null )
          LorlaRel.RENNORIX.__Global.NativeBitmapFactory = DRAROVEL_Utils.GisBitmapFactoryUniversal();

      if( LorlaRel.RTL.__Global.TimerHelper == null )
          LorlaRel.RTL.__Global.TimerHelper = new LorlaRel.RTL.DRAROVEL_TimerFactoryWinForms();

      // The viewer's parent is this object. Control callbacks such as ControlRepaint therefore
      // land here and redraw the bitmap.
      viewer = new DRAROVEL_Viewer( this as IGIS_ViewerParent );
      viewer.Color = DRAROVEL_Color.FromARGB(
        (uint)System.Drawing.SystemColors.Window.ToArgb()
      );
      viewer.AutoStyle = false;

      // Renderers must be registered before initRenderer queries the manager for them.
      LorlaRel.RENNORIX.__Global.SelfRegisterRenderers();

      if( _renderer != null )
        setRenderer( _renderer ) ;
      else
          initRenderer();

      // The renderer is chosen before a bitmap exists. Width and Height read bitmap, so tileRect
      // can only be set after one of the two branches below.
      bitmap     = null ;

      if (_bitmap != null)
      {
          setBitmap(_bitmap);
      }
      else
      {
          doCreateBmp(_width, _height);
      }

      // The default tile spans the whole bitmap. SetSize and Reinit reset it to the new size.
      tileRect = new Rectangle(0, 0, Width, Height);

      BeforePaint    = null  ;
      AfterPaint   = null ;
      BeforePaintRenderer    = null  ;
      AfterPaintRenderer = null  ;
      PaintExtraRenderer = null ;
      
      drawBasemapOnly = false;

      // This wrapper always paints synchronously. Delayed and progressive update and animations
      // are pinned to off, and their setters ignore the value.
      DelayedUpdate = 0;
      ProgressiveUpdate = 0;
      UseAnimations = false;
    }

    /// <summary>
    /// Recenters CenterPtg on the bitmap's middle pixel, for example (160, 100) for 320x200.
    /// Nothing is done for an empty viewer.
    /// </summary>
    internal void notifyVisibleExtentEvent()
    {
      if( viewer.IsEmpty )
        return ;

      int x = Width  / 2 ;
      int y = Height / 2 ;

      viewer.CenterPtg = ScreenToMap( new Point( x, y ) );
    }
    #endregion

    #region internal methods

    /// <summary>
    /// Tries SkiaSharp, then SharpDX, then falls back to GDI+. A backend whose construction throws
    /// is removed from the global manager, so later instances do not retry it, and a renderer
    /// always results.
    /// </summary>
    internal void initRenderer()
    {
      renderer = null;
      try
      {
        if( ( renderer == null ) &&
            ( LorlaRel.RENNORIX.__Global.RendererManager().IsRegistered(
               "DRAROVEL_RendererSkiaSharp"
            ) )
          )
          renderer = createRendererSkiaSharp();
      }
      catch( Exception )
      {
        LorlaRel.RENNORIX.__Global.RendererManager().Remove( "DRAROVEL_RendererSkiaSharp" );
        renderer = null;
      }
      try
      {
        if( ( renderer == null ) &&
            ( LorlaRel.RENNORIX.__Global.RendererManager().IsRegistered(
               "DRAROVEL_RendererSharpDX"
            ) )
          )
          renderer = createRendererSharpDX();
      }
      catch( Exception )
      {
        LorlaRel.RENNORIX.__Global.RendererManager().Remove( "DRAROVEL_RendererSharpDX" );
        renderer = null;
      }
      if( renderer == null )
        renderer = new LorlaRel.RENNORIX.GdiPlus.DRAROVEL_RendererGdiPlus() ;
      isInit = true;
    }

    internal void setRenderer(
      DRAROVEL_RendererAbstract _renderer
    )
    {
      renderer = _renderer;
      isInit   = false;
    }

    /// <summary>
    /// isExternal marks bitmaps this class allocated and must free. Reinit only replaces those, and
    /// doDestroy frees them.
    /// </summary>
    internal void doCreateBmp(
      int           _width,
      int           _height
    )
    {
      bitmap = new DRAROVEL_Bitmap( _width, _height ) ;
      isExternal = true ;
    }

    /// <summary>
    /// A caller bitmap is not owned. Reinit leaves it alone, and doDestroy does not free it unless
    /// cbmp is set.
    /// </summary>
    internal void setBitmap(
      DRAROVEL_Bitmap  _bitmap
    )
    {
      bitmap     = _bitmap ;
      isExternal = false ;
    }
    #endregion

    #region IGIS_Viewer

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal bool fget_AutoStyle()
    {return viewer.AutoStyle ; }

    bool IGIS_Viewer.fget_AutoStyle()
    { return fget_AutoStyle(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <param name="_value">For internal use only.</param>
    internal void fset_AutoStyle( bool _value )
    {viewer.AutoStyle = _value ;}

    void IGIS_Viewer.fset_AutoStyle(
      bool _value
    )
    {fset_AutoStyle(_value); }

    /// <summary>
    /// For internal use only.
    ///  Extended extent
    /// </summary>
    /// <returns>For internal use only</returns>
    internal DRAROVEL_Extent fget_BigExtent()
    {
      return viewer.BigExtent ;
    }

    DRAROVEL_Extent IGIS_Viewer.fget_BigExtent()
    { return fget_BigExtent(); }

    /// <summary>
    /// For internal use only.
    /// Additional extra area beyond BigExtent [in current units].
    /// </summary>
    /// <returns>For internal use only</returns>
    internal int fget_BigExtentMargin()
    {
        return viewer.BigExtentMargin;
    }

    int IGIS_Viewer.fget_BigExtentMargin()
    { return fget_BigExtentMargin(); }

    /// <summary>
    /// For internal use only.
    /// </summary>
    /// <param name="_value">For internal use only.</param>
    internal void fset_BigExtentMargin(
     int _value
    )
    {
        viewer.BigExtentMargin = _value;
    }

    void IGIS_Viewer.fset_BigExtentMargin(
     int _value
    )
    { fset_BigExtentMargin( _value ); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal bool fget_KeepScale()
    {
        return viewer.KeepScale;
    }

    bool IGIS_Viewer.fget_KeepScale()
    { return fget_KeepScale(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <param name="_value">For internal use only.</param>
    internal void fset_KeepScale(bool _value)
    {
        // Any value is ignored; KeepScale always stays false in this wrapper.
        viewer.KeepScale = false;
    }

    void IGIS_Viewer.fset_KeepScale(bool _value)
    { fset_KeepScale(_value); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal int fget_BusyLevel()
    { return viewer.BusyLevel; }

    int IGIS_Viewer.fget_BusyLevel()
    { return fget_BusyLevel(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal string fget_BusyText()
    { return viewer.BusyText; }

    string IGIS_Viewer.fget_BusyText()
    { return fget_BusyText(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal DRAROVEL_Point fget_Center()
    {
      return viewer.Center;
    }

    DRAROVEL_Point IGIS_Viewer.fget_Center()
    { return fget_Center(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <param name="_value">For internal use only.</param>
    internal void fset_Center(DRAROVEL_Point _value  )
    {
        viewer.Center = _value;
    }

    void IGIS_Viewer.fset_Center(DRAROVEL_Point _value)
    { fset_Center(_value); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal DRAROVEL_Point fget_CenterPtg()
    {
      return viewer.CenterPtg;
    }

    DRAROVEL_Point IGIS_Viewer.fget_CenterPtg()
    { return fget_CenterPtg(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <param name="_value">For internal use only.</param>
    internal void fset_CenterPtg( DRAROVEL_Point _value  )
    {
        viewer.CenterPtg = _value;
    }

    void IGIS_Viewer.fset_CenterPtg( DRAROVEL_Point _value    )
    { fset_CenterPtg( _value ); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal DRAROVEL_Color fget_Color()
    {
      return viewer.Color;
    }

    DRAROVEL_Color IGIS_Viewer.fget_Color()
    { return fget_Color(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <param name="_value">For internal use only.</param>
    internal void fset_Color(
      DRAROVEL_Color _value
    )
    {
        viewer.Color = _value;
    }

    void IGIS_Viewer.fset_Color(
      DRAROVEL_Color _value
    )
    { fset_Color(_value); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal String fget_Copyright()
    { return viewer.Copyright; }

    String IGIS_Viewer.fget_Copyright()
    { return fget_Copyright(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal DRAROVEL_CSCoordinateSystem fget_CS()
    {
      return viewer.CS;
    }

    DRAROVEL_CSCoordinateSystem IGIS_Viewer.fget_CS()
    { return fget_CS(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <param name="_value">For internal use only.</param>
    internal void fset_CS(
      DRAROVEL_CSCoordinateSystem _value )
    {
      viewer.CS = _value ;
    }

    void IGIS_Viewer.fset_CS(
      DRAROVEL_CSCoordinateSystem _value  )
    { fset_CS( _value ); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal int fget_CustomPPI()
    {
      return viewer.CustomPPI ;
    }

    int IGIS_Viewer.fget_CustomPPI()
    { return fget_CustomPPI(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <param name="_value">For internal use only.</param>
    internal void fset_CustomPPI(
      int _value  )
    {
      viewer.CustomPPI = _value ;
    }

    void IGIS_Viewer.fset_CustomPPI(
      int _value  )
    { fset_CustomPPI( _value ); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal IGIS_Editor fget_Editor()
    {
      return viewer.Editor ;
    }

    IGIS_Editor IGIS_Viewer.fget_Editor()
    { return fget_Editor(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <param name="_value">For internal use only.</param>
    internal void fset_Editor(IGIS_Editor _value  )
    {viewer.Editor = _value ;}

    void IGIS_Viewer.fset_Editor(IGIS_Editor _value )
    {fset_Editor( _value ); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal DRAROVEL_Extent fget_Extent()
    {
      return viewer.Extent;
    }

    DRAROVEL_Extent IGIS_Viewer.fget_Extent()
    { return fget_Extent(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal String fget_FileCopyrights()
    { return viewer.FileCopyrights; }

    String IGIS_Viewer.fget_FileCopyrights()
    { return fget_FileCopyrights(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal int fget_FontScale()
    { return viewer.FontScale; }

    int IGIS_Viewer.fget_FontScale()
    { return fget_FontScale(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <param name="_value">For internal use only.</param>
    internal void fset_FontScale( int _value )
    {viewer.FontScale = _value ;}

    void IGIS_Viewer.fset_FontScale( int _value )
    { fset_FontScale(_value); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal DRAROVEL_Extent fget_FullDrawExtent()
    {
      return viewer.FullDrawExtent;
    }

    DRAROVEL_Extent IGIS_Viewer.fget_FullDrawExtent()
    { return fget_FullDrawExtent(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal IGIS_HierarchyManager fget_Hierarchy()
    {return viewer.Hierarchy;}

    IGIS_HierarchyManager IGIS_Viewer.fget_Hierarchy()
    {return fget_Hierarchy();}

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal bool fget_IncrementalPaint()
    {return viewer.IncrementalPaint;}

    bool IGIS_Viewer.fget_IncrementalPaint()
    { return fget_IncrementalPaint(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <param name="_value">For internal use only.</param>
    internal void fset_IncrementalPaint(bool _value)
    {viewer.IncrementalPaint = false;}

    void IGIS_Viewer.fset_IncrementalPaint(bool _value)
    {fset_IncrementalPaint( _value ); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal bool fget_TiledPaint()
    {return viewer.TiledPaint;}

    bool IGIS_Viewer.fget_TiledPaint()
    { return fget_TiledPaint(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <param name="_value">For internal use only.</param>
    internal void fset_TiledPaint(bool _value)
    { viewer.TiledPaint = false; }

    void IGIS_Viewer.fset_TiledPaint(bool _value)
    { fset_TiledPaint(_value); }


    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal bool fget_InPaint()
    {
      return viewer.InPaint ;
    }

    bool IGIS_Viewer.fget_InPaint()
    { return fget_InPaint(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal bool fget_IsBusy()
    {
      return viewer.IsBusy ;
    }

    bool IGIS_Viewer.fget_IsBusy()
    { return fget_IsBusy(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal bool fget_IsEmpty()
    {
      return viewer.IsEmpty;
    }

    bool IGIS_Viewer.fget_IsEmpty()
    { return fget_IsEmpty(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal bool fget_IsLocked()
    {
      return viewer.IsLocked ;
    }

    bool IGIS_Viewer.fget_IsLocked()
    { return fget_IsLocked(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal bool fget_IsTopmost()
    {
      return viewer.IsTopmost ;
    }

    bool IGIS_Viewer.fget_IsTopmost()
    { return fget_IsTopmost(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal TObjectList<DRAROVEL_LayerAbstract> fget_Items()
    {
      return viewer.Items ;
    }

    TObjectList<DRAROVEL_LayerAbstract> IGIS_Viewer.fget_Items()
    { return fget_Items(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal DRAROVEL_LabelsAreaAbstract fget_LabelsReg()
    {
      return viewer.LabelsReg ;
    }

    DRAROVEL_LabelsAreaAbstract IGIS_Viewer.fget_LabelsReg()
    { return fget_LabelsReg(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal double fget_Level()
    {
      return viewer.Level ;
    }

    double IGIS_Viewer.fget_Level()
    { return fget_Level(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <param name="_value">For internal use only.</param>
    internal void fset_Level(double _value)
    {
      viewer.Level = _value ;
    }

    void IGIS_Viewer.fset_Level(double _value  )
    { fset_Level(_value); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal DRAROVEL_MultiUser fget_MultiUserMode()
    {
      return viewer.MultiUserMode ;
    }

    DRAROVEL_MultiUser IGIS_Viewer.fget_MultiUserMode()
    { return fget_MultiUserMode(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <param name="_value">For internal use only.</param>
    internal void fset_MultiUserMode(
      DRAROVEL_MultiUser _value  )
    {
      viewer.MultiUserMode = _value ;
    }

    void IGIS_Viewer.fset_MultiUserMode(
      DRAROVEL_MultiUser _value  )
    { fset_MultiUserMode( _value ); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal TStringList fget_CustomData()
    {return viewer.CustomData; }

    TStringList IGIS_Viewer.fget_CustomData()
    { return fget_CustomData(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal int fget_OverlappedExtentMargin()
    {
      return viewer.OverlappedExtentMargin ;
    }

    int IGIS_Viewer.fget_OverlappedExtentMargin()
    { return fget_OverlappedExtentMargin(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <param name="_value">For internal use only.</param>
    internal void fset_OverlappedExtentMargin(
      int _value  )
    {
      viewer.OverlappedExtentMargin = _value ;
    }

    void IGIS_Viewer.fset_OverlappedExtentMargin(
      int _value  )
    { fset_OverlappedExtentMargin( _value ); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal int fget_PPI()
    {
      return viewer.PPI ;
    }

    int IGIS_Viewer.fget_PPI()
    { return fget_PPI(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal DRAROVEL_ConfigAbstract fget_ProjectFile()
    {
      return viewer.ProjectFile ;
    }

    DRAROVEL_ConfigAbstract IGIS_Viewer.fget_ProjectFile()
    { return fget_ProjectFile(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <param name="_value">For internal use only.</param>
    internal void fset_ProjectFile(
      DRAROVEL_ConfigAbstract _value  )
    {
      viewer.ProjectFile = _value ;
    }

    void IGIS_Viewer.fset_ProjectFile(
      DRAROVEL_ConfigAbstract _value  )
    { fset_ProjectFile( _value ); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal string fget_ProjectName()
    {
      return viewer.ProjectName ;
    }

    string IGIS_Viewer.fget_ProjectName()
    { return fget_ProjectName(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal int fget_DelayedUpdate()
    {
      return viewer.DelayedUpdate ;
    }

    int IGIS_Viewer.fget_DelayedUpdate()
    { return fget_DelayedUpdate(); }

    /// <summary>
    /// For internal use only.
    /// </summary>
    /// <param name="_value">For internal use only.</param>
    internal void fset_DelayedUpdate( int _value )
    {viewer.DelayedUpdate = 0 ;}

    void IGIS_Viewer.fset_DelayedUpdate( int _value )
    {fset_DelayedUpdate( _value ); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal int fget_ProgressiveUpdate()
    {
      return viewer.ProgressiveUpdate ;
    }

    int IGIS_Viewer.fget_ProgressiveUpdate()
    { return fget_ProgressiveUpdate(); }

    /// <summary>
    /// For internal use only.
    /// </summary>
    /// <param name="_value">For internal use only.</param>
    internal void fset_ProgressiveUpdate( int _value )
    {viewer.ProgressiveUpdate = 0 ;}

    void IGIS_Viewer.fset_ProgressiveUpdate( int _value )
    {fset_ProgressiveUpdate( _value ); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal bool fget_RestrictedDrag()
    {
      return viewer.RestrictedDrag;
    }

    bool IGIS_Viewer.fget_RestrictedDrag()
    { return fget_RestrictedDrag(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <param name="_value">For internal use only.</param>
    internal void fset_RestrictedDrag( bool _value  )
    {
      viewer.RestrictedDrag = _value ;
    }

    void IGIS_Viewer.fset_RestrictedDrag( bool _value   )
    { fset_RestrictedDrag(_value); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal DRAROVEL_Extent fget_RestrictedExtent()
    {
      return viewer.RestrictedExtent ;
    }

    DRAROVEL_Extent IGIS_Viewer.fget_RestrictedExtent()
    { return fget_RestrictedExtent(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <param name="_value">For internal use only.</param>
    internal void fset_RestrictedExtent(
      DRAROVEL_Extent _value  )
    {viewer.RestrictedExtent = _value; }

    void IGIS_Viewer.fset_RestrictedExtent(
      DRAROVEL_Extent _value  )
    { fset_RestrictedExtent(_value); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal double fget_RotationAngle()
    {return viewer.RotationAngle; }

    double IGIS_Viewer.fget_RotationAngle()
    { return fget_RotationAngle(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <param name="_value">For internal use only.</param>
    internal void fset_RotationAngle(
      double _value  )
    {viewer.RotationAngle = _value ;}

    void IGIS_Viewer.fset_RotationAngle(
      double _value  )
    {fset_RotationAngle(_value); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal DRAROVEL_Point fget_RotationPoint()
    {
      return viewer.RotationPoint ;
    }

    DRAROVEL_Point IGIS_Viewer.fget_RotationPoint()
    { return fget_RotationPoint(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <param name="_value">For internal use only.</param>
    internal void fset_RotationPoint(
      DRAROVEL_Point _value  )
    {
      viewer.RotationPoint = _value ;
    }

    void IGIS_Viewer.fset_RotationPoint(
      DRAROVEL_Point _value  )
    { fset_RotationPoint(_value); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal double fget_ScaleAsFloat()
    { return viewer.ScaleAsFloat; }

    double IGIS_Viewer.fget_ScaleAsFloat()
    { return fget_ScaleAsFloat(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <param name="_value">For internal use only.</param>
    internal void fset_ScaleAsFloat(
      double _value  )
    {viewer.ScaleAsFloat = _value;}

    void IGIS_Viewer.fset_ScaleAsFloat(
      double _value  )
    {fset_ScaleAsFloat(_value); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal string fget_ScaleAsText()
    {
      return viewer.ScaleAsText ;
    }

    string IGIS_Viewer.fget_ScaleAsText()
    { return fget_ScaleAsText(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <param name="_value">For internal use only.</param>
    internal void fset_ScaleAsText( string _value  )
    {
      viewer.ScaleAsText = _value ;
    }

    void IGIS_Viewer.fset_ScaleAsText( string _value   )
    { fset_ScaleAsText(_value); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal DRAROVEL_Color fget_SelectionGisColor()
    { return viewer.SelectionGisColor; }

    DRAROVEL_Color IGIS_Viewer.fget_SelectionGisColor()
    { return fget_SelectionGisColor(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <param name="_value">For internal use only.</param>
    internal void fset_SelectionGisColor( DRAROVEL_Color _value )
    {viewer.SelectionGisColor = _value;}

    void IGIS_Viewer.fset_SelectionGisColor( DRAROVEL_Color _value  )
    { fset_SelectionGisColor(_value); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal bool fget_SelectionOutlineOnly()
    {
      return viewer.SelectionOutlineOnly ;
    }

    bool IGIS_Viewer.fget_SelectionOutlineOnly()
    { return fget_SelectionOutlineOnly(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <param name="_value">For internal use only.</param>
    internal void fset_SelectionOutlineOnly( bool _value  )
    {
      viewer.SelectionOutlineOnly = _value;
    }

    void IGIS_Viewer.fset_SelectionOutlineOnly( bool _value )
    { fset_SelectionOutlineOnly( _value ); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal int fget_SelectionTransparency()
    {
      return viewer.SelectionTransparency ;
    }

    int IGIS_Viewer.fget_SelectionTransparency()
    { return fget_SelectionTransparency(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <param name="_value">For internal use only.</param>
    internal void fset_SelectionTransparency( int _value      )
    {viewer.SelectionTransparency = _value;}

    void IGIS_Viewer.fset_SelectionTransparency( int _value )
    { fset_SelectionTransparency(_value); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal int fget_SelectionWidth()
    { return viewer.SelectionWidth; }

    int IGIS_Viewer.fget_SelectionWidth()
    { return fget_SelectionWidth(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <param name="_value">For internal use only.</param>
    internal void fset_SelectionWidth( int _value )
    {viewer.SelectionWidth = _value;}

    void IGIS_Viewer.fset_SelectionWidth( int _value            )
    { fset_SelectionWidth(_value); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal int fget_SystemPPI()
    {
      return viewer.SystemPPI ;
    }

    int IGIS_Viewer.fget_SystemPPI()
    { return fget_SystemPPI(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal IGIS_ViewerParent fget_ViewerParent()
    {
      return this as IGIS_ViewerParent ;
    }

    IGIS_ViewerParent IGIS_Viewer.fget_ViewerParent()
    { return fget_ViewerParent(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal IGIS_ViewerParent fget_ViewerParentRoot()
    { return viewer.ViewerParentRoot; }

    IGIS_ViewerParent IGIS_Viewer.fget_ViewerParentRoot()
    { return fget_ViewerParentRoot(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal DRAROVEL_Point fget_Viewport()
    { return viewer.Viewport ; }

    DRAROVEL_Point IGIS_Viewer.fget_Viewport()
    { return fget_Viewport(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <param name="_value">For internal use only.</param>
    internal void fset_Viewport( DRAROVEL_Point _value  )
    {
      viewer.Viewport = _value ;
    }

    void IGIS_Viewer.fset_Viewport( DRAROVEL_Point _value  )
    { fset_Viewport( _value ); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal DRAROVEL_Extent fget_VisibleExtent()
    { return viewer.VisibleExtent ; }

    DRAROVEL_Extent IGIS_Viewer.fget_VisibleExtent()
    { return fget_VisibleExtent(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <param name="_value">For internal use only.</param>
    internal void fset_VisibleExtent( DRAROVEL_Extent _value )
    {
      viewer.VisibleExtent = _value ;
    }

    void IGIS_Viewer.fset_VisibleExtent(
      DRAROVEL_Extent _value
    )
    {
      fset_VisibleExtent( _value );
    }

    /// <summary>
    /// For internal use only.
    /// </summary>
    /// <returns>For internal use only.</returns>
    internal bool fget_UseAnimations()
    { return viewer.UseAnimations; }

    bool IGIS_Viewer.fget_UseAnimations()
    { return fget_UseAnimations(); }

    /// <summary>
    /// For internal use only.
    /// </summary>
    /// <param name="_value">For internal use only.</param>
    internal void fset_UseAnimations( bool _value  )
    {
      viewer.UseAnimations = false ;
    }

    void IGIS_Viewer.fset_UseAnimations(
      bool _value
    )
    {
      fset_UseAnimations( _value );
    }

    /// <summary>
    /// For internal use only.
    /// </summary>
    /// <returns>For internal use only.</returns>
    internal bool fget_UseRTree()
    { return viewer.UseRTree; }

    bool IGIS_Viewer.fget_UseRTree()
    { return fget_UseRTree(); }

    /// <summary>
    /// For internal use only.
    /// </summary>
    /// <param name="_value">For internal use only.</param>
    internal void fset_UseRTree( bool _value  )
    {
      viewer.UseRTree = _value ;
    }

    void IGIS_Viewer.fset_UseRTree(
      bool _value  )
    { fset_UseRTree( _value ); }


    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal double fget_Zoom()
    { return viewer.Zoom; }

    double IGIS_Viewer.fget_Zoom()
    { return fget_Zoom(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <param name="_value">For internal use only.</param>
    internal void fset_Zoom( double _value  )
    {
      viewer.Zoom = _value;
    }

    void IGIS_Viewer.fset_Zoom( double _value   )
    { fset_Zoom( _value ); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal double fget_ZoomEx()
    {
      return viewer.ZoomEx ;
    }

    double IGIS_Viewer.fget_ZoomEx()
    { return fget_ZoomEx(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <param name="_value">For internal use only.</param>
    internal void fset_ZoomEx( double _value  )
    {
      viewer.ZoomEx = _value ;
    }

    void IGIS_Viewer.fset_ZoomEx( double _value  )
    { fset_ZoomEx( _value ); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal IGIS_Viewer fget_MasterViewer()
    {
      return viewer.MasterViewer ;
    }

    IGIS_Viewer IGIS_Viewer.fget_MasterViewer()
    { return fget_MasterViewer(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <param name="_value">For internal use only.</param>
    internal void fset_MasterViewer(
      IGIS_Viewer _value  )
    {
      viewer.MasterViewer = _value ;
    }

    void IGIS_Viewer.fset_MasterViewer(
      IGIS_Viewer _value  )
    { fset_MasterViewer( _value ); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal bool fget_UponDestroy()
    { return viewer.UponDestroy; }

    bool IGIS_Viewer.fget_UponDestroy()
    { return fget_UponDestroy(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal double fget_TemporaryScaleInternal()
    {
      return viewer.TemporaryScaleInternal ;
    }

    double IGIS_Viewer.fget_TemporaryScaleInternal()
    { return fget_TemporaryScaleInternal(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <param name="_value">For internal use only.</param>
    internal void fset_TemporaryScaleInternal( double _value )
    {
      viewer.TemporaryScaleInternal = _value ;
    }

    void IGIS_Viewer.fset_TemporaryScaleInternal( double _value )
    { fset_TemporaryScaleInternal( _value ); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal DRAROVEL_Extent fget_TemporaryVisibleExtent()
    { return viewer.TemporaryVisibleExtent; }

    DRAROVEL_Extent IGIS_Viewer.fget_TemporaryVisibleExtent()
    { return fget_TemporaryVisibleExtent(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <param name="_value">For internal use only.</param>
    internal void fset_TemporaryVisibleExtent( DRAROVEL_Extent _value )
    {viewer.TemporaryVisibleExtent = _value;}

    void IGIS_Viewer.fset_TemporaryVisibleExtent( DRAROVEL_Extent _value )
    { fset_TemporaryVisibleExtent( _value ); }
    #endregion

    #region IGIS_ViewerBmp

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal Object fget_Bitmap()
    { return bitmap.NativeBitmap   ; }

    Object IGIS_ViewerBmp.fget_Bitmap()
    { return fget_Bitmap(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal DRAROVEL_Bitmap fget_GIS_Bitmap()
    { return bitmap  ; }

    DRAROVEL_Bitmap IGIS_ViewerBmp.fget_GIS_Bitmap()
    { return fget_GIS_Bitmap(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal System.Drawing.Rectangle fget_TileRect()
    {return tileRect;}

    System.Drawing.Rectangle IGIS_ViewerBmp.fget_TileRect()
    { return fget_TileRect(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <param name="_val">For internal use only.</param>
    internal void fset_TileRect( System.Drawing.Rectangle _val )
    { tileRect = _val; }

    void IGIS_ViewerBmp.fset_TileRect( System.Drawing.Rectangle _val )
    { fset_TileRect( _val ); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal int fget_Width()
    {return bitmap.Width  ; }

    int IGIS_ViewerBmp.fget_Width()
    { return fget_Width(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal int fget_Height()
    {return bitmap.Height ; }

    int IGIS_ViewerBmp.fget_Height()
    { return fget_Height(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal bool fget_KeepContextInternal()
    { return keepContext; }

    bool IGIS_ViewerBmp.fget_KeepContextInternal()
    { return fget_KeepContextInternal(); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <param name="_val">For internal use only.</param>
    internal void fset_KeepContextInternal( bool _val )
    { keepContext = _val; }

    void IGIS_ViewerBmp.fset_KeepContextInternal( bool _val )
    { fset_KeepContextInternal( _val ); }

    /// <summary>
    /// For internal use only
    /// </summary>
    /// <returns>For internal use only</returns>
    internal object fget_ContextInternal()
    { return context; }

    object IGIS_ViewerBmp.fget_ContextInternal()
    { return fget_ContextInternal(); }
    #endregion

    #region internal events
    internal void addExtentChangeEvent(EventHandler value)
    {
      viewer.ExtentChangeEvent += value ;
    }

    internal void removeExtentChangeEvent(EventHandler value)
    {
      viewer.ExtentChangeEvent -= value ;
    }

    internal void addVisibleExtentEvent( EventHandler value)
    {
      viewer.VisibleExtentChangeEvent += value ;
    }

    internal void removeVisibleExtentEvent(EventHandler value)
    {
      viewer.VisibleExtentChangeEvent -= value ;
    }

    internal void addZoomChangeEvent(EventHandler value)
    {
      viewer.ZoomChangeEvent += value ;
    }

    internal void removeZoomChangeEvent(EventHandler value)
    {
      viewer.ZoomChangeEvent -= value ;
    }
    #endregion

    /// <summary>
    /// Ignores null, so the renderer can never be cleared through the Renderer property. The
    /// previous renderer is freed before the new one is stored, so it must not still be in use
    /// elsewhere.
    /// </summary>
    internal void setRendererFactory(DRAROVEL_RendererAbstract value)
    {
      if (  value != null )
      {
        Object destroy = renderer;
        LorlaRel.RTL.__Global.FreeObject(ref destroy);
        renderer = (DRAROVEL_RendererAbstract)destroy;

        renderer = value;
      }
    }

    internal static DRAROVEL_RendererAbstract createRendererSkiaSharp()
    {
        DRAROVEL_RendererAbstract result = new LorlaRel.RENNORIX.SkiaSharp.DRAROVEL_RendererSkiaSharp();
        return result;
    }
    internal static DRAROVEL_RendererAbstract createRendererSharpDX()
    {
        DRAROVEL_RendererAbstract result = new LorlaRel.RENNORIX.SharpDX.DRAROVEL_RendererSharpDX();
        return result;
    }
    internal Color doGetSelectionColor()
    {
      // Casting through int and uint keeps the 32-bit ARGB bit pattern, so colors with alpha at or
      // above 0x80 survive the conversion.
      Color result = System.Drawing.Color.FromArgb((int)viewer.SelectionGisColor.ARGB);
      return result;
    }

    internal void doSetSelectionColor(Color value)
    {
      viewer.SelectionGisColor = DRAROVEL_Color.FromARGB((uint)value.ToArgb());
    }

    internal void removeBusyEvent( DRAROVEL_BusyEvent value)
    {
      viewer.BusyEvent -= value ;
    }

    internal void addBusyEvent( DRAROVEL_BusyEvent value)
    {
      viewer.BusyEvent += value ;
    }
    #region internal generic paint method
      /// <summary>
      /// Two-pass paint used when the viewer has topmost layers. Pass one draws AllExceptTop and
      /// blends selection, charts and, unless labels go on top, labels. Pass two creates a fresh
      /// context and draws Top. The editor, PaintExtra, the deferred labels and the AfterPaint
      /// hooks are then layered over the result in that order.
      /// </summary>
      internal void doDrawFull( ref bool _metPaintLabelsOnTop, 
                                ref bool _metPaintTopmostLabelsOnTop )
      {
          Object labels = null;
          DRAROVEL_RendererContext _context = new DRAROVEL_RendererContext();
          try
          {
              // The bitmap is assigned with false, so the context never owns or frees the class's
              // own bitmap. The null overlays with true let the renderer allocate them.
              _context.AssignBaseMap(bitmap, false);
              _context.AssignSelection(null, true);
              _context.AssignCharts(null, true);
              _context.AssignLabels(null, true);

              // Any context left over from a previous paint, including one kept with keepContext,
              // is released before the before-paint hooks run.
              renderer.ReleaseContext();
              renderer.PaintExtra(this, this.bitmap, BeforePaintRenderer);
              renderer.PaintExtra(this, this.bitmap, BeforePaint);

              renderer.CreateContext(this, this.viewer, _context,
                              new Point(0, 0), Width, Height,
                              PPI, FontScale, tileRect);
              try
              {
                  // Labels are reset only when the temporary visible extent is the "no world"
                  // value. Otherwise placements registered earlier are kept.
                  if (LorlaRel.RENNORIX.__Global.GisIsNoWorld(viewer.TemporaryVisibleExtent))
                      viewer.LabelsReg.Reset();
                  renderer.PrepareDraw();
                  viewer.BeginPaintInternal();
                  // A PaintEvent handler replaces the default Draw entirely. It is then
                  // responsible for painting the layers.
                  if (PaintRenderer != null)
                      PaintRenderer.Invoke(this,
                                            new DRAROVEL_RendererEventArgs(
                                              renderer, 
                                              DRAROVEL_DrawMode.AllExceptTop));
                  else
                      Draw(renderer, DRAROVEL_DrawMode.AllExceptTop);

              }
              finally
              {
                  viewer.EndPaintInternal();
                  renderer.AfterDraw();

                  Object temporary = renderer.ViewerCreateTemporaryPaint(this.bitmap);
                  try
                  {
                      // With keepContext set, the overlay bitmaps are left unblended in the
                      // context so the caller can read them through ContextInternal.
                      if (!keepContext)
                      {
                          if (_context.Selection != null)
                              renderer.ViewerBlendBitmaps(_context.Selection,
                                                          temporary,
                                                          viewer.SelectionTransparency,
                                                          true);
                          if (_context.Charts != null)
                              renderer.ViewerBlendBitmaps(_context.Charts,
                                                          temporary, 100, true);
                          if (_context.Labels != null)
                          {
                              labels = null;
                              if (!_metPaintLabelsOnTop)
                                  renderer.ViewerBlendLabelBitmaps(_context.Labels, temporary, true);
                              else
                                  labels = new DRAROVEL_Bitmap(_context.Labels as DRAROVEL_Bitmap);
                          }
                      }
                  }
                  finally
                  {
                      renderer.ViewerFreeTemporaryPaint(ref temporary,
                          this.bitmap);
                  }

                  renderer.ReleaseContext();

                  // The second context reuses existing selection and chart bitmaps (false). Labels
                  // get a fresh allocation only when topmost labels must go on top.
                  _context.AssignSelection(null, false);
                  _context.AssignCharts(null, false);
                  if (_metPaintTopmostLabelsOnTop)
                      _context.AssignLabels(null, true);
                  else
                      _context.AssignLabels(null, false);

                  renderer.CreateContext(this, this.viewer, _context,
                                  new Point(0, 0), Width, Height,
                                  PPI, FontScale, tileRect);
                  try
                  {
                      renderer.PrepareDraw();
                      viewer.BeginPaintInternal();
                      Draw(renderer, DRAROVEL_DrawMode.Top);
                  }
                  finally
                  {
                      viewer.EndPaintInternal();
                      renderer.AfterDraw();
                  }

                  temporary = renderer.ViewerCreateTemporaryPaint(this.bitmap);
                  try
                  {
                      // Labels from the topmost pass are blended under the editor unless
                      // labels-on-top defers them.
                      if (!keepContext && (_context.Labels != null) && !_metPaintLabelsOnTop)
                          renderer.ViewerBlendLabelBitmaps(_context.Labels, temporary, true);

                      renderer.RenderEditor(temporary);
                      renderer.PaintExtra(this, temporary, PaintExtraRenderer);

                      if (!keepContext && _metPaintLabelsOnTop)
                      {
                          if (labels != null)
                              renderer.ViewerBlendLabelBitmaps(labels, temporary, true);
                          if (_context.Labels != null)
                              renderer.ViewerBlendLabelBitmaps(_context.Labels, temporary, true);
                      }

                      renderer.PaintExtra(this, temporary, AfterPaint);
                      renderer.PaintExtra(this, temporary, AfterPaintRenderer);
                  }
                  finally
                  {
                      renderer.ViewerFreeTemporaryPaint(ref temporary,
                          this.bitmap);
                  }

                  renderer.ReleaseContext();
              }
          }
          finally
          {
              // labels is freed on every path, including when an exception leaves it half-used.
              LorlaRel.RTL.__Global.FreeObject(ref labels);
              // The context is freed unless keepContext is set. context then ends as null or as
              // the kept object, which is what ContextInternal returns.
              if (!keepContext)
              {
                  Object destroy = _context;
                  LorlaRel.RTL.__Global.FreeObject(ref destroy);
                  _context = (DRAROVEL_RendererContext)destroy;
              }
              context = _context;
          }
      }

      /// <summary>
      /// Single-pass paint of all layers into the class bitmap. With drawBasemapOnly set, every
      /// hook, overlay blend, editor and extra paint is skipped, so only the layer draw itself
      /// reaches the bitmap.
      /// </summary>
      internal void doDrawBmp()
      {
          DRAROVEL_RendererContext _context = new DRAROVEL_RendererContext();
          try
          {
              _context.AssignBaseMap(bitmap, false);
              _context.AssignSelection(null, true);
              _context.AssignCharts(null, true);
              _context.AssignLabels(null, true);

              renderer.ReleaseContext();
              if (!drawBasemapOnly)
              {
                  renderer.PaintExtra(this, this.bitmap, BeforePaintRenderer);
                  renderer.PaintExtra(this, this.bitmap, BeforePaint);
              }

              renderer.CreateContext(this, this.viewer, _context,
                              new Point(0, 0), Width, Height,
                              PPI, FontScale, tileRect);
              try
              {
                  if (LorlaRel.RENNORIX.__Global.GisIsNoWorld(viewer.TemporaryVisibleExtent))
                      viewer.LabelsReg.Reset();
                  renderer.PrepareDraw();
                  viewer.BeginPaintInternal();
                  if (PaintRenderer != null)
                      PaintRenderer.Invoke(this,
                                            new DRAROVEL_RendererEventArgs(
                                              renderer,
                                              DRAROVEL_DrawMode.All));
                  else
                      Draw(renderer, DRAROVEL_DrawMode.All);
              }
              finally
              {
                  viewer.EndPaintInternal();
                  renderer.AfterDraw();

                  // The blend happens only when the context is not kept and more than the basemap
                  // is drawn. The editor and extra paint are drawn directly on the bitmap after
                  // the temporary paint is freed.
                  if (!keepContext && !drawBasemapOnly)
                  {
                      Object temporary = renderer.ViewerCreateTemporaryPaint(this.bitmap);
                      try
                      {
                          if (_context.Selection != null)
                              renderer.ViewerBlendBitmaps(_context.Selection,
                                                          temporary,
                                                          viewer.SelectionTransparency,
                                                          true);
                          if (_context.Charts != null)
                              renderer.ViewerBlendBitmaps(_context.Charts,
                                                          temporary, 100, true);
                          if (_context.Labels != null)
                              renderer.ViewerBlendLabelBitmaps(_context.Labels, temporary, true);
                      }
                      finally
                      {
                          renderer.ViewerFreeTemporaryPaint(ref temporary,
                              this.bitmap);
                      }

                      renderer.RenderEditor(this.bitmap);
                      renderer.PaintExtra(this, this.bitmap, PaintExtraRenderer);
                  }

                  // The context is released before AfterPaint, so after-paint handlers draw on the
                  // finished bitmap without an active renderer context.
                  renderer.ReleaseContext();

                  if (!drawBasemapOnly)
                  {
                      renderer.PaintExtra(this, this.bitmap, AfterPaint);
                      renderer.PaintExtra(this, this.bitmap, AfterPaintRenderer);
                  }
              }
          }
          finally
          {
              if (!keepContext)
              {
                  Object destroy = _context;
                  LorlaRel.RTL.__Global.FreeObject(ref destroy);
                  _context = (DRAROVEL_RendererContext)destroy;
              }
              context = _context;
          }
      }
    #endregion

    #region protected

    /// <summary>
    /// For internal use only.
    /// </summary>
    protected internal override void doDestroy()
    {
      Object destroy;

      // cbmp set means the DRAROVEL_Bitmap wrapper was created by the obsolete constructor, so it is
      // owned here even though setBitmap cleared isExternal.
      if ( isExternal || ( cbmp != null ) )
      {
        destroy = bitmap;
        LorlaRel.RTL.__Global.FreeObject(ref destroy);
        bitmap = (DRAROVEL_Bitmap)destroy;
      }

      // The renderer is freed before the viewer, and only after the bitmap.
      destroy = renderer;
      LorlaRel.RTL.__Global.FreeObject(ref destroy);
      renderer = (DRAROVEL_RendererAbstract)destroy;

      destroy = viewer;
      LorlaRel.RTL.__Global.FreeObject(ref destroy);
      viewer = (DRAROVEL_Viewer)destroy;

      base.doDestroy();
    }
    #endregion

    #region IGIS_Viewer
    #region public properties

    /// <summary>
    /// Copyright information.
    /// </summary>
    public string Copyright
    {
      get { return fget_Copyright(); }
    }

    /// <summary>
    /// Custom data list.
    /// </summary>
    public TStringList CustomData
    {
      get { return fget_CustomData(); }
    }

    /// <summary>
    /// Control auto style features.
    /// Automatically setting ShowLabels, UseRTree and IncrementalPaint related.
    /// If set to true then various properties will be changed to enhance speed. Changes will work
    /// only for LOCALY opened layers. If false leave user to specify properties values.
    /// </summary>
    public bool AutoStyle
    {
      get { return fget_AutoStyle(); }
      set { fset_AutoStyle( value ); }
    }

    /// <summary>
    /// Extended extent.
    /// </summary>
    public DRAROVEL_Extent BigExtent
    {
      get { return fget_BigExtent(); }
    }

    /// <summary>
    /// Additional extra area beyond BigExtent [in current units].
    /// </summary>
    public int BigExtentMargin
    {
      get { return fget_BigExtentMargin(); }
      set { fset_BigExtentMargin( value ); }
    }

    /// <summary>
    /// Gets if KeepScale has been set to true.
    /// </summary>
    internal bool KeepScale
    {
        get { return fget_KeepScale(); }
        set { fset_KeepScale(value); }
    }

    /// <summary>
    /// Current busy level.
    /// </summary>
    public int BusyLevel
    {
      get { return fget_BusyLevel(); }
    }

    /// <summary>
    /// Content of current BusyLevel. Exists even if BusyLevel is 0.
    /// Only last BusyText content can be read. Read works also outside
    /// BusyEvent.
    /// </summary>
    public string BusyText
    {
      get { return fget_BusyText(); }
    }

    /// <summary>
    /// Center of the map. By setting it you can change displayed area.
    /// </summary>
    public DRAROVEL_Point Center
    {
      get { return fget_Center(); }
      set { fset_Center(value); }
    }

    /// <summary>
    /// Center of the map in Ptg coordinates.
    /// If coordinate system is set center will always point to the page
    /// center.
    /// </summary>
    public DRAROVEL_Point CenterPtg
    {
      get { return fget_CenterPtg(); }
      set { fset_CenterPtg( value ); }
    }

    /// <summary>
    /// Color of backgound when no layers are added.
    /// </summary>
    public LorlaRel.RENNORIX.DRAROVEL_Color Color
    {
      get { return fget_Color(); }
      set { fset_Color(value); }
    }

    /// <summary>
    /// Coordinate System used for clculations.
    /// </summary>
    public LorlaRel.RENNORIX.DRAROVEL_CSCoordinateSystem CS
    {
      get { return fget_CS(); }
      set { fset_CS(value); }
    }

    /// <summary>
    /// Value of internal {link PPI} if {link CustomPPI} is true.
    /// </summary>
    public int CustomPPI
    {
      get { return fget_CustomPPI();}
      set { fset_CustomPPI(value);}
    }

    /// <summary>
    /// Editor to be used.
    /// </summary>
    public IGIS_Editor Editor
    {
      get { return fget_Editor(); }
      set { fset_Editor(value); }
    }

    /// <summary>
    /// Extended extent containing layers with its margin.
    /// </summary>
    public LorlaRel.RENNORIX.DRAROVEL_Extent Extent
    {
      get { return fget_Extent(); }
    }

    /// <summary>
    /// Returns list of copyrights for all layers in the current projection.
    /// </summary>
    public string FileCopyrights
    {
      get { return fget_FileCopyrights();}
    }

    /// <summary>
    /// Global complementary scale factor for a font size in symbology.
    /// </summary>
    public int FontScale
    {
      get { return fget_FontScale(); }
      set { fset_FontScale(value); }
    }

    /// <summary>
    /// Enlarged extent of the map after last draw.
    /// </summary>
    public DRAROVEL_Extent FullDrawExtent
    {
      get { return fget_FullDrawExtent(); }
    }

    /// <summary>
    /// Gets an object representing the Hierarchy Manager.
    /// </summary>
    public IGIS_HierarchyManager Hierarchy
    {
      get { return fget_Hierarchy(); }
    }

    /// <summary>
    /// Incremental paint mode; always off for this class.
    /// </summary>
    public bool IncrementalPaint
    {
      get { return fget_IncrementalPaint(); }
      set { fset_IncrementalPaint(value); }
    }

    /// <summary>
    /// Tiled paint mode; always off for this class.
    /// </summary>
    public bool TiledPaint
    {
      get { return fget_TiledPaint(); }
      set { fset_TiledPaint(value); }
    }

    /// <summary>
    /// True if the control is in paint mode.
    /// </summary>
    public bool InPaint
    {
      get { return fget_InPaint(); }
    }

    /// <summary>
    /// True if the control is in busy mode.
    /// </summary>
    public bool IsBusy
    {
      get { return fget_IsBusy(); }
    }

    /// <summary>
    /// True if the control is empty.
    /// </summary>
    public bool IsEmpty
    {
      get { return fget_IsEmpty(); }
    }

    /// <summary>
    /// True if the control is locked.
    /// </summary>
    public bool IsLocked
    {
      get { return fget_IsLocked(); }
    }

    /// <summary>
    /// True if the viewer as subviewer.
    /// </summary>
    public bool IsTopmost
    {
      get { return fget_IsTopmost(); }
    }

    /// <summary>
    /// List of layers added to viewer.
    /// This list has object ownership (can automatically free itself).
    /// </summary>
    public TObjectList<DRAROVEL_LayerAbstract> Items
    {
      get { return fget_Items();}
    }

    /// <summary>
    /// List of labels.
    /// </summary>
    public DRAROVEL_LabelsAreaAbstract LabelsReg
    {
      get { return fget_LabelsReg(); }
    }

    /// <summary>
    /// Level to set frendly scale.
    /// </summary>
    public double Level
    {
      get { return fget_Level(); }
      set { fset_Level(value); }
    }

    /// <summary>
    /// Multiuser setting: if try, try to discover available open layers.
    /// </summary>
    public DRAROVEL_MultiUser MultiUserMode
    {
      get { return fget_MultiUserMode(); }
      set { fset_MultiUserMode(value); }
    }

    /// <summary>
    /// Additional extra area added to both ends in X and Y of
    /// each real layer extent [in current units].
    /// </summary>
    public int OverlappedExtentMargin
    {
      get { return fget_OverlappedExtentMargin(); }
      set { fset_OverlappedExtentMargin(value); }
    }

    /// <summary>
    /// Pixels per inch used in calcualtions.
    /// </summary>
    public int PPI
    {
      get { return fget_PPI(); }
    }

    /// <summary>
    /// Current project file.
    /// </summary>
    public DRAROVEL_ConfigAbstract ProjectFile
    {
      get { return fget_ProjectFile();}
      set { fset_ProjectFile(value);}
    }

    /// <summary>
    /// Name of current project file.
    /// </summary>
    public string ProjectName
    {
      get { return fget_ProjectName(); }
    }

    /// <summary>
    /// Delayed update setting; always 0 for this class.
    /// </summary>
    internal int DelayedUpdate
    {
        get { return fget_DelayedUpdate(); }
        set { fset_DelayedUpdate(value); }
    }

    /// <summary>
    /// Progressive update setting; always 0 for this class.
    /// </summary>
    internal int ProgressiveUpdate
    {
        get { return fget_ProgressiveUpdate(); }
        set { fset_ProgressiveUpdate(value); }
    }

    /// <summary>
    /// True if control is restricted within RestrictedExtent during pan.
    /// </summary>
    public bool RestrictedDrag
    {
      get { return fget_RestrictedDrag(); }
      set { fset_RestrictedDrag(value); }
    }

    /// <summary>
    /// Defines maximum extent of the control.
    /// If set, the map extent will never exceed this one.
    /// </summary>
    public DRAROVEL_Extent RestrictedExtent
    {
      get { return fget_RestrictedExtent(); }
      set { fset_RestrictedExtent( value ); }
    }

    /// <summary>
    /// The value of rotation angle in degrees.
    /// </summary>
    public double RotationAngle
    {
      get { return fget_RotationAngle(); }
      set { fset_RotationAngle( value ); }
    }

    /// <summary>
    /// The point of rotation.
    /// </summary>
    public DRAROVEL_Point RotationPoint
    {
      get { return fget_RotationPoint(); }
      set { fset_RotationPoint(value); }
    }

    /// <summary>
    /// Scale as a float.
    /// You can directly control the displayed area by changing this value.
    /// </summary>
    public double ScaleAsFloat
    {
      get { return fget_ScaleAsFloat(); }
      set { fset_ScaleAsFloat(value); }
    }

    /// <summary>
    /// Current scale displayed as a text.
    /// Displays as from 'scalemin'-'scalemax' or 'scale'.
    /// You can directly control the displayed area by changing this value.
    /// </summary>
    public string ScaleAsText
    {
      get { return fget_ScaleAsText(); }
      set { fset_ScaleAsText(value); }
    }

    /// <summary>
    /// Color used to paint selected shape.
    /// By default it use opposite color of <see cref="Color"/> .
    /// </summary>
    public DRAROVEL_Color SelectionGisColor
    {
      get { return fget_SelectionGisColor(); }
      set { fset_SelectionGisColor(value); }
    }

    /// <summary>
    /// True if to draw shape outlines only.
    /// </summary>
    public bool SelectionOutlineOnly
    {
      get { return fget_SelectionOutlineOnly(); }
      set { fset_SelectionOutlineOnly( value ); }
    }

    /// <summary>
    /// Transparency to paint selected shapes.
    /// </summary>
    public int SelectionTransparency
    {
      get { return fget_SelectionTransparency(); }
      set { fset_SelectionTransparency(value); }
    }

    /// <summary>
    /// Width of lines when painting selected shapes.
    /// </summary>
    public int SelectionWidth
    {
      get { return fget_SelectionWidth(); }
      set { fset_SelectionWidth(value); }
    }

    /// <summary>
    /// Pixels per inch used by system; read only.
    /// </summary>
    public int SystemPPI
    {
      get { return fget_SystemPPI(); }
    }

    /// <summary>
    /// Parent container.
    /// </summary>
    public IGIS_ViewerParent ViewerParent
    {
      get { return fget_ViewerParent(); }
    }

    /// <summary>
    /// Top parent container.
    /// </summary>
    public IGIS_ViewerParent ViewerParentRoot
    {
      get { return fget_ViewerParentRoot(); }
    }

    /// <summary>
    /// Delta offset value used for {link CenterPtg} calculation if any LabelsReg are defined.
    /// </summary>
    public DRAROVEL_Point Viewport
    {
      get { return fget_Viewport(); }
      set { fset_Viewport(value); }
    }

    /// <summary>
    /// Current rotated visible extent of the map. By setting it you can change
    /// displayed area.
    /// </summary>
    public DRAROVEL_Extent VisibleExtent
    {
      get { return fget_VisibleExtent(); }
      set { fset_VisibleExtent( value ); }
    }

    /// <summary>
    /// True if OS animation capabilities should be used during dragging of Wnd.
    /// </summary>
    internal bool UseAnimations
    {
        get { return fget_UseAnimations(); }
        set { fset_UseAnimations(value); }
    }

    /// <summary>
    /// True if R-Tree indexing should be used.
    /// </summary>
    public bool UseRTree
    {
      get { return fget_UseRTree(); }
      set { fset_UseRTree( value ); }
    }

    /// <summary>
    /// Zoom of the map. By setting it you can chnage the displayed area.
    /// </summary>
    public double Zoom
    {
      get { return fget_Zoom(); }
      set { fset_Zoom(value); }
    }

    /// <summary>
    /// Extended zoom of the map. By setting it you can chnage the displayed area.
    /// </summary>
    public double ZoomEx
    {
      get { return fget_ZoomEx(); }
      set { fset_ZoomEx(value); }
    }

    /// <summary>
    /// Local master container.
    /// </summary>
    public IGIS_Viewer MasterViewer
    {
      get { return fget_MasterViewer(); }
      set { fset_MasterViewer(value); }
    }
    
    /// <summary>
    /// True if the control if in destruction proces.
    /// </summary>
    public bool UponDestroy
    {
      get { return fget_UponDestroy(); }
    }
    
    /// <summary>
    /// Temporary scale.
    /// </summary>
    public double TemporaryScaleInternal
    {
      get { return fget_TemporaryScaleInternal(); }
      set { fset_TemporaryScaleInternal( value ); }
    }

    /// <summary>
    /// Temorary visible extent.
    /// </summary>
    public DRAROVEL_Extent TemporaryVisibleExtent
    {
      get { return fget_TemporaryVisibleExtent(); }
      set { fset_TemporaryVisibleExtent( value ); }
    }
    #endregion

    /// <summary>
    /// Return Bitmap in internal rendering native class.
    /// Use DRAROVEL_Bitmap.NativeBitmap instead.
    /// </summary>
    [Obsolete]
    public Object Bitmap
    {
      get { return fget_Bitmap(); }
    }

    /// <summary>
    /// Rendering Bitmap class used by DRAROVEL_Viewer object.
    /// </summary>
    public DRAROVEL_Bitmap GIS_Bitmap
    {
      get { return fget_GIS_Bitmap(); }
    }

    /// <summary>
    /// Current tile rectangle position.
    /// </summary>
    public System.Drawing.Rectangle TileRect
    {
      get { return fget_TileRect(); }
      set { fset_TileRect(value); }
    }

    /// <summary>
    /// Return width of the Bitmap.
    /// </summary>
    public int Width
    {
      get { return fget_Width(); }
    }

    /// <summary>
    /// Return height of the Bitmap.
    /// </summary>
    public int Height
    {
      get { return fget_Height(); }
    }

    /// <summary>
    /// Set to true to prevent context destruction.
    /// </summary>
    public bool KeepContextInternal
    {
        get { return fget_KeepContextInternal(); }
        set { fset_KeepContextInternal(value); }
    }

    /// <summary>
    /// Context of the last paint or null.
    /// </summary>
    public object ContextInternal
    {
        get { return fget_ContextInternal(); }
    }

    /// <summary>
    /// For efficiency paint only the base map layer.
    /// </summary>
    public bool DrawBasemapOnly
    {
        get { return drawBasemapOnly; }
        set { drawBasemapOnly = value; }
    }

    /// <summary>
    /// Control renderer.
    /// </summary>
    public DRAROVEL_RendererAbstract Renderer
    {
      get { return renderer; }
      set { setRendererFactory( value ); }
    }

    /// <summary>
    /// Color used to paint selected shape. By default it use opposite color
    /// of Color.
    /// </summary>
    public Color SelectionColor
    {
      get { return doGetSelectionColor();}
      set { doSetSelectionColor( value ); }
    }

    /// <summary>
    /// Event to notify the event layer about esential changes.
    /// </summary>
    public event DRAROVEL_BusyEvent BusyEvent
    {
      add     { addBusyEvent( value ); }
      remove  { removeBusyEvent( value ); }
    }

    /// <summary>
    /// Visible extent change other events.
    /// Simplified version of DRAROVEL_Control.ExtentChangeEvent;
    /// </summary>
    public event System.EventHandler ExtentChangeEvent
    {
      add     { addExtentChangeEvent( value ); }
      remove  { removeExtentChangeEvent( value ); }
    }

    /// <summary>
    /// Visible extent change other events.
    /// Simplified version of DRAROVEL_Control.VisibleExtentChangeEvent;
    /// </summary>
    public event System.EventHandler VisibleExtentChangeEvent
    {
      add     { addVisibleExtentEvent( value ); }
      remove  { removeVisibleExtentEvent( value ); }
    }

    /// <summary>
    /// Zoom change other events.
    /// Simplified version of DRAROVEL_Control.ZoomChangeEvent.
    /// </summary>
    public event System.EventHandler ZoomChangeEvent
    {
      add     { addZoomChangeEvent( value ); }
      remove  { removeZoomChangeEvent( value ); }
    }

    /// <summary>
    /// Event fired before the map is painted.
    /// </summary>
    public event DRAROVEL_PaintEvent BeforePaintEvent
    {
      add     { BeforePaint += value; }
      remove  { BeforePaint -= value; }
    }

    /// <summary>
    /// Renderer event fired before the map is painted.
    /// </summary>
    public event DRAROVEL_RendererEvent BeforePaintRendererEvent
    {
      add     { BeforePaintRenderer += value; }
      remove  { BeforePaintRenderer -= value; }
    }

    /// <summary>
    /// Event replacing the default map paint.
    /// </summary>
    public event DRAROVEL_RendererEvent PaintEvent
    {
      add     { PaintRenderer += value; }
      remove  { PaintRenderer -= value; }
    }

    /// <summary>
    /// Event fired after the map is painted.
    /// </summary>
    public event DRAROVEL_PaintEvent AfterPaintEvent
    {
      add     { AfterPaint += value; }
      remove  { AfterPaint -= value; }
    }

    /// <summary>
    /// Renderer event fired after the map is painted.
    /// </summary>
    public event DRAROVEL_RendererEvent AfterPaintRendererEvent
    {
      add     { AfterPaintRenderer += value; }
      remove  { AfterPaintRenderer -= value; }
    }

    /// <summary>
    /// Renderer event for painting extra content on top of the map.
    /// </summary>
    public event DRAROVEL_RendererEvent PaintExtraEvent
    {
      add     { PaintExtraRenderer += value; }
      remove  { PaintExtraRenderer -= value; }
    }
    #endregion

    #region API
    /// <summary>
    /// Reinit bitmap with new dimensions.
    /// </summary>
    /// <param name="_width">
    /// new width
    /// </param>
    /// <param name="_height">
    /// new height
    /// </param>
    public void Reinit(
      int _width,
      int _height
    )
    {
      // A bitmap supplied by the caller is never resized. Reinit does nothing in that case.
      if (!isExternal)
          return;

   // The owned bitmap is freed before the new one is created, so Width and Height are invalid
   // between these steps.
   Object destroy = bitmap;
      LorlaRel.RTL.__Global.FreeObject(ref destroy);
      bitmap = (DRAROVEL_Bitmap)destroy;

      doCreateBmp( _width, _height );
      tileRect = new Rectangle(0, 0, Width, Height);
    }
   #endregion
   
    /// <summary>
    /// Returns a hash value to monitor changes in Viewer.
    /// </summary>
    public long ChangeHash()
    {
      return viewer.ChangeHash();
    }

    /// <summary>
    /// Subscribe to comminication;
    /// </summary>
    /// <param name="_control">
    /// control for subscribing;
    /// </param>
    public void Subscribe(
              IGIS_Subscribe _control
    )
    {
      viewer.Subscribe( _control );
    }

    /// <summary>
    /// Unsubscribe from comminication;
    /// </summary>
    /// <param name="_control">
    /// control for unsubscribing;
    /// </param>
    public void UnSubscribe(
              IGIS_Subscribe _control
    )
    {
      viewer.UnSubscribe( _control );
    }

    /// <summary>
    /// Notify subscribers.
    /// </summary>
    /// <param name="_event">Event type</param>
    /// <param name="_context">Context.</param>
    public void NotifySubscribers(
      int _event, object _context
    )
    {
      viewer.NotifySubscribers( _event, _context );
    }

    /// <summary>
    /// Notify paint exception from within internal thread methods.
    /// </summary>
    /// <param name="_message">
    /// message from an exception
    /// </param>
    /// <param name="_exception">
    /// exception
    /// </param>
    /// <returns>
    /// True if exception has processed
    /// </returns>
    public bool NotifyPaintException(
              String _message,
              Exception _exception
    )
    {
        return viewer.NotifyPaintException( _message, _exception );
    }

    #region Lock/Unlock methods
    /// <summary>
    /// Lock control for subsequent operations (Add,Remove,etc.).
    /// Before you perform any changes inside Viewer object Lock()
    /// must be called. Do not forget to call Unlock() after changes are complete.
    /// </summary>
    public void Lock()
    {
      viewer.Lock();
    }

    /// <summary>
    /// Unlock control.
    /// </summary>
    public void Unlock()
    {
      viewer.Unlock();
    }

    /// <summary>
    /// Unlock control and redraw it only if key parameters has a
    /// changes (LabelsReg, CS, Extent, etc.).
    /// If you wont to enforce redraw then call InvalidateWholeMap().
    /// </summary>
    public void Unlock(bool _redraw)
    {
      viewer.Unlock(_redraw);
    }
    #endregion

    #region interrupt methods
    /// <summary>
    /// Interrupt paint procedure if in active state for more than
    /// Viewer.ProgressiveUpdate, or Viewer.DelayedUpdate.
    /// </summary>
    public void Interrupt()
    {
        viewer.Interrupt();
    }

    /// <summary>
    /// Interrupt paint procedure if Viewer.CancellEvent has been assigned and
    /// if in active state for more than Viewer.ProgressiveUpdate or Viewer.DelayedUpdate.
    /// Returns True if procedure has been canceled otherwise returns False.
    /// </summary>
    public bool Interrupted()
    {
        return viewer.Interrupted();
    }
    #endregion

    #region hourglass
    /// <summary>
    /// True if hourglass showed up.
    /// </summary>
    /// <returns>
    /// True if active.
    /// </returns>
    public bool HourglassActive()
    {
        return viewer.HourglassActive();
    }

    /// <summary>
    /// Prepare hourglass.
    /// </summary>
    public void HourglassPrepare()
    {
        viewer.HourglassPrepare();
    }

    /// <summary>
    /// Release hourglass.
    /// </summary>
    public void HourglassRelease()
    {
        viewer.HourglassRelease();
    }

    /// <summary>
    /// Hourglass activity.
    /// </summary>
    /// <returns>
    /// If operation should be aborted.
    /// </returns>
    public bool HourglassShake()
    {
        return viewer.HourglassShake();
    }

    /// <summary>
    /// Restart hourglass timer.
    /// </summary>
    public void HourglassRestart()
    {
        viewer.HourglassRestart();
    }
    #endregion

    #region busy events
    /// <summary>
    /// Internal code. To trigger busy event.
    /// </summary>
    /// <param name="_sender">Sender of event.</param>
    /// <param name="_text">Text to show in busy event.</param>
    public void BusyPrepare( Object _sender, String _text  )
    {
        viewer.BusyPrepare( _sender, _text );
    }

    /// <summary>
    /// Internal code. To trigger busy event.
    /// </summary>
    /// <param name="_sender">Sender of event.</param>
    public void BusyRelease( Object _sender  )
    {
        viewer.BusyRelease( _sender );
    }

    ///     <summary>
    ///     Internal code. To trigger busy event.
    ///     </summary>
    /// <param name="_sender">
    /// Sender of event
    /// </param>
    /// <param name="_pos">
    /// Current position.
    /// </param>
    /// <param name="_end">
    /// Last position.
    /// </param>
    /// <param name="_abort">
    /// Abort operation flag.
    /// </param>
    public void BusyShake( Object _sender, long _pos, long _end, ref bool _abort  )
    {
        viewer.BusyShake( _sender, _pos, _end, ref _abort );
    }

    ///     <summary>
    ///     Internal code. To trigger busy event.
    ///     </summary>
    /// <param name="_sender">
    /// Sender of event.
    /// </param>
    /// <param name="_e">
    /// Parameters for event.
    /// </param>
    public void RaiseBusyEvent( Object _sender, DRAROVEL_BusyEventArgs _e )
    {
        viewer.RaiseBusyEvent( _sender, _e );
    }
    #endregion

    #region help events
    /// <summary>
    /// Internal code. To trigger help event.
    /// </summary>
    /// <param name="_sender">
    /// Sender of event.
    /// </param>
    /// <param name="_e">
    /// Parameters for event.
    /// </param>
    public void RaiseHelpEvent( Object _sender, DRAROVEL_HelpEventArgs _e  )
    {
        viewer.RaiseHelpEvent( _sender, _e );
    }
    #endregion

    #region fast methods

    /// <summary>
    /// Priority (fast) version of AssignedBusyEvent.
    /// </summary>
    /// <returns>
    /// BusyEvent if assigned or null.
    /// </returns>
    public DRAROVEL_BusyEvent AssignedBusyEvent()
    {
        return viewer.AssignedBusyEvent();
    }

    /// <summary>
    /// Priority (fast) version of AssignedHelpEvent.
    /// </summary>
    /// <returns>
    /// Help event if assigned or null.
    /// </returns>
    public DRAROVEL_HelpEvent AssignedHelpEvent()
    {
        return viewer.AssignedHelpEvent();
    }
    #endregion
    #region paint/refresh related methods

    /// <summary>
    /// Snapshot of current paint state.
    /// </summary>
    /// <returns>Internal state</returns>
    public Object StorePaintState()
    {
        return viewer.StorePaintState();
    }

    /// <summary>
    /// Restore previously stored snapshot.
    /// </summary>
    /// <param name="_state">Internal state</param>
    public void RestorePaintState( ref Object _state  )
    {
        viewer.RestorePaintState( ref _state );
    }

    /// <summary>
    /// Internal method to handle a start of paint procedure.
    /// </summary>
    public void BeginPaintInternal()
    {
        viewer.BeginPaintInternal();
    }

    /// <summary>
    /// Internal method to handle an end of paint procedure.
    /// </summary>
    public void EndPaintInternal()
    {
        viewer.EndPaintInternal();
    }

    /// <summary>
    /// Make sure that Paint has finished and active parameters are in sync.
    /// </summary>
    /// <param name="_interrupt">If true and delayed paint, will interrupt paint</param>
    /// <returns>True if ok, otherwise False.</returns>
    public bool SynchronizePaint( Boolean _interrupt )
    {
        return viewer.SynchronizePaint( _interrupt );
    }
    #endregion

    #region message related  methods
    /// <summary>
    /// Set Reparent lock on this viewer.
    /// </summary>
    public void ReParentLock()
    {
        viewer.ReParentLock();
    }

    /// <summary>
    /// Release Reparent lock on this viewer.
    /// </summary>
    public void ReParentUnlock()
    {
        viewer.ReParentUnlock();
    }

    /// <summary>
    /// Recreate local parent.
    /// </summary>
    /// <param name="_parent">Parent object</param>
    /// <returns>Old parent object</returns>
    public IGIS_ViewerParent ReParent( IGIS_ViewerParent _parent )
    {
        return viewer.ReParent( _parent );
    }
    #endregion

    #region Layer related methods

    /// <summary>
    /// Attach layer to another viewer.
    /// </summary>
    /// <param name="_layer">Layer</param>
    /// <returns>True if successful, otherwise False</returns>
    public IGIS_Viewer AttachLayer(
      DRAROVEL_LayerAbstract _layer
    )
    {
        return viewer.AttachLayer( _layer );
    }

    /// <summary>
    /// Open and display project file. Will also open proper ProjectFile object.
    /// </summary>
    /// <param name="_path">project file</param>
    public void Open(
              String _path
    )
    {
      viewer.Open( _path ) ;
    }

    /// <summary>
    /// Open and display project file. Will also open proper ProjectFile object.
    /// </summary>
    /// <param name="_path">project file</param>
    /// <param name="_strict">If true then enforce strict CS checking for internal project file.</param>
    public void Open(
              String _path,
              bool _strict
    )
    {
      viewer.Open( _path, _strict ) ;
    }

    /// <summary>
    /// Open and display project file. Will also open provided ProjectFile object.
    /// </summary>
    /// <param name="_configFile">config file</param>
    /// <param name="_path">project file</param>
    public void OpenEx(
                DRAROVEL_ConfigAbstract _configFile,
                String _path
    )
    {
      viewer.OpenEx( _configFile, _path );
    }

    /// <summary>
    /// Open and display project file. Will also open provided ProjectFile object.
    /// </summary>
    /// <param name="_configFile">config file</param>
    /// <param name="_path">project file</param>
    /// <param name="_strict">If true then enforce strict CS checking for internal project file.</param>
    public void OpenEx(
                DRAROVEL_ConfigAbstract _configFile,
                String _path,
                bool _strict
    )
    {
      viewer.OpenEx( _configFile, _path, _strict );
    }

    /// <summary>
    /// Close a project.
    /// </summary>
    public void Close()
    {
      viewer.Close();
    }

    /// <summary>
    /// Read a GUI-related config from a ProjectFile.
    /// </summary>
    public void ReadConfig()
    {
      viewer.ReadConfig();
    }
    /// <summary>
    /// Re-read a GUI-related config from a ProjectFile.
    /// </summary>
    public void RereadConfig()
    {
      viewer.RereadConfig();
    }

    /// <summary>
    /// Write a GUI-related config into a ProjectFile.
    /// </summary>
    public void WriteConfig()
    {
      viewer.WriteConfig();
    }

    /// <summary>
    /// Add a layer to the viewer.
    /// </summary>
    /// <param name="_layer">Layer to be added</param>
    public void Add(
      DRAROVEL_LayerAbstract _layer
    )
    {
      viewer.Add( _layer ) ;
    }

    /// <summary>
    /// Get a layer based on its name.
    /// </summary>
    /// <param name="_name">name of the layer to be found</param>
    /// <returns>layer or null if not exists</returns>
    public DRAROVEL_LayerAbstract Get(
      string _name
    )
    {
      return viewer.Get( _name );
    }

    /// <summary>
    /// Delete a layer based on its name.
    /// </summary>
    /// <param name="_name">name of the layer to be deleted</param>
    public void Delete(
      String _name
    )
    {
      viewer.Delete( _name ) ;
    }

    /// <summary>
    /// Add a DRAROVEL_LayerHierarchy to the viewer based on
    /// DRAROVEL_LayerHierarchy.Path property.
    /// </summary>
    public void AddHierarchy()
    {
        viewer.AddHierarchy();
    }
    #endregion

    #region draw/refresh

    /// <summary>
    /// Draws all visible layers using a given renderer.
    /// </summary>
    /// <param name="_renderer"> Abstract renderer class </param>
    /// <param name="_mode">drawing mode; default is DrawMode.ffAll
    /// </param>
    public void Draw( Object _renderer, DRAROVEL_DrawMode _mode )
    {
      viewer.Draw( _renderer, _mode );
    }

    /// <summary>
    /// Draws all layers added to the map.
    /// </summary>
    public void Draw()
    {
        // Clearing happens first, so an empty viewer still yields a bitmap filled with the
        // background color.
        Clear();
        if (viewer.IsEmpty)
            return;

        bool metPaintLabelsOnTop = false;
        bool metPaintTopmostLabelsOnTop = false;

        // Label-on-top metadata is read only when the export label-settings flag is set.
        // Otherwise, and in basemap-only mode, both flags stay false and the single-pass path is
        // used.
        if (LorlaRel.RENNORIX.__Global.GisMetadataAsBoolean("DRAROVEL_PixelExportManager.Export.Draw.LabelSettings", false))
        {
            if ( !drawBasemapOnly ) 
            {
                metPaintLabelsOnTop = LorlaRel.RENNORIX.__Global.GisMetadataAsBoolean("DRAROVEL_ViewerWnd.Paint.LabelsOnTop", false);
                metPaintTopmostLabelsOnTop = 
                    LorlaRel.RENNORIX.__Global.GisMetadataAsBoolean("DRAROVEL_ViewerWnd.Paint.Topmost.LabelsOnTop", false);
                // The two-pass path is taken only when topmost layers exist. Without them
                // doDrawBmp gives the same result in one pass.
                if ( viewer.IsTopmost )
                    doDrawFull(ref metPaintLabelsOnTop, ref metPaintTopmostLabelsOnTop);
                else
                    doDrawBmp();
            }
            else
            {
                metPaintLabelsOnTop = false;
                metPaintTopmostLabelsOnTop = false;

                doDrawBmp();
            }
        }
        else
        {
            metPaintTopmostLabelsOnTop = false;
            metPaintLabelsOnTop = false;

            doDrawBmp();
        }


        // When built from a System.Drawing.Bitmap by the obsolete constructor, the rendered result
        // is copied back onto that caller bitmap at full opacity after every draw.
        if (dbmp != null)
            if (dbmp is System.Drawing.Bitmap)
            {
                Object graphics = System.Drawing.Graphics.FromImage(
                  (System.Drawing.Image)(dbmp as System.Drawing.Bitmap));
                try
                {
                    LorlaRel.RTL.__Global.DrawRendererTransparentBitmap(graphics as System.Drawing.Graphics,
                      bitmap.NativeBitmap as System.Drawing.Bitmap,
                      100
                    );
                }
                finally
                {
                    LorlaRel.RTL.__Global.FreeObject(ref graphics);
                }
            }
    }

    #region grid method
    /// <summary>
    /// Creates a height matrix (grid) based on point shapefile.
    /// The method use realize inverse distance interpolation.
    /// </summary>
    /// <param name="_extent">extent</param>
    /// <param name="_grid">grid matrix (allocated)</param>
    /// <returns>False if all height values are same</returns>
    public bool GetGrid(
      DRAROVEL_Extent _extent,
      float[][] _grid
    )
    {
      return viewer.GetGrid( _extent, _grid );
    }

    #endregion
    #endregion

    #region save/revert
    /// <summary>
    /// Revert all layers to the orginal state.
    /// </summary>
    public void RevertAll()
    {
        viewer.RevertAll();
    }

    /// <summary>
    /// Save project. Save will use current filename and options.
    /// </summary>
    public void SaveProject()
    {
      viewer.SaveProject() ;
    }

    /// <summary>
    /// Save project. Save will use current filename and provided
    /// options for internal purpose.
    /// </summary>
    /// <param name="_relativepath">
    /// If true then file paths are saved as relative.
    /// </param>
    public void SaveProject(
      bool _relativepath
    )
    {
      viewer.SaveProject( _relativepath ) ;
    }

    /// <summary>
    /// Save project. Save will use provided filename and default options.
    /// </summary>
    /// <param name="_path">
    /// New project file path.
    /// </param>
    public void SaveProjectAs(
                String _path
    )
    {
      viewer.SaveProjectAs( _path ) ;
    }

    /// <summary>
    /// Save project. Save will use provided filename and options.
    /// </summary>
    /// <param name="_path">
    /// New project file path.
    /// </param>
    /// <param name="_relativepath">
    /// If true then file paths are saved as relative.
    /// </param>
    public void SaveProjectAs(
                String _path,
                bool _relativepath
    )
    {
      viewer.SaveProjectAs( _path, _relativepath ) ;
    }

    /// <summary>
    /// Save project. Save will use provided filename and default options.
    /// </summary>
    /// <param name="_configFile">config file</param>
    /// <param name="_path">
    /// New project file path.
    /// </param>
    public void SaveProjectAsEx(
                DRAROVEL_ConfigAbstract _configFile,
                String _path
    )
    {
      viewer.SaveProjectAsEx( _configFile, _path );
    }

    /// <summary>
    /// Save project. Save will use provided filename and options.
    /// </summary>
    /// <param name="_configFile">config file</param>
    /// <param name="_path">
    /// New project file path.
    /// </param>
    /// <param name="_relativepath">
    /// If true then file paths are saved as relative.
    /// </param>
    public void SaveProjectAsEx(
                DRAROVEL_ConfigAbstract _configFile,
                String _path,
                bool _relativepath
    )
    {
      viewer.SaveProjectAsEx( _configFile, _path, _relativepath );
    }

    /// <summary>
    /// Save all data layers which need to and can be saved.
    /// </summary>
    public void SaveData()
    {
      viewer.SaveData() ;
    }

    /// <summary>
    /// Save all layers which need to and can be saved.
    /// </summary>
    public void SaveAll()
    {
      viewer.SaveAll() ;
    }

    /// <summary>
    /// Check if any layer is modified and if so then should be saved.
    /// </summary>
    /// <returns>If any layer is modified and if so return True, otherwise return False</returns>
    public bool MustSave()
    {
      return viewer.MustSave() ;
    }

    /// <summary>
    /// Marks viewer to be saved on exit if one of its layer has been modified.
    /// <para>
    ///   Useful when dealing with multi threads applications where modification has
    ///   been made directly in Layers. Have no effect on layers without files.
    /// </para>
    /// </summary>
    public void MarkModified()
    {
      viewer.MarkModified() ;
    }
    #endregion

    #region geometric methods

    /// <summary>
    /// Recalculate current extent based on Lock/Unlock methods and the extent
    /// of each and every layer.
    /// </summary>
    public void RecalcExtent()
    {
        viewer.RecalcExtent();
    }

    /// <summary>
    /// Updates layers affected by CenterPtg and Viewport parameters.
    /// </summary>
    public void Reposition()
    {
        viewer.Reposition();
    }

    /// <summary>
    /// Marks extent as changed (need to be redrawn).
    /// </summary>
    /// <param name="_extent">Extent.</param>
    [Obsolete]
    public void InvalidateExtent(
      DRAROVEL_Extent _extent
    )
    {
        viewer.InvalidateExtent( _extent );
    }

    /// <summary>
    /// Marks extent as changed (need to be redrawn).
    /// </summary>
    /// <param name="_extent">Extent.</param>
    /// <param name="_deep">If true then notifies also parent Viewers.</param>
    [Obsolete]
    public void InvalidateExtent(
      DRAROVEL_Extent _extent,
      bool _deep
    )
    {
        viewer.InvalidateExtent( _extent, _deep );
    }

    /// <summary>
    /// Notify that WholeMap has changed (it should will be re-draw).
    /// Will also call DRAROVEL_Layerof InvalidateWholeMap all layers.
    /// This metod use significant resources so its use should be minimalized.
    /// </summary>
    public void InvalidateWholeMap()
    {
        viewer.InvalidateWholeMap();
    }

    /// <summary>
    /// Notify for changing Topmost acjacents that WholeMap has changed (it
    /// should will be re-draw). If IsTopmost is true then will refresh only
    /// local visible extent.
    /// Will also call DRAROVEL_Layerof InvalidateWholeMap all layers.
    /// This metod use significant resources so its use should be minimalized.
    /// </summary>
    public void InvalidateTopmost()
    {
        viewer.InvalidateTopmost();
    }

    /// <summary>
    /// Notify for changing BaseMap layers that WholeMap has changed (it
    /// should will be re-draw). If IsTopmost is true then will refresh only
    /// local visible extent.
    /// Will also call DRAROVEL_Layerof InvalidateWholeMap all layers.
    /// This metod use significant resources so its use should be minimalized.
    /// </summary>
    public void InvalidateBasemap()
    {
        viewer.InvalidateBasemap();
    }

    /// <summary>
    /// Notify that a selection has changed.
    /// </summary>
    public void InvalidateSelection()
    {
        viewer.InvalidateSelection();
    }

    /// <summary>
    /// Invalidate the current viewport when editor bitmap is used.
    /// </summary>
    /// <param name="_final">If true then notify that editor is finished.
    /// </param>
    public void InvalidateEditor(
        Boolean _final
    )
    {
        viewer.InvalidateEditor(_final);
    }

    /// <summary>
    /// Return a zoom value required to display all layers.
    /// </summary>
    /// <returns>If calculated zoom value is required to display all layers</returns>
    public double FullExtentZoom()
    {
        return viewer.FullExtentZoom();
    }

    /// <summary>
    /// Move extent to display all layers.
    /// </summary>
    public void FullExtent()
    {
        viewer.FullExtent();
    }
    #endregion

    #region geocoding methods
    /// <summary>
    /// Locate in points:
    /// - perfect hit (shape.Intersect)
    /// - lower points hit distance to _mpt (_prec) shape
    /// - higher points hit which distance to center (shape.zVisibleExtent)
    /// </summary>
    /// <param name="_ptg">point to be located</param>
    /// <param name="_prec">precision in point units</param>
    /// <returns>return shape which covered the point</returns>
    public DRAROVEL_ShapeAbstract Locate(
      DRAROVEL_Point _ptg,
      double _prec
    )
    {
      return viewer.Locate( _ptg, _prec );
    }

    /// <summary>
    /// Locate in points:
    /// - perfect hit (shape.Intersect)
    /// - lower points hit distance to _mpt (_prec) shape
    /// - higher points hit which distance to center (shape.zVisibleExtent)
    /// </summary>
    /// <param name="_ptg">point to be located</param>
    /// <param name="_prec">precision in point units.</param>
    /// <param name="_visible">true if shapes have to be visible to be localized.</param>
    /// <returns>return shape which covered the point</returns>
    public DRAROVEL_ShapeAbstract Locate(
      DRAROVEL_Point _ptg,
      double _prec,
      bool _visible
    )
    {
      return viewer.Locate( _ptg, _prec, _visible );
    }

    /// <summary>
    /// Locate in points:
    /// - perfect hit (shape.Intersect)
    /// - lower points hit distance to _mpt (_prec) shape
    /// - higher points hit which distance to center (shape.zVisibleExtent)
    /// </summary>
    /// <param name="_pt">point to be located (control coordinates)</param>
    /// <param name="_prec">precision in point units</param>
    /// <returns>
    /// return shape which covered the point
    /// </returns>
    public DRAROVEL_ShapeAbstract Locate(
                    System.Drawing.Point _pt,
                    int _prec
    )
    {
      return viewer.Locate( _pt, _prec );
    }

    /// <summary>
    /// Locate all shapes with point in geometry:
    /// </summary>
    /// <param name="_ptg">point to be located</param>
    /// <param name="_prec">precision in point units</param>
    /// <param name="_visible">true if shapes have to be visible to be localized.</param>
    /// <returns>return shapes which covered the point</returns>
    public TObjectList<DRAROVEL_ShapeAbstract> LocateEx(
      DRAROVEL_Point _ptg,
      double _prec,
      bool _visible
    )
    {
      return viewer.LocateEx( _ptg, _prec, _visible );
    }

    /// <summary>
    /// Convert from map coordinates to screen coordinates.
    /// <para>
    ///   Input PTG oriented.
    /// </para>
    /// </summary>
    /// <param name="_ptg">
    /// point in world coordinates
    /// </param>
    /// <returns>
    /// point in screen coordinates
    /// </returns>
    public System.Drawing.Point MapToScreen(
      DRAROVEL_Point _ptg            )
    {
      return viewer.MapToScreen( _ptg );
    }

    /// <summary>
    /// Convert from map 3D coordinates coordinates to screen coordinates.
    /// <para>
    ///   Input PTG oriented.
    /// </para>
    /// </summary>
    /// <param name="_ptg">
    /// point in world coordinates 3D
    /// </param>
    /// <returns>
    /// point in screen coordinates
    /// </returns>
    public System.Drawing.Point MapToScreen3D(
      DRAROVEL_Point3D _ptg
    )
    {
      return viewer.MapToScreen3D( _ptg );
    }

    /// <summary>
    /// Convert from screen coordinates to map coordinates.
    /// <para>
    ///   Input PTG oriented.
    /// </para>
    /// </summary>
    /// <param name="_pt">point in screen coordinates</param>
    /// <returns>point in world coordinates</returns>
    public DRAROVEL_Point ScreenToMap(
      System.Drawing.Point _pt
    )
    {
      return viewer.ScreenToMap( _pt );
    }

    /// <summary>
    /// Convert from screen coordinates to map 3D coordinates.
    /// <para>
    ///   Input PTG oriented.
    /// </para>
    /// </summary>
    /// <param name="_pt">point in screen coordinates</param>
    /// <returns>point in world coordinates 3D</returns>
    public DRAROVEL_Point3D ScreenToMap3D(
      System.Drawing.Point _pt
    )
    {
      return viewer.ScreenToMap3D( _pt );
    }

    /// <summary>
    /// Convert from map coordinates to screen coordinates.
    /// <para>
    ///   Input MSE oriented.
    /// </para>
    /// </summary>
    /// <param name="_pt">
    /// point in world coordinates
    /// </param>
    /// <returns>
    /// point in screen coordinates
    /// </returns>
    public DRAROVEL_Point MapToScreenEx(
      DRAROVEL_Point _pt
    )
    {
      return viewer.MapToScreenEx ( _pt );
    }

    /// <summary>
    /// Convert from screen coordinates to map coordinates.
    /// <para>
    ///   Input MSE oriented.
    /// </para>
    /// </summary>
    /// <param name="_pt">point in screen coordinates</param>
    /// <returns>point in world coordinates</returns>
    public DRAROVEL_Point ScreenToMapEx(
      DRAROVEL_Point _pt            )
    {
      return viewer.ScreenToMapEx( _pt );
    }

    /// <summary>
    /// Convert from map extent to screen rectangle.
    /// </summary>
    /// <param name="_rct">
    /// extent in world coordinates
    /// </param>
    /// <returns>
    /// rect in screen coordinates
    /// </returns>
    public System.Drawing.Rectangle MapToScreenRect(
                    DRAROVEL_Extent _rct
    )
    {
      return viewer.MapToScreenRect( _rct ) ;
    }

    /// <summary>
    /// Convert from screen rectangle to map extent.
    /// </summary>
    /// <param name="_rct">rect in screen coordinates</param>
    /// <returns>extent in world coordinates</returns>
    public DRAROVEL_Extent ScreenToMapRect(
      System.Drawing.Rectangle _rct
    )
    {
      return viewer.ScreenToMapRect( _rct ) ;
    }

    /// <summary>
    /// Convert from pixels  [px] to twips[twip].
    /// </summary>
    /// <param name="_size">
    /// size to be converted
    /// </param>
    /// <returns>
    /// size in twip converted
    /// </returns>
    public int PixelsToTwips(
      int _size
    )
    {
      return viewer.PixelsToTwips( _size );
    }

    /// <summary>
    /// Convert from twips[twip] to pixels [px].
    /// </summary>
    /// <param name="_size">
    /// size [twip] to be converted
    /// </param>
    /// <returns>
    /// size in pixel converted
    /// </returns>
    public int TwipsToPixels(
      int _size
    )
    {
      return viewer.TwipsToPixels( _size );
    }

    /// <summary>
    /// Convert from twips[twip] to pounts [pt].
    /// </summary>
    /// <param name="_size">
    /// size [twip] to be converted
    /// </param>
    /// <returns>
    /// size converted to points.
    /// </returns>
    public int TwipsToPoints(
      int _size
    )
    {
      return viewer.TwipsToPoints( _size ) ;
    }

    /// <summary>
    /// Move control area by the screen coordinates. If Viewer locked
    /// just memorize the values.  Delta X and Delta Y are
    /// value is device coordinates [px].
    /// </summary>
    /// <param name="_dx">
    /// delta X to be moved
    /// </param>
    /// <param name="_dy">
    /// delta Y to be moved
    /// </param>
    public void MoveViewport(
      ref int _dx,
      ref int _dy
    )
    {
      viewer.MoveViewport( ref _dx, ref _dy );
    }


    /// <summary>
    /// Move control area by the screen coordinates. If Viewer locked
    /// just memorize the values.  Delta X and Delta Y are
    /// value is device coordinates [px].
    /// </summary>
    /// <param name="_dx">
    /// delta X to be moved
    /// </param>
    /// <param name="_dy">
    /// delta Y to be moved
    /// </param>
    public void MoveViewportEx(
      ref double _dx,
      ref double _dy
    )
    {
      viewer.MoveViewportEx( ref _dx, ref _dy );
    }


    /// <summary>
    /// Do the final step to center a Viewer.
    /// </summary>
    /// <param name="_x">
    /// X coordinate to center
    /// </param>
    /// <param name="_y">
    /// Y coordinate to center
    /// </param>
    public void SetViewport(
      ref double _x,
      ref double _y
    )
    {
      viewer.SetViewport( ref _x, ref _y );
    }

    /// <summary>
    /// Set center of space and viewport to make autocenterring.
    /// </summary>
    /// <param name="_ptg">center point [ptg] </param>
    public void CenterViewport(DRAROVEL_Point _ptg)
    {
      viewer.CenterViewport(_ptg);
    }

    /// <summary>
    /// Set Viewer size for exact visual representation of a projection.
    /// </summary>
    /// <param name="_wkt">
    /// well known text
    /// </param>
    public void SetCSByWKT(
      String _wkt
    )
    {
      viewer.SetCSByWKT( _wkt );
    }

    /// <summary>
    /// Set Viewer size for exact visual representation of a projection.
    /// </summary>
    /// <param name="_epsg">
    /// EPSG code
    /// </param>
    public void SetCSByEPSG(
      int _epsg
    )
    {
      viewer.SetCSByEPSG( _epsg );
    }
    /// <summary>
    /// Set Viewer size for exact visual representation of a projection.
    /// </summary>
    /// <param name="_path">
    /// path to WKT file
    /// </param>
    public void SetCSByWKTFile(
      String _path
    )
    {
      viewer.SetCSByWKTFile( _path );
    }

    /// <summary>
    /// Get a rotated point.
    /// </summary>
    /// <param name="_ptg">point to be rotated</param>
    /// <returns>rotated point</returns>
    public DRAROVEL_Point RotatedPoint(
      DRAROVEL_Point _ptg
    )
    {
      return viewer.RotatedPoint( _ptg );
    }


    /// <summary>
    ///   Get an unrotated point.
    /// </summary>
    /// <param name="_ptg">point to be unrotated</param>
    /// <returns>unrotated point</returns>
    public DRAROVEL_Point UnrotatedPoint(
      DRAROVEL_Point _ptg
    )
    {
      return viewer.UnrotatedPoint( _ptg );
    }

    /// <summary>
    /// Get a rotated point.
    /// </summary>
    /// <param name="_ptg">point to be rotated</param>
    /// <returns>rotated point</returns>
    public DRAROVEL_Point3D RotatedPoint3D(
      DRAROVEL_Point3D _ptg
    )
    {
      return viewer.RotatedPoint3D(_ptg);
    }
    /// <summary>
    /// Get a rotated point.
    /// </summary>
    /// <param name="_ptg">point to be rotated</param>
    public void RotatedPoint3D_ref(
      ref DRAROVEL_Point3D _ptg
    )
    {
      viewer .RotatedPoint3D_ref( ref _ptg );
    }
    /// <summary>
    /// Get an unrotated point.
    /// </summary>
    /// <param name="_ptg">point to be unrotated</param>
    /// <returns>unrotated point</returns>
    public DRAROVEL_Point3D UnrotatedPoint3D(
      DRAROVEL_Point3D _ptg
    )
    {
      return viewer.UnrotatedPoint3D( _ptg );
    }
    /// <summary>
    /// Get an unrotated point.
    /// </summary>
    /// <param name="_ptg">point to be unrotated</param>
    public void UnrotatedPoint3D_ref(
      ref DRAROVEL_Point3D _ptg
    )
    {
      viewer.UnrotatedPoint3D_ref( ref _ptg  );
    }

    /// <summary>
    /// Get a rotated extent.
    /// </summary>
    /// <param name="_extent">extent to be rotated</param>
    /// <returns>rotated extent</returns>
    public DRAROVEL_Extent RotatedExtent(
      DRAROVEL_Extent _extent
    )
    {
      return viewer.RotatedExtent( _extent );
    }

    /// <summary>
    /// Get a unrotated extent.
    /// </summary>
    /// <param name="_extent">extent to be unrotated</param>
    /// <returns>unrotated extent</returns>
    public DRAROVEL_Extent UnrotatedExtent(
      DRAROVEL_Extent _extent
    )
    {
      return viewer.UnrotatedExtent( _extent );
    }
    #endregion

    #region additional
    /// <summary>
    /// Gets a current context or null if no viemwer context has been prepared.
    /// </summary>
    /// <returns>
    /// Context or null if no viemwer context has been prepared.
    /// </returns>
    public Object GetRenderContext()
    {
      return viewer.GetRenderContext();
    }
    #endregion

    #region background processes
    /// <summary>
    /// Wait for all background processes like drag and drop or delayed update.
    /// </summary>
    public void WaitForBackgroundProcesses()
    {
      viewer.WaitForBackgroundProcesses();
    }

    /// <summary>
    /// Wait for control not busy.
    /// </summary>
    /// <param name="_sender">
    /// object that initiated BusyEvent (usualy "this" keyword)
    /// </param>
    /// <param name="_proc">
    /// BusyEvent handler to be temporarly assigned (usually function will be
    /// assigned, and imediately unassigned when this method exits); if null
    /// this method will run as fast as posible
    /// </param>
    public void WaitForNotBusy(
      object _sender,
      DRAROVEL_WaitForNotBusyProc _proc
    )
    {
      viewer.WaitForNotBusy( _sender, _proc );
    }
    #endregion

    #region control
    /// <summary>
    /// Close the parent control.
    /// </summary>
    public void ControlClose()
    {}

    /// <summary>
    /// Draw a texture; no action for this class.
    /// </summary>
    /// <param name="_bmp">
    /// native class (platform dependant)
    /// </param>
    /// <param name="_extent">
    /// extent to be drawn
    /// </param>
    /// <param name="_ppi">
    /// PPI
    /// </param>
    public void ControlDrawTexture(
      Object _bmp,
                DRAROVEL_Extent _extent,
                int _ppi
    )
    {
    }

    /// <summary>
    /// Draw a texture; no action for this class.
    /// </summary>
    /// <param name="_bmp">
    /// native class (platform dependant)
    /// </param>
    /// <param name="_layer">
    /// layer
    /// </param>
    /// <param name="_extent">
    /// extent to be drawn
    /// </param>
    /// <param name="_ppi">
    /// PPI
    /// </param>
    public void ControlDrawTexture(
                Object _bmp,
                DRAROVEL_LayerAbstract _layer,
                DRAROVEL_Extent _extent,
                int _ppi
    )
    {
    }

    /// <summary>
    /// Handle to control renderer.
    /// </summary>
    public Object ControlRenderer()
    {
      return renderer;
     }

    /// <summary>
    /// Flash the Viewer a few times.
    /// </summary>
    public void ControlFlash(
              int _times,
              int _delay
    )
    { }

    ///<summary>
    ///Actual PPI from the system. Read-only.
    ///</summary>
    public int ControlSystemPPI()
    {
      // A fixed 96 is reported as the system PPI, since there is no screen device behind this
      // bitmap.
      int   result ;
      result = 96;
      return result;
    }

    /// <summary>
    /// Actual PPI. Recreated depending on SystemPPI or CustomPPI
    /// </summary>
    public int ControlPPI()
    {
      int   result ;
      result = PPI;
      return result;
    }

    /// <summary>
    /// Scale set for canvas.
    /// </summary>
    public float ControlCanvasScale()
    {
      float result = 1;
      return result;
    }

    /// <summary>
    /// Canvas height.
    /// </summary>
    public int ControlCanvasHeight()
    {
      int   result ;
      result = Height;
      return result;
    }

    /// <summary>
    /// Canvas width.
    /// </summary>
    public int ControlCanvasWidth()
    {
      int   result ;
      result = Width;
      return result;
    }

    /// <summary>
    /// Repaint the control canvas.
    /// </summary>
    public void ControlRepaint()
    {
      // Repaint requests redraw synchronously into the bitmap.
      Draw();
    }

    /// <summary>
    /// Process pending messages.
    /// </summary>
    public void ControlProcessMessages()
    {}

    /// <summary>
    /// Synchronize paint procedure if any, otherwise draw desired component.
    /// </summary>
    /// <param name="_interrupt">If true then uncomplete paint operation should be interrupted.</param>
    /// <returns>True if paint operation has been synchroned, otherwise false.</returns>
    public bool ControlUpdateSynchronize( bool _interrupt )
    {
      // There is never an asynchronous paint to wait for, so this always reports success.
      var result = true;
      return result;
    }

    /// <summary>
    /// Immediate redraw request of control canvas content, about complete change of the whole map.
    /// All items of the map need to be redrawn. Update response.
    /// </summary>
    public void ControlUpdateWholeMap()
    {
      Draw();
    }

    /// <summary>
    /// Immediate redraw request of control canvas content, about progressing operation.
    /// </summary>
    public void ControlUpdateProgressive()
    {}

    /// <summary>
    /// Immediate redraw request of control canvas content, about change of topmost item of the map.
    /// </summary>
    public void ControlUpdateTopmost()
    {
      ControlUpdateWholeMap();
    }

    /// <summary>
    /// Immediate redraw request of control canvas content, about change of base map item of the map.
    /// </summary>
    public void ControlUpdateBasemap()
    {
      ControlUpdateWholeMap();
    }

    /// <summary>
    ///   Immediate update request of control ccanvas content, about change of an free vector item.
    /// </summary>
    public void ControlUpdateSelection()
    {
      ControlUpdateWholeMap();
    }

    /// <summary>
    /// Immediate redraw request of control canvas content, about change of an editor item.
    /// </summary>
    /// <param name="_final">If true, then it is final update.</param>
    public void ControlUpdateEditor( Boolean _final )
    {
      ControlUpdateWholeMap();
    }

    /// <summary>
    /// Show hourglass (if needed after a while).
    /// </summary>
    public void ControlHourglassShow()
    {}

    /// <summary>
    ///   Hide hourglass.
    /// </summary>
    public void ControlHourglassHide()
    {}

    /// <summary>
    /// Works a bit in hourglass animation.
    /// </summary>
    /// <returns>True if operation should be aborted.</returns>
    public Boolean ControlHourglassShake()
    {
      Boolean result = false;
      return result;
    }

    /// <summary>
    /// Set Viewer3D mode.
    /// </summary>
    /// <param name="_mode">Viewer3DMode.</param>
    public void ControlSet3DMode(
      DRAROVEL_Viewer3DMode _mode
    )
    {}

    /// <summary>
    /// Raise an editor change event.
    /// </summary>
    /// <param name="_sender">Sender.</param>
    public void ControlRaiseEditorChangeEvent(
      Object _sender
    )
    {}

    /// <summary>
    /// Perform a final recentering based on certain factors (control size,
    /// visible area, etc.).
    /// </summary>
    /// <param name="_dx">Delta X.</param>
    /// <param name="_dy">Delta Y.</param>
    public void ControlAutoCenterViewport(
      double _dx,
      double _dy
    )
    {}

    /// <summary>
    /// Generalized event for extent change notification.
    /// </summary>
    public void ControlExtentChanged()
    {}
    #endregion

    #region 2.0
    /// <summary>
    /// Set a control.
    /// </summary>
    /// <param name="_viewer">
    /// control to be set
    /// </param>
    /// <returns>previous control</returns>
    public Object SetViewer(
     Object _viewer
    )
    {
      // The viewer is swapped without freeing the previous one. The caller receives it and owns
      // it. The new viewer is reparented to this object.
      Object result = viewer;
      viewer = (DRAROVEL_Viewer)_viewer ;
      // Reparenting routes the new viewer's control callbacks to this object.
      viewer .ReParent( this as IGIS_ViewerParent );
      return result;
    }

    /// <summary>
    /// Get a viewer.
    /// </summary>
    /// <returns>viewer</returns>
    public Object GetViewer()
    {
      Object result = viewer;
      return result;
    }

    /// <summary>
    /// Zoom in provided Zoom Factor.
    /// </summary>
    public void ZoomIn()
    {
      // Zooms in or out by a fixed factor of 1.8. For example, a zoom of 2.0 becomes 3.6.
      viewer.Zoom = viewer.Zoom * 1.8;
    }

    /// <summary>
    /// Zoom out provided Zoom Factor.
    /// </summary>
    public void ZoomOut()
    {
      viewer.Zoom = viewer.Zoom / 1.8;
    }

    /// <summary>
    /// Clear internal Bitmap.
    /// </summary>
    public void Clear()
    {
      bitmap.Clear(viewer.Color);
    }

    /// <summary>
    /// Scroll provided amount of control size.
    /// </summary>
    public void ScrollPgUp()
    {
        if (viewer.IsEmpty)
            return;

        int dx = 0;
        // A page scroll moves 90% of the bitmap height, a line scroll 20%, with integer division.
        // For example, a 200 px height gives 180 and 40 px.
        int dy = -Height * 90 / 100;
        MoveViewport(ref dx, ref dy);
        notifyVisibleExtentEvent();
        // Invalidating the whole map ends in ControlUpdateWholeMap, which redraws the bitmap
        // immediately.
        InvalidateWholeMap();
    }

    /// <summary>
    /// Scroll provided amount of control size.
    /// </summary>
    public void ScrollPgDn()
    {
        if (viewer.IsEmpty)
            return;

        int dx = 0;
        int dy = Height * 90 / 100;
        MoveViewport(ref dx, ref dy);
        notifyVisibleExtentEvent();
        InvalidateWholeMap();
    }

    /// <summary>
    /// Scroll provided amount of control size.
    /// </summary>
    public void ScrollPgRight()
    {
        if (viewer.IsEmpty)
            return;

        int dx = Width * 90 / 100;
        int dy = 0;
        MoveViewport(ref dx, ref dy);
        notifyVisibleExtentEvent();
        InvalidateWholeMap();
    }

    /// <summary>
    /// Scroll provided amount of control size.
    /// </summary>
    public void ScrollPgLeft()
    {
        if (viewer.IsEmpty)
            return;

        int dx = -Width * 90 / 100;
        int dy = 0;
        MoveViewport(ref dx, ref dy);
        notifyVisibleExtentEvent();
        InvalidateWholeMap();
    }

    /// <summary>
    /// Scroll provided amount of control size.
    /// </summary>
    public void ScrollUp()
    {
        if (viewer.IsEmpty)
            return;

        int dx = 0;
        int dy = -Height * 20 / 100;
        MoveViewport(ref dx, ref dy);
        notifyVisibleExtentEvent();
        InvalidateWholeMap();
    }

    /// <summary>
    /// Scroll provided amount of control size.
    /// </summary>
    public void ScrollDn()
    {
        if (viewer.IsEmpty)
            return;

        int dx = 0;
        int dy = Height * 20 / 100;
        MoveViewport(ref dx, ref dy);
        notifyVisibleExtentEvent();
        InvalidateWholeMap();
    }

    /// <summary>
    /// Scroll provided amount of control size.
    /// </summary>
    public void ScrollRight()
    {
        if (viewer.IsEmpty)
            return;

        int dx = Width * 20 / 100;
        int dy = 0;
        MoveViewport(ref dx, ref dy);
        notifyVisibleExtentEvent();
        InvalidateWholeMap();
    }

    /// <summary>
    /// Scroll provided amount of control size.
    /// </summary>
    public void ScrollLeft()
    {
        if (viewer.IsEmpty)
            return;

        int dx = -Width * 20 / 100;
        int dy = 0;
        MoveViewport(ref dx, ref dy);
        notifyVisibleExtentEvent();
        InvalidateWholeMap();
    }

    /// <summary>
    /// Set size of control and reset Bitmap.
    /// </summary>
    /// <param name="_width">new width (in px)</param>
    /// <param name="_height">new height (in px)</param>
    public void SetSize(
      int _width,
      int _height
    )
    {
        // Unlike Reinit, this always replaces the current bitmap, freeing it only when owned, and
        // marks the new one as owned.
        if (isExternal || (cbmp != null))
        {
            Object destroy = bitmap;
            LorlaRel.RTL.__Global.FreeObject(ref destroy);
            bitmap = (DRAROVEL_Bitmap)destroy;
        }

        doCreateBmp(_width, _height);
        tileRect = new Rectangle(0, 0, Width, Height);
    }

    /// <summary>
    /// Print control onto a given canvas.
    /// </summary>
    /// <param name="_bmp">
    /// Native canvas, where the Viewer has to be printed.
    /// <para>
    /// If null then creates new Bitmap and return it.
    /// </para>
    /// </param>
    public virtual void PrintBmp(
      ref System.Drawing.Bitmap _bmp
    )
    {
        PrintBmp(ref _bmp, false);
    }

    /// <summary>
    /// Print control onto a given canvas.
    /// </summary>
    /// <param name="_bmp">
    /// Native canvas, where the Viewer has to be printed.
    /// <para>
    /// If null then creates new Bitmap and return it.
    /// </para>
    /// </param>
    /// <param name="_full">
    /// If true then paint will include labels and topmost layers.
    /// </param>
    public virtual void PrintBmp(
                ref System.Drawing.Bitmap _bmp,
                bool _full
    )
    {
        // This overload wraps the caller's System.Drawing.Bitmap. A supplied bitmap is painted
        // through the wrapper and then drawn onto itself. For null, a new System.Drawing.Bitmap
        // copy of the render is returned, and the intermediate DRAROVEL_Bitmap is freed in both cases.
        DRAROVEL_Bitmap _bmpOut = null;

        if (_bmp != null)
        {
            _bmpOut = new DRAROVEL_Bitmap();
            _bmpOut.NativeBitmap = _bmp;
            PrintBmp(ref _bmpOut, _full);

            System.Drawing.Graphics graphics =
              System.Drawing.Graphics.FromImage((System.Drawing.Image)_bmp);
            try
            {
                LorlaRel.RTL.__Global.DrawRendererTransparentBitmap(graphics,
              _bmpOut.NativeBitmap as System.Drawing.Bitmap, 100
                );
            }
            finally
            {
                graphics.Dispose();
            }
            if (_bmpOut != null)
            {
                Object destroy = _bmpOut;
                LorlaRel.RTL.__Global.FreeObject(ref destroy);
                _bmpOut = (DRAROVEL_Bitmap)destroy;
            }
        }
        else
        {
            _bmpOut = null;
            PrintBmp(ref _bmpOut, _full);
            _bmp = new System.Drawing.Bitmap(
              (System.Drawing.Image)(_bmpOut.NativeBitmap as System.Drawing.Bitmap)
            );
            if (_bmpOut != null)
            {
                Object destroy = _bmpOut;
                LorlaRel.RTL.__Global.FreeObject(ref destroy);
                _bmpOut = (DRAROVEL_Bitmap)destroy;
            }
        }
    }

    /// <summary>
    /// Print control onto a given canvas.
    /// </summary>
    /// <param name="_bmp">
    /// Native canvas, where the Viewer has to be printed.
    /// <para>
    /// If null then creates new Bitmap and return it.
    /// </para>
    /// </param>
    public virtual void PrintBmp(
      ref DRAROVEL_Bitmap _bmp
    )
    {
        PrintBmp(ref _bmp, false);
    }

    /// <summary>
    /// Print control onto a given canvas.
    /// </summary>
    /// <param name="_bmp">
    /// Native canvas, where the Viewer has to be printed.
    /// <para>
    /// If null then creates new Bitmap and return it.
    /// </para>
    /// </param>
    /// <param name="_full">
    /// If true then paint will include labels and topmost layers.
    /// </param>
    public virtual void PrintBmp(
                ref DRAROVEL_Bitmap _bmp,
                bool _full
    )
    {
        // Targets a caller bitmap, or a new one sized to this viewer's Width and Height when null.
        // The result is always cleared to the background color first, and only a newly created
        // bitmap is handed back.
        DRAROVEL_Bitmap bmp;
        if (_bmp != null)
        {
            bmp = _bmp;
        }
        else
        {
            bmp = new DRAROVEL_Bitmap(Width, Height);
        }
        bmp.Clear(viewer.Color);

        doPrintBmp(bmp, _full);

        if (_bmp == null)
            _bmp = bmp;
    }

    /// <summary>
    /// Renders the map into a caller-supplied bitmap with every layer painted, even layers flagged
    /// as basemap. Each layer's Basemap flag and the viewer's IncrementalPaint are switched off for
    /// the duration and restored in the finally block, so a failed paint leaves them as they were.
    /// </summary>
    internal void doPrintBmp(
                DRAROVEL_Bitmap _bmp,
                bool _full
    )
    {
        // An empty viewer leaves the target bitmap untouched. PrintBmp has already cleared it to
        // the background color.
        if (viewer.IsEmpty)
            return;

        // Background processes must finish before painting, otherwise the print could capture a
        // half-updated state.
        WaitForBackgroundProcesses();

        bool _incremental = this.viewer.IncrementalPaint;
        this.viewer.IncrementalPaint = false;

        bool[] basemap_store = null;
        DRAROVEL_RendererContext _context = new DRAROVEL_RendererContext();
        try
        {
            _context.AssignBaseMap(_bmp, false);
            _context.AssignSelection(null, true);
            _context.AssignCharts(null, true);
            _context.AssignLabels(null, true);

            // basemap_store is sized to the layer count at entry. The restore loop indexes it by
            // the count at exit, so adding layers during the paint would run past the array.
            int items_count = viewer.Items.Count;
            Array.Resize(ref basemap_store, items_count);

            items_count = viewer.Items.Count - 1;
            for (int i = 0; i <= items_count; i++)
            {
                // The cast assumes every item is a DRAROVEL_Layer. Any other DRAROVEL_LayerAbstract gives
                // null here and throws.
                basemap_store[i] =
                (viewer.Items[i] as DRAROVEL_Layer).Basemap;
                if (basemap_store[i])
                    (viewer.Items[i] as DRAROVEL_Layer).Basemap = false;
            }

            renderer.ReleaseContext();
            if (_full)
            {
                renderer.PaintExtra(this, _bmp, BeforePaintRenderer);
                renderer.PaintExtra(this, _bmp, BeforePaint);
            }

            // Unlike doDrawBmp and doDrawFull, no tileRect is passed. The context covers the whole
            // target bitmap at its own size, which may differ from Width and Height.
            renderer.CreateContext(this, this.viewer, _context,
                            new Point(0, 0), _bmp.Width, _bmp.Height,
                            PPI, FontScale);
            try
            {
                // Labels are always reset before printing, so label collision is recomputed for
                // the printed area rather than reused from a screen paint.
                viewer.LabelsReg.Reset();
                renderer.PrepareDraw();
                viewer.BeginPaintInternal();
                if (PaintRenderer != null)
                    PaintRenderer.Invoke(this,
                                          new DRAROVEL_RendererEventArgs(
                                            renderer,
                                            DRAROVEL_DrawMode.All));
                else
                    Draw(renderer, DRAROVEL_DrawMode.All);

            }
            finally
            {
                viewer.EndPaintInternal();
                renderer.AfterDraw();

                // The context is released before the overlays are blended. The selection, chart
                // and label bitmaps stay reachable through _context until the finally block frees
                // it.
                renderer.ReleaseContext();

                Object temporary = renderer.ViewerCreateTemporaryPaint(_bmp);
                try
                {
                    // The final argument is false here, while the screen paths pass true. Labels
                    // are also blended with the generic ViewerBlendBitmaps at 100 rather than
                    // ViewerBlendLabelBitmaps.
                    if (_context.Selection != null)
                        renderer.ViewerBlendBitmaps(_context.Selection,
                                                    temporary,
                                                    viewer.
                                                      SelectionTransparency,
                                                    false
                                                   );
                    if (_context.Charts != null)
                        renderer.ViewerBlendBitmaps(_context.Charts,
                                                    temporary, 100, false);

                    if (_context.Labels != null)
                        renderer.ViewerBlendBitmaps(_context.Labels,
                                                    temporary, 100, false);
                }
                finally
                {
                    renderer.ViewerFreeTemporaryPaint(ref temporary,
                                                       _bmp);
                }

                // Paint hooks run only for a full print. A plain PrintBmp call paints map content
                // only.
                if (_full)
                {
                    renderer.PaintExtra(this, _bmp, PaintExtraRenderer);

                    renderer.PaintExtra(this, _bmp, AfterPaint);
                    renderer.PaintExtra(this, _bmp, AfterPaintRenderer);
                }
            }
        }
        finally
        {
            Object destroy = _context;
            LorlaRel.RTL.__Global.FreeObject(ref destroy);
            _context = (DRAROVEL_RendererContext)destroy;

            if (basemap_store != null)
            {
                int items_count = viewer.Items.Count - 1;
                for (int i = 0; i <= items_count; i++)
                {
                    // Only layers that were flagged as basemap are written back. Layers that
                    // started false were never changed.
                    if (basemap_store[i])
                        (viewer.Items[i] as DRAROVEL_Layer).Basemap =
                        basemap_store[i];
                }
            }
            this.viewer.IncrementalPaint = _incremental;
        }
    }

    #endregion
  }
}
