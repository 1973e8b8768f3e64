/*
 * Wraps a WinForms 3D control behind the IGIS_PvlControl3D interface. doCreate builds the native
 * DRAROVEL_Control3D and parents it to the context's native parent. Each accessor then casts
 * oControl to that type and reads or writes one of its properties, so doCreate must run first:
 * before that the cast yields null and any accessor throws NullReferenceException. The viewer
 * wrapper is kept in oViewer, its native window is handed to the control, and doDestroy frees it
 * before the base teardown. The nested MetaClass is the factory that creates instances.
 */
using System;
using System.Windows.Forms;

using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.PVL;
using Internal;

namespace Internal {
    internal class PvlControl3DWinForms : DRAROVEL_PvlControlWinForms, IGIS_PvlControl3D {
        /// <summary>
        /// Wrapper last passed to fset_GIS_Viewer; fget_GIS_Viewer returns it as stored, and
        /// doDestroy frees it.
        /// </summary>
        private DRAROVEL_PvlViewerWnd oViewer ;

        protected internal override void doCreate( DRAROVEL_PvlContext _context )
         { 
            // The native 3D control is created here and parented to the context's native parent,
            // so every accessor below assumes oControl is a DRAROVEL_Control3D once doCreate has run.
            this.oControl = new LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D () ;
            ( this.oControl as Control ).Parent = _context.NativeParent as Control ;
        }


        /// <summary>
        /// Frees the viewer wrapper before the base teardown runs.
        /// </summary>
        protected internal override void doDestroy(  )
         { Object obj;
            // FreeObject takes a ref Object, so the typed field is copied to a local, freed, and
            // the local is written back so oViewer holds whatever FreeObject left in it.
            obj = this.oViewer;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            this.oViewer = ( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlViewerWnd )obj ;
            base.doDestroy (  ) ;
        }


        /// <summary>
        /// Keeps the wrapper and gives its NativeControl, cast to DRAROVEL_ViewerWnd, to the native
        /// control; a null _value is stored first and then throws NullReferenceException on
        /// NativeControl.
        /// </summary>
        protected internal void fset_GIS_Viewer( DRAROVEL_PvlViewerWnd _value )
        {
            this.oViewer = _value ;
            ( this.oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D ).GIS_Viewer = ( ( LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd )this.oViewer.NativeControl ) ;
        }
        /// <summary>
        /// Each explicit interface member in this class only forwards to the protected internal
        /// method of the same name.
        /// </summary>
        void IGIS_PvlControl3D.fset_GIS_Viewer( DRAROVEL_PvlViewerWnd _value )
        { fset_GIS_Viewer( _value ) ; }

        /// <summary>
        /// Returns the stored wrapper rather than reading the native control's GIS_Viewer back.
        /// </summary>
        protected internal DRAROVEL_PvlViewerWnd fget_GIS_Viewer (  )
        { 
            DRAROVEL_PvlViewerWnd res;
            res = this.oViewer ;
            return res ;
        }
        DRAROVEL_PvlViewerWnd IGIS_PvlControl3D.fget_GIS_Viewer (  )
        { return fget_GIS_Viewer () ; }

        protected internal void fset_AutosizeEx( bool _value )
        {
            ( this.oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D ).AutoSize = _value ;
        }
        void IGIS_PvlControl3D.fset_AutosizeEx( bool _value )
        { fset_AutosizeEx( _value ) ; }

        protected internal bool fget_AutosizeEx (  )
        { 
            bool res;
            res = ( this.oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D ).AutoSize ;
            return res ;
        }
        bool IGIS_PvlControl3D.fget_AutosizeEx (  )
        { return fget_AutosizeEx () ; }

        protected internal void fset_Mode( DRAROVEL_Viewer3DMode _value )
        {
            ( this.oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D ).Mode = _value ;
        }
        void IGIS_PvlControl3D.fset_Mode( DRAROVEL_Viewer3DMode _value )
        { fset_Mode( _value ) ; }

        protected internal DRAROVEL_Viewer3DMode fget_Mode (  )
        { 
            DRAROVEL_Viewer3DMode res;
            res = ( this.oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D ).Mode ;
            return res ;
        }
        DRAROVEL_Viewer3DMode IGIS_PvlControl3D.fget_Mode (  )
        { return fget_Mode () ; }

        /// <summary>
        /// Turns an integer bit mask into DRAROVEL_Control3DOption flags, starting from the enum's
        /// default value: bit 1 NoOptions, 2 ShowNavigation, 4 ShowCoordinates, 8
        /// ShowReferencePoint, 16 ShowLights, 32 ShowFrameModes, 64 ShowScalings, 128 ShowFloods,
        /// 256 ShowWalls. For example 6 gives ShowNavigation | ShowCoordinates, and 0 leaves the
        /// default. Bits above 256 are ignored.
        /// </summary>
        protected internal void fset_Options( int _value )
        { LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3DOption opts, empty;
            empty = default( LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3DOption );
            opts = empty;
            if( ( ( 1 & _value ) != 0 ) )
                opts = ( opts | LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3DOption.NoOptions ) ;
            if( ( ( 2 & _value ) != 0 ) )
                opts = ( opts | LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3DOption.ShowNavigation ) ;
            if( ( ( 4 & _value ) != 0 ) )
                opts = ( opts | LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3DOption.ShowCoordinates ) ;
            if( ( ( 8 & _value ) != 0 ) )
                opts = ( opts | LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3DOption.ShowReferencePoint ) ;
            if( ( ( 16 & _value ) != 0 ) )
                opts = ( opts | LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3DOption.ShowLights ) ;
            if( ( ( 32 & _value ) != 0 ) )
                opts = ( opts | LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3DOption.ShowFrameModes ) ;
            if( ( ( 64 & _value ) != 0 ) )
                opts = ( opts | LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3DOption.ShowScalings ) ;
            if( ( ( 128 & _value ) != 0 ) )
                opts = ( opts | LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3DOption.ShowFloods ) ;
            if( ( ( 256 & _value ) != 0 ) )
                opts = ( opts | LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3DOption.ShowWalls ) ;
            ( this.oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D ).Options = opts ;
        }
        void IGIS_PvlControl3D.fset_Options( int _value )
        { fset_Options( _value ) ; }

