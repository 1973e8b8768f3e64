using System;
using System.IO;

using LorlaRel.RTL;

using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.PVL;

namespace Internal
{
    /// <summary>
    ///   Control for the layer viewer.
    /// </summary>
    internal class bxF : DRAROVEL_PvlControlWinForms, IGIS_PvlViewerWnd, IGIS_Viewer, IGIS_ViewerWnd
    {
        /// <summary>
        /// The stored delegates are the subscribers' handlers. The native control only ever holds
        /// this wrapper's do*Event proxies, which read these fields when they fire.
        /// </summary>
        private DRAROVEL_BusyEvent busyEvent;
        private LorlaRel.RENNORIX.WPF.DRAROVEL_BusyRoutedEventHandler busyRoutedEvent;
        private DRAROVEL_PvlEvent extentChangeEvent;
        private DRAROVEL_PvlEvent visibleExtentChangeEvent;
        private DRAROVEL_PvlEvent zoomChangeEvent;
        private DRAROVEL_PvlEvent editorChangeEvent;
        private DRAROVEL_PvlEvent modeChangeEvent;
        private DRAROVEL_PvlMouseEvent tapSimpleEvent;
        private DRAROVEL_PvlMouseEvent tapDoubleEvent;
        private DRAROVEL_PvlMouseEvent tapLongEvent;
        private DRAROVEL_PaintEvent beforePaintEvent;
        private DRAROVEL_PaintEvent afterPaintEvent;
        private DRAROVEL_RendererEvent beforePaintRendererEvent;
        private DRAROVEL_RendererEvent afterPaintRendererEvent;
        private DRAROVEL_RendererEvent paintExtraEvent;
        private DRAROVEL_RendererEvent beforeUpdateEvent;
        private DRAROVEL_RendererEvent afterUpdateEvent;

        /// <summary>
        ///   Custom constructor that takes the parent and class name.
        /// </summary>
        /// <param name="_context">
        /// instance of DRAROVEL_PvlContext controller. Usually obtained from ParentContext
        /// </param>
        /// <param name="_parent">
        /// parent instance
        /// </param>
        public bxF(
           DRAROVEL_PvlContext _context ,
           LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent
       )
           : base( _context , _parent )
        {
        }

        /// <summary>
        ///   Custom constructor that takes the parent and class name.
        /// </summary>
        /// <param name="_context">
        /// instance of DRAROVEL_PvlContext controller. Usually obtained from ParentContext
        /// </param>
        /// <param name="_parent">
        /// parent instance
        /// </param>
        /// <param name="_proxy">
        /// proxy object (usually native object reference)
        /// </param>
        public bxF(
           DRAROVEL_PvlContext _context ,
           LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent ,
           object _proxy
       )
           : base( _context , _parent , _proxy )
        {
        }

        /// <summary>
        ///   Metaclass for this class.
        /// </summary>
        public class MetaClass : DRAROVEL_PvlControlWinForms.MetaClass
        {
            /// <summary>
            ///   Static instance for prototyping.
            /// </summary>
            public static readonly MetaClass Instance = new MetaClass();

            /// <summary>
            ///   Protected constructor.
            /// </summary>
            protected internal MetaClass()
            {
            }

            /// <summary>
            ///   Actual type of object to be created.
            /// </summary>
            /// <returns>
            ///   Actual object class.
            /// </returns>
            public override System.Type ActualType()
            {
                // The metaclass reports and builds bxF, so factory code that creates controls from
                // a prototype gets this wrapper and not the base WinForms control.
                return typeof( bxF );
            }

            /// <summary>
            ///   Actual object creator.
            /// </summary>
            /// <param name="_context">
            ///   instance of DRAROVEL_PvlContext controller. Usually obtained from ParentContext
            ///   .
            /// </param>
            /// <param name="_parent">
            ///   parent instance
            ///   .
            /// </param>
            /// <returns>
            ///   Actual class newly create instance.
            /// </returns>
            public override object @new(
               DRAROVEL_PvlContext _context ,
               LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent
           )
            {
                // Uses the two-argument constructor, so no proxy object is passed on to the base
                // class.
                return new bxF( _context , _parent );
            }

            /// <summary>
            ///   Actual object creator.
            /// </summary>
            /// <param name="_context">
            ///   instance of DRAROVEL_PvlContext controller. Usually obtained from ParentContext
            ///   .
            /// </param>
            /// <param name="_parent">
            ///   parent instance
            ///   .
            /// </param>
            /// <param name="_proxy">
            ///   proxy
            ///   .
            /// </param>
            /// <returns>
            ///   Actual class newly create instance.
            /// </returns>
            public override object @new(
               DRAROVEL_PvlContext _context ,
               LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent ,
               object _proxy
           )
            {
                // Passes the proxy through to the base constructor without change.
                return new bxF(
                    _context , _parent , _proxy
                );
            }
        }

        /// <summary>
        ///   Metaclass of this instance.
        /// </summary>
        public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
        {
            // Returns the shared static metaclass instance, not a new one, so every bxF reports
            // the same metaclass object.
            return bxF.MetaClass.Instance;
        }

        /// <summary>
        ///   Actual control constructor.
        /// </summary>
        /// <param name="a">
        ///   context with the native parent
        /// </param>
        protected internal override void doCreate(DRAROVEL_PvlContext a)
        {
            // Creation always builds the WinForms viewer window. A WPF control only reaches this
            // wrapper later, through fset_NativeControl.
            oControl = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd();

            (oControl as System.Windows.Forms.Control).Parent = a.NativeParent as System.Windows.Forms.Control;
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        internal void fset_NativeControl(object a)
        {
            object _old = oControl;
            // FreeObject takes the reference by ref, so the old native control is released through
            // a local copy, and whatever the call leaves in that copy is written back before the
            // new control replaces it.
            LorlaRel.RTL.__Global.FreeObject(  ref _old );
            oControl = _old;
            // From here on the wrapper forwards every property, method and event to the control
            // passed in, so that object has to be one of the two viewer window types the casts
            // below expect.
            oControl = a;
        }

        /// <summary>
        /// Explicit interface members like this one only forward to the internal method, so a
        /// caller gets the same behaviour through either the interface or the class.
        /// </summary>
        void IGIS_PvlViewerWnd.fset_NativeControl(object _value)
        {
            fset_NativeControl( _value );
        }

        #region property get
        /// <summary>
        ///   For internal use only.
        /// </summary>
        internal void fset_3DMode(LorlaRel.RENNORIX.DRAROVEL_Viewer3DMode a)
        {
            // The 3D mode goes through the control's ControlSet3DMode method on both platforms.
            // There is no property assignment behind it.
            if(LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).ControlSet3DMode( a );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).ControlSet3DMode( a );
        }

        void IGIS_PvlViewerWnd.fset_3DMode(LorlaRel.RENNORIX.DRAROVEL_Viewer3DMode _value)
        {
            fset_3DMode( _value );
        }

        /// <summary>
        ///   For internal use only.
        /// </summary>
        internal bool fget_View3D()
        {
            bool _result;

            if(LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).View3D;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).View3D;

            return _result;
        }

        bool IGIS_PvlViewerWnd.fget_View3D()
        {
            return fget_View3D();
        }

        /// <summary>
        /// View3D is exposed through both viewer interfaces, and both reach the same internal
        /// getter, so the two always report the same value.
        /// </summary>
        bool IGIS_ViewerWnd.fget_View3D()
        {
            return fget_View3D();
        }

