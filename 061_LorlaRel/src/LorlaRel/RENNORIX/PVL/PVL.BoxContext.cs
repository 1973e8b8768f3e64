namespace LorlaRel.RENNORIX.PVL {
	/// <summary>
	/// Base of every form in this layer. The properties hold no state of their own: nearly all of
	/// them forward to oForm, the platform window that a subclass builds in doCreate. Touching any
	/// forwarding member before doCreate has run will fail on a null oForm.
	/// </summary>
	public abstract class DRAROVEL_PvlBaseForm : DRAROVEL_PvlBase, IGIS_PvlForm {

		/// <inheritdoc cref="IGIS_PvlForm.Context"/>
		public DRAROVEL_PvlContext Context { get { return fget_Context(); } }

		/// <summary>
		/// Created lazily by fget_Context and kept for the life of the form. Until Context is read
		/// once, this stays null, so code that reads oContext directly must make sure Context was
		/// read first.
		/// </summary>
		internal DRAROVEL_PvlContext oContext;

		/// <summary>
		/// Kept here and not on the platform window, so BorderStyle and BorderIcons report what was
		/// passed to doCreate, not what the platform applied.
		/// </summary>
		internal DRAROVEL_PvlBorderStyle oBorderStyle;

		internal int iBorderIcons;

		/// <summary>
		/// The platform window, the same object as oPlatform viewed through IGIS_PvlForm. It is set
		/// in doCreate and cleared in doDestroy.
		/// </summary>
		internal IGIS_PvlForm oForm;

		internal DRAROVEL_PvlEvent oOnClose ;
		/// <inheritdoc cref="IGIS_PvlForm.OnClose"/>
		public DRAROVEL_PvlEvent OnClose { get { return oOnClose; } set { oOnClose = value; } }

		internal DRAROVEL_PvlEvent oOnShow ;
		/// <inheritdoc cref="IGIS_PvlForm.OnShow"/>
		public DRAROVEL_PvlEvent OnShow { get { return oOnShow; } set { oOnShow = value; } }

		/// <summary>
		/// Form name.
		/// </summary>
		public string Name { get { return fget_Name(); } set { fset_Name( value ); } }

		/// <summary>
		/// Form caption.
		/// </summary>
		public string Caption { get { return fget_Caption(); } set { fset_Caption( value ); } }

		/// <summary>
		/// True if the form stays on top.
		/// </summary>
		public bool StayOnTop { get { return fget_StayOnTop(); } set { fset_StayOnTop( value ); } }

		/// <summary>
		/// Left position of the form.
		/// </summary>
		public int Left { get { return fget_Left(); } set { fset_Left( value ); } }

		/// <summary>
		/// Top position of the form.
		/// </summary>
		public int Top { get { return fget_Top(); } set { fset_Top( value ); } }

		/// <summary>
		/// Height of the form.
		/// </summary>
		public int Height { get { return fget_Height(); } set { fset_Height( value ); } }

		/// <summary>
		/// Width of the form.
		/// </summary>
		public int Width { get { return fget_Width(); } set { fset_Width( value ); } }

		/// <summary>
		/// Client height of the form.
		/// </summary>
		public int ClientHeight { get { return fget_ClientHeight(); } set { fset_ClientHeight( value ); } }

		/// <summary>
		/// Client width of the form.
		/// </summary>
		public int ClientWidth { get { return fget_ClientWidth(); } set { fset_ClientWidth( value ); } }

		/// <summary>
		/// Minimal height of the form.
		/// </summary>
		public int MinHeight { get { return fget_MinHeight(); } set { fset_MinHeight( value ); } }

		/// <summary>
		/// Minimal width of the form.
		/// </summary>
		public int MinWidth { get { return fget_MinWidth(); } set { fset_MinWidth( value ); } }

		/// <summary>
		/// True if the form is in right-to-left mode.
		/// </summary>
		public bool RightToLeft { get { return fget_RightToLeft(); } }

		/// <summary>
		/// True if the form is visible.
		/// </summary>
		public bool Visible { get { return fget_Visible(); } }

		/// <summary>
		/// Pixels per inch of the form.
		/// </summary>
		public int PPI { get { return fget_PPI(); } }

		/// <summary>
		/// PPI correction factor.
		/// </summary>
		public float PPIFix { get { return fget_PPIFix(); } }

		/// <summary>
		/// Canvas scale of the form.
		/// </summary>
		public float CanvasScale { get { return fget_CanvasScale(); } }

		/// <summary>
		/// Border style of the form.
		/// </summary>
		public DRAROVEL_PvlBorderStyle BorderStyle { get { return fget_BorderStyle(); } }

		/// <summary>
		/// Border icons of the form.
		/// </summary>
		public int BorderIcons { get { return fget_BorderIcons(); } }

		/// <summary>
		/// Modal result of the form.
		/// </summary>
		public DRAROVEL_PvlModalResult ModalResult { get { return fget_ModalResult(); } set { fset_ModalResult( value ); } }

		/// <summary>
		/// Subclasses override this to build the platform window and set oForm, oBorderStyle and
		/// iBorderIcons. The base version does nothing, so a subclass that does not override it
		/// leaves oForm null.
		/// </summary>
		protected internal virtual void doCreate(object _parent, DRAROVEL_PvlBorderStyle _style, int _icons) {
		}

		/// <summary>
		/// Class constructor.
		/// </summary>
		/// <param name="_parent">
		/// parent object; could be another form or an OS object
		/// (for instance HWND)</param>
		/// <param name="_style">
		/// BorderStyle</param>
		/// <param name="_icons">
		/// BorderIcons</param>
		public DRAROVEL_PvlBaseForm( object _parent ,DRAROVEL_PvlBorderStyle _style,int _icons) {
		}

		/// <summary>
		/// Class constructor.
		/// </summary>
		/// <param name="_parent">
		/// parent object; could be another form or an OS object
		/// (for instance HWND)</param>
		public DRAROVEL_PvlBaseForm( object _parent ) {
		}

		/// <inheritdoc/>
		protected internal override void  doDestroy(){
			// The platform window is freed through the base reference. Afterwards oForm is
			// cleared, because it points to the same object and must not be used once that object
			// is freed.
			object obj;
			obj = (DRAROVEL_PvlBase)(oPlatform); LorlaRel.RTL.__Global.FreeObject( ref obj );

			oForm = null;

			// Runs last, so base cleanup happens after the platform window is gone.
			base.doDestroy();
		}

		protected internal virtual string fget_Name() {
			string result;
			result = oForm.fget_Name();
			return result;
		}
		/// <inheritdoc/>
		string IGIS_PvlForm.fget_Name() { return fget_Name(); }

		protected internal virtual void fset_Name(string _value){
			oForm.fset_Name(_value);
		}
		/// <inheritdoc/>
		void IGIS_PvlForm.fset_Name(string _value) { fset_Name(_value); }

		protected internal virtual string fget_Caption() {
			string result;
			result = oForm.fget_Caption();
			return result;
		}
		/// <inheritdoc/>
		string IGIS_PvlForm.fget_Caption() { return fget_Caption(); }

		protected internal virtual void fset_Caption(string _value){
			oForm.fset_Caption(_value);
		}
		/// <inheritdoc/>
		void IGIS_PvlForm.fset_Caption(string _value) { fset_Caption(_value); }

		internal bool fget_StayOnTop() {
			bool result;
			result = oForm.fget_StayOnTop();
			return result;
		}
		/// <inheritdoc/>
		bool IGIS_PvlForm.fget_StayOnTop() { return fget_StayOnTop(); }

		internal void fset_StayOnTop(bool _value){
			oForm.fset_StayOnTop(_value);
		}
		/// <inheritdoc/>
		void IGIS_PvlForm.fset_StayOnTop(bool _value) { fset_StayOnTop(_value); }

		internal int fget_Left() {
			int result;
			result = oForm.fget_Left();
			return result;
		}
		/// <inheritdoc/>
		int IGIS_PvlForm.fget_Left() { return fget_Left(); }

		internal void fset_Left(int _value){
			oForm.fset_Left(_value);
		}
		/// <inheritdoc/>
		void IGIS_PvlForm.fset_Left(int _value) { fset_Left(_value); }

		internal int fget_Top() {
			int result;
			result = oForm.fget_Top();
			return result;
		}
		/// <inheritdoc/>
		int IGIS_PvlForm.fget_Top() { return fget_Top(); }

		internal void fset_Top(int _value){
			oForm.fset_Top(_value);
		}
		/// <inheritdoc/>
		void IGIS_PvlForm.fset_Top(int _value) { fset_Top(_value); }

		internal int fget_Height() {
			int result;
			result = oForm.fget_Height();
			return result;
		}
		/// <inheritdoc/>
		int IGIS_PvlForm.fget_Height() { return fget_Height(); }

		internal void fset_Height(int _value){
			oForm.fset_Height(_value);
		}
		/// <inheritdoc/>
		void IGIS_PvlForm.fset_Height(int _value) { fset_Height(_value); }

		internal int fget_Width() {
			int result;
			result = oForm.fget_Width();
			return result;
		}
		/// <inheritdoc/>
		int IGIS_PvlForm.fget_Width() { return fget_Width(); }

		internal void fset_Width(int _value){
			oForm.fset_Width(_value);
		}
		/// <inheritdoc/>
		void IGIS_PvlForm.fset_Width(int _value) { fset_Width(_value); }

		protected internal virtual int fget_ClientHeight() {
			int result;
			result = oForm.fget_ClientHeight();
			return result;
		}
		/// <inheritdoc/>
		int IGIS_PvlForm.fget_ClientHeight() { return fget_ClientHeight(); }

		protected internal virtual void fset_ClientHeight(int _value){
			oForm.fset_ClientHeight(_value);
		}
		/// <inheritdoc/>
		void IGIS_PvlForm.fset_ClientHeight(int _value) { fset_ClientHeight(_value); }

		protected internal virtual int fget_ClientWidth() {
			int result;
			result = oForm.fget_ClientWidth();
			return result;
		}
		/// <inheritdoc/>
		int IGIS_PvlForm.fget_ClientWidth() { return fget_ClientWidth(); }

		protected internal virtual void fset_ClientWidth(int _value){
			oForm.fset_ClientWidth(_value);
		}
		/// <inheritdoc/>
		void IGIS_PvlForm.fset_ClientWidth(int _value) { fset_ClientWidth(_value); }

		internal int fget_MinHeight() {
			int result;
			result = oForm.fget_MinHeight();
			return result;
		}
		/// <inheritdoc/>
		int IGIS_PvlForm.fget_MinHeight() { return fget_MinHeight(); }

		internal void fset_MinHeight(int _value){
			oForm.fset_MinHeight(_value);
		}
		/// <inheritdoc/>
		void IGIS_PvlForm.fset_MinHeight(int _value) { fset_MinHeight(_value); }

		internal int fget_MinWidth() {
			int result;
			result = oForm.fget_MinWidth();
			return result;
		}
		/// <inheritdoc/>
		int IGIS_PvlForm.fget_MinWidth() { return fget_MinWidth(); }

		internal void fset_MinWidth(int _value){
			oForm.fset_MinWidth(_value);
		}
		/// <inheritdoc/>
		void IGIS_PvlForm.fset_MinWidth(int _value) { fset_MinWidth(_value); }

		protected internal virtual bool fget_RightToLeft() {
			bool result;
			result = oForm.fget_RightToLeft();
			return result;
		}
		/// <inheritdoc/>
		bool IGIS_PvlForm.fget_RightToLeft() { return fget_RightToLeft(); }

		internal bool fget_Visible() {
			bool result;
			result = oForm.fget_Visible();
			return result;
		}
		/// <inheritdoc/>
		bool IGIS_PvlForm.fget_Visible() { return fget_Visible(); }

		protected internal virtual int fget_PPI() {
			int result;
			result = oForm.fget_PPI();
			return result;
		}
		/// <inheritdoc/>
		int IGIS_PvlForm.fget_PPI() { return fget_PPI(); }

		protected internal virtual float fget_PPIFix() {
			float result;
			result = oForm.fget_PPIFix();
			return result;
		}
		/// <inheritdoc/>
		float IGIS_PvlForm.fget_PPIFix() { return fget_PPIFix(); }

		protected internal virtual float fget_CanvasScale() {
			float result;
			result = oForm.fget_CanvasScale();
			return result;
		}
		/// <inheritdoc/>
		float IGIS_PvlForm.fget_CanvasScale() { return fget_CanvasScale(); }

		/// <summary>
		/// The context is bound to this form, not to the parent, and is reused on every later read.
		/// </summary>
		internal DRAROVEL_PvlContext fget_Context() {
			if ( oContext == null )
				oContext = new DRAROVEL_PvlContext( this );
			DRAROVEL_PvlContext result;
			result = oContext;
			return result;
		}
		/// <inheritdoc/>
		DRAROVEL_PvlContext IGIS_PvlForm.fget_Context() { return fget_Context(); }

		internal DRAROVEL_PvlBorderStyle fget_BorderStyle() {
			DRAROVEL_PvlBorderStyle result;
			result = oBorderStyle;
			return result;
		}
		/// <inheritdoc/>
		DRAROVEL_PvlBorderStyle IGIS_PvlForm.fget_BorderStyle() { return fget_BorderStyle(); }

		internal int fget_BorderIcons() {
			int result;
			result = iBorderIcons;
			return result;
		}
		/// <inheritdoc/>
		int IGIS_PvlForm.fget_BorderIcons() { return fget_BorderIcons(); }

		internal DRAROVEL_PvlModalResult fget_ModalResult() {
			DRAROVEL_PvlModalResult result;
			result = oForm.fget_ModalResult();
			return result;
		}
		/// <inheritdoc/>
		DRAROVEL_PvlModalResult IGIS_PvlForm.fget_ModalResult() { return fget_ModalResult(); }

		internal void fset_ModalResult(DRAROVEL_PvlModalResult _value){
			oForm.fset_ModalResult(_value);
		}
		/// <inheritdoc/>
		void IGIS_PvlForm.fset_ModalResult(DRAROVEL_PvlModalResult _value) { fset_ModalResult(_value); }

		/*$3
		   -------------------------------------------------------------------------------
		   Protected methods
		   -------------------------------------------------------------------------------
		*/
		protected internal virtual void doUpdateGUI() {
			oForm.doUpdateGUI();
		}
		/// <inheritdoc cref="IGIS_PvlForm.doUpdateGUI"/>
		void IGIS_PvlForm.doUpdateGUI() { doUpdateGUI(); }


		protected internal virtual void doInitButtons() {
			oForm.doInitButtons();
		}
		/// <inheritdoc cref="IGIS_PvlForm.doInitButtons"/>
		void IGIS_PvlForm.doInitButtons() { doInitButtons(); }


		protected internal virtual void doPlaceButtons() {
			oForm.doPlaceButtons();
		}
		/// <inheritdoc cref="IGIS_PvlForm.doPlaceButtons"/>
		void IGIS_PvlForm.doPlaceButtons() { doPlaceButtons(); }

		protected internal virtual void doAfterPPIChanged() {
			oForm.doAfterPPIChanged();
		}
		/// <inheritdoc cref="IGIS_PvlForm.doAfterPPIChanged"/>
		void IGIS_PvlForm.doAfterPPIChanged() { doAfterPPIChanged(); }

		/// <summary>
		/// Empty hook that subclasses may override.
		/// </summary>
		public virtual void doShowForm(){}

		/// <inheritdoc cref="IGIS_PvlForm.LockWindow"/>
		public virtual void LockWindow() {
			oForm.LockWindow();
		}

		/// <inheritdoc cref="IGIS_PvlForm.UnlockWindow"/>
		public virtual void UnlockWindow() {
			oForm.UnlockWindow();
		}

		/// <summary>
		/// The hooks DoBeforeCreate through DoInitControls are empty here. Only the subclass
		/// constructors decide whether they run and in what order.
		/// </summary>
		protected internal virtual void DoBeforeCreate() {
		}

		protected internal virtual void DoAfterCreate() {
		}

		protected internal virtual void DoInitForm() {
		}

		protected internal virtual void DoInitControls() {
		}

		/// <summary>
		/// Reading Context here may create the context on first use.
		/// </summary>
		protected internal virtual void DoRedraw() {
			Context.Redraw();
		}
		/// <inheritdoc cref="IGIS_PvlForm.DoRedraw"/>
		void IGIS_PvlForm.DoRedraw() { DoRedraw(); }

		protected internal virtual void DoResize() {
		}
		/// <inheritdoc cref="IGIS_PvlForm.DoResize"/>
		void IGIS_PvlForm.DoResize() { DoResize(); }

		/// <inheritdoc cref="IGIS_PvlForm.Show"/>
		public void Show() {
			oForm.Show();
		}

		/// <inheritdoc cref="IGIS_PvlForm.Show"/>
		public void Show(bool _free) {
			oForm.Show(_free);
		}

		/// <inheritdoc cref="IGIS_PvlForm.Hide"/>
		public void Hide() {
			oForm.Hide();
		}

		/// <inheritdoc cref="IGIS_PvlForm.FreeForm"/>
		public void FreeForm() {
			oForm.FreeForm();
		}

		/// <inheritdoc cref="IGIS_PvlForm.ShowModal"/>
		public DRAROVEL_PvlModalResult ShowModal(System.Action<DRAROVEL_PvlModalResult> _proc, bool _free) {
			DRAROVEL_PvlModalResult res = DRAROVEL_PvlModalResult.None;
			System.Action<DRAROVEL_PvlModalResult> store_res = (_modal_result) =>
				{
					res = _modal_result;
				};
			DRAROVEL_PvlModalResult result;
			if ( _proc == null ) {
				oForm.ShowModal(store_res, _free);
				result = res;
			}
			else result = oForm.ShowModal(_proc, _free);
			return result;
		}

		public DRAROVEL_PvlModalResult ShowModal() {
			// Buttons are placed again just before showing, so their positions use the current
			// ClientHeight. Calling doPlaceButtons needs oForm and, in the modal form, the buttons
			// and oContext to exist already.
			doPlaceButtons();
			DRAROVEL_PvlModalResult result;
			// Passing true for _free hands the decision to free the form after closing over to the
			// platform window.
			result = ShowModal( null, true );
			return result;
		}

		/// <inheritdoc cref="IGIS_PvlForm.Close"/>
		public void Close() {
			oForm.Close();
		}

		/// <inheritdoc cref="IGIS_PvlForm.ProcessMessages"/>
		public void ProcessMessages() {
			oForm.ProcessMessages();
		}

		/// <inheritdoc/>
		public override DRAROVEL_PvlBase.MetaClass GetMetaClass() {
			return DRAROVEL_PvlBaseForm.MetaClass.Instance;
		}

		/// <summary>
		/// Metaclass for the corresponding class.
		/// </summary>
		public new class MetaClass : DRAROVEL_PvlBase.MetaClass {

			#region Unit initialization

			/// <summary>
			/// Metaclass instance.
			/// </summary>
			public static readonly MetaClass Instance;

			protected internal MetaClass() {
			}

			/// <summary>
			/// The static constructor builds the single instance. GetMetaClass returns this
			/// instance for every form of this exact type.
			/// </summary>
			static MetaClass() {
				Instance = new DRAROVEL_PvlBaseForm.MetaClass();
		}

			#endregion // Unit initialization

			/// <inheritdoc cref="DRAROVEL_PvlBase.MetaClass.ActualType"/>
			public override System.Type ActualType() {
				return typeof(DRAROVEL_PvlBaseForm);
			}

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
			public virtual System.Object @new( object _parent, DRAROVEL_PvlBorderStyle _style, int _icons ) { throw new System.Exception("abstract method") ;}

			/// <summary>
			/// Forced constructor.
			/// </summary>
			/// <param name="_parent">
			/// parent object; could be another form or an OS object
			/// (for instance HWND)</param>
			/// <returns>

			/// Instance of this class.
			/// </returns>
			public virtual System.Object @new( object _parent ) { throw new System.Exception("abstract method") ;}
		}
	}
}
