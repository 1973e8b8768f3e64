namespace Internal
{
  /// <summary>
  /// What the flow accumulation adds up along the flow (written from its callers, the
  /// accumulation routines of Lib_Ext_PrV.HYD_Processing.cs and HydrologyAccumulationProcessor): the count of upstream
  /// cells, their weights, or the stream order.
  /// </summary>
  internal enum PVT
  {
    Count = 0,
    Weighted = 1,
    Order = 2
  }
}
