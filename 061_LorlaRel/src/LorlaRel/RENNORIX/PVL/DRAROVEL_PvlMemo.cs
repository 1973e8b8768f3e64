/*
 * Wraps a text control supplied by the platform, with text, selection, cursor position, word wrap,
 * editability and key events. doCreate asks the context's platform for kind "Memo", and
 * PlatformControl casts oPlatform to IGIS_PvlMemo. Each feature runs from a public property to a
 * protected internal fget_/fset_ accessor to a platform call, and the explicit IGIS_PvlMemo
 * members call the same accessors. initControl calls the base initialisation first and then clears
 * the text through that same path. None of the accessors is virtual, so a subclass cannot reroute
 * them the way DRAROVEL_PvlComboEdit does for the combo box.
 */
namespace LorlaRel.RENNORIX.PVL {
	/// <summary>
	/// Memo control of LorlaRel PascalVCL Library.
	/// </summary>
	public class DRAROVEL_PvlMemo : DRAROVEL_PvlControl , IGIS_PvlMemo {

		internal IGIS_PvlMemo PlatformControl {
			get {
				// The cast uses 'as' on every read, so a platform object that is not an
				// IGIS_PvlMemo gives null, and the forwarding call then throws
				// NullReferenceException.
				return oPlatform as IGIS_PvlMemo ;
			}
		}

		#region INTERNAL

		protected internal override void doCreate ( DRAROVEL_PvlContext _context ) {
			// The kind string chosen here decides which platform object PlatformControl later
			// casts, and every other member depends on it.
			oPlatform = _context.oPlatform.CreateObject( this, "Memo" ) ;
		}

		protected internal override void initControl(
		) {
			// The base initialisation runs first. Text is then set to an empty string, which goes
			// through fset_Text to the platform object, so this text write comes after anything
			// the base does.
			base.initControl(); 
		
			Text = "";
		}

		protected internal System.Drawing.Point fget_CursorPos(
			)
		{
			// The Point is passed unchanged in both directions, and its coordinate meaning is
			// defined by the platform object.
			return PlatformControl.fget_CursorPos() ;
		}

		System.Drawing.Point IGIS_PvlMemo.fget_CursorPos(
			)
		{
			return fget_CursorPos() ;
		}

		protected internal void fset_CursorPos(
			System.Drawing.Point _value
			)
		{
			PlatformControl.fset_CursorPos( _value) ;
		}

		void IGIS_PvlMemo.fset_CursorPos(
			System.Drawing.Point _value
			)
		{
			fset_CursorPos( _value) ;
		}
		protected internal string fget_Text(
			)
		{
			// Both the Text property and initControl reach the platform through this accessor.
			return PlatformControl.fget_Text() ;
		}

		string IGIS_PvlMemo.fget_Text(
			)
		{
			return fget_Text() ;
		}

		protected internal void fset_Text(
			string _value
			)
		{
			PlatformControl.fset_Text( _value) ;
		}

		void IGIS_PvlMemo.fset_Text(
			string _value
			)
		{
			fset_Text( _value) ;
		}

		protected internal int fget_FontSize(
			)
		{
			return PlatformControl.fget_FontSize() ;
		}

		int IGIS_PvlMemo.fget_FontSize(
			)
		{
			return fget_FontSize() ;
		}

		protected internal void fset_FontSize(
			int _value
			)
		{
			PlatformControl.fset_FontSize( _value) ;
		}

		void IGIS_PvlMemo.fset_FontSize(
			int _value
			)
		{
			fset_FontSize( _value) ;
		}

		protected internal DRAROVEL_FontStyle fget_FontStyle(
			)
		{
			return PlatformControl.fget_FontStyle() ;
		}

		DRAROVEL_FontStyle IGIS_PvlMemo.fget_FontStyle(
			)
		{
			return fget_FontStyle() ;
		}

		protected internal void fset_FontStyle(
			DRAROVEL_FontStyle _value
			)
		{
			PlatformControl.fset_FontStyle( _value) ;
		}

		void IGIS_PvlMemo.fset_FontStyle(
			DRAROVEL_FontStyle _value
			)
		{
			fset_FontStyle( _value) ;
		}

		protected internal string fget_FontFamily(
			)
		{
			return PlatformControl.fget_FontFamily() ;
		}

		string IGIS_PvlMemo.fget_FontFamily(
			)
		{
			return fget_FontFamily() ;
		}

		protected internal void fset_FontFamily(
			string _value
			)
		{
			PlatformControl.fset_FontFamily( _value) ;
		}

		void IGIS_PvlMemo.fset_FontFamily(
			string _value
			)
		{
			fset_FontFamily( _value) ;
		}
		
		protected internal int fget_SelectionStart(
			)
		{
			// Start and length are separate platform calls with no combined setter. Setting a
			// selection therefore takes two calls, and this class does not check that they stay
			// within the text.
			return PlatformControl.fget_SelectionStart() ;
		}

