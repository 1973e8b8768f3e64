using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;


namespace LorlaRel.RENNORIX.WPF
{
  using System.Windows.Input ;
  /// <summary>
  ///   Visual control for displaying map viewer. 
  /// </summary>
  [Description( "Visual control for displaying map viewer." )]
  public partial class DRAROVEL_ViewerWnd : Panel, IGIS_Viewer, IGIS_ViewerParent, IGIS_ViewerWnd
  {
    #region internal properties

    internal LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd3D FViewerWnd3D;
    internal DRAROVEL_Viewer FViewer;
    internal DRAROVEL_RendererAbstract FRenderer;
    internal DRAROVEL_RendererWPF FRendererWPF;
    internal DRAROVEL_ViewerWndHelper FHelper;
    internal DRAROVEL_BasemapHelper FBasemapHelper;
    internal DRAROVEL_TilerHelper FTilerHelper;
    internal DRAROVEL_Extent FTilerExtent;
    internal DRAROVEL_TilerState FTilerState;
    internal bool FTilerUpdating;
    internal DRAROVEL_GraticuleHelper FGraticuleHelper;
    internal DRAROVEL_Graticule FGraticule;
    internal object FAuxData;
    internal object FAuxState;
    internal DRAROVEL_Bitmap FCacheBitmap;
    internal DRAROVEL_Bitmap FTopBitmap;
    internal DRAROVEL_Bitmap FBasemapBitmap;
    internal DRAROVEL_Bitmap FProgressiveBitmap;
    internal bool FProgressiveUpdate ;
    internal DRAROVEL_RendererContext FPaintContext;
    internal DRAROVEL_RendererContext FBasemapContext;
    internal DRAROVEL_RendererContext FTopContext;
    internal DRAROVEL_RendererContext FExtraContext;
    internal int FPaintLevel;
    internal DRAROVEL_Viewer FAltViewer;
    internal bool FRepaintPending;
    internal int FRepaintCount;
    internal bool FInitialized;
    internal int FLastPaintTick;
    internal System.Windows.Media.Color FBackgroundColor;
    internal LorlaRel.RENNORIX.DRAROVEL_ViewerMode FMode;
    internal LorlaRel.RENNORIX.DRAROVEL_Viewer3DMode FMode3D;
    internal bool FMouseCaptured;
    internal bool FMouseDown;
    internal bool FMouseMoved;
    internal System.Windows.Input.Cursor FCursorForDrag;
    internal System.Windows.Input.Cursor FCursorForSelect;
    internal System.Windows.Input.Cursor FCursorForZoom;
    internal System.Windows.Input.Cursor FCursorForZoomEx;
    internal System.Windows.Input.Cursor FCursorForEdit;
    internal System.Windows.Input.Cursor FCursorForUserDefined;
    internal System.Windows.Input.Cursor FCursorForCameraPosition;
    internal System.Windows.Input.Cursor FCursorForCameraRotation;
    internal System.Windows.Input.Cursor FCursorForCameraXYZ;
    internal System.Windows.Input.Cursor FCursorForCameraXY;
    internal System.Windows.Input.Cursor FCursorForCameraZoom;
    internal System.Windows.Input.Cursor FCursorForSunPosition;
    internal System.Windows.Input.Cursor FCursorForHourglass;
    internal System.Windows.Input.MouseButton FMouseButton;
    internal LorlaRel.RENNORIX.IGIS_Viewer3D FViewer3D;
    internal bool FKeyDown;
    internal int FWheelDelta;
    internal bool FGestureActive;
    internal bool FManipulationStarted;
    internal bool FManipulationPending;
    internal bool FDragAllGestures;
    internal bool FZoomAllGestures;
    internal bool FSelectAllGestures;
    internal bool FEditAllGestures;
    internal System.Windows.Rect FZoomRect;
    internal bool FZoomRectVisible;
    internal bool FInProgressivePaint;
    internal bool FUpdatePending;
    internal double FManipulationScale;
    internal double FManipulationRotation;
    internal System.Windows.Point FStartPoint;
    internal System.Drawing.Point FStartPointInt;
    internal System.Windows.Point FLastPoint;
    internal System.Windows.Media.DrawingVisual FDrawingVisual ;
    internal bool FVisualAttached;
    internal Cursor FStdCursorDrag;
    internal Cursor FStdCursorSelect;
    internal Cursor FStdCursorZoom;
    internal Cursor FStdCursorZoomEx;
    internal Cursor FStdCursorEdit;
    internal Cursor FStdCursorUserDefined;
    internal Cursor FStdCursorCameraPosition;
    internal Cursor FStdCursorCameraRotation;
    internal Cursor FStdCursorCameraXYZ;
    internal Cursor FStdCursorCameraXY;
    internal Cursor FStdCursorCameraZoom;
    internal Cursor FStdCursorSunPosition;
    internal Cursor FStdCursorHourglass;
    internal static RoutedEvent evPaintException;
    internal static RoutedEvent evExtentChange;
    internal static RoutedEvent evVisibleExtentChange;
    internal static RoutedEvent evZoomChange;
    internal static RoutedEvent evBusy;
    internal static RoutedEvent evHelp;
    internal static RoutedEvent evLayerAdd;
    internal static RoutedEvent evLayerDelete;
    internal static RoutedEvent evTemplateProducer;
    internal static RoutedEvent evEditorChange;
    internal static RoutedEvent evModeChange;
    internal static RoutedEvent evEditorSnapPoint;
    internal static RoutedEvent evEditorPointChange;
    internal static RoutedEvent evEditorPointMove;
    internal DRAROVEL_PaintExceptionRoutedEventHandler hPaintException;
    internal RoutedEventHandler hExtentChange ;
    internal RoutedEventHandler hVisibleExtentChange ;
    internal RoutedEventHandler hZoomChange;
    internal DRAROVEL_BusyRoutedEventHandler hBusy;
    internal DRAROVEL_HelpRoutedEventHandler hHelp;
    internal DRAROVEL_LayerRoutedEventHandler hLayerAdd;
    internal DRAROVEL_LayerRoutedEventHandler hLayerDelete;
    internal DRAROVEL_TemplateProducerRoutedEventHandler hTemplateProducer;
    internal RoutedEventHandler hEditorChange ;
    internal RoutedEventHandler hModeChange ;
    internal DRAROVEL_EditorSnapPointRoutedEventHandler hEditorSnapPoint;
    internal DRAROVEL_EditorPointChangeRoutedEventHandler hEditorPointChange;
    internal DRAROVEL_EditorPointEditingRoutedEventHandler hEditorPointMove;
    internal static RoutedEvent evBeforePaint;
    internal static RoutedEvent evBeforePaintRenderer;
    internal static RoutedEvent evAfterPaint;
    internal static RoutedEvent evAfterPaintRenderer;
    internal static RoutedEvent evBeforeDrawRenderer;
    internal static RoutedEvent evAfterDrawRenderer;
    internal static RoutedEvent evDrawRenderer;
    internal static RoutedEvent evTapSingle;
    internal static RoutedEvent evTapDouble;
    internal static RoutedEvent evTapLong;
    internal static RoutedEvent evBeforeUpdate;
    internal static RoutedEvent evAfterUpdate;
    internal static RoutedEvent evPaintExtra;

