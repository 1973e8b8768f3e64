namespace Internal
{
  /// <summary>
  /// Mode of DRAROVEL_Topology's part walk (TracePart/ChooseUnprocessedEdge), written from its callers.
  /// </summary>
  internal enum zdJ
  {
    RE,
    Om
  }
}
