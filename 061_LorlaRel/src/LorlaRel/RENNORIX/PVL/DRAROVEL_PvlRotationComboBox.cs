namespace LorlaRel.RENNORIX.PVL {

    #pragma warning disable 1591

    using LorlaRel.RTL;

    using LorlaRel.RENNORIX;
    using LorlaRel.RENNORIX.PVL;

    #pragma warning restore 1591

    /// <summary>
    ///   Combo box that provides a list of rotation fields.
    /// </summary>
    public class DRAROVEL_PvlRotationComboBox : @DRAROVEL_PvlCustomComboBox, @IGIS_PvlRotationComboBox
    {
        /// <inheritdoc cref="DRAROVEL_PvlBase"/>
        protected internal override void doCreate( @DRAROVEL_PvlContext _context )
        {
            // The platform layer looks up the implementation by the key "RotationComboBox";
            // renaming it breaks the link to the platform-specific control, and PlatformControl
            // then has nothing usable to cast.
            oPlatform = _context.oPlatform.CreateObject(
                            this, "RotationComboBox"
                            );
        }

        #region Properties
                #region PlatformControl

        internal @IGIS_PvlRotationComboBox PlatformControl
        {
            // Keeps the debugger from stepping into this one-line accessor while tracing Fill.
            [System.Diagnostics.DebuggerStepThrough ]
            get
            {
                // Direct cast, so an oPlatform that does not implement IGIS_PvlRotationComboBox
                // throws InvalidCastException here rather than returning null; a null oPlatform
                // passes through as null.
                return (@IGIS_PvlRotationComboBox)oPlatform
            ;
            }
        }

        #endregion
        #endregion Properties

        #region Public methods
        /// <inheritdoc cref="LorlaRel.RENNORIX.PVL.IGIS_PvlRotationComboBox"/>
        public void Fill(
                          bool _field
                          )
        {
            // All filling is done by the platform control; this class keeps no list of its own, so
            // calling this before doCreate has set oPlatform fails on a null reference.
            PlatformControl.Fill(
                           _field
                          );
        }
        /// <inheritdoc cref="LorlaRel.RENNORIX.PVL.IGIS_PvlRotationComboBox"/>
        public TStringList Fields
        {
            get
            {
                // Goes through the accessor pair rather than a backing field so that derived or
                // platform code controls where the list lives.
                return fget_Fields();
            }
            set
            {
                fset_Fields( value );
            }
        }
        #endregion Public methods
        #region Constructors

        /// <inheritdoc cref="LorlaRel.RENNORIX.PVL.IGIS_PvlRotationComboBox"/>
        public DRAROVEL_PvlRotationComboBox(
                                        @DRAROVEL_PvlContext _context
                                        )
                    : base( _context )
        {
        }

        #endregion

        #region LorlaRel_PvlRotationComboBox

        /// <inheritdoc/>
        public override @DRAROVEL_PvlControl.@MetaClass GetMetaClass()
        {
            // Returns the shared singleton, so every instance reports the same MetaClass object
            // and callers may compare it by reference.
            return DRAROVEL_PvlRotationComboBox . MetaClass . Instance;
        }

        #region LorlaRelPvlRotationComboBox.MetaClass

        /// <summary>
        ///  DRAROVEL_PvlRotationComboBox type reference.
        /// </summary>
        public new class MetaClass : DRAROVEL_PvlCustomComboBox.@MetaClass
    {
        /// <summary>
        ///  Instance of class.
        /// </summary>
        public static readonly DRAROVEL_PvlRotationComboBox . @MetaClass Instance = new @DRAROVEL_PvlRotationComboBox . @MetaClass();

        /// <summary>
        /// Constructor.
        /// </summary>
        protected internal MetaClass()
        : base(
        )
        {
        }

        /// <summary>
        /// Actual Type.
        /// </summary>
        /// <returns>
        /// An instance of type that can be cast to DRAROVEL_PvlRotationComboBox.
        /// </returns>
        public override System.Type ActualType()
        {
                // Factories and type checks rely on this matching the class the @new overloads
                // construct.
                return typeof( DRAROVEL_PvlRotationComboBox );
        }

        /// <summary>
        /// Create new instance of DRAROVEL_PvlRotationComboBox object.
        /// <param name="_context">instance binding to context</param>
        /// </summary>
        /// <returns>
        ///   An instance of type DRAROVEL_PvlRotationComboBox.
        /// </returns>
        public object @new(
                                            @DRAROVEL_PvlContext _context
                                            )
        {
            // Mirrors the public constructor.
            return new DRAROVEL_PvlRotationComboBox(
                                          _context
                                                      );

        }
    }

        #endregion

        #endregion

    }
}
