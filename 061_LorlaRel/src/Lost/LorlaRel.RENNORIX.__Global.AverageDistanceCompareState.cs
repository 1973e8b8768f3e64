namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>State of CompareByAverageDistance: the rows compared and the average row.</summary>
    internal struct AverageDistanceCompareState
    {
      public double[][] data ;
      public double[] avg ;
    }
  }
}
