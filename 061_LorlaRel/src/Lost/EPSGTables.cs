namespace EPSGTables
{
  /// <summary>
  /// The namespace of the EPSG tables that CartoExpressionParser and CartoStyleUtils import; none of
  /// its members is called yet.
  /// </summary>
  public static class EPSGTablesNamespace
  {
  }
}
