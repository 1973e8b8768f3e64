/*
 * Pairs each form object with a second form instance and forwards most form state to it. A master,
 * built from an owner, asks the context's metaclass to create the paired instance and links it
 * back to itself. A non-master is handed its instance directly. Name, caption, client size, layout
 * direction and scaling go through the paired instance, and the Context is created lazily through
 * DoInitContext hooks. On destroy, only a master frees its pair, and a nested metaclass singleton
 * reports the type while its factories throw at this abstract level.
 */
namespace LorlaRel.RENNORIX.PVL {
    using System;

    public abstract class DRAROVEL_PvlGenericFormAbstract : DRAROVEL_BaseObject {
        // GenericForm context
        internal DRAROVEL_PvlGenericFormAbstract cGenericFormInstance;
        // master instance, nil for master
        internal DRAROVEL_PvlGenericFormAbstract iMasterInstance;
        // Is this master instance
        internal bool bMaster;
        // current content holder
        internal System.Object pContent;

        /// <summary>
        /// Assigned here only by the Context setter; fget_Context reads it and runs the init hooks
        /// while it is null.
        /// </summary>
        internal DRAROVEL_PvlContext cContext;

        public System.Object oForm;

        /// <summary>
        /// Master constructor: InitializeForm receives the owner and this object, and the form it
        /// returns becomes the paired instance; a null return fails at the next line.
        /// </summary>
        public DRAROVEL_PvlGenericFormAbstract(System.Object _owner) {
            cGenericFormInstance = DRAROVEL_PvlContext.MetaClass.Instance.InitializeForm(_owner, this);
            ((DRAROVEL_PvlGenericFormAbstract)cGenericFormInstance).iMasterInstance = this;
            this.bMaster = true;
        }

        /// <summary>
        /// Non-master constructor: _self becomes the paired instance and its own master link is
        /// cleared; a null _self throws NullReferenceException at the next line.
        /// </summary>
        public DRAROVEL_PvlGenericFormAbstract(System.Object _owner, DRAROVEL_PvlGenericFormAbstract _self) {
            this.cGenericFormInstance = _self;
            cGenericFormInstance.iMasterInstance = null;
            this.bMaster = false;
        }

        /// <summary>
        /// Passes the callback and the free flag unchanged to the paired instance and returns its
        /// result.
        /// </summary>
        public virtual DRAROVEL_PvlModalResult ShowModal(Action<DRAROVEL_PvlModalResult> _proc, bool _free)
        { 
            DRAROVEL_PvlModalResult result = this.GenericFormInstance.ShowModal(_proc, _free);
            return result;
        }
        
        /// <summary>
        /// Empty hook; fget_Context calls it on the paired instance and on this object while no
        /// context is stored.
        /// </summary>
        public virtual void DoInitContext() {
        }
        
        public virtual void DoRedraw() {
        }

        public virtual void DoCreate() {
        }
        
        /// <summary>
        /// Only the master owns the paired instance, so only it frees it; a non-master leaves its
        /// _self alone.
        /// </summary>
        protected internal override void doDestroy() {
            if ( bMaster ) {
                // FreeObject takes an Object by reference, so the field goes through a local and
                // whatever the call leaves there is cast back into the field.
                Object obj = cGenericFormInstance;
                LorlaRel.RTL.__Global.FreeObject(ref obj );
                cGenericFormInstance = (DRAROVEL_PvlGenericFormAbstract)obj;
            }

            // Runs after the paired instance is released, so base cleanup comes last.
            base.doDestroy();
        }

        protected internal virtual string fget_Name() {
            string result = this.GenericFormInstance.Name;

            return result;
        }

        protected internal virtual void fset_Name(string _value) {
            this.GenericFormInstance.Name = _value;
        }

        protected internal virtual string fget_Caption() {
            string result = this.GenericFormInstance.Caption;

            return result;
        }

        protected internal virtual void fset_Caption(string _value) {
            this.GenericFormInstance.Caption = _value;
        }

        protected internal virtual int fget_ClientHeight() {
            int result = this.GenericFormInstance.ClientHeight;

            return result;
        }

        protected internal virtual void fset_ClientHeight(int _value) {
            this.GenericFormInstance.ClientHeight = _value;
        }

        protected internal virtual int fget_ClientWidth() {
            int result = this.GenericFormInstance.ClientWidth;

            return result;
        }

