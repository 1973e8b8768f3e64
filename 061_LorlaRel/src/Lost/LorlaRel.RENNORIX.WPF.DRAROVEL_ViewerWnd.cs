using System;
using System.Windows;
using System.Windows.Input;

namespace LorlaRel.RENNORIX.WPF
{
  /// <summary>
  ///   Fields of the WPF map control that its parts read and none declares, named as the
  ///   callers read them. Where a part reads under another name a field that the part with
  ///   the internal properties holds (the viewer, its helpers, the renderers, the mode and
  ///   the routed events), the name gives that field; the WinForms control, whose paint,
  ///   re-parenting and 3D code does the same, shows which one.
  /// </summary>
  public partial class DRAROVEL_ViewerWnd
  {
    #region names of fields held by the part with the internal properties

    // the viewer
    internal DRAROVEL_Viewer VTWi { get { return FViewer ; } set { FViewer = value ; } }
    internal DRAROVEL_Viewer oViewer { get { return FViewer ; } set { FViewer = value ; } }

    // the window helper (visible extent over the last drawn map, gestures)
    internal DRAROVEL_ViewerWndHelper ATWK { get { return FHelper ; } set { FHelper = value ; } }
    internal DRAROVEL_ViewerWndHelper oHelper { get { return FHelper ; } set { FHelper = value ; } }

    // the tiler (its update thread: suspended while re-parenting)
    internal DRAROVEL_TilerHelper FTEb { get { return FTilerHelper ; } set { FTilerHelper = value ; } }
    internal DRAROVEL_TilerHelper oUpdateThread { get { return FTilerHelper ; } set { FTilerHelper = value ; } }
    internal DRAROVEL_TilerState HTEp { get { return FTilerState ; } set { FTilerState = value ; } }

    // the renderer that draws the map and the WPF renderer that draws on the drawing context
    internal DRAROVEL_RendererAbstract xTWe { get { return FRenderer ; } set { FRenderer = value ; } }
    internal DRAROVEL_RendererAbstract oRenderer { get { return FRenderer ; } set { FRenderer = value ; } }
    internal DRAROVEL_RendererWPF YTWQ { get { return FRendererWPF ; } set { FRendererWPF = value ; } }
    internal DRAROVEL_RendererWPF oWpfRenderer { get { return FRendererWPF ; } set { FRendererWPF = value ; } }

    // basemap and graticule
    internal DRAROVEL_BasemapHelper oBasemapHelper { get { return FBasemapHelper ; } set { FBasemapHelper = value ; } }
    internal DRAROVEL_GraticuleHelper oGraticuleHelper { get { return FGraticuleHelper ; } set { FGraticuleHelper = value ; } }
    internal DRAROVEL_Graticule oGraticule { get { return FGraticule ; } set { FGraticule = value ; } }

    // the 3D window and its viewer
    internal LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd3D ITWB { get { return FViewerWnd3D ; } set { FViewerWnd3D = value ; } }
    internal LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd3D oViewer3DHost { get { return FViewerWnd3D ; } set { FViewerWnd3D = value ; } }
    internal IGIS_Viewer3D aTEa { get { return FViewer3D ; } set { FViewer3D = value ; } }
    internal DRAROVEL_Viewer3DMode FTEG { get { return FMode3D ; } set { FMode3D = value ; } }

    // mode, mode button, background colour, construction done
    internal DRAROVEL_ViewerMode UTEy { get { return FMode ; } set { FMode = value ; } }
    internal DRAROVEL_ViewerMode currentMode { get { return FMode ; } set { FMode = value ; } }
    internal MouseButton YTEM { get { return FMouseButton ; } set { FMouseButton = value ; } }
    internal MouseButton modeMouseButton { get { return FMouseButton ; } set { FMouseButton = value ; } }
    internal System.Windows.Media.Color cTEd { get { return FBackgroundColor ; } set { FBackgroundColor = value ; } }
    internal bool bInitialized { get { return FInitialized ; } set { FInitialized = value ; } }

    #endregion

    #region paint state

    /// <summary>Temporary paint of the drawing in progress.</summary>
    internal object BTEc ;
    /// <summary>Context of the tiles being drawn.</summary>
    internal DRAROVEL_RendererContext RTEP ;
    /// <summary>Extent the tiles were drawn for last.</summary>
    internal DRAROVEL_Extent QTE5 ;
    /// <summary>Bitmap of a progressive drawing; the quick path needs none.</summary>
    internal DRAROVEL_Bitmap tTEO ;
    /// <summary>Renderer contexts created at set-up.</summary>
    internal DRAROVEL_RendererContext OTEt ;
    internal DRAROVEL_RendererContext XTEo ;
    internal DRAROVEL_RendererContext rTEr ;
    /// <summary>Transparency of the basemap blend.</summary>
    internal int CTEH ;
    /// <summary>Labels are held back and painted on top.</summary>
    internal bool NTEF ;
    /// <summary>Set while painting; cleared when the paint ends.</summary>
    internal bool pTER ;
    /// <summary>The overlay child (global::Internal.CachedVisualHost).</summary>
    internal object yTET ;
    /// <summary>Viewer kept while the 3D window holds its own.</summary>
    internal DRAROVEL_Viewer WTEA ;
    /// <summary>Pixels per inch known at set-up.</summary>
    internal int kTEi ;
    internal int QTEe ;
    internal int BTEJ ;
    internal Rect aTE3 ;
    internal Point TTEQ ;
    internal Point VTEz ;
    internal System.Drawing.Point HTEK ;

    #endregion

    #region pointer and gesture state

    internal bool XTEm ;
    internal bool ATEu ;
    internal bool cTEL ;
    internal bool STEY ;
    internal bool LTEW ;
    internal bool zTEE ;
    internal bool WTY5 ;
    /// <summary>Number of touch devices of the manipulation.</summary>
    internal int vTE6 ;

    #endregion

    #region state cleared by the constructor

    internal bool bStatus1 ;
    internal bool bStatus2 ;
    internal bool bStatus3 ;
    internal bool bStatus4 ;
    internal bool bStatus5 ;
    internal bool bModeFlag ;
    internal bool bUpdatePending ;
    internal bool bUpdateThreadActive ;
    internal object oPendingObject ;
    internal object oExternalParent ;
    internal Cursor cursor1 ;
    internal Cursor cursor2 ;
    internal Cursor cursor3 ;
    internal Cursor cursor4 ;
    internal Cursor cursor5 ;
    internal Cursor cursor6 ;
    internal Cursor cursor7 ;
    internal Cursor cursor8 ;
    internal Cursor cursor9 ;
    internal Cursor cursor10 ;
    internal Cursor cursor11 ;
    internal Delegate handler01 ;
    internal Delegate handler02 ;
    internal Delegate handler03 ;
    internal Delegate handler04 ;
    internal Delegate handler05 ;
    internal Delegate handler06 ;
    internal Delegate handler07 ;
    internal Delegate handler08 ;
    internal Delegate handler09 ;
    internal Delegate handler10 ;
    internal Delegate handler11 ;
    internal Delegate handler12 ;
    internal Delegate handler13 ;
    internal Delegate handler14 ;
    internal Delegate handler15 ;
    internal Delegate handler16 ;
    internal Delegate handler17 ;
    internal Delegate handler18 ;
    internal Delegate handler19 ;
    internal Delegate handler20 ;
    internal Delegate handler21 ;
    internal Delegate handler22 ;
    internal Delegate handler23 ;
    internal Delegate handler24 ;
    internal Delegate handler25 ;

