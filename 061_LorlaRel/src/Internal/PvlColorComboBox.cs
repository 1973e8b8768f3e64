/*
 * An owner-drawn WinForms color picker. Each item is a '|' separated string whose parts give a
 * type code, the text shown and the stored parameter. Fill adds the color swatches first, then
 * helper entries for renderer, custom color and field. FItemIndex counts those helpers, so that
 * every later pick or assigned value is inserted just above them. Choosing the CUSTOM or FIELD
 * helper opens a dialog. The result is turned into a new item, or, if nothing results, the value
 * is reset to lastValue. lastValue always tracks the value left in place after each change.
 */
using System;
namespace Internal
{
#pragma warning disable 1591
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Drawing.Imaging;
	using System.Windows.Forms;
	using System.Windows;
	using LorlaRel.RTL;
	using LorlaRel.RENNORIX;
	using LorlaRel.RENNORIX.PVL;
	
/// <summary>
/// Control for selecting combo box with colors from the list, with option
/// to open DRAROVEL_ControlColor.
/// </summary>
internal class PvlColorComboBox:DRAROVEL_PvlCustomComboBoxWinForms,IGIS_PvlColorComboBox{ private string lastValue;
    /// <inheritdoc />
	protected internal override void doCreate(DRAROVEL_PvlContext _context)
	{
		// The list is fixed (no typing) and owner drawn, so every item, the closed box included,
		// is painted by doDrawItem.
		oControl= new System.Windows.Forms.ComboBox();
		 ( oControl as ComboBox ).IntegralHeight = false;
		 ( oControl as ComboBox ).DropDownStyle = ComboBoxStyle.DropDownList;
		 ( oControl as ComboBox ).DrawMode = DrawMode.OwnerDrawFixed;
		 ( oControl as ComboBox ).MaxDropDownItems = 5;
		 ( oControl as ComboBox ).DrawItem += new DrawItemEventHandler( 
		 			this.doDrawItem ) ;
		 ( oControl as ComboBox ).SelectedValueChanged += new EventHandler(
		 			this.doValueChanged ) ;
		( oControl as Control ).Parent = _context.NativeParent as Control;
	}

    /// <inheritdoc />
	protected internal override void doValueChange( object _sender )
	{
		// val0 gets a value only inside a dialog callback that reports OK; otherwise it stays null
		// and ends up as an empty item below.
		string val1 = null, val2 = null, val3 = null; string val0=null;
		if (this.fget_Value()=="FIELD") {
			DRAROVEL_ControlFieldFactor frmf = new
			DRAROVEL_ControlFieldFactor(this.oContext.NativeParent);
			// Picking by field needs at least one field. A null or empty FFields throws before any
			// dialog is shown.
			if (this.FFields == null ? true : this.FFields.Count == 0) {
				throw new EGIS_Exception(LorlaRel.RENNORIX.__Global._rsrcna(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_FIELDFACTOR_NOFIELDS), "", 0);
			}
			frmf.FillFields(this.FFields);
			frmf.FillUnits(DRAROVEL_FieldFactorUnitsType.NoScale);
			frmf.FillFields(this.FFields);
			frmf.FillUnits(DRAROVEL_FieldFactorUnitsType.NoScale);
			frmf.Execute( (_modal_result) =>{
				if ( _modal_result != DRAROVEL_PvlModalResult.OK ) return;
				{
					// Stores the chosen field name as a FIELD parameter with an empty description.
					val0 =  LorlaRel.RENNORIX.__Global.ConstructParamAsText("FIELD", frmf.cmbFields.Text, ""); 
				}
			} );
			
		}  
		else if (this.fget_Value()=="CUSTOM") {
			 DRAROVEL_ControlColor frmc = new
			 DRAROVEL_ControlColor(this.oContext.NativeParent);
			 DRAROVEL_Color col;
			 // The dialog opens on the color of the previous value; a lastValue that is not ARGB
			 // opens it on gray.
			 col = PvlColorComboBox.colorCodeToColor(lastValue);
			 frmc.Execute( col, (_modal_result) =>{
			 	if ( _modal_result != DRAROVEL_PvlModalResult.OK ) return;
			 	{
			 		// The color is written as 8 hex digits, so the alpha byte is kept even when it
			 		// is zero.
			 		val0 =  LorlaRel.RENNORIX.__Global.ConstructParamAsText("ARGB",
			 		LorlaRel.RTL.__Global.IntToHex((int)frmc.Color.ARGB,8), ""); }
			 	} ); 
			 	
		}  
			 	
		// The parameter just built is split back into type (val1) and value (val2), so that the
		// item shows the hex code or the field name.
		LorlaRel.RENNORIX.__Global.SplitParamAsText(val0, ref val1, ref val2, ref val3);
		if( val1 == "ARGB") {
			val0= LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem(false, 'c', DRAROVEL_PvlComboBoxHelperPosition.Lru, val2, val0 );
		}  
		else if( val1 == "FIELD" )  {
			val0 = LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem(false, 'f', DRAROVEL_PvlComboBoxHelperPosition.Lru, val2, val0 );
		}  
		else   {
			// A cancelled dialog, or any other selection, gives an empty item, and nothing is
			// inserted.
			val0 = "";
		}

		// The new item goes just above the trailing helpers and is selected. For example, with 10
		// swatches and 2 helpers, Count is 12 and FItemIndex is 2, so the insert is at 10; Count
		// is then 13, and the selected index is 13-1-2=10, which is the new item.
		if( ! LorlaRel.RTL.__Global.IsStringEmpty( val0 ) ) {
			( oControl as ComboBox ).Items.Insert( ( oControl as
			ComboBox).Items.Count - FItemIndex, val0);
			( oControl as ComboBox ).SelectedIndex = ( oControl as
			ComboBox).Items.Count -1 - FItemIndex;
		}
		else if( ( this.fget_Value()=="FIELD" ) || ( this.fget_Value()=="CUSTOM" ) )
			this.fset_Value( lastValue );
		// Runs on every change, so a later cancel restores the last real value rather than the
		// helper's own value.
		lastValue = this.fget_Value();
		
	}

