namespace Internal
{
  /// <summary>
  /// Header of a GIF file as DRAROVEL_LayerGIF reads it: the signature (signature, "GIF") and the
  /// version (version), three bytes each.
  /// </summary>
  internal struct GifHeader
  {
    internal byte[] signature ;
    internal byte[] version ;
  }
}
