using System;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	///   Base abstract class for Block statistics filters.
	/// </summary>
	public abstract class DRAROVEL_PixelFilterBlockStats : DRAROVEL_PixelFilterAbstract
	{
		/// <summary>
		///   BlockSize getter.
		/// </summary>
		/// <returns>
		///   Getter procedure for the BlockSize property.
		/// </returns>
		protected internal virtual int fget_BlockSize (  )
		{
			return iBlockSize ;
		}

		/// <summary>
		///   BlockSize setter.
		/// </summary>
		/// <param name="_val">
		///   Value to be set;
		/// </param>
		/// <remarks>
		///   Setter procedure for the BlockSize property.
		/// </remarks>
		protected internal virtual void fset_BlockSize ( int _val )
		{
			// The size must be odd and at least 3 so the block has a centre pixel. Other values
			// are dropped without any error, and the old size stays.
			if ( ( ( _val < 3 ) || ( _val % 2 == 0 ) ) )
			  return;
			iBlockSize = _val ;
		}
		/// <inheritdoc/>
		protected internal override void procCompound (  )
		{
		}
		/// <inheritdoc/>
		protected internal override void prepFilter (  )
		{
		}
		/// <inheritdoc/>
		protected internal override float procPixel (  )
		{
			float Result = 0 ;
			return Result ;
		}

		/// <summary>
		///   Creates an instance of the filter.
		/// </summary>
		public DRAROVEL_PixelFilterBlockStats (  )
		{
			iBlockSize = 3 ;
		}

		/// <inheritdoc/>
		protected internal override void doDestroy (  )
		{
			base.doDestroy() ;
		}

	    /// <summary>
		///   BlockSize in pixels. If value_ is <c>even</c> or less than <c>3</c>
		///   it will be ignored. Default value is 3.
		/// </summary>
		public int BlockSize
		{
		    get { return fget_BlockSize(); }
		    set { fset_BlockSize(value); }
		}

	}//endclass DRAROVEL_PixelFilterBlockStats

	/// <summary>
	///   Sobel Magnitude filter. Mask size is 3x3. If BlockSize is set,
	///   it will be ignored.
	/// </summary>
	public class DRAROVEL_PixelFilterSobelMagnitude : DRAROVEL_PixelFilterBlockStats
	{
		internal float[] horizontalMask ;
		internal float[] verticalMask ;

        /// <inheritdoc/>
        protected internal override int fget_BlockSize()
            {
                // The block size is fixed for this filter, and the setter ignores any value passed
                // to it.
                int _temp_result = iBlockSize; return _temp_result;
            }

		/// <inheritdoc/>
		protected internal override void fset_BlockSize ( int _val )
		{
		}

		/// <inheritdoc/>
		protected internal override float procBlock (  )
		{
			float v ;
			float Result = 0 ;
			float dx   = 0 ;
			float dy   = 0 ;
			int i   = 0 ;
			int stop_ = iBlockSize * iBlockSize - 1 ;

			for( i = 0 ; i <= stop_ ; i++ )
			{
				v = aBlock[i] ;
				// No-data is replaced with srcValue rather than skipped, so every mask weight
				// still lines up with its own pixel index.
				if ( v == srcNoData )
				  v = srcValue ;
				dx = dx + horizontalMask[i] * v ;
				dy = dy + verticalMask[i] * v ;
			}//for i 
			// The magnitude is |dx| + |dy| rather than the square root of the sum of squares. A
			// uniform block gives 0 because each mask sums to 0.
			Result = (float)( Math.Abs( (double)dx ) + Math.Abs( (double)dy ) ) ;
			return Result ;
		}

		/// <summary>
		///   Creates an instance of the filter.
		/// </summary>
		public DRAROVEL_PixelFilterSobelMagnitude (  )
		{
			// The masks are written row by row as 3x3 grids, and index i matches aBlock[i].
			prepareMask( "-1,-2,-1,0,0,0,1,2,1", ref horizontalMask ) ;
			prepareMask( "-1,0,1,-2,0,2,-1,0,1", ref verticalMask ) ;

			iBlockSize = 3 ;
		}

		/// <inheritdoc/>
		protected internal override void doDestroy (  )
		{
			base.doDestroy() ;
		}
	}//endclass DRAROVEL_PixelFilterSobelMagnitude

	/// <summary>
	///   Range filter.
	/// </summary>
	public class DRAROVEL_PixelFilterRange : DRAROVEL_PixelFilterBlockStats
	{
		/// <inheritdoc/>
		protected internal override float procBlock (  )
		{
			float v ;
			float Result = 0 ;
			// Both bounds start near the float limits so that the first valid pixel replaces each
			// of them.
			float min_ = 3.4e+38f ;
			float max_ = -3.4e+38f ;

			int i   = 0 ;
			int stop_ = iBlockSize * iBlockSize - 1 ;

			for( i = 0 ; i <= stop_ ; i++ )
			{
				v = aBlock[i] ;
				if ( v == srcNoData )
				  continue ;
				min_ = Math.Min( v, min_ ) ;
				max_ = Math.Max( v, max_ ) ;
			}//for i
			Result = max_ - min_ ;
			return Result ;
		}

		/// <summary>
		///   Creates an instance of the filter.
		/// </summary>
		public DRAROVEL_PixelFilterRange (  )
		{
		}

		/// <inheritdoc/>
		protected internal override void doDestroy (  )
		{
			base.doDestroy() ;
		}
	}//endclass DRAROVEL_PixelFilterRange

	/// <summary>
	///   Midpoint filter.
	/// </summary>
	public class DRAROVEL_PixelFilterMidpoint : DRAROVEL_PixelFilterBlockStats
	{
		/// <inheritdoc/>
		protected internal override float procBlock (  )
		{
			float v ;
			float Result = 0 ;
			float min_ = 3.4e+38f ;
			float max_ = -3.4e+38f ;

			int i   = 0 ;
			int stop_ = iBlockSize * iBlockSize - 1 ;

			for( i = 0 ; i <= stop_ ; i++ )
			{
				v = aBlock[i] ;
				if ( v == srcNoData )
				  continue ;
				min_ = Math.Min( v, min_ ) ;
				max_ = Math.Max( v, max_ ) ;
			}//for i
			// The midpoint is computed in double and then narrowed to float. For the values 2 and
			// 6 the result is 4.
			Result = (float)( ( min_ + max_ ) / 2.0 ) ;
			return Result ;
		}

		/// <summary>
		///   Creates an instance of the filter.
		/// </summary>
		public DRAROVEL_PixelFilterMidpoint (  )
		{
		}

		/// <inheritdoc/>
		protected internal override void doDestroy (  )
		{
			base.doDestroy() ;
		}
	}//endclass DRAROVEL_PixelFilterMidpoint

	/// <summary>
	///   Minimum filter.
	/// </summary>
	public class DRAROVEL_PixelFilterMinimum : DRAROVEL_PixelFilterBlockStats
	{
		/// <inheritdoc/>
		protected internal override float procBlock (  )
		{
			float v ;
			float Result = 0 ;

            float min_ = 3.4e+38f;

			int i   = 0 ;
			int stop_ = iBlockSize * iBlockSize - 1 ;

			for( i = 0 ; i <= stop_ ; i++ )
			{
				v = aBlock[i] ;
				if ( v == srcNoData )
				  continue ;
				min_ = Math.Min( v, min_ ) ;
			}//for i
			Result = min_ ;
			return Result ;
		}

		/// <summary>
		///   Creates an instance of the filter.
		/// </summary>
		public DRAROVEL_PixelFilterMinimum (  )
		{
		}

		/// <inheritdoc/>
		protected internal override void doDestroy (  )
		{
			base.doDestroy() ;
		}
	}//endclass DRAROVEL_PixelFilterMinimum

	/// <summary>
	///   Maximum filter.
	/// </summary>
	public class DRAROVEL_PixelFilterMaximum : DRAROVEL_PixelFilterBlockStats
	{
        /// <inheritdoc/>
        protected internal override float procBlock()
        {
            float v;
            float Result = 0;

            float max_ = -3.4e+38f;

            int i = 0;
            int stop_ = iBlockSize * iBlockSize - 1;

            for (i = 0; i <= stop_; i++)
            {
                v = aBlock[i];
                if (v == srcNoData)
                    continue;
                max_ = Math.Max(v, max_);
            }//for i
            Result = max_;
            return Result;
        }

		/// <summary>
		///   Creates an instance of the filter.
		/// </summary>
		public DRAROVEL_PixelFilterMaximum (  )
		{
		}

		/// <inheritdoc/>
		protected internal override void doDestroy (  )
		{
			base.doDestroy() ;
		}
	}//endclass DRAROVEL_PixelFilterMaximum

	/// <summary>
	///   Arithmetic mean filter.
	/// </summary>
	public class DRAROVEL_PixelFilterArithmeticMean : DRAROVEL_PixelFilterBlockStats
	{
		/// <inheritdoc/>
		protected internal override float procBlock (  )
		{
			float v ;
			float Result = 0 ;
			float cnt = 0 ;
			int i   = 0 ;
			int stop_ = iBlockSize * iBlockSize - 1 ;

			for( i = 0 ; i <= stop_ ; i++ )
			{
				v = aBlock[i] ;
				if ( v == srcNoData )
				  continue ;
				cnt = cnt + v ;
			}//for i 
			// The sum divides by iValueCnt rather than the block area, so skipped no-data pixels
			// do not lower the mean.
			Result = cnt / iValueCnt ;
			return Result ;
		}

		/// <summary>
		///   Creates an instance of the filter.
		/// </summary>
		public DRAROVEL_PixelFilterArithmeticMean (  )
		{
		}

		/// <inheritdoc/>
		protected internal override void doDestroy (  )
		{
			base.doDestroy() ;
		}
	}//endclass DRAROVEL_PixelFilterArithmeticMean

	/// <summary>
	///   Alpha-Trimmed Mean Filter.
	/// </summary>
	public class DRAROVEL_PixelFilterAlphaTrimmedMean : DRAROVEL_PixelFilterBlockStats
	{
		internal TList<float> sortedValues ;
		internal int alpha ;

		internal int fget_Alpha (  )
		{
			return alpha ;
		}//>

		internal void fset_Alpha ( int _val )
		{
			// Negative values are ignored. Zero is accepted and means no trimming.
			if ( _val < 0 )
			  return;
			alpha = _val ;
		}
		/// <inheritdoc/>
		protected internal override float procBlock (  )
		{
			float v, u ;
			int i   = 0 ;
			bool ins ;
			int j   = 0 ;
			int stop_ = iBlockSize * iBlockSize - 1 ;

			for( i = 0 ; i <= stop_ ; i++ )
			{
				v = aBlock[i] ;
				if ( v == srcNoData )
				  continue ;
				ins = false ;
				int stop2_ = sortedValues.Count - 1 ;

				// This is an insertion sort. A value goes before the first larger entry, so equal
				// values keep their arrival order and the list stays ascending.
				for( j = 0 ; j <= stop2_ ; j++ )
				{
					if ( sortedValues[j] > v )
					{
						sortedValues.Insert( j, v )  ;
						ins = true ;
						break ;
					}//if                  
				}//for j
				if ( !ins )
				  sortedValues.Add( v )  ;
			}//for i
			u = 0 ;
			int cnt_ = 0 ;
			// alpha values are dropped from each end of the sorted list. With 9 values and alpha =
			// 1, indexes 1 to 7 are averaged, which is 7 values.
			stop_ = sortedValues.Count - alpha - 1 ;

			for( i = alpha ; i <= stop_ ; i++ )
			{
				v = sortedValues[i] ;
				if ( v == srcNoData )
				  continue ;
				u = u + v ;
				cnt_ = cnt_ + 1 ;
			}//for i
			// If trimming leaves nothing, for example when alpha is at least half the count, the
			// result is srcValue.
			if ( cnt_ == 0 )
			{

				u = srcValue ;
				cnt_ = 1 ;//to avoid division by 0 in the next line                

			}//fi
			// The list is a field that is reused for every block, so it must be emptied before the
			// next call.
			sortedValues.Clear(); //cleanup
			float Result = u / cnt_ ;
			return Result ;
		}

		/// <summary>
		///   Creates an instance of the filter.
		/// </summary>
		public DRAROVEL_PixelFilterAlphaTrimmedMean (  )
		{
			sortedValues = new TList<float>() ;
			alpha = 1 ;
		}

		/// <inheritdoc/>
		protected internal override void doDestroy (  )
		{
			// The list is released through a local object, and the field receives whatever
			// FreeObject leaves in that reference.
			Object tmpSortedValues = sortedValues ; LorlaRel.RTL.__Global.FreeObject( ref tmpSortedValues ); sortedValues = (TList<float>)tmpSortedValues ;
			base.doDestroy() ;
		}

	    /// <summary>
	    ///   Mean filter the alpha value.
	    /// </summary>
	    public int Alpha
	    {
	        get
	        { return fget_Alpha(); }
	        set
	        { fset_Alpha(value); }
	    }

	}//endclass DRAROVEL_PixelFilterAlphaTrimmedMean

	/// <summary>
	///   Contraharmonic Mean Filter.
	/// </summary>
	public class DRAROVEL_PixelFilterContraHarmonicMean : DRAROVEL_PixelFilterBlockStats
	{
		internal int order ;

		internal int fget_Order (  )
		{
			return order ;
		}//>

		internal void fset_Order ( int _val )
		{
			// Values of 1 or less are ignored, so Order stays at 2 or above.
			if ( _val <= 1 )
			  return;
			order = _val ;
		}
		/// <inheritdoc/>
		protected internal override float procBlock (  )
		{
			float v ;
			float Result = 0 ;
			float A   = 0 ;
			float B   = 0 ;

			int i   = 0 ;
			int stop_ = iBlockSize * iBlockSize - 1 ;

			for( i = 0 ; i <= stop_ ; i++ )
			{
				v = aBlock[i] ;
				if ( v == srcNoData )
				  continue ;
				// The result is sum(v^(order+1)) / sum(v^order). With order 2 and the values 1 and
				// 2, that is (1+8)/(1+4) = 1.8.
				A = A + (float)Math.Pow( v, order + 1 ) ;
				B = B + (float)Math.Pow( v, order ) ;
			}//for i
			// A zero denominator makes the result srcValue instead of a division by zero.
			if ( B == 0 )
			{
				A = srcValue ;
				B = 1 ;
			}//fi
			Result = A / B ;
			return Result ;
		}

		/// <summary>
		///   Creates an instance of the filter.
		/// </summary>
		public DRAROVEL_PixelFilterContraHarmonicMean (  )
		{
			order = 2 ;
		}

		/// <inheritdoc/>
		protected internal override void doDestroy (  )
		{
			base.doDestroy() ;
		}

	    /// <summary>
	    ///  Order of the filter.
	    /// </summary>
	    public int Order
	    {
	        get
	        { return fget_Order(); }
	        set
	        { fset_Order(value); }
	    }

	}//endclass DRAROVEL_PixelFilterContraHarmonicMean

	/// <summary>
	///   Geometric Mean Filter.
	/// </summary>
	public class DRAROVEL_PixelFilterGeometricMean : DRAROVEL_PixelFilterBlockStats
	{
		/// <inheritdoc/>
		protected internal override float procBlock (  )
		{
			float v, Result ;
			int n   = 0 ;
			double p ;

			int i   = 0 ;
			int stop_ = iBlockSize * iBlockSize - 1 ;

			for( i = 0 ; i <= stop_ ; i++ )
			{
				v = aBlock[i] ;
				if ( v == srcNoData )
				  continue ;
				n = n + 1 ;
			}//for i
			Result = 1 ;
			// Each value is raised to 1/n and the results are multiplied. This equals the n-th
			// root of the product without forming the full product first. For 2 and 8:
			// sqrt(2)·sqrt(8) = 4.
			p = 1.0 / n ;
			stop_ = iBlockSize * iBlockSize - 1 ;

			for( i = 0 ; i <= stop_ ; i++ )
			{
				v = aBlock[i] ;
				if ( v == srcNoData )
				  continue ;
				Result = (float)( Result * Math.Pow( v, p ) ) ;
			}//for i
			return Result ;
		}

		/// <summary>
		///   Creates an instance of the filter.
		/// </summary>
		public DRAROVEL_PixelFilterGeometricMean (  )
		{
		}

		/// <inheritdoc/>
		protected internal override void doDestroy (  )
		{
			base.doDestroy() ;
		}
	}//endclass DRAROVEL_PixelFilterGeometricMean

	/// <summary>
	///   Harmonic Mean Filter.
	/// </summary>
	public class DRAROVEL_PixelFilterHarmonicMean : DRAROVEL_PixelFilterBlockStats
	{
		/// <inheritdoc/>
		protected internal override float procBlock (  )
		{
			float v ;
			float Result = 0 ;
			float A   = 0 ;
			int n   = 0 ;

			int i   = 0 ;
			int stop_ = iBlockSize * iBlockSize - 1 ;

			for( i = 0 ; i <= stop_ ; i++ )
			{
				v = aBlock[i] ;
				// Zeros are skipped as well as no-data, because 1/0 cannot be summed.
				if ( ( v == srcNoData ) || ( v == 0 ) )
				  continue ;
				A = (float)( A + 1.0 / v ) ;
				n = n + 1 ;
			}//for i
			// For the values 1, 2 and 4: n = 3 and A = 1.75, so the result is about 1.714.
			Result = (float)( (double)( n ) / (double)( A ) ) ;
			return Result ;
		}

		/// <summary>
		///   Creates an instance of the filter.
		/// </summary>
		public DRAROVEL_PixelFilterHarmonicMean (  )
		{
		}

		/// <inheritdoc/>
		protected internal override void doDestroy (  )
		{
			base.doDestroy() ;
		}
	}//endclass DRAROVEL_PixelFilterHarmonicMean


	/// <summary>
	///   Weighted Mean Filter. Mask size is 5x5. If BlockSize is set,
	///   it will be ignored.
	/// </summary>
	public class DRAROVEL_PixelFilterWeightedMean : DRAROVEL_PixelFilterBlockStats
	{
		internal float[] weights ;

		internal String fget_WeightMask (  )
		{
			return maskToString( ref weights) ;
		}//>

		internal void fset_WeightMask ( String _val )
		{
			prepareMask( _val, ref weights) ;
		}
		/// <inheritdoc/>
		protected internal override int fget_BlockSize()
            {
				// The block size is fixed here, and the setter ignores any value passed to it.
				int _temp_result = iBlockSize; return _temp_result;
			}

		/// <inheritdoc/>
		protected internal override void fset_BlockSize ( int _val )
		{
		}

		/// <inheritdoc/>
		protected internal override float procBlock (  )
		{
			float v ;
			float Result = 0 ;
			float A   = 0 ;
			float B   = 0 ;

			int i   = 0 ;
			int stop_ = iBlockSize * iBlockSize - 1 ;

			for( i = 0 ; i <= stop_ ; i++ )
			{
				v = aBlock[i] ;
				if ( v == srcNoData )
				  continue ;
				// weights[i] applies to aBlock[i], so the mask is read in the same row order as
				// the block.
				A = A + weights[i] * v ;
				B = B + weights[i] ;
			}//for i
			if ( B == 0 )
			{
				A = srcValue ;
				B = 1 ;
			}//fi
			Result = A / B ;
			return Result ;
		}

		/// <summary>
		///   Creates an instance of the filter.
		/// </summary>
		public DRAROVEL_PixelFilterWeightedMean (  )
		{
			// The 25 weights form a 5x5 grid written row by row. The centre has weight 3, the
			// inner ring 2 and the border 1.
			prepareMask( "1,1,1,1,1,1,2,2,2,1,1,2,3,2,1,1,2,2,2,1,1,1,1,1,1", ref weights ) ;

		}

		/// <inheritdoc/>
		protected internal override void doDestroy (  )
		{
			base.doDestroy() ;
		}

	    /// <summary>
	    ///  Comma delimited weight mask of 25 items(range -127..+127).
	    /// </summary>
	    public string WeightMask
	    {
	        get
	        { return fget_WeightMask(); }
	        set
	        { fset_WeightMask(value); }
	    }


	}//endclass DRAROVEL_PixelFilterWeightedMean

	/// <summary>
	///   Yp-Mean Filter.
	/// </summary>
	public class DRAROVEL_PixelFilterYpMean : DRAROVEL_PixelFilterBlockStats
	{
		internal int order ;

		internal int fget_Order (  )
		{
			return order ;
		}//>

		internal void fset_Order ( int _val )
		{
			// Zero is refused because the result takes the 1/order root. Negative orders are
			// allowed.
			if ( _val == 0 )
			  return;
			order = _val ;
		}
		/// <inheritdoc/>
		protected internal override float procBlock (  )
		{
			float v ;
			float Result = 0 ;

			float cnt = 0 ;
			int i   = 0 ;
			int stop_ = iBlockSize * iBlockSize - 1 ;

			for( i = 0 ; i <= stop_ ; i++ )
			{
				v = aBlock[i] ;
				if ( v == srcNoData )
				  continue ;
				cnt = cnt + (float)Math.Pow( v, order ) ;
			}//for 
			// The result is ((sum of v^order) / count)^(1/order). With the default order -2 and
			// the values 1 and 2: ((1 + 0.25)/2)^(-0.5) ≈ 1.265.
			Result = (float)Math.Pow( cnt / iValueCnt, 1.0 / order ) ;
			return Result ;
		}

		/// <summary>
		///   Creates an instance of the filter.
		/// </summary>
		public DRAROVEL_PixelFilterYpMean (  )
		{
			order = -2 ;
		}

		/// <inheritdoc/>
		protected internal override void doDestroy (  )
		{
			base.doDestroy() ;
		}

	    /// <summary>
	    ///  Order of the filter.
	    /// </summary>
	    public int Order
	    {
	        get
	        { return fget_Order(); }
	        set
	        { fset_Order(value); }
	    }

	}//endclass DRAROVEL_PixelFilterYpMean

	/// <summary>
	///   Majority filter.
	/// </summary>
	public class DRAROVEL_PixelFilterMajority : DRAROVEL_PixelFilterBlockStats
	{
		/// <inheritdoc/>
		protected internal override float procBlock (  )
		{
			float v, u, m ;
			int cnt ;
			float Result = 0 ;
			int maxCnt = 0 ;

			int j   = 0 ;
			int stop2_ = iBlockSize * iBlockSize - 1 ;
			int i   = 0 ;
			int stop_ = stop2_ ;

			for( j = 0 ; j <= stop_ ; j++ )
			{
				u = aBlock[j] ;
				if ( u == srcNoData )
				  continue ;
				cnt = 1 ;
				int stop3_ = stop2_ ;

				for( i = 0 ; i <= stop3_ ; i++ )
				{
					if ( i == j )
					  continue ;
					m = aBlock[i] ;
					if ( m == srcNoData )
					  continue ;
					if ( m == u )
					  cnt = cnt + 1 ;
				}
				if ( cnt > maxCnt )
				{
					// Only a strictly higher count replaces the winner, so on a tie the value met
					// first in block order is kept.
					Result = u ;
					maxCnt = cnt ;
				}//fi
			}//for j
			// The winner must occur at least twice and in at least half of the valid pixels,
			// truncated. With 9 valid values the threshold is trunc(4.5) = 4, so a value seen 3
			// times falls back to srcValue.
			if ( ( maxCnt >= 2 ) && ( maxCnt >= LorlaRel.RTL.__Global.TruncS( 1.0 * iValueCnt / 2 ) ) )
			  v = Result ;
			else
			{
				v = srcValue ;
			}//if
			return v ;
		}

		/// <summary>
		///   Creates an instance of the filter.
		/// </summary>
		public DRAROVEL_PixelFilterMajority (  )
		{
		}

		/// <inheritdoc/>
		protected internal override void doDestroy (  )
		{
			base.doDestroy() ;
		}
	}//endclass DRAROVEL_PixelFilterMajority

	/// <summary>
	///   Minority filter.
	/// </summary>
	public class DRAROVEL_PixelFilterMinority : DRAROVEL_PixelFilterBlockStats
	{
		/// <inheritdoc/>
		protected internal override float procBlock (  )
		{
			float v, u, m ;
			int cnt ;
			float Result = 0 ;
			// Starting at iValueCnt means the first valid value always has a count at or below it
			// and becomes the candidate.
			int maxCnt = iValueCnt ;
			bool ok = true ;

			int j   = 0 ;
			int stop2_ = iBlockSize * iBlockSize - 1 ;
			int i   = 0 ;
			int stop_ = stop2_ ;

			for( j = 0 ; j <= stop_ ; j++ )
			{
				u = aBlock[j] ;
				if ( u == srcNoData )
				  continue ;
				cnt = 1 ;
				int stop3_ = stop2_ ;

				for( i = 0 ; i <= stop3_ ; i++ )
				{
					if ( i == j )
					  continue ;
					m = aBlock[i] ;
					if ( m == srcNoData )
					  continue ;
					if ( m == u )
					  cnt = cnt + 1 ;
				}//for i
				// An equal count from a different value marks the current minimum as a tie, and a
				// tie makes the filter return srcValue. A later, strictly lower count clears the
				// tie again.
				if ( ( cnt == maxCnt ) && ( u != Result ) )
				  ok = false ;
				else if ( cnt < maxCnt )
				{
					Result = u ;
					maxCnt = cnt ;
					ok = true ;
				}//fi
			}//for j
			// The rarest value must also cover no more than half of the valid pixels, truncated.
			// With 9 values that is at most 4 occurrences.
			if ( ok && ( maxCnt <= LorlaRel.RTL.__Global.TruncS( 1.0 * iValueCnt / 2 ) ) )
			  v = Result ;
			else
			{
				v = srcValue ;
			}//if
			return v ;
		}

		/// <summary>
		///   Creates an instance of the filter.
		/// </summary>
		public DRAROVEL_PixelFilterMinority (  )
		{
		}

		/// <inheritdoc/>
		protected internal override void doDestroy (  )
		{
			base.doDestroy() ;
		}
	}//endclass DRAROVEL_PixelFilterMinority

	/// <summary>
	///   Median filter.
	/// </summary>
	public class DRAROVEL_PixelFilterMedian : DRAROVEL_PixelFilterBlockStats
	{
		internal TList<float> sortedValues ;

		/// <inheritdoc/>
		protected internal override float procBlock (  )
		{
			float v, u ;
			bool ins ;
			int i   = 0 ;
			int j   = 0 ;
			int stop_ = iBlockSize * iBlockSize - 1 ;

			for( i = 0 ; i <= stop_ ; i++ )
			{
				v = aBlock[i] ;
				if ( v == srcNoData )
				  continue ;
				ins = false ;
				int stop2_ = sortedValues.Count - 1 ;

				for( j = 0 ; j <= stop2_ ; j++ )
				{
					if ( sortedValues[j] > v )
					{
						sortedValues.Insert( j, v )  ;
						ins = true ;
						break ;
					}//if
				}//for j
				if ( !ins )
				  sortedValues.Add( v )  ;
			}//for i
			// The list holds iValueCnt sorted values. For 9 values the index is 4, the middle one.
			// For 8 values the index is also 4, and the result averages indexes 3 and 4.
			i = LorlaRel.RTL.__Global.TruncS( 1.0*iValueCnt / 2 ) ;
			if ( iValueCnt % 2 != 0 )
			  u = sortedValues[i] ;
			else
			  u = ( float )( ( sortedValues[i - 1] + sortedValues[i] ) / 2.0 ) ;
			// The list is reused for every block, so it is emptied before the next call.
			sortedValues.Clear(); //cleanup
			float Result = u ;
			return Result ;

		}

		/// <summary>
		///   Creates an instance of the filter.
		/// </summary>
		public DRAROVEL_PixelFilterMedian (  )
		{
			sortedValues = new TList<float>() ;
		}

		/// <inheritdoc/>
		protected internal override void doDestroy (  )
		{
			Object tmpSortedValues = sortedValues ; LorlaRel.RTL.__Global.FreeObject( ref tmpSortedValues ); sortedValues = (TList<float>)tmpSortedValues ;
			base.doDestroy() ;
		}
	}//endclass DRAROVEL_PixelFilterMedian

	/// <summary>
	///   Weighted Median Filter. Mask size is 5x5. If BlockSize is set,
	///   it will be ignored.
	/// </summary>
	public class DRAROVEL_PixelFilterWeightedMedian : DRAROVEL_PixelFilterBlockStats
	{
		internal TList<float> sortedValues ;
		internal float[] weights ;

		internal String fget_WeightMask (  )
		{
			return maskToString( ref weights) ;
		}//>

		internal void fset_WeightMask ( String _val )
		{
			prepareMask( _val, ref weights) ;
		}
		/// <inheritdoc/>
		protected internal override int fget_BlockSize()
            {
				// The block size is fixed here, and the setter ignores any value passed to it.
				int _temp_result = iBlockSize; return _temp_result;
			}

		/// <inheritdoc/>
		protected internal override void fset_BlockSize ( int _val )
		{
		}

		/// <inheritdoc/>
		protected internal override float procBlock (  )
		{
			float v, u ;
			int cnt = 0 ;
			bool ins ;
			int i   = 0 ;
			int m, j, g ;
			int stop_ = iBlockSize * iBlockSize - 1 ;

			for( i = 0 ; i <= stop_ ; i++ )
			{
				v = aBlock[i] ;
				if ( v == srcNoData )
				  continue ;
				ins = false ;
				int stop2_ = sortedValues.Count - 1 ;

				for( j = 0 ; j <= stop2_ ; j++ )
				{
					if ( sortedValues[j] > v )
					{
						// Each pixel goes into the list as many times as its truncated weight, so
						// a weight of 3 counts that value three times. A weight below 1 adds
						// nothing.
						m = LorlaRel.RTL.__Global.TruncS( weights[i] )- 1 ;
						int stop3_ = m ;
						for( g = 0 ; g <= stop3_ ; g++ )
						{
							// Inserting at the same index j places each copy before the larger
							// values, so the list stays sorted.
							sortedValues.Insert( j, v )  ;
							cnt = cnt + 1 ;
						}//for g
						ins = true ;
						break ;
					}//fi
				}//for j
				if ( !ins )
				{
					m = LorlaRel.RTL.__Global.TruncS( weights[i] )- 1 ;
					int stop3_ = m ;
					for( g = 0 ; g <= stop3_ ; g++ )
					{
						sortedValues.Add( v )  ;
						cnt = cnt + 1 ;
					}//for g
				}//fi
			}//for i
			// cnt is the total number of inserted copies, not the pixel count. With all 25 pixels
			// valid and the default mask it is 16·1 + 8·2 + 3 = 35, so the median is at index 17.
			i = LorlaRel.RTL.__Global.TruncS( 1.0*cnt / 2 ) ;
			if ( cnt % 2 != 0 )
			  u = sortedValues[i] ;
			else
			  u = ( float )( ( sortedValues[i - 1] + sortedValues[i] ) / 2.0 ) ;
			// The list is reused for every block, so it is emptied before the next call.
			sortedValues.Clear(); //cleanup
			float Result = u ;
			return Result ;

		}

		/// <summary>
		///   Creates an instance of the filter.
		/// </summary>
		public DRAROVEL_PixelFilterWeightedMedian (  )
		{
			sortedValues = new TList<float>() ;
			// These are the same 5x5 weights as the weighted mean filter. Each weight is the
			// number of copies of that pixel.
			prepareMask( "1,1,1,1,1,1,2,2,2,1,1,2,3,2,1,1,2,2,2,1,1,1,1,1,1", ref weights ) ;
		}

		/// <inheritdoc/>
		protected internal override void doDestroy (  )
		{
			Object tmpSortedValues = sortedValues ; LorlaRel.RTL.__Global.FreeObject( ref tmpSortedValues ); sortedValues = (TList<float>)tmpSortedValues ;
			base.doDestroy() ;
		}

	    /// <summary>
	    ///  Comma delimited weight mask of 25 items(range -127..+127).
	    /// </summary>
	    public string WeightMask
	    {
	        get
	        { return fget_WeightMask(); }
	        set
	        { fset_WeightMask(value); }
	    }


	}//endclass DRAROVEL_PixelFilterWeightedMedian

	/// <summary>
	///   Sum filter.
	/// </summary>
	public class DRAROVEL_PixelFilterSum : DRAROVEL_PixelFilterBlockStats
	{
		/// <inheritdoc/>
		protected internal override float procBlock (  )
		{
			float v ;
			float Result = 0 ;

			float cnt = 0 ;
			int i   = 0 ;
			int stop_ = iBlockSize * iBlockSize - 1 ;

			for( i = 0 ; i <= stop_ ; i++ )
			{
				v = aBlock[i] ;
				// Unlike the other filters, the sum replaces no-data with srcValue rather than
				// skipping it.
				if ( v == srcNoData )
				  v = srcValue ;
				cnt = cnt + v ;
			}//for i
			Result = cnt ;
			return Result ;
		}

		/// <summary>
		///   Creates an instance of the filter.
		/// </summary>
		public DRAROVEL_PixelFilterSum (  )
		{
		}

		/// <inheritdoc/>
		protected internal override void doDestroy (  )
		{
			base.doDestroy() ;
		}
	}//endclass DRAROVEL_PixelFilterSum

	/// <summary>
	///   Standard deviation filter.
	/// </summary>
	public class DRAROVEL_PixelFilterStandardDeviation : DRAROVEL_PixelFilterBlockStats
	{
		/// <inheritdoc/>
		protected internal override float procBlock (  )
		{
			float v, A ;
			float Result ;
			float B ;
			int i   = 0 ;
			int stop_ ;

			// A single value has no spread. Returning early also avoids dividing by iValueCnt - 1
			// = 0 below.
			if ( iValueCnt == 1 )
			{
				Result = 0 ;
				return Result ;
			}//fi
			A = 0 ;
			stop_ = iBlockSize * iBlockSize - 1 ;

			for( i = 0 ; i <= stop_ ; i++ )
			{
				v = aBlock[i] ;
				if ( v == srcNoData )
				  continue ;
				A = A + v ;
			}//for i
			// The mean divides by iValueCnt, so no-data pixels do not dilute it.
			A = A / iValueCnt ;
			B = 0 ;
			stop_ = iBlockSize * iBlockSize - 1 ;

			for( i = 0 ; i <= stop_ ; i++ )
			{
				v = aBlock[i] ;
				if ( v == srcNoData )
				  continue ;
				B = B + ( v - A ) * ( v - A ) ;
			}//for i
			// This divides by n - 1, which gives the sample standard deviation.
			B = B / ( iValueCnt - 1 ) ;
			Result = (float)Math.Sqrt( B ) ;
			return Result ;
		}

		/// <summary>
		///   Creates an instance of the filter.
		/// </summary>
		public DRAROVEL_PixelFilterStandardDeviation (  )
		{
		}

		/// <inheritdoc/>
		protected internal override void doDestroy (  )
		{
			base.doDestroy() ;
		}
	}//endclass DRAROVEL_PixelFilterStandardDeviation

	/// <summary>
	///   Unique Values Count filter.
	/// </summary>
	public class DRAROVEL_PixelFilterUniqueCount : DRAROVEL_PixelFilterBlockStats
	{
		/// <inheritdoc/>
		protected internal override float procBlock (  )
		{
			float v ;
			float Result ;
			int cnt = 0 ;
			int i   = 0 ;
			int j   = 0 ;
			int stop2_ = iBlockSize * iBlockSize - 1 ;
			int stop_ = stop2_ ;
			for( i = 0 ; i <= stop_ ; i++ )
			{
				v = aBlock[i] ;
				if ( v == srcNoData )
				  continue ;
				cnt = cnt + 1 ;
				int stop3_ = stop2_ ;
				for( j = i + 1 ; j <= stop3_ ; j++ )
				{
					// Later copies of v are overwritten with srcNoData so the outer loop skips
					// them and each distinct value is counted once. This changes aBlock, so after
					// this call the block no longer holds the original pixels.
					if ( aBlock[j] == v )
					  aBlock[j] = srcNoData ;
				}//for j
			}//for i
			Result = (float)( 1.0 * cnt ) ;
			return Result ;
		}

		/// <summary>
		///   Creates an instance of the filter.
		/// </summary>
		public DRAROVEL_PixelFilterUniqueCount (  )
		{
		}

		/// <inheritdoc/>
		protected internal override void doDestroy (  )
		{
			base.doDestroy() ;
		}
	}//endclass DRAROVEL_PixelFilterUniqueCount


}//namespace LorlaRel.RENNORIX
// finish LorlaRel_BlockStats.pas
