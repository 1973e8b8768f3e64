/*
 * Handles input, rendering and routed-event wiring for a WPF panel that hosts the VTWi object.
 * aTGO finishes a touch or pen manipulation. Depending on Mode and the flags cTEL, vTE6 and STEY,
 * it dispatches to an edit or select routine, then always closes the gesture on ATWK. OnRender
 * draws only when VTWi belongs to this panel and the view is not 3D. Each internal add/remove pair
 * stores a handler in a field, attaches or detaches it as a routed handler on this element and,
 * for many pairs, hooks or unhooks a forwarding method on a VTWi event. The tap methods raise
 * their routed event only while the matching field is non-null.
 */
using System;

using System.Linq;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;


#pragma warning disable 1573

namespace LorlaRel.RENNORIX.WPF
{
    /// <summary>
    /// Wnd object.
    ///
    /// Events of DRAROVEL_ViewerWnd class are routed event. Routed events enable an element in an
    /// element tree to handle an event that was raised by a different element in the tree. The
    /// underlying event system behind routed events is roughly equivalent to the Microsoft
    /// Windows Forms or Web client event system. Nevertheless, routed events include several
    /// features that specifically support element trees in an XML programming model. These
    /// features reflect an event system tailored for rich content. For example, this additional
    /// event functionality supports intra-tree communication, in which several elements located
    /// under a single ancestor node can listen for and handle any events that are raised by their
    /// asDescendents. A routed event can be chained from event publisher to event subscribers by
    /// using either of two routing strategies: bubbling or tunneling.
    /// </summary>
    public partial class DRAROVEL_ViewerWnd : Panel, IGIS_Viewer, IGIS_ViewerParent, IGIS_ViewerWnd
    {
      #region Public Methods

      /// <summary>
      /// Runs when a manipulation completes. The three guards below return before the try block, so
      /// in those cases GestureMouseUp, GestureEnd and the reset of cTEL and vTE6 do not run.
      /// </summary>
      internal void aTGO( object _sender, ManipulationCompletedEventArgs _e )
      {
         DRAROVEL_PointerMode pointer ;

         if ( InPaint ) return ;
         if ( VTWi.IsEmpty ) return ;
         if ( View3D  ) return ;
         // The pointer mode is read once, so the dispatch below and the touch and pen flags passed
         // in the finally block agree.
         pointer = getPointerMode() ;

         try
         {
            if ( isManipulationAllowed() )
            {
               // In Edit mode exactly one of three paths runs. If cTEL is set, the edit calls run
               // only when vTE6 equals 1, and any other value does nothing. Otherwise STEY selects
               // RTWZ, and the remaining case calls UTWx.
               if ( Mode == DRAROVEL_ViewerMode.Edit )
               {
                  if ( cTEL )
                  {
                     if ( vTE6 == 1 )
                     {
                        // hTWk runs before RTWZ at the same origin and pointer mode. This is the
                        // only path that calls both.
                        hTWk( _e.ManipulationOrigin, pointer ) ;
                        RTWZ( _e.ManipulationOrigin, pointer ) ;
                     }
                  }
                  else if ( STEY )
                  {
                     RTWZ( _e.ManipulationOrigin, pointer ) ;
                  }
                  else
                  {
                     UTWx( _e.ManipulationOrigin, pointer ) ;
                  }
               }
               else
               {
                  // Outside Edit mode, while cTEL is clear, ATWK starts the fit animation and
                  // queues a delayed update before any selection is considered.
                  if ( !cTEL )
                  {
                     ATWK.FitScreenAnimation() ;
                     ATWK.UpdateDelayed() ;
                  }

                  // A Select-mode gesture counts as a plain tap only when it neither moved nor
                  // zoomed. For example, translation (0,0) with scale (1,1) reaches XTWl, while
                  // translation (3,0) or scale 1.2 does not.
                  if ( ( Mode == DRAROVEL_ViewerMode.Select )
                       && ( _e.TotalManipulation.Translation.X == 0 )
                       && ( _e.TotalManipulation.Translation.Y == 0 )
                       && ( _e.TotalManipulation.Scale.X == 1 )
                       && ( _e.TotalManipulation.Scale.Y == 1 )
                    )
                  {
                     // Returning here still runs the finally block, but it skips the reset of cTEL
                     // and vTE6 and the Handled assignment after it.
                     if ( IsBusy ) return ;
                     XTWl( _e.ManipulationOrigin, pointer ) ;
                  }
               }

            }
         }
         finally
         {
            // Runs after any path through the try, including exceptions and the IsBusy return.
            // Each modifier flag comes from masking the current Keyboard.Modifiers, so it reflects
            // the keys held when the gesture ends. The touch and pen flags come from the pointer
            // mode captured earlier.
            ATWK.GestureMouseUp( ( ( ModifierKeys.Shift & Keyboard.Modifiers ) == ModifierKeys.Shift ),
                                 ( ( ModifierKeys.Alt & Keyboard.Modifiers ) == ModifierKeys.Alt ),
                                 ( ( ModifierKeys.Control & Keyboard.Modifiers ) == ModifierKeys.Control ),
                                 true, false, false, pointer == DRAROVEL_PointerMode.Touch, pointer == DRAROVEL_PointerMode.Pen,
                                 _e.ManipulationOrigin.X, _e.ManipulationOrigin.Y );
            // GestureEnd follows GestureMouseUp, so ATWK sees the release before the gesture is
            // closed.
            ATWK.GestureEnd( true );
         }

         // cTEL and vTE6 are cleared only when the method reaches this point, ready for the next
         // manipulation.
         cTEL = false; 
         vTE6 = 0 ;
         // The event is left unhandled, so later handlers along the route still receive it as
         // unhandled.
         _e.Handled = false ;
      }

