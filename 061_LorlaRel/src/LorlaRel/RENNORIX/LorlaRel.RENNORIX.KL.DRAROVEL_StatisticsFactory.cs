namespace LorlaRel.RENNORIX
{
  /// <summary>
  ///   Build DRAROVEL_Statistics objects for different Layers types
  /// </summary>
  public static class DRAROVEL_StatisticsFactory
  {
    #region CreateShape
    /// <summary>
    ///   Create a DRAROVEL_Statistics object matching the layer type.
    /// </summary>
    /// <param name="_layer">
    ///   layer reference
    /// </param>
    /// <returns>
    ///  created DRAROVEL_Statistics
    /// </returns>
    public static DRAROVEL_StatisticsAbstract
     CreateStatistics(
      LorlaRel.RENNORIX.DRAROVEL_LayerAbstract _layer
      )
    {
      // Vector layers are checked first; layers that are neither vector nor pixel get null rather
      // than an exception.
      if (_layer is
        LorlaRel.RENNORIX.DRAROVEL_LayerVector)
      {
        return
          new LorlaRel.RENNORIX.DRAROVEL_StatisticsVector(
            _layer
          );
      }
      else
      if (_layer is
        LorlaRel.RENNORIX.DRAROVEL_LayerPixel)
      {
        return

          new LorlaRel.RENNORIX.DRAROVEL_StatisticsPixel(
            _layer
          );
      }
      else
      {
        return null ;
      }
    }
    #endregion
  }
}
