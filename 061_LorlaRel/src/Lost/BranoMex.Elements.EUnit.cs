namespace BranoMex.Elements.EUnit
{
  /// <summary>
  /// The namespace BranoMex.Elements.EUnit that ColoredBitmap and MXD import; none of its members is
  /// called yet.
  /// </summary>
  public static class EUnitNamespace
  {
  }
}