    #endregion

    #region routed events

    // registered by the constructor; the rest stand in the part with the internal properties
    // (the password event is the one the template producer relay raises)
    internal static RoutedEvent evPassword { get { return evTemplateProducer ; } set { evTemplateProducer = value ; } }
    internal static RoutedEvent evProjectOpen ;
    internal static RoutedEvent evProjectClose ;
    internal static RoutedEvent evUpdate ;
    internal static RoutedEvent evTapSimple { get { return evTapSingle ; } set { evTapSingle = value ; } }

    // the names the add/remove and raise routines use, in the constructor's order
    internal static RoutedEvent MTYo { get { return evPaintException ; } }
    internal static RoutedEvent MTYr { get { return evExtentChange ; } }
    internal static RoutedEvent ITYH { get { return evVisibleExtentChange ; } }
    internal static RoutedEvent qTYA { get { return evZoomChange ; } }
    internal static RoutedEvent FTYL { get { return evBusy ; } }
    internal static RoutedEvent iTY6 { get { return evHelp ; } }
    internal static RoutedEvent pTYu { get { return evLayerAdd ; } }
    internal static RoutedEvent QTYJ { get { return evLayerDelete ; } }
    internal static RoutedEvent hTYd { get { return evPassword ; } }
    internal static RoutedEvent YTYy { get { return evProjectOpen ; } }
    internal static RoutedEvent TTYG { get { return evProjectClose ; } }
    internal static RoutedEvent gTYW { get { return evEditorSnapPoint ; } }
    internal static RoutedEvent GTYE { get { return evEditorPointChange ; } }
    internal static RoutedEvent xTYY { get { return evEditorPointMove ; } }
    internal static RoutedEvent DTYa { get { return evBeforePaint ; } }
    internal static RoutedEvent bTY7 { get { return evBeforePaintRenderer ; } }
    internal static RoutedEvent DTYD { get { return evAfterPaint ; } }
    internal static RoutedEvent xTY2 { get { return evAfterPaintRenderer ; } }
    internal static RoutedEvent pTYF { get { return evBeforeUpdate ; } }
    internal static RoutedEvent pTYv { get { return evAfterUpdate ; } }
    internal static RoutedEvent kTYs { get { return evUpdate ; } }
    internal static RoutedEvent ITYg { get { return evTapSingle ; } }
    internal static RoutedEvent cTYU { get { return evTapDouble ; } }
    internal static RoutedEvent TTY0 { get { return evTapLong ; } }
    internal static RoutedEvent gTY3 { get { return evModeChange ; } }
    internal static RoutedEvent kTYm { get { return evEditorChange ; } }
    internal static RoutedEvent jTY8 { get { return evPaintExtra ; } }

    // the handlers added, held where the relays of the viewer's events look for them; a relay
    // raises its routed event only when one is set
    internal DRAROVEL_PaintExceptionRoutedEventHandler yTYI { get { return hPaintException ; } set { hPaintException = value ; } }
    internal RoutedEventHandler YTYC { get { return hExtentChange ; } set { hExtentChange = value ; } }
    internal RoutedEventHandler OTYf { get { return hVisibleExtentChange ; } set { hVisibleExtentChange = value ; } }
    internal RoutedEventHandler yTYx { get { return hZoomChange ; } set { hZoomChange = value ; } }
    internal DRAROVEL_BusyRoutedEventHandler fTYl { get { return hBusy ; } set { hBusy = value ; } }
    internal DRAROVEL_HelpRoutedEventHandler fTYk { get { return hHelp ; } set { hHelp = value ; } }
    internal DRAROVEL_LayerRoutedEventHandler ETYZ { get { return hLayerAdd ; } set { hLayerAdd = value ; } }
    internal DRAROVEL_LayerRoutedEventHandler VTYh { get { return hLayerDelete ; } set { hLayerDelete = value ; } }
    internal DRAROVEL_TemplateProducerRoutedEventHandler STYw { get { return hTemplateProducer ; } set { hTemplateProducer = value ; } }
    internal DRAROVEL_EditorSnapPointRoutedEventHandler hTY9 { get { return hEditorSnapPoint ; } set { hEditorSnapPoint = value ; } }
    internal DRAROVEL_EditorPointChangeRoutedEventHandler HTYj { get { return hEditorPointChange ; } set { hEditorPointChange = value ; } }
    internal DRAROVEL_EditorPointEditingRoutedEventHandler aTYM { get { return hEditorPointMove ; } set { hEditorPointMove = value ; } }
    internal DRAROVEL_PaintRoutedEventHandler MTYB { get { return hBeforePaint ; } set { hBeforePaint = value ; } }
    internal DRAROVEL_RendererRoutedEventHandler KTYi { get { return hBeforePaintRenderer ; } set { hBeforePaintRenderer = value ; } }
    internal DRAROVEL_PaintRoutedEventHandler qTYe { get { return hAfterPaint ; } set { hAfterPaint = value ; } }
    internal DRAROVEL_RendererRoutedEventHandler kTYQ { get { return hAfterPaintRenderer ; } set { hAfterPaintRenderer = value ; } }
    internal DRAROVEL_RendererRoutedEventHandler ITYK { get { return hBeforeDrawRenderer ; } set { hBeforeDrawRenderer = value ; } }
    internal DRAROVEL_RendererRoutedEventHandler OTYz { get { return hAfterDrawRenderer ; } set { hAfterDrawRenderer = value ; } }
    internal DRAROVEL_RendererRoutedEventHandler yTIb { get { return hDrawRenderer ; } set { hDrawRenderer = value ; } }
    internal DRAROVEL_TapRoutedEventHandler dTI5 { get { return hTapSingle ; } set { hTapSingle = value ; } }
    internal DRAROVEL_TapRoutedEventHandler GTIp { get { return hTapDouble ; } set { hTapDouble = value ; } }
    internal DRAROVEL_TapRoutedEventHandler hTIV { get { return hTapLong ; } set { hTapLong = value ; } }
    internal RoutedEventHandler aTIq { get { return hModeChange ; } set { hModeChange = value ; } }
    internal RoutedEventHandler TTIN { get { return hEditorChange ; } set { hEditorChange = value ; } }
    internal DRAROVEL_RendererRoutedEventHandler wTIT { get { return hPaintExtra ; } set { hPaintExtra = value ; } }
    // the project open/close handlers have no field in the other parts
    internal RoutedEventHandler tTYn ;
    internal RoutedEventHandler QTY4 ;

    /// <summary>
    ///   Relays the viewer's project open event as the routed event, when a handler was added.
    /// </summary>
    internal void jTy9( Object sender, EventArgs e )
    {
      if ( tTYn != null )
        RaiseEvent( new RoutedEventArgs( evProjectOpen ) ) ;
    }

    /// <summary>
    ///   Relays the viewer's project close event as the routed event, when a handler was added.
    /// </summary>
    internal void vTyj( Object sender, EventArgs e )
    {
      if ( QTY4 != null )
        RaiseEvent( new RoutedEventArgs( evProjectClose ) ) ;
    }

    #endregion
      #region construction

    /// <summary>
    ///   Passes the 3D mode to the 3D viewer, if one is open.
    /// </summary>
    internal void NTyL()
    {
      IGIS_Viewer3D viewer = Viewer3D ;
      if ( viewer != null )
        viewer.Mode = FMode3D ;
    }

