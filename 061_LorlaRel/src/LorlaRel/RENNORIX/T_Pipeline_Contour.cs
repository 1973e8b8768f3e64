using System ;

using LorlaRel.RTL  ;

namespace LorlaRel.RENNORIX
{
	#region T_Pipeline_Contour
		/// <summary>
		///   Pipeline_Contour operation.
		/// </summary>
		internal class T_Pipeline_Contour : DRAROVEL_PipelineOperationExtendedAbstract
		{

#region public static fields

			// <summary>
			//   Base (start) elevation of the first contour (to be used with ContourInterval).
			// </summary>
			public const string PARAM_CONTOUR_BASE =
				"ContourBase" ;

			// <summary>
			//   Base interval between contours; if set to 0 will auto-detect best value (to be used with ContourBase).
			// </summary>
			public const string PARAM_CONTOUR_INTERVAL =
				"ContourInterval" ;

			// <summary>
			//   If set to true, terrain is assumed NOT to contain NoData values. This may result in a small performance increase.
			// </summary>
			public const string PARAM_CUSTOM_NODATA =
				"CustomNoData" ;

			// <summary>
			//   Specific values for contours; meaning of starting values and interval (baseContourValue, contourInterval) is ignored.
			// </summary>
			public const string PARAM_FIXED_LEVELS =
				"FixedLevels" ;

			// <summary>
			//   Minimum area of voids (closed 'holes' in the data) to fill (if negative will fill all voids).
			// </summary>
			public const string PARAM_MIN_SIZE =
				"MinSize" ;

			// <summary>
			//   Describes type of output data generated; Polylines, ClosedPolylines, OverlappingPolygons or Polygons.
			// </summary>
			public const string PARAM_MODE =
				"Mode" ;

			// <summary>
			//   The value treated as NoData. Only used when CustomNoData is true.
			// </summary>
			public const string PARAM_NODATA_VALUE =
				"NoDataValue" ;

			// <summary>
			//   If set to true output polylines will be smoothen (SmoothFactor is used when smoothing polylines).
			// </summary>
			public const string PARAM_SMOOTHEN =
				"Smoothen" ;

			// <summary>
			//   Smoothing factor (similar to resampling in images); bigger value makes bigger smoothing. 5 is a good value (which is set by default). Only used when Terrain Smoothen is set to true.
			// </summary>
			public const string PARAM_SMOOTH_FACTOR =
				"SmoothFactor" ;
#endregion // static fields

#region public override methods

			/// <inheritdoc/>
			public override void Initialize(
				)
            {
T_Pipeline_Contour _T_Pipeline_Contour_this ;

				_T_Pipeline_Contour_this = this ;

				base.Initialize() ;

				// "Field" is resolved against the destination layer in Execute, with "" as the
				// fallback when it is not set.
				defineParam( "Field", DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false, "", "" ) ;
				// The default values declared here are repeated as fallbacks in the ParamAsFloat,
				// ParamAsBool and ParamAsInt calls in Execute, so keep both places in step.
				defineParam( PARAM_CONTOUR_BASE, DRAROVEL_PipelineParameterType.Float, double.NaN, double.NaN, false,
				             LorlaRel.RTL.__Global.FloatToStr( 0 ), ""
				           ) ;
				defineParam( PARAM_CONTOUR_INTERVAL, DRAROVEL_PipelineParameterType.Float, 0.1, double.NaN, false,
				             LorlaRel.RTL.__Global.FloatToStr( 100 ), ""
				           ) ;
				defineParam( PARAM_CUSTOM_NODATA, DRAROVEL_PipelineParameterType.Boolean, double.NaN, double.NaN, false,
				             LorlaRel.RTL.__Global.BoolToStr( false ), ""
				           ) ;
				defineParam( PARAM_FIXED_LEVELS, DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false, "",
				             ""
				           ) ;
				defineParam( PARAM_MIN_SIZE, DRAROVEL_PipelineParameterType.Float, 0, double.NaN, false,
				             LorlaRel.RTL.__Global.FloatToStr( 0 ), ""
				           ) ;
				defineParam( PARAM_MODE, DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false, "Polylines",
				             "!Polylines|ClosedPolylines|OverlappingPolygons|Polygons"
				           ) ;
				defineParam( PARAM_NODATA_VALUE, DRAROVEL_PipelineParameterType.Float, double.NaN, double.NaN, false,
				             LorlaRel.RTL.__Global.FloatToStr( (-9999) ), ""
				           ) ;
				defineParam( PARAM_SMOOTHEN, DRAROVEL_PipelineParameterType.Boolean, double.NaN, double.NaN, false,
				             LorlaRel.RTL.__Global.BoolToStr( false ), ""
				           ) ;
				defineParam( PARAM_SMOOTH_FACTOR, DRAROVEL_PipelineParameterType.Int, 1, 100, false,
				             LorlaRel.RTL.__Global.IntToStr( 5 ), ""
				           ) ;
            }

