namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// Key and value of an extended-data entry that the KML reader collects (written from
  /// DRAROVEL_LayerKML): xVwK is the key, dVwz the value.
  /// </summary>
  internal class WVH
  {
    internal string xVwK ;
    internal string dVwz ;
  }
}