    #endregion

    #region properties over the accessors and fields of the parts

    public DRAROVEL_ViewerMode Mode
    {
      get { return kTy0() ; }
      set { CTy3( value ) ; }
    }

    public bool KeepScale
    {
      get { return fget_KeepScale() ; }
      set { fset_KeepScale( value ) ; }
    }

    public bool UseAnimations
    {
      get { return fget_UseAnimations() ; }
      set { fset_UseAnimations( value ) ; }
    }

    public int DelayedUpdate
    {
      get { return fget_DelayedUpdate() ; }
      set { fset_DelayedUpdate( value ) ; }
    }

    /// <summary>
    ///   The graticule; it has no setter.
    /// </summary>
    public DRAROVEL_Graticule Graticule
    {
      get { return FGraticule ; }
    }

    /// <summary>
    ///   User defined drag cursor.
    /// </summary>
    public Cursor CursorForDrag
    {
      get { return FCursorForDrag ; }
      set { FCursorForDrag = value ; }
    }

    /// <summary>
    ///   User defined select cursor.
    /// </summary>
    public Cursor CursorForSelect
    {
      get { return FCursorForSelect ; }
      set { FCursorForSelect = value ; }
    }

    /// <summary>
    ///   User defined zoom cursor.
    /// </summary>
    public Cursor CursorForZoom
    {
      get { return FCursorForZoom ; }
      set { FCursorForZoom = value ; }
    }

    /// <summary>
    ///   User defined zoom-ex cursor.
    /// </summary>
    public Cursor CursorForZoomEx
    {
      get { return FCursorForZoomEx ; }
      set { FCursorForZoomEx = value ; }
    }

    /// <summary>
    ///   User defined edit cursor.
    /// </summary>
    public Cursor CursorForEdit
    {
      get { return FCursorForEdit ; }
      set { FCursorForEdit = value ; }
    }

    /// <summary>
    ///   User defined user defined cursor.
    /// </summary>
    public Cursor CursorForUserDefined
    {
      get { return FCursorForUserDefined ; }
      set { FCursorForUserDefined = value ; }
    }

    /// <summary>
    ///   User defined camera position cursor.
    /// </summary>
    public Cursor CursorForCameraPosition
    {
      get { return FCursorForCameraPosition ; }
      set { FCursorForCameraPosition = value ; }
    }

    /// <summary>
    ///   User defined camera rotation cursor.
    /// </summary>
    public Cursor CursorForCameraRotation
    {
      get { return FCursorForCameraRotation ; }
      set { FCursorForCameraRotation = value ; }
    }

    /// <summary>
    ///   User defined camera XYZ cursor.
    /// </summary>
    public Cursor CursorForCameraXYZ
    {
      get { return FCursorForCameraXYZ ; }
      set { FCursorForCameraXYZ = value ; }
    }

    /// <summary>
    ///   User defined camera XY cursor.
    /// </summary>
    public Cursor CursorForCameraXY
    {
      get { return FCursorForCameraXY ; }
      set { FCursorForCameraXY = value ; }
    }

    /// <summary>
    ///   User defined camera zoom cursor.
    /// </summary>
    public Cursor CursorForCameraZoom
    {
      get { return FCursorForCameraZoom ; }
      set { FCursorForCameraZoom = value ; }
    }

    /// <summary>
    ///   User defined sun position cursor.
    /// </summary>
    public Cursor CursorForSunPosition
    {
      get { return FCursorForSunPosition ; }
      set { FCursorForSunPosition = value ; }
    }

    #endregion

    #region IGIS_ViewerParent

    // the same operations as the WinForms control's, on the fields above; calls from another
    // thread go through the dispatcher where the WinForms control invokes, and are ignored
    // where it ignores them

    /// <summary>
    ///   Cursor shown before the hourglass, restored by ControlHourglassHide.
    /// </summary>
    internal Cursor FCursorBeforeHourglass ;

    /// <summary>
    ///   The control has no AutoCenter option, so the viewport is never centred.
    /// </summary>
    public void ControlAutoCenterViewport( double _dx, double _dy )
    {
    }

    public void ControlExtentChanged()
    {
      // QTE5 is reset to no-world before the tiler recalculates its extent; when that extent
      // changed, the tiles are cleared.
      if ( FTilerHelper != null ) {
        QTE5 = LorlaRel.RENNORIX.__Global.GisNoWorld() ;
        if ( FTilerHelper.UpdateExtent() )
          FTilerHelper.ClearAll() ;
      }
    }

    public int ControlCanvasHeight()
    {
      return (int)LorlaRel.RTL.__Global.RoundS( ActualHeight ) ;
    }

    public float ControlCanvasScale()
    {
      return 1 ;
    }

    public int ControlCanvasWidth()
    {
      return (int)LorlaRel.RTL.__Global.RoundS( ActualWidth ) ;
    }

    public void ControlClose()
    {
      tTEO = null ;
    }

    /// <summary>
    ///   Draws a texture; no action for this control: in 3D the viewer is handed to the 3D
    ///   window (SetViewer), whose own control draws the textures.
    /// </summary>
    public void ControlDrawTexture( object _bmp, DRAROVEL_Extent _extent, int _ppi )
    {
    }

    /// <summary>
    ///   Draws a texture of a layer; no action for this control, as above.
    /// </summary>
    public void ControlDrawTexture( object _bmp, DRAROVEL_LayerAbstract _layer,
                                    DRAROVEL_Extent _extent, int _ppi )
    {
    }

    /// <summary>
    ///   Blinks the control _times times: each cycle hides the cursor and repaints, then
    ///   restores the cursor, repaints and sleeps _delay milliseconds.
    /// </summary>
    public void ControlFlash( int _times, int _delay )
    {
      Dispatcher.Invoke( new Action( delegate {
        Cursor cursor = Mouse.OverrideCursor ;
        try {
          for ( int k = 0 ; k < _times ; k++ ) {
            Mouse.OverrideCursor = Cursors.None ;
            InvalidateVisual() ;
            ControlProcessMessages() ;
            System.Threading.Thread.Sleep( 0 ) ;

            Mouse.OverrideCursor = cursor ;
            InvalidateVisual() ;
            ControlProcessMessages() ;
            System.Threading.Thread.Sleep( _delay ) ;
          }
        }
        finally {
          Mouse.OverrideCursor = cursor ;
        }
      } ) ) ;
    }

    public void ControlHourglassHide()
    {
      if ( !Dispatcher.CheckAccess() ) return ;

      this.Cursor = FCursorBeforeHourglass ;
    }

    public bool ControlHourglassShake()
    {
      bool result = false ;
      if ( !Dispatcher.CheckAccess() ) return result ;

      this.Cursor = Cursors.Wait ;
      ControlProcessMessages() ;

      return result ;
    }

    public void ControlHourglassShow()
    {
      if ( !Dispatcher.CheckAccess() ) return ;

      FCursorBeforeHourglass = this.Cursor ;
    }

    /// <summary>
    ///   Runs the pending dispatcher work: a nested frame that exitFrame ends once the
    ///   queue is down to background priority.
    /// </summary>
    public void ControlProcessMessages()
    {
      if ( !Dispatcher.CheckAccess() ) return ;

      System.Windows.Threading.DispatcherFrame frame = new System.Windows.Threading.DispatcherFrame() ;
      Dispatcher.BeginInvoke( System.Windows.Threading.DispatcherPriority.Background,
                              new System.Windows.Threading.DispatcherOperationCallback( exitFrame ),
                              frame ) ;
      System.Windows.Threading.Dispatcher.PushFrame( frame ) ;
    }

