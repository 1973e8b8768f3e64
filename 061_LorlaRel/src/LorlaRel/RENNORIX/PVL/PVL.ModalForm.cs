/*
 * Builds a modal dialog form with OK, Cancel and Help buttons on top of the shared base form. The
 * constructor runs a fixed sequence of steps. doCreate asks the platform for a "ModalForm" object
 * and stores it as oForm. doInitButtons then builds the buttons through the lazily created
 * Context, and doPlaceButtons anchors them along the bottom edge using oContext margins. Clicking
 * OK or Cancel sets ModalResult and frees the form, while Help raises OnHelpEvent with the form
 * name. The nested MetaClass singleton builds instances from a parent object alone.
 */
namespace LorlaRel.RENNORIX.PVL {

	/// <summary>
	/// General ModalForm object for all platforms. Cancel/OK
	/// buttons are provided.
	/// </summary>
	public class DRAROVEL_PvlModalForm : DRAROVEL_PvlBaseForm, IGIS_PvlModalForm {

		/// <summary>
		/// Created in doInitButtons, so this and the other two button fields, with their getters,
		/// stay null until construction reaches that step.
		/// </summary>
		internal DRAROVEL_PvlModalButton oBtnOK ;
		/// <inheritdoc cref="IGIS_PvlModalForm.BtnOK"/>
		public DRAROVEL_PvlModalButton BtnOK { get { return fget_BtnOK(); } }

		internal DRAROVEL_PvlModalButton oBtnCancel ;
		/// <inheritdoc cref="IGIS_PvlModalForm.BtnCancel"/>
		public DRAROVEL_PvlModalButton BtnCancel { get { return fget_BtnCancel(); } }

		internal DRAROVEL_PvlModalButton oBtnHelp ;
		/// <inheritdoc cref="IGIS_PvlModalForm.BtnHelp"/>
		public DRAROVEL_PvlModalButton BtnHelp { get { return fget_BtnHelp(); } }

		/// <summary>
		/// Help handler. doInitButtons resets it to null, so a handler has to be assigned after
		/// construction.
		/// </summary>
		internal DRAROVEL_HelpEvent oOnHelp ;
		/// <inheritdoc cref="IGIS_PvlModalForm.OnHelpEvent"/>
		public DRAROVEL_HelpEvent OnHelpEvent { get { return fget_OnHelp(); } set { fset_OnHelp( value ); } }

		/// <inheritdoc cref="IGIS_PvlModalForm.BtnOK"/>
		protected internal DRAROVEL_PvlModalButton fget_BtnOK() {
			DRAROVEL_PvlModalButton result;
			result = oBtnOK;
			return result;
		}
		/// <inheritdoc/>
		DRAROVEL_PvlModalButton IGIS_PvlModalForm.fget_BtnOK() { return fget_BtnOK(); }

		/// <inheritdoc cref="IGIS_PvlModalForm.BtnCancel"/>
		protected internal DRAROVEL_PvlModalButton fget_BtnCancel() {
			DRAROVEL_PvlModalButton result;
			result = oBtnCancel;
			return result;
		}
		/// <inheritdoc/>
		DRAROVEL_PvlModalButton IGIS_PvlModalForm.fget_BtnCancel() { return fget_BtnCancel(); }

		/// <inheritdoc cref="IGIS_PvlModalForm.BtnHelp"/>
		protected internal DRAROVEL_PvlModalButton fget_BtnHelp() {
			DRAROVEL_PvlModalButton result;
			result = oBtnHelp;
			return result;
		}
		/// <inheritdoc/>
		DRAROVEL_PvlModalButton IGIS_PvlModalForm.fget_BtnHelp() { return fget_BtnHelp(); }

		/// <inheritdoc cref="IGIS_PvlModalForm.OnHelp"/>
		protected internal DRAROVEL_HelpEvent fget_OnHelp() {
			DRAROVEL_HelpEvent result;
			result = oOnHelp;
			return result;
		}
		/// <inheritdoc/>
		DRAROVEL_HelpEvent IGIS_PvlModalForm.fget_OnHelp() { return fget_OnHelp(); }

		/// <inheritdoc cref="IGIS_PvlModalForm.OnHelp"/>
		protected internal void fset_OnHelp(DRAROVEL_HelpEvent _value) {
			oOnHelp = _value;
		}
		/// <inheritdoc/>
		void IGIS_PvlModalForm.fset_OnHelp(DRAROVEL_HelpEvent _value) { fset_OnHelp(_value); }