      /// <summary>
      /// To execute mouse down event.
      /// </summary>
      /// <param name="_e">
      /// event arguments
      /// </param>
      public void DoMouseDown( MouseButtonEventArgs _e )
      {
         // Passes this panel as the sender, so callers can feed mouse-down input into OTGp without
         // raising a real event.
         OTGp( this, _e ) ;
      }

      /// <summary>
      /// To execute mouse up event.
      /// </summary>
      /// <param name="_e">
      /// event arguments
      /// </param>
      public void DoMouseUp( MouseButtonEventArgs _e )
      {
         // Same forwarding as DoMouseDown, with the mouse-up handler BTGq and this panel as
         // sender.
         BTGq( this, _e ) ;
      }

      /// <summary>
      /// To execute mouse move event.
      /// </summary>
      /// <param name="_e">
      /// event arguments
      /// </param>
      public void DoMouseMove( MouseEventArgs _e )
      {
         // Forwards mouse-move input to aTGV with this panel as sender.
         aTGV( this, _e ) ;
      }

      /// <summary>
      ///     Performs rendering operations that are specific to this element.
      /// </summary>
      /// <param name="_dc">
      /// drawing context
      /// </param>
      protected override void OnRender( System.Windows.Media.DrawingContext _dc )
      {
         // The outer catch passes any exception from the drawing steps to NotifyPaintException
         // under the "PaintException" label instead of letting it leave OnRender.
         try
         {
            base.OnRender( _dc ) ;
            // Base rendering always happens first. After that, drawing continues only if VTWi's
            // Parent is this exact instance, compared by reference.
            if ( !object.ReferenceEquals( VTWi.Parent, this ) )
               return ;

            if ( __Global.le9SqrAZvawtICLF )
               return ;

            if ( View3D ) return ;

            // The early returns above sit outside this inner try, so they skip vTWw and
            // HourglassRestart. Everything past this point reaches the finally block.
            try
            {
               // Painting proceeds only when wTWh accepts the drawing context. TiledPaint then
               // picks mTWg when false or oTWU when true, so each accepted pass runs exactly one
               // of the two.
               if ( wTWh( _dc ) )
               {
                  if ( !TiledPaint )
                     mTWg() ;
                  else
                     oTWU() ;
               }
            }
            finally
            {
               // Runs whether wTWh returned false, painting finished, or painting threw. vTWw
               // always receives the same context that wTWh was given.
               vTWw( _dc ) ;
               HourglassRestart() ;
            }
         }
         catch ( Exception e )
         {
            NotifyPaintException( "PaintException", e ) ;
         }

      }

