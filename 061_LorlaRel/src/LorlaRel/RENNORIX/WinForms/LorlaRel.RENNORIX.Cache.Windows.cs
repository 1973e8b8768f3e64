/*
 * Builds and caches small hatch-pattern bitmaps for brush styles, one slot per style in a
 * six-entry table. GetBitmap maps a style to a slot index. When that slot is empty or holds a
 * different ARGB color, GetBitmap calls the matching generator, which sizes a local byte buffer
 * and fills it with BGRA pixels. It then copies that buffer into a new 32-bit ARGB bitmap through
 * LockBits. The cache owns every bitmap it hands out: a rebuild disposes the slot's previous
 * bitmap, and doDestroy disposes all that remain.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis ;

using LorlaRel.RENNORIX ;
using LorlaRel.RTL ;
using LorlaRel.RENNORIX.WinForms;

namespace LorlaRel.RENNORIX.WinForms
{
	/// <summary>
	/// One cache slot: the rendered pattern and the color it was drawn in, kept so a later request
	/// can tell whether the bitmap is still valid.
	/// </summary>
	internal struct T_BrushCacheBitmap
	{
		public System.Drawing.Bitmap  Bitmap;
		public DRAROVEL_Color GISColor;

	}

	/// <summary>
	/// Callers must not dispose a returned bitmap, and must not keep one across a call that
	/// rebuilds the same slot, since the rebuild disposes it.
	/// </summary>
	internal class T_BrushCache : DRAROVEL_ObjectDisposable
	{

		/// <summary>
		/// Indexed by slot id 0 to 5, as assigned by the first switch in GetBitmap.
		/// </summary>
		T_BrushCacheBitmap[] table ;

		protected override void doDestroy()
		{
			int i;
			// Visits every slot, because any slot may or may not have been built yet.
			for ( i = 0; i <= 5 ; i++)
			  if(table[i].Bitmap != null) table[i].Bitmap.Dispose();
		}

		public T_BrushCache()
			: base()
		{
			// Resizing the null field allocates six default slots, each with a null Bitmap, so the
			// first GetBitmap for a style always builds.
			System.Array.Resize<T_BrushCacheBitmap>(ref table, 6);
		}

		public System.Drawing.Bitmap GetBitmap( DRAROVEL_Color _clr, DRAROVEL_BrushStyle _bst )
		{
			int id ;
			byte[] pixels = null ;
			DRAROVEL_Color clr ;

			int szf ;
			int szd ;

			int szb = 0 ;//size of the bitmap
			System.Drawing.Imaging.BitmapData bmpdata;

			// Slot ids follow the generator order in the second switch rather than enum order.
			switch( _bst )
			 {
				case DRAROVEL_BrushStyle.Cross      : id = 1 ;
						 break ;
				case DRAROVEL_BrushStyle.DiagCross  : id = 2 ;
						 break ;
				case DRAROVEL_BrushStyle.BDiagonal  : id = 0 ;
						 break ;
				case DRAROVEL_BrushStyle.FDiagonal  : id = 3 ;
						 break ;
				case DRAROVEL_BrushStyle.Vertical    : id = 5 ;
						 break ;
				case DRAROVEL_BrushStyle.Horizontal  : id = 4 ;
						 break ;
                // Any other style shares slot 0 and so gets the BDiagonal pattern.
                default: id = 0;
                         break;
			 }

			clr = _clr ;

			// Only ARGB is compared, so two colors with the same ARGB reuse the cached bitmap.
			if(table[id].Bitmap == null || clr.ARGB != table[id].GISColor.ARGB)
			{

			  table[id].GISColor = clr ;

			  switch( id )
			   {
				  case 0  : BDiagonal ( out szb, ref pixels, out szf, out szd, clr ) ;
								break ;
				  case 1  : Cross  ( out szb, ref pixels, out szf, out szd, clr ) ;
								break ;
				  case 2  : DiagCross  ( out szb, ref pixels, out szf, out szd, clr ) ;
								break ;
				  case 3  : FDiagonal  ( out szb, ref pixels, out szf, out szd, clr ) ;
								break ;
				  case 4  : Horizontal    ( out szb, ref pixels, out szf, out szd, clr ) ;
								break ;
				  case 5  : Vertical  ( out szb, ref pixels, out szf, out szd, clr ) ;
								break ;
                  default: break;
			   }

			  // Disposing here invalidates any bitmap an earlier call returned for this slot.
			  if(table[id].Bitmap != null) table[id].Bitmap.Dispose();
			  table[id].Bitmap = new System.Drawing.Bitmap(szb, szb, System.Drawing.Imaging.PixelFormat.Format32bppArgb ) ;

			  bmpdata = table[id].Bitmap.LockBits ( new System.Drawing.Rectangle( 0, 0, szb, szb ),
					   System.Drawing.Imaging.ImageLockMode.ReadWrite ,
					   table[id].Bitmap.PixelFormat ) ;

              try
              {
                  // Copies the buffer as one block: for 32 bits per pixel the stride is width × 4,
                  // so rows are contiguous. For example, an 8-pixel pattern gives 8 × 8 × 4 = 256
                  // bytes.
                  Marshal.Copy(pixels, 0, bmpdata.Scan0, szb * szb * 4);
              }
              finally
              {
                  // Runs in finally so the bitmap is never left locked if the copy throws.
                  table[id].Bitmap.UnlockBits(bmpdata);
              }
           }

			return table[id].Bitmap ;
		}

		/// <summary>
		/// Fills an 8×8 buffer with color on the anti-diagonal where row + column = 7, from (0,7)
		/// to (7,0). All other pixels get zero bytes, which is fully transparent. Bytes go B, G, R,
		/// A, matching the in-memory order of Format32bppArgb.
		/// </summary>
		void  BDiagonal(out int sz, ref byte[] pixels, out int szf, out int szd, DRAROVEL_Color color )
		{
			sz = 8 ; //size of the bitmap
			int number = sz * sz * 4 ;
			// Resizing a null array creates it, so the buffer passed in as null from GetBitmap is
			// allocated here.
			System.Array.Resize<byte>(ref pixels, number ) ; 

			szf = 1 ;
			szd = 2 ;

			for( var Iaux_21 = 0 ; Iaux_21 <= sz - 1 ; Iaux_21++ )
			{
				for( var Iaux_22 = 0 ; Iaux_22 <= sz - 1 ; Iaux_22++ )
				{
					if( (Iaux_21 + Iaux_22 == sz - 1 ) )
					{
						{ pixels[4 * ( ( Iaux_21 )* sz + ( Iaux_22 ) )] = color.B ; pixels[4 * ( ( Iaux_21 )* sz + ( Iaux_22 ) ) + 1] = color.G ; pixels[4 * ( ( Iaux_21 )* sz + ( Iaux_22 ) ) + 2] = color.R ; pixels[4 * ( ( Iaux_21 )* sz + ( Iaux_22 ) ) + 3] = color.A ; } 
						continue ;
					}
					{ pixels[4 * ( ( Iaux_21 )* sz + ( Iaux_22 ) )] = 0 ; pixels[4 * ( ( Iaux_21 )* sz + ( Iaux_22 ) ) + 1] = 0 ; pixels[4 * ( ( Iaux_21 )* sz + ( Iaux_22 ) ) + 2] = 0 ; pixels[4 * ( ( Iaux_21 )* sz + ( Iaux_22 ) ) + 3] = 0 ; } 
				} 
			} 
		}

		/// <summary>
		/// Fills a 6×6 buffer with row 3 and column 3 colored, giving 6 + 6 − 1 = 11 colored
		/// pixels.
		/// </summary>
		void Cross( out int sz, ref byte[] pixels, out int szf, out int szd, DRAROVEL_Color color )
		{
			sz = 6 ;
			int number = sz * sz * 4 ;
			System.Array.Resize<byte>(ref pixels, number ) ;

			szf = 1 ;
			szd = 1 ;

			for( var Iaux_23 = 0 ; Iaux_23 <= sz - 1 ; Iaux_23++ )
			{
				for( var Iaux_24 = 0 ; Iaux_24 <= sz - 1 ; Iaux_24++ )
				{
					if( (Iaux_23 == 3 || Iaux_24 == 3 ) )
					{
						{ pixels[4 * ( ( Iaux_23 )* sz + ( Iaux_24 ) )] = color.B ; pixels[4 * ( ( Iaux_23 )* sz + ( Iaux_24 ) ) + 1] = color.G ; pixels[4 * ( ( Iaux_23 )* sz + ( Iaux_24 ) ) + 2] = color.R ; pixels[4 * ( ( Iaux_23 )* sz + ( Iaux_24 ) ) + 3] = color.A ; } 
						continue ;
					}
					{ pixels[4 * ( ( Iaux_23 )* sz + ( Iaux_24 ) )] = 0 ; pixels[4 * ( ( Iaux_23 )* sz + ( Iaux_24 ) ) + 1] = 0 ; pixels[4 * ( ( Iaux_23 )* sz + ( Iaux_24 ) ) + 2] = 0 ; pixels[4 * ( ( Iaux_23 )* sz + ( Iaux_24 ) ) + 3] = 0 ; } 
				} 
			} 
		}

		/// <summary>
		/// Fills an 8×8 buffer along two diagonals.
		/// </summary>
		void DiagCross( out int sz, ref byte[] pixels, out int szf, out int szd, DRAROVEL_Color color )
		{
			sz = 8 ;
			int number = sz * sz * 4 ;
			System.Array.Resize<byte>(ref pixels, number ) ;

			szf = 1 ;
			szd = 2 ;

			for( var Iaux_25 = 0 ; Iaux_25 <= sz - 1 ; Iaux_25++ )
			{
				for( var Iaux_26 = 0 ; Iaux_26 <= sz - 1 ; Iaux_26++ )
				{
					// Colored where row equals column, or otherwise where row + column = 8. For
					// example, (2,6) and (6,2) are colored, and row 0 has only (0,0).
					if( (Iaux_25 != Iaux_26 ? Iaux_25 + Iaux_26 == sz : true ) )
					{
						{ pixels[4 * ( ( Iaux_25 )* sz + ( Iaux_26 ) )] = color.B ; pixels[4 * ( ( Iaux_25 )* sz + ( Iaux_26 ) ) + 1] = color.G ; pixels[4 * ( ( Iaux_25 )* sz + ( Iaux_26 ) ) + 2] = color.R ; pixels[4 * ( ( Iaux_25 )* sz + ( Iaux_26 ) ) + 3] = color.A ; } 
						continue ;
					}
					{ pixels[4 * ( ( Iaux_25 )* sz + ( Iaux_26 ) )] = 0 ; pixels[4 * ( ( Iaux_25 )* sz + ( Iaux_26 ) ) + 1] = 0 ; pixels[4 * ( ( Iaux_25 )* sz + ( Iaux_26 ) ) + 2] = 0 ; pixels[4 * ( ( Iaux_25 )* sz + ( Iaux_26 ) ) + 3] = 0 ; } 
				} 
			} 
		}

		/// <summary>
		/// Fills an 8×8 buffer with color on the main diagonal, where row equals column.
		/// </summary>
		void FDiagonal( out int sz, ref byte[] pixels, out int szf, out int szd, DRAROVEL_Color color )
		{
			sz = 8 ;
			int number = sz * sz * 4 ;
			System.Array.Resize<byte>(ref pixels, number ) ;

			szf = 1 ;
			szd = 2 ;

			for( var Iaux_27 = 0 ; Iaux_27 <= sz - 1 ; Iaux_27++ )
			{
				for( var Iaux_28 = 0 ; Iaux_28 <= sz - 1 ; Iaux_28++ )
				{
					if( (Iaux_27 == Iaux_28 ) )
					{
						{ pixels[4 * ( ( Iaux_27 )* sz + ( Iaux_28 ) )] = color.B ; pixels[4 * ( ( Iaux_27 )* sz + ( Iaux_28 ) ) + 1] = color.G ; pixels[4 * ( ( Iaux_27 )* sz + ( Iaux_28 ) ) + 2] = color.R ; pixels[4 * ( ( Iaux_27 )* sz + ( Iaux_28 ) ) + 3] = color.A ; } 
						continue ;
					}
					{ pixels[4 * ( ( Iaux_27 )* sz + ( Iaux_28 ) )] = 0 ; pixels[4 * ( ( Iaux_27 )* sz + ( Iaux_28 ) ) + 1] = 0 ; pixels[4 * ( ( Iaux_27 )* sz + ( Iaux_28 ) ) + 2] = 0 ; pixels[4 * ( ( Iaux_27 )* sz + ( Iaux_28 ) ) + 3] = 0 ; } 
				} 
			} 
		}

		/// <summary>
		/// Fills a 6×6 buffer with column 3 colored in every row, giving a vertical line when
		/// tiled.
		/// </summary>
		void Vertical( out int sz, ref byte[] pixels, out int szf, out int szd, DRAROVEL_Color color )
		{
			sz = 6 ;
			int number = sz * sz * 4 ;
			System.Array.Resize<byte>(ref pixels, number ) ;

			szf = 1 ;
			szd = 1 ;

			for( var Iaux_29 = 0 ; Iaux_29 <= sz - 1 ; Iaux_29++ )
			{
				for( var Iaux_2A = 0 ; Iaux_2A <= sz - 1 ; Iaux_2A++ )
				{
					if( (Iaux_2A == 3 ) )
					{
						{ pixels[4 * ( ( Iaux_29 )* sz + ( Iaux_2A ) )] = color.B ; pixels[4 * ( ( Iaux_29 )* sz + ( Iaux_2A ) ) + 1] = color.G ; pixels[4 * ( ( Iaux_29 )* sz + ( Iaux_2A ) ) + 2] = color.R ; pixels[4 * ( ( Iaux_29 )* sz + ( Iaux_2A ) ) + 3] = color.A ; } 
						continue ;
					}
					{ pixels[4 * ( ( Iaux_29 )* sz + ( Iaux_2A ) )] = 0 ; pixels[4 * ( ( Iaux_29 )* sz + ( Iaux_2A ) ) + 1] = 0 ; pixels[4 * ( ( Iaux_29 )* sz + ( Iaux_2A ) ) + 2] = 0 ; pixels[4 * ( ( Iaux_29 )* sz + ( Iaux_2A ) ) + 3] = 0 ; } 
				} 
			} 
		}

		/// <summary>
		/// Fills a 6×6 buffer with row 3 colored across its full width, giving a horizontal line
		/// when tiled.
		/// </summary>
		void Horizontal( out int sz, ref byte[] pixels, out int szf, out int szd, DRAROVEL_Color color )
		{
			sz = 6 ;
			int number = sz * sz * 4 ;
			System.Array.Resize<byte>(ref pixels, number ) ;

			szf = 1 ;
			szd = 1 ;

			for( var Iaux_2B = 0 ; Iaux_2B <= sz - 1 ; Iaux_2B++ )
			{
				for( var Iaux_2C = 0 ; Iaux_2C <= sz - 1 ; Iaux_2C++ )
				{
					if( (Iaux_2B == 3 ) )
					{
						{ pixels[4 * ( ( Iaux_2B )* sz + ( Iaux_2C ) )] = color.B ; pixels[4 * ( ( Iaux_2B )* sz + ( Iaux_2C ) ) + 1] = color.G ; pixels[4 * ( ( Iaux_2B )* sz + ( Iaux_2C ) ) + 2] = color.R ; pixels[4 * ( ( Iaux_2B )* sz + ( Iaux_2C ) ) + 3] = color.A ; } 
						continue ;
					}
					{ pixels[4 * ( ( Iaux_2B )* sz + ( Iaux_2C ) )] = 0 ; pixels[4 * ( ( Iaux_2B )* sz + ( Iaux_2C ) ) + 1] = 0 ; pixels[4 * ( ( Iaux_2B )* sz + ( Iaux_2C ) ) + 2] = 0 ; pixels[4 * ( ( Iaux_2B )* sz + ( Iaux_2C ) ) + 3] = 0 ; } 
				} 
			} 
		}
	}  // T_BrushCache
}
