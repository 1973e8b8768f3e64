/*
 * Exposes the geometric mean pixel filter as a pipeline operation. Its parameters are Band,
 * ColorSpace and BlockSize. Execute looks up the source and destination layers by name on the
 * parent, maps the ColorSpace text to RGB or HSL, sets those values on a fresh
 * DRAROVEL_PixelFilterGeometricMean and runs it. Busy events are relayed while it runs, the filter
 * is freed in a finally, and then the base Execute runs. MetaClass is a singleton that names the
 * concrete type and constructs instances.
 */
namespace Internal 
{
	using System ;
	using LorlaRel.RTL ;
	using LorlaRel.RENNORIX ;
	using static LorlaRel.RTL.__Global ;
	
	/// <summary>
	///	The Geometric Mean filter.
	/// </summary>
	internal class T_PipelineFilterGeometricMean : DRAROVEL_PipelineOperationExtendedAbstract
	{
		/// <inheritdoc/>
		public override void Initialize()
		{		
			// Base parameters are declared ahead of the three declared here.
			base.Initialize();
			defineParam( "Band", DRAROVEL_PipelineParameterType.Int, 1, float.NaN, false, new string('1',(int)(1)), "" );
			defineParam( "ColorSpace", DRAROVEL_PipelineParameterType.String, float.NaN, float.NaN, false, "HSL", "!RGB|HSL" );
			// BlockSize defaults to the text "3", built as a one-character string.
			defineParam( "BlockSize", DRAROVEL_PipelineParameterType.Int, 3, float.NaN, false, new string('3',(int)(1)), "" );
		}

		/// <inheritdoc/>
		public override void Execute()
		{
			  DRAROVEL_PixelFilterGeometricMean LFlt = null ;
			  DRAROVEL_LayerPixel LSrc = null ;
			  DRAROVEL_LayerPixel LDst = null ;
			  int iBand ;
			  string sColorSpace = "" ;
			  DRAROVEL_PixelFilterColorSpace eColorSpace ;
			  int iBlockSize ;
		
		
			  object oTmp = null;  
			  string sTmp = ParamAsString( "Source" );
			  // The Source text is a variable name resolved on the parent. A miss only logs an
			  // error and leaves LSrc null, and a non-layer object also becomes null through as.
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
			   // Text that compares equal to RGB under CompareText gives RGB. Everything else
			   // gives HSL, matching the declared default.
			   if ( CompareText( sColorSpace, "RGB" ) == 0 )
				 eColorSpace = DRAROVEL_PixelFilterColorSpace.RGB ;
			  else
				 eColorSpace = DRAROVEL_PixelFilterColorSpace.HSL ;	
		
			  iBlockSize = ParamAsInt( "BlockSize", 3 );
		
			  LFlt = new DRAROVEL_PixelFilterGeometricMean() ;
			  // Whether Execute returns or throws, the finally passes the filter to FreeObject. It
			  // uses an object temporary because the ref parameter is typed object, then casts the
			  // result back.
			  try
			  {
				LFlt.SourceLayer  = LSrc ;
				LFlt.DestinationLayer  = LDst ;
				LFlt.Band  = iBand ;
				LFlt.ColorSpace  = eColorSpace ;
				LFlt.BlockSize  = iBlockSize ;
		
				// Subscribed before Execute so the filter's BusyEvent reaches DoBusyEvent during
				// the run.
				LFlt.BusyEvent +=  DoBusyEvent;
				LFlt.Execute() ;
			   }
			   finally
			   {
				   {object k__BuiltInParam = LFlt;FreeObject(ref k__BuiltInParam);LFlt = (DRAROVEL_PixelFilterGeometricMean)k__BuiltInParam;}
			   }	
			  // Reached only after the filter ran without throwing.
			  base.Execute();
		}
		
		/// <inheritdoc/>
		public T_PipelineFilterGeometricMean([global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]DRAROVEL_Pipeline _pipeline, string _name, int _line)
			: base( _pipeline, _name, _line)
		{
		}

		/// <inheritdoc/>
		public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
		{
			// The static MetaClass.Instance is shared by every instance of this operation.
			return MetaClass.Instance;
		}

		/// <summary>
		///	MetaClass for T_PipelineFilterGeometricMean type.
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
				return typeof(T_PipelineFilterGeometricMean);
			}

			/// <inheritdoc/>
			public object @new( DRAROVEL_Pipeline _pipeline, string _name, int _line )
			{
				// Used by the pipeline to instantiate the operation through its metaclass, with
				// the same three arguments as the constructor.
				return new T_PipelineFilterGeometricMean(_pipeline, _name, _line);
			}
		}
	}
}