		int IGIS_PvlMemo.fget_SelectionStart(
			)
		{
			return fget_SelectionStart() ;
		}

		protected internal void fset_SelectionStart(
			int _value
			)
		{
			PlatformControl.fset_SelectionStart( _value) ;
		}

		void IGIS_PvlMemo.fset_SelectionStart(
			int _value
			)
		{
			fset_SelectionStart( _value) ;
		}
		
		protected internal int fget_SelectionLength(
			)
		{
			return PlatformControl.fget_SelectionLength() ;
		}

		int IGIS_PvlMemo.fget_SelectionLength(
			)
		{
			return fget_SelectionLength() ;
		}

		protected internal void fset_SelectionLength(
			int _value
			)
		{
			PlatformControl.fset_SelectionLength( _value) ;
		}

		void IGIS_PvlMemo.fset_SelectionLength(
			int _value
			)
		{
			fset_SelectionLength( _value) ;
		}
		
		protected internal string fget_SelectedText(
			)
		{
			// Read-only, since no setter exists here; the value is whatever the platform reports
			// for the current selection.
			return PlatformControl.fget_SelectedText() ;
		}

		string IGIS_PvlMemo.fget_SelectedText(
			)
		{
			return fget_SelectedText() ;
		}
		
		protected internal bool fget_WordWrap(
			)
		{
			return PlatformControl.fget_WordWrap() ;
		}

		bool IGIS_PvlMemo.fget_WordWrap(
			)
		{
			return fget_WordWrap() ;
		}

		protected internal void fset_WordWrap(
			bool _value
			)
		{
			PlatformControl.fset_WordWrap( _value) ;
		}

		void IGIS_PvlMemo.fset_WordWrap(
			bool _value
			)
		{
			fset_WordWrap( _value) ;
		}
		
		protected internal bool fget_Editable(
			)
		{
			// Editable is only forwarded. This class itself does not block Text, Clear or
			// AppendText when it is false.
			return PlatformControl.fget_Editable() ;
		}

		bool IGIS_PvlMemo.fget_Editable(
			)
		{
			return fget_Editable() ;
		}

		protected internal void fset_Editable(
			bool _value
			)
		{
			PlatformControl.fset_Editable( _value) ;
		}

		void IGIS_PvlMemo.fset_Editable(
			bool _value
			)
		{
			fset_Editable( _value) ;
		}
		
		protected internal DRAROVEL_PvlEvent fget_OnChange(
			)
		{
			return PlatformControl.fget_OnChange() ;
		}

		DRAROVEL_PvlEvent IGIS_PvlMemo.fget_OnChange(
			)
		{
			return fget_OnChange() ;
		}

		protected internal void fset_OnChange(
			DRAROVEL_PvlEvent _value
			)
		{
			PlatformControl.fset_OnChange( _value) ;
		}

		void IGIS_PvlMemo.fset_OnChange(
			DRAROVEL_PvlEvent _value
			)
		{
			fset_OnChange( _value) ;
		}
		
		protected internal DRAROVEL_PvlKeyEvent fget_OnKeyDown(
			)
		{
			// OnKeyDown takes a DRAROVEL_PvlKeyEvent while OnKeyPress takes a
			// DRAROVEL_PvlKeyPressEvent. Both handlers are held by the platform object, not in
			// fields here.
			return PlatformControl.fget_OnKeyDown() ;
		}

		DRAROVEL_PvlKeyEvent IGIS_PvlMemo.fget_OnKeyDown(
			)
		{
			return fget_OnKeyDown() ;
		}

		protected internal void fset_OnKeyDown(
			DRAROVEL_PvlKeyEvent _value
			)
		{
			PlatformControl.fset_OnKeyDown( _value) ;
		}

		void IGIS_PvlMemo.fset_OnKeyDown(
			DRAROVEL_PvlKeyEvent _value
			)
		{
			fset_OnKeyDown( _value) ;
		}
		
		protected internal DRAROVEL_PvlKeyPressEvent fget_OnKeyPress(
			)
		{
			return PlatformControl.fget_OnKeyPress() ;
		}

		DRAROVEL_PvlKeyPressEvent IGIS_PvlMemo.fget_OnKeyPress(
			)
		{
			return fget_OnKeyPress() ;
		}

		protected internal void fset_OnKeyPress(
			DRAROVEL_PvlKeyPressEvent _value
			)
		{
			PlatformControl.fset_OnKeyPress( _value) ;
		}

		void IGIS_PvlMemo.fset_OnKeyPress(
			DRAROVEL_PvlKeyPressEvent _value
			)
		{
			fset_OnKeyPress( _value) ;
		}

		#endregion

		#region PUBLIC

		public void SetFontAlarm(
			)
		{
			// These only forward, so the alarm and default fonts are decided by the platform
			// object. Unlike DRAROVEL_PvlComboEdit, there are no background setters here.
			PlatformControl.SetFontAlarm() ;
		}
		
