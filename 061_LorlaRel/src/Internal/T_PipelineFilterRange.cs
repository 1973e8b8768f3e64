/*
 * Exposes the range pixel filter as a pipeline operation configured by Band, ColorSpace and
 * BlockSize. Execute takes the layer names from Source and Destination and resolves them on the
 * parent. It chooses RGB or HSL from the ColorSpace text, then configures and runs a
 * DRAROVEL_PixelFilterRange with busy notifications relayed. The filter is freed in a finally
 * before the base Execute is called. MetaClass is a singleton that reports the type and makes
 * instances.
 */
namespace Internal 
{
	using System ;
	using LorlaRel.RTL ;
	using LorlaRel.RENNORIX ;
	using static LorlaRel.RTL.__Global ;
	
	/// <summary>
	///	The Range filter.
	/// </summary>
	internal class T_PipelineFilterRange : DRAROVEL_PipelineOperationExtendedAbstract
	{
		/// <inheritdoc/>
		public override void Initialize()
		{		
			// The base declarations precede the three declared below.
			base.Initialize();
			defineParam( "Band", DRAROVEL_PipelineParameterType.Int, 1, float.NaN, false, new string('1',(int)(1)), "" );
			defineParam( "ColorSpace", DRAROVEL_PipelineParameterType.String, float.NaN, float.NaN, false, "HSL", "!RGB|HSL" );
			defineParam( "BlockSize", DRAROVEL_PipelineParameterType.Int, 3, float.NaN, false, new string('3',(int)(1)), "" );
		}

		/// <inheritdoc/>
		public override void Execute()
		{
			  DRAROVEL_PixelFilterRange LFlt = null ;
			  DRAROVEL_LayerPixel LSrc = null ;
			  DRAROVEL_LayerPixel LDst = null ;
			  int iBand ;
			  string sColorSpace = "" ;
			  DRAROVEL_PixelFilterColorSpace eColorSpace ;
			  int iBlockSize ;
		
		
			  object oTmp = null;  
			  string sTmp = ParamAsString( "Source" );
			  // GetVar turns the Source name into a pipeline variable. If it is absent, an error
			  // is logged and LSrc remains null. A wrong-typed variable is also nulled by as.
			  oTmp = this.Parent.GetVar( sTmp );
			   if ( oTmp != null )
				 LSrc = oTmp as DRAROVEL_LayerPixel
					 ;
			  else
				 LogError( Format( "Layer \"%s\" does not exists or is wrong type", sTmp ) );
		
			  sTmp = ParamAsString( "Destination" );
			  // The destination uses the same lookup and the same error text.
			  oTmp = this.Parent.GetVar( sTmp );
			   if ( oTmp != null )
				 LDst = oTmp as DRAROVEL_LayerPixel
					 ;
			  else
				 LogError( Format( "Layer \"%s\" does not exists or is wrong type", sTmp ) );

			  iBand = ParamAsInt( "Band", 1 );
		
			  sColorSpace = ParamAsString( "ColorSpace" );
			   // RGB is selected only when CompareText yields 0. Otherwise the filter works in
			   // HSL.
			   if ( CompareText( sColorSpace, "RGB" ) == 0 )
				 eColorSpace = DRAROVEL_PixelFilterColorSpace.RGB ;
			  else
				 eColorSpace = DRAROVEL_PixelFilterColorSpace.HSL ;	
		
			  iBlockSize = ParamAsInt( "BlockSize", 3 );
		
			  LFlt = new DRAROVEL_PixelFilterRange() ;
			  // The finally frees the filter through FreeObject even if Execute throws. The object
			  // temporary is needed because the ref parameter is typed object.
			  try
			  {
				LFlt.SourceLayer  = LSrc ;
				LFlt.DestinationLayer  = LDst ;
				LFlt.Band  = iBand ;
				LFlt.ColorSpace  = eColorSpace ;
				LFlt.BlockSize  = iBlockSize ;
		
				// Attaching DoBusyEvent before Execute routes the filter's BusyEvent to this
				// operation during the run.
				LFlt.BusyEvent +=  DoBusyEvent;
				LFlt.Execute() ;
			   }
			   finally
			   {
				   {object k__BuiltInParam = LFlt;FreeObject(ref k__BuiltInParam);LFlt = (DRAROVEL_PixelFilterRange)k__BuiltInParam;}
			   }	
			  // Not reached when the filter throws, since the exception continues past the
			  // finally.
			  base.Execute();
		}
		
		/// <inheritdoc/>
		public T_PipelineFilterRange([global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]DRAROVEL_Pipeline _pipeline, string _name, int _line)
			: base( _pipeline, _name, _line)
		{
		}

		/// <inheritdoc/>
		public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
		{
			// Every instance returns the same static metaclass.
			return MetaClass.Instance;
		}

		/// <summary>
		///	MetaClass for T_PipelineFilterRange type.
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
				return typeof(T_PipelineFilterRange);
			}

			/// <inheritdoc/>
			public object @new( DRAROVEL_Pipeline _pipeline, string _name, int _line )
			{
				// Factory the pipeline calls to build this operation, forwarding the constructor
				// arguments as given.
				return new T_PipelineFilterRange(_pipeline, _name, _line);
			}
		}
	}
}
