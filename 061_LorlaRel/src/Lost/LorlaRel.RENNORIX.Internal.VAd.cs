namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// Setter that __Global.cVC hands the bitmap read from a configuration to.
  /// </summary>
  internal delegate void VAd( DRAROVEL_Bitmap _bitmap ) ;
}