      /// <summary>
      ///     Called as single click.
      /// </summary>
      /// <param name="_button">
      /// Mouse button.
      /// </param>
      /// <param name="_shifts">
      /// Modifier keys.
      /// </param>
      /// <param name="_x">
      /// X.
      /// </param>
      /// <param name="_y">
      /// Y.
      /// </param>
      protected internal virtual void OnTapSingle( MouseButton _button, ModifierKeys _shifts,
                                                   double _x, double _y )
      {
         // The routed event is raised only while a single-tap handler is stored in dTI5, which
         // MTGm sets and VTG8 clears.
         if ( dTI5 != null )
            RaiseEvent( new DRAROVEL_TapRoutedEventArgs( ITYg, _button, _shifts, _x, _y ) ) ;
      }

      /// <summary>
      ///     Called as double click.
      /// </summary>
      /// <param name="_button">
      /// Mouse button.
      /// </param>
      /// <param name="_shifts">
      /// Modifier keys.
      /// </param>
      /// <param name="_x">
      /// X.
      /// </param>
      /// <param name="_y">
      /// Y.
      /// </param>
      protected internal virtual void OnTapDouble( MouseButton _button, ModifierKeys _shifts,
                                                  double _x, double _y )
      {
         // The double-tap event cTYU is raised only while GTIp holds a handler, which lTGe sets
         // and PTGQ clears.
         if ( GTIp != null )
            RaiseEvent( new DRAROVEL_TapRoutedEventArgs( cTYU, _button, _shifts, _x, _y ) ) ;
      }

      /// <summary>
      ///     Called as long click.
      /// </summary>
      /// <param name="_button">
      /// Mouse button.
      /// </param>
      /// <param name="_shifts">
      /// Modifier keys.
      /// </param>
      /// <param name="_x">
      /// X.
      /// </param>
      /// <param name="_y">
      /// Y.
      /// </param>
      protected internal virtual void OnTapLong( MouseButton _button, ModifierKeys _shifts,
                                                 double _x, double _y )
      {
         // The long-tap event TTY0 is raised only while hTIV holds a handler, which QTGB sets and
         // uTGi clears.
         if ( hTIV != null )
            RaiseEvent( new DRAROVEL_TapRoutedEventArgs( TTY0, _button, _shifts, _x, _y ) ) ;
      }
      #endregion Public Methods

      #region Event Handlers
      /// <summary>
      /// Initializes per-control state and the overlay host. Each call adds another overlay child
      /// and another SizeChanged subscription, so it is meant to run once per instance.
      /// </summary>
      internal void VTGX(
      )
      {
         DRAROVEL_ViewerWnd
            wnd = this ;
         XTEm = false;
         // kTEi and QTEe both start from the control's PPI.
         kTEi = wnd.PPI;
         QTEe = wnd.PPI;
         // The overlay takes the control's current ActualWidth and ActualHeight. If this runs
         // before layout, both are 0 until NTG5 reacts to a size change.
         yTET = new global::Internal.CachedVisualHost();
         // The CachedVisualHost overlay is added as a child and pinned top-left with no margin, so its
         // coordinates match the control's.
         wnd.Children.Add((UIElement)(yTET as global::Internal.CachedVisualHost));
         (yTET as global::Internal.CachedVisualHost).Width = wnd.ActualWidth;
         (yTET as global::Internal.CachedVisualHost).Height = wnd.ActualHeight;
         (yTET as global::Internal.CachedVisualHost).Margin = new Thickness(0, 0, 0, 0);
         (yTET as global::Internal.CachedVisualHost).HorizontalAlignment = HorizontalAlignment.Left;
         (yTET as global::Internal.CachedVisualHost).VerticalAlignment = VerticalAlignment.Top;
         BTEJ = 75;
         // NTG5 is attached after the overlay exists, so size changes can adjust it.
         this.SizeChanged += new SizeChangedEventHandler(NTG5);
         // aTE3 starts as a rectangle at the origin covering the control's current actual size.
         aTE3 = new Rect(0, 0, wnd.ActualWidth, wnd.ActualHeight);
         TTEQ = new Point(0, 0);
         // HTEK uses the integer System.Drawing.Point, while TTEQ and VTEz use the WPF
         // double-based Point.
         HTEK = new System.Drawing.Point(0, 0);
         VTEz = new Point(0, 0);
         // Three separate renderer contexts are created, so OTEt, XTEo and rTEr never share an
         // instance at start.
         OTEt = new DRAROVEL_RendererContext();
         XTEo = new DRAROVEL_RendererContext();
         rTEr = new DRAROVEL_RendererContext();
         WTY5 = false;
      }