        /// <summary>
        /// While cContext is null, the paired instance's hook runs first and then this object's.
        /// Nothing here assigns cContext, so unless a hook stores a context through the Context
        /// setter, null is returned and both hooks run again on the next read.
        /// </summary>
        protected internal virtual DRAROVEL_PvlContext fget_Context() {

            if ( this.cContext == null ) {
                this.GenericFormInstance.DoInitContext();
                this.DoInitContext();
            }

            DRAROVEL_PvlContext result = this.cContext;

            return result;
        }

        protected internal virtual void fset_ClientWidth(int _value) {
            this.GenericFormInstance.ClientWidth = _value;
        }

        protected internal virtual bool fget_RightToLeft() {
            bool result = this.GenericFormInstance.RightToLeft;

            return result;
        }

        protected internal virtual int fget_PPI() {
            int result = this.GenericFormInstance.PPI;

            return result;
        }

        protected internal virtual float fget_PPIFix() {
            float result = this.GenericFormInstance.PPIFix;

            return result;
        }

        protected internal virtual float fget_CanvasScale() {
            float result = this.GenericFormInstance.CanvasScale;

            return result;
        }

        /// <summary>
        /// Each public property routes through a virtual fget_ or fset_ method, so subclasses
        /// change behaviour by overriding those methods.
        /// </summary>
        public string Name {
            get {
                return fget_Name();
            }
            set {
                fset_Name(value);
            }
        }

        public string Caption {
            get {
                return fget_Caption();
            }
            set {
                fset_Caption(value);
            }
        }

        public int ClientHeight {
            get {
                return fget_ClientHeight();
            }
            set {
                fset_ClientHeight(value);
            }
        }

        public int ClientWidth {
            get {
                return fget_ClientWidth();
            }
            set {
                fset_ClientWidth(value);
            }
        }

        /// <summary>
        /// The setter stores the value directly without forwarding; a non-null value stops
        /// fget_Context from running the init hooks.
        /// </summary>
        public DRAROVEL_PvlContext Context {
            get {
                return fget_Context();
            }
            set {
                this.cContext = value;
            }
        }

        /// <summary>
        /// RightToLeft, PPI, PPIFix and CanvasScale are read from the paired instance and have no
        /// setters.
        /// </summary>
        public bool RightToLeft {
            get {
                return fget_RightToLeft();
            }
        }

        public int PPI {
            get {
                return fget_PPI();
            }
        }

        public float PPIFix {
            get {
                return fget_PPIFix();
            }
        }

        public float CanvasScale {
            get {
                return fget_CanvasScale();
            }
        }

        /// <summary>
        /// For a master this is the form returned by InitializeForm; for a non-master it is the
        /// _self passed in.
        /// </summary>
        public DRAROVEL_PvlGenericFormAbstract GenericFormInstance {
            get {
                return cGenericFormInstance;
            }
        }

        /// <summary>
        /// Set on a paired instance by its master's constructor; the non-master constructor sets it
        /// to null on _self.
        /// </summary>
        public DRAROVEL_PvlGenericFormAbstract MasterInstance {
            get {
                return iMasterInstance;
            }
        }

        /// <summary>
        /// Plain storage on this object, not forwarded to the paired instance.
        /// </summary>
        public System.Object Content {
            get {
                return pContent;
            }
            set {
                pContent = value;
            }
        }

        /// <summary>
        /// Virtual, so a reference typed as this class yields the metaclass of whichever subclass
        /// overrides it.
        /// </summary>
        public virtual MetaClass GetMetaClass() {
            return MetaClass.Instance;
        }

        /// <summary>
        /// One singleton per class describes the form type, and the implicit conversion lets it
        /// stand wherever a System.Type is expected.
        /// </summary>
        public class MetaClass {
            public readonly static MetaClass Instance = new MetaClass();
            
            protected internal MetaClass() {}

            public virtual System.Type ActualType() {
                return typeof(DRAROVEL_PvlGenericFormAbstract);
            }

            public static implicit operator System.Type(MetaClass aInst) {
                return aInst.ActualType();
            }

            /// <summary>
            /// Both factories throw at this abstract level; a metaclass for a constructible form
            /// must override them.
            /// </summary>
            public virtual System.Object @new( System.Object _owner ) {
                throw new Exception("abstract method");
            }

            public virtual System.Object @new( System.Object _owner, DRAROVEL_PvlGenericFormAbstract _self ) {
                throw new Exception("abstract method");
            }
        }
    }
}