	protected internal void doValueChanged( object sender, System.EventArgs e )
	 {
		// Setting SelectedIndex inside doValueChange raises this handler again. The nested call only acts
		// when the value is FIELD or CUSTOM.
		doValueChange( oParent );
	 }

	protected internal void doDrawItem( object sender, System.Windows.Forms.DrawItemEventArgs e )
	 {
	  string[] vals;
	  string types, data, text;
	  StringFormat sf;
	  Rectangle cr;
	  byte a, r, g, b;
	  SizeF ts;

	  // Index is -1 when there is no item to paint, so nothing is drawn.
	  if( e.Index == -1)
		return;

	  // The item text needs at least three '|' parts; parts 1 and 2 are the shown text and the
	  // stored parameter.
	  vals = ( oControl as ComboBox ).Items[ e.Index ].ToString().Split('|');

	  // The first character of the first part is skipped; the rest selects the drawing style
	  // below.
	  types = vals[0].Substring( 1 );
	  data  = vals[1];
	  text  = vals[2];

	  sf = new StringFormat();
	  if ( ( oControl as ComboBox ).RightToLeft == RightToLeft.Yes ) {
		sf.Alignment = StringAlignment.Far;
	  }
	  else {
		sf.Alignment = StringAlignment.Near;
	  }

	  // The background is filled first so that selection and focus colors show behind the swatch
	  // and text.
	  e.Graphics.FillRectangle( new SolidBrush ( e.BackColor ), e.Bounds );

	  // Color items, type 'c', "cT" or "cL", get a square swatch with the text beside it.
	  if     ( ( types == "cT" ) || ( types == new string( 'c',1) )  || ( types == "cL" ) )
	  {
		// Square swatch inset from the item bounds. For bounds 0,0,200x18 it is 14x14 at (1,1);
		// with right-to-left it moves to X = 1+200-14-4 = 183.
		cr = e.Bounds;
		cr.X      += 1;
		cr.Y      += 1;
		cr.Height -= 4;
		if ( ( oControl as ComboBox ).RightToLeft == RightToLeft.Yes ) {
		  cr.X += cr.Width - cr.Height - 4;
		}
		cr.Width   = cr.Height;

		// The stored value part is passed; the color code is taken from it.
		PvlColorComboBox. colorCodeToARGB( text,
				 out a, out r, out g, out b );

		// Disabled items show a gray box instead of their color.
		if ( ( e.State & System.Windows.Forms.DrawItemState.Disabled ) != 0  )
		{
		  e.Graphics.FillRectangle( new SolidBrush( Color.Gray ), cr );
		  e.Graphics.DrawRectangle( new System.Drawing.Pen( Color.Gray ), cr ) ;
		}
		else
		{
		  LorlaRel.RENNORIX.WinForms.__Global.draw_color( e.Graphics, DRAROVEL_Color.FromARGB (a,r,g,b), cr, 4, true);
		  e.Graphics.DrawRectangle( new System.Drawing.Pen( e.ForeColor ), cr ) ;
		}

		// Text sits 5 pixels past the swatch edge, on the far side in right-to-left, and is
		// centred vertically by half the spare height.
		ts = e.Graphics.MeasureString( data, e.Font );
		if ( ( oControl as ComboBox ).RightToLeft == RightToLeft.Yes ) {
		  e.Graphics.DrawString( data, e.Font, new SolidBrush( e.ForeColor ),
								   new RectangleF( cr.Left - 5 - ts.Width,
												   e.Bounds.Top + LorlaRel.RTL.__Global.RoundS( e.Bounds.Height - ts.Height ) / 2,
												   ts.Width,
												   ts.Height
												   ), sf );
		}
		else {
		  e.Graphics.DrawString( data, e.Font, new SolidBrush( e.ForeColor ),
								   new RectangleF( cr.Right + 5,
												   e.Bounds.Top + LorlaRel.RTL.__Global.RoundS( e.Bounds.Height - ts.Height ) / 2,
												   ts.Width,
												   ts.Height
												   ), sf );
		}
	  }

	  else if( types == new string( 'f',1) ) {

		// Field items store a parameter text; its value part is shown, or its type part if the
		// value is empty.
		string _type = null;
		string _data = null;
		string _desc = null;

		LorlaRel.RENNORIX.__Global.SplitParamAsText( data, ref _type, ref _data, ref _desc );
		if ( LorlaRel.RTL.__Global.IsStringEmpty(_data) ) {
		  _data = _type;
		}

		ts = e.Graphics.MeasureString( _data, e.Font );
		if ( ( oControl as ComboBox ).RightToLeft == RightToLeft.Yes ) {
		  e.Graphics.DrawString( _data, e.Font, new SolidBrush( e.ForeColor ),
								   new RectangleF( e.Bounds.Left + e.Bounds.Width - 4 - ts.Width,
												   e.Bounds.Top + LorlaRel.RTL.__Global.RoundS( e.Bounds.Height - ts.Height ) / 2,
												   ts.Width,
												   ts.Height
												   ), sf );
		}
		else {
		  e.Graphics.DrawString( _data, e.Font, new SolidBrush( e.ForeColor ),
								   new RectangleF( e.Bounds.Left + 4,
												   e.Bounds.Top + LorlaRel.RTL.__Global.RoundS( e.Bounds.Height - ts.Height ) / 2,
												   ts.Width,
												   ts.Height
												   ), sf );
		}
	  }

	  else {
		// Renderer and helper items, and any other type, are plain text 4 pixels in from the
		// leading edge.
		ts = e.Graphics.MeasureString( data, e.Font );
		if ( ( oControl as ComboBox ).RightToLeft == RightToLeft.Yes ) {
		  e.Graphics.DrawString( data, e.Font, new SolidBrush( e.ForeColor ),
								   new RectangleF( e.Bounds.Left + e.Bounds.Width - 4 - ts.Width,
												   e.Bounds.Top + LorlaRel.RTL.__Global.RoundS( e.Bounds.Height - ts.Height ) / 2,
												   ts.Width,
												   ts.Height
												   ), sf );
		}
		else {
		  e.Graphics.DrawString( data, e.Font, new SolidBrush( e.ForeColor ),
								   new RectangleF( e.Bounds.Left + 4,
												   e.Bounds.Top + LorlaRel.RTL.__Global.RoundS( e.Bounds.Height - ts.Height ) / 2,
												   ts.Width,
												   ts.Height
												   ), sf );
		}
	  }
	 }

