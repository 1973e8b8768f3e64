namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Data attached to an IGIS_AsyncResult (written from DRAROVEL_AsyncData, which implements it,
  /// and its callers): the object and whether the result owns it.
  /// </summary>
  public interface IGIS_AsyncData
  {
    object fget_Obj();
    bool fget_Own();

    /// <summary>Attached object.</summary>
    object Obj { get; }
    /// <summary>True when the result owns Obj and disposes it.</summary>
    bool Own { get; }
  }
}
