/// <summary>
/// Implementation of 'RasterAlgebra' operation.
/// </summary>
namespace Internal {
using System;
using System.Security;
using System.Drawing.Imaging;
using System.Xml.Serialization;
using System.Resources;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using static LorlaRel.RTL.__Global;

  /// <summary>
  /// Implementation of 'RasterAlgebra' operation.
  /// </summary>
  internal class RasterAlgebraOperation : DRAROVEL_PipelineOperationAbstract {
    /// <summary>
    /// Layer[i].
    /// </summary>
    public const  string
                         PARAM_LAYER = "Layer";
    /// <summary>
    /// Formula.
    /// </summary>
    public const  string
                         PARAM_FORMULA = "Formula";

    /// <inheritdoc/>
    public override void Initialize(
    )
    {
      // Result and Formula pass true for the flag after the two NaN values, while the ten layer
      // slots below pass false; Execute reads only the layers through TryParamAsLayer.
      defineParam( "Result", DRAROVEL_PipelineParameterType.String,
                      Double.NaN, Double.NaN,
                      true, "", ""
                 );

      // The bound is inclusive, so ten slots are declared, Layer0 to Layer9; for example, i = 3
      // gives "Layer3".
      for( int i = 0; i <= 9 ; i++ )
        defineParam( PARAM_LAYER + IntToStr( i ), DRAROVEL_PipelineParameterType.String,
                       Double.NaN, Double.NaN,
                       false, "", ""
                   );

      defineParam( PARAM_FORMULA, DRAROVEL_PipelineParameterType.String,
                      Double.NaN, Double.NaN,
                      true, "", ""
                 );
    }

    /// <inheritdoc/>
    public override void Execute(
    )
    {
      // This is assigned because it is passed by ref to TryParamAsLayer, and the one variable is
      // reused for every slot.
      DRAROVEL_Layer layer = null;
      // The Result parameter is read as a pixel layer and is registered before any input layer.
      DRAROVEL_LayerPixel resultLayer = ParamAsLayerPixel( "Result" );
      String formula = ParamAsString( PARAM_FORMULA );
      DRAROVEL_RasterAlgebra rasterOper = new DRAROVEL_RasterAlgebra();
      try {
        // Each layer is handed to Prepare together with its parameter name, so the result goes in
        // as "Result" and inputs go in as "Layer0" and so on.
        rasterOper.Prepare( resultLayer, "Result" );
        // Slots whose layer cannot be obtained are skipped, so any subset of the ten slots may be
        // filled, with gaps allowed.
        for( int i = 0; i <= 9; i++ )
          if( TryParamAsLayer( PARAM_LAYER + IntToStr( i ), ref layer ) ) {
            rasterOper.Prepare( layer, PARAM_LAYER + IntToStr( i ) );
          }
        rasterOper.Context.UseProgressThreshold = false;
        // The handler is attached before Execute so that busy notifications raised during the run
        // reach DoBusyEvent.
        rasterOper.BusyEvent += new DRAROVEL_BusyEvent( DoBusyEvent );
        rasterOper.Execute( formula );
      }
      finally {
        // FreeObject takes an object by ref, so the instance is first copied into an object local;
        // this runs even if Prepare or Execute throws.
        object obj = rasterOper;
        FreeObject( ref obj );
      }
    }

    /// <inheritdoc/>
    public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass(
    )
    {
      // Every instance returns the same shared metaclass object.
      return Internal.RasterAlgebraOperation.MetaClass.Instance ;
    }

    /// <summary>
    /// Create new instance of the operation.
    /// </summary>
    /// <param name="_pipeline">pipeline asoociated with this instance</param>
    /// <param name="_name">Name of the operation</param>
    /// <param name="_line">Line of the definition within pipeline</param>
    public RasterAlgebraOperation( DRAROVEL_Pipeline _pipeline, string _name, int _line )
      : base( _pipeline, _name, _line )
    {
    }

    /// <summary>
    /// Metaclass for the operation.
    /// </summary>
    public class MetaClass : DRAROVEL_PipelineOperationAbstract.MetaClass
    {
      /// <summary>
      /// Single instance of the Metaclass
      /// </summary>
      public readonly static new Internal.RasterAlgebraOperation.MetaClass Instance = new Internal.RasterAlgebraOperation.MetaClass();

      /// <summary>
      /// Constructor
      /// </summary>
      protected internal MetaClass(
      )
      {
      }

      /// <inheritdoc/>
      public override Type ActualType(
      )
      {
        return typeof( Internal.RasterAlgebraOperation );
      }

      /// <inheritdoc/>
      public override Object @new(
                                DRAROVEL_Pipeline _pipeline, string _name, int _line
      )
      {
        // Factory entry point that passes pipeline, name and line straight to the constructor.
        return new Internal.RasterAlgebraOperation( _pipeline, _name, _line );
      }
    } // MetaClass
  }
}
//==================================== END =====================================