    internal DRAROVEL_PaintRoutedEventHandler hBeforePaint;
    internal DRAROVEL_RendererRoutedEventHandler hBeforePaintRenderer;
    internal DRAROVEL_PaintRoutedEventHandler hAfterPaint;
    internal DRAROVEL_RendererRoutedEventHandler hAfterPaintRenderer;
    internal DRAROVEL_RendererRoutedEventHandler hBeforeDrawRenderer;
    internal DRAROVEL_RendererRoutedEventHandler hAfterDrawRenderer;
    internal DRAROVEL_RendererRoutedEventHandler hDrawRenderer ;
    internal DRAROVEL_TapRoutedEventHandler hTapSingle;
    internal DRAROVEL_TapRoutedEventHandler hTapDouble;
    internal DRAROVEL_TapRoutedEventHandler hTapLong;
    internal RoutedEventHandler hBeforeUpdate ;
    internal RoutedEventHandler hAfterUpdate ;
    internal DRAROVEL_RendererRoutedEventHandler hPaintExtra;
    #endregion

    #region event handlers

    // called when bitmap paint have been interrupted by exception
    internal void doPaintException( Object sender, DRAROVEL_PaintExceptionEventArgs e )
    {
      // Routed events are raised only when a handler was attached through this control. The same
      // check guards the other relays below.
      if ( hPaintException != null )
        RaiseEvent( new DRAROVEL_PaintExceptionRoutedEventArgs( evPaintException, e.Exception ) );
    }

    internal void doExtentChange( Object sender, EventArgs e )
    {
      if ( hExtentChange != null )
        RaiseEvent( new RoutedEventArgs( evExtentChange ) );
    }

    internal void doVisibleExtentChange( Object sender, EventArgs e )
    {
      if ( hVisibleExtentChange != null )
        RaiseEvent( new RoutedEventArgs( evVisibleExtentChange ) );
    }

    internal void doZoomChange( Object sender, EventArgs e )
    {
      if ( hZoomChange != null )
        RaiseEvent( new RoutedEventArgs( evZoomChange ) );
    }

    /// <summary>
    ///   For internal use only.
    /// </summary>
    /// <param name="sender">parameter</param>
    /// <param name="e">parameter</param>
    internal void doBusy( Object sender, DRAROVEL_BusyEventArgs e )
    {
      if ( hBusy != null )
        RaiseEvent( new DRAROVEL_BusyRoutedEventArgs( evBusy, e.Pos, e.EndPos, e.Abort ) );
    }

    /// <summary>
    ///   For internal use only.
    /// </summary>
    /// <param name="sender">parameter</param>
    /// <param name="e">parameter</param>
    internal void doHelp( Object sender, DRAROVEL_HelpEventArgs e )
    {
      if ( hHelp != null )
        RaiseEvent( new DRAROVEL_HelpRoutedEventArgs( evHelp, e.Name ) );
    }

    /// <summary>
    ///   For internal use only.
    /// </summary>
    /// <param name="sender">parameter</param>
    /// <param name="e">parameter</param>
    internal void doLayerAdd( Object sender, DRAROVEL_LayerEventArgs e )
    {
      if ( hLayerAdd != null )
        RaiseEvent( new DRAROVEL_LayerRoutedEventArgs( evLayerAdd, e.Layer ) );
    }

    /// <summary>
    ///   For internal use only.
    /// </summary>
    /// <param name="sender">parameter</param>
    /// <param name="e">parameter</param>
    internal void doLayerDelete( Object sender, DRAROVEL_LayerEventArgs e )
    {
      if ( hLayerDelete != null )
        RaiseEvent( new DRAROVEL_LayerRoutedEventArgs( evLayerDelete, e.Layer ) );
    }

    /// <summary>
    ///   For internal use only.
    /// </summary>
    /// <param name="sender">parameter</param>
    /// <param name="e">parameter</param>
    internal string doTemplateProducer( Object sender, DRAROVEL_TemplateProducerEventArgs e )
    {
      // Subscribers receive the token, but the shown code always returns null to the viewer.
      if ( hTemplateProducer != null )
        RaiseEvent( new DRAROVEL_TemplateProducerRoutedEventArgs( evTemplateProducer, e.Token ) );
      return null;
    }

    /// <summary>
    ///   For internal use only.
    /// </summary>
    internal void doEditorChange( Object sender, EventArgs e )
    {
      if ( hEditorChange != null )
        RaiseEvent( new RoutedEventArgs( evEditorChange ) );
    }

    /// <summary>
    ///   For internal use only.
    /// </summary>
    internal void doModeChange( Object sender, EventArgs e )
    {
      if ( hModeChange != null )
        RaiseEvent( new RoutedEventArgs( evModeChange ) );
    }

    /// <summary>
    ///   For internal use only.
    /// </summary>
    /// <param name="sender">parameter</param>
    /// <param name="e">parameter</param>
    internal void doEditorSnapPoint( Object sender, DRAROVEL_EditorSnapPointEventArgs e )
    {
      if ( hEditorSnapPoint != null )
        RaiseEvent( new DRAROVEL_EditorSnapPointRoutedEventArgs( evEditorSnapPoint, e.Ptg, e.Prec, e.Proj, e.Dist ) );
    }

