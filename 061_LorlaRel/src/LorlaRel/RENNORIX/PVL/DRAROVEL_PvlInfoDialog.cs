using System;

namespace LorlaRel.RENNORIX.PVL
{
    /// <summary>
    ///  User interface control for showing simple info box.
    /// </summary>
    public class DRAROVEL_PvlInfoDialog : DRAROVEL_PvlMessageDialog
    {
        /// <inheritdoc/>
        public DRAROVEL_PvlInfoDialog(
            DRAROVEL_PvlContext _context
        ) : base ( _context )
        {
        }

        /// <inheritdoc/>
        public DRAROVEL_PvlInfoDialog(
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
            // Returns the info dialog metaclass, so factory creation through it yields an info
            // dialog, not a plain message dialog.
            return DRAROVEL_PvlInfoDialog.MetaClass.Instance ;
        }

        /// <summary>
        /// Class to handle static behavior of DRAROVEL_PvlInfoDialog.
        /// </summary>
        new public class MetaClass : DRAROVEL_PvlMessageDialog.MetaClass
        {
#pragma warning disable 1591

            /// <summary>
            ///  Reference instance.
            /// </summary>
            public static readonly DRAROVEL_PvlInfoDialog.MetaClass Instance ;

            /// <summary>
            /// Create MetaClass.
            /// </summary>
            protected internal MetaClass() : base()
            {
            }

            static MetaClass()
            {
                // Created once when the nested class is first used.
                Instance = new DRAROVEL_PvlInfoDialog.MetaClass() ;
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
                return typeof( DRAROVEL_PvlInfoDialog ) ;
            }

            /// <inheritdoc/>
            public override Object @new( DRAROVEL_PvlContext _context )
            {
                // Overrides the message dialog factory so the platform builds an info box rather
                // than a plain message box.
                return new DRAROVEL_PvlInfoDialog( _context ) ;
            }

            /// <inheritdoc/>
            public override Object @new(
                DRAROVEL_PvlContext _context,
                DRAROVEL_PvlSystemForm _self
            )
            {
                // Passes _self through so an existing form can be wrapped as an info dialog.
                return new DRAROVEL_PvlInfoDialog(
                               _context,
                               _self
                           ) ;
            }


#pragma warning restore 1591
        }
    }

}
