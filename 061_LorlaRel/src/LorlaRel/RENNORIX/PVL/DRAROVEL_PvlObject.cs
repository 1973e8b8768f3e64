/*
 * Adds a stored context and platform lifetime handling to the base wrapper. The constructor keeps
 * the context and clears oOwnContext, then calls the virtual doCreate, where subclasses create
 * their platform object. doDestroy frees and releases oPlatform before base cleanup runs.
 * PlatformControl casts oPlatform to the control interface, and that cast is how native control
 * requests are forwarded.
 */
using System;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX.PVL
{
    /// <summary>
    ///   Basic structure for all controls on viewers.
    /// </summary>
    public class DRAROVEL_PvlObject
        : DRAROVEL_PvlBase , IGIS_PvlObject
    {
        /// <summary>
        /// Context passed at construction; kept for the object's lifetime.
        /// </summary>
        protected internal DRAROVEL_PvlContext oContext  ;

        /// <summary>
        ///   Constructs a new DRAROVEL_PvlObject instance.
        /// </summary>
        /// <param name="_context">
        ///   Platform object
        /// </param>
        public DRAROVEL_PvlObject(
           DRAROVEL_PvlContext _context
        )
          : base(  )
        {
            
            oContext = _context;
            oOwnContext = null;
            // doCreate is virtual and is called from the constructor, so an override runs before
            // the constructor bodies of derived classes.
            doCreate(_context);
        }

        protected internal virtual void doCreate(DRAROVEL_PvlContext _context) {}

        protected internal override void doDestroy()   {

            // FreeObject gets a local copy; the field itself is then passed, as a copy, to
            // ReleaseInterface and the result is stored back.
            object obj = oPlatform ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            obj = oPlatform ;
            LorlaRel.RTL.__Global.ReleaseInterface( ref obj ) ;
            oPlatform = (IGIS_PvlBase)obj ;

            base.doDestroy();
        }

        /// <summary>
        /// Only assigns the field; the Platform setter goes through here.
        /// </summary>
        internal void setPlatform( IGIS_PvlBase _value ) {
            oPlatform = _value;
        }

        /// <summary>
        ///   Platform control.
        /// </summary>
        internal virtual IGIS_PvlControl PlatformControl {
          // Throws InvalidCastException if oPlatform does not implement IGIS_PvlControl; a null
          // passes through.
          get { return (IGIS_PvlControl)oPlatform; }
        }

        /// <summary>
        ///   Platform native control.
        /// </summary>
        protected internal override object fget_NativeControl() {
          return PlatformControl.fget_NativeControl();
        }

        public IGIS_PvlBase Platform {
            get {
                return oPlatform;
            }
            set {
                setPlatform( value );
            }
        }
        #region MetaClass
        public override DRAROVEL_PvlBase.MetaClass GetMetaClass() {return MetaClass.Instance;}
        public new class MetaClass : DRAROVEL_PvlBase.MetaClass
        {

                

            public new static readonly MetaClass Instance;
            protected internal MetaClass() : base()
            {
            }

                    

            static MetaClass()
            {
                Instance = new MetaClass();
            }
                    
            /// <summary>
            ///   Actual type of the class.
            /// </summary>
            /// <returns>
            ///   Actual type.
            /// </returns>
            public override Type ActualType()
            {
                return typeof(DRAROVEL_PvlObject);
            }
                    public object @new(DRAROVEL_PvlContext _context){return new DRAROVEL_PvlObject(_context);}
        }
        #endregion MetaClass

    }
}
