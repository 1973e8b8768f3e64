/*
 * Computes forward and inverse one- and two-dimensional Fourier transforms of float signals,
 * either by direct summation over every sample or by a recursive radix-2 FFT over a length rounded
 * up to a power of two. A forward call (RunDiscrete, RunFast, RunDiscrete2D, RunFast2D) fills the
 * shared spectrum fields and records a mode code when it completes. Invert or Invert2D later picks
 * the matching inverse by that code, reusing n, the Shifted setting and, for the fast paths, the
 * twiddle table left by the forward call. The FFT paths read every input through run_fast's
 * leaves, which call get_t_real and get_t_imaginary; the isRow, isReal and isComplete flags set
 * just before each pass decide whether those reads come from the raw signal, the row-pass buffers
 * or the stored spectrum. Only the 2D routines report progress through the busy-event manager and
 * stop early when it signals a cancel.
 */
namespace LorlaRel.RENNORIX
{
    using System ;
    using LorlaRel.RTL ;

    using System.Drawing;

    /// <summary>
    ///   Performs FFT as described in "The Fast Fourier Transform" module.
    /// </summary>
    public class DRAROVEL_FourierTransform : DRAROVEL_Object
    {

        #region Private fields

            /// <summary>
            /// One-dimensional spectrum, n entries each. After RunFast with Shifted on, the halves
            /// are swapped so the zero frequency sits at index n/2; RunDiscrete puts it there by
            /// folding the same shift into its angles instead.
            /// </summary>
            internal float[]    realValue;
            internal float[]    imaginaryValue;
            /// <summary>
            /// Two-dimensional spectrum of n rows by n columns, indexed [vertical
            /// frequency][horizontal frequency]. With Shifted on, the zero frequency sits at
            /// [n/2][n/2], through a quadrant swap in the FFT path and the k offset in the direct
            /// path.
            /// </summary>
            internal float[][]  realValue2D;
            internal float[][]  imaginaryValue2D;
            /// <summary>
            /// Read again at every forward and inverse call rather than stored with the result, so
            /// it must keep the same value between a forward transform and its Invert or Invert2D.
            /// </summary>
            internal bool       shifted;

            /// <summary>
            /// Holds only a reference to the last 1D input. The FFT leaves read it through
            /// get_t_real and treat indexes at or beyond signalSize as zero padding.
            /// </summary>
            internal float[]    signal;
            /// <summary>
            /// Holds only a reference to the last 2D input. Only the first row's length is checked,
            /// so every row must have at least signalSize entries, or the row pass indexes past its
            /// end.
            /// </summary>
            internal float[][]  signal2D;

            /// <summary>
            /// Results of the first 2D FFT pass, n rows of n values indexed [row][frequency]. The
            /// column pass reads them transposed, as [_b][_row].
            /// </summary>
            internal float[][]  realValueRow;
            internal float[][]  imaginaryValueRow;
            /// <summary>
            /// Twiddle table from buildExp. Entry j holds the two SinCos outputs for the angles of
            /// recursion level j, interleaved at positions 2i and 2i+1.
            /// </summary>
            internal float[][]  exp;
            /// <summary>
            /// Input length for 1D, or the row length for 2D. The inverses trim their output back
            /// to this size.
            /// </summary>
            internal int        signalSize;
            internal int        signalSize2D;
            /// <summary>
            /// Transform length. It is the input length for RunDiscrete, the next power of two for
            /// RunFast, the larger dimension for RunDiscrete2D, and the larger of the two
            /// rounded-up dimensions for RunFast2D.
            /// </summary>
            internal int        n;
            /// <summary>
            /// Equals log2(n) − 1, the deepest level of run_fast. It is 2 for n = 8, and 0 for n =
            /// 2, in which case run_fast goes straight to a leaf.
            /// </summary>
            internal int        lg_n;
            /// <summary>
            /// Records which forward transform produced the stored spectrum: 10 direct 1D, 11 fast
            /// 1D, 20 direct 2D, 21 fast 2D, or 0 before any completed call. Invert and Invert2D
            /// dispatch on it.
            /// </summary>
            internal int        mode;

            /// <summary>
            /// These flags select where run_fast's leaves read their inputs; get_t_real and
            /// get_t_imaginary hold the full table of combinations.
            /// </summary>
            internal bool       isRow;
            internal bool       isReal;
            internal bool       isComplete;

            /// <summary>
            /// Busy-event manager created in the constructor and released in doDestroy. BusyEvent
            /// subscriptions are forwarded to it.
            /// </summary>
            internal DRAROVEL_BusyEventManager Slb;
        #endregion

        #region Fast Fourier Transform Routines
        internal void addBusyEvent( DRAROVEL_BusyEvent _value )
        {
            Slb.BusyEvent += _value ;
        }

        internal void removeBusyEvent( DRAROVEL_BusyEvent _value )
        {
            Slb.BusyEvent -= _value ;
        }

        internal float getModulus( int _i )
        {
            return calculateModulus( realValue[_i], imaginaryValue[_i] ) ;
        }

        internal float getArgument( int _i )
        {
            return calculateArgument( realValue[_i], imaginaryValue[_i] ) ;
        }

        /// <summary>
        /// Reads the 2D spectrum as [row][column], so _y is the vertical frequency and _x the
        /// horizontal one, in shifted layout if Shifted was on during the forward call.
        /// </summary>
        internal float getModulus2D( int _y, int _x )
        {
            return calculateModulus( realValue2D[_y][_x], imaginaryValue2D[_y][_x] ) ;
        }

        internal float getArgument2D( int _y, int _x )
        {
            return calculateArgument( realValue2D[_y][_x], imaginaryValue2D[_y][_x] ) ;
        }

        /// <summary>
        /// Precomputes the twiddle factors for every FFT level, so run_fast does no trigonometry.
        /// Level j covers size = 2^(lg_n − j) angles i·π/size for i = 0..size−1. For n = 8 (lg_n =
        /// 2), level 0 holds 0, π/4, π/2 and 3π/4, and level 1 holds 0 and π/2. These are exactly
        /// 2π·j/cnt for the cnt = 8 and cnt = 4 butterflies in run_fast.
        /// </summary>
        internal void buildExp(
        )
        {
            float temp ;
            int   size ;
            double temp_x = 0, temp_y = 0 ;

            // With n = 2 no level is needed. The table from an earlier call is left as it is, and
            // run_fast at lg_n = 0 never reads it.
            if ( lg_n == 0 )
                return ;

            // Resize keeps the existing inner arrays; each one is then resized below to the exact
            // length its level needs.
            System.Array.Resize<float[]>( ref exp, lg_n ) ;

            for ( int j = 0 ; j < lg_n ; j++ )
            {
                size = 1 << ( lg_n - j ) ;
                temp = (float)( Math.PI / size ) ;
                int t2_n = 2 * size ;
                // Each level needs 2·size floats because the two SinCos outputs are interleaved;
                // the loop below fills every slot.
                System.Array.Resize<float>( ref exp[j], t2_n ) ;
                t2_n = size - 1 ;
                for ( int i = 0 ; i <= t2_n ; i++ )
                {
                    LorlaRel.RTL.__Global.SinCos( i * temp, ref temp_x, ref temp_y ) ;
                    exp[j][2 * i]     = (float)temp_x ;
                    exp[j][2 * i + 1] = (float)temp_y ;
                }
            }
        }

