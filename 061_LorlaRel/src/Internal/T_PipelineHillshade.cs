using System;

namespace Internal
{
  /// <summary>
  /// Pipeline step that runs DRAROVEL_Hillshade. It reads the Source and Destination layers plus
  /// optional Extent, ZFactor, Azimuth and Altitude parameters.
  /// </summary>
  internal class T_PipelineHillshade
    :  LorlaRel.RENNORIX.DRAROVEL_PipelineOperationExtendedAbstract
  {
    public T_PipelineHillshade(
      LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline,
      String _name,
      int _line) : base( _pipeline, _name, _line )
    {
      Internal.cc6.VTki();
        
      
    }

    public override LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
    {
      return MetaClass.Instance;
    }

    public const string PARAM_ZFACTOR = "ZFactor";
    public const string PARAM_AZIMUTH = "Azimuth";
    public const string PARAM_ALTITUDE = "Altitude";

    public override void Initialize(
    )
    {
      T_PipelineHillshade ths = this ;
      base.Initialize();
      ths.defineParam( "Extent", LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.String , double.NaN , double.NaN, false, "", "" );
      // ZFactor has a lower bound of 0, while azimuth and altitude are unbounded. The defaults
      // match the DRAROVEL_Hillshade field defaults.
      ths.defineParam( PARAM_ZFACTOR, LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.Float , (double)0 , double.NaN, false, "1.0", "" );
      ths.defineParam( PARAM_AZIMUTH, LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.Float , double.NaN , double.NaN, false, "315.0", "" );
      ths.defineParam( PARAM_ALTITUDE, LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.Float , double.NaN , double.NaN, false, "45.0", "" );
    }

    public override void Execute(
    )
    {
      T_PipelineHillshade ths = this ;
      LorlaRel.RENNORIX.DRAROVEL_LayerPixel source ;
      LorlaRel.RENNORIX.DRAROVEL_LayerPixel destination ;
      LorlaRel.RENNORIX.DRAROVEL_Hillshade fill ;

      source = ths.ParamAsLayerPixel( "Source" ) ;
      destination = ths.ParamAsLayerPixel( "Destination" ) ;

      fill = new LorlaRel.RENNORIX.DRAROVEL_Hillshade (  ) ;
      try{
        fill.SourceLayer = source ;
        fill.OutputLayer = destination ;
        
        fill.ZFactor = ths.ParamAsFloat(PARAM_ZFACTOR, 1);
        fill.Azimuth = ths.ParamAsFloat(PARAM_AZIMUTH, 315);
        fill.Altitude = ths.ParamAsFloat(PARAM_ALTITUDE, 45);

        // When no Extent parameter is given, the whole source extent is used. The source layer
        // must therefore be non-null here.
        fill.Extent = ths.ParamAsExtent( "Extent", source.Extent ) ;        

        // Reports every progress step to the pipeline rather than throttling by threshold.
        fill.FBusyEventManager.UseProgressThreshold  = false;
        fill .BusyEvent += new LorlaRel.RENNORIX.DRAROVEL_BusyEvent(DoBusyEvent);
        fill.Generate(  );
      }
      finally {
        object obj = fill ;
        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
        fill = (LorlaRel.RENNORIX.DRAROVEL_Hillshade)obj ;}

      // Runs only if generation succeeded. An exception skips the base completion step.
      base.Execute();
    }
    

    public class  MetaClass
      :LorlaRel.RENNORIX.DRAROVEL_PipelineOperationExtendedAbstract.MetaClass 
    {
      #region NonPublicMembers

      protected internal MetaClass()
      {
         cc6.VTki();
        
   
      }

      public static readonly MetaClass Instance = new MetaClass();

      #endregion NonPublicMembers

      #region PublicMembers

      /// <summary>
      ///  Returns proper T_PipelineHillshade class.
      /// </summary>    
      public override System.Type ActualType()
      {
        return typeof(T_PipelineHillshade);
      }
      
      /// <summary>
      ///  Create a new T_PipelineHillshade class.
      /// </summary>  
      /// <param name="_pipeline">
      ///  owner object
      /// </param> 
      /// <param name="_name">
      ///  name stripped off parameters
      /// </param> 
      /// <param name="_line">
      ///  number of start line in source
      /// </param> 
      /// <returns>
      ///  New T_PipelineHillshade class.
      /// </returns>
      public object @new(
        LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline,
        String _name,
        int _line
       )
      {
        return  new T_PipelineHillshade(_pipeline,_name,_line);
      }


      #endregion PublicMembers
    }
  }
}
