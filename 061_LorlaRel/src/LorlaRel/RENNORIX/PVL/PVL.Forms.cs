namespace LorlaRel.RENNORIX.PVL {

	/// <summary>
	/// Simple form without Cancel/OK buttons.
	/// </summary>
	public class DRAROVEL_PvlForm : DRAROVEL_PvlBaseForm {

		/// <summary>
		/// Stores the style and icons before creating the platform object, since that object
		/// receives this form and may read BorderStyle and BorderIcons while it is being created.
		/// </summary>
		protected internal override void doCreate(object _parent, DRAROVEL_PvlBorderStyle _style, int _icons) {
			oBorderStyle = _style;
			iBorderIcons = _icons;

			// A temporary context on the parent is used only to reach the platform factory. It is
			// freed even if CreateObject throws.
			DRAROVEL_PvlContext ctx = new DRAROVEL_PvlContext(_parent);
			try {
				oPlatform = ctx.Platform.CreateObject(this, "Form");
			}
			finally {
				ctx.FreeContext();
			}
			oForm = (IGIS_PvlForm)(object)(oPlatform);
		}

		/// <inheritdoc cref="DRAROVEL_PvlForm" />
		/// <param name="_parent">
		/// parent object; could be another form or an OS object
		/// (for instance HWND)</param>
		public DRAROVEL_PvlForm(object _parent)
			: base(_parent) {
			// Defaults are a sizeable border and icon mask 7. The steps run in this order: create
			// the window, initialise the form, create the buttons, place them, then add the
			// controls.
			doCreate(_parent, DRAROVEL_PvlBorderStyle.Sizeable, 7);
			DoInitForm();
			doInitButtons();
			doPlaceButtons();
			DoInitControls();
		}

		/// <param name="_parent">

		/// parent object; could be another form or an OS object
		/// (for instance HWND)</param>
		/// <param name="_style">
		/// BorderStyle</param>
		/// <param name="_icons">
		/// BorderIcons
		/// </param>
		public DRAROVEL_PvlForm(object _parent, DRAROVEL_PvlBorderStyle _style, int _icons)
			: base(_parent, _style, _icons) {
			doCreate(_parent, _style, _icons);
			DoInitForm();
			doInitButtons();
			doPlaceButtons();
			DoInitControls();
		}

		/// <inheritdoc/>
		public override DRAROVEL_PvlBase.MetaClass GetMetaClass() {
			return DRAROVEL_PvlForm.MetaClass.Instance;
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
				Instance = new DRAROVEL_PvlForm.MetaClass();
		}

			#endregion // Unit initialization

			/// <inheritdoc cref="DRAROVEL_PvlBase.MetaClass.ActualType"/>
			public override System.Type ActualType() {
				return typeof(DRAROVEL_PvlForm);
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
			public override System.Object @new( object _parent )  { return new DRAROVEL_PvlForm(_parent ) ; }

			/// <summary>
			/// Forced constructor.
			/// </summary>
			/// <param name="_parent">
			/// parent object; could be another form or an OS object
			/// (for instance HWND)</param>
			/// <param name="_style">
			/// BorderStyle</param>
			/// <param name="_icons">
			/// BorderIcons</param>
			/// <returns>

			/// Instance of this class.
			/// </returns>
			public override System.Object @new( object _parent, DRAROVEL_PvlBorderStyle _style, int _icons )  { return new DRAROVEL_PvlForm(_parent,  _style,  _icons ) ; }
		}
	}
}