        /// <summary>
        /// Returns the pair for angle _j·π/2^(lg_n − _level), which equals 2π·_j/cnt at that level.
        /// _t_x receives SinCos's first output and _t_y its second.
        /// </summary>
        internal void retrieveExp(
             int _level,
             int _j,
         ref float _t_x,
         ref float _t_y
        )
        {
            _t_x = exp[_level][2 * _j];
            _t_y = exp[_level][2 * _j + 1];
        }

        /// <summary>
        /// Computes the magnitude √(re² + im²); for 3 and 4 it gives 5.
        /// </summary>
        internal float calculateModulus(
             float _real,
             float _imaginary
        )
        {
            return (float)LorlaRel.RTL.__Global.Sqrt( _real * _real + _imaginary * _imaginary ) ;
        }

        internal float calculateArgument(
             float _real,
             float _imaginary
        )
        {
            float result ;
            // NaN is returned when both parts are zero. Callers must handle NaN as well as the
            // -pi..pi range.
            if ( ( _real != 0 ) || ( _imaginary != 0 ) )
                result = (float)LorlaRel.RTL.__Global.ArcTan2( _imaginary, _real ) ;
            else
                result = float.NaN ;
            return result ;
        }

        /// <summary>
        /// Recursive radix-2 FFT over the cnt = n/2^_level inputs that start at _column and step by
        /// 2^_level. Below lg_n, it transforms the even and odd subsequences by recursing at
        /// _column and _column + 2^_level, then combines them with this level's twiddles. At lg_n,
        /// it does a 2-point butterfly. In the forward layout the returned jl5 holds real parts and
        /// wlp imaginary parts. _row only passes through to the input getters, so 2D passes can
        /// select a row or column.
        /// </summary>
        internal object run_fast(
             int _level,
             int _column,
             int _row
        )
        {
            // The context carries this instance and the row, so the static getters can reach the
            // flags and source arrays.
            var t = new TRunContext();
            t.owner = this;
            t._row = _row;
            Internal.LZE ret, surowce_t, surowce_b ;
            int t2_n ;
            float t_x = 0.0f, t_y = 0.0f ;
            float t_n_real_b, t_n_real ;
            float t_n_imaginary_b, t_n_imaginary ;
            int cnt, l;
            object _tmp;

            // Sets the stride of this level's subsequence, which is also the offset of the odd
            // subsequence's first element. For n = 8 it is 1, 2 and 4 at levels 0, 1 and 2.
            t2_n = 1 << _level ;
            if ( _level < lg_n )
            {
                surowce_t  = (Internal.LZE)run_fast( _level + 1, _column, t._row ) ;
                surowce_b  = (Internal.LZE)run_fast( _level + 1, _column + t2_n, t._row ) ;
                // This level has cnt outputs and l = cnt/2 butterflies; for n = 8 at level 0, cnt
                // = 8 and l = 4.
                cnt        = n / t2_n ;
                l          = cnt / 2 ;
                ret        = new Internal.LZE( cnt ) ;

                for ( int j = 0 ; j < l ; j++ )
                {
                    // Butterfly step. The bottom value is multiplied by (_t_y − i·_t_x), then
                    // added to the top value for output j and subtracted for output j + l. For n =
                    // 4 at level 0, j = 1 uses the pair for angle π/2.
                    this.retrieveExp( _level, j, ref t_x, ref t_y ) ;

                    ret.jl5[j]     =   surowce_t.jl5[j] + t_y * surowce_b.jl5[j] + t_x * surowce_b.wlp[j] ;
                    ret.wlp[j]     =   surowce_t.wlp[j] - t_x * surowce_b.jl5[j] + t_y * surowce_b.wlp[j] ;

                    ret.jl5[l+j]   =   surowce_t.jl5[j] - t_y * surowce_b.jl5[j] - t_x * surowce_b.wlp[j];
                    ret.wlp[l+j]   =   surowce_t.wlp[j] + t_x * surowce_b.jl5[j] - t_y * surowce_b.wlp[j];
                }

                // Child results are released once combined. Only ret goes back to the caller, and
                // every caller of run_fast releases it in turn.
                _tmp = surowce_t ;
                LorlaRel.RTL.__Global.FreeObject( ref _tmp ) ;
                surowce_t = (Internal.LZE)_tmp ;
                _tmp = surowce_b ;
                LorlaRel.RTL.__Global.FreeObject( ref _tmp ) ;
                surowce_b = (Internal.LZE)_tmp ;
            }
            else
            {
                // Leaf step: pairs inputs _column and _column + n/2. The values read by get_t_real
                // feed jl5 and those from get_t_imaginary feed wlp. The two outputs are their sum
                // and difference.
                t_n_imaginary_b = get_t_real( ref t, _column ) ;
                t_n_imaginary   = get_t_imaginary( ref t,  _column ) ;

                t_n_real_b  = get_t_real( ref t, _column + t2_n ) ;
                t_n_real    = get_t_imaginary( ref t, _column + t2_n ) ;

                ret        = new Internal.LZE( 2 ) ;

                ret.jl5[0]     = t_n_imaginary_b + t_n_real_b ;
                ret.wlp[0]     = t_n_imaginary +   t_n_real ;

                ret.jl5[1]     = t_n_imaginary_b - t_n_real_b ;
                ret.wlp[1]     = t_n_imaginary -   t_n_real ;
            }

            return ret ;
        }

        /// <summary>
        /// Copies the inclusive range _start.._end, so _start = 2 and _end = 5 give 4 elements. The
        /// array sized by Resize is replaced by the one Copy returns.
        /// </summary>
        internal float[] copyArray(
             float[] _t_array,
             int _start,
             int _end
        )
        {
            float[] result = null ;

            int count = _end - _start + 1;
            System.Array.Resize<float>( ref result, count ) ;
            result = LorlaRel.RTL.__Global.Copy<float>( _t_array, _start, count ) ;

            return result ;
        }

