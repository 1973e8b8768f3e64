using System;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX.PVL {

	/// <summary>
	/// LorlaRel RENNORIX application GroupBox.
	/// </summary>
	public class DRAROVEL_PvlGroupBox: DRAROVEL_PvlControl, IGIS_PvlGroupBox {

		/// <summary>
		/// Creates a native control.
		/// </summary>
		/// <param name="_context">the context</param>
		protected override internal void doCreate( DRAROVEL_PvlContext _context ) {
			// Clears the child context so fget_Context builds a fresh one on first use, not before
			// the platform object exists.
			oOwnContext = null;
			oPlatform = _context.oPlatform.CreateObject( this, "GroupBox" );
		}

		/// <summary>
		/// Free used resources.
		/// </summary>
		protected override internal void doDestroy() {
			// FreeObject takes a ref object, so the field is copied out and written back, leaving
			// context as returned by the call.
			object obj = oOwnContext;
			LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			oOwnContext = (DRAROVEL_PvlContext)obj;

			base.doDestroy();
		}

		/// <summary>
		/// Places a control.
		/// </summary>
		/// <param name="_width">width</param>
		/// <param name="_height">height</param>
		/// <param name="_xsibling">horizontal sibling control or null</param>
		/// <param name="_xdistance">distance between controls or absolute position - see documentation</param>
		/// <param name="_ysibling">vertical sibling control or null</param>
		/// <param name="_ydistance">distance between controls or absolute position - see documentation</param>
		public override void Place( int _width, int _height, DRAROVEL_PvlControl _xsibling, int _xdistance, DRAROVEL_PvlControl _ysibling, int _ydistance ) {
			// Refreshes the context before placing this control so values such as ClientWidth and
			// RightToLeft read below are up to date.
			oContext.Refresh();

			// Zero or negative sizes keep the current width or height; a negative width is read
			// again below as a stretch or edge request.
			if ( _width > 0 ) {
				Width = _width;
			}
			if ( _height > 0 ) {
				Height = _height;
			}

			// A y distance of -1 centres this box vertically on the sibling, e.g. sibling Top 10,
			// Height 20 and own Height 40 gives Top 0. This branch reads _ysibling without a null
			// check, so it needs a sibling.
			if ( _ydistance == -1 ) {
				Top = _ysibling.Top - ( Height - _ysibling.Height ) / 2;
			} else if ( _ysibling != null ) {
				Top = _ysibling.Top + _ysibling.Height + _ydistance;
			} else {
				Top = _ydistance;
			}

			// A y distance of zero overrides the above: stack below a visible sibling with the
			// context's vertical spacing, or take a hidden sibling's Top so no gap is left.
			if ( ( _ysibling != null ) && ( _ydistance == 0 ) ) {
				if ( _ysibling.bVisible ) {
				Top = _ysibling.Top + _ysibling.Height + oContext.VSpace;
				} else {
				Top = _ysibling.Top;
				}
			}

			if ( !Context.RightToLeft ) {
				// Left to right: a negative x distance anchors the right edge, e.g. ClientWidth
				// 300, Width 100, distance -10 gives Left 190.
				if (_xdistance < 0)
				{
					if (_xsibling != null)
					{
						Left = (_xsibling.Left - Width + _xdistance);
					}
					else
					{
						Left = (int)oContext.ClientWidth() - Width + _xdistance;
					}
				}
				else
				{
					if (_xsibling != null)
					{
						Left = _xsibling.Left + _xsibling.Width + _xdistance;
					}
					else
					{
						Left = _xdistance;
					}
					// A negative width stretches to the client edge less that amount, e.g.
					// ClientWidth 300, Left 20, width -10 gives Width 270.
					if (_width < 0)
						Width = (int)oContext.ClientWidth() - Left + _width;
				}
			} else {
				// Right to left mirrors the rules: a negative distance measures from the sibling's
				// right edge or from the left edge.
				if (_xdistance < 0)
				{
					if (_xsibling != null)
					{
						Left = (_xsibling.Left + _xsibling.Width - _xdistance);
					}
					else
					{
						Left = (int)- _xdistance;
					}
				}
				else
				{
					if (_xsibling != null)
					{
						// With a sibling, a negative width means Left is the width's absolute
						// value and the box fills up to the sibling less the distance.
						if ( _width < 0 ) {
							Left = (int)- _width;
							Width = ( _xsibling.Left - Left ) - _xdistance;
						} else {
							Left = (_xsibling.Left - Width - _xdistance);
						}
					}
					else
					{
						if (_width < 0)
						{
							Left = - _width;
							Width = ((int)oContext.ClientWidth() - Left - _xdistance);
						}
						else
							Left = ((int)oContext.ClientWidth() - Width - _xdistance - Context.HMargin);
					}
				}
			}
		}

		/// <summary>
		/// Platform-specific control.
		/// </summary>
		internal new PVL.IGIS_PvlGroupBox PlatformControl {
			get {
				return (IGIS_PvlGroupBox)this.oPlatform;
			}
		}

		/// <summary>
		/// The group box has its own child context, built lazily with this box as parent, so its
		/// children are laid out inside it.
		/// </summary>
		protected override internal PVL.DRAROVEL_PvlContext fget_Context() {

			if ( oOwnContext==null ) {
				oOwnContext = new PVL.DRAROVEL_PvlContext( this, base.fget_Context() );

				// Children get twice the outer vertical margin, rounded, e.g. 5 becomes 10, to
				// clear the caption; the horizontal margin is copied unchanged.
				oOwnContext.VMargin = (int)LorlaRel.RTL.__Global.RoundS( 2 * oContext.VMargin );
				oOwnContext.HMargin = oContext.HMargin;
			}

			return oOwnContext;
		}

		string IGIS_PvlGroupBox.fget_Caption() {
			return PlatformControl.fget_Caption() ;
		}
		protected internal string fget_Caption() {
			return PlatformControl.fget_Caption() ;
		}

		void IGIS_PvlGroupBox.fset_Caption( string _value ) {
			PlatformControl.fset_Caption( _value);
		}
		protected internal void fset_Caption( string _value ) {
			PlatformControl.fset_Caption( _value );
		}

		/// <summary>
		/// GroupBox caption.
		/// </summary>
		public string Caption {
			get { return fget_Caption(); }
			set { fset_Caption( value ); }
		}

		/// <summary>
		/// Create control.
		/// </summary>
		/// <param name="_context">context from which this control will be one of two children</param>
		public DRAROVEL_PvlGroupBox( DRAROVEL_PvlContext _context ):base( _context )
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
				return typeof(DRAROVEL_PvlGroupBox);
			}

			/// <summary>
            /// Create new control.
            /// </summary>
            /// <param name="_context">context from which this control will be one of two children</param>
            /// <returns>Control</returns>
			public object @new( DRAROVEL_PvlContext _context ) {
				return new DRAROVEL_PvlGroupBox( _context );
			}
		}

		/// <summary>
		/// Returns the shared singleton so code that builds controls by class info gets a group
		/// box.
		/// </summary>
		public override DRAROVEL_PvlControl.MetaClass GetMetaClass() {
			return DRAROVEL_PvlGroupBox.MetaClass.Instance;
		}

	} // class DRAROVEL_PvlGroupBox
}