    /// <summary>
    ///   For internal use only.
    /// </summary>
    /// <param name="sender">parameter</param>
    /// <param name="e">parameter</param>
    internal void doEditorPointChange( Object sender, DRAROVEL_EditorPointChangeEventArgs e )
    {
      if ( hEditorPointChange != null )
        RaiseEvent( new DRAROVEL_EditorPointChangeRoutedEventArgs( evEditorPointChange, e.Ptg, e.Operation, e.Proj ) );
    }

    /// <summary>
    ///   For internal use only.
    /// </summary>
    /// <param name="sender">parameter</param>
    /// <param name="e">parameter</param>
    internal void doEditorPointMove( Object sender, DRAROVEL_EditorPointMoveEventArgs e )
    {
      if ( hEditorPointMove != null )
        RaiseEvent( new DRAROVEL_EditorPointEditingRoutedEventArgs( evEditorPointMove, e.Ptg, e.Point ) );
    }

    /// <summary>
    ///   For internal use only.
    /// </summary>
    /// <param name="sender">parameter</param>
    /// <param name="e">parameter</param>
    internal void doBeforePaintRenderer( Object sender, DRAROVEL_RendererEventArgs e )
    {
      if ( hBeforePaintRenderer != null )
        RaiseEvent( new DRAROVEL_RendererRoutedEventArgs( evBeforePaintRenderer, e.Renderer, e.DrawMode ) );
    }

    /// <summary>
    ///   For internal use only.
    /// </summary>
    /// <param name="sender">parameter</param>
    /// <param name="e">parameter</param>
    internal void doAfterPaintRenderer( Object sender, DRAROVEL_RendererEventArgs e )
    {
      if ( hAfterPaintRenderer != null )
        RaiseEvent( new DRAROVEL_RendererRoutedEventArgs( evAfterPaintRenderer, e.Renderer, e.DrawMode ) );
    }

    /// <summary>
    ///   For internal use only.
    /// </summary>
    /// <param name="sender">parameter</param>
    /// <param name="e">parameter</param>
    internal void doPaintExtra( Object sender, DRAROVEL_RendererEventArgs e )
    {
      if ( hPaintExtra != null )
        RaiseEvent( new DRAROVEL_RendererRoutedEventArgs( evPaintExtra, e.Renderer, e.DrawMode ) );
    }

    #endregion event handlers

    /// <summary>
    /// Used as a dispatcher callback. Setting Continue to false ends the nested frame that was
    /// passed in.
    /// </summary>
    internal object exitFrame( object arg )
    {
      (( System.Windows.Threading.DispatcherFrame )arg).Continue  = false ;
      return null;
    }

    internal void assignCursor()
    {
      // When this global flag is set the cursor is never changed.
      if ( LorlaRel.RENNORIX.__Global.le9SqrAZvawtICLF ) return;

      // The cursor is left alone while busy or painting, so the hourglass shown for that state is
      // not replaced.
      if ( IsBusy || InPaint )
        return;

      // The standard cursors are created lazily. A null drag cursor means none of them exist yet.
      if ( FStdCursorDrag == null )
        QTWq();

      // In 3D view the 3D mode decides the cursor, and the 2D mode is ignored.
      if ( View3D )
      {
        assignCursor3D();
        return;
      }

      // Modes with no case here keep whatever cursor is already set.
      switch ( FMode )
      {
        case LorlaRel.RENNORIX.DRAROVEL_ViewerMode.Drag: Cursor = CursorForDrag; break;
        case LorlaRel.RENNORIX.DRAROVEL_ViewerMode.Select: Cursor = CursorForSelect; break;
        case LorlaRel.RENNORIX.DRAROVEL_ViewerMode.Zoom: Cursor = CursorForZoom; break;
        case LorlaRel.RENNORIX.DRAROVEL_ViewerMode.ZoomEx: Cursor = CursorForZoomEx; break;
        case LorlaRel.RENNORIX.DRAROVEL_ViewerMode.Edit: Cursor = CursorForEdit; break;
        case LorlaRel.RENNORIX.DRAROVEL_ViewerMode.UserDefined: Cursor = CursorForUserDefined; break;
      }
    }

    internal void assignCursor3D()
    {
      switch( FMode3D)
      {
        case DRAROVEL_Viewer3DMode.CameraPosition : Cursor = CursorForCameraPosition ; break ;
        case DRAROVEL_Viewer3DMode.CameraRotation : Cursor = CursorForCameraRotation ; break ;
        case DRAROVEL_Viewer3DMode.CameraXYZ      : Cursor = CursorForCameraXYZ      ; break ;
        case DRAROVEL_Viewer3DMode.CameraXY       : Cursor = CursorForCameraXY       ; break ;
        case DRAROVEL_Viewer3DMode.Zoom           : Cursor = CursorForCameraZoom     ; break ;
        case DRAROVEL_Viewer3DMode.SunPosition    : Cursor = CursorForSunPosition    ; break ;
        // Picking objects in 3D reuses the 2D select cursor.
        case DRAROVEL_Viewer3DMode.Select         : Cursor = CursorForSelect         ; break ;
      }
    }

    /// <summary>
    ///   Manipulation is anabled.
    /// </summary>
    /// <returns>true if enabled or false otherwise</returns>
    internal bool isManipulationAllowed()
    {
      // Gestures are allowed only in the four listed modes, and only when that mode's AllGestures
      // option is on. UserDefined and any other mode always give false.
      if ( ( FMode == DRAROVEL_ViewerMode.Select && FSelectAllGestures ) ||
           ( FMode == DRAROVEL_ViewerMode.Edit && FEditAllGestures ) ||
           ( FMode == DRAROVEL_ViewerMode.Drag && FDragAllGestures ) ||
           ( FMode == DRAROVEL_ViewerMode.Zoom && FZoomAllGestures )
         )
        return true ;
      else
        return false ;
    }


    /// <summary>
    /// Records where a pointer action began, both exact and rounded to whole pixels.
    /// </summary>
    internal void ptgStart( System.Windows.Point a )
    {
      FStartPoint = a;
      FStartPointInt = new System.Drawing.Point( Convert.ToInt32( a.X ), Convert.ToInt32( a.Y ) );
      // int.MinValue marks the last point as not yet set. No real position takes this value.
      FLastPoint.X = Convert.ToDouble( int.MinValue );
      FLastPoint.Y = Convert.ToDouble( int.MinValue );
    }