        /// <summary>
        /// Copies a block with both edges inclusive, using a System.Drawing Rectangle whose Bottom
        /// is Y + Height and Right is X + Width. A rectangle at (2, 1) of width 3 and height 2
        /// yields rows 1..3 and columns 2..5, a 3 by 4 block. Each row is replaced by the array
        /// Copy returns, so the preallocation only fixes the row count.
        /// </summary>
        internal float[][] copyArray2D(
             float[][] _t_array,
             Rectangle _bounds
        )
        {
            float[][] result = null ;

            int count_y = _bounds.Bottom - _bounds.Top + 1;
            int count_x = _bounds.Right - _bounds.Left + 1;

            int bnd_o = 0;
            int bnd_n = 0;
            // old dim
            if( result == null )
                bnd_o = 0 ;
            else
                bnd_o = result.Length;
            if( ( bnd_o > 0 ) && ( ( result[0].Length ) != count_x ) )
                bnd_o = 0;
            // new dim
            System.Array.Resize<float[]>( ref result, count_y ) ;
            for ( int i = bnd_o ; i < count_y ; i++ )
                System.Array.Resize<float>( ref result[i], count_x ) ;

            bnd_n = count_y - 1;
            for ( int i = 0 ; i <= bnd_n ; i++ )
            {
                result[i] = LorlaRel.RTL.__Global.Copy<float>( _t_array[_bounds.Top+i], _bounds.Left, count_x ) ;
            }

            return result ;
        }

        /// <summary>
        /// Swaps element i with i + n/2 in both 1D spectrum arrays, moving the zero frequency
        /// between index 0 and n/2. For n = 8 the pairs are (0,4), (1,5), (2,6) and (3,7). The swap
        /// is its own inverse, so a second call restores the layout.
        /// </summary>
        internal void swapHalves(
        )
        {
            int k = n / 2 ;
            float temp;

            if ( !shifted )
                return;

            int t1_n = k - 1;
            for ( int i = 0 ; i <= t1_n ; i++ )
            {
                temp = realValue[i];
                realValue[i] = realValue[i+k];
                realValue[i+k] = temp;

                temp = imaginaryValue[i];
                imaginaryValue[i] = imaginaryValue[i+k];
                imaginaryValue[i+k] = temp;
            }
        }

        /// <summary>
        /// Exchanges diagonally opposite quadrants of the n by n spectrum: top-left with
        /// bottom-right while j &lt; n/2, and bottom-left with top-right for the lower rows. Each
        /// pair is swapped exactly once, so a second call undoes the first. For n = 4, [0][1]
        /// trades with [2][3] and [2][0] with [0][2].
        /// </summary>
        internal void swapHalves2D(
        )
        {
            int k = n / 2;
            float temp;
            int t1_n;

            if ( !shifted )
                return;

            t1_n = n - 1;
            for ( int j = 0 ; j <= t1_n ; j++ )
            {
                if ( j < k )
                    for ( int i = 0 ; i <= k - 1; i++ )
                    {
                        temp = realValue2D[j][i];
                        realValue2D[j][i] = realValue2D[j+k][i+k];
                        realValue2D[j+k][i+k] = temp;

                        temp = imaginaryValue2D[j][i];
                        imaginaryValue2D[j][i] = imaginaryValue2D[j+k][i+k];
                        imaginaryValue2D[j+k][i+k] = temp;
                    }
                else
                    for ( int i = 0 ; i <= k - 1; i++ )
                    {
                        temp = realValue2D[j][i];
                        realValue2D[j][i] = realValue2D[j-k][i+k];
                        realValue2D[j-k][i+k] = temp;

                        temp = imaginaryValue2D[j][i];
                        imaginaryValue2D[j][i] = imaginaryValue2D[j-k][i+k];
                        imaginaryValue2D[j-k][i+k] = temp;
                    }
            }
        }

        /// <summary>
        /// Direct inverse of RunDiscrete. Output j accumulates realValue[i]·(second SinCos output)
        /// − imaginaryValue[i]·(first output) for angle 2π·j·(i + k)/n, then divides by n. Using
        /// the forward pass's k undoes the shifted bin order inside the angle. Only the real part
        /// is produced, at a cost of n² SinCos calls.
        /// </summary>
        internal float[] prepareIDFT(
        )
        {
            float[] result = null ;
            float temp;
            double temp_x = 0, temp_y = 0 ;
            float k;

            if ( shifted )
                k = (float)( n / 2.0 );
            else
                k = 0;

            result = new float[n] ;
            temp = (float)(2 * Math.PI / n ) ;

            int t1_n = n - 1;
            for ( int j = 0 ; j <= t1_n ; j++ )
            {
                result[j] = 0 ;

                int t2_n = n - 1;
                for ( int i = 0 ; i <= t2_n ; i++ )
                {
                    LorlaRel.RTL.__Global.SinCos( temp * j * ( i + k ), ref temp_x, ref temp_y ) ;
                    result[j] = (float)( result[j] + realValue[i] * temp_y - imaginaryValue[i] * temp_x ) ;
                }
                // Dividing by n completes the inverse scaling.
                result[j] /= n ;
            }

            return result ;
        }

        /// <summary>
        /// Fast inverse of RunFast by swapping real and imaginary parts. With isReal set, the
        /// leaves feed imaginaryValue as the real input and realValue as the imaginary input. The
        /// forward FFT of that swapped spectrum, swapped back, is n times the inverse, so its real
        /// part lands in wlp. Halves are unswapped first so the FFT sees natural bin order, then
        /// swapped back so Real and Imaginary stay as they were.
        /// </summary>
        internal float[] prepareFFT(
        )
        {
            float[] result = null ;
            Internal.LZE r ;

            swapHalves(  ) ;

            isRow       = false ;
            isReal      = true ;

            r = (Internal.LZE)run_fast(  0, 0, 0  ) ;

            // Keeps only the first signalSize outputs and drops the zero-padded tail; for a
            // 5-sample input, n = 8 and 5 values are returned.
            System.Array.Resize<float>( ref result, signalSize ) ;
            int t1_n = signalSize - 1;
            for ( int i = 0 ; i <= t1_n ; i++ )
            {
                result[i] = r.wlp[i] / n ;
            }

            {
                object _tmp_0 = r;
                LorlaRel.RTL.__Global.FreeObject(ref _tmp_0 );
                r = (Internal.LZE)_tmp_0;
            }

            swapHalves(  ) ;

            return result ;
        }

