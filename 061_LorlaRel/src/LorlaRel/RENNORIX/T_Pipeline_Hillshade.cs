/*
 * Runs a hillshade step in a pipeline. Initialize declares the Extent, ZFactor, Azimuth and
 * Altitude parameters. Execute passes them, with the Source and Destination layers, to a
 * DRAROVEL_Hillshade, runs Generate, frees the generator and then calls the base step. The nested
 * MetaClass singleton reports the type and builds instances through @new.
 */
using System;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	internal class T_Pipeline_Hillshade : DRAROVEL_PipelineOperationExtendedAbstract
	{
		public const String PARAM_ZFACTOR   = "ZFactor" ;
		public const String PARAM_AZIMUTH   = "Azimuth" ;
		public const String PARAM_ALTITUDE  = "Altitude" ;

		public override void Initialize()
		{			
			base.Initialize();

			defineParam( "Extent", DRAROVEL_PipelineParameterType.String,
						 Double.NaN, Double.NaN, false,
						 "", "" ) ;

			defineParam( T_Pipeline_Hillshade.PARAM_ZFACTOR, DRAROVEL_PipelineParameterType.Float, 
						 0, Double.NaN, false,
						 "1.0", "" ) ;

			defineParam( T_Pipeline_Hillshade.PARAM_AZIMUTH, DRAROVEL_PipelineParameterType.Float, 
						 Double.NaN, Double.NaN, false,
						 "315.0", "" ) ;

			defineParam( T_Pipeline_Hillshade.PARAM_ALTITUDE, DRAROVEL_PipelineParameterType.Float, 
						 Double.NaN, Double.NaN, false,
						 "45.0", "" ) ;
		}

		public override void Execute()
		{
			DRAROVEL_LayerPixel oSrc = ParamAsLayerPixel( "Source" ) ;
			DRAROVEL_LayerPixel oDst = ParamAsLayerPixel( "Destination" ) ;

			DRAROVEL_Hillshade oHillshade = new DRAROVEL_Hillshade() ;
			try
			{
				oHillshade.SourceLayer = oSrc ;
				oHillshade.OutputLayer = oDst ;
				// The fallbacks 1, 315 and 45 match the textual defaults "1.0", "315.0" and "45.0"
				// declared in Initialize, so an unread value gives the same settings either way.
				oHillshade.ZFactor = ParamAsFloat( T_Pipeline_Hillshade.PARAM_ZFACTOR, 1 ) ;
				oHillshade.Azimuth = ParamAsFloat( T_Pipeline_Hillshade.PARAM_AZIMUTH, 315 ) ;
				oHillshade.Altitude = ParamAsFloat( T_Pipeline_Hillshade.PARAM_ALTITUDE, 45 ) ;
				// The source layer's own extent is passed as the fallback for the Extent
				// parameter.
				oHillshade.Extent = ParamAsExtent( "Extent", oSrc.Extent );
				oHillshade.BusyEvent += DoBusyEvent ;

				oHillshade.Generate() ;
			}
			finally
			{
                  // The finally block frees the generator even when Generate throws; in that case
                  // base.Execute below is skipped, so it runs only after a successful generation.
                  Object oFree = oHillshade ;
                  LorlaRel.RTL.__Global.FreeObject( ref oFree );
			}

			base.Execute() ;
		}

		public T_Pipeline_Hillshade(DRAROVEL_Pipeline _pipeline, String _name, int _line)
			: base( _pipeline, _name, _line )
		{
		}

		public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}

	   public new class MetaClass : DRAROVEL_PipelineOperationExtendedAbstract.MetaClass
		{
			public readonly static MetaClass Instance = new MetaClass(); 
			protected internal MetaClass() : base() {}

			public override Type ActualType()
			{
				return typeof( T_Pipeline_Hillshade );
			}

			public Object @new(DRAROVEL_Pipeline _pipeline, String _name, int _line)
			{
				return new T_Pipeline_Hillshade( _pipeline, _name, _line )                 ;
			}
		}

	}
}
