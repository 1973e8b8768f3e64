/*
 * Builds and caches small hatch-pattern tile bitmaps, one slot per hatch brush style. GetBitmap
 * maps a style to one of six slots. When that slot is empty or was drawn in another color,
 * GetBitmap has a pattern routine fill a BGRA byte array held in a HatchTileState, then copies
 * those bytes into a new 32-bit ARGB bitmap. The cache owns every bitmap it hands out: it disposes
 * a slot's old tile when rebuilding it, and doDestroy disposes whatever remains. Callers must not
 * dispose a returned bitmap, and should expect it to be disposed by a later request for the same
 * style in another color.
 */
namespace LorlaRel.RENNORIX.GdiPlus {
    /// <summary>
    /// Pairs a cached tile with the color it was drawn in, so GetBitmap can tell whether the slot
    /// is stale.
    /// </summary>
    internal struct T_BrushCacheBitmap {
        public System.Drawing.Bitmap Bitmap ;
        public DRAROVEL_Color            GISColor ;
    };

    internal class T_BrushCache : LorlaRel.RTL.DRAROVEL_ObjectDisposable {
        #region private definitions

        /// <summary>
        /// Six slots, indexed 0 to 5 in the order of the style switch in GetBitmap; the constructor
        /// sizes the array and doDestroy walks the same range.
        /// </summary>
        internal T_BrushCacheBitmap[] aBitmap  ;
        #endregion private definitions

        #region Disposable
        /// <inheritdoc/>
        protected internal override void doDestroy(
        ) {
            int i ;
            int cnt;
            cnt = 5 ;
            // The bound of 5 covers all six slots the constructor allocates; slots whose style was
            // never requested still have a null Bitmap and are skipped.
            for( i = 0 ; i <= cnt ; ++i ) {
                if( aBitmap [i].Bitmap != null )
                    aBitmap [i].Bitmap.Dispose() ;
            }
        }
        #endregion Disposable

        #region private definitions

        /// <summary>
        /// Scratch state passed by ref from GetBitmap to a pattern routine: dim is the tile edge in
        /// pixels, arr holds dim*dim*4 bytes in B,G,R,A order, i and k are the row and column
        /// counters, and clr is the color of set pixels.
        /// </summary>
        internal struct HatchTileState {
            public int                                  dim  ;
            public byte[]                               arr   ;

            public int                                  i ;
            public int                                  k ;
            public  DRAROVEL_Color                          clr;
        };

        #endregion private definitions

        #region constructors
        public T_BrushCache() {
            // Resizing the null field creates six default entries with null Bitmap, so the first
            // request for each style always builds its tile.
            System.Array.Resize<T_BrushCacheBitmap>( ref aBitmap, 6 ) ;
        }
        #endregion constructors

        #region internal methods

