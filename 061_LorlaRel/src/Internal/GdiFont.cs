/*
 * Holds font settings (name, color, pixel height, line spacing, style and ppi) and builds a GDI+
 * Font from them on demand. Setters go through apply methods, which set changed only when the
 * value really differs. GetFont rebuilds only when changed is set and isStateChanged also finds a
 * difference from the snapshot taken at the last creation, so a color change alone, or an edit
 * undone before the next call, reuses the existing Font. Height is kept as a negative pixel height
 * derived from point size and ppi. createFont converts it back to points, scales it, prefers a
 * matching family from the global font collection, and on failure retries with a style the family
 * offers.
 */
using System;
using System.Drawing;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace Internal
{
	#region GdiFont

	internal class GdiFont : LorlaRel.RTL.DRAROVEL_ObjectDisposable
	{
		internal Font nativeFont;
		internal string fontName;
		internal LorlaRel.RENNORIX.DRAROVEL_Color fontColor;
		internal int fontHeight;
		internal int lineSpace;
		internal LorlaRel.RENNORIX.DRAROVEL_FontStyle fontStyle;
		internal int fontPpi;
		/// <summary>
		/// Set by the apply methods on a real difference; cleared by reset and by every GetFont
		/// call.
		/// </summary>
		internal bool changed;

		#region GdiFont.FontContext

		/// <summary>
		/// Carries the owning font and the size scale factor into the static creation helpers.
		/// </summary>
		internal struct FontContext
		{
			public GdiFont Owner;
			public float Factor;
		}
		#endregion

		#region stored state

		/// <summary>
		/// Snapshot written by storeState at reset and at the start of each createFont; color is
		/// not part of it.
		/// </summary>
		protected internal string prevName;
		protected internal LorlaRel.RENNORIX.DRAROVEL_FontStyle prevStyle;
		protected internal int prevHeight;
		protected internal int prevLineSpace;
		protected internal int prevPpi;
		#endregion

		#region state handling

		protected internal void storeState()
		{
			prevName = fontName;
			prevStyle = fontStyle;
			prevHeight = fontHeight;
			prevLineSpace = lineSpace;
			prevPpi = fontPpi;
		}

		protected internal bool isStateChanged()
		{
			// Color is left out on purpose, because a GDI+ Font carries no color, so a color
			// change never forces a rebuild.
			if ((prevName == fontName) && (prevStyle == fontStyle) && (prevHeight == fontHeight) && (prevLineSpace == lineSpace) &&
				(prevPpi == fontPpi))
				return false;
			return true;
		}

		internal void reset( int ppi )
		{
			fontName = "MS Sans Serif";
			fontColor = LorlaRel.RENNORIX.DRAROVEL_Color.Black;
			fontPpi = ppi;
			// Default 8 points, stored as a negative pixel height: at 144 ppi, 8*144/72 gives -16.
			fontHeight = -LorlaRel.RTL.__Global.MulDiv( 8, fontPpi, 72 );
			lineSpace = 0;
			fontStyle = LorlaRel.RENNORIX.DRAROVEL_FontStyle.Regular;
			changed = false;

			// Snapshotting the defaults makes isStateChanged report false until some setting
			// actually differs.
			storeState();
		}

		protected internal void applyName( string name )
		{
			// An empty name is ignored and the current name stays.
			if ( LorlaRel.RTL.__Global.IsStringEmpty( name ) )
				return ;

			if ( fontName != name )
			{
				fontName = name;
				changed = true;
			}
		}

		protected internal void applyColor( LorlaRel.RENNORIX.DRAROVEL_Color clr )
		{
			if ( fontColor.ARGB != clr.ARGB )
			{
				fontColor = clr;
				changed = true;
			}
		}

		protected internal void applyLineSpace( int oLineSpace )
		{
			if ( lineSpace != oLineSpace )
			{
				lineSpace = oLineSpace;
				changed = true;
			}
		}

		protected internal void applyStyle( LorlaRel.RENNORIX.DRAROVEL_FontStyle st )
		{
			if ( fontStyle != st )
			{
				fontStyle = st;
				changed = true;
			}
		}

		protected internal int calcSize()
		{
			// Reverses the height conversion: a height of -12 at 96 ppi gives 12*72/96 = 9 points.
			int sz = - LorlaRel.RTL.__Global.MulDiv( fontHeight, 72, fontPpi );
			return sz;
		}

		protected internal void applySize( int sz )
		{
			int height = - LorlaRel.RTL.__Global.MulDiv( sz, fontPpi, 72 );

			if ( fontHeight != height )
			{
				fontHeight = height;
				changed = true;
			}
		}

		protected internal void applyPpi( int value )
		{
			int vheight;

			// Size is read while fontPpi still holds the old value, so the point size is kept
			// across the change: 9 points at 96 ppi (height -12) becomes height -18 at 144 ppi.
			if ( fontPpi != value )
			{
				vheight = Size;
				fontPpi = value;
				fontHeight = -LorlaRel.RTL.__Global.MulDiv( vheight, fontPpi, 72 );
				changed = true;
			}
		}
		#endregion

		protected internal override void doDestroy()
		{			
			object oObj;

			oObj = nativeFont; LorlaRel.RTL.__Global.FreeObject( ref oObj ); nativeFont = ( Font )oObj;

			base.doDestroy();
		}

		/// <summary>
		/// Chaining to GdiFont(96) runs reset first. This constructor then sets changed to true,
		/// while GdiFont(int) leaves it false; in both cases nativeFont is null, so the first
		/// GetFont creates the font.
		/// </summary>
		public GdiFont(): this ( 96 ) 
		{
    		fontName = "MS Sans Serif";
			fontColor = LorlaRel.RENNORIX.DRAROVEL_Color.Black;
			lineSpace = 0;
			fontStyle = LorlaRel.RENNORIX.DRAROVEL_FontStyle.Regular;
			changed = true;
		}

		public GdiFont( int ppi ) 
		{
			reset( ppi );
			nativeFont = null;
		}

		public void SetNativeStyle( FontStyle value )
		{
			LorlaRel.RENNORIX.DRAROVEL_FontStyle oStyle;

			oStyle = LorlaRel.RENNORIX.DRAROVEL_FontStyle.Regular;

			// Maps each GDI+ flag to its own flag and replaces the whole style through the Style
			// setter, so flags not set in value are cleared.
			if ( ( value & FontStyle.Bold ) == FontStyle.Bold )      oStyle |= LorlaRel.RENNORIX.DRAROVEL_FontStyle.Bold;
			if ( ( value & FontStyle.Italic ) == FontStyle.Italic )    oStyle |= LorlaRel.RENNORIX.DRAROVEL_FontStyle.Italic;
			if ( ( value & FontStyle.Strikeout ) == FontStyle.Strikeout )oStyle |= LorlaRel.RENNORIX.DRAROVEL_FontStyle.StrikeOut;
			if ( ( value & FontStyle.Underline ) == FontStyle.Underline )oStyle |= LorlaRel.RENNORIX.DRAROVEL_FontStyle.Underline;

			Style = oStyle;
		}

		/// <summary>
		/// factor is applied only when a Font is created. A call with a new factor while no setting
		/// differs returns the Font built with the earlier factor.
		/// </summary>
		public Font GetFont( float factor )
		{
			GdiFont.FontContext ctx;
			ctx.Owner = this;
			ctx.Factor = factor;
			Font oPrevFont;

			oPrevFont = null;

			if ( nativeFont == null ) {
				createFont( ref ctx );
			}
			else
			if ( ( changed ) && ( isStateChanged() ) ) {
				// The old Font is kept until createFont has produced its replacement, then freed.
				oPrevFont = nativeFont;
				createFont( ref ctx );
			}

			object oObj;

			if (oPrevFont != null)
			{
				oObj = oPrevFont; LorlaRel.RTL.__Global.FreeObject( ref oObj ); oPrevFont = ( Font )oObj;
			}

			Font result = nativeFont;
			// Cleared even when nothing was rebuilt, so later calls skip the state comparison
			// until a setter reports a difference.
			changed = false;
			return result;
		}

		public string Name
		{
			get
			{
				return fontName;
			}
			set
			{
				applyName( value );
			}
		}

		public LorlaRel.RENNORIX.DRAROVEL_Color Color
		{
			get
			{
				return fontColor;
			}
			set
			{
				applyColor( value );
			}
		}

		/// <summary>
		/// Negative pixel height, not points; Size gives the point value.
		/// </summary>
		public int Height
		{
			get
			{
				return fontHeight;
			}
		}

		public int GetLineSpace( )
		{
			return lineSpace;
		} 
		
		public void SetLineSpace( int value )
		{
			applyLineSpace( value );
		}

		public LorlaRel.RENNORIX.DRAROVEL_FontStyle Style
		{
			get
			{
				return fontStyle;
			}
			set
			{
				applyStyle( value );
			}
		}

		public int Size
		{
			get
			{
				return calcSize( );
			}
			set
			{
				applySize( value );
			}
		}

		public int GetPpi( )
		{
			return fontPpi;
		}

		public void SetPpi( int value )
		{
			applyPpi( value );
		}		

		#region font creation

		/// <summary>
		/// Bit values 1, 2, 4 and 8 are read as bold, italic, underline and strikeout in that
		/// order, and must match the DRAROVEL_FontStyle values.
		/// </summary>
		internal static FontStyle getNativeStyle( ref GdiFont.FontContext ctx )
		{
			FontStyle OStyle = FontStyle.Regular;

			if ( ( 1 & ( int )( ctx.Owner.Style ) ) != 0 )   OStyle |= FontStyle.Bold;
			if ( ( 2 & ( int )( ctx.Owner.Style ) ) != 0 )   OStyle |= FontStyle.Italic;
			if ( ( 4 & ( int )( ctx.Owner.Style ) ) != 0 )   OStyle |= FontStyle.Underline;
			if ( ( 8 & ( int )( ctx.Owner.Style ) ) != 0 )   OStyle |= FontStyle.Strikeout;

			return OStyle;
		}

		internal static void createFont(
			ref GdiFont.FontContext ctx
		)
		{
			// The snapshot is taken before building, so the values recorded are the ones this call
			// uses.
			ctx.Owner.storeState();
    		FontStyle OStyle = getNativeStyle( ref ctx );
    			
    		try
    		{
    			bool isLoaded = false;
    			if ( LorlaRel.RTL.__Global.FontCollection != null )
    			{
    				// Families are matched by exact name and the first match wins. The size in
    				// points is -MulDiv(Height, 72, ppi) * Factor: a height of -12 at 96 ppi with
    				// factor 1.5 gives 13.5.
    				for ( int i = 0; i < LorlaRel.RTL.__Global.FontCollection.Families.Length; ++i )
					if ( LorlaRel.RTL.__Global.FontCollection.Families[i].Name == ctx.Owner.Name )
					{
						ctx.Owner.nativeFont = new Font( LorlaRel.RTL.__Global.FontCollection.Families[i], - LorlaRel.RTL.__Global.MulDiv( ctx.Owner.Height, 72, ctx.Owner.fontPpi ) * ctx.Factor, OStyle, GraphicsUnit.Point );
						isLoaded = true;
						break;
					}
    			}

    			// With no global collection, or no family of that name in it, the font is created
    			// by name.
    			if ( !isLoaded )
    			{
    				ctx.Owner.nativeFont = new Font( ctx.Owner.Name, - LorlaRel.RTL.__Global.MulDiv( ctx.Owner.Height, 72, ctx.Owner.fontPpi ) * ctx.Factor, OStyle, GraphicsUnit.Point );
    			}
    		}
    		catch( System.Exception )
    		{
    			// If the family lacks the requested style, the fallback tries Regular, then Bold,
    			// then Italic, then Bold|Italic, writes the chosen style back to Style and builds
    			// again. If the requested style exists, the failure had another cause, so the
    			// family is freed and the exception is rethrown.
    			FontFamily oFF = new FontFamily( ctx.Owner.Name );

    			if ( !oFF.IsStyleAvailable( OStyle ) )
    			{
    				try
    				{
    					if ( oFF.IsStyleAvailable( FontStyle.Regular ) )
    					{
    						OStyle = FontStyle.Regular; ctx.Owner.Style = LorlaRel.RENNORIX.DRAROVEL_FontStyle.Regular;
    					}
    					else
    					if ( oFF.IsStyleAvailable( FontStyle.Bold ) )
    					{
    						OStyle = FontStyle.Bold; ctx.Owner.Style = LorlaRel.RENNORIX.DRAROVEL_FontStyle.Bold;
    					}
    					else
    					if ( oFF.IsStyleAvailable( FontStyle.Italic ) )
    					{
    						OStyle = FontStyle.Italic; ctx.Owner.Style = LorlaRel.RENNORIX.DRAROVEL_FontStyle.Italic;
    					}
    					else
    					if ( oFF.IsStyleAvailable( FontStyle.Bold | FontStyle.Italic ) )
    					{
    						OStyle = FontStyle.Bold | FontStyle.Italic; ctx.Owner.Style = LorlaRel.RENNORIX.DRAROVEL_FontStyle.Bold | 
						LorlaRel.RENNORIX.DRAROVEL_FontStyle.Italic;
    					}

    					object oObj;

    					oObj = ctx.Owner.nativeFont; LorlaRel.RTL.__Global.FreeObject( ref oObj ); ctx.Owner.nativeFont = ( Font )oObj;
    					// If none of the four styles is available, OStyle still holds the
    					// requested style and the retry uses it.
    					ctx.Owner.nativeFont = new Font( ctx.Owner.Name, - LorlaRel.RTL.__Global.MulDiv( ctx.Owner.Height, 72, ctx.Owner.fontPpi ) * ctx.Factor, OStyle, GraphicsUnit.Point );
    				}
					finally
					{
						{ object oObj = oFF; LorlaRel.RTL.__Global.FreeObject( ref oObj ); oFF = ( FontFamily )oObj; };
					}
    			}
    			else
    			{
    				object oObj = oFF; LorlaRel.RTL.__Global.FreeObject( ref oObj ); oFF = ( FontFamily )oObj;
    				throw;
    			}
    		}
		}
		#endregion	
	}
	
	#endregion
}
