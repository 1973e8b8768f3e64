/*
 * Adds a pipeline operation that applies an arithmetic-mean pixel filter from one named pixel
 * layer to another. Initialize adds Band, ColorSpace and BlockSize to the base parameters. Execute
 * looks up the Source and Destination layers in the parent pipeline and reads the three values. It
 * sets them on a new DRAROVEL_PixelFilterArithmeticMean, executes the filter, frees it in a
 * finally block and only then runs the base Execute. GetMetaClass returns the nested singleton
 * MetaClass, which also serves as the factory for this type.
 */
namespace LorlaRel.RENNORIX
{
	using System ;
	
	using remotion = System.Reflection;
	
	using LorlaRel.RTL ;
	using static LorlaRel.RTL.__Global ;
	
	/// <summary>
	///	 Pipeline operation : Arithmetic mean.
	/// </summary>
	internal class T_Pipeline_FilterArithmeticMean : DRAROVEL_PipelineOperationExtendedAbstract
	{
		/// <inheritdoc/>
		public override void Initialize()
		{
			// The base class registers its parameters first. Source and Destination, which Execute
			// reads, are not declared here.
			base.Initialize();
			
			// Band defaults to the text "1", the same value Execute uses as its ParamAsInt
			// fallback.
			defineParam( 
				"Band"                          ,
				DRAROVEL_PipelineParameterType.Int  ,
				1                               ,
				double.NaN                      ,
				false                           , 
				"1"                             ,
				""
			) ;
				
			// The final argument names RGB and HSL, and the default is "HSL", which sends Execute
			// down its else branch.
			defineParam( 
				"ColorSpace"                    ,
				DRAROVEL_PipelineParameterType.String,
				double.NaN                      ,
				double.NaN                      ,
				false                           , 
				"HSL"                           ,
				"!RGB|HSL"
			) ;
				
			// BlockSize defaults to 3, both here and in the fallback used by Execute.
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
			DRAROVEL_PixelFilterArithmeticMean filter        ;
			DRAROVEL_LayerPixel               srcLayer      = null   ;
			DRAROVEL_LayerPixel               dstLayer      = null   ;
			string                         strVal        ;
			object                        obj           ;
			int                           intVal        ;
			int                           intVal2       ;
			DRAROVEL_PixelFilterColorSpace     colorSpace    ;

			// The Source text is a pipeline variable name. A variable of some other type passes
			// the null check, but the as cast still leaves srcLayer null.
			strVal = ParamAsString("Source") ;
			obj = Parent.GetVar( strVal ) ;
			if ( obj != null ) srcLayer = obj as DRAROVEL_LayerPixel ;
			else
			LogError( Format("Layer \"%s\" does not exists or is wrong type", new Object[] {strVal})) ;

			// The destination is found the same way. A missing name is logged and leaves dstLayer
			// null.
			strVal = ParamAsString("Destination") ;
			obj = Parent.GetVar( strVal ) ;
			if ( obj != null ) dstLayer = obj as DRAROVEL_LayerPixel ;
			else
			LogError( Format("Layer \"%s\" does not exists or is wrong type", new Object[] {strVal})) ;

			
			intVal = ParamAsInt("Band", 1) ;
			
			strVal = ParamAsString("ColorSpace") ;
			// For example, "RGB" gives RGB, while "HSL" or any unknown text falls through to HSL.
			if ( CompareText( strVal , "RGB" ) == 0 )
				  colorSpace = DRAROVEL_PixelFilterColorSpace.RGB ;
			else
				 colorSpace = DRAROVEL_PixelFilterColorSpace.HSL ;

			
			intVal2 = ParamAsInt("BlockSize", 3) ;
			
				
			filter = new DRAROVEL_PixelFilterArithmeticMean() ;
			// The finally block releases the filter whether or not configuring or executing it
			// throws.
			try {
			filter.SourceLayer = srcLayer ;
			filter.DestinationLayer = dstLayer ;
			filter.Band = intVal ;
			filter.ColorSpace = colorSpace ;
			filter.BlockSize = intVal2 ;
			// The filter reports busy state through this operation's DoBusyEvent.
			filter.FOnBusy = DoBusyEvent;
			
			
			filter.Execute() ;
			}
			finally {
			obj = filter                    ;
			// FreeObject works on obj by reference. The result is cast back so the filter local
			// holds what FreeObject left.
			FreeObject( ref obj             );
			filter	= (DRAROVEL_PixelFilterArithmeticMean)(obj)    ; }
			// This runs after the filter has been released, and only if no exception escaped the
			// try block.
			base.Execute() ;
		}
		
		/// <inheritdoc/>
		public T_Pipeline_FilterArithmeticMean(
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
			// The same static metaclass instance is shared by all operations of this type.
			return T_Pipeline_FilterArithmeticMean.MetaClass.Instance ;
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
			public override Type ActualType() { return typeof( T_Pipeline_FilterArithmeticMean ) ; }
			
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
				// The factory builds a new operation and passes its arguments straight to the
				// constructor.
				return new T_Pipeline_FilterArithmeticMean( _pipeline, _name, _line) ;
			}
		}
	}
		
}
