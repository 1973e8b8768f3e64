/*
 * Creates raster layers as pipeline operations. An abstract base reads the parameters, builds a
 * DRAROVEL_LayerPixel, saves it if asked, adds it to Parent.GIS and stores it under the Result
 * variable. The two subclasses differ only in the IsGrid value passed to Build: true for the grid
 * operation and false for the image one. The size comes from either Width and Height or PixelSize,
 * and Width or Height may instead name a variable holding a pixel layer whose bitmap size is
 * copied. The base MetaClass cannot construct an instance, so each subclass's MetaClass supplies
 * @new.
 */
using System;

namespace Internal
{
	/// <summary>
	/// Subclasses supply only IsGrid; the parameters and Execute are shared.
	/// </summary>
	internal abstract class T_PipelinePixelCreate : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract
	{
		public const string PARAM_WIDTH = "Width"  ;
		public const string PARAM_HEIGHT = "Height"  ;
		public const string PARAM_PIXELSIZE = "PixelSize"  ;
		public const int DEFAULT_WIDTH = 1024 ;
		public const int DEFAULT_HEIGHT = 0 ;
		public const double DEFAULT_PIXELSIZE = 0 ;
		
		protected internal abstract bool IsGrid () ;

		public override void Initialize()
		{
			T_PipelinePixelCreate __self 	= this ;
			__self.defineParam ( "Result", LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.String   , double.NaN , double.NaN , true , "$layer1", "") ;
			__self.defineParam ( "Name", LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.String   , double.NaN , double.NaN , false , "", "") ;
			__self.defineParam ( "Path", LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.String   , double.NaN , double.NaN , false , "c:\\path\\to\\layer.extension", "") ;
			__self.defineParam ( "CS", LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.String   , double.NaN , double.NaN , false , "$cs1", "") ;
			__self.defineParam ( "Extent", LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.String   , double.NaN , double.NaN , false , "$ext1", "") ;
			// Width and Height are the only parameters here given 64 and 80000 in the two numeric
			// slots where the others pass double.NaN; their defaults are the constants turned into
			// strings.
			__self.defineParam ( PARAM_WIDTH, LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.Int   , 64, 80000 , false ,  LorlaRel.RTL.__Global.IntToStr ( DEFAULT_WIDTH ) , "") ;
			__self.defineParam ( PARAM_HEIGHT, LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.Int   , 64, 80000 , false , LorlaRel.RTL.__Global.IntToStr ( DEFAULT_HEIGHT ) , "") ;
			__self.defineParam ( PARAM_PIXELSIZE, LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.Float   , double.NaN , double.NaN , false , LorlaRel.RTL.__Global.DotFloatToStr ( DEFAULT_PIXELSIZE ) , "") ;
			__self.defineParam ( "Save", LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.Boolean   , double.NaN , double.NaN , false , LorlaRel.RTL.__Global.BoolToStr ( true,false ) , "") ;
			
		}

		public override void Execute()
		{
		String
			name	;
		String
			path	;
		int
			w	;
		int
			h	;
		double
			psize	;
		bool
			save	;
		String
			result	;
		LorlaRel.RENNORIX.DRAROVEL_CSCoordinateSystem
			cs	;
		LorlaRel.RENNORIX.DRAROVEL_Extent
			ext	;
		LorlaRel.RENNORIX.DRAROVEL_LayerPixel
			l	;
		Object
			o	;
		String
			param	;
		T_PipelinePixelCreate __self 	= this ;
			name 	= __self.ParamAsString ( "Name", "" ) ;
			path 	= __self.ParamAsString ( "Path", "" ) ;
			cs 	= __self.ParamAsCS ( "CS", (LorlaRel.RENNORIX.DRAROVEL_CSCoordinateSystem )LorlaRel.RENNORIX.__Global.CSUnknownCoordinateSystem (  ) ) ;
			
			ext 	= __self.ParamAsExtent ( "Extent", LorlaRel.RENNORIX.__Global.GisNoWorld (  ) ) ;
			
			param 	= __self.ParamAsString ( PARAM_WIDTH ) ;
			// Width is first read as text and looked up as a variable: if it names a
			// DRAROVEL_LayerPixel with a BitWidth of 2048, w becomes 2048; otherwise the text is
			// parsed by ParamAsInt, falling back to DEFAULT_WIDTH of 1024.
			o 	= __self.Parent .GetVar ( param ) ;
			if ( o is LorlaRel.RENNORIX.DRAROVEL_LayerPixel   )
			{
				w 	= ( o as LorlaRel.RENNORIX.DRAROVEL_LayerPixel   ).BitWidth ;
			}
			else
			{
				w 	= __self.ParamAsInt ( PARAM_WIDTH , DEFAULT_WIDTH) ;
			}
			
			param 	= __self.ParamAsString ( PARAM_HEIGHT ) ;
			// Height follows the same rule, using BitHeight and DEFAULT_HEIGHT.
			o 	= __self.Parent .GetVar ( param ) ;
			if ( o is LorlaRel.RENNORIX.DRAROVEL_LayerPixel   )
			{
				h 	= ( o as LorlaRel.RENNORIX.DRAROVEL_LayerPixel   ).BitHeight ;
			}
			else
			{
				h 	= __self.ParamAsInt ( PARAM_HEIGHT , DEFAULT_HEIGHT) ;
			}
			
			psize 	= __self.ParamAsFloat ( PARAM_PIXELSIZE, DEFAULT_PIXELSIZE ) ;
			// An empty Path gives a layer that is not tied to a file. Otherwise the layer is
			// created from the path, and the cast throws InvalidCastException if that path opens a
			// layer that is not a DRAROVEL_LayerPixel.
			if ( LorlaRel.RTL.__Global.IsStringEmpty ( path )   )
			{
				l 	= new LorlaRel.RENNORIX.DRAROVEL_LayerPixel (  ) ;
			}
			else
			{
				l 	= (LorlaRel.RENNORIX.DRAROVEL_LayerPixel  )(LorlaRel.RENNORIX.__Global.GisCreateLayer ( ( name)  , path ) )  ;
			}
			
			l.Name  = name ;
			// A PixelSize of 0, the default, selects the Build overload that takes w and h; any
			// other value, such as 2.5, selects the overload that takes psize, and w and h are not
			// passed.
			if ( LorlaRel.RENNORIX.__Global.GisIsSameValue ( psize , 0d  ) )
			{
				l.Build ( path , IsGrid() , cs , ext , w , h , l.DefaultSubFormat  ) ;
			}
			else
			{
				l.Build ( path , IsGrid() , cs , ext , psize , l.DefaultSubFormat  ) ;
			}
			
			// GridShadow is switched off after Build, for both grid and image layers.
			l.Params .Pixel .GridShadow  = false ;
			// Save defaults to true, so the layer is saved unless the parameter turns this off;
			// saving happens before the layer is added to GIS.
			save 	= __self.ParamAsBool ( "Save", true ) ;
			if ( save )
			{
				l.SaveAll ( ) ;
			}
			
			__self.Parent .GIS .Add ( l ) ;
			result 	= __self.ParamAsString ( "Result" ) ;
			__self.Parent .SetVar ( result  , l ) ;
		}

