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

    // The bits below, which DRAROVEL_LayerOSM ORs in, are shown by no file either: they take the
    // next bits that DRAROVEL_LayerSubType leaves free.

    /// <summary>The layer is a classic (file based, not a service) layer.</summary>
    public const int Classic = 0x100000;

    /// <summary>The layer is made of sublayers.</summary>
    public const int Composite = 0x200000;

    /// <summary>The layer reads vector data from a file.</summary>
    public const int VectorFile = 0x400000;
  }
}
