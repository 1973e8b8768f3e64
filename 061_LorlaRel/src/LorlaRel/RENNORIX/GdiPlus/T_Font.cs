/*
 * Keeps a logical font description (name, color, pixel height, orientation, style, PPI) and
 * creates the matching System.Drawing.Font lazily in SelectFont. Height is stored as a negative
 * pixel count, and Size converts it to points through MulDiv with the current PPI. CreateFont
 * records a snapshot of the values that define the font. SelectFont rebuilds only when a setter
 * flagged a change and the snapshot differs, so a change of color alone never rebuilds. If
 * construction fails only because the style is missing, CreateFont retries with the first style
 * the family offers and writes that style back.
 */
#pragma warning disable 1591

using LorlaRel.RENNORIX.GdiPlus;
using DRAROVEL_Utils = global::LorlaRel.RENNORIX.DRAROVEL_Utils;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using System;

using System.Drawing;

namespace LorlaRel.RENNORIX.GdiPlus {
	internal class T_Font : LorlaRel.RTL.DRAROVEL_ObjectDisposable
	{
		internal System.Drawing.Font FFont;
		internal string FName ;
		internal DRAROVEL_Color FColor ;
		/// <summary>
		/// Negative pixel height; fget_Size and fset_Size convert it to and from points.
		/// </summary>
		internal int FHeight ;
		internal int FOrientation ;
		internal DRAROVEL_FontStyle  FStyle ;
		internal int FPixelsPerInch ;
		internal bool FChanged ;
		/// <summary>
		/// The st_ fields hold the values used at the last CreateFont and are compared by
		/// st_changed.
		/// </summary>
		protected internal string  st_Name ;
		protected internal DRAROVEL_FontStyle   st_Style ;
		protected internal int st_Height;
		protected internal int st_Orientation;
		protected internal int st_PixelsPerInch;
			internal struct FontState
			{	
				public T_Font Owner;
				public float _factor;
			}

		protected internal void st_store()
		{
			st_Name = FName;
			st_Style = FStyle;
			st_Height = FHeight;
			st_Orientation = FOrientation;
			st_PixelsPerInch = FPixelsPerInch;
		}

		/// <summary>
		/// Color is not compared, because the native font does not carry it.
		/// </summary>
		protected internal bool st_changed()
		{
			if ((st_Name == FName) && (st_Style == FStyle) && (st_Height == FHeight) &&
				(st_Orientation == FOrientation) && (st_PixelsPerInch == FPixelsPerInch))
			{
				return false;
			}
			return true;
		}

		internal void do_init( int _pixelsPerInch )
		{
			T_Font b = this;
			FName = "MS Sans Serif";
			FColor = DRAROVEL_Color.Black;
			FPixelsPerInch = _pixelsPerInch;
			// 8 points at 96 PPI is 8*96/72, about 10.67 pixels, stored negated as MulDiv's
			// integer result.
			FHeight = (-(LorlaRel.RTL.__Global.MulDiv(8,(FPixelsPerInch),72)) );
			FOrientation = 0;
			DRAROVEL_FontStyle fs = DRAROVEL_FontStyle.Regular;
			FStyle = fs;
			FChanged = false;
			b.st_store();

		}

		protected internal void fset_Name( string _name )
		{
			// An empty name is ignored, so the current name stays.
			if ((LorlaRel.RTL.__Global.IsStringEmpty( _name )))  {
				 return ;
            }
			
			if (FName != _name)
			{
				FName = _name;
				FChanged = true;
			}

		}
		protected internal void fset_Color( DRAROVEL_Color _color )
		{  
            if (FColor.ARGB != _color.ARGB)
            {
			    FColor = _color;
			    FChanged = true;
		    }
		}

		protected internal void fset_Orientation( int _orientation )
		{  
            if (FOrientation != _orientation)
            {
			    FOrientation = _orientation;
			    FChanged = true;
		    }
		}

		protected internal void fset_Style( DRAROVEL_FontStyle _style )
		{
			if ((FStyle != _style))
            {
				FStyle = _style;
				FChanged = true;
			}
		}

		protected internal int fget_Size( )
		{
			// FHeight is negative, so the negation yields a positive point size; a height of -16
			// at 96 PPI gives 12.
			int result = (-(LorlaRel.RTL.__Global.MulDiv(FHeight,72,(FPixelsPerInch))) );
			return result;
		}

		protected internal void fset_Size( int _size )
		{
			int h = (-(LorlaRel.RTL.__Global.MulDiv(_size,(FPixelsPerInch),72)) );
			if (FHeight != h)
			{
				FHeight = h;
				FChanged = true;
			}
		}

		protected internal void fset_PixelsPerInch( int _pixelsPerInch )
		{
			T_Font b = this;
			// The point size is read at the old PPI before FPixelsPerInch changes, so the size is
			// kept: 12 points at 96 PPI (height -16) becomes height -24 at 144 PPI.
			if (FPixelsPerInch != _pixelsPerInch)
			{
				// Calculates the new font height according to the new PPI value
				int tempSize = b.Size;

				FPixelsPerInch = _pixelsPerInch;
				FHeight = (-(LorlaRel.RTL.__Global.MulDiv(tempSize,(FPixelsPerInch),72)) );
				FChanged = true;
			}

		}

