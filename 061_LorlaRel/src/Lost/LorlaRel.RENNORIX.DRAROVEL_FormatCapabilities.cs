namespace LorlaRel.RENNORIX
{
  /// <summary>
  ///   What a pixel file format can do (set by each format's meta class).
  /// </summary>
  [System.Flags]
  public enum DRAROVEL_FormatCapabilities
  {
    /// <summary>The format can be read and written.</summary>
    ReadWrite = 1,

    /// <summary>The format can be read at a reduced zoom.</summary>
    Zoom = 2
  }
}
