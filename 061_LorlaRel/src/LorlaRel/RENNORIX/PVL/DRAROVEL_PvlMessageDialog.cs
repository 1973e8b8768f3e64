using System;

namespace LorlaRel.RENNORIX.PVL
{
    /// <summary>
    ///  User interface control for showing simple message box.
    /// </summary>
    public class DRAROVEL_PvlMessageDialog : DRAROVEL_PvlSystemForm
    {
        #region Dynamic methods
        /// <inheritdoc/>
        public DRAROVEL_PvlMessageDialog(
            DRAROVEL_PvlContext _context
        ) : base ( _context )
        {
            // Only this constructor sets oParent from the context; dialogs built with _self keep
            // whatever parent the base gives them.
            oParent = _context.NativeParent ;
        }

        /// <inheritdoc/>
        public DRAROVEL_PvlMessageDialog(
            DRAROVEL_PvlContext _context,
            DRAROVEL_PvlSystemForm _self
        ) : base ( _context, _self )
        {
        }

        #region IGIS_PvlMessageDialog (Bridge Designer only)

        /// <inheritdoc cref="IGIS_PvlMessageDialog.Execute"/>
        virtual public void Execute()
        { (oFormInstance as DRAROVEL_PvlMessageDialog).Execute() ; }


        /// <inheritdoc cref="IGIS_PvlMessageDialog.Text"/>
        protected internal virtual string fget_Text()
        {
            // Text and Title are stored on the form instance; an oFormInstance of another type
            // makes the as-cast null and these accessors throw.
            return (oFormInstance as DRAROVEL_PvlMessageDialog).Text ;
        }
        
        /// <inheritdoc cref="IGIS_PvlMessageDialog.Text"/>
        protected internal virtual void fset_Text( string _value )
        {
            (oFormInstance as DRAROVEL_PvlMessageDialog).Text =  _value ;
        }

        /// <inheritdoc cref="IGIS_PvlMessageDialog.Title"/>
        protected internal virtual string fget_Title()
        {
            // Title is read from the form instance, like Text, so both stay in step with it.
            return (oFormInstance as DRAROVEL_PvlMessageDialog).Title ;
        }
        
        /// <inheritdoc cref="IGIS_PvlMessageDialog.Title"/>
        protected internal virtual void fset_Title( string _value )
        {
            (oFormInstance as DRAROVEL_PvlMessageDialog).Title =  _value ;
        }
        #endregion

        #region Properties

        /// <inheritdoc cref="IGIS_PvlMessageDialog.Text"/>
        public string Text
        {
            // Properties go through virtual accessors so subclasses can redirect them.
            get { return fget_Text() ; }
            set { fset_Text( value ); }
        }

        /// <inheritdoc cref="IGIS_PvlMessageDialog.Title"/>
        public string Title
        {
            get { return fget_Title() ; }
            set { fset_Title( value ); }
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
            // Each message dialog type returns its own metaclass so the right subtype is created
            // through it.
            return DRAROVEL_PvlMessageDialog.MetaClass.Instance ;
        }

        /// <summary>
        /// Class to handle static behavior of DRAROVEL_PvlMessageDialog.
        /// </summary>
        new public class MetaClass : DRAROVEL_PvlSystemForm.MetaClass
        {
#pragma warning disable 1591

            /// <summary>
            ///  Reference instance.
            /// </summary>
            public static readonly DRAROVEL_PvlMessageDialog.MetaClass Instance ;

            /// <summary>
            /// Create MetaClass.
            /// </summary>
            protected internal MetaClass() : base()
            {
            }

            static MetaClass()
            {
                // Set once by the type initialiser before first use.
                Instance = new DRAROVEL_PvlMessageDialog.MetaClass() ;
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
                return typeof( DRAROVEL_PvlMessageDialog ) ;
            }

            /// <inheritdoc/>
            public override Object @new( DRAROVEL_PvlContext _context )
            {
                // Creates a plain message dialog; subclasses override this to create their own
                // type.
                return new DRAROVEL_PvlMessageDialog( _context ) ;
            }

            /// <inheritdoc/>
            public override Object @new(
                DRAROVEL_PvlContext _context,
                DRAROVEL_PvlSystemForm _self
            )
            {
                return new DRAROVEL_PvlMessageDialog(
                               _context,
                               _self
                           ) ;
            }
#pragma warning restore 1591
        }
        #endregion
    }
}
