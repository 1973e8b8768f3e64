namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>Number and unit of a distance text, as ParseDistance splits it; s2 holds the unit.</summary>
    internal struct DistanceUnitParts
    {
      public string s2 ;
    }
  }
}
