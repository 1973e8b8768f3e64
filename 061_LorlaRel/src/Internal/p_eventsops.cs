/*
 * Implements pipeline operations that act on the parent pipeline's GIS object and its named
 * variables: closing and redrawing the map, zooming, and opening, looking up, saving and deleting
 * layers. Each class overrides Initialize to declare its parameters with defineParam, and Execute
 * reads them back through ParamAsString. Layers pass between operations as values stored under
 * variable names with SetVar and read with GetVar. Several operations accept either a variable
 * that holds a DRAROVEL_Layer or a plain layer name, and they try the variable first. Each nested
 * MetaClass exposes a singleton Instance whose @new builds the operation from a pipeline, a name
 * and a line number.
 */
using System;

namespace Internal
{
	/// <summary>
	/// Clears every pipeline variable that holds a DRAROVEL_Layer, then closes Parent.GIS; it
	/// declares no parameters.
	/// </summary>
	internal class T_PipelineMapClose : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract
	{
		public override void Initialize()
		{
		}

		public override void Execute()
		{
			T_PipelineMapClose __self 	= this ;
		int
			i	;
			// Set to null before the try, so the finally block always has a defined value to hand
			// to FreeObject, even if the constructor throws.
			LorlaRel.RTL.TStringList   names 	= null ;
			try
			{
				names 	= new LorlaRel.RTL.TStringList ( )  ;
				
				{
					// Keys are collected in this first pass and cleared in a second one, so SetVar
					// is never called while Variables is being enumerated.
					LorlaRel.RTL.TDictionary<String, Object > __d2 = __self.Parent .Variables ;
					if (__d2 != null)
                    {
						foreach(var __d3 in __d2 )
						{
							String k = __d3.Key ;
							Object v = __d3.Value ;
							if ( v is LorlaRel.RENNORIX.DRAROVEL_Layer   )
							{
								names.Add ( k   ) ;
							}
							
						}
					}
				}
				
				// With no layer variables, Count is 0 and __stop4 is -1, so the guard 0 <= -1
				// fails and the body never runs; with three names, i takes 0, 1 and 2 and the loop
				// stops when it reaches 3.
				int __stop4 = ( names.Count - 1 ) ;
				i = 0 ;
				if ( ( i <= __stop4 )) do
				{
					// Setting the value to null drops the variable's reference to the layer;
					// variables holding any other kind of value are left as they are.
					__self.Parent .SetVar ( names[ i ]  , null ) ;
					i = i + 1 ;
				}
				while ( i != __stop4 + 1 ) ;
				
				// Runs only after the layer variables are cleared; if an exception escapes
				// earlier, Close is skipped but the finally still frees the list.
				__self.Parent .GIS .Close ( ) ;
			}
			finally
			{
				Object __o_name0 = names ; LorlaRel.RTL.__Global.FreeObject ( ref __o_name0 ) ; names 	= (LorlaRel.RTL.TStringList)__o_name0 ;
			}
		}

		public override LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass ()
		{
			return MetaClass .Instance ;
		}
		
		public T_PipelineMapClose ( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, string _name, int _line )
			: base ( _pipeline,_name,_line )
		{
		}

		
		public new class MetaClass : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass
		{
			public static readonly T_PipelineMapClose.MetaClass Instance = new   T_PipelineMapClose.MetaClass()    ;
			protected internal MetaClass () {}

			static MetaClass ()
			{
			}

			public override System.Type  ActualType ()
			{
				return typeof( T_PipelineMapClose ) ;
			}
			
			public override Object @new ( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, string _name, int _line )
			{
				return new T_PipelineMapClose ( _pipeline, _name, _line ) ;
			}
		} // end of T_PipelineMapClose.MetaClass

	} // end of class T_PipelineMapClose
	
	/// <summary>
	/// Asks Parent.GIS to invalidate the whole map; it declares no parameters.
	/// </summary>
	internal class T_PipelineMapInvalidate : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract
	{
		public override void Initialize()
		{
		}

		public override void Execute()
		{
			T_PipelineMapInvalidate __self 	= this ;
			__self.Parent .GIS .InvalidateWholeMap ( ) ;
			
		}

		public override LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass ()
		{
			return MetaClass .Instance ;
		}
		
		public T_PipelineMapInvalidate ( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, string _name, int _line )
			: base ( _pipeline,_name,_line )
		{
		}

		
		public new class MetaClass : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass
		{
			public static readonly T_PipelineMapInvalidate.MetaClass Instance = new   T_PipelineMapInvalidate.MetaClass()    ;
			protected internal MetaClass () {}

			static MetaClass ()
			{
			}

			public override System.Type  ActualType ()
			{
				return typeof( T_PipelineMapInvalidate ) ;
			}
			
			public override Object @new ( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, string _name, int _line )
			{
				return new T_PipelineMapInvalidate ( _pipeline, _name, _line ) ;
			}
		} // end of T_PipelineMapInvalidate.MetaClass

	} // end of class T_PipelineMapInvalidate
	
