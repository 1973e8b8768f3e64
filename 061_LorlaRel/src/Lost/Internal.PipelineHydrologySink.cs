namespace Internal {
  using System;
  using LorlaRel.RENNORIX;

  /// <summary>
  /// Sink pipeline operation class ("Hydrology.Sink" of Unit_GisHydrology). Written from its
  /// registration and the hydrology steps beside it (Hydrology.pas.cs): it runs
  /// DRAROVEL_Hydrology.Sink on the source DEM and writes the sinks grid to the destination.
  /// </summary>
  internal class PipelineHydrologySink : PipelineOperationHydrology {
    /// <summary>
    /// Defines the source DEM first, then the parameters shared by the hydrology steps.
    /// </summary>
    public override void Initialize( ) {
      defineParam( SOURCE_DEM , DRAROVEL_PipelineParameterType.String , double.NaN , double.NaN , true , "" , "" ) ;
      base.Initialize() ;
    }

    /// <summary>
    /// Finds the sinks of the DEM within the extent (the whole DEM when none is given), then
    /// saves the destination as the shared step does.
    /// </summary>
    public override void Execute( ) {
      DRAROVEL_LayerPixel dem = ParamAsLayerPixel( SOURCE_DEM ) ;
      DRAROVEL_LayerPixel destination = ParamAsLayerPixel( "Destination" ) ;
      DRAROVEL_Extent extent = ParamAsExtent( "Extent", dem.Extent ) ;

      DRAROVEL_Hydrology obj = new DRAROVEL_Hydrology() ;
      try
      {
        obj.busyEventManager.UseProgressThreshold = false ;
        obj.BusyEvent += new DRAROVEL_BusyEvent( DoBusyEvent ) ;
        obj.Sink( dem, extent, destination ) ;
      }
      finally
      {
        object temp_obj = obj ;
        LorlaRel.RTL.__Global.FreeObject( ref temp_obj ) ;
      }

      base.Execute() ;
    }

    /// <summary>
    /// Create an instance of the pipeline operation.
    /// </summary>
    public PipelineHydrologySink( DRAROVEL_Pipeline _pipeline, string _name, int _line )
      : base( _pipeline, _name, _line ) {
    }

    /// <summary>
    /// Identifies the operation class.
    /// </summary>
    public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass( ) {
      return PipelineHydrologySink.MetaClass.Instance ;
    }

    /// <summary>
    /// Metaclass object.
    /// </summary>
    public new class MetaClass : PipelineOperationHydrology.MetaClass {
      /// <summary>
      /// Single instance of the object.
      /// </summary>
      public static readonly new MetaClass Instance = new MetaClass() ;

      /// <summary>
      /// Create MetaClass of PipelineHydrologySink class.
      /// </summary>
      protected internal MetaClass( ) {
        base.Name = "Sink" ;
      }

      /// <summary>
      /// Actual type of an object.
      /// </summary>
      public override System.Type ActualType( ) {
        return typeof( PipelineHydrologySink ) ;
      }

      /// <summary>
      /// Creates the operation.
      /// </summary>
      public object @new( DRAROVEL_Pipeline _pipeline, string _name, int _line ) {
        return new PipelineHydrologySink( _pipeline, _name, _line ) ;
      }
    }
  }
}
