/*
 * Grids a vector point cloud into a pixel layer. Initialize declares the field, assignment,
 * coordinate, default-value, exponent and window-size parameters with textual defaults. Execute
 * reads them and maps each text choice onto an enum through chains of CompareText tests. It copies
 * everything into a DRAROVEL_PointCloudToGrid and calls Generate over the full source and
 * destination extents. The generator is freed in finally, and base.Execute runs only after
 * Generate returns. Numeric fallbacks come from T_INTERPOLATION and equal the declared defaults.
 */
using System;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	internal class T_Pipeline_PointCloudToGrid : DRAROVEL_PipelineOperationExtendedAbstract
	{
		public const String PARAM_ASSIGNMENT         = "Assignment" ;
		public const String PARAM_COORDINATE         = "Coordinate" ;
		public const String PARAM_DEFVAL             = "DefaultValue" ;
		public const String PARAM_DEFVAL_FORMULA     = "DefaultValueFormula" ;
		public const String PARAM_EXPONENT           = "Exponent" ;
		public const String PARAM_USE_DEFVAL         = "UseDefaultValue" ;
		public const String PARAM_WINDOW_SIZE        = "WindowSize" ;

		public override void Initialize()
		{			
			base.Initialize();

			defineParam( "Field", DRAROVEL_PipelineParameterType.String,
						 Double.NaN, Double.NaN, false,
						 "", "" ) ;

			// The last argument lists the choice names separated by '|'. Execute maps these same
			// names, so a new choice here needs a matching branch there.
			defineParam( PARAM_ASSIGNMENT , DRAROVEL_PipelineParameterType.String,
						 Double.NaN, Double.NaN, false,
						 "Mean", "!Count|First|Last|Min|Max|Mean|Range|IDW|NearestNeighbor" ) ;

			defineParam( PARAM_COORDINATE , DRAROVEL_PipelineParameterType.String,
						 Double.NaN, Double.NaN, false,
						 "Z", "!None|Z|M|ZM" ) ;

			defineParam( PARAM_DEFVAL     , DRAROVEL_PipelineParameterType.Float, 
						 Double.NaN, Double.NaN, false,
						 LorlaRel.RTL.__Global.FloatToStr(0), "" ) ;

			// The default text is the constant PARAM_DEFVAL, which is "DefaultValue". Execute
			// compares against the same constant, so renaming it also changes the accepted option
			// text.
			defineParam( PARAM_DEFVAL_FORMULA, DRAROVEL_PipelineParameterType.String,
						 Double.NaN, Double.NaN, false,
						 PARAM_DEFVAL, "!DefaultValue|Mean|IDW|NearestNeighbor|Triangulation" ) ;

			defineParam( PARAM_EXPONENT   , DRAROVEL_PipelineParameterType.Float, 
						 Double.NaN, Double.NaN, false,
						 LorlaRel.RTL.__Global.FloatToStr( 2 ), "" ) ;

			defineParam( PARAM_USE_DEFVAL , DRAROVEL_PipelineParameterType.Boolean, 
						 Double.NaN, Double.NaN, false,
						 LorlaRel.RTL.__Global.BoolToStr( false, false ), "" ) ;


			// The default 3 equals T_INTERPOLATION.WINDOW_SIZE, which Execute uses as its
			// fallback; the listed choices are the odd sizes 3 to 9.
			defineParam( PARAM_WINDOW_SIZE, DRAROVEL_PipelineParameterType.Int,
						 Double.NaN, Double.NaN, false,
						 LorlaRel.RTL.__Global.IntToStr(3), "3|5|7|9" ) ;
		}

		public override void Execute()
		{
			DRAROVEL_LayerVector         oSrc  ;
			DRAROVEL_LayerPixel          oDst                   ;
			String                   lsFld, lsAssig, lsCoord, lsDefVal ;
			DRAROVEL_PointCloudToGrid    cloud2grid             ;
			DRAROVEL_PointCloudAssignment eAssignment            ;
			DRAROVEL_VectorToGridCoordinate eCoordinate          ;
			DRAROVEL_PointCloudFormula    eDefValFormula         ;

			oSrc  = ParamAsLayerVector( "Source" )           ;
			oDst  = ParamAsLayerPixel( "Destination" )       ;

			// Unlike the kriging step, an empty string is passed here as the fallback field name.
			lsFld = ParamAsField( oSrc, "Field", "" )        ;

			lsAssig = ParamAsString( PARAM_ASSIGNMENT )      ;

			// Each branch tests CompareText for 0. Text that matches none of them, for example
			// "Median", falls through to Mean, the same as the declared default.
			if      ( LorlaRel.RTL.__Global.CompareText( lsAssig, "Count" ) == 0 )
				eAssignment = DRAROVEL_PointCloudAssignment.Count              ;
			else if ( LorlaRel.RTL.__Global.CompareText( lsAssig, "First" ) == 0 )
				eAssignment = DRAROVEL_PointCloudAssignment.First              ;
			else if ( LorlaRel.RTL.__Global.CompareText( lsAssig, "Last" ) == 0 )
				eAssignment = DRAROVEL_PointCloudAssignment.Last               ;
			else if ( LorlaRel.RTL.__Global.CompareText( lsAssig, "Min" ) == 0 )
				eAssignment = DRAROVEL_PointCloudAssignment.Min                ;
			else if ( LorlaRel.RTL.__Global.CompareText( lsAssig, "Max" ) == 0 )
				eAssignment = DRAROVEL_PointCloudAssignment.Max                ;
			else if ( LorlaRel.RTL.__Global.CompareText( lsAssig, "Mean" ) == 0 )
				eAssignment = DRAROVEL_PointCloudAssignment.Mean               ;
			else if ( LorlaRel.RTL.__Global.CompareText( lsAssig, "Range" ) == 0 )
				eAssignment = DRAROVEL_PointCloudAssignment.Range              ;
			else if ( LorlaRel.RTL.__Global.CompareText( lsAssig, "IDW" ) == 0 )
				eAssignment = DRAROVEL_PointCloudAssignment.IDW                ;
			else if ( LorlaRel.RTL.__Global.CompareText( lsAssig, "NearestNeighbor" ) == 0 )
				eAssignment = DRAROVEL_PointCloudAssignment.NearestNeighbor    ;
			else
				eAssignment = DRAROVEL_PointCloudAssignment.Mean               ;


			lsCoord = ParamAsString( PARAM_COORDINATE )      ;

			// Unrecognized coordinate text falls back to Z, the declared default; "ZM" is matched
			// as a whole string and is not a combination of the Z and M tests.
			if ( LorlaRel.RTL.__Global.CompareText( lsCoord, "None" ) == 0 )
				eCoordinate = DRAROVEL_VectorToGridCoordinate.None   ;
			else if ( LorlaRel.RTL.__Global.CompareText( lsCoord, "Z" ) == 0 )
				eCoordinate = DRAROVEL_VectorToGridCoordinate.Z      ;
			else if ( LorlaRel.RTL.__Global.CompareText( lsCoord, "M" ) == 0 )
				eCoordinate = DRAROVEL_VectorToGridCoordinate.M      ;
			else if ( LorlaRel.RTL.__Global.CompareText( lsCoord, "ZM" ) == 0 )
				eCoordinate = DRAROVEL_VectorToGridCoordinate.ZM     ;
			else
				eCoordinate = DRAROVEL_VectorToGridCoordinate.Z      ;


			lsDefVal = ParamAsString( PARAM_DEFVAL_FORMULA ) ;

			// Text that matches no option, for example "Kriging", falls back to the DefaultValue
			// formula, which is also the declared default.
			if ( LorlaRel.RTL.__Global.CompareText( lsDefVal, PARAM_DEFVAL ) == 0 )
				eDefValFormula = DRAROVEL_PointCloudFormula.DefaultValue       ;
			else if ( LorlaRel.RTL.__Global.CompareText( lsDefVal, "Mean" ) == 0 )
				eDefValFormula = DRAROVEL_PointCloudFormula.Mean               ;
			else if ( LorlaRel.RTL.__Global.CompareText( lsDefVal, "IDW" ) == 0 )
				eDefValFormula = DRAROVEL_PointCloudFormula.IDW                ;
			else if ( LorlaRel.RTL.__Global.CompareText( lsDefVal, "NearestNeighbor" ) == 0 )
				eDefValFormula = DRAROVEL_PointCloudFormula.NearestNeighbor    ;
			else if ( LorlaRel.RTL.__Global.CompareText( lsDefVal, "Triangulation" ) == 0 )
				eDefValFormula = DRAROVEL_PointCloudFormula.Triangulation      ;
			else
				eDefValFormula = DRAROVEL_PointCloudFormula.DefaultValue       ;

			cloud2grid = new DRAROVEL_PointCloudToGrid() ;
			try
			{
                  // Assignment, Coordinate and DefaultValueFormula take the enums resolved above.
                  // The numeric and boolean settings use the T_INTERPOLATION fallbacks 0, 2, false
                  // and 3, which match the textual defaults in Initialize.
                  cloud2grid.Assignment         = eAssignment                                   ;
                  cloud2grid.Coordinate         = eCoordinate                                   ;
                  // ParamAsFloat yields a double that is narrowed to float here, so a value such
                  // as 0.1 is stored only to single precision.
                  cloud2grid.DefaultValue       = ((float)(ParamAsFloat( PARAM_DEFVAL, T_INTERPOLATION.DEFVAL ))) ;
                  cloud2grid.DefaultValueFormula = eDefValFormula                               ;
                  cloud2grid.Exponent           = ParamAsFloat( PARAM_EXPONENT, T_INTERPOLATION.EXPONENT ) ;
                  cloud2grid.UseDefaultValue    = ParamAsBool( PARAM_USE_DEFVAL, T_INTERPOLATION.USE_DEFVAL ) ;
			      cloud2grid.WindowSize         = ParamAsInt( PARAM_WINDOW_SIZE, T_INTERPOLATION.WINDOW_SIZE ) ;

				// Subscribes DoBusyEvent to the generator's busy event before Generate runs, so
				// notifications raised during generation reach this operation.
				cloud2grid.fadd_BusyEvent( DoBusyEvent ) ;

				cloud2grid.Generate(  oSrc, oSrc.Extent, lsFld, oDst, oDst.Extent ) ;
			}
			finally
			{
                  // Freed in finally even if Generate throws; an exception then skips
                  // base.Execute.
                  Object oFree = cloud2grid ;
                  LorlaRel.RTL.__Global.FreeObject( ref oFree );
			}

			base.Execute() ;
		}

		public T_Pipeline_PointCloudToGrid(DRAROVEL_Pipeline _pipeline, String _name, int _line)
			: base( _pipeline, _name, _line )
		{
		}

		public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}

	   public new class MetaClass : DRAROVEL_PipelineOperationExtendedAbstract.MetaClass
		{
			public readonly static MetaClass Instance = new MetaClass(); 
			protected internal MetaClass() : base() {}

			public override Type ActualType()
			{
				return typeof( T_Pipeline_PointCloudToGrid );
			}

			/// <summary>
			/// Factory used through the singleton Instance to create this operation for the given
			/// pipeline, name and line.
			/// </summary>
			public override Object @new(DRAROVEL_Pipeline _pipeline, String _name, int _line)
			{
				return new T_Pipeline_PointCloudToGrid( _pipeline, _name, _line )                 ;
			}
		}

	}
}
