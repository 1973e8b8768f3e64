/*
 * Shared logic for operations that create a pixel layer, build it, optionally save it and publish
 * it. Execute reads the parameters declared in Initialize and creates the layer either empty or
 * through GisCreateLayer. It builds the layer from either a bitmap size or a pixel size, adds it
 * to Parent.GIS and stores it in the pipeline variable named by Result. Subclasses only supply
 * isGrid, which Execute forwards to Build.
 */
using System ;
using System.IO ;
using LorlaRel.RTL ;

using LorlaRel.RTL;
using LorlaRel.RENNORIX.WPF;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// Base class for PixelLayer operations.
	/// </summary>
	internal abstract class T_Pipeline_LayerCreatePixelAbstract   : DRAROVEL_PipelineOperationAbstract
    {
	#region public

		public const string PARAM_WIDTH  = "Width" ;
		public const string PARAM_HEIGHT = "Height" ;
		public const string PARAM_PIXELSIZE = "PixelSize" ;
	
		public const int DEFAULT_WIDTH  = 1024 ;
		public const int DEFAULT_HEIGHT = 0 ;
		public const double DEFAULT_PIXELSIZE = 0.0 ;
	
		#endregion public

			#region MetaClass

            public new class MetaClass : DRAROVEL_PipelineOperationAbstract.MetaClass
			{
				public static readonly MetaClass Instance ;
				static MetaClass( ) {
					Instance = new MetaClass() ;
				}

				protected internal MetaClass() { }
				override public System.Type ActualType() {
					return typeof( LorlaRel.RENNORIX.T_Pipeline_LayerCreatePixelAbstract) ;
				}

				override public Object @new(
					DRAROVEL_Pipeline _pipeline,
					string _name,
					int _line
				) {
					// This class is abstract and cannot be constructed, so its factory throws;
					// each concrete subclass's MetaClass overrides @new with a real constructor
					// call.
					throw new Exception( "abstract method" ) ;
				}
			}
            #endregion
	

        #region Overwritten routines
			protected internal abstract bool isGrid() ;
		
			override public void Initialize() {
				defineParam( "Result",   DRAROVEL_PipelineParameterType.String, Double.NaN, Double.NaN, true,    "$layer1", "" ) ;
				defineParam( "Name",     DRAROVEL_PipelineParameterType.String, Double.NaN, Double.NaN, false,    "", "" ) ;
				defineParam( "Path",     DRAROVEL_PipelineParameterType.String, Double.NaN, Double.NaN, false,    "c:\\path\\to\\layer.extension", "" ) ;
				defineParam( "CS",       DRAROVEL_PipelineParameterType.String, Double.NaN, Double.NaN, false,    "$cs1", "" ) ;
				defineParam( "Extent",   DRAROVEL_PipelineParameterType.String, Double.NaN, Double.NaN, false,   "$ext1", "" ) ;
				defineParam( PARAM_WIDTH,      DRAROVEL_PipelineParameterType.Int,    64, 80000,   false,   LorlaRel.RTL.__Global.IntToStr( DEFAULT_WIDTH), "" ) ;
				defineParam( PARAM_HEIGHT,     DRAROVEL_PipelineParameterType.Int,    64, 80000,   false,   LorlaRel.RTL.__Global.IntToStr( DEFAULT_HEIGHT), "" ) ;
				defineParam( PARAM_PIXELSIZE,  DRAROVEL_PipelineParameterType.Float, Double.NaN, Double.NaN,   false,   LorlaRel.RTL.__Global.DotFloatToStr( DEFAULT_PIXELSIZE ), "" ) ;
				defineParam( "Save",     DRAROVEL_PipelineParameterType.Boolean, Double.NaN, Double.NaN, false,    LorlaRel.RTL.__Global.BoolToStr( true, false ), "" ) ;
			}

			/// <summary>
			/// Perform.
			/// </summary>
			override public void Execute() {
				int    bmpWidth       ;
				int    bmpHeight      ;
				string name           ;
				string path           ;
				double pixelSize      ;
				DRAROVEL_CSCoordinateSystem cs ;
				DRAROVEL_Extent   extent     ;
				string       sMask      ;
				object obj            ;
				DRAROVEL_LayerPixel layPixel ;

				name     = ParamAsString( "Name", "" ) ;
				path     = ParamAsString( "Path", "" ) ;
				cs       = ParamAsCS( "CS", (DRAROVEL_CSCoordinateSystem)LorlaRel.RENNORIX.__Global.CSUnknownCoordinateSystem()) ;
				extent   = ParamAsExtent( "Extent", LorlaRel.RENNORIX.__Global.GisNoWorld()) ;

				// The Width text is first looked up as a pipeline variable. If it names a
				// DRAROVEL_LayerPixel, that layer's BitWidth is copied, so a new layer can match
				// an existing one. Otherwise the text is read as an integer, with 1024 as the
				// fallback.
				sMask   = ParamAsString( PARAM_WIDTH ) ;
				obj = Parent.GetVar( sMask ) ;
				if ( obj is DRAROVEL_LayerPixel )
					bmpWidth  = ( obj as DRAROVEL_LayerPixel ).BitWidth ;
				else
					bmpWidth  = ParamAsInt( PARAM_WIDTH, DEFAULT_WIDTH ) ;

				// Height is resolved the same way: BitHeight comes from a named pixel layer,
				// otherwise the integer value is used, with 0 as the fallback.
				sMask   = ParamAsString( PARAM_HEIGHT ) ;
				obj = Parent.GetVar( sMask ) ;
				if ( obj is DRAROVEL_LayerPixel )
					bmpHeight = ( obj as DRAROVEL_LayerPixel ).BitHeight ;
				else
					bmpHeight = ParamAsInt( PARAM_HEIGHT, DEFAULT_HEIGHT ) ;

				pixelSize = ParamAsFloat( PARAM_PIXELSIZE, DEFAULT_PIXELSIZE ) ;

				// An empty Path gives a bare DRAROVEL_LayerPixel. Otherwise GisCreateLayer picks
				// the layer from name and path, and the explicit cast throws if it returns another
				// layer type.
				if ( LorlaRel.RTL.__Global.IsStringEmpty( path ) )
					layPixel = new DRAROVEL_LayerPixel() ;
				else
					layPixel = (DRAROVEL_LayerPixel )LorlaRel.RENNORIX.__Global.GisCreateLayer( name, path ) ;

				layPixel.Name = name ;
				// A pixel size within 1e-12 of zero selects sizing by bitmap width and height. For
				// example, the default 0.0 with Width 1024 uses the first Build, while PixelSize
				// 2.5 uses the second, which receives neither size.
				if ( LorlaRel.RTL.__Global.SameValue( pixelSize, 0.0, 1e-12 ) )
					layPixel.Build( path, isGrid(), cs, extent, bmpWidth, bmpHeight, layPixel.DefaultSubFormat ) ;
				else
					layPixel.Build( path, isGrid(), cs, extent, pixelSize, layPixel.DefaultSubFormat );

				layPixel.Params.Pixel.GridShadow = false ;

				// The fallback is true. Saving happens before the layer is added to Parent.GIS and
				// published.
				if ( ParamAsBool( "Save", true ) )
					layPixel.SaveAll() ;

				Parent.GIS.Add( layPixel ) ;
				// The Result variable is set last, so later steps such as the save or add-field
				// operations find the finished layer under that name, $layer1 by default.
				sMask = ParamAsString( "Result" ) ;
				Parent.SetVar( sMask, layPixel ) ;
			}

			/// <summary>
			/// Returns the MetaClass of the object.
			/// </summary>
			/// <returns>
			/// MetaClass
			/// </returns>
			override public LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass() {
				return LorlaRel.RENNORIX.T_Pipeline_LayerCreatePixelAbstract.MetaClass.Instance ;
			}
		#endregion


		#region Constructor

		protected internal T_Pipeline_LayerCreatePixelAbstract( DRAROVEL_Pipeline _pipeline, string _name, int _line )
			: base( _pipeline, _name, _line )
		{ }

		#endregion

	}

}
