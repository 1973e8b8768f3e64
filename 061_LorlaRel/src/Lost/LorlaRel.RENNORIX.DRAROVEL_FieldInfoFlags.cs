namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Bits of DRAROVEL_FieldInfo.Flags, as DRAROVEL_FieldInfo.checkFlags sets them.
  /// </summary>
  public static class DRAROVEL_FieldInfoFlags
  {
    /// <summary>
    /// The field is kept by a save: not temporary, deleted or of the file format, and saved.
    /// </summary>
    public const int Saved    = 2 ;

    /// <summary>
    /// The field may not be written: marked read-only, or of the file format.
    /// </summary>
    public const int ReadOnly = 4 ;
  }
}
