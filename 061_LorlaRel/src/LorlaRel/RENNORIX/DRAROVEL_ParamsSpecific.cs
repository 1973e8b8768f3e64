/*
 * Abstract base for layer parameter sets that are read from and written to plain key/value strings
 * by routing them through a temporary config object, which is created and freed within each call.
 * Each instance keeps a parent reference; changes are reported up that chain through Touch, and
 * the shape and root parameter set are found through the parent when it is a
 * DRAROVEL_ParamsSection. A nested MetaClass singleton reports the type to the factory machinery
 * but cannot create instances.
 */
namespace LorlaRel.RENNORIX {
    /// <summary>
    ///   Specific layer parameters. Can be easily embedded into Ini structure
    ///   afile.
    /// </summary>
    public abstract class DRAROVEL_ParamsSpecific : LorlaRel.RENNORIX.DRAROVEL_ParamsAbstract {

        internal LorlaRel.RTL.TPersistent parent;
        internal LorlaRel.RTL.TPersistent owner;
        /// <summary>
        /// Returns the FShape of the parent section, or null when there is no parent or that
        /// section has no shape; the Shape property reads through this.
        /// </summary>
        internal object getParentShape () {
          object result ;
          // A parent that is not a DRAROVEL_ParamsSection gives a null cast here, so such a parent is
          // only safe when it is null.
          if ( parent != null && ( parent as DRAROVEL_ParamsSection ).FShape != null ) {
            result = (( parent as DRAROVEL_ParamsSection ).FShape) ;
            return result ;
          }
          result = null ;
          return result ;
        }

        /// <inheritdoc/>
        /// 
        public override void Touch (
           )
        {
          DRAROVEL_ParamsSpecific __self = this ;
          base.Touch( ) ;
          // After the base Touch, a parent that is itself a DRAROVEL_ParamsAbstract is touched
          // too, so a change on a nested parameter set travels up each such ancestor in turn.
          if ( __self.Parent != null &&
               __self.Parent is LorlaRel.RENNORIX.DRAROVEL_ParamsAbstract
          ){
            ( __self.Parent as LorlaRel.RENNORIX.DRAROVEL_ParamsAbstract ).Touch() ;
          }
        }

        /// <summary>
        /// Load parameters from specific stings.
        /// </summary>
        /// <param name="_str">
        /// strings containing params
        /// </param>
        public virtual void LoadFromStrings(LorlaRel.RTL.TStrings _str) {
        // A config with no layer and an empty name serves only to parse the given strings; the
        // finally block frees it whether loading succeeds or throws.
        LorlaRel.RENNORIX.DRAROVEL_Config params_ = LorlaRel.RENNORIX.DRAROVEL_ConfigFactory.CreateConfig( null, "" ) ;
          try  {
            // The incoming strings have no section header, so a "[LorlaRel Layer]" line is put in
            // front to make them read as one ini section.
            _str.Insert(
              0 , LorlaRel.RTL.__Global.Format( "[%s]" , new object[] { "LorlaRel Layer" } )
            );
            params_.SetStrings(_str) ;
            // The header line is removed again once the config holds the strings, so the caller's
            // list ends as it started.
            _str.Delete( 0 ) ;
            params_.SetLayer( null ) ;
            this.LoadFromConfig( params_ ) ;
          } finally {
            {
              object _temp_object = params_;
              LorlaRel.RTL.__Global.FreeObject( ref _temp_object ); ;
              params_ = (LorlaRel.RENNORIX.DRAROVEL_Config)_temp_object;
            }
          }
        }

        /// <summary>
        /// Save parameters to specific strings.
        /// </summary>
        /// <param name="_str">
        /// strings containing params
        /// </param>
        public virtual void SaveToStrings(LorlaRel.RTL.TStrings _str) {
        LorlaRel.RENNORIX.DRAROVEL_Config params_ = LorlaRel.RENNORIX.DRAROVEL_ConfigFactory.CreateConfig( null, "" ) ;
          try {
            this.SaveToConfig( params_ ) ;
            params_.GetStrings( _str ) ;
            // The first line of the config's output is dropped, matching the header that
            // LoadFromStrings adds; the Count check stops an empty result from being deleted from.
            if ( _str.Count > 0 ) {
              _str.Delete( 0 ) ;
            }
          } finally {
            {
              object _temp_object = params_;
              LorlaRel.RTL.__Global.FreeObject( ref _temp_object ); ;
              params_ = (LorlaRel.RENNORIX.DRAROVEL_Config)_temp_object;
            }
          }
        }

        /// <inheritdoc/>
        /// 
        public LorlaRel.RENNORIX.DRAROVEL_ParamsAbstract GetRoot(
           )
        {
           LorlaRel.RENNORIX.DRAROVEL_ParamsAbstract result ;
          // Root lookup order: the first entry of the parent section's oOwner, then the first
          // entry of this object's own oOwner, else the parent itself as a section. Example: a
          // parent whose oOwner is empty and an own oOwner of [A, B] give A.
          if (
              parent != null && (parent as DRAROVEL_ParamsSection).oOwner
              != null && (parent as DRAROVEL_ParamsSection).oOwner.Count > 0
          ){
            result = (parent as DRAROVEL_ParamsSection).oOwner[ 0 ];
          } else if ( oOwner != null && oOwner.Count > 0 ) {
            result = oOwner[ 0 ];
          } else {
            result = parent as DRAROVEL_ParamsSection ;
          }
          return result ;
        }

        /// <inheritdoc/>
        /// 
        public LorlaRel.RTL.TPersistent Parent {
            get {
                return this.parent;
            }
            set { 
                // The setter stores any TPersistent without checking its type, while
                // getParentShape and GetRoot treat the parent as a DRAROVEL_ParamsSection.
                this.parent = value;
            }
        }

        /// <inheritdoc/>
        public object Shape {
          get {
            DRAROVEL_ParamsSpecific __self = this ;
            return __self.getParentShape();
          }
        }

        #region MetaFactory
        /// <inheritdoc/>
        public override LorlaRel.RENNORIX.DRAROVEL_ParamsAbstract.MetaClass
          GetMetaClass(
            ) {
          // Returns the shared MetaClass singleton rather than a new object on each call.
          return LorlaRel.RENNORIX.DRAROVEL_ParamsSpecific.MetaClass.Instance;
        }
        #endregion // MetaFactory

        protected internal DRAROVEL_ParamsSpecific() : base(
        ) {
        }
        
        /// <summary>
        ///   Class that facilitates creation of object DRAROVEL_ParamsSpecific.
        /// </summary>
        public new class MetaClass : LorlaRel.RENNORIX.DRAROVEL_ParamsAbstract.MetaClass {
            public static readonly DRAROVEL_ParamsSpecific.MetaClass Instance;
            protected internal MetaClass() {
            }
            /// <summary>
            /// The static constructor creates the single Instance once, when the type is first
            /// initialised.
            /// </summary>
            static MetaClass() {
                Instance = new LorlaRel.RENNORIX.DRAROVEL_ParamsSpecific.MetaClass() ;
            }
            /// <inheritdoc/>
            public override System.Type ActualType(
               ) {
              return typeof( LorlaRel.RENNORIX.DRAROVEL_ParamsSpecific );
            }
            /// <inheritdoc/>
        public override object @new(
           ) {
              // Because the class is abstract, this MetaClass cannot create an instance, and @new
              // always throws.
              throw new System.Exception( "abstract method" );
            }
                       
        }
  
    }
}
