/*
 * Adapts a native WinForms print-preview control to the IGIS_PvlControlPrintPreview interface.
 * doCreate places the native control in oControl under the context's native parent. Every other
 * member casts oControl back to that type and forwards to it, so doCreate must have run first.
 * Print documents arrive typed as object and are cast to System.Drawing.Printing.PrintDocument at
 * each call. The viewer wrapper is kept in FViewer, while the native control gets only its
 * NativeControl.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Diagnostics.CodeAnalysis;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.PVL;

namespace Internal
{ 
    /// <summary>
    /// Explicit interface members forward to internal or protected internal methods, so class
    /// callers and interface callers share one path. Event notifications arrive through two
    /// interfaces and end in the same native SubscribedEvent.
    /// </summary>
    internal class PvlControlPrintPreviewWinForms : DRAROVEL_PvlControlWinForms, IGIS_PvlControlPrintPreview 
    {
        /// <summary>
        /// Returned by fget_GIS_Viewer. It is set only by fset_GIS_Viewer and is not released in
        /// doDestroy.
        /// </summary>
        private DRAROVEL_PvlViewerWnd FViewer;

        protected internal override void doCreate( DRAROVEL_PvlContext _context )
        {
            oControl = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlPrintPreview();
            ( oControl as Control ).Parent = _context.NativeParent as System.Windows.Forms.Control;
        }

        protected internal override void  doDestroy()
        {
            // Teardown is left entirely to the base class.
            base.doDestroy();
        }

        internal bool  fget_IsPrinter()
        {
            // Read live from the native control on each call; nothing is cached here.
            bool result = ( oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlPrintPreview ).IsPrinter;
            return result;
        }
        bool IGIS_PvlControlPrintPreview.fget_IsPrinter()
        {
            return fget_IsPrinter( );
        }

        internal bool  fget_IsLast()
        {
            // The interface name IsLast maps onto the native IsLastPage.
            bool result = ( oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlPrintPreview ).IsLastPage;
            return result;
        }
        bool IGIS_PvlControlPrintPreview.fget_IsLast()
        {
            return fget_IsLast( );
        }

        /// <summary>
        /// value must not be null, because its NativeControl is read first. The native assignment
        /// comes before FViewer is set, so a null value or a failing cast leaves FViewer unchanged.
        /// </summary>
        internal void fset_GIS_Viewer( DRAROVEL_PvlViewerWnd value)
        {
            ( oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlPrintPreview ).GIS_Viewer = (LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd)value.NativeControl;
            FViewer = value;
        }
        void IGIS_PvlControlPrintPreview.fset_GIS_Viewer( DRAROVEL_PvlViewerWnd value)
        {
            fset_GIS_Viewer( value);
        }

        internal DRAROVEL_PvlViewerWnd fget_GIS_Viewer()
        {
            DRAROVEL_PvlViewerWnd result = FViewer;
            return result;
        }
        DRAROVEL_PvlViewerWnd IGIS_PvlControlPrintPreview.fget_GIS_Viewer()
        {
            return fget_GIS_Viewer( );
        }

        protected internal string Preview( int _start_page, object _print_doc, DRAROVEL_PrintManagerAbstract _pm )
        {
            // The print document is cast directly rather than with as. Anything other than a
            // PrintDocument therefore throws InvalidCastException, while null passes through. The
            // returned string comes back from the native Preview unchanged.
            string result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlPrintPreview).Preview( _start_page, (System.Drawing.Printing.PrintDocument)_print_doc, _pm );
            return result;
        }
        string IGIS_PvlControlPrintPreview.Preview( int _start_page, object _print_doc, DRAROVEL_PrintManagerAbstract _pm )
        {
            return Preview( _start_page, _print_doc, _pm );
        }

        protected internal string Preview( int _start_page, object _pd, DRAROVEL_PrintManagerAbstract _print_man, ref double _scale )
        {
            // _scale is passed by ref, so the native control can change the caller's variable.
            // This overload and the one taking _layout are not part of the interface, so they are
            // reachable only from this assembly or from subclasses.
            string result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlPrintPreview).Preview( _start_page, (System.Drawing.Printing.PrintDocument)_pd, _print_man, ref _scale );
            return result;
        }

        protected internal string Preview( int _start_page, object _pd, DRAROVEL_PrintManagerAbstract _print_man, string _layout, ref double _scale )
        {
            // Adds a layout string to the call above; every argument passes through unchanged.
            string result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlPrintPreview).Preview( _start_page, (System.Drawing.Printing.PrintDocument)_pd, _print_man, _layout, ref _scale );
            return result;
        }

        /// <summary>
        /// The document is cast to PrintDocument the same way as in Preview. The parameterless
        /// Print below calls the native Print with no document at all.
        /// </summary>
        protected internal void Print( object _pd )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlPrintPreview).Print( (System.Drawing.Printing.PrintDocument)_pd );
        }
        void IGIS_PvlControlPrintPreview.Print( object _pd )
        {
            Print( _pd);
        }

        protected internal void Print()
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlPrintPreview).Print( );
        }
        void IGIS_PvlControlPrintPreview.Print()
        {
            Print( );
        }

        /// <summary>
        /// Notifications reach this method through IGIS_PvlControlPrintPreview and IGIS_Subscribe
        /// alike, and it hands them to the native control unchanged.
        /// </summary>
        protected internal void SubscribedEvent( object _sender, int _event_type, object _event_args )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlPrintPreview).SubscribedEvent( _sender, _event_type, _event_args );
        }
        void IGIS_PvlControlPrintPreview.SubscribedEvent( object _sender, int _event_type, object _event_args )
        {
            SubscribedEvent( _sender, _event_type, _event_args);
        }
    void LorlaRel.RENNORIX.IGIS_Subscribe.SubscribedEvent( object _sender, int _event_type, object _event_args )
    {
        SubscribedEvent( _sender, _event_type, _event_args );
    }
        /// <summary>
        /// Returns the shared MetaClass singleton for this wrapper type.
        /// </summary>
        public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBase.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        /// <summary>
        /// Both constructors only pass their arguments to the base class; the native control is
        /// made in doCreate.
        /// </summary>
        public PvlControlPrintPreviewWinForms( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context ,LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent )
        : base( _context, _parent )
        {
        }

        public PvlControlPrintPreviewWinForms( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context ,LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent , object _proxy )
        : base( _context, _parent, _proxy )
        {
        }

        /// <summary>
        /// Hides the base MetaClass with one that reports PvlControlPrintPreviewWinForms and
        /// constructs instances of it.
        /// </summary>
        public new class MetaClass : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlWinForms.MetaClass
        {
            public static readonly PvlControlPrintPreviewWinForms.MetaClass Instance;

            protected internal MetaClass ()
            {
            }

            /// <summary>
            /// Runs once, before Instance is first read, so every GetMetaClass call returns the
            /// same object.
            /// </summary>
            static MetaClass()
            {
                Instance = new PvlControlPrintPreviewWinForms.MetaClass();
            }

            public override Type ActualType()
            {
                return typeof( PvlControlPrintPreviewWinForms );
            }

            public override Object @new( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context ,LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent )
            {
                return new PvlControlPrintPreviewWinForms( _context , _parent );
            }

            public override Object @new( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context ,LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent , object _proxy )
            {
                return new PvlControlPrintPreviewWinForms( _context , _parent , _proxy );
            }
        }
    }
}