	/// <summary>
	/// Calls FullExtent on Parent.GIS; it declares no parameters.
	/// </summary>
	internal class T_PipelineMapFullExtent : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract
	{
		public override void Initialize()
		{
		}

		public override void Execute()
		{
			T_PipelineMapFullExtent __self 	= this ;
			__self.Parent .GIS .FullExtent ( ) ;
			
		}

		public override LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass ()
		{
			return MetaClass .Instance ;
		}
		
		public T_PipelineMapFullExtent ( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, string _name, int _line )
			: base ( _pipeline,_name,_line )
		{
		}

		
		public new class MetaClass : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass
		{
			public static readonly T_PipelineMapFullExtent.MetaClass Instance = new   T_PipelineMapFullExtent.MetaClass()    ;
			protected internal MetaClass () {}

			static MetaClass ()
			{
			}

			public override System.Type  ActualType ()
			{
				return typeof( T_PipelineMapFullExtent ) ;
			}
			
			public override Object @new ( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, string _name, int _line )
			{
				return new T_PipelineMapFullExtent ( _pipeline, _name, _line ) ;
			}
		} // end of T_PipelineMapFullExtent.MetaClass

	} // end of class T_PipelineMapFullExtent
	
	/// <summary>
	/// Sets the visible extent of Parent.GIS to the Extent of a layer held in a pipeline variable.
	/// </summary>
	internal class T_PipelineMapZoomToLayer : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract
	{
		public override void Initialize()
		{
			T_PipelineMapZoomToLayer __self 	= this ;
			__self.defineParam ( "Layer", LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.String   , double.NaN , double.NaN , true , "$layer1", "") ;
			
		}

		public override void Execute()
		{
		String
			name	;
			Object
			o	;
			T_PipelineMapZoomToLayer __self 	= this ;
			name 	= __self.ParamAsString ( "Layer" ) ;
			
			// The Layer parameter is used as a variable name, such as the default "$layer1"; if
			// that variable holds nothing or something other than a DRAROVEL_Layer, the operation
			// does nothing.
			o 	= __self.Parent .GetVar ( name ) ;
			if ( o is LorlaRel.RENNORIX.DRAROVEL_Layer   )
			{
				__self.Parent .GIS .VisibleExtent  = ( o as LorlaRel.RENNORIX.DRAROVEL_Layer   ).Extent ;
			}
			
		}

		public override LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass ()
		{
			return MetaClass .Instance ;
		}
		
		public T_PipelineMapZoomToLayer ( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, string _name, int _line )
			: base ( _pipeline,_name,_line )
		{
		}

		
		public new class MetaClass : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass
		{
			public static readonly T_PipelineMapZoomToLayer.MetaClass Instance = new   T_PipelineMapZoomToLayer.MetaClass()    ;
			protected internal MetaClass () {}

			static MetaClass ()
			{
			}

			public override System.Type  ActualType ()
			{
				return typeof( T_PipelineMapZoomToLayer ) ;
			}
			
			public override Object @new ( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, string _name, int _line )
			{
				return new T_PipelineMapZoomToLayer ( _pipeline, _name, _line ) ;
			}
		} // end of T_PipelineMapZoomToLayer.MetaClass

	} // end of class T_PipelineMapZoomToLayer
	
	/// <summary>
	/// Creates a layer from a path, adds it to Parent.GIS and stores it in the variable named by
	/// the Result parameter.
	/// </summary>
	internal class T_PipelineLayerOpen : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract
	{
		public override void Initialize()
		{
			T_PipelineLayerOpen __self 	= this ;
			__self.defineParam ( "Result", LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.String   , double.NaN , double.NaN , true , "$layer1", "") ;
			__self.defineParam ( "Name", LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.String   , double.NaN , double.NaN , false , "", "") ;
			__self.defineParam ( "Path", LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.String   , double.NaN , double.NaN , true , "c:\\path\\to\\layer.extension", "") ;
			
		}