    //-----------------------------------------------------------------------------
    //   Raise remaining events and check events for controls as well.
    //-----------------------------------------------------------------------------

    #region ViewerWnd_Events
    internal void btHelper_Run( Object sender, DRAROVEL_ViewerWndHelperRun e )
    {
      // Helper callbacks can arrive after the viewer has been reparented. Only the window that
      // currently owns the viewer may paint its basemap.
      if ( (object)FViewer.Parent != this )
        return ;

      // Very small or collapsed layouts are skipped before any context is created, so no renderer
      // work runs for a near-invisible control.
      if ( ( ActualWidth < 5 ) || ( ActualHeight < 5 ) )
        return;

      if ( View3D )
        return;

      // Width and Height are checked as well as ActualWidth and ActualHeight. A control whose
      // declared size is below one pixel is also skipped.
      if ( ( Width < 1 ) || ( Height < 1 ) )
        return;

      // In tiled mode the progressive basemap pass is not used. The helper is reset to the current
      // visible extent and canvas size, a repaint is requested and subscribers are told, then the
      // method returns.
      if ( TiledPaint )
      {
        FHelper.SetVisibleExtent();
        FHelper.Reset( VisibleExtent, ControlCanvasWidth(), ControlCanvasHeight() );
        ControlRepaint();
        NotifySubscribers( 1, this );
        return;
      }

      // Guards against re-entry. A nested run while a progressive paint is in progress would reuse
      // the same basemap context and renderer.
      if ( FInProgressivePaint )
        return;

      // Set before the try block so the outer finally, and the inner finally that clears it,
      // always pair with this assignment.
      FInProgressivePaint = true;

      try
      {
        // HourglassRelease in the outer finally balances this call, even when drawing throws.
        HourglassPrepare();
        FHelper.SetVisibleExtent();

        // The old basemap content is dropped so the progressive pass starts from an empty context.
        FBasemapContext.Clear();
        FBasemapBitmap = null;

        try
        {
          // The helper must know the canvas size and extent before it is attached to the context
          // below.
          e.Prepare( ControlCanvasWidth(), ControlCanvasHeight(), VisibleExtent );

          // While this is set, drawing into the basemap context reports progress through the
          // helper. It is cleared in the inner finally.
          FBasemapContext.ProgressiveHelper = e;
          FBasemapContext.AssignBaseMap( null, true );
          FBasemapContext.AssignSelection( null, true );
          FBasemapContext.AssignCharts( null, true );
          FBasemapContext.AssignLabels( null, true );
          // The previous renderer context is released before a new one is created over the basemap
          // context. Creating it without a release would leave two contexts on one renderer.
          FRenderer.ReleaseContext();
          FRenderer.CreateContext( this as IGIS_ViewerParent,
                              FViewer as IGIS_Viewer,
                              FBasemapContext,
                              LorlaRel.RTL.__Global.Point( 0, 0 ),
                              ControlCanvasWidth(),
                              ControlCanvasHeight(),
                              PPI,
                              FontScale );

          try
          {
            // Label placement is reset so labels from the previous paint do not block placement in
            // this one.
            FViewer.LabelsReg.Reset();

            // PrepareDraw and BeginPaintInternal are paired with EndPaintInternal and AfterDraw in
            // the finally. They run in reverse order so the viewer paint state is closed before
            // the renderer finishes.
            FRenderer.PrepareDraw();
            FViewer.BeginPaintInternal();

            if ( hBeforeDrawRenderer != null )
              RaiseEvent( new DRAROVEL_RendererRoutedEventArgs( evBeforeUpdate, FRenderer, DRAROVEL_DrawMode.AllExceptTop ) );

            // A DrawRenderer subscriber replaces the default drawing completely. Draw is called
            // only when no such handler is attached.
            if ( hDrawRenderer != null )
              RaiseEvent( new DRAROVEL_RendererRoutedEventArgs( evUpdate, FRenderer, DRAROVEL_DrawMode.AllExceptTop ) );
            else
              Draw( FRenderer, DRAROVEL_DrawMode.AllExceptTop );
          }
          finally
          {
            // AfterDrawRenderer is raised even when drawing threw, so subscribers always see a
            // before/after pair once BeforeDrawRenderer has run.
            if ( hAfterDrawRenderer != null )
              RaiseEvent( new DRAROVEL_RendererRoutedEventArgs( evAfterUpdate, FRenderer, DRAROVEL_DrawMode.AllExceptTop ) );

            FViewer.EndPaintInternal();
            FRenderer.AfterDraw();
          }
        }
        finally
        {
          FBasemapContext.ProgressiveHelper = null;
          FBasemapBitmap = null;
          FInProgressivePaint = false;
          // The rendered basemap is handed back only when the helper was not told to break. An
          // interrupted pass is not synchronized.
          if ( ! e.MustBreak() )
          {
            // The helper receives the context's BaseMap object itself. The copy is made later, in
            // btHelper_Return.
            e.Bitmap = FBasemapContext.BaseMap;
            e.DoSynchronize( true ) ;
          }

        }
      }
      finally
      {
        FInProgressivePaint = false;
        HourglassRelease();
        // Subscribers are notified on every exit path, including early failures after the guard
        // flag was set.
        NotifySubscribers( 1, this );
      }
    }


    /// <summary>
    /// Completion callback of a progressive pass. With abort true, the partial result becomes the
    /// progressive bitmap. Otherwise the finished basemap is copied for painting.
    /// </summary>
    internal void btHelper_Return( Object sender, DRAROVEL_ViewerWndHelperRun e, bool abort )
    {
      if ( abort )
      {
        // The old progressive bitmap is freed through a local reference, and the field is then
        // reassigned from that reference.
        object oldBitmap = FProgressiveBitmap ;
        LorlaRel.RTL.__Global.FreeObject( ref oldBitmap ) ;
        FProgressiveBitmap = oldBitmap as DRAROVEL_Bitmap ;
        // A copy is stored rather than the helper's bitmap, so the helper may free or reuse its
        // own bitmap. A non-bitmap or null result leaves no progressive bitmap.
        if ( e.Bitmap is DRAROVEL_Bitmap )
          FProgressiveBitmap = new DRAROVEL_Bitmap( e.Bitmap as DRAROVEL_Bitmap ) ;
        else
          FProgressiveBitmap = null;
        FHelper.Reset( e );
        // Marks that the next repaint should show the partial progressive bitmap.
        FProgressiveUpdate = true;
        ControlRepaint();
      }
      else
      {
        // The renderer is flushed before BaseMap is read, so the copy holds all pending drawing.
        FRenderer.Flush();
        if ( FBasemapContext.BaseMap is DRAROVEL_Bitmap )
          FBasemapBitmap = new DRAROVEL_Bitmap( FBasemapContext.BaseMap as DRAROVEL_Bitmap ) ;
        ControlRepaint();
        // Messages are pumped so the repaint requested just above is shown before the caller goes
        // on.
        ControlProcessMessages();
      }

    }