        /// <summary>
        /// Casts the native Options to int and copies each of the same nine bits into the result,
        /// so it returns that numeric value masked to the low nine bits; a native value of 6 gives
        /// 6, and 512 gives 0.
        /// </summary>
        protected internal int fget_Options (  )
        { int res, empty;
            empty = 0;
            res = empty;
            // Matching here is by the enum's numeric value, not by member name, so a value passed
            // to fset_Options comes back unchanged only if each member listed there has the bit
            // value it is paired with.
            if( ( ( 1 & ( int )( ( this.oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D ).Options ) ) != 0 ) )
                res = ( res | 1 ) ;
            if( ( ( 2 & ( int )( ( this.oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D ).Options ) ) != 0 ) )
                res = ( res | 2 ) ;
            if( ( ( 4 & ( int )( ( this.oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D ).Options ) ) != 0 ) )
                res = ( res | 4 ) ;
            if( ( ( 8 & ( int )( ( this.oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D ).Options ) ) != 0 ) )
                res = ( res | 8 ) ;
            if( ( ( 16 & ( int )( ( this.oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D ).Options ) ) != 0 ) )
                res = ( res | 16 ) ;
            if( ( ( 32 & ( int )( ( this.oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D ).Options ) ) != 0 ) )
                res = ( res | 32 ) ;
            if( ( ( 64 & ( int )( ( this.oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D ).Options ) ) != 0 ) )
                res = ( res | 64 ) ;
            if( ( ( 128 & ( int )( ( this.oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D ).Options ) ) != 0 ) )
                res = ( res | 128 ) ;
            if( ( ( 256 & ( int )( ( this.oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D ).Options ) ) != 0 ) )
                res = ( res | 256 ) ;
            return res ;
        }
        int IGIS_PvlControl3D.fget_Options (  )
        { return fget_Options () ; }


        /// <summary>
        /// Passes the flag straight to the native control with no conversion.
        /// </summary>
        protected internal void fset_RightToLeftFromTranslation( bool _value )
        { 
            ( this.oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D ).RightToLeftFromTranslation = _value ;
        }
        void IGIS_PvlControl3D.fset_RightToLeftFromTranslation( bool _value )
        { fset_RightToLeftFromTranslation( _value ) ; }

        protected internal bool fget_RightToLeftFromTranslation (  )
        { 
            bool res;
            res = ( this.oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D ).RightToLeftFromTranslation ;
            return res ;
        }
        bool IGIS_PvlControl3D.fget_RightToLeftFromTranslation (  )
        { return fget_RightToLeftFromTranslation () ; }

        /// <summary>
        /// Maps true to RightToLeft.Yes and false to RightToLeft.No; this setter never assigns
        /// RightToLeft.Inherit.
        /// </summary>
        protected internal void fset_RightToLeft( bool _value )
        { 
            if( _value )
                ( this.oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D ).RightToLeft = System.Windows.Forms.RightToLeft.Yes ;
            else
                ( this.oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D ).RightToLeft = System.Windows.Forms.RightToLeft.No ;
        }
        void IGIS_PvlControl3D.fset_RightToLeft( bool _value )
        { fset_RightToLeft( _value ) ; }

        protected internal bool fget_RightToLeft (  )
        { 
            bool res;
            // Only Yes reads as true, so No and Inherit both read as false.
            res = ( ( this.oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D ).RightToLeft == System.Windows.Forms.RightToLeft.Yes ) ;
            return res ;
        }
        bool IGIS_PvlControl3D.fget_RightToLeft (  )
        { return fget_RightToLeft () ; }


        /// <summary>
        /// Hands the sender, event code and arguments to the native control unchanged.
        /// </summary>
        public void SubscribedEvent( Object _sender, Int32 _event, Object _args )
        {
            ( this.oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D ).SubscribedEvent( _sender, _event, _args ) ;
        }

        /// <summary>
        /// Returns the shared factory instance for this adapter type.
        /// </summary>
        public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
        {
            return MetaClass.Instance ;
        }
        /// <summary>
        /// Adds nothing to the base constructor; the native control is created in doCreate, not
        /// here.
        /// </summary>
        public PvlControl3DWinForms( DRAROVEL_PvlContext _context, IGIS_PvlBase _parent )
            : base( _context, _parent )
        {   }

        /// <summary>
        /// Factory the layer uses to create this adapter.
        /// </summary>
        public new class MetaClass : DRAROVEL_PvlControlWinForms.MetaClass
        {
            /// <summary>
            /// Single shared factory instance that GetMetaClass returns.
            /// </summary>
            public static readonly MetaClass Instance = new MetaClass() ;
            protected internal MetaClass() {   }
            /// <summary>
            /// Reports PvlControl3DWinForms as the type this factory produces.
            /// </summary>
            public override Type ActualType( ) {
                return typeof( PvlControl3DWinForms ) ;
            }
            /// <summary>
            /// Builds a new adapter with the given context and parent.
            /// </summary>
            public override Object @new ( DRAROVEL_PvlContext _context, IGIS_PvlBase _parent ) {
                return new PvlControl3DWinForms(_context, _parent);
            }
        }
    }
}
