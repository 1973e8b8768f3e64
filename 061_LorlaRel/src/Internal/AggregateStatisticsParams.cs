#pragma warning disable 1591
namespace Internal
{

  /// <summary>
  /// Parameters for aggregate statistics
  /// </summary>
  internal struct AggregateStatisticsParams
  {
    /// <summary>
    /// True if the field of the vector layer is valid
    /// </summary>
    internal bool                          FieldValid;
    /// <summary>
    /// Vector layer
    /// </summary>
    internal LorlaRel.RENNORIX.DRAROVEL_LayerVector     VectorLayer;
    /// <summary>
    /// Field name
    /// </summary>
    internal string                        FieldName;
    /// <summary>
    /// Pixel layer
    /// </summary>
    internal LorlaRel.RENNORIX.DRAROVEL_LayerPixel      PixelLayer;
    /// <summary>
    /// Band Number
    /// </summary>
    internal int                           BandNumber;
    /// <summary>
    /// Statistics function
    /// </summary>
    internal LorlaRel.RENNORIX.DRAROVEL_StatisticalFunction Function;
  }
}