        /// <summary>
        /// Direct 2D inverse. Each output (v, u) within the original signalSize2D by signalSize
        /// extent sums all n·n bins at angle 2π(u(x + k) + v(y + k))/n, then divides by n², costing
        /// n² SinCos calls per output. Progress counts one unit per output, and a cancel returns
        /// null after EndEvent runs in finally.
        /// </summary>
        internal float[][] prepareIDFT2D(
        )
        {
            float[][] result = null;
            float temp;
            double temp_x = 0, temp_y = 0;
            float k;
            int bnd_o, t1_n, t2_n, t3_n;

            if ( shifted )
                k = (float)( n / 2.0 ) ;
            else
                k = 0 ;

            bnd_o = 0 ;
            // old dim
            if( result == null )
                bnd_o = 0 ;
            else
                bnd_o = result.Length;
            if( ( bnd_o > 0 ) && ( ( result[0].Length ) != signalSize ) )
                bnd_o = 0;
            // new dim
            System.Array.Resize<float[]>( ref result, signalSize2D ) ;
            for ( int i = bnd_o ; i < signalSize2D ; i++ )
                System.Array.Resize<float>( ref result[i], signalSize ) ;

            Slb.StartEvent(
                __Global._rsrc( __Global.GIS_RS_BUSY_FOURIER_IDFT ), signalSize2D * signalSize, null ) ;

            try
            {
                temp = (float)( 2 * Math.PI / n ) ;

                t1_n = signalSize2D - 1;
                for ( int v = 0 ; v <= t1_n ; v++ )
                {
                    t2_n = signalSize - 1;
                    for ( int u = 0 ; u <= t2_n ; u++ )
                    {
                        if( Slb.PushEvent(  ) )
                        return null;

                        result[v][u] = 0 ;

                        t3_n = n - 1;
                        for ( int y = 0 ; y <= t3_n ; y++ )
                        {
                            int t4_n = n - 1;
                            for ( int x = 0 ; x <= t4_n ; x++ )
                            {
                                float vx = u * ( x + k ) + v * ( y + k ) ;
                                LorlaRel.RTL.__Global.SinCos( temp * vx, ref temp_x, ref temp_y ) ;
                                result[v][u] = (float)( result[v][u] + realValue2D[y][x] * temp_y - imaginaryValue2D[y][x] * temp_x ) ;
                            }
                        }
                        result[v][u] /= ( n * n ) ;
                    }
                }
            }
            finally
            {
                Slb.EndEvent() ;
            }

            return result;
        }

        /// <summary>
        /// Fast 2D inverse built from two passes of the real/imaginary swap. Rows of the unshifted
        /// spectrum are inverse-transformed into realValueRow and imaginaryValueRow. Then each of
        /// the first signalSize columns of those buffers is inverse-transformed, and its first
        /// signalSize2D real values, divided by n², form the output. Quadrants are unswapped at the
        /// start and swapped back at the end or on cancel, so the stored spectrum keeps its layout.
        /// </summary>
        internal float[][] prepareIFFT2D(
        )
        {
            float[][] result = null;
            Internal.LZE r;
            int bnd_o;
            int t1_n, t2_n;

            bnd_o = 0 ;
            // old dim
            if( realValueRow == null )
                bnd_o = 0 ;
            else
                bnd_o = realValueRow.Length;
            // Existing rows are reused only when the first one already has n entries. Any other
            // length resets bnd_o to 0 so every row is resized, and rows added by the outer Resize
            // are allocated by the same loop.
            if( ( bnd_o > 0 ) && ( ( realValueRow[0].Length ) != n ) )
                bnd_o = 0;
            // new dim
            System.Array.Resize<float[]>( ref realValueRow, n ) ;
            for ( int i = bnd_o ; i < n ; i++ )
                System.Array.Resize<float>( ref realValueRow[i], n ) ;

            bnd_o = 0 ;
            // old dim
            if( imaginaryValueRow == null )
                bnd_o = 0 ;
            else
                bnd_o = imaginaryValueRow.Length;
            if( ( bnd_o > 0 ) && ( ( imaginaryValueRow[0].Length ) != n ) )
                bnd_o = 0;
            // new dim
            System.Array.Resize<float[]>( ref imaginaryValueRow, n ) ;
            for ( int i = bnd_o ; i < n ; i++ )
                System.Array.Resize<float>( ref imaginaryValueRow[i], n ) ;

            Slb.StartEvent(
                __Global._rsrc( __Global.GIS_RS_BUSY_FOURIER_IFFT ), 2 * n, null ) ;

            try
            {
            swapHalves2D(  ) ;

            isRow           = true;
            isReal          = true;
            // With isComplete false the leaves read row _row of the spectrum arrays; after the row
            // pass it becomes true, so they read column _row of the row buffers.
            isComplete      = false;

            t1_n = n - 1;
            for ( int y = 0 ; y <= t1_n ; y++ )
            {
                r = (Internal.LZE)run_fast(  0, 0, y  ) ;

                try
                {
                    // After the swapped FFT, wlp carries the real part and jl5 the imaginary part
                    // of the unscaled inverse row. They are stored the right way round here and
                    // swapped again by the getters in the column pass.
                    realValueRow[y]         = LorlaRel.RTL.__Global.Copy<float>( r.wlp, 0, n ) ;
                    imaginaryValueRow[y]    = LorlaRel.RTL.__Global.Copy<float>( r.jl5, 0, n ) ;
                }
                finally
                {
                    {
                        object _tmp_0 = r;
                        LorlaRel.RTL.__Global.FreeObject(ref _tmp_0 );
                        r = (Internal.LZE)_tmp_0;
                    }
                }

                // A cancel restores the stored spectrum shift and returns null, and EndEvent still
                // runs.
                if( Slb.PushEvent(  ) )
                {
                    swapHalves2D(  ) ;
                    return null;
                }
            }

            isComplete      = true;

            bnd_o = 0 ;
            // old dim
            if( result == null )
                bnd_o = 0 ;
            else
                bnd_o = result.Length;
            if( ( bnd_o > 0 ) && ( ( result[0].Length ) != signalSize ) )
                bnd_o = 0;
            // new dim
            System.Array.Resize<float[]>( ref result, signalSize2D ) ;
            for ( int i = bnd_o ; i < signalSize2D ; i++ )
                System.Array.Resize<float>( ref result[i], signalSize ) ;

            t1_n = signalSize - 1;
            for ( int x = 0 ; x <= t1_n ; x++ )
            {
                r = (Internal.LZE)run_fast(  0, 0, x  ) ;

                try
                {
                    t2_n = signalSize2D - 1;
                    for ( int y = 0 ; y <= t2_n ; y++ )
                        result[y][x] = r.wlp[y] / ( n * n ) ;
                }
                finally
                {
                    {
                        object _tmp_0 = r;
                        LorlaRel.RTL.__Global.FreeObject(ref _tmp_0 );
                        r = (Internal.LZE)_tmp_0;
                    }
                }

                if( Slb.PushEvent(  ) )
                {
                    swapHalves2D(  ) ;
                    return null;
                }
            }
            swapHalves2D(  ) ;
            }
            finally 
            {
              Slb.EndEvent() ;
            }
            return result;
        }

        #endregion

        /// <summary>
        ///   Unmanaged resource releasing.
        /// </summary>
        override protected internal void doDestroy()
        {
            {
                object _temp = Slb ;
                LorlaRel.RTL.__Global.FreeObject( ref _temp ) ;
                Slb = (DRAROVEL_BusyEventManager)_temp;
            }
            base.doDestroy();
        }