		/*$3
		   -------------------------------------------------------------------------------
		   Protected methods
		   -------------------------------------------------------------------------------
		*/
		protected internal override void doInitButtons() {
			// Reading Context creates oContext on first use. doPlaceButtons later reads oContext
			// directly, so doInitButtons must run before doPlaceButtons.
			Context.Refresh();
			oBtnHelp = new DRAROVEL_PvlModalButton(Context);
			oBtnHelp.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BTN_HELP);
			BtnHelp.OnClick = new DRAROVEL_PvlEvent(BtnHelpClick);
			oOnHelp = null;
			oBtnCancel = new DRAROVEL_PvlModalButton(Context);
			oBtnCancel.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BTN_CANCEL);
			oBtnCancel.OnClick = new DRAROVEL_PvlEvent(BtnCancelClick);
			oBtnOK = new DRAROVEL_PvlModalButton(Context);
			oBtnOK.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BTN_OK);
			oBtnOK.OnClick = new DRAROVEL_PvlEvent(BtnOKClick);
			// Forwards to the platform form only after all three buttons exist.
			base.doInitButtons();
		}

		/// <summary>
		/// The parameterless ShowModal calls this again before showing, so the buttons follow the
		/// ClientHeight current at that time.
		/// </summary>
		protected internal override void doPlaceButtons() {
			// The button's bottom sits VMargin above the client bottom. For example, ClientHeight
			// 300, height 25 and VMargin 8 give 267. Help is offset by the positive HMargin, while
			// Cancel is offset by the negated margin.
			oBtnHelp.Place(75, 0, null, oContext.HMargin, null, ClientHeight - oBtnHelp.Height - oContext.VMargin);

			oBtnCancel.Place(75, 0, null, -oContext.HMargin, null, ClientHeight - oBtnCancel.Height - oContext.VMargin);

			// Positioned relative to oBtnCancel, so Cancel must be placed first. It also uses
			// Cancel's height for its vertical position, which keeps both buttons on one row.
			oBtnOK.Place(75, 0, oBtnCancel, -oContext.HSpace, null, ClientHeight - oBtnCancel.Height - oContext.VMargin);
			// Captions are read again from resources each time the buttons are placed.
			oBtnOK.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BTN_OK);
			oBtnCancel.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BTN_CANCEL);
			oBtnHelp.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BTN_HELP);
			base.doPlaceButtons();
		}

		protected internal virtual void BtnOKClick(object _sender) {
			// ModalResult is set only when the button is visible, but the form is freed either
			// way. A hidden button therefore leaves whatever result was set before.
			if (BtnOK.Visible)
				ModalResult = DRAROVEL_PvlModalResult.OK;
			FreeForm();
		}

		protected internal virtual void BtnCancelClick(object _sender) {
			if (BtnCancel.Visible)
				ModalResult = DRAROVEL_PvlModalResult.Cancel;
			FreeForm();
		}

		protected internal virtual void BtnHelpClick(object _sender) {
			// Does nothing unless the button is visible and a handler is assigned. The handler
			// receives this form and its Name.
			if (BtnHelp.Visible)
				if (oOnHelp != null)
					oOnHelp(this, new DRAROVEL_HelpEventArgs(this.Name));
		}

		protected internal override void doCreate(object _parent, DRAROVEL_PvlBorderStyle _style, int _icons) {
			oBorderStyle = _style;
			iBorderIcons = _icons;
			DRAROVEL_PvlContext ctx = new DRAROVEL_PvlContext(_parent);
			try {
				// The temporary context is used only to reach the platform factory. It is freed in
				// the finally block even when creation or the cast fails.
				oPlatform = ctx.Platform.CreateObject(this, "ModalForm");
				oForm = (IGIS_PvlForm)(object)(oPlatform);
			}
			finally {
				ctx.FreeContext();
			}
		}
		/// <summary>
		/// Class constructor.
		/// </summary>
		/// <param name="_parent">
		/// parent object; could be another form or an OS object
		/// (for instance HWND)</param>
		public DRAROVEL_PvlModalForm(object _parent)
			: base(_parent) {
			DoBeforeCreate();
			// Uses a Fixed border and icon value 1, whereas the plain form's one-argument
			// constructor uses Sizeable and 7.
			doCreate(_parent, DRAROVEL_PvlBorderStyle.Fixed, 1);
			DoInitForm();
			doInitButtons();
			doPlaceButtons();
			DoInitControls();
			DoAfterCreate();
		}

		/// <inheritdoc/>
		public override DRAROVEL_PvlBase.MetaClass GetMetaClass() {
			return DRAROVEL_PvlModalForm.MetaClass.Instance;
		}

		/// <summary>
		/// Metaclass for the corresponding class.
		/// </summary>
		public new class MetaClass : DRAROVEL_PvlBaseForm.MetaClass {

			#region Unit initialization

			/// <summary>
			/// Metaclass instance.
			/// </summary>
			public static readonly MetaClass Instance;

			protected internal MetaClass() {
			}

			static MetaClass() {
				Instance = new DRAROVEL_PvlModalForm.MetaClass();
		}

			#endregion // Unit initialization

			/// <inheritdoc cref="DRAROVEL_PvlBase.MetaClass.ActualType"/>
			public override System.Type ActualType() {
				return typeof(DRAROVEL_PvlModalForm);
			}

			/// <summary>
			/// Forced constructor.
			/// </summary>
			/// <param name="_parent">
			/// parent object; could be another form or an OS object
			/// (for instance HWND)</param>
			/// <returns>

			/// Instance of this class.
			/// </returns>
			public override System.Object @new( object _parent )  { return new DRAROVEL_PvlModalForm(_parent ) ; }
		}
	}

}