      /// <summary>
      /// Hooks doPaintException to VTWi's paint-exception event, keeps the handler in yTYI and adds
      /// it as a routed handler for MTYo. Calling it twice subscribes doPaintException twice.
      /// </summary>
      internal void dTGR(
                         DRAROVEL_PaintExceptionRoutedEventHandler _handler
                        )
      {
         VTWi.PaintExceptionEvent += new DRAROVEL_PaintExceptionEvent(doPaintException);
         yTYI = _handler;
         this.AddHandler(MTYo, _handler) ;
      }


      internal void qTGP(
                         DRAROVEL_PaintExceptionRoutedEventHandler _handler
                        )
      {
         // A new delegate still removes one matching subscription, because delegate equality
         // compares target and method. yTYI is cleared whichever handler is passed in.
         VTWi.PaintExceptionEvent -= new DRAROVEL_PaintExceptionEvent(doPaintException);
         yTYI = null;
         this.RemoveHandler(MTYo, _handler) ;
      }


      /// <summary>
      /// Pairs VTWi's extent change with doExtentChange and registers the caller's handler for
      /// MTYr, keeping it in YTYC.
      /// </summary>
      internal void KTGt(
                         RoutedEventHandler _handler
                        )
      {
         VTWi.ExtentChangeEvent += new EventHandler(doExtentChange);
         YTYC = _handler;
         this.AddHandler(MTYr, _handler) ;
      }


      internal void BTGo(
                         RoutedEventHandler _handler
                        )
      {
         // Detaches one doExtentChange subscription and the given MTYr handler, and clears YTYC.
         VTWi.ExtentChangeEvent -= new EventHandler(doExtentChange);
         YTYC = null;
         this.RemoveHandler(MTYr, _handler) ;
      }


      internal void ATGr(
                         RoutedEventHandler _handler
                        )
      {
         // Same pattern for visible-extent changes: doVisibleExtentChange on VTWi, the handler in
         // OTYf, routed event ITYH.
         VTWi.VisibleExtentChangeEvent += new EventHandler(doVisibleExtentChange);
         OTYf = _handler;
         this.AddHandler(ITYH, _handler) ;
      }


      internal void ATGH(
                         RoutedEventHandler _handler
                        )
      {
         // Undoes ATGr: one VTWi subscription and the given ITYH handler are removed, and OTYf
         // becomes null.
         VTWi.VisibleExtentChangeEvent -= new EventHandler(doVisibleExtentChange);
         OTYf = null;
         this.RemoveHandler(ITYH, _handler) ;
      }


      internal void KTGA(
                         RoutedEventHandler _handler
                        )
      {
         // Zoom changes on VTWi go to doZoomChange. The caller's handler is stored in yTYx and
         // registered for qTYA.
         VTWi.ZoomChangeEvent += new EventHandler(doZoomChange);
         yTYx = _handler;
         this.AddHandler(qTYA, _handler) ;
      }


      internal void eTGL(
                         RoutedEventHandler _handler
                        )
      {
         // Undoes KTGA for zoom: one subscription and the given qTYA handler are removed, and yTYx
         // is cleared.
         VTWi.ZoomChangeEvent -= new EventHandler(doZoomChange);
         yTYx = null;
         this.RemoveHandler(qTYA, _handler) ;
      }


      internal void KTG6(
                         DRAROVEL_BusyRoutedEventHandler _handler
                        )
      {
         // Hooks doBusy to VTWi.BusyEvent and registers the busy handler for FTYL, keeping it in
         // fTYl.
         VTWi.BusyEvent += new DRAROVEL_BusyEvent(doBusy);
         fTYl = _handler;
         this.AddHandler(FTYL, _handler) ;
      }


      internal void wTGu(
                         DRAROVEL_BusyRoutedEventHandler _handler
                        )
      {
         // Removes one doBusy subscription and the given FTYL handler, and clears fTYl.
         VTWi.BusyEvent -= new DRAROVEL_BusyEvent(doBusy);
         fTYl = null;
         this.RemoveHandler(FTYL, _handler) ;
      }


