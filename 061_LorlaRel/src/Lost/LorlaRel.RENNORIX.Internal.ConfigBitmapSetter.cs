namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// Setter that __Global.cVC hands the bitmap read from a configuration to.
  /// </summary>
  internal delegate void ConfigBitmapSetter( DRAROVEL_Bitmap _bitmap ) ;
}