		public void SetFontDefault(
			)
		{
			PlatformControl.SetFontDefault() ;
		}
		
		public void Clear(
			)
		{
			// Clear, AppendText and AppendLine change the text through the platform object
			// directly, not through fset_Text.
			PlatformControl.Clear() ;
		}
		
		public void AppendText(
			string _value
			)
		{
			PlatformControl.AppendText( _value) ;
		}
		
		public void AppendLine(
			string _value
			)
		{
			// Any line separator is added by the platform object; nothing is appended to _value
			// here.
			PlatformControl.AppendLine( _value) ;
		}		

		#endregion	

		///<summary> 
		/// Get/set text block initial position
		///</summary> 
		public System.Drawing.Point CursorPos
		{ 
			get {
					return fget_CursorPos() ;
				}

			set {
					fset_CursorPos( value) ;
				}
		}

		///<summary> 
		/// Get/set text
		///</summary> 
		public string Text
		{ 
			get {
					return fget_Text() ;
				}

			set {
					fset_Text( value) ;
				}
		}

		///<summary> 
		/// Get/set start of selection
		///</summary> 
		public int SelectionStart
		{ 
			get {
					return fget_SelectionStart() ;
				}

			set {
					fset_SelectionStart( value) ;
				}
		}
		
		///<summary> 
		/// Get/set length of selection
		///</summary> 
		public int SelectionLength
		{ 
			get {
					return fget_SelectionLength() ;
				}

			set {
					fset_SelectionLength( value) ;
				}
		}
		
		///<summary> 
		/// Get selected Text
		///</summary> 
		public string SelectedText
		{ 
			get {
					return fget_SelectedText() ;
				}
		}
		
		public bool WordWrap
		{ 
			get {
					// WordWrap and Editable have no summary but follow the same property, accessor
					// and platform path as the others.
					return fget_WordWrap() ;
				}

			set {
					fset_WordWrap( value) ;
				}
		}
		
		public bool Editable
		{ 
			get {
					return fget_Editable() ;
				}

			set {
					fset_Editable( value) ;
				}
		}
		
		///<summary> 
		/// OnChange delegate declaration.
		///</summary> 
		public DRAROVEL_PvlEvent OnChange 
		{ 
			get {
					return fget_OnChange() ;
				}

			set {
					fset_OnChange( value) ;
				}
		}
		
		///<summary> 
		/// OnKeyDown delegate declaration.
		///</summary> 
		public DRAROVEL_PvlKeyEvent OnKeyDown
		{ 
			get {
					return fget_OnKeyDown() ;
				}

			set {
					fset_OnKeyDown( value) ;
				}
		}
		
		///<summary> 
		/// OnKeyPress delegate declaration.
		///</summary> 
		public DRAROVEL_PvlKeyPressEvent OnKeyPress
		{ 
			get {
					return fget_OnKeyPress() ;
				}

			set {
					fset_OnKeyPress( value) ;
				}
		}


		/// <summary>
		/// Standard constructor.
		/// </summary>
		/// <param name="_context">
		/// context
		/// </param>
		public DRAROVEL_PvlMemo( DRAROVEL_PvlContext _context ) : base ( _context ) {			
		}

		public override DRAROVEL_PvlControl.MetaClass GetMetaClass(
		)
		{
			// Returns this class's own singleton, so code that holds a DRAROVEL_PvlControl gets
			// the Memo descriptor.
			return DRAROVEL_PvlMemo.MetaClass.Instance;
		}

        /// <summary>
        /// Describes DRAROVEL_PvlMemo to code that works with DRAROVEL_PvlControl.MetaClass. Instance hides
        /// the base field, so the class it is read through decides which descriptor you get.
        /// </summary>
        public class MetaClass : DRAROVEL_PvlControl.MetaClass
        {
			public new static readonly MetaClass Instance ;
			
			static MetaClass(
			)
			{
				// Runs once, before Instance is first read, so every caller shares this single
				// descriptor.
				Instance = new DRAROVEL_PvlMemo.MetaClass() ;
			}
			
			/// <summary>
			/// Protected internal, so code outside the assembly that is not a subclass cannot
			/// create descriptors and must read Instance.
			/// </summary>
			protected internal MetaClass(
			)
			{
			}

			public override System.Type ActualType(
			)
			{
				// Overridden, so the Memo type is reported even through a
				// DRAROVEL_PvlControl.MetaClass reference.
				return typeof( DRAROVEL_PvlMemo) ;
			}

			/// <summary>
			/// Not an override. This is reachable only through a DRAROVEL_PvlMemo.MetaClass reference.
			/// </summary>
			public object @new(
				DRAROVEL_PvlContext _context
			)
			{
				return new DRAROVEL_PvlMemo( _context ) ;
			}
        }		
	}
}