			/// <inheritdoc/>
			public override void Execute(
				)
			{
T_Pipeline_Contour _T_Pipeline_Contour_this ;
string sMode ;
DRAROVEL_LayerPixel iSrc ;
DRAROVEL_LayerVector iDst ;
string sFld ;
int i ;
DRAROVEL_Tokenizer lstFixedLvls ;
	string sPrt ;
	double dVal ;
double[] dLvls = null ;
DRAROVEL_ContourGenerator cntVct ;
DRAROVEL_ContourGeneratorMode cntMode ;
int	iClng ;
object oLclFr ;


				_T_Pipeline_Contour_this = this ;

				iSrc = ParamAsLayerPixel( "Source" ) ;
				iDst = ParamAsLayerVector( "Destination" ) ;
				sFld = ParamAsField( iDst, "Field", "" ) ;

				// parse FixedLevels parameter
				sMode = ParamAsString( PARAM_FIXED_LEVELS ) ;
				// sMode is borrowed here to hold the raw FixedLevels text; it is overwritten with
				// the Mode text once parsing is done.
				lstFixedLvls = new DRAROVEL_Tokenizer() ;
				try
				{
					lstFixedLvls.ExecuteEx( sMode, ',' ) ;
					iClng = lstFixedLvls.Result.Count ;
					// Array.Resize on a null reference allocates a new array, so dLvls gets
					// exactly one slot per token. If there are no tokens, it becomes an empty
					// array, not null.
					System.Array.Resize( ref dLvls, iClng ) ;
					for ( i = 0 ; i <= iClng - 1 ; i++ )
					{
						sPrt = lstFixedLvls.Result[i] ;
						if( LorlaRel.RTL.__Global.TryStrToFloat( sPrt, out dVal ) )
							dLvls[i] = dVal ; // fixed level okay
						else
						{
							// A single non-numeric token discards the whole list, so the generator
							// receives null rather than a partial set of levels.
							dLvls = null ; // one of fixed levels was not a number
							break ;
						}
					}
				}
				finally
				{
					// The tokenizer is freed even if parsing throws. FreeObject takes its argument
					// by ref, hence the round trip through oLclFr.
					oLclFr = lstFixedLvls ;
					LorlaRel.RTL.__Global.FreeObject( ref oLclFr ) ; lstFixedLvls = (DRAROVEL_Tokenizer)oLclFr ;
				}

				// parse Mode parameter
				sMode = ParamAsString( PARAM_MODE ) ;
				// Any unrecognised text falls back to Polylines, the same as the declared default,
				// so a bad Mode value does not stop the step.
				if( LorlaRel.RTL.__Global.CompareText( sMode, "Polylines" ) == 0 )
					cntMode = DRAROVEL_ContourGeneratorMode.Polylines ;
				else if( LorlaRel.RTL.__Global.CompareText( sMode, "ClosedPolylines" ) == 0 )
					cntMode = DRAROVEL_ContourGeneratorMode.ClosedPolylines ;
				else if( LorlaRel.RTL.__Global.CompareText( sMode, "OverlappingPolygons" ) == 0 )
					cntMode = DRAROVEL_ContourGeneratorMode.OverlappingPolygons ;
				else if( LorlaRel.RTL.__Global.CompareText( sMode, "Polygons" ) == 0 )
					cntMode = DRAROVEL_ContourGeneratorMode.Polygons ;
				else
					cntMode = DRAROVEL_ContourGeneratorMode.Polylines ;

				cntVct= new DRAROVEL_ContourGenerator() ;
				try
				{
					// These fallbacks (0, 100, false, 0, -9999, false, 5) mirror the defaults
					// declared in Initialize.
					cntVct.ContourBase = ParamAsFloat( PARAM_CONTOUR_BASE, 0 ) ;
					cntVct.ContourInterval = ParamAsFloat( PARAM_CONTOUR_INTERVAL, 100 ) ;
					cntVct.CustomNoData = ParamAsBool( PARAM_CUSTOM_NODATA, false ) ;
					// This is null when any token failed to parse, and an empty array when the
					// text produced no tokens.
					cntVct.FixedLevels = dLvls ;
					cntVct.MinSize = ParamAsFloat( PARAM_MIN_SIZE, 0 ) ;
					cntVct.Mode = cntMode ;
					cntVct.NoDataValue = ParamAsFloat( PARAM_NODATA_VALUE, (-9999) ) ;
					cntVct.Smoothen = ParamAsBool( PARAM_SMOOTHEN, false ) ;
					cntVct.SmoothFactor = ParamAsInt(PARAM_SMOOTH_FACTOR,5);
					
					// The handler is attached before Generate so that the generator's progress is
					// routed to this operation's DoBusyEvent.
					cntVct.BusyEvent += new DRAROVEL_BusyEvent( this.DoBusyEvent ) ;
					cntVct.Generate( iSrc, iDst, sFld ) ;
				}
				finally
				{
					// The generator, together with its attached handler, is released whether or
					// not Generate throws.
					oLclFr = cntVct ;
					LorlaRel.RTL.__Global.FreeObject( ref oLclFr ) ; cntVct = (DRAROVEL_ContourGenerator)oLclFr ;
				}

				// This is reached only when generation finished without an exception.
				base.Execute();
			}
		#endregion // public override methods

#region public constructors

