using System;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX.PVL {

	/// <summary>
	/// LorlaRel PvL preview panel.
	/// </summary>
	public class DRAROVEL_PvlPreviewPanel: DRAROVEL_PvlControl, IGIS_PvlPreviewPanel {

		/// <summary>
		/// Creates a native control.
		/// </summary>
		/// <param name="_context">the context</param>
		protected override internal void doCreate( DRAROVEL_PvlContext _context ) {
			// Must run before initControl, which sets Caption through the platform object created
			// here.
			oPlatform = _context.oPlatform.CreateObject( this, "PreviewPanel" );
		}

		/// <summary>
		/// Platform-specific control.
		/// </summary>
		internal new PVL.IGIS_PvlPreviewPanel PlatformControl {
			get {
				return (IGIS_PvlPreviewPanel)this.oPlatform;
			}
		}

		/// <summary>
		/// Initializes the control.
		/// </summary>
		protected override internal void initControl() {
			base.initControl();
			// The caption defaults to the class name; callers are expected to overwrite it.
			this.Caption = "DRAROVEL_PvlPreviewPanel";
		}

		#region IGIS_PvlPreviewPanel
		
		/// <summary>
		/// Overrides the base styling query so the answer comes from the native preview panel.
		/// </summary>
		protected override internal bool fget_IsStyled(){
            return PlatformControl.fget_IsStyled();
		}

		/// <summary>
		/// Every fget_/fset_ pair below forwards to the platform control and keeps no local state,
		/// so values read back are whatever the native control reports.
		/// </summary>
		string IGIS_PvlPreviewPanel.fget_Caption() {
			return PlatformControl.fget_Caption() ;
		}
		protected internal virtual string fget_Caption() {
			return PlatformControl.fget_Caption() ;
		}

		void IGIS_PvlPreviewPanel.fset_Caption( string _value ) {
			PlatformControl.fset_Caption( _value);
		}
		protected internal virtual void fset_Caption( string _value ) {
			PlatformControl.fset_Caption( _value );
		}

		int IGIS_PvlPreviewPanel.fget_FontSize() {
			return PlatformControl.fget_FontSize() ;
		}
		protected internal virtual int fget_FontSize() {
			return PlatformControl.fget_FontSize() ;
		}

		void IGIS_PvlPreviewPanel.fset_FontSize( int _value ) {
			PlatformControl.fset_FontSize( _value);
		}
		protected internal virtual void fset_FontSize( int _value ) {
			PlatformControl.fset_FontSize( _value );
		}

		DRAROVEL_FontStyle IGIS_PvlPreviewPanel.fget_FontStyle() {
			return PlatformControl.fget_FontStyle() ;
		}
		protected internal virtual DRAROVEL_FontStyle fget_FontStyle() {
			return PlatformControl.fget_FontStyle() ;
		}

		void IGIS_PvlPreviewPanel.fset_FontStyle( DRAROVEL_FontStyle _value ) {
			PlatformControl.fset_FontStyle( _value);
		}
		protected internal virtual void fset_FontStyle( DRAROVEL_FontStyle _value ) {
			PlatformControl.fset_FontStyle( _value );
		}

		string IGIS_PvlPreviewPanel.fget_FontFamily() {
			return PlatformControl.fget_FontFamily() ;
		}
		protected internal virtual string fget_FontFamily() {
			return PlatformControl.fget_FontFamily() ;
		}

		void IGIS_PvlPreviewPanel.fset_FontFamily( string _value ) {
			PlatformControl.fset_FontFamily( _value);
		}
		protected internal virtual void fset_FontFamily( string _value ) {
			PlatformControl.fset_FontFamily( _value );
		}

		bool IGIS_PvlPreviewPanel.fget_Border() {
			return PlatformControl.fget_Border() ;
		}
		protected internal virtual bool fget_Border() {
			return PlatformControl.fget_Border() ;
		}

		void IGIS_PvlPreviewPanel.fset_Border( bool _value ) {
			PlatformControl.fset_Border( _value);
		}
		protected internal virtual void fset_Border( bool _value ) {
			PlatformControl.fset_Border( _value );
		}

		/// <summary>
		/// The bitmap object is handed to the platform control as is; this wrapper does not copy or
		/// dispose it.
		/// </summary>
		DRAROVEL_Bitmap IGIS_PvlPreviewPanel.fget_Bitmap() {
			return PlatformControl.fget_Bitmap() ;
		}
		protected internal virtual DRAROVEL_Bitmap fget_Bitmap() {
			return PlatformControl.fget_Bitmap() ;
		}

		void IGIS_PvlPreviewPanel.fset_Bitmap( DRAROVEL_Bitmap _value ) {
			PlatformControl.fset_Bitmap( _value);
		}
		protected internal virtual void fset_Bitmap( DRAROVEL_Bitmap _value ) {
			PlatformControl.fset_Bitmap( _value );
		}

		DRAROVEL_Color IGIS_PvlPreviewPanel.fget_Color() {
			return PlatformControl.fget_Color() ;
		}
		protected internal virtual DRAROVEL_Color fget_Color() {
			return PlatformControl.fget_Color() ;
		}

		void IGIS_PvlPreviewPanel.fset_Color( DRAROVEL_Color _value ) {
			PlatformControl.fset_Color( _value);
		}
		protected internal virtual void fset_Color( DRAROVEL_Color _value ) {
			PlatformControl.fset_Color( _value );
		}

		/// <summary>
		/// Read-only: there is no setter, because the value comes from the current theme.
		/// </summary>
		DRAROVEL_Color IGIS_PvlPreviewPanel.fget_StyledAreaColor() {
			return PlatformControl.fget_StyledAreaColor() ;
		}
		protected internal DRAROVEL_Color fget_StyledAreaColor() {
			return PlatformControl.fget_StyledAreaColor() ;
		}

		#endregion

		/// <summary>
		/// Forces repaint.
		/// </summary>

		public virtual void Invalidate() {
			// Asks the native control to repaint, for example after the bitmap or colour changed.
			PlatformControl.Invalidate();
		}


		/// <summary>
		/// If true, border is displayed.
		/// </summary>
		public bool Border {
			get { return fget_Border(); }
			set { fset_Border( value ); }
		}

		/// <summary>
		/// Panel caption.
		/// </summary>
		public string Caption {
			get { return fget_Caption(); }
			set { fset_Caption( value ); }
		}

		/// <summary>
		/// Caption font style.
		/// </summary>
		public DRAROVEL_FontStyle FontStyle {
			get { return fget_FontStyle(); }
			set { fset_FontStyle( value ); }
		}

		/// <summary>
		/// Caption font size.
		/// </summary>
		public int FontSize {
			get { return fget_FontSize(); }
			set { fset_FontSize( value ); }
		}

		/// <summary>
		/// Caption font family.
		/// </summary>
		public string FontFamily {
			get { return fget_FontFamily(); }
			set { fset_FontFamily( value ); }
		}

		/// <summary>
		/// Bitmap background.
		/// </summary>
		public DRAROVEL_Bitmap Bitmap {
			get { return fget_Bitmap(); }
			set { fset_Bitmap( value ); }
		}

		/// <summary>
		/// Background color.
		/// </summary>
		public DRAROVEL_Color Color {
			get { return fget_Color(); }
			set { fset_Color( value ); }
		}

		/// <summary>
        /// Returns value of control.StyledAreaColor if possible, otherwise defaults in current theme mode.
        /// </summary>
        /// <example>
        /// if( !dummy.IsStyled ) dummy.Color = dummy.StyledAreaColor;
        /// </example>
		public DRAROVEL_Color StyledAreaColor {
			// Per the example above, useful to give an unstyled panel the colour a styled one
			// would have.
			get { return fget_StyledAreaColor(); }
		}

		/// <summary>
		/// Create control.
		/// </summary>
		/// <param name="_context">context from which this control will be one of two children</param>
		public DRAROVEL_PvlPreviewPanel( DRAROVEL_PvlContext _context ):base( _context )
		{
		}

	
		/// <summary>
		/// Class info.
		/// </summary>
		new public class MetaClass : PVL.DRAROVEL_PvlControl.MetaClass {
			
			/// <summary>
			/// Class instance.
			/// </summary>
			public new static readonly MetaClass Instance = new MetaClass();

			/// <summary>
			/// Creates class info.
			/// </summary>
			protected internal MetaClass() {
			}

			/// <summary>
			/// Unambiguous type name.
			/// </summary>
			/// <returns>Type</returns>
			public override Type ActualType() {
				return typeof(DRAROVEL_PvlPreviewPanel);
			}

			/// <summary>
            /// Create new control.
            /// </summary>
            /// <param name="_context">context from which this control will be one of two children</param>
            /// <returns>Control</returns>
			public object @new( DRAROVEL_PvlContext _context ) {
				return new DRAROVEL_PvlPreviewPanel( _context );
			}
		}

		/// <summary>
		/// Returns the shared singleton so code that builds controls by class info gets a preview
		/// panel.
		/// </summary>
		public override DRAROVEL_PvlControl.MetaClass GetMetaClass() {
			return DRAROVEL_PvlPreviewPanel.MetaClass.Instance;
		}

	} // class DRAROVEL_PvlPreviewPanel
}