    public void ControlRaiseEditorChangeEvent( object _sender )
    {
      doEditorChange( _sender, EventArgs.Empty ) ;
    }

    public object ControlRenderer()
    {
      return FRenderer ;
    }

    public void ControlRepaint()
    {
      if ( View3D )
        Viewer3D.ControlRepaint() ;
      else
        Dispatcher.Invoke( new Action( InvalidateVisual ) ) ;
    }

    public void ControlSet3DMode( DRAROVEL_Viewer3DMode _mode )
    {
      lTym( _mode ) ;
    }

    /// <summary>
    ///   Average of the horizontal and vertical system PPI, rounded.
    /// </summary>
    public int ControlSystemPPI()
    {
      DpiScale dpi = System.Windows.Media.VisualTreeHelper.GetDpi( this ) ;
      return (int)LorlaRel.RTL.__Global.RoundS( ( dpi.PixelsPerInchX + dpi.PixelsPerInchY ) / 2 ) ;
    }

    public int ControlPPI()
    {
      return PPI ;
    }

    public void ControlUpdateEditor( bool _final )
    {
      if ( _final )
        ControlUpdateWholeMap() ;
      else
        ControlRepaint() ;
    }

    public void ControlUpdateProgressive()
    {
      if ( !Dispatcher.CheckAccess() ) return ;

      FBasemapContext.DoProgressiveUpdate() ;
    }

    /// <summary>
    ///   Redraws only the selection, over the context of the last paint; the tiler is
    ///   suspended meanwhile.
    /// </summary>
    public void ControlUpdateSelection()
    {
      if ( ATWK.GestureActive() ) return ;

      if ( FTilerHelper != null )
        FTilerHelper.Suspend( true ) ;
      try
      {
        if ( View3D ) {
          Viewer3D.UpdateAllSelectedObjects() ;
          return ;
        }

        // the selection of a stale extent is not drawn: a delayed full update follows
        if ( !LorlaRel.RENNORIX.__Global.GisIsSameExtent( ATWK.ActualExtent(), VisibleExtent ) )
        {
          ATWK.UpdateDelayed() ;
          return ;
        }

        if ( InPaint ) return ;

        DRAROVEL_RendererContext context ;
        if ( TiledPaint ) {
          if ( RTEP == null ) return ;
          context = RTEP ;
        }
        else
          context = FBasemapContext ;

        context.AssignSelection( null, true ) ;

        FRenderer.ReleaseContext() ;
        FRenderer.CreateContext( this as IGIS_ViewerParent,
                                 FViewer as IGIS_Viewer,
                                 context,
                                 LorlaRel.RTL.__Global.Point( 0, 0 ),
                                 ControlCanvasWidth(),
                                 ControlCanvasHeight(),
                                 PPI,
                                 FontScale ) ;
        try
        {
          FRenderer.PrepareDraw() ;
          FViewer.BeginPaintInternal() ;
          Draw( FRenderer, DRAROVEL_DrawMode.OnlySelectedAllExceptTop ) ;
        }
        finally
        {
          FViewer.EndPaintInternal() ;
          FRenderer.AfterDraw() ;
        }
        ControlRepaint() ;
      }
      finally
      {
        if ( FTilerHelper != null )
          FTilerHelper.Continue() ;
      }
    }

    /// <summary>
    ///   True only when the viewer is neither painting nor busy; with _interrupt a running
    ///   paint is asked to stop first.
    /// </summary>
    public bool ControlUpdateSynchronize( bool _interrupt )
    {
      if ( InPaint && _interrupt ) Interrupt() ;

      return !InPaint && !IsBusy ;
    }

    public void ControlUpdateTopmost()
    {
      if ( ATWK.GestureActive() ) return ;

      if ( View3D )
        Viewer3D.UpdateTopmost() ;
      else
      {
        if ( !LorlaRel.RENNORIX.__Global.GisIsEmptyExtent( ATWK.ActualExtent() ) &&
             !LorlaRel.RENNORIX.__Global.GisIsEmptyExtent( VisibleExtent ) &&
             !LorlaRel.RENNORIX.__Global.GisIsSameExtent( ATWK.ActualExtent(), VisibleExtent ) &&
             !ATWK.UpdatePending()
           )
          ATWK.UpdateDelayed() ;
        else
          ControlRepaint() ;
      }
    }

    public void ControlUpdateBasemap()
    {
      if ( ATWK.GestureActive() ) return ;

      if ( !View3D && !TiledPaint )
        FBasemapHelper.Reset() ;
    }

    public void ControlUpdateWholeMap()
    {
      Dispatcher.Invoke( new Action( delegate {
        // extents equal in whole map units need no update
        if ( ( LorlaRel.RTL.__Global.TruncS( ATWK.ActualExtent().XMin ) == LorlaRel.RTL.__Global.TruncS( FViewer.VisibleExtent.XMin ) ) &&
             ( LorlaRel.RTL.__Global.TruncS( ATWK.ActualExtent().YMax ) == LorlaRel.RTL.__Global.TruncS( FViewer.VisibleExtent.YMax ) ) &&
             ( LorlaRel.RTL.__Global.TruncS( ATWK.ActualExtent().XMax ) == LorlaRel.RTL.__Global.TruncS( FViewer.VisibleExtent.XMax ) ) &&
             ( LorlaRel.RTL.__Global.TruncS( ATWK.ActualExtent().YMin ) == LorlaRel.RTL.__Global.TruncS( FViewer.VisibleExtent.YMin ) )
           )
          return ;
        ATWK.Reset( FViewer.VisibleExtent, ATWK.OriginalRect.Width, ATWK.OriginalRect.Height ) ;
        ATWK.UpdateCancel() ;
      } ) ) ;
    }

    public object GetViewer()
    {
      return FViewer ;
    }

    /// <summary>
    ///   Swaps in a new viewer, re-parented to this control, and returns the previous one.
    /// </summary>
    public object SetViewer( object _viewer )
    {
      object res = FViewer ;
      FViewer = _viewer as DRAROVEL_Viewer ;
      FViewer.ReParent( this as IGIS_ViewerParent ) ;
      return res ;
    }

    #endregion

    #region IGIS_Viewer, IGIS_ViewerWnd

    public DRAROVEL_Color Color
    {
      get { return fget_Color() ; }
      set { fset_Color( value ) ; }
    }

    public System.Windows.Media.Color BackgroundColor
    {
      get { return FBackgroundColor ; }
      set { jTGb( value ) ; }
    }

    public void WaitForBackgroundProcesses()
    {
      FViewer.WaitForBackgroundProcesses() ;

      // tiled painting does not use the basemap helper
      if ( !TiledPaint )
        FBasemapHelper.WaitFor() ;
    }

    public void WaitForNotBusy( object _sender, DRAROVEL_WaitForNotBusyProc _proc )
    {
      FViewer.WaitForNotBusy( _sender, _proc ) ;
    }

    #region edit mode steps of the mouse handlers (as the WinForms control's Edit cases)

