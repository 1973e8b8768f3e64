using System;

namespace LorlaRel.RENNORIX.PVL
{
    /// <summary>
    ///  Bitmap combo box control for color ramps.
    /// </summary>
    /// <remarks>
    ///   <note type="note">Do not use for developing. Designed to be used only by the IDE itself. </note>
    ///   <note type="note">Do not use for developing. It will not work in classic Delphi.</note>
    ///   <note type="note">Do not use for developing. It will not work in VCL Forms in Embarcadero Delphi.</note>
    ///  </remarks>
    public class DRAROVEL_PvlColorRampComboBox : DRAROVEL_PvlControl, IGIS_PvlColorRampComboBox
    {
        /// <inheritdoc/>
        protected internal override void doCreate( DRAROVEL_PvlContext _context )
        {
            // The "ColorRampComboBox" key must match the platform's registered control name for
            // the native ramp picker to be created.
            oPlatform = _context.oPlatform.CreateObject( this, "ColorRampComboBox" );
        }

        #region IGIS_PvlColorRampComboBox (Bridge Designer Only)
        /// <summary>
        /// Cast on each access; accessors are only valid after doCreate has assigned oPlatform.
        /// </summary>
        internal new IGIS_PvlColorRampComboBox PlatformControl
        { get { return ( IGIS_PvlColorRampComboBox ) oPlatform ; } }

        /// <inheritdoc cref="IGIS_PvlColorRampComboBox.Mode"/>
        protected internal DRAROVEL_ColorMapMode fget_Mode()
        { return PlatformControl.fget_Mode() ; }
        /// <summary>
        /// Explicit interface members forward to the protected internal accessors so both entry
        /// points reach the same platform control.
        /// </summary>
        DRAROVEL_ColorMapMode IGIS_PvlColorRampComboBox.fget_Mode()
        { return fget_Mode() ; }


        /// <inheritdoc cref="IGIS_PvlColorRampComboBox.Mode"/>
        protected internal void fset_Mode( DRAROVEL_ColorMapMode _value )
        { PlatformControl.fset_Mode( _value ) ; }
        void IGIS_PvlColorRampComboBox.fset_Mode( DRAROVEL_ColorMapMode _value )
        { fset_Mode( _value ) ; }

        /// <inheritdoc cref="IGIS_PvlColorRampComboBox.Index"/>
        protected internal int fget_Index()
        { return PlatformControl.fget_Index() ; }
        int IGIS_PvlColorRampComboBox.fget_Index()
        { return fget_Index() ; }


        /// <inheritdoc cref="IGIS_PvlColorRampComboBox.Index"/>
        protected internal void fset_Index( int _value  )
        { PlatformControl.fset_Index( _value ) ; }
        /// <summary>
        /// The index is passed on without a range check against ItemCount; out-of-range handling is
        /// left to the platform.
        /// </summary>
        void IGIS_PvlColorRampComboBox.fset_Index(  int _value )
        { fset_Index( _value ) ; }

        /// <inheritdoc cref="IGIS_PvlColorRampComboBox.Items"/>
        protected internal string fget_Item( int _idx )
        { return PlatformControl.fget_Item( _idx ) ; }
        /// <summary>
        /// Item text is fetched by index from the platform; no bounds check is made here.
        /// </summary>
        string IGIS_PvlColorRampComboBox.fget_Item( int _idx)
        { return fget_Item( _idx ) ; }


        /// <inheritdoc cref="IGIS_PvlColorRampComboBox.ItemCount"/>
        protected internal int fget_ItemCount()
        { return PlatformControl.fget_ItemCount()  ; }
        int IGIS_PvlColorRampComboBox.fget_ItemCount()
        { return fget_ItemCount() ; }

        /// <inheritdoc cref="IGIS_PvlColorRampComboBox.ColorSchemas"/>
        protected internal DRAROVEL_ColorSchema fget_ColorSchemas()
        { return PlatformControl.fget_ColorSchemas() ; }
        DRAROVEL_ColorSchema IGIS_PvlColorRampComboBox.fget_ColorSchemas()
        { return fget_ColorSchemas() ; }


        /// <inheritdoc cref="IGIS_PvlColorRampComboBox.ColorSchemas"/>
        protected internal void fset_ColorSchemas( DRAROVEL_ColorSchema _value )
        { PlatformControl.fset_ColorSchemas( _value ) ; }
        /// <summary>
        /// Changing the schema is done on the platform control, which decides whether the list is
        /// rebuilt.
        /// </summary>
        void IGIS_PvlColorRampComboBox.fset_ColorSchemas( DRAROVEL_ColorSchema _value )
        { fset_ColorSchemas( _value ) ; }

        /// <inheritdoc cref="IGIS_PvlColorRampComboBox.Reverse"/>
        protected internal bool fget_Reverse()
        { return PlatformControl.fget_Reverse()  ; }
        bool IGIS_PvlColorRampComboBox.fget_Reverse()
        { return fget_Reverse() ; }


        /// <inheritdoc cref="IGIS_PvlColorRampComboBox.Reverse"/>
        protected internal void fset_Reverse( bool _value  )
        { PlatformControl.fset_Reverse( _value ) ; }
        /// <summary>
        /// Reverse only forwards the flag; the platform decides how it affects the ramps and Value.
        /// </summary>
        void IGIS_PvlColorRampComboBox.fset_Reverse(  bool _value )
        { fset_Reverse( _value ) ; }

