/*
 * Puts a Windows Forms viewer control behind the platform-neutral viewer interfaces. doCreate
 * builds a DRAROVEL_ViewerWnd into the shared oControl field and parents it, and most other
 * members cast oControl back to that type and forward the call, so doCreate has to run first.
 * Explicit interface members each call one internal or protected fget_/fset_ method, and the
 * public properties reuse those same methods. Event setters keep the caller's handler in a private
 * field and hook a local do* method onto the control's event; that method adapts the arguments and
 * calls the stored handler when the control fires. A nested MetaClass creates instances.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using LorlaRel.RENNORIX.PVL;

namespace Internal
{
    /// <summary>
    /// Adapter between the platform-neutral viewer interfaces and the Windows Forms viewer control.
    /// Every member casts oControl to DRAROVEL_ViewerWnd with "as", so if doCreate has not run or
    /// stored another type, the cast gives null and the call throws NullReferenceException.
    /// </summary>
    partial class PvlViewerWndWinForms : DRAROVEL_PvlControlWinForms, IGIS_PvlViewerWnd, IGIS_Viewer, IGIS_ViewerWnd
    {
        /// <summary>
        /// Creates the native viewer and attaches it to the context's parent. Every other member
        /// depends on oControl holding a DRAROVEL_ViewerWnd, so it must be set here first.
        /// </summary>
        protected internal override void doCreate(DRAROVEL_PvlContext _context)
        {
            // The concrete viewer is created first and kept in oControl, and the parent is then
            // set through its Control view, so the viewer shows inside the native control the
            // context supplies. If NativeParent is not a Control, the as cast yields null and the
            // viewer is left without a parent, which WinForms accepts.
            oControl = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd(
                                ) ;
            (oControl as Control).Parent = _context.NativeParent as Control;
        }

        /// <summary>
        /// The mode is passed to the control's ControlSet3DMode method, not assigned to a property.
        /// Any checks or side effects of changing the mode happen inside that method, not here.
        /// </summary>
        internal void fset_3DMode(DRAROVEL_Viewer3DMode _val)
        {
        (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                ControlSet3DMode(_val);
        }

        /// <summary>
        /// Only IGIS_PvlViewerWnd declares this setter. The explicit member calls the internal
        /// method, so the cast and the call to the control live in one place.
        /// </summary>
        void IGIS_PvlViewerWnd.fset_3DMode(DRAROVEL_Viewer3DMode _param0)
        {
            fset_3DMode(_param0);
        }

        /// <summary>
        /// View3D is read from the control on every call and never cached in this class. Two
        /// callers reading in turn therefore see whatever the control holds at each moment.
        /// </summary>
        internal bool fget_View3D()
        {
            bool result =
             (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).View3D;
            return result;
        }

        /// <summary>
        /// IGIS_PvlViewerWnd and IGIS_ViewerWnd both declare this getter. Both explicit
        /// implementations call the one internal method, so either interface reports the same flag.
        /// </summary>
        bool IGIS_PvlViewerWnd.fget_View3D()
        {
            return this.fget_View3D();
        }

        /// <summary>
        /// The body is identical to the IGIS_PvlViewerWnd version. A caller holding only
        /// IGIS_ViewerWnd reaches the same control property through fget_View3D.
        /// </summary>
        bool IGIS_ViewerWnd.fget_View3D()
        {
            return this.fget_View3D();
        }

        /// <summary>
        /// The flag is assigned straight to the control. Any redraw or other side effect of the
        /// assignment happens inside the control, not here.
        /// </summary>
        internal void fset_View3D(bool _val)
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
            View3D = _val;
        }

        /// <summary>
        /// Shares fset_View3D with the IGIS_ViewerWnd member below, so a value set through either
        /// interface is read back the same way through both.
        /// </summary>
        void IGIS_PvlViewerWnd.fset_View3D(bool _param0)
        {
            fset_View3D(_param0);
        }

        /// <summary>
        /// Same route as the IGIS_PvlViewerWnd setter. Keeping both on one internal method means a
        /// change to how the flag is written has to be made only once.
        /// </summary>
        void IGIS_ViewerWnd.fset_View3D(bool _param0)
        {
            fset_View3D(_param0);
        }

        /// <summary>
        /// The 3D viewer object comes from the control's Viewer3D property each time. This class
        /// holds no reference of its own, so it cannot drift out of step with the control.
        /// </summary>
        internal IGIS_Viewer3D fget_Viewer3D()
        {
            IGIS_Viewer3D result =
             (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).Viewer3D;
            return result;
        }

        /// <summary>
        /// Explicit implementation for IGIS_PvlViewerWnd. It shares fget_Viewer3D with the
        /// IGIS_ViewerWnd member, so both interfaces return the same object.
        /// </summary>
        IGIS_Viewer3D IGIS_PvlViewerWnd.fget_Viewer3D()
        {
            return this.fget_Viewer3D();
        }

        /// <summary>
        /// Returns the same object as the IGIS_PvlViewerWnd member because both call fget_Viewer3D.
        /// </summary>
        IGIS_Viewer3D IGIS_ViewerWnd.fget_Viewer3D()
        {
            return this.fget_Viewer3D();
        }

        /// <summary>
        /// The given 3D viewer, null included, is handed to the control's Viewer3D property. No
        /// check is made here, so any validation belongs to the control.
        /// </summary>
        internal void fset_Viewer3D(IGIS_Viewer3D _val)
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
            Viewer3D = _val;
        }

        /// <summary>
        /// Explicit IGIS_PvlViewerWnd setter. It goes through fset_Viewer3D, so assignments from
        /// either interface end in the same control property.
        /// </summary>
        void IGIS_PvlViewerWnd.fset_Viewer3D(IGIS_Viewer3D _param0)
        {
            fset_Viewer3D(_param0);
        }

        /// <summary>
        /// Explicit IGIS_ViewerWnd setter. It shares fset_Viewer3D with the member above.
        /// </summary>
        void IGIS_ViewerWnd.fset_Viewer3D(IGIS_Viewer3D _param0)
        {
            fset_Viewer3D(_param0);
        }

        /// <summary>
        /// The handler fields below hold what callers pass to the fset_*Event methods. Each one is
        /// read by its matching do* method when the control raises the event, and the fget_*Event
        /// method returns it unchanged. They start as null, so until a setter runs the getters
        /// return null and the do* methods do nothing.
        /// </summary>
        private DRAROVEL_BusyEvent fBusyEvent;
        /// <summary>
        /// Extent, visible extent, zoom, editor and mode changes share DRAROVEL_PvlEvent. Its
        /// handler receives only the sender, so their do* methods drop the event arguments.
        /// </summary>
        private DRAROVEL_PvlEvent fExtentChangeEvent;
        private DRAROVEL_PvlEvent fVisibleExtentChangeEvent;
        private DRAROVEL_PvlEvent fZoomChangeEvent;
        private DRAROVEL_PvlEvent fEditorChangeEvent;
        private DRAROVEL_PvlEvent fModeChangeEvent;
        /// <summary>
        /// The three tap handlers use the PVL mouse delegate, which takes buttons, shift state and
        /// coordinates. The matching do* methods build these from the control's tap arguments.
        /// </summary>
        private DRAROVEL_PvlMouseEvent fTapSimpleEvent;
        private DRAROVEL_PvlMouseEvent fTapLongEvent;
        private DRAROVEL_PvlMouseEvent fTapDoubleEvent;
        /// <summary>
        /// Paint and renderer handlers get the control's sender and event arguments passed through
        /// unchanged by their do* methods.
        /// </summary>
        private DRAROVEL_PaintEvent fBeforePaintEvent;
        private DRAROVEL_PaintEvent fAfterPaintEvent;
        private DRAROVEL_RendererEvent fBeforePaintRendererEvent;
        private DRAROVEL_RendererEvent fAfterPaintRendererEvent;
        private DRAROVEL_RendererEvent fPaintExtraEvent;
        private DRAROVEL_RendererEvent fBeforeUpdateEvent;
        private DRAROVEL_RendererEvent fAfterUpdateEvent;

    /// <summary>
    /// Attached to the control's BusyEvent by fset_BusyEvent. Unlike the change events, the busy
    /// arguments are passed to the stored handler as they came.
    /// </summary>
    internal void doBusy( object _sender, DRAROVEL_BusyEventArgs _e )
    {
        // If no handler is stored the event is dropped. The check lets the control fire at a
        // moment when the field is null without a NullReferenceException.
        if ( fBusyEvent != null )
        {
            fBusyEvent( _sender, _e );
        }
    }

    /// <summary>
    /// The method has the EventHandler signature so it can be attached to the control's
    /// ExtentChangeEvent. The PVL handler takes only the sender, so _e is discarded.
    /// </summary>
    internal void doExtentChange( object _sender, EventArgs _e )
    {
        // An extent change that arrives with no stored handler is ignored rather than throwing.
        if ( fExtentChangeEvent != null )
        {
            fExtentChangeEvent( _sender );
        }
    }

    /// <summary>
    /// Attached by fset_VisibleExtentChangeEvent with the same EventHandler signature; only the
    /// sender reaches the PVL handler.
    /// </summary>
    internal void doVisibleExtentChange( object _sender, EventArgs _e )
    {
        if ( fVisibleExtentChangeEvent != null )
        {
            fVisibleExtentChangeEvent( _sender );
        }
    }

    /// <summary>
    /// Attached by fset_ZoomChangeEvent. The zoom change arguments are not forwarded; the handler
    /// learns only which object raised the event.
    /// </summary>
    internal void doZoomChange( object _sender, EventArgs _e )
    {
        if ( fZoomChangeEvent != null )
        {
            fZoomChangeEvent( _sender );
        }
    }

    /// <summary>
    /// Attached by fset_EditorChangeEvent. As with the other change events, _e is dropped and only
    /// the sender is passed on.
    /// </summary>
    internal void doEditorChange( object _sender, EventArgs _e )
    {
        if ( fEditorChangeEvent != null )
        {
            fEditorChangeEvent( _sender );
        }
    }

    /// <summary>
    /// Attached by fset_ModeChangeEvent. The PVL handler gets only the sender; the new mode can be
    /// read back through fget_Mode if it is needed.
    /// </summary>
    internal void doModeChange( object _sender, EventArgs _e )
    {
        if ( fModeChangeEvent != null )
        {
            fModeChangeEvent( _sender );
        }
    }

    /// <summary>
    /// Adapts a tap from the control to the PVL mouse delegate. The button set goes through
    /// PvlMouseButtons.ToPvlMouseButton, the shift state is worked out from the whole argument
    /// object by ShiftStateHelper.TapShiftState, and X and Y are cast to float. A tap at X 120, Y
    /// 45 reaches the handler as 120f and 45f.
    /// </summary>
    internal void doTapSimple( object _sender, DRAROVEL_TapEventArgs _e )
    {
        // A simple tap with no stored handler is dropped before any conversion, so
        // ToPvlMouseButton and TapShiftState run only when someone is listening.
        if ( fTapSimpleEvent != null )
        {
            fTapSimpleEvent( _sender,
                             LorlaRel.RENNORIX.PVL.PvlMouseButtons.ToPvlMouseButton( _e.Buttons ),
                             ShiftStateHelper.TapShiftState( _e ),
                             ( float )_e.X,
                             ( float )_e.Y
                             );
        }
    }

    /// <summary>
    /// Same conversion as doTapSimple, for the control's long-tap event. Keep the three tap
    /// adapters in step if the mouse delegate's parameters change.
    /// </summary>
    internal void doTapLong( object _sender, DRAROVEL_TapEventArgs _e )
    {
        // The handler check comes before the conversions, so an unheard long tap costs nothing
        // beyond the call.
        if ( fTapLongEvent != null )
        {
            fTapLongEvent( _sender,
                           LorlaRel.RENNORIX.PVL.PvlMouseButtons.ToPvlMouseButton( _e.Buttons ),
                           ShiftStateHelper.TapShiftState( _e ),
                           ( float )_e.X,
                           ( float )_e.Y
                           );
        }
    }

    /// <summary>
    /// Same conversion as doTapSimple, for the control's double-tap event.
    /// </summary>
    internal void doTapDouble( object _sender, DRAROVEL_TapEventArgs _e )
    {
        // A double tap with no stored handler is ignored.
        if ( fTapDoubleEvent != null )
        {
            fTapDoubleEvent( _sender,
                             LorlaRel.RENNORIX.PVL.PvlMouseButtons.ToPvlMouseButton( _e.Buttons ),
                             ShiftStateHelper.TapShiftState( _e ),
                             ( float )_e.X,
                             ( float )_e.Y
                             );
        }
    }

    /// <summary>
    /// Attached by fset_BeforePaintEvent. The paint arguments reach the stored handler unchanged,
    /// so anything the handler changes in them is seen by the control once the call returns.
    /// </summary>
    internal void doBeforePaint( object _sender, DRAROVEL_PaintEventArgs _e )
    {
        if ( fBeforePaintEvent != null )
        {
            fBeforePaintEvent( _sender, _e );
        }
    }

    /// <summary>
    /// Attached by fset_AfterPaintEvent and passes through sender and paint arguments untouched.
    /// </summary>
    internal void doAfterPaint( object _sender, DRAROVEL_PaintEventArgs _e )
    {
        if ( fAfterPaintEvent != null )
        {
            fAfterPaintEvent( _sender, _e );
        }
    }

    /// <summary>
    /// Attached by fset_BeforePaintRendererEvent. The renderer arguments are passed on as they came
    /// from the control.
    /// </summary>
    internal void doBeforePaintRenderer( object _sender, DRAROVEL_RendererEventArgs _e )
    {
        if ( fBeforePaintRendererEvent != null )
        {
            fBeforePaintRendererEvent( _sender, _e );
        }
    }

    /// <summary>
    /// Attached by fset_AfterPaintRendererEvent. It forwards sender and renderer arguments without
    /// change.
    /// </summary>
    internal void doAfterPaintRenderer( object _sender, DRAROVEL_RendererEventArgs _e )
    {
        if ( fAfterPaintRendererEvent != null )
        {
            fAfterPaintRendererEvent( _sender, _e );
        }
    }

    /// <summary>
    /// Attached by fset_PaintExtraEvent. It uses the renderer delegate like the before and after
    /// paint renderer events.
    /// </summary>
    internal void doPaintExtra( object _sender, DRAROVEL_RendererEventArgs _e )
    {
        if ( fPaintExtraEvent != null )
        {
            fPaintExtraEvent( _sender, _e );
        }
    }

    /// <summary>
    /// Attached by fset_BeforeUpdateEvent. The renderer arguments pass through unchanged.
    /// </summary>
    internal void doBeforeUpdate( object _sender, DRAROVEL_RendererEventArgs _e )
    {
        if ( fBeforeUpdateEvent != null )
        {
            fBeforeUpdateEvent( _sender, _e );
        }
    }

    /// <summary>
    /// Attached by fset_AfterUpdateEvent. Its shape matches doBeforeUpdate, and the two are wired
    /// by separate setters.
    /// </summary>
    internal void doAfterUpdate( object _sender, DRAROVEL_RendererEventArgs _e )
    {
        if ( fAfterUpdateEvent != null )
        {
            fAfterUpdateEvent( _sender, _e );
        }
    }

        /// <summary>
        /// From here to fget_TemporaryVisibleExtent each value follows one pattern: a protected
        /// internal fget_ and, when writable, fset_ that cast oControl and read or write the
        /// property of the same name, plus explicit IGIS_Viewer members that call them. Nothing is
        /// cached, so every read goes to the control and every write lands there at once.
        /// </summary>
        protected internal bool fget_AutoStyle()
        {
        bool result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               AutoStyle;
            return result;
        }

        /// <summary>
        /// IGIS_Viewer reaches AutoStyle only through this explicit member. The public AutoStyle
        /// property further down calls the same method.
        /// </summary>
        bool IGIS_Viewer.fget_AutoStyle()
        {
            return this.fget_AutoStyle();
        }

        /// <summary>
        /// The new flag goes straight to the control; whether restyling follows is decided there.
        /// </summary>
        protected internal void fset_AutoStyle(bool _val)
        {
        (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               AutoStyle = _val;
        }

        void IGIS_Viewer.fset_AutoStyle(bool _param0)
        {
            fset_AutoStyle(_param0);
        }

        /// <summary>
        /// BigExtent has a getter only, in this class and on IGIS_Viewer. Its value comes entirely
        /// from the control.
        /// </summary>
        protected internal DRAROVEL_Extent fget_BigExtent()
        {
        DRAROVEL_Extent result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               BigExtent;
            return result;
        }

        DRAROVEL_Extent IGIS_Viewer.fget_BigExtent()
        {
            return this.fget_BigExtent();
        }

        /// <summary>
        /// The margin is an int read from the control. This class does no range check, so any
        /// limits on it are the control's.
        /// </summary>
        protected internal int fget_BigExtentMargin()
        {
        int result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               BigExtentMargin;
            return result;
        }

        int IGIS_Viewer.fget_BigExtentMargin()
        {
            return this.fget_BigExtentMargin();
        }

        /// <summary>
        /// Any int is forwarded, negative values included; acceptance is left to the control.
        /// </summary>
        protected internal void fset_BigExtentMargin(int _val)
        {
        (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               BigExtentMargin = _val;
        }

        void IGIS_Viewer.fset_BigExtentMargin(int _param0)
        {
            fset_BigExtentMargin(_param0);
        }

        /// <summary>
        /// KeepScale is also reachable through get_KeepScale and set_KeepScale near the end, which
        /// call these same methods.
        /// </summary>
        protected internal bool fget_KeepScale()
        {
        bool result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               KeepScale;
            return result;
        }

        bool IGIS_Viewer.fget_KeepScale()
        {
            return this.fget_KeepScale();
        }

        /// <summary>
        /// Writes KeepScale on the control. set_KeepScale and the public KeepScale route arrive
        /// here too.
        /// </summary>
        protected internal void fset_KeepScale(bool _val)
        {
        (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                KeepScale = _val;
        }

        void IGIS_Viewer.fset_KeepScale(bool _param0)
        {
            fset_KeepScale(_param0);
        }

        /// <summary>
        /// BusyLevel is read-only here. It is an int taken from the control each time.
        /// </summary>
        protected internal int fget_BusyLevel()
        {
        int result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               BusyLevel;
            return result;
        }

        int IGIS_Viewer.fget_BusyLevel()
        {
            return this.fget_BusyLevel();
        }

        /// <summary>
        /// Read-only text from the control. A null or empty value is returned as is.
        /// </summary>
        protected internal string fget_BusyText()
        {
        string result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               BusyText;
            return result;
        }

        string IGIS_Viewer.fget_BusyText()
        {
            return this.fget_BusyText();
        }

        /// <summary>
        /// Center and CenterPtg are separate control properties with their own accessor pairs.
        /// Reading one never touches the other here.
        /// </summary>
        protected internal DRAROVEL_Point fget_Center()
        {
        DRAROVEL_Point result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               Center;
            return result;
        }

        DRAROVEL_Point IGIS_Viewer.fget_Center()
        {
            return this.fget_Center();
        }

        /// <summary>
        /// The point is assigned to the control's Center. Any move of the view that follows happens
        /// inside the control.
        /// </summary>
        protected internal void fset_Center( DRAROVEL_Point _val )
        {
        (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               Center = _val;
        }

        void IGIS_Viewer.fset_Center(DRAROVEL_Point _param0)
        {
            fset_Center(_param0);
        }

        /// <summary>
        /// Reads the control's CenterPtg property; it is kept apart from Center in this class.
        /// </summary>
        protected internal DRAROVEL_Point fget_CenterPtg()
        {
        DRAROVEL_Point result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               CenterPtg;
            return result;
        }

        DRAROVEL_Point IGIS_Viewer.fget_CenterPtg()
        {
            return this.fget_CenterPtg();
        }

        /// <summary>
        /// Assigns CenterPtg on the control; the value passes through unchanged.
        /// </summary>
        protected internal void fset_CenterPtg( DRAROVEL_Point _val )
        {
        (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               CenterPtg = _val;
        }

        void IGIS_Viewer.fset_CenterPtg(DRAROVEL_Point _param0)
        {
            fset_CenterPtg(_param0);
        }

        /// <summary>
        /// Returns the control's DRAROVEL_Color, not a System.Drawing color, so callers stay on the
        /// platform-neutral type.
        /// </summary>
        protected internal DRAROVEL_Color fget_Color()
        {
        DRAROVEL_Color result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               Color;
            return result;
        }

        DRAROVEL_Color IGIS_Viewer.fget_Color()
        {
            return this.fget_Color();
        }

        /// <summary>
        /// The color is forwarded unchanged to the control.
        /// </summary>
        protected internal void fset_Color( DRAROVEL_Color _val )
        {
        (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               Color = _val;
        }

        void IGIS_Viewer.fset_Color(DRAROVEL_Color _param0)
        {
            fset_Color(_param0);
        }

        protected internal string fget_Copyright()
        {
        string result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               Copyright;
            return result;
        }

        string IGIS_Viewer.fget_Copyright()
        {
            return this.fget_Copyright();
        }

        /// <summary>
        /// The coordinate system object comes from the control on every read.
        /// </summary>
        protected internal DRAROVEL_CSCoordinateSystem fget_CS()
        {
        DRAROVEL_CSCoordinateSystem result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               CS;
            return result;
        }

        DRAROVEL_CSCoordinateSystem IGIS_Viewer.fget_CS()
        {
            return this.fget_CS();
        }

        /// <summary>
        /// Assigning CS replaces the control's coordinate system directly. SetCSByWKT, SetCSByEPSG
        /// and SetCSByWKTFile further down are other routes to the same control.
        /// </summary>
        protected internal void fset_CS( DRAROVEL_CSCoordinateSystem _val )
        {
        (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               CS = _val;
        }

        void IGIS_Viewer.fset_CS(DRAROVEL_CSCoordinateSystem _param0)
        {
            fset_CS(_param0);
        }

        /// <summary>
        /// CustomPPI is the writable one of three pixel-density values here; PPI and SystemPPI are
        /// read-only.
        /// </summary>
        protected internal int fget_CustomPPI()
        {
        int result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               CustomPPI;
            return result;
        }

        int IGIS_Viewer.fget_CustomPPI()
        {
            return this.fget_CustomPPI();
        }

        /// <summary>
        /// Any int is forwarded to the control's CustomPPI. Zero or negative values are not
        /// filtered here.
        /// </summary>
        protected internal void fset_CustomPPI(int _val)
        {
        (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               CustomPPI = _val;
        }

        void IGIS_Viewer.fset_CustomPPI(int _param0)
        {
            fset_CustomPPI(_param0);
        }

        /// <summary>
        /// DelayedUpdate is also wrapped by get_DelayedUpdate and set_DelayedUpdate near the end of
        /// the class.
        /// </summary>
        protected internal int fget_DelayedUpdate()
        {
        int result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               DelayedUpdate;
            return result;
        }

        int IGIS_Viewer.fget_DelayedUpdate()
        {
            return this.fget_DelayedUpdate();
        }

        /// <summary>
        /// Writes the control's DelayedUpdate. The internal set_DelayedUpdate wrapper ends up here
        /// too.
        /// </summary>
        protected internal void fset_DelayedUpdate(int _val)
        {
        (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               DelayedUpdate = _val;
        }

        void IGIS_Viewer.fset_DelayedUpdate(int _param0)
        {
            fset_DelayedUpdate(_param0);
        }

        /// <summary>
        /// Returns the editor the control holds. Changes to the editor raise the control's
        /// EditorChangeEvent only if the control does so; this class only relays that event through
        /// doEditorChange.
        /// </summary>
        protected internal IGIS_Editor fget_Editor()
        {
        IGIS_Editor result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               Editor;
            return result;
        }

        IGIS_Editor IGIS_Viewer.fget_Editor()
        {
            return this.fget_Editor();
        }

        /// <summary>
        /// Hands the editor, null included, to the control's Editor property.
        /// </summary>
        protected internal void fset_Editor( IGIS_Editor _val )
        {
        (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               Editor = _val;
        }

        void IGIS_Viewer.fset_Editor(IGIS_Editor _param0)
        {
            fset_Editor(_param0);
        }

        /// <summary>
        /// Extent is read-only through this class.
        /// </summary>
        protected internal DRAROVEL_Extent fget_Extent()
        {
        DRAROVEL_Extent result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               Extent;
            return result;
        }

        DRAROVEL_Extent IGIS_Viewer.fget_Extent()
        {
            return this.fget_Extent();
        }

        protected internal string fget_FileCopyrights()
        {
        string result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               FileCopyrights;
            return result;
        }

        string IGIS_Viewer.fget_FileCopyrights()
        {
            return this.fget_FileCopyrights();
        }

        /// <summary>
        /// FontScale is an int; no conversion or clamping happens here.
        /// </summary>
        protected internal int fget_FontScale()
        {
        int result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               FontScale;
            return result;
        }

        int IGIS_Viewer.fget_FontScale()
        {
            return this.fget_FontScale();
        }

        /// <summary>
        /// Any int is forwarded to the control's FontScale.
        /// </summary>
        protected internal void fset_FontScale(int _val)
        {
        (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               FontScale = _val;
        }

        void IGIS_Viewer.fset_FontScale(int _param0)
        {
            fset_FontScale(_param0);
        }

        /// <summary>
        /// FullDrawExtent has a getter only.
        /// </summary>
        protected internal DRAROVEL_Extent fget_FullDrawExtent()
        {
        DRAROVEL_Extent result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               FullDrawExtent;
            return result;
        }

        DRAROVEL_Extent IGIS_Viewer.fget_FullDrawExtent()
        {
            return this.fget_FullDrawExtent();
        }

        /// <summary>
        /// Returns the control's hierarchy manager. AddHierarchy further down also acts on the
        /// control.
        /// </summary>
        protected internal IGIS_HierarchyManager fget_Hierarchy()
        {
        IGIS_HierarchyManager result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               Hierarchy;
            return result;
        }

        IGIS_HierarchyManager IGIS_Viewer.fget_Hierarchy()
        {
            return this.fget_Hierarchy();
        }

        /// <summary>
        /// IncrementalPaint and TiledPaint below are independent flags with separate accessor
        /// pairs.
        /// </summary>
        protected internal bool fget_IncrementalPaint()
        {
        bool result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               IncrementalPaint;
            return result;
        }

        bool IGIS_Viewer.fget_IncrementalPaint()
        {
            return this.fget_IncrementalPaint();
        }

        /// <summary>
        /// The flag goes straight to the control.
        /// </summary>
        protected internal void fset_IncrementalPaint(bool _val)
        {
        (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               IncrementalPaint = _val;
        }

        void IGIS_Viewer.fset_IncrementalPaint(bool _param0)
        {
            fset_IncrementalPaint(_param0);
        }

        /// <summary>
        /// TiledPaint is read from the control each time.
        /// </summary>
        protected internal bool fget_TiledPaint()
        {
        bool result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               TiledPaint;
            return result;
        }

        bool IGIS_Viewer.fget_TiledPaint()
        {
            return this.fget_TiledPaint();
        }

        /// <summary>
        /// Writes TiledPaint on the control without touching IncrementalPaint.
        /// </summary>
        protected internal void fset_TiledPaint(bool _val)
        {
        (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               TiledPaint = _val;
        }

        void IGIS_Viewer.fset_TiledPaint(bool _param0)
        {
            fset_TiledPaint(_param0);
        }

        /// <summary>
        /// InPaint, IsBusy, IsEmpty, IsLocked and IsTopmost below are read-only state flags taken
        /// from the control at the moment of the call.
        /// </summary>
        protected internal bool fget_InPaint()
        {
        bool result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               InPaint;
            return result;
        }

        bool IGIS_Viewer.fget_InPaint()
        {
            return this.fget_InPaint();
        }

        /// <summary>
        /// IsBusy comes from the control; BusyLevel and BusyText above are read the same way.
        /// </summary>
        protected internal bool fget_IsBusy()
        {
        bool result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               IsBusy;
            return result;
        }

        bool IGIS_Viewer.fget_IsBusy()
        {
            return this.fget_IsBusy();
        }

        /// <summary>
        /// Reports the control's IsEmpty flag.
        /// </summary>
        protected internal bool fget_IsEmpty()
        {
        bool result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               IsEmpty;
            return result;
        }

        bool IGIS_Viewer.fget_IsEmpty()
        {
            return this.fget_IsEmpty();
        }

        /// <summary>
        /// Reports the control's IsLocked flag. Lock and Unlock further down are forwarded to the
        /// same control.
        /// </summary>
        protected internal bool fget_IsLocked()
        {
        bool result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               IsLocked;
            return result;
        }

        bool IGIS_Viewer.fget_IsLocked()
        {
            return this.fget_IsLocked();
        }

        /// <summary>
        /// Reports the control's IsTopmost flag.
        /// </summary>
        protected internal bool fget_IsTopmost()
        {
        bool result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               IsTopmost;
            return result;
        }

        bool IGIS_Viewer.fget_IsTopmost()
        {
            return this.fget_IsTopmost();
        }

        /// <summary>
        /// Returns the list object the control's Items yields. This class adds no wrapper of its
        /// own, so what may be done with it is governed by the control; Add, Get and Delete further
        /// down are the forwarding methods for layers.
        /// </summary>
        protected internal TObjectList<DRAROVEL_LayerAbstract> fget_Items()
        {
        TObjectList<DRAROVEL_LayerAbstract> result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               Items;
            return result;
        }

        TObjectList<DRAROVEL_LayerAbstract> IGIS_Viewer.fget_Items()
        {
            return this.fget_Items();
        }

        /// <summary>
        /// Returns the control's labels area object.
        /// </summary>
        protected internal DRAROVEL_LabelsAreaAbstract fget_LabelsReg()
        {
        DRAROVEL_LabelsAreaAbstract result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               LabelsReg;
            return result;
        }

        DRAROVEL_LabelsAreaAbstract IGIS_Viewer.fget_LabelsReg()
        {
            return this.fget_LabelsReg();
        }

        /// <summary>
        /// Level is a double forwarded both ways without conversion.
        /// </summary>
        protected internal double fget_Level()
        {
        double result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               Level;
            return result;
        }

        double IGIS_Viewer.fget_Level()
        {
            return this.fget_Level();
        }

        /// <summary>
        /// Any double is passed to the control's Level, NaN included.
        /// </summary>
        protected internal void fset_Level(double _val)
        {
        (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               Level = _val;
        }

        void IGIS_Viewer.fset_Level(double _param0)
        {
            fset_Level(_param0);
        }

        /// <summary>
        /// The explicit members for Mode belong to IGIS_PvlViewerWnd rather than IGIS_Viewer,
        /// unlike most values in this block.
        /// </summary>
        protected internal DRAROVEL_ViewerMode fget_Mode()
        {
        DRAROVEL_ViewerMode result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               Mode;
            return result;
        }

        DRAROVEL_ViewerMode IGIS_PvlViewerWnd.fget_Mode()
        {
            return fget_Mode();
        }

        /// <summary>
        /// Writes Mode on the control. If the control raises its ModeChangeEvent for this,
        /// fset_ModeChangeEvent decides whether doModeChange relays it.
        /// </summary>
        protected internal void fset_Mode(DRAROVEL_ViewerMode _val)
        {
        (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               Mode = _val;
        }

        void IGIS_PvlViewerWnd.fset_Mode(DRAROVEL_ViewerMode _param0)
        {
            fset_Mode(_param0);
        }

        /// <summary>
        /// Reads the control's MultiUserMode value.
        /// </summary>
        protected internal DRAROVEL_MultiUser fget_MultiUserMode()
        {
        DRAROVEL_MultiUser result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               MultiUserMode;
            return result;
        }

        DRAROVEL_MultiUser IGIS_Viewer.fget_MultiUserMode()
        {
            return this.fget_MultiUserMode();
        }

        /// <summary>
        /// Forwards the multi-user value to the control.
        /// </summary>
        protected internal void fset_MultiUserMode(DRAROVEL_MultiUser _val)
        {
        (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               MultiUserMode = _val;
        }

        void IGIS_Viewer.fset_MultiUserMode(DRAROVEL_MultiUser _param0)
        {
            fset_MultiUserMode(_param0);
        }

        /// <summary>
        /// CustomData has a getter only; callers get the control's TStringList object.
        /// </summary>
        protected internal TStringList fget_CustomData()
        {
        TStringList result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               CustomData;
            return result;
        }

        TStringList IGIS_Viewer.fget_CustomData()
        {
            return this.fget_CustomData();
        }

        /// <summary>
        /// OverlappedExtentMargin is an int with a full accessor pair, read from the control each
        /// time.
        /// </summary>
        protected internal int fget_OverlappedExtentMargin()
        {
        int result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               OverlappedExtentMargin;
            return result;
        }

        int IGIS_Viewer.fget_OverlappedExtentMargin()
        {
            return this.fget_OverlappedExtentMargin();
        }

        /// <summary>
        /// Any int is forwarded to the control.
        /// </summary>
        protected internal void fset_OverlappedExtentMargin(int _val)
        {
        (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               OverlappedExtentMargin = _val;
        }

        void IGIS_Viewer.fset_OverlappedExtentMargin(int _param0)
        {
            fset_OverlappedExtentMargin(_param0);
        }

        /// <summary>
        /// PPI is read-only here; CustomPPI is the writable value.
        /// </summary>
        protected internal int fget_PPI()
        {
        int result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               PPI;
            return result;
        }

        int IGIS_Viewer.fget_PPI()
        {
            return this.fget_PPI();
        }

        /// <summary>
        /// ProgressiveUpdate is also wrapped by get_ProgressiveUpdate and set_ProgressiveUpdate
        /// near the end.
        /// </summary>
        protected internal int fget_ProgressiveUpdate()
        {
        int result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               ProgressiveUpdate;
            return result;
        }

        int IGIS_Viewer.fget_ProgressiveUpdate()
        {
            return this.fget_ProgressiveUpdate();
        }

        /// <summary>
        /// Writes the control's ProgressiveUpdate; the internal set_ wrapper reaches this method
        /// too.
        /// </summary>
        protected internal void fset_ProgressiveUpdate(int _val)
        {
        (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                ProgressiveUpdate = _val;
        }

        void IGIS_Viewer.fset_ProgressiveUpdate(int _param0)
        {
            fset_ProgressiveUpdate(_param0);
        }

        /// <summary>
        /// The project configuration object is read from the control.
        /// </summary>
        protected internal DRAROVEL_ConfigAbstract fget_ProjectFile()
        {
        DRAROVEL_ConfigAbstract result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               ProjectFile;
            return result;
        }

        DRAROVEL_ConfigAbstract IGIS_Viewer.fget_ProjectFile()
        {
            return this.fget_ProjectFile();
        }

        protected internal void fset_ProjectFile( DRAROVEL_ConfigAbstract _val )
        {
        }

        void IGIS_Viewer.fset_ProjectFile(DRAROVEL_ConfigAbstract _param0)
        {
            fset_ProjectFile(_param0);
        }

        /// <summary>
        /// ProjectName is read-only here.
        /// </summary>
        protected internal string fget_ProjectName()
        {
        string result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               ProjectName;
            return result;
        }

        string IGIS_Viewer.fget_ProjectName()
        {
            return this.fget_ProjectName();
        }

        /// <summary>
        /// RestrictedDrag and RestrictedExtent below are separate control properties with their own
        /// pairs.
        /// </summary>
        protected internal bool fget_RestrictedDrag()
        {
        bool result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               RestrictedDrag;
            return result;
        }

        bool IGIS_Viewer.fget_RestrictedDrag()
        {
            return this.fget_RestrictedDrag();
        }

        /// <summary>
        /// The flag is passed straight to the control.
        /// </summary>
        protected internal void fset_RestrictedDrag(bool _val)
        {
        (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                RestrictedDrag = _val;
        }

        void IGIS_Viewer.fset_RestrictedDrag(bool _param0)
        {
            fset_RestrictedDrag(_param0);
        }

        /// <summary>
        /// Reads the control's RestrictedExtent.
        /// </summary>
        protected internal DRAROVEL_Extent fget_RestrictedExtent()
        {
        DRAROVEL_Extent result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               RestrictedExtent;
            return result;
        }

        DRAROVEL_Extent IGIS_Viewer.fget_RestrictedExtent()
        {
            return this.fget_RestrictedExtent();
        }

        /// <summary>
        /// Assigns the extent to the control unchanged.
        /// </summary>
        protected internal void fset_RestrictedExtent( DRAROVEL_Extent _val )
        {
        (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               RestrictedExtent = _val;
        }

        void IGIS_Viewer.fset_RestrictedExtent(DRAROVEL_Extent _param0)
        {
            fset_RestrictedExtent(_param0);
        }

        /// <summary>
        /// RotationAngle and RotationPoint are separate values; setting one here does not set the
        /// other.
        /// </summary>
        protected internal double fget_RotationAngle()
        {
        double result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               RotationAngle;
            return result;
        }

        double IGIS_Viewer.fget_RotationAngle()
        {
            return this.fget_RotationAngle();
        }

        /// <summary>
        /// Any double is forwarded as the rotation angle; this class does no normalisation.
        /// </summary>
        protected internal void fset_RotationAngle(double _val)
        {
        (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                RotationAngle = _val;
        }

        void IGIS_Viewer.fset_RotationAngle(double _param0)
        {
            fset_RotationAngle(_param0);
        }

        /// <summary>
        /// Reads the control's RotationPoint.
        /// </summary>
        protected internal DRAROVEL_Point fget_RotationPoint()
        {
        DRAROVEL_Point result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               RotationPoint;
            return result;
        }

        DRAROVEL_Point IGIS_Viewer.fget_RotationPoint()
        {
            return this.fget_RotationPoint();
        }

        /// <summary>
        /// Assigns the rotation point to the control.
        /// </summary>
        protected internal void fset_RotationPoint( DRAROVEL_Point _val )
        {
        (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                RotationPoint = _val;
        }

        void IGIS_Viewer.fset_RotationPoint(DRAROVEL_Point _param0)
        {
            fset_RotationPoint(_param0);
        }

        /// <summary>
        /// ScaleAsFloat backs both the public Scale and ScaleAsFloat properties near the end, so
        /// those two are the same value under two names.
        /// </summary>
        protected internal double fget_ScaleAsFloat()
        {
        double result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               ScaleAsFloat;
            return result;
        }

        double IGIS_Viewer.fget_ScaleAsFloat()
        {
            return this.fget_ScaleAsFloat();
        }

        /// <summary>
        /// Writes ScaleAsFloat on the control; both the Scale and ScaleAsFloat setters arrive here.
        /// </summary>
        protected internal void fset_ScaleAsFloat(double _val)
        {
        (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               ScaleAsFloat = _val;
        }

        void IGIS_Viewer.fset_ScaleAsFloat(double _param0)
        {
            fset_ScaleAsFloat(_param0);
        }

        /// <summary>
        /// ScaleAsText is a separate control property, read as a string.
        /// </summary>
        protected internal string fget_ScaleAsText()
        {
        string result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               ScaleAsText;
            return result;
        }

        string IGIS_Viewer.fget_ScaleAsText()
        {
            return this.fget_ScaleAsText();
        }

        /// <summary>
        /// The string goes to the control's ScaleAsText; any parsing happens there.
        /// </summary>
        protected internal void fset_ScaleAsText( string _val )
        {
        (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               ScaleAsText = _val;
        }

        void IGIS_Viewer.fset_ScaleAsText(string _param0)
        {
            fset_ScaleAsText(_param0);
        }

        /// <summary>
        /// SelectionGisColor, SelectionOutlineOnly, SelectionTransparency and SelectionWidth are
        /// four independent selection settings, each with its own pair.
        /// </summary>
        protected internal DRAROVEL_Color fget_SelectionGisColor()
        {
        DRAROVEL_Color result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               SelectionGisColor;
            return result;
        }

        DRAROVEL_Color IGIS_Viewer.fget_SelectionGisColor()
        {
            return this.fget_SelectionGisColor();
        }

        /// <summary>
        /// Forwards the selection color to the control.
        /// </summary>
        protected internal void fset_SelectionGisColor( DRAROVEL_Color _val )
        {
        (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               SelectionGisColor = _val;
        }

        void IGIS_Viewer.fset_SelectionGisColor(DRAROVEL_Color _param0)
        {
            fset_SelectionGisColor(_param0);
        }

        /// <summary>
        /// Reads the control's outline-only flag.
        /// </summary>
        protected internal bool fget_SelectionOutlineOnly()
        {
        bool result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               SelectionOutlineOnly;
            return result;
        }

        bool IGIS_Viewer.fget_SelectionOutlineOnly()
        {
            return this.fget_SelectionOutlineOnly();
        }

        /// <summary>
        /// Writes the outline-only flag on the control.
        /// </summary>
        protected internal void fset_SelectionOutlineOnly(bool _val)
        {
        (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               SelectionOutlineOnly = _val;
        }

        void IGIS_Viewer.fset_SelectionOutlineOnly(bool _param0)
        {
            fset_SelectionOutlineOnly(_param0);
        }

        /// <summary>
        /// SelectionTransparency is an int; no range is enforced here.
        /// </summary>
        protected internal int fget_SelectionTransparency()
        {
        int result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               SelectionTransparency;
            return result;
        }

        int IGIS_Viewer.fget_SelectionTransparency()
        {
            return this.fget_SelectionTransparency();
        }

        /// <summary>
        /// Any int is forwarded to the control.
        /// </summary>
        protected internal void fset_SelectionTransparency(int _val)
        {
        (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               SelectionTransparency = _val;
        }

        void IGIS_Viewer.fset_SelectionTransparency(int _param0)
        {
            fset_SelectionTransparency(_param0);
        }

        /// <summary>
        /// SelectionWidth is an int read from the control.
        /// </summary>
        protected internal int fget_SelectionWidth()
        {
        int result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               SelectionWidth;
            return result;
        }

        int IGIS_Viewer.fget_SelectionWidth()
        {
            return this.fget_SelectionWidth();
        }

        /// <summary>
        /// Any int is forwarded as the selection width.
        /// </summary>
        protected internal void fset_SelectionWidth(int _val)
        {
        (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               SelectionWidth = _val;
        }

        void IGIS_Viewer.fset_SelectionWidth(int _param0)
        {
            fset_SelectionWidth(_param0);
        }

        /// <summary>
        /// SystemPPI is read-only.
        /// </summary>
        protected internal int fget_SystemPPI()
        {
        int result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               SystemPPI;
            return result;
        }

        int IGIS_Viewer.fget_SystemPPI()
        {
            return this.fget_SystemPPI();
        }

        /// <summary>
        /// UponDestroy is read-only.
        /// </summary>
        protected internal bool fget_UponDestroy()
        {
        bool result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               UponDestroy;
            return result;
        }

        bool IGIS_Viewer.fget_UponDestroy()
        {
            return this.fget_UponDestroy();
        }

        /// <summary>
        /// UseAnimations is also wrapped by get_UseAnimations and set_UseAnimations near the end.
        /// </summary>
        protected internal bool fget_UseAnimations()
        {
        bool result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               UseAnimations;
            return result;
        }

        bool IGIS_Viewer.fget_UseAnimations()
        {
            return this.fget_UseAnimations();
        }

        /// <summary>
        /// Writes the control's UseAnimations flag.
        /// </summary>
        protected internal void fset_UseAnimations(bool _val)
        {
        (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                UseAnimations = _val;
        }

        void IGIS_Viewer.fset_UseAnimations(bool _param0)
        {
            fset_UseAnimations(_param0);
        }

        /// <summary>
        /// UseRTree is read from the control each time.
        /// </summary>
        protected internal bool fget_UseRTree()
        {
        bool result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               UseRTree;
            return result;
        }

        bool IGIS_Viewer.fget_UseRTree()
        {
            return this.fget_UseRTree();
        }

        /// <summary>
        /// Writes the control's UseRTree flag.
        /// </summary>
        protected internal void fset_UseRTree(bool _val)
        {
        (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               UseRTree = _val;
        }

        void IGIS_Viewer.fset_UseRTree(bool _param0)
        {
            fset_UseRTree(_param0);
        }

        /// <summary>
        /// ViewerParent and ViewerParentRoot below are both read-only here. ReParent further down
        /// is the forwarding method for the control's parent.
        /// </summary>
        protected internal IGIS_ViewerParent fget_ViewerParent()
        {
        IGIS_ViewerParent result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               ViewerParent;
            return result;
        }

        IGIS_ViewerParent IGIS_Viewer.fget_ViewerParent()
        {
            return this.fget_ViewerParent();
        }

        /// <summary>
        /// Reads the control's ViewerParentRoot.
        /// </summary>
        protected internal IGIS_ViewerParent fget_ViewerParentRoot()
        {
        IGIS_ViewerParent result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               ViewerParentRoot;
            return result;
        }

        IGIS_ViewerParent IGIS_Viewer.fget_ViewerParentRoot()
        {
            return this.fget_ViewerParentRoot();
        }

        /// <summary>
        /// Viewport reads and writes the control's property. MoveViewport, MoveViewportEx,
        /// SetViewport and CenterViewport further down are other routes to it.
        /// </summary>
        protected internal DRAROVEL_Point fget_Viewport()
        {
        DRAROVEL_Point result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               Viewport;
            return result;
        }

        DRAROVEL_Point IGIS_Viewer.fget_Viewport()
        {
            return this.fget_Viewport();
        }

        /// <summary>
        /// Assigns the viewport point to the control.
        /// </summary>
        protected internal void fset_Viewport( DRAROVEL_Point _val )
        {
        (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               Viewport = _val;
        }

        void IGIS_Viewer.fset_Viewport(DRAROVEL_Point _param0)
        {
            fset_Viewport(_param0);
        }

        /// <summary>
        /// VisibleExtent is writable, unlike Extent and FullDrawExtent.
        /// </summary>
        protected internal DRAROVEL_Extent fget_VisibleExtent()
        {
        DRAROVEL_Extent result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               VisibleExtent;
            return result;
        }

        DRAROVEL_Extent IGIS_Viewer.fget_VisibleExtent()
        {
            return this.fget_VisibleExtent();
        }

        /// <summary>
        /// Assigns the visible extent to the control. If that raises the control's
        /// VisibleExtentChangeEvent, it reaches a stored handler only through
        /// doVisibleExtentChange.
        /// </summary>
        protected internal void fset_VisibleExtent( DRAROVEL_Extent _val )
        {
        (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               VisibleExtent = _val;
        }

        void IGIS_Viewer.fset_VisibleExtent(DRAROVEL_Extent _param0)
        {
            fset_VisibleExtent(_param0);
        }

        /// <summary>
        /// Zoom and ZoomEx are separate control properties with their own pairs.
        /// </summary>
        protected internal double fget_Zoom()
        {
        double result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               Zoom;
            return result;
        }

        double IGIS_Viewer.fget_Zoom()
        {
            return this.fget_Zoom();
        }

        /// <summary>
        /// Writes Zoom on the control; ZoomBy further down takes a factor and a point instead.
        /// </summary>
        protected internal void fset_Zoom(double _val)
        {
        (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               Zoom = _val;
        }

        void IGIS_Viewer.fset_Zoom(double _param0)
        {
            fset_Zoom(_param0);
        }

        /// <summary>
        /// Reads the control's ZoomEx.
        /// </summary>
        protected internal double fget_ZoomEx()
        {
        double result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               ZoomEx;
            return result;
        }

        double IGIS_Viewer.fget_ZoomEx()
        {
            return this.fget_ZoomEx();
        }

        /// <summary>
        /// Writes the control's ZoomEx.
        /// </summary>
        protected internal void fset_ZoomEx(double _val)
        {
        (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               ZoomEx = _val;
        }

        void IGIS_Viewer.fset_ZoomEx(double _param0)
        {
            fset_ZoomEx(_param0);
        }

        /// <summary>
        /// Returns the viewer the control reports as master.
        /// </summary>
        protected internal IGIS_Viewer fget_MasterViewer()
        {
        IGIS_Viewer result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               MasterViewer;
            return result;
        }

        IGIS_Viewer IGIS_Viewer.fget_MasterViewer()
        {
            return this.fget_MasterViewer();
        }

        /// <summary>
        /// Assigns a master viewer to the control; null is passed on as is.
        /// </summary>
        protected internal void fset_MasterViewer( IGIS_Viewer _val )
        {
        (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               MasterViewer = _val;
        }

        void IGIS_Viewer.fset_MasterViewer(IGIS_Viewer _param0)
        {
            fset_MasterViewer(_param0);
        }

        /// <summary>
        /// TemporaryScaleInternal and TemporaryVisibleExtent below are separate from Scale and
        /// VisibleExtent in this class.
        /// </summary>
        protected internal double fget_TemporaryScaleInternal()
        {
        double result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               TemporaryScaleInternal;
            return result;
        }

        double IGIS_Viewer.fget_TemporaryScaleInternal()
        {
            return this.fget_TemporaryScaleInternal();
        }

        /// <summary>
        /// Writes the control's TemporaryScaleInternal.
        /// </summary>
        protected internal void fset_TemporaryScaleInternal(double _val)
        {
        (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               TemporaryScaleInternal = _val;
        }

        void IGIS_Viewer.fset_TemporaryScaleInternal(double _param0)
        {
            fset_TemporaryScaleInternal(_param0);
        }

        /// <summary>
        /// Reads the control's TemporaryVisibleExtent.
        /// </summary>
        protected internal DRAROVEL_Extent fget_TemporaryVisibleExtent()
        {
        DRAROVEL_Extent result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               TemporaryVisibleExtent;
            return result;
        }

        DRAROVEL_Extent IGIS_Viewer.fget_TemporaryVisibleExtent()
        {
            return this.fget_TemporaryVisibleExtent();
        }

        /// <summary>
        /// Writes the control's TemporaryVisibleExtent.
        /// </summary>
        protected internal void fset_TemporaryVisibleExtent( DRAROVEL_Extent _val )
        {
        (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
               TemporaryVisibleExtent = _val;
        }

        void IGIS_Viewer.fset_TemporaryVisibleExtent(DRAROVEL_Extent _param0)
        {
            fset_TemporaryVisibleExtent(_param0);
        }

        /// <summary>
        /// The event getters return the stored field, not anything read from the control. The value
        /// is whatever the last fset_BusyEvent call supplied, or null if there was none.
        /// </summary>
        internal DRAROVEL_BusyEvent fget_BusyEvent()
        {
            DRAROVEL_BusyEvent result = fBusyEvent;

            return result;
        }

        DRAROVEL_BusyEvent IGIS_PvlViewerWnd.fget_BusyEvent()
        {
            return fget_BusyEvent();
        }

        /// <summary>
        /// The field is stored before the control is touched, so doBusy finds the new handler as
        /// soon as it can be called.
        /// </summary>
        internal void fset_BusyEvent( DRAROVEL_BusyEvent _val )
        {
            fBusyEvent = _val;

            // For a non-null handler the doBusy delegate is removed before it is added. C#
            // delegate removal matches target and method, so a fresh delegate removes an earlier
            // one, and repeated calls leave exactly one doBusy subscription. Null only removes it;
            // removing one that was never added does nothing.
            if ( _val != null )
            {
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).BusyEvent -= new DRAROVEL_BusyEvent( doBusy ) ;
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).BusyEvent += new DRAROVEL_BusyEvent( doBusy ) ;
            } else {
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).BusyEvent -= new DRAROVEL_BusyEvent( doBusy ) ;
            }
        }

        void IGIS_PvlViewerWnd.fset_BusyEvent(DRAROVEL_BusyEvent _param0)
        {
            fset_BusyEvent(_param0);
        }

        /// <summary>
        /// Returns the handler last stored by fset_ExtentChangeEvent.
        /// </summary>
        internal DRAROVEL_PvlEvent fget_ExtentChangeEvent()
        {
            DRAROVEL_PvlEvent result = fExtentChangeEvent;

            return result;
        }

        DRAROVEL_PvlEvent IGIS_PvlViewerWnd.fget_ExtentChangeEvent()
        {
            return fget_ExtentChangeEvent();
        }

        /// <summary>
        /// The control only ever sees doExtentChange, never the caller's handler. Which handler
        /// runs is decided by the field at the moment the event fires.
        /// </summary>
        internal void fset_ExtentChangeEvent( DRAROVEL_PvlEvent _val )
        {
            fExtentChangeEvent = _val;

            // A non-null value adds doExtentChange to the control's event; null removes it.
            if ( _val != null )
            {
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).ExtentChangeEvent += new EventHandler( doExtentChange ) ;
            } else {
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).ExtentChangeEvent -= new EventHandler( doExtentChange ) ;
            }
        }

        void IGIS_PvlViewerWnd.fset_ExtentChangeEvent(DRAROVEL_PvlEvent _param0)
        {
            fset_ExtentChangeEvent(_param0);
        }

        /// <summary>
        /// Returns the handler last stored by fset_VisibleExtentChangeEvent.
        /// </summary>
        internal DRAROVEL_PvlEvent fget_VisibleExtentChangeEvent()
        {
            DRAROVEL_PvlEvent result = fVisibleExtentChangeEvent;

            return result;
        }

        DRAROVEL_PvlEvent IGIS_PvlViewerWnd.fget_VisibleExtentChangeEvent()
        {
            return fget_VisibleExtentChangeEvent();
        }

        /// <summary>
        /// Same wiring as fset_ExtentChangeEvent, for the control's VisibleExtentChangeEvent: the
        /// handler goes to the field, and doVisibleExtentChange is what the control calls.
        /// </summary>
        internal void fset_VisibleExtentChangeEvent( DRAROVEL_PvlEvent _val )
        {
            fVisibleExtentChangeEvent = _val;

            if ( _val != null )
            {
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).VisibleExtentChangeEvent += new EventHandler( doVisibleExtentChange ) ;
            } else {
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).VisibleExtentChangeEvent -= new EventHandler( doVisibleExtentChange ) ;
            }
        }

        void IGIS_PvlViewerWnd.fset_VisibleExtentChangeEvent(DRAROVEL_PvlEvent _param0)
        {
            fset_VisibleExtentChangeEvent(_param0);
        }

        /// <summary>
        /// Returns the handler last stored by fset_ZoomChangeEvent.
        /// </summary>
        internal DRAROVEL_PvlEvent fget_ZoomChangeEvent()
        {
            DRAROVEL_PvlEvent result = fZoomChangeEvent;

            return result;
        }

        DRAROVEL_PvlEvent IGIS_PvlViewerWnd.fget_ZoomChangeEvent()
        {
            return fget_ZoomChangeEvent();
        }

        /// <summary>
        /// Stores the handler, then adds doZoomChange to the control's ZoomChangeEvent for a
        /// non-null value or removes it for null.
        /// </summary>
        internal void fset_ZoomChangeEvent( DRAROVEL_PvlEvent _val )
        {
            fZoomChangeEvent = _val;

            if ( _val != null )
            {
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).ZoomChangeEvent += new EventHandler( doZoomChange ) ;
            } else {
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).ZoomChangeEvent -= new EventHandler( doZoomChange ) ;
            }
        }

        void IGIS_PvlViewerWnd.fset_ZoomChangeEvent(DRAROVEL_PvlEvent _param0)
        {
            fset_ZoomChangeEvent(_param0);
        }

        /// <summary>
        /// Returns the handler last stored by fset_BeforePaintEvent.
        /// </summary>
        internal DRAROVEL_PaintEvent fget_BeforePaintEvent()
        {
            DRAROVEL_PaintEvent result = fBeforePaintEvent;

            return result;
        }

        DRAROVEL_PaintEvent IGIS_PvlViewerWnd.fget_BeforePaintEvent()
        {
            return fget_BeforePaintEvent();
        }

        /// <summary>
        /// The control's BeforePaintEvent gets doBeforePaint, which passes the paint arguments
        /// through to the stored handler.
        /// </summary>
        internal void fset_BeforePaintEvent( DRAROVEL_PaintEvent _val )
        {
            fBeforePaintEvent = _val;

            if ( _val != null )
            {
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).BeforePaintEvent += new DRAROVEL_PaintEvent( doBeforePaint ) ;
            } else {
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).BeforePaintEvent -= new DRAROVEL_PaintEvent( doBeforePaint ) ;
            }
        }

        void IGIS_PvlViewerWnd.fset_BeforePaintEvent(DRAROVEL_PaintEvent _param0)
        {
            fset_BeforePaintEvent(_param0);
        }

        /// <summary>
        /// Returns the handler last stored by fset_AfterPaintEvent.
        /// </summary>
        internal DRAROVEL_PaintEvent fget_AfterPaintEvent()
        {
            DRAROVEL_PaintEvent result = fAfterPaintEvent;

            return result;
        }

        DRAROVEL_PaintEvent IGIS_PvlViewerWnd.fget_AfterPaintEvent()
        {
            return fget_AfterPaintEvent();
        }

        /// <summary>
        /// Stores the handler and adds or removes doAfterPaint on the control's AfterPaintEvent,
        /// depending on whether the value is null.
        /// </summary>
        internal void fset_AfterPaintEvent( DRAROVEL_PaintEvent _val )
        {
            fAfterPaintEvent = _val;

            if ( _val != null )
            {
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).AfterPaintEvent += new DRAROVEL_PaintEvent( doAfterPaint ) ;
            } else {
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).AfterPaintEvent -= new DRAROVEL_PaintEvent( doAfterPaint ) ;
            }
        }

        void IGIS_PvlViewerWnd.fset_AfterPaintEvent(DRAROVEL_PaintEvent _param0)
        {
            fset_AfterPaintEvent(_param0);
        }

        /// <summary>
        /// Returns the handler last stored by fset_BeforePaintRendererEvent.
        /// </summary>
        internal DRAROVEL_RendererEvent fget_BeforePaintRendererEvent()
        {
            DRAROVEL_RendererEvent result = fBeforePaintRendererEvent;

            return result;
        }

        DRAROVEL_RendererEvent IGIS_PvlViewerWnd.fget_BeforePaintRendererEvent()
        {
            return fget_BeforePaintRendererEvent();
        }

        /// <summary>
        /// Wires doBeforePaintRenderer to the control's BeforePaintRendererEvent; a null value
        /// unhooks it.
        /// </summary>
        internal void fset_BeforePaintRendererEvent( DRAROVEL_RendererEvent _val )
        {
            fBeforePaintRendererEvent = _val;

            if ( _val != null )
            {
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).BeforePaintRendererEvent += new DRAROVEL_RendererEvent( doBeforePaintRenderer ) ;
            } else {
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).BeforePaintRendererEvent -= new DRAROVEL_RendererEvent( doBeforePaintRenderer ) ;
            }
        }

        void IGIS_PvlViewerWnd.fset_BeforePaintRendererEvent(DRAROVEL_RendererEvent _param0)
        {
            fset_BeforePaintRendererEvent(_param0);
        }

        /// <summary>
        /// Returns the handler last stored by fset_AfterPaintRendererEvent.
        /// </summary>
        internal DRAROVEL_RendererEvent fget_AfterPaintRendererEvent()
        {
            DRAROVEL_RendererEvent result = fAfterPaintRendererEvent;

            return result;
        }

        DRAROVEL_RendererEvent IGIS_PvlViewerWnd.fget_AfterPaintRendererEvent()
        {
            return fget_AfterPaintRendererEvent();
        }

        /// <summary>
        /// Wires doAfterPaintRenderer to the control's AfterPaintRendererEvent; a null value
        /// unhooks it.
        /// </summary>
        internal void fset_AfterPaintRendererEvent( DRAROVEL_RendererEvent _val )
        {
            fAfterPaintRendererEvent = _val;

            if ( _val != null )
            {
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).AfterPaintRendererEvent += new DRAROVEL_RendererEvent( doAfterPaintRenderer ) ;
            } else {
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).AfterPaintRendererEvent -= new DRAROVEL_RendererEvent( doAfterPaintRenderer ) ;
            }
        }

        void IGIS_PvlViewerWnd.fset_AfterPaintRendererEvent(DRAROVEL_RendererEvent _param0)
        {
            fset_AfterPaintRendererEvent(_param0);
        }

        /// <summary>
        /// Returns the handler last stored by fset_PaintExtraEvent.
        /// </summary>
        internal DRAROVEL_RendererEvent fget_PaintExtraEvent()
        {
            DRAROVEL_RendererEvent result = fPaintExtraEvent;

            return result;
        }

        DRAROVEL_RendererEvent IGIS_PvlViewerWnd.fget_PaintExtraEvent()
        {
            return fget_PaintExtraEvent();
        }

        /// <summary>
        /// Wires doPaintExtra to the control's PaintExtraEvent; a null value unhooks it.
        /// </summary>
        internal void fset_PaintExtraEvent( DRAROVEL_RendererEvent _val )
        {
            fPaintExtraEvent = _val;

            if ( _val != null )
            {
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).PaintExtraEvent += new DRAROVEL_RendererEvent( doPaintExtra ) ;
            } else {
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).PaintExtraEvent -= new DRAROVEL_RendererEvent( doPaintExtra ) ;
            }
        }

        void IGIS_PvlViewerWnd.fset_PaintExtraEvent(DRAROVEL_RendererEvent _param0)
        {
            fset_PaintExtraEvent(_param0);
        }

        /// <summary>
        /// Returns the handler last stored by fset_BeforeUpdateEvent.
        /// </summary>
        internal DRAROVEL_RendererEvent fget_BeforeUpdateEvent()
        {
            DRAROVEL_RendererEvent result = fBeforeUpdateEvent;

            return result;
        }

        DRAROVEL_RendererEvent IGIS_PvlViewerWnd.fget_BeforeUpdateEvent()
        {
            return fget_BeforeUpdateEvent();
        }

        /// <summary>
        /// Wires doBeforeUpdate to the control's BeforeUpdateEvent; a null value unhooks it.
        /// </summary>
        internal void fset_BeforeUpdateEvent( DRAROVEL_RendererEvent _val )
        {
            fBeforeUpdateEvent = _val;

            if ( _val != null )
            {
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).BeforeUpdateEvent += new DRAROVEL_RendererEvent( doBeforeUpdate ) ;
            } else {
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).BeforeUpdateEvent -= new DRAROVEL_RendererEvent( doBeforeUpdate ) ;
            }
        }

        void IGIS_PvlViewerWnd.fset_BeforeUpdateEvent(DRAROVEL_RendererEvent _param0)
        {
            fset_BeforeUpdateEvent(_param0);
        }

        /// <summary>
        /// Returns the handler last stored by fset_AfterUpdateEvent.
        /// </summary>
        internal DRAROVEL_RendererEvent fget_AfterUpdateEvent()
        {
            DRAROVEL_RendererEvent result = fAfterUpdateEvent;

            return result;
        }

        DRAROVEL_RendererEvent IGIS_PvlViewerWnd.fget_AfterUpdateEvent()
        {
            return fget_AfterUpdateEvent();
        }

        /// <summary>
        /// Wires doAfterUpdate to the control's AfterUpdateEvent; a null value unhooks it.
        /// </summary>
        internal void fset_AfterUpdateEvent( DRAROVEL_RendererEvent _val )
        {
            fAfterUpdateEvent = _val;

            if ( _val != null )
            {
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).AfterUpdateEvent += new DRAROVEL_RendererEvent( doAfterUpdate ) ;
            } else {
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).AfterUpdateEvent -= new DRAROVEL_RendererEvent( doAfterUpdate ) ;
            }
        }

        void IGIS_PvlViewerWnd.fset_AfterUpdateEvent(DRAROVEL_RendererEvent _param0)
        {
            fset_AfterUpdateEvent(_param0);
        }

        /// <summary>
        /// Returns the handler last stored by fset_ModeChangeEvent.
        /// </summary>
        internal DRAROVEL_PvlEvent fget_ModeChangeEvent()
        {
            DRAROVEL_PvlEvent result = fModeChangeEvent;

            return result;
        }

        DRAROVEL_PvlEvent IGIS_PvlViewerWnd.fget_ModeChangeEvent()
        {
            return fget_ModeChangeEvent();
        }

        /// <summary>
        /// Stores the handler and adds or removes doModeChange on the control's ModeChangeEvent.
        /// </summary>
        internal void fset_ModeChangeEvent( DRAROVEL_PvlEvent _val )
        {
            fModeChangeEvent = _val;

            if ( _val != null )
            {
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).ModeChangeEvent += new EventHandler( doModeChange ) ;
            } else {
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).ModeChangeEvent -= new EventHandler( doModeChange ) ;
            }
        }

        void IGIS_PvlViewerWnd.fset_ModeChangeEvent(DRAROVEL_PvlEvent _param0)
        {
            fset_ModeChangeEvent(_param0);
        }

        /// <summary>
        /// Returns the handler last stored by fset_EditorChangeEvent.
        /// </summary>
        internal DRAROVEL_PvlEvent fget_EditorChangeEvent()
        {
            DRAROVEL_PvlEvent result = fEditorChangeEvent;

            return result;
        }

        DRAROVEL_PvlEvent IGIS_PvlViewerWnd.fget_EditorChangeEvent()
        {
            return fget_EditorChangeEvent();
        }

        /// <summary>
        /// Stores the handler and adds or removes doEditorChange on the control's
        /// EditorChangeEvent.
        /// </summary>
        internal void fset_EditorChangeEvent( DRAROVEL_PvlEvent _val )
        {
            fEditorChangeEvent = _val;

            if ( _val != null )
            {
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).EditorChangeEvent += new EventHandler( doEditorChange ) ;
            } else {
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).EditorChangeEvent -= new EventHandler( doEditorChange ) ;
            }
        }

        void IGIS_PvlViewerWnd.fset_EditorChangeEvent(DRAROVEL_PvlEvent _param0)
        {
            fset_EditorChangeEvent(_param0);
        }

        /// <summary>
        /// Returns the handler last stored by fset_TapSimpleEvent.
        /// </summary>
        internal DRAROVEL_PvlMouseEvent fget_TapSimpleEvent()
        {
            DRAROVEL_PvlMouseEvent result = fTapSimpleEvent;

            return result;
        }

        DRAROVEL_PvlMouseEvent IGIS_PvlViewerWnd.fget_TapSimpleEvent()
        {
            return fget_TapSimpleEvent();
        }

        internal void fset_TapSimpleEvent( DRAROVEL_PvlMouseEvent _val )
        {
            fTapSimpleEvent = _val;

            // Like fset_BusyEvent, this removes doTapSimple before adding it, so however often a
            // non-null handler is set, the control holds one doTapSimple subscription.
            if ( _val != null )
            {
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).TapSimpleEvent -= new DRAROVEL_TapEvent( doTapSimple ) ;
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).TapSimpleEvent += new DRAROVEL_TapEvent( doTapSimple ) ;
            } else {
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).TapSimpleEvent -= new DRAROVEL_TapEvent( doTapSimple ) ;
            }
        }

        void IGIS_PvlViewerWnd.fset_TapSimpleEvent(DRAROVEL_PvlMouseEvent _param0)
        {
            fset_TapSimpleEvent(_param0);
        }

        /// <summary>
        /// Returns the handler last stored by fset_TapLongEvent.
        /// </summary>
        internal DRAROVEL_PvlMouseEvent fget_TapLongEvent()
        {
            DRAROVEL_PvlMouseEvent result = fTapLongEvent;

            return result;
        }

        DRAROVEL_PvlMouseEvent IGIS_PvlViewerWnd.fget_TapLongEvent()
        {
            return fget_TapLongEvent();
        }

        /// <summary>
        /// Stores the handler and adds or removes doTapLong on the control's TapLongEvent; the
        /// control's tap arguments are converted in doTapLong.
        /// </summary>
        internal void fset_TapLongEvent( DRAROVEL_PvlMouseEvent _val )
        {
            fTapLongEvent = _val;

            if ( _val != null )
            {
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).TapLongEvent += new DRAROVEL_TapEvent( doTapLong ) ;
            } else {
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).TapLongEvent -= new DRAROVEL_TapEvent( doTapLong ) ;
            }
        }

        void IGIS_PvlViewerWnd.fset_TapLongEvent(DRAROVEL_PvlMouseEvent _param0)
        {
            fset_TapLongEvent(_param0);
        }

        /// <summary>
        /// Returns the handler last stored by fset_TapDoubleEvent.
        /// </summary>
        internal DRAROVEL_PvlMouseEvent fget_TapDoubleEvent()
        {
            DRAROVEL_PvlMouseEvent result = fTapDoubleEvent;

            return result;
        }

        DRAROVEL_PvlMouseEvent IGIS_PvlViewerWnd.fget_TapDoubleEvent()
        {
            return fget_TapDoubleEvent();
        }

        /// <summary>
        /// Stores the handler and adds or removes doTapDouble on the control's TapDoubleEvent.
        /// </summary>
        internal void fset_TapDoubleEvent( DRAROVEL_PvlMouseEvent _val )
        {
            fTapDoubleEvent = _val;

            if ( _val != null )
            {
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).TapDoubleEvent += new DRAROVEL_TapEvent( doTapDouble ) ;
            } else {
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).TapDoubleEvent -= new DRAROVEL_TapEvent( doTapDouble ) ;
            }
        }

        void IGIS_PvlViewerWnd.fset_TapDoubleEvent(DRAROVEL_PvlMouseEvent _param0)
        {
            fset_TapDoubleEvent(_param0);
        }

        /// <summary>
        /// The public methods from here on forward straight to the control with their arguments
        /// unchanged and return its result. This class keeps no change hash of its own.
        /// </summary>
        public long ChangeHash(
                               )
        {
            long result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    ChangeHash();

            return result;
        }

        /// <summary>
        /// The subscriber is handed to the control, which holds the subscriptions; this class keeps
        /// no list.
        /// </summary>
        public void Subscribe(
                              IGIS_Subscribe _subscriber
                              )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    Subscribe( _subscriber );
        }

        /// <summary>
        /// Removal is also done by the control.
        /// </summary>
        public void UnSubscribe(
                                IGIS_Subscribe _subscriber
                                )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    UnSubscribe( _subscriber );
        }

        /// <summary>
        /// Both the start index and the method object go to the control untouched.
        /// </summary>
        public void NotifySubscribers(
                                      int _fromIdx,
                                      object _method
                                      )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    NotifySubscribers( _fromIdx, _method );
        }

        /// <summary>
        /// The source text and exception go to the control, and its bool answer is returned as is.
        /// </summary>
        public bool NotifyPaintException(
                                         string _source,
                                         Exception _exception
                                         )
        {
        bool result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                NotifyPaintException( _source, _exception );
            return result;
        }

        /// <summary>
        /// Lock and the two Unlock overloads below forward to the control's own locking. The
        /// IsLocked getter reads the resulting state.
        /// </summary>
        public void Lock(
                         )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    Lock(
                         );
        }

        /// <summary>
        /// Forwards the parameterless Unlock; the overload below passes a redraw flag as well.
        /// </summary>
        public void Unlock(
                           )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    Unlock(
                           );
        }

        /// <summary>
        /// The redraw flag is forwarded unchanged.
        /// </summary>
        public void Unlock(
                           bool _redraw
                           )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    Unlock( _redraw );
        }

        /// <summary>
        /// Interrupt and Interrupted pair up on the control: the first is a request, the second
        /// reads a bool back.
        /// </summary>
        public void Interrupt(
                              )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    Interrupt(
                              );
        }

        /// <summary>
        /// Returns the control's answer without change.
        /// </summary>
        public bool Interrupted(
                                )
        {
        bool result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                Interrupted(
                            );
            return result;
        }

        /// <summary>
        /// HourglassActive, HourglassPrepare, HourglassRelease, HourglassShake and HourglassRestart
        /// all forward to the control's methods of the same names.
        /// </summary>
        public bool HourglassActive(
                                    )
        {
        bool result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                HourglassActive(
                                );
            return result;
        }

        /// <summary>
        /// Forwards HourglassPrepare to the control.
        /// </summary>
        public void HourglassPrepare(
                                     )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    HourglassPrepare(
                                     );
        }

        /// <summary>
        /// Forwards HourglassRelease to the control.
        /// </summary>
        public void HourglassRelease(
                                     )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    HourglassRelease(
                                     );
        }

        /// <summary>
        /// The bool from the control's HourglassShake is returned as is.
        /// </summary>
        public bool HourglassShake(
                                   )
        {
        bool result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                HourglassShake(
                               );
            return result;
        }

        /// <summary>
        /// Forwards HourglassRestart to the control.
        /// </summary>
        public void HourglassRestart(
                                     )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    HourglassRestart(
                                     );
        }

        /// <summary>
        /// BusyPrepare, BusyRelease and BusyShake carry the sender to the control so it can match
        /// them up; the text is passed as given.
        /// </summary>
        public void BusyPrepare(
                                object _sender,
                                string _text
                                )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    BusyPrepare( _sender, _text );
        }

        /// <summary>
        /// Forwards the sender to the control's BusyRelease.
        /// </summary>
        public void BusyRelease(
                                object _sender
                                )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    BusyRelease( _sender );
        }

        /// <summary>
        /// _abort is passed by reference, so a value the control writes into it is visible to the
        /// caller after return. Offset and size are forwarded as 64-bit values.
        /// </summary>
        public void BusyShake(
                              object _sender,
                              long _offset,
                              long _size,
                              ref bool _abort
                              )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    BusyShake( _sender, _offset, _size, ref _abort );
        }

        /// <summary>
        /// Asks the control to raise its busy event. If that fires the control's BusyEvent, it
        /// reaches the stored handler only through doBusy, and only after fset_BusyEvent has
        /// attached it.
        /// </summary>
        public void RaiseBusyEvent(
                                   object _sender,
                                   DRAROVEL_BusyEventArgs _e
                                   )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    RaiseBusyEvent( _sender, _e );
        }

        /// <summary>
        /// Forwards the help event request to the control.
        /// </summary>
        public void RaiseHelpEvent(
                                   object _sender,
                                   DRAROVEL_HelpEventArgs _e
                                   )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    RaiseHelpEvent( _sender, _e );
        }

        public DRAROVEL_BusyEvent AssignedBusyEvent(
                                                )
        {
        DRAROVEL_BusyEvent result = default( DRAROVEL_BusyEvent );

            return result;
        }

        public DRAROVEL_HelpEvent AssignedHelpEvent(
                                                )
        {
        DRAROVEL_HelpEvent result = default( DRAROVEL_HelpEvent );

            return result;
        }

        /// <summary>
        /// The paint state comes back as a plain object; this class never looks inside it.
        /// </summary>
        public object StorePaintState(
                                      )
        {
        object result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                StorePaintState(
                                );
            return result;
        }

        /// <summary>
        /// The state is passed by reference, so any replacement the control makes is visible to the
        /// caller.
        /// </summary>
        public void RestorePaintState(
                                      ref object _state
                                      )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    RestorePaintState( ref _state );
        }

        /// <summary>
        /// BeginPaintInternal and EndPaintInternal below forward separately; this class does not
        /// track whether a begin has a matching end.
        /// </summary>
        public void BeginPaintInternal(
                                       )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    BeginPaintInternal(
                                       );
        }

        /// <summary>
        /// Forwards EndPaintInternal to the control.
        /// </summary>
        public void EndPaintInternal(
                                     )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    EndPaintInternal(
                                     );
        }

        /// <summary>
        /// The flag goes to the control and its bool result is returned unchanged.
        /// </summary>
        public bool SynchronizePaint(
                                     bool _state
                                     )
        {
        bool result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                SynchronizePaint( _state );
            return result;
        }

        /// <summary>
        /// ReParentLock and ReParentUnlock forward separately; no count is kept here.
        /// </summary>
        public void ReParentLock(
                                 )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    ReParentLock(
                                 );
        }

        /// <summary>
        /// Forwards ReParentUnlock to the control.
        /// </summary>
        public void ReParentUnlock(
                                   )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    ReParentUnlock(
                                   );
        }

        /// <summary>
        /// The control's returned parent is passed back as is.
        /// </summary>
        public IGIS_ViewerParent ReParent(
                                          IGIS_ViewerParent _parent
                                          )
        {
        IGIS_ViewerParent result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                ReParent( _parent );
            return result;
        }

        /// <summary>
        /// Returns the viewer object the control gives for the attached layer.
        /// </summary>
        public IGIS_Viewer AttachLayer(
                                       DRAROVEL_LayerAbstract _layer
                                       )
        {
        IGIS_Viewer result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    AttachLayer( _layer );

            return result;
        }

        /// <summary>
        /// The one-argument Open and the overload below both forward unchanged; the project flag is
        /// only passed in the second.
        /// </summary>
        public void Open(
                         string _path
                         )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    Open( _path );
        }

        /// <summary>
        /// Both path and flag go to the control.
        /// </summary>
        public void Open(
                         string _path,
                         bool _prjf
                         )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    Open( _path, _prjf );
        }

        /// <summary>
        /// OpenEx adds a configuration object ahead of the path; both overloads forward unchanged.
        /// </summary>
        public void OpenEx(
                           DRAROVEL_ConfigAbstract _cfg,
                           string _path
                           )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    OpenEx( _cfg, _path );
        }

        /// <summary>
        /// Forwards configuration, path and flag to the control.
        /// </summary>
        public void OpenEx(
                           DRAROVEL_ConfigAbstract _cfg,
                           string _path,
                           bool _prjf
                           )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    OpenEx( _cfg, _path, _prjf );
        }

        /// <summary>
        /// Forwards Close to the control; oControl itself is kept, so members still work
        /// afterwards.
        /// </summary>
        public void Close(
                          )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    Close(
                          );
        }

        /// <summary>
        /// ReadConfig, RereadConfig and WriteConfig forward to the control's methods of the same
        /// names.
        /// </summary>
        public void ReadConfig(
                               )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    ReadConfig(
                               );
        }

        /// <summary>
        /// Forwards RereadConfig to the control.
        /// </summary>
        public void RereadConfig(
                                 )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    RereadConfig(
                                 );
        }

        /// <summary>
        /// Forwards WriteConfig to the control.
        /// </summary>
        public void WriteConfig(
                                )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    WriteConfig(
                                );
        }

        /// <summary>
        /// Add, Get and Delete act on the control's layers; Items above returns its list.
        /// </summary>
        public void Add(
                        DRAROVEL_LayerAbstract _layer
                        )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    Add( _layer );
        }

        /// <summary>
        /// The layer returned by the control, null included, is passed back as is.
        /// </summary>
        public DRAROVEL_LayerAbstract Get(
                                      string _name
                                      )
        {
        DRAROVEL_LayerAbstract result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                Get( _name );
            return result;
        }

        /// <summary>
        /// The string named _uid goes to the control unchanged; Get above takes a name instead.
        /// </summary>
        public void Delete(
                           string _uid
                           )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    Delete( _uid );
        }

        /// <summary>
        /// Forwards AddHierarchy to the control; the result can be read through Hierarchy.
        /// </summary>
        public void AddHierarchy(
                                 )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    AddHierarchy(
                                 );
        }

        /// <summary>
        /// The graphics target is typed as object, so no System.Drawing type is required at this
        /// layer.
        /// </summary>
        public void Draw(
                         object _graphics,
                         DRAROVEL_DrawMode _mode
                         )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    Draw( _graphics, _mode );
        }

        /// <summary>
        /// The grid is a jagged array and so a reference; anything the control writes into its rows
        /// is visible to the caller.
        /// </summary>
        public bool GetGrid(
                            DRAROVEL_Extent _extent,
                            float [][] _grid
                            )
        {
        bool result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                GetGrid( _extent, _grid );
            return result;
        }

        /// <summary>
        /// Forwards RevertAll to the control.
        /// </summary>
        public void RevertAll(
                              )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    RevertAll(
                              );
        }

        /// <summary>
        /// SaveProject, SaveProjectAs and SaveProjectAsEx each have a second overload that adds a
        /// report flag; all forward unchanged.
        /// </summary>
        public void SaveProject(
                                )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    SaveProject(
                                );
        }

        /// <summary>
        /// The report flag is forwarded as given.
        /// </summary>
        public void SaveProject(
                                bool _report
                                )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    SaveProject( _report );
        }

        /// <summary>
        /// Forwards the target path to the control.
        /// </summary>
        public void SaveProjectAs(
                                  string _path
                                  )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    SaveProjectAs( _path );
        }

        /// <summary>
        /// Forwards path and report flag.
        /// </summary>
        public void SaveProjectAs(
                                  string _path,
                                  bool _report
                                  )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    SaveProjectAs( _path, _report );
        }

        /// <summary>
        /// Takes a configuration object before the path, like OpenEx.
        /// </summary>
        public void SaveProjectAsEx(
                                    DRAROVEL_ConfigAbstract _cfg,
                                    string _path
                                    )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    SaveProjectAsEx( _cfg, _path );
        }

        /// <summary>
        /// Forwards configuration, path and report flag.
        /// </summary>
        public void SaveProjectAsEx(
                                    DRAROVEL_ConfigAbstract _cfg,
                                    string _path,
                                    bool _report
                                    )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    SaveProjectAsEx( _cfg, _path, _report );
        }

        /// <summary>
        /// SaveData, SaveAll, MustSave and MarkModified forward to the control's methods of the
        /// same names.
        /// </summary>
        public void SaveData(
                             )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    SaveData(
                             );
        }

        /// <summary>
        /// Forwards SaveAll to the control.
        /// </summary>
        public void SaveAll(
                            )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    SaveAll(
                            );
        }

        /// <summary>
        /// The control's bool answer is returned without change.
        /// </summary>
        public bool MustSave(
                             )
        {
        bool result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                MustSave(
                         );
            return result;
        }

        /// <summary>
        /// Forwards MarkModified to the control.
        /// </summary>
        public void MarkModified(
                                 )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    MarkModified(
                                 );
        }

        /// <summary>
        /// Forwards RecalcExtent to the control; its result can be read through Extent.
        /// </summary>
        public void RecalcExtent(
                                 )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    RecalcExtent(
                                 );
        }

        /// <summary>
        /// Forwards Reposition to the control.
        /// </summary>
        public void Reposition(
                               )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    Reposition(
                               );
        }

        /// <summary>
        /// Marked Obsolete, so call sites are flagged at build time; the Invalidate methods below
        /// carry no such mark.
        /// </summary>
        [Obsolete]
        public void InvalidateExtent(
                                     DRAROVEL_Extent _extent
                                     )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    InvalidateExtent( _extent );
        }

        /// <summary>
        /// Also marked Obsolete; the global flag is forwarded with the extent.
        /// </summary>
        [Obsolete]
        public void InvalidateExtent(
                                     DRAROVEL_Extent _extent,
                                     bool _global
                                     )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    InvalidateExtent( _extent, _global );
        }

        /// <summary>
        /// InvalidateWholeMap, InvalidateTopmost, InvalidateBasemap, InvalidateSelection and
        /// InvalidateEditor each forward to the control's method of the same name.
        /// </summary>
        public void InvalidateWholeMap(
                                       )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    InvalidateWholeMap(
                                       );
        }

        /// <summary>
        /// Forwards InvalidateTopmost to the control.
        /// </summary>
        public void InvalidateTopmost(
                                      )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    InvalidateTopmost(
                                      );
        }

        /// <summary>
        /// Forwards InvalidateBasemap to the control.
        /// </summary>
        public void InvalidateBasemap(
                                      )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    InvalidateBasemap(
                                      );
        }

        /// <summary>
        /// Forwards InvalidateSelection to the control.
        /// </summary>
        public void InvalidateSelection(
                                        )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    InvalidateSelection(
                                        );
        }

        /// <summary>
        /// The _all flag is passed to the control unchanged.
        /// </summary>
        public void InvalidateEditor(
                                     bool _all
                                     )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    InvalidateEditor( _all );
        }

        /// <summary>
        /// FullExtentZoom returns a double from the control, while FullExtent below returns
        /// nothing.
        /// </summary>
        public double FullExtentZoom(
                                     )
        {
            double result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    FullExtentZoom(
                                   );

            return result;
        }

        /// <summary>
        /// Forwards FullExtent to the control.
        /// </summary>
        public void FullExtent(
                               )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    FullExtent(
                               );
        }

        /// <summary>
        /// The map point and double radius pass unchanged; the overload below adds a snap flag.
        /// </summary>
        public DRAROVEL_ShapeAbstract Locate(
                                         DRAROVEL_Point _ptg,
                                         double _radius
                                         )
        {
        DRAROVEL_ShapeAbstract result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                Locate( _ptg, _radius );
            return result;
        }

        /// <summary>
        /// Forwards point, radius and snap flag.
        /// </summary>
        public DRAROVEL_ShapeAbstract Locate(
                                         DRAROVEL_Point _ptg,
                                         double _radius,
                                         bool _snap
                                         )
        {
        DRAROVEL_ShapeAbstract result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                Locate( _ptg, _radius, _snap );
            return result;
        }

        /// <summary>
        /// This overload takes a System.Drawing Point with an integer radius, while the others take
        /// a DRAROVEL_Point with a double radius.
        /// </summary>
        public DRAROVEL_ShapeAbstract Locate(
                                         Point _pt,
                                         int _radius
                                         )
        {
        DRAROVEL_ShapeAbstract result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                Locate( _pt, _radius );
            return result;
        }

        /// <summary>
        /// Returns the control's shape list instead of a single shape; _allShapes is forwarded as
        /// given.
        /// </summary>
        public TObjectList<DRAROVEL_ShapeAbstract> LocateEx(
                                                        DRAROVEL_Point _ptg,
                                                        double _radius,
                                                        bool _allShapes
                                                        )
        {
        TObjectList<DRAROVEL_ShapeAbstract> result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                LocateEx( _ptg, _radius, _allShapes );
            return result;
        }

        /// <summary>
        /// Returns a System.Drawing.Point, so the screen position has integer coordinates.
        /// MapToScreenEx returns a DRAROVEL_Point instead.
        /// </summary>
        public Point MapToScreen(
                                 DRAROVEL_Point _ptg
                                 )
        {
        Point result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                MapToScreen( _ptg );
            return result;
        }

        /// <summary>
        /// Takes a 3D map point and still returns an integer screen Point.
        /// </summary>
        public Point MapToScreen3D(
                                   DRAROVEL_Point3D _ptg
                                   )
        {
        Point result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                MapToScreen3D( _ptg );
            return result;
        }

        /// <summary>
        /// Takes an integer screen Point; ScreenToMapEx takes a DRAROVEL_Point.
        /// </summary>
        public DRAROVEL_Point ScreenToMap(
                                      Point _pt
                                      )
        {
        DRAROVEL_Point result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                ScreenToMap( _pt );
            return result;
        }

        /// <summary>
        /// Turns an integer screen Point into a DRAROVEL_Point3D from the control.
        /// </summary>
        public DRAROVEL_Point3D ScreenToMap3D(
                                          Point _pt
                                          )
        {
        DRAROVEL_Point3D result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                ScreenToMap3D( _pt );
            return result;
        }

        /// <summary>
        /// DRAROVEL_Point on both sides, so no System.Drawing type is involved.
        /// </summary>
        public DRAROVEL_Point MapToScreenEx(
                                        DRAROVEL_Point _ptg
                                        )
        {
        DRAROVEL_Point result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                MapToScreenEx( _ptg );
            return result;
        }

        /// <summary>
        /// Inverse direction of MapToScreenEx, again DRAROVEL_Point on both sides.
        /// </summary>
        public DRAROVEL_Point ScreenToMapEx(
                                        DRAROVEL_Point _pt
                                        )
        {
        DRAROVEL_Point result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                ScreenToMapEx( _pt );
            return result;
        }

        /// <summary>
        /// Returns a System.Drawing Rectangle, which has integer coordinates.
        /// </summary>
        public Rectangle MapToScreenRect(
                                         DRAROVEL_Extent _extent
                                         )
        {
        Rectangle result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                MapToScreenRect( _extent );
            return result;
        }

        /// <summary>
        /// Takes an integer Rectangle and returns the control's extent.
        /// </summary>
        public DRAROVEL_Extent ScreenToMapRect(
                                           Rectangle _rect
                                           )
        {
        DRAROVEL_Extent result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                ScreenToMapRect( _rect );
            return result;
        }

        /// <summary>
        /// PixelsToTwips, TwipsToPixels and TwipsToPoints are integer conversions done by the
        /// control; this class adds no rounding.
        /// </summary>
        public int PixelsToTwips(
                                 int _val
                                 )
        {
        int result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                PixelsToTwips( _val );
            return result;
        }

        /// <summary>
        /// Forwards the integer to the control and returns its integer result.
        /// </summary>
        public int TwipsToPixels(
                                 int _val
                                 )
        {
        int result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                TwipsToPixels( _val );
            return result;
        }

        /// <summary>
        /// Forwards the integer to the control and returns its integer result.
        /// </summary>
        public int TwipsToPoints(
                                 int _val
                                 )
        {
        int result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                TwipsToPoints( _val );
            return result;
        }

        /// <summary>
        /// The offsets are passed by reference, so values the control writes back are what the
        /// caller holds after the call.
        /// </summary>
        public void MoveViewport(
                                 ref int _dX,
                                 ref int _dY
                                 )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    MoveViewport( ref _dX, ref _dY );
        }

        /// <summary>
        /// Like MoveViewport but with double offsets, also by reference.
        /// </summary>
        public void MoveViewportEx(
                                   ref double _dX,
                                   ref double _dY
                                   )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    MoveViewportEx( ref _dX, ref _dY );
        }

        /// <summary>
        /// Both coordinates are by reference; the caller reads back any values the control writes.
        /// </summary>
        public void SetViewport(
                                ref double _x,
                                ref double _y
                                )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    SetViewport( ref _x, ref _y );
        }

        /// <summary>
        /// Takes a map point directly and forwards it.
        /// </summary>
        public void CenterViewport(
                                   DRAROVEL_Point _ptg
                                   )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    CenterViewport( _ptg );
        }

        /// <summary>
        /// SetCSByWKT, SetCSByEPSG and SetCSByWKTFile set the coordinate system from Well-Known
        /// Text, an EPSG code, or a file; the CS property is the direct route.
        /// </summary>
        public void SetCSByWKT(
                               string _wkt
                               )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    SetCSByWKT( _wkt );
        }

        /// <summary>
        /// The EPSG code goes to the control as an int.
        /// </summary>
        public void SetCSByEPSG(
                                int _epsg
                                )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    SetCSByEPSG( _epsg );
        }

        /// <summary>
        /// The file path goes to the control unchanged.
        /// </summary>
        public void SetCSByWKTFile(
                                   string _file
                                   )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    SetCSByWKTFile( _file );
        }

        /// <summary>
        /// RotatedPoint and UnrotatedPoint return new values; the _ref 3D variants below write into
        /// the argument instead.
        /// </summary>
        public DRAROVEL_Point RotatedPoint(
                                       DRAROVEL_Point _ptg
                                       )
        {
        DRAROVEL_Point result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                RotatedPoint( _ptg );
            return result;
        }

        /// <summary>
        /// Forwards the point and returns the control's result.
        /// </summary>
        public DRAROVEL_Point UnrotatedPoint(
                                         DRAROVEL_Point _ptg
                                         )
        {
        DRAROVEL_Point result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                UnrotatedPoint( _ptg );
            return result;
        }

        /// <summary>
        /// Returns a new 3D point from the control; RotatedPoint3D_ref below works on the caller's
        /// variable.
        /// </summary>
        public DRAROVEL_Point3D RotatedPoint3D(
                                           DRAROVEL_Point3D _ptg
                                           )
        {
        DRAROVEL_Point3D result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                RotatedPoint3D( _ptg );
            return result;
        }

        /// <summary>
        /// The point is by reference, so the caller's variable holds what the control writes.
        /// </summary>
        public void RotatedPoint3D_ref(
                                       ref DRAROVEL_Point3D _ptg
                                       )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    RotatedPoint3D_ref( ref _ptg );
        }

        /// <summary>
        /// Returns a new 3D point; UnrotatedPoint3D_ref below works on the caller's variable.
        /// </summary>
        public DRAROVEL_Point3D UnrotatedPoint3D(
                                             DRAROVEL_Point3D _ptg
                                             )
        {
        DRAROVEL_Point3D result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                UnrotatedPoint3D( _ptg );
            return result;
        }

        /// <summary>
        /// By reference, like RotatedPoint3D_ref.
        /// </summary>
        public void UnrotatedPoint3D_ref(
                                         ref DRAROVEL_Point3D _ptg
                                         )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    UnrotatedPoint3D_ref( ref _ptg );
        }

        /// <summary>
        /// RotatedExtent and UnrotatedExtent forward the extent and return the control's result.
        /// </summary>
        public DRAROVEL_Extent RotatedExtent(
                                         DRAROVEL_Extent _extent
                                         )
        {
        DRAROVEL_Extent result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                RotatedExtent( _extent );
            return result;
        }

        /// <summary>
        /// Forwards the extent and returns the control's result.
        /// </summary>
        public DRAROVEL_Extent UnrotatedExtent(
                                           DRAROVEL_Extent _extent
                                           )
        {
        DRAROVEL_Extent result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                UnrotatedExtent( _extent );
            return result;
        }

        /// <summary>
        /// The render context is returned as a plain object.
        /// </summary>
        public object GetRenderContext(
                                       )
        {
        object result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                GetRenderContext(
                                 );
            return result;
        }

        /// <summary>
        /// Forwards WaitForBackgroundProcesses to the control.
        /// </summary>
        public void WaitForBackgroundProcesses(
                                               )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    WaitForBackgroundProcesses(
                                               );
        }

        /// <summary>
        /// Sender and callback go to the control unchanged.
        /// </summary>
        public void WaitForNotBusy(
                                   object _sender,
                                   DRAROVEL_WaitForNotBusyProc _proc
                                   )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    WaitForNotBusy( _sender, _proc );
        }

        /// <summary>
        /// The get_/set_ pairs below are a second internal route to KeepScale, DelayedUpdate,
        /// ProgressiveUpdate and UseAnimations. They call the same fget_/fset_ methods, so they
        /// behave exactly like the IGIS_Viewer members.
        /// </summary>
        internal bool get_KeepScale()
        {
            return this.fget_KeepScale( );
        }

        /// <summary>
        /// Calls fset_KeepScale.
        /// </summary>
        internal void set_KeepScale( bool _value )
        {
            this.fset_KeepScale( _value );
        }

        /// <summary>
        /// Calls fget_DelayedUpdate.
        /// </summary>
        internal int get_DelayedUpdate()
        {
            return this.fget_DelayedUpdate();
        }

        /// <summary>
        /// Calls fset_DelayedUpdate.
        /// </summary>
        internal void set_DelayedUpdate( int _value )
        {
            this.fset_DelayedUpdate( _value );
        }

        /// <summary>
        /// Calls fget_ProgressiveUpdate.
        /// </summary>
        internal int get_ProgressiveUpdate()
        {
            return this.fget_ProgressiveUpdate();
        }

        /// <summary>
        /// Calls fset_ProgressiveUpdate.
        /// </summary>
        internal void set_ProgressiveUpdate( int _value )
        {
            this.fset_ProgressiveUpdate( _value );
        }

        /// <summary>
        /// Calls fget_UseAnimations.
        /// </summary>
        internal bool get_UseAnimations()
        {
            return this.fget_UseAnimations();
        }

        /// <summary>
        /// Calls fset_UseAnimations.
        /// </summary>
        internal void set_UseAnimations( bool _value )
        {
            this.fset_UseAnimations( _value );
        }

        /// <summary>
        /// The public properties from here on wrap the same fget_/fset_ methods as the interface
        /// members. A property without a setter matches a value that has no fset_ method above.
        /// </summary>
        public IGIS_Viewer3D Viewer3D
        {
            get { return fget_Viewer3D(); }
            set { fset_Viewer3D( value ); }
        }

        /// <summary>
        /// Same value that IGIS_PvlViewerWnd and IGIS_ViewerWnd read and write.
        /// </summary>
        public bool View3D
        {
            get { return fget_View3D(); }
            set { fset_View3D( value ); }
        }

        /// <summary>
        /// Read-only because fget_Copyright has no setter partner.
        /// </summary>
        public string Copyright
        {
            get { return fget_Copyright(); }
        }

        /// <summary>
        /// Read-only; callers get the control's TStringList object.
        /// </summary>
        public TStringList CustomData
        {
            get { return fget_CustomData(); }
        }

        public bool AutoStyle
        {
            get { return fget_AutoStyle(); }
            set { fset_AutoStyle( value ); }
        }

        public DRAROVEL_Extent BigExtent
        {
            get { return fget_BigExtent(); }
        }

        public int BigExtentMargin
        {
            get { return fget_BigExtentMargin(); }
            set { fset_BigExtentMargin( value ); }
        }

        public int BusyLevel
        {
            get { return fget_BusyLevel(); }
        }

        public string BusyText
        {
            get { return fget_BusyText(); }
        }

        public DRAROVEL_Point Center
        {
            get { return fget_Center(); }
            set { fset_Center( value ); }
        }

        public DRAROVEL_Point CenterPtg
        {
            get { return fget_CenterPtg(); }
            set { fset_CenterPtg( value ); }
        }

        public DRAROVEL_Color Color
        {
            get { return fget_Color(); }
            set { fset_Color( value ); }
        }

        public DRAROVEL_CSCoordinateSystem CS
        {
            get { return fget_CS(); }
            set { fset_CS( value ); }
        }

        public int CustomPPI
        {
            get { return fget_CustomPPI(); }
            set { fset_CustomPPI( value ); }
        }

        public IGIS_Editor Editor
        {
            get { return fget_Editor(); }
            set { fset_Editor( value ); }
        }

        public DRAROVEL_Extent Extent
        {
            get { return fget_Extent(); }
        }

        public string FileCopyrights
        {
            get { return fget_FileCopyrights(); }
        }

        public int FontScale
        {
            get { return fget_FontScale(); }
            set { fset_FontScale( value ); }
        }

        public DRAROVEL_Extent FullDrawExtent
        {
            get { return fget_FullDrawExtent(); }
        }

        public IGIS_HierarchyManager Hierarchy
        {
            get { return fget_Hierarchy(); }
        }

        public bool IncrementalPaint
        {
            get { return fget_IncrementalPaint(); }
            set { fset_IncrementalPaint( value ); }
        }

        public bool TiledPaint
        {
            get { return fget_TiledPaint(); }
            set { fset_TiledPaint( value ); }
        }

        public bool InPaint
        {
            get { return fget_InPaint(); }
        }

        public bool IsBusy
        {
            get { return fget_IsBusy(); }
        }

        public bool IsEmpty
        {
            get { return fget_IsEmpty(); }
        }

        public bool IsLocked
        {
            get { return fget_IsLocked(); }
        }

        public bool IsTopmost
        {
            get { return fget_IsTopmost(); }
        }

        public TObjectList<DRAROVEL_LayerAbstract> Items
        {
            get { return fget_Items(); }
        }

        public DRAROVEL_LabelsAreaAbstract LabelsReg
        {
            get { return fget_LabelsReg(); }
        }

        public double Level
        {
            get { return fget_Level(); }
            set { fset_Level( value ); }
        }

        public DRAROVEL_MultiUser MultiUserMode
        {
            get { return fget_MultiUserMode(); }
            set { fset_MultiUserMode( value ); }
        }

        public int OverlappedExtentMargin
        {
            get { return fget_OverlappedExtentMargin(); }
            set { fset_OverlappedExtentMargin( value ); }
        }

        public int PPI
        {
            get { return fget_PPI(); }
        }

        public DRAROVEL_ConfigAbstract ProjectFile
        {
            get { return fget_ProjectFile(); }
            set { fset_ProjectFile( value ); }
        }

        public string ProjectName
        {
            get { return fget_ProjectName(); }
        }

        public bool RestrictedDrag
        {
            get { return fget_RestrictedDrag(); }
            set { fset_RestrictedDrag( value ); }
        }

        public DRAROVEL_Extent RestrictedExtent
        {
            get { return fget_RestrictedExtent(); }
            set { fset_RestrictedExtent( value ); }
        }

        public double RotationAngle
        {
            get { return fget_RotationAngle(); }
            set { fset_RotationAngle( value ); }
        }

        public DRAROVEL_Point RotationPoint
        {
            get { return fget_RotationPoint(); }
            set { fset_RotationPoint( value ); }
        }

        /// <summary>
        /// Scale and ScaleAsFloat below both use fget_ScaleAsFloat and fset_ScaleAsFloat, so
        /// setting Scale to 25000 makes ScaleAsFloat read 25000 as well, whatever the control
        /// stores.
        /// </summary>
        public double Scale
        {
            get { return fget_ScaleAsFloat(); }
            set { fset_ScaleAsFloat( value ); }
        }

        /// <summary>
        /// Same value as Scale.
        /// </summary>
        public double ScaleAsFloat
        {
            get { return fget_ScaleAsFloat(); }
            set { fset_ScaleAsFloat( value ); }
        }

        /// <summary>
        /// Kept apart from Scale; it uses the text accessors.
        /// </summary>
        public string ScaleAsText
        {
            get { return fget_ScaleAsText(); }
            set { fset_ScaleAsText( value ); }
        }

        public DRAROVEL_Color SelectionGisColor
        {
            get { return fget_SelectionGisColor(); }
            set { fset_SelectionGisColor( value ); }
        }

        public bool SelectionOutlineOnly
        {
            get { return fget_SelectionOutlineOnly(); }
            set { fset_SelectionOutlineOnly( value ); }
        }

        public int SelectionTransparency
        {
            get { return fget_SelectionTransparency(); }
            set { fset_SelectionTransparency( value ); }
        }

        public int SelectionWidth
        {
            get { return fget_SelectionWidth(); }
            set { fset_SelectionWidth( value ); }
        }

        public int SystemPPI
        {
            get { return fget_SystemPPI(); }
        }

        public IGIS_ViewerParent ViewerParent
        {
            get { return fget_ViewerParent(); }
        }

        public IGIS_ViewerParent ViewerParentRoot
        {
            get { return fget_ViewerParentRoot(); }
        }

        public DRAROVEL_Point Viewport
        {
            get { return fget_Viewport(); }
            set { fset_Viewport( value ); }
        }

        public DRAROVEL_Extent VisibleExtent
        {
            get { return fget_VisibleExtent(); }
            set { fset_VisibleExtent( value ); }
        }

        public bool UseRTree
        {
            get { return fget_UseRTree(); }
            set { fset_UseRTree( value ); }
        }

        public double Zoom
        {
            get { return fget_Zoom(); }
            set { fset_Zoom( value ); }
        }

        public double ZoomEx
        {
            get { return fget_ZoomEx(); }
            set { fset_ZoomEx( value ); }
        }

        public IGIS_Viewer MasterViewer
        {
            get { return fget_MasterViewer(); }
            set { fset_MasterViewer( value ); }
        }

        public bool UponDestroy
        {
            get { return fget_UponDestroy(); }
        }

        public double TemporaryScaleInternal
        {
            get { return fget_TemporaryScaleInternal(); }
            set { fset_TemporaryScaleInternal( value ); }
        }

        public DRAROVEL_Extent TemporaryVisibleExtent
        {
            get { return fget_TemporaryVisibleExtent(); }
            set { fset_TemporaryVisibleExtent( value ); }
        }

        /// <summary>
        /// The bitmap is passed by reference, so if the control assigns a new bitmap the caller
        /// holds it afterwards.
        /// </summary>
        public void PrintBmp(
                             ref DRAROVEL_Bitmap _bmp
                             )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    PrintBmp( ref _bmp );
        }

        /// <summary>
        /// Adds a _full flag; the bitmap is still by reference.
        /// </summary>
        public void PrintBmp(
                             ref DRAROVEL_Bitmap _bmp,
                             bool _full
                             )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    PrintBmp( ref _bmp, _full );
        }

        /// <summary>
        /// Print and Print with a printer forward unchanged.
        /// </summary>
        public void Print(
                          )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    Print(
                          );
        }

        /// <summary>
        /// The printer object is forwarded as given.
        /// </summary>
        public void Print(
                          IGIS_Printer _printer
                          )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    Print( _printer );
        }

        /// <summary>
        /// The factor and the integer x and y are forwarded unchanged; Zoom and ZoomEx above set
        /// the value directly instead.
        /// </summary>
        public void ZoomBy(
                           double _zm,
                           int _x,
                           int _y
                           )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).
                    ZoomBy( _zm, _x, _y );
        }

        /// <summary>
        /// Each instance returns the one shared PvlViewerWndWinForms meta-class, not a fresh
        /// object.
        /// </summary>
        public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
        {
            return PvlViewerWndWinForms.MetaClass.Instance;
        }

        /// <summary>
        /// Meta-class for PvlViewerWndWinForms. "new" hides the base Instance, so code going through this type gets
        /// the PvlViewerWndWinForms meta-class.
        /// </summary>
        public class MetaClass : DRAROVEL_PvlControlWinForms.MetaClass
        {
            /// <summary>
            /// Set once by the static constructor and readonly after, so every call to GetMetaClass
            /// gets the same object.
            /// </summary>
            public static readonly new MetaClass Instance;

            /// <summary>
            /// Protected internal, so outside code reaches the meta-class only through Instance.
            /// </summary>
            protected internal MetaClass() : base() { }
            /// <summary>
            /// Runs once before Instance is first used.
            /// </summary>
            static MetaClass()
            {
                Instance = new MetaClass();
            }

            /// <summary>
            /// Lets the framework learn the concrete class this meta-class stands for.
            /// </summary>
            public override Type ActualType()
            {
                return typeof(PvlViewerWndWinForms);
            }

            /// <summary>
            /// Builds a new PvlViewerWndWinForms from the given context and parent; doCreate still
            /// has to run before the viewer members can be used.
            /// </summary>
            public override object @new(
                                        DRAROVEL_PvlContext _context,
                                        IGIS_PvlBase _parent
                                        )
            {
                return new PvlViewerWndWinForms( _context, _parent )
                        ;
            }
        }

        /// <summary>
        /// Adds nothing beyond the base constructor; the native control is created in doCreate, not
        /// here.
        /// </summary>
        public PvlViewerWndWinForms( DRAROVEL_PvlContext _context, IGIS_PvlBase _parent ) : base( _context, _parent )
        {
        }
    }
}
