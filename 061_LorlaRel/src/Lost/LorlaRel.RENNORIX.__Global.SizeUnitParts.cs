namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>Number and unit of a size text, as ParseSize splits it; s2 holds the unit.</summary>
    internal struct SizeUnitParts
    {
      public string s2 ;
    }
  }
}