        /// <summary>
        ///   Create a Fourier Transform object.
        /// </summary>
        public DRAROVEL_FourierTransform(
        ) : base(
        )
        {
            global::Internal.cc6.VTki();

            // Mode 0 makes Invert and Invert2D return an empty array until a forward transform
            // completes. Shifted starts on, so spectra are centred by default.
            mode            = 0 ;
            shifted         = true ;
            Slb             = new DRAROVEL_BusyEventManager( this ) ;
        }

        /// <summary>
        ///   Integral Forward 1D Fourier Transform variant used to get
        ///   a Fourier transform frequency respone for large size data.
        /// </summary>
        /// <param name="_signal">
        ///   data on which perform transformation
        /// </param>
        public void RunDiscrete(
             float[] _signal
        )
        {
            float w, temp;
            double a_t, b_t;
            double temp_x = 0, temp_y = 0;
            float k;

            // Null or single-sample input returns before any state changes. The previous spectrum
            // and mode remain, so a later Invert still inverts the earlier transform.
            signalSize = ( _signal != null ) ? _signal.Length : 0 ;
            if ( signalSize < 2 )
                return;

            signal = _signal;

            n = signalSize ;

            // Shifting is done by adding k to the frequency index inside the angle. For n = 8 and
            // Shifted, k = 4. No array swap follows, so Invert must use the same k, which means
            // Shifted must not change between the forward and inverse calls.
            if ( shifted )
                k = (float)( n / 2.0 ) ;
            else
                k = 0 ;

            System.Array.Resize<float>( ref realValue     , n ) ;
            System.Array.Resize<float>( ref imaginaryValue, n ) ;
            // Direct DFT over exactly n samples, with no padding. Bin i adds signal[j]·(second
            // SinCos output) to the real part and subtracts signal[j]·(first output) from the
            // imaginary part, for angle 2π(i + k)·j/n.
            w = (float)( 2 * Math.PI / n ) ;
            int t1_n = n - 1;
            for ( int i = 0 ; i <= t1_n ; i++ )
            {
                realValue[i]      = 0 ;
                imaginaryValue[i] = 0 ;

                int t2_n = n - 1;
                for ( int j = 0 ; j <= t2_n ; j++ )
                {
                    temp = w * ( i + k ) * j ;
                    LorlaRel.RTL.__Global.SinCos( temp, ref temp_x, ref temp_y ) ;

                    a_t = temp_x ;
                    b_t = temp_y ;

                    realValue[i]      = (float)( realValue[i] + _signal[j] * b_t ) ;
                    imaginaryValue[i] = (float)( imaginaryValue[i] - _signal[j] * a_t ) ;
                }
            }

            // Set last, so Invert chooses prepareIDFT only after a full run.
            mode = 10;
        }

        /// <summary>
        ///   Integral Forward 1D Fourier Transform variant used to get
        ///   a Fourier transform frequency respone for large size data.
        /// </summary>
        /// <param name="_signal">
        ///   data on which perform transformation
        /// </param>
        /// <param name="_start">
        ///   start offset
        /// </param>
        /// <param name="_end">
        ///   end offset
        /// </param>
        public void RunDiscrete(
             float[] _signal,
             int _start,
             int _end
        )
        {
            // The slice is copied first, so the stored signal reference points to the copy rather
            // than the caller's array.
            float[] t_signal = copyArray( _signal, _start, _end ) ;
            this.RunDiscrete( t_signal ) ;
        }

        /// <summary>
        ///   Fast 1D Fourier Transform which significantly accelerate computional time.
        ///   Performs in O(n*log(n)) time.
        /// </summary>
        /// <param name="_signal">
        ///   data on which perform transformation
        /// </param>
        public void RunFast(
             float[] _signal
        )
        {
            Internal.LZE r;

            // Same early return as RunDiscrete: with fewer than two samples nothing changes.
            signalSize = ( _signal != null ) ? _signal.Length : 0 ;
            if ( signalSize < 2 )
                return;

            signal = _signal;

            {
                // Rounds the length up to a power of two for the radix-2 recursion. For 5, log2 ≈
                // 2.32, so n = 2³ = 8; a length of 8 stays 8. Samples past signalSize are read as
                // zero by get_t_real.
                float w = (float)LorlaRel.RTL.__Global.Log2( 1.0 * signalSize ) ;
                if ( w != LorlaRel.RTL.__Global.FloorS( w ) * 1.0 )
                {
                    w = (float)( LorlaRel.RTL.__Global.FloorS( w ) + 1 ) ;
                    w = (float)LorlaRel.RTL.__Global.Power( 2.0f , w ) ;
                    n = (int)LorlaRel.RTL.__Global.RoundS( w ) ;
                }
                else
                    n = signalSize ;
            }

            // Sets lg_n = log2(n) − 1, rounded to absorb floating-point error; it is 2 for n = 8.
            lg_n = (int)LorlaRel.RTL.__Global.RoundS( LorlaRel.RTL.__Global.Log2( 1.0 * n ) - 1 ) ;

            // The table depends only on n and is kept for prepareFFT, which reuses it without
            // rebuilding.
            buildExp(  ) ;

            System.Array.Resize<float>( ref realValue     , n ) ;
            System.Array.Resize<float>( ref imaginaryValue, n ) ;

            // With isRow and isReal false, the leaves read the zero-padded signal as real input
            // and zero as imaginary input.
            isRow       = false ;
            isReal      = false ;

            r = (Internal.LZE)run_fast(  0, 0, 0  ) ;

            // jl5 holds the real parts and wlp the imaginary parts of the spectrum.
            realValue   = LorlaRel.RTL.__Global.Copy<float>( r.jl5, 0, n ) ;
            imaginaryValue  = LorlaRel.RTL.__Global.Copy<float>( r.wlp, 0, n ) ;

            {
                object _tmp_0 = r;
                LorlaRel.RTL.__Global.FreeObject(ref _tmp_0 );
                r = (Internal.LZE)_tmp_0;
            }


            // Centres the spectrum when Shifted is on; prepareFFT undoes this before inverting and
            // redoes it afterwards.
            swapHalves(  ) ;

            mode = 11;
        }

        /// <summary>
        ///   Fast 1D Fourier Transform which significantly accelerate computional time.
        ///   Performs in O(n*log(n)) time.
        /// </summary>
        /// <param name="_signal">
        ///   data on which perform transformation
        /// </param>
        /// <param name="_start">
        ///   start offset
        /// </param>
        /// <param name="_end">
        ///   end offset
        /// </param>
        public void RunFast(
             float[] _signal,
             int _start,
             int _end
        )
        {
            float[] t_signal = copyArray( _signal, _start, _end ) ;
            this.RunFast( t_signal ) ;
        }