    /// <inheritdoc />
	protected internal override void fset_Value( string AValue )
	 {
		string c;
		string t;
		string d;
		string item;
		t=null; c=null; d =null; item = null;
		try {
		
		// The type chooses the item kind; any other type leaves item null, so nothing is inserted,
		// though lastValue is still refreshed.
		LorlaRel.RENNORIX.__Global.SplitParamAsText( AValue, ref t, ref c, ref d );
		if( t == "RENDERER" ) {
		  // Renderer and ARGB values are built with Top placement, field values with Lru, the same
		  // as field picks in doValueChange.
		  item = LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem(false, 'r', DRAROVEL_PvlComboBoxHelperPosition.Top, c, AValue );
		}  
		else if( t == "ARGB" ) {
		  item = LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem(false, 'c', DRAROVEL_PvlComboBoxHelperPosition.Top, c, AValue );
		}  
		else if( t == "FIELD" ) {
		  item = LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem(false, 'f', DRAROVEL_PvlComboBoxHelperPosition.Lru, c, AValue );
		}
		}
		catch ( Exception )
		{
		  // A value that fails to parse is treated as empty instead of propagating the exception.
		  item = "";
		}
		

		// Same placement as in doValueChange: the new item goes ahead of the FItemIndex trailing helper entries
		// and is then selected.
		if( ! LorlaRel.RTL.__Global.IsStringEmpty( item ) ) {
		  ( oControl as ComboBox ).Items.Insert( ( oControl as ComboBox ).Items.Count - FItemIndex, item ) ;
		  ( oControl as ComboBox ).SelectedIndex = ( oControl as ComboBox ).Items.Count - 1 - FItemIndex ;
		}
		// Keeps lastValue in step when the value is set in code, so a later cancelled dialog falls
		// back to it.
		lastValue = this.fget_Value();
	 }

