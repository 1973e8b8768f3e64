namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Unit class that the event-argument constructors keep alive (GC.KeepAlive(typeof(__Embedded)))
  /// beside __Global; it holds no members.
  /// </summary>
  internal static class __Embedded
  {
  }
}