		public override void Execute()
		{
		String
			path	;
		String
			name	;
		LorlaRel.RENNORIX.DRAROVEL_Layer
			l	;
		String
			result	;
			T_PipelineLayerOpen __self 	= this ;
			path 	= __self.ParamAsString ( "Path" ) ;
			// Name falls back to an empty string when it is not given, and it is passed with the
			// path to GisCreateLayer.
			name 	= __self.ParamAsString ( "Name", "" ) ;
			l 	= LorlaRel.RENNORIX.__Global.GisCreateLayer ( ( name)  , path )  ;
			
			// The layer is added to GIS before it is stored under Result, so the variable refers
			// to the same object that GIS holds.
			__self.Parent .GIS .Add ( l ) ;
			result 	= __self.ParamAsString ( "Result" ) ;
			// Any existing variable with the Result name is overwritten by the new layer.
			__self.Parent .SetVar ( result  , l ) ;
		}

		public override LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass ()
		{
			return MetaClass .Instance ;
		}
		
		public T_PipelineLayerOpen ( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, string _name, int _line )
			: base ( _pipeline,_name,_line )
		{
		}

		
		public new class MetaClass : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass
		{
			public static readonly T_PipelineLayerOpen.MetaClass Instance = new   T_PipelineLayerOpen.MetaClass()    ;
			protected internal MetaClass () {}

			static MetaClass ()
			{
			}

			public override System.Type  ActualType ()
			{
				return typeof( T_PipelineLayerOpen ) ;
			}
			
			public override Object @new ( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, string _name, int _line )
			{
				return new T_PipelineLayerOpen ( _pipeline, _name, _line ) ;
			}
		} // end of T_PipelineLayerOpen.MetaClass

	} // end of class T_PipelineLayerOpen
	
	/// <summary>
	/// Removes a layer from Parent.GIS after clearing every pipeline variable that refers to a
	/// layer of the same name; it ends with a whole-map invalidation in every case.
	/// </summary>
	internal class T_PipelineLayerDelete : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract
	{
		public override void Initialize()
		{
			T_PipelineLayerDelete __self 	= this ;
			__self.defineParam ( "Layer", LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.String   , double.NaN , double.NaN , true , "$layer1", "") ;
			
		}

		public override void Execute()
		{
		String
			name	;
		Object
			o	;
		LorlaRel.RTL.TList<string>
			lst	;
			T_PipelineLayerDelete __self 	= this ;
			// Layer may name a variable or a layer: if the variable holds a DRAROVEL_Layer, that
			// layer's Name is used; otherwise the parameter text itself is taken as the layer
			// name.
			name 	= __self.ParamAsString ( "Layer" ) ;
			
			o 	= __self.Parent .GetVar ( name ) ;
			if ( o is LorlaRel.RENNORIX.DRAROVEL_Layer   )
			{
				name 	= ( o as LorlaRel.RENNORIX.DRAROVEL_Layer   ).Name ;
			}
			
			// When GIS returns nothing for that name, no variable is cleared and nothing is
			// deleted, but the map is still invalidated below.
			if ( __self.Parent .GIS .Get ( name ) != null   )
			{
				lst 	= new LorlaRel.RTL.TList<string> ( )  ;
				try
				{
					{
						// Matching is by layer Name, so this collects every variable holding a
						// layer with that name, not only the one named in the parameter.
						LorlaRel.RTL.TDictionary<String, Object > __d5 = __self.Parent .Variables ;
						if (__d5 != null)
                        {
							foreach(var __d6 in __d5 )
							{
								String s_ = __d6.Key ;
								Object v = __d6.Value ;
								if ( ( v is LorlaRel.RENNORIX.DRAROVEL_Layer   ) && ( ( v as LorlaRel.RENNORIX.DRAROVEL_Layer   ).Name == name ) )
								{
									lst.Add ( s_  ) ;
								}
								
							}
						}
					}
					
					if ( lst != null   )
					{
						foreach(var d in lst )
						{
							// Variables are cleared only after the enumeration above has finished,
							// so Variables does not change during that foreach.
							__self.Parent .SetVar ( d  , null ) ;
							
						}
					}
					
				}
				finally
				{
					Object __o_name0 = lst ; LorlaRel.RTL.__Global.FreeObject ( ref __o_name0 ) ; lst 	= (LorlaRel.RTL.TList<string>)__o_name0 ;
				}
				// Delete runs after the list is freed and after every matching variable has been
				// set to null.
				__self.Parent .GIS .Delete ( name ) ;
				
			}
			
			__self.Parent .GIS .InvalidateWholeMap ( ) ;
			
		}

		public override LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass ()
		{
			return MetaClass .Instance ;
		}
		
