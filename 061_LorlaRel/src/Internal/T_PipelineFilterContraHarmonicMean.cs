/*
 * Wraps the contraharmonic mean pixel filter as a pipeline operation. The operation declares Band,
 * ColorSpace, BlockSize and Order. At run time it resolves source and destination pixel layers
 * from the parent's variables, turns the ColorSpace text into an enum value, and configures a
 * DRAROVEL_PixelFilterContraHarmonicMean. It runs that filter with busy notifications relayed,
 * then frees it before the base Execute is called. A singleton MetaClass gives the pipeline the
 * type and a factory.
 */
namespace Internal 
{
	using System ;
	using LorlaRel.RTL ;
	using LorlaRel.RENNORIX ;
	using static LorlaRel.RTL.__Global ;
	
	/// <summary>
	///	The Contraharmonic Mean filter.
	/// </summary>
	internal class T_PipelineFilterContraHarmonicMean : DRAROVEL_PipelineOperationExtendedAbstract
	{
		/// <inheritdoc/>
		public override void Initialize()
		{		
			// Inherited parameters are declared before Band, ColorSpace, BlockSize and Order.
			base.Initialize();
			defineParam( "Band", DRAROVEL_PipelineParameterType.Int, 1, float.NaN, false, new string('1',(int)(1)), "" );
			defineParam( "ColorSpace", DRAROVEL_PipelineParameterType.String, float.NaN, float.NaN, false, "HSL", "!RGB|HSL" );
			defineParam( "BlockSize", DRAROVEL_PipelineParameterType.Int, 3, float.NaN, false, new string('3',(int)(1)), "" );
			// Order's default text is the one-character string "2", built by new string('2', 1).
			defineParam( "Order", DRAROVEL_PipelineParameterType.Int, 1, float.NaN, false, new string('2',(int)(1)), "" );
		}

		/// <inheritdoc/>
		public override void Execute()
		{
			  DRAROVEL_PixelFilterContraHarmonicMean LFlt = null ;
			  DRAROVEL_LayerPixel LSrc = null ;
			  DRAROVEL_LayerPixel LDst = null ;
			  int iBand ;
			  string sColorSpace = "" ;
			  DRAROVEL_PixelFilterColorSpace eColorSpace ;
			  int iBlockSize, iOrder ;
		
		
			  object oTmp = null;  
			  string sTmp = ParamAsString( "Source" );
			  // GetVar maps the name stored in Source to a pipeline variable. When nothing is
			  // found, only an error is logged and LSrc stays null. A variable of another type
			  // also yields null via the as cast.
			  oTmp = this.Parent.GetVar( sTmp );
			   if ( oTmp != null )
				 LSrc = oTmp as DRAROVEL_LayerPixel
					 ;
			  else
				 LogError( Format( "Layer \"%s\" does not exists or is wrong type", sTmp ) );
		
			  sTmp = ParamAsString( "Destination" );
			  // Destination is resolved the same way as Source, and is logged with the same
			  // message when absent.
			  oTmp = this.Parent.GetVar( sTmp );
			   if ( oTmp != null )
				 LDst = oTmp as DRAROVEL_LayerPixel
					 ;
			  else
				 LogError( Format( "Layer \"%s\" does not exists or is wrong type", sTmp ) );

			  iBand = ParamAsInt( "Band", 1 );
		
			  sColorSpace = ParamAsString( "ColorSpace" );
			   // RGB is chosen only when CompareText returns 0. Any other text selects HSL.
			   if ( CompareText( sColorSpace, "RGB" ) == 0 )
				 eColorSpace = DRAROVEL_PixelFilterColorSpace.RGB ;
			  else
				 eColorSpace = DRAROVEL_PixelFilterColorSpace.HSL ;	
		
			  iBlockSize = ParamAsInt( "BlockSize", 3 );

			  // The Order value read here is copied onto the filter's Order property below.
			  iOrder = ParamAsInt( "Order", 2 );
		
			  LFlt = new DRAROVEL_PixelFilterContraHarmonicMean() ;
			  // The finally hands the filter to FreeObject whether or not Execute throws. The
			  // object temporary exists because the ref parameter is typed object.
			  try
			  {
				LFlt.SourceLayer  = LSrc ;
				LFlt.DestinationLayer  = LDst ;
				LFlt.Band  = iBand ;
				LFlt.ColorSpace  = eColorSpace ;
				LFlt.BlockSize  = iBlockSize ;
				LFlt.Order  = iOrder ;
		
				// The handler is attached before Execute so that busy events raised during
				// filtering reach DoBusyEvent.
				LFlt.BusyEvent +=  DoBusyEvent;
				LFlt.Execute() ;
			   }
			   finally
			   {
				   {object k__BuiltInParam = LFlt;FreeObject(ref k__BuiltInParam);LFlt = (DRAROVEL_PixelFilterContraHarmonicMean)k__BuiltInParam;}
			   }	
			  // This is skipped when the filter throws, since control then leaves through the
			  // finally.
			  base.Execute();
		}
		
		/// <inheritdoc/>
		public T_PipelineFilterContraHarmonicMean([global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]DRAROVEL_Pipeline _pipeline, string _name, int _line)
			: base( _pipeline, _name, _line)
		{
		}

		/// <inheritdoc/>
		public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
		{
			// Returns the one shared MetaClass instance rather than a new one per call.
			return MetaClass.Instance;
		}

		/// <summary>
		///	MetaClass for T_PipelineFilterContraHarmonicMean type.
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
				return typeof(T_PipelineFilterContraHarmonicMean);
			}

			/// <inheritdoc/>
			public object @new( DRAROVEL_Pipeline _pipeline, string _name, int _line )
			{
				// This factory is how the pipeline creates the operation from its metaclass, with
				// the pipeline, name and line passed straight through.
				return new T_PipelineFilterContraHarmonicMean(_pipeline, _name, _line);
			}
		}
	}
}
