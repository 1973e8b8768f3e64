namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Storage kinds DRAROVEL_FilePixelStoreAbstract.doPrerecognize tells from a pixel store path.
  /// </summary>
  internal enum DRAROVEL_PixelStoreMode
  {
    /// <summary>Path names an OCI connection.</summary>
    Oci   = 5,
    /// <summary>Path names a libpq connection.</summary>
    Libpq = 6
  }
}
