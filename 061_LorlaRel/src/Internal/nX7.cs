namespace Internal
{
    using System ;
    using System.Windows.Forms ;
    using System.ComponentModel ;
    using LorlaRel.RENNORIX.PVL ;

    /// <summary>
    /// Component holding objects released together with the native context.
    /// </summary>
    internal class nX7 : Control
    {
        /// <summary>
        /// Native PVL Context.
        /// </summary>
        protected internal PXM               _parentCtx  ;

        /// <summary>
        /// Visualization Layer.
        /// </summary>
        protected internal DRAROVEL_PvlContext   _parent     ;

        /// <summary>
        /// Contains all held objects.
        /// </summary>
        protected internal LorlaRel.RTL.TObjectList<FXK> _objects = new LorlaRel.RTL.TObjectList<FXK>() ;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_owner">
        /// owner of this object
        /// </param>
        public nX7( Component _owner )
        {
        }

        /// <inheritdoc/>
        public virtual void Destroy(
        )
        {
            // Each reference is freed and then written back from the ref variable, so it is
            // cleared as well. The held objects go first, then the native context and then the
            // visualization layer.
            object obj = _objects ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            _objects    = (LorlaRel.RTL.TObjectList<FXK>) obj ;

            obj = _parentCtx ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            _parentCtx  = (PXM) obj ;

            obj = _parent ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            _parent     = (DRAROVEL_PvlContext) obj ;
        }

        /// <summary>
        /// Add object to the list.
        /// </summary>
        /// <param name="o">
        /// object to be added
        /// </param>
        public void Add(
            FXK o
        )
        {
            // Objects added here are owned by the list and are released when Destroy runs.
            _objects.Add( o ) ;
        }

        /// <inheritdoc/>
        public virtual MetaClass GetMetaClass()
        {
            return Internal.nX7.MetaClass.Instance;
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
                Instance = new MetaClass();
            }

            public virtual Type ActualType()
            {
                return typeof( Internal.nX7 );
            }

            public static implicit operator Type( Internal.nX7.MetaClass aInst ) { return aInst.ActualType(); }
            public virtual Object @new( Component _owner )
            {
                return new  Internal.nX7( _owner ) ;
            }
        }
    }
}
