/*
 * Accumulates values one at a time and turns them into the requested statistics. Update feeds each
 * value to addStandardValue or addMissing. These keep a running count, sum, running mean,
 * squared-deviation sum, min/max, a capped list of numbers and, for strings, a per-string
 * occurrence dictionary. Which of these are kept depends on the flags that prepareFlags derives
 * from the requested items. doComplete then writes results into every requested item and sorts the
 * list once for the median, percentile and occurrence scans. It reports progress and cancellation
 * through XBusyEvent and finally clears all accumulators.
 */
using System;
using System.Linq;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	public partial class DRAROVEL_StatisticsResult
	{
		/// <summary>
		/// Returns only the items whose Calculated flag is set, always in this fixed order, so
		/// callers see just the results the last doComplete produced.
		/// </summary>
		internal TList<DRAROVEL_StatisticsItem> getAvailableStatistics(
																   )
		{
			TList<DRAROVEL_StatisticsItem> result;

			result = new TList<DRAROVEL_StatisticsItem>();

			if ( Average.Calculated ) result.Add( Average ) ;
			if ( Count.Calculated ) result.Add( Count ) ;
			if ( CountMissings.Calculated ) result.Add( CountMissings ) ;
			if ( Majority.Calculated ) result.Add( Majority ) ;
			if ( Max.Calculated ) result.Add( Max ) ;
			if ( Median.Calculated ) result.Add( Median ) ;
			if ( Min.Calculated ) result.Add( Min ) ;
			if ( Minority.Calculated ) result.Add( Minority ) ;
			if ( Percentile.Calculated ) result.Add( Percentile ) ;
			if ( Range.Calculated ) result.Add( Range ) ;
			if ( Sample.Calculated ) result.Add( Sample ) ;
			if ( StandardDeviation.Calculated ) result.Add( StandardDeviation ) ;
			if ( Sum.Calculated ) result.Add( Sum ) ;
			if ( Variance.Calculated ) result.Add( Variance ) ;
			if ( Variety.Calculated ) result.Add( Variety ) ;
			if ( Unique.Calculated ) result.Add( Unique ) ;

			return result ;
		}

		/// <summary>
		/// Add event hanlder for Busy notification.
		/// </summary>
		/// <param name="_value">event handler</param>
		internal void nativeBusyEventAdd( DRAROVEL_BusyEvent _value
                                        )
		{
			XBusyEvent.BusyEvent += _value ;
		}

		/// <summary>
		/// Remove event hanlder for Busy notification.
		/// </summary>
		/// <param name="_value">event handler</param>
		internal void nativeBusyEventRemove( DRAROVEL_BusyEvent _value
                                           )
		{
			XBusyEvent.BusyEvent -= _value ;
		}

		/// <summary>
		/// Restores the accumulators to their starting state; doComplete calls it through clear, so
		/// values added after Complete start a fresh pass.
		/// </summary>
		internal void reset(
						   )
		{
			fValue        = 0 ;
			fValuesCount  = 0 ;
			fMissingCount = 0 ;
			// Extreme sentinels, so the first value added replaces both min and max.
			fMaxValue     = -1.7e+308 ;
			fMinValue     = 1.7e+308 ;
			fSumValue     = 0 ;
			fSum2         = 0 ;
			// A weight of 1 leaves Count, CountMissings and Sum unscaled until setWeight changes
			// it.
			fWeight       = 1 ;
		}

		/// <summary>
		/// The running mean is needed for Average as well as for Variance and StandardDeviation, so
		/// any of the three turns it on.
		/// </summary>
		internal bool isVarianceRequested(
										 )
		{
			return
				( Average.Requested || StandardDeviation.Requested || Variance.Requested )
				;
		}

		/// <summary>
		/// Both results are derived from fSum2, so either one turns on its accumulation. Every item
		/// checked here is also in isVarianceRequested, so the mean step always runs first.
		/// </summary>
		internal bool isStandardDeviationRequested(
												  )
		{
			return
				( StandardDeviation.Requested || Variance.Requested )
				;
		}

		internal bool isMinRequested(
									)
		{
			return
				( Min.Requested || Range.Requested )
				;
		}

		internal bool isMaxRequested(
									)
		{
			return
				( Max.Requested || Range.Requested )
				;
		}

		/// <summary>
		/// Numeric datasets need the raw value list for order-based statistics; string datasets use
		/// the occurrence dictionary instead.
		/// </summary>
		internal bool isListRequested(
									 )
		{
			if ( DatasetType == DRAROVEL_FieldType.String )
				return false;

			return
				( Majority.Requested ||
				 Minority.Requested  ||
				 Median.Requested    ||
				 Percentile.Requested ||
				 Sample.Requested    ||
				 Unique.Requested    ||
				 Variety.Requested
				) ;
		}

		/// <summary>
		/// Drives fOccurance: strings are counted per value only when Unique, Variety or Sample
		/// needs them.
		/// </summary>
		internal bool isStringsListRequested(
											)
		{
			if ( DatasetType != DRAROVEL_FieldType.String )
				return false;

			return
				( Unique.Requested  ||
				 Variety.Requested  ||
				 Sample.Requested
				) ;
		}


		/// <summary>
		/// Updates the running mean and squared-deviation sum in one pass. For example, adding 2
		/// then 4 gives mean 2 and fSum2 0, then delta1 2, mean 3, delta2 1, fSum2 2.
		/// </summary>
		internal void addStandardValue(
									  double _value
                                      )
		{
			++fValuesCount ;
			fSumValue += _value ;

			if ( fVarianceRequested ) {
				fDelta1  = _value - fValue ;
				fValue   += fDelta1/fValuesCount ;
			}
			// fDelta1 comes from the block above, and this block only runs when that one has run
			// too.
			if ( fStandardDeviationRequested ) {
				fDelta2  = _value - fValue ;
				fSum2    += fDelta1 * fDelta2 ;
			}

			if ( fMinRequested ) {
				addMinValue( _value ) ;
			}
			if ( fMaxRequested ) {
				addMaxValue( _value ) ;
			}
			// Values are appended while the list holds no more than fListSize entries; later
			// values still count toward the sums, min and max but are not listed.
			if ( fListRequested ) {
				if ( fListValues.Count > fListSize )
					return;

				fListValues.Add( _value ) ;
			}
		}

		/// <summary>
		/// Counts one occurrence of a string, starting new keys at 1; it does nothing unless
		/// fOccurance is set.
		/// </summary>
		internal void addOccurance(
								  string _value
                                  )
		{
			if ( fOccurance ) {
				int v ;

				if ( fOccuranceDictionary.TryGetValue( _value, out v ) )
					fOccuranceDictionary.AddOrSetValue( _value, v + 1 ) ;
				else
					fOccuranceDictionary.Add( _value, 1 );
			}
		}

		internal void addMinValue(
								 double _value
				)
		{
			if( _value < fMinValue ) fMinValue = _value ;
		}

		internal void addMaxValue(
								 double _value
                                 )
		{
			if( _value > fMaxValue ) fMaxValue = _value ;
		}

		/// <summary>
		/// Takes the middle of the sorted list, or the mean of the two middle values when the count
		/// is even. For example, [1,3,5,7] gives idx 2 and (3+5)/2 = 4. String datasets yield NaN.
		/// </summary>
		internal double calculateMedian(
									   )
		{
			int idx, cnt ;

			double res = double.NaN;

			if( DatasetType == DRAROVEL_FieldType.String )
				return res;

			cnt = fListValues.Count;

			recalculateSortedFlag() ;

			idx = cnt / 2;
			if( LorlaRel.RTL.__Global.Odd( cnt ) ) {
				res = fListValues[idx];
			}
			else
				res = ( fListValues[idx - 1] + fListValues[idx] ) / 2.0;

			return res;
		}

		/// <summary>
		/// Rebuilds Percentile.lst with one interpolated value per entry in Percentile.Params, in
		/// the same order.
		/// </summary>
		internal void doCalculatePercentile(
										   )
		{
			double[] parms;
			int      i      ;

			Percentile.lst.Clear();

			// The parameters are read and checked before the string test, so bad parameters throw
			// even for string datasets, which then end with an empty list.
			parms = getPercentileParams();

			if( DatasetType == DRAROVEL_FieldType.String )
				return;

			recalculateSortedFlag() ;

			if( parms != null ) {
				for( i = 0; i < parms.Length ; i++) {

					Percentile.lst.Add( calculatePercentile( parms[i] ) );
				}
			}
		}

		/// <summary>
		/// Linearly interpolates between neighbours of the sorted list, which the caller must have
		/// sorted first. For example, [10,20,30,40] at 50 gives index 1.5 and 0.5*20 + 0.5*30 = 25.
		/// </summary>
		internal double calculatePercentile(
										   double _percentile
                                                  )
		{
			int    idx ;
			int    cnt ;
			double normalized_index ;
			double res ;
			double p ;
			double r ;

			cnt = fListValues.Count;
			// The percentile is scaled to 0..1 and clamped, so out-of-range inputs snap to the
			// minimum or maximum.
			p = __Global.GisDMax( 0, _percentile / 100) ;
			p = __Global.GisDMin( 1, p ) ;

			normalized_index = ( cnt - 1 ) * p ;
			idx              = LorlaRel.RTL.__Global.FloorS( normalized_index ) ;
			r = normalized_index - idx ;
			// At p = 1 the index is the last element, and there is no next element to interpolate
			// with.
			if ( idx == cnt - 1 )
				res = fListValues[idx] ;
			else
				res = ( 1 - r ) * fListValues[idx] + r * fListValues[idx + 1] ;

			return res ;
		}

		internal double calculateRange(
									  )
		{
			return fMaxValue - fMinValue ;
		}

		/// <summary>
		/// Reuses Variance.Value when doComplete has already stored it, and recomputes from fSum2
		/// only when that value is NaN.
		/// </summary>
		internal double calculateStandardDeviation(
												  )
		{
			if ( LorlaRel.RTL.__Global.IsNan( Variance.Value ) )
				return LorlaRel.RTL.__Global.Sqrt( calculateVariance() ) ;
			else
				return LorlaRel.RTL.__Global.Sqrt( Variance.Value ) ;
		}

		/// <summary>
		/// Divides the squared-deviation sum by n-1 or n. For example, fSum2 2 over two values
		/// gives 2 with Bessel correction and 1 without. With a single value and Bessel correction
		/// this is 0/0, which is NaN.
		/// </summary>
		internal double calculateVariance(
										 )
		{
			if ( UseBesselCorrection )
				return fSum2 / ( fValuesCount - 1 ) ;
			else
				return fSum2 / fValuesCount ;
		}

		/// <summary>
		/// Draws Sample.Params[0] entries through the sampler and returns true when the busy event
		/// cancels, in which case the partial sample is discarded.
		/// </summary>
		internal bool calculateSample(
									 )
		{
			DRAROVEL_StatisticsParams  prms ;
			int                    cnt ;
			bool                   use_strings ;
			Internal.DRAROVEL_Sampler  sampler ;
			bool                   abort = false ;

			prms = new DRAROVEL_StatisticsParams() ;
			prms.that = this ;

			// Throws EGIS_Exception on unreadable or negative sample parameters before any
			// sampling starts.
			getSampleParams( ref prms, prms.size, prms.replacement ) ;

			cnt = fValuesCount ;
			if ( DatasetType == DRAROVEL_FieldType.String ) {
				use_strings = true ;
				prepareSamplesStr( ref prms, cnt ) ;
			}
			else {
				use_strings = false ;
				// The list can be shorter than fValuesCount once fListSize is reached, so indices
				// are limited to what is stored. The list is not sorted yet at this point in
				// doComplete.
				cnt = Math.Min( cnt, fListValues.Count ) ;
			}

			Sample.lst.Clear() ;

			XBusyEvent.StartEvent( "Sample", prms.size, null ) ;
			try {
				sampler = new Internal.DRAROVEL_Sampler( prms.size, cnt, prms.replacement ) ;
				try {
					while ( sampler.Next() ) {
						// The sampler object is released in the inner finally and the busy event
						// is closed in the outer one, whether sampling ends, is cancelled or
						// throws.
						if ( XBusyEvent.PushEvent() ) {
							Sample.lst.Clear() ;
							abort = true ;
							break ;
						}

						if ( use_strings )
							Sample.lst.Add( prms.strings_arr[ sampler.Index() ] ) ;
						else
							Sample.lst.Add( fListValues[ sampler.Index() ] ) ;
					}
				}
				finally {
					object obj = sampler ;
					LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				}
			}
			finally {
				XBusyEvent.EndEvent() ;
			}

			return abort ;
		}

		/// <summary>
		/// Unique.Params[0] caps how many distinct values Unique collects.
		/// </summary>
		internal bool calculateOccurrences(
										  )
		{
			int size = getVarietyParams() ;

			if ( DatasetType == DRAROVEL_FieldType.String )
				return calculateOccurrencesStrings( size ) ;

			return calculateOccurrencesNumeric( size ) ;
		}

		/// <summary>
		/// Scans the sorted list in runs of equal values to build Unique, Variety, Majority and
		/// Minority. A tie for the highest or lowest run length yields NaN. For example,
		/// [1,1,2,3,3] gives Variety 3 and Minority 2, and Majority is NaN because 1 and 3 both
		/// occur twice.
		/// </summary>
		internal bool calculateOccurrencesNumeric(
												 int _size
												 )
		{
			int    i, idx ;
			double val, minority, majority ;
			int    variety, min_cnt, max_cnt, cnt, list_cnt ;
			bool   abort = false ;

			majority = double.NaN ;
			minority = double.NaN ;
			variety  = 0 ;

			if ( Unique.requested )
				Unique.lst.Clear() ;

			list_cnt = fListValues.Count ;
			if ( list_cnt > 0 ) {
				recalculateSortedFlag() ;

				// The first run is opened here. If the whole list is one run, the loop never
				// closes it, and majority and minority keep this value.
				val = fListValues[0] ;
				if ( Unique.requested && ( Unique.lst.Count < _size ) )
					Unique.lst.Add( val ) ;
				if ( Variety.requested )
					variety++ ;

				cnt      = 1 ;
				min_cnt  = int.MaxValue ;
				max_cnt  = 0 ;
				minority = val ;
				majority = val ;

				XBusyEvent.StartEvent(
					__Global._rsrc( __Global.GIS_RS_BUSY_STATISTICS_OCCURRENCES ),
					list_cnt - 1,
					null
				) ;
				try {
					// The loop goes one step past the end so that the last run can be closed.
					for ( i = 1; i <= list_cnt; i++ ) {
						if ( XBusyEvent.PushEvent() )
							return true ;

						// The extra step wraps to index 0. The first element differs from a last
						// run of any other value, which closes that run before the break below.
						if ( i == list_cnt )
							idx = 0 ;
						else
							idx = i ;

						// Values within 1e-12 of each other, as judged by GisIsSameValue, count as
						// the same run.
						if ( !__Global.GisIsSameValue( fListValues[idx], val, 1e-12 ) ) {
							if ( Majority.Requested ) {
								// A strictly larger run replaces the majority; an equal run marks
								// a tie. A later, longer run can still clear that tie.
								if ( cnt > max_cnt ) {
									max_cnt  = cnt ;
									majority = val ;
								}
								else if ( cnt == max_cnt )
									majority = double.NaN ;
							}
							if ( Minority.Requested ) {
								if ( cnt < min_cnt ) {
									min_cnt  = cnt ;
									minority = val ;
								}
								else if ( cnt == min_cnt )
									minority = double.NaN ;
							}

							// At the wrap-around step the final run has just been closed, so no
							// new run is opened.
							if ( idx == 0 )
								break ;

							val = fListValues[idx] ;
							cnt = 1 ;
							if ( Unique.requested && ( Unique.lst.Count < _size ) )
								Unique.lst.Add( val ) ;
							if ( Variety.requested )
								variety++ ;
						}
						else
							cnt++ ;
					}
				}
				finally {
					XBusyEvent.EndEvent() ;
				}
			}

			if ( Unique.requested )
				Unique.calculated = true ;

			// These progress ticks ignore the cancel result; the items are finalised regardless.
			XBusyEvent.PushEvent() ;
			if ( Variety.requested ) {
				Variety.value      = variety ;
				Variety.calculated = true ;
			}

			XBusyEvent.PushEvent() ;
			if ( Majority.requested ) {
				Majority.value      = majority ;
				Majority.calculated = true ;
			}

			XBusyEvent.PushEvent() ;
			if ( Minority.requested ) {
				Minority.value      = minority ;
				Minority.calculated = true ;
			}

			return abort ;
		}

		/// <summary>
		/// Builds the same four results from the string occurrence dictionary, so Unique follows
		/// the dictionary's enumeration order rather than a sort. Variety is the number of keys.
		/// </summary>
		internal bool calculateOccurrencesStrings(
												 int _size
												 )
		{
			string key ;
			string majority = null ;
			string minority = null ;
			int    cnt, max_cnt, min_cnt ;
			bool   majority_tie, minority_tie ;
			bool   abort = false ;

			if ( Unique.requested )
				Unique.lst.Clear() ;

			max_cnt      = 0 ;
			min_cnt      = int.MaxValue ;
			// Tie flags start true, so an empty dictionary ends with NullVar for Majority and
			// Minority.
			majority_tie = true ;
			minority_tie = true ;

			XBusyEvent.StartEvent(
				__Global._rsrc( __Global.GIS_RS_BUSY_STATISTICS_OCCURRENCES ),
				fOccuranceDictionary.Count,
				null
			) ;
			try {
				if ( fOccuranceDictionary != null ) {
					foreach ( var pair in fOccuranceDictionary ) {
						if ( XBusyEvent.PushEvent() )
							return true ;

						key = pair.Key ;
						cnt = pair.Value ;

						if ( Unique.requested && ( Unique.lst.Count < _size ) )
							Unique.lst.Add( key ) ;

						if ( Majority.Requested ) {
							if ( cnt > max_cnt ) {
								max_cnt      = cnt ;
								majority     = key ;
								majority_tie = false ;
							}
							else if ( cnt == max_cnt )
								majority_tie = true ;
						}
						if ( Minority.Requested ) {
							if ( cnt < min_cnt ) {
								min_cnt      = cnt ;
								minority     = key ;
								minority_tie = false ;
							}
							else if ( cnt == min_cnt )
								minority_tie = true ;
						}
					}
				}
			}
			finally {
				XBusyEvent.EndEvent() ;
			}

			if ( Unique.Requested )
				Unique.calculated = true ;

			XBusyEvent.PushEvent() ;
			if ( Variety.requested ) {
				Variety.value      = fOccuranceDictionary.Count ;
				Variety.calculated = true ;
			}

			XBusyEvent.PushEvent() ;
			if ( Majority.requested ) {
				Majority.calculated = true ;
				if ( majority_tie )
					Majority.value = LorlaRel.RTL.__Global.NullVar() ;
				else
					Majority.value = majority ;
			}

			XBusyEvent.PushEvent() ;
			if ( Minority.requested ) {
				Minority.calculated = true ;
				if ( minority_tie )
					Minority.value = LorlaRel.RTL.__Global.NullVar() ;
				else
					Minority.value = minority ;
			}

			return abort ;
		}

		/// <summary>
		/// Sorts the value list at most once per pass; doComplete clears fSorted so that each
		/// completion sorts again.
		/// </summary>
		internal void recalculateSortedFlag(
										   )
		{
			if ( !fSorted ) {
				fListValues.Sort() ;
				fSorted = true ;
			}
		}

		internal void addMissing(
								)
		{
			fMissingCount++ ;
		}

		/// <summary>
		/// The order of steps matters. Counts are stored even when there are no values, and
		/// Variance is stored before StandardDeviation so that it can be reused. Sample runs before
		/// the first sort and so reads insertion order. Median, Percentile and the occurrence scan
		/// then share one sort.
		/// </summary>
		internal bool doComplete(
								)
		{
			bool abort ;
			bool result = false ;

			fSorted = false ;

			XBusyEvent.StartEvent( Name, 16, null ) ;
			try {
				abort = XBusyEvent.PushEvent() ;
				if ( Count.Requested ) {
					// Counts and Sum are divided by the weight. For example, 10 values with weight
					// 0.5 give Count 20.
					Count.value      = (int)LorlaRel.RTL.__Global.RoundS( fValuesCount / fWeight ) ;
					Count.calculated = true ;
				}

				abort = XBusyEvent.PushEvent() ;
				if ( CountMissings.Requested ) {
					CountMissings.value      = (int)LorlaRel.RTL.__Global.RoundS( fMissingCount / fWeight ) ;
					CountMissings.calculated = true ;
				}

				// With no values added, only the counts are produced; the finally block still
				// clears state and ends the busy event.
				if ( fValuesCount == 0 )
					return result ;

				abort = XBusyEvent.PushEvent() ;
				if ( Sum.Requested ) {
					Sum.value      = fSumValue / fWeight ;
					Sum.calculated = true ;
				}

				abort = XBusyEvent.PushEvent() ;
				if ( Average.Requested ) {
					Average.value      = fValue ;
					Average.calculated = true ;
				}

				abort = XBusyEvent.PushEvent() ;
				if ( Variance.Requested ) {
					Variance.value      = calculateVariance() ;
					Variance.calculated = true ;
				}

				abort = XBusyEvent.PushEvent() ;
				if ( StandardDeviation.Requested ) {
					StandardDeviation.value      = calculateStandardDeviation() ;
					StandardDeviation.calculated = true ;
				}

				abort = XBusyEvent.PushEvent() ;
				if ( Max.Requested ) {
					Max.value      = fMaxValue ;
					Max.calculated = true ;
				}

				abort = XBusyEvent.PushEvent() ;
				if ( Min.Requested ) {
					Min.value      = fMinValue ;
					Min.calculated = true ;
				}

				abort = XBusyEvent.PushEvent() ;
				if ( Range.Requested ) {
					Range.value      = calculateRange() ;
					Range.calculated = true ;
				}

				// Sampling does its own progress reporting, so the single tick is only taken when
				// it is skipped.
				if ( Sample.Requested ) {
					abort = calculateSample() ;
					Sample.calculated = true ;
				}
				else
					abort = XBusyEvent.PushEvent() ;

				abort = XBusyEvent.PushEvent() ;
				if ( Median.Requested ) {
					Median.value      = calculateMedian() ;
					Median.calculated = true ;
				}

				abort = XBusyEvent.PushEvent() ;
				if ( Percentile.Requested ) {
					doCalculatePercentile() ;
					Percentile.calculated = true ;
				}

				if ( Unique.Requested || Variety.Requested ||
					 Majority.Requested || Minority.Requested )
					abort = calculateOccurrences() ;

				if ( abort )
					result = true ;
			}
			finally {
				// Accumulators are always dropped, so the results live only in the items and
				// another Complete without new Updates sees no values.
				clear() ;
				XBusyEvent.EndEvent() ;
			}

			return result ;
		}

		/// <summary>
		/// Also empties the value list and occurrence dictionary, which reset leaves alone.
		/// </summary>
		internal void clear(
						   )
		{
			reset() ;
			fListValues.Clear() ;
			fOccuranceDictionary.Clear() ;
		}

		/// <summary>
		/// Turns the requested items into the per-value flags that addStandardValue and Update
		/// read. It must run again whenever requests change.
		/// </summary>
		internal void prepareFlags(
								  )
		{
			fVarianceRequested          = isVarianceRequested() ;
			fStandardDeviationRequested = isStandardDeviationRequested() ;
			fMinRequested               = isMinRequested() ;
			fMaxRequested               = isMaxRequested() ;
			fListRequested              = isListRequested() ;
			fOccurance                  = isStringsListRequested() ;
		}

		/// <summary>
		/// Divisor applied to Count, CountMissings and Sum in doComplete.
		/// </summary>
		internal void setWeight(
							   double _value
							   )
		{
			fWeight = _value ;
		}

		/// <summary>
		/// Adds requests with a logical OR and never removes one. Items already calculated keep
		/// their request state.
		/// </summary>
		internal void addFunctions(
								  DRAROVEL_StatisticalFunctions _functions
								  )
		{
			if ( !fAverage.Calculated )
				fAverage.requested = fAverage.requested || _functions.Average ;
			if ( !fCount.Calculated )
				fCount.requested = fCount.requested || _functions.Count ;
			if ( !fCountMissing.Calculated )
				fCountMissing.requested = fCountMissing.requested || _functions.CountMissings ;
			if ( !fMajority.Calculated )
				fMajority.requested = fMajority.requested || _functions.Majority ;
			if ( !fMax.Calculated )
				fMax.requested = fMax.requested || _functions.Max ;
			if ( !fMedian.Calculated )
				fMedian.requested = fMedian.requested || _functions.Median ;
			if ( !fMin.Calculated )
				fMin.requested = fMin.requested || _functions.Min ;
			if ( !fMinority.Calculated )
				fMinority.requested = fMinority.requested || _functions.Minority ;
			if ( !fPercentile.Calculated )
				fPercentile.requested = fPercentile.requested || _functions.Percentile ;
			if ( !fRange.Calculated )
				fRange.requested = fRange.requested || _functions.Range ;
			if ( !fSample.Calculated )
				fSample.requested = fSample.requested || _functions.Sample ;
			if ( !fStandardDeviation.Calculated )
				fStandardDeviation.requested = fStandardDeviation.requested || _functions.StandardDeviation ;
			if ( !fSum.Calculated )
				fSum.requested = fSum.requested || _functions.Sum ;
			if ( !fUnique.Calculated )
				fUnique.requested = fUnique.requested || _functions.Unique ;
			if ( !fVariance.Calculated )
				fVariance.requested = fVariance.requested || _functions.Variance ;
			if ( !fVariety.Calculated )
				fVariety.requested = fVariety.requested || _functions.Variety ;

			prepareFlags() ;
		}

		//==============================================================================
		// protected methods
		//==============================================================================

		protected internal override void doDestroy(
										   )
		{
			object obj ;

			// Each owned object is released through FreeObject, and the field is reassigned from
			// the ref result before the base class is destroyed.
			obj = fAverage ; LorlaRel.RTL.__Global.FreeObject( ref obj ) ; fAverage = ( DRAROVEL_StatisticsItemDouble )obj ;
			obj = fCount ; LorlaRel.RTL.__Global.FreeObject( ref obj ) ; fCount = ( DRAROVEL_StatisticsItemInteger )obj ;
			obj = fCountMissing ; LorlaRel.RTL.__Global.FreeObject( ref obj ) ; fCountMissing = ( DRAROVEL_StatisticsItemInteger )obj ;
			obj = fMax ; LorlaRel.RTL.__Global.FreeObject( ref obj ) ; fMax = ( DRAROVEL_StatisticsItemDouble )obj ;
			obj = fMajority ; LorlaRel.RTL.__Global.FreeObject( ref obj ) ; fMajority = ( DRAROVEL_StatisticsItemVariant )obj ;
			obj = fMedian ; LorlaRel.RTL.__Global.FreeObject( ref obj ) ; fMedian = ( DRAROVEL_StatisticsItemDouble )obj ;
			obj = fMin ; LorlaRel.RTL.__Global.FreeObject( ref obj ) ; fMin = ( DRAROVEL_StatisticsItemDouble )obj ;
			obj = fMinority ; LorlaRel.RTL.__Global.FreeObject( ref obj ) ; fMinority = ( DRAROVEL_StatisticsItemVariant )obj ;
			obj = fPercentile ; LorlaRel.RTL.__Global.FreeObject( ref obj ) ; fPercentile = ( DRAROVEL_StatisticsItemVariantList )obj ;
			obj = fRange ; LorlaRel.RTL.__Global.FreeObject( ref obj ) ; fRange = ( DRAROVEL_StatisticsItemDouble )obj ;
			obj = fSample ; LorlaRel.RTL.__Global.FreeObject( ref obj ) ; fSample = ( DRAROVEL_StatisticsItemVariantList )obj ;
			obj = fStandardDeviation ; LorlaRel.RTL.__Global.FreeObject( ref obj ) ; fStandardDeviation = ( DRAROVEL_StatisticsItemDouble )obj ;
			obj = fSum ; LorlaRel.RTL.__Global.FreeObject( ref obj ) ; fSum = ( DRAROVEL_StatisticsItemDouble )obj ;
			obj = fUnique ; LorlaRel.RTL.__Global.FreeObject( ref obj ) ; fUnique = ( DRAROVEL_StatisticsItemVariantList )obj ;

			obj = fVariance ; LorlaRel.RTL.__Global.FreeObject( ref obj ) ; fVariance = ( DRAROVEL_StatisticsItemDouble )obj ;
			obj = fVariety ; LorlaRel.RTL.__Global.FreeObject( ref obj ) ; fVariety = ( DRAROVEL_StatisticsItemInteger )obj ;

			obj = fListValues ; LorlaRel.RTL.__Global.FreeObject( ref obj ) ; fListValues = ( TList<double> )obj ;
			obj = fOccuranceDictionary ; LorlaRel.RTL.__Global.FreeObject( ref obj ) ; fOccuranceDictionary = ( TDictionary<string, int> )obj ;

			obj = XBusyEvent ; LorlaRel.RTL.__Global.FreeObject( ref obj ) ; XBusyEvent = ( DRAROVEL_BusyEventManager )obj ;
			base.doDestroy();
		}
	}
}