			/// <inheritdoc/>
			public T_Pipeline_Contour(
				DRAROVEL_Pipeline _pipeline ,
				string _name ,
				int _line
			)
				: base( _pipeline, _name, _line )
			{
			}


#endregion // public constructors
			
#region MetaFactory

			/// <inheritdoc/>
			public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
			{
				// Every instance returns the same shared metaclass object.
				return MetaClass.Instance;
			}

			/// <summary>
			///   Metaclass for T_Pipeline_Contour class type.
			/// </summary>
			public new class MetaClass : DRAROVEL_PipelineOperationExtendedAbstract.MetaClass
			{
				/// <summary>
				///   Metafactory.
				/// </summary>
				public static readonly T_Pipeline_Contour.MetaClass Instance =
				                                   new T_Pipeline_Contour.MetaClass();
				
				/// <summary>
				///   Prevents direct class instantiation by using constructor.
				/// </summary>
				protected internal MetaClass()
				{
				}

				/// <inheritdoc/>
				public override System.Type ActualType()
				{
					return ( typeof( T_Pipeline_Contour ) );
				}

				/// <inheritdoc/>
                public override Object @new(
                    DRAROVEL_Pipeline _pipeline ,
                    string _name ,
                    int _line
                ) { return new T_Pipeline_Contour(_pipeline, _name, _line); }
			}
			#endregion // MetaFactory
		}
#endregion // T_Pipeline_Contour

} // LorlaRel.RENNORIX