      internal void GTGJ(
                         DRAROVEL_HelpRoutedEventHandler _handler
                        )
      {
         // Hooks doHelp to VTWi.HelpEvent and registers the handler for iTY6, keeping it in fTYk.
         VTWi.HelpEvent += new DRAROVEL_HelpEvent(doHelp);
         fTYk = _handler;
         this.AddHandler(iTY6, _handler) ;
      }


      internal void FTGd(
                         DRAROVEL_HelpRoutedEventHandler _handler
                        )
      {
         VTWi.HelpEvent -= new DRAROVEL_HelpEvent(doHelp);
         fTYk = null;
         this.RemoveHandler(iTY6, _handler) ;
      }


      internal void VTGy(
                         DRAROVEL_LayerRoutedEventHandler _handler
                        )
      {
         // Layer additions on VTWi go to doLayerAdd. The handler is kept in ETYZ and registered
         // for pTYu.
         VTWi.LayerAddEvent += new DRAROVEL_LayerEvent(doLayerAdd);
         ETYZ = _handler;
         this.AddHandler(pTYu, _handler) ;
      }


      internal void fTGG(
                         DRAROVEL_LayerRoutedEventHandler _handler
                        )
      {
         VTWi.LayerAddEvent -= new DRAROVEL_LayerEvent(doLayerAdd);
         ETYZ = null;
         this.RemoveHandler(pTYu, _handler) ;
      }


      internal void zTGW(
                         DRAROVEL_LayerRoutedEventHandler _handler
                        )
      {
         // Layer deletions use a separate pair: doLayerDelete on VTWi, the handler in VTYh, routed
         // event QTYJ.
         VTWi.LayerDeleteEvent += new DRAROVEL_LayerEvent(doLayerDelete);
         VTYh = _handler;
         this.AddHandler(QTYJ, _handler) ;
      }


      internal void JTGE(
                         DRAROVEL_LayerRoutedEventHandler _handler
                        )
      {
         VTWi.LayerDeleteEvent -= new DRAROVEL_LayerEvent(doLayerDelete);
         VTYh = null;
         this.RemoveHandler(QTYJ, _handler) ;
      }


      internal void zTGY(
                         DRAROVEL_TemplateProducerRoutedEventHandler _handler
                        )
      {
         // VTWi.PasswordEvent is forwarded through doTemplateProducer. The handler is kept in STYw
         // and registered for hTYd.
         VTWi.PasswordEvent += new DRAROVEL_TemplateProducerEvent(doTemplateProducer);
         STYw = _handler;
         this.AddHandler(hTYd, _handler) ;
      }


      internal void JTGI(
                         DRAROVEL_TemplateProducerRoutedEventHandler _handler
                        )
      {
         VTWi.PasswordEvent -= new DRAROVEL_TemplateProducerEvent(doTemplateProducer);
         STYw = null;
         this.RemoveHandler(hTYd, _handler) ;
      }


      internal void cTGC(
                         RoutedEventHandler _handler
                        )
      {
         // Project opening on VTWi goes to jTy9. The handler is kept in tTYn and registered for
         // YTYy.
         VTWi.ProjectOpenEvent += new EventHandler(jTy9);
         tTYn = _handler;
         this.AddHandler(YTYy, _handler) ;
      }


      internal void wTGf(
                         RoutedEventHandler _handler
                        )
      {
         VTWi.ProjectOpenEvent -= new EventHandler(jTy9);
         tTYn = null;
         this.RemoveHandler(YTYy, _handler) ;
      }


      internal void bTGx(
                         RoutedEventHandler _handler
                        )
      {
         // Project closing on VTWi goes to vTyj. The handler is kept in QTY4 and registered for
         // TTYG.
         VTWi.ProjectCloseEvent += new EventHandler(vTyj);
         QTY4 = _handler;
         this.AddHandler(TTYG, _handler) ;
      }


      internal void ETGl(
                         RoutedEventHandler _handler
                        )
      {
         VTWi.ProjectCloseEvent -= new EventHandler(vTyj);
         QTY4 = null;
         this.RemoveHandler(TTYG, _handler) ;
      }