		public T_PipelineLayerDelete ( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, string _name, int _line )
			: base ( _pipeline,_name,_line )
		{
		}

		
		public new class MetaClass : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass
		{
			public static readonly T_PipelineLayerDelete.MetaClass Instance = new   T_PipelineLayerDelete.MetaClass()    ;
			protected internal MetaClass () {}

			static MetaClass ()
			{
			}

			public override System.Type  ActualType ()
			{
				return typeof( T_PipelineLayerDelete ) ;
			}
			
			public override Object @new ( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, string _name, int _line )
			{
				return new T_PipelineLayerDelete ( _pipeline, _name, _line ) ;
			}
		} // end of T_PipelineLayerDelete.MetaClass

	} // end of class T_PipelineLayerDelete
	
	/// <summary>
	/// Looks up a layer in Parent.GIS by name and stores it in the variable named by the Result
	/// parameter.
	/// </summary>
	internal class T_PipelineLayerGet : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract
	{
		public override void Initialize()
		{
			T_PipelineLayerGet __self 	= this ;
			__self.defineParam ( "Result", LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.String   , double.NaN , double.NaN , true , "$layer1", "") ;
			__self.defineParam ( "Name", LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.String   , double.NaN , double.NaN , true , "", "") ;
			
		}

		public override void Execute()
		{
		String
			name	;
		String
			result	;
		Object
			o	;
		LorlaRel.RENNORIX.DRAROVEL_Layer
			l	;
			T_PipelineLayerGet __self 	= this ;
			name 	= __self.ParamAsString ( "Name" ) ;
			
			// As in deletion, if the Name parameter names a variable that holds a DRAROVEL_Layer,
			// that layer's Name is used for the lookup; otherwise the parameter text is used as
			// given.
			o 	= __self.Parent .GetVar ( name ) ;
			if ( o is LorlaRel.RENNORIX.DRAROVEL_Layer   )
			{
				name 	= ( o as LorlaRel.RENNORIX.DRAROVEL_Layer   ).Name ;
			}
			
			// If Get returns null or an object that is not a DRAROVEL_Layer, the as-cast gives
			// null, and the Result variable is then set to null.
			l 	= (__self.Parent .GIS .Get ( name )  as LorlaRel.RENNORIX.DRAROVEL_Layer  )  ;
			
			result 	= __self.ParamAsString ( "Result" ) ;
			__self.Parent .SetVar ( result  , l ) ;
		}

		public override LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass ()
		{
			return MetaClass .Instance ;
		}
		
		public T_PipelineLayerGet ( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, string _name, int _line )
			: base ( _pipeline,_name,_line )
		{
		}

		
		public new class MetaClass : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass
		{
			public static readonly T_PipelineLayerGet.MetaClass Instance = new   T_PipelineLayerGet.MetaClass()    ;
			protected internal MetaClass () {}

			static MetaClass ()
			{
			}

			public override System.Type  ActualType ()
			{
				return typeof( T_PipelineLayerGet ) ;
			}
			
			public override Object @new ( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, string _name, int _line )
			{
				return new T_PipelineLayerGet ( _pipeline, _name, _line ) ;
			}
		} // end of T_PipelineLayerGet.MetaClass

	} // end of class T_PipelineLayerGet
	
	/// <summary>
	/// Calls SaveAll on the layer held in the variable named by the Layer parameter.
	/// </summary>
	internal class T_PipelineLayerSave : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract
	{
		public override void Initialize()
		{
			T_PipelineLayerSave __self 	= this ;
			__self.defineParam ( "Layer", LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.String   , double.NaN , double.NaN , true , "", "") ;
			
		}

		public override void Execute()
		{
		String
			name	;
		Object
			o	;
			T_PipelineLayerSave __self 	= this ;
			name 	= __self.ParamAsString ( "Layer" ) ;
			
			o 	= __self.Parent .GetVar ( name ) ;
			// There is no fallback to a plain layer name here: a missing variable or a value that
			// is not a layer means nothing is saved.
			if ( o is LorlaRel.RENNORIX.DRAROVEL_Layer   )
			{
				( o as LorlaRel.RENNORIX.DRAROVEL_Layer   ).SaveAll ( ) ;
			}
			
		}

		public override LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass ()
		{
			return MetaClass .Instance ;
		}
		
		public T_PipelineLayerSave ( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, string _name, int _line )
			: base ( _pipeline,_name,_line )
		{
		}

		
		public new class MetaClass : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass
		{
			public static readonly T_PipelineLayerSave.MetaClass Instance = new   T_PipelineLayerSave.MetaClass()    ;
			protected internal MetaClass () {}

			static MetaClass ()
			{
			}

			public override System.Type  ActualType ()
			{
				return typeof( T_PipelineLayerSave ) ;
			}
			
			public override Object @new ( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, string _name, int _line )
			{
				return new T_PipelineLayerSave ( _pipeline, _name, _line ) ;
			}
		} // end of T_PipelineLayerSave.MetaClass

	} // end of class T_PipelineLayerSave
}
