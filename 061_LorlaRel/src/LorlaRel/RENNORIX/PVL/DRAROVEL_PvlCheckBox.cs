/*
 * Defines a check box control that keeps none of its own state. Every property passes through a
 * protected internal accessor to a platform object that the context creates by name. The explicit
 * interface members call those same accessors, so an override in a subclass applies both to the
 * public properties and to calls made through IGIS_PvlCheckBox. A nested MetaClass supplies one
 * shared descriptor, which reports the concrete type and builds new instances from a context.
 */
using System;

namespace LorlaRel.RENNORIX.PVL
{
    /// <summary>
    ///     check box control.
    /// </summary>
    public class DRAROVEL_PvlCheckBox : DRAROVEL_PvlControl, IGIS_PvlCheckBox
    {
        /// <inheritdoc/>
        protected internal override void doCreate(
             DRAROVEL_PvlContext _context
        )
        {
            // The string key picks the platform-side implementation, and this instance is passed
            // along with it. The result becomes oPlatform, which every accessor below depends on.
            oPlatform = _context.oPlatform.CreateObject( this, "CheckBox" ) ;
        }

        #region IGIS_PvlCheckBox

        /// <summary>
        /// Each access casts oPlatform again. If the platform object does not implement
        /// IGIS_PvlCheckBox, this throws InvalidCastException; if oPlatform is null, the cast
        /// yields null and the following member call throws NullReferenceException.
        /// </summary>
        internal new IGIS_PvlCheckBox PlatformControl
        { get { return ( IGIS_PvlCheckBox )oPlatform ; } }

        /// <inheritdoc/>
        protected internal override void initControl()
        {
            // Adds nothing to the base initialization. It is an override point only.
            base.initControl();
        }

        /// <inheritdoc cref="IGIS_PvlCheckBox.Checked"/>
        protected internal virtual new bool fget_Checked()
        { return PlatformControl.fget_Checked()  ; }
        /// <summary>
        /// The explicit interface forms let the platform layer call back through IGIS_PvlCheckBox
        /// while the protected internal versions, marked new, hide those of DRAROVEL_PvlControl.
        /// </summary>
        bool IGIS_PvlCheckBox.fget_Checked()
        { return fget_Checked() ; }


        /// <inheritdoc cref="IGIS_PvlCheckBox.Checked"/>
        protected internal virtual new void fset_Checked( bool _value )
        { PlatformControl.fset_Checked( _value ) ; }
        /// <summary>
        /// This routes through the virtual fset_Checked, so a subclass override also catches writes
        /// that come through the interface.
        /// </summary>
        void IGIS_PvlCheckBox.fset_Checked( bool _value )
        { fset_Checked( _value ) ; }


        /// <inheritdoc cref="IGIS_PvlCheckBox.OnChange"/>
        protected internal new DRAROVEL_PvlEvent fget_OnChange()
        { return  PlatformControl.fget_OnChange() ; }
        /// <summary>
        /// Unlike the other accessors, the OnChange pair is not virtual, so subclasses cannot
        /// intercept how handlers are read or assigned.
        /// </summary>
        DRAROVEL_PvlEvent IGIS_PvlCheckBox.fget_OnChange()
        { return fget_OnChange() ; }

        /// <inheritdoc cref="IGIS_PvlCheckBox.OnChange"/>
        protected internal new void fset_OnChange( DRAROVEL_PvlEvent _value )
        { PlatformControl.fset_OnChange( _value ) ; }
        /// <summary>
        /// The handler is stored on the platform control rather than in this object, so reading
        /// OnChange back returns whatever the platform holds.
        /// </summary>
        void IGIS_PvlCheckBox.fset_OnChange( DRAROVEL_PvlEvent _value )
        { fset_OnChange( _value ) ; }

        /// <inheritdoc cref="IGIS_PvlCheckBox.Caption"/>
        protected internal virtual new string fget_Caption()
        { return PlatformControl.fget_Caption() ; }
        /// <summary>
        /// The caption text is read from the platform control each time; no copy is cached here.
        /// </summary>
        string IGIS_PvlCheckBox.fget_Caption()
        { return fget_Caption() ; }


        /// <inheritdoc cref="IGIS_PvlCheckBox.Caption"/>
        protected internal virtual new void fset_Caption( string _value )
        { PlatformControl.fset_Caption( _value ) ; }
        void IGIS_PvlCheckBox.fset_Caption(string _value)
         { fset_Caption(_value) ; }


        /// <inheritdoc cref="IGIS_PvlCheckBox.FontSize"/>
        protected internal virtual new int fget_FontSize()
        { return PlatformControl.fget_FontSize() ; }
        /// <summary>
        /// The value goes to the platform as is, with no range check on this side.
        /// </summary>
        int IGIS_PvlCheckBox.fget_FontSize()
        { return fget_FontSize() ; }


        /// <inheritdoc cref="IGIS_PvlCheckBox.FontSize"/>
        protected internal virtual new void fset_FontSize( int _value )
        { PlatformControl.fset_FontSize( _value ) ; }
        void IGIS_PvlCheckBox.fset_FontSize( int _value )
        {  fset_FontSize( _value ) ; }