        /// <summary>
        ///   Inverts 1D Fourier Transform.
        /// </summary>
        /// <returns>
        ///   Inverted 1D Fourier Transform.
        /// </returns>
        /// <remarks>
        ///   It is a post-process function which should be called
        ///   just after the Forward Fourier Transform.
        /// </remarks>
        public float[] Invert(
        )
        {
            // Dispatches on the mode of the last completed forward call. After a 2D transform, or
            // before any transform, it returns an empty array rather than null.
            float[] result = null ;

            if ( mode == 10 )
                result = prepareIDFT(  ) ;
            else if ( mode == 11 )
                result = prepareFFT(  ) ;
            else
                System.Array.Resize<float>( ref result, 0 ) ;

            return result ;
        }

        /// <summary>
        ///   Performs Integral Forward 2D Fourier Transform which is used
        ///   to get a Fourier transform frequency respone for large size data.
        /// </summary>
        /// <param name="_signal">
        ///   data on which perform transformation
        /// </param>
        public void RunDiscrete2D(
             float[][] _signal
        )
        {
            float w, temp;
            double a_t, b_t;
            double temp_x = 0, temp_y = 0;
            float k;
            int bnd_o;
            int t1_n, t2_n, t3_n, t4_n;

            // Both dimensions need at least two samples, and the row length is taken from the
            // first row only.
            signalSize2D = ( _signal != null ) ? _signal.Length : 0 ;
            if ( signalSize2D < 2 )
                return;


            signalSize = ( _signal[0] != null ) ? _signal[0].Length : 0 ;
            if ( signalSize < 2 )
                return;


            signal2D = _signal;

            // The spectrum is square, with n equal to the larger dimension. The sums run only over
            // the input extent, so the smaller dimension is effectively zero-padded; a 3-row by
            // 5-column input gives a 5 by 5 spectrum.
            n = LorlaRel.RTL.__Global.Max( signalSize2D, signalSize );

            if ( shifted )
                k = (float)( n / 2.0 ) ;
            else
                k = 0 ;

            bnd_o = 0 ;
            // old dim
            if( realValue2D == null )
                bnd_o = 0 ;
            else
                bnd_o = realValue2D.Length;
            // Rows are kept only when the first already has n entries; otherwise every row,
            // including those the outer Resize adds, is resized to n.
            if( ( bnd_o > 0 ) && ( ( realValue2D[0].Length ) != n ) )
                bnd_o = 0;
            // new dim
            System.Array.Resize<float[]>( ref realValue2D, n ) ;
            for ( int i = bnd_o ; i < n ; i++ )
                System.Array.Resize<float>( ref realValue2D[i], n ) ;

            bnd_o = 0 ;
            // old dim
            if( imaginaryValue2D == null )
                bnd_o = 0 ;
            else
                bnd_o = imaginaryValue2D.Length;
            if( ( bnd_o > 0 ) && ( ( imaginaryValue2D[0].Length ) != n ) )
                bnd_o = 0;
            // new dim
            System.Array.Resize<float[]>( ref imaginaryValue2D, n ) ;
            for ( int i = bnd_o ; i < n ; i++ )
                System.Array.Resize<float>( ref imaginaryValue2D[i], n ) ;

            // Progress counts one unit per spectrum bin, n² in total, matching one PushEvent per
            // (v, u).
            Slb.StartEvent( __Global._rsrc( __Global.GIS_RS_BUSY_FOURIER_DFT ), n * n, null ) ;

            try
            {
            w = (float)( 2 * Math.PI / n ) ;
            t1_n = n - 1;
            for ( int v = 0 ; v <= t1_n ; v++ )
            {
                t2_n = n - 1;
                for ( int u = 0 ; u <= t2_n ; u++ )
                {
                    // On cancel, the method returns after EndEvent and without setting mode, so
                    // bins not yet reached keep their earlier values.
                    if( Slb.PushEvent(  ) )
                        return;

                    realValue2D[v][u]       = 0 ;
                    imaginaryValue2D[v][u]  = 0 ;

                    t3_n = signalSize2D - 1;
                    for ( int y = 0 ; y <= t3_n ; y++ )
                    {
                        t4_n = signalSize - 1;
                        for ( int x = 0 ; x <= t4_n ; x++ )
                        {
                            // The angle index is x(u + k) + y(v + k). With Shifted on, bins are
                            // offset by k = n/2 on both axes, which puts the zero frequency at
                            // [n/2][n/2].
                            float vx = x * ( u + k ) + y * ( v + k ) ;
                            temp = w * vx ;
                            LorlaRel.RTL.__Global.SinCos( temp, ref temp_x, ref temp_y ) ;

                            a_t = temp_x ;
                            b_t = temp_y ;

                            realValue2D[v][u]       = (float)( realValue2D[v][u] + _signal[y][x] * b_t ) ;
                            imaginaryValue2D[v][u]  = (float)( imaginaryValue2D[v][u] - _signal[y][x] * a_t ) ;
                        }
                    }
                }
            }
            }
            finally
            {
                Slb.EndEvent() ;
            }

            mode = 20;
        }

        /// <summary>
        ///   Performs Integral Forward 2D Fourier Transform which is used
        ///   to get a Fourier transform frequency respone for large size data.
        /// </summary>
        /// <param name="_signal">
        ///   data on which perform transformation
        /// </param>
        /// <param name="_bounds">
        ///   extent
        /// </param>
        public void RunDiscrete2D(
             float[][] _signal,
             Rectangle _bounds
        )
        {
            float[][] t_signal = copyArray2D( _signal, _bounds ) ;
            this.RunDiscrete2D( t_signal ) ;
        }

