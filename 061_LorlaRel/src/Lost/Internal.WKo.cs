namespace Internal
{
  /// <summary>
  /// State of the LZW decoder of DRAROVEL_LayerGIF (lKy.dec_state), written from its use:
  /// the minimum code size (yVxJ), the current code size (yVxd), the clear code (sVxy), the end
  /// code (wVxG), the highest literal code (GVxW), the count of data bytes read (bVxo), the
  /// read position in them (QVxr) and the first line to decode (bVxH).
  /// </summary>
  internal struct WKo
  {
    internal int yVxJ ;
    internal int yVxd ;
    internal int sVxy ;
    internal int wVxG ;
    internal int GVxW ;
    internal int bVxo ;
    internal int QVxr ;
    internal int bVxH ;
  }
}