    /// <inheritdoc />
	public void Fill(
	 bool     _select_custom,
	 bool     _select_renderer
	)
	 {
		// The built-in color list is used for this one fill and freed afterwards, even if filling
		// throws.
		LorlaRel.RTL.TStringList clist;
		clist = LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxColorsList() ;
		try {
		Fill( _select_custom,
		_select_renderer,
		clist
		) ;
		}
		finally{
		// FreeObject takes an object by reference, so the list goes through a local and is cast
		// back, which leaves clist holding what FreeObject left there.
		object obj = clist;
		LorlaRel.RTL.__Global.FreeObject(ref obj);
		clist = obj as LorlaRel.RTL.TStringList;
		}
		
	 }

    /// <inheritdoc />
	public void Fill(
	 bool     _select_custom,
	 bool     _select_renderer,
	 LorlaRel.RTL.TStringList _list
	)
	{
	  int i ;

	  // Each list entry becomes an ARGB swatch whose stored value is built from the entry text.
	  for ( i = 0; i < _list.Count; i++ ) {
		addColorItem( _list[ i ] ) ;
	  }

	  // The renderer helper is optional; the custom color helper below is always added.
	  if( _select_renderer ) {
		( oControl as ComboBox ).Items.Add(
		 LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem(false, 'r', DRAROVEL_PvlComboBoxHelperPosition.Bottom, LorlaRel.RENNORIX.__Global.GIS_RS_GENERAL_BYRENDERER, "RENDERER")
		 ) ;
		 // Each helper appended after the swatches must raise FItemIndex, or later inserts would land
		 // among or after the helpers.
		 FItemIndex ++ ;
	  }
	  ( oControl as ComboBox ).Items.Add(
		LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem(true, 'C', DRAROVEL_PvlComboBoxHelperPosition.Bottom, LorlaRel.RENNORIX.__Global.GIS_RS_GENERAL_CUSTOM + "...", "CUSTOM")
		) ;
	  // Counts the custom helper; FItemIndex is never reset here, so its count adds up over every
	  // Fill call.
	  FItemIndex ++ ;

	  // _select_custom controls whether the by-field helper, with stored value FIELD, is added.
	  if( _select_custom ) {
		( oControl as ComboBox ).Items.Add(
		 LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem(true, 'C', DRAROVEL_PvlComboBoxHelperPosition.Bottom, LorlaRel.RENNORIX.__Global.GIS_RS_GENERAL_BYFIELD + "...", "FIELD")
		 ) ;
		 FItemIndex ++ ;
	  }
	  ( oControl as ComboBox ).SelectedIndex = 0;
	}

