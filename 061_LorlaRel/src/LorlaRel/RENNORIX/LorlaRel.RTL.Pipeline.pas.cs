/*
 * Defines a pipeline operation that computes a slope map from a source pixel layer into a
 * destination layer. Initialize declares the Extent, ApplyRamp and SlopeUnit parameters, and
 * Execute reads them, configures a slope generator, runs it while forwarding its busy events, then
 * frees it. The nested MetaClass singleton reports the operation's type and constructs instances
 * from a pipeline, a name and a line.
 */
using System;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX {
	#pragma warning disable 1591

	internal class T_Pipeline_SlopeMap : DRAROVEL_PipelineOperationExtendedAbstract {
		public const string PARAM_APPLY_RAMP = "ApplyRamp" ;
		public const string PARAM_SLOPE_UNIT = "SlopeUnit" ;
		public const bool   DEFAULT_APPLY_RAMP = true ;

		public override void Initialize(
			 ) {
			base.Initialize() ;

			defineParam( "Extent", DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false, "", "") ;
			// ApplyRamp's default is stored as the string form of DEFAULT_APPLY_RAMP.
			defineParam( PARAM_APPLY_RAMP, DRAROVEL_PipelineParameterType.Boolean, double.NaN, double.NaN, false, LorlaRel.RTL.__Global.BoolToStr( DEFAULT_APPLY_RAMP, false ), "") ;
			defineParam( PARAM_SLOPE_UNIT, DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false, "Degree", "!Degree|Percent") ;
		}

		public override void Execute(
			 ) {
			DRAROVEL_LayerPixel source = default( DRAROVEL_LayerPixel );
			DRAROVEL_LayerPixel destination = default( DRAROVEL_LayerPixel );
			string sUnit ;
			DRAROVEL_SlopeUnit unit  ;
			DRAROVEL_SlopeMap slope = default( DRAROVEL_SlopeMap );

				source = ParamAsLayerPixel( "Source" ) ;
				destination = ParamAsLayerPixel( "Destination" ) ;

				sUnit = ParamAsString( PARAM_SLOPE_UNIT ) ;
				// The unit text is compared with CompareText; any value other than Degree or
				// Percent falls back to Degree.
				if( LorlaRel.RTL.__Global.CompareText( sUnit, "Degree" ) == 0 ) {
					unit = DRAROVEL_SlopeUnit.Degree;

				}
				else
				if( LorlaRel.RTL.__Global.CompareText( sUnit, "Percent" ) == 0 ) {
					unit = DRAROVEL_SlopeUnit.Percent;
				}
				else {
					unit = DRAROVEL_SlopeUnit.Degree;
				}
				try {
				slope = new DRAROVEL_SlopeMap() ;
				slope.SourceLayer = source ;
				slope.OutputLayer = destination ;
				// source.Extent is the fallback passed to ParamAsExtent.
				slope.Extent = ParamAsExtent( "Extent", source.Extent ) ;
				slope.ApplyRamp = ParamAsBool( PARAM_APPLY_RAMP, DEFAULT_APPLY_RAMP ) ;
				slope.SlopeUnit = unit ;
				// Busy notifications raised during Generate are routed to this operation's
				// DoBusyEvent.
				slope.BusyEvent += DoBusyEvent ;
				slope.Generate() ;
				}
				finally {
					// The generator is freed even if Generate throws; base.Execute runs only after
					// a successful run.
					object __temp8 = slope;
					LorlaRel.RTL.__Global.FreeObject( ref __temp8 );
					slope = (DRAROVEL_SlopeMap)__temp8;
				}
				base.Execute();
		}


		public T_Pipeline_SlopeMap(
			 DRAROVEL_Pipeline _pipeline ,
			 string _name            ,
			 int _line
		) : base( _pipeline, _name, _line ) {

		}

		public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass() {
			return MetaClass.Instance;
		}

		public class MetaClass : DRAROVEL_PipelineOperationExtendedAbstract.MetaClass {

			/// <summary>
			/// The single shared instance that GetMetaClass returns.
			/// </summary>
			public static readonly MetaClass Instance = new MetaClass();

			protected internal MetaClass() {}

			public override Type ActualType() {
				return typeof(T_Pipeline_SlopeMap);
			}

			/// <summary>
			/// Factory that builds the operation from its pipeline, name and line.
			/// </summary>
			public Object @new(
				 DRAROVEL_Pipeline _pipeline,
				 string _name           ,
				 int _line
			) {
				return new T_Pipeline_SlopeMap(_pipeline, _name, _line);
			}
		}
	}

	#pragma warning restore 1591
}