        /// <summary>
        ///   For internal use only.
        /// </summary>
        internal void fset_View3D(bool a)
        {
            if(LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).View3D = a;
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).View3D = a;
        }

        void IGIS_PvlViewerWnd.fset_View3D(bool _value)
        {
            fset_View3D( _value );
        }

        void IGIS_ViewerWnd.fset_View3D(bool _value)
        {
            fset_View3D( _value );
        }

        /// <summary>
        ///   For internal use only.
        /// </summary>
        internal LorlaRel.RENNORIX.DRAROVEL_RendererAbstract fget_Renderer()
        {
            LorlaRel.RENNORIX.DRAROVEL_RendererAbstract _result;

            if(LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).Renderer;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).Renderer;
 
            return _result;
        }

        LorlaRel.RENNORIX.DRAROVEL_RendererAbstract IGIS_PvlViewerWnd.fget_Renderer()
        {
            return fget_Renderer();
        }

        /// <summary>
        ///   For internal use only.
        /// </summary>
        internal void fset_Renderer(LorlaRel.RENNORIX.DRAROVEL_RendererAbstract a)
        {
            if(LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).Renderer = a;
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).Renderer = a;
        }

        void IGIS_PvlViewerWnd.fset_Renderer(LorlaRel.RENNORIX.DRAROVEL_RendererAbstract _value)
        {
            fset_Renderer( _value );
        }

        /// <summary>
        ///   For internal use only.
        /// </summary>
        internal LorlaRel.RENNORIX.IGIS_Viewer3D fget_Viewer3D()
        {
            LorlaRel.RENNORIX.IGIS_Viewer3D _result;

            if(LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).Viewer3D;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).Viewer3D;

            return _result;
        }

        LorlaRel.RENNORIX.IGIS_Viewer3D IGIS_PvlViewerWnd.fget_Viewer3D()
        {
            return fget_Viewer3D();
        }

        LorlaRel.RENNORIX.IGIS_Viewer3D IGIS_ViewerWnd.fget_Viewer3D()
        {
            return fget_Viewer3D();
        }

        /// <summary>
        ///   For internal use only.
        /// </summary>
        internal void fset_Viewer3D(LorlaRel.RENNORIX.IGIS_Viewer3D a)
        {
            if(LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).Viewer3D = a;
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).Viewer3D = a;
        }

        void IGIS_PvlViewerWnd.fset_Viewer3D(LorlaRel.RENNORIX.IGIS_Viewer3D _value)
        {
            fset_Viewer3D( _value );
        }

        void IGIS_ViewerWnd.fset_Viewer3D(LorlaRel.RENNORIX.IGIS_Viewer3D _value)
        {
            fset_Viewer3D( _value );
        }

        /// <summary>
        ///   For internal use only.
        /// </summary>
        internal LorlaRel.RENNORIX.DRAROVEL_Graticule fget_Graticule()
        {
            LorlaRel.RENNORIX.DRAROVEL_Graticule _result;
                
            if(LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).Graticule;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).Graticule;

            return _result;
        }

        LorlaRel.RENNORIX.DRAROVEL_Graticule IGIS_PvlViewerWnd.fget_Graticule()
        {
            return fget_Graticule();
        }
        #endregion property get
        #region internal methods
        #region event proxies
        #region BusyEvent
        /// <summary>
        ///   Native event proxy for handling the control's event with DRAROVEL_BusyEvent signature.
        /// </summary>
        /// <param name="sender">
        ///   The source of the event.
        /// </param>
        /// <param name="e">
        ///   A DRAROVEL_BusyEventArgs is an event data for the DRAROVEL_BusyEvent.
        ///   Enables designers and integrators to use
        //    DRAROVEL_BusyEventHandler delegate.
        /// </param>
        internal void doBusyEvent( object sender, DRAROVEL_BusyEventArgs e )
        {
            // The null check lets the proxy stay attached to the native control while no
            // subscriber is stored; in that case the event is simply dropped.
            if( busyEvent != null )
                busyEvent( sender, e );
        }

        /// <summary>
        ///   Native event proxy for handling the control's event with DRAROVEL_BusyRoutedEventHandler signature.
        /// </summary>
        /// <param name="sender">
        ///   The source of the event.
        /// </param>
        /// <param name="e">
        ///   A DRAROVEL_BusyRoutedEventArgs is an event data for the DRAROVEL_BusyRoutedEvent.
        /// </param>
        internal void doBusyEventWPF( object sender, LorlaRel.RENNORIX.WPF.DRAROVEL_BusyRoutedEventArgs e )
        {
            // The WPF busy proxy calls busyRoutedEvent, not busyEvent, and nothing in this class
            // assigns busyRoutedEvent.
            if( busyRoutedEvent != null )
                busyRoutedEvent( sender, e );
        }
        #endregion
        #region ExtentChangeEvent
        /// <summary>
        ///   Native event proxy for handling the control's event with DRAROVEL_ExtentChangeEvent signature.
        /// </summary>
        /// <param name="sender">
        ///   The source of the event.
        /// </param>
        /// <param name="e">
        ///   A DRAROVEL_ExtentChangeEventArgs is an event data for the DRAROVEL_ExtentChangeEvent.
        ///   Enables designers and integrators to use
        //    DRAROVEL_ExtentChangeEventHandler delegate.
        /// </param>
        internal void doExtentChangeEvent( object sender, System.EventArgs e )
        {
            // Subscribers receive only the sender, because the PVL event signature has no argument
            // object and the native EventArgs are dropped.
            if( extentChangeEvent != null )
                extentChangeEvent( sender );
        }
        #endregion
        #region VisibleExtentChangeEvent
        /// <summary>
        ///   Native event proxy for handling the control's event with DRAROVEL_VisibleExtentChangeEvent signature.
        /// </summary>
        /// <param name="sender">
        ///   The source of the event.
        /// </param>
        /// <param name="e">
        ///   A DRAROVEL_VisibleExtentChangeEventArgs is an event data for the DRAROVEL_VisibleExtentChangeEvent.
        ///   Enables designers and integrators to use
        //    DRAROVEL_VisibleExtentChangeEventHandler delegate.
        /// </param>
        internal void doVisibleExtentChangeEvent( object sender, System.EventArgs e )
        {
            // As with the extent proxy, one method serves both platforms, and only the sender
            // reaches the subscriber.
            if( visibleExtentChangeEvent != null )
                visibleExtentChangeEvent( sender );
        }
        #endregion
        #region ZoomChangeEvent
        /// <summary>
        ///   Native event proxy for handling the control's event with DRAROVEL_ZoomChangeEvent signature.
        /// </summary>
        /// <param name="sender">
        ///   The source of the event.
        /// </param>
        /// <param name="e">
        ///   A DRAROVEL_ZoomChangeEventArgs is an event data for the DRAROVEL_ZoomChangeEvent.
        ///   Enables designers and integrators to use
        //    DRAROVEL_ZoomChangeEventHandler delegate.
        /// </param>
        internal void doZoomChangeEvent( object sender, System.EventArgs e )
        {
            // One method serves both platforms here as well, and the event arguments are dropped.
            if( zoomChangeEvent != null )
                zoomChangeEvent( sender );
        }
        #endregion
        #region EditorChangeEvent
        /// <summary>
        ///   Native event proxy for handling the control's event with DRAROVEL_EditorChangeEvent signature.
        /// </summary>
        /// <param name="sender">
        ///   The source of the event.
        /// </param>
        /// <param name="e">
        ///   A DRAROVEL_EditorChangeEventArgs is an event data for the DRAROVEL_EditorChangeEvent.
        ///   Enables designers and integrators to use
        //    DRAROVEL_EditorChangeEventHandler delegate.
        /// </param>
        internal void doEditorChangeEvent( object sender, System.EventArgs e )
        {
            if( editorChangeEvent != null )
                editorChangeEvent( sender );
        }

        /// <summary>
        ///   Native event proxy for handling the control's event with DRAROVEL_EditorChangeRoutedEventHandler signature.
        /// </summary>
        /// <param name="sender">
        ///   The source of the event.
        /// </param>
        /// <param name="e">
        ///   A DRAROVEL_EditorChangeEventArgs is an event data for the DRAROVEL_EditorChangeEvent.
        ///   Enables designers and integrators to use
        //    DRAROVEL_EditorChangeEventHandler delegate.
        /// </param>
        internal void doEditorChangeEventWPF( object sender, System.EventArgs e )
        {
            if( editorChangeEvent != null )
                editorChangeEvent( sender );
        }
        #endregion
        #region ModeChangeEvent
        /// <summary>
        ///   Native event proxy for handling the control's event with DRAROVEL_ModeChangeEvent signature.
        /// </summary>
        /// <param name="sender">
        ///   The source of the event.
        /// </param>
        /// <param name="e">
        ///   A DRAROVEL_ModeChangeEventArgs is an event data for the DRAROVEL_ModeChangeEvent.
        ///   Enables designers and integrators to use
        //    DRAROVEL_ModeChangeEventHandler delegate.
        /// </param>
        internal void doModeChangeEvent( object sender, System.EventArgs e )
        {
            if( modeChangeEvent != null )
                modeChangeEvent( sender );
        }

        /// <summary>
        ///   Native event proxy for handling the control's event with DRAROVEL_ModeChangeRoutedEventHandler signature.
        /// </summary>
        /// <param name="sender">
        ///   The source of the event.
        /// </param>
        /// <param name="e">
        ///   A DRAROVEL_ModeChangeEventArgs is an event data for the DRAROVEL_ModeChangeEvent.
        ///   Enables designers and integrators to use
        //    DRAROVEL_ModeChangeEventHandler delegate.
        /// </param>
        internal void doModeChangeEventWPF( object sender, System.Windows.RoutedEventArgs e )
        {
            // RoutedEventArgs are accepted here, but only the sender is passed on, the same as on
            // WinForms.
            if( modeChangeEvent != null )
                modeChangeEvent( sender );
        }
        #endregion
        #region TapDoubleEvent
        /// <summary>
        ///   Native event proxy for handling the control's event with DRAROVEL_TapEvent signature.
        /// </summary>
        /// <param name="sender">
        ///   The source of the event.
        /// </param>
        /// <param name="e">
        ///   A DRAROVEL_TapEventArgs is an event data for the DRAROVEL_TapEvent.
        ///   Enables designers and integrators to use
        //    DRAROVEL_TapEventHandler delegate.
        /// </param>
        internal void doTapDoubleEvent( object sender, DRAROVEL_TapEventArgs e )
        {
            // Subscribers get the buttons and modifier state converted by helper methods, and the
            // coordinates narrowed from double to float. For example, an X of 120.75 arrives as
            // 120.75f; very large or very precise values lose digits in the narrowing.
            if( tapDoubleEvent != null )
                tapDoubleEvent( sender , z57.ugZm( e.Buttons ) , e5X.cgZB( e ) , ( float )e.X , ( float )e.Y );
        }

        /// <summary>
        ///   Native event proxy for handling the control's event with DRAROVEL_TapRoutedEventHandler signature.
        /// </summary>
        /// <param name="sender">
        ///   The source of the event.
        /// </param>
        /// <param name="e">
        ///   A DRAROVEL_TapEventArgs is an event data for the DRAROVEL_TapEvent.
        ///   Enables designers and integrators to use
        //    DRAROVEL_TapEventHandler delegate.
        /// </param>
        internal void doTapDoubleEventWPF( object sender, LorlaRel.RENNORIX.WPF.DRAROVEL_TapRoutedEventArgs e )
        {
            // The WPF tap arguments expose a single Button rather than Buttons, so a different
            // conversion helper is used. The subscriber still receives the same five-argument
            // signature as on WinForms.
            if( tapDoubleEvent != null )
                tapDoubleEvent( sender , z57.igZZ( e.Button ) , e5X.XgZJ( e ) , ( float )e.X , ( float )e.Y );
        }
        #endregion
        #region TapLongEvent
        /// <summary>
        ///   Native event proxy for handling the control's event with DRAROVEL_TapEvent signature.
        /// </summary>
        /// <param name="sender">
        ///   The source of the event.
        /// </param>
        /// <param name="e">
        ///   A DRAROVEL_TapEventArgs is an event data for the DRAROVEL_TapEvent.
        ///   Enables designers and integrators to use
        //    DRAROVEL_TapEventHandler delegate.
        /// </param>
        internal void doTapLongEvent( object sender, DRAROVEL_TapEventArgs e )
        {
            // A long tap is relayed exactly like a double tap; only the stored delegate differs.
            if( tapLongEvent != null )
                tapLongEvent( sender , z57.ugZm( e.Buttons ) , e5X.cgZB( e ) , ( float )e.X , ( float )e.Y );
        }

        /// <summary>
        ///   Native event proxy for handling the control's event with DRAROVEL_TapRoutedEventHandler signature.
        /// </summary>
        /// <param name="sender">
        ///   The source of the event.
        /// </param>
        /// <param name="e">
        ///   A DRAROVEL_TapEventArgs is an event data for the DRAROVEL_TapEvent.
        ///   Enables designers and integrators to use
        //    DRAROVEL_TapEventHandler delegate.
        /// </param>
        internal void doTapLongEventWPF( object sender, LorlaRel.RENNORIX.WPF.DRAROVEL_TapRoutedEventArgs e )
        {
            if( tapLongEvent != null )
                tapLongEvent( sender , z57.igZZ( e.Button ) , e5X.XgZJ( e ) , ( float )e.X , ( float )e.Y );
        }
        #endregion
        #region TapSimpleEvent
        /// <summary>
        ///   Native event proxy for handling the control's event with DRAROVEL_TapEvent signature.
        /// </summary>
        /// <param name="sender">
        ///   The source of the event.
        /// </param>
        /// <param name="e">
        ///   A DRAROVEL_TapEventArgs is an event data for the DRAROVEL_TapEvent.
        ///   Enables designers and integrators to use
        //    DRAROVEL_TapEventHandler delegate.
        /// </param>
        internal void doTapSimpleEvent( object sender, DRAROVEL_TapEventArgs e )
        {
            // A simple tap is relayed the same way, with the coordinates again narrowed to float.
            if( tapSimpleEvent != null )
                tapSimpleEvent( sender , z57.ugZm( e.Buttons ) , e5X.cgZB( e ) , ( float )e.X , ( float )e.Y );
        }

        /// <summary>
        ///   Native event proxy for handling the control's event with DRAROVEL_TapRoutedEventHandler signature.
        /// </summary>
        /// <param name="sender">
        ///   The source of the event.
        /// </param>
        /// <param name="e">
        ///   A DRAROVEL_TapEventArgs is an event data for the DRAROVEL_TapEvent.
        ///   Enables designers and integrators to use
        //    DRAROVEL_TapEventHandler delegate.
        /// </param>
        internal void doTapSimpleEventWPF( object sender, LorlaRel.RENNORIX.WPF.DRAROVEL_TapRoutedEventArgs e )
        {
            if( tapSimpleEvent != null )
                tapSimpleEvent( sender , z57.igZZ( e.Button ) , e5X.XgZJ( e ) , ( float )e.X , ( float )e.Y );
        }
        #endregion
        #region BeforePaintEvent
        /// <summary>
        ///   Native event proxy for handling the control's event with DRAROVEL_PaintEvent signature.
        /// </summary>
        /// <param name="sender">
        ///   The source of the event.
        /// </param>
        /// <param name="e">
        ///   A DRAROVEL_PaintEventArgs is an event data for the DRAROVEL_PaintEvent.
        ///   Enables designers and integrators to use
        //    DRAROVEL_PaintEventHandler delegate.
        /// </param>
        internal void doBeforePaintEvent( object sender, DRAROVEL_PaintEventArgs e )
        {
            // On WinForms the native paint arguments are passed through unchanged, so subscribers
            // see the real paint data.
            if( beforePaintEvent != null )
                beforePaintEvent( sender, e );
        }

        /// <summary>
        ///   Native event proxy for handling the control's event with DRAROVEL_PaintRoutedEventHandler signature.
        /// </summary>
        /// <param name="sender">
        ///   The source of the event.
        /// </param>
        /// <param name="e">
        ///   A DRAROVEL_PaintRoutedEventArgs is an event data for the DRAROVEL_PaintRoutedEventHandler.
        ///   Enables designers and integrators to use
        //    DRAROVEL_PaintRoutedEventHandler delegate.
        /// </param>
        internal void doBeforePaintEventWPF( object sender, LorlaRel.RENNORIX.WPF.DRAROVEL_PaintRoutedEventArgs e )
        {
            // On WPF the subscriber gets a new DRAROVEL_PaintEventArgs built from null, not data taken
            // from the routed arguments. Handlers shared between platforms must therefore not rely
            // on the argument's contents.
            if( beforePaintEvent != null )
                beforePaintEvent( sender, new DRAROVEL_PaintEventArgs( null ) );
        }
        #endregion
        #region AfterPaintEvent
        /// <summary>
        ///   Native event proxy for handling the control's event with DRAROVEL_PaintEvent signature.
        /// </summary>
        /// <param name="sender">
        ///   The source of the event.
        /// </param>
        /// <param name="e">
        ///   A DRAROVEL_PaintEventArgs is an event data for the DRAROVEL_PaintEvent.
        ///   Enables designers and integrators to use
        //    DRAROVEL_PaintEventHandler delegate.
        /// </param>
        internal void doAfterPaintEvent( object sender, DRAROVEL_PaintEventArgs e )
        {
            if( afterPaintEvent != null )
                afterPaintEvent( sender, e );
        }

        /// <summary>
        ///   Native event proxy for handling the control's event with DRAROVEL_PaintRoutedEventHandler signature.
        /// </summary>
        /// <param name="sender">
        ///   The source of the event.
        /// </param>
        /// <param name="e">
        ///   A DRAROVEL_PaintRoutedEventArgs is an event data for the DRAROVEL_PaintRoutedEventHandler.
        ///   Enables designers and integrators to use
        //    DRAROVEL_PaintRoutedEventHandler delegate.
        /// </param>
        internal void doAfterPaintEventWPF( object sender, LorlaRel.RENNORIX.WPF.DRAROVEL_PaintRoutedEventArgs e )
        {
            // The same rule applies after painting: on WPF the subscriber receives arguments built
            // from null.
            if( afterPaintEvent != null )
                afterPaintEvent( sender, new DRAROVEL_PaintEventArgs( null ) );
        }
        #endregion
        #region BeforePaintRendererEvent
        /// <summary>
        ///   Native event proxy for handling the control's event with DRAROVEL_RendererEvent signature.
        /// </summary>
        /// <param name="sender">
        ///   The source of the event.
        /// </param>
        /// <param name="e">
        ///   A DRAROVEL_RendererEventArgs is an event data for the DRAROVEL_RendererEvent.
        ///   Enables designers and integrators to use
        //    DRAROVEL_RendererEventHandler delegate.
        /// </param>
        internal void doBeforePaintRendererEvent( object sender, DRAROVEL_RendererEventArgs e )
        {
            if( beforePaintRendererEvent != null )
                beforePaintRendererEvent( sender, e );
        }

        /// <summary>
        ///   Native event proxy for handling the control's event with DRAROVEL_RendererRoutedEventHandler signature.
        /// </summary>
        /// <param name="sender">
        ///   The source of the event.
        /// </param>
        /// <param name="e">
        ///   A DRAROVEL_RendererRoutedEventArgs is an event data for the DRAROVEL_RendererRoutedEventHandler.
        ///   Enables designers and integrators to use
        //    DRAROVEL_RendererRoutedEventHandler delegate.
        /// </param>
        internal void doBeforePaintRendererEventWPF( object sender, LorlaRel.RENNORIX.WPF.DRAROVEL_RendererRoutedEventArgs e )
        {
            // The routed arguments are repacked into a new DRAROVEL_RendererEventArgs that carries
            // only Renderer and DrawMode, so WPF subscribers see the same argument type as
            // WinForms ones.
            if( beforePaintRendererEvent != null )
                beforePaintRendererEvent( sender, new DRAROVEL_RendererEventArgs( e.Renderer, e.DrawMode ) );
        }
        #endregion
        #region AfterPaintRendererEvent
        /// <summary>
        ///   Native event proxy for handling the control's event with DRAROVEL_RendererEvent signature.
        /// </summary>
        /// <param name="sender">
        ///   The source of the event.
        /// </param>
        /// <param name="e">
        ///   A DRAROVEL_RendererEventArgs is an event data for the DRAROVEL_RendererEvent.
        ///   Enables designers and integrators to use
        //    DRAROVEL_RendererEventHandler delegate.
        /// </param>
        internal void doAfterPaintRendererEvent( object sender, DRAROVEL_RendererEventArgs e )
        {
            // The WinForms renderer arguments are passed through as they are, with no copy.
            if( afterPaintRendererEvent != null )
                afterPaintRendererEvent( sender, e );
        }

        /// <summary>
        ///   Native event proxy for handling the control's event with DRAROVEL_RendererRoutedEventHandler signature.
        /// </summary>
        /// <param name="sender">
        ///   The source of the event.
        /// </param>
        /// <param name="e">
        ///   A DRAROVEL_RendererRoutedEventArgs is an event data for the DRAROVEL_RendererRoutedEventHandler.
        ///   Enables designers and integrators to use
        //    DRAROVEL_RendererRoutedEventHandler delegate.
        /// </param>
        internal void doAfterPaintRendererEventWPF( object sender, LorlaRel.RENNORIX.WPF.DRAROVEL_RendererRoutedEventArgs e )
        {
            if( afterPaintRendererEvent != null )
                afterPaintRendererEvent( sender, new DRAROVEL_RendererEventArgs( e.Renderer, e.DrawMode ) );
        }
        #endregion
        #region PaintExtraEvent
        /// <summary>
        ///   Native event proxy for handling the control's event with DRAROVEL_RendererEvent signature.
        /// </summary>
        /// <param name="sender">
        ///   The source of the event.
        /// </param>
        /// <param name="e">
        ///   A DRAROVEL_RendererEventArgs is an event data for the DRAROVEL_RendererEvent.
        ///   Enables designers and integrators to use
        //    DRAROVEL_RendererEventHandler delegate.
        /// </param>
        internal void doPaintExtraEvent( object sender, DRAROVEL_RendererEventArgs e )
        {
            if( paintExtraEvent != null )
                paintExtraEvent( sender, e );
        }

        /// <summary>
        ///   Native event proxy for handling the control's event with DRAROVEL_RendererRoutedEventHandler signature.
        /// </summary>
        /// <param name="sender">
        ///   The source of the event.
        /// </param>
        /// <param name="e">
        ///   A DRAROVEL_RendererRoutedEventArgs is an event data for the DRAROVEL_RendererRoutedEventHandler.
        ///   Enables designers and integrators to use
        //    DRAROVEL_RendererRoutedEventHandler delegate.
        /// </param>
        internal void doPaintExtraEventWPF( object sender, LorlaRel.RENNORIX.WPF.DRAROVEL_RendererRoutedEventArgs e )
        {
            // As with the other renderer events, only Renderer and DrawMode are carried over on
            // WPF.
            if( paintExtraEvent != null )
                paintExtraEvent( sender, new DRAROVEL_RendererEventArgs( e.Renderer, e.DrawMode ) );
        }
        #endregion
        #region BeforeUpdateEvent
        /// <summary>
        ///   Native event proxy for handling the control's event with DRAROVEL_RendererEvent signature.
        /// </summary>
        /// <param name="sender">
        ///   The source of the event.
        /// </param>
        /// <param name="e">
        ///   A DRAROVEL_RendererEventArgs is an event data for the DRAROVEL_RendererEvent.
        ///   Enables designers and integrators to use
        //    DRAROVEL_RendererEventHandler delegate.
        /// </param>
        internal void doBeforeUpdateEvent( object sender, DRAROVEL_RendererEventArgs e )
        {
            if( beforeUpdateEvent != null )
                beforeUpdateEvent( sender, e );
        }

        /// <summary>
        ///   Native event proxy for handling the control's event with DRAROVEL_RendererRoutedEventHandler signature.
        /// </summary>
        /// <param name="sender">
        ///   The source of the event.
        /// </param>
        /// <param name="e">
        ///   A DRAROVEL_RendererRoutedEventArgs is an event data for the DRAROVEL_RendererRoutedEventHandler.
        ///   Enables designers and integrators to use
        //    DRAROVEL_RendererRoutedEventHandler delegate.
        /// </param>
        internal void doBeforeUpdateEventWPF( object sender, LorlaRel.RENNORIX.WPF.DRAROVEL_RendererRoutedEventArgs e )
        {
            // The same repacking as the paint-renderer events: a fresh argument object built from
            // Renderer and DrawMode.
            if( beforeUpdateEvent != null )
                beforeUpdateEvent( sender, new DRAROVEL_RendererEventArgs( e.Renderer, e.DrawMode ) );
        }
        #endregion
        #region AfterUpdateEvent
        /// <summary>
        ///   Native event proxy for handling the control's event with DRAROVEL_RendererEvent signature.
        /// </summary>
        /// <param name="sender">
        ///   The source of the event.
        /// </param>
        /// <param name="e">
        ///   A DRAROVEL_RendererEventArgs is an event data for the DRAROVEL_RendererEvent.
        ///   Enables designers and integrators to use
        //    DRAROVEL_RendererEventHandler delegate.
        /// </param>
        internal void doAfterUpdateEvent( object sender, DRAROVEL_RendererEventArgs e )
        {
            if( afterUpdateEvent != null )
                afterUpdateEvent( sender, e );
        }

        /// <summary>
        ///   Native event proxy for handling the control's event with DRAROVEL_RendererRoutedEventHandler signature.
        /// </summary>
        /// <param name="sender">
        ///   The source of the event.
        /// </param>
        /// <param name="e">
        ///   A DRAROVEL_RendererRoutedEventArgs is an event data for the DRAROVEL_RendererRoutedEventHandler.
        ///   Enables designers and integrators to use
        //    DRAROVEL_RendererRoutedEventHandler delegate.
        /// </param>
        internal void doAfterUpdateEventWPF( object sender, LorlaRel.RENNORIX.WPF.DRAROVEL_RendererRoutedEventArgs e )
        {
            // The same repacking is used after an update.
            if( afterUpdateEvent != null )
                afterUpdateEvent( sender, new DRAROVEL_RendererEventArgs( e.Renderer, e.DrawMode ) );
        }
        #endregion
        #endregion

        #region property accessors
        /// <summary>
        /// This and the accessors that follow are plain pass-throughs to the native viewer. They
        /// hold no state of their own, so any value they return is read from the control at the
        /// moment of the call.
        /// </summary>
        protected internal bool fget_AutoStyle()
        {
            bool _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).AutoStyle;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).AutoStyle;

            return _result;
        }

        bool IGIS_Viewer.fget_AutoStyle()
        {
            return fget_AutoStyle();
        }

        protected internal void fset_AutoStyle(bool a)
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).AutoStyle = a;
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).AutoStyle = a;
        }

        void IGIS_Viewer.fset_AutoStyle(bool _value)
        {
            fset_AutoStyle( _value );
        }

        /// <summary>
        /// BigExtent has a getter only. There is no setter in this wrapper, either internal or
        /// through the interface.
        /// </summary>
        protected internal DRAROVEL_Extent fget_BigExtent()
        {
            DRAROVEL_Extent _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).BigExtent;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).BigExtent;

            return _result;
        }

        DRAROVEL_Extent IGIS_Viewer.fget_BigExtent()
        {
            return fget_BigExtent();
        }

        protected internal int fget_BigExtentMargin()
        {
            int _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).BigExtentMargin;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).BigExtentMargin;

            return _result;
        }

        int IGIS_Viewer.fget_BigExtentMargin()
        {
            return fget_BigExtentMargin();
        }

        protected internal void fset_BigExtentMargin(int a)
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).BigExtentMargin = a;
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).BigExtentMargin = a;
        }

        void IGIS_Viewer.fset_BigExtentMargin(int _value)
        {
            fset_BigExtentMargin( _value );
        }

        protected internal bool fget_KeepScale()
        {
            bool _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).KeepScale;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).KeepScale;

            return _result;
        }

        bool IGIS_Viewer.fget_KeepScale()
        {
            return fget_KeepScale();
        }

        protected internal void fset_KeepScale(bool a)
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).KeepScale = a;
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).KeepScale = a;
        }

        void IGIS_Viewer.fset_KeepScale(bool _value)
        {
            fset_KeepScale( _value );
        }

        /// <summary>
        /// BusyLevel, BusyText, InPaint, IsBusy, IsEmpty, IsLocked and similar read-only values are
        /// snapshots of the control and can change as soon as another thread or a paint pass moves
        /// on.
        /// </summary>
        protected internal int fget_BusyLevel()
        {
            int _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).BusyLevel;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).BusyLevel;

            return _result;
        }

        int IGIS_Viewer.fget_BusyLevel()
        {
            return fget_BusyLevel();
        }

        protected internal string fget_BusyText()
        {
            string _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).BusyText;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).BusyText;

            return _result;
        }

        string IGIS_Viewer.fget_BusyText()
        {
            return fget_BusyText();
        }

        /// <summary>
        /// Center and CenterPtg are separate properties on the control, each forwarded to its own
        /// member. Setting one goes through the control's own handling and does not pass through
        /// the other accessor here.
        /// </summary>
        protected internal DRAROVEL_Point fget_Center()
        {
            DRAROVEL_Point _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).Center;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).Center;

            return _result;
        }

        DRAROVEL_Point IGIS_Viewer.fget_Center()
        {
            return fget_Center();
        }

        protected internal void fset_Center(DRAROVEL_Point a)
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).Center = a;
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).Center = a;
        }

        void IGIS_Viewer.fset_Center(DRAROVEL_Point _value)
        {
            fset_Center( _value );
        }

        protected internal DRAROVEL_Point fget_CenterPtg()
        {
            DRAROVEL_Point _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).CenterPtg;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).CenterPtg;

            return _result;
        }

        DRAROVEL_Point IGIS_Viewer.fget_CenterPtg()
        {
            return fget_CenterPtg();
        }

        protected internal void fset_CenterPtg(DRAROVEL_Point a)
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).CenterPtg = a;
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).CenterPtg = a;
        }

        void IGIS_Viewer.fset_CenterPtg(DRAROVEL_Point _value)
        {
            fset_CenterPtg( _value );
        }

        protected internal DRAROVEL_Color fget_Color()
        {
            DRAROVEL_Color _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).Color;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).Color;

            return _result;
        }

        DRAROVEL_Color IGIS_Viewer.fget_Color()
        {
            return fget_Color();
        }

        protected internal void fset_Color(DRAROVEL_Color a)
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).Color = a;
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).Color = a;
        }

        void IGIS_Viewer.fset_Color(DRAROVEL_Color _value)
        {
            fset_Color( _value );
        }

        protected internal string fget_Copyright()
        {
            string _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).Copyright;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).Copyright;

            return _result;
        }

        string IGIS_Viewer.fget_Copyright()
        {
            return fget_Copyright();
        }

        protected internal DRAROVEL_CSCoordinateSystem fget_CS()
        {
            DRAROVEL_CSCoordinateSystem _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).CS;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).CS;

            return _result;
        }

        DRAROVEL_CSCoordinateSystem IGIS_Viewer.fget_CS()
        {
            return fget_CS();
        }

        protected internal void fset_CS(DRAROVEL_CSCoordinateSystem a)
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).CS = a;
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).CS = a;
        }

        void IGIS_Viewer.fset_CS(DRAROVEL_CSCoordinateSystem _value)
        {
            fset_CS( _value );
        }

        protected internal int fget_CustomPPI()
        {
            int _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).CustomPPI;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).CustomPPI;

            return _result;
        }

        int IGIS_Viewer.fget_CustomPPI()
        {
            return fget_CustomPPI();
        }

        protected internal void fset_CustomPPI(int a)
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).CustomPPI = a;
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).CustomPPI = a;
        }

        void IGIS_Viewer.fset_CustomPPI(int _value)
        {
            fset_CustomPPI( _value );
        }

        protected internal int fget_DelayedUpdate()
        {
            int _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).DelayedUpdate;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).DelayedUpdate;

            return _result;
        }

        int IGIS_Viewer.fget_DelayedUpdate()
        {
            return fget_DelayedUpdate();
        }

        protected internal void fset_DelayedUpdate(int a)
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).DelayedUpdate = a;
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).DelayedUpdate = a;
        }

        void IGIS_Viewer.fset_DelayedUpdate(int _value)
        {
            fset_DelayedUpdate( _value );
        }

        protected internal IGIS_Editor fget_Editor()
        {
            IGIS_Editor _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).Editor;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).Editor;

            return _result;
        }

        IGIS_Editor IGIS_Viewer.fget_Editor()
        {
            return fget_Editor();
        }

        protected internal void fset_Editor(IGIS_Editor a)
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).Editor = a;
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).Editor = a;
        }

        void IGIS_Viewer.fset_Editor(IGIS_Editor _value)
        {
            fset_Editor( _value );
        }

        protected internal DRAROVEL_Extent fget_Extent()
        {
            DRAROVEL_Extent _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).Extent;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).Extent;

            return _result;
        }

        DRAROVEL_Extent IGIS_Viewer.fget_Extent()
        {
            return fget_Extent();
        }

        protected internal string fget_FileCopyrights()
        {
            string _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).FileCopyrights;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).FileCopyrights;

            return _result;
        }

        string IGIS_Viewer.fget_FileCopyrights()
        {
            return fget_FileCopyrights();
        }

        protected internal int fget_FontScale()
        {
            int _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).FontScale;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).FontScale;

            return _result;
        }

        int IGIS_Viewer.fget_FontScale()
        {
            return fget_FontScale();
        }

        protected internal void fset_FontScale(int a)
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).FontScale = a;
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).FontScale = a;
        }

        void IGIS_Viewer.fset_FontScale(int _value)
        {
            fset_FontScale( _value );
        }

        protected internal DRAROVEL_Extent fget_FullDrawExtent()
        {
            DRAROVEL_Extent _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).FullDrawExtent;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).FullDrawExtent;

            return _result;
        }

        DRAROVEL_Extent IGIS_Viewer.fget_FullDrawExtent()
        {
            return fget_FullDrawExtent();
        }

        protected internal IGIS_HierarchyManager fget_Hierarchy()
        {
            IGIS_HierarchyManager _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).Hierarchy;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).Hierarchy;

            return _result;
        }

        IGIS_HierarchyManager IGIS_Viewer.fget_Hierarchy()
        {
            return fget_Hierarchy();
        }

        protected internal bool fget_IncrementalPaint()
        {
            bool _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).IncrementalPaint;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).IncrementalPaint;

            return _result;
        }

        bool IGIS_Viewer.fget_IncrementalPaint()
        {
            return fget_IncrementalPaint();
        }

        protected internal void fset_IncrementalPaint(bool a)
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).IncrementalPaint = a;
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).IncrementalPaint = a;
        }

        void IGIS_Viewer.fset_IncrementalPaint(bool _value)
        {
            fset_IncrementalPaint( _value );
        }

        protected internal bool fget_TiledPaint()
        {
            bool _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).TiledPaint;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).TiledPaint;

            return _result;
        }

        bool IGIS_Viewer.fget_TiledPaint()
        {
            return fget_TiledPaint();
        }

        protected internal void fset_TiledPaint(bool a)
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).TiledPaint = a;
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).TiledPaint = a;
        }

        void IGIS_Viewer.fset_TiledPaint(bool _value)
        {
            fset_TiledPaint( _value );
        }

        protected internal bool fget_InPaint()
        {
            bool _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).InPaint;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).InPaint;

            return _result;
        }

        bool IGIS_Viewer.fget_InPaint()
        {
            return fget_InPaint();
        }

        protected internal bool fget_IsBusy()
        {
            bool _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).IsBusy;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).IsBusy;

            return _result;
        }

        bool IGIS_Viewer.fget_IsBusy()
        {
            return fget_IsBusy();
        }

        protected internal bool fget_IsEmpty()
        {
            bool _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).IsEmpty;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).IsEmpty;

            return _result;
        }

        bool IGIS_Viewer.fget_IsEmpty()
        {
            return fget_IsEmpty();
        }

        protected internal bool fget_IsLocked()
        {
            bool _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).IsLocked;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).IsLocked;

            return _result;
        }

        bool IGIS_Viewer.fget_IsLocked()
        {
            return fget_IsLocked();
        }

        protected internal bool fget_IsTopmost()
        {
            bool _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).IsTopmost;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).IsTopmost;

            return _result;
        }

        bool IGIS_Viewer.fget_IsTopmost()
        {
            return fget_IsTopmost();
        }

        /// <summary>
        /// The returned list is the control's own collection object, not a copy made by this
        /// wrapper.
        /// </summary>
        protected internal TObjectList<DRAROVEL_LayerAbstract> fget_Items()
        {
            TObjectList<DRAROVEL_LayerAbstract> _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).Items;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).Items;

            return _result;
        }

        TObjectList<DRAROVEL_LayerAbstract> IGIS_Viewer.fget_Items()
        {
            return fget_Items();
        }

        protected internal DRAROVEL_LabelsAreaAbstract fget_LabelsReg()
        {
            DRAROVEL_LabelsAreaAbstract _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).LabelsReg;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).LabelsReg;

            return _result;
        }

        DRAROVEL_LabelsAreaAbstract IGIS_Viewer.fget_LabelsReg()
        {
            return fget_LabelsReg();
        }

        protected internal double fget_Level()
        {
            double _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).Level;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).Level;

            return _result;
        }

        double IGIS_Viewer.fget_Level()
        {
            return fget_Level();
        }

        protected internal void fset_Level(double a)
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).Level = a;
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).Level = a;
        }

        void IGIS_Viewer.fset_Level(double _value)
        {
            fset_Level( _value );
        }

        /// <summary>
        /// Mode is exposed through IGIS_PvlViewerWnd only, not through IGIS_Viewer.
        /// </summary>
        protected internal DRAROVEL_ViewerMode fget_Mode()
        {
            DRAROVEL_ViewerMode _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).Mode;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).Mode;

            return _result;
        }

        DRAROVEL_ViewerMode IGIS_PvlViewerWnd.fget_Mode()
        {
            return fget_Mode();
        }

        protected internal void fset_Mode(DRAROVEL_ViewerMode a)
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).Mode = a;
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).Mode = a;
        }

        void IGIS_PvlViewerWnd.fset_Mode(DRAROVEL_ViewerMode _value)
        {
            fset_Mode( _value );
        }

        protected internal DRAROVEL_MultiUser fget_MultiUserMode()
        {
            DRAROVEL_MultiUser _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).MultiUserMode;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).MultiUserMode;

            return _result;
        }

        DRAROVEL_MultiUser IGIS_Viewer.fget_MultiUserMode()
        {
            return fget_MultiUserMode();
        }

        protected internal void fset_MultiUserMode(DRAROVEL_MultiUser a)
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).MultiUserMode = a;
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).MultiUserMode = a;
        }

        void IGIS_Viewer.fset_MultiUserMode(DRAROVEL_MultiUser _value)
        {
            fset_MultiUserMode( _value );
        }

        /// <summary>
        /// CustomData returns the control's own string list object. The wrapper has no setter for
        /// it.
        /// </summary>
        protected internal TStringList fget_CustomData()
        {
            TStringList _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).CustomData;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).CustomData;

            return _result;
        }

        TStringList IGIS_Viewer.fget_CustomData()
        {
            return fget_CustomData();
        }

        protected internal int fget_OverlappedExtentMargin()
        {
            int _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).OverlappedExtentMargin;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).OverlappedExtentMargin;

            return _result;
        }

        int IGIS_Viewer.fget_OverlappedExtentMargin()
        {
            return fget_OverlappedExtentMargin();
        }

        protected internal void fset_OverlappedExtentMargin(int a)
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).OverlappedExtentMargin = a;
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).OverlappedExtentMargin = a;
        }

        void IGIS_Viewer.fset_OverlappedExtentMargin(int _value)
        {
            fset_OverlappedExtentMargin( _value );
        }

        protected internal int fget_PPI()
        {
            int _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).PPI;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).PPI;

            return _result;
        }

        int IGIS_Viewer.fget_PPI()
        {
            return fget_PPI();
        }

        protected internal int fget_ProgressiveUpdate()
        {
            int _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).ProgressiveUpdate;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).ProgressiveUpdate;

            return _result;
        }

        int IGIS_Viewer.fget_ProgressiveUpdate()
        {
            return fget_ProgressiveUpdate();
        }

        protected internal void fset_ProgressiveUpdate(int a)
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).ProgressiveUpdate = a;
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).ProgressiveUpdate = a;
        }

        void IGIS_Viewer.fset_ProgressiveUpdate(int _value)
        {
            fset_ProgressiveUpdate( _value );
        }

        protected internal DRAROVEL_ConfigAbstract fget_ProjectFile()
        {
            DRAROVEL_ConfigAbstract _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).ProjectFile;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).ProjectFile;

            return _result;
        }

        DRAROVEL_ConfigAbstract IGIS_Viewer.fget_ProjectFile()
        {
            return fget_ProjectFile();
        }

        /// <summary>
        /// This setter has an empty body, so assigning ProjectFile through the wrapper or through
        /// IGIS_Viewer leaves the control unchanged.
        /// </summary>
        protected internal void fset_ProjectFile(DRAROVEL_ConfigAbstract a)
        {
        }

        void IGIS_Viewer.fset_ProjectFile(DRAROVEL_ConfigAbstract _value)
        {
            fset_ProjectFile( _value );
        }

        protected internal string fget_ProjectName()
        {
            string _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).ProjectName;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).ProjectName;

            return _result;
        }

        string IGIS_Viewer.fget_ProjectName()
        {
            return fget_ProjectName();
        }

        protected internal bool fget_RestrictedDrag()
        {
            bool _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).RestrictedDrag;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).RestrictedDrag;

            return _result;
        }

        bool IGIS_Viewer.fget_RestrictedDrag()
        {
            return fget_RestrictedDrag();
        }

        protected internal void fset_RestrictedDrag(bool a)
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).RestrictedDrag = a;
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).RestrictedDrag = a;
        }

        void IGIS_Viewer.fset_RestrictedDrag(bool _value)
        {
            fset_RestrictedDrag( _value );
        }

        protected internal DRAROVEL_Extent fget_RestrictedExtent()
        {
            DRAROVEL_Extent _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).RestrictedExtent;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).RestrictedExtent;

            return _result;
        }

        DRAROVEL_Extent IGIS_Viewer.fget_RestrictedExtent()
        {
            return fget_RestrictedExtent();
        }

        protected internal void fset_RestrictedExtent(DRAROVEL_Extent a)
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).RestrictedExtent = a;
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).RestrictedExtent = a;
        }

        void IGIS_Viewer.fset_RestrictedExtent(DRAROVEL_Extent _value)
        {
            fset_RestrictedExtent( _value );
        }

        protected internal double fget_RotationAngle()
        {
            double _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).RotationAngle;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).RotationAngle;

            return _result;
        }

        double IGIS_Viewer.fget_RotationAngle()
        {
            return fget_RotationAngle();
        }

        protected internal void fset_RotationAngle(double a)
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).RotationAngle = a;
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).RotationAngle = a;
        }

        void IGIS_Viewer.fset_RotationAngle(double _value)
        {
            fset_RotationAngle( _value );
        }

        protected internal DRAROVEL_Point fget_RotationPoint()
        {
            DRAROVEL_Point _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).RotationPoint;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).RotationPoint;

            return _result;
        }

        DRAROVEL_Point IGIS_Viewer.fget_RotationPoint()
        {
            return fget_RotationPoint();
        }

        protected internal void fset_RotationPoint(DRAROVEL_Point a)
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).RotationPoint = a;
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).RotationPoint = a;
        }

        void IGIS_Viewer.fset_RotationPoint(DRAROVEL_Point _value)
        {
            fset_RotationPoint( _value );
        }

        /// <summary>
        /// ScaleAsFloat backs two public properties, Scale and ScaleAsFloat, so both always read
        /// and write the same value.
        /// </summary>
        protected internal double fget_ScaleAsFloat()
        {
            double _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).ScaleAsFloat;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).ScaleAsFloat;

            return _result;
        }

        double IGIS_Viewer.fget_ScaleAsFloat()
        {
            return fget_ScaleAsFloat();
        }

        protected internal void fset_ScaleAsFloat(double a)
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).ScaleAsFloat = a;
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).ScaleAsFloat = a;
        }

        void IGIS_Viewer.fset_ScaleAsFloat(double _value)
        {
            fset_ScaleAsFloat( _value );
        }

        protected internal string fget_ScaleAsText()
        {
            string _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).ScaleAsText;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).ScaleAsText;

            return _result;
        }

        string IGIS_Viewer.fget_ScaleAsText()
        {
            return fget_ScaleAsText();
        }

        protected internal void fset_ScaleAsText(string a)
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).ScaleAsText = a;
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).ScaleAsText = a;
        }

        void IGIS_Viewer.fset_ScaleAsText(string _value)
        {
            fset_ScaleAsText( _value );
        }

        protected internal DRAROVEL_Color fget_SelectionGisColor()
        {
            DRAROVEL_Color _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).SelectionGisColor;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).SelectionGisColor;

            return _result;
        }

        DRAROVEL_Color IGIS_Viewer.fget_SelectionGisColor()
        {
            return fget_SelectionGisColor();
        }

        protected internal void fset_SelectionGisColor(DRAROVEL_Color a)
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).SelectionGisColor = a;
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).SelectionGisColor = a;
        }

        void IGIS_Viewer.fset_SelectionGisColor(DRAROVEL_Color _value)
        {
            fset_SelectionGisColor( _value );
        }

        protected internal bool fget_SelectionOutlineOnly()
        {
            bool _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).SelectionOutlineOnly;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).SelectionOutlineOnly;

            return _result;
        }

        bool IGIS_Viewer.fget_SelectionOutlineOnly()
        {
            return fget_SelectionOutlineOnly();
        }

        protected internal void fset_SelectionOutlineOnly(bool a)
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).SelectionOutlineOnly = a;
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).SelectionOutlineOnly = a;
        }

        void IGIS_Viewer.fset_SelectionOutlineOnly(bool _value)
        {
            fset_SelectionOutlineOnly( _value );
        }

        protected internal int fget_SelectionTransparency()
        {
            int _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).SelectionTransparency;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).SelectionTransparency;

            return _result;
        }

        int IGIS_Viewer.fget_SelectionTransparency()
        {
            return fget_SelectionTransparency();
        }

        protected internal void fset_SelectionTransparency(int a)
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).SelectionTransparency = a;
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).SelectionTransparency = a;
        }

        void IGIS_Viewer.fset_SelectionTransparency(int _value)
        {
            fset_SelectionTransparency( _value );
        }

        protected internal int fget_SelectionWidth()
        {
            int _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).SelectionWidth;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).SelectionWidth;

            return _result;
        }

        int IGIS_Viewer.fget_SelectionWidth()
        {
            return fget_SelectionWidth();
        }

        protected internal void fset_SelectionWidth(int a)
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).SelectionWidth = a;
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).SelectionWidth = a;
        }

        void IGIS_Viewer.fset_SelectionWidth(int _value)
        {
            fset_SelectionWidth( _value );
        }

        protected internal int fget_SystemPPI()
        {
            int _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).SystemPPI;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).SystemPPI;

            return _result;
        }

        int IGIS_Viewer.fget_SystemPPI()
        {
            return fget_SystemPPI();
        }

        protected internal bool fget_UponDestroy()
        {
            bool _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).UponDestroy;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).UponDestroy;

            return _result;
        }

        bool IGIS_Viewer.fget_UponDestroy()
        {
            return fget_UponDestroy();
        }

        protected internal bool fget_UseAnimations()
        {
            bool _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).UseAnimations;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).UseAnimations;

            return _result;
        }

        bool IGIS_Viewer.fget_UseAnimations()
        {
            return fget_UseAnimations();
        }

        protected internal void fset_UseAnimations(bool a)
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).UseAnimations = a;
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).UseAnimations = a;
        }

        void IGIS_Viewer.fset_UseAnimations(bool _value)
        {
            fset_UseAnimations( _value );
        }

        protected internal bool fget_UseRTree()
        {
            bool _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).UseRTree;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).UseRTree;

            return _result;
        }

        bool IGIS_Viewer.fget_UseRTree()
        {
            return fget_UseRTree();
        }

        protected internal void fset_UseRTree(bool a)
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).UseRTree = a;
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).UseRTree = a;
        }

        void IGIS_Viewer.fset_UseRTree(bool _value)
        {
            fset_UseRTree( _value );
        }

        protected internal IGIS_ViewerParent fget_ViewerParent()
        {
            IGIS_ViewerParent _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).ViewerParent;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).ViewerParent;

            return _result;
        }

        IGIS_ViewerParent IGIS_Viewer.fget_ViewerParent()
        {
            return fget_ViewerParent();
        }

        protected internal IGIS_ViewerParent fget_ViewerParentRoot()
        {
            IGIS_ViewerParent _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).ViewerParentRoot;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).ViewerParentRoot;

            return _result;
        }

        IGIS_ViewerParent IGIS_Viewer.fget_ViewerParentRoot()
        {
            return fget_ViewerParentRoot();
        }

        protected internal DRAROVEL_Point fget_Viewport()
        {
            DRAROVEL_Point _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).Viewport;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).Viewport;

            return _result;
        }

        DRAROVEL_Point IGIS_Viewer.fget_Viewport()
        {
            return fget_Viewport();
        }

        protected internal void fset_Viewport(DRAROVEL_Point a)
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).Viewport = a;
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).Viewport = a;
        }

        void IGIS_Viewer.fset_Viewport(DRAROVEL_Point _value)
        {
            fset_Viewport( _value );
        }

        protected internal DRAROVEL_Extent fget_VisibleExtent()
        {
            DRAROVEL_Extent _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).VisibleExtent;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).VisibleExtent;

            return _result;
        }

        DRAROVEL_Extent IGIS_Viewer.fget_VisibleExtent()
        {
            return fget_VisibleExtent();
        }

        protected internal void fset_VisibleExtent(DRAROVEL_Extent a)
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).VisibleExtent = a;
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).VisibleExtent = a;
        }

        void IGIS_Viewer.fset_VisibleExtent(DRAROVEL_Extent _value)
        {
            fset_VisibleExtent( _value );
        }

        protected internal double fget_Zoom()
        {
            double _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).Zoom;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).Zoom;

            return _result;
        }

        double IGIS_Viewer.fget_Zoom()
        {
            return fget_Zoom();
        }

        protected internal void fset_Zoom(double a)
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).Zoom = a;
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).Zoom = a;
        }

        void IGIS_Viewer.fset_Zoom(double _value)
        {
            fset_Zoom( _value );
        }

        protected internal double fget_ZoomEx()
        {
            double _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).ZoomEx;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).ZoomEx;

            return _result;
        }

        double IGIS_Viewer.fget_ZoomEx()
        {
            return fget_ZoomEx();
        }

        protected internal void fset_ZoomEx(double a)
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).ZoomEx = a;
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).ZoomEx = a;
        }

        void IGIS_Viewer.fset_ZoomEx(double _value)
        {
            fset_ZoomEx( _value );
        }

        protected internal IGIS_Viewer fget_MasterViewer()
        {
            IGIS_Viewer _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).MasterViewer;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).MasterViewer;

            return _result;
        }

        IGIS_Viewer IGIS_Viewer.fget_MasterViewer()
        {
            return fget_MasterViewer();
        }

        protected internal void fset_MasterViewer(IGIS_Viewer a)
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).MasterViewer = a;
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).MasterViewer = a;
        }

        void IGIS_Viewer.fset_MasterViewer(IGIS_Viewer _value)
        {
            fset_MasterViewer( _value );
        }

        protected internal double fget_TemporaryScaleInternal()
        {
            double _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).TemporaryScaleInternal;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).TemporaryScaleInternal;

            return _result;
        }

        double IGIS_Viewer.fget_TemporaryScaleInternal()
        {
            return fget_TemporaryScaleInternal();
        }

        protected internal void fset_TemporaryScaleInternal(double a)
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).TemporaryScaleInternal = a;
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).TemporaryScaleInternal = a;
        }

        void IGIS_Viewer.fset_TemporaryScaleInternal(double _value)
        {
            fset_TemporaryScaleInternal( _value );
        }

        protected internal DRAROVEL_Extent fget_TemporaryVisibleExtent()
        {
            DRAROVEL_Extent _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).TemporaryVisibleExtent;
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).TemporaryVisibleExtent;

            return _result;
        }

        DRAROVEL_Extent IGIS_Viewer.fget_TemporaryVisibleExtent()
        {
            return fget_TemporaryVisibleExtent();
        }

        protected internal void fset_TemporaryVisibleExtent(DRAROVEL_Extent a)
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).TemporaryVisibleExtent = a;
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).TemporaryVisibleExtent = a;
        }

        void IGIS_Viewer.fset_TemporaryVisibleExtent(DRAROVEL_Extent _value)
        {
            fset_TemporaryVisibleExtent( _value );
        }
        #endregion property accessors

        #region event accessors
        /// <summary>
        /// Event getters return the delegate stored in this wrapper, not anything read from the
        /// native control.
        /// </summary>
        internal DRAROVEL_BusyEvent fget_BusyEvent()
        {
            return busyEvent;
        }

        DRAROVEL_BusyEvent IGIS_PvlViewerWnd.fget_BusyEvent()
        {
            return fget_BusyEvent();
        }

        /// <summary>
        /// The field is stored first so that the proxy already finds the new delegate if the event
        /// fires right after it is attached.
        /// </summary>
        internal void fset_BusyEvent(DRAROVEL_BusyEvent a)
        {
            busyEvent = a;
            // Each non-null assignment attaches the proxy to the native event once more. Only a
            // null assignment detaches it, and each null assignment removes one attachment.
            // Delegate removal matches by target and method, so the freshly created delegate used
            // for "-=" finds the one attached earlier.
            if (a != null)
            {
                // On WPF the busy proxy that gets attached reads busyRoutedEvent, not the
                // busyEvent field set just above.
                if (LorlaRel.RTL.__Global.WPFPlatform)
                    (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).BusyEvent += new LorlaRel.RENNORIX.WPF.DRAROVEL_BusyRoutedEventHandler( doBusyEventWPF );
                else
                    (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).BusyEvent += new DRAROVEL_BusyEvent( doBusyEvent );
            }
            else if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).BusyEvent -= new LorlaRel.RENNORIX.WPF.DRAROVEL_BusyRoutedEventHandler( doBusyEventWPF );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).BusyEvent -= new DRAROVEL_BusyEvent( doBusyEvent );
        }

        void IGIS_PvlViewerWnd.fset_BusyEvent(DRAROVEL_BusyEvent _value)
        {
            fset_BusyEvent( _value );
        }

        internal DRAROVEL_PvlEvent fget_ExtentChangeEvent()
        {
            return extentChangeEvent;
        }

        DRAROVEL_PvlEvent IGIS_PvlViewerWnd.fget_ExtentChangeEvent()
        {
            return fget_ExtentChangeEvent();
        }

        /// <summary>
        /// Extent change uses System.EventHandler on WinForms and RoutedEventHandler on WPF. Both
        /// wrap the same proxy method, which is possible because it takes EventArgs.
        /// </summary>
        internal void fset_ExtentChangeEvent(DRAROVEL_PvlEvent a)
        {
            extentChangeEvent = a;
            if (a != null)
            {
                if (LorlaRel.RTL.__Global.WPFPlatform)
                    (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).ExtentChangeEvent += new System.Windows.RoutedEventHandler( doExtentChangeEvent );
                else
                    (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).ExtentChangeEvent += new System.EventHandler( doExtentChangeEvent );
            }
            else if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).ExtentChangeEvent -= new System.Windows.RoutedEventHandler( doExtentChangeEvent );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).ExtentChangeEvent -= new System.EventHandler( doExtentChangeEvent );
        }

        void IGIS_PvlViewerWnd.fset_ExtentChangeEvent(DRAROVEL_PvlEvent _value)
        {
            fset_ExtentChangeEvent( _value );
        }

        internal DRAROVEL_PvlEvent fget_VisibleExtentChangeEvent()
        {
            return visibleExtentChangeEvent;
        }

        DRAROVEL_PvlEvent IGIS_PvlViewerWnd.fget_VisibleExtentChangeEvent()
        {
            return fget_VisibleExtentChangeEvent();
        }

        internal void fset_VisibleExtentChangeEvent(DRAROVEL_PvlEvent a)
        {
            visibleExtentChangeEvent = a;
            if (a != null)
            {
                if (LorlaRel.RTL.__Global.WPFPlatform)
                    (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).VisibleExtentChangeEvent += new System.Windows.RoutedEventHandler( doVisibleExtentChangeEvent );
                else
                    (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).VisibleExtentChangeEvent += new System.EventHandler( doVisibleExtentChangeEvent );
            }
            else if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).VisibleExtentChangeEvent -= new System.Windows.RoutedEventHandler( doVisibleExtentChangeEvent );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).VisibleExtentChangeEvent -= new System.EventHandler( doVisibleExtentChangeEvent );
        }

        void IGIS_PvlViewerWnd.fset_VisibleExtentChangeEvent(DRAROVEL_PvlEvent _value)
        {
            fset_VisibleExtentChangeEvent( _value );
        }

        internal DRAROVEL_PvlEvent fget_ZoomChangeEvent()
        {
            return zoomChangeEvent;
        }

        DRAROVEL_PvlEvent IGIS_PvlViewerWnd.fget_ZoomChangeEvent()
        {
            return fget_ZoomChangeEvent();
        }

        internal void fset_ZoomChangeEvent(DRAROVEL_PvlEvent a)
        {
            zoomChangeEvent = a;
            if (a != null)
            {
                if (LorlaRel.RTL.__Global.WPFPlatform)
                    (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).ZoomChangeEvent += new System.Windows.RoutedEventHandler( doZoomChangeEvent );
                else
                    (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).ZoomChangeEvent += new System.EventHandler( doZoomChangeEvent );
            }
            else if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).ZoomChangeEvent -= new System.Windows.RoutedEventHandler( doZoomChangeEvent );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).ZoomChangeEvent -= new System.EventHandler( doZoomChangeEvent );
        }

        void IGIS_PvlViewerWnd.fset_ZoomChangeEvent(DRAROVEL_PvlEvent _value)
        {
            fset_ZoomChangeEvent( _value );
        }

        internal DRAROVEL_PaintEvent fget_BeforePaintEvent()
        {
            return beforePaintEvent;
        }

        DRAROVEL_PaintEvent IGIS_PvlViewerWnd.fget_BeforePaintEvent()
        {
            return fget_BeforePaintEvent();
        }

        /// <summary>
        /// The attach and detach pattern is the same as for the busy event. The WPF branch wraps
        /// the proxy that sends null-based paint arguments.
        /// </summary>
        internal void fset_BeforePaintEvent(DRAROVEL_PaintEvent a)
        {
            beforePaintEvent = a;
            if (a != null)
            {
                if (LorlaRel.RTL.__Global.WPFPlatform)
                    (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).BeforePaintEvent += new LorlaRel.RENNORIX.WPF.DRAROVEL_PaintRoutedEventHandler( doBeforePaintEventWPF );
                else
                    (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).BeforePaintEvent += new DRAROVEL_PaintEvent( doBeforePaintEvent );
            }
            else if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).BeforePaintEvent -= new LorlaRel.RENNORIX.WPF.DRAROVEL_PaintRoutedEventHandler( doBeforePaintEventWPF );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).BeforePaintEvent -= new DRAROVEL_PaintEvent( doBeforePaintEvent );
        }

        void IGIS_PvlViewerWnd.fset_BeforePaintEvent(DRAROVEL_PaintEvent _value)
        {
            fset_BeforePaintEvent( _value );
        }

        internal DRAROVEL_PaintEvent fget_AfterPaintEvent()
        {
            return afterPaintEvent;
        }

        DRAROVEL_PaintEvent IGIS_PvlViewerWnd.fget_AfterPaintEvent()
        {
            return fget_AfterPaintEvent();
        }

        internal void fset_AfterPaintEvent(DRAROVEL_PaintEvent a)
        {
            afterPaintEvent = a;
            if (a != null)
            {
                if (LorlaRel.RTL.__Global.WPFPlatform)
                    (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).AfterPaintEvent += new LorlaRel.RENNORIX.WPF.DRAROVEL_PaintRoutedEventHandler( doAfterPaintEventWPF );
                else
                    (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).AfterPaintEvent += new DRAROVEL_PaintEvent( doAfterPaintEvent );
            }
            else if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).AfterPaintEvent -= new LorlaRel.RENNORIX.WPF.DRAROVEL_PaintRoutedEventHandler( doAfterPaintEventWPF );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).AfterPaintEvent -= new DRAROVEL_PaintEvent( doAfterPaintEvent );
        }

        void IGIS_PvlViewerWnd.fset_AfterPaintEvent(DRAROVEL_PaintEvent _value)
        {
            fset_AfterPaintEvent( _value );
        }

        internal DRAROVEL_RendererEvent fget_BeforePaintRendererEvent()
        {
            return beforePaintRendererEvent;
        }

        DRAROVEL_RendererEvent IGIS_PvlViewerWnd.fget_BeforePaintRendererEvent()
        {
            return fget_BeforePaintRendererEvent();
        }

        /// <summary>
        /// Renderer events follow the same pattern. On WPF the proxy repacks the routed arguments.
        /// </summary>
        internal void fset_BeforePaintRendererEvent(DRAROVEL_RendererEvent a)
        {
            beforePaintRendererEvent = a;
            if (a != null)
            {
                if (LorlaRel.RTL.__Global.WPFPlatform)
                    (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).BeforePaintRendererEvent += new LorlaRel.RENNORIX.WPF.DRAROVEL_RendererRoutedEventHandler( doBeforePaintRendererEventWPF );
                else
                    (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).BeforePaintRendererEvent += new DRAROVEL_RendererEvent( doBeforePaintRendererEvent );
            }
            else if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).BeforePaintRendererEvent -= new LorlaRel.RENNORIX.WPF.DRAROVEL_RendererRoutedEventHandler( doBeforePaintRendererEventWPF );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).BeforePaintRendererEvent -= new DRAROVEL_RendererEvent( doBeforePaintRendererEvent );
        }

        void IGIS_PvlViewerWnd.fset_BeforePaintRendererEvent(DRAROVEL_RendererEvent _value)
        {
            fset_BeforePaintRendererEvent( _value );
        }

        internal DRAROVEL_RendererEvent fget_AfterPaintRendererEvent()
        {
            return afterPaintRendererEvent;
        }

        DRAROVEL_RendererEvent IGIS_PvlViewerWnd.fget_AfterPaintRendererEvent()
        {
            return fget_AfterPaintRendererEvent();
        }

        internal void fset_AfterPaintRendererEvent(DRAROVEL_RendererEvent a)
        {
            afterPaintRendererEvent = a;
            if (a != null)
            {
                if (LorlaRel.RTL.__Global.WPFPlatform)
                    (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).AfterPaintRendererEvent += new LorlaRel.RENNORIX.WPF.DRAROVEL_RendererRoutedEventHandler( doAfterPaintRendererEventWPF );
                else
                    (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).AfterPaintRendererEvent += new DRAROVEL_RendererEvent( doAfterPaintRendererEvent );
            }
            else if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).AfterPaintRendererEvent -= new LorlaRel.RENNORIX.WPF.DRAROVEL_RendererRoutedEventHandler( doAfterPaintRendererEventWPF );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).AfterPaintRendererEvent -= new DRAROVEL_RendererEvent( doAfterPaintRendererEvent );
        }

        void IGIS_PvlViewerWnd.fset_AfterPaintRendererEvent(DRAROVEL_RendererEvent _value)
        {
            fset_AfterPaintRendererEvent( _value );
        }

        internal DRAROVEL_RendererEvent fget_PaintExtraEvent()
        {
            return paintExtraEvent;
        }

        DRAROVEL_RendererEvent IGIS_PvlViewerWnd.fget_PaintExtraEvent()
        {
            return fget_PaintExtraEvent();
        }

        internal void fset_PaintExtraEvent(DRAROVEL_RendererEvent a)
        {
            paintExtraEvent = a;
            if (a != null)
            {
                if (LorlaRel.RTL.__Global.WPFPlatform)
                    (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).PaintExtraEvent += new LorlaRel.RENNORIX.WPF.DRAROVEL_RendererRoutedEventHandler( doPaintExtraEventWPF );
                else
                    (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).PaintExtraEvent += new DRAROVEL_RendererEvent( doPaintExtraEvent );
            }
            else if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).PaintExtraEvent -= new LorlaRel.RENNORIX.WPF.DRAROVEL_RendererRoutedEventHandler( doPaintExtraEventWPF );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).PaintExtraEvent -= new DRAROVEL_RendererEvent( doPaintExtraEvent );
        }

        void IGIS_PvlViewerWnd.fset_PaintExtraEvent(DRAROVEL_RendererEvent _value)
        {
            fset_PaintExtraEvent( _value );
        }

        internal DRAROVEL_RendererEvent fget_BeforeUpdateEvent()
        {
            return beforeUpdateEvent;
        }

        DRAROVEL_RendererEvent IGIS_PvlViewerWnd.fget_BeforeUpdateEvent()
        {
            return fget_BeforeUpdateEvent();
        }

        internal void fset_BeforeUpdateEvent(DRAROVEL_RendererEvent a)
        {
            beforeUpdateEvent = a;
            if (a != null)
            {
                if (LorlaRel.RTL.__Global.WPFPlatform)
                    (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).BeforeUpdateEvent += new LorlaRel.RENNORIX.WPF.DRAROVEL_RendererRoutedEventHandler( doBeforeUpdateEventWPF );
                else
                    (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).BeforeUpdateEvent += new DRAROVEL_RendererEvent( doBeforeUpdateEvent );
            }
            else if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).BeforeUpdateEvent -= new LorlaRel.RENNORIX.WPF.DRAROVEL_RendererRoutedEventHandler( doBeforeUpdateEventWPF );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).BeforeUpdateEvent -= new DRAROVEL_RendererEvent( doBeforeUpdateEvent );
        }

        void IGIS_PvlViewerWnd.fset_BeforeUpdateEvent(DRAROVEL_RendererEvent _value)
        {
            fset_BeforeUpdateEvent( _value );
        }

        internal DRAROVEL_RendererEvent fget_AfterUpdateEvent()
        {
            return afterUpdateEvent;
        }

        DRAROVEL_RendererEvent IGIS_PvlViewerWnd.fget_AfterUpdateEvent()
        {
            return fget_AfterUpdateEvent();
        }

        internal void fset_AfterUpdateEvent(DRAROVEL_RendererEvent a)
        {
            afterUpdateEvent = a;
            if (a != null)
            {
                if (LorlaRel.RTL.__Global.WPFPlatform)
                    (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).AfterUpdateEvent += new LorlaRel.RENNORIX.WPF.DRAROVEL_RendererRoutedEventHandler( doAfterUpdateEventWPF );
                else
                    (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).AfterUpdateEvent += new DRAROVEL_RendererEvent( doAfterUpdateEvent );
            }
            else if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).AfterUpdateEvent -= new LorlaRel.RENNORIX.WPF.DRAROVEL_RendererRoutedEventHandler( doAfterUpdateEventWPF );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).AfterUpdateEvent -= new DRAROVEL_RendererEvent( doAfterUpdateEvent );
        }

        void IGIS_PvlViewerWnd.fset_AfterUpdateEvent(DRAROVEL_RendererEvent _value)
        {
            fset_AfterUpdateEvent( _value );
        }

        internal DRAROVEL_PvlEvent fget_ModeChangeEvent()
        {
            return modeChangeEvent;
        }

        DRAROVEL_PvlEvent IGIS_PvlViewerWnd.fget_ModeChangeEvent()
        {
            return fget_ModeChangeEvent();
        }

        /// <summary>
        /// Unlike extent and zoom, mode change uses a separate WPF proxy. Detaching has to name
        /// that same proxy on the same platform, or the "-=" matches nothing.
        /// </summary>
        internal void fset_ModeChangeEvent(DRAROVEL_PvlEvent a)
        {
            modeChangeEvent = a;
            if (a != null)
            {
                if (LorlaRel.RTL.__Global.WPFPlatform)
                    (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).ModeChangeEvent += new System.Windows.RoutedEventHandler( doModeChangeEventWPF );
                else
                    (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).ModeChangeEvent += new System.EventHandler( doModeChangeEvent );
            }
            else if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).ModeChangeEvent -= new System.Windows.RoutedEventHandler( doModeChangeEventWPF );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).ModeChangeEvent -= new System.EventHandler( doModeChangeEvent );
        }

        void IGIS_PvlViewerWnd.fset_ModeChangeEvent(DRAROVEL_PvlEvent _value)
        {
            fset_ModeChangeEvent( _value );
        }

        internal DRAROVEL_PvlEvent fget_EditorChangeEvent()
        {
            return editorChangeEvent;
        }

        DRAROVEL_PvlEvent IGIS_PvlViewerWnd.fget_EditorChangeEvent()
        {
            return fget_EditorChangeEvent();
        }

        /// <summary>
        /// Editor change also uses a separate WPF proxy. Attaching and detaching must happen on the
        /// same platform to pair up.
        /// </summary>
        internal void fset_EditorChangeEvent(DRAROVEL_PvlEvent a)
        {
            editorChangeEvent = a;
            if (a != null)
            {
                if (LorlaRel.RTL.__Global.WPFPlatform)
                    (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).EditorChangeEvent += new System.Windows.RoutedEventHandler( doEditorChangeEventWPF );
                else
                    (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).EditorChangeEvent += new System.EventHandler( doEditorChangeEvent );
            }
            else if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).EditorChangeEvent -= new System.Windows.RoutedEventHandler( doEditorChangeEventWPF );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).EditorChangeEvent -= new System.EventHandler( doEditorChangeEvent );
        }

        void IGIS_PvlViewerWnd.fset_EditorChangeEvent(DRAROVEL_PvlEvent _value)
        {
            fset_EditorChangeEvent( _value );
        }

        internal DRAROVEL_PvlMouseEvent fget_TapSimpleEvent()
        {
            return tapSimpleEvent;
        }

        DRAROVEL_PvlMouseEvent IGIS_PvlViewerWnd.fget_TapSimpleEvent()
        {
            return fget_TapSimpleEvent();
        }

        /// <summary>
        /// Tap events use the RTL DRAROVEL_TapEvent delegate on WinForms and the routed tap handler on
        /// WPF. Both end in the same PVL mouse delegate.
        /// </summary>
        internal void fset_TapSimpleEvent(DRAROVEL_PvlMouseEvent a)
        {
            tapSimpleEvent = a;
            if (a != null)
            {
                if (LorlaRel.RTL.__Global.WPFPlatform)
                    (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).TapSimpleEvent += new LorlaRel.RENNORIX.WPF.DRAROVEL_TapRoutedEventHandler( doTapSimpleEventWPF );
                else
                    (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).TapSimpleEvent += new LorlaRel.RTL.DRAROVEL_TapEvent( doTapSimpleEvent );
            }
            else if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).TapSimpleEvent -= new LorlaRel.RENNORIX.WPF.DRAROVEL_TapRoutedEventHandler( doTapSimpleEventWPF );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).TapSimpleEvent -= new LorlaRel.RTL.DRAROVEL_TapEvent( doTapSimpleEvent );
        }

        void IGIS_PvlViewerWnd.fset_TapSimpleEvent(DRAROVEL_PvlMouseEvent _value)
        {
            fset_TapSimpleEvent( _value );
        }

        internal DRAROVEL_PvlMouseEvent fget_TapLongEvent()
        {
            return tapLongEvent;
        }

        DRAROVEL_PvlMouseEvent IGIS_PvlViewerWnd.fget_TapLongEvent()
        {
            return fget_TapLongEvent();
        }

        internal void fset_TapLongEvent(DRAROVEL_PvlMouseEvent a)
        {
            tapLongEvent = a;
            if (a != null)
            {
                if (LorlaRel.RTL.__Global.WPFPlatform)
                    (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).TapLongEvent += new LorlaRel.RENNORIX.WPF.DRAROVEL_TapRoutedEventHandler( doTapLongEventWPF );
                else
                    (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).TapLongEvent += new LorlaRel.RTL.DRAROVEL_TapEvent( doTapLongEvent );
            }
            else if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).TapLongEvent -= new LorlaRel.RENNORIX.WPF.DRAROVEL_TapRoutedEventHandler( doTapLongEventWPF );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).TapLongEvent -= new LorlaRel.RTL.DRAROVEL_TapEvent( doTapLongEvent );
        }

        void IGIS_PvlViewerWnd.fset_TapLongEvent(DRAROVEL_PvlMouseEvent _value)
        {
            fset_TapLongEvent( _value );
        }

        internal DRAROVEL_PvlMouseEvent fget_TapDoubleEvent()
        {
            return tapDoubleEvent;
        }

        DRAROVEL_PvlMouseEvent IGIS_PvlViewerWnd.fget_TapDoubleEvent()
        {
            return fget_TapDoubleEvent();
        }

        internal void fset_TapDoubleEvent(DRAROVEL_PvlMouseEvent a)
        {
            tapDoubleEvent = a;
            if (a != null)
            {
                if (LorlaRel.RTL.__Global.WPFPlatform)
                    (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).TapDoubleEvent += new LorlaRel.RENNORIX.WPF.DRAROVEL_TapRoutedEventHandler( doTapDoubleEventWPF );
                else
                    (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).TapDoubleEvent += new LorlaRel.RTL.DRAROVEL_TapEvent( doTapDoubleEvent );
            }
            else if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).TapDoubleEvent -= new LorlaRel.RENNORIX.WPF.DRAROVEL_TapRoutedEventHandler( doTapDoubleEventWPF );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).TapDoubleEvent -= new LorlaRel.RTL.DRAROVEL_TapEvent( doTapDoubleEvent );
        }

        void IGIS_PvlViewerWnd.fset_TapDoubleEvent(DRAROVEL_PvlMouseEvent _value)
        {
            fset_TapDoubleEvent( _value );
        }
        #endregion event accessors

        #region ChangeHash
        /// <summary>
        ///   Return a hash of the viewer changes.
        /// </summary>
        /// <returns>
        ///   Change hash.
        /// </returns>
        public long ChangeHash(
        )
        {
            long _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).ChangeHash(  );
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).ChangeHash(  );

            return _result;
        }
        #endregion ChangeHash

        #region Subscribe
        /// <summary>
        ///   Link control with external subscriber. These subscribers obtains
        ///   notifications from the control.
        /// </summary>
        /// <param name="subscriber">
        ///   External IGIS_Subscribe subscriber with handling notify.
        /// </param>
        public void Subscribe(
            IGIS_Subscribe subscriber
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).Subscribe( subscriber );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).Subscribe( subscriber );
        }
        #endregion Subscribe

        #region UnSubscribe
        /// <summary>
        ///   Unlink control with external subscriber, remove assignment.
        /// </summary>
        /// <param name="subscriber">
        ///   Subscriber that will be removed.
        /// </param>
        public void UnSubscribe(
            IGIS_Subscribe subscriber
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).UnSubscribe( subscriber );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).UnSubscribe( subscriber );
        }
        #endregion UnSubscribe

        #region NotifySubscribers
        /// <summary>
        ///   Obtain the notification from the control. Handling typically need subscribing the control.
        /// </summary>
        /// <param name="notification">
        ///   Event ID. Usually one of GIS_SUBSCRIBE_NOTIFY_* or GIS_SUBSCRIBE_INI_* events.
        /// </param>
        /// <param name="parameters">
        ///   Event parameters.
        /// </param>
        public void NotifySubscribers(
            int notification ,
            object parameters
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).NotifySubscribers( notification , parameters );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).NotifySubscribers( notification , parameters );
        }
        #endregion NotifySubscribers

        #region NotifyPaintException
        /// <summary>
        ///   Obtain the notification from control about paint issues.
        ///   Subscribers be able to force control displaying reconstructions.
        /// </summary>
        /// <param name="id">
        ///   Exception identification
        /// </param>
        /// <param name="ex">
        ///   Exception itself
        /// </param>
        /// <returns>
        ///   True for quiet exit (code continue), false - for exception
        /// </returns>
        public bool NotifyPaintException(
            string id, System.Exception ex
        )
        {
            bool _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).NotifyPaintException( id , ex );
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).NotifyPaintException( id , ex );

            return _result;
        }
        #endregion NotifyPaintException

        #region Lock
        /// <summary>
        /// Lock the viewer but do not interrupt paint process.
        /// </summary>
        /// <remarks>
        ///  Lock/Unlock are implemented as nested. Lock() is equal to Lock(false).
        /// </remarks>
        public void Lock(
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).Lock(  );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).Lock(  );
        }
        #endregion Lock

        #region Unlock
        /// <summary>
        ///   Release lock mechanism call
        /// </summary>
        /// <remarks>
        ///  Lock/Unlock are implemented as nested. Unlock() is equal to Unlock(false).
        /// </remarks>
        public void Unlock(
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).Unlock(  );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).Unlock(  );
        }

        /// <summary>
        ///   Release lock mechanism call.
        /// </summary>
        /// <param name="invalidate">
        ///   if true invalidate plus lock code must be equal zero
        /// </param>
        public void Unlock(
            bool invalidate
        )
        {
            // The invalidate flag is passed straight to the control. Lock and Unlock are nested,
            // as the Lock remarks state, so calls should stay paired.
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).Unlock( invalidate );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).Unlock( invalidate );
        }
        #endregion Unlock

        #region Interrupt
        /// <summary>
        ///   Stop all time-consumed processes in progress of working thread.
        ///   The call generates a hard interrupt. The current operation will not be
        ///   finished and the result of its processing will be incomplete or undefined.
        /// </summary>
        public void Interrupt(
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).Interrupt(  );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).Interrupt(  );
        }
        #endregion

        #region Interrupted
        /// <summary>
        ///   Check if viewer is forced to interrupt a time-consuming process. May be called
        ///   by the working thread while processing is in progress.
        /// </summary>
        /// <returns>
        ///   True if processing was interrupted.
        /// </returns>
        public bool Interrupted(
        )
        {
            bool _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).Interrupted(  );
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).Interrupted(  );

            return _result;
        }
        #endregion Interrupted

        #region HourglassActive
        /// <summary>
        ///   Check if the busy flag is active.
        /// </summary>
        /// <returns>
        ///   True if busyflag is active.
        /// </returns>
        public bool HourglassActive(
        )
        {
            bool _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).HourglassActive(  );
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).HourglassActive(  );

            return _result;
        }
        #endregion HourglassActive

        #region HourglassPrepare
        /// <summary>
        ///   Show or change busy flag with hourglass.
        /// </summary>
        public void HourglassPrepare(
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).HourglassPrepare(  );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).HourglassPrepare(  );
        }
        #endregion HourglassPrepare

        #region HourglassRelease
        /// <summary>
        ///   To restore all Busy Event indication.
        /// </summary>
        public void HourglassRelease(
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).HourglassRelease(  );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).HourglassRelease(  );
        }
        #endregion HourglassRelease

        #region HourglassShake
        /// <summary>
        ///   Change busyflag from hourglass to previous cursor state.
        /// </summary>
        /// <returns>
        ///   True if busy flag restored.
        /// </returns>
        public bool HourglassShake(
        )
        {
            bool _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).HourglassShake(  );
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).HourglassShake(  );

            return _result;
        }
        #endregion HourglassShake

        #region HourglassRestart
        /// <summary>
        ///   To restore all Busy Event indication and display aborted cursor.
        /// </summary>
        public void HourglassRestart(
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).HourglassRestart(  );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).HourglassRestart(  );
        }
        #endregion HourglassRestart

        #region BusyPrepare
        /// <summary>
        ///   Show or change busy flag with busy modal form.
        /// </summary>
        /// <param name="sender">
        ///   Class sender.
        /// </param>
        /// <param name="message">
        ///   Message to be displayed in shading form.
        /// </param>
        public void BusyPrepare(
            object sender, string message
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).BusyPrepare( sender , message );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).BusyPrepare( sender , message );
        }
        #endregion BusyPrepare

        #region BusyRelease
        /// <summary>
        ///   To restore all Busy Event indication and hide the busy modal form.
        /// </summary>
        /// <param name="sender">
        ///   Class sender.
        /// </param>
        public void BusyRelease(
            object sender
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).BusyRelease( sender );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).BusyRelease( sender );
        }
        #endregion BusyRelease

        #region BusyShake
        /// <summary>
        ///   Change busyflag from busy sign to the message via progress.
        /// </summary>
        /// <param name="sender">
        ///   Class sender.
        /// </param>
        /// <param name="curr64">
        ///   Current progress.
        /// </param>
        /// <param name="end64">
        ///   Final progress value.
        /// </param>
        /// <param name="abort">
        ///   If true indicates that process was interrupted.
        /// </param>
        public void BusyShake(
            object sender, long curr64, long end64, ref bool abort
        )
        {
            // abort is passed by ref to the control, so any change it makes to abort is visible to
            // the caller.
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).BusyShake(  sender , curr64 , end64 , ref abort );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).BusyShake(  sender , curr64 , end64 , ref abort );

        }
        #endregion BusyShake

        #region RaiseBusyEvent
        /// <summary>
        ///   Raise BusyEvent event.
        /// </summary>
        /// <param name="_sender">
        ///   source object
        /// </param>
        /// <param name="_e">
        ///   event arguments
        /// </param>
        public void RaiseBusyEvent(
            object _sender ,
            DRAROVEL_BusyEventArgs _e
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).RaiseBusyEvent( _sender , _e );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).RaiseBusyEvent( _sender , _e );
        }
        #endregion RaiseBusyEvent

        #region RaiseHelpEvent
        /// <summary>
        ///   Raise HelpEvent event.
        /// </summary>
        /// <param name="_sender">
        ///   source object
        /// </param>
        /// <param name="_e">
        ///   event arguments
        /// </param>
        public void RaiseHelpEvent(
            object _sender ,
            DRAROVEL_HelpEventArgs _e
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).RaiseHelpEvent( _sender , _e );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).RaiseHelpEvent( _sender , _e );
        }
        #endregion RaiseHelpEvent

        #region  AssignedBusyEvent
        /// <summary>
        ///   Return the assigned busy event.
        /// </summary>
        /// <returns>
        ///   Always null.
        /// </returns>
        public DRAROVEL_BusyEvent AssignedBusyEvent(
        )
        {
         // This method always returns null, whatever has been assigned through fset_BusyEvent.
         return null;
        }
        #endregion

        #region  AssignedHelpEvent
        /// <summary>
        ///   Return the assigned help event.
        /// </summary>
        /// <returns>
        ///   Always null.
        /// </returns>
        public DRAROVEL_HelpEvent AssignedHelpEvent(
        )
        {
            // This method always returns null as well.
            return null;
        }
        #endregion

        #region StorePaintState
        /// <summary>
        ///    Return a state of the viewer as an object.
        /// </summary>
        /// <returns>
        ///    Previous state of the viewer.
        /// </returns>
        public Object StorePaintState(
        )
        {
            object _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).StorePaintState(  );
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).StorePaintState(  );

            return _result;
        }
        #endregion StorePaintState

        #region RestorePaintState
        /// <summary>
        ///    Restore a state of the viewer as stored by StorePaintState.
        /// </summary>
        /// <param name="state">
        ///    State of the viewer to be restored.
        /// </param>
        public void RestorePaintState(
            ref Object state
        )
        {
            // The state is passed by ref, so the control may replace or clear the caller's
            // reference.
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).RestorePaintState( ref state );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).RestorePaintState( ref state );
        }
        #endregion RestorePaintState

        #region BeginPaintInternal
        /// <summary>
        ///   Starts paint procedure.
        /// </summary>
        public void BeginPaintInternal(
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).BeginPaintInternal(  );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).BeginPaintInternal(  );
        }
        #endregion BeginPaintInternal

        #region EndPaintInternal
        /// <summary>
        ///   Ends paint procedure.
        /// </summary>
        public void EndPaintInternal(
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).EndPaintInternal(  );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).EndPaintInternal(  );
        }
        #endregion EndPaintInternal

        #region SynchronizePaint
        /// <summary>
        ///   Synchronize internal paint routines. Useful in some cases when for example
        ///   paintextra event is used in third party thread and that access viewer
        ///   by calling UnprojectExtent() function.
        ///   Function WILL lock viewer.
        /// </summary>
        /// <param name="onlyIfNecessary">
        ///   If true function will not lock a code thread. It will only check if incremental
        ///   paint procedure is currently active and then lock the thread.
        /// </param>
        /// <returns>
        ///   True if lock was successful. False if no action was taken as onlyIfNecessary
        ///   was true and no incremental paint was active.
        /// </returns>
        public bool SynchronizePaint(
            bool onlyIfNecessary
        )
        {
            bool _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).SynchronizePaint( onlyIfNecessary );
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).SynchronizePaint( onlyIfNecessary );

            return _result;
        }
        #endregion SynchronizePaint

        #region ReParentLock
        /// <summary>
        ///   Lock internal routines while controls are in the transition state.
        /// </summary>
        public void ReParentLock(
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).ReParentLock(  );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).ReParentLock(  );
        }
        #endregion ReParentLock

        #region ReParentUnlock
        /// <summary>
        ///   Release the lock.
        /// </summary>
        public void ReParentUnlock(
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).ReParentUnlock(  );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).ReParentUnlock(  );
        }
        #endregion ReParentUnlock

        #region ReParent
        /// <summary>
        ///   For internal use only.
        /// </summary>
        public IGIS_ViewerParent ReParent(
            IGIS_ViewerParent parent
        )
        {
            IGIS_ViewerParent _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).ReParent( parent );
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).ReParent( parent );

            return _result;
        }
        #endregion ReParent

        #region AttachLayer
        /// <summary>
        ///   Attach layer to the viewer, assign it to collection
        ///   (DoEdit = False).
        /// </summary>
        /// <param name="layer">
        ///   Layer to be attached.
        /// </param>
        /// <returns>
        ///   Always null.
        /// </returns>
        /// <remarks>For internal use only.</remarks>
        public IGIS_Viewer AttachLayer(
            DRAROVEL_LayerAbstract layer
        )
        {
            // The control's AttachLayer result is not used. The method always returns null to its
            // caller.
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).AttachLayer( layer );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).AttachLayer( layer );

            // default of an interface type is null.
            IGIS_Viewer _result = default(IGIS_Viewer);
            return _result;
        }
        #endregion AttachLayer

        #region Open
        /// <summary>
        ///   Set a new project.
        /// </summary>
        /// <param name="path">
        ///   Path to the project. Any extension will be replaced with
        ///   GIS_DEFAULT_PROJECT_EXT. If path is explicitly set to empty string
        ///   then control attachment will be forced. If path is not set
        ///   a standard open file dialog box will be opened.
        /// </param>
        public void Open(
            string path
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).Open( path );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).Open( path );
        }
        #endregion Open

        #region Open
        /// <summary>
        /// Set a new project.
        /// </summary>
        /// <param name="path">
        ///   Path to the project. Any extension will be replaced with
        ///   GIS_DEFAULT_PROJECT_EXT. If path is explicitly set to empty string
        ///   then control attachment will be forced. If path is not set
        ///   a standard open file dialog box will be opened.
        /// </param>
        /// <param name="quiet">
        ///   If set to False it will throw exception if file cannot be opened.
        /// </param>
        public void Open(
            string path ,
            bool quiet
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).Open( path  , quiet  );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).Open( path  , quiet  );
        }
        #endregion Open

        #region OpenEx
        /// <summary>
        /// Set a new project.
        /// </summary>
        /// <param name="proj">
        ///   Configuration file used for same project
        /// </param>
        /// <param name="path">
        ///   Path to the project. Any extension will be replaced with
        ///   GIS_DEFAULT_PROJECT_EXT. If path is explicitly set to empty string
        ///   then control attachment will be forced. If path is not set
        ///   a standard open file dialog box will be opened.
        /// </param>
        public void OpenEx(
            DRAROVEL_ConfigAbstract proj ,
            string path
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).OpenEx( proj , path );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).OpenEx( proj , path );
        }
        #endregion OpenEx

        #region OpenEx
        /// <summary>
        /// Set a new project.
        /// </summary>
        /// <param name="proj">
        ///   Configuration file used for same project
        /// </param>
        /// <param name="path">
        ///   Path to the project. Any extension will be replaced with
        ///   GIS_DEFAULT_PROJECT_EXT. If path is explicitly set to empty string
        ///   then control attachment will be forced. If path is not set
        ///   a standard open file dialog box will be opened.
        /// </param>
        /// <param name="quiet">
        ///   If set to False it will throw exception if file cannot be opened.
        /// </param>
        public void OpenEx(
            DRAROVEL_ConfigAbstract proj ,
            string path ,
            bool quiet
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).OpenEx( proj , path  , quiet  );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).OpenEx( proj , path  , quiet  );
        }
        #endregion OpenEx

        #region OpenAsync
        /// <summary>
        /// Set a new project asynchronously.
        /// </summary>
        /// <param name="path">
        ///   Path to the project. Any extension will be replaced with
        ///   GIS_DEFAULT_PROJECT_EXT. If path is explicitly set to empty string
        ///   then control attachment will be forced. If path is not set
        ///   a standard open file dialog box will be opened.
        /// </param>
        /// <param name="_callback">
        ///  a procedure that will be called upon completion.
        /// </param>
        /// <exception cref="EGIS_Exception">
        ///   If file cannot be opened.
        /// </exception>
        public System.Threading.Tasks.Task<IGIS_AsyncResult> OpenAsync(
            string path,
            DRAROVEL_AsyncCallback _callback
        )
        {
            System.Threading.Tasks.Task<IGIS_AsyncResult> _result;

            // The async overloads always cast to the WinForms viewer and never consult
            // WPFPlatform, so they work only while oControl is a WinForms viewer; with a WPF
            // control the cast yields null and the call throws.
            _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).OpenAsync(
                path, _callback
            );

            return _result;
        }
        #endregion OpenAsync

        #region OpenAsync
        /// <summary>
        /// Set a new project.
        /// </summary>
        /// <param name="path">
        ///   Path to the project. Any extension will be replaced with
        ///   GIS_DEFAULT_PROJECT_EXT. If path is explicitly set to empty string
        ///   then control attachment will be forced. If path is not set
        ///   a standard open file dialog box will be opened.
        /// </param>
        /// <param name="quiet">
        ///   If set to False it will throw exception if file cannot be opened.
        /// </param>
        /// <param name="_callback">
        ///  a procedure that will be called upon completion.
        /// </param>
        public System.Threading.Tasks.Task<IGIS_AsyncResult> OpenAsync(
            string path ,
            bool quiet ,
            DRAROVEL_AsyncCallback _callback
        )
        {
            System.Threading.Tasks.Task<IGIS_AsyncResult> _result;

            // This overload takes the same WinForms-only path.
            _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).OpenAsync(
                path  , quiet  , _callback
            );

            return _result;
        }
        #endregion OpenAsync

        #region OpenExAsync
        /// <summary>
        /// Set a new project asynchronously.
        /// </summary>
        /// <param name="proj">
        ///   Configuration file used for same project
        /// </param>
        /// <param name="path">
        ///   Path to the project. Any extension will be replaced with
        ///   GIS_DEFAULT_PROJECT_EXT. If path is explicitly set to empty string
        ///   then control attachment will be forced. If path is not set
        ///   a standard open file dialog box will be opened.
        /// </param>
        /// <param name="_callback">
        ///  a procedure that will be called upon completion.
        /// </param>
        public System.Threading.Tasks.Task<IGIS_AsyncResult> OpenExAsync(
            DRAROVEL_ConfigAbstract proj ,
            string path,
            DRAROVEL_AsyncCallback _callback
        )
        {
            System.Threading.Tasks.Task<IGIS_AsyncResult> _result;

            // OpenExAsync also casts to the WinForms viewer only.
            _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).OpenExAsync(
                proj , path, _callback
            );

            return _result;
        }
        #endregion OpenExAsync

        #region OpenExAsync
        /// <summary>
        /// Set a new project asynchronously.
        /// </summary>
        /// <param name="proj">
        ///   Configuration file used for same project
        /// </param>
        /// <param name="path">
        ///   Path to the project. Any extension will be replaced with
        ///   GIS_DEFAULT_PROJECT_EXT. If path is explicitly set to empty string
        ///   then control attachment will be forced. If path is not set
        ///   a standard open file dialog box will be opened.
        /// </param>
        /// <param name="quiet">
        ///   If set to False it will throw exception if file cannot be opened.
        /// </param>
        /// <param name="_callback">
        ///  a procedure that will be called upon completion.
        /// </param>
        public System.Threading.Tasks.Task<IGIS_AsyncResult> OpenExAsync(
            DRAROVEL_ConfigAbstract proj ,
            string path ,
            bool quiet ,
            DRAROVEL_AsyncCallback _callback
        )
        {
            System.Threading.Tasks.Task<IGIS_AsyncResult> _result;

            // The same WinForms-only path, this time with the quiet flag.
            _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).OpenExAsync(
                proj , path , quiet  , _callback
            );

            return _result;
        }
        #endregion OpenExAsync

        #region Close
        /// <summary>
        ///   Close the subscription from layer or from project.
        /// </summary>
        public void Close(
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).Close(  );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).Close(  );
        }
        #endregion Close

        #region ReadConfig
        /// <summary>
        ///   Read view parameters from configuration file.
        /// </summary>
        public void ReadConfig(
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).ReadConfig(  );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).ReadConfig(  );
        }
        #endregion ReadConfig

        #region RereadConfig
        /// <summary>
        ///   Reread layers and other view parameters from configuration file.
        /// </summary>
        public void RereadConfig(
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).RereadConfig(  );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).RereadConfig(  );
        }
        #endregion RereadConfig

        #region WriteConfig
        /// <summary>
        ///   Write view parameters to configuration file.
        /// </summary>
        public void WriteConfig(
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).WriteConfig(  );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).WriteConfig(  );
        }
        #endregion WriteConfig

        #region Add
        /// <summary>
        ///   Adds a layer to the viewer. Does not attach or open layer.
        /// </summary>
        /// <param name="layer">
        ///   Layer to be added.
        /// </param>
        public void Add(
           DRAROVEL_LayerAbstract layer
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).Add( layer );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).Add( layer );
        }
        #endregion Add

        #region Get
        /// <summary>
        ///   Return a native layer instance.
        /// </summary>
        /// <param name="name">
        ///   Layer name.
        /// </param>
        /// <returns>
        ///   Native layer object or null if layer was not found.
        /// </returns>
        public DRAROVEL_LayerAbstract Get(
           String name
        )
        {
            DRAROVEL_LayerAbstract _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).Get( name );
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).Get( name );

            return _result;
        }
        #endregion Get

        #region Delete
        /// <summary>
        ///   Delete a layer from the viewer.
        /// </summary>
        /// <param name="name">
        ///   Name of the layer to be deleted.
        /// </param>
        public void Delete(
           String name
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).Delete(  name  );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).Delete(  name  );
        }
        #endregion Delete


        #region AddHierarchy
        /// <summary>
        ///   Add all hierarchy layers to the viewer.
        ///   The same as using Hierarchy Manager.
        /// </summary>
        public void AddHierarchy(
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).AddHierarchy(  );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).AddHierarchy(  );
        }
        #endregion AddHierarchy

        #region Draw
        /// <summary>
        ///   Draw the contents of the viewer onto a specified device context,
        ///   for devices other then specified in DRAROVEL_ViewerMode type.
        /// </summary>
        /// <param name="context">
        ///  Graphics object.
        /// </param>
        /// <param name="mode">
        ///  Drawing mode.
        /// </param>
        public void Draw(
            Object  context, DRAROVEL_DrawMode  mode
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).Draw( context , mode );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).Draw( context , mode );
        }
        #endregion Draw

        #region GetGrid
        /// <summary>
        ///   Prepare a Z grid based on DRAROVEL_ShapeType.Arc shapes for specified context.
        /// </summary>
        /// <param name="extent">
        ///   Extent in a current CS.
        /// </param>
        /// <param name="buffer">
        ///   A preallocated, two-dimensional array in which the result elements
        ///   will be stored, so that the second index points to a
        ///   one-dimensional array corresponding to a horizontal scan.
        /// </param>
        /// <returns>
        ///   True if grid has been successfully returned.
        /// </returns>
        /// <remarks>
        ///   This is a convenience method. Overall performance and accuracy can be improved by use
        ///   of some external library method or by manual calculations.
        /// </remarks>
        public bool GetGrid(
            DRAROVEL_Extent extent ,
            float[][] buffer
        )
        {
            bool _result;

            // The caller allocates buffer; the control fills it in place and returns only a
            // success flag.
            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).GetGrid( extent , buffer );
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).GetGrid( extent , buffer );

            return _result;
        }
        #endregion GetGrid

        #region RevertAll
        /// <summary>
        ///   Revert all uncommited editing changes.
        /// </summary>
        public void RevertAll(
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).RevertAll(  );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).RevertAll(  );
        }
        #endregion RevertAll

        #region SaveProject
        /// <summary>
        ///   Save project file if IsModified is true. All unsaved layers
        ///   will be prompted to save.
        /// </summary>
        public void SaveProject(
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).SaveProject(  );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).SaveProject(  );
        }
        #endregion SaveProject

        #region SaveProject
        /// <summary>
        ///   Save project file if IsModified is true or force
        ///   is true. All unsaved layers will be prompted to save.
        /// </summary>
        /// <param name="force">
        ///   If true then force save layer.
        /// </param>
        public void SaveProject(
            bool force
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).SaveProject( force );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).SaveProject( force );
        }
        #endregion SaveProject

        #region SaveProjectAs
        /// <summary>
        ///   Save project under a new file. All unsaved layers
        ///   will be prompted to save.
        /// </summary>
        /// <param name="path">
        ///   New project path.
        /// </param>
        public void SaveProjectAs(
            string path
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).SaveProjectAs( path );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).SaveProjectAs( path );
        }
        #endregion SaveProjectAs

        #region SaveProjectAs
        /// <summary>
        ///   Save project under a new file. All unsaved layers
        ///   will be prompted to save.
        /// </summary>
        /// <param name="path">
        ///   New project path.
        /// </param>
        /// <param name="force">
        ///   If true then force save project.
        /// </param>
        public void SaveProjectAs(
            string path ,
            bool force
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).SaveProjectAs( path , force );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).SaveProjectAs( path , force );
        }
        #endregion SaveProjectAs

        #region SaveProjectAsEx
        /// <summary>
        ///   Save project under a new file. All unsaved layers
        ///   will be prompted to save.
        /// </summary>
        /// <param name="proj">
        ///   configuration file used for same project
        /// </param>
        /// <param name="path">
        ///   New project path.
        /// </param>
        public void SaveProjectAsEx(
            DRAROVEL_ConfigAbstract proj , string path
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).SaveProjectAsEx( proj , path );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).SaveProjectAsEx( proj , path );
        }
        #endregion SaveProjectAsEx

        #region SaveProjectAsEx
        /// <summary>
        ///   Save project under a new file. All unsaved layers
        ///   will be prompted to save.
        /// </summary>
        /// <param name="proj">
        ///   configuration file used for same project
        /// </param>
        /// <param name="path">
        ///   New project path.
        /// </param>
        /// <param name="force">
        ///   If true then force save project.
        /// </param>
        public void SaveProjectAsEx(
          DRAROVEL_ConfigAbstract proj , string path ,
          bool                force
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).SaveProjectAsEx( proj , path , force );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).SaveProjectAsEx( proj , path , force );
        }
        #endregion SaveProjectAsEx

        #region SaveData
        /// <summary>
        ///   Save all unsaved layers.
        /// </summary>
        public void SaveData(
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).SaveData(  );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).SaveData(  );
        }
        #endregion SaveData

        #region SaveAll
        /// <summary>
        ///   Save all unsaved layers and DefaultConfig.
        /// </summary>
        public void SaveAll(
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).SaveAll(  );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).SaveAll(  );
        }
        #endregion

        #region  MustSave
        /// <summary>
        ///   Check if any layer requires saving.
        /// </summary>
        /// <returns>
        ///   True if saving required.
        /// </returns>
        public bool MustSave(
        )
        {
            bool _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).MustSave(  );
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).MustSave(  );

            return _result;
        }
        #endregion MustSave

        #region MarkModified
        /// <summary>
        ///   Mark the viewer as modified.
        /// </summary>
        public void MarkModified(
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).MarkModified(  );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).MarkModified(  );
        }
        #endregion

        #region RecalcExtent
        /// <summary>
        ///  Recalculate extent of all layers after changes of coordinate system etc.
        /// </summary>
        public void RecalcExtent(
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).RecalcExtent(  );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).RecalcExtent(  );
        }
        #endregion RecalcExtent

        #region Reposition
        /// <summary>
        ///   Reposition the viewer. Useful after parent resize.
        /// </summary>
        public void Reposition(
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).Reposition(  );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).Reposition(  );
        }
        #endregion Reposition

        #region InvalidateExtent
        /// <summary>
        ///   Invalidate an extent of the viewer that should be redrawn.
        /// </summary>
        /// <param name="extent">
        ///   Extent that should be invalidated.
        /// </param>
        [Obsolete]
        public void InvalidateExtent(
            DRAROVEL_Extent extent
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).InvalidateExtent( extent );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).InvalidateExtent( extent );
        }
        #endregion InvalidateExtent

        #region InvalidateExtent
        /// <summary>
        ///   Invalidate an extent of the viewer that should be redrawn.
        /// </summary>
        /// <param name="extent">
        ///   Extent that should be invalidated.
        /// </param>
        /// <param name="immediate">
        ///   True if immediate update is required.
        /// </param>
        [Obsolete]
        public void InvalidateExtent(
            DRAROVEL_Extent extent ,
            bool immediate
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).InvalidateExtent( extent , immediate );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).InvalidateExtent( extent , immediate );
        }
        #endregion InvalidateExtent

        #region InvalidateWholeMap
        /// <summary>
        ///   Invalidate the whole map and update the viewer.
        /// </summary>
        public void InvalidateWholeMap(
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).InvalidateWholeMap(  );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).InvalidateWholeMap(  );
        }
        #endregion InvalidateWholeMap

        #region InvalidateTopmost
        /// <summary>
        ///   Update only topmost layer.
        /// </summary>
        public void InvalidateTopmost(
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).InvalidateTopmost(  );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).InvalidateTopmost(  );
        }
        #endregion InvalidateTopmost

        #region InvalidateBasemap
        /// <summary>
        ///   Update only the basemap.
        /// </summary>
        public void InvalidateBasemap(
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).InvalidateBasemap(  );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).InvalidateBasemap(  );
        }
        #endregion InvalidateBasemap

        #region InvalidateSelection
        /// <summary>
        ///   Update only the selection.
        /// </summary>
        public void InvalidateSelection(
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).InvalidateSelection(  );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).InvalidateSelection(  );
        }
        #endregion InvalidateSelection

        #region InvalidateEditor
        /// <summary>
        ///   Update only editor related shapes.
        /// </summary>
        /// <param name="immediate">
        ///   True if immediate update is required.
        /// </param>
        public void InvalidateEditor(
            bool immediate
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).InvalidateEditor( immediate  );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).InvalidateEditor( immediate  );
        }
        #endregion InvalidateEditor

        #region FullExtentZoom
        /// <summary>
        ///   Return a zoom level to display entire layers extent.
        /// </summary>
        /// <returns>
        ///   Zoom level.
        /// </returns>
        public double FullExtentZoom(
        )
        {
            double _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).FullExtentZoom(  );
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).FullExtentZoom(  );

            return _result;
        }
        #endregion FullExtentZoom

        #region FullExtent
        /// <summary>
        ///   Change zoom level to display entire layers extent.
        /// </summary>
        public void FullExtent(
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).FullExtent(  );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).FullExtent(  );
        }
        #endregion FullExtent

        #region Locate
        /// <summary>
        ///   Locate shape under a specific location in the visible map
        ///   using a tolerance factor.
        /// </summary>
        /// <param name="point">
        ///   Given point.
        /// </param>
        /// <param name="tolerance">
        ///   Tolerance factor.
        /// </param>
        /// <returns>
        ///   Located shape or null.
        /// </returns>
        public DRAROVEL_ShapeAbstract Locate(
            DRAROVEL_Point point,
            double tolerance
        )
        {
            DRAROVEL_ShapeAbstract _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).Locate( point , tolerance );
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).Locate( point , tolerance );

            return _result;
        }
        #endregion Locate

        #region Locate
        /// <summary>
        ///   Locate shape under a specific location in the visible map
        ///   using a tolerance factor.
        /// </summary>
        /// <param name="point">
        ///   Given point.
        /// </param>
        /// <param name="tolerance">
        ///   Tolerance factor.
        /// </param>
        /// <param name="only_selectable">
        ///   If false then any shape will be taken into account,
        ///   otherwise only selectable shapes will be taken.
        /// </param>
        /// <returns>
        ///   Located shape or null.
        /// </returns>
        public DRAROVEL_ShapeAbstract Locate(
            DRAROVEL_Point point ,
            double tolerance ,
            bool only_selectable
        )
        {
            DRAROVEL_ShapeAbstract _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).Locate( point , tolerance , only_selectable );
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).Locate( point , tolerance , only_selectable );

            return _result;
        }
        #endregion Locate

        #region Locate
        /// <summary>
        ///   Locate shape under a specific location in the visible map
        ///   using a tolerance factor.
        /// </summary>
        /// <param name="_p">
        ///   Given point in control units.
        /// </param>
        /// <param name="tolerance">
        ///   Tolerance factor.
        /// </param>
        /// <returns>
        ///   Located shape or null.
        /// </returns>
        public DRAROVEL_ShapeAbstract Locate(
            System.Drawing.Point  _p,
            int tolerance
        )
        {
            DRAROVEL_ShapeAbstract _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).Locate( _p , tolerance );
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).Locate( _p , tolerance );

            return _result;
        }
        #endregion Locate

        #region LocateEx
        /// <summary>
        ///   Locate shapes under a specific location in the visible map
        ///   using a tolerance factor.
        /// </summary>
        /// <param name="ptg">
        ///   Given point.
        /// </param>
        /// <param name="tolerance">
        ///   Tolerance factor.
        /// </param>
        /// <param name="only_selectable">
        ///   If false, then any shape will be taken into account,
        ///   otherwise only selectable shapes will be taken.
        /// </param>
        /// <returns>
        ///   Located shapes or null.
        /// </returns>
        public TObjectList<DRAROVEL_ShapeAbstract> LocateEx(
           DRAROVEL_Point ptg ,
           double tolerance ,
           bool only_selectable
        )
        {
            TObjectList<DRAROVEL_ShapeAbstract> _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).LocateEx( ptg , tolerance , only_selectable );
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).LocateEx( ptg , tolerance , only_selectable );

            return _result;
        }
        #endregion LocateEx

        #region MapToScreen
        /// <summary>
        ///   Convert a coordinate Map to Screen.
        /// </summary>
        /// <param name="point">
        ///   Point in a viewers current coordinate system.
        /// </param>
        /// <returns>
        ///   Screen point.
        /// </returns>
        public System.Drawing.Point MapToScreen(
            DRAROVEL_Point point
        )
        {
            System.Drawing.Point _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).MapToScreen( point );
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).MapToScreen( point );

            return _result;
        }
        #endregion MapToScreen

        #region MapToScreen3D
        /// <summary>
        ///   Convert a coordinate Map to Screen.
        /// </summary>
        /// <param name="point">
        ///   Point in a viewers current coordinate system.
        /// </param>
        /// <returns>
        ///   Screen point.
        /// </returns>
        public System.Drawing.Point MapToScreen3D(
            DRAROVEL_Point3D point
        )
        {
            System.Drawing.Point _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).MapToScreen3D( point );
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).MapToScreen3D( point );

            return _result;
        }
        #endregion MapToScreen3D

        #region ScreenToMap
        /// <summary>
        ///   Convert a coordinate Screen to Map.
        /// </summary>
        /// <param name="point">
        ///   any point.
        /// </param>
        /// <returns>
        ///   Map point in a viewers current coordinate system
        /// </returns>
        public DRAROVEL_Point ScreenToMap(
            System.Drawing.Point point
        )
        {
            DRAROVEL_Point _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).ScreenToMap( point );
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).ScreenToMap( point );

            return _result;
        }
        #endregion ScreenToMap

        #region ScreenToMap3D
        /// <summary>
        ///   Convert a coordinate Screen to Map.
        /// </summary>
        /// <param name="point">
        ///   any point.
        /// </param>
        /// <returns>
        ///   Map point in a viewers current coordinate system
        /// </returns>
        public DRAROVEL_Point3D ScreenToMap3D(
            System.Drawing.Point point
        )
        {
            DRAROVEL_Point3D _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).ScreenToMap3D( point );
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).ScreenToMap3D( point );

            return _result;
        }
        #endregion ScreenToMap3D

        #region MapToScreenEx
        /// <summary>
        ///   Convert a coordinate Map to Screen.
        /// </summary>
        /// <param name="point">
        ///   Point in a viewers current coordinate system in pixels.
        /// </param>
        /// <returns>
        ///   Screen extent.
        /// </returns>
        public DRAROVEL_Point MapToScreenEx(
            DRAROVEL_Point point
        )
        {
            DRAROVEL_Point _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).MapToScreenEx( point );
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).MapToScreenEx( point );

            return _result;
        }
        #endregion MapToScreenEx

        #region ScreenToMapEx
        /// <summary>
        ///   Convert a coordinate Screen to Map.
        /// </summary>
        /// <param name="point">
        ///   Point in the screen [full resolution] coordinate system.
        /// </param>
        /// <returns>
        ///   Map extent in a viewers current coordinate system.
        /// </returns>
        public DRAROVEL_Point ScreenToMapEx(
            DRAROVEL_Point point
        )
        {
            DRAROVEL_Point _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).ScreenToMapEx( point );
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).ScreenToMapEx( point );

            return _result;
        }
        #endregion ScreenToMapEx

        #region MapToScreenRect
        /// <summary>
        ///   Convert a rectangle Map to Screen.
        /// </summary>
        /// <param name="extent">
        ///   any extent in a viewers current coordinate system.
        /// </param>
        /// <returns>
        ///   Screen rectangle.
        /// </returns>
        public System.Drawing.Rectangle MapToScreenRect(
            DRAROVEL_Extent extent
        )
        {
            System.Drawing.Rectangle _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).MapToScreenRect( extent );
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).MapToScreenRect( extent );

            return _result;
        }
        #endregion MapToScreenRect

        #region ScreenToMapRect
        /// <summary>
        ///   Convert a rectangle Screen to Map.
        /// </summary>
        /// <param name="rect">
        ///   any rectangle.
        /// </param>
        /// <returns>
        ///   Map extent in a viewers current coordinate system.
        /// </returns>
        public DRAROVEL_Extent ScreenToMapRect(
            System.Drawing.Rectangle  rect
        )
        {
            DRAROVEL_Extent _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).ScreenToMapRect( rect );
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).ScreenToMapRect( rect );

            return _result;
        }
        #endregion ScreenToMapRect

        #region PixelsToTwips
        /// <summary>
        ///   Converts screen pixels to printer's twips.
        /// </summary>
        /// <param name="pixelX">
        ///   coordinate a horizontal scale.
        /// </param>
        public int PixelsToTwips(
            int pixelX
        )
        {
            int _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).PixelsToTwips( pixelX );
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).PixelsToTwips( pixelX );

            return _result;
        }
        #endregion PixelsToTwips

        #region TwipsToPixels
        /// <summary>
        ///   Converts printer's twips to screen pixels.
        /// </summary>
        /// <param name="twipsX">
        ///   value in printer points.
        /// </param>
        public int TwipsToPixels(
            int twipsX
        )
        {
            int _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).TwipsToPixels( twipsX );
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).TwipsToPixels( twipsX );

            return _result;
        }
        #endregion TwipsToPixels

        #region TwipsToPoints
        /// <summary>
        ///   Converts printer's twips to points.
        /// </summary>
        /// <param name="twipsX">
        ///   value in printer points.
        /// </param>
        public int TwipsToPoints(
            int twipsX
        )
        {
            int _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).TwipsToPoints( twipsX );
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).TwipsToPoints( twipsX );

            return _result;
        }
        #endregion TwipsToPoints

        #region MoveViewport
        /// <summary>
        ///   Move viewers viewport in pixels.
        /// </summary>
        /// <param name="viewX">
        ///   Change viewport by this value
        /// </param>
        /// <param name="viewY">
        ///   Change viewport by this value
        /// </param>
        public void MoveViewport(
            ref int viewX , ref int viewY
        )
        {
            // Both offsets are passed by ref, so the control may write adjusted values back into
            // the caller's variables.
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).MoveViewport( ref viewX , ref viewY );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).MoveViewport( ref viewX , ref viewY );
        }
        #endregion MoveViewport

        #region MoveViewportEx
        /// <summary>
        ///   Move viewers viewport in control points with extended accuracy.
        /// </summary>
        /// <param name="viewX">
        ///   Change viewport by this value
        /// </param>
        /// <param name="viewY">
        ///   Change viewport by this value
        /// </param>
        public void MoveViewportEx(
            ref double viewX , ref double viewY
        )
        {
            // These are double offsets passed by ref, so the caller may get back changed values.
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).MoveViewportEx( ref viewX , ref viewY );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).MoveViewportEx( ref viewX , ref viewY );
        }
        #endregion MoveViewportEx

        #region SetViewport
        /// <summary>
        ///   Set viewers viewport in pixels.
        /// </summary>
        /// <param name="viewX">
        ///   Horizontal position
        /// </param>
        /// <param name="viewY">
        ///   Vertical position
        /// </param>
        public void SetViewport(
            ref double viewX , ref double viewY
        )
        {
            // The position is passed by ref, so the values may come back changed.
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).SetViewport( ref viewX , ref viewY );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).SetViewport( ref viewX , ref viewY );
        }
        #endregion SetViewport

        #region CenterViewport
        /// <summary>
        ///   Set viewers viewport into specified point.
        /// </summary>
        /// <param name="ptg">
        ///   Center point
        /// </param>
        public void CenterViewport(
            DRAROVEL_Point ptg
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).CenterViewport( ptg );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).CenterViewport( ptg );
        }
        #endregion CenterViewport

        #region SetCSByWKT
        /// <summary>
        ///   Set as a viewer coordinate system.
        /// </summary>
        /// <param name="wkt">
        ///   WKT string name.
        /// </param>
        public void SetCSByWKT(
            string wkt
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).SetCSByWKT( wkt );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).SetCSByWKT( wkt );
        }
        #endregion SetCSByWKT

        #region SetCSByEPSG
        /// <summary>
        ///   Set as a viewer coordinate system.
        /// </summary>
        /// <param name="epsg_cs">
        ///   EPSG code.
        /// </param>
        public void SetCSByEPSG(
            int epsg_cs
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).SetCSByEPSG( epsg_cs );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).SetCSByEPSG( epsg_cs );
        }
        #endregion SetCSByEPSG

        #region SetCSByWKTFile
        /// <summary>
        ///   Set as a viewer coordinate system.
        /// </summary>
        /// <param name="file_path">
        ///   path to the WKT definition file.
        /// </param>
        public void SetCSByWKTFile(
            string file_path
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).SetCSByWKTFile( file_path );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).SetCSByWKTFile( file_path );
        }
        #endregion SetCSByWKTFile

        #region RotatedPoint
        /// <summary>
        ///   Return a rotated point.
        /// </summary>
        /// <param name="pt">
        ///   Point to be rotated.
        /// </param>
        /// <returns>
        ///   New rotated point.
        /// </returns>
        public DRAROVEL_Point RotatedPoint(
            DRAROVEL_Point pt
        )
        {
            DRAROVEL_Point _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).RotatedPoint( pt );
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).RotatedPoint( pt );

            return _result;
        }

        /// <summary>
        ///   Return an unrotated point.
        /// </summary>
        /// <param name="pt">
        ///   Point to be unrotated.
        /// </param>
        /// <returns>
        ///   New unrotated point.
        /// </returns>
        public DRAROVEL_Point UnrotatedPoint(
            DRAROVEL_Point pt
        )
        {
            DRAROVEL_Point _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).UnrotatedPoint( pt );
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).UnrotatedPoint( pt );

            return _result;
        }
        #endregion

        #region  RotatedPoint3D
        /// <summary>
        ///   Return a rotated point.
        /// </summary>
        /// <param name="pt">
        ///   Point to be rotated.
        /// </param>
        /// <returns>
        ///   New rotated point.
        /// </returns>
        public DRAROVEL_Point3D RotatedPoint3D(
        DRAROVEL_Point3D pt
        )
        {
            DRAROVEL_Point3D _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).RotatedPoint3D( pt );
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).RotatedPoint3D( pt );

            return _result;
        }

        /// <summary>
        ///   Return a rotated point.
        /// </summary>
        /// <param name="pt">
        ///   Point to be rotated.
        /// </param>
        public void RotatedPoint3D_ref(
        ref DRAROVEL_Point3D pt
        )
        {
            // The point is rotated in place through the ref parameter. Nothing is returned.
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).RotatedPoint3D_ref( ref pt );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).RotatedPoint3D_ref( ref pt );
        }


        /// <summary>
        ///   Return an unrotated point.
        /// </summary>
        /// <param name="pt">
        ///   Point to be unrotated.
        /// </param>
        /// <returns>
        ///   New unrotated point.
        /// </returns>
        public DRAROVEL_Point3D UnrotatedPoint3D(
            DRAROVEL_Point3D pt
        )
        {
            DRAROVEL_Point3D _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).UnrotatedPoint3D( pt );
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).UnrotatedPoint3D( pt );

            return _result;
        }

        /// <summary>
        ///   Return an unrotated point.
        /// </summary>
        /// <param name="pt">
        ///   Point to be unrotated.
        /// </param>
        public void UnrotatedPoint3D_ref(
        ref DRAROVEL_Point3D pt
        )
        {
            // The point is unrotated in place through the ref parameter.
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).UnrotatedPoint3D_ref( ref pt );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).UnrotatedPoint3D_ref( ref pt );
        }
        #endregion


        #region RotatedExtent
        /// <summary>
        ///   Return a rotated extent.
        /// </summary>
        /// <param name="ext">
        ///   Extent to be rotated.
        /// </param>
        /// <returns>
        ///   New rotated extent.
        /// </returns>
        public DRAROVEL_Extent RotatedExtent(
            DRAROVEL_Extent ext
        )
        {
            DRAROVEL_Extent _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).RotatedExtent( ext );
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).RotatedExtent( ext );

            return _result;
        }
        #endregion RotatedExtent

        #region UnrotatedExtent
        /// <summary>
        ///   Return an unrotated extent.
        /// </summary>
        /// <param name="ext">
        ///   Extent to be unrotated.
        /// </param>
        /// <returns>
        ///   New unrotated extent.
        /// </returns>
        public DRAROVEL_Extent UnrotatedExtent(
            DRAROVEL_Extent ext
        )
        {
            DRAROVEL_Extent _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).UnrotatedExtent( ext );
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).UnrotatedExtent( ext );

            return _result;
        }
        #endregion UnrotatedExtent

        #region  GetRenderContext
        /// <summary>
        ///   Return render context as object.
        /// </summary>
        public object GetRenderContext(
        )
        {
            object _result;

            if (LorlaRel.RTL.__Global.WPFPlatform)
                _result = (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).GetRenderContext(  );
            else
                _result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).GetRenderContext(  );

            return _result;
        }
        #endregion GetRenderContext

        #region WaitForBackgroundProcesses
        /// <summary>
        ///   Wait until background processes of the viewer are finished.
        /// </summary>
        public void WaitForBackgroundProcesses(
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).WaitForBackgroundProcesses(  );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).WaitForBackgroundProcesses(  );
        }
        #endregion WaitForBackgroundProcesses

        #region WaitForNotBusy
        /// <summary>
        ///   Force waiting for viewer to be not busy.
        /// </summary>
        public void WaitForNotBusy(
            object sender ,
            DRAROVEL_WaitForNotBusyProc proc
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).WaitForNotBusy( sender , proc );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).WaitForNotBusy( sender , proc );
        }
        #endregion WaitForNotBusy

        #region PrintPdf
        /// <summary>
        /// Print content of the control as PDF.
        /// </summary>
        /// <param name="stream">
        /// a stream where PDF will be written
        /// </param>
        public void PrintPdf(System.IO.Stream stream)
        {
            // -1 is passed for both ppi and precision. The value is chosen by this wrapper and is
            // handed to the control unchanged.
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).PrintPdf( stream, -1f, -1f );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).PrintPdf( stream, -1f, -1f );
        }

        /// <summary>
        /// Print content of the control as PDF.
        /// </summary>
        /// <param name="stream">
        /// a stream where PDF will be written
        /// </param>
        /// <param name="ppi">
        /// a resolution of type float
        /// </param>
        /// <param name="precision">
        /// precision of the output
        /// </param>
        public void PrintPdf(System.IO.Stream stream, float ppi, float precision)
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).PrintPdf( stream, ppi, precision );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).PrintPdf( stream, ppi, precision );
        }

        /// <summary>
        /// Print content of the control as PDF.
        /// </summary>
        /// <param name="path">
        /// file where PDF will be written
        /// </param>
        public void PrintPdf(string path)
        {
            // The same -1 values for ppi and precision are used when writing to a file path.
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).PrintPdf( path, -1f, -1f );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).PrintPdf( path, -1f, -1f );
        }

        /// <summary>
        /// Print content of the control as PDF.
        /// </summary>
        /// <param name="path">
        /// file where PDF will be written
        /// </param>
        /// <param name="ppi">
        /// a resolution of type float
        /// </param>
        /// <param name="precision">
        /// precision of the output
        /// </param>
        public void PrintPdf(string path, float ppi, float precision)
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).PrintPdf( path , ppi, precision );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).PrintPdf( path , ppi, precision );
        }

        #endregion PrintPdf

        
        #region KeepScale
        /// <summary>
        /// For internal use only.
        /// </summary>
        internal bool get_KeepScale(
        )
        {
            // These get_/set_ pairs are extra names for the same fget_/fset_ accessors, so any of
            // the names reads and writes the same control value.
            return fget_KeepScale(  );
        }
        /// <summary>
        /// For internal use only.
        /// </summary>
        internal void  set_KeepScale(
            bool _value
        )
        {
            fset_KeepScale( _value );
        }
        #endregion KeepScale

        #region DelayedUpdate
        /// <summary>
        /// For internal use only.
        /// </summary>
        internal int get_DelayedUpdate(
        )
        {
            return fget_DelayedUpdate(  );
        }
        /// <summary>
        /// For internal use only.
        /// </summary>
        internal void  set_DelayedUpdate(
            int _value
        )
        {
            fset_DelayedUpdate( _value );
        }
        #endregion DelayedUpdate

        #region ProgressiveUpdate
        /// <summary>
        /// For internal use only.
        /// </summary>
        internal int get_ProgressiveUpdate(
        )
        {
            return fget_ProgressiveUpdate(  );
        }
        /// <summary>
        /// For internal use only.
        /// </summary>
        internal void  set_ProgressiveUpdate(
            int _value
        )
        {
            fset_ProgressiveUpdate( _value );
        }
        #endregion ProgressiveUpdate

        #region UseAnimations
        /// <summary>
        /// For internal use only.
        /// </summary>
        internal bool get_UseAnimations(
        )
        {
            return fget_UseAnimations(  );
        }
        /// <summary>
        /// For internal use only.
        /// </summary>
        internal void  set_UseAnimations(
            bool _value
        )
        {
            fset_UseAnimations( _value );
        }
        #endregion UseAnimations

        #endregion internal methods
        #region public properties
        /// <summary>
        /// Public properties are thin wrappers over the fget_/fset_ accessors, so each read goes to
        /// the native control again, and nothing is cached here.
        /// </summary>
        public LorlaRel.RENNORIX.IGIS_Viewer3D Viewer3D {
            get {
                return fget_Viewer3D( );
            }
            set {
                fset_Viewer3D( value );
            }
        }

        public bool View3D {
            get {
                return fget_View3D( );
            }
            set {
                fset_View3D( value );
            }
        }

        public string Copyright {
            get {
                return fget_Copyright( );
            }
        }

        public TStringList CustomData {
            get {
                return fget_CustomData( );
            }
        }

        public bool AutoStyle {
            get {
                return fget_AutoStyle( );
            }
            set {
                fset_AutoStyle( value );
            }
        }

        public DRAROVEL_Extent BigExtent {
            get {
                return fget_BigExtent( );
            }
        }

        public int BigExtentMargin {
            get {
                return fget_BigExtentMargin( );
            }
            set {
                fset_BigExtentMargin( value );
            }
        }

        public int BusyLevel {
            get {
                return fget_BusyLevel( );
            }
        }

        public string BusyText {
            get {
                return fget_BusyText( );
            }
        }

        public DRAROVEL_Point Center {
            get {
                return fget_Center( );
            }
            set {
                fset_Center( value );
            }
        }

        public DRAROVEL_Point CenterPtg {
            get {
                return fget_CenterPtg( );
            }
            set {
                fset_CenterPtg( value );
            }
        }

        public DRAROVEL_Color Color {
            get {
                return fget_Color( );
            }
            set {
                fset_Color( value );
            }
        }

        public DRAROVEL_CSCoordinateSystem CS {
            get {
                return fget_CS( );
            }
            set {
                fset_CS( value );
            }
        }

        public int CustomPPI {
            get {
                return fget_CustomPPI( );
            }
            set {
                fset_CustomPPI( value );
            }
        }

        public DRAROVEL_RendererAbstract Renderer {
            get {
                return fget_Renderer( );
            }
            set {
                fset_Renderer( value );
            }
        }

        public IGIS_Editor Editor {
            get {
                return fget_Editor( );
            }
            set {
                fset_Editor( value );
            }
        }

        public DRAROVEL_Extent Extent {
            get {
                return fget_Extent( );
            }
        }

        public string FileCopyrights {
            get {
                return fget_FileCopyrights( );
            }
        }

        public int FontScale {
            get {
                return fget_FontScale( );
            }
            set {
                fset_FontScale( value );
            }
        }

        public DRAROVEL_Extent FullDrawExtent {
            get {
                return fget_FullDrawExtent( );
            }
        }

        public IGIS_HierarchyManager Hierarchy {
            get {
                return fget_Hierarchy( );
            }
        }

        public bool IncrementalPaint {
            get {
                return fget_IncrementalPaint( );
            }
            set {
                fset_IncrementalPaint( value );
            }
        }

        public bool TiledPaint {
            get {
                return fget_TiledPaint( );
            }
            set {
                fset_TiledPaint( value );
            }
        }

        public bool InPaint {
            get {
                return fget_InPaint( );
            }
        }

        public bool IsBusy {
            get {
                return fget_IsBusy( );
            }
        }

        public bool IsEmpty {
            get {
                return fget_IsEmpty( );
            }
        }

        public bool IsLocked {
            get {
                return fget_IsLocked( );
            }
        }

        public bool IsTopmost {
            get {
                return fget_IsTopmost( );
            }
        }

        public TObjectList<DRAROVEL_LayerAbstract> Items {
            get {
                return fget_Items( );
            }
        }

        public DRAROVEL_LabelsAreaAbstract LabelsReg {
            get {
                return fget_LabelsReg( );
            }
        }

        public double Level {
            get {
                return fget_Level( );
            }
            set {
                fset_Level( value );
            }
        }

        public DRAROVEL_MultiUser MultiUserMode {
            get {
                return fget_MultiUserMode( );
            }
            set {
                fset_MultiUserMode( value );
            }
        }

        public int OverlappedExtentMargin {
            get {
                return fget_OverlappedExtentMargin( );
            }
            set {
                fset_OverlappedExtentMargin( value );
            }
        }

        public int PPI {
            get {
                return fget_PPI( );
            }
        }

        /// <summary>
        /// Writes to ProjectFile reach an empty setter, so the value read back is unchanged.
        /// </summary>
        public DRAROVEL_ConfigAbstract ProjectFile {
            get {
                return fget_ProjectFile( );
            }
            set {
                fset_ProjectFile( value );
            }
        }

        public string ProjectName {
            get {
                return fget_ProjectName( );
            }
        }

        public bool RestrictedDrag {
            get {
                return fget_RestrictedDrag( );
            }
            set {
                fset_RestrictedDrag( value );
            }
        }

        public DRAROVEL_Extent RestrictedExtent {
            get {
                return fget_RestrictedExtent( );
            }
            set {
                fset_RestrictedExtent( value );
            }
        }

        public double RotationAngle {
            get {
                return fget_RotationAngle( );
            }
            set {
                fset_RotationAngle( value );
            }
        }

        public DRAROVEL_Point RotationPoint {
            get {
                return fget_RotationPoint( );
            }
            set {
                fset_RotationPoint( value );
            }
        }

        /// <summary>
        /// Scale and ScaleAsFloat are aliases: both call the same accessors.
        /// </summary>
        public double Scale {
            get {
                return fget_ScaleAsFloat( );
            }
            set {
                fset_ScaleAsFloat( value );
            }
        }

        public double ScaleAsFloat {
            get {
                return fget_ScaleAsFloat( );
            }
            set {
                fset_ScaleAsFloat( value );
            }
        }

        public string ScaleAsText {
            get {
                return fget_ScaleAsText( );
            }
            set {
                fset_ScaleAsText( value );
            }
        }

        public DRAROVEL_Color SelectionGisColor {
            get {
                return fget_SelectionGisColor( );
            }
            set {
                fset_SelectionGisColor( value );
            }
        }

        public bool SelectionOutlineOnly {
            get {
                return fget_SelectionOutlineOnly( );
            }
            set {
                fset_SelectionOutlineOnly( value );
            }
        }

        public int SelectionTransparency {
            get {
                return fget_SelectionTransparency( );
            }
            set {
                fset_SelectionTransparency( value );
            }
        }

        public int SelectionWidth {
            get {
                return fget_SelectionWidth( );
            }
            set {
                fset_SelectionWidth( value );
            }
        }

        public int SystemPPI {
            get {
                return fget_SystemPPI( );
            }
        }

        public IGIS_ViewerParent ViewerParent {
            get {
                return fget_ViewerParent( );
            }
        }

        public IGIS_ViewerParent ViewerParentRoot {
            get {
                return fget_ViewerParentRoot( );
            }
        }

        public DRAROVEL_Point Viewport {
            get {
                return fget_Viewport( );
            }
            set {
                fset_Viewport( value );
            }
        }

        public DRAROVEL_Extent VisibleExtent {
            get {
                return fget_VisibleExtent( );
            }
            set {
                fset_VisibleExtent( value );
            }
        }

        public bool UseRTree {
            get {
                return fget_UseRTree( );
            }
            set {
                fset_UseRTree( value );
            }
        }

        public double Zoom {
            get {
                return fget_Zoom( );
            }
            set {
                fset_Zoom( value );
            }
        }

        public double ZoomEx {
            get {
                return fget_ZoomEx( );
            }
            set {
                fset_ZoomEx( value );
            }
        }

        public IGIS_Viewer MasterViewer {
            get {
                return fget_MasterViewer( );
            }
            set {
                fset_MasterViewer( value );
            }
        }

        public bool UponDestroy {
            get {
                return fget_UponDestroy( );
            }
        }

        public double TemporaryScaleInternal {
            get {
                return fget_TemporaryScaleInternal( );
            }
            set {
                fset_TemporaryScaleInternal( value );
            }
        }

        public DRAROVEL_Extent TemporaryVisibleExtent {
            get {
                return fget_TemporaryVisibleExtent( );
            }
            set {
                fset_TemporaryVisibleExtent( value );
            }
        }
        #endregion public properties
        #region public methods
        /// <summary>
        ///   Print the contents of the viewer at System.Drawing.Graphics.DpiX
        ///   x System.Drawing.Graphics.DpiY resolution to a already created
        ///   bitmap. The bitmap size can be changed to fit the viewer aspect ratio.
        /// </summary>
        /// <param name="bmp">
        ///   bitmap where image will be provided
        /// </param>
        public void PrintBmp(
            ref DRAROVEL_Bitmap bmp
        )
        {
            // bmp is passed by ref, so the control may hand back a different bitmap object, for
            // example one resized to fit the viewer's aspect ratio.
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).PrintBmp( ref  bmp );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).PrintBmp( ref  bmp );
        }

        /// <summary>
        ///   Print the contents of the viewer at Dpi x Dpi resolution to the
        ///   already created bitmap. The bitmap size can be changed to fit the viewer
        ///   aspect ratio.
        /// </summary>
        /// <param name="bmp">
        ///   bitmap where image will be provided
        /// </param>
        /// <param name="painted">
        ///   True if image was taken from displayed buffer,
        ///   otherwise it was grabbed from the disk cache
        /// </param>
        public void PrintBmp(
            ref DRAROVEL_Bitmap bmp ,
            bool painted
        )
        {
            // The painted flag is passed by value, so the caller cannot read back where the image
            // came from through this argument.
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).PrintBmp( ref  bmp  , painted  );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).PrintBmp( ref  bmp  , painted  );
        }

        /// <summary>
        ///   Print the contents of the viewer. Display print dialog.
        /// </summary>
        public void Print(
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).Print(  );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).Print(  );
        }

        /// <summary>
        ///   Print the contents of the viewer.
        /// </summary>
        /// <param name="printer">
        ///   Printer object.
        /// </param>
        public void Print(
           IGIS_Printer printer
        )
        {
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).Print( printer );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).Print( printer );
        }

        /// <summary>
        ///   Zoom at specific point.
        /// </summary>
        /// <param name="factor">
        ///   Zoom factor as percantage.
        /// </param>
        /// <param name="x">
        ///   Viewport position (X).
        /// </param>
        /// <param name="y">
        ///   Viewport position (Y).
        /// </param>
        public void ZoomBy(
            double factor,
            int    x ,
            int    y
        )
        {
            // factor is forwarded as given, and x and y are integer viewport positions, with no
            // conversion in this wrapper.
            if (LorlaRel.RTL.__Global.WPFPlatform)
                (oControl as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).ZoomBy( factor , x , y );
            else
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).ZoomBy( factor , x , y );
        }

        #endregion public methods

    }
}
