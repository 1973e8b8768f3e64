namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Text form that the pixel zones (DRAROVEL_Pixel*Zone.AsString) write: Default is the current
  /// form, Obsolete the older one with colors written as color parameters.
  /// </summary>
  public enum DRAROVEL_PixelZoneFormat
  {
    Default,
    Obsolete
  }
}
