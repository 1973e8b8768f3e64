namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    private static readonly LorlaRel.RTL.TCriticalSection sharedConnectionsLock = new LorlaRel.RTL.TCriticalSection() ;

    /// <summary>
    /// The one lock that DRAROVEL_SharedConnections holds around its connection pools (ADO, Any,
    /// ADO.NET), written from its callers.
    /// </summary>
    internal static LorlaRel.RTL.TCriticalSection op7()
    {
      return sharedConnectionsLock ;
    }
  }
}