    /// <summary>
    /// Tells whether the message being processed came from a mouse, a pen or a touch screen, by
    /// reading the extra info attached to it.
    /// </summary>
    internal DRAROVEL_PointerMode getPointerMode()
    {
      // Mouse is the default and is returned whenever the extra-info signature does not match.
      DRAROVEL_PointerMode result = DRAROVEL_PointerMode.Mouse;
      IntPtr message = LorlaRel.RTL.__Global.GetMessageExtraInfo();

      // check MS signature
      if ( ( message.ToInt64() & 0xFFFFFF00 ) == 0xFF515700 )
      {
        // Bit 0x80 of the extra info tells touch from pen. With the signature present and the bit
        // clear, the input is reported as pen.
        if ( ( message.ToInt64() & 0x80 ) == 0x80 )
          result = DRAROVEL_PointerMode.Touch;
        else
          result = DRAROVEL_PointerMode.Pen;
      }

      return result;
    }


    /// <summary>
    /// Turns the helper's recorded gesture into a tap event. DownCount 1, 2 and 3 select single,
    /// double and long tap. Any other count raises nothing.
    /// </summary>
    internal void btHelper_Tap( Object sender )
    {
      MouseButton button ;
      ModifierKeys modKeys = ModifierKeys.None;

      // Left is the default. The checks below run in order, so when several flags are set Middle
      // wins over Right and Right wins over Left.
      button = MouseButton.Left ;
      if ( FHelper.GestureState.Left )
        button = MouseButton.Left ;
      if ( FHelper.GestureState.Right )
        button = MouseButton.Right ;
      if ( FHelper.GestureState.Middle )
        button = MouseButton.Middle ;


      if ( FHelper.GestureState.Shift )
        modKeys |= ModifierKeys.Shift;
      if ( FHelper.GestureState.Alt )
        modKeys |= ModifierKeys.Alt;
      if ( FHelper.GestureState.Ctrl )
        modKeys |= ModifierKeys.Control;

      switch ( FHelper.GestureState.DownCount )
      {
        // Coordinates are rounded to whole pixels, e.g. DownX 10.5 and DownY 3.2 become rounded
        // integers before the event is raised.
        case 1: OnTapSingle( button, modKeys, LorlaRel.RTL.__Global.RoundS( FHelper.GestureState.DownX ),
                                          LorlaRel.RTL.__Global.RoundS( FHelper.GestureState.DownY ) );
                break;
        case 2: OnTapDouble( button, modKeys, LorlaRel.RTL.__Global.RoundS( FHelper.GestureState.DownX ),
                                          LorlaRel.RTL.__Global.RoundS( FHelper.GestureState.DownY ) );
                break;
        case 3: OnTapLong( button, modKeys, LorlaRel.RTL.__Global.RoundS( FHelper.GestureState.DownX ),
                                          LorlaRel.RTL.__Global.RoundS( FHelper.GestureState.DownY ) );
                break;
      }
    }

    #endregion

    //-----------------------------------------------------------------------------
    // Raise all sorts of events to renderer
    //-----------------------------------------------------------------------------

    #region Renderer_Events

    internal void DisplayCustomLayers_Draw(
      object sender, DRAROVEL_RendererEventArgs eArgs
    )
    {
      // The graticule is drawn at the control's rounded actual size, using the helper's original
      // rectangle, its rectangle at scale 1 and its current extent.
      FGraticuleHelper.Draw( eArgs.Renderer,
                 (int)LorlaRel.RTL.__Global.RoundS( ActualWidth ),
                 (int)LorlaRel.RTL.__Global.RoundS( ActualHeight ),
                 FHelper.OriginalRect,
                 FHelper.ScaledRect( 1 ),
                 FHelper.ActualExtent()
               );
    }
    #endregion


    #region viewer_wnd_paint
    /// <summary>
    /// Carries the target bitmap, extent and scale through the drawing routines by reference, so
    /// they can update the scale.
    /// </summary>
    private struct T_paintState
    {
      internal Bitmap bmp;
      internal System.Drawing.Graphics grph ;
      internal DRAROVEL_Extent _extent ;
      internal double _scale ;
      internal DRAROVEL_ViewerWnd vh ;
    }

    /// <summary>
    /// Clears the bitmap to the viewer colour, then draws tiled or whole. The scale the drawing
    /// settles on is written back through scale.
    /// </summary>
    internal void drawToBitmap( Bitmap bmp, DRAROVEL_Extent extent, ref double scale, bool tiled )
    {
      T_paintState state ;

      state = new T_paintState() ;
       state.vh = this ;
       state._extent = extent ;
       state._scale = scale ;

      try
      {
        // A null bitmap returns at once. The finally still writes the unchanged scale back.
        if ( bmp == null ) return ;
        state.bmp = bmp ;

        // The Graphics object is used only for clearing, and it is disposed before drawing starts,
        // so the drawing routines cannot depend on it.
        state.grph = System.Drawing.Graphics.FromImage( state.bmp ) ;
        try
        {
          // The viewer colour's ARGB value is converted to a signed int so it fits Color.FromArgb,
          // for example 0xFFFFFFFF becomes -1, which is opaque white.
          state.grph.Clear( System.Drawing.Color.FromArgb( (int)FViewer.Color.ARGB ) ) ;
        }
        finally
        {
          state.grph.Dispose() ;
        }

        if ( tiled )
          WTWS(ref  state ) ;
        else
          hTW1(ref  state ) ;
      }
      finally
      {
        // Runs even when drawing throws, so the caller always gets the latest scale from the
        // state.
        scale = state._scale ;
      }
    }
    #endregion

