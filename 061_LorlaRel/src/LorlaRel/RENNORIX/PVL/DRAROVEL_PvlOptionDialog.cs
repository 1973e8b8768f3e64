using System;

namespace LorlaRel.RENNORIX.PVL
{
    /// <summary>
    ///  User interface control for showing simple message box with selection of options.
    /// </summary>
    public class DRAROVEL_PvlOptionDialog : DRAROVEL_PvlSystemForm
    {
        #region Dynamic methods
        /// <inheritdoc/>
        public DRAROVEL_PvlOptionDialog(
            DRAROVEL_PvlContext _context
        ) : base ( _context )
        {
            // Only the single-argument constructor takes the native parent from the context, so
            // the dialog can open over it; the two-argument form leaves oParent untouched.
            oParent = _context.NativeParent ;
        }

        /// <inheritdoc/>
        public DRAROVEL_PvlOptionDialog(
            DRAROVEL_PvlContext _context,
            DRAROVEL_PvlSystemForm _self
        ) : base ( _context, _self )
        {
        }

        #region IGIS_PvlOptionDialog (Bridge Designer only)

        /// <inheritdoc cref="IGIS_PvlOptionDialog.Execute"/>
        virtual public DRAROVEL_PvlModalResult Execute()
        {
            // Delegates to the form instance cast back to this type; if oFormInstance is not a
            // DRAROVEL_PvlOptionDialog the cast yields null and this throws.
            return (oFormInstance as DRAROVEL_PvlOptionDialog).Execute();
        }


        /// <inheritdoc cref="IGIS_PvlOptionDialog.Text"/>
        protected internal virtual string fget_Text()
        {
            // Text is kept on the form instance, not on this wrapper, so wrapper and instance
            // always show the same text.
            return (oFormInstance as DRAROVEL_PvlOptionDialog).Text ;
        }
        
        /// <inheritdoc cref="IGIS_PvlOptionDialog.Text"/>
        protected internal virtual void fset_Text( string _value )
        {
            (oFormInstance as DRAROVEL_PvlOptionDialog).Text =  _value ;
        }
        #endregion

        #region Properties

        /// <inheritdoc cref="IGIS_PvlOptionDialog.Text"/>
        public string Text
        {
            get { return fget_Text() ; }
            set { fset_Text( value ); }
        }
        #endregion

        /// <summary>
        ///  Get metaclass descriptor for virtual class method calling.
        /// </summary>
        /// <returns>
        ///  Metaclass object.
        /// </returns>
        override public DRAROVEL_PvlBase.MetaClass GetMetaClass()
        {
            // Return type is DRAROVEL_PvlBase.MetaClass because dialogs descend from the system form,
            // not from DRAROVEL_PvlControl.
            return DRAROVEL_PvlOptionDialog.MetaClass.Instance ;
        }

        /// <summary>
        /// Class to handle static behavior of DRAROVEL_PvlOptionDialog.
        /// </summary>
        new public class MetaClass : DRAROVEL_PvlSystemForm.MetaClass
        {
#pragma warning disable 1591

            /// <summary>
            ///  Reference instance.
            /// </summary>
            public static readonly DRAROVEL_PvlOptionDialog.MetaClass Instance ;

            /// <summary>
            /// Create MetaClass.
            /// </summary>
            protected internal MetaClass() : base()
            {
            }

            static MetaClass()
            {
                // Created once per type; all option dialogs share this instance.
                Instance = new DRAROVEL_PvlOptionDialog.MetaClass() ;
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
                return typeof( DRAROVEL_PvlOptionDialog ) ;
            }

            /// <inheritdoc/>
            public override Object @new( DRAROVEL_PvlContext _context )
            {
                // Overrides the system form factory so creating through the metaclass yields an
                // option dialog wired to the native parent.
                return new DRAROVEL_PvlOptionDialog( _context ) ;
            }

            /// <inheritdoc/>
            public override Object @new(
                DRAROVEL_PvlContext _context,
                DRAROVEL_PvlSystemForm _self
            )
            {
                // The two-argument form passes _self on to the base, which is how a form wrapper
                // is tied to an existing form.
                return new DRAROVEL_PvlOptionDialog(
                               _context,
                               _self
                           ) ;
            }
#pragma warning restore 1591
        }
        #endregion
    }
}