    /// <summary>
    ///   Press in Edit mode: the first contact starts an edit drag (STEY) and hands the editor
    ///   the pointer kind and the press point; nearest when Control is not held.
    /// </summary>
    internal void UTWt( ref MouseDownContext ctx )
    {
      if ( ATWK.GestureState.DownCount != 1 ) return ;

      STEY = true ;
      assignCursor() ;

      Editor.PointerMode = ctx.pointer ;
      Editor.MouseBegin(
        LorlaRel.RTL.__Global.Point( (int)LorlaRel.RTL.__Global.RoundS( ctx.pt.X ),
                                     (int)LorlaRel.RTL.__Global.RoundS( ctx.pt.Y ) ),
        ( Keyboard.Modifiers & ModifierKeys.Control ) != ModifierKeys.Control
      ) ;
    }

    /// <summary>
    ///   Move in Edit mode: an active edit drag passes every move to the editor.
    /// </summary>
    internal void YTW6( ref MouseMoveContext ctx )
    {
      if ( !STEY ) return ;

      Editor.MouseMove(
        LorlaRel.RTL.__Global.Point( (int)LorlaRel.RTL.__Global.RoundS( ctx.pt.X ),
                                     (int)LorlaRel.RTL.__Global.RoundS( ctx.pt.Y ) )
      ) ;
    }

    /// <summary>
    ///   Release in Edit mode: an active edit drag gives the editor the release point, then ends.
    /// </summary>
    internal void HTWW( ref HQT ctx )
    {
      if ( !STEY ) return ;

      Editor.MouseEnd(
        LorlaRel.RTL.__Global.Point( (int)LorlaRel.RTL.__Global.RoundS( ctx.pt.X ),
                                     (int)LorlaRel.RTL.__Global.RoundS( ctx.pt.Y ) )
      ) ;
      STEY = false ;
    }

    #endregion

    #region whole drawing into a bitmap (as the WinForms control's full repaint)

    /// <summary>
    ///   Draws every layer, basemap layers too, into state.bmp at state._extent (and
    ///   state._scale when one is given), then blends the selection, charts and labels over
    ///   it. The visible extent, the layers' basemap flags and incremental painting are
    ///   restored afterwards; the scale used is written back to state._scale.
    /// </summary>
    private void hTW1( ref T_paintState state )
    {
      DRAROVEL_Extent tmpextent = VisibleExtent ;
      try
      {
        VisibleExtent = state._extent ;
        if ( state._scale > 1e-10 )
          ScaleAsFloat = state._scale ;

        if ( !FViewer.IsEmpty )
        {
          WaitForBackgroundProcesses() ;
          FBasemapHelper.LockBitmap() ;

          bool tmp_ip = FViewer.IncrementalPaint ;
          FViewer.IncrementalPaint = false ;

          bool[] basemap_store = null ;
          DRAROVEL_RendererContext rdxbck = new DRAROVEL_RendererContext() ;
          try
          {
            rdxbck.AssignBaseMap( state.bmp, false ) ;
            rdxbck.AssignSelection( null, true ) ;
            rdxbck.AssignCharts( null, true ) ;
            rdxbck.AssignLabels( null, true ) ;

            Array.Resize( ref basemap_store, FViewer.Items.Count ) ;
            for ( int i = 0 ; i < FViewer.Items.Count ; i++ )
            {
              basemap_store[i] = ( FViewer.Items[i] as DRAROVEL_Layer ).Basemap ;
              if ( basemap_store[i] )
                ( FViewer.Items[i] as DRAROVEL_Layer ).Basemap = false ;
            }

            FRenderer.ReleaseContext() ;
            FRenderer.CreateContext(
              this as IGIS_ViewerParent, FViewer as IGIS_Viewer, rdxbck,
              LorlaRel.RTL.__Global.Point( 0, 0 ), state.bmp.Width, state.bmp.Height,
              PPI, FontScale
            ) ;
            try
            {
              FViewer.LabelsReg.Reset() ;
              FRenderer.PrepareDraw() ;
              FViewer.BeginPaintInternal() ;

              Draw( FRenderer, DRAROVEL_DrawMode.All ) ;
            }
            finally
            {
              FViewer.EndPaintInternal() ;
              FRenderer.AfterDraw() ;
              FRenderer.ReleaseContext() ;

              System.Drawing.Graphics grph = System.Drawing.Graphics.FromImage( state.bmp ) ;
              try
              {
                if ( rdxbck.Selection != null )
                  LorlaRel.RTL.__Global.DrawRendererTransparentBitmap( grph, nativeOf( rdxbck.Selection ), FViewer.SelectionTransparency ) ;
                if ( rdxbck.Charts != null )
                  LorlaRel.RTL.__Global.DrawRendererTransparentBitmap( grph, nativeOf( rdxbck.Charts ), 100 ) ;
                if ( rdxbck.Labels != null )
                  LorlaRel.RTL.__Global.DrawRendererTransparentBitmap( grph, nativeOf( rdxbck.Labels ), 100 ) ;
              }
              finally
              {
                grph.Dispose() ;
              }
            }
          }
          finally
          {
            object rdxobj = rdxbck ;
            LorlaRel.RTL.__Global.FreeObject( ref rdxobj ) ;

            if ( basemap_store != null )
              for ( int i = 0 ; i < FViewer.Items.Count ; i++ )
                if ( basemap_store[i] )
                  ( FViewer.Items[i] as DRAROVEL_Layer ).Basemap = basemap_store[i] ;

            FViewer.IncrementalPaint = tmp_ip ;
            FBasemapHelper.UnlockBitmap() ;
          }
        }
        state._scale = ScaleAsFloat ;
      }
      finally
      {
        VisibleExtent = tmpextent ;
      }
    }

    private static System.Drawing.Bitmap nativeOf( object _bmp )
    {
      if ( _bmp is DRAROVEL_Bitmap )
        return ( _bmp as DRAROVEL_Bitmap ).NativeBitmap as System.Drawing.Bitmap ;
      return _bmp as System.Drawing.Bitmap ;
    }

    #endregion

    #region paint steps (as the WinForms control's paint helpers)

    /// <summary>
    ///   Paint step: runs the renderer event on the drawing context through the WPF renderer,
    ///   when _active (a handler is set, the graticule is on).
    /// </summary>
    internal static void GTWF( ref WpfPaintState a, System.Windows.Media.DrawingContext _dc, bool _active,
                               DRAROVEL_RendererEvent _event )
    {
      if ( !_active ) return ;
      a.vo.YTWQ.PaintExtra( a.vo as IGIS_ViewerWnd, _dc, _event ) ;
    }

    /// <summary>
    ///   Paint step: raises the routed paint event (before or after paint) with the drawing
    ///   context as its context.
    /// </summary>
    internal static void qTWv( ref WpfPaintState a, System.Windows.Media.DrawingContext _dc, RoutedEvent _event )
    {
      a.vo.RaiseEvent( new DRAROVEL_PaintRoutedEventArgs( _event, _dc ) ) ;
    }

    /// <summary>
    ///   Whole-pixel rectangle of a float rectangle, each edge rounded.
    /// </summary>
    internal static System.Drawing.Rectangle YTWj( ref WpfPaintState a, System.Drawing.RectangleF _rect )
    {
      return LorlaRel.RTL.__Global.Rect(
               (int)LorlaRel.RTL.__Global.RoundS( _rect.Left   ),
               (int)LorlaRel.RTL.__Global.RoundS( _rect.Top    ),
               (int)LorlaRel.RTL.__Global.RoundS( _rect.Right  ),
               (int)LorlaRel.RTL.__Global.RoundS( _rect.Bottom )
             ) ;
    }

