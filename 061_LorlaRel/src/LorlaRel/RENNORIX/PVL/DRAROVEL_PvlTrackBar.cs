using System;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX.PVL {

	/// <summary>
	/// LorlaRel PvL track bar.
	/// </summary>
	public class DRAROVEL_PvlTrackBar: DRAROVEL_PvlControl, IGIS_PvlTrackBar {

		/// <summary>
		/// Creates a native control.
		/// </summary>
		/// <param name="_context">the context</param>
		protected override internal void doCreate( DRAROVEL_PvlContext _context ) {
			// The key "TrackBar" selects the native slider; PlatformControl then casts the result
			// to IGIS_PvlTrackBar.
			oPlatform = _context.oPlatform.CreateObject( this, "TrackBar" );
		}

		/// <summary>
		/// Platform-specific control.
		/// </summary>
		internal new PVL.IGIS_PvlTrackBar PlatformControl {
			get {
				return (IGIS_PvlTrackBar)this.oPlatform;
			}
		}

		#region IGIS_PvlTrackBar

		/// <summary>
		/// The getters and setters below forward to the native slider; this wrapper neither clamps
		/// Position between Minimum and Maximum nor checks that Minimum is not above Maximum,
		/// leaving that to the platform control.
		/// </summary>
		int IGIS_PvlTrackBar.fget_Minimum() {
            return PlatformControl.fget_Minimum();
		}
		protected internal int fget_Minimum() {
            return PlatformControl.fget_Minimum();
		}

		void IGIS_PvlTrackBar.fset_Minimum( int _value ) {
			PlatformControl.fset_Minimum( (int)(_value ));
		}
		protected internal void fset_Minimum( int _value ) {
            PlatformControl.fset_Minimum( (int)(_value ));
		}

		int IGIS_PvlTrackBar.fget_Maximum() {
			return PlatformControl.fget_Maximum() ;
		}
		protected internal int fget_Maximum() {
            return PlatformControl.fget_Maximum();
		}

		void IGIS_PvlTrackBar.fset_Maximum( int _value ) {
			PlatformControl.fset_Maximum( (int)(_value ));
		}
		protected internal void fset_Maximum( int _value ) {
            PlatformControl.fset_Maximum((int)(_value));
		}

        int IGIS_PvlTrackBar.fget_Position()
        {
            return PlatformControl.fget_Position();
        }
        protected internal int fget_Position()
        {
            return PlatformControl.fget_Position();
        }

		void IGIS_PvlTrackBar.fset_Position( int _value ) {
			PlatformControl.fset_Position( (int)(_value ));
		}
		protected internal void fset_Position( int _value ) {
            PlatformControl.fset_Position((int)(_value));
		}

		/// <summary>
		/// The change handler is stored only on the platform control, so it is lost if the platform
		/// object is recreated.
		/// </summary>
		DRAROVEL_PvlEvent IGIS_PvlTrackBar.fget_OnChange() {
			return PlatformControl.fget_OnChange() ;
		}
		protected internal DRAROVEL_PvlEvent fget_OnChange() {
			return PlatformControl.fget_OnChange() ;
		}

		void IGIS_PvlTrackBar.fset_OnChange( DRAROVEL_PvlEvent _value ) {
			PlatformControl.fset_OnChange( _value);
		}
		protected internal void fset_OnChange( DRAROVEL_PvlEvent _value ) {
			PlatformControl.fset_OnChange( _value );
		}

		#endregion

		/// <summary>
		/// Minimum.
		/// </summary>
		public int Minimum {
			get { return fget_Minimum(); }
			set { fset_Minimum( value ); }
		}

		/// <summary>
		/// Maximum.
		/// </summary>
		public int Maximum {
			get { return fget_Maximum(); }
			set { fset_Maximum( value ); }
		}

		/// <summary>
		/// Current position.
		/// </summary>
		public int Position {
			// Whether setting Position raises OnChange depends on the platform control.
			get { return fget_Position(); }
			set { fset_Position( value ); }
		}

        /// <summary>
        /// Action to perform when position of the thumb changes.
        /// </summary>
        public DRAROVEL_PvlEvent OnChange
        {
			get { return fget_OnChange(); }
			set { fset_OnChange( value ); }
		}

		/// <summary>
		/// Create control.
		/// </summary>
		/// <param name="_context">context from which this control will be one of two children</param>
        public DRAROVEL_PvlTrackBar( DRAROVEL_PvlContext _context ):base( _context )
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
				return typeof(DRAROVEL_PvlTrackBar);
			}

			/// <summary>
            /// Create new control.
            /// </summary>
            /// <param name="_context">context from which this control will be one of two childrens</param>
            /// <returns>Control</returns>
			public object @new( DRAROVEL_PvlContext _context ) {
				return new DRAROVEL_PvlTrackBar( _context );
			}
		}

		/// <summary>
		/// Returns the shared singleton so code that builds controls by class info gets a track
		/// bar.
		/// </summary>
		public override DRAROVEL_PvlControl.MetaClass GetMetaClass() {
			return DRAROVEL_PvlTrackBar.MetaClass.Instance;
		}

	} // class DRAROVEL_PvlTrackBar
}
