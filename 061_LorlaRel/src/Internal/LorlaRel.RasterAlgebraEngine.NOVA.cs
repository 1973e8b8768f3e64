/*
 * Exposes raster algebra as a pipeline step. Initialize declares a Result parameter, ten optional
 * layer slots named Layer0 to Layer9, and a Formula parameter. Execute registers the result layer
 * and each supplied layer in a DRAROVEL_RasterAlgebra engine, using the same names as the
 * parameters, so a formula refers to layers by those names, then runs the formula. MetaClass
 * supplies the concrete type and a factory that builds the operation from a pipeline, name and
 * line.
 */
using System;
using LorlaRel.RENNORIX;
using RTL = LorlaRel.RTL;

namespace Internal
{
  /// <summary>
  ///   Pipeline operation performing a Raster Algebra expression.
  /// </summary>
  internal class PipelineOperationRasterAlgebra : DRAROVEL_PipelineOperationAbstract
  {
    public const string LAYER = "Layer";
    public const string EXPRESSION = "Formula";

    public override void Initialize()
    {
      defineParam( "Result", DRAROVEL_PipelineParameterType.String,
        double.NaN, double.NaN, true,
        "", __Global._rsrc( __Global._SIGN_P201 )
      );

      // The inclusive bound gives ten slots, Layer0 through Layer9; each passes false where Result
      // and Formula pass true.
      for ( int i = 0; i <= 9; i++ ) {
        defineParam( LAYER + RTL.__Global.IntToStr( i ), DRAROVEL_PipelineParameterType.String,
          double.NaN, double.NaN, false,
          "", __Global._rsrc( __Global._SIGN_P203 )
        );
      }

      defineParam( EXPRESSION, DRAROVEL_PipelineParameterType.String,
        double.NaN, double.NaN, true,
        "", __Global._rsrc( __Global._SIGN_P206 )
      );
    }

    public override void Execute()
    {
      DRAROVEL_Layer src = null;

      DRAROVEL_LayerPixel dst = ParamAsLayerPixel( "Result" );
      string expression = ParamAsString( EXPRESSION );

      DRAROVEL_RasterAlgebra ra = new DRAROVEL_RasterAlgebra();
      try {
        // The destination is registered first, under the name Result, which is also its parameter
        // name.
        ra.SetInternalLayer( dst, "Result" );

        for ( int i = 0; i <= 9; i++ ) {
          // Unset slots are skipped; src is reused across iterations and is only read when the
          // lookup succeeds.
          if ( TryParamAsLayer( LAYER + RTL.__Global.IntToStr( i ), ref src ) )
            ra.SetInternalLayer( src, LAYER + RTL.__Global.IntToStr( i ) );
        }
        ra.Progress.UseProgressThreshold = false;
        // Engine progress is forwarded through this operation's DoBusyEvent handler.
        ra.BusyEvent += new DRAROVEL_BusyEvent( DoBusyEvent );
        ra.Execute( expression );
      }
      finally {
        // FreeObject takes an object by reference, so the engine goes through a local of type
        // object and is cast back afterwards.
        object obj = ra;
        RTL.__Global.FreeObject( ref obj );
        ra = (DRAROVEL_RasterAlgebra)obj;
      }
    }

    public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
    {
      return PipelineOperationRasterAlgebra.MetaClass.Instance;
    }

    /// <summary>
    ///   Constructor
    /// </summary>
    public PipelineOperationRasterAlgebra(
      DRAROVEL_Pipeline _pipeline,
      string        _name,
      int           _line
    ) : base( _pipeline, _name, _line )
    {
    }

    /// <summary>
    ///   Class MetaClass implementation
    /// </summary>
    public class MetaClass : DRAROVEL_PipelineOperationAbstract.MetaClass
    {
      public static readonly PipelineOperationRasterAlgebra.MetaClass Instance = new PipelineOperationRasterAlgebra.MetaClass();

      /// <summary>
      ///   Constructor
      /// </summary>
      protected internal MetaClass()
      {
      }

      public override Type ActualType()
      {
        return typeof( PipelineOperationRasterAlgebra );
      }

      public override object @new(
        DRAROVEL_Pipeline _pipeline,
        string        _name,
        int           _line
      )
      {
        return new PipelineOperationRasterAlgebra( _pipeline, _name, _line );
      }
    }
  }
}
