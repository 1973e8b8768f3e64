namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// Source pixels that make up one output pixel when DRAROVEL_LayerPixel resamples a grid,
  /// written from its callers: the count in use (n) and the entries (W), each the index of a
  /// source pixel (Pixel) and its weight, scaled by 256 (weight).
  /// </summary>
  internal struct TContributorList
  {
    public int n ;
    public TContributor[] W ;
  }
}
