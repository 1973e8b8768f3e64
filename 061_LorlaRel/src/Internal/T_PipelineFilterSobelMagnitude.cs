/*
 * Runs the Sobel magnitude pixel filter as a pipeline operation. It has no size or strength
 * setting, only Band and ColorSpace. Execute resolves the source and destination layers by name
 * from the parent's variables and maps ColorSpace to RGB or HSL. It applies a
 * DRAROVEL_PixelFilterSobelMagnitude with busy events forwarded, frees it and calls the base
 * Execute. The singleton MetaClass provides the type and a factory.
 */
namespace Internal 
{
	using System ;
	using LorlaRel.RTL ;
	using LorlaRel.RENNORIX ;
	using static LorlaRel.RTL.__Global ;
	
	/// <summary>
	///	The Sobel edge detector.
	/// </summary>
	internal class T_PipelineFilterSobelMagnitude : DRAROVEL_PipelineOperationExtendedAbstract
	{
		/// <inheritdoc/>
		public override void Initialize()
		{		
			// Inherited parameters are declared before Band and ColorSpace.
			base.Initialize();
			defineParam( "Band", DRAROVEL_PipelineParameterType.Int, 1, float.NaN, false, new string('1',(int)(1)), "" );
			defineParam( "ColorSpace", DRAROVEL_PipelineParameterType.String, float.NaN, float.NaN, false, "HSL", "!RGB|HSL" );
		}

		/// <inheritdoc/>
		public override void Execute()
		{
			  DRAROVEL_PixelFilterSobelMagnitude LFlt = null ;
			  DRAROVEL_LayerPixel LSrc = null ;
			  DRAROVEL_LayerPixel LDst = null ;
			  int iBand ;
			  string sColorSpace = "" ;
			  DRAROVEL_PixelFilterColorSpace eColorSpace ;
		
		
			  object oTmp = null;  
			  string sTmp = ParamAsString( "Source" );
			  // The Source name is resolved through GetVar on the parent. A miss logs an error and
			  // leaves LSrc null, and the as cast also gives null for a non-layer object.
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
			   // Any text for which CompareText against RGB is non-zero selects HSL.
			   if ( CompareText( sColorSpace, "RGB" ) == 0 )
				 eColorSpace = DRAROVEL_PixelFilterColorSpace.RGB ;
			  else
				 eColorSpace = DRAROVEL_PixelFilterColorSpace.HSL ;	
		
			  LFlt = new DRAROVEL_PixelFilterSobelMagnitude() ;
			  // The finally releases the filter with FreeObject on both normal return and
			  // exception, using an object temporary for the ref parameter.
			  try
			  {
				LFlt.SourceLayer  = LSrc ;
				LFlt.DestinationLayer  = LDst ;
				LFlt.Band  = iBand ;
				LFlt.ColorSpace  = eColorSpace ;
		
				// Subscribed before Execute so the filter's busy notifications reach DoBusyEvent.
				LFlt.BusyEvent +=  DoBusyEvent;
				LFlt.Execute() ;
			   }
			   finally
			   {
				   {object k__BuiltInParam = LFlt;FreeObject(ref k__BuiltInParam);LFlt = (DRAROVEL_PixelFilterSobelMagnitude)k__BuiltInParam;}
			   }	
			  // Called only after the filter returns normally.
			  base.Execute();
		}
		
		/// <inheritdoc/>
		public T_PipelineFilterSobelMagnitude([global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]DRAROVEL_Pipeline _pipeline, string _name, int _line)
			: base( _pipeline, _name, _line)
		{
		}

		/// <inheritdoc/>
		public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
		{
			// The shared static MetaClass.Instance serves all instances.
			return MetaClass.Instance;
		}

		/// <summary>
		///	MetaClass for T_PipelineFilterSobelMagnitude type.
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
				return typeof(T_PipelineFilterSobelMagnitude);
			}

			/// <inheritdoc/>
			public object @new( DRAROVEL_Pipeline _pipeline, string _name, int _line )
			{
				// The pipeline builds this operation through this factory, with pipeline, name and
				// line forwarded.
				return new T_PipelineFilterSobelMagnitude(_pipeline, _name, _line);
			}
		}
	}
}
