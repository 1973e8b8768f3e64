/*
 * Creates a vector layer from pipeline parameters and publishes it. In Initialize, ShapeType and
 * DimensionType each list the names that Execute maps. Execute reads name, path, coordinate system
 * and extent, and turns the two type names into enum values. It creates the layer empty or through
 * GisCreateLayer, sets its name and CS, and builds it. It then optionally saves the layer, adds it
 * to Parent.GIS and stores it under the Result variable. MetaClass keeps one shared Instance whose
 * @new builds this type.
 */
using System ;
using System.IO ;
using LorlaRel.RTL ;

using LorlaRel.RTL;
using LorlaRel.RENNORIX.WPF;

namespace LorlaRel.RENNORIX
{
	    /// <summary>
		/// Create layer operation.
		/// </summary>
	    internal class T_Pipeline_LayerCreateVector   : DRAROVEL_PipelineOperationAbstract
    {

		#region public
	
			public const string PARAM_SHAPE_TYPE = "ShapeType" ;
			public const string PARAM_DIMENSION_TYPE = "DimensionType" ;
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
					return typeof( LorlaRel.RENNORIX.T_Pipeline_LayerCreateVector) ;
				}

				override public Object @new(
					DRAROVEL_Pipeline _pipeline,
					string _name,
					int _line
				) {
					return new T_Pipeline_LayerCreateVector( _pipeline, _name, _line ) ;
				}
			}
            #endregion

            #region Overwritten routines

            override public void Initialize() {
				defineParam( "Result",    DRAROVEL_PipelineParameterType.String, Double.NaN, Double.NaN, true,    "Layer", "" ) ;
				defineParam( "Name",      DRAROVEL_PipelineParameterType.String, Double.NaN, Double.NaN, false,    "", "" ) ;
				defineParam( "Path",      DRAROVEL_PipelineParameterType.String, Double.NaN, Double.NaN, false,    "c:\\path\\to\\layer.extension", "" ) ;
				defineParam( "CS",        DRAROVEL_PipelineParameterType.String, Double.NaN, Double.NaN, false,   "$cs1", "" ) ;
				defineParam( "Extent",    DRAROVEL_PipelineParameterType.String, Double.NaN, Double.NaN, false,   "$ext1", "" ) ;
				defineParam( PARAM_SHAPE_TYPE, DRAROVEL_PipelineParameterType.String, Double.NaN, Double.NaN, false, "Unknown", "!Unknown|Point|MultiPoint|Arc|Polygon" ) ;
				defineParam( PARAM_DIMENSION_TYPE, DRAROVEL_PipelineParameterType.String, Double.NaN, Double.NaN, false, "XY", "!Unknown|XY|XYZ|XYM|XYZM" ) ;
				defineParam( "Save",      DRAROVEL_PipelineParameterType.Boolean, Double.NaN, Double.NaN, false,    LorlaRel.RTL.__Global.BoolToStr( true, false ), "" ) ;
			}

			/// <summary>
			/// Perform.
			/// </summary>
			override public void Execute() {
				string      name       ;
				string      path       ;
				DRAROVEL_CSCoordinateSystem cs         ;
				DRAROVEL_Extent   extent     ;
				string      sMask      ;
				DRAROVEL_LayerVector layVector ;
				DRAROVEL_ShapeType shapeType  ;
				DRAROVEL_DimensionType dimType;

				name        = ParamAsString( "Name", "" ) ;
				path        = ParamAsString( "Path", "" ) ;
				// The second arguments are the fallback values: an unknown coordinate system, and
				// the GisNoWorld extent on the next line.
				cs          = ParamAsCS( "CS", (DRAROVEL_CSCoordinateSystem)LorlaRel.RENNORIX.__Global.CSUnknownCoordinateSystem()) ;
				extent      = ParamAsExtent( "Extent", LorlaRel.RENNORIX.__Global.GisNoWorld()) ;

				// Each name is tried in turn with CompareText, and a result of 0 counts as a
				// match. Any name outside the list, such as Line, yields Unknown, the same as the
				// declared default.
				sMask = ParamAsString( PARAM_SHAPE_TYPE ) ;
				if ( LorlaRel.RTL.__Global.CompareText( sMask, "Unknown" ) == 0 )
					shapeType = DRAROVEL_ShapeType.Unknown ;
				else if ( LorlaRel.RTL.__Global.CompareText( sMask, "Point" ) == 0 )
					shapeType = DRAROVEL_ShapeType.Point ;
				else if ( LorlaRel.RTL.__Global.CompareText( sMask, "MultiPoint" ) == 0 )
					shapeType = DRAROVEL_ShapeType.MultiPoint ;
				else if ( LorlaRel.RTL.__Global.CompareText( sMask, "Arc" ) == 0 )
					shapeType = DRAROVEL_ShapeType.Arc ;
				else if ( LorlaRel.RTL.__Global.CompareText( sMask, "Polygon" ) == 0 )
					shapeType = DRAROVEL_ShapeType.Polygon ;
				else
					shapeType = DRAROVEL_ShapeType.Unknown ;

				// Here the declared default is XY, yet an unmatched name falls through to Unknown
				// rather than XY. For example, XYZ maps to XYZ, but XZ gives Unknown.
				sMask = ParamAsString( PARAM_DIMENSION_TYPE ) ;
				if ( LorlaRel.RTL.__Global.CompareText( sMask, "Unknown" ) == 0 )
					dimType = DRAROVEL_DimensionType.Unknown ;
				else if ( LorlaRel.RTL.__Global.CompareText( sMask, "XY" ) == 0 )
					dimType = DRAROVEL_DimensionType.XY ;
				else if ( LorlaRel.RTL.__Global.CompareText( sMask, "XYZ" ) == 0 )
					dimType = DRAROVEL_DimensionType.XYZ ;
				else if ( LorlaRel.RTL.__Global.CompareText( sMask, "XYM" ) == 0 )
					dimType = DRAROVEL_DimensionType.XYM ;
				else if ( LorlaRel.RTL.__Global.CompareText( sMask, "XYZM" ) == 0 )
					dimType = DRAROVEL_DimensionType.XYZM ;
				else
					dimType = DRAROVEL_DimensionType.Unknown ;

				// An empty Path gives a bare DRAROVEL_LayerVector. Otherwise GisCreateLayer
				// chooses the layer from name and path, and the cast throws if it returns another
				// layer type.
				if ( LorlaRel.RTL.__Global.IsStringEmpty( path ) )
					layVector = new DRAROVEL_LayerVector() ;
				else
					layVector = (DRAROVEL_LayerVector )LorlaRel.RENNORIX.__Global.GisCreateLayer( name, path ) ;

				layVector.Name = name ;
				// Name and CS are assigned before Build, because Build receives only path, extent,
				// shape and dimension and no coordinate system.
				layVector.CS = cs ;
				layVector.Build( path, extent, shapeType, dimType ) ;

				// The fallback is true. The layer is written before it is added to Parent.GIS and
				// published.
				if ( ParamAsBool( "Save", true ) )
					layVector.SaveAll() ;

				Parent.GIS.Add( layVector ) ;
				// Result defaults to Layer here rather than a $-prefixed name. It is set last, so
				// later steps see a fully built layer.
				sMask = ParamAsString( "Result" ) ;
				Parent.SetVar( sMask, layVector ) ;
			}

			/// <summary>
			/// Returns the MetaClass of the object.
			/// </summary>
			/// <returns>
			/// MetaClass
			/// </returns>
			override public LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass() {
				return LorlaRel.RENNORIX.T_Pipeline_LayerCreateVector.MetaClass.Instance ;
			}

		#endregion


		#region Constructor

		public T_Pipeline_LayerCreateVector( DRAROVEL_Pipeline _pipeline, string _name, int _line )
			: base( _pipeline, _name, _line )
		{ }

		#endregion

	}

}
