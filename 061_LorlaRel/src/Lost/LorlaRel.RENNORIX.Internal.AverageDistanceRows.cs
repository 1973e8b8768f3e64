namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// Rows and their average row that __Global.CompareByAverageDistance reads while a list of row
  /// indexes is sorted.
  /// </summary>
  internal static class AverageDistanceRows<T>
  {
    public static double[][] Data ;
    public static double[] Average ;
  }
}