    internal void enableManipulation()
    {
      // Defaults come from metadata. Drag and Zoom gestures are off unless configured, and Select
      // and Edit gestures are on.
      FDragAllGestures = LorlaRel.RENNORIX.__Global.GisMetadataAsBoolean( "DRAROVEL_ViewerWnd.Mode.Drag.AllGestures", false ) ;
      FZoomAllGestures = LorlaRel.RENNORIX.__Global.GisMetadataAsBoolean( "DRAROVEL_ViewerWnd.Mode.Zoom.AllGestures", false ) ;
      FSelectAllGestures = LorlaRel.RENNORIX.__Global.GisMetadataAsBoolean( "DRAROVEL_ViewerWnd.Mode.Select.AllGestures", true ) ;
      FEditAllGestures = LorlaRel.RENNORIX.__Global.GisMetadataAsBoolean( "DRAROVEL_ViewerWnd.Mode.Edit.AllGestures", true ) ;

      // In UserDefined mode IsManipulationEnabled keeps its current value, so the host decides
      // manipulation itself. The option flags above are still refreshed.
      if ( FMode == LorlaRel.RENNORIX.DRAROVEL_ViewerMode.UserDefined )
        return ;

      IsManipulationEnabled = isManipulationAllowed() ;
    }

    internal void disableManipulation()
    {
      IsManipulationEnabled = false ;
    }

    /// <summary>
    /// Counts the manipulators by enumerating them. Null gives 0.
    /// </summary>
    internal int countManipulators( System.Collections.Generic.IEnumerable<System.Windows.Input.IManipulator> manipulators )
    {
      int result=0;
      if ( manipulators != null )
      {
        foreach ( var item in manipulators as IEnumerable )
        {
          result += 1 ;
        }
      }

      return result ;
    }

    /// <summary>
    ///   Get .NET version of Viewer
    /// </summary>
    internal bool fget_AutoStyle() { bool result = FViewer.AutoStyle ; return result ; }

    /// <summary>
    ///   External implementation for property [AutoStyle]
    /// </summary>
    bool IGIS_Viewer.fget_AutoStyle() { return fget_AutoStyle() ; }


    /// <summary>
    ///   Set .NET version of Viewer
    /// </summary>
    internal void  fset_AutoStyle ( bool _value ) { FViewer.AutoStyle =  _value ;  }


    /// <summary>
    ///   External implementation for property [AutoStyle]
    /// </summary>
    void IGIS_Viewer.fset_AutoStyle( bool _value ) { fset_AutoStyle(_value) ; }


    /// <summary>
    ///   Get .NET version of Viewer
    /// </summary>
    internal DRAROVEL_Extent fget_BigExtent() { DRAROVEL_Extent result = FViewer.BigExtent ; return result ; }

    /// <summary>
    ///   External implementation for property [BigExtent]
    /// </summary>
    DRAROVEL_Extent IGIS_Viewer.fget_BigExtent() { return fget_BigExtent() ; }


    /// <summary>
    ///   Get .NET version of Viewer
    /// </summary>
    internal int fget_BigExtentMargin() { int result = FViewer.BigExtentMargin ; return result ; }

    /// <summary>
    ///   External implementation for property [BigExtentMargin]
    /// </summary>
    int IGIS_Viewer.fget_BigExtentMargin() { return fget_BigExtentMargin() ; }


    /// <summary>
    ///   Set .NET version of Viewer
    /// </summary>
    internal void  fset_BigExtentMargin ( int _value ) { FViewer.BigExtentMargin =  _value ;  }


    /// <summary>
    ///   External implementation for property [BigExtentMargin]
    /// </summary>
    void IGIS_Viewer.fset_BigExtentMargin( int _value ) { fset_BigExtentMargin(_value) ; }


    /// <summary>
    ///   Get .NET version of Viewer
    /// </summary>
    internal bool fget_KeepScale() { bool result = FViewer.KeepScale ; return result ; }

    /// <summary>
    ///   External implementation for property [KeepScale]
    /// </summary>
    bool IGIS_Viewer.fget_KeepScale() { return fget_KeepScale() ; }


    /// <summary>
    ///   Set .NET version of Viewer
    /// </summary>
    internal void  fset_KeepScale ( bool _value ) { FViewer.KeepScale =  _value ;  }


    /// <summary>
    ///   External implementation for property [KeepScale]
    /// </summary>
    void IGIS_Viewer.fset_KeepScale( bool _value ) { fset_KeepScale(_value) ; }


    /// <summary>
    ///   Get .NET version of Viewer
    /// </summary>
    internal int fget_BusyLevel() { int result = FViewer.BusyLevel ; return result ; }

    /// <summary>
    ///   External implementation for property [BusyLevel]
    /// </summary>
    int IGIS_Viewer.fget_BusyLevel() { return fget_BusyLevel() ; }


    /// <summary>
    ///   Get .NET version of Viewer
    /// </summary>
    internal string fget_BusyText() { string result = FViewer.BusyText ; return result ; }

    /// <summary>
    ///   External implementation for property [BusyText]
    /// </summary>
    string IGIS_Viewer.fget_BusyText() { return fget_BusyText() ; }


    /// <summary>
    ///   Get .NET version of Viewer
    /// </summary>
    internal DRAROVEL_Point fget_Center() { DRAROVEL_Point result = FViewer.Center ; return result ; }

    /// <summary>
    ///   External implementation for property [Center]
    /// </summary>
    DRAROVEL_Point IGIS_Viewer.fget_Center() { return fget_Center() ; }


    /// <summary>
    ///   Set .NET version of Viewer
    /// </summary>
    internal void  fset_Center ( DRAROVEL_Point _value ) { FHelper.UpdateCancel() ; FViewer.Center =  _value ;  }


    /// <summary>
    ///   External implementation for property [Center]
    /// </summary>
    void IGIS_Viewer.fset_Center( DRAROVEL_Point _value ) { fset_Center(_value) ; }


    /// <summary>
    ///   Get .NET version of Viewer
    /// </summary>
    internal DRAROVEL_Point fget_CenterPtg() { DRAROVEL_Point result = FViewer.CenterPtg ; return result ; }

