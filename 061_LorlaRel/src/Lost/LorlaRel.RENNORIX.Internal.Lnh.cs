namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// One contributor of a resampled pixel (DRAROVEL_LayerPixel.weightedValue): the source pixel
  /// index and its weight.
  /// </summary>
  internal struct Lnh
  {
    public int j5kT ;
    public float m5kN ;
  }
}
