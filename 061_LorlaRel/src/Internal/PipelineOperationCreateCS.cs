/*
 * Pipeline operation that builds a coordinate system from an EPSG code or a WKT string and stores
 * it in the parent pipeline under the variable name given by Result. Initialize declares the three
 * parameters, and Execute chooses the source, giving EPSG precedence over WKT. MetaClass supplies
 * a shared factory that reports this type and constructs new instances for a pipeline.
 */
using System;

using LorlaRel.RTL ;
using LorlaRel.RENNORIX ;

namespace Internal
{
  internal class PipelineOperationCreateCS : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract
  {
    public const string PARAM_EPSG = "EPSG";
    public const string PARAM_WKT = "WKT";
    public override void Initialize()
    {
      defineParam( "Result" , DRAROVEL_PipelineParameterType.String , double.NaN , double.NaN , true , "$cs1" , "" ) ;
      // EPSG is an Int parameter with bounds 0 and 9999999; WKT is a free string.
      defineParam( PARAM_EPSG , DRAROVEL_PipelineParameterType.Int , 0 , 9999999 , false , "4326" , "" ) ;
      defineParam( PARAM_WKT , DRAROVEL_PipelineParameterType.String , double.NaN , double.NaN , false , "" , "" ) ;
    }

    public override void Execute()
    {
      bool hasEpsg, hasWkt;
      int epsg = 0 ;
      string wkt = null ;
      LorlaRel.RENNORIX.DRAROVEL_CSCoordinateSystem cs;
      string resultName;
      hasEpsg = false ;
      hasWkt = false ;
      // Starting from the unknown system means that with no usable parameter the stored value is
      // still a valid object.
      cs = LorlaRel.RENNORIX.__Global.CSUnknownCoordinateSystem() ;
      if( TryParamAsInt( PARAM_EPSG , ref epsg ) )
      {
        hasEpsg = true ;
        cs = LorlaRel.RENNORIX.DRAROVEL_CSFactory.ByEPSG( epsg ) ;
      }

      // An empty WKT counts as absent. When both EPSG and WKT are given, for example 4326 plus a
      // WKT text, only a warning is logged and the EPSG system is kept.
      if( TryParamAsString( PARAM_WKT , ref wkt ) && !LorlaRel.RTL.__Global.IsStringEmpty( wkt ) )
      {
        if( hasEpsg )
        {
          LogWarning( "Two parameters are given, EPSG will be used." ) ;
        }
        else
        {
          hasWkt = true ;
          cs = LorlaRel.RENNORIX.DRAROVEL_CSFactory.ByWKT( wkt ) ;
        }
      }

      if( !hasEpsg & !hasWkt )
      {
        LogWarning( "No parameters are given. UnknownCoordinateSystem will be applied." ) ;
        cs = LorlaRel.RENNORIX.__Global.CSUnknownCoordinateSystem() ;
      }

      resultName = ParamAsString( "Result" ) ;
      Parent.SetVar( resultName , cs ) ;
    }

    public override LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
    {
      return MetaClass.Instance;
    }

    public class MetaClass : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass
    {
      protected internal MetaClass() 
      {
      }

      public static readonly MetaClass Instance;

      static MetaClass()
      {
        Instance = new MetaClass();
      }

      public override System.Type ActualType()
      {
        return typeof(PipelineOperationCreateCS);
      }

      public override object @new(LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, string _name, int _line)
      {
        return new PipelineOperationCreateCS( _pipeline, _name, _line );
      }

    }

    public PipelineOperationCreateCS( LorlaRel.RENNORIX.DRAROVEL_Pipeline pipeline , string name , int line )
      : base( pipeline , name , line ) 
    {
    }

  }
}