        /// <summary>
        ///   Performs Fast Forward 2D Fourier Transform which significantly
        ///   accelerate computional time.
        ///   Performs in O(2(MxN) + 3M + 3N) time, where M is row and N is column size.
        /// </summary>
        /// <param name="_signal">
        ///   data on which perform transformation
        /// </param>
        public void RunFast2D(
             float[][] _signal
        )
        {
            int bnd_o;
            int n_y, n_x;
            Internal.LZE r;
            int t1_n, t2_n;

            signalSize2D = ( _signal != null ) ? _signal.Length : 0 ;
            if ( signalSize2D < 2 )
                return;


            signalSize = ( _signal[0] != null ) ? _signal[0].Length : 0 ;
            if ( signalSize < 2 )
                return;


            signal2D = _signal;

            {
                // Each dimension is rounded up to a power of two separately, and n is the larger
                // result. A 3 by 5 input gives n_y = 4 and n_x = 8, so the spectrum is 8 by 8.
                float w = (float)LorlaRel.RTL.__Global.Log2( (double)signalSize2D ) ;
                if ( w != LorlaRel.RTL.__Global.FloorS( w ) * 1.0 )
                {
                    w = (float)( LorlaRel.RTL.__Global.FloorS( w ) + 1 ) ;
                    w = (float)LorlaRel.RTL.__Global.Power( 2.0f , w ) ;
                    n_y = (int)LorlaRel.RTL.__Global.RoundS( w ) ;
                }
                else
                    n_y = signalSize2D ;
                float _temp_1 = (float)LorlaRel.RTL.__Global.Log2( (double)signalSize ) ;
                if ( _temp_1 != LorlaRel.RTL.__Global.FloorS( _temp_1 ) * 1.0 )
                {
                    _temp_1 = (float)( LorlaRel.RTL.__Global.FloorS( _temp_1 ) + 1 ) ;
                    _temp_1 = (float)LorlaRel.RTL.__Global.Power( 2.0f , _temp_1 ) ;
                    n_x = (int)LorlaRel.RTL.__Global.RoundS( _temp_1 ) ;
                }
                else
                    n_x = signalSize ;
                n =  LorlaRel.RTL.__Global.Max( n_y, n_x );
            }

            // Sets lg_n = log2(n) − 1 for the square n by n grid; it is 2 for n = 8.
            lg_n = (int)LorlaRel.RTL.__Global.RoundS( LorlaRel.RTL.__Global.Log2( 1.0 * n ) - 1 ) ;

            buildExp(  ) ;

            bnd_o = 0 ;
            // old dim
            if( realValueRow == null )
                bnd_o = 0 ;
            else
                bnd_o = realValueRow.Length;
            if( ( bnd_o > 0 ) && ( ( realValueRow[0].Length ) != n ) )
                bnd_o = 0;
            // new dim
            System.Array.Resize<float[]>( ref realValueRow, n ) ;
            for ( int i = bnd_o ; i < n ; i++ )
                System.Array.Resize<float>( ref realValueRow[i], n ) ;

            bnd_o = 0 ;
            // old dim
            if( imaginaryValueRow == null )
                bnd_o = 0 ;
            else
                bnd_o = imaginaryValueRow.Length;
            if( ( bnd_o > 0 ) && ( ( imaginaryValueRow[0].Length ) != n ) )
                bnd_o = 0;
            // new dim
            System.Array.Resize<float[]>( ref imaginaryValueRow, n ) ;
            for ( int i = bnd_o ; i < n ; i++ )
                System.Array.Resize<float>( ref imaginaryValueRow[i], n ) ;

            bnd_o = 0 ;
            // old dim
            if( realValue2D == null )
                bnd_o = 0 ;
            else
                bnd_o = realValue2D.Length;
            if( ( bnd_o > 0 ) && ( ( realValue2D[0].Length ) != n ) )
                bnd_o = 0;
            // new dim
            System.Array.Resize<float[]>( ref realValue2D, n ) ;
            for ( int i = bnd_o ; i < n ; i++ )
                System.Array.Resize<float>( ref realValue2D[i], n ) ;

            bnd_o = 0 ;
            // old dim
            if( imaginaryValue2D == null )
                bnd_o = 0 ;
            else
                bnd_o = imaginaryValue2D.Length;
            if( ( bnd_o > 0 ) && ( ( imaginaryValue2D[0].Length ) != n ) )
                bnd_o = 0;
            // new dim
            System.Array.Resize<float[]>( ref imaginaryValue2D, n ) ;
            for ( int i = bnd_o ; i < n ; i++ )
                System.Array.Resize<float>( ref imaginaryValue2D[i], n ) ;

            // Progress counts one unit per row FFT and one per column FFT, 2n in total.
            Slb.StartEvent(
               __Global._rsrc( __Global.GIS_RS_BUSY_FOURIER_FFT ), 2 * n, null ) ;

            try
            {
            // In the row pass, each leaf reads signal2D[y], with zero outside the input, and a
            // zero imaginary part.
            isRow = true;
            isReal = false;

            isComplete = false;

            t1_n = n - 1;
            for ( int y = 0 ; y <= t1_n ; y++ )
            {
                r = (Internal.LZE)run_fast(  0, 0, y  ) ;

                try
                {
                    // jl5 carries the real parts and wlp the imaginary parts of row y's spectrum.
                    realValueRow[y]     = LorlaRel.RTL.__Global.Copy<float>( r.jl5, 0, n ) ;
                    imaginaryValueRow[y]= LorlaRel.RTL.__Global.Copy<float>( r.wlp, 0, n ) ;
                }
                finally
                {
                    {
                        object _tmp_0 = r;
                        LorlaRel.RTL.__Global.FreeObject(ref _tmp_0 );
                        r = (Internal.LZE)_tmp_0;
                    }
                }

                // A cancel returns, with EndEvent still running in finally, leaving mode unchanged
                // and no quadrant swap applied.
                if( Slb.PushEvent(  ) )
                    return;
            }

            // From here the leaves read column _row of realValueRow and imaginaryValueRow, so each
            // run_fast call transforms one column of the row results.
            isComplete = true;
            t1_n = n - 1;
            for ( int x = 0 ; x <= t1_n ; x++ )
            {
                r = (Internal.LZE)run_fast(  0, 0, x  ) ;

                try
                {
                    t2_n = n - 1;
                    for ( int y = 0 ; y <= t2_n ; y++ )
                    {
                        // The transform of column x fills column x of the spectrum, with y as the
                        // vertical frequency.
                        realValue2D[y][x] = r.jl5[y] ;
                        imaginaryValue2D[y][x] = r.wlp[y] ;
                    }
                }
                finally
                {
                    {
                        object _tmp_0 = r;
                        LorlaRel.RTL.__Global.FreeObject(ref _tmp_0 );
                        r = (Internal.LZE)_tmp_0;
                    }
                }

                if( Slb.PushEvent(  ) )
                    return;
            }

            // Centres the spectrum; prepareIFFT2D undoes this at its start.
            swapHalves2D(  ) ;
            }
            finally
            {
                Slb.EndEvent() ;
            }

            mode = 21;
        }

        /// <summary>
        ///   Performs Fast Forward 2D Fourier Transform which significantly
        ///   accelerate computional time.
        ///   Performs in O(2(MxN) + 3M + 3N) time, where M is row and N is column size.
        /// </summary>
        /// <param name="_signal">
        ///   data on which perform transformation
        /// </param>
        /// <param name="_bounds">
        ///   extent
        /// </param>
        public void RunFast2D(
             float[][] _signal,
             Rectangle _bounds
        )
        {
            float[][] t_signal = copyArray2D( _signal, _bounds ) ;
            this.RunFast2D( t_signal ) ;
        }

        /// <summary>
        ///   Inverts 2D Fourier Transform.
        /// </summary>
        /// <returns>
        ///   Inverted 2D Fourier Transform.
        /// </returns>
        /// <remarks>
        ///   It is a post-process function which should be called
        ///   just after the Forward Fourier Transform.
        /// </remarks>
        public float[][] Invert2D(
        )
        {
            // Dispatches on the mode of the last completed forward call. After a 1D transform, or
            // before any transform, it returns an empty array rather than null.
            float[][] result = null ;

            if ( mode == 20 )
                result = prepareIDFT2D(  ) ;
            else if ( mode == 21 )
                result = prepareIFFT2D(  ) ;
            else
                System.Array.Resize<float[]>( ref result, 0 ) ;

            return result ;
        }

