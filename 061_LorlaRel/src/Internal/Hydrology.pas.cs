namespace Internal {
  using System;
  using SFS = PipelineOperationHydrology;
  using LorlaRel.RENNORIX;

  /// <summary>
  /// Fill sinks pipeline operation class.
  /// </summary>
  internal class PipelineHydrologyFill : SFS {
    /// <summary>
    /// Name of the slope parameter.
    /// </summary>
    public const string PARAM_APPLY_SLOPE = "ApplySlope" ;

    /// <summary>
    /// Initialization of this pipeline operation class instance.
    /// </summary>
    public override void  Initialize (
      ) {
      // The first input layer is defined before base.Initialize so it precedes the shared
      // parameters; the slope flag is defined after, so it is listed last.
      defineParam( SOURCE_DEM , DRAROVEL_PipelineParameterType.String , double.NaN , double.NaN , true , "" , ""
              ) ;
      base.Initialize();
      // Declared default is true, and Execute also falls back to true, so an omitted ApplySlope
      // enables the slope adjustment.
      defineParam( PARAM_APPLY_SLOPE , DRAROVEL_PipelineParameterType.Boolean , double.NaN , double.NaN , false , LorlaRel.RTL.__Global.BoolToStr(true) , ""
              ) ;
    }
    /// <summary>
    /// Pipeline operation execution.
    /// </summary>
    public override void  Execute (
      ) {
      DRAROVEL_Hydrology obj ;
      DRAROVEL_LayerPixel elevation ;
      DRAROVEL_LayerPixel destination ;
      DRAROVEL_Extent extent ;
      bool apply_slope ;

      // Elevation is read from the parameter registered as SOURCE_DEM; Destination must name a pixel
      // layer, since the fill writes a raster.
      elevation       = ParamAsLayerPixel( SOURCE_DEM );
      destination = ParamAsLayerPixel( "Destination" );

      // When no Extent is given, the whole elevation layer is processed.
      extent       = ParamAsExtent( "Extent", elevation.Extent );
      apply_slope = ParamAsBool( PARAM_APPLY_SLOPE, true );

      // A fresh DRAROVEL_Hydrology is built per run, so no state carries over between executions of
      // the operation.
      obj        = new DRAROVEL_Hydrology();  
      try
      {
        // The threshold is switched off so that every busy notification reaches the pipeline's
        // DoBusyEvent handler.
        obj.busyEventManager.UseProgressThreshold = false;
        obj.BusyEvent    += new DRAROVEL_BusyEvent( DoBusyEvent );

        // The whole computation happens here; any exception skips base.Execute but still frees obj
        // through the finally block.
        obj.Fill( elevation, extent, destination, apply_slope ) ;
        
      }
      finally
      {
        // FreeObject takes a ref object, so obj is boxed into a temporary and cast back after
        // release.
        object temp_obj = (DRAROVEL_Hydrology)( obj );
        LorlaRel.RTL.__Global.FreeObject( ref temp_obj );
        obj = (DRAROVEL_Hydrology)(temp_obj);
      }

      // base.Execute runs only after a successful computation, so it sees a finished destination
      // layer.
      base.Execute() ;
    }
    /// <summary>
    /// Create an instance of the pipeline operation.
    /// </summary>
    /// <param name="_pipeline">
    /// DRAROVEL_Pipeline object which is needed to get access to the project
    /// </param>
    /// <param name="_name">
    /// pipeline operation name
    /// </param>
    /// <param name="_line">
    /// token line number
    /// </param>
    public PipelineHydrologyFill (
      DRAROVEL_Pipeline _pipeline ,
      string _name ,
      int _line
    )
        : base(
          _pipeline,
          _name,
          _line
        )
      {
    }
    /// <summary>
    /// Identifies PipelineHydrologyFill operation class [used for deferred includes].
    /// </summary>
    /// <returns>
    /// class identifier
    /// </returns>
    public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass( ) {
      return PipelineHydrologyFill.MetaClass.Instance;
    }
    /// <summary>
    /// Metaclass object.
    /// </summary>
    public new class MetaClass : SFS.MetaClass {
      /// <summary>
      /// Single instance of the object.
      /// </summary>
      public static readonly new MetaClass Instance = new MetaClass() ;

      /// <summary>
      /// Create MetaClass of PipelineHydrologyFill class.
      /// </summary>
      protected internal MetaClass(
            ) {
        // This is the name under which the operation is registered; the parameter list below
        // documents Source, Save, Destination, Extent, the unit options and ApplySlope.
        base.Name       = "ElevationFromZ";

        operationParamDefinitions.Add( "Source"         , "Source fill pixel layer (REQUIRED)."                                                                                         );
        operationParamDefinitions.Add( "Save"           , "'True' to save immediately destination layer to disk (if on disk)."                                                          );
        operationParamDefinitions.Add( "Destination"    , "Destination pixel layer (REQUIRED)."                                                                                         );
        operationParamDefinitions.Add( "Extent"         , "Extent encoded as 'xmin, ymin, xmax, ymax' (optional)."                                                                      );
        operationParamDefinitions.Add( "Source.Z unit"  , "Z unit encoded as 'unit name, unit factor' (optional)."                                                                      );
        operationParamDefinitions.Add( "Source.XY unit" , "XY unit encoded as 'unit name, unit factor' (optional)."                                                                    );
        operationParamDefinitions.Add( "ApplySlope"     , "'True' to modify elevation for the distance used in slope calculation [diagonal distance √2 for GRID, additional roundness factor for TIN]." );
      }

      /// <summary>
      /// Actual type of an object.
      /// </summary>
      /// <returns>
      /// Actual type of an object.
      /// </returns>
      public override System.Type ActualType(
        )
      {
        return  typeof( PipelineHydrologyFill ) ;
      }

      public object @new( DRAROVEL_Pipeline _pipeline, string _name, int _line ) { return new PipelineHydrologyFill(_pipeline, _name, _line) ; }
    }

  }
  /// <summary>
  /// Flow accumulation pipeline operation class.
  /// </summary>
  internal class PipelineHydrologyFlowAccumulation : SFS {
    /// <summary>
    /// Initialization of this pipeline operation class instance.
    /// </summary>
    public override void  Initialize (
      ) {
      // Only the flow direction input is defined before the shared parameters; this operation has
      // no extra options.
      defineParam( SOURCE_FLOW_DIRECTION , DRAROVEL_PipelineParameterType.String , double.NaN , double.NaN , true , "" , ""
              ) ;
      base.Initialize();
    }
    /// <summary>
    /// Pipeline operation execution.
    /// </summary>
    public override void  Execute (
      ) {
      DRAROVEL_Hydrology obj ;
      DRAROVEL_LayerPixel flowdir ;
      DRAROVEL_LayerPixel destination ;
      DRAROVEL_Extent extent ;

      // The input must already be a flow direction raster, not elevation; accumulation counts
      // cells draining through each cell.
      flowdir       = ParamAsLayerPixel( SOURCE_FLOW_DIRECTION );
      destination = ParamAsLayerPixel( "Destination" );

      // The extent defaults to the flow direction layer's full extent.
      extent       = ParamAsExtent( "Extent", flowdir.Extent );

      obj                      = new DRAROVEL_Hydrology();  
      try
      {
        obj.busyEventManager.UseProgressThreshold = false;
        obj.BusyEvent    += new DRAROVEL_BusyEvent( DoBusyEvent );

        // Any exception skips base.Execute, but the finally block still releases obj.
        obj.FlowAccumulation( flowdir, extent, destination ) ;
        
      }
      finally
      {
        object temp_obj = (DRAROVEL_Hydrology)( obj );
        LorlaRel.RTL.__Global.FreeObject( ref temp_obj );
        obj = (DRAROVEL_Hydrology)(temp_obj);
      }

      base.Execute() ;
    }
    /// <summary>
    /// Create an instance of the pipeline operation.
    /// </summary>
    /// <param name="_pipeline">
    /// DRAROVEL_Pipeline object which is needed to get access to the project
    /// </param>
    /// <param name="_name">
    /// pipeline operation name
    /// </param>
    /// <param name="_line">
    /// token line number
    /// </param>
    public PipelineHydrologyFlowAccumulation (
      DRAROVEL_Pipeline _pipeline ,
      string _name ,
      int _line
    )
        : base(
          _pipeline,
          _name,
          _line
        )
      {
    }
    /// <summary>
    /// Identifies PipelineHydrologyFlowAccumulation operation class [used for deferred includes].
    /// </summary>
    /// <returns>
    /// class identifier
    /// </returns>
    public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass( ) {
      return PipelineHydrologyFlowAccumulation.MetaClass.Instance;
    }
    /// <summary>
    /// Metaclass object.
    /// </summary>
    public new class MetaClass : SFS.MetaClass {
      /// <summary>
      /// Single instance of the object.
      /// </summary>
      public static readonly new MetaClass Instance = new MetaClass() ;

      /// <summary>
      /// Create MetaClass of PipelineHydrologyFlowAccumulation class.
      /// </summary>
      protected internal MetaClass(
            ) {
        // Registration name for flow accumulation; parameters are Source, Save, Destination and
        // Extent.
        base.Name       = "ChildFromParent";

        operationParamDefinitions.Add( "Source"      , "Source flow direction layer (REQUIRED)."       );
        operationParamDefinitions.Add( "Save"        , "'True' to save immediately destination layer to disk (if on disk)."      );
        operationParamDefinitions.Add( "Destination" , "Destination layer (REQUIRED)."       );
        operationParamDefinitions.Add( "Extent"      , "Extent encoded as 'xmin, ymin, xmax, ymax' (optional)." );
      }

      /// <summary>
      /// Actual type of an object.
      /// </summary>
      /// <returns>
      /// Actual type of an object.
      /// </returns>
      public override System.Type ActualType(
        )
      {
        return  typeof( PipelineHydrologyFlowAccumulation ) ;
      }

      public object @new( DRAROVEL_Pipeline _pipeline, string _name, int _line ) { return new PipelineHydrologyFlowAccumulation(_pipeline, _name, _line) ; }
    }

  }
  /// <summary>
  /// Flow direction pipeline operation class.
  /// </summary>
  internal class PipelineHydrologyFlowDirection : SFS {
    /// <summary>
    /// Name of the flat resolving parameter.
    /// </summary>
    public const string PARAM_RESOLVE_FLAT = "ResolveFlat" ;

    /// <summary>
    /// Initialization of this pipeline operation class instance.
    /// </summary>
    public override void  Initialize (
      ) {
      defineParam( SOURCE_DEM , DRAROVEL_PipelineParameterType.String , double.NaN , double.NaN , true , "" , ""
              ) ;
      base.Initialize();
      // The declared default is false, yet Execute falls back to true when reading it, so the two
      // defaults disagree.
      defineParam( PARAM_RESOLVE_FLAT , DRAROVEL_PipelineParameterType.Boolean , double.NaN , double.NaN , false , LorlaRel.RTL.__Global.BoolToStr(false) , ""
              ) ;
    }
    /// <summary>
    /// Pipeline operation execution.
    /// </summary>
    public override void  Execute (
      ) {
      DRAROVEL_Hydrology obj ;
      DRAROVEL_LayerPixel elevation ;
      DRAROVEL_LayerPixel destination ;
      DRAROVEL_Extent extent ;
      bool resolve_flat ;

      elevation       = ParamAsLayerPixel( SOURCE_DEM );
      destination = ParamAsLayerPixel( "Destination" );

      extent       = ParamAsExtent( "Extent", elevation.Extent );
      // The fallback passed here is true.
      resolve_flat = ParamAsBool( PARAM_RESOLVE_FLAT, true );

      obj        = new DRAROVEL_Hydrology();  
      try
      {
        obj.busyEventManager.UseProgressThreshold = false;
        obj.BusyEvent    += new DRAROVEL_BusyEvent( DoBusyEvent );

        // With resolve_flat set, flat regions receive directions in this same pass, so a separate
        // DirectionResolveFlat step is not needed.
        obj.FlowDirection( elevation, extent, destination, resolve_flat ) ;
        
      }
      finally
      {
        object temp_obj = (DRAROVEL_Hydrology)( obj );
        LorlaRel.RTL.__Global.FreeObject( ref temp_obj );
        obj = (DRAROVEL_Hydrology)(temp_obj);
      }

      base.Execute() ;
    }
    /// <summary>
    /// Create an instance of the pipeline operation.
    /// </summary>
    /// <param name="_pipeline">
    /// DRAROVEL_Pipeline object which is needed to get access to the project
    /// </param>
    /// <param name="_name">
    /// pipeline operation name
    /// </param>
    /// <param name="_line">
    /// token line number
    /// </param>
    public PipelineHydrologyFlowDirection (
      DRAROVEL_Pipeline _pipeline ,
      string _name ,
      int _line
    )
        : base(
          _pipeline,
          _name,
          _line
        )
      {
    }
    /// <summary>
    /// Identifies PipelineHydrologyFlowDirection operation class [used for deferred includes].
    /// </summary>
    /// <returns>
    /// class identifier
    /// </returns>
    public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass( ) {
      return PipelineHydrologyFlowDirection.MetaClass.Instance;
    }
    /// <summary>
    /// Metaclass object.
    /// </summary>
    public new class MetaClass : SFS.MetaClass {
      /// <summary>
      /// Single instance of the object.
      /// </summary>
      public static readonly new MetaClass Instance = new MetaClass() ;

      /// <summary>
      /// Create MetaClass of PipelineHydrologyFlowDirection class.
      /// </summary>
      protected internal MetaClass(
            ) {
        // Registration name for flow direction; ResolveFlat is the only option beyond the shared
        // parameters.
        base.Name       = "DirectionFromZ";

        operationParamDefinitions.Add( "Source"       , "Source fill pixel layer (REQUIRED)."                                               );
        operationParamDefinitions.Add( "Save"         , "'True' to save immediately destination layer to disk (if on disk)."                                );
        operationParamDefinitions.Add( "Destination"  , "Destination flow direction layer (REQUIRED)."       );
        operationParamDefinitions.Add( "Extent"       , "Extent encoded as 'xmin, ymin, xmax, ymax' (optional)."       );
        operationParamDefinitions.Add( "ResolveFlat"  , "'True' to fix flat areas in flow direction map."       );
      }

      /// <summary>
      /// Actual type of an object.
      /// </summary>
      /// <returns>
      /// Actual type of an object.
      /// </returns>
      public override System.Type ActualType(
        )
      {
        return  typeof( PipelineHydrologyFlowDirection ) ;
      }

      public object @new( DRAROVEL_Pipeline _pipeline, string _name, int _line ) { return new PipelineHydrologyFlowDirection(_pipeline, _name, _line) ; }
    }

  }
  /// <summary>
  /// Flow Direction Resolve Flat pipeline operation class.
  /// </summary>
  internal class PipelineHydrologyResolveFlat : SFS {
    /// <summary>
    /// Initialize this pipeline operation class instance.
    /// </summary>
    public override void  Initialize (
      ) {
      // Two required inputs are defined before the shared parameters: the elevation layer and the
      // flow direction layer.
      defineParam( SOURCE_DEM , DRAROVEL_PipelineParameterType.String , double.NaN , double.NaN , true , "" , ""
              ) ;
      defineParam( SOURCE_FLOW_DIRECTION , DRAROVEL_PipelineParameterType.String , double.NaN , double.NaN , true , "" , ""
              ) ;
      base.Initialize();
    }
    /// <summary>
    /// Pipeline operation execution.
    /// </summary>
    public override void  Execute (
      ) {
      DRAROVEL_Hydrology obj ;
      DRAROVEL_LayerPixel flowdir ;
      DRAROVEL_LayerPixel dem ;
      DRAROVEL_LayerPixel destination ;
      DRAROVEL_Extent extent ;

      // dem is read from the elevation parameter and flowdir from the flow direction parameter.
      dem           = ParamAsLayerPixel( SOURCE_DEM );
      flowdir       = ParamAsLayerPixel( SOURCE_FLOW_DIRECTION );
      destination   = ParamAsLayerPixel( "Destination" );
      // The extent defaults to the elevation layer's extent.
      extent        = ParamAsExtent( "Extent", dem.Extent );

      obj        = new DRAROVEL_Hydrology();  
      try
      {
        obj.busyEventManager.UseProgressThreshold = false;
        obj.BusyEvent    += new DRAROVEL_BusyEvent( DoBusyEvent );

        // Writes the corrected flow directions into destination.
        obj.ResolveFlat ( dem, flowdir, extent, destination ) ;
      }
      finally
      {
        object temp_obj = (DRAROVEL_Hydrology)( obj );
        LorlaRel.RTL.__Global.FreeObject( ref temp_obj );
        obj = (DRAROVEL_Hydrology)(temp_obj);
      }

      // Unlike the other operations here, this one saves the destination itself when Save is true
      // or not given.
      if(( destination != null ) &&  ParamAsBool( "Save", true ) ) destination.SaveAll() ;

      base.Execute() ;
    }
    /// <summary>
    /// Create an instance of the pipeline operation.
    /// </summary>
    /// <param name="_pipeline">
    /// DRAROVEL_Pipeline object which is needed to get access to the project
    /// </param>
    /// <param name="_name">
    /// pipeline operation name
    /// </param>
    /// <param name="_line">
    /// token line number
    /// </param>
    public PipelineHydrologyResolveFlat (
      DRAROVEL_Pipeline _pipeline ,
      string _name ,
      int _line
    )
        : base(
          _pipeline,
          _name,
          _line
        )
      {
    }
    /// <summary>
    /// Identifies PipelineHydrologyResolveFlat operation class [used for deferred includes].
    /// </summary>
    /// <returns>
    /// class identifier
    /// </returns>
    public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass( ) {
      return PipelineHydrologyResolveFlat.MetaClass.Instance;
    }
    /// <summary>
    /// Metaclass object.
    /// </summary>
    public new class MetaClass : SFS.MetaClass {
      /// <summary>
      /// Single instance of the object.
      /// </summary>
      public static readonly new MetaClass Instance = new MetaClass() ;

      /// <summary>
      /// Create MetaClass of PipelineHydrologyResolveFlat class.
      /// </summary>
      protected internal MetaClass(
            ) {
        // Both inputs are documented under the key "Source"; the added entries share that key.
        base.Name       = "DirectionResolveFlat";

        operationParamDefinitions.Add( "Source"       , "Source elevation pixel layer (REQUIRED)."                  );
        operationParamDefinitions.Add( "Source"       , "Source flow direction layer (REQUIRED)."                  );
        operationParamDefinitions.Add( "Save"         , "'True' to save immediately destination layer to disk (if on disk)."                      );
        operationParamDefinitions.Add( "Destination"  , "Destination flow direction layer (REQUIRED)."       );
        operationParamDefinitions.Add( "Extent"       , "Extent encoded as 'xmin, ymin, xmax, ymax' (optional)."       );
      }

      /// <summary>
      /// Actual type of an object.
      /// </summary>
      /// <returns>
      /// Actual type of an object.
      /// </returns>
      public override System.Type ActualType(
        )
      {
        return  typeof( PipelineHydrologyResolveFlat ) ;
      }

      public object @new( DRAROVEL_Pipeline _pipeline, string _name, int _line ) { return new PipelineHydrologyResolveFlat(_pipeline, _name, _line) ; }
    }

  }
  /// <summary>
  /// Stream Order pipeline operation class.
  /// </summary>
  internal class PipelineHydrologyStreamOrder : SFS {
    /// <summary>
    /// Name of the stream order method parameter.
    /// </summary>
    public const string PARAM_METHOD = "Method" ;

    /// <summary>
    /// Initialization of this pipeline operation class instance.
    /// </summary>
    public override void  Initialize (
      ) {
      defineParam( SOURCE_FLOW_DIRECTION , DRAROVEL_PipelineParameterType.String , double.NaN , double.NaN , true , "" , ""
              ) ;
      defineParam( SOURCE_STREAM , DRAROVEL_PipelineParameterType.String , double.NaN , double.NaN , true , "" , ""
              ) ;
      base.Initialize();
      // Allowed values are listed after '!'; an unrecognised name later falls back to Strahler.
      defineParam( PARAM_METHOD , DRAROVEL_PipelineParameterType.String , double.NaN , double.NaN , false , "Strahler" , "!Hack|Shreve|Strahler|Topological"
              ) ;
      // A MaxOrder of -1 means no maximum order, per the parameter description below.
      defineParam( "MaxOrder" , DRAROVEL_PipelineParameterType.Int , -1 , double.NaN , false , LorlaRel.RTL.__Global.IntToStr(-1) , ""
              ) ;
    }
    /// <summary>
    /// Pipeline operation execution.
    /// </summary>
    public override void  Execute (
      ) {
      DRAROVEL_Hydrology obj ;
      DRAROVEL_LayerPixel flowdir ;
      DRAROVEL_LayerPixel streams ;
      DRAROVEL_LayerPixel destination ;
      DRAROVEL_Extent extent ;
      int max_order ;
      string so_method;
      DRAROVEL_HydrologyStreamOrderMethod method;

      flowdir       = ParamAsLayerPixel( SOURCE_FLOW_DIRECTION );
      // The streams raster marks which cells belong to streams; flowdir gives their connectivity.
      streams       = ParamAsLayerPixel( SOURCE_STREAM );
      destination   = ParamAsLayerPixel( "Destination" );

      extent        = ParamAsExtent( "Extent", flowdir.Extent );

      max_order     = ParamAsInt   ( "MaxOrder", -1 );
      so_method     = ParamAsString( PARAM_METHOD, "Strahler" );

      // String comparison is case-sensitive; "strahler" or any other unlisted value silently
      // becomes Strahler.
      if ( so_method == "Hack"        ) method = DRAROVEL_HydrologyStreamOrderMethod.Hack ;
      else if ( so_method == "Shreve"     ) method = DRAROVEL_HydrologyStreamOrderMethod.Shreve ;
      else if ( so_method == "Strahler"   ) method = DRAROVEL_HydrologyStreamOrderMethod.Strahler ;
      else if ( so_method == "Topological") method = DRAROVEL_HydrologyStreamOrderMethod.Topological ;
      else                                  method = DRAROVEL_HydrologyStreamOrderMethod.Strahler ;

      obj        = new DRAROVEL_Hydrology();  
      try
      {
        obj.busyEventManager.UseProgressThreshold = false;
        obj.BusyEvent    += new DRAROVEL_BusyEvent( DoBusyEvent );

        // max_order is passed unchanged, so -1 reaches the computation as "no limit".
        obj.StreamOrder( flowdir, streams, extent, destination, method, max_order );
      }
      finally
      {
        object temp_obj = (DRAROVEL_Hydrology)( obj );
        LorlaRel.RTL.__Global.FreeObject( ref temp_obj );
        obj = (DRAROVEL_Hydrology)(temp_obj);
      }

      base.Execute() ;
    }
    /// <summary>
    /// Create an instance of the pipeline operation.
    /// </summary>
    /// <param name="_pipeline">
    /// DRAROVEL_Pipeline object which is needed to get access to the project
    /// </param>
    /// <param name="_name">
    /// pipeline operation name
    /// </param>
    /// <param name="_line">
    /// token line number
    /// </param>
    public PipelineHydrologyStreamOrder (
      DRAROVEL_Pipeline _pipeline ,
      string _name ,
      int _line
    )
        : base(
          _pipeline,
          _name,
          _line
        )
      {
    }
    /// <summary>
    /// Identifies PipelineHydrologyStreamOrder operation class [used for deferred includes].
    /// </summary>
    /// <returns>
    /// class identifier
    /// </returns>
    public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass( ) {
      return PipelineHydrologyStreamOrder.MetaClass.Instance;
    }
    /// <summary>
    /// Metaclass object.
    /// </summary>
    public new class MetaClass : SFS.MetaClass {
      /// <summary>
      /// Single instance of the object.
      /// </summary>
      public static readonly new MetaClass Instance = new MetaClass() ;

      /// <summary>
      /// Create MetaClass of PipelineHydrologyStreamOrder class.
      /// </summary>
      protected internal MetaClass(
            ) {
        // Registration name for stream ordering; Method defaults to Strahler and MaxOrder to -1.
        base.Name       = "StreamOrder";

        operationParamDefinitions.Add( "Source"        , "Source flow direction  layer (REQUIRED)."       );
        operationParamDefinitions.Add( "Source"        , "Source streams layer (REQUIRED)."       );
        operationParamDefinitions.Add( "Save"          , "'True' to save immediately destination layer to disk (if on disk)."      );
        operationParamDefinitions.Add( "Destination"   , "Destination layer (REQUIRED)."       );
        operationParamDefinitions.Add( "Extent"        , "Extent encoded as 'xmin, ymin, xmax, ymax' (optional)." );
        operationParamDefinitions.Add( "Method"        , "Stream Order method. Supported options are: 'Hack', 'Shreve', 'Strahler' (default) and 'Topological'."      );
        operationParamDefinitions.Add( "MaxOrder"      , "Maximum stream order that should be calculated (optional parameter, default=-1, no maximum)."      );
      }

      /// <summary>
      /// Actual type of an object.
      /// </summary>
      /// <returns>
      /// Actual type of an object.
      /// </returns>
      public override System.Type ActualType(
        )
      {
        return  typeof( PipelineHydrologyStreamOrder ) ;
      }

      public object @new( DRAROVEL_Pipeline _pipeline, string _name, int _line ) { return new PipelineHydrologyStreamOrder(_pipeline, _name, _line) ; }
    }

  }
  /// <summary>
  /// Stream to polyline pipeline operation class.
  /// </summary>
  internal class PipelineHydrologyStreamToPolyline : SFS {
    /// <summary>
    /// Initialization of this pipeline operation class instance.
    /// </summary>
    public override void  Initialize (
      ) {
      defineParam( SOURCE_FLOW_DIRECTION , DRAROVEL_PipelineParameterType.String , double.NaN , double.NaN , true , "" , ""
              ) ;
      // The stream raster is read from the literal key "SourceStream".
      defineParam( "SourceStream" , DRAROVEL_PipelineParameterType.String , double.NaN , double.NaN , true , "" , ""
              ) ;
      base.Initialize();
      // An empty Field, the default, means no stream order attribute is written.
      defineParam( "Field" , DRAROVEL_PipelineParameterType.String , double.NaN , double.NaN , false , "" , ""
              ) ;
      defineParam( "MaxOrder" , DRAROVEL_PipelineParameterType.Int , -1 , double.NaN , false , LorlaRel.RTL.__Global.IntToStr(-1) , ""
              ) ;
    }
    /// <summary>
    /// Pipeline operation execution.
    /// </summary>
    public override void  Execute (
      ) {
      DRAROVEL_Hydrology obj ;
      DRAROVEL_LayerPixel flowdir ;
      DRAROVEL_LayerPixel streams ;
      DRAROVEL_LayerVector destination ;
      DRAROVEL_Extent extent ;
      int max_order ;
      string so_field ;

      flowdir       = ParamAsLayerPixel( SOURCE_FLOW_DIRECTION );
      streams       = ParamAsLayerPixel( "SourceStream" );
      // Destination is a vector layer here; the polylines are added to it.
      destination   = ParamAsLayerVector( "Destination" );

      extent        = ParamAsExtent( "Extent", flowdir.Extent );

      max_order     = ParamAsInt   ( "MaxOrder", -1 );
      // The empty default passes through to StreamToPolyline as "no field".
      so_field      = ParamAsString( "Field", "" );

      obj        = new DRAROVEL_Hydrology();  
      try
      {
        obj.busyEventManager.UseProgressThreshold = false;
        obj.BusyEvent    += new DRAROVEL_BusyEvent( DoBusyEvent );

        // max_order of -1 means no order limit.
        obj.StreamToPolyline( flowdir, streams, extent, destination, so_field, max_order );
      }
      finally
      {
        object temp_obj = (DRAROVEL_Hydrology)( obj );
        LorlaRel.RTL.__Global.FreeObject( ref temp_obj );
        obj = (DRAROVEL_Hydrology)(temp_obj);
      }

      base.Execute() ;
    }
    /// <summary>
    /// Create an instance of the pipeline operation.
    /// </summary>
    /// <param name="_pipeline">
    /// DRAROVEL_Pipeline object which is needed to get access to the project
    /// </param>
    /// <param name="_name">
    /// pipeline operation name
    /// </param>
    /// <param name="_line">
    /// token line number
    /// </param>
    public PipelineHydrologyStreamToPolyline (
      DRAROVEL_Pipeline _pipeline ,
      string _name ,
      int _line
    )
        : base(
          _pipeline,
          _name,
          _line
        )
      {
    }
    /// <summary>
    /// Identifies PipelineHydrologyStreamToPolyline operation class [used for deferred includes].
    /// </summary>
    /// <returns>
    /// class identifier
    /// </returns>
    public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass( ) {
      return PipelineHydrologyStreamToPolyline.MetaClass.Instance;
    }
    /// <summary>
    /// Metaclass object.
    /// </summary>
    public new class MetaClass : SFS.MetaClass {
      /// <summary>
      /// Single instance of the object.
      /// </summary>
      public static readonly new MetaClass Instance = new MetaClass() ;

      /// <summary>
      /// Create MetaClass of PipelineHydrologyStreamToPolyline class.
      /// </summary>
      protected internal MetaClass(
            ) {
        // Registration name for stream-to-polyline conversion.
        base.Name       = "StreamToPolyline";

        operationParamDefinitions.Add( "Source"        , "Source flow direction  layer (REQUIRED)."       );
        operationParamDefinitions.Add( "Source"        , "Source streams layer (REQUIRED)."       );
        operationParamDefinitions.Add( "Save"          , "'True' to save immediately destination layer to disk (if on disk)."      );
        operationParamDefinitions.Add( "Destination"   , "Destination layer (REQUIRED)."       );
        operationParamDefinitions.Add( "Extent"        , "Extent encoded as 'xmin, ymin, xmax, ymax' (optional)." );
        operationParamDefinitions.Add( "Field"         , "Optional parameter; when given a Field name to store Stream Order."      );
        operationParamDefinitions.Add( "MaxOrder"      , "Maximum stream order that should be calculated (optional parameter, default=-1, no maximum)."      );
      }

      /// <summary>
      /// Actual type of an object.
      /// </summary>
      /// <returns>
      /// Actual type of an object.
      /// </returns>
      public override System.Type ActualType(
        )
      {
        return  typeof( PipelineHydrologyStreamToPolyline ) ;
      }

      public object @new( DRAROVEL_Pipeline _pipeline, string _name, int _line ) { return new PipelineHydrologyStreamToPolyline(_pipeline, _name, _line) ; }
    }

  }
  /// <summary>
  /// Watershed pipeline operation class.
  /// </summary>
  internal class PipelineHydrologyWatershed : SFS {
    /// <summary>
    /// Initialization of this pipeline operation class instance.
    /// </summary>
    public override void  Initialize (
      ) {
      defineParam( SOURCE_FLOW_DIRECTION , DRAROVEL_PipelineParameterType.String , double.NaN , double.NaN , true , "" , ""
              ) ;
      // The outlets layer may be vector or grid; Execute dispatches on its type.
      defineParam( SOURCE_OUTLETS , DRAROVEL_PipelineParameterType.String , double.NaN , double.NaN , true , "" , ""
              ) ;
      base.Initialize();
      defineParam( "Field" , DRAROVEL_PipelineParameterType.String , double.NaN , double.NaN , false , "" , ""
              ) ;
    }
    /// <summary>
    /// Pipeline operation execution.
    /// </summary>
    public override void  Execute (
      ) {
      DRAROVEL_Hydrology obj ;
      DRAROVEL_LayerPixel flowdir ;
      DRAROVEL_Layer      outlets ;
      DRAROVEL_LayerPixel destination ;
      DRAROVEL_Extent extent ;
      string so_field ;

      flowdir       = ParamAsLayerPixel( SOURCE_FLOW_DIRECTION );
      // Read as a generic layer so that either a vector or a pixel layer is accepted.
      outlets       = ParamAsLayer     ( SOURCE_OUTLETS );
      destination   = ParamAsLayerPixel( "Destination" );
      extent        = ParamAsExtent    ( "Extent", flowdir.Extent );
      // Field names the outlet ID attribute and is used only for vector outlets.
      so_field      = ParamAsString    ( "Field", "" );

      obj        = new DRAROVEL_Hydrology();  
      try
      {
        obj.busyEventManager.UseProgressThreshold = false;
        obj.BusyEvent    += new DRAROVEL_BusyEvent( DoBusyEvent );

        // An outlets layer that is neither vector nor grid gets no call at all, leaving
        // destination untouched without an error.
        if ( outlets.IsVector() )
          obj.Watershed( flowdir, outlets as DRAROVEL_LayerVector, so_field, extent, destination );
        else
        if ( outlets.IsGrid() )
          obj.Watershed( flowdir, outlets as DRAROVEL_LayerPixel, extent, destination );
      }
      finally
      {
        object temp_obj = (DRAROVEL_Hydrology)( obj );
        LorlaRel.RTL.__Global.FreeObject( ref temp_obj );
        obj = (DRAROVEL_Hydrology)(temp_obj);
      }

      base.Execute() ;
    }
    /// <summary>
    /// Create an instance of the pipeline operation.
    /// </summary>
    /// <param name="_pipeline">
    /// DRAROVEL_Pipeline object which is needed to get access to the project
    /// </param>
    /// <param name="_name">
    /// pipeline operation name
    /// </param>
    /// <param name="_line">
    /// token line number
    /// </param>
    public PipelineHydrologyWatershed (
      DRAROVEL_Pipeline _pipeline ,
      string _name ,
      int _line
    )
        : base(
          _pipeline,
          _name,
          _line
        )
      {
    }
    /// <summary>
    /// Identifies PipelineHydrologyWatershed operation class [used for deferred includes].
    /// </summary>
    /// <returns>
    /// class identifier
    /// </returns>
    public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass( ) {
      return PipelineHydrologyWatershed.MetaClass.Instance;
    }
    /// <summary>
    /// Metaclass object.
    /// </summary>
    public new class MetaClass : SFS.MetaClass {
      /// <summary>
      /// Single instance of the object.
      /// </summary>
      public static readonly new MetaClass Instance = new MetaClass() ;

      /// <summary>
      /// Create MetaClass of PipelineHydrologyWatershed class.
      /// </summary>
      protected internal MetaClass(
            ) {
        // Registration name for watershed delineation.
        base.Name       = "Watershed";

        operationParamDefinitions.Add( "Source"        , "Source flow direction layer (REQUIRED)."       );
        operationParamDefinitions.Add( "Source"        , "Outlets layer (REQUIRED)."       );
        operationParamDefinitions.Add( "Save"          , "'True' to save immediately destination layer to disk (if on disk)."      );
        operationParamDefinitions.Add( "Destination"   , "Destination layer (REQUIRED)."       );
        operationParamDefinitions.Add( "Extent"        , "Extent encoded as 'xmin, ymin, xmax, ymax' (optional)." );
        operationParamDefinitions.Add( "Field"         , "Name of the field used as source point ID when Source is a vector layer."  );
      }

      /// <summary>
      /// Actual type of an object.
      /// </summary>
      /// <returns>
      /// Actual type of an object.
      /// </returns>
      public override System.Type ActualType(
        )
      {
        return  typeof( PipelineHydrologyWatershed ) ;
      }

      public object @new( DRAROVEL_Pipeline _pipeline, string _name, int _line ) { return new PipelineHydrologyWatershed(_pipeline, _name, _line) ; }
    }

  }
}
