/*
 * Makes the Gaussian noise pixel filter available as a pipeline operation. Unlike the block-based
 * filters, it takes a float Amount instead of a block size, alongside Band and ColorSpace. Execute
 * resolves the source and destination layers from the parent's variables and sets the values on a
 * DRAROVEL_PixelFilterNoiseGaussian. It runs the filter with busy events forwarded, frees it, then
 * calls the base Execute. The nested MetaClass singleton supplies the type and a factory.
 */
namespace Internal 
{
	using System ;
	using LorlaRel.RTL ;
	using LorlaRel.RENNORIX ;
	using static LorlaRel.RTL.__Global ;
	
	/// <summary>
	///	Add Gaussian noise to an image.
	/// </summary>
	internal class T_PipelineFilterNoiseGaussian : DRAROVEL_PipelineOperationExtendedAbstract
	{
		/// <inheritdoc/>
		public override void Initialize()
		{		
			// Base parameters are declared before Band, ColorSpace and Amount.
			base.Initialize();
			defineParam( "Band", DRAROVEL_PipelineParameterType.Int, 1, float.NaN, false, new string('1',(int)(1)), "" );
			defineParam( "ColorSpace", DRAROVEL_PipelineParameterType.String, float.NaN, float.NaN, false, "HSL", "!RGB|HSL" );
			// Amount is declared as a Float with the numbers 0 and 100 and the default text "10".
			defineParam( "Amount", DRAROVEL_PipelineParameterType.Float, 0, 100, false, "10", "" );
		}

		/// <inheritdoc/>
		public override void Execute()
		{
			  DRAROVEL_PixelFilterNoiseGaussian LFlt = null ;
			  DRAROVEL_LayerPixel LSrc = null ;
			  DRAROVEL_LayerPixel LDst = null ;
			  int iBand ;
			  string sColorSpace = "" ;
			  DRAROVEL_PixelFilterColorSpace eColorSpace ;
			  float fAmount ;
		
		
			  object oTmp = null;  
			  string sTmp = ParamAsString( "Source" );
			  // The variable named by Source is looked up on the parent. A missing one is only
			  // logged, leaving LSrc null. A wrong-typed one also becomes null through as.
			  oTmp = this.Parent.GetVar( sTmp );
			   if ( oTmp != null )
				 LSrc = oTmp as DRAROVEL_LayerPixel
					 ;
			  else
				 LogError( Format( "Layer \"%s\" does not exists or is wrong type", sTmp ) );
		
			  sTmp = ParamAsString( "Destination" );
			  oTmp = this.Parent.GetVar( sTmp );
			   if ( oTmp != null )
				 LDst = oTmp as DRAROVEL_LayerPixel
					 ;
			  else
				 LogError( Format( "Layer \"%s\" does not exists or is wrong type", sTmp ) );

			  iBand = ParamAsInt( "Band", 1 );
		
			  sColorSpace = ParamAsString( "ColorSpace" );
			   // Only a zero CompareText result against RGB picks RGB. All other text picks HSL.
			   if ( CompareText( sColorSpace, "RGB" ) == 0 )
				 eColorSpace = DRAROVEL_PixelFilterColorSpace.RGB ;
			  else
				 eColorSpace = DRAROVEL_PixelFilterColorSpace.HSL ;	
		
			  // The value from ParamAsFloat is cast to float to match the filter's Amount.
			  fAmount = (float)(ParamAsFloat( "Amount" ));
		
			  LFlt = new DRAROVEL_PixelFilterNoiseGaussian() ;
			  // The finally hands the filter to FreeObject even on an exception, going through an
			  // object temporary because the ref parameter is typed object.
			  try
			  {
				LFlt.SourceLayer  = LSrc ;
				LFlt.DestinationLayer  = LDst ;
				LFlt.Band  = iBand ;
				LFlt.ColorSpace  = eColorSpace ;
				LFlt.Amount  = fAmount ;
		
				// Subscribed before Execute so busy events from the noise pass reach DoBusyEvent.
				LFlt.BusyEvent +=  DoBusyEvent;
				LFlt.Execute() ;
			   }
			   finally
			   {
				   {object k__BuiltInParam = LFlt;FreeObject(ref k__BuiltInParam);LFlt = (DRAROVEL_PixelFilterNoiseGaussian)k__BuiltInParam;}
			   }	
			  // Runs only if the filter completed without throwing.
			  base.Execute();
		}
		
		/// <inheritdoc/>
		public T_PipelineFilterNoiseGaussian([global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]DRAROVEL_Pipeline _pipeline, string _name, int _line)
			: base( _pipeline, _name, _line)
		{
		}

		/// <inheritdoc/>
		public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
		{
			// Returns the single shared MetaClass.Instance.
			return MetaClass.Instance;
		}

		/// <summary>
		///	MetaClass for T_PipelineFilterNoiseGaussian type.
		/// </summary>
		public new class MetaClass : DRAROVEL_PipelineOperationExtendedAbstract.MetaClass
		{
			/// <summary>
		    /// Predefined instance of MetaClass.
		    /// </summary>
		    public static readonly MetaClass Instance = new MetaClass();

			/// <summary>
			/// Internal constructor.
			/// </summary>
		    protected internal MetaClass()
		    {}

			/// <inheritdoc/>
			public override Type ActualType()
			{
				return typeof(T_PipelineFilterNoiseGaussian);
			}

			/// <inheritdoc/>
			public object @new( DRAROVEL_Pipeline _pipeline, string _name, int _line )
			{
				// The pipeline creates this operation through this factory, passing pipeline, name
				// and line unchanged.
				return new T_PipelineFilterNoiseGaussian(_pipeline, _name, _line);
			}
		}
	}
}
