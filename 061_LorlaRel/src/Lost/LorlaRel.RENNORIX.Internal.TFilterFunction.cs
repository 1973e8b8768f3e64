namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// Resampling kernel of DRAROVEL_LayerPixel (lanczos3, linear): the weight for a distance
  /// from the sample centre, written from its callers.
  /// </summary>
  internal delegate float TFilterFunction( float _dval ) ;
}
