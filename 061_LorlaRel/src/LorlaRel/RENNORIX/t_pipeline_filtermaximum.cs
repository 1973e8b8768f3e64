/*
 * Adds a pipeline operation that runs a maximum pixel filter from one named pixel layer into
 * another. Initialize declares Band, ColorSpace and BlockSize on top of the base parameters.
 * Execute reads those values, resolves the Source and Destination layers through the parent
 * pipeline and sets all of them on a new DRAROVEL_PixelFilterMaximum. It runs the filter, frees it
 * in a finally block and then calls the base Execute. The static MetaClass instance reports the
 * concrete type and creates new operations through @new.
 */
namespace LorlaRel.RENNORIX
{
	using System ;
	
	using remotion = System.Reflection;
	
	using LorlaRel.RTL ;
	using static LorlaRel.RTL.__Global ;
	
	/// <summary>
	///	 Pipeline operation : Maximum.
	/// </summary>
	internal class T_Pipeline_FilterMaximum : DRAROVEL_PipelineOperationExtendedAbstract
	{
		/// <inheritdoc/>
		public override void Initialize()
		{
			// The base class registers its parameters before this class adds its own.
			base.Initialize();
			
			// Band defaults to the text "1", which equals the fallback Execute uses.
			defineParam( 
				"Band"                          ,
				DRAROVEL_PipelineParameterType.Int  ,
				1                               ,
				double.NaN                      ,
				false                           , 
				"1"                             ,
				""
			) ;
				
			// The last argument lists RGB and HSL. The default "HSL" takes Execute's else branch,
			// as does any unknown text.
			defineParam( 
				"ColorSpace"                    ,
				DRAROVEL_PipelineParameterType.String,
				double.NaN                      ,
				double.NaN                      ,
				false                           , 
				"HSL"                           ,
				"!RGB|HSL"
			) ;
				
			// BlockSize is 3 by default, here and in the ParamAsInt fallback.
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
			DRAROVEL_PixelFilterMaximum       filter        ;
			DRAROVEL_LayerPixel               srcLayer      = null   ;
			DRAROVEL_LayerPixel               dstLayer      = null   ;
			string                         strVal        ;
			object                        obj           ;
			int                           intVal        ;
			int                           intVal2       ;
			DRAROVEL_PixelFilterColorSpace     colorSpace    ;

			// The source layer comes from the pipeline variable named by Source. A value of
			// another type is turned into null by the as cast, and no error is logged for it.
			strVal = ParamAsString("Source") ;
			obj = Parent.GetVar( strVal ) ;
			if ( obj != null ) srcLayer = obj as DRAROVEL_LayerPixel ;
			else
			LogError( Format("Layer \"%s\" does not exists or is wrong type", new Object[] {strVal})) ;

			// The destination is handled like the source. If it is missing, dstLayer stays null
			// after the error is logged.
			strVal = ParamAsString("Destination") ;
			obj = Parent.GetVar( strVal ) ;
			if ( obj != null ) dstLayer = obj as DRAROVEL_LayerPixel ;
			else
			LogError( Format("Layer \"%s\" does not exists or is wrong type", new Object[] {strVal})) ;

			
			intVal = ParamAsInt("Band", 1) ;
			
			strVal = ParamAsString("ColorSpace") ;
			// "RGB" maps to RGB. "HSL", an empty string or any other value maps to HSL.
			if ( CompareText( strVal , "RGB" ) == 0 )
				  colorSpace = DRAROVEL_PixelFilterColorSpace.RGB ;
			else
				 colorSpace = DRAROVEL_PixelFilterColorSpace.HSL ;

			
			intVal2 = ParamAsInt("BlockSize", 3) ;
			
				
			filter = new DRAROVEL_PixelFilterMaximum() ;
			// The finally block makes sure the filter is freed on both normal and exceptional
			// exits.
			try {
			filter.SourceLayer = srcLayer ;
			filter.DestinationLayer = dstLayer ;
			filter.Band = intVal ;
			filter.ColorSpace = colorSpace ;
			filter.BlockSize = intVal2 ;
			// Busy state reported by the filter is routed to DoBusyEvent.
			filter.FOnBusy = DoBusyEvent;
			
			
			filter.Execute() ;
			}
			finally {
			obj = filter                    ;
			// FreeObject changes obj by reference, and the result is cast back into filter.
			FreeObject( ref obj             );
			filter	= (DRAROVEL_PixelFilterMaximum)(obj)    ; }
			// This runs only after the filter has finished without throwing and has been released.
			base.Execute() ;
		}
		
		/// <inheritdoc/>
		public T_Pipeline_FilterMaximum(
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
			// Every operation of this type returns the same static metaclass.
			return T_Pipeline_FilterMaximum.MetaClass.Instance ;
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
			public override Type ActualType() { return typeof( T_Pipeline_FilterMaximum ) ; }
			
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
				// The factory passes pipeline, name and line directly to the constructor.
				return new T_Pipeline_FilterMaximum( _pipeline, _name, _line) ;
			}
		}
	}
		
}
