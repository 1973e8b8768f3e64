// Stands in for the lost raster algebra engine DRAROVEL_RasterAlgebra.
//
// The raster algebra pipeline operation (T_Pipeline_RasterAlgebra) creates it, names its result
// and input layers with addLayerAlias, hands it its busy handler and runs a formula with Execute.
// The formula parser and evaluator are not in the tree, so Execute raises
// EGIS_Exception("raster algebra is not available"): the result layer is left untouched.
namespace LorlaRel.RENNORIX
{
  using System;

  using LorlaRel.RTL;

  /// <summary>
  /// Raster algebra engine. Plain stand-in: it keeps the layer aliases but evaluates nothing.
  /// </summary>
  public class DRAROVEL_RasterAlgebra : DRAROVEL_Object
  {
    /// <summary>
    /// Message of the error that Execute raises.
    /// </summary>
    internal const String NOT_AVAILABLE = "raster algebra is not available" ;

    /// <summary>
    /// Layers by the alias the formula names them with.
    /// </summary>
    internal TDictionary<String, DRAROVEL_Layer> aliases = new TDictionary<String, DRAROVEL_Layer>() ;

    /// <summary>
    /// Busy handler of the run.
    /// </summary>
    internal DRAROVEL_BusyEvent FOnBusy ;

    /// <summary>
    /// Lets the formula name layer _layer as _alias.
    /// </summary>
    public void addLayerAlias( DRAROVEL_Layer _layer, String _alias )
    {
      aliases[ _alias ] = _layer ;
    }

    /// <summary>
    /// Evaluates formula _formula. Always raises EGIS_Exception.
    /// </summary>
    public void Execute( String _formula )
    {
      throw new EGIS_Exception( NOT_AVAILABLE, _formula, 0 ) ;
    }
  }
}