        /// <summary>
        ///   Real value part of 1D Fourier Transform frequency respones.
        /// </summary>
        public float[] Real
        {
            // Returns the internal array itself, so edits by the caller change what Invert reads
            // later.
            get { return realValue; }
        }

        /// <summary>
        ///   Imaginary value part of 1D Fourier Transform frequency respones.
        /// </summary>
        public float[] Imaginary
        {
            // Also the internal array; prepareFFT and prepareIDFT read it as the imaginary half of
            // the spectrum.
            get { return imaginaryValue; }
        }

        /// <summary>
        ///   Modulus value of 1D Fourier Transform frequency respones for a given sample.
        /// </summary>
        /// <param name="_i">
        ///   sample index
        /// </param>
        /// <returns>
        ///   Modulus value.
        /// </returns>
        [System.Runtime.CompilerServices.IndexerName("Modulus")]
        public float this[
             int     _i
        ]
        {
            get
            {
                // IndexerName makes this indexer appear under the name Modulus to other .NET
                // languages.
                return this.getModulus( _i );
            }
        }

        /// <summary>
        ///   Argument value of 1D Fourier Transform frequency respones for a given sample.
        /// </summary>
        /// <param name="_i">
        ///   sample index
        /// </param>
        /// <returns>
        ///   Argument value.
        /// </returns>
        [System.Runtime.CompilerServices.SpecialName]
        public float get_Argument(
             int _i
        )
        {
            // Angle of sample _i from ArcTan2, or NaN where both parts are zero.
            return this.getArgument( _i ) ;
        }

        /// <summary>
        ///   Real value part of 2D Fourier Transform frequency respones.
        /// </summary>
        public float[][] Real2D
        {
            // Returns the internal n by n array itself, not a copy.
            get { return realValue2D; }
        }

        /// <summary>
        ///   Imaginary value part of 2D Fourier Transform frequency respones.
        /// </summary>
        public float[][] Imaginary2D
        {
            get { return imaginaryValue2D; }
        }

        /// <summary>
        ///   Modulus value of 2D Fourier Transform frequency respones for a given sample.
        /// </summary>
        /// <param name="_y">
        ///   y sample index
        /// </param>
        /// <param name="_x">
        ///   x sample index
        /// </param>
        /// <returns>
        ///   Modulus value.
        /// </returns>
        [System.Runtime.CompilerServices.SpecialName]
        public float get_Modulus2D(
             int _y,
             int _x
        )
        {
            return this.getModulus2D( _y, _x ) ;
        }

        /// <summary>
        ///   Argument value of 2D Fourier Transform frequency respones for a given sample.
        /// </summary>
        /// <param name="_y">
        ///   y sample index
        /// </param>
        /// <param name="_x">
        ///   x sample index
        /// </param>
        /// <returns>
        ///   Argument value.
        /// </returns>
        [System.Runtime.CompilerServices.SpecialName]
        public float get_Argument2D(
             int _y,
             int _x
        )
        {
            return this.getArgument2D( _y, _x ) ;
        }

        /// <summary>
        ///   Enables to swap frequency respones halves.
        /// </summary>
        /// <remarks>
        ///   Should be true prepare result of FFT to inverse transform to original data,
        ///   or false to use as is in shift-able filters.
        /// </remarks>
        public bool Shifted
        {
            get { return shifted ; }
            // Changing this between a forward call and its inverse makes the inverse use a
            // different swap or k offset from the one the forward pass applied.
            set { shifted = value ; }
        }

        /// <summary>
        ///   Occur from within long lasting transformation.
        /// </summary>
        public event DRAROVEL_BusyEvent BusyEvent
        {
            // Subscriptions are held by the busy manager, not by this object.
            add{ addBusyEvent( value ) ; }
            remove{ removeBusyEvent( value ) ; }
        }

        #region Local methods and functions
        /// <summary>
        /// Supplies the value that run_fast's leaves put in jl5 for input index _b, chosen by the
        /// owner's flags. Forward 1D and forward 2D row passes read the raw signal, with zero
        /// beyond its extent. The forward column pass reads realValueRow transposed. Every inverse
        /// pass reads the imaginary arrays, which together with get_t_imaginary swaps real and
        /// imaginary inputs. In 2D, _row is the row in the first pass and the column in the second.
        /// </summary>
        internal static  float  get_t_real(ref DRAROVEL_FourierTransform.TRunContext _ref, int _b)
        {
            float result;
            if ( _ref.owner.isRow ) {
                if ( !_ref.owner.isReal ) {
                    if ( !_ref.owner.isComplete ) {
                        // Zero padding: rows at or beyond signalSize2D and columns at or beyond
                        // signalSize read as 0, filling the square n by n grid.
                        if ( ( _ref._row < _ref.owner.signalSize2D ) && ( _b < _ref.owner.signalSize ) )
                            result = _ref.owner.signal2D[_ref._row][_b];
                        else
                            result = 0 ;
                    } else {
                        result = _ref.owner.realValueRow[_b][_ref._row];
                    }
                } else if ( !_ref.owner.isComplete ) {
                    result = _ref.owner.imaginaryValue2D[_ref._row][_b];
                } else {
                    result = _ref.owner.imaginaryValueRow[_b][_ref._row];
                }
            } else if ( !_ref.owner.isReal ) {
                if ( _b < _ref.owner.signalSize )
                    result = _ref.owner.signal[_b];
                else
                    result = 0 ;
            } else {
                result = _ref.owner.imaginaryValue[_b];
            }
            return result;
        }
        /// <summary>
        /// Counterpart that feeds wlp. It returns zero for forward input from the raw signal, the
        /// stored imaginary row results in the forward column pass, and the real arrays in every
        /// inverse pass, completing the real/imaginary swap.
        /// </summary>
        internal static  float  get_t_imaginary(ref DRAROVEL_FourierTransform.TRunContext _ref, int _b)
        {
            float result;
            if ( _ref.owner.isRow ) {
                if ( !_ref.owner.isReal ) {
                    if ( !_ref.owner.isComplete )
                        result = 0 ;
                    else
                        result = _ref.owner.imaginaryValueRow[_b][_ref._row];
                } else if ( !_ref.owner.isComplete ) {
                    result = _ref.owner.realValue2D[_ref._row][_b];
                } else {
                    result = _ref.owner.realValueRow[_b][_ref._row];
                }
            } else if ( !_ref.owner.isReal ) {
                result = 0 ;
            } else {
                result = _ref.owner.realValue[_b];
            }
            return result;
        }
        #endregion

        #region TRunContext
        /// <summary>
        /// Passed by ref into the static getters: owner gives access to the flags and arrays, and
        /// _row selects the row or column being transformed.
        /// </summary>
        internal struct TRunContext
                {
                    public DRAROVEL_FourierTransform owner ;
                    public int _row;
                }

        #endregion

    }
}
//--