		protected internal override void doDestroy() {
			object o_RTL4;
 
			o_RTL4 = FFont ;
			LorlaRel.RTL.__Global.FreeObject( ref o_RTL4 ) ;
			FFont = (System.Drawing.Font)o_RTL4 ;
 
			base.doDestroy();
		}
		/// <summary>
		/// Runs do_init with 96 first and then sets FChanged, though SelectFont still builds the
		/// font because FFont is null.
		/// </summary>
		public T_Font() : this(96) {
			FName = "MS Sans Serif" ;
			FColor = DRAROVEL_Color.Black;
			FOrientation = 0 ;
			DRAROVEL_FontStyle fs = DRAROVEL_FontStyle.Regular;
			FStyle = fs;
			FChanged = true ;
		} //.ctor

		public T_Font(int _pixelsPerInch)
		{
			do_init( _pixelsPerInch );
			FFont = null;
		} //.ctor

		/// <summary>
		/// Regular is zero in System.Drawing.FontStyle, so only the four flag bits are carried
		/// over. Assigning through Style flags a change only if the result differs.
		/// </summary>
		public void SetFontStyle( System.Drawing.FontStyle _style )
		{
			T_Font b = this;
			DRAROVEL_FontStyle fs;			// Creates the font style

			fs = DRAROVEL_FontStyle.Regular; 
			
			if ((((int)_style) & (int)(System.Drawing.FontStyle.Bold)) == (int)(System.Drawing.FontStyle.Bold)) {
				fs = (DRAROVEL_FontStyle)( ((int)fs) | ((int)DRAROVEL_FontStyle.Bold) );
			}

			if ((((int)_style) & (int)(System.Drawing.FontStyle.Italic)) == (int)(System.Drawing.FontStyle.Italic)) {
				fs = (DRAROVEL_FontStyle)( ((int)fs) | ((int)DRAROVEL_FontStyle.Italic) );
			}

			if ((((int)_style) & (int)(System.Drawing.FontStyle.Strikeout)) == (int)(System.Drawing.FontStyle.Strikeout)) {
				fs = (DRAROVEL_FontStyle)( ((int)fs) | ((int)DRAROVEL_FontStyle.StrikeOut) );
			}

			if ((((int)_style) & (int)(System.Drawing.FontStyle.Underline)) == (int)(System.Drawing.FontStyle.Underline)) {
				fs = (DRAROVEL_FontStyle)( ((int)fs) | ((int)DRAROVEL_FontStyle.Underline) );
			}

			b.Style = fs;
		}

		/// <summary>
		/// Returns the cached font unless it is missing or a relevant value changed. _factor is not
		/// part of the snapshot, so a different factor alone does not rebuild an existing font.
		/// </summary>
		public System.Drawing.Font SelectFont(float _factor)
		{
			T_Font.FontState _l;
			System.Drawing.Font recreate_font;
 
			_l = new T_Font.FontState();
			_l.Owner = this;
			_l._factor = _factor;
			recreate_font = null ; 
			
			if (FFont == null) {
				CreateFont(ref _l);
			} else if ((FChanged) && (st_changed())) { 
				recreate_font = this.FFont;
				CreateFont(ref _l);
			}
			
			
			// The replaced font is freed only after CreateFont has set the new one.
			if (recreate_font != null) {
				object o_RTL5;
				o_RTL5 = recreate_font ;
				LorlaRel.RTL.__Global.FreeObject( ref o_RTL5 ) ;
				recreate_font = (System.Drawing.Font)o_RTL5 ;
			}
			System.Drawing.Font result = FFont;
			FChanged = false;
			return result;
		}

		public string  Name
		{
			get {
				return FName ;
			}
			set {
				fset_Name( value ) ;
			}
		}
		public DRAROVEL_Color  Color
		{
			get {
				return FColor ;
			}
			set {
				fset_Color( value ) ;
			}
		}
		public int Height
		{
			get {
				return FHeight ;
			}
		}
		public int Orientation
		{
			get {
				return FOrientation ;
			}
			set {
				fset_Orientation( value ) ;
			}
		}
		public DRAROVEL_FontStyle  Style
		{
			get {
				return FStyle ;
			}
			set {
				fset_Style( value ) ;
			}
		}
		public int Size
		{
			get {
				return fget_Size( ) ;
			}
			set {
				fset_Size( value ) ;
			}
		}
		public int PixelsPerInch
		{
			get {
				return FPixelsPerInch ;
			}
			set {
				fset_PixelsPerInch( value ) ;
			}
		}

