namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>
    /// Orders the tile matrices of a WMTS tile matrix set from the coarsest (largest scale
    /// denominator) to the finest, the order of the levels of a tiled layer.
    /// </summary>
    /// <param name="_left">first matrix</param>
    /// <param name="_right">second matrix</param>
    /// <returns>negative when _left comes first, positive when _right does, else 0</returns>
    internal static int CompareTileMatrices( global::Internal.DRAROVEL_WmtsClientTileMatrix _left,
                                             global::Internal.DRAROVEL_WmtsClientTileMatrix _right
                                           )
    {
      return _right.ScaleDenominator.CompareTo( _left.ScaleDenominator ) ;
    }
  }
}
