/*
 * Wraps Windows Forms controls behind the LorlaRel PVL interfaces: gXd drives a CheckBox, zXj a
 * RadioButton, and SXR a borderless Panel that hosts other controls. Each class builds its native
 * control in doCreate, stores it in emVW and parents it to the context's NativeParent. The
 * property methods then cast emVW back to that control type and read or write it directly, and
 * each explicit interface member forwards to the matching protected internal method. For the two
 * buttons, native Click events go through doClick to doOnClick, which passes imVN to the stored
 * FOnClick callback. Each class has a singleton MetaClass whose @new builds a fresh instance from
 * a context.
 */
using System;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using LorlaRel.RENNORIX.PVL;

namespace Internal
{
	/// <summary>
	/// Check box adapter; apart from the FOnClick callback, all of its state lives on the native
	/// CheckBox held in emVW.
	/// </summary>
	internal class gXd : FXK, LorlaRel.RENNORIX.PVL.IGIS_PvlCheckBox
	{
		/// <summary>
		/// Callback for user clicks; while it is null, clicks are ignored.
		/// </summary>
		protected LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent FOnClick;
		protected internal override void	doCreate
									( 
										LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context
									) 
		{
			// Text is set before Size so that PreferredSize measures the placeholder caption. The
			// size is not recomputed when fset_Caption changes the text later.
			this.emVW = new System.Windows.Forms.CheckBox();
			(this.emVW as System.Windows.Forms.CheckBox).Text = "for height calculations";
			(this.emVW as System.Windows.Forms.CheckBox).Size = (this.emVW as System.Windows.Forms.CheckBox).PreferredSize;
			(this.emVW as System.Windows.Forms.CheckBox).Click += new System.EventHandler(this.doClick);
			(this.emVW as System.Windows.Forms.Control).Parent = _context.NativeParent as System.Windows.Forms.Control;
		}
		/// <summary>
		/// Bridges the WinForms EventHandler signature; the native sender and event args are
		/// dropped and imVN is passed on instead.
		/// </summary>
		internal   void	doClick
				(
					object _sender,
					System.EventArgs _e
				)
		{
			this.doOnClick( this.imVN );
		}
		internal   void	doOnClick
				(
					object _sender
				)
		{
			// With the default AutoCheck, WinForms toggles Checked before it raises Click, so a
			// callback that reads fget_Checked sees the new state.
			if (this.FOnClick != null) 
			{
				this.FOnClick.Invoke( this.imVN );
			}
		}
		protected internal bool fget_Checked
							() 
		{
			bool mtempR = (this.emVW as System.Windows.Forms.CheckBox).Checked;
			return mtempR;
		}
		  bool LorlaRel.RENNORIX.PVL.IGIS_PvlCheckBox.fget_Checked
			() 
		{
			return this.fget_Checked();
		}
		/// <summary>
		/// Setting Checked does not raise Click, so FOnClick is not called for changes made in
		/// code.
		/// </summary>
		protected internal void fset_Checked
							( 
								bool _value
							) 
		{
			(this.emVW as System.Windows.Forms.CheckBox).Checked = _value;
		}
		  void LorlaRel.RENNORIX.PVL.IGIS_PvlCheckBox.fset_Checked
			( 
				bool _value
			) 
		{
			this.fset_Checked( _value );
		}
		protected internal string fget_Caption
							() 
		{
			string mtempR = (this.emVW as System.Windows.Forms.CheckBox).Text;
			return mtempR;
		}
		  string LorlaRel.RENNORIX.PVL.IGIS_PvlCheckBox.fget_Caption
			() 
		{
			return this.fget_Caption();
		}
		protected internal void fset_Caption
							( 
								string _value
							) 
		{
			(this.emVW as System.Windows.Forms.CheckBox).Text = _value;
		}
		  void LorlaRel.RENNORIX.PVL.IGIS_PvlCheckBox.fset_Caption
			( 
				string _value
			) 
		{
			this.fset_Caption( _value );
		}
		protected internal int fget_FontSize
							() 
		{
			// Font.Size is a float, in points for fonts built by these setters; it is rounded with
			// RoundS and returned as a whole number.
			int mtempR = (int)LorlaRel.RTL.__Global.RoundS((this.emVW as System.Windows.Forms.CheckBox).Font.Size);
			return mtempR;
		}
		  int LorlaRel.RENNORIX.PVL.IGIS_PvlCheckBox.fget_FontSize
					() 
		{
			return this.fget_FontSize();
		}
		protected internal void fset_FontSize
							( 
								int _value
							) 
		{
			// Font objects are immutable, so a new Font is built from the current name and style
			// with only the size replaced. fset_FontStyle and fset_FontFamily follow the same
			// pattern, each keeping the other two attributes.
			System.Drawing.Font font = (this.emVW as System.Windows.Forms.CheckBox).Font;
			(this.emVW as System.Windows.Forms.CheckBox).Font = new System.Drawing.Font( font.Name, (float)_value, font.Style );
		}
		  void LorlaRel.RENNORIX.PVL.IGIS_PvlCheckBox.fset_FontSize
					( 
						int _value
					) 
		{
			this.fset_FontSize( _value );
		}
		protected internal LorlaRel.RENNORIX.DRAROVEL_FontStyle fget_FontStyle
									() 
		{
			System.Drawing.FontStyle style = (this.emVW as System.Windows.Forms.CheckBox).Font.Style;
			LorlaRel.RENNORIX.DRAROVEL_FontStyle mtempR = default( LorlaRel.RENNORIX.DRAROVEL_FontStyle );
			// Each native style flag is tested separately and mapped to its LorlaRel flag, so any
			// combination is carried over; Regular yields the default value.
			if((style & System.Drawing.FontStyle.Bold) != 0) 
			{
				mtempR = mtempR | LorlaRel.RENNORIX.DRAROVEL_FontStyle.Bold;
			}
			if((style & System.Drawing.FontStyle.Italic) != 0) 
			{
				mtempR = mtempR | LorlaRel.RENNORIX.DRAROVEL_FontStyle.Italic;
			}
			if((style & System.Drawing.FontStyle.Underline) != 0) 
			{
				mtempR = mtempR | LorlaRel.RENNORIX.DRAROVEL_FontStyle.Underline;
			}
			if((style & System.Drawing.FontStyle.Strikeout) != 0) 
			{
				mtempR = mtempR | LorlaRel.RENNORIX.DRAROVEL_FontStyle.StrikeOut;
			}
			return mtempR;
		}
		  LorlaRel.RENNORIX.DRAROVEL_FontStyle LorlaRel.RENNORIX.PVL.IGIS_PvlCheckBox.fget_FontStyle
		()
		{
			return this.fget_FontStyle();
		}
		protected internal void fset_FontStyle( LorlaRel.RENNORIX.DRAROVEL_FontStyle _value ) 
		{
			// The whole style is replaced rather than merged, so passing the default value clears
			// bold, italic, underline and strikeout together.
			System.Drawing.FontStyle mtempR = System.Drawing.FontStyle.Regular;
			if((1 & (int)_value) != 0) 
			{
				// Each set bit adds its own value, and the LorlaRel bits 1, 2, 4 and 8 are assumed
				// to match Bold, Italic, Underline and Strikeout in System.Drawing; for example
				// Bold plus Underline, 1 + 4, gives 5, which is Bold | Underline.
				mtempR = (System.Drawing.FontStyle)((int)mtempR + 1);
			}
			if((2 & (int)_value) != 0) 
			{
				mtempR = (System.Drawing.FontStyle)((int)mtempR + 2);
			}
			if((4 & (int)_value) != 0) 
			{
				mtempR = (System.Drawing.FontStyle)((int)mtempR + 4);
			}
			if((8 & (int)_value) != 0) 
			{
				mtempR = (System.Drawing.FontStyle)((int)mtempR + 8);
			}
			System.Drawing.Font font = (this.emVW as System.Windows.Forms.CheckBox).Font;
			(this.emVW as System.Windows.Forms.CheckBox).Font = new System.Drawing.Font( font.Name, font.Size, mtempR );
		}
		  void LorlaRel.RENNORIX.PVL.IGIS_PvlCheckBox.fset_FontStyle
		(
			LorlaRel.RENNORIX.DRAROVEL_FontStyle _value
		)
		{
			this.fset_FontStyle( _value );
		}
		protected internal string fget_FontFamily
							() 
		{
			string mtempR = (this.emVW as System.Windows.Forms.CheckBox).Font.Name;
			return mtempR;
		}
		  string LorlaRel.RENNORIX.PVL.IGIS_PvlCheckBox.fget_FontFamily
			() 
		{
			return this.fget_FontFamily();
		}
		protected internal void fset_FontFamily
							( 
								string _value
							) 
		{
			// If _value names a family that is not installed, System.Drawing substitutes another
			// family, so fget_FontFamily can then return a name different from the one set.
			System.Drawing.Font font = (this.emVW as System.Windows.Forms.CheckBox).Font;
			(this.emVW as System.Windows.Forms.CheckBox).Font = new System.Drawing.Font( _value, font.Size, font.Style );
		}
		  void LorlaRel.RENNORIX.PVL.IGIS_PvlCheckBox.fset_FontFamily
			( 
				string _value
			) 
		{
			this.fset_FontFamily( _value );
		}
		protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent fget_OnClick
											() 
		{
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent mtempR = this.FOnClick;
			return mtempR;
		}
		  LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent LorlaRel.RENNORIX.PVL.IGIS_PvlCheckBox.fget_OnClick
		()
		{
			return this.fget_OnClick();
		}
		/// <summary>
		/// Stores the callback only; the native Click subscription made in doCreate stays in place,
		/// and doOnClick checks for null on each click.
		/// </summary>
		protected internal void fset_OnClick( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent _value ) 
		{
			this.FOnClick = _value;
		}
		  void LorlaRel.RENNORIX.PVL.IGIS_PvlCheckBox.fset_OnClick
		(
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent _value
		)
		{
			this.fset_OnClick( _value );
		}
		/// <summary>
		/// Focus returns false without moving focus when the control cannot take it, for example
		/// while it is hidden; the result is discarded here.
		/// </summary>
		public	override	void	SetFocus
									() 
		{
			(this.emVW as System.Windows.Forms.CheckBox).Focus();
		}
		public	override	sXL.MetaClass
		GetMetaClass
				() 
		{
			// Returns the shared singleton, so every gXd reports the same MetaClass object.
			return gXd.MetaClass.Instance;
		}
		public	gXd
		(
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context
		)		: base( _context )
		{
		}
		public	class	MetaClass : FXK.MetaClass
		{
			public  static	readonly	gXd.MetaClass	Instance;
			protected internal	MetaClass() 
			{
			}
			static	MetaClass() 
			{
				Instance = new gXd.MetaClass();
			}
			public	override	System.Type ActualType() 
			{
				return typeof( gXd );
			}
			public	override	 object 
			@new
			(
				LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context
			) 
			{
				return new gXd( _context );
			}
		}
	}
	/// <summary>
	/// Radio button adapter with the same property layout as gXd. It also keeps its Click delegate,
	/// so that doOnClick can detach and reattach it.
	/// </summary>
	internal class zXj : FXK, LorlaRel.RENNORIX.PVL.IGIS_PvlRadioButton
	{
		protected LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent FOnClick;
		/// <summary>
		/// Holds the exact delegate added in doCreate, so that doOnClick removes and restores that
		/// same subscription.
		/// </summary>
		private System.EventHandler FClickHandler;
		protected internal override void	doCreate
									( 
										LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context
									) 
		{
			// Unlike gXd, the parent is set before the caption and size. PreferredSize is still
			// read after Text, so it measures the placeholder caption.
			this.emVW = new System.Windows.Forms.RadioButton();
			(this.emVW as System.Windows.Forms.Control).Parent = _context.NativeParent as System.Windows.Forms.Control;
			(this.emVW as System.Windows.Forms.RadioButton).Text = "for height calculations";
			(this.emVW as System.Windows.Forms.RadioButton).Size = (this.emVW as System.Windows.Forms.RadioButton).PreferredSize;
			this.FClickHandler = new System.EventHandler( this.doClick );
			(this.emVW as System.Windows.Forms.RadioButton).Click += this.FClickHandler;
		}
		internal   void	doOnClick
				(
					object _sender
				)
		{
			// The native Click handler is detached while the group is unchecked and FOnClick runs,
			// so a Click raised by the button in that window does not re-enter doOnClick. The
			// finally block reattaches it even if UncheckGroup or the callback throws.
			// UncheckGroup is called on imVN, with imVN as the argument, before the callback runs.
			try
			{
				(this.emVW as System.Windows.Forms.RadioButton).Click -= this.FClickHandler;
				(this.imVN as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlRadioButton).UncheckGroup( this.imVN as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlRadioButton );
				if (this.FOnClick != null) 
				{
					this.FOnClick.Invoke( this.imVN );
				}
			}
			finally
			{
				(this.emVW as System.Windows.Forms.RadioButton).Click += this.FClickHandler;
			}

		}
		internal   void	doClick
				(
					object _sender,
					System.EventArgs _e
				)
		{
			this.doOnClick(this.imVN 
				);
		}
		protected internal bool fget_Checked
							() 
		{
			bool mtempR = (this.emVW as System.Windows.Forms.RadioButton).Checked;
			return mtempR;
		}
		  bool LorlaRel.RENNORIX.PVL.IGIS_PvlCheckBox.fget_Checked
			() 
		{
			return this.fget_Checked();
		}
		protected internal void fset_Checked
							( 
								bool _value
							) 
		{
			(this.emVW as System.Windows.Forms.RadioButton).Checked = _value;
		}
		  void LorlaRel.RENNORIX.PVL.IGIS_PvlCheckBox.fset_Checked
			( 
				bool _value
			) 
		{
			this.fset_Checked( _value );
		}
		protected internal string fget_Group
							() 
		{
			string mtempR = null;
			return mtempR;
		}
		  string LorlaRel.RENNORIX.PVL.IGIS_PvlRadioButton.fget_Group
		()
		{
			return this.fget_Group();
		}
		protected internal void fset_Group( string _value ) 
		{
		}
		  void LorlaRel.RENNORIX.PVL.IGIS_PvlRadioButton.fset_Group
		(
			string _value
		)
		{
			this.fset_Group( _value );
		}
		protected internal string fget_Caption
							() 
		{
			string mtempR = (this.emVW as System.Windows.Forms.RadioButton).Text;
			return mtempR;
		}
		  string LorlaRel.RENNORIX.PVL.IGIS_PvlCheckBox.fget_Caption
			() 
		{
			return this.fget_Caption();
		}
		protected internal void fset_Caption
							( 
								string _value
							) 
		{
			(this.emVW as System.Windows.Forms.RadioButton).Text = _value;
		}
		  void LorlaRel.RENNORIX.PVL.IGIS_PvlCheckBox.fset_Caption
			( 
				string _value
			) 
		{
			this.fset_Caption( _value );
		}
		protected internal int fget_FontSize
							() 
		{
			int mtempR = (int)LorlaRel.RTL.__Global.RoundS((this.emVW as System.Windows.Forms.RadioButton).Font.Size);
			return mtempR;
		}
		  int LorlaRel.RENNORIX.PVL.IGIS_PvlCheckBox.fget_FontSize
					() 
		{
			return this.fget_FontSize();
		}
		protected internal void fset_FontSize
							( 
								int _value
							) 
		{
			System.Drawing.Font font = (this.emVW as System.Windows.Forms.RadioButton).Font;
			(this.emVW as System.Windows.Forms.RadioButton).Font = new System.Drawing.Font( font.Name, (float)_value, font.Style );
		}
		  void LorlaRel.RENNORIX.PVL.IGIS_PvlCheckBox.fset_FontSize
					( 
						int _value
					) 
		{
			this.fset_FontSize( _value );
		}

