/*
 * Wraps the alpha-trimmed mean pixel filter as a pipeline operation. Initialize declares the Band,
 * ColorSpace, BlockSize and Alpha parameters. Execute finds the Source and Destination layers
 * among the parent's variables and reads the parameters. It then copies them onto a new
 * DRAROVEL_PixelFilterAlphaTrimmedMean, runs it with busy events forwarded, frees it and finally
 * calls the base Execute. The nested MetaClass singleton reports the concrete type and builds new
 * instances for the pipeline.
 */
namespace Internal 
{
	using System ;
	using LorlaRel.RTL ;
	using LorlaRel.RENNORIX ;
	using static LorlaRel.RTL.__Global ;
	
	/// <summary>
	///	The Alpha-Trimmed Mean filter.
	/// </summary>
	internal class T_PipelineFilterAlphaTrimmedMean : DRAROVEL_PipelineOperationExtendedAbstract
	{
		/// <inheritdoc/>
		public override void Initialize()
		{		
			// The base declarations run first, before the four filter-specific parameters below.
			base.Initialize();
			// new string('1', 1) is the one-character string "1", given as this parameter's
			// default text.
			defineParam( "Band", DRAROVEL_PipelineParameterType.Int, 1, float.NaN, false, new string('1',(int)(1)), "" );
			// ColorSpace is a string parameter with default text HSL, and the final argument names
			// RGB and HSL.
			defineParam( "ColorSpace", DRAROVEL_PipelineParameterType.String, float.NaN, float.NaN, false, "HSL", "!RGB|HSL" );
			defineParam( "BlockSize", DRAROVEL_PipelineParameterType.Int, 3, float.NaN, false, new string('3',(int)(1)), "" );
			defineParam( "Alpha", DRAROVEL_PipelineParameterType.Int, 0, float.NaN, false, new string('1',(int)(1)), "" );
		}

		/// <inheritdoc/>
		public override void Execute()
		{
			  DRAROVEL_PixelFilterAlphaTrimmedMean LFlt = null ;
			  DRAROVEL_LayerPixel LSrc = null ;
			  DRAROVEL_LayerPixel LDst = null ;
			  int iBand ;
			  string sColorSpace = "" ;
			  DRAROVEL_PixelFilterColorSpace eColorSpace ;
			  int iBlockSize, iAlpha ;
		
		
			  object oTmp = null;  
			  string sTmp = ParamAsString( "Source" );
			  // The Source parameter holds a variable name, which GetVar resolves on the parent. A
			  // null result only logs an error and leaves LSrc null. An object of another type
			  // also ends up null through the as cast.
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
			   // Only a CompareText result of 0 against RGB selects RGB. Every other value falls
			   // through to HSL, which is also the declared default.
			   if ( CompareText( sColorSpace, "RGB" ) == 0 )
				 eColorSpace = DRAROVEL_PixelFilterColorSpace.RGB ;
			  else
				 eColorSpace = DRAROVEL_PixelFilterColorSpace.HSL ;	
		
			  iBlockSize = ParamAsInt( "BlockSize", 3 );

			  iAlpha = ParamAsInt( "Alpha", 1 );
		
			  // The filter is created before the try, so the finally always has an object to free.
			  LFlt = new DRAROVEL_PixelFilterAlphaTrimmedMean() ;
			  // The finally calls FreeObject even if Execute throws. It goes through an
			  // object-typed temporary because the ref parameter is typed object, and the cast
			  // writes the returned reference back to LFlt.
			  try
			  {
				LFlt.SourceLayer  = LSrc ;
				LFlt.DestinationLayer  = LDst ;
				LFlt.Band  = iBand ;
				LFlt.ColorSpace  = eColorSpace ;
				LFlt.BlockSize  = iBlockSize ;
				LFlt.Alpha  = iAlpha ;
		
				// Subscribing before Execute lets DoBusyEvent receive BusyEvent raised while the
				// filter runs.
				LFlt.BusyEvent +=  DoBusyEvent;
				LFlt.Execute() ;
			   }
			   finally
			   {
				   {object k__BuiltInParam = LFlt;FreeObject(ref k__BuiltInParam);LFlt = (DRAROVEL_PixelFilterAlphaTrimmedMean)k__BuiltInParam;}
			   }	
			  // This runs only when the filter returned normally, because an exception leaves
			  // through the finally and skips it.
			  base.Execute();
		}
		
		/// <inheritdoc/>
		public T_PipelineFilterAlphaTrimmedMean([global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]DRAROVEL_Pipeline _pipeline, string _name, int _line)
			: base( _pipeline, _name, _line)
		{
		}

		/// <inheritdoc/>
		public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
		{
			// Every instance returns the same static MetaClass.Instance.
			return MetaClass.Instance;
		}

		/// <summary>
		///	MetaClass for T_PipelineFilterAlphaTrimmedMean type.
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
				return typeof(T_PipelineFilterAlphaTrimmedMean);
			}

			/// <inheritdoc/>
			public object @new( DRAROVEL_Pipeline _pipeline, string _name, int _line )
			{
				// Lets the pipeline build this operation from its metaclass, passing the pipeline,
				// name and line to the constructor unchanged.
				return new T_PipelineFilterAlphaTrimmedMean(_pipeline, _name, _line);
			}
		}
	}
}
