using System;

namespace LorlaRel.RENNORIX.PVL
{
    /// <summary>
    /// <para>
    ///   Abstract user interface control that allow to edit collection of DRAROVEL_PvlCustomBitmapComboBoxItem.
    ///   Do not use for developing. Use DRAROVEL_PvlCustomBitmapComboBox.
    /// </para>
    /// </summary>
    /// <remarks>
    ///   Designed to be used only by the IDE itself.
    ///   <note type="note">Do not use for developing. It will not work in classic Delphi.</note>
    ///   <note type="note">Do not use for developing. It will not work in VCL Forms in Embarcadero Delphi.</note>
    /// </remarks>
    public class DRAROVEL_PvlCustomBitmapComboBox
        : DRAROVEL_PvlCustomComboBox,
          IGIS_PvlCustomBitmapComboBox
    {
        #region IGIS_PvlCustomBitmapComboBox (Bridge Designer only)

        /// <summary>
        /// The cast happens on every access, so a platform object that does not implement this
        /// interface fails here with an invalid cast rather than at construction.
        /// </summary>
        internal new IGIS_PvlCustomBitmapComboBox PlatformControl
        { get { return ( IGIS_PvlCustomBitmapComboBox )oPlatform ; } }

        /// <inheritdoc cref="IGIS_PvlCustomBitmapComboBox.Type"/>
        protected internal DRAROVEL_PvlCustomBitmapType fget_Type()
        { return PlatformControl.fget_Type() ; }
        /// <summary>
        /// Explicit interface members forward to the protected internal accessors, so the platform
        /// side and the public properties share one path to the native control.
        /// </summary>
        DRAROVEL_PvlCustomBitmapType IGIS_PvlCustomBitmapComboBox.fget_Type()
        { return fget_Type() ; }

        /// <inheritdoc cref="IGIS_PvlCustomBitmapComboBox.GetBitmapEvent"/>
        protected internal DRAROVEL_PvlComboBoxHelperGetBitmapEvent fget_GetBitmapEvent()
        { return PlatformControl.fget_GetBitmapEvent() ; }
        DRAROVEL_PvlComboBoxHelperGetBitmapEvent IGIS_PvlCustomBitmapComboBox.fget_GetBitmapEvent()
        { return fget_GetBitmapEvent() ; }


        /// <inheritdoc cref="IGIS_PvlCustomBitmapComboBox.GetBitmapEvent"/>
        protected internal void fset_GetBitmapEvent( DRAROVEL_PvlComboBoxHelperGetBitmapEvent _value )
        { PlatformControl.fset_GetBitmapEvent( _value ) ; }
        /// <summary>
        /// The handler is stored only on the platform control; this wrapper keeps no copy, so
        /// reading it back returns whatever the platform holds.
        /// </summary>
        void IGIS_PvlCustomBitmapComboBox.fset_GetBitmapEvent( DRAROVEL_PvlComboBoxHelperGetBitmapEvent _value )
        { fset_GetBitmapEvent( _value ) ; }

        /// <inheritdoc cref="IGIS_PvlCustomBitmapComboBox.FillStyle"/>
        public void FillStyle( 
            bool _hasSymbol 
        )
        {
            // Filling is done entirely by the platform control; this class holds no item list of
            // its own.
            PlatformControl.FillStyle( _hasSymbol ) ;
        }

        /// <inheritdoc cref="IGIS_PvlCustomBitmapComboBox.FillPattern"/>
        public void FillPattern( 
            bool _hasSymbol 
        )
        {
            PlatformControl.FillPattern( _hasSymbol ) ;
        }

        /// <inheritdoc cref="IGIS_PvlCustomBitmapComboBox.FillMarker"/>
        public void FillMarker(
            bool _hasSymbol
        )
        {
            PlatformControl.FillMarker( _hasSymbol ) ;
        }

        /// <inheritdoc cref="IGIS_PvlCustomBitmapComboBox.FillShield"/>
        public void FillShield()
        {
            PlatformControl.FillShield() ;
        }
        #endregion


        #region Properties

        /// <inheritdoc cref="IGIS_PvlCustomBitmapComboBox.Fields"/>
        new public LorlaRel.RTL.TStringList Fields 
        {
            // Fields hides the inherited member with new, so which accessor runs depends on the
            // static type the caller uses.
            get { return fget_Fields() ; }
            set { fset_Fields( value ) ; }
        }

        /// <inheritdoc cref="IGIS_PvlCustomBitmapComboBox.Type"/>
        public DRAROVEL_PvlCustomBitmapType Type
        {
            // Type is read-only here; it comes from the platform control and has no setter on
            // either side.
            get { return fget_Type() ; }
        }

        /// <inheritdoc cref="IGIS_PvlCustomBitmapComboBox.GetBitmapEvent"/>

        public DRAROVEL_PvlComboBoxHelperGetBitmapEvent GetBitmapEvent
        {
            get { return fget_GetBitmapEvent() ; }
            set { fset_GetBitmapEvent( value ) ; }
        }
        #endregion

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="_context">
        ///     PVL Context
        /// </param>
        public DRAROVEL_PvlCustomBitmapComboBox(
            DRAROVEL_PvlContext _context
        ) : base ( _context )
        { }

        /// <summary>
        ///  Get metaclass descriptor for virtual class method calling.
        /// </summary>
        /// <returns>
        ///  Metaclass object.
        /// </returns>
        override public DRAROVEL_PvlControl.MetaClass GetMetaClass()
        {
            // Returns the shared static instance, so every bitmap combo box reports the same
            // metaclass object.
            return DRAROVEL_PvlCustomBitmapComboBox.MetaClass.Instance ;
        }

        /// <summary>
        /// Class to handle static behavior of DRAROVEL_PvlCustomBitmapComboBox.
        /// </summary>
        new public class MetaClass : DRAROVEL_PvlCustomComboBox.MetaClass
        {
#pragma warning disable 1591

            /// <summary>
            ///  Reference instance.
            /// </summary>
            public static readonly DRAROVEL_PvlCustomBitmapComboBox.MetaClass Instance ;

            /// <summary>
            /// Create MetaClass.
            /// </summary>
            protected internal MetaClass() : base()
            {
            }

            /// <summary>
            /// The static constructor runs once, before Instance is first read, so Instance is
            /// never seen as null by callers.
            /// </summary>
            static MetaClass()
            {
                Instance = new DRAROVEL_PvlCustomBitmapComboBox.MetaClass() ;
            }

            /// <summary>
            /// Get the type of the described class. 
            /// Should be overwritten by descendants when necesary.
            /// </summary>
            /// <returns>
            /// Type instance.
            /// </returns>
            public override Type ActualType()
            {
                return typeof( DRAROVEL_PvlCustomBitmapComboBox ) ;
            }

            /// <inheritdoc/>
            public Object @new( DRAROVEL_PvlContext _context )
            {
                // This @new is not marked override, so it hides rather than replaces any base
                // factory; a call through a base-typed metaclass reference will not reach it.
                return new DRAROVEL_PvlCustomBitmapComboBox( _context ) ;
            }


#pragma warning restore 1591
        }
    }

}
