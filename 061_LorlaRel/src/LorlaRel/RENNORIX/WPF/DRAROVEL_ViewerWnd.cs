/*
 * A WPF Panel that hosts a map viewer: it builds a DRAROVEL_Viewer with itself as parent and
 * forwards nearly every IGIS_Viewer call to it. The constructor sets shared globals only when they
 * are still unset. It then picks a renderer by trying SkiaSharp, then SharpDX, then the WinForms
 * renderer, and creates the drawing, basemap and graticule helpers. Outside design mode it obtains
 * its routed events, and it hooks size, mouse, touch and manipulation input last. Screen and map
 * coordinate conversions go through oHelper when the viewer's parent is this type and neither a
 * paint nor a lock is active, and through the viewer otherwise. Close and FullExtent first call
 * SynchronizePaint and do nothing when it returns false, while 2D viewport moves go through the
 * helper's drag, animation and delayed update.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows ;
using System.Windows.Controls ;
using System.Windows.Input;
using System.Windows.Interop;

using System.Management ;
using System.Runtime.CompilerServices ;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using LorlaRel.RENNORIX.WPF ;

#region DRAROVEL_ViewerWnd

namespace LorlaRel.RENNORIX.WPF {
    /// <summary>
    /// Visual control for displaying map viewer.
    /// </summary>
    public partial class DRAROVEL_ViewerWnd : Panel,
                                  LorlaRel.RENNORIX.IGIS_Viewer,
                                  LorlaRel.RENNORIX.IGIS_ViewerParent,
                                  LorlaRel.RENNORIX.IGIS_ViewerWnd
    {

        #region  constructors

        /// <summary>
        /// Standard Constructor
        /// </summary>
        public DRAROVEL_ViewerWnd()
            : base()
        {
          // Called first in the constructor, before any of the global settings below are read or
          // assigned.
          Internal.Initializer.Init();

          // ctx starts as the default value of ViewerInitContext and is passed by reference to
          // both renderer factories and to every obtainRoutedEvent call. Its events field is
          // filled only in the non-design branch, and that happens before the first lookup.
          DRAROVEL_ViewerWnd.ViewerInitContext ctx = default( DRAROVEL_ViewerWnd.ViewerInitContext ) ;

          // The design-mode flag is stored in a global rather than on this instance, so every
          // reader of __Global.DesignMode sees the value set by the most recently constructed
          // control. Below it decides whether routed events are obtained at all.
          LorlaRel.RENNORIX.__Global.DesignMode = DesignerProperties.GetIsInDesignMode( this ) ;

          // String localization runs before any viewer or helper is created.
          LorlaRel.RENNORIX.__Global.SelfLocalizeStrings();

          // Assigned only when still null, so the first control constructed sets the bitmap
          // factory. Later controls, or a factory set by other code beforehand, are left
          // untouched.
          if( LorlaRel.RENNORIX.__Global.NativeBitmapFactory == null ){
            LorlaRel.RENNORIX.__Global.NativeBitmapFactory = DRAROVEL_Utils.GisBitmapFactoryUniversal();
          }

          // Same rule as the bitmap factory: a timer helper already present in the global is kept,
          // and the WinForms timer factory is only a default.
          if( LorlaRel.RTL.__Global.TimerHelper == null ){
            LorlaRel.RTL.__Global.TimerHelper = new DRAROVEL_TimerFactoryWinForms() ;
          }

          // The viewer receives this control as its IGIS_ViewerParent. Almost every public method
          // below simply forwards to oViewer, so it must exist before any of them can be used.
          oViewer = new DRAROVEL_Viewer( this as IGIS_ViewerParent ) ;
          // The control starts with no external parent, no pending update and no pending object.
          oExternalParent = null ;
          bUpdatePending = false ;
          oPendingObject = null ;

          // Renderers are registered here so that the IsRegistered checks below can find them by
          // name. oRenderer is cleared so that each later step can test it for null.
          LorlaRel.RENNORIX.__Global.SelfRegisterRenderers() ;
          oRenderer = null ;
		  // Renderer choice runs in order: SkiaSharp, then SharpDX, then WinForms. When creating a
		  // renderer throws, its name is removed from the renderer manager, so controls
		  // constructed later treat it as unregistered and skip it. For example, if SkiaSharp
		  // creation throws, SkiaSharp is unregistered and SharpDX is tried. If SharpDX is not
		  // registered either, oRenderer is still null and the WinForms renderer is used.
		  try
		  {
			  if (LorlaRel.RENNORIX.__Global.RendererManager().IsRegistered("DRAROVEL_RendererSkiaSharp"))
			  {
				oRenderer = CreateRendererSkiaSharp( ref ctx ) ;
			  }
		  }
		  catch( System.Exception )
		  {
        // The failed renderer is dropped from the shared manager, not just from this control, and
        // oRenderer is reset so the null check that follows moves on to SharpDX.
        LorlaRel.RENNORIX.__Global.RendererManager().Remove("DRAROVEL_RendererSkiaSharp");
			  oRenderer = null;
		  }
		  // Reached with null when SkiaSharp was not registered, when its factory returned null,
		  // or when it threw.
		  if( oRenderer == null )
        {
			try
			{
			   // SharpDX is tried only when it is registered; a throw here also unregisters it
			   // globally.
			   if (LorlaRel.RENNORIX.__Global.RendererManager().IsRegistered("DRAROVEL_RendererSharpDX"))
			   {
				 oRenderer = CreateRendererSharpDX( ref ctx ) ;
			   }
			}
			catch( System.Exception )
			{
          LorlaRel.RENNORIX.__Global.RendererManager().Remove("DRAROVEL_RendererSharpDX");
				oRenderer = null;
			}
        }

          // This last fallback needs no registration check, so oRenderer is never null once the
          // constructor passes this point.
          if ( oRenderer == null )
          {
              oRenderer = new LorlaRel.RENNORIX.WinForms.DRAROVEL_RendererWinForms();
          }

          // A separate WPF renderer is created alongside whichever renderer was chosen above.
          oWpfRenderer = new DRAROVEL_RendererWPF() ;
          // The helper receives the viewer together with btHelper_Run, btHelper_Return and
          // btHelper_Tap, wrapped in its run, synchronize and simple delegate types. Coordinate
          // conversions, drags and full-extent calls below all go through this helper.
          oHelper = new DRAROVEL_ViewerWndHelper(
                        oViewer,
                        new DRAROVEL_ViewerWndHelperRunEvent( btHelper_Run ),
                        new DRAROVEL_ViewerWndHelperSynchronizeEvent( btHelper_Return ),
                        new DRAROVEL_ViewerWndHelperSimpleEvent( btHelper_Tap )
                        ) ;

          // The basemap helper sees this control through IGIS_Viewer and gets its own WinForms
          // viewer bitmap.
          oBasemapHelper     = new DRAROVEL_BasemapHelper(
                                 this as IGIS_Viewer,
                                 new LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp()
                               );
          // No update thread exists at construction. ReParentLock and ReParentUnlock test it for
          // null before suspending or continuing it.
          oUpdateThread      = null;
          bUpdateThreadActive = false;
          oGraticuleHelper   = new DRAROVEL_GraticuleHelper(oViewer);
          // oGraticule and oGraticuleHelper refer to the same object, so changes made through
          // either one are visible through the other.
          oGraticule         = oGraticuleHelper ;
          // All five status flags start cleared.
          bStatus1           = false;
          bStatus2           = false;
          bStatus3           = false;
          bStatus4           = false;
          bStatus5           = false ;

          // In design mode the routed event fields listed here are set to null, so nothing is
          // looked up in or registered with the EventManager while a designer hosts the control.
          if( LorlaRel.RENNORIX.__Global.DesignMode )
          {
            evPaintException       = null ;
            evExtentChange         = null ;
            evVisibleExtentChange  = null ;
            evZoomChange           = null ;
            evBusy                 = null ;
            evHelp                 = null ;
            evLayerAdd             = null ;
            evLayerDelete          = null ;
            evPassword             = null ;
            evProjectOpen          = null ;
            evProjectClose         = null ;
            evEditorSnapPoint      = null ;
            evEditorPointChange    = null ;
            evEditorPointMove      = null ;
            evBeforePaint          = null ;
            evAfterPaint           = null ;
            evBeforeUpdate         = null ;
            evAfterUpdate          = null ;
            evUpdate               = null ;
            evTapSimple            = null ;
            evTapDouble            = null ;
            evTapLong              = null ;
            evModeChange           = null ;
            evEditorChange         = null ;
            evPaintExtra           = null ;
          }
          else
          {
            // Collects the routed events already registered for this owner type. obtainRoutedEvent
            // searches this list, so a second instance reuses existing events instead of
            // registering a name again, which WPF's EventManager rejects for the same owner type.
            ctx.events = EventManager.GetRoutedEventsForOwner( typeof( DRAROVEL_ViewerWnd ) ) ;

            // Each call pairs an event name with the delegate type its handlers must have. The
            // name is what FindEvent matches, so changing a name here registers a new routed event
            // under that name.
            evPaintException       = obtainRoutedEvent( ref ctx, "PaintExceptionEvent",
                                       typeof( DRAROVEL_PaintExceptionRoutedEventHandler ) ) ;
            evExtentChange         = obtainRoutedEvent( ref ctx, "ExtentChangeEvent",
                                       typeof( RoutedEventHandler ) ) ;
            evVisibleExtentChange  = obtainRoutedEvent( ref ctx, "VisibleExtentChangeEvent",
                                       typeof( RoutedEventHandler ) ) ;
            evZoomChange           = obtainRoutedEvent( ref ctx, "ZoomChangeEvent",
                                       typeof( RoutedEventHandler ) ) ;
            evBusy                 = obtainRoutedEvent( ref ctx, "BusyEvent",
                                       typeof( DRAROVEL_BusyRoutedEventHandler ) ) ;
            evHelp                 = obtainRoutedEvent( ref ctx, "HelpEvent",
                                       typeof( DRAROVEL_HelpRoutedEventHandler ) ) ;
            evLayerAdd             = obtainRoutedEvent( ref ctx, "LayerAddEvent",
                                       typeof( DRAROVEL_LayerRoutedEventHandler ) ) ;
            evLayerDelete          = obtainRoutedEvent( ref ctx, "LayerDeleteEvent",
                                       typeof( DRAROVEL_LayerRoutedEventHandler ) ) ;
            evPassword             = obtainRoutedEvent( ref ctx, "PasswordEvent",
                                       typeof( DRAROVEL_TemplateProducerRoutedEventHandler ) ) ;
            evProjectOpen          = obtainRoutedEvent( ref ctx, "ProjectOpenEvent",
                                       typeof( RoutedEventHandler ) ) ;
            evProjectClose         = obtainRoutedEvent( ref ctx, "ProjectCloseEvent",
                                       typeof( RoutedEventHandler ) ) ;
            evEditorSnapPoint      = obtainRoutedEvent( ref ctx, "EditorSnapPointEvent",
                                       typeof( DRAROVEL_EditorSnapPointRoutedEventHandler ) ) ;
            evEditorPointChange    = obtainRoutedEvent( ref ctx, "EditorPointChangeEvent",
                                       typeof( DRAROVEL_EditorPointChangeRoutedEventHandler ) ) ;
            evEditorPointMove      = obtainRoutedEvent( ref ctx, "EditorPointMoveEvent",
                                       typeof( DRAROVEL_EditorPointEditingRoutedEventHandler ) ) ;
            evBeforePaint          = obtainRoutedEvent( ref ctx, "BeforePaintEvent",
                                       typeof( DRAROVEL_PaintRoutedEventHandler ) ) ;
            // The renderer variants of the paint events use the renderer handler type, while
            // BeforePaint and AfterPaint use the paint handler type.
            evBeforePaintRenderer  = obtainRoutedEvent( ref ctx, "BeforePaintRendererEvent",
                                       typeof( DRAROVEL_RendererRoutedEventHandler ) ) ;
            evAfterPaint           = obtainRoutedEvent( ref ctx, "AfterPaintEvent",
                                       typeof( DRAROVEL_PaintRoutedEventHandler ) ) ;
            evAfterPaintRenderer   = obtainRoutedEvent( ref ctx, "AfterPaintRendererEvent",
                                       typeof( DRAROVEL_RendererRoutedEventHandler ) ) ;
            // The update events and PaintExtra below all share
            // DRAROVEL_RendererRoutedEventHandler.
            evBeforeUpdate         = obtainRoutedEvent( ref ctx, "BeforeUpdateEvent",
                                       typeof( DRAROVEL_RendererRoutedEventHandler ) ) ;
            evAfterUpdate          = obtainRoutedEvent( ref ctx, "AfterUpdateEvent",
                                       typeof( DRAROVEL_RendererRoutedEventHandler ) ) ;
            evUpdate               = obtainRoutedEvent( ref ctx, "UpdateEvent",
                                       typeof( DRAROVEL_RendererRoutedEventHandler ) ) ;
            evTapSimple            = obtainRoutedEvent( ref ctx, "TapSimpleEvent",
                                       typeof( DRAROVEL_TapRoutedEventHandler ) ) ;
            evTapDouble            = obtainRoutedEvent( ref ctx, "TapDoubleEvent",
                                       typeof( DRAROVEL_TapRoutedEventHandler ) ) ;
            evTapLong              = obtainRoutedEvent( ref ctx, "TapLongEvent",
                                       typeof( DRAROVEL_TapRoutedEventHandler ) ) ;
            evModeChange           = obtainRoutedEvent( ref ctx, "ModeChangeEvent",
                                       typeof( RoutedEventHandler ) ) ;
            evEditorChange         = obtainRoutedEvent( ref ctx, "EditorChangeEvent",
                                       typeof( RoutedEventHandler ) ) ;
            evPaintExtra           = obtainRoutedEvent( ref ctx, "PaintExtraEvent",
                                       typeof( DRAROVEL_RendererRoutedEventHandler ) ) ;
          }

          // The numbered fields handler01 to handler25 all start as null.
          handler01          = null ;
          handler02          = null ;
          handler03          = null ;
          handler04          = null ;
          handler05          = null ;
          handler06          = null ;
          handler07          = null ;
          handler08          = null ;
          handler09          = null ;
          handler10          = null ;
          handler11          = null ;
          handler12          = null ;
          handler13          = null ;
          handler14          = null ;
          handler04          = null ;
          handler15          = null ;
          handler16          = null ;
          handler17          = null ;
          handler18          = null ;
          handler19          = null ;
          handler20          = null ;
          handler21          = null ;
          handler22          = null ;
          handler23          = null ;
          handler24          = null ;
          handler25          = null ;

          // Size and mouse input are routed to NTG5, OTGp, aTGV and BTGq. They are attached once
          // per instance, here in the constructor.
          this.SizeChanged   += new SizeChangedEventHandler(NTG5) ;
          this.MouseDown     += new MouseButtonEventHandler(OTGp) ;
          this.MouseMove     += new MouseEventHandler(aTGV) ;
          this.MouseUp       += new MouseButtonEventHandler(BTGq) ;
          // Defaults: the system window color as background, Select as the starting mode, the left
          // button as the mode button, the mode flag cleared and incremental painting on.
          BackgroundColor    = System.Windows.SystemColors.WindowColor ;
          currentMode        = DRAROVEL_ViewerMode.Select ;
          modeMouseButton    = MouseButton.Left ;
          bModeFlag          = false ;
          IncrementalPaint   = true ;
          // Every cursor field starts as the arrow cursor.
          cursor1            = Cursors.Arrow  ;
          cursor2            = Cursors.Arrow  ;
          cursor3            = Cursors.Arrow  ;
          cursor4            = Cursors.Arrow  ;
          cursor5            = Cursors.Arrow ;
          cursor6            = Cursors.Arrow ;
          cursor7            = Cursors.Arrow ;
          cursor8            = Cursors.Arrow ;
          cursor9            = Cursors.Arrow ;
          cursor10           = Cursors.Arrow ;
          cursor11           = Cursors.Arrow ;
          cursor3            = Cursors.Arrow  ;
          cursor1            = Cursors.Arrow  ;
          // Touch down and touch up are routed to rTGN and DTGT.
          this.TouchDown     += new EventHandler<System.Windows.Input.TouchEventArgs>(rTGN) ;
          this.TouchUp       += new EventHandler<System.Windows.Input.TouchEventArgs>(DTGT) ;
          // enableManipulation is called before the four manipulation handlers are attached.
          enableManipulation();
          this.ManipulationStarting    += new EventHandler<System.Windows.Input.ManipulationStartingEventArgs>(BTGc);
          this.ManipulationStarted     += new EventHandler<System.Windows.Input.ManipulationStartedEventArgs> (MTG1);
          this.ManipulationDelta       += new EventHandler<System.Windows.Input.ManipulationDeltaEventArgs>   (TTGS);
          this.ManipulationCompleted   += new EventHandler<System.Windows.Input.ManipulationCompletedEventArgs>(aTGO);
          // Set last, only after every field, helper, event and handler above has been assigned.
          bInitialized       = true ;

        }

        /// <summary>
        /// Returns the routed event with the given name for this type, registering it with bubble
        /// routing only when FindEvent does not find it in the context. Constructing several
        /// controls therefore reuses one RoutedEvent per name.
        /// </summary>
        private RoutedEvent obtainRoutedEvent(
          ref DRAROVEL_ViewerWnd.ViewerInitContext         _ctx,
          string                          _name,
          Type                            _handlerType
        )
        {
          // FindEvent searches the context's event list for the name and yields null when it is
          // not there. Only then is the event registered, with bubble routing and this type as
          // owner. For example, the first control registers ZoomChangeEvent. A second control
          // finds it in ctx.events and returns that same RoutedEvent.
          RoutedEvent res = FindEvent( ref _ctx, _name ) ;
          if( res == null )
            res = EventManager.RegisterRoutedEvent( _name,
                                                    RoutingStrategy.Bubble,
                                                    _handlerType,
                                                    typeof( DRAROVEL_ViewerWnd )
                                                  ) ;
          return res ;
        }

        /// <inheritdoc/>
        public long ChangeHash()
        {
         // The hash comes straight from the viewer; this control adds nothing to it.
         long retValue = oViewer.ChangeHash();
         return retValue ;
        }

        /// <inheritdoc/>
        public void Subscribe(
          IGIS_Subscribe _control
        )
        {
          // Subscription, unsubscription and notification all go through the viewer, so
          // subscribers attached here are held by oViewer.
          oViewer.Subscribe(
           _control
         ) ;

        }

        /// <inheritdoc/>
        public void UnSubscribe(
          IGIS_Subscribe _control
        )
        {
          oViewer.UnSubscribe(
           _control
         ) ;

        }

        /// <inheritdoc/>
        public void NotifySubscribers(
          int    _event  ,
          object _context
        )
        {
          oViewer.NotifySubscribers(
           _event,
           _context
         ) ;

        }

        /// <inheritdoc/>
        public bool NotifyPaintException(
          string       _message,
          Exception    _exception
        )
        {
         // The result is whatever the viewer reports for the message and exception.
         bool retValue = oViewer.NotifyPaintException(
          _message,
          _exception
         ) ;
         return retValue ;
        }

        /// <inheritdoc/>
        public void Lock()
        {
          // Lock and both Unlock overloads forward to the viewer. IsLocked, which gates the
          // coordinate conversions below, is therefore decided by the viewer's lock state as seen
          // from this control.
          oViewer.Lock(
         ) ;

        }

        /// <inheritdoc/>
        public void Unlock()
        {
          oViewer.Unlock(
         ) ;

        }

        /// <inheritdoc/>
        public void Unlock(
          bool  _redraw
        )
        {
          // The _redraw flag is passed through unchanged.
          oViewer.Unlock(
           _redraw
         ) ;

        }

        /// <inheritdoc/>
        public void Interrupt()
        {
          // Interrupt and Interrupted both query or change the viewer's own state.
          oViewer.Interrupt(
         ) ;

        }

        /// <inheritdoc/>
        public bool Interrupted()
        {
         bool retValue = oViewer.Interrupted(
         ) ;
         return retValue ;
        }

        /// <inheritdoc/>
        public bool HourglassActive()
        {
         // The hourglass calls forward one to one to the viewer.
         bool retValue = oViewer.HourglassActive(
         ) ;
         return retValue ;
        }

        /// <inheritdoc/>
        public void HourglassPrepare()
        {
          oViewer.HourglassPrepare(
         ) ;

        }

        /// <inheritdoc/>
        public void HourglassRelease()
        {
          oViewer.HourglassRelease(
         ) ;

        }

        /// <inheritdoc/>
        public bool HourglassShake()
        {
         bool retValue = oViewer.HourglassShake(
         ) ;
         return retValue ;
        }

        /// <inheritdoc/>
        public void HourglassRestart()
        {
          oViewer.HourglassRestart(
         ) ;

        }

        /// <inheritdoc/>
        public void BusyPrepare(
          Object _sender,
          string _text
        )
        {
          // The busy calls pass their sender, text and progress through to the viewer.
          oViewer.BusyPrepare(
           _sender,
           _text
         ) ;

        }

        /// <inheritdoc/>
        public void BusyRelease(
          Object _sender
        )
        {
          oViewer.BusyRelease(
           _sender
         ) ;

        }

        /// <inheritdoc/>
        public void BusyShake(
          Object _sender,
          Int64  _pos,
          Int64  _end,
          ref bool  _abort
        )
        {
          // _abort is passed by reference, so a value the viewer writes is visible to the caller
          // after the call returns.
          oViewer.BusyShake(
           _sender,
           _pos,
           _end,
           ref _abort
         ) ;

        }

        /// <inheritdoc/>
        public void RaiseBusyEvent(
          Object              _sender,
          DRAROVEL_BusyEventArgs  _e
        )
        {
          // Busy and help events are raised through the viewer rather than through the routed
          // events obtained in the constructor.
          oViewer.RaiseBusyEvent(
           _sender,
           _e
         ) ;

        }

        /// <inheritdoc/>
        public void RaiseHelpEvent(
          Object              _sender,
          DRAROVEL_HelpEventArgs  _e
        )
        {
          oViewer.RaiseHelpEvent(
           _sender,
           _e
         ) ;

        }

        /// <inheritdoc/>
        public DRAROVEL_BusyEvent AssignedBusyEvent(
        )
        {
          // Returns the busy delegate as the viewer reports it.
          DRAROVEL_BusyEvent retValue = oViewer.AssignedBusyEvent(
         ) ;
         return retValue ;
        }

        /// <inheritdoc/>
        public DRAROVEL_HelpEvent AssignedHelpEvent(
        )
        {
          DRAROVEL_HelpEvent retValue = oViewer.AssignedHelpEvent(
         ) ;
         return retValue ;
        }

        /// <inheritdoc/>
        public object StorePaintState()
        {
         // The state object is opaque here and is handed back to RestorePaintState by reference.
         object retValue = oViewer.StorePaintState(
         ) ;
         return retValue ;
        }

        /// <inheritdoc/>
        public void RestorePaintState(
          ref Object _state
        )
        {
          oViewer.RestorePaintState(
           ref _state
         ) ;

        }

        /// <inheritdoc/>
        public void BeginPaintInternal()
        {
          // BeginPaintInternal and EndPaintInternal forward to the viewer. Like the lock methods,
          // they can change the InPaint state that the conversion methods test.
          oViewer.BeginPaintInternal(
         ) ;

        }

        /// <inheritdoc/>
        public void EndPaintInternal()
        {
          oViewer.EndPaintInternal(
         ) ;

        }

        /// <inheritdoc/>
        public bool SynchronizePaint(
          bool _interrupt
        )
        {
         // Close passes false and FullExtent passes true; both stop when this returns false.
         bool retValue = oViewer.SynchronizePaint(
           _interrupt
         ) ;
         return retValue ;
        }

        /// <inheritdoc/>
        public void ReParentLock()
        {
          // The viewer is locked before the update thread, if any, is suspended. ReParentUnlock
          // reverses this: it unlocks the viewer first and then continues the thread, so the two
          // calls are meant to be used as a pair.
          oViewer.ReParentLock(
         ) ;
          if ( oUpdateThread != null )
            oUpdateThread.Suspend( true ) ;

        }

        /// <inheritdoc/>
        public void ReParentUnlock()
        {
          oViewer.ReParentUnlock(
         ) ;
          if ( oUpdateThread != null )
            oUpdateThread.Continue() ;

        }

        /// <inheritdoc/>
        public IGIS_ViewerParent ReParent(
          IGIS_ViewerParent _parent
        )
        {
         // Unlike ReParentLock and ReParentUnlock, this does not touch the update thread.
         IGIS_ViewerParent retValue = oViewer.ReParent(
           _parent
         ) ;
         return retValue ;
        }

        /// <inheritdoc/>
        public IGIS_Viewer AttachLayer(
          DRAROVEL_LayerAbstract _layer
        )
        {
         // Returns the viewer that oViewer reports, not necessarily this control.
         IGIS_Viewer retValue = oViewer.AttachLayer(
           _layer
         ) ;
         return retValue ;
        }

        /// <inheritdoc/>
        public void Open(
          string _path
        )
        {
          // Both Open overloads forward their path, and the strict flag when given.
          oViewer.Open(
           _path
         ) ;

        }

        /// <inheritdoc/>
        public void Open(
          string _path  ,
          bool   _strict
        )
        {
          oViewer.Open(
           _path  ,
           _strict
         ) ;

        }

        /// <inheritdoc/>
        public void OpenEx(
          DRAROVEL_ConfigAbstract _configFile,
          string              _path
        )
        {
          // Both OpenEx overloads take a config object and pass it to the viewer together with the
          // path.
          oViewer.OpenEx(
           _configFile,
           _path
         ) ;

        }

        /// <inheritdoc/>
        public void OpenEx(
          DRAROVEL_ConfigAbstract _configFile,
          string              _path    ,
          bool                _strict
        )
        {
          oViewer.OpenEx(
           _configFile,
           _path  ,
           _strict
         ) ;

        }

        /// <inheritdoc/>
        public void Close()
        {
          // In 3D mode Close returns without closing while the 3D viewer is busy. Otherwise it
          // leaves 3D mode first, so the viewer is never closed while 3D is still on.
          if ( View3D )
           {
            if( oViewer3DHost.API.Viewer3D.IsBusy )
              return ;

            View3D = false ;
           }

          // If paint synchronization fails, Close returns silently without closing anything, and
          // the caller has no return value to detect this.
          if( !SynchronizePaint( false ) )
            return ;

          oViewer.Close(
         ) ;

        }

        /// <inheritdoc/>
        public void ReadConfig(
        )
        {
          // Config reading and writing are done by the viewer.
          oViewer.ReadConfig(
         ) ;

        }

        /// <inheritdoc/>
        public void RereadConfig(
        )
        {
          oViewer.RereadConfig(
         ) ;

        }

        /// <inheritdoc/>
        public void WriteConfig(
        )
        {
          oViewer.WriteConfig(
         ) ;

        }

        /// <inheritdoc/>
        public void Add(
          DRAROVEL_LayerAbstract _layer
        )
        {
          // Layer add, get and delete all go straight to the viewer.
          oViewer.Add(
           _layer
         ) ;

        }

        /// <inheritdoc/>
        public DRAROVEL_LayerAbstract Get(
          string _name
        )
        {
         DRAROVEL_LayerAbstract retValue = oViewer.Get(
           _name
         ) ;
         return retValue ;
        }

        /// <inheritdoc/>
        public void Delete(
          string _name
        )
        {
          oViewer.Delete(
           _name
         ) ;

        }

        /// <inheritdoc/>
        public void AddHierarchy()
        {
          oViewer.AddHierarchy(
         ) ;

        }

        /// <inheritdoc/>
        public void Draw(
          object        _renderer,
          DRAROVEL_DrawMode _mode
        )
        {
          // The renderer object and draw mode are forwarded as given.
          oViewer.Draw(
           _renderer,
           _mode
         ) ;

        }

        /// <inheritdoc/>
        public bool GetGrid(
          DRAROVEL_Extent         _extent,
          Single[][]   _grid
        )
        {
         // The _grid array is passed as an argument, so any values the viewer writes land in the
         // caller's array.
         bool retValue = oViewer.GetGrid(
           _extent,
           _grid
         ) ;
         return retValue ;
        }

        /// <inheritdoc/>
        public void RevertAll()
        {
          oViewer.RevertAll(
         ) ;

        }

        /// <inheritdoc/>
        public void SaveProject()
        {
          // Every save overload forwards its path and relative-path flag unchanged.
          oViewer.SaveProject(
         ) ;
        }

        /// <inheritdoc/>
        public void SaveProject(
          bool  _relativepath
        )
        {
          oViewer.SaveProject(
          _relativepath
         ) ;
        }

        /// <inheritdoc/>
        public void SaveProjectAs(
          string _path
        )
        {
          oViewer.SaveProjectAs(
           _path
         ) ;

        }

        /// <inheritdoc/>
        public void SaveProjectAs(
          string _path,
          bool _relativepath
        )
        {
          oViewer.SaveProjectAs(
           _path, _relativepath 
         ) ;

        }

        /// <inheritdoc/>
        public void SaveProjectAsEx(
          DRAROVEL_ConfigAbstract _configFile,
          string              _path
        )
        {
          oViewer.SaveProjectAsEx(
           _configFile,
           _path
         );
        }

        /// <inheritdoc/>
        public void SaveProjectAsEx(
          DRAROVEL_ConfigAbstract _configFile,
          string              _path,
          bool                _relativepath
        )
        {
          oViewer.SaveProjectAsEx(
           _configFile,
           _path  ,
           _relativepath
         ) ;
        }

        /// <inheritdoc/>
        public void SaveData()
        {
          oViewer.SaveData(
         ) ;
        }

        /// <inheritdoc/>
        public void SaveAll()
        {
          oViewer.SaveAll(
         ) ;
        }

        /// <inheritdoc/>
        public bool MustSave()
        {
         // The modified state is read from the viewer; MarkModified sets it there as well.
         bool retValue = oViewer.MustSave(
         ) ;
         return retValue ;
        }

        /// <inheritdoc/>
        public void MarkModified()
        {
          oViewer.MarkModified(
         ) ;

        }

        /// <inheritdoc/>
        public void RecalcExtent()
        {
          oViewer.RecalcExtent(
         ) ;
        }

        /// <inheritdoc/>
        public void Reposition()
        {
          oViewer.Reposition(
         ) ;
        }

        /// <summary>
        /// Both obsolete InvalidateExtent overloads forward to the viewer.
        /// </summary>
        [System.Obsolete]
        /// <inheritdoc/>
        public void InvalidateExtent( // obsolete
         DRAROVEL_Extent _extent
        )
        {
          oViewer.InvalidateExtent(
          _extent   
         ) ;

        }
        [System.Obsolete]
        /// <inheritdoc/>
        public void InvalidateExtent( // obsolete
         DRAROVEL_Extent _extent ,
         bool _deep
        )
        {
          oViewer.InvalidateExtent(
          _extent ,
          _deep
         ) ;

        }

        /// <inheritdoc/>
        public void InvalidateWholeMap()
        {
          // The invalidate calls below forward without any helper step.
          oViewer.InvalidateWholeMap(
         ) ;
        }

        /// <inheritdoc/>
        public void InvalidateTopmost()
        {
          oViewer.InvalidateTopmost(
         ) ;
        }

        /// <inheritdoc/>
        public void InvalidateBasemap()
        {
          oViewer.InvalidateBasemap(
         ) ;
        }

        /// <inheritdoc/>
        public void InvalidateSelection()
        {
          oViewer.InvalidateSelection(
         ) ;
        }

        /// <inheritdoc/>
        public void InvalidateEditor(
          bool  _final
        )
        {
          oViewer.InvalidateEditor(
           _final
         ) ;

        }

        /// <inheritdoc/>
        public double FullExtentZoom()
        {
         // Returns the viewer's zoom for the full extent without changing the view.
         double retValue = oViewer.FullExtentZoom(
         ) ;
         return retValue ;
        }

        /// <inheritdoc/>
        public void FullExtent()
        {
          // Passes true, unlike Close, which passes false. On failure nothing changes; on success
          // the helper's full-extent step runs before the viewer's own.
          if( !SynchronizePaint( true ) )
            return ;

          oHelper.DoFullExtent();
          oViewer.FullExtent(
         ) ;
        }

        /// <inheritdoc/>
        public DRAROVEL_ShapeAbstract Locate(
          DRAROVEL_Point  _ptg,
          double      _prec
        )
        {
         // Both map-coordinate Locate overloads always use the 2D viewer, even in 3D mode.
         DRAROVEL_ShapeAbstract retValue = oViewer.Locate(
           _ptg,
           _prec
         ) ;
         return retValue ;
        }

        /// <inheritdoc/>
        public DRAROVEL_ShapeAbstract Locate(
          DRAROVEL_Point  _ptg ,
          double      _prec,
          bool        _visible
        )
        {
         DRAROVEL_ShapeAbstract retValue = oViewer.Locate(
           _ptg,
           _prec,
           _visible
         ) ;
         return retValue ;
        }

        /// <inheritdoc/>
        public DRAROVEL_ShapeAbstract Locate(
          System.Drawing.Point  _pt,
          int     _prec
        )
        {
          // Only the screen-point overload switches to the 3D viewer while View3D is on.
          if( View3D )
            return oViewer3DHost.API.Viewer3D.Locate(
                    _pt , _prec
                  ) ;

         DRAROVEL_ShapeAbstract retValue = oViewer.Locate(
           _pt,
           _prec
         ) ;
         return retValue ;
        }

        /// <inheritdoc/>
        public TObjectList<DRAROVEL_ShapeAbstract> LocateEx(
          DRAROVEL_Point  _ptg,
          double      _prec,
          bool        _visible
        )
        {
          // LocateEx always uses the 2D viewer.
          TObjectList<DRAROVEL_ShapeAbstract> retValue = oViewer.LocateEx(
            _ptg,
            _prec,
            _visible
          ) ;
          return retValue ;
        }

        /// <inheritdoc/>
        public System.Drawing.Point MapToScreen(
          DRAROVEL_Point _ptg
        )
        {
          // The helper is used only when the viewer's parent has this control's type and no paint
          // or lock is active; otherwise the viewer converts. For example, during a paint InPaint
          // is true, so the viewer's MapToScreen is used. The conversions below repeat the same
          // test.
          if( LorlaRel.RENNORIX.__Global.IsSameType( this, oViewer.Parent ) &&
              !InPaint &&
              !IsLocked
            ) {

            return oHelper.MapToScreen(
                   _ptg
                 ) ;
          }

          System.Drawing.Point retValue = oViewer.MapToScreen(
           _ptg
         ) ;
         return retValue ;
        }

        /// <inheritdoc/>
        public System.Drawing.Point MapToScreen3D(
          DRAROVEL_Point3D _ptg
        )
        {

          // Same helper-or-viewer choice as MapToScreen.
          if( LorlaRel.RENNORIX.__Global.IsSameType( this, oViewer.Parent ) &&
              !InPaint &&
              !IsLocked
            ) {

            return oHelper.MapToScreen3D(
                   _ptg
                 ) ;
          }

          System.Drawing.Point retValue = oViewer.MapToScreen3D(
           _ptg
         ) ;
         return retValue ;
        }

        /// <inheritdoc/>
        public DRAROVEL_Point ScreenToMap(
          System.Drawing.Point _pt
        )
        {

          // Same test again, here for the inverse conversion from screen to map.
          if( LorlaRel.RENNORIX.__Global.IsSameType( this, oViewer.Parent ) &&
              !InPaint &&
              !IsLocked
            ) {

            return oHelper.ScreenToMap(
                   _pt
                 ) ;
          }

          DRAROVEL_Point retValue = oViewer.ScreenToMap(
           _pt
         ) ;
         return retValue ;
        }

        /// <inheritdoc/>
        public DRAROVEL_Point3D ScreenToMap3D(
          System.Drawing.Point _pt
        )
        {

          // Same test; the helper also answers 3D conversions.
          if( LorlaRel.RENNORIX.__Global.IsSameType( this, oViewer.Parent ) &&
              !InPaint &&
              !IsLocked
            ) {

            return oHelper.ScreenToMap3D(
                   _pt
                 ) ;
          }

          DRAROVEL_Point3D retValue = oViewer.ScreenToMap3D(
           _pt
         ) ;
         return retValue ;
        }

        /// <inheritdoc/>
        public DRAROVEL_Point MapToScreenEx(
          DRAROVEL_Point _pt
        )
        {
          // Same test for the point-based screen conversion.
          if( LorlaRel.RENNORIX.__Global.IsSameType( this, oViewer.Parent ) &&
              !InPaint &&
              !IsLocked
            ) {

            return oHelper.MapToScreenEx(
                   _pt
                 ) ;
          }

          DRAROVEL_Point retValue = oViewer.MapToScreenEx(
           _pt
         ) ;
         return retValue ;
        }

        /// <inheritdoc/>
        public DRAROVEL_Point ScreenToMapEx(
          DRAROVEL_Point _pt
        )
        {
          // Same test for the inverse point-based conversion.
          if( LorlaRel.RENNORIX.__Global.IsSameType( this, oViewer.Parent ) &&
              !InPaint &&
              !IsLocked
            ) {

            return oHelper.ScreenToMapEx(
                   _pt
                 ) ;
          }

          DRAROVEL_Point retValue = oViewer.ScreenToMapEx(
           _pt
         ) ;
         return retValue ;
        }

        /// <inheritdoc/>
        public System.Drawing.Rectangle MapToScreenRect(
          DRAROVEL_Extent _rct
        )
        {
          // Same test for extents converted to screen rectangles.
          if( LorlaRel.RENNORIX.__Global.IsSameType( this, oViewer.Parent ) &&
              !InPaint &&
              !IsLocked
            ) {

            return oHelper.MapToScreenRect(
                   _rct
                 ) ;
          }

          System.Drawing.Rectangle retValue = oViewer.MapToScreenRect(
           _rct
         ) ;
         return retValue ;
        }

        /// <inheritdoc/>
        public DRAROVEL_Extent ScreenToMapRect(
          System.Drawing.Rectangle _rct
        )
        {
          // Same test for screen rectangles converted to extents.
          if( LorlaRel.RENNORIX.__Global.IsSameType( this, oViewer.Parent ) &&
              !InPaint &&
              !IsLocked
            ) {

            return oHelper.ScreenToMapRect(
                   _rct
                 ) ;
          }

          DRAROVEL_Extent retValue = oViewer.ScreenToMapRect(
           _rct
         ) ;
         return retValue ;
        }

        /// <inheritdoc/>
        public int PixelsToTwips(
          int _size
        )
        {
         // The unit conversions below always use the viewer and never the helper.
         int retValue = oViewer.PixelsToTwips(
           _size
         ) ;
         return retValue ;
        }

        /// <inheritdoc/>
        public int TwipsToPixels(
          int _size
        )
        {
         int retValue = oViewer.TwipsToPixels(
           _size
         ) ;
         return retValue ;
        }

        /// <inheritdoc/>
        public int TwipsToPoints(
          int _size
        )
        {
         int retValue = oViewer.TwipsToPoints(
           _size
         ) ;
         return retValue ;
        }

        /// <inheritdoc/>
        public void MoveViewport(
          ref Int32  _dx,
          ref Int32  _dy
        )
        {
          // In 3D the viewer handles the move and may write back through _dx and _dy. In 2D the
          // helper drags by the offsets, runs its fit animation and schedules a delayed update,
          // and the ref values are left unchanged.
          if( View3D )
            oViewer.MoveViewport(
              ref _dx  ,
              ref _dy
            ) ;
          else {
            oHelper.DoDrag(
              _dx,
              _dy
            ) ;
            oHelper.FitScreenAnimation();
            oHelper.UpdateDelayed();
          }
        }

        /// <inheritdoc/>
        public void MoveViewportEx(
          ref double  _dx,
          ref double  _dy
        )
        {
          if( View3D )
            oViewer.MoveViewportEx(
              ref _dx  ,
              ref _dy
            ) ;
          else {
            // Map offsets are multiplied by Zoom before TruncS turns them into pixel offsets. For
            // example, a _dx of 2.5 at Zoom 10 gives 25.0, which is handed to TruncS.
            oHelper.DoDrag(
              LorlaRel.RTL.__Global.TruncS( _dx * Zoom),
              LorlaRel.RTL.__Global.TruncS( _dy * Zoom)
            ) ;
            oHelper.FitScreenAnimation();
            oHelper.UpdateDelayed();
          }
        }

        /// <inheritdoc/>
        public void SetViewport(
          ref double  _x,
          ref double  _y
        )
        {
          // Always forwarded, with no 3D or helper distinction, and _x and _y are passed by
          // reference.
          oViewer.SetViewport(
           ref _x,
           ref _y
         ) ;

        }

        /// <inheritdoc/>
        public void CenterViewport(
          DRAROVEL_Point _ptg
        )
        {
          // Centering is done entirely by the viewer.
          oViewer.CenterViewport(
           _ptg
         ) ;

        }

        /// <inheritdoc/>
        public void SetCSByWKT(
          string _wkt
        )
        {
          // The coordinate system can be set from WKT text, an EPSG code or a WKT file; each is
          // forwarded unchanged.
          oViewer.SetCSByWKT(
           _wkt
         ) ;

        }

        /// <inheritdoc/>
        public void SetCSByEPSG(
          int _epsg
        )
        {
          oViewer.SetCSByEPSG(
           _epsg
         ) ;

        }
        /// <inheritdoc/>
        public void SetCSByWKTFile(
          string         _path  // file name with full path
        )
        {
          oViewer.SetCSByWKTFile(
           _path
         ) ;

        }
        /// <inheritdoc/>
        public DRAROVEL_Point RotatedPoint(
          DRAROVEL_Point _ptg
        )
        {
          // Each rotation call forwards to the viewer. The _ref variants pass the point by
          // reference, so the viewer can update it in place.
          DRAROVEL_Point retValue = oViewer.RotatedPoint(
           _ptg
         ) ;
         return retValue ;
        }

        /// <inheritdoc/>
        public DRAROVEL_Point UnrotatedPoint(
          DRAROVEL_Point _ptg
        )
        {
          DRAROVEL_Point retValue = oViewer.UnrotatedPoint(
           _ptg
         ) ;
         return retValue ;
        }

        /// <inheritdoc/>
        public DRAROVEL_Point3D RotatedPoint3D(
          DRAROVEL_Point3D _ptg
        )
        {
          DRAROVEL_Point3D retValue = oViewer.RotatedPoint3D(
           _ptg
         ) ;
         return retValue ;
        }

        /// <inheritdoc/>
        public void RotatedPoint3D_ref(
          ref DRAROVEL_Point3D _ptg
        )
        {
          oViewer.RotatedPoint3D_ref(
           ref _ptg
         ) ;

        }

        /// <inheritdoc/>
        public DRAROVEL_Point3D UnrotatedPoint3D(
          DRAROVEL_Point3D _ptg
        )
        {
          DRAROVEL_Point3D retValue = oViewer.UnrotatedPoint3D(
           _ptg
         ) ;
         return retValue ;
        }

        /// <inheritdoc/>
        public void UnrotatedPoint3D_ref(
          ref DRAROVEL_Point3D _ptg
        )
        {
          oViewer.UnrotatedPoint3D_ref(
           ref _ptg
         ) ;

        }

        /// <inheritdoc/>
        public DRAROVEL_Extent RotatedExtent(
          DRAROVEL_Extent _extent
        )
        {
          // Extent rotation and unrotation also come from the viewer.
          DRAROVEL_Extent retValue = oViewer.RotatedExtent(
           _extent
         ) ;
         return retValue ;
        }

        /// <inheritdoc/>
        public DRAROVEL_Extent UnrotatedExtent(
          DRAROVEL_Extent _extent
        )
        {
          DRAROVEL_Extent retValue = oViewer.UnrotatedExtent(
           _extent
         ) ;
         return retValue ;
        }

        /// <inheritdoc/>
        public Object GetRenderContext(
        )
        {
         // The render context is returned as an untyped object from the viewer.
         Object retValue = oViewer.GetRenderContext(
         ) ;
         return retValue ;
        }

        #endregion  //constructors
    }
}
#endregion