		/// <summary>
		/// Same flag-by-flag mapping as in gXd; for example, a bold italic font gives Bold |
		/// Italic.
		/// </summary>
		protected internal LorlaRel.RENNORIX.DRAROVEL_FontStyle fget_FontStyle
									() 
		{
			System.Drawing.FontStyle style = (this.emVW as System.Windows.Forms.RadioButton).Font.Style;
			LorlaRel.RENNORIX.DRAROVEL_FontStyle mtempR = default( LorlaRel.RENNORIX.DRAROVEL_FontStyle );
			if((style & System.Drawing.FontStyle.Bold) != 0) 
			{
				mtempR = mtempR | LorlaRel.RENNORIX.DRAROVEL_FontStyle.Bold;
			}
			if((style & System.Drawing.FontStyle.Italic) != 0) 
			{
				mtempR = mtempR | LorlaRel.RENNORIX.DRAROVEL_FontStyle.Italic;
			}
			if((style & System.Drawing.FontStyle.Underline) != 0) 
			{
				mtempR = mtempR | LorlaRel.RENNORIX.DRAROVEL_FontStyle.Underline;
			}
			if((style & System.Drawing.FontStyle.Strikeout) != 0) 
			{
				mtempR = mtempR | LorlaRel.RENNORIX.DRAROVEL_FontStyle.StrikeOut;
			}
			return mtempR;
		}
		  LorlaRel.RENNORIX.DRAROVEL_FontStyle LorlaRel.RENNORIX.PVL.IGIS_PvlCheckBox.fget_FontStyle
		()
		{
			return this.fget_FontStyle();
		}
		protected internal void fset_FontStyle( LorlaRel.RENNORIX.DRAROVEL_FontStyle _value ) 
		{
			// Builds the same bit sum as in gXd: Italic plus Strikeout, 2 + 8, gives 10, which is
			// Italic | Strikeout. A zero value leaves the style at Regular.
			System.Drawing.FontStyle mtempR = System.Drawing.FontStyle.Regular;
			if((1 & (int)_value) != 0) 
			{
				mtempR = (System.Drawing.FontStyle)((int)mtempR + 1);
			}
			if((2 & (int)_value) != 0) 
			{
				mtempR = (System.Drawing.FontStyle)((int)mtempR + 2);
			}
			if((4 & (int)_value) != 0) 
			{
				mtempR = (System.Drawing.FontStyle)((int)mtempR + 4);
			}
			if((8 & (int)_value) != 0) 
			{
				mtempR = (System.Drawing.FontStyle)((int)mtempR + 8);
			}
			System.Drawing.Font font = (this.emVW as System.Windows.Forms.RadioButton).Font;
			(this.emVW as System.Windows.Forms.RadioButton).Font = new System.Drawing.Font( font.Name, font.Size, mtempR );
		}
		  void LorlaRel.RENNORIX.PVL.IGIS_PvlCheckBox.fset_FontStyle
		(
			LorlaRel.RENNORIX.DRAROVEL_FontStyle _value
		)
		{
			this.fset_FontStyle( _value );
		}
		protected internal string fget_FontFamily
							() 
		{
			string mtempR = (this.emVW as System.Windows.Forms.RadioButton).Font.Name;
			return mtempR;
		}
		  string LorlaRel.RENNORIX.PVL.IGIS_PvlCheckBox.fget_FontFamily
			() 
		{
			return this.fget_FontFamily();
		}
		protected internal void fset_FontFamily
							( 
								string _value
							) 
		{
			System.Drawing.Font font = (this.emVW as System.Windows.Forms.RadioButton).Font;
			(this.emVW as System.Windows.Forms.RadioButton).Font = new System.Drawing.Font( _value, font.Size, font.Style );
		}
		  void LorlaRel.RENNORIX.PVL.IGIS_PvlCheckBox.fset_FontFamily
			( 
				string _value
			) 
		{
			this.fset_FontFamily( _value );
		}
		protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent fget_OnClick
											() 
		{
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent mtempR = this.FOnClick;
			return mtempR;
		}
		  LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent LorlaRel.RENNORIX.PVL.IGIS_PvlCheckBox.fget_OnClick
		()
		{
			return this.fget_OnClick();
		}
		protected internal void fset_OnClick( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent _value ) 
		{
			this.FOnClick = _value;
		}
		  void LorlaRel.RENNORIX.PVL.IGIS_PvlCheckBox.fset_OnClick
		(
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent _value
		)
		{
			this.fset_OnClick( _value );
		}
		public	override	void	SetFocus
									() 
		{
			(this.emVW as System.Windows.Forms.RadioButton).Focus();
		}
		public	void	UncheckGroup
						( 
							LorlaRel.RENNORIX.PVL.DRAROVEL_PvlRadioButton _button
						) 
		{
		}
		public	override	sXL.MetaClass
		GetMetaClass
				() 
		{
			return zXj.MetaClass.Instance;
		}
		public	zXj
		(
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context
		)		: base( _context )
		{
		}
		/// <summary>
		/// Same singleton descriptor pattern as gXd.MetaClass, producing zXj instances.
		/// </summary>
		public	class	MetaClass : FXK.MetaClass
		{
			public  static	readonly	zXj.MetaClass	Instance;
			protected internal	MetaClass() 
			{
			}
			static	MetaClass() 
			{
				Instance = new zXj.MetaClass();
			}
			public	override	System.Type ActualType() 
			{
				return typeof( zXj );
			}
			public	override	 object 
			@new
			(
				LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context
			) 
			{
				return new zXj( _context );
			}
		}
	}
	/// <summary>
	/// Panel adapter that parents other controls' native controls to its own Panel. When an id is
	/// given, it also records the control in FComponents for lookup.
	/// </summary>
	internal class SXR : FXK, LorlaRel.RENNORIX.PVL.IGIS_PvlPanel
	{
		/// <summary>
		/// Maps ids to controls added through the two-argument AddComponent. Controls added without
		/// an id are parented but not recorded, so GetById cannot find them.
		/// </summary>
		private LorlaRel.RTL.TDictionary<string,LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControl> FComponents;
		protected internal override void	doCreate
									( 
										LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context
									) 
		{
			// The panel starts borderless, so fget_Border returns false until fset_Border(true) is
			// called.
			this.emVW = new System.Windows.Forms.Panel();
			(this.emVW as System.Windows.Forms.Panel).BorderStyle = System.Windows.Forms.BorderStyle.None;
			(this.emVW as System.Windows.Forms.Control).Parent = _context.NativeParent as System.Windows.Forms.Control;
			this.FComponents = new LorlaRel.RTL.TDictionary<string,LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControl>();
		}
		protected internal override void	doDestroy
											() 
		{
			// FreeObject takes a ref to an object variable, so the field is copied into obj and
			// read back afterwards to keep whatever FreeObject leaves there. base.doDestroy runs
			// last.
			object obj = this.FComponents;
			LorlaRel.RTL.__Global.FreeObject(ref obj);
			this.FComponents = (LorlaRel.RTL.TDictionary<string,LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControl>)obj;
			base.doDestroy();
		}
		protected internal bool fget_Scrollable
							() 
		{
			bool mtempR = (this.emVW as System.Windows.Forms.Panel).AutoScroll;
			return mtempR;
		}
		  bool LorlaRel.RENNORIX.PVL.IGIS_PvlPanel.fget_Scrollable
		()
		{
			return this.fget_Scrollable();
		}
		/// <summary>
		/// AutoScroll shows scroll bars only when child controls extend past the panel's client
		/// area.
		/// </summary>
		protected internal void fset_Scrollable( bool _value ) 
		{
			(this.emVW as System.Windows.Forms.Panel).AutoScroll = _value;
		}
		  void LorlaRel.RENNORIX.PVL.IGIS_PvlPanel.fset_Scrollable
		(
			bool _value
		)
		{
			this.fset_Scrollable( _value );
		}
		protected internal bool fget_Border
							() 
		{
			// Only FixedSingle counts as a border; fset_Border only ever writes FixedSingle or
			// None.
			bool mtempR = (this.emVW as System.Windows.Forms.Panel).BorderStyle == System.Windows.Forms.BorderStyle.FixedSingle;
			return mtempR;
		}
		  bool LorlaRel.RENNORIX.PVL.IGIS_PvlPanel.fget_Border
		()
		{
			return this.fget_Border();
		}
		protected internal void fset_Border( bool _value ) 
		{
			if(_value) 
			{
				(this.emVW as System.Windows.Forms.Panel).BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			}
			else 
			{
				(this.emVW as System.Windows.Forms.Panel).BorderStyle = System.Windows.Forms.BorderStyle.None;
			}
		}
		  void LorlaRel.RENNORIX.PVL.IGIS_PvlPanel.fset_Border
		(
			bool _value
		)
		{
			this.fset_Border( _value );
		}
		/// <summary>
		/// Setting Parent moves the native control out of any previous container. ListView and
		/// ListBox children are stretched to the panel's size at the moment they are added. No
		/// anchoring or docking is set, so they do not follow later panel resizes.
		/// </summary>
		public	void	AddComponent
						( 
							LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControl _control
						) 
		{
			(_control.NativeControl as System.Windows.Forms.Control).Parent = this.emVW as System.Windows.Forms.Control;
			if ( ( _control.NativeControl is System.Windows.Forms.ListView ) ||
				 ( _control.NativeControl is System.Windows.Forms.ListBox  )
			   )
			{
				(_control.NativeControl as System.Windows.Forms.Control).Width = (this.emVW as System.Windows.Forms.Panel).Width;
				(_control.NativeControl as System.Windows.Forms.Control).Height = (this.emVW as System.Windows.Forms.Panel).Height;
			}
		}
		public	void	AddComponent
						( 
							LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControl _control, 
							string _id
						) 
		{
			// Recreates the map if the field is null, so that ids can still be recorded in that
			// state.
			if ( this.FComponents == null )
			{
				this.FComponents = new LorlaRel.RTL.TDictionary<string,LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControl>();
			}
			// A duplicate id throws before the control is recorded or reparented, so a failed call
			// leaves the panel unchanged.
			if ( this.FComponents.ContainsKey( _id ) )
			{
				throw new LorlaRel.RENNORIX.EGIS_Exception( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ERR_FIELDEXIST ),
													   "",
													   0 );
			}
			this.FComponents.Add( _id, _control );
			// Registration comes first; the one-argument overload then does the reparenting and
			// sizing.
			this.AddComponent(_control 
				);
		}
		public	void	RemoveAllComponents
									() 
		{
			(this.emVW as System.Windows.Forms.Panel).Controls.Clear();
			// Controls.Clear detaches the native children without disposing them. The id map is
			// emptied to match, so earlier ids are no longer mapped.
			this.FComponents.Clear();
		}
		public	LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControl	GetById
													( 
													string _id
													) 
		{
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControl control;
			// The bool result of TryGetValue is ignored; for an unknown id, the method returns
			// whatever the out value was left as.
			this.FComponents.TryGetValue( _id, out control );
			return control;
		}
		public	override	sXL.MetaClass
		GetMetaClass
				() 
		{
			return SXR.MetaClass.Instance;
		}
		public	SXR
		(
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context
		)		: base( _context )
		{
		}
		/// <summary>
		/// Descriptor and factory for SXR, built the same way as the other two MetaClass types.
		/// </summary>
		public	class	MetaClass : FXK.MetaClass
		{
			public  static	readonly	SXR.MetaClass	Instance;
			protected internal	MetaClass() 
			{
			}
			static	MetaClass() 
			{
				Instance = new SXR.MetaClass();
			}
			public	override	System.Type ActualType() 
			{
				return typeof( SXR );
			}
			public	override	 object 
			@new
			(
				LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context
			) 
			{
				return new SXR( _context );
			}
		}
	}
}
