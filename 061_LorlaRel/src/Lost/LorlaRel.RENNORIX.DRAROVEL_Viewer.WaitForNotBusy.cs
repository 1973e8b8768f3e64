namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Member of the viewer written from its caller (WaitForNotBusyThread.Execute), which lacks it.
  /// </summary>
  public partial class DRAROVEL_Viewer
  {
    /// <summary>
    /// Count of WaitForNotBusyThread waits running on this viewer: a wait that finds it above
    /// zero exits at once; a running wait holds it at one until its procedure has run.
    /// </summary>
    internal int np61 ;
  }
}
