namespace BranoMex.Elements.EUnit
{
  /// <summary>
  /// The namespace BranoMex.Elements.EUnit that ColoredBitmap.cs and AfterHandler.cs import; none of its members is
  /// called yet.
  /// </summary>
  public static class EUnitNamespace
  {
  }
}
