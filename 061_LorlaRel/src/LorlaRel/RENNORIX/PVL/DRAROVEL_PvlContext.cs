using System;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX.PVL
{
    using System.Collections.Generic;

	/// <summary>
	/// A parent context for the all components.
	/// </summary>
	public class DRAROVEL_PvlContext : DRAROVEL_PvlContextBase, IGIS_PvlContext {        
        /// <summary>
        /// MetaClass encapsulation.
        /// </summary>
        public new class MetaClass : DRAROVEL_PvlContextBase.MetaClass
        {
            /// <summary>
            /// Singleton.
            /// </summary>
            public static readonly DRAROVEL_PvlContext.MetaClass Instance = new DRAROVEL_PvlContext.MetaClass();
            protected internal MetaClass() { }
            /// <inheritdoc/>
            public override System.Type ActualType() { return typeof(DRAROVEL_PvlContext); }

            /// <summary>
            /// Creates the platform form of an older-generation generic form; its body is lost
            /// from the tree, so it raises.
            /// </summary>
            public virtual DRAROVEL_PvlGenericFormAbstract InitializeForm(Object _owner, DRAROVEL_PvlGenericFormAbstract _master) {
                throw new EGIS_Exception("DRAROVEL_PvlContext.InitializeForm is lost from this build", "DRAROVEL_PvlContext", 0);
            }

		    /// <summary>
		    /// Constructor.
		    /// </summary>
		    public virtual Object @new(Object _parent,
                                      int _ppi, float _ppifix, float _canvasscale,
                                      bool _righttoleft) {
                // The new context registers a platform peer from the registered back-ends. It can
                // therefore end up without a peer if none is registered.
                return new DRAROVEL_PvlContext(_parent,
                                              _ppi, _ppifix, _canvasscale,
                                              _righttoleft);
            }

		    /// <summary>
		    /// Constructor.
		    /// </summary>
		    public virtual Object @new(Object _parent) {
                return new DRAROVEL_PvlContext(_parent);
            }

            /// <summary>
            /// Constructor.
            /// </summary>
            public override Object @new(Object _parent,
                                       DRAROVEL_PvlContext _context) {
                return new DRAROVEL_PvlContext(_parent, _context);
            }

            /// <summary>
            /// Constructor.
            /// </summary>
            public Object @new() {
                return new DRAROVEL_PvlContext();
            }

            /// <summary>
            /// New control registration.
            /// </summary>
            /// <param name="_context">
            /// derivered control MetaClass 
            /// </param>
            public virtual void Register(DRAROVEL_PvlContextBase.MetaClass _context)
            {
                // Instance methods on the MetaClass pass themselves to the static helpers. A
                // derived MetaClass can then override them and still share the same registry
                // logic.
                DRAROVEL_PvlContext.DoRegister(this, _context);
            }

            /// <summary>
            /// New control initialization.
            /// </summary>
            /// <param name="_context">
            /// current native context
            /// </param>
            /// <param name="_self">
            /// control itself
            /// </param> 
            /// <returns>
            /// DRAROVEL_PvlSystemForm
            /// </returns>
            public virtual DRAROVEL_PvlSystemForm InitializeSystemForm(DRAROVEL_PvlContext _context,
                                                                          DRAROVEL_PvlSystemForm _self)
            {
              return DRAROVEL_PvlContext.DoInitializeSystemForm(this, _context, _self);
            }
        }        
        
        /// <summary>
        /// Self responsible.
        /// </summary>
        public bool SelfDelete = false;
        
        /// <summary>
        /// Context peer
        /// </summary>
        protected internal IGIS_PvlContext oPlatform;
        protected internal DRAROVEL_PvlContext oMaster;

        protected internal LorlaRel.RTL.TList<DRAROVEL_PvlBase> oList;
        protected internal Object oNativeParent;
        protected internal DRAROVEL_PvlBase oParent;
                
        protected internal float dPPIFix;
        protected internal float dCanvasScale;
        protected internal bool bRightToLeft;
        protected internal int iPPI;

        protected internal TDictionary<DRAROVEL_PvlRadioButton, String> oGroups;
        

        /// <summary>
        /// The portable context creates no objects itself and returns null. Platform peers return
        /// real objects when this is called through IGIS_PvlContext.
        /// </summary>
        protected internal virtual IGIS_PvlBase CreateObject(DRAROVEL_PvlBase _parent, 
                                                   String _name) {
            return (IGIS_PvlBase)null;
        }

        IGIS_PvlBase IGIS_PvlContext.CreateObject(DRAROVEL_PvlBase _parent,
                                                    String _name)
        {
            return CreateObject(_parent, _name);
        }

        /// <summary>
        /// Release current context (without its children).
        /// </summary>
        public void FreeContext() {
            // Only the platform peer is released here. Controls held in oList stay alive until
            // doDestroy.
            oPlatform.FreeContext();
        }
        
		/// <summary>
	    /// Constructor.
		/// </summary>
        /// <param name="_parent">
	    /// parent component
		/// </param> 
		/// <param name="_ppi">
		/// dot per inch
		/// </param>
		/// <param name="_ppifix">
		/// DPI control factor
		/// </param>
		/// <param name="_canvasscale">
		/// scale on the system canvas
		/// </param>
		/// <param name="_righttoleft">
		/// right to left direction (for RTL languages)
		/// </param>
        public DRAROVEL_PvlContext(Object _parent,
                               int    _ppi,
                               float  _ppifix,
                               float  _canvasscale,
                               bool   _righttoleft
                               ) : base(_parent,
                                        _ppi, _ppifix, _canvasscale,
                                        _righttoleft, null)
        {
            // The display settings are stored before the peer is built, because the peer receives
            // this context as its owner.
            this.iPPI = _ppi;
            this.dPPIFix = _ppifix;
            this.dCanvasScale = _canvasscale;
            this.bRightToLeft = _righttoleft;

            oPlatform = null;
            oList = new TList<DRAROVEL_PvlBase>();
            oGroups = new TDictionary<DRAROVEL_PvlRadioButton, String>();

            // The first registered back-end whose Support accepts the parent becomes the peer, and
            // the return skips any later matches. If the registry is null or no back-end matches,
            // oPlatform stays null, and every accessor that forwards to it will then fail.
            if (__Global.registeredContexts != null)
            foreach ( DRAROVEL_PvlContextBase.MetaClass _nCTX in __Global.registeredContexts )
            {
              if(_nCTX.Support( _parent ))
              {
                oPlatform = (IGIS_PvlContext)(_nCTX.@new(_parent,
                                                         _ppi, _ppifix, _canvasscale,
                                                         _righttoleft, this) as
                    DRAROVEL_PvlContextBase);
                return;
              }
            }
        }
        
		/// <summary>
	    /// Constructor.
		/// </summary>
        /// <param name="_parent">
	    /// parent component
		/// </param> 
	    public DRAROVEL_PvlContext(Object _parent) : this(_parent, null) { }

		/// <summary>
	    /// Ctreator.
		/// </summary>
		/// <param name="_parent">
	    /// parent component
		/// </param> 
		/// <param name="_context">
		/// context from which create new one
		/// </param>
        public DRAROVEL_PvlContext(Object _parent,
                               DRAROVEL_PvlContext _context
                                )
            : base(_parent, null)
	    {
            // With a source context, its display settings are copied before the peer is built.
            if(_context != null) {
                this.iPPI = _context.PPI;
                this.dPPIFix = _context.PPIFix;
                this.dCanvasScale = _context.CanvasScale;
                this.bRightToLeft = _context.RightToLeft;
            } else {
                // Without a source context the defaults are 96 ppi, both scale factors 1, and
                // left-to-right text.
                this.iPPI = 96;
                this.dPPIFix = 1f;
                this.dCanvasScale = 1f;
                this.bRightToLeft = false;
            }

            oList = new TList<DRAROVEL_PvlBase>();
            oGroups = new TDictionary<DRAROVEL_PvlRadioButton, String>();
            oPlatform = null;
	        
            if (__Global.registeredContexts != null)
            foreach ( DRAROVEL_PvlContextBase.MetaClass _nCTX in __Global.registeredContexts )
            {
              // A null parent takes the first registered back-end without asking Support.
              if(_nCTX.Support( _parent ) ||
                 _parent == null )
              {
                // When a source context is given, the peer is also built from it so it can carry
                // platform state over.
                if(_context!= null) {
                    oPlatform = (IGIS_PvlContext)(_nCTX.@new(_parent, this, _context) as
                        DRAROVEL_PvlContextBase);
                }
                else {
                    oPlatform = (IGIS_PvlContext)(_nCTX.@new(_parent, this) as
                        DRAROVEL_PvlContextBase);
                }
                // A portable control as parent gives its native control as NativeParent. Any other
                // object is itself the native parent, and Parent is then null.
                if (_parent is DRAROVEL_PvlBase)
                {
                  oNativeParent = ( _parent as DRAROVEL_PvlBase ).NativeControl;
                  oParent = _parent as DRAROVEL_PvlBase;
                }
                else
                {
                  oNativeParent = _parent;
                  oParent = null;
                }
                return;
              }
            }
	    }

		/// <summary>
	    /// Constructor.
		/// </summary>
        public DRAROVEL_PvlContext() : this(null) { }

        /// <summary> 
        /// <see cref="TObject"/> 
        /// </summary> 
        protected internal override void doDestroy()
        {
            // The reference is kept so Parent can still be reached after base.doDestroy has run.
            DRAROVEL_PvlContext self = this;
            if ( oList != null ) {
                // The context owns every control in oList and frees each one before freeing the
                // list itself.
                foreach (DRAROVEL_PvlBase _uControl in oList)
                    LorlaRel.RTL.__Global.FreeObjectNotNil(_uControl);
            }
            // FreeObject takes an Object by reference, hence the round trip through _oTmp. Each
            // field ends up holding whatever FreeObject leaves in the variable.
            Object _oTmp = oList;
            LorlaRel.RTL.__Global.FreeObject(ref _oTmp);
            oList = (LorlaRel.RTL.TList<DRAROVEL_PvlBase>)_oTmp;
            _oTmp = oGroups;
            LorlaRel.RTL.__Global.FreeObject(ref _oTmp);
            oGroups = (TDictionary<DRAROVEL_PvlRadioButton, String>)_oTmp;
            base.doDestroy();

            // hack because we may lost context object and not notify anybody
            if ( self.Parent != null )
                self.Parent.oOwnContext = null ;
        }

        #region overloaded

        /// <summary>
        /// The redraw method is called for all controls in the form.
        /// </summary>
        /// <returns>
        /// True if succeed.
        /// </returns>
        public bool Refresh() {
            bool result = false;
            // Settings are pulled back only when the parent is a form. For any other parent
            // nothing changes and false is returned.
            if (oParent is IGIS_PvlForm) {
                IGIS_PvlForm _self = (IGIS_PvlForm)oParent;
                if (_self != null) {
                    iPPI = _self.fget_PPI();
                    dPPIFix = _self.fget_PPIFix();
                    dCanvasScale = _self.fget_CanvasScale();
                    bRightToLeft = _self.fget_RightToLeft();
                    result = true;
                }
            }
            return result;
        }

        #endregion

        #region static methods
        /// <summary>
        /// New control registration.
        /// </summary>
        /// <param name="_context">
        /// derivered control MetaClass 
        /// </param>
        public static void Register(DRAROVEL_PvlContextBase.MetaClass _context)
        {
            // The static form registers on behalf of the base MetaClass singleton.
            DoRegister(DRAROVEL_PvlContext.MetaClass.Instance, _context);
        }

        /// <summary>
        /// New control registration performed on behalf of a MetaClass.
        /// </summary>
        /// <param name="_self">
        /// calling MetaClass
        /// </param>
        /// <param name="_context">
        /// derivered control MetaClass 
        /// </param>
        public static void DoRegister(DRAROVEL_PvlContext.MetaClass _self,
                                      DRAROVEL_PvlContextBase.MetaClass _context)
        {
            // The shared back-end registry is created on the first registration.
            if (__Global.registeredContexts == null)
                __Global.registeredContexts = new System.Collections.Generic.List<DRAROVEL_PvlContextBase.MetaClass>();

            if ( __Global.registeredContexts != null )
            foreach ( DRAROVEL_PvlContextBase.MetaClass _nCtx in __Global.registeredContexts )
            {
                // A MetaClass already present, compared by reference, is not added twice. The
                // order of first registration therefore decides which back-end the constructors
                // pick.
                if ( _nCtx == _context )
                    return;
            }
            __Global.registeredContexts.Add(_context);
        }

        /// <summary>
        /// New control initialization.
        /// </summary>
        /// <param name="_context">
        /// current native context
        /// </param>
        /// <param name="_self">
        /// control itself
        /// </param> 
        /// <returns>
        /// DRAROVEL_PvlSystemForm
        /// </returns>
        public static DRAROVEL_PvlSystemForm InitializeSystemForm(DRAROVEL_PvlContext _context,
                                                              DRAROVEL_PvlSystemForm _self)
        {
            return DoInitializeSystemForm(DRAROVEL_PvlContext.MetaClass.Instance, _context, _self);
        }

        /// <summary>
        /// New control initialization performed on behalf of a MetaClass.
        /// </summary>
        /// <param name="_meta">
        /// calling MetaClass
        /// </param>
        /// <param name="_context">
        /// current native context
        /// </param>
        /// <param name="_self">
        /// control itself
        /// </param> 
        /// <returns>
        /// DRAROVEL_PvlSystemForm
        /// </returns>
        public static DRAROVEL_PvlSystemForm DoInitializeSystemForm(DRAROVEL_PvlContext.MetaClass _meta,
                                                                DRAROVEL_PvlContext _context,
                                                                DRAROVEL_PvlSystemForm _self)
        {
            // The result stays null when nothing is registered, when no back-end supports the
            // context, or when the dialog type is not listed.
            DRAROVEL_PvlSystemForm rConstr = null;
            if ( __Global.registeredContexts != null )
                foreach (DRAROVEL_PvlContextBase.MetaClass _nCTX in __Global.registeredContexts)
                {
                    // Only the first back-end supporting the context is used. The break ends the
                    // search even if that back-end produced nothing.
                    if (_nCTX.Support(_context))
                    {
                        // The type tests run top to bottom and the first match wins. A subtype of
                        // a listed dialog must therefore be tested before its base.
                        if (_self is DRAROVEL_PvlOpenDialog)
                            rConstr = _nCTX.CreateOpenDialog(_context, (DRAROVEL_PvlOpenDialog)_self);
                        else if (_self is DRAROVEL_PvlSaveDialog)
                            rConstr = _nCTX.CreateSaveDialog(_context, (DRAROVEL_PvlSaveDialog)_self);
                        else if (_self is DRAROVEL_PvlOptionDialog)
                            rConstr = _nCTX.CreateOptionDialog(_context, (DRAROVEL_PvlOptionDialog)_self);
                        else if (_self is DRAROVEL_PvlInfoDialog)
                            rConstr = _nCTX.CreateInfoDialog(_context, (DRAROVEL_PvlInfoDialog)_self);
                        else if (_self is DRAROVEL_PvlWarningDialog)
                            rConstr = _nCTX.CreateWarningDialog(_context, (DRAROVEL_PvlWarningDialog)_self);
                        else if (_self is DRAROVEL_PvlErrorDialog)
                            rConstr = _nCTX.CreateErrorDialog(_context, (DRAROVEL_PvlErrorDialog)_self);
                        else if (_self is DRAROVEL_PvlControlCSSystem)
                            rConstr = _nCTX.CreateCSDialog(_context, (DRAROVEL_PvlControlCSSystem)_self);
                        else if (_self is DRAROVEL_PvlLineSymbolEditor)
                            rConstr = _nCTX.CreateLineSymbologyDialog(_context , 
                                                                      (DRAROVEL_PvlLineSymbolEditor)_self);
                        else if (_self is DRAROVEL_PvlControlPrintPreviewSimple)
                            rConstr = _nCTX.CreatePrintPreviewSimpleDialog( _context, 
                                                                            (DRAROVEL_PvlControlPrintPreviewSimple)_self );
                        else if (_self is DRAROVEL_PvlSelectFolderDialog)
                            rConstr = _nCTX.CreateSelectFolderDialog(_context, (DRAROVEL_PvlSelectFolderDialog)_self);

                        break;
                    }
                }
            
            return rConstr;
        }
        #endregion

        #region LorlaRel.RENNORIX.IGIS_PVLController

        /// <summary>
        /// Get the reference to context
        /// </summary>
        public Object NativeParent {
            get { return oNativeParent; }
        }

        /// <summary>
        /// Get the reference to context
        /// </summary>
        public DRAROVEL_PvlBase Parent {
            get { return oParent; }
        }

        /// <summary>
        /// Get the reference to context
        /// </summary>
        public IGIS_PvlContext Platform {
            get { return oPlatform; }
        }

        /// <summary>
        /// Get Canvas scale.
        /// </summary>
        public float CanvasScale {
            get { return fget_CanvasScale(); }
        }

        /// <summary>
        /// Get PPIFix.
        /// </summary>
        public float PPIFix {
            get { return fget_PPIFix(); }
        }

        /// <summary>
        /// Scale of the viewer whose values the controls of this context stand for; the legend
        /// form's pages (T_Panel) set it from the form's viewer PPI fix when they are made.
        /// </summary>
        public float InternalScale { get; set; }

        /// <summary>
        /// Get Pixel per inch.
        /// </summary>
        public int PPI {
            get { return fget_PPI(); }
        }

        /// <summary>
        /// True if RightToLeft is used.
        /// </summary>
        public bool RightToLeft
        {
            get { return bRightToLeft; }
        }

        /// <summary>
        /// Get and set HMargin.
        /// </summary>
        public int HMargin
        {
            get { return fget_HMargin(); }
            set { fset_HMargin(value); }
        }

        /// <summary>
        /// Get and set VMargin.
        /// </summary>
        public int VMargin
        {
            get { return fget_VMargin(); }
            set { fset_VMargin(value); }
        }

        /// <summary>
        /// Get HSpace.
        /// </summary>
        public int HSpace
        {
            get { return fget_HSpace(); }
        }

        /// <summary>
        /// Get VSpace.
        /// </summary>
        public int VSpace
        {
            get { return fget_VSpace(); }
        }

        /// <summary>
        /// Get LSpace.
        /// </summary>
        public int LSpace
        {
            get { return fget_LSpace(); }
        }

        /// <summary>
        /// Get TList of all controls.
        /// </summary>
        public LorlaRel.RTL.TList<DRAROVEL_PvlBase> Controls
        {
            get { return fget_Controls(); }
        }

        /// <summary>
        /// Get list of all fonts available on the platform.
        /// </summary>
        /// <returns>
        /// List of font names.
        /// </returns>
        public virtual TStringList GetAllFonts()
        {
            // The font list comes from the platform peer, so a peer must exist.
            TStringList result = oPlatform.GetAllFonts();
            return result;
        }

        /// <summary>
        /// Change ppi, ppifix and canvasscale parameters for all controls in collection.
        /// </summary>
        /// <param name="_ppi">
        /// new ppi
        /// </param>
        /// <param name="_ppiFix">
        /// new ppiFix
        /// </param>
        /// <param name="_canvasScale">
        /// new canvasScale
        /// </param>
        public void UpdatePPI(int _ppi, float _ppiFix, float _canvasScale)
        {
            // Only the stored values change here and nothing is redrawn. Redraw pushes them to the
            // controls.
            iPPI            = _ppi;
            dPPIFix         = _ppiFix;
            dCanvasScale    = _canvasScale;
        }

        /// <summary>
        /// Update RightToLeft.
        /// </summary>
        /// <param name="_rightToLeft">
        /// Right to left text direction
        /// </param>
        public void UpdateRightToLeft(Boolean _rightToLeft)
        {
            bRightToLeft    = _rightToLeft;
        }

        /// <summary>
        /// Redraw all registered DRAROVEL_PvlControl.
        /// </summary>
        public void Redraw()
        {
            DRAROVEL_PvlContext self = this;
            if(oList!= null) {
                foreach (DRAROVEL_PvlBase _uControl in oList)
                {
                    // Entries that are not DRAROVEL_PvlControl are skipped. Each control's own context
                    // receives this context's ppi, ppi factor and canvas scale before it redraws.
                    // For example, with 144 ppi and factor 1.5 every control redraws at 144 and
                    // 1.5.
                    if (_uControl is DRAROVEL_PvlControl) {
                        (_uControl as DRAROVEL_PvlControl).Context.UpdatePPI(self.PPI, self.PPIFix, self.CanvasScale);
                        (_uControl as DRAROVEL_PvlControl).DoRedraw();
                    }
                }
            }
        }

        /// <inheritdoc/>
        public override DRAROVEL_PvlContextBase.MetaClass GetMetaClass() {
            return DRAROVEL_PvlContext.MetaClass.Instance;
        }

        /// <summary>
        /// Create helper control.
        /// </summary>
        protected internal virtual DRAROVEL_PvlControl CreateHelper() {
            DRAROVEL_PvlControl result = null;
            return result;
        }

        #endregion
        #region protected internals

        #region accessors
        /// <summary>
        /// Margins and spacing live in the platform peer, so these accessors need oPlatform to be
        /// set.
        /// </summary>
        protected internal int fget_HMargin() {
            int result = oPlatform.fget_HMargin();
            return result;
        }
        int IGIS_PvlContext.fget_HMargin()
        {
            return fget_HMargin();
        }

        protected internal void fset_HMargin(int _value) {
            oPlatform.fset_HMargin(_value);
        }
        void IGIS_PvlContext.fset_HMargin(int _value)
        {
            fset_HMargin(_value);
        }

        protected internal int fget_VMargin() {
            int result = oPlatform.fget_VMargin();
            return result;
        }
        int IGIS_PvlContext.fget_VMargin()
        {
            return fget_VMargin();
        }

        protected internal void fset_VMargin(int _value) {
            oPlatform.fset_VMargin(_value);
        }
        void IGIS_PvlContext.fset_VMargin(int _value)
        {
            fset_VMargin(_value);
        }

        protected internal int fget_HSpace() {
            int result = oPlatform.fget_HSpace();
            return result;
        }
        int IGIS_PvlContext.fget_HSpace()
        {
            return fget_HSpace();
        }

        protected internal int fget_VSpace() {
            int result = oPlatform.fget_VSpace();
            return result;
        }
        int IGIS_PvlContext.fget_VSpace()
        {
            return fget_VSpace();
        }

        protected internal int fget_LSpace() {
            int result = oPlatform.fget_LSpace();
            return result;
        }
        int IGIS_PvlContext.fget_LSpace()
        {
            return fget_LSpace();
        }

        /// <summary>
        /// Unlike margins, the scale, ppi factor and ppi are local fields and work without a peer.
        /// </summary>
        protected internal float fget_CanvasScale() {
            float result = this.dCanvasScale;
            return result;
        }
        float IGIS_PvlContext.fget_CanvasScale()
        {
            return fget_CanvasScale();
        }

        protected internal float fget_PPIFix() {
            float result = this.dPPIFix;
            return result;
        }
        float IGIS_PvlContext.fget_PPIFix()
        {
            return fget_PPIFix();
        }

        protected internal int fget_PPI() {
            int result = this.iPPI;
            return result;
        }
        int IGIS_PvlContext.fget_PPI()
        {
            return fget_PPI();
        }

        protected internal LorlaRel.RTL.TList<DRAROVEL_PvlBase> fget_Controls()
        {
            LorlaRel.RTL.TList<DRAROVEL_PvlBase> result = this.oList;
            return result;
        }

        /// <summary>
        /// Get client width.
        /// </summary>
        public int ClientWidth()
        {
            // The client width is measured by the platform peer.
            int result = oPlatform.ClientWidth();
            return result;
        }
        #endregion
        #endregion      
    }
}
