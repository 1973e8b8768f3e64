/*
 * Adds a pipeline operation that runs a contra-harmonic-mean pixel filter between two pixel layers
 * named in the pipeline. Initialize adds Band, ColorSpace, BlockSize and Order to the base
 * parameters. Execute resolves the Source and Destination layers through Parent.GetVar and maps
 * the parameters onto a new DRAROVEL_PixelFilterContraHarmonicMean. It then runs the filter and
 * releases it whether or not it throws, and calls the base Execute only after a normal finish. The
 * nested MetaClass exposes the concrete type and a factory through a single shared instance.
 */
namespace LorlaRel.RENNORIX
{
	using System ;
	
	using remotion = System.Reflection;
	
	using LorlaRel.RTL ;
	using static LorlaRel.RTL.__Global ;
	
	/// <summary>
	///	 Pipeline operation : Contra-harmonic mean.
	/// </summary>
	internal class T_Pipeline_FilterContraHarmonicMean : DRAROVEL_PipelineOperationExtendedAbstract
	{
		/// <inheritdoc/>
		public override void Initialize()
		{
			// The base parameters come first, followed by the four that are specific to this
			// filter.
			base.Initialize();
			
			// Band's text value "1" is the same as the fallback used when Execute reads it.
			defineParam( 
				"Band"                          ,
				DRAROVEL_PipelineParameterType.Int  ,
				1                               ,
				double.NaN                      ,
				false                           , 
				"1"                             ,
				""
			) ;
				
			// RGB and HSL are listed as choices. Execute maps only RGB explicitly and treats
			// everything else as HSL.
			defineParam( 
				"ColorSpace"                    ,
				DRAROVEL_PipelineParameterType.String,
				double.NaN                      ,
				double.NaN                      ,
				false                           , 
				"HSL"                           ,
				"!RGB|HSL"
			) ;
				
			defineParam( 
				"BlockSize"                     ,
				DRAROVEL_PipelineParameterType.Int  ,
				3                               ,
				double.NaN                      ,
				false                           , 
				"3"                             ,
				""
			) ;
				
			// Order is declared with numeric 1 and text "2". Execute uses 2 as its ParamAsInt
			// fallback, matching the text value.
			defineParam( 
				"Order"                         ,
				DRAROVEL_PipelineParameterType.Int  ,
				1                               ,
				double.NaN                      ,
				false                           , 
				"2"                             ,
				""
			) ;
				
				
		}
		
		/// <inheritdoc/>
		public override void Execute()
		{
			DRAROVEL_PixelFilterContraHarmonicMean filter        ;
			DRAROVEL_LayerPixel               srcLayer      = null   ;
			DRAROVEL_LayerPixel               dstLayer      = null   ;
			string                         strVal        ;
			object                        obj           ;
			int                           intVal        ;
			int                           intVal2       ;
			int                           intVal3       ;
			DRAROVEL_PixelFilterColorSpace     colorSpace    ;

			// The source layer is found by variable name. A null lookup is logged, and a non-layer
			// value silently gives null through the as cast.
			strVal = ParamAsString("Source") ;
			obj = Parent.GetVar( strVal ) ;
			if ( obj != null ) srcLayer = obj as DRAROVEL_LayerPixel ;
			else
			LogError( Format("Layer \"%s\" does not exists or is wrong type", new Object[] {strVal})) ;

			// The destination lookup mirrors the source lookup. If it is missing, dstLayer stays
			// null after the error is logged.
			strVal = ParamAsString("Destination") ;
			obj = Parent.GetVar( strVal ) ;
			if ( obj != null ) dstLayer = obj as DRAROVEL_LayerPixel ;
			else
			LogError( Format("Layer \"%s\" does not exists or is wrong type", new Object[] {strVal})) ;

			
			intVal = ParamAsInt("Band", 1) ;
			
			strVal = ParamAsString("ColorSpace") ;
			// "RGB" selects RGB. "HSL", the default, or any unrecognised text selects HSL.
			if ( CompareText( strVal , "RGB" ) == 0 )
				  colorSpace = DRAROVEL_PixelFilterColorSpace.RGB ;
			else
				 colorSpace = DRAROVEL_PixelFilterColorSpace.HSL ;

			
			intVal2 = ParamAsInt("BlockSize", 3) ;
			
				
			// The Order value is read after the other parameters and passed to the filter as its
			// Order property.
			intVal3 = ParamAsInt("Order", 2) ;
			filter = new DRAROVEL_PixelFilterContraHarmonicMean() ;
			// The try/finally releases the filter even if a setter or Execute throws. An exception
			// also means base.Execute is not reached.
			try {
			filter.SourceLayer = srcLayer ;
			filter.DestinationLayer = dstLayer ;
			filter.Band = intVal ;
			filter.ColorSpace = colorSpace ;
			filter.BlockSize = intVal2 ;
			filter.Order = intVal3 ;
			// The filter's busy callback is pointed at this operation's DoBusyEvent.
			filter.FOnBusy = DoBusyEvent;
			
			
			filter.Execute() ;
			}
			finally {
			obj = filter                    ;
			// FreeObject receives obj by ref. The cast back stores its outcome in filter.
			FreeObject( ref obj             );
			filter	= (DRAROVEL_PixelFilterContraHarmonicMean)(obj)    ; }
			// This runs only once the filter has completed and been freed.
			base.Execute() ;
		}
		
		/// <inheritdoc/>
		public T_Pipeline_FilterContraHarmonicMean(
			DRAROVEL_Pipeline _pipeline ,
			string        _name     ,
			int           _line
		)
		: base(_pipeline, _name, _line)
		{
		}
		
		/// <inheritdoc/>
		public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
		{
			// Returns the shared static metaclass rather than a new object.
			return T_Pipeline_FilterContraHarmonicMean.MetaClass.Instance ;
		}
		
		/// <summary>
		/// MetaClass.
		/// </summary>
		public new class MetaClass : DRAROVEL_PipelineOperationExtendedAbstract.MetaClass
		{
			/// <summary>
			/// MetaClass instance.
			/// </summary>
			public static readonly MetaClass Instance = new MetaClass() ;
			
			/// <summary>
			/// Protected constructor.
			/// </summary>
			protected internal MetaClass()
			{
				
			}
				
			/// <inheritdoc/>
			public override Type ActualType() { return typeof( T_Pipeline_FilterContraHarmonicMean ) ; }
			
			/// <summary>
			/// Default constructor.
			/// </summary>
			/// <param name="_pipeline">
			/// pipeline object
			/// </param>
			/// <param name="_name">
			/// name of instance
			/// </param>
			/// <param name="_line">
			/// line number in the file
			/// </param>
			/// <returns>
			///   instance of the class
			/// </returns>
			public object @new( DRAROVEL_Pipeline _pipeline, String _name, int _line)
			{
				// Creates the operation, passing pipeline, name and line through unchanged.
				return new T_Pipeline_FilterContraHarmonicMean( _pipeline, _name, _line) ;
			}
		}
	}
		
}
