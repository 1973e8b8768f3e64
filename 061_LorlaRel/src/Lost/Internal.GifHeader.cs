namespace Internal
{
  /// <summary>
  /// Header of a GIF file as DRAROVEL_LayerGIF reads it: the signature (rVxE, "GIF") and the
  /// version (vVxY), three bytes each.
  /// </summary>
  internal struct GifHeader
  {
    internal byte[] rVxE ;
    internal byte[] vVxY ;
  }
}