    /// <summary>
    ///   External implementation for property [CenterPtg]
    /// </summary>
    DRAROVEL_Point IGIS_Viewer.fget_CenterPtg() { return fget_CenterPtg() ; }


    /// <summary>
    ///   Set .NET version of Viewer
    /// </summary>
    internal void  fset_CenterPtg ( DRAROVEL_Point _value ) { FViewer.CenterPtg =  _value ;  }


    /// <summary>
    ///   External implementation for property [CenterPtg]
    /// </summary>
    void IGIS_Viewer.fset_CenterPtg( DRAROVEL_Point _value ) { fset_CenterPtg(_value) ; }


    /// <summary>
    ///   Get .NET version of Viewer
    /// </summary>
    internal DRAROVEL_Color fget_Color() { DRAROVEL_Color result = FViewer.Color ; return result ; }

    /// <summary>
    ///   External implementation for property [Color]
    /// </summary>
    DRAROVEL_Color IGIS_Viewer.fget_Color() { return fget_Color() ; }


    /// <summary>
    ///   Set .NET version of Viewer
    /// </summary>
    internal void  fset_Color ( DRAROVEL_Color _value ) { FViewer.Color =  _value ;  }


    /// <summary>
    ///   External implementation for property [Color]
    /// </summary>
    void IGIS_Viewer.fset_Color( DRAROVEL_Color _value ) { fset_Color(_value) ; }


    /// <summary>
    ///   Get .NET version of Viewer
    /// </summary>
    internal string fget_Copyright() { string result = FViewer.Copyright ; return result ; }

    /// <summary>
    ///   External implementation for property [Copyright]
    /// </summary>
    string IGIS_Viewer.fget_Copyright() { return fget_Copyright() ; }


    /// <summary>
    ///   Get .NET version of Viewer
    /// </summary>
    internal DRAROVEL_CSCoordinateSystem fget_CS() { DRAROVEL_CSCoordinateSystem result = FViewer.CS ; return result ; }

    /// <summary>
    ///   External implementation for property [CS]
    /// </summary>
    DRAROVEL_CSCoordinateSystem IGIS_Viewer.fget_CS() { return fget_CS() ; }


    /// <summary>
    ///   Set .NET version of Viewer
    /// </summary>
    internal void  fset_CS ( DRAROVEL_CSCoordinateSystem _value ) { FViewer.CS =  _value ;  }


    /// <summary>
    ///   External implementation for property [CS]
    /// </summary>
    void IGIS_Viewer.fset_CS( DRAROVEL_CSCoordinateSystem _value ) { fset_CS(_value) ; }


    /// <summary>
    ///   Get .NET version of Viewer
    /// </summary>
    internal LorlaRel.RTL.TStringList fget_CustomData() { LorlaRel.RTL.TStringList result = FViewer.CustomData ; return result ; }

    /// <summary>
    ///   External implementation for property [CustomData]
    /// </summary>
    LorlaRel.RTL.TStringList IGIS_Viewer.fget_CustomData() { return fget_CustomData() ; }


    /// <summary>
    ///   Get .NET version of Viewer
    /// </summary>
    internal int fget_CustomPPI() { int result = FViewer.CustomPPI ; return result ; }

    /// <summary>
    ///   External implementation for property [CustomPPI]
    /// </summary>
    int IGIS_Viewer.fget_CustomPPI() { return fget_CustomPPI() ; }


    /// <summary>
    ///   Set .NET version of Viewer
    /// </summary>
    internal void  fset_CustomPPI ( int _value ) { FViewer.CustomPPI =  _value ;  }


    /// <summary>
    ///   External implementation for property [CustomPPI]
    /// </summary>
    void IGIS_Viewer.fset_CustomPPI( int _value ) { fset_CustomPPI(_value) ; }


    /// <summary>
    ///   Get .NET version of Viewer
    /// </summary>
    internal LorlaRel.RENNORIX.IGIS_Editor fget_Editor() { LorlaRel.RENNORIX.IGIS_Editor result = FViewer.Editor ; return result ; }

    /// <summary>
    ///   External implementation for property [Editor]
    /// </summary>
    IGIS_Editor IGIS_Viewer.fget_Editor() { return fget_Editor() ; }


    /// <summary>
    ///   Set .NET version of Viewer
    /// </summary>
    internal void  fset_Editor ( LorlaRel.RENNORIX.IGIS_Editor _value ) { if ( _value is DRAROVEL_Editor ) FViewer.Editor = ( _value as DRAROVEL_Editor ); }


    /// <summary>
    ///   External implementation for property [Editor]
    /// </summary>
    void IGIS_Viewer.fset_Editor( IGIS_Editor _value ) { fset_Editor(_value) ; }


    /// <summary>
    ///   Get .NET version of Viewer
    /// </summary>
    internal DRAROVEL_Extent fget_Extent() { DRAROVEL_Extent result = FViewer.Extent ; return result ; }

    /// <summary>
    ///   External implementation for property [Extent]
    /// </summary>
    DRAROVEL_Extent IGIS_Viewer.fget_Extent() { return fget_Extent() ; }


    /// <summary>
    ///   Get .NET version of Viewer
    /// </summary>
    internal string fget_FileCopyrights() { string result = FViewer.FileCopyrights ; return result ; }

    /// <summary>
    ///   External implementation for property [FileCopyrights]
    /// </summary>
    string IGIS_Viewer.fget_FileCopyrights() { return fget_FileCopyrights() ; }


    /// <summary>
    ///   Get .NET version of Viewer
    /// </summary>
    internal int fget_FontScale() { int result = FViewer.FontScale ; return result ; }

    /// <summary>
    ///   External implementation for property [FontScale]
    /// </summary>
    int IGIS_Viewer.fget_FontScale() { return fget_FontScale() ; }


    /// <summary>
    ///   Set .NET version of Viewer
    /// </summary>
    internal void  fset_FontScale ( int _value ) { FViewer.FontScale =  _value ;  }


    /// <summary>
    ///   External implementation for property [FontScale]
    /// </summary>
    void IGIS_Viewer.fset_FontScale( int _value ) { fset_FontScale(_value) ; }


    /// <summary>
    ///   Get .NET version of Viewer
    /// </summary>
    internal DRAROVEL_Extent fget_FullDrawExtent() { DRAROVEL_Extent result = FViewer.FullDrawExtent ; return result ; }

