using System;

namespace LorlaRel.RENNORIX.PVL
{
    /// <summary>
    ///  User interface control for showing simple warning box.
    /// </summary>
    public class DRAROVEL_PvlWarningDialog : DRAROVEL_PvlMessageDialog
    {
        /// <inheritdoc/>
        public DRAROVEL_PvlWarningDialog(
            DRAROVEL_PvlContext _context
        ) : base ( _context )
        {
        }

        /// <inheritdoc/>
        public DRAROVEL_PvlWarningDialog(
            DRAROVEL_PvlContext _context,
            DRAROVEL_PvlSystemForm _self
        ) : base ( _context, _self )
        {
        }

        /// <summary>
        ///  Get metaclass descriptor for virtual class method calling.
        /// </summary>
        /// <returns>
        ///  Metaclass object.
        /// </returns>
        override public DRAROVEL_PvlBase.MetaClass GetMetaClass()
        {
            // Returns the warning dialog metaclass, so creation through it yields the warning
            // variant.
            return DRAROVEL_PvlWarningDialog.MetaClass.Instance ;
        }

        /// <summary>
        /// Class to handle static behavior of DRAROVEL_PvlWarningDialog.
        /// </summary>
        new public class MetaClass : DRAROVEL_PvlMessageDialog.MetaClass
        {
#pragma warning disable 1591

            /// <summary>
            ///  Reference instance.
            /// </summary>
            public static readonly DRAROVEL_PvlWarningDialog.MetaClass Instance ;

            /// <summary>
            /// Create MetaClass.
            /// </summary>
            protected internal MetaClass() : base()
            {
            }

            static MetaClass()
            {
                // Created once when the nested class is first used.
                Instance = new DRAROVEL_PvlWarningDialog.MetaClass() ;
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
                return typeof( DRAROVEL_PvlWarningDialog ) ;
            }

            /// <inheritdoc/>
            public override Object @new( DRAROVEL_PvlContext _context )
            {
                // Overrides the message dialog factory so the platform builds a warning box.
                return new DRAROVEL_PvlWarningDialog( _context ) ;
            }

            /// <inheritdoc/>
            public override Object @new(
                DRAROVEL_PvlContext _context,
                DRAROVEL_PvlSystemForm _self
            )
            {
                // Passes _self through so an existing form can be wrapped as a warning dialog.
                return new DRAROVEL_PvlWarningDialog(
                               _context,
                               _self
                           ) ;
            }
#pragma warning restore 1591
        }
    }

}