      internal void qTGk(
                         DRAROVEL_EditorSnapPointRoutedEventHandler _handler
                        )
      {
         // Snap-point events on VTWi go to doEditorSnapPoint. The handler is kept in hTY9 and
         // registered for gTYW.
         VTWi.EditorSnapPointEvent += new DRAROVEL_EditorSnapPointEvent(doEditorSnapPoint);
         hTY9 = _handler;
         this.AddHandler(gTYW, _handler) ;
      }


      internal void KTGZ(
                         DRAROVEL_EditorSnapPointRoutedEventHandler _handler
                        )
      {
         VTWi.EditorSnapPointEvent -= new DRAROVEL_EditorSnapPointEvent(doEditorSnapPoint);
         hTY9 = null;
         this.RemoveHandler(gTYW, _handler) ;
      }


      internal void nTGh(
                         DRAROVEL_EditorPointChangeRoutedEventHandler _handler
                        )
      {
         // Point changes on VTWi go to doEditorPointChange. The handler is kept in HTYj and
         // registered for GTYE.
         VTWi.EditorPointChangeEvent += new DRAROVEL_EditorPointChangeEvent(doEditorPointChange);
         HTYj = _handler;
         this.AddHandler(GTYE, _handler) ;
      }


      internal void STGw(
                         DRAROVEL_EditorPointChangeRoutedEventHandler _handler
                        )
      {
         VTWi.EditorPointChangeEvent -= new DRAROVEL_EditorPointChangeEvent(doEditorPointChange);
         HTYj = null;
         this.RemoveHandler(GTYE, _handler) ;
      }


      internal void sTGn(
                         DRAROVEL_EditorPointEditingRoutedEventHandler _handler
                        )
      {
         // VTWi's point-move event is forwarded through doEditorPointMove. The handler is kept in
         // aTYM and registered for xTYY.
         VTWi.EditorPointMoveEvent += new DRAROVEL_EditorPointMoveEvent(doEditorPointMove);
         aTYM = _handler;
         this.AddHandler(xTYY, _handler) ;
      }


      internal void HTG4(
                         DRAROVEL_EditorPointEditingRoutedEventHandler _handler
                        )
      {
         VTWi.EditorPointMoveEvent -= new DRAROVEL_EditorPointMoveEvent(doEditorPointMove);
         aTYM = null;
         this.RemoveHandler(xTYY, _handler) ;
      }

      /// <summary>
      /// From here on the pairs touch no VTWi event. They only store the handler in a field and add
      /// or remove it as a routed handler on this element.
      /// </summary>
      internal void TTG9(
                         DRAROVEL_PaintRoutedEventHandler _handler
                        )
      {
         // MTYB holds the handler for the paint event DTYa, and kTGj clears it.
         MTYB = _handler;
         this.AddHandler(DTYa, _handler) ;
      }


      internal void kTGj(
                         DRAROVEL_PaintRoutedEventHandler _handler
                        )
      {
         MTYB = null;
         this.RemoveHandler(DTYa, _handler) ;
      }


      internal void xTGM(
                         DRAROVEL_RendererRoutedEventHandler _handler
                        )
      {
         // KTYi holds the renderer handler for bTY7, and VTGa clears it.
         KTYi = _handler;
         this.AddHandler(bTY7, _handler) ;
      }


      internal void VTGa(
                         DRAROVEL_RendererRoutedEventHandler _handler
                        )
      {
         KTYi = null;
         this.RemoveHandler(bTY7, _handler) ;
      }


      internal void NTG7(
                         DRAROVEL_PaintRoutedEventHandler _handler
                        )
      {
         // qTYe holds the second paint handler, routed as DTYD.
         qTYe = _handler;
         this.AddHandler(DTYD, _handler) ;
      }


      internal void TTGD(
                         DRAROVEL_PaintRoutedEventHandler _handler
                        )
      {
         qTYe = null;
         this.RemoveHandler(DTYD, _handler) ;
      }


      internal void bTG2(
                         DRAROVEL_RendererRoutedEventHandler _handler
                        )
      {
         // kTYQ holds the renderer handler for xTY2, and XTGF clears it.
         kTYQ = _handler;
         this.AddHandler(xTY2, _handler) ;
      }


      internal void XTGF(
                         DRAROVEL_RendererRoutedEventHandler _handler
                        )
      {
         kTYQ = null;
         this.RemoveHandler(xTY2, _handler) ;
      }


