using System;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX.PVL
{
    /// <summary>
    /// Modal button control.
    /// </summary>
	public class DRAROVEL_PvlModalButton: DRAROVEL_PvlControl,
	                                   IGIS_PvlModalButton
	{
        /// <summary>
        /// MetaClass encapsulation.
        /// </summary>
        public new class MetaClass : DRAROVEL_PvlControl.MetaClass
        {
            /// <summary>
            /// Singleton.
            /// </summary>
            public static readonly DRAROVEL_PvlModalButton.MetaClass Instance = new DRAROVEL_PvlModalButton.MetaClass();
            protected internal MetaClass() { }
            /// <inheritdoc/>
            public override System.Type ActualType() { return typeof(DRAROVEL_PvlModalButton); }
        
            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="_context">
            /// parent context
            /// </param>
            public Object @new(DRAROVEL_PvlContext _context) {
                return new DRAROVEL_PvlModalButton(_context);
            }
        }
		#region Fields
        /// <summary>
        /// Indicates whether the button was chosen as default.
        /// </summary>
        protected internal Boolean FDefaut;
        #endregion

        /// <summary>
        /// <see cref="DRAROVEL_PvlControl" />
        /// </summary>
        protected internal override void doCreate(DRAROVEL_PvlContext _context) {
            // The peer is created by the context's platform under the name "ModalButton", so the
            // context must already have a platform peer.
            oPlatform = _context.oPlatform.CreateObject(this, "ModalButton");
        }

        /// <summary>
        /// <see cref="DRAROVEL_PvlControl" />
        /// </summary>
        protected internal override void  initControl()
        {
            DRAROVEL_PvlModalButton self = this;
 	        base.initControl();
            // The default caption is set after base initialisation, once the peer exists, because
            // Caption is forwarded to the peer.
            self.Caption = "DRAROVEL_PvlModalButton";	
        }

        #region Properties

        internal IGIS_PvlModalButton getPlatformControl() {
            // This cast relies on the peer created in doCreate implementing IGIS_PvlModalButton.
            IGIS_PvlModalButton result = (IGIS_PvlModalButton)oPlatform;
            return result;
        }

        internal new IGIS_PvlModalButton PlatformControl {
            get { return getPlatformControl(); }
        }

        #region Caption
        /// <summary>
        /// Get the value of Caption property.
        /// </summary>
        protected internal string fget_Caption() { 
            string result = PlatformControl.fget_Caption();
            return result;
        }
        /// <summary>
        /// Caption and Default are exposed through IGIS_PvlButton and forwarded to the platform
        /// peer.
        /// </summary>
        string IGIS_PvlButton.fget_Caption()
        {
            return fget_Caption();
        }

        /// <summary>
        /// Set the value of Caption property.
        /// </summary>
        protected internal void fset_Caption(string _value) { 
            PlatformControl.fset_Caption(_value);
        }
        void IGIS_PvlButton.fset_Caption(string _value)
        {
            fset_Caption(_value);
        }
        #endregion

        #region Default
        /// <summary>
        /// Get the value of Default property.
        /// </summary>
        protected internal Boolean fget_Default() {
            // The value is read from the platform peer, not from the FDefaut field.
            Boolean result = PlatformControl.fget_Default();
            return result;
        }
        bool IGIS_PvlButton.fget_Default()
        {
            return fget_Default();
        }

        /// <summary>
        /// Set the value of Default property.
        /// </summary>
        protected internal void fset_Default(Boolean _value) { 
            PlatformControl.fset_Default(_value);
        }
        void IGIS_PvlButton.fset_Default(bool _value)
        {
            fset_Default(_value);
        }
        #endregion
        #endregion

        #region Properties

        /// <summary>
        /// Get and set Caption property.
        /// </summary>
        public string Caption
        {
            get { return fget_Caption(); }
            set { fset_Caption(value); }
        }

        /// <summary>
        /// Get and set Default property.
        /// </summary>
        public bool Default
        {
            get { return fget_Default(); }
            set { fset_Default(value); }
        }
        #endregion

        /// <summary>
        /// <see cref="DRAROVEL_PvlControl" />
        /// </summary>
        public override void SetFocus() { PlatformControl.SetFocus(); }

        #region constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_context">
        /// parent context
        /// </param>
        public DRAROVEL_PvlModalButton(DRAROVEL_PvlContext _context)
            : base(_context)
        {
        }
        #endregion

        #region LorlaRel.RENNORIX.IGIS_PVLController
        /// <inheritdoc/>
        public override DRAROVEL_PvlControl.MetaClass GetMetaClass()
        {
            return DRAROVEL_PvlModalButton.MetaClass.Instance;
        }
        #endregion
    }
}
