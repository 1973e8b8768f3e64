/*
 * Adds a pipeline operation that takes named source and destination pixel layers from the parent
 * pipeline and runs an alpha-trimmed-mean pixel filter over them. After the base class work,
 * Initialize declares Band, ColorSpace, BlockSize and Alpha. Execute reads these values back,
 * along with Source and Destination, which this class does not declare. It copies them onto a new
 * DRAROVEL_PixelFilterAlphaTrimmedMean, runs the filter, releases it and then calls the base
 * Execute. The nested MetaClass singleton reports the concrete type and builds instances through
 * @new.
 */
namespace LorlaRel.RENNORIX
{
	using System ;
	
	using remotion = System.Reflection;
	
	using LorlaRel.RTL ;
	using static LorlaRel.RTL.__Global ;
	
	/// <summary>
	///	 Pipeline operation : Alpha trimmed mean.
	/// </summary>
	internal class T_Pipeline_FilterAlphaTrimmedMean : DRAROVEL_PipelineOperationExtendedAbstract
	{
		/// <inheritdoc/>
		public override void Initialize()
		{
			// The base parameters are registered before this operation's own four parameters.
			base.Initialize();
			
			// Band is an integer parameter. Its text value "1" matches the fallback that Execute
			// passes to ParamAsInt.
			defineParam( 
				"Band"                          ,
				DRAROVEL_PipelineParameterType.Int  ,
				1                               ,
				double.NaN                      ,
				false                           , 
				"1"                             ,
				""
			) ;
				
			// ColorSpace is a string parameter whose last argument names RGB and HSL. Execute
			// tests only for RGB, so any other text ends up as HSL.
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
				
			// Alpha is declared with numeric 0 and text "1". Execute reads it with a fallback of
			// 1, which equals the text value, not the numeric one.
			defineParam( 
				"Alpha"                         ,
				DRAROVEL_PipelineParameterType.Int  ,
				0                               ,
				double.NaN                      ,
				false                           , 
				"1"                             ,
				""
			) ;
				
				
		}
		
		/// <inheritdoc/>
		public override void Execute()
		{
			DRAROVEL_PixelFilterAlphaTrimmedMean filter        ;
			DRAROVEL_LayerPixel               srcLayer      = null   ;
			DRAROVEL_LayerPixel               dstLayer      = null   ;
			string                         strVal        ;
			object                        obj           ;
			int                           intVal        ;
			int                           intVal2       ;
			int                           intVal3       ;
			DRAROVEL_PixelFilterColorSpace     colorSpace    ;

			// GetVar looks up the variable named by Source. If that variable exists but is not a
			// DRAROVEL_LayerPixel, the as cast leaves srcLayer null and no error is logged.
			strVal = ParamAsString("Source") ;
			obj = Parent.GetVar( strVal ) ;
			if ( obj != null ) srcLayer = obj as DRAROVEL_LayerPixel ;
			else
			LogError( Format("Layer \"%s\" does not exists or is wrong type", new Object[] {strVal})) ;

			// Destination is looked up the same way. When the variable is missing, the error is
			// logged and dstLayer stays null.
			strVal = ParamAsString("Destination") ;
			obj = Parent.GetVar( strVal ) ;
			if ( obj != null ) dstLayer = obj as DRAROVEL_LayerPixel ;
			else
			LogError( Format("Layer \"%s\" does not exists or is wrong type", new Object[] {strVal})) ;

			
			intVal = ParamAsInt("Band", 1) ;
			
			strVal = ParamAsString("ColorSpace") ;
			// Only text that CompareText reports as equal to RGB selects RGB. HSL, an empty string
			// or any other value selects HSL.
			if ( CompareText( strVal , "RGB" ) == 0 )
				  colorSpace = DRAROVEL_PixelFilterColorSpace.RGB ;
			else
				 colorSpace = DRAROVEL_PixelFilterColorSpace.HSL ;

			
			intVal2 = ParamAsInt("BlockSize", 3) ;
			
				
			intVal3 = ParamAsInt("Alpha", 1) ;
			filter = new DRAROVEL_PixelFilterAlphaTrimmedMean() ;
			// The try block makes sure the filter is released even if a setter or Execute throws.
			// In that case the exception skips base.Execute.
			try {
			filter.SourceLayer = srcLayer ;
			filter.DestinationLayer = dstLayer ;
			filter.Band = intVal ;
			filter.ColorSpace = colorSpace ;
			filter.BlockSize = intVal2 ;
			filter.Alpha = intVal3 ;
			// Busy notifications from the filter are passed to this operation's DoBusyEvent.
			filter.FOnBusy = DoBusyEvent;
			
			
			filter.Execute() ;
			}
			finally {
			obj = filter                    ;
			// FreeObject takes its argument by ref, so the cast on the next line copies back
			// whatever it left in obj and keeps filter in step with it.
			FreeObject( ref obj             );
			filter	= (DRAROVEL_PixelFilterAlphaTrimmedMean)(obj)    ; }
			// This call is reached only after the filter has finished without throwing and has
			// been released.
			base.Execute() ;
		}
		
		/// <inheritdoc/>
		public T_Pipeline_FilterAlphaTrimmedMean(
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
			// Every instance returns the same static MetaClass object.
			return T_Pipeline_FilterAlphaTrimmedMean.MetaClass.Instance ;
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
			public override Type ActualType() { return typeof( T_Pipeline_FilterAlphaTrimmedMean ) ; }
			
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
				// This factory forwards pipeline, name and line to the constructor unchanged.
				return new T_Pipeline_FilterAlphaTrimmedMean( _pipeline, _name, _line) ;
			}
		}
	}
		
}
