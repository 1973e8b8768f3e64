/*
 * Base wrapper for PVL objects created by PXM.CreateObject: it keeps the layer context given at
 * construction and a parent assigned afterwards. Its nested singleton MetaClass builds instances
 * through @new and converts implicitly to the Type it reports.
 */
namespace Internal
{
    using System ;
    using System.Windows.Forms ;
    using LorlaRel.RENNORIX.PVL ;
    using LorlaRel.RTL ;

    /// <summary>
    /// TPvlControl object parent class.
    /// </summary>
    internal class sXL
        : DRAROVEL_ObjectDisposable, LorlaRel.RENNORIX.PVL.IGIS_PvlBase
    {
        /// <summary>
        /// Parent.
        /// </summary>
        protected internal DRAROVEL_PvlBase        _parent      ;

        /// <summary>
        /// Visualization Layer.
        /// </summary>
        protected internal DRAROVEL_PvlContext     _context     ;

        /// <summary>
        /// Object emulation.
        /// </summary>
        protected internal Object              _object      ;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_context">
        /// Visualization Layer.
        /// </param>
        public sXL( DRAROVEL_PvlContext _context )
        {
            // Only the context is set here; _parent and _object stay null until assigned from
            // outside, as PXM.CreateObject does for _parent.
            this._context    = _context ;
        }

        /// <inheritdoc/>
        public virtual MetaClass GetMetaClass()
        {
            return Internal.sXL.MetaClass.Instance;
        }

        public class MetaClass
        {
            /// <summary>
            /// Metaclass instance.
            /// </summary>
            static public readonly MetaClass Instance;

            protected internal MetaClass( ) : base(  )
            {
                // just overwrite access to constructor
            }

            static MetaClass()
            {
                // Created once in the static constructor, so every caller of Instance shares one
                // metaclass.
                Instance = new MetaClass();
            }

            public virtual Type ActualType()
            {
                return typeof( Internal.sXL );
            }

            public static implicit operator Type( Internal.sXL.MetaClass aInst ) { return aInst.ActualType(); }
            /// <summary>
            /// Virtual so that derived metaclasses in the control registry can construct derived
            /// wrappers from the same context argument.
            /// </summary>
            public virtual Object @new( DRAROVEL_PvlContext _context )
            {
                return new  Internal.sXL( _context ) ;
            }
        }
    }
}