        /// <inheritdoc cref="IGIS_PvlCheckBox.FontStyle"/>
        protected internal virtual new DRAROVEL_FontStyle fget_FontStyle()
        { return PlatformControl.fget_FontStyle() ; }
        /// <summary>
        /// DRAROVEL_FontStyle is returned exactly as the platform reports it.
        /// </summary>
        DRAROVEL_FontStyle IGIS_PvlCheckBox.fget_FontStyle()
        { return fget_FontStyle() ; }


        /// <inheritdoc cref="IGIS_PvlCheckBox.FontStyle"/>
        protected internal virtual new void fset_FontStyle( DRAROVEL_FontStyle _value )
        { PlatformControl.fset_FontStyle( _value ) ;}
        void IGIS_PvlCheckBox.fset_FontStyle( DRAROVEL_FontStyle _value )
        {fset_FontStyle(_value) ; }


        /// <inheritdoc cref="IGIS_PvlCheckBox.FontFamily"/>
        protected internal virtual new string fget_FontFamily()
        { return PlatformControl.fget_FontFamily() ; }
        /// <summary>
        /// The same delegation pattern applies to the font family name.
        /// </summary>
        string IGIS_PvlCheckBox.fget_FontFamily()
        { return fget_FontFamily() ; }

        /// <inheritdoc cref="IGIS_PvlCheckBox.FontFamily"/>
        protected internal virtual new void fset_FontFamily( string _value )
        { PlatformControl.fset_FontFamily( _value ) ; }
        void IGIS_PvlCheckBox.fset_FontFamily( string _value )
        { fset_FontFamily( _value ) ; }
        #endregion

        /// <inheritdoc/>
        public override void SetFocus()
        {
            // Calls the platform control directly and does not call base.SetFocus, so any
            // behaviour in the base class is skipped.
            PlatformControl.SetFocus() ;
        }

        #region Properties

        /// <inheritdoc cref="IGIS_PvlCheckBox.Checked"/>
        public bool Checked
        {
            // Goes through the virtual accessor, so an overriding subclass changes what this
            // property returns.
            get { return fget_Checked()  ; }
            // Setting the value only forwards it. Whether OnChange fires is up to the platform
            // control.
            set { fset_Checked( value )  ; }
        }

        /// <inheritdoc cref="IGIS_PvlCheckBox.Caption"/>
        public string Caption
        {
            // Each read reaches the platform through fget_Caption.
            get { return fget_Caption() ; }
            set { fset_Caption( value ) ; }
        }

        /// <inheritdoc cref="IGIS_PvlCheckBox.FontStyle"/>
        public DRAROVEL_FontStyle FontStyle
        {
            get { return fget_FontStyle() ; }
            set { fset_FontStyle( value ) ; }
        }

        /// <inheritdoc cref="IGIS_PvlCheckBox.FontSize"/>
        public int FontSize
        {
            get { return fget_FontSize() ; }
            set { fset_FontSize( value ) ; }
        }

        /// <inheritdoc cref="IGIS_PvlCheckBox.FontFamily"/>
        public string FontFamily
        {
            get { return fget_FontFamily() ; }
            set { fset_FontFamily( value ) ; }
        }

        /// <inheritdoc cref="IGIS_PvlCheckBox.OnChange"/>
        public DRAROVEL_PvlEvent OnChange
        {
            get { return fget_OnChange() ; }
            set { fset_OnChange( value ) ; }
        }
        #endregion

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="_context">
        ///     PVL Context
        /// </param>
        public DRAROVEL_PvlCheckBox(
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
            // Every instance returns the same static descriptor, whatever its own state.
            return DRAROVEL_PvlCheckBox.MetaClass.Instance ;
        }

        /// <summary>
        /// Class to handle static behavior of DRAROVEL_PvlCheckBox.
        /// </summary>
        new public class MetaClass : DRAROVEL_PvlControl.MetaClass
        {
#pragma warning disable 1591

            /// <summary>
            ///  Reference instance.
            /// </summary>
            public static readonly DRAROVEL_PvlCheckBox.MetaClass Instance ;

            /// <summary>
            /// Create MetaClass.
            /// </summary>
            protected internal MetaClass() : base()
            {
            }

            /// <summary>
            /// The static constructor runs once, before the first use of MetaClass, so Instance is
            /// set before anything can read it.
            /// </summary>
            static MetaClass()
            {
                // The constructor is protected internal, so code outside the assembly or derived
                // classes cannot create other descriptors.
                Instance = new DRAROVEL_PvlCheckBox.MetaClass() ;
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
                // This is the concrete type the descriptor stands for. It is used when a class is
                // looked up through its metaclass.
                return typeof( DRAROVEL_PvlCheckBox ) ;
            }

            /// <inheritdoc/>
            public Object @new( DRAROVEL_PvlContext _context )
            {
                // Builds a new, separate check box for the given context. Its platform object
                // comes from its own doCreate path.
                return new DRAROVEL_PvlCheckBox( _context ) ;
            }

#pragma warning restore 1591
        }
    }

}
