namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Further bits that file layers OR into DRAROVEL_Layer.FSubType. No file shows the value of
  /// File: it takes a bit that DRAROVEL_LayerSubType leaves free.
  /// </summary>
  public static class DRAROVEL_SubTypes
  {
    /// <summary>The layer reads its data from a file.</summary>
    public const int File = 0x20000;
  }
}
