/*
 * Adds a modal layer to the paired-form scheme. Each object keeps its paired instance a second
 * time, typed as an internal form. It forwards the OK, Cancel and Help buttons, the help event,
 * GUI updates and window locking to that instance. The layout and click methods are empty virtual
 * hooks, and a hiding nested metaclass reports this type while its factories still throw.
 */
namespace LorlaRel.RENNORIX.PVL {
    using System;

    public abstract class DRAROVEL_PvlInternalFormAbstract : DRAROVEL_PvlGenericFormAbstract {
        /// <summary>
        /// Same object as cGenericFormInstance, cast once in the constructors so the modal members
        /// need no cast on each call.
        /// </summary>
        internal DRAROVEL_PvlInternalFormAbstract __fModalInstance;
        public DRAROVEL_PvlModalResult oLastModalResult;

        public DRAROVEL_PvlInternalFormAbstract(System.Object _owner) : base(_owner) {
            // Cast assumes the context created a DRAROVEL_PvlInternalFormAbstract; any other form type
            // throws InvalidCastException here.
            this.__fModalInstance = (DRAROVEL_PvlInternalFormAbstract)this.cGenericFormInstance;
        }

        public DRAROVEL_PvlInternalFormAbstract(System.Object _owner, DRAROVEL_PvlGenericFormAbstract _self) : base(_owner, _self) {
            // _self must also be an internal form or the cast throws InvalidCastException; a null
            // _self has already thrown in the base constructor.
            this.__fModalInstance = (DRAROVEL_PvlInternalFormAbstract)this.cGenericFormInstance;
        }

        /// <summary>
        /// Empty click hooks; nothing in this class calls them.
        /// </summary>
        public virtual void btnOKClick(System.Object _sender) {
        }

        public virtual void btnCancelClick(System.Object _sender) {
        }

        public virtual void btnHelpClick(System.Object _sender) {
        }

        /// <summary>
        /// The button and help-event accessors read and write the modal instance, not this object,
        /// so a master exposes the buttons of the form it created.
        /// </summary>
        protected internal virtual DRAROVEL_PvlModalButton fget_btnOK() {
            DRAROVEL_PvlModalButton result = this.ModalInstance.btnOK;

            return result;
        }

        protected internal virtual DRAROVEL_PvlModalButton fget_btnCancel() {
            DRAROVEL_PvlModalButton result = this.ModalInstance.btnCancel;

            return result;
        }

        protected internal virtual DRAROVEL_PvlModalButton fget_btnHelp() {
            DRAROVEL_PvlModalButton result = this.ModalInstance.btnHelp;

            return result;
        }

        protected internal virtual DRAROVEL_HelpEvent fget_evnOnHelp() {
            DRAROVEL_HelpEvent result = this.ModalInstance.evnOnHelp;

            return result;
        }

        protected internal virtual void fset_evnOnHelp(DRAROVEL_HelpEvent _value) {
            this.ModalInstance.evnOnHelp = _value;
        }

        public virtual void DoInitForm() {
        }

        /// <summary>
        /// Unlike the empty hooks around it, this one forwards to the modal instance, so an
        /// override that skips the base call also skips that update.
        /// </summary>
        public virtual void DoUpdateGUI() {
            this.ModalInstance.DoUpdateGUI();
        }

        public virtual void DoInitButtons() {
        }

        public virtual void DoPlaceButtons() {
        }

        public virtual void DoInitControls() {
        }

        public virtual void DoAfterPPIChanged() {
        }

        public virtual void DoShowForm() {
        }

        /// <summary>
        /// LockWindow and UnlockWindow both forward to the modal instance, so for a master they act
        /// on the form it created.
        /// </summary>
        public virtual void LockWindow() {
            this.ModalInstance.LockWindow();
        }

        public virtual void UnlockWindow() {
            this.ModalInstance.UnlockWindow();
        }

        public DRAROVEL_PvlInternalFormAbstract ModalInstance {
            get {
                return __fModalInstance;
            }
        }

        public DRAROVEL_PvlModalButton btnOK {
            get {
                return fget_btnOK();
            }
        }

        public DRAROVEL_PvlModalButton btnCancel {
            get {
                return fget_btnCancel();
            }
        }

        public DRAROVEL_PvlModalButton btnHelp {
            get {
                return fget_btnHelp();
            }
        }

        public DRAROVEL_HelpEvent evnOnHelp {
            get {
                return fget_evnOnHelp();
            }
            set {
                fset_evnOnHelp(value);
            }
        }

        /// <summary>
        /// Inside this class MetaClass names the nested subclass below, so this returns the derived
        /// singleton.
        /// </summary>
        public override DRAROVEL_PvlGenericFormAbstract.MetaClass GetMetaClass() {
            return MetaClass.Instance;
        }


        /// <summary>
        /// Hides the base metaclass name, and its Instance hides the base Instance, so
        /// DRAROVEL_PvlGenericFormAbstract.MetaClass.Instance still yields the base singleton.
        /// </summary>
        public new class MetaClass : DRAROVEL_PvlGenericFormAbstract.MetaClass {
            public readonly static new MetaClass Instance = new MetaClass();
            
            protected internal MetaClass() {}

            public override System.Type ActualType() {
                return typeof(DRAROVEL_PvlInternalFormAbstract);
            }

            /// <summary>
            /// This class is still abstract, so both factories throw.
            /// </summary>
            public override System.Object @new(System.Object _owner) {
                throw new Exception("abstract method");
            }

            public override System.Object @new( System.Object _owner, DRAROVEL_PvlGenericFormAbstract _self ) {
                throw new Exception("abstract method");
            }
        }
    }

}
