/*
 * Pipeline operation that reads four Float bounds, checks that each minimum lies below its
 * maximum, and stores a PipelineExtent in the parent pipeline under the name from Result. The
 * stored value is this file's PipelineExtent, not a DRAROVEL_Extent, so later operations that read
 * the variable get that type. MetaClass is the shared factory that reports this type and builds
 * instances.
 */
using System;

using LorlaRel.RTL ;
using LorlaRel.RENNORIX ;

namespace Internal
{
  internal class PipelineOperationCreateExtent : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract
  {
    public const string PARAM_XMIN = "XMin";
    public const string PARAM_XMAX = "XMax";
    public const string PARAM_YMIN = "YMin";
    public const string PARAM_YMAX = "YMax";
    public override void Initialize()
    {
      defineParam( "Result" , DRAROVEL_PipelineParameterType.String , double.NaN, double.NaN, true, "$extent1", "" );
      // Each bound is a Float parameter given the one-character string "0".
      defineParam( PARAM_XMIN , DRAROVEL_PipelineParameterType.Float , double.NaN, double.NaN, true, new string( '0', 1 ), "" );
      defineParam( PARAM_YMIN , DRAROVEL_PipelineParameterType.Float , double.NaN, double.NaN, true, new string( '0', 1 ), "" );
      defineParam( PARAM_XMAX , DRAROVEL_PipelineParameterType.Float , double.NaN, double.NaN, true, new string( '0', 1 ), "" );
      defineParam( PARAM_YMAX , DRAROVEL_PipelineParameterType.Float , double.NaN, double.NaN, true, new string( '0', 1 ), "" );
    }

    public override void Execute()
    {
      double xmin;
      double ymin;
      double xmax;
      double ymax;
      string resultName;
      PipelineExtent extent;
      xmin = ParamAsFloat( PARAM_XMIN );
      ymin = ParamAsFloat( PARAM_YMIN );
      xmax = ParamAsFloat( PARAM_XMAX );
      ymax = ParamAsFloat( PARAM_YMAX );
      // Equal values also fail, so a zero width or height is reported; with every bound at 0 the
      // test 0 >= 0 is true. Both pairs are checked in one condition, so the single message does
      // not say which axis failed.
      if( ( xmin >= xmax ) || ( ymin >= ymax ) )
      {
        LogError( "Minimum values can't exceed maximum values." ) ;
      }

      resultName = ParamAsString( "Result" ) ;
      // The extent is created and stored after the check whatever its result.
      extent = new PipelineExtent( xmin, ymin, xmax, ymax ) ;
      Parent.SetVar( resultName, extent ) ;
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
        return typeof(PipelineOperationCreateExtent);
      }

      public override object @new(LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, string _name, int _line)
      {
        return new PipelineOperationCreateExtent( _pipeline, _name, _line );
      }

    }

    public PipelineOperationCreateExtent( LorlaRel.RENNORIX.DRAROVEL_Pipeline pipeline , string name , int line )
      : base( pipeline , name , line ) 
    {
    }

  }
}