    /// <summary>
    ///   True if the tile context was rendered at the visible extent.
    /// </summary>
    internal static bool NTWn( ref WpfPaintState a, DRAROVEL_TilerContext _tile )
    {
      return LorlaRel.RENNORIX.__Global.GisIsSameExtent( a.vo.VisibleExtent, _tile.Extent ) ;
    }

    /// <summary>
    ///   Ratio of the tile context's map units per pixel to the visible extent's.
    /// </summary>
    internal static double sTW4( ref WpfPaintState a, DRAROVEL_TilerContext _tile )
    {
      DRAROVEL_Extent ve = a.vo.VisibleExtent ;
      double width = a.vo.ControlCanvasWidth() ;

      double sx = ( _tile.Extent.XMax - _tile.Extent.XMin ) / width ;
      double sy = ( ve.XMax - ve.XMin ) / width ;

      return sx / sy ;
    }

    /// <summary>
    ///   Screen rectangle on which the tile context's bitmaps fit the visible extent; empty
    ///   when a tile pixel would cover more than 1000 screen pixels.
    /// </summary>
    internal static System.Drawing.Rectangle iTW9( ref WpfPaintState a, DRAROVEL_TilerContext _tile )
    {
      System.Drawing.PointF v_tl = default( System.Drawing.PointF ) ;
      System.Drawing.PointF v_br = default( System.Drawing.PointF ) ;

      DRAROVEL_Extent ve = a.vo.VisibleExtent ;
      double width  = a.vo.ControlCanvasWidth() ;
      double height = a.vo.ControlCanvasHeight() ;

      v_tl.X = (float)( ( _tile.Extent.XMax - _tile.Extent.XMin ) / width  ) ;
      v_tl.Y = (float)( ( _tile.Extent.YMax - _tile.Extent.YMin ) / height ) ;

      v_br.X = (float)( ( ve.XMax - ve.XMin ) / width  ) ;
      v_br.Y = (float)( ( ve.YMax - ve.YMin ) / height ) ;

      System.Drawing.RectangleF r = LorlaRel.RTL.__Global.RectF(
        (float)(  ( ve.XMin - _tile.Extent.XMin ) / v_tl.X ),
        (float)( -( ve.YMax - _tile.Extent.YMax ) / v_tl.X ),
        (float)( -( ve.XMax - _tile.Extent.XMax ) / v_tl.X ),
        (float)(  ( ve.YMin - _tile.Extent.YMin ) / v_tl.X )
      ) ;

      if ( LorlaRel.RTL.__Global.Abs( (double)( v_tl.X / v_br.X ) ) > 1000 )
        return LorlaRel.RTL.__Global.Rect( 0, 0, 0, 0 ) ;

      return LorlaRel.RTL.__Global.Rect(
               (int)LorlaRel.RTL.__Global.RoundS( -r.Left * v_tl.X / v_br.X ),
               (int)LorlaRel.RTL.__Global.RoundS( -r.Top  * v_tl.X / v_br.X ),
               (int)LorlaRel.RTL.__Global.RoundS( r.Right  * v_tl.X / v_br.X + width  ),
               (int)LorlaRel.RTL.__Global.RoundS( r.Bottom * v_tl.X / v_br.X + height )
             ) ;
    }

    #endregion

    /// <summary>
    ///   Prints the map onto a bitmap at the visible extent; a null bitmap is replaced by a
    ///   new one of the canvas size. Skipped during a paint, as the WinForms control's.
    /// </summary>
    public void PrintBmp( ref DRAROVEL_Bitmap _bmp )
    {
      PrintBmp( ref _bmp, false ) ;
    }

    /// <summary>
    ///   Prints the map onto a bitmap at the visible extent through drawToBitmap, drawn whole
    ///   as the WinForms control prints. Skipped during a paint; a null bitmap is replaced by
    ///   a new one of the canvas size.
    /// </summary>
    public void PrintBmp( ref DRAROVEL_Bitmap _bmp, bool _full )
    {
      if ( InPaint ) return ;

      DRAROVEL_Bitmap bitmap ;
      if ( _bmp != null )
        bitmap = _bmp ;
      else
        bitmap = new DRAROVEL_Bitmap( ControlCanvasWidth(), ControlCanvasHeight() ) ;

      double scale = 0.0 ;
      drawToBitmap( bitmap.NativeBitmap as System.Drawing.Bitmap, VisibleExtent, ref scale, false ) ;
      if ( _bmp == null ) _bmp = bitmap ;
    }

    /// <summary>
    ///   Loads the standard mode cursors from the assembly's resources (the "_2X" images on
    ///   large system cursors) and gives them to every mode whose cursor is unset, as the
    ///   WinForms control loads its cursors.
    /// </summary>
    internal void QTWq()
    {
      System.Resources.ResourceManager resource_man = new System.Resources.ResourceManager(
                                        "LorlaRel.RENNORIX.Properties.Resources",
                                        typeof( LorlaRel.RENNORIX.Properties.Resources ).Assembly
                                      ) ;
      string suffix = SystemParameters.CursorHeight > 32 ? "_2X" : "" ;
      Func<string, Cursor> load = ( _name ) =>
        new Cursor( new System.IO.MemoryStream( (byte[])resource_man.GetObject( _name + suffix ) ) ) ;

      FStdCursorDrag           = load( "HANDGRAB" ) ;
      FStdCursorSelect         = load( "HANDPNT"  ) ;
      FStdCursorZoom           = load( "HANDZOOM" ) ;
      FStdCursorZoomEx         = load( "HANDZOOM" ) ;
      FStdCursorEdit           = load( "HANDEDIT" ) ;
      FStdCursorUserDefined    = load( "HANDPNT"  ) ;
      FStdCursorCameraPosition = load( "CAMPOS"   ) ;
      FStdCursorCameraRotation = load( "CAMROT"   ) ;
      FStdCursorCameraXYZ      = load( "CAMXYZ"   ) ;
      FStdCursorCameraXY       = load( "CAMXY"    ) ;
      FStdCursorCameraZoom     = load( "CAMZOOM"  ) ;
      FStdCursorSunPosition    = load( "SUNPOS"   ) ;

      if ( FCursorForDrag           == null ) FCursorForDrag           = FStdCursorDrag           ;
      if ( FCursorForSelect         == null ) FCursorForSelect         = FStdCursorSelect         ;
      if ( FCursorForZoom           == null ) FCursorForZoom           = FStdCursorZoom           ;
      if ( FCursorForZoomEx         == null ) FCursorForZoomEx         = FStdCursorZoomEx         ;
      if ( FCursorForEdit           == null ) FCursorForEdit           = FStdCursorEdit           ;
      if ( FCursorForUserDefined    == null ) FCursorForUserDefined    = FStdCursorUserDefined    ;
      if ( FCursorForCameraPosition == null ) FCursorForCameraPosition = FStdCursorCameraPosition ;
      if ( FCursorForCameraRotation == null ) FCursorForCameraRotation = FStdCursorCameraRotation ;
      if ( FCursorForCameraXYZ      == null ) FCursorForCameraXYZ      = FStdCursorCameraXYZ      ;
      if ( FCursorForCameraXY       == null ) FCursorForCameraXY       = FStdCursorCameraXY       ;
      if ( FCursorForCameraZoom     == null ) FCursorForCameraZoom     = FStdCursorCameraZoom     ;
      if ( FCursorForSunPosition    == null ) FCursorForSunPosition    = FStdCursorSunPosition    ;
    }