        /// <summary>
        /// Returns the tile for the style and color, rebuilding it only when the slot is empty or
        /// its color differs. A style missing from the switch leaves l at 0 and gets the BDiagonal
        /// tile.
        /// </summary>
        public System.Drawing.Bitmap GetBitmap( LorlaRel.RENNORIX.DRAROVEL_Color _clr, LorlaRel.RENNORIX.DRAROVEL_BrushStyle _bst )
        {
            HatchTileState a;
            int l;
            System.Drawing.Imaging.BitmapData lb;
            // Starting from default leaves arr null, so Array.Resize in the pattern routine
            // allocates a fresh array on every rebuild.
            HatchTileState empty = default( HatchTileState ) ;
            a = empty ;

            l = 0 ;
            switch( _bst ) {
                case DRAROVEL_BrushStyle.BDiagonal  : l = 0 ; break ;
                case DRAROVEL_BrushStyle.Cross      : l = 1 ; break ;
                case DRAROVEL_BrushStyle.DiagCross  : l = 2 ; break ;
                case DRAROVEL_BrushStyle.FDiagonal  : l = 3 ; break ;
                case DRAROVEL_BrushStyle.Horizontal : l = 4 ; break ;
                case DRAROVEL_BrushStyle.Vertical   : l = 5 ; break ;
            }
            a.clr = _clr ;
            // The cache key is the whole ARGB value, so the same RGB with a different alpha still
            // forces a rebuild.
            if (( aBitmap [l].Bitmap == null) || ( a.clr.ARGB != aBitmap [l].GISColor.ARGB) )
            {
                aBitmap[l].GISColor = a.clr;

                switch (l)
                {
                    case 0: dot(ref a); break;
                    case 1: dou(ref a); break;
                    case 2: dov(ref a); break;
                    case 3: dow(ref a); break;
                    case 4: dox(ref a); break;
                    case 5: doy(ref a); break;
                }

                // The old tile is disposed only once the new pixel bytes are ready; any caller
                // still holding the old reference now has a disposed bitmap.
                if (aBitmap[l].Bitmap != null) aBitmap[l].Bitmap.Dispose();
                aBitmap[l].Bitmap = new System.Drawing.Bitmap(a.dim, a.dim, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                // With 32 bits per pixel each row is dim*4 bytes, which is why the whole array is
                // copied in a single call starting at Scan0.
                lb = aBitmap[l].Bitmap.LockBits(new System.Drawing.Rectangle(0, 0, a.dim, a.dim), System.Drawing.Imaging.ImageLockMode.ReadWrite, aBitmap[l].Bitmap.PixelFormat);
                try
                {
                    System.Runtime.InteropServices.Marshal.Copy(a.arr, 0, lb.Scan0, a.dim * a.dim * 4);
                }
                finally
                {
                    // Unlocking in finally releases the locked bits even if the copy throws.
                    aBitmap[l].Bitmap.UnlockBits(lb);
                }
            }

            return aBitmap[l].Bitmap;
        }

        /// <summary>
        /// Fills an 8 by 8 tile whose colored pixels form the anti-diagonal, where i + k == 7; for
        /// example row 2, column 5 starts at byte 4*(2*8+5) = 84. Every other pixel is set to
        /// all-zero, fully transparent.
        /// </summary>
        public static void dot(ref HatchTileState a)
        {
            int cnt;

            a.dim = 8;
            System.Array.Resize<byte>(ref a.arr, a.dim * a.dim * 4);

            
            cnt = a.dim - 1 ;
            for( a.i = 0 ; a.i <= cnt ; ++a.i ) {
                
                cnt = a.dim - 1 ;
                for( a.k = 0 ; a.k <= cnt ; ++a.k ) {
                    if( a.i + a.k == ( a.dim - 1 ) )
                    {
                        // Bytes are written blue, green, red, alpha, the in-memory order GDI+ uses
                        // for Format32bppArgb.
                        a.arr[4 * (a.i * a.dim + a.k)] = a.clr.B;
                        a.arr[4 * (a.i * a.dim + a.k) + 1] = a.clr.G;
                        a.arr[4 * (a.i * a.dim + a.k) + 2] = a.clr.R;
                        a.arr[4 * (a.i * a.dim + a.k) + 3] = a.clr.A;
                    }
                    else
                    {
                        a.arr[4 * (a.i * a.dim + a.k)] = 0;
                        a.arr[4 * (a.i * a.dim + a.k) + 1] = 0;
                        a.arr[4 * (a.i * a.dim + a.k) + 2] = 0;
                        a.arr[4 * (a.i * a.dim + a.k) + 3] = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Fills a 6 by 6 tile where row 3 and column 3 are colored, a cross of 11 of the 36
        /// pixels; repeated, it yields lines every 6 pixels in both directions.
        /// </summary>
        public static void dou(ref HatchTileState a)
        {
            int cnt;

            a.dim = 6;
            System.Array.Resize<byte>(ref a.arr, a.dim * a.dim * 4);

            cnt = a.dim - 1 ;
            for( a.i = 0 ; a.i <= cnt ; ++a.i ) {
                cnt = a.dim - 1 ;
                for( a.k = 0 ; a.k <= cnt ; ++a.k ) {
                    if( ( a.i == 3 ) || ( a.k == 3 ) )
                    {
                        a.arr[4 * (a.i * a.dim + a.k)] = a.clr.B;
                        a.arr[4 * (a.i * a.dim + a.k) + 1] = a.clr.G;
                        a.arr[4 * (a.i * a.dim + a.k) + 2] = a.clr.R;
                        a.arr[4 * (a.i * a.dim + a.k) + 3] = a.clr.A;
                    }
                    else
                    {
                        a.arr[4 * (a.i * a.dim + a.k)] = 0;
                        a.arr[4 * (a.i * a.dim + a.k) + 1] = 0;
                        a.arr[4 * (a.i * a.dim + a.k) + 2] = 0;
                        a.arr[4 * (a.i * a.dim + a.k) + 3] = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Fills an 8 by 8 tile colored on the main diagonal and on cells where i + k == 8, such as
        /// (1,7) and (7,1). In row 0 only (0,0) matches, and (4,4) meets both tests, giving 14
        /// colored pixels.
        /// </summary>
        public static void dov(ref HatchTileState a)
        {
            int cnt;

            a.dim = 8;
            System.Array.Resize<byte>(ref a.arr, a.dim * a.dim * 4);

            cnt = a.dim - 1 ;
            for( a.i = 0 ; a.i <= cnt ; ++a.i ) {
                cnt = a.dim - 1 ;
                for( a.k = 0 ; a.k <= cnt ; ++a.k ) {
                    if( ( a.i == a.k ) || ( a.i + a.k == a.dim ) )
                    {
                        a.arr[4 * (a.i * a.dim + a.k)] = a.clr.B;
                        a.arr[4 * (a.i * a.dim + a.k) + 1] = a.clr.G;
                        a.arr[4 * (a.i * a.dim + a.k) + 2] = a.clr.R;
                        a.arr[4 * (a.i * a.dim + a.k) + 3] = a.clr.A;
                    }
                    else
                    {
                        a.arr[4 * (a.i * a.dim + a.k)] = 0;
                        a.arr[4 * (a.i * a.dim + a.k) + 1] = 0;
                        a.arr[4 * (a.i * a.dim + a.k) + 2] = 0;
                        a.arr[4 * (a.i * a.dim + a.k) + 3] = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Fills an 8 by 8 tile with only the main diagonal colored: the 8 pixels where row equals
        /// column, running from top-left to bottom-right.
        /// </summary>
        public static void dow(ref HatchTileState a)
        {
            int cnt;

            a.dim = 8;
            System.Array.Resize<byte>(ref a.arr, a.dim * a.dim * 4);

            cnt = a.dim - 1 ;
            for( a.i = 0 ; a.i <= cnt ; ++a.i ) {
                cnt = a.dim - 1 ;
                for( a.k = 0 ; a.k <= cnt ; ++a.k ) {
                    if( a.i == a.k )
                    {
                        a.arr[4 * (a.i * a.dim + a.k)] = a.clr.B;
                        a.arr[4 * (a.i * a.dim + a.k) + 1] = a.clr.G;
                        a.arr[4 * (a.i * a.dim + a.k) + 2] = a.clr.R;
                        a.arr[4 * (a.i * a.dim + a.k) + 3] = a.clr.A;
                    }
                    else
                    {
                        a.arr[4 * (a.i * a.dim + a.k)] = 0;
                        a.arr[4 * (a.i * a.dim + a.k) + 1] = 0;
                        a.arr[4 * (a.i * a.dim + a.k) + 2] = 0;
                        a.arr[4 * (a.i * a.dim + a.k) + 3] = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Fills a 6 by 6 tile with only row 3 colored, so tiling gives a horizontal line every 6
        /// pixels.
        /// </summary>
        public static void dox(ref HatchTileState a)
        {
            int cnt;

            a.dim = 6;
            System.Array.Resize<byte>(ref a.arr, a.dim * a.dim * 4);

            cnt = a.dim - 1 ;
            for( a.i = 0 ; a.i <= cnt ; ++a.i ) {
                cnt = a.dim - 1 ;
                for( a.k = 0 ; a.k <= cnt ; ++a.k ) {
                    if( a.i == 3 )
                    {
                        a.arr[4 * (a.i * a.dim + a.k)] = a.clr.B;
                        a.arr[4 * (a.i * a.dim + a.k) + 1] = a.clr.G;
                        a.arr[4 * (a.i * a.dim + a.k) + 2] = a.clr.R;
                        a.arr[4 * (a.i * a.dim + a.k) + 3] = a.clr.A;
                    }
                    else
                    {
                        a.arr[4 * (a.i * a.dim + a.k)] = 0;
                        a.arr[4 * (a.i * a.dim + a.k) + 1] = 0;
                        a.arr[4 * (a.i * a.dim + a.k) + 2] = 0;
                        a.arr[4 * (a.i * a.dim + a.k) + 3] = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Fills a 6 by 6 tile with only column 3 colored, so tiling gives a vertical line every 6
        /// pixels.
        /// </summary>
        public static void doy(ref HatchTileState a)
        {
            int cnt;

            a.dim = 6;
            System.Array.Resize<byte>(ref a.arr, a.dim * a.dim * 4);

            cnt = a.dim - 1 ;
            for( a.i = 0 ; a.i <= cnt ; ++a.i ) {
                cnt = a.dim - 1 ;
                for( a.k = 0 ; a.k <= cnt ; ++a.k ) {
                    if( a.k == 3 )
                    {
                        a.arr[4 * (a.i * a.dim + a.k)] = a.clr.B;
                        a.arr[4 * (a.i * a.dim + a.k) + 1] = a.clr.G;
                        a.arr[4 * (a.i * a.dim + a.k) + 2] = a.clr.R;
                        a.arr[4 * (a.i * a.dim + a.k) + 3] = a.clr.A;
                    }
                    else
                    {
                        a.arr[4 * (a.i * a.dim + a.k)] = 0;
                        a.arr[4 * (a.i * a.dim + a.k) + 1] = 0;
                        a.arr[4 * (a.i * a.dim + a.k) + 2] = 0;
                        a.arr[4 * (a.i * a.dim + a.k) + 3] = 0;
                    }
                }
            }
        }

        #endregion internal methods
    }
}
