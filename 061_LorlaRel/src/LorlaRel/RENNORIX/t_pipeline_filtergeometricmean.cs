/*
 * Adds a pipeline operation that applies a geometric-mean pixel filter, reading one named pixel
 * layer and writing another. Initialize adds Band, ColorSpace and BlockSize after the base
 * parameters. Execute fetches the Source and Destination layers from the parent pipeline and reads
 * those values. It assigns them to a new DRAROVEL_PixelFilterGeometricMean, executes the filter,
 * frees it in a finally block and then continues with the base Execute. A single static MetaClass
 * reports the type and constructs new operations.
 */
namespace LorlaRel.RENNORIX
{
	using System ;
	
	using remotion = System.Reflection;
	
	using LorlaRel.RTL ;
	using static LorlaRel.RTL.__Global ;
	
	/// <summary>
	///	 Pipeline operation : Geometric Mean.
	/// </summary>
	internal class T_Pipeline_FilterGeometricMean : DRAROVEL_PipelineOperationExtendedAbstract
	{
		/// <inheritdoc/>
		public override void Initialize()
		{
			// The base parameters are set up before this filter's own three.
			base.Initialize();
			
			// Band's text default "1" is also the fallback Execute uses.
			defineParam( 
				"Band"                          ,
				DRAROVEL_PipelineParameterType.Int  ,
				1                               ,
				double.NaN                      ,
				false                           , 
				"1"                             ,
				""
			) ;
				
			// The default "HSL" and any text other than RGB lead Execute to choose HSL.
			defineParam( 
				"ColorSpace"                    ,
				DRAROVEL_PipelineParameterType.String,
				double.NaN                      ,
				double.NaN                      ,
				false                           , 
				"HSL"                           ,
				"!RGB|HSL"
			) ;
				
			// The block size is 3 unless it is set, here and in Execute alike.
			defineParam( 
				"BlockSize"                     ,
				DRAROVEL_PipelineParameterType.Int  ,
				3                               ,
				double.NaN                      ,
				false                           , 
				"3"                             ,
				""
			) ;
				
				
		}
		
		/// <inheritdoc/>
		public override void Execute()
		{
			DRAROVEL_PixelFilterGeometricMean filter        ;
			DRAROVEL_LayerPixel               srcLayer      = null   ;
			DRAROVEL_LayerPixel               dstLayer      = null   ;
			string                         strVal        ;
			object                        obj           ;
			int                           intVal        ;
			int                           intVal2       ;
			DRAROVEL_PixelFilterColorSpace     colorSpace    ;

			// Looks up the source layer by name. A value of another type passes the null check but
			// becomes null through the as cast, with nothing logged.
			strVal = ParamAsString("Source") ;
			obj = Parent.GetVar( strVal ) ;
			if ( obj != null ) srcLayer = obj as DRAROVEL_LayerPixel ;
			else
			LogError( Format("Layer \"%s\" does not exists or is wrong type", new Object[] {strVal})) ;

			// The destination is found the same way. When the name is absent, the error is logged
			// and dstLayer remains null.
			strVal = ParamAsString("Destination") ;
			obj = Parent.GetVar( strVal ) ;
			if ( obj != null ) dstLayer = obj as DRAROVEL_LayerPixel ;
			else
			LogError( Format("Layer \"%s\" does not exists or is wrong type", new Object[] {strVal})) ;

			
			intVal = ParamAsInt("Band", 1) ;
			
			strVal = ParamAsString("ColorSpace") ;
			// Only text equal to RGB under CompareText picks RGB. For example, "HSL" or "" picks
			// HSL.
			if ( CompareText( strVal , "RGB" ) == 0 )
				  colorSpace = DRAROVEL_PixelFilterColorSpace.RGB ;
			else
				 colorSpace = DRAROVEL_PixelFilterColorSpace.HSL ;

			
			intVal2 = ParamAsInt("BlockSize", 3) ;
			
				
			filter = new DRAROVEL_PixelFilterGeometricMean() ;
			// The finally block guarantees the filter is released even if configuration or Execute
			// throws.
			try {
			filter.SourceLayer = srcLayer ;
			filter.DestinationLayer = dstLayer ;
			filter.Band = intVal ;
			filter.ColorSpace = colorSpace ;
			filter.BlockSize = intVal2 ;
			// Busy events from the filter are forwarded to DoBusyEvent.
			filter.FOnBusy = DoBusyEvent;
			
			
			filter.Execute() ;
			}
			finally {
			obj = filter                    ;
			// FreeObject updates obj by reference, and the cast writes that result back into
			// filter.
			FreeObject( ref obj             );
			filter	= (DRAROVEL_PixelFilterGeometricMean)(obj)    ; }
			// Reached only when the filter ran without throwing, after it has been released.
			base.Execute() ;
		}
		
		/// <inheritdoc/>
		public T_Pipeline_FilterGeometricMean(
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
			// All instances share this one static metaclass.
			return T_Pipeline_FilterGeometricMean.MetaClass.Instance ;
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
			public override Type ActualType() { return typeof( T_Pipeline_FilterGeometricMean ) ; }
			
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
				// The factory forwards its three arguments to the constructor.
				return new T_Pipeline_FilterGeometricMean( _pipeline, _name, _line) ;
			}
		}
	}
		
}
