/*
 * Adapts a native WinForms north-arrow control to the IGIS_PvlControlNorthArrow interface.
 * doCreate builds the native control into oControl and parents it to the context's native parent.
 * Every later getter and setter casts oControl back to that native type and forwards to it, so
 * none of them can work before doCreate has run. Colors cross the boundary through WinFormsColor
 * on the way in and GISColor on the way out. The viewer is the one value kept on this side:
 * FViewer holds the wrapper, the native control receives only its NativeControl, and doDestroy
 * frees FViewer before the base teardown.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Diagnostics.CodeAnalysis;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.PVL;
using LorlaRel.RENNORIX.WinForms;

namespace Internal
{ 
    /// <summary>
    /// Each explicit IGIS_PvlControlNorthArrow member forwards to a protected internal fget_ or
    /// fset_ method, and the public get_/set_ methods and properties forward to those same methods,
    /// so each value has a single path to the native control.
    /// </summary>
    internal class PvlControlNorthArrowWinForms : DRAROVEL_PvlControlWinForms, IGIS_PvlControlNorthArrow 
    {
        /// <summary>
        /// Holds the wrapper passed to fset_GIS_Viewer. fget_GIS_Viewer returns this field instead
        /// of reading the native control, so the two stay in step only through fset_GIS_Viewer.
        /// </summary>
        private DRAROVEL_PvlViewerWnd FViewer;

        protected internal override void doCreate( DRAROVEL_PvlContext _context )
        {
            // The native control is stored in oControl, and every accessor below relies on it
            // being exactly this type: an as-cast to any other type yields null, and the member
            // access that follows then throws NullReferenceException.
            oControl = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlNorthArrow();
            ( oControl as Control ).Parent = _context.NativeParent as System.Windows.Forms.Control;
        }

        protected internal override void  doDestroy()
        {
            // FreeObject takes its argument by ref as object, so the field is copied into an
            // object local, and whatever the call leaves there is cast back into FViewer
            // afterwards.
            object viewer = FViewer;
            __Global.FreeObject(ref viewer);
            FViewer = (DRAROVEL_PvlViewerWnd)viewer;
            // The viewer wrapper is released before the base class tears down the rest of the
            // control.
            base.doDestroy();
        }

        internal string  fget_InternalName()
        {
            // Read straight from the native control on each call; no copy of the name is kept in
            // this class.
            string result = ( oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlNorthArrow ).InternalName;
            return result;
        }

        internal void  fset_InternalName(string value)
        {
            ( oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlNorthArrow ).InternalName = value;
        }

        protected internal void fset_GIS_Viewer( DRAROVEL_PvlViewerWnd value)
        {
            // value must not be null, because its NativeControl is read next. The native control
            // receives that NativeControl cast to DRAROVEL_ViewerWnd, and the cast throws
            // InvalidCastException if it is any other type.
            FViewer = value;
            ( oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlNorthArrow ).GIS_Viewer = (LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd)value.NativeControl;
        }
        void IGIS_PvlControlNorthArrow.fset_GIS_Viewer( DRAROVEL_PvlViewerWnd value)
        {
            fset_GIS_Viewer( value);
        }

        protected internal DRAROVEL_PvlViewerWnd fget_GIS_Viewer()
        {
            DRAROVEL_PvlViewerWnd result = FViewer;
            return result;
        }
        DRAROVEL_PvlViewerWnd IGIS_PvlControlNorthArrow.fget_GIS_Viewer()
        {
            return fget_GIS_Viewer( );
        }

        protected internal void fset_Glow( bool value)
        {
        ( oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlNorthArrow ).Glow = value;
        }
        void IGIS_PvlControlNorthArrow.fset_Glow( bool value)
        {
            fset_Glow( value);
        }

        protected internal bool fget_Glow()
        {
            bool result = ( oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlNorthArrow ).Glow;
            return result;
        }
        bool IGIS_PvlControlNorthArrow.fget_Glow()
        {
            return fget_Glow( );
        }

        /// <summary>
        /// Converts the DRAROVEL_Color to a WinForms color before storing it. fget_Color1 converts
        /// back with GISColor, so a value read back has passed through both conversions.
        /// </summary>
        protected internal void fset_Color1( DRAROVEL_Color value)
        {
            ( oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlNorthArrow ).Color1 = LorlaRel.RTL.__Global.WinFormsColor( value );
        }
        void IGIS_PvlControlNorthArrow.fset_Color1( DRAROVEL_Color value)
        {
            fset_Color1( value);
        }

        protected internal DRAROVEL_Color fget_Color1()
        {
            DRAROVEL_Color result = LorlaRel.RTL.__Global.GISColor( ( oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlNorthArrow ).Color1 );
            return result;
        }
        DRAROVEL_Color IGIS_PvlControlNorthArrow.fget_Color1()
        {
            return fget_Color1( );
        }

        /// <summary>
        /// Uses the same WinFormsColor and GISColor conversion pair as Color1, applied to the
        /// native Color2.
        /// </summary>
        protected internal void fset_Color2( DRAROVEL_Color value)
        {
        ( oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlNorthArrow ).Color2 = LorlaRel.RTL.__Global.WinFormsColor( value );
        }
        void IGIS_PvlControlNorthArrow.fset_Color2( DRAROVEL_Color value)
        {
            fset_Color2( value);
        }

        protected internal DRAROVEL_Color fget_Color2()
        {
            DRAROVEL_Color result = LorlaRel.RTL.__Global.GISColor( ( oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlNorthArrow ).Color2 );
            return result;
        }
        DRAROVEL_Color IGIS_PvlControlNorthArrow.fget_Color2()
        {
            return fget_Color2( );
        }

        /// <summary>
        /// The path string is handed over unchanged, with no check or copy made here.
        /// </summary>
        protected internal void fset_Path( string value)
        {
            ( oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlNorthArrow ).Path = value;
        }
        void IGIS_PvlControlNorthArrow.fset_Path( string value)
        {
            fset_Path( value);
        }

        protected internal string fget_Path()
        {
            string result = ( oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlNorthArrow ).Path;
            return result;
        }
        string IGIS_PvlControlNorthArrow.fget_Path()
        {
            return fget_Path( );
        }

        /// <summary>
        /// Style needs no conversion, because the native control uses the same
        /// DRAROVEL_ControlNorthArrowStyle type.
        /// </summary>
        protected internal void fset_Style( DRAROVEL_ControlNorthArrowStyle value)
        {
            ( oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlNorthArrow ).Style = value;
        }
        void IGIS_PvlControlNorthArrow.fset_Style( DRAROVEL_ControlNorthArrowStyle value)
        {
            fset_Style( value);
        }

        protected internal DRAROVEL_ControlNorthArrowStyle fget_Style()
        {
            DRAROVEL_ControlNorthArrowStyle result = ( oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlNorthArrow ).Style;
            return result;
        }
        DRAROVEL_ControlNorthArrowStyle IGIS_PvlControlNorthArrow.fget_Style()
        {
            return fget_Style( );
        }

        /// <summary>
        /// The sender, the event type code and the arguments are passed unchanged to the native
        /// control, and this class does nothing else with them.
        /// </summary>
        public void SubscribedEvent( object _sender, int _event_type, object _event_args )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlNorthArrow).SubscribedEvent( _sender, _event_type, _event_args );
        }

        /// <summary>
        /// The copy comes from the native CreateCopy. FreeCopy below is the matching release path,
        /// passing a copy back to the same native control's FreeCopy.
        /// </summary>
        public IGIS_PrintableControl GenerateCopy()
        {
            IGIS_PrintableControl result = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlNorthArrow).CreateCopy();
            return result;
        }

        public void FreeCopy( IGIS_PrintableControl _printable )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlNorthArrow).FreeCopy( _printable );
        }
    
        /// <summary>
        /// All drawing onto _bmp is done by the native PrintBmp.
        /// </summary>
        public void PaintOnBitmap( DRAROVEL_Bitmap _bmp )
        {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlNorthArrow).PrintBmp( _bmp );
        }

        /// <summary>
        /// These accessor-named public methods carry SpecialName and simply forward to fget_ and
        /// fset_, adding no logic of their own.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName( )]
        public DRAROVEL_PvlViewerWnd get_GIS_Viewer()
        {
            return fget_GIS_Viewer()
            ;
        }
    
        [System.Runtime.CompilerServices.SpecialName( )]
        public void set_GIS_Viewer( DRAROVEL_PvlViewerWnd value)
        {
            fset_GIS_Viewer( value);;
        }
    
        [System.Runtime.CompilerServices.SpecialName( )]
        public bool get_Glow()
        {
            return fget_Glow()
            ;
        }
    
        [System.Runtime.CompilerServices.SpecialName( )]
        public void set_Glow( bool value)
        {
            fset_Glow( value);;
        }
    
        /// <summary>
        /// Color1, Color2, Style and Path are exposed as ordinary properties, while GIS_Viewer,
        /// Glow and InternalName are exposed only as get_/set_ method pairs. Both forms reach the
        /// same fget_/fset_ methods.
        /// </summary>
        public DRAROVEL_Color Color1
        {
            get {return fget_Color1();}
            set {fset_Color1( value );}
        }
    
        public DRAROVEL_Color Color2
        {
            get {return fget_Color2();}
            set {fset_Color2( value );}
        }
    
        public DRAROVEL_ControlNorthArrowStyle Style
        {
            get {return fget_Style();}
            set {fset_Style( value );}
        }
    
        public string Path
        {
            get {return fget_Path();}
            set {fset_Path( value );}
        }
    [System.Runtime.CompilerServices.SpecialName( )]
        public string get_InternalName()
        {
            PvlControlNorthArrowWinForms __inst = this;
            return __inst.fget_InternalName();
        }

        [System.Runtime.CompilerServices.SpecialName( )]
        public void set_InternalName( string value )
        {
            PvlControlNorthArrowWinForms __inst = this;
            __inst.fset_InternalName( value );
        }
        /// <summary>
        /// Returns the shared MetaClass singleton, which reports this wrapper's type and can
        /// construct new instances of it.
        /// </summary>
        public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBase.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        /// <summary>
        /// Both constructors only pass their arguments to the base class; the native control is
        /// created in doCreate.
        /// </summary>
        public PvlControlNorthArrowWinForms( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context ,LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent )
        : base( _context, _parent )
        {
        }

        public PvlControlNorthArrowWinForms( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context ,LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent , object _proxy )
        : base( _context, _parent, _proxy )
        {
        }

        public new class MetaClass : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlWinForms.MetaClass
        {
            public static readonly PvlControlNorthArrowWinForms.MetaClass Instance;

            protected internal MetaClass ()
            {
            }

            /// <summary>
            /// The static constructor creates Instance once, before the type is first used, so
            /// GetMetaClass hands every caller the same object.
            /// </summary>
            static MetaClass()
            {
                Instance = new PvlControlNorthArrowWinForms.MetaClass();
            }

            public override Type ActualType()
            {
                return typeof( PvlControlNorthArrowWinForms );
            }

            public override Object @new( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context ,LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent )
            {
                return new PvlControlNorthArrowWinForms( _context , _parent );
            }

            public override Object @new( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context ,LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent , object _proxy )
            {
                return new PvlControlNorthArrowWinForms( _context , _parent , _proxy );
            }
        }
    }
}
