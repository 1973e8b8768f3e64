#pragma warning disable 1591
namespace Internal
{

  /// <summary>
  /// Holds three floats in zero-numbered fields, the three-value counterpart of FloatQuad.
  /// </summary>
  [System.CLSCompliant(false)]
  internal struct FloatTriple
  {
    internal float  Value0;
    internal float  Value1;
    internal float  Value2;
  }
}
