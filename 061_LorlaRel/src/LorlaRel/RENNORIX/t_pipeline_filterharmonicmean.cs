/*
 * Adds a pipeline operation that applies a harmonic-mean pixel filter from a named source pixel
 * layer to a named destination layer. Initialize extends the base parameters with Band, ColorSpace
 * and BlockSize. Execute looks up both layers in Parent, converts the parameter values and passes
 * them to a new DRAROVEL_PixelFilterHarmonicMean. It then executes the filter and releases it in a
 * finally block before calling the base Execute. GetMetaClass and the nested MetaClass give access
 * to the type and to a factory through one static instance.
 */
namespace LorlaRel.RENNORIX
{
	using System ;
	
	using remotion = System.Reflection;
	
	using LorlaRel.RTL ;
	using static LorlaRel.RTL.__Global ;
	
	/// <summary>
	///	 Pipeline operation : Harmonic Mean.
	/// </summary>
	internal class T_Pipeline_FilterHarmonicMean : DRAROVEL_PipelineOperationExtendedAbstract
	{
		/// <inheritdoc/>
		public override void Initialize()
		{
			// Base parameters are registered before the three harmonic-mean settings.
			base.Initialize();
			
			// The text value "1" here is the same as the fallback Execute passes for Band.
			defineParam( 
				"Band"                          ,
				DRAROVEL_PipelineParameterType.Int  ,
				1                               ,
				double.NaN                      ,
				false                           , 
				"1"                             ,
				""
			) ;
				
			// RGB and HSL are the listed choices, and HSL is both the default and the result for
			// any text other than RGB.
			defineParam( 
				"ColorSpace"                    ,
				DRAROVEL_PipelineParameterType.String,
				double.NaN                      ,
				double.NaN                      ,
				false                           , 
				"HSL"                           ,
				"!RGB|HSL"
			) ;
				
			// BlockSize is 3 unless it is overridden, matching the fallback in Execute.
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
			DRAROVEL_PixelFilterHarmonicMean   filter        ;
			DRAROVEL_LayerPixel               srcLayer      = null   ;
			DRAROVEL_LayerPixel               dstLayer      = null   ;
			string                         strVal        ;
			object                        obj           ;
			int                           intVal        ;
			int                           intVal2       ;
			DRAROVEL_PixelFilterColorSpace     colorSpace    ;

			// Resolves the source name through GetVar. The as cast turns a value that is not a
			// layer into null without logging anything.
			strVal = ParamAsString("Source") ;
			obj = Parent.GetVar( strVal ) ;
			if ( obj != null ) srcLayer = obj as DRAROVEL_LayerPixel ;
			else
			LogError( Format("Layer \"%s\" does not exists or is wrong type", new Object[] {strVal})) ;

			// The destination is resolved the same way. A missing variable is logged and leaves
			// dstLayer null.
			strVal = ParamAsString("Destination") ;
			obj = Parent.GetVar( strVal ) ;
			if ( obj != null ) dstLayer = obj as DRAROVEL_LayerPixel ;
			else
			LogError( Format("Layer \"%s\" does not exists or is wrong type", new Object[] {strVal})) ;

			
			intVal = ParamAsInt("Band", 1) ;
			
			strVal = ParamAsString("ColorSpace") ;
			// CompareText returning 0 against "RGB" selects RGB. Every other value, including
			// "HSL", selects HSL.
			if ( CompareText( strVal , "RGB" ) == 0 )
				  colorSpace = DRAROVEL_PixelFilterColorSpace.RGB ;
			else
				 colorSpace = DRAROVEL_PixelFilterColorSpace.HSL ;

			
			intVal2 = ParamAsInt("BlockSize", 3) ;
			
				
			filter = new DRAROVEL_PixelFilterHarmonicMean() ;
			// The try/finally keeps the release of the filter tied to every exit path, including
			// exceptions from Execute.
			try {
			filter.SourceLayer = srcLayer ;
			filter.DestinationLayer = dstLayer ;
			filter.Band = intVal ;
			filter.ColorSpace = colorSpace ;
			filter.BlockSize = intVal2 ;
			// The filter's busy notifications reach this operation's DoBusyEvent.
			filter.FOnBusy = DoBusyEvent;
			
			
			filter.Execute() ;
			}
			finally {
			obj = filter                    ;
			// FreeObject takes obj by ref. The cast copies its final value back into filter.
			FreeObject( ref obj             );
			filter	= (DRAROVEL_PixelFilterHarmonicMean)(obj)    ; }
			// Runs after the release, and only if the filter completed without an exception.
			base.Execute() ;
		}
		
		/// <inheritdoc/>
		public T_Pipeline_FilterHarmonicMean(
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
			// Returns the single static metaclass shared by every instance.
			return T_Pipeline_FilterHarmonicMean.MetaClass.Instance ;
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
			public override Type ActualType() { return typeof( T_Pipeline_FilterHarmonicMean ) ; }
			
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
				// Builds the operation by passing pipeline, name and line unchanged to the
				// constructor.
				return new T_Pipeline_FilterHarmonicMean( _pipeline, _name, _line) ;
			}
		}
	}
		
}
