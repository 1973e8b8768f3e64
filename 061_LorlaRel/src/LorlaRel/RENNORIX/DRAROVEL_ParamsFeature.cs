/*
 * Holds the drawing parameters for vector features: legend visibility, smart size, fill colour,
 * fill bitmap and pattern, outline style, width, colour, back colour, bitmap and pattern, and X/Y
 * offsets with an offset position. Most values have a typed setter and a text setter. The typed
 * setter compares with the stored value, releases any linked DRAROVEL_ParamsField, clears the
 * cached text, stores the value and calls Touch. The text setter parses through __Global helpers,
 * which either link a field object or produce a plain value that is routed back through the typed
 * setter. AssignInternal copies a whole instance, doDestroy releases the owned bitmaps and field
 * objects, and jk scales sizes by a factor.
 */
using System;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	///   Class which stores parameters used to draw vectors using graphically
	///   selected features e.g. colours or fonts.
	/// </summary>
	public class DRAROVEL_ParamsFeature : DRAROVEL_ParamsVector
	{
	   /// <summary>
	   ///   True if parameter is shown on the legend.
	   /// </summary>
	   internal bool FShowLegend;

	   /// <summary>
	   ///   Size of the parameter if VCT size setting is enabled.
	   ///   Points if > 0.
	   ///   Screen pixels if smaller than 0.
	   ///   -268435455 to make lines not visible.
	   /// </summary>
	   internal int FSmartSize;

	   /// <summary>
	   /// Raw text last given to SmartSizeAsText. fset_SmartSize resets it to "" whenever the
	   /// number changes, and ConstructParamSize combines it with the number and field to build the
	   /// text form.
	   /// </summary>
	   internal string FSmartSizeAsText  ;
		/// <summary>
		/// Field object linked when parsing SmartSizeAsText produces one. While it is non-null, the
		/// text setter does not write the parsed number into SmartSize.
		/// </summary>
		internal DRAROVEL_ParamsField FSmartSizeField ;
		public bool ShowLegend
		{
		  get {
		     return FShowLegend;
		  } 
		  set {
		      fset_ShowLegend(value);
		  }
		}
		/// <summary>
		/// Reads FSmartSize directly; unlike OutlineWidth or OffsetX, it does not go through
		/// GetFieldSize with Shape.
		/// </summary>
		public int SmartSize
		{
		  get {
		     return FSmartSize;
		  } 
		  set  {
		     fset_SmartSize(value);
		  }
		}
		public string SmartSizeAsText
		{
		  get {
		     return  fget_SmartSizeAsText();
		  } 
		  set  {
		      fset_SmartSizeAsText(value);
		  }
		}
		internal void fset_ShowLegend( bool a )
		{
			// Writes go to the object returned by CreateNew, while reads use this object; each setter
			// follows this pattern.
			DRAROVEL_ParamsFeature fThis = ( DRAROVEL_ParamsFeature ) CreateNew() ;
			if( fThis.FShowLegend == a ) return ;
			fThis.FShowLegend = a ;
			fThis.Touch() ;
		}
		/// <summary>
		/// If the value is unchanged, the method returns before touching the field or the text, so
		/// an existing field link and text survive. A real change drops the field link and the
		/// text, so the number alone now describes the size.
		/// </summary>
		internal void fset_SmartSize( int a )
		{
			DRAROVEL_ParamsFeature fThis = ( DRAROVEL_ParamsFeature ) CreateNew() ;
			if( fThis.FSmartSize == a ) return ;
			object obj_ = fThis.FSmartSizeField ;
			// FreeObject takes the reference by ref, and whatever it leaves in obj_ is written
			// back into the field.
			LorlaRel.RTL.__Global.FreeObject( ref obj_ ) ;
			fThis.FSmartSizeField = (DRAROVEL_ParamsField)(obj_);
			fThis.FSmartSize = a ;
			fThis.FSmartSizeAsText = "" ;
			fThis.Touch() ;
		}
		/// <summary>
		/// Builds the text from the stored raw text, the current SmartSize number and the linked
		/// field together.
		/// </summary>
		internal string fget_SmartSizeAsText()
		{
			DRAROVEL_ParamsFeature fThis = this ;
			string result_ = __Global.ConstructParamSize ( FSmartSizeAsText ,  fThis.SmartSize ,  FSmartSizeField ) ;
			return result_ ;
		}
		/// <summary>
		/// Parses text into either a number or a field link, then records the raw text on the
		/// object returned by CreateNew.
		/// </summary>
		internal void fset_SmartSizeAsText ( string a )
		{
			DRAROVEL_ParamsFeature fThis = this ;
			DRAROVEL_ParamsFeature params_ ;
			// Seeds the parse with the current size, so text that yields no number leaves
			// SmartSize as it was.
			int count_ = fThis.SmartSize ;
			try {
			   // ParseParamSize receives this object and a ref to FSmartSizeField, so a field link
			   // is stored on this object, not on the one returned by CreateNew.
			   __Global.ParseParamSize ( this ,  a ,  ref count_ ,  ref FSmartSizeField ) ;
			   // The number is applied only when no field was linked. Going through the SmartSize
			   // setter clears FSmartSizeAsText, which is why the raw text is stored only after
			   // this line.
			   if( FSmartSizeField == null ) fThis.SmartSize = count_ ;
			   params_ = ( DRAROVEL_ParamsFeature ) CreateNew() ;
			   // Touch runs only when the text really differs. For example, setting the same text
			   // twice produces one Touch from this block.
			   if( params_.FSmartSizeAsText != a ) {
			      params_.FSmartSizeAsText = a ;
			      params_.Touch() ;
			   }
			} catch( System.Exception ) {
			   DRAROVEL_Logger.AsWarning( "Bad SmartSize" , "\"" + a + "\"" ) ;
			}
		}

	   /// <summary>
	   ///   Color of the parameter if COLOR setting is enabled.
	   /// </summary> 
	   internal DRAROVEL_Color FColor ;
		/// <summary>
		/// Field link for the fill colour. It replaces the plain FColor when GetFieldColor resolves
		/// the colour.
		/// </summary>
		internal DRAROVEL_ParamsField FColorField ;
		public DRAROVEL_Color Color
		{
		  get {
		     return fget_Color();
		  } 
		  set {
		      fset_Color(value);
		  }
		}
		public string ColorAsText
		{
		  get {
		     return  fget_ColorAsText();
		  } 
		  set  {
		      fset_ColorAsText(value);
		  }
		}
		/// <summary>
		/// The resolved colour comes from GetFieldColor with the base class Shape, the plain FColor
		/// and the colour field.
		/// </summary>
		internal DRAROVEL_Color fget_Color()
		{
			DRAROVEL_ParamsFeature fThis = this ;
			DRAROVEL_Color result_ = __Global.GetFieldColor( fThis.Shape ,  FColor ,  FColorField ) ;
			return result_ ;
		}
		internal void fset_Color ( DRAROVEL_Color a )
		{
			DRAROVEL_ParamsFeature fThis = ( DRAROVEL_ParamsFeature ) CreateNew() ;
			// Colours are compared by ARGB only; equal ARGB means no change, no field release and
			// no Touch.
			if( fThis.FColor.ARGB ==  a.ARGB ) return ;
			object obj_ = fThis.FColorField ;
			LorlaRel.RTL.__Global.FreeObject( ref obj_ ) ;
			fThis.FColorField = (DRAROVEL_ParamsField)(obj_);
			fThis.FColor = a ;
			fThis.Touch() ;
		}
		/// <summary>
		/// Passes the raw FColor rather than the resolved Color. OutlineColorAsText, by contrast,
		/// passes the resolved OutlineColor.
		/// </summary>
		internal string fget_ColorAsText ()
		{
			string result_ = __Global.fVF( FColor ,  FColorField ) ;
			return result_ ;
		}
		/// <summary>
		/// The colour has no cached text field. Only the resulting colour or field link is kept,
		/// not the string given.
		/// </summary>
		internal void fset_ColorAsText ( string a )
		{
			DRAROVEL_ParamsFeature fThis = this ;
			// Starts from the resolved colour, so text that sVv leaves unchanged writes the same
			// ARGB back, and the setter then returns early.
			DRAROVEL_Color color_ = fThis.Color ;
			try {
			   __Global.sVv( this ,  a ,  ref color_ ,  ref FColorField ) ;
			   if( FColorField == null ) fThis.Color = color_ ;
			} catch( System.Exception ) {
			   DRAROVEL_Logger.AsWarning( "Bad Color" , "\"" + a + "\"" ) ;
			}
		}

	   /// <summary>
	   ///   Face bitmap of the parameter if FILLPATTERN setting is enabled.
	   /// </summary>
	   internal DRAROVEL_Bitmap FBitmap ;
		public DRAROVEL_Bitmap Bitmap
		{
		  get {
		     return fget_Bitmap();
		  } 
		  set {
		      fset_Bitmap(value);
		  }
		}
		/// <summary>
		/// Returns the stored reference itself; the caller gets the object this instance owns, not
		/// a copy.
		/// </summary>
		internal DRAROVEL_Bitmap fget_Bitmap()
		{
			DRAROVEL_Bitmap result_ = FBitmap ;
			return result_ ;
		}
		/// <summary>
		/// Compares references, not bitmap contents. A different reference frees the stored bitmap
		/// first. A null argument leaves the field as FreeObject left it, with no Touch. Otherwise
		/// a new bitmap copies a through Assign, so the caller keeps ownership of a.
		/// </summary>
		internal void fset_Bitmap ( DRAROVEL_Bitmap a )
		{
			DRAROVEL_ParamsFeature fThis = ( DRAROVEL_ParamsFeature ) CreateNew() ;
			if( a != fThis.FBitmap )
			{
			   object obj_ = fThis.FBitmap ;
			   LorlaRel.RTL.__Global.FreeObject( ref obj_ ) ;
			   fThis.FBitmap = (DRAROVEL_Bitmap)(obj_);
			   if( a == null ) return ;
			   fThis.FBitmap = new DRAROVEL_Bitmap() ;
			   if( a != null ) fThis.FBitmap.Assign( a ) ;
			   fThis.Touch() ;
			}
		}

	   /// <summary>
	   ///   Face pattern of the parameter if FILLPATTERN setting is enabled,
	   ///   poTransparent if no pattern.
	   /// </summary>
	   internal DRAROVEL_BrushStyle FPattern ;
		/// <summary>
		/// Reads FPattern directly, with no field lookup.
		/// </summary>
		public DRAROVEL_BrushStyle Pattern
		{
		  get {
		     return FPattern;
		  } 
		  set {
		      fset_Pattern(value);
		  }
		}
		public string PatternAsText
		{
		  get {
		     return fget_PatternAsText();
		  } 
		  set {
		      fset_PatternAsText(value);
		  }
		}
		internal void fset_Pattern( DRAROVEL_BrushStyle a )
		{
			DRAROVEL_ParamsFeature fThis = ( DRAROVEL_ParamsFeature ) CreateNew() ;
			if( fThis.FPattern == a ) return ;
			fThis.FPattern = a ;
			fThis.Touch() ;
		}
		/// <summary>
		/// Virtual; the text combines the fill bitmap and the pattern, and the first argument is
		/// passed as null.
		/// </summary>
		internal virtual string fget_PatternAsText()
		{
			DRAROVEL_ParamsFeature fThis = this ;
			string result_ = __Global.aVa ( null ,  FBitmap ,  fThis.Pattern ) ;
			return result_ ;
		}
		/// <summary>
		/// Virtual; gV7 parses the text with oCfgBkp into a symbol, a bitmap and a pattern. Only
		/// the bitmap and pattern are used. Both start from the current values, so parts the text
		/// does not mention keep their current setting.
		/// </summary>
		internal virtual void fset_PatternAsText( string _value )
		{
			DRAROVEL_ParamsFeature fThis = this ;
			DRAROVEL_SymbolAbstract symbol_ = null;
			DRAROVEL_Bitmap bitmap_ = fThis.Bitmap ;
			DRAROVEL_BrushStyle pattern_ = fThis.Pattern ;
			try {
			   __Global.gV7( oCfgBkp ,  _value ,  ref symbol_ ,  ref bitmap_ ,  ref pattern_ ,  false ) ;
			   // The Bitmap setter stores its own copy, so the parsed bitmap_ is not kept by this
			   // object.
			   fThis.Bitmap = bitmap_ ;
			   // A parsed bitmap that is a different object from the stored one is freed here
			   // after copying. When gV7 left bitmap_ as the existing stored bitmap, the
			   // references are equal and nothing is freed.
			   if( bitmap_ != null && bitmap_ != fThis.Bitmap ) {
			      object obj_ = bitmap_ ;
			      LorlaRel.RTL.__Global.FreeObject( ref obj_ ) ;
			      bitmap_ = (DRAROVEL_Bitmap)(obj_);
			   }
			   // The pattern is set after the bitmap, so an exception from the bitmap step skips
			   // the pattern change.
			   fThis.Pattern = pattern_ ;
			} catch( System.Exception ) {
			   DRAROVEL_Logger.AsWarning( "Bad Pattern" , "\"" + _value + "\"" ) ;
			}
		}

	   /// <summary>
	   ///   Outline style of the parameter if OUTLINE setting is enabled, psClear if no 
	   ///   outline.
	   /// </summary>
	   internal DRAROVEL_PenStyle FOutlineStyle ;

	   /// <summary>
	   /// Raw text last given to OutlineStyleAsText, reset to "" when fset_OutlineStyle changes the
	   /// style.
	   /// </summary>
	   internal string FOutlineStyleAsText  ;
		/// <summary>
		/// Field link for the outline style. It is set by YV9 during text parsing and released by
		/// the typed setter and doDestroy.
		/// </summary>
		internal DRAROVEL_ParamsField FOutlineStyleField ;
		public DRAROVEL_PenStyle OutlineStyle
		{
		  get {
		     return fget_OutlineStyle();
		  } 
		  set {
		      fset_OutlineStyle(value);
		  }
		}
		public string OutlineStyleAsText
		{
		  get {
		     return  fget_OutlineStyleAsText();
		  } 
		  set  {
		      fset_OutlineStyleAsText(value);
		  }
		}
		/// <summary>
		/// The resolved pen style comes from GetFieldPen with Shape, the plain style and the style
		/// field.
		/// </summary>
		internal DRAROVEL_PenStyle fget_OutlineStyle()
		{
			DRAROVEL_ParamsFeature fThis = this ;
			DRAROVEL_PenStyle result_ = __Global.GetFieldPen( fThis.Shape ,  FOutlineStyle ,  FOutlineStyleField ) ;
			return result_ ;
		}
		internal void fset_OutlineStyle( DRAROVEL_PenStyle a )
		{
			DRAROVEL_ParamsFeature fThis = ( DRAROVEL_ParamsFeature ) CreateNew() ;
			if( fThis.FOutlineStyle == a ) return ;
			object obj_ = fThis.FOutlineStyleField ;
			LorlaRel.RTL.__Global.FreeObject( ref obj_ ) ;
			fThis.FOutlineStyleField = (DRAROVEL_ParamsField)(obj_);
			fThis.FOutlineStyle = a ;
			fThis.FOutlineStyleAsText = "" ;
			fThis.Touch() ;
		}
		/// <summary>
		/// Virtual; the text is built by YV4 from the raw text, the resolved style and the field,
		/// with a null first argument.
		/// </summary>
		internal virtual string fget_OutlineStyleAsText()
		{
			DRAROVEL_ParamsFeature fThis = this ;
			string result_ = __Global.YV4 ( null ,  FOutlineStyleAsText ,  fThis.OutlineStyle ,  FOutlineStyleField ) ;
			return result_ ;
		}
		/// <summary>
		/// Virtual; same flow as the size text setters, but YV9 also receives oCfgBkp, a symbol
		/// slot that is not used afterwards, and a false flag.
		/// </summary>
		internal virtual void fset_OutlineStyleAsText( string _value )
		{
			DRAROVEL_ParamsFeature params_ ;
			DRAROVEL_ParamsFeature fThis = this ;
			DRAROVEL_SymbolAbstract symbol_ = null;
			DRAROVEL_PenStyle outlinestyle_ = fThis.OutlineStyle ;
			try {
			   __Global.YV9 ( oCfgBkp ,  this ,  _value ,  ref symbol_ ,  ref outlinestyle_ ,  ref FOutlineStyleField ,  false ) ;
			   // The parsed style is applied only without a field link. The setter clears
			   // FOutlineStyleAsText, so the raw text is stored after it.
			   if( FOutlineStyleField == null ) fThis.OutlineStyle = outlinestyle_ ;
			   params_ = ( DRAROVEL_ParamsFeature ) CreateNew() ;
			   if( params_.FOutlineStyleAsText != _value ) {
			      params_.FOutlineStyleAsText = _value ;
			      params_.Touch() ;
			   }
			} catch( System.Exception ) {
			   DRAROVEL_Logger.AsWarning( "Bad OutlineStyle" , "\"" + _value + "\"" ) ;
			}
		}

	   /// <summary>
	   ///   Outline width of the parameter if OUTLINE setting is enabled.
	   ///   Points if > 0.
	   ///   Screen pixels if smaller than 0.
	   ///   -268435455 to make lines not visible.
	   /// </summary>
	   internal int FOutlineWidth  ;

	   /// <summary>
	   /// Raw text last given to OutlineWidthAsText, reset to "" by fset_OutlineWidth on a real
	   /// change.
	   /// </summary>
	   internal string FOutlineWidthAsText  ;
		/// <summary>
		/// Field link for the outline width. While it is non-null, the text setter does not write
		/// the parsed number.
		/// </summary>
		internal DRAROVEL_ParamsField FOutlineWidthField ;
		public int OutlineWidth
		{
		  get {
		     return fget_OutlineWidth();
		  } 
		  set  {
		     fset_OutlineWidth(value);
		  }
		}
		public string OutlineWidthAsText
		{
		  get {
		     return  fget_OutlineWidthAsText();
		  } 
		  set  {
		      fset_OutlineWidthAsText(value);
		  }
		}
		/// <summary>
		/// Resolved through GetFieldSize with Shape, so the result can differ from the plain
		/// FOutlineWidth when a field is linked.
		/// </summary>
		internal int fget_OutlineWidth()
		{
			DRAROVEL_ParamsFeature fThis = this ;
			int result_ = __Global.GetFieldSize( fThis.Shape ,  FOutlineWidth ,  FOutlineWidthField ) ;
			return result_ ;
		}
		/// <summary>
		/// Compares against the plain FOutlineWidth, not the resolved width. A change drops the
		/// field link and cached text, then calls Touch.
		/// </summary>
		internal void fset_OutlineWidth( int a )
		{
			DRAROVEL_ParamsFeature fThis = ( DRAROVEL_ParamsFeature ) CreateNew() ;
			if( fThis.FOutlineWidth == a ) return ;
			object obj_ = fThis.FOutlineWidthField ;
			LorlaRel.RTL.__Global.FreeObject( ref obj_ ) ;
			fThis.FOutlineWidthField = (DRAROVEL_ParamsField)(obj_);
			fThis.FOutlineWidth = a ;
			fThis.FOutlineWidthAsText = "" ;
			fThis.Touch() ;
		}
		/// <summary>
		/// Combines the raw text, the resolved outline width and the field into the text form.
		/// </summary>
		internal string fget_OutlineWidthAsText()
		{
			DRAROVEL_ParamsFeature fThis = this ;
			string result_ = __Global.ConstructParamSize ( FOutlineWidthAsText ,  fThis.OutlineWidth ,  FOutlineWidthField ) ;
			return result_ ;
		}
		internal void fset_OutlineWidthAsText ( string a )
		{
			DRAROVEL_ParamsFeature fThis = this ;
			DRAROVEL_ParamsFeature params_ ;
			// Seeds the parse with the resolved width, so text without a number keeps the current
			// value.
			int count_ = fThis.OutlineWidth ;
			try {
			   __Global.ParseParamSize ( this ,  a ,  ref count_ ,  ref FOutlineWidthField ) ;
			   // The width is applied only when no field was linked, and before the raw text is
			   // recorded, because the setter blanks that text.
			   if( FOutlineWidthField == null ) fThis.OutlineWidth = count_ ;
			   params_ = ( DRAROVEL_ParamsFeature ) CreateNew() ;
			   if( params_.FOutlineWidthAsText != a ) {
			      params_.FOutlineWidthAsText = a ;
			      params_.Touch() ;
			   }
			} catch( System.Exception ) {
			   DRAROVEL_Logger.AsWarning( "Bad OutlineWidth" , "\"" + a + "\"" ) ;
			}
		}

	   /// <summary>
	   ///   Face color of the parameter if OUTLINE setting is enabled.
	   /// </summary> 
	   internal DRAROVEL_Color FOutlineColor ;
		/// <summary>
		/// Field link for the outline colour, used by GetFieldColor and fVF.
		/// </summary>
		internal DRAROVEL_ParamsField FOutlineColorField ;
		public DRAROVEL_Color OutlineColor
		{
		  get {
		     return fget_OutlineColor();
		  } 
		  set {
		      fset_OutlineColor(value);
		  }
		}
		public string OutlineColorAsText
		{
		  get {
		     return  fget_OutlineColorAsText();
		  } 
		  set  {
		      fset_OutlineColorAsText(value);
		  }
		}
		/// <summary>
		/// Resolved through GetFieldColor with Shape, the plain outline colour and its field.
		/// </summary>
		internal DRAROVEL_Color fget_OutlineColor()
		{
			DRAROVEL_ParamsFeature fThis = this ;
			DRAROVEL_Color result_ = __Global.GetFieldColor( fThis.Shape ,  FOutlineColor ,  FOutlineColorField ) ;
			return result_ ;
		}
		/// <summary>
		/// Compares ARGB only; a change releases the field link and calls Touch. There is no cached
		/// text to clear.
		/// </summary>
		internal void fset_OutlineColor( DRAROVEL_Color a )
		{
			DRAROVEL_ParamsFeature fThis = ( DRAROVEL_ParamsFeature ) CreateNew() ;
			if( fThis.FOutlineColor.ARGB ==  a.ARGB ) return ;
			object obj_ = fThis.FOutlineColorField ;
			LorlaRel.RTL.__Global.FreeObject( ref obj_ ) ;
			fThis.FOutlineColorField = (DRAROVEL_ParamsField)(obj_);
			fThis.FOutlineColor = a ;
			fThis.Touch() ;
		}
		/// <summary>
		/// Passes the resolved OutlineColor to fVF, unlike ColorAsText, which passes the raw
		/// FColor.
		/// </summary>
		internal string fget_OutlineColorAsText()
		{
			DRAROVEL_ParamsFeature fThis = this ;
			string result_ = __Global.fVF( fThis.OutlineColor ,  FOutlineColorField ) ;
			return result_ ;
		}
		internal void fset_OutlineColorAsText ( string a )
		{
			DRAROVEL_ParamsFeature fThis = this ;
			// Starts from the resolved colour so that unchanged text writes back an equal ARGB,
			// which the setter ignores.
			DRAROVEL_Color color_ = fThis.OutlineColor ;
			try {
			   __Global.sVv( this ,  a ,  ref color_ ,  ref FOutlineColorField ) ;
			   if( FOutlineColorField == null ) fThis.OutlineColor = color_ ;
			} catch( System.Exception ) {
			   DRAROVEL_Logger.AsWarning( "Bad OutlineColor" , "\"" + a + "\"" ) ;
			}
		}

	   /// <summary>
	   ///   Face background color of the parameter if OUTLINE setting is enabled.
	   /// </summary> 
	   internal DRAROVEL_Color FOutlineBackcolor ;
		/// <summary>
		/// Plain value with no text form or field link; the getter reads the field directly.
		/// </summary>
		public DRAROVEL_Color OutlineBackcolor
		{
		  get {
		     return FOutlineBackcolor;
		  } 
		  set {
		      fset_OutlineBackcolor(value);
		  }
		}
		internal void fset_OutlineBackcolor( DRAROVEL_Color a )
		{
			DRAROVEL_ParamsFeature fThis = ( DRAROVEL_ParamsFeature ) CreateNew() ;
			// Compares ARGB only; an equal colour causes no Touch.
			if( fThis.FOutlineBackcolor.ARGB ==  a.ARGB ) return ;
			fThis.FOutlineBackcolor = a ;
			fThis.Touch() ;
		}

	   /// <summary>
	   ///   Face bitmap of the parameter if OUTLINE setting is enabled.
	   /// </summary>
	   internal DRAROVEL_Bitmap FOutlineBitmap ;
		public DRAROVEL_Bitmap OutlineBitmap
		{
		  get {
		     return fget_OutlineBitmap();
		  } 
		  set {
		      fset_OutlineBitmap(value);
		  }
		}
		/// <summary>
		/// Returns the owned bitmap reference itself, not a copy.
		/// </summary>
		internal DRAROVEL_Bitmap fget_OutlineBitmap()
		{
			DRAROVEL_Bitmap result_ = FOutlineBitmap ;
			return result_ ;
		}
		/// <summary>
		/// Same rules as fset_Bitmap: reference comparison, the old bitmap freed, null clears
		/// without Touch, and non-null is copied into a new bitmap.
		/// </summary>
		internal void fset_OutlineBitmap ( DRAROVEL_Bitmap a )
		{
			DRAROVEL_ParamsFeature fThis = ( DRAROVEL_ParamsFeature ) CreateNew() ;
			if( a != fThis.FOutlineBitmap )
			{
			   object obj_ = fThis.FOutlineBitmap ;
			   LorlaRel.RTL.__Global.FreeObject( ref obj_ ) ;
			   fThis.FOutlineBitmap = (DRAROVEL_Bitmap)(obj_);
			   if( a == null ) return ;
			   fThis.FOutlineBitmap = new DRAROVEL_Bitmap() ;
			   if( a != null ) fThis.FOutlineBitmap.Assign( a ) ;
			   fThis.Touch() ;
			}
		}

	   /// <summary>
	   ///   Face pattern of the parameter if OUTLINE setting is enabled.
	   /// </summary>
	   internal DRAROVEL_BrushStyle FOutlinePattern ;
		public DRAROVEL_BrushStyle OutlinePattern
		{
		  get {
		     return FOutlinePattern;
		  } 
		  set {
		      fset_OutlinePattern(value);
		  }
		}
		public string OutlinePatternAsText
		{
		  get {
		     return fget_OutlinePatternAsText();
		  } 
		  set {
		      fset_OutlinePatternAsText(value);
		  }
		}
		internal void fset_OutlinePattern( DRAROVEL_BrushStyle a )
		{
			DRAROVEL_ParamsFeature fThis = ( DRAROVEL_ParamsFeature ) CreateNew() ;
			if( fThis.FOutlinePattern == a ) return ;
			fThis.FOutlinePattern = a ;
			fThis.Touch() ;
		}
		/// <summary>
		/// Virtual; the text combines the outline bitmap and outline pattern through aVa, with a
		/// null first argument.
		/// </summary>
		internal virtual string fget_OutlinePatternAsText()
		{
			DRAROVEL_ParamsFeature fThis = this ;
			string result_ = __Global.aVa ( null ,  FOutlineBitmap ,  fThis.OutlinePattern ) ;
			return result_ ;
		}
		/// <summary>
		/// Virtual; parses with gV7 and oCfgBkp like PatternAsText, but writes to the outline
		/// bitmap and pattern. The parsed symbol is not used.
		/// </summary>
		internal virtual void fset_OutlinePatternAsText( string _value )
		{
			DRAROVEL_ParamsFeature fThis = this ;
			DRAROVEL_SymbolAbstract symbol_ = null;
			DRAROVEL_Bitmap outlinebitmap_ = fThis.OutlineBitmap ;
			DRAROVEL_BrushStyle outlinepattern_ = fThis.OutlinePattern ;
			try {
			   __Global.gV7( oCfgBkp ,  _value ,  ref symbol_ ,  ref outlinebitmap_ ,  ref outlinepattern_ ,  false ) ;
			   fThis.OutlineBitmap = outlinebitmap_ ;
			   // The setter stored its own copy, so a parsed bitmap that is a different object is
			   // freed here.
			   if( outlinebitmap_ != null && outlinebitmap_ != fThis.OutlineBitmap ) {
			      object obj_ = outlinebitmap_ ;
			      LorlaRel.RTL.__Global.FreeObject( ref obj_ ) ;
			      outlinebitmap_ = (DRAROVEL_Bitmap)(obj_);
			   }
			   fThis.OutlinePattern = outlinepattern_ ;
			} catch( System.Exception ) {
			   DRAROVEL_Logger.AsWarning( "Bad OutlinePattern" , "\"" + _value + "\"" ) ;
			}
		}

	   /// <summary>
	   ///   X offset of the parameter if OFFSET setting is enabled.
	   ///   Points if > 0.
	   ///   Screen pixels if smaller than 0.
	   /// </summary>
	   internal int FOffsetX  ;

	   /// <summary>
	   /// Raw text last given to OffsetXAsText, reset to "" when fset_OffsetX changes the number.
	   /// </summary>
	   internal string FOffsetXAsText  ;
		/// <summary>
		/// Field link for the X offset. GetFieldSize resolves OffsetX with it.
		/// </summary>
		internal DRAROVEL_ParamsField FOffsetXField ;
		public int OffsetX
		{
		  get {
		     return fget_OffsetX();
		  } 
		  set  {
		     fset_OffsetX(value);
		  }
		}
		public string OffsetXAsText
		{
		  get {
		     return  fget_OffsetXAsText();
		  } 
		  set  {
		      fset_OffsetXAsText(value);
		  }
		}
		/// <summary>
		/// Resolved through GetFieldSize with Shape, the plain offset and the field.
		/// </summary>
		internal int fget_OffsetX()
		{
			DRAROVEL_ParamsFeature fThis = this ;
			int result_ = __Global.GetFieldSize( fThis.Shape ,  FOffsetX ,  FOffsetXField ) ;
			return result_ ;
		}
		/// <summary>
		/// Compares the plain offset; a change drops the field link and text, then calls Touch.
		/// </summary>
		internal void fset_OffsetX( int a )
		{
			DRAROVEL_ParamsFeature fThis = ( DRAROVEL_ParamsFeature ) CreateNew() ;
			if( fThis.FOffsetX == a ) return ;
			object obj_ = fThis.FOffsetXField ;
			LorlaRel.RTL.__Global.FreeObject( ref obj_ ) ;
			fThis.FOffsetXField = (DRAROVEL_ParamsField)(obj_);
			fThis.FOffsetX = a ;
			fThis.FOffsetXAsText = "" ;
			fThis.Touch() ;
		}
		internal string fget_OffsetXAsText()
		{
			DRAROVEL_ParamsFeature fThis = this ;
			string result_ = __Global.ConstructParamSize ( FOffsetXAsText ,  fThis.OffsetX ,  FOffsetXField ) ;
			return result_ ;
		}
		/// <summary>
		/// Parses text into either an offset or a field link, applies the number only without a
		/// link, then stores the raw text on the object returned by CreateNew.
		/// </summary>
		internal void fset_OffsetXAsText ( string a )
		{
			DRAROVEL_ParamsFeature fThis = this ;
			DRAROVEL_ParamsFeature params_ ;
			int count_ = fThis.OffsetX ;
			try {
			   __Global.ParseParamSize ( this ,  a ,  ref count_ ,  ref FOffsetXField ) ;
			   if( FOffsetXField == null ) fThis.OffsetX = count_ ;
			   params_ = ( DRAROVEL_ParamsFeature ) CreateNew() ;
			   if( params_.FOffsetXAsText != a ) {
			      params_.FOffsetXAsText = a ;
			      params_.Touch() ;
			   }
			} catch( System.Exception ) {
			   DRAROVEL_Logger.AsWarning( "Bad OffsetX" , "\"" + a + "\"" ) ;
			}
		}

	   /// <summary>
	   ///   Y offset of the parameter if OFFSET setting is enabled.
	   ///   Points if > 0.
	   ///   Screen pixels if smaller than 0.
	   /// </summary>
	   internal int FOffsetY  ;

	   /// <summary>
	   /// Raw text last given to OffsetYAsText, reset to "" when fset_OffsetY changes the number.
	   /// </summary>
	   internal string FOffsetYAsText  ;
		/// <summary>
		/// Field link for the Y offset, resolved together with FOffsetY by GetFieldSize.
		/// </summary>
		internal DRAROVEL_ParamsField FOffsetYField ;
		public int OffsetY
		{
		  get {
		     return fget_OffsetY();
		  } 
		  set  {
		     fset_OffsetY(value);
		  }
		}
		public string OffsetYAsText
		{
		  get {
		     return  fget_OffsetYAsText();
		  } 
		  set  {
		      fset_OffsetYAsText(value);
		  }
		}
		/// <summary>
		/// Resolved through GetFieldSize with Shape, the plain offset and the field.
		/// </summary>
		internal int fget_OffsetY()
		{
			DRAROVEL_ParamsFeature fThis = this ;
			int result_ = __Global.GetFieldSize( fThis.Shape ,  FOffsetY ,  FOffsetYField ) ;
			return result_ ;
		}
		internal void fset_OffsetY( int a )
		{
			DRAROVEL_ParamsFeature fThis = ( DRAROVEL_ParamsFeature ) CreateNew() ;
			if( fThis.FOffsetY == a ) return ;
			object obj_ = fThis.FOffsetYField ;
			LorlaRel.RTL.__Global.FreeObject( ref obj_ ) ;
			fThis.FOffsetYField = (DRAROVEL_ParamsField)(obj_);
			fThis.FOffsetY = a ;
			fThis.FOffsetYAsText = "" ;
			fThis.Touch() ;
		}
		internal string fget_OffsetYAsText()
		{
			DRAROVEL_ParamsFeature fThis = this ;
			string result_ = __Global.ConstructParamSize ( FOffsetYAsText ,  fThis.OffsetY ,  FOffsetYField ) ;
			return result_ ;
		}
		/// <summary>
		/// Same parse order as OffsetXAsText: the number is applied before the raw text is stored,
		/// because fset_OffsetY blanks the text.
		/// </summary>
		internal void fset_OffsetYAsText ( string a )
		{
			DRAROVEL_ParamsFeature fThis = this ;
			DRAROVEL_ParamsFeature params_ ;
			int count_ = fThis.OffsetY ;
			try {
			   __Global.ParseParamSize ( this ,  a ,  ref count_ ,  ref FOffsetYField ) ;
			   if( FOffsetYField == null ) fThis.OffsetY = count_ ;
			   params_ = ( DRAROVEL_ParamsFeature ) CreateNew() ;
			   if( params_.FOffsetYAsText != a ) {
			      params_.FOffsetYAsText = a ;
			      params_.Touch() ;
			   }
			} catch( System.Exception ) {
			   DRAROVEL_Logger.AsWarning( "Bad OffsetY" , "\"" + a + "\"" ) ;
			}
		}

	   /// <summary>
	   ///   OffsetPosition of the element if OFFSET setting is enabled.
	   /// </summary>
	   internal DRAROVEL_OffsetPosition FOffsetPosition ;
		public DRAROVEL_OffsetPosition OffsetPosition
		{
		  get {
		     return fget_OffsetPosition();
		  } 
		  set {
		      fset_OffsetPosition(value);
		  }
		}
		internal DRAROVEL_OffsetPosition fget_OffsetPosition()
		{
			DRAROVEL_OffsetPosition result_ = FOffsetPosition ;
			return result_ ;
		}
		/// <summary>
		/// Plain value with no text or field; an equal value causes no Touch.
		/// </summary>
		internal void fset_OffsetPosition( DRAROVEL_OffsetPosition a )
		{
			DRAROVEL_ParamsFeature fThis = ( DRAROVEL_ParamsFeature ) CreateNew() ;
			if( fThis.FOffsetPosition == a ) return ;
			fThis.FOffsetPosition = a ;
			fThis.Touch() ;
		}
		/// <summary>
		/// Copies every parameter from a DRAROVEL_ParamsFeature source directly into this object's
		/// fields, without Touch. A null source is replaced by a fresh default instance, which
		/// resets the values to their defaults.
		/// </summary>
		internal override void AssignInternal( LorlaRel.RTL.TPersistent _source )
		{
			DRAROVEL_ParamsFeature fThis = this ;
			LorlaRel.RTL.TPersistent source_ ;
			if( _source == null  )
			{

			   source_ = new DRAROVEL_ParamsFeature() ;
			} else {
			   source_ =  _source;
			}
			try {
			   // A source that is not a DRAROVEL_ParamsFeature copies none of these fields but is
			   // still passed to the base class.
			   if( (source_) is DRAROVEL_ParamsFeature  ) {
			      // Values are read through the source's public getters, so Color, OutlineStyle,
			      // OutlineWidth and the offsets are copied as resolved values. The matching field
			      // is then copied separately with assignEx.
			      FShowLegend = ((DRAROVEL_ParamsFeature)(source_)).ShowLegend  ;
					FSmartSize = ((DRAROVEL_ParamsFeature)(source_)).SmartSize  ;
					FSmartSizeAsText = ((DRAROVEL_ParamsFeature)(source_)).SmartSizeAsText  ;
					 DRAROVEL_ParamsField.assignEx( this ,  ref FSmartSizeField ,  ((DRAROVEL_ParamsFeature)(source_)). FSmartSizeField  ) ;
					FColor = ((DRAROVEL_ParamsFeature)(source_)).Color  ;
					 DRAROVEL_ParamsField.assignEx( this ,  ref FColorField ,  ((DRAROVEL_ParamsFeature)(source_)). FColorField  ) ;
					// Copies the bitmap through assignBitmap rather than sharing the source's
					// reference, so each object frees its own bitmap.
					fThis.assignBitmap( ((DRAROVEL_ParamsFeature)(source_)).Bitmap  ) ;
					FPattern = ((DRAROVEL_ParamsFeature)(source_)).Pattern  ;
					FOutlineStyle = ((DRAROVEL_ParamsFeature)(source_)).OutlineStyle  ;
					FOutlineStyleAsText = ((DRAROVEL_ParamsFeature)(source_)).OutlineStyleAsText  ;
					 DRAROVEL_ParamsField.assignEx( this ,  ref FOutlineStyleField ,  ((DRAROVEL_ParamsFeature)(source_)). FOutlineStyleField  ) ;
					FOutlineWidth = ((DRAROVEL_ParamsFeature)(source_)).OutlineWidth  ;
					FOutlineWidthAsText = ((DRAROVEL_ParamsFeature)(source_)).OutlineWidthAsText  ;
					 DRAROVEL_ParamsField.assignEx( this ,  ref FOutlineWidthField ,  ((DRAROVEL_ParamsFeature)(source_)). FOutlineWidthField  ) ;
					FOutlineColor = ((DRAROVEL_ParamsFeature)(source_)).OutlineColor  ;
					 DRAROVEL_ParamsField.assignEx( this ,  ref FOutlineColorField ,  ((DRAROVEL_ParamsFeature)(source_)). FOutlineColorField  ) ;
					FOutlineBackcolor = ((DRAROVEL_ParamsFeature)(source_)).OutlineBackcolor  ;
					fThis.assignOutlineBitmap( ((DRAROVEL_ParamsFeature)(source_)).OutlineBitmap  ) ;
					FOutlinePattern = ((DRAROVEL_ParamsFeature)(source_)).OutlinePattern  ;
					FOffsetX = ((DRAROVEL_ParamsFeature)(source_)).OffsetX  ;
					FOffsetXAsText = ((DRAROVEL_ParamsFeature)(source_)).OffsetXAsText  ;
					 DRAROVEL_ParamsField.assignEx( this ,  ref FOffsetXField ,  ((DRAROVEL_ParamsFeature)(source_)). FOffsetXField  ) ;
					FOffsetY = ((DRAROVEL_ParamsFeature)(source_)).OffsetY  ;
					FOffsetYAsText = ((DRAROVEL_ParamsFeature)(source_)).OffsetYAsText  ;
					 DRAROVEL_ParamsField.assignEx( this ,  ref FOffsetYField ,  ((DRAROVEL_ParamsFeature)(source_)). FOffsetYField  ) ;
					FOffsetPosition = ((DRAROVEL_ParamsFeature)(source_)).OffsetPosition  ;
				}
				// The base class copy runs after this class's fields, and it runs for any source
				// type.
				base.AssignInternal ( source_ ) ;
			} finally {
				 // Only the temporary default instance created for a null source is freed; a
				 // caller's source is never freed here.
				 if( source_ != _source ) {
				    object obj_ = source_ ;
				    LorlaRel.RTL.__Global.FreeObject( ref obj_ ) ;
				     source_ = (LorlaRel.RTL.TPersistent)(obj_);
				 }
			}
		}
		/// <summary>
		/// Same reference check and copy as fset_Bitmap, but it writes to this object directly and
		/// never calls Touch.
		/// </summary>
		internal void assignBitmap ( DRAROVEL_Bitmap a )
		{
			if( a != FBitmap )
			{
			   object obj_ = FBitmap ;
			   LorlaRel.RTL.__Global.FreeObject( ref obj_ ) ;
			   FBitmap = (DRAROVEL_Bitmap)(obj_);
			   if( a == null  ) return  ;
			   FBitmap = new DRAROVEL_Bitmap() ;
			   if( a != null  ) FBitmap.Assign( a ) ;
			}
		}
		/// <summary>
		/// Outline counterpart of assignBitmap, writing FOutlineBitmap on this object without
		/// Touch.
		/// </summary>
		internal void assignOutlineBitmap ( DRAROVEL_Bitmap a )
		{
			if( a != FOutlineBitmap )
			{
			   object obj_ = FOutlineBitmap ;
			   LorlaRel.RTL.__Global.FreeObject( ref obj_ ) ;
			   FOutlineBitmap = (DRAROVEL_Bitmap)(obj_);
			   if( a == null  ) return  ;
			   FOutlineBitmap = new DRAROVEL_Bitmap() ;
			   if( a != null  ) FOutlineBitmap.Assign( a ) ;
			}
		}
		/// <summary>
		/// Releases the two owned bitmaps and the seven field links, then lets the base class
		/// finish.
		/// </summary>
		protected internal override void doDestroy()
		{
			object obj = FBitmap ;
			LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			FBitmap = (DRAROVEL_Bitmap)(obj);
			obj = FOutlineBitmap ;
			LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			FOutlineBitmap = (DRAROVEL_Bitmap)(obj);
			obj = FSmartSizeField ;
			LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			FSmartSizeField = (DRAROVEL_ParamsField)(obj);
			obj = FColorField ;
			LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			FColorField = (DRAROVEL_ParamsField)(obj);
			obj = FOutlineStyleField ;
			LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			FOutlineStyleField = (DRAROVEL_ParamsField)(obj);
			obj = FOutlineColorField ;
			LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			FOutlineColorField = (DRAROVEL_ParamsField)(obj);
			obj = FOutlineWidthField ;
			LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			FOutlineWidthField = (DRAROVEL_ParamsField)(obj);
			obj = FOffsetXField ;
			LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			FOffsetXField = (DRAROVEL_ParamsField)(obj);
			obj = FOffsetYField ;
			LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			FOffsetYField = (DRAROVEL_ParamsField)(obj);
			base.doDestroy();
		}

	   /// <summary>
	   /// Only FSmartSizeAsText is set to "" here; the other text caches start as null until a
	   /// setter or an assignment fills them.
	   /// </summary>
	   public DRAROVEL_ParamsFeature() : base ()
		{

		   FSmartSizeAsText  =
		  "";

		}
		public override void Assign( LorlaRel.RTL.TPersistent _source )
		{
			// The copy goes into the object returned by CreateNew, just as the setters do.
			DRAROVEL_ParamsFeature fThis = ( DRAROVEL_ParamsFeature ) CreateNew() ;
		   fThis.AssignInternal( _source ) ;
		}
		/// <summary>
		/// Static form of the size scaling; it delegates to jk with this class's metaclass
		/// instance.
		/// </summary>
		public static int SizeHelper( int _size ,  double _factor )
		{
			return jk( DRAROVEL_ParamsFeature.MetaClass.Instance ,  _size ,  _factor ) ;
		}
		public override DRAROVEL_ParamsAbstract.MetaClass GetMetaClass()
		{
			return DRAROVEL_ParamsFeature.MetaClass.Instance ;
		}
		/// <summary>
		/// The size -268435455 is returned unchanged. Magnitudes above 1000000000 keep only the
		/// remainder after dividing by 1000000000, scale it, then restore the sign. For example,
		/// 1000000150 with factor 2 gives 300, and -1000000150 gives -300. Any other size is simply
		/// scaled: 10 with factor 1.5 gives 15.
		/// </summary>
		public static int jk ( DRAROVEL_ParamsFeature.MetaClass a ,  int _size ,  double _factor )
		{
			int result_ ;
			if( _size == -268435455 ) {
			   result_ = -268435455 ;
			} else if( LorlaRel.RTL.__Global.Abs( _size ) > 1000000000 ) {
			   result_ = (int)LorlaRel.RTL.__Global.RoundS( (double)(LorlaRel.RTL.__Global.Abs( _size ) % 1000000000) * _factor );
			   if( _size < 0 ) result_ = -result_ ;
			} else {
			   result_ = (int)LorlaRel.RTL.__Global.RoundS( (double)(_size) * _factor );
			}
			return result_ ;
		}


	   /// <summary>
	   /// Metaclass, which can be used to access static methods and properties.
	   /// </summary>
		public new class MetaClass : DRAROVEL_ParamsVector.MetaClass
		 {
		    /// <summary>
		    /// Single shared metaclass instance, created once by the static constructor below.
		    /// </summary>
		    public static readonly DRAROVEL_ParamsFeature.MetaClass Instance;
   		    protected internal MetaClass():base() {
   		    }
   		    static MetaClass() {
   		    Instance = new DRAROVEL_ParamsFeature.MetaClass();}
			public override System.Type ActualType() { return typeof( DRAROVEL_ParamsFeature ) ; }
			/// <summary>
			/// Creates a default-constructed DRAROVEL_ParamsFeature.
			/// </summary>
			public override object @new()
			{
				return new DRAROVEL_ParamsFeature() ;
			}
			/// <summary>
			/// Virtual instance form of SizeHelper; it passes this metaclass to jk.
			/// </summary>
			public virtual int SizeHelper( int _size ,  double _factor )
			{
				return DRAROVEL_ParamsFeature.jk( this ,  _size ,  _factor ) ;
			}
		}
	}
}
