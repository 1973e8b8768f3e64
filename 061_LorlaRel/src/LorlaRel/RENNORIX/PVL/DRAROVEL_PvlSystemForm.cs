/*
 * Holds a system form in one of two ways. The first constructor creates the form through the
 * context's MetaClass, takes its native parent and adds itself to the context's list. The second
 * only stores a reference to an existing form. bOwnsForm records which constructor ran, and
 * doDestroy frees the form only when this instance created it. The MetaClass cannot create
 * instances and throws.
 */
using System;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX.PVL
{
    /// <summary>
    ///   Abstract class for system form.
    /// </summary>
    public abstract class DRAROVEL_PvlSystemForm
        :DRAROVEL_PvlBase 
    {

        /// <summary>
        /// True only after the first constructor; it decides whether doDestroy frees oFormInstance.
        /// </summary>
        internal bool bOwnsForm  ;
        public object oForm  ;
        protected internal object oFormInstance  ;
        /// <summary>
        /// Set only by the first constructor; it stays null when an existing form is wrapped.
        /// </summary>
        protected internal object oParent  ;

        public DRAROVEL_PvlSystemForm(
           DRAROVEL_PvlContext _context
        )
          : base(  )
        {
            oParent  = _context.NativeParent;
            // The form is created before this object is added to the context's list, so if
            // creation throws, nothing is registered.
            oFormInstance = DRAROVEL_PvlContext.MetaClass.Instance.InitializeSystemForm(_context, this );
            _context.oList.Add(this);
            bOwnsForm = true ;
        }
        public DRAROVEL_PvlSystemForm(
           DRAROVEL_PvlContext _context,
           DRAROVEL_PvlSystemForm _self
        )
          : base(  )
        {
            // Wraps an existing form without taking ownership or registering it with the context.
            oFormInstance = _self;
            bOwnsForm = false;
        }

        protected internal override void doDestroy()   {

            if ( bOwnsForm) { 
                object obj = oFormInstance ;
                LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                oFormInstance = obj ;
            }

            base.doDestroy();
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
                return typeof(DRAROVEL_PvlSystemForm);
            }
                    /// <summary>
                    /// The type is abstract, so both factory overloads throw rather than construct.
                    /// </summary>
                    public virtual object @new(DRAROVEL_PvlContext _context) {throw new Exception("abstract method");}
                    public virtual object @new(DRAROVEL_PvlContext _context, DRAROVEL_PvlSystemForm _self) {throw new Exception("abstract method");}
        }
        #endregion MetaClass

    }
}