    /// <summary>
    ///   External implementation for property [FullDrawExtent]
    /// </summary>
    DRAROVEL_Extent IGIS_Viewer.fget_FullDrawExtent() { return fget_FullDrawExtent() ; }


    /// <summary>
    ///   Get .NET version of Viewer
    /// </summary>
    internal LorlaRel.RENNORIX.IGIS_HierarchyManager fget_Hierarchy() { LorlaRel.RENNORIX.IGIS_HierarchyManager result = FViewer.Hierarchy ; return result ; }

    /// <summary>
    ///   External implementation for property [Hierarchy]
    /// </summary>
    IGIS_HierarchyManager IGIS_Viewer.fget_Hierarchy() { return fget_Hierarchy() ; }


    /// <summary>
    ///   Get .NET version of Viewer
    /// </summary>
    internal bool fget_IncrementalPaint() { bool result = FViewer.IncrementalPaint ; return result ; }

    /// <summary>
    ///   External implementation for property [IncrementalPaint]
    /// </summary>
    bool IGIS_Viewer.fget_IncrementalPaint() { return fget_IncrementalPaint() ; }


    /// <summary>
    ///   Set .NET version of Viewer
    /// </summary>
    internal void  fset_IncrementalPaint ( bool _value ) { FViewer.IncrementalPaint =  _value ;  }


    /// <summary>
    ///   External implementation for property [IncrementalPaint]
    /// </summary>
    void IGIS_Viewer.fset_IncrementalPaint( bool _value ) { fset_IncrementalPaint(_value) ; }


    /// <summary>
    ///   Get .NET version of Viewer
    /// </summary>
    internal bool fget_TiledPaint() { bool result = FViewer.TiledPaint ; return result ; }

    /// <summary>
    ///   External implementation for property [TiledPaint]
    /// </summary>
    bool IGIS_Viewer.fget_TiledPaint() { return fget_TiledPaint() ; }


    /// <summary>
    ///   Set .NET version of Viewer
    /// </summary>
    internal virtual void  fset_TiledPaint ( bool _value )
    {
      // Setting the current value does nothing, so the tiler helper is never created twice or
      // freed while it is in use.
      if ( _value == FViewer.TiledPaint )
        return  ;

      if ( _value )
      {
          // The factory is only needed while the tiler helper is built. It is freed in finally,
          // even when construction fails.
          global::Internal.FQ1 factory = new global::Internal.FQ1() ;
          try
          {
            FTilerHelper = new DRAROVEL_TilerHelper( this as IGIS_Viewer, factory, 4 ) ;
            // The tiler extent starts as no world, so the first tiled paint cannot match a cached
            // extent and a full repaint is forced.
            FTilerExtent = LorlaRel.RENNORIX.__Global.GisNoWorld() ;
            FTilerState = DRAROVEL_TilerState.Repaint ;
          }
          finally
          {
            object obj = factory ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
          }
      }
      else
      {
        // Freed through a local reference, with the field reassigned from it, so FTilerHelper no
        // longer holds the released helper.
        object obj = FTilerHelper ;
        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
        FTilerHelper = obj as DRAROVEL_TilerHelper ;
      }

      // The viewer flag changes only after the helper exists or has been freed, so tiled painting
      // never runs without a helper.
      FViewer.TiledPaint = _value ;
      // Everything cached for the old painting mode is invalidated.
      InvalidateWholeMap();
    }

    /// <summary>
    ///   External implementation for property [TiledPaint]
    /// </summary>
    void IGIS_Viewer.fset_TiledPaint( bool _value ) { fset_TiledPaint(_value) ; }


    /// <summary>
    ///   Get .NET version of Viewer
    /// </summary>
    internal bool fget_InPaint() { bool result = FViewer.InPaint ; return result ; }

    /// <summary>
    ///   External implementation for property [InPaint]
    /// </summary>
    bool IGIS_Viewer.fget_InPaint() { return fget_InPaint() ; }


    /// <summary>
    ///   Get .NET version of Viewer
    /// </summary>
    internal bool fget_IsBusy() { bool result = FViewer.IsBusy ; return result ; }

    /// <summary>
    ///   External implementation for property [IsBusy]
    /// </summary>
    bool IGIS_Viewer.fget_IsBusy() { return fget_IsBusy() ; }


    /// <summary>
    ///   Get .NET version of Viewer
    /// </summary>
    internal bool fget_IsEmpty() { bool result = FViewer.IsEmpty ; return result ; }

    /// <summary>
    ///   External implementation for property [IsEmpty]
    /// </summary>
    bool IGIS_Viewer.fget_IsEmpty() { return fget_IsEmpty() ; }


    /// <summary>
    ///   Get .NET version of Viewer
    /// </summary>
    internal bool fget_IsLocked() { bool result = FViewer.IsLocked ; return result ; }

    /// <summary>
    ///   External implementation for property [IsLocked]
    /// </summary>
    bool IGIS_Viewer.fget_IsLocked() { return fget_IsLocked() ; }


    /// <summary>
    ///   Get .NET version of Viewer
    /// </summary>
    internal bool fget_IsTopmost() { bool result = FViewer.IsTopmost ; return result ; }

    /// <summary>
    ///   External implementation for property [IsTopmost]
    /// </summary>
    bool IGIS_Viewer.fget_IsTopmost() { return fget_IsTopmost() ; }


    /// <summary>
    ///   Get .NET version of Viewer
    /// </summary>
    internal LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_LayerAbstract> fget_Items() { LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_LayerAbstract> result = FViewer.Items ; return result ; }

    /// <summary>
    ///   External implementation for property [Items]
    /// </summary>
    LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_LayerAbstract> IGIS_Viewer.fget_Items() { return fget_Items() ; }


    /// <summary>
    ///   Get .NET version of Viewer
    /// </summary>
    internal LorlaRel.RENNORIX.DRAROVEL_LabelsAreaAbstract fget_LabelsReg() { LorlaRel.RENNORIX.DRAROVEL_LabelsAreaAbstract result = FViewer.LabelsReg ; return result ; }

    /// <summary>
    ///   External implementation for property [LabelsReg]
    /// </summary>
    DRAROVEL_LabelsAreaAbstract IGIS_Viewer.fget_LabelsReg() { return fget_LabelsReg() ; }

  }
}