    /// <inheritdoc />
	override public void SetFocus(
	)
	 {
		(oControl as ComboBox ).Focus() ;
	 }

    /// <inheritdoc />
	public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
	 {
		return PvlColorComboBox.MetaClass.Instance;
	 }

	public PvlColorComboBox( DRAROVEL_PvlContext _context, IGIS_PvlBase _parent )
		: base( _context, _parent )
	 {
	 }

	/// <summary>
	///   Generic MetaClass.
	/// </summary>
	new public class MetaClass : DRAROVEL_PvlCustomComboBoxWinForms.MetaClass {
	    /// <summary>
	    /// Single shared MetaClass, built once by the static constructor.
	    /// </summary>
	    public static readonly PvlColorComboBox.MetaClass Instance;

	    protected internal MetaClass()
	        : base() {
	    }

static MetaClass(){
Instance = new PvlColorComboBox.MetaClass();
}
	        
	    /// <inheritdoc/>
	    override public System.Type ActualType() {
	        return typeof( PvlColorComboBox);
	    }

	    /// <inheritdoc/>
	    override public object @new(DRAROVEL_PvlContext _context,IGIS_PvlBase _parent) {
	        // Factory used through the MetaClass to create the control with a context and parent.
	        return new PvlColorComboBox(_context, _parent);
	    }
	}

/// <summary>
/// Convert string GIS_COLORCODE1 to color.
/// </summary>
/// <param name="AValue">
/// GIS_COLORCODE1 code
/// </param>
/// <returns>
/// color
/// </returns>
    internal static LorlaRel.RENNORIX.DRAROVEL_Color colorCodeToColor(	string AValue ) { string ptype = null;	   string code = null;	   string desc = null;	   DRAROVEL_Color result;	   LorlaRel.RENNORIX.__Global.SplitParamAsText( AValue, ref ptype, ref code, ref desc );
		// Only ARGB codes are parsed; the '$' prefix goes with the hex text written by IntToHex in
		// doValueChange.
		if( ptype == "ARGB" ) {
		  result = DRAROVEL_Color. FromARGB( (uint)LorlaRel.RTL.__Global.StrToInt64( "$" + code ) );
		}  
		else  {
		  // Any other type, FIELD and RENDERER included, maps to gray.
		  result = DRAROVEL_Color.Gray ;
		}

		return result;
	 }

/// <summary>
/// Convert string GIS_COLORCODE1 to color.
/// </summary>
/// <param name="AValue">
/// GIS_COLORCODE1 code
/// </param>
/// <param name="A">transparency</param>
/// <param name="R">red part</param>
/// <param name="G">green part</param>
/// <param name="B">blye part</param>
    internal static void colorCodeToARGB( string AValue, out byte A , out byte R , out byte G , out byte B ) { LorlaRel.RENNORIX.DRAROVEL_Color c;	   string t = null;	   string v = null;	   string desc = null;
		// Unlike colorCodeToColor, the type is not checked: the value part is always parsed as a
		// color, so callers pass only color items.
		LorlaRel.RENNORIX.__Global.SplitParamAsText( AValue, ref t, ref v, ref desc );
		// The parsed value is read as a 32-bit ARGB word, then split into its four bytes.
		c = DRAROVEL_Color. FromARGB( (uint)LorlaRel.RTL.__Global.StrToInt64( "$" + v ));
		A = c.A ;
		R = c.R ;
		G = c.G ;
		B = c.B ;
	 }

/// <summary>
/// Prepare and insert item to the combo box.
/// </summary>
/// <param name="AValue">
/// Description.
/// </param>
    internal void addColorItem( string AValue ) { ( oControl as ComboBox ).Items.Add( LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem(false, 'c', DRAROVEL_PvlComboBoxHelperPosition.Top, AValue, LorlaRel.RENNORIX.__Global.ConstructParamAsText("ARGB", AValue, "")) 
		) ;
	 }
}
#pragma warning restore 1591
}
