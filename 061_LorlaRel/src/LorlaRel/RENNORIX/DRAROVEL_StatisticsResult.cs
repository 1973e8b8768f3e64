/*
 * Holds the state and public surface of a statistics accumulator over one field. The constructor
 * records the dataset type and converts the ignore value to that type, then creates one result
 * item per statistic from the requested functions and derives the work flags. Callers feed values
 * through Update, which classifies each as missing or turns it into a number. They then call
 * Complete to compute results into the items that the properties expose. Helper methods read and
 * check the per-item parameters for percentiles, sampling and unique-value limits.
 */
using System;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	public partial class DRAROVEL_StatisticsResult : DRAROVEL_Object
	{
		internal bool                            fUseBesselCorrection ;
		internal DRAROVEL_FieldType                  fDatasetType ;
		/// <summary>
		/// Caller-supplied value that marks entries to be counted as missing; it is converted once
		/// into fIgnoreDouble, fIgnoreString or fIgnoreBoolean by dataset type.
		/// </summary>
		internal object                          fIgnoreValue ;
		internal string                          fName ;
		internal DRAROVEL_StatisticsItemDouble       fAverage ;
		internal DRAROVEL_StatisticsItemInteger      fCount ;
		internal DRAROVEL_StatisticsItemInteger      fCountMissing ;
		internal DRAROVEL_StatisticsItemVariant      fMajority ;
		internal DRAROVEL_StatisticsItemDouble       fMax ;
		internal DRAROVEL_StatisticsItemDouble       fMedian ;
		internal DRAROVEL_StatisticsItemDouble       fMin ;
		internal DRAROVEL_StatisticsItemVariant      fMinority ;
		internal DRAROVEL_StatisticsItemVariantList  fPercentile ;
		internal DRAROVEL_StatisticsItemDouble       fRange ;
		internal DRAROVEL_StatisticsItemVariantList  fSample ;
		internal DRAROVEL_StatisticsItemDouble       fStandardDeviation ;
		internal DRAROVEL_StatisticsItemDouble       fSum ;
		internal DRAROVEL_StatisticsItemDouble       fVariance ;
		internal DRAROVEL_StatisticsItemInteger      fVariety ;
		internal DRAROVEL_StatisticsItemVariantList  fUnique ;
		/// <summary>
		/// Per-value work flags, derived by prepareFlags from the items' requested state.
		/// </summary>
		internal bool                            fVarianceRequested ;
		internal bool                            fStandardDeviationRequested ;
		internal bool                            fMinRequested ;
		internal bool                            fMaxRequested ;
		internal bool                            fListRequested ;
		/// <summary>
		/// Set when string values must be counted in fOccuranceDictionary.
		/// </summary>
		internal bool                            fOccurance ;
		/// <summary>
		/// Running mean, which doComplete reports as Average.
		/// </summary>
		internal double                          fValue ;
		internal int                             fValuesCount ;
		internal int                             fMissingCount ;
		internal double                          fMaxValue ;
		internal double                          fMinValue ;
		internal double                          fSumValue ;
		internal bool                            fSorted ;
		/// <summary>
		/// Raw numeric values for order-based statistics, sorted lazily and capped by fListSize.
		/// </summary>
		internal TList<double>                   fListValues ;
		internal TDictionary<string, int>        fOccuranceDictionary ;
		internal double                          fWeight ;
		internal int                             fListSize ;
		/// <summary>
		/// Deviations from the mean before and after the latest update; their product is added to
		/// fSum2.
		/// </summary>
		internal double                          fDelta1 ;
		internal double                          fDelta2 ;
		/// <summary>
		/// Sum of squared deviations from the mean, which becomes the variance when divided by n or
		/// n-1.
		/// </summary>
		internal double                          fSum2 ;
		internal bool                            fUseIgnoreValue ;
		internal bool                            fIgnoreBoolean ;
		internal double                          fIgnoreDouble ;
		internal string                          fIgnoreString ;
		internal DRAROVEL_BusyEventManager           XBusyEvent ;

		public class MetaClass
		{
			public static readonly MetaClass Instance = new MetaClass();

			protected internal MetaClass(
										)
			{
			}

			/// <summary>
			/// Factory that builds a new instance with the given arguments, returned as object.
			/// </summary>
			public virtual object @new(
											  DRAROVEL_FieldType _dataset_type,
											  string          _name,
											  DRAROVEL_StatisticalFunctions _functions,
											  object         _ignore_value
											)  {
				return new DRAROVEL_StatisticsResult(_dataset_type, _name, _functions, _ignore_value);
			}

			public virtual System.Type ActualType() { return typeof( DRAROVEL_StatisticsResult ) ;}

			public static implicit operator System.Type( MetaClass aInst ){ return aInst.ActualType() ;}
		}

		public virtual MetaClass GetMetaClass(
											)
		{
			return MetaClass.Instance ;
		}

		public DRAROVEL_StatisticsResult(
									DRAROVEL_FieldType            _dataset_type,
									string                    _name,
									DRAROVEL_StatisticalFunctions _functions,
									object                    _ignore_value
									)
		{
			fName                = _name ;
			fDatasetType         = _dataset_type ;
			fIgnoreValue         = _ignore_value ;
			fUseBesselCorrection = false ;
			// Upper bound on stored list values; addStandardValue stops appending once the list
			// exceeds it.
			fListSize            = 16777216 ;
			XBusyEvent           = new DRAROVEL_BusyEventManager( this ) ;

			// A null ignore value disables ignoring altogether.
			fUseIgnoreValue = !LorlaRel.RTL.__Global.VarIsNull( fIgnoreValue ) ;
			fIgnoreBoolean  = false ;
			fIgnoreString   = "" ;
			fIgnoreDouble   = double.NaN ;

			if ( fUseIgnoreValue ) {
				switch ( fDatasetType ) {
					case DRAROVEL_FieldType.Number :
					case DRAROVEL_FieldType.Float :
					case DRAROVEL_FieldType.Date :
						fIgnoreDouble = LorlaRel.RTL.__Global.VarToDouble( fIgnoreValue ) ;
						// A numeric ignore value that does not convert to a number also disables
						// ignoring.
						if ( LorlaRel.RTL.__Global.IsNan( fIgnoreDouble ) )
							fUseIgnoreValue = false ;
						break ;
					case DRAROVEL_FieldType.String :
						fIgnoreString = LorlaRel.RTL.__Global.VarToString( fIgnoreValue ) ;
						break ;
					case DRAROVEL_FieldType.Boolean :
						fIgnoreBoolean = LorlaRel.RTL.__Global.VarToBoolean( fIgnoreValue ) ;
						break ;
				}
			}

			// reset and prepareFlags must run in this order, and prepareFlags only after the items
			// exist, because the flags are read from the items' requested state.
			reset() ;
			fSorted = false ;

			fListValues          = new TList<double>() ;
			fOccuranceDictionary = new TDictionary<string, int>() ;

			fAverage           = new DRAROVEL_StatisticsItemDouble( DRAROVEL_StatisticalFunction.Average, _functions.Average ) ;
			fCount             = new DRAROVEL_StatisticsItemInteger( DRAROVEL_StatisticalFunction.Count, _functions.Count ) ;
			fCountMissing      = new DRAROVEL_StatisticsItemInteger( DRAROVEL_StatisticalFunction.CountMissings, _functions.CountMissings ) ;
			fMajority          = new DRAROVEL_StatisticsItemVariant( DRAROVEL_StatisticalFunction.Majority, _functions.Majority ) ;
			fMax               = new DRAROVEL_StatisticsItemDouble( DRAROVEL_StatisticalFunction.Max, _functions.Max ) ;
			fMedian            = new DRAROVEL_StatisticsItemDouble( DRAROVEL_StatisticalFunction.Median, _functions.Median ) ;
			fMin               = new DRAROVEL_StatisticsItemDouble( DRAROVEL_StatisticalFunction.Min, _functions.Min ) ;
			fMinority          = new DRAROVEL_StatisticsItemVariant( DRAROVEL_StatisticalFunction.Minority, _functions.Minority ) ;
			fPercentile        = new DRAROVEL_StatisticsItemVariantList( DRAROVEL_StatisticalFunction.Percentile, _functions.Percentile ) ;
			fRange             = new DRAROVEL_StatisticsItemDouble( DRAROVEL_StatisticalFunction.Range, _functions.Range ) ;
			fSample            = new DRAROVEL_StatisticsItemVariantList( DRAROVEL_StatisticalFunction.Sample, _functions.Sample ) ;
			fStandardDeviation = new DRAROVEL_StatisticsItemDouble( DRAROVEL_StatisticalFunction.StandardDeviation, _functions.StandardDeviation ) ;
			fSum               = new DRAROVEL_StatisticsItemDouble( DRAROVEL_StatisticalFunction.Sum, _functions.Sum ) ;
			fVariance          = new DRAROVEL_StatisticsItemDouble( DRAROVEL_StatisticalFunction.Variance, _functions.Variance ) ;
			fVariety           = new DRAROVEL_StatisticsItemInteger( DRAROVEL_StatisticalFunction.Variety, _functions.Variety ) ;
			fUnique            = new DRAROVEL_StatisticsItemVariantList( DRAROVEL_StatisticalFunction.Unique, _functions.Unique ) ;

			prepareFlags() ;
		}

		/// <summary>
		/// Add a value to the statistics.
		/// </summary>
		/// <param name="_value">value to be added</param>
		public void Update(
						  object _value
						  )
		{
			bool   bval ;
			double val ;
			string sval ;
			bool   missing = false ;

			val = 0 ;

			// Empty and null inputs count as missing for every dataset type.
			if ( LorlaRel.RTL.__Global.VarIsEmpty( _value ) || LorlaRel.RTL.__Global.VarIsNull( _value ) ) {
				missing = true ;
			}
			else {
				switch ( fDatasetType ) {
					case DRAROVEL_FieldType.Number :
					case DRAROVEL_FieldType.Float :
					case DRAROVEL_FieldType.Date :
						val = LorlaRel.RTL.__Global.VarToDouble( _value ) ;
						// NaN, or a value equal to the ignore value, counts as missing.
						if ( LorlaRel.RTL.__Global.IsNan( val ) ||
							 ( fUseIgnoreValue && __Global.GisIsSameValue( val, fIgnoreDouble ) ) )
							missing = true ;
						break ;
					case DRAROVEL_FieldType.String :
						sval = LorlaRel.RTL.__Global.VarToString( _value ) ;
						if ( fUseIgnoreValue && ( sval == fIgnoreString ) )
							missing = true ;
						else {
							addOccurance( sval ) ;
							// After being counted by text, a string contributes its length as its
							// number. For example, "abc" adds 3 to Sum, Min, Max and the other
							// numeric results.
							val = ( sval != null ) ? sval.Length : 0 ;
						}
						break ;
					case DRAROVEL_FieldType.Boolean :
						bval = LorlaRel.RTL.__Global.VarToBoolean( _value ) ;
						if ( fUseIgnoreValue && ( bval == fIgnoreBoolean ) )
							missing = true ;
						else
							val = bval ? 1 : 0 ;
						break ;
					// Unlisted dataset types count every value as missing.
					default :
						missing = true ;
						break ;
				}
			}

			if ( missing )
				addMissing() ;
			else
				addStandardValue( val ) ;
		}

		/// <summary>
		/// Finish the calculation of requested statistics.
		/// </summary>
		public void Complete(
							)
		{
			// The cancellation result of doComplete is not passed on to the caller.
			doComplete() ;
		}

		internal virtual bool getUseBesselCorrection(
													)
		{
			return fUseBesselCorrection ;
		}

		internal virtual void setUseBesselCorrection(
													bool _value
													)
		{
			fUseBesselCorrection = _value ;
		}

		public TList<DRAROVEL_StatisticsItem> AvailableStatistics
		{
			get { return getAvailableStatistics() ; }
		}

		public DRAROVEL_FieldType DatasetType
		{
			get { return fDatasetType ; }
		}

		public object IgnoreValue
		{
			get { return fIgnoreValue ; }
		}

		public string Name
		{
			get { return fName ; }
		}

		public bool UseBesselCorrection
		{
			get { return getUseBesselCorrection() ; }
			set { setUseBesselCorrection( value ) ; }
		}

		public DRAROVEL_StatisticsItemDouble Average
		{
			get { return fAverage ; }
		}

		public DRAROVEL_StatisticsItemInteger Count
		{
			get { return fCount ; }
		}

		public DRAROVEL_StatisticsItemInteger CountMissings
		{
			get { return fCountMissing ; }
		}

		public DRAROVEL_StatisticsItemDouble Max
		{
			get { return fMax ; }
		}

		public DRAROVEL_StatisticsItemVariant Majority
		{
			get { return fMajority ; }
		}

		public DRAROVEL_StatisticsItemDouble Median
		{
			get { return fMedian ; }
		}

		public DRAROVEL_StatisticsItemDouble Min
		{
			get { return fMin ; }
		}

		public DRAROVEL_StatisticsItemVariant Minority
		{
			get { return fMinority ; }
		}

		public DRAROVEL_StatisticsItemVariantList Percentile
		{
			get { return fPercentile ; }
		}

		public DRAROVEL_StatisticsItemDouble Range
		{
			get { return fRange ; }
		}

		public DRAROVEL_StatisticsItemVariantList Sample
		{
			get { return fSample ; }
		}

		public DRAROVEL_StatisticsItemDouble StandardDeviation
		{
			get { return fStandardDeviation ; }
		}

		public DRAROVEL_StatisticsItemDouble Sum
		{
			get { return fSum ; }
		}

		public DRAROVEL_StatisticsItemDouble Variance
		{
			get { return fVariance ; }
		}

		public DRAROVEL_StatisticsItemInteger Variety
		{
			get { return fVariety ; }
		}

		public DRAROVEL_StatisticsItemVariantList Unique
		{
			get { return fUnique ; }
		}

		public event DRAROVEL_BusyEvent BusyEvent
		{
			add    { nativeBusyEventAdd( value ) ; }
			remove { nativeBusyEventRemove( value ) ; }
		}

		//##############################################################################
		 internal struct DRAROVEL_StatisticsParams {
			public int size ;
			public DRAROVEL_StatisticsResult that ;
			public bool replacement ;
			public string[] strings_arr ;
		};

		/// <summary>
		/// Array of fixed percentile values.
		/// </summary>
		/// <returns>
		/// Array of double data.
		/// </returns>
		internal double[] getPercentileParams(
											 )
		{
			double[] result;
			bool bad_parm;
			int cnt;

			result = null;
			bad_parm = false;
			cnt = ( Percentile.Params != null ) ? Percentile.Params.Length : 0;
			System.Array.Resize( ref result, cnt );
			for (int i = 0; i < cnt; i++)
			{
				var parm = Percentile.Params[i];
				switch ( __Global.GetVariantType( parm ) )
				{
				  case DRAROVEL_VariantType.Float:
				  case DRAROVEL_VariantType.Int:
				  case DRAROVEL_VariantType.UInt :
					double val = LorlaRel.RTL.__Global.VarToDouble( parm ) ;
					if ( ( val < 0 ) || ( val > 100 ) )
						bad_parm = true;
					else
						result[i] = val ;
					break;
				  default :
					bad_parm = true ;
					break;
				}
				if ( bad_parm )
					throw new EGIS_Exception(
											  __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ),
											  LorlaRel.RTL.__Global.Format( "[%s] Percentile.Params", new object[] { Name } ),
											  0
											);
			}

			return result ;
		}

		internal static void getSampleParams(
										   ref DRAROVEL_StatisticsParams prms,
										  int                     cnt,
										  bool                    replacement
										)
		{
			var bad_parm = false ;
			try
			{
				// Params[0] is the sample size and Params[1] selects sampling with replacement.
				// Any exception while reading or converting them, or a negative size, becomes
				// EGIS_Exception.
				prms.size        = LorlaRel.RTL.__Global.VarToInt32( prms.that.Sample.Params[0] ) ;
				prms.replacement = LorlaRel.RTL.__Global.VarToBoolean( prms.that.Sample.Params[1] );
				if ( prms.size < 0 )
					bad_parm = true ;
			}
			catch ( Exception )
			{
				bad_parm = true;
			}
			if ( bad_parm )
				throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ),
										LorlaRel.RTL.__Global.Format( "[%s] Sample.Params", new object[] { prms.that.Name } ),
										0
											);
		}

		/// <summary>
		/// Expands the occurrence dictionary into an array in which each string appears once per
		/// count. For example, {"a":2,"b":1} gives ["a","a","b"] in enumeration order. cnt is
		/// fValuesCount, which matches the total of the counts because every non-missing string
		/// reaches both addOccurance and addStandardValue.
		/// </summary>
		internal static void prepareSamplesStr(
										  ref DRAROVEL_StatisticsParams prms,
										  int cnt
										)
		{
			int i;
			int j;
			string val ;

			System.Array.Resize<string>( ref prms.strings_arr, cnt );

			i = 0;
			foreach( var pair in prms.that.fOccuranceDictionary )
			{
				val = pair.Key;
				for (j = 0; j <= pair.Value - 1; j++)
				{
					prms.strings_arr[i] = val;
					i++;
				}
			}
		}

		internal int getVarietyParams(
									 )
		{
			var bad_parm = false ;
			int size = 65536 ;
			try
			{
				// Reads the Unique limit from Params[0]; a negative or unreadable value throws
				// EGIS_Exception naming this field.
				size = LorlaRel.RTL.__Global.VarToInt32( Unique.Params[0] ) ;

				if ( size < 0 )
					bad_parm = true ;
			}
			catch ( Exception )
			{
				bad_parm = true;
			}
			if ( bad_parm )
				throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ),
										  LorlaRel.RTL.__Global.Format( "[%s] Unique.Params", new object[] { Name } ),
										  0
										) ;

			return size ;
		}

	}
}
