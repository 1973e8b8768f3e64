namespace Internal
{
  /// <summary>
  /// Mode of DRAROVEL_Topology's part walk (cpPb/VpP5), written from its callers.
  /// </summary>
  internal enum zdJ
  {
    RE,
    Om
  }
}
