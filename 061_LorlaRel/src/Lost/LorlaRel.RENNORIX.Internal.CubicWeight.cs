namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// One tap of the cubic filter of DRAROVEL_LayerPixel (filterShiftX/Y): the source index and its
  /// scaled weight.
  /// </summary>
  internal struct CubicWeight
  {
    public int Ix ;
    public float Fscale ;
  }
}