    /// <summary>
    ///   Prints the map on a new default printer document.
    /// </summary>
    public void Print()
    {
      System.Drawing.Printing.PrintDocument printer = new System.Drawing.Printing.PrintDocument() ;
      try {
        DRAROVEL_Printer prn = new DRAROVEL_Printer( printer ) ;
        try {
          Print( prn as IGIS_Printer ) ;
        } finally {
          Object obj = prn ;
          LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
        }
      } finally {
        Object obj = printer ;
        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      }
    }

    /// <summary>
    ///   Prints the map through the print manager, as the WinForms control and the WPF print
    ///   preview do. Skipped during a paint; a printer that is no DRAROVEL_Printer is ignored,
    ///   a null one is passed on.
    /// </summary>
    public void Print( IGIS_Printer _printer )
    {
      if ( InPaint ) return ;

      DRAROVEL_Printer prn ;
      if ( _printer is null )
        prn = null ;
      else
      {
        if ( !( _printer is DRAROVEL_Printer ) )
          return ;
        prn = (DRAROVEL_Printer)_printer ;
      }

      LorlaRel.RENNORIX.WinForms.DRAROVEL_PrintManager manager = new LorlaRel.RENNORIX.WinForms.DRAROVEL_PrintManager() ;
      try {
        manager.Print( FViewer as IGIS_Viewer, prn ) ;
      } finally {
        Object obj = manager ;
        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      }
    }

    public void ZoomBy( double _zm, int _x, int _y )
    {
      if ( View3D )
        Viewer3D.ZoomBy( _zm, _x, _y ) ;
      else {
        // the pending animation is cancelled first, so the zoom starts from the current viewport
        ATWK.UpdateCancel() ;
        ATWK.DoZoom( _x, _y, _zm, true, true ) ;
        ATWK.UpdateDelayed() ;
      }
    }

    #endregion
      #region renderer

    /// <summary>
    ///   Renderer used to paint the viewer (the legend and the scale take a copy of it), as
    ///   the WinForms control's Renderer.
    /// </summary>
    public DRAROVEL_RendererAbstract Renderer
    {
      get { return FRenderer ; }
    }

    #endregion

    #region mouse steps of the other modes (as the WinForms control's mouse cases)

    private static System.Drawing.Point pixelOf( Point _pt )
    {
      return LorlaRel.RTL.__Global.Point( (int)LorlaRel.RTL.__Global.RoundS( _pt.X ),
                                          (int)LorlaRel.RTL.__Global.RoundS( _pt.Y ) ) ;
    }

    /// <summary>Press in Drag mode: a pan starts (LTEW) from the press point (TTEQ).</summary>
    internal void tTWO( ref MouseDownContext ctx )
    {
      LTEW = true ;
      TTEQ = ctx.pt ;
      assignCursor() ;
    }

    /// <summary>Press in Zoom mode: a zoom window starts (zTEE); no corner is drawn yet.</summary>
    internal void fTWX( ref MouseDownContext ctx )
    {
      zTEE = true ;
      TTEQ = ctx.pt ;
      HTEK = new System.Drawing.Point( int.MinValue, int.MinValue ) ;
      assignCursor() ;
    }

    /// <summary>Press in ZoomEx mode: a vertical zoom drag starts (zTEE).</summary>
    internal void nTWR( ref MouseDownContext ctx )
    {
      zTEE = true ;
      TTEQ = ctx.pt ;
      HTEK = new System.Drawing.Point( int.MinValue, int.MinValue ) ;
      assignCursor() ;
    }

    /// <summary>
    ///   Press in Select mode starts no drag; a double click centres the map on the point, as
    ///   the WinForms control's Select case.
    /// </summary>
    internal void GTWP( ref MouseDownContext ctx )
    {
      if ( ctx._e.ClickCount == 2 )
        CenterViewport( ScreenToMap( pixelOf( ctx.pt ) ) ) ;
    }

    /// <summary>Press in UserDefined mode: left to the application's own handlers.</summary>
    internal void FTWo( ref MouseDownContext ctx )
    {
    }

    /// <summary>
    ///   Move in Drag mode: pans by start minus current; points outside the control are
    ///   ignored.
    /// </summary>
    internal void PTWr( ref MouseMoveContext ctx )
    {
      if ( !LTEW ) return ;
      if ( ctx.pt.X < 0 || ctx.pt.Y < 0 || ctx.pt.X > ActualWidth || ctx.pt.Y > ActualHeight )
        return ;

      ATWK.DoDrag( (int)LorlaRel.RTL.__Global.RoundS( TTEQ.X - ctx.pt.X ),
                   (int)LorlaRel.RTL.__Global.RoundS( TTEQ.Y - ctx.pt.Y ) ) ;
      InvalidateVisual() ;
    }

    /// <summary>
    ///   Move in Zoom mode: the corner is clamped into the control and kept (HTEK).
    /// </summary>
    internal void TTWH( ref MouseMoveContext ctx )
    {
      if ( !zTEE ) return ;

      ctx.x = (int)LorlaRel.RTL.__Global.RoundS( ctx.pt.X ) ;
      ctx.y = (int)LorlaRel.RTL.__Global.RoundS( ctx.pt.Y ) ;
      if ( ctx.x < 0 ) ctx.x = 0 ;
      if ( ctx.y < 0 ) ctx.y = 0 ;
      if ( ctx.x > ActualWidth  ) ctx.x = (int)LorlaRel.RTL.__Global.RoundS( ActualWidth  ) - 1 ;
      if ( ctx.y > ActualHeight ) ctx.y = (int)LorlaRel.RTL.__Global.RoundS( ActualHeight ) - 1 ;

      HTEK = new System.Drawing.Point( ctx.x, ctx.y ) ;
    }

    /// <summary>
    ///   Move in ZoomEx mode: zooms around the press point by the vertical travel since the
    ///   last move, as the WinForms control's ZoomEx case.
    /// </summary>
    internal void rTWA( ref MouseMoveContext ctx )
    {
      if ( !zTEE ) return ;

      ctx.x = (int)LorlaRel.RTL.__Global.RoundS( ctx.pt.X ) ;
      ctx.y = (int)LorlaRel.RTL.__Global.RoundS( ctx.pt.Y ) ;
      if ( HTEK.X != int.MinValue )
      {
        double z = LorlaRel.RTL.__Global.Power( 1.0 +
                     ( LorlaRel.RTL.__Global.Abs( ctx.y - HTEK.Y ) * 1.0 / ActualHeight ), 10 ) ;
        if ( z == 1.0 ) return ;
        if ( HTEK.Y > ctx.y ) z = 1.0 / z ;
        ATWK.DoZoom( TTEQ.X, TTEQ.Y, z, false, false ) ;
        InvalidateVisual() ;
      }
      HTEK = new System.Drawing.Point( ctx.x, ctx.y ) ;
    }

    /// <summary>Move in Select mode: no action.</summary>
    internal void WTWL( ref MouseMoveContext ctx )
    {
    }

    /// <summary>Move in UserDefined mode: left to the application's own handlers.</summary>
    internal void gTWu( ref MouseMoveContext ctx )
    {
    }

