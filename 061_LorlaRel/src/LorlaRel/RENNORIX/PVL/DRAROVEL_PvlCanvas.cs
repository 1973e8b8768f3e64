using System;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX.PVL {

	/// <summary>
	/// LorlaRel PvL canvas.
	/// </summary>
	public class DRAROVEL_PvlCanvas: DRAROVEL_PvlControl, IGIS_PvlCanvas {

		/// <summary>
		/// Creates a native control.
		/// </summary>
		/// <param name="_context">the context</param>
		protected override internal void doCreate( DRAROVEL_PvlContext _context ) {
			// The string key picks the platform implementation; PlatformControl casts the result,
			// so the platform must return an object implementing IGIS_PvlCanvas.
			oPlatform = _context.oPlatform.CreateObject( this, "Canvas" );
		}

		/// <summary>
		/// Platform-specific control.
		/// </summary>
		internal new PVL.IGIS_PvlCanvas PlatformControl {
			get {
				// A direct cast, so a platform object of the wrong type throws
				// InvalidCastException on first use rather than yielding null.
				return (IGIS_PvlCanvas)this.oPlatform;
			}
		}

		/// <summary>
		/// Initializes the control.
		/// </summary>
		protected override internal void initControl() {
			// Adds nothing to the base setup; the render handler is assigned later by the caller.
			base.initControl();
		}

		#region IGIS_PvlCanvas

		/// <summary>
		/// The explicit interface member and the protected one both go to the platform control, so
		/// this wrapper keeps no copy of the handler.
		/// </summary>
		DRAROVEL_PvlRendererEvent IGIS_PvlCanvas.fget_OnRender() {
			return PlatformControl.fget_OnRender();
		}
		protected internal DRAROVEL_PvlRendererEvent fget_OnRender() {
			return PlatformControl.fget_OnRender() ;
		}

		void IGIS_PvlCanvas.fset_OnRender( DRAROVEL_PvlRendererEvent _value ) {
			PlatformControl.fset_OnRender( _value);
		}
		protected internal void fset_OnRender( DRAROVEL_PvlRendererEvent _value ) {
			PlatformControl.fset_OnRender( _value );
		}

		#endregion

		/// <summary>
        /// Action to perform when canvas will requore rendering.
		/// </summary>
		public DRAROVEL_PvlRendererEvent OnRender {
			// Reads and writes go straight to the platform control, so the handler is only
			// available after doCreate has run.
			get { return fget_OnRender(); }
			set { fset_OnRender( value ); }
		}

		/// <summary>
        /// Create control.
		/// </summary>
		/// <param name="_context">context from which this control will be one of two childrens</param>
        public DRAROVEL_PvlCanvas( DRAROVEL_PvlContext _context ):base( _context )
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
				return typeof(DRAROVEL_PvlCanvas);
			}

			/// <summary>
            /// Create new control.
            /// </summary>
            /// <param name="_context">context from which this control will be one of two childrens</param>
            /// <returns>Control</returns>
			public object @new( DRAROVEL_PvlContext _context ) {
				return new DRAROVEL_PvlCanvas( _context );
			}
		}

		/// <summary>
		/// Returns the shared singleton so code that builds controls by class info gets a canvas.
		/// </summary>
		public override DRAROVEL_PvlControl.MetaClass GetMetaClass() {
			return DRAROVEL_PvlCanvas.MetaClass.Instance;
		}

	} // class DRAROVEL_PvlCanvas
}