        /// <inheritdoc cref="IGIS_PvlColorRampComboBox.ShowNames"/>
        protected internal bool fget_ShowNames()
        { return PlatformControl.fget_ShowNames()  ; }
        bool IGIS_PvlColorRampComboBox.fget_ShowNames()
        { return fget_ShowNames() ; }


        /// <inheritdoc cref="IGIS_PvlColorRampComboBox.ShowNames"/>
        protected internal void fset_ShowNames( bool _value  )
        { PlatformControl.fset_ShowNames( _value ) ; }
        void IGIS_PvlColorRampComboBox.fset_ShowNames(  bool _value )
        { fset_ShowNames( _value ) ; }

        /// <inheritdoc cref="IGIS_PvlColorRampComboBox.OnChange"/>
        protected internal DRAROVEL_PvlEvent fget_OnChange()
        { return PlatformControl.fget_OnChange()  ; }
        DRAROVEL_PvlEvent IGIS_PvlColorRampComboBox.fget_OnChange()
        { return fget_OnChange() ; }

        /// <inheritdoc cref="IGIS_PvlColorRampComboBox.OnChange"/>
        protected internal void fset_OnChange( DRAROVEL_PvlEvent _value  )
        { PlatformControl.fset_OnChange( _value ) ; }
        void IGIS_PvlColorRampComboBox.fset_OnChange(  DRAROVEL_PvlEvent _value )
        { fset_OnChange( _value ) ; }


        /// <inheritdoc cref="IGIS_PvlColorRampComboBox.Value"/>
        public DRAROVEL_ColorMap[] Value(int _subClass = -1)
        {
            // A _subClass of -1 is the default passed when the caller gives none; the meaning of
            // the value is defined by the platform control.
            return PlatformControl.Value( _subClass );
        }

        /// <inheritdoc cref="IGIS_PvlColorRampComboBox.Fill"/>
        public void Fill()
        {
            // Fill builds the ramp list on the platform side; ItemCount and Items depend on it
            // having run.
            PlatformControl.Fill();
        }

        /// <inheritdoc cref="IGIS_PvlColorRampComboBox.Lock"/>
        public void Lock( )
        {
            // Lock and Unlock are forwarded as a pair; every Lock should be matched by an Unlock
            // so the platform control resumes its normal state.
            PlatformControl.Lock();
        }

        /// <inheritdoc cref="IGIS_PvlColorRampComboBox.Unlock"/>
        public void Unlock()
        {
            PlatformControl.Unlock() ;
        }
        #endregion

        #region Properties

        /// <inheritdoc cref="IGIS_PvlColorRampComboBox.Mode"/>

        public DRAROVEL_ColorMapMode Mode
        {
            get { return fget_Mode() ; }
            set { fset_Mode( value );}
        }

        /// <inheritdoc cref="IGIS_PvlColorRampComboBox.Index"/>
        public int Index
        {
            get { return fget_Index() ; }
            set { fset_Index( value );}
        }

        /// <inheritdoc cref="IGIS_PvlColorRampComboBox.ItemCount"/>
        public int ItemCount
        {
            // ItemCount is read-only and comes from the platform's current list.
            get { return fget_ItemCount() ; }
        }

        /// <inheritdoc cref="IGIS_PvlColorRampComboBox.Items"/>
        [System.Runtime.CompilerServices.IndexerName( "Items" )]
        public string this [ int _idx ]
        {
            get { return fget_Item( _idx ) ; }
        }

        /// <inheritdoc cref="IGIS_PvlColorRampComboBox.ColorSchemas"/>

        public DRAROVEL_ColorSchema ColorSchemas
        {
            get { return fget_ColorSchemas() ; }
            set { fset_ColorSchemas( value );}
        }

        /// <inheritdoc cref="IGIS_PvlColorRampComboBox.Reverse"/>

        public bool Reverse
        {
            get { return fget_Reverse() ; }
            set { fset_Reverse( value );}
        }

        /// <inheritdoc cref="IGIS_PvlColorRampComboBox.ShowNames"/>

        public bool ShowNames
        {
            get { return fget_ShowNames() ; }
            set { fset_ShowNames( value );}
        }

        /// <inheritdoc cref="IGIS_PvlColorRampComboBox.OnChange"/>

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
        public DRAROVEL_PvlColorRampComboBox(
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
            // Returns the single shared metaclass for all colour ramp combo boxes.
            return DRAROVEL_PvlColorRampComboBox.MetaClass.Instance ;
        }

        /// <summary>
        /// Class to handle static behavior of DRAROVEL_PvlColorRampComboBox.
        /// </summary>
        new public class MetaClass : DRAROVEL_PvlControl.MetaClass
        {
#pragma warning disable 1591

            /// <summary>
            ///  Reference instance.
            /// </summary>
            public static readonly DRAROVEL_PvlColorRampComboBox.MetaClass Instance ;

            /// <summary>
            /// Create MetaClass.
            /// </summary>
            protected internal MetaClass() : base()
            {
            }

            static MetaClass()
            {
                // Set once in the static constructor, so Instance is never null when read.
                Instance = new DRAROVEL_PvlColorRampComboBox.MetaClass() ;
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
                return typeof( DRAROVEL_PvlColorRampComboBox ) ;
            }

            /// <inheritdoc/>
            public Object @new( DRAROVEL_PvlContext _context )
            {
                // Factory for creating the control from its metaclass; it hides, not overrides,
                // any base @new.
                return new DRAROVEL_PvlColorRampComboBox( _context ) ;
            }


#pragma warning restore 1591
        }
    }

}