    /// <summary>Release in Drag mode: the pan ends with a delayed update.</summary>
    internal void JTWJ( ref HQT ctx )
    {
      if ( !LTEW ) return ;
      LTEW = false ;
      ATWK.FitScreenAnimation() ;
      ATWK.UpdateDelayed() ;
    }

    /// <summary>
    ///   Release in Zoom mode: zooms to the window between the press point and the last kept
    ///   corner; without a corner the view stays.
    /// </summary>
    internal void KTWd( ref HQT ctx )
    {
      if ( !zTEE ) return ;
      zTEE = false ;
      if ( HTEK.X != int.MinValue )
      {
        ATWK.DoZoom( (int)LorlaRel.RTL.__Global.RoundS( TTEQ.X ),
                     (int)LorlaRel.RTL.__Global.RoundS( TTEQ.Y ),
                     HTEK.X, HTEK.Y ) ;
        ATWK.UpdateDelayed() ;
      }
    }

    /// <summary>Release in ZoomEx mode: the zoom drag ends with a delayed update.</summary>
    internal void VTWy( ref HQT ctx )
    {
      if ( !zTEE ) return ;
      zTEE = false ;
      ATWK.FitScreenAnimation() ;
      ATWK.UpdateDelayed() ;
    }

    /// <summary>Release in Select mode: no action (a double click is taken on the press).</summary>
    internal void cTWG( ref HQT ctx )
    {
    }

    /// <summary>Release in UserDefined mode: left to the application's own handlers.</summary>
    internal void eTWE( ref HQT ctx )
    {
    }

    #endregion

    #region touch manipulation steps

    /// <summary>
    ///   One finger starts an edit drag (STEY) at the point, as a press in Edit mode; nearest
    ///   when Control is not held.
    /// </summary>
    internal void hTWk( Point _pt, DRAROVEL_PointerMode _pointer )
    {
      STEY = true ;
      Editor.PointerMode = _pointer ;
      Editor.MouseBegin( pixelOf( _pt ),
                         ( Keyboard.Modifiers & ModifierKeys.Control ) != ModifierKeys.Control ) ;
    }

    /// <summary>An active edit drag ends at the point, as a release in Edit mode.</summary>
    internal void RTWZ( Point _pt, DRAROVEL_PointerMode _pointer )
    {
      if ( !STEY ) return ;
      Editor.MouseEnd( pixelOf( _pt ) ) ;
      STEY = false ;
    }

    /// <summary>
    ///   A pan or pinch in Edit mode ends as outside Edit mode: the view settles with a
    ///   delayed update.
    /// </summary>
    internal void UTWx( Point _pt, DRAROVEL_PointerMode _pointer )
    {
      ATWK.FitScreenAnimation() ;
      ATWK.UpdateDelayed() ;
    }

    /// <summary>
    ///   A tap in Select mode: the tap events come from the gesture end; a double tap centres
    ///   the map on the point, as a double click does.
    /// </summary>
    internal void XTWl( Point _pt, DRAROVEL_PointerMode _pointer )
    {
      if ( ATWK.GestureState.DownCount == 2 )
        CenterViewport( ScreenToMap( pixelOf( _pt ) ) ) ;
    }

    /// <summary>The first one-finger delta in Edit mode starts an edit drag.</summary>
    internal void RTWf( ref ManipulationDeltaContext ctx )
    {
      hTWk( ctx.pt, ctx.pointer ) ;
    }

    /// <summary>The first delta of a pan or pinch starts the gesture from the extent shown.</summary>
    internal void fTWY( ref ManipulationDeltaContext ctx )
    {
      ATWK.GestureBegin() ;
    }

    /// <summary>A one-finger delta of an edit drag moves the edited point.</summary>
    internal void lTWC( ref ManipulationDeltaContext ctx )
    {
      Editor.MouseMove( pixelOf( ctx.pt ) ) ;
    }

    /// <summary>
    ///   A pan or pinch delta: the view moves by the whole translation since the start and
    ///   zooms by the whole scale around the origin.
    /// </summary>
    internal void MTWI( ref ManipulationDeltaContext ctx )
    {
      ATWK.GestureCancelLongTap() ;
      ATWK.DoDrag( -(int)LorlaRel.RTL.__Global.RoundS( ctx._e.CumulativeManipulation.Translation.X ),
                   -(int)LorlaRel.RTL.__Global.RoundS( ctx._e.CumulativeManipulation.Translation.Y ) ) ;
      if ( ctx._e.CumulativeManipulation.Scale.X != 1.0 )
        ATWK.DoZoom( ctx.pt.X, ctx.pt.Y, ctx._e.CumulativeManipulation.Scale.X, false, false ) ;
      InvalidateVisual() ;
    }

    #endregion

    #region paint steps

    /// <summary>State of the paint in progress, handed from wTWh to the drawing steps.</summary>
    internal WpfPaintState FPaintState ;

    /// <summary>
    ///   Starts a paint (pTER) on the drawing context; nothing is drawn while a paint is
    ///   running or the canvas has no area.
    /// </summary>
    internal bool wTWh( System.Windows.Media.DrawingContext _dc )
    {
      if ( pTER ) return false ;
      if ( ( ControlCanvasWidth() <= 0 ) || ( ControlCanvasHeight() <= 0 ) ) return false ;

      pTER = true ;
      FPaintState = default( WpfPaintState ) ;
      FPaintState.vo = this ;
      FPaintState._dc = _dc ;
      return true ;
    }

    /// <summary>
    ///   Whole drawing: every layer at the visible extent into a bitmap of the canvas size,
    ///   which is then drawn on the context.
    /// </summary>
    internal void mTWg()
    {
      DRAROVEL_Bitmap bmp = new DRAROVEL_Bitmap( ControlCanvasWidth(), ControlCanvasHeight() ) ;
      try
      {
        double scale = 0.0 ;
        drawToBitmap( bmp.NativeBitmap as System.Drawing.Bitmap, VisibleExtent, ref scale, false ) ;
        YTWQ.ViewerStretchBitmapFast( bmp, FPaintState._dc,
                                      LorlaRel.RTL.__Global.Rect( 0, 0, ControlCanvasWidth(), ControlCanvasHeight() ) ) ;
      }
      finally
      {
        Object obj = bmp ;
        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      }
    }

    /// <summary>Tiled drawing: the tiler's cached tiles and the overlays (QtPaint).</summary>
    internal void oTWU()
    {
      QtPaint( ref FPaintState ) ;
    }

    /// <summary>Ends the paint: the paint flag and its state are cleared.</summary>
    internal void vTWw( System.Windows.Media.DrawingContext _dc )
    {
      pTER = false ;
      FPaintState = default( WpfPaintState ) ;
    }

    /// <summary>The topmost basemap context holds a drawn basemap.</summary>
    internal static bool OTWD( ref WpfPaintState a )
    {
      return ( a.vo.XTEo != null ) && ( a.vo.XTEo.BaseMap != null ) ;
    }

    /// <summary>
    ///   The finished group (empty or one drawing) is frozen before it is drawn on the
    ///   context.
    /// </summary>
    internal static void dTW2( ref WpfPaintState a )
    {
      if ( a.dg.CanFreeze )
        a.dg.Freeze() ;
    }

    /// <summary>
    ///   Tiled drawing into a bitmap: drawn whole, as the tiles hold the same layers at the
    ///   same extent.
    /// </summary>
    private void WTWS( ref T_paintState state )
    {
      hTW1( ref state ) ;
    }

    #endregion
  }
}