      internal void wTGv(
                         DRAROVEL_RendererRoutedEventHandler _handler
                        )
      {
         // ITYK holds the renderer handler for pTYF, and KTGs clears it.
         ITYK = _handler;
         this.AddHandler(pTYF, _handler) ;
      }


      internal void KTGs(
                         DRAROVEL_RendererRoutedEventHandler _handler
                        )
      {
         ITYK = null;
         this.RemoveHandler(pTYF, _handler) ;
      }


      internal void rTGg(
                         DRAROVEL_RendererRoutedEventHandler _handler
                        )
      {
         // OTYz holds the renderer handler for pTYv, and BTGU clears it.
         OTYz = _handler;
         this.AddHandler(pTYv, _handler) ;
      }


      internal void BTGU(
                         DRAROVEL_RendererRoutedEventHandler _handler
                        )
      {
         OTYz = null;
         this.RemoveHandler(pTYv, _handler) ;
      }


      internal void DTG0(
                         DRAROVEL_RendererRoutedEventHandler _handler
                        )
      {
         // yTIb holds the renderer handler for kTYs, and zTG3 clears it.
         yTIb = _handler;
         this.AddHandler(kTYs, _handler) ;
      }


      internal void zTG3(
                         DRAROVEL_RendererRoutedEventHandler _handler
                        )
      {
         yTIb = null;
         this.RemoveHandler(kTYs, _handler) ;
      }


      internal void MTGm(
                         DRAROVEL_TapRoutedEventHandler _handler
                        )
      {
         // Setting dTI5 enables OnTapSingle to raise ITYg. Adding a second handler replaces the
         // field but leaves both routed handlers attached.
         dTI5 = _handler;
         this.AddHandler(ITYg, _handler) ;
      }


      internal void VTG8(
                         DRAROVEL_TapRoutedEventHandler _handler
                        )
      {
         // Clearing dTI5 stops OnTapSingle from raising ITYg even if other ITYg handlers remain
         // attached.
         dTI5 = null;
         this.RemoveHandler(ITYg, _handler) ;
      }


      internal void QTGB(
                         DRAROVEL_TapRoutedEventHandler _handler
                        )
      {
         // Setting hTIV enables OnTapLong to raise TTY0.
         hTIV = _handler;
         this.AddHandler(TTY0, _handler) ;
      }


      internal void uTGi(
                         DRAROVEL_TapRoutedEventHandler _handler
                        )
      {
         hTIV = null;
         this.RemoveHandler(TTY0, _handler) ;
      }


      internal void lTGe(
                         DRAROVEL_TapRoutedEventHandler _handler
                        )
      {
         // Setting GTIp enables OnTapDouble to raise cTYU.
         GTIp = _handler;
         this.AddHandler(cTYU, _handler) ;
      }


      internal void PTGQ(
                         DRAROVEL_TapRoutedEventHandler _handler
                        )
      {
         GTIp = null;
         this.RemoveHandler(cTYU, _handler) ;
      }


      internal void pTGK(
                         RoutedEventHandler _handler
                        )
      {
         // aTIq keeps the plain routed handler for gTY3, and sTGz clears it.
         aTIq = _handler;
         this.AddHandler(gTY3, _handler) ;
      }


      internal void sTGz(
                         RoutedEventHandler _handler
                        )
      {
         aTIq = null;
         this.RemoveHandler(gTY3, _handler) ;
      }


      internal void cTWb(
                         RoutedEventHandler _handler
                        )
      {
         // TTIN keeps the plain routed handler for kTYm, and cTW5 clears it.
         TTIN = _handler;
         this.AddHandler(kTYm, _handler) ;
      }


      internal void cTW5(
                         RoutedEventHandler _handler
                        )
      {
         TTIN = null;
         this.RemoveHandler(kTYm, _handler) ;
      }


      internal void rTWp(
                         DRAROVEL_RendererRoutedEventHandler _handler
                        )
      {
         // wTIT keeps the renderer handler for jTY8, and ATWV clears it and removes the given
         // handler.
         wTIT = _handler;
         this.AddHandler(jTY8, _handler) ;
      }


      internal void ATWV(
                         DRAROVEL_RendererRoutedEventHandler _handler
                        )
      {
         wTIT = null;
         this.RemoveHandler(jTY8, _handler) ;
      }

      #endregion Event Handlers
   }
}