		public override LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass ()
		{
			return MetaClass .Instance ;
		}
		
		protected internal T_PipelinePixelCreate ( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, string _name, int _line )
			: base ( _pipeline,_name,_line )
		{
		}

		
		public new class MetaClass : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass
		{
			public static readonly T_PipelinePixelCreate.MetaClass Instance = new   T_PipelinePixelCreate.MetaClass()    ;
			protected internal MetaClass () {}

			static MetaClass ()
			{
			}

			public override System.Type  ActualType ()
			{
				return typeof( T_PipelinePixelCreate ) ;
			}
			
			public override Object @new ( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, string _name, int _line )
			{
				// The base is abstract, so this factory cannot build an operation; only the
				// subclass MetaClasses create instances.
				throw new System.Exception ( "abstract method" ) ;
			}
		} // end of T_PipelinePixelCreate.MetaClass

	} // end of class T_PipelinePixelCreate
	
	internal class T_PipelineGridCreate : T_PipelinePixelCreate
	{
		public const bool IS_GRID = true ;
		
		protected internal override bool IsGrid ()
		{
			bool __result = IS_GRID ;
			return __result;
		}

		public override LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass ()
		{
			return MetaClass .Instance ;
		}
		
		public T_PipelineGridCreate ( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, string _name, int _line ) : base ( _pipeline, _name, _line){}

		
		public new class MetaClass : T_PipelinePixelCreate.MetaClass
		{
			public static readonly new T_PipelineGridCreate.MetaClass Instance = new   T_PipelineGridCreate.MetaClass()    ;
			protected internal MetaClass () {}

			static MetaClass ()
			{
			}

			public override System.Type  ActualType ()
			{
				return typeof( T_PipelineGridCreate ) ;
			}
			
			public override Object @new ( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, string _name, int _line )
			{
				return new T_PipelineGridCreate ( _pipeline, _name, _line ) ;
			}
		} // end of T_PipelineGridCreate.MetaClass

	} // end of class T_PipelineGridCreate
	
	internal class T_PipelineImageCreate : T_PipelinePixelCreate
	{
		public const bool IS_GRID = false ;
		
		protected internal override bool IsGrid ()
		{
			bool __result = IS_GRID ;
			return __result;
		}

		public override LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass ()
		{
			return MetaClass .Instance ;
		}
		
		public T_PipelineImageCreate ( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, string _name, int _line ) : base ( _pipeline, _name, _line){}

		
		public new class MetaClass : T_PipelinePixelCreate.MetaClass
		{
			public static readonly new T_PipelineImageCreate.MetaClass Instance = new   T_PipelineImageCreate.MetaClass()    ;
			protected internal MetaClass () {}

			static MetaClass ()
			{
			}

			public override System.Type  ActualType ()
			{
				return typeof( T_PipelineImageCreate ) ;
			}
			
			public override Object @new ( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, string _name, int _line )
			{
				return new T_PipelineImageCreate ( _pipeline, _name, _line ) ;
			}
		} // end of T_PipelineImageCreate.MetaClass

	} // end of class T_PipelineImageCreate
}