		/// <summary>
		/// Reads the style through the Style property and maps each set bit onto its System.Drawing
		/// flag.
		/// </summary>
		public static System.Drawing.FontStyle GetNativeFontStyle( ref FontState a )
		{
			System.Drawing.FontStyle result = System.Drawing.FontStyle.Regular;
			// The bits 1, 2, 4 and 8 stand for bold, italic, underline and strikeout in
			// DRAROVEL_FontStyle.
			if (!(0 == ((int)a.Owner.Style & 1)))
			{
				result = (System.Drawing.FontStyle)( ((int)result) | ((int)System.Drawing.FontStyle.Bold));
			}
			if (!(0 == ((int)a.Owner.Style & 2)))
			{
				result = (System.Drawing.FontStyle)( ((int)result) | ((int)System.Drawing.FontStyle.Italic));
			}
			if (!(0 == ((int)a.Owner.Style & 4)))
			{
				result = (System.Drawing.FontStyle)( ((int)result) | ((int)System.Drawing.FontStyle.Underline));
			}
			if (!(0 == ((int)a.Owner.Style & 8)))
			{
				result = (System.Drawing.FontStyle)( ((int)result) | ((int)System.Drawing.FontStyle.Strikeout));
			}
			return result;
		}
		public static void CreateFont( ref FontState a )
		{
			// The snapshot is taken before construction, so it is updated even if creation throws.
			a.Owner.st_store();
			System.Drawing.FontStyle fs;

			fs = GetNativeFontStyle(ref a);
			try  {
				bool found = false ;
				if (LorlaRel.RTL.__Global.FontCollection != null)
				{ 
					// Families loaded into FontCollection are searched first, with an exact,
					// case-sensitive name match.
					for( int i=0;i<LorlaRel.RTL.__Global.FontCollection.Families.Length;i++) {
						
						if (LorlaRel.RTL.__Global.FontCollection.Families[i].Name == a.Owner.Name)
						{
							// Point size is -MulDiv(FHeight,72,PPI) times _factor: height -16 at
							// 96 PPI with factor 1.5 gives 18 points.
							a.Owner.FFont = new System.Drawing.Font(LorlaRel.RTL.__Global.FontCollection.Families[i]
																	,( (-(LorlaRel.RTL.__Global.MulDiv(a.Owner.FHeight,72,(a.Owner.FPixelsPerInch))) ) * (a._factor))
																	,fs 
																	,System.Drawing.GraphicsUnit.Point);
							found = true ;
							break;
						}
					
					}
				}

				if (!found) {
					a.Owner.FFont = new System.Drawing.Font(a.Owner.Name
													  ,( (-(LorlaRel.RTL.__Global.MulDiv(a.Owner.FHeight,72,(a.Owner.FPixelsPerInch))) ) * (a._factor))
													  ,fs 
													  ,System.Drawing.GraphicsUnit.Point);
				}
			} catch (Exception) {
				// Creating the family by name can itself throw if the system has no such family,
				// and that exception leaves this handler.
				System.Drawing.FontFamily fd = new System.Drawing.FontFamily(a.Owner.Name);
				try {
					// If the requested style exists, the failure had another cause, so the
					// original exception is rethrown.
					if(fd.IsStyleAvailable(fs))
						throw;

					// Tries Regular, Bold, Italic, then Bold|Italic, and stores the first one
					// available in Style. If none is found, fs is left unchanged for the retry.
					if (fd.IsStyleAvailable(System.Drawing.FontStyle.Regular))  {
						fs = System.Drawing.FontStyle.Regular;
						a.Owner.Style = DRAROVEL_FontStyle.Regular;
					}else if (fd.IsStyleAvailable(System.Drawing.FontStyle.Bold))  {
						fs = System.Drawing.FontStyle.Bold;
						a.Owner.Style = DRAROVEL_FontStyle.Bold;
					}else if (fd.IsStyleAvailable(System.Drawing.FontStyle.Italic))  {
						fs = System.Drawing.FontStyle.Italic ;
						a.Owner.Style = DRAROVEL_FontStyle.Italic;
					}else if (fd.IsStyleAvailable(System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic)) {
						fs = System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic;
						a.Owner.Style = DRAROVEL_FontStyle.Bold | DRAROVEL_FontStyle.Italic;
					}
					
					object o_RTL6;

					o_RTL6 = a.Owner.FFont ;
					LorlaRel.RTL.__Global.FreeObject( ref o_RTL6 ) ;
					a.Owner.FFont = (System.Drawing.Font)o_RTL6 ;

					a.Owner.FFont = new System.Drawing.Font(a.Owner.Name
													  ,( (-(LorlaRel.RTL.__Global.MulDiv(a.Owner.FHeight,72,(a.Owner.FPixelsPerInch))) ) * (a._factor))
													  ,fs 
													  ,System.Drawing.GraphicsUnit.Point);
					
				}
				finally		
				{
					object o_RTL7;

						// The family object is freed in finally, even when the exception is
						// rethrown.
						o_RTL7 = fd ;  
						LorlaRel.RTL.__Global.FreeObject( ref o_RTL7 ) ;
						fd = (System.Drawing.FontFamily)o_RTL7 ;
				}
			}

		}
	}
}
