/*
 * Runs the midpoint pixel filter as a pipeline step. It declares Band, ColorSpace and BlockSize.
 * Execute fetches the source and destination layers from the parent's variables by the names given
 * in Source and Destination. It configures a DRAROVEL_PixelFilterMidpoint with the parameter
 * values, runs it with busy notifications forwarded and releases it, then calls the base Execute.
 * A singleton MetaClass reports the type and creates instances.
 */
namespace Internal 
{
	using System ;
	using LorlaRel.RTL ;
	using LorlaRel.RENNORIX ;
	using static LorlaRel.RTL.__Global ;
	
	/// <summary>
	///	The Midpoint filter.
	/// </summary>
	internal class T_PipelineFilterMidpoint : DRAROVEL_PipelineOperationExtendedAbstract
	{
		/// <inheritdoc/>
		public override void Initialize()
		{		
			// The inherited declarations come before this step's own three parameters.
			base.Initialize();
			defineParam( "Band", DRAROVEL_PipelineParameterType.Int, 1, float.NaN, false, new string('1',(int)(1)), "" );
			defineParam( "ColorSpace", DRAROVEL_PipelineParameterType.String, float.NaN, float.NaN, false, "HSL", "!RGB|HSL" );
			defineParam( "BlockSize", DRAROVEL_PipelineParameterType.Int, 3, float.NaN, false, new string('3',(int)(1)), "" );
		}

		/// <inheritdoc/>
		public override void Execute()
		{
			  DRAROVEL_PixelFilterMidpoint LFlt = null ;
			  DRAROVEL_LayerPixel LSrc = null ;
			  DRAROVEL_LayerPixel LDst = null ;
			  int iBand ;
			  string sColorSpace = "" ;
			  DRAROVEL_PixelFilterColorSpace eColorSpace ;
			  int iBlockSize ;
		
		
			  object oTmp = null;  
			  string sTmp = ParamAsString( "Source" );
			  // GetVar resolves the name read from Source. A null result only triggers an error
			  // log, so LSrc stays null. An object of another type is also turned into null by as.
			  oTmp = this.Parent.GetVar( sTmp );
			   if ( oTmp != null )
				 LSrc = oTmp as DRAROVEL_LayerPixel
					 ;
			  else
				 LogError( Format( "Layer \"%s\" does not exists or is wrong type", sTmp ) );
		
			  sTmp = ParamAsString( "Destination" );
			  // The destination layer is found by the same lookup, with the same error when it is
			  // absent.
			  oTmp = this.Parent.GetVar( sTmp );
			   if ( oTmp != null )
				 LDst = oTmp as DRAROVEL_LayerPixel
					 ;
			  else
				 LogError( Format( "Layer \"%s\" does not exists or is wrong type", sTmp ) );

			  iBand = ParamAsInt( "Band", 1 );
		
			  sColorSpace = ParamAsString( "ColorSpace" );
			   // CompareText must return 0 for RGB to be used. Any other value selects HSL.
			   if ( CompareText( sColorSpace, "RGB" ) == 0 )
				 eColorSpace = DRAROVEL_PixelFilterColorSpace.RGB ;
			  else
				 eColorSpace = DRAROVEL_PixelFilterColorSpace.HSL ;	
		
			  iBlockSize = ParamAsInt( "BlockSize", 3 );
		
			  LFlt = new DRAROVEL_PixelFilterMidpoint() ;
			  // The finally frees the filter via FreeObject even when Execute throws. The
			  // object-typed temporary satisfies the ref parameter, and the cast restores the
			  // reference.
			  try
			  {
				LFlt.SourceLayer  = LSrc ;
				LFlt.DestinationLayer  = LDst ;
				LFlt.Band  = iBand ;
				LFlt.ColorSpace  = eColorSpace ;
				LFlt.BlockSize  = iBlockSize ;
		
				// DoBusyEvent is attached first so it receives BusyEvent notifications while the
				// filter executes.
				LFlt.BusyEvent +=  DoBusyEvent;
				LFlt.Execute() ;
			   }
			   finally
			   {
				   {object k__BuiltInParam = LFlt;FreeObject(ref k__BuiltInParam);LFlt = (DRAROVEL_PixelFilterMidpoint)k__BuiltInParam;}
			   }	
			  // Skipped when the filter throws, because the exception propagates after the
			  // finally.
			  base.Execute();
		}
		
		/// <inheritdoc/>
		public T_PipelineFilterMidpoint([global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]DRAROVEL_Pipeline _pipeline, string _name, int _line)
			: base( _pipeline, _name, _line)
		{
		}

		/// <inheritdoc/>
		public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
		{
			// All instances share the one static MetaClass.
			return MetaClass.Instance;
		}

		/// <summary>
		///	MetaClass for T_PipelineFilterMidpoint type.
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
				return typeof(T_PipelineFilterMidpoint);
			}

			/// <inheritdoc/>
			public object @new( DRAROVEL_Pipeline _pipeline, string _name, int _line )
			{
				// Lets the pipeline construct this step from its metaclass, forwarding pipeline,
				// name and line.
				return new T_PipelineFilterMidpoint(_pipeline, _name, _line);
			}
		}
	}
}
