using System;

namespace LorlaRel.RENNORIX.PVL
{
    /// <summary>
    ///  User interface control for showing simple error box.
    /// </summary>
    public class DRAROVEL_PvlErrorDialog : DRAROVEL_PvlMessageDialog
    {
        /// <inheritdoc/>
        public DRAROVEL_PvlErrorDialog(
            DRAROVEL_PvlContext _context
        ) : base ( _context )
        {
        }

        /// <inheritdoc/>
        public DRAROVEL_PvlErrorDialog(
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
            // Returns the error dialog metaclass, so creation through it yields the error variant.
            return DRAROVEL_PvlErrorDialog.MetaClass.Instance ;
        }

        /// <summary>
        /// Class to handle static behavior of DRAROVEL_PvlErrorDialog.
        /// </summary>
        new public class MetaClass : DRAROVEL_PvlMessageDialog.MetaClass
        {
#pragma warning disable 1591

            /// <summary>
            ///  Reference instance.
            /// </summary>
            public static readonly DRAROVEL_PvlErrorDialog.MetaClass Instance ;

            /// <summary>
            /// Create MetaClass.
            /// </summary>
            protected internal MetaClass() : base()
            {
            }

            static MetaClass()
            {
                // Created once when the nested class is first used.
                Instance = new DRAROVEL_PvlErrorDialog.MetaClass() ;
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
                return typeof( DRAROVEL_PvlErrorDialog ) ;
            }

            /// <inheritdoc/>
            public override Object @new( DRAROVEL_PvlContext _context )
            {
                // Overrides the message dialog factory so the platform builds an error box.
                return new DRAROVEL_PvlErrorDialog( _context ) ;
            }

            /// <inheritdoc/>
            public override Object @new(
                DRAROVEL_PvlContext _context,
                DRAROVEL_PvlSystemForm _self
            )
            {
                // Passes _self through so an existing form can be wrapped as an error dialog.
                return new DRAROVEL_PvlErrorDialog(
                               _context,
                               _self
                           ) ;
            }

#pragma warning restore 1591
        }
    }

}
